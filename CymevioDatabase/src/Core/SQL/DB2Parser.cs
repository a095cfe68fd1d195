/*
 * Adds DB2's CALL and VALUES statements to SqlParser's splitting: CALL is stored as an Execute
 * query, and VALUES, which yields rows, as a SELECT.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// Splits DB2 scripts: CALL runs a procedure and VALUES returns rows.
    /// </summary>
    public class DB2Parser : SqlParser
    {
        private const string call = "CALL";
        private const string values = "VALUES";

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd,
            List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end)
        {
            bool isCall = firstToken.Equals(call, StringComparison.OrdinalIgnoreCase);
            // The whole first token must match, ignoring case, so call counts but CALLS does not.
            if (isCall || firstToken.Equals(values, StringComparison.OrdinalIgnoreCase))
            {
                qdata = new SqlQueryData();
                qdata.QueryType = isCall ? SqlCommandType.Execute : SqlCommandType.SELECT;
                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                // Both positions move past the statement's last character, so the next statement
                // starts at end + 1; true marks it handled.
                tempstart = end + 1;
                start = tempstart;
                return true;
            }
            return false;
        }
    }
}
