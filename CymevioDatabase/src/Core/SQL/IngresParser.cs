/*
 * Adds Ingres terminal-monitor syntax to SqlParser: the \g and \p\g go commands are turned into
 * semicolons, and a statement starting with EXECUTE is stored as a PROCEDURE query.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// Splits Ingres scripts: the terminal monitor's \g (and \p\g) ends a statement like ';', and
    /// EXECUTE PROCEDURE runs a procedure.
    /// </summary>
    public class IngresParser : SqlParser
    {
        private const string execute = "EXECUTE";

        protected override string ReplaceDelimeters(string sqlText)
        {
            // \p\g is replaced first; the other way round its \g would go alone and leave a stray
            // \p, turning select 1\p\g into select 1\p; instead of select 1;.
            return sqlText.Replace(@"\p\g", ";").Replace(@"\g", ";");
        }

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd,
            List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end)
        {
            if (firstToken.Equals(execute, StringComparison.OrdinalIgnoreCase))
            {
                // qdata is a by-value parameter, so the caller's object is untouched; the query
                // reaches the caller only through queryList.
                qdata = new SqlQueryData();
                qdata.QueryType = SqlCommandType.PROCEDURE;
                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                tempstart = end + 1;
                start = tempstart;
                return true;
            }
            return false;
        }
    }
}
