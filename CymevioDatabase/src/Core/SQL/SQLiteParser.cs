using System;
using System.Collections.Generic;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// Splits SQLite scripts: PRAGMA and WITH statements return rows.
    /// </summary>
    public class SQLiteParser : SqlParser
    {
        private const string pragma = "PRAGMA";
        private const string with = "WITH";

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd,
            List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end)
        {
            // Each must be the whole first token, compared ignoring case.
            if (firstToken.Equals(pragma, StringComparison.OrdinalIgnoreCase) ||
                firstToken.Equals(with, StringComparison.OrdinalIgnoreCase))
            {
                qdata = new SqlQueryData();
                qdata.QueryType = SqlCommandType.SELECT;
                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                // The next statement begins just after this one's end; true marks the statement
                // handled.
                tempstart = end + 1;
                start = tempstart;
                return true;
            }
            return false;
        }
    }
}
