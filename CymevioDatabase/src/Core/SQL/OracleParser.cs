/*
 * Adds an Oracle hook to the base SQL parser. A statement whose first token starts with DESC
 * becomes one method-type query entry, and the caller is told to skip past it.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider.Data;


namespace Cymevio.Database.Core.SQL {
    public class OracleParser: SqlParser {
        #region General variables
        const string desc = "DESC";
        const string explain = "EXPLAIN";
        const string analyze = "ANALYZE";
        #endregion
        public OracleParser(): base() {
        }

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd,List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end) {            
            // The ignore-case prefix test also matches longer words such as DESCRIBE. On a match,
            // both cursors move to end + 1, so parsing resumes after this statement.
            if (firstToken.StartsWith(desc, StringComparison.OrdinalIgnoreCase)) {
                qdata = new SqlQueryData();
                qdata.QueryType = SqlCommandType.Method;

                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                tempstart = end + 1;
                start = tempstart;
                return true;
            } else  
                return false;
        }

    }
}
