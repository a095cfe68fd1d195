/*
 * Extends the SQL statement splitter. A statement whose first token starts with EXEC, in any
 * letter case, becomes one Execute query that holds the whole command text, and returning true
 * tells the caller that this statement has been consumed.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Core.SQL
{
    public class OdbcParser : SqlParser
    {
        private const string exec = "EXEC";

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end)
        {
            if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase))
            {
                qdata = new SqlQueryData();
                qdata.QueryType = SqlCommandType.Execute;
                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                // Both positions move past end, so scanning resumes right after this statement.
                // qdata is a by-value parameter, so the new object reaches the caller only through
                // queryList.
                tempstart = end + 1;
                start = tempstart;
                return true;
            }
            return false;
        }
    }
}
