/*
 * Extends the base SQL parser with MySQL statements it passes through unchanged. Any statement
 * whose first token starts with SHOW or CALL is queued as a query of type Other with its full
 * command text, and the parse cursors are moved past it.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// Sql parser for MySql
    /// </summary>
    public class MySqlParser:SqlParser
    {
        const string show = "SHOW";
        const string call = "CALL";
        public MySqlParser()
        {
        }

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd,
            List<SqlQueryData> queryList, SqlQueryData qdata,ref int tempstart,ref int start,ref int count,int end)
        {
            // The match is a case-insensitive prefix test, so "show" and "CALLER" both match.
            if (firstToken.StartsWith(show, StringComparison.OrdinalIgnoreCase) ||
                      firstToken.StartsWith(call, StringComparison.OrdinalIgnoreCase))
            {
                qdata = new SqlQueryData();
                qdata.QueryType = SqlCommandType.Other;
                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                // Both cursors move to just past the statement end, and returning true reports
                // that this statement was consumed here.
                tempstart = end + 1;
                start = tempstart;
                return true;
         
            }
            return false;
        }
    }
}
