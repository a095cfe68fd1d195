/*
 * PostgreSQL dialect of SqlParser: it sets the tokens that end a procedure body, treats statements
 * starting with WITH as selects, and can strip whole-line "--" comments from script text.
 */
using System;
using System.Collections.Generic;


using System.Data.Common;
using Cymevio.Database.Provider.Data;
using System.Text;

namespace Cymevio.Database.Core.SQL
{
    public class PostgreParser : SqlParser
    {
       

        private const string explain = "EXPLAIN";


        private const string exec = "EXEC";


        private const string with = "WITH";

        private const string comment1 = "--";

        public PostgreParser()
        {
            // Inherited field; the base parser uses these strings to recognise where a procedure
            // body ends.
            procedureEndTokens = new String[] { "plpgsql;","END;","END" };
        }



        /// <summary>
        /// Hook called by the base parser for each statement; returning true means this method has
        /// consumed the statement. The new SqlQueryData reaches the caller only through queryList,
        /// because qdata is not passed by ref.
        /// </summary>
        protected override bool CustomCommands(string[] sqlToken,string firstToken, string sqlText,string sqlCmd,
            List<SqlQueryData> queryList, SqlQueryData qdata,
           ref int tempstart, ref int start, ref int count,int end)
        {

            // The match is a case-insensitive prefix test on the first token.
            if (firstToken.StartsWith(with, StringComparison.OrdinalIgnoreCase))
            {
                

                

                qdata = new SqlQueryData();
                qdata.QueryType = SqlCommandType.Select;
                qdata.Query = sqlCmd;


                
                queryList.Add(qdata);

                // Moves both positions past end, so the base parser resumes at the next statement.
                tempstart = end + 1;
                start = tempstart;
                return true;

            }

            

            return false;
        }



       
        /** \brief Removes PostgreSQL line comments from script text	

		   \return Cleared text 	*/
        public string RemovePostgreComments(string sqlText)
        {
            // Splitting on '\n' leaves any '\r' on each line; the Trim below removes it.
            string[] lines = sqlText.Split('\n');

            StringBuilder sp = new StringBuilder(sqlText.Length);

            foreach (string line in lines)
            {
                string temp = line.Trim();

                // The emptiness test looks at the untrimmed line, so a line holding only spaces
                // passes and adds just the separator.
                if (line == string.Empty)
                    continue;

                if (temp.StartsWith(comment1, StringComparison.Ordinal))
                    continue;

                // Each kept line is trimmed and followed by the inherited empty member. Only lines
                // that start with "--" are dropped; a "--" after code on the same line stays.
                sp.Append(temp + empty);
            }

            return sp.ToString();
        }
    }
}
