/*
 * Adds SQL Server batch syntax to SqlParser: GO lines become semicolons, and any statement whose
 * first token begins with EXEC is stored as an Execute query.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// Splits SQL Server scripts: a line holding only GO ends a batch like ';', and EXEC or
    /// EXECUTE runs a procedure.
    /// </summary>
    public class SQLServerParser : SqlParser
    {
        private const string exec = "EXEC";

        /// <summary>
        /// Multiline makes ^ and $ match at each line, so GO needs its own line with only spaces or
        /// tabs around it; GO inside GOTO or GO_COL is left alone.
        /// </summary>
        private static readonly Regex goLine = new Regex(@"^[ \t]*GO[ \t]*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        protected override string ReplaceDelimeters(string sqlText)
        {
            return goLine.Replace(sqlText, ";");
        }

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd,
            List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end)
        {
            // StartsWith lets EXEC and EXECUTE both match one constant, ignoring case.
            if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase))
            {
                qdata = new SqlQueryData();
                qdata.QueryType = SqlCommandType.Execute;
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
