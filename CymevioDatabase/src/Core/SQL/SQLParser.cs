using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// The SQL Parser
    /// </summary>
    public class SqlParser
    {
        #region Fields
        protected const string select = "SELECT";
        protected const string insert = "INSERT";
        protected const string delete = "DELETE";
        protected const string drop = "DROP";
        protected const string update = "UPDATE";
        protected const string procedure = "PROCEDURE";
        protected const string create = "CREATE";
        protected const string function = "FUNCTION";
        protected const string trigger = "TRIGGER";
        protected const string commit = "COMMIT";
        protected const string DESCRIBE = "DESCRIBE";
        const string explain = "EXPLAIN";
        protected const string empty = " \n";

        private const string cEnd = "*/";
        private const string cStart = "/*";
        private const string comment1 = "--";
        private const string comment2 = "#";

        private bool commentStart = false;

        private List<SqlQueryData> queryList;
        protected string[] procedureStartTokens = new [] { procedure,  function, trigger };
        protected string[] procedureEndTokens = new[] { "END;", "END" };

        protected static readonly char[] SEPARATOR = new[] { ' ' };

        private bool canceParsing = false;

        #endregion Fields

        #region Methods
        /// <summary>
        /// Cancel parsing
        /// </summary>
        public void Cancel()
        {
            // ParseQuery clears this flag on entry and checks it once per statement, so a Cancel
            // before the call has no effect.
            canceParsing = true;
        }
        /// <summary>
        /// Parses the a SQL Query
        /// </summary>
        /// <param name="sqlText">The SQL text.</param>
        /// <returns></returns>
        public List<SqlQueryData> ParseQuery(string sqlText, ProviderType providerType)
        {
            canceParsing = false;
            queryList = new List<SqlQueryData>();
            // Comments are removed first so a ';' inside them cannot split statements, then the
            // dialect's own delimiters become ';'. TrimEnd drops the final " \n" that
            // RemoveComments appends.
            sqlText = ReplaceDelimeters(RemoveComments(sqlText)).TrimEnd();
            //---------------------------------
            //starting always with custom commands
            int end = CustomCommand(sqlText, 0);
            int start = 0;      //current location of string being sendt
            int tempstart = 0;  //keeping track of the current position
            int count = 0;    //keeping track of the length of the string being sent
            do
            {
                if (canceParsing) break;
                count = end - start;
                // A ';' right at start, or no ';' left (end is -1), ends the loop; the block below
                // takes all remaining text as one command.
                if (count <= 0)
                    break;
                //in cases when there are too many returns before the call
                string sqlCmd = sqlText.Substring(start, count).Trim();       //SELECT * FROM ORDERS   
                // A whitespace-only piece adds no query; ParseSingleCommand still moves start past
                // its ';'.
                if (sqlCmd.Length == 0)
                {
                    end = IndexOf(sqlText, start);
                    if (end == start) break;
                    // Here end is -1; continue goes to the loop test, which then ends the loop.
                    if (end < start) continue;
                }
                ParseSingleCommand(sqlText, sqlCmd, ref tempstart, ref start, ref count, end);
                end = CustomCommand(sqlText, start);
            } while (end != -1);

            // Unless parsing was cancelled, text after the last ';' is the final command. For
            // "SELECT 1; SELECT 2" it is " SELECT 2", kept untrimmed.
            if (!canceParsing && start < sqlText.Length)
            {
                string sqlCmd = sqlText.Substring(start, sqlText.Length - start);
                if (sqlCmd.Length > 0)
                {
                    ParseSingleCommand(sqlText, sqlCmd, ref tempstart, ref start, ref count, sqlText.Length);
                }
            }
            return queryList;
        }

        protected virtual int IndexOf(string sqlText, int start)
        {
            return sqlText.IndexOf(';', start);
        }

        /// <summary>
        /// Replaces the delimeters.
        /// </summary>
        /// <param name="sqlText">The SQL text.</param>
        /// <returns></returns>
        protected virtual string ReplaceDelimeters(string sqlText)
        {
            return sqlText;
        }

        /// <summary>
        /// Parses the command.
        /// </summary>
        /// <param name="sqlText">The SQL text.</param>
        /// <param name="sqlCmd">The SQL CMD.</param>
        /// <param name="tempstart">The tempstart.</param>
        /// <param name="start">The start.</param>
        /// <param name="count">The count.</param>
        /// <param name="end">The end.</param>
        private void ParseSingleCommand(string sqlText, string sqlCmd, ref int tempstart, ref int start, ref int count, int end)
        {
            SqlQueryData qdata;
            qdata = new SqlQueryData();
            // Splits on spaces only, into at most six tokens with the sixth holding the rest. Later
            // tokens may keep a leading newline; CheckProcedureStartToken trims them.
            string[] sqlTokens = sqlCmd.Split(SEPARATOR, 6, StringSplitOptions.RemoveEmptyEntries);
            string firstToken = "";
            if (sqlTokens.Length > 0)
                firstToken = sqlTokens[0].Trim();
            if (firstToken.Equals(insert, StringComparison.OrdinalIgnoreCase))
            {//insert
                // A real end (or the end of the text) completes the piece; otherwise the ';' is
                // taken as part of a value and joined with what follows.
                if (end >= sqlText.Length || IsSqlDelimiter(sqlText, end))
                {
                    qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.DML;
                    qdata.Query = RemoveCommands(sqlCmd);
                    queryList.Add(qdata);
                    tempstart = end + 1;
                    start = tempstart;
                    return;
                }


                // A ';' inside a literal splits an INSERT early. From "INSERT INTO t VALUES
                // ('a;b'); SELECT 1;" the piece "INSERT INTO t VALUES ('a" gets ";b')" appended.
                tempstart = end + 1;
                int newstart;
                sqlCmd = ParseInsertCommand(sqlCmd, sqlText, tempstart, out newstart);
                start =  newstart;
                qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.DML;
                qdata.Query = RemoveCommands(sqlCmd);
                queryList.Add(qdata);
            }
            else if (firstToken.StartsWith(select, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(explain, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(DESCRIBE, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.SELECT;
                qdata.Query = RemoveCommands(sqlCmd);
                queryList.Add(qdata);
                tempstart = end + 1;
                start = tempstart;
                return;
            }
            else 
            {
                // check for procedure
                if (ParseProcedureCommand(sqlTokens, firstToken, sqlText, sqlCmd, queryList, qdata, ref tempstart, ref start, ref count, end))
                {
                    return;
                } 
                else if(CustomCommands(sqlTokens, firstToken, sqlText, sqlCmd, queryList, qdata, ref tempstart, ref start, ref count, end)){
                    return;
                }
                else
                {
                    count = sqlText.Length - start;
                    //Normal Command
                    if (sqlCmd.Length > 0)
                    {
                        qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.DML;
                        qdata.Query = RemoveCommands(sqlCmd);
                        queryList.Add(qdata);
                    }
                    tempstart = end + 1;
                    start = tempstart;
                }
            }
        }
        protected virtual bool CustomCommands(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd, List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end) {
            return false;
        }
        protected virtual int CustomCommand(string sqlText, int start)
        {
            if (start > sqlText.Length) return -1;
            int end = IndexOf(sqlText, start);
            return end;
        }

        /// <summary>
        /// Checks if the next character is a delimiter
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="idx1">The IDX1.</param>
        /// <returns></returns>
        protected bool IsSqlDelimiter(string str, int idx1)
        {
            // idx1 is a candidate delimiter position from 1 to str.Length; spaces before it are
            // skipped to reach the last real character.
            char ch = str[idx1 - 1];

            int i = idx1 - 2;

            while (ch == ' ')
                ch = str[i--];

            // Single quotes are searched before double quotes. The ')' ends the statement when the
            // last quote before it is followed by ',' or ')' and not preceded by '\' or '('. It
            // also ends the statement when no quote exists.
            if (ch == ')')
            {
                int idx2 = str.LastIndexOf('\'', i);

                if (idx2 == -1)
                    idx2 = str.LastIndexOf('"', i);

                if (idx2 != -1)
                {
                    ch = str[idx2 + 1];
                    char ch2 = str[idx2 - 1];

                    i = idx2 + 1;

                    while (ch == ' ')
                        ch = str[i++];

                    if ((ch == ',' || ch == ')') && ch2 != '\\' && ch2 != '(')
                        return true;
                }
                else
                    return true;
            }

            int j = idx1 + 1;

            if (j <= str.Length)
            {
                string s2 = str.Substring(idx1 + 1).TrimStart(new char[0]);

                // Otherwise the ';' counts only if the following text starts with one of these
                // eight keywords; any other word gives false.
                if (s2.StartsWith(insert, StringComparison.OrdinalIgnoreCase) ||
                    s2.StartsWith(delete, StringComparison.OrdinalIgnoreCase) ||
                    s2.StartsWith(select, StringComparison.OrdinalIgnoreCase) ||
                    s2.StartsWith(create, StringComparison.OrdinalIgnoreCase) ||
                    s2.StartsWith(update, StringComparison.OrdinalIgnoreCase) ||
                    s2.StartsWith(drop, StringComparison.OrdinalIgnoreCase) ||
                    s2.StartsWith(commit, StringComparison.OrdinalIgnoreCase) ||
                    s2.StartsWith(trigger, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the comments.
        /// </summary>
        /// <param name="sqlText">The SQL text.</param>
        /// <returns></returns>
        public string RemoveComments(string sqlText)
        {
            sqlText = sqlText.TrimStart();
            commentStart = false;
            string[] parts = sqlText.Split('\n');
            StringBuilder sb = new StringBuilder(sqlText.Length);
            foreach (string part in parts)
            {
                // An empty char array trims all trailing whitespace, including the '\r' of CRLF
                // line ends.
                string p = part.TrimEnd(new char[0]);

                // Lines starting with '#' or '--' are dropped, and a '--' comment later in a line
                // is cut off.
                p = CutLineComment(p);
                if (!p.StartsWith(comment2, StringComparison.OrdinalIgnoreCase) &&
                    !p.StartsWith(comment1, StringComparison.OrdinalIgnoreCase))
                {
                    if (p.StartsWith(cStart, StringComparison.OrdinalIgnoreCase))
                    {
                        commentStart = true;
                    }

                    int commentEnd = p.IndexOf(cEnd, StringComparison.OrdinalIgnoreCase);
                    if (commentStart && commentEnd != -1)
                    {
                        // Text after the comment's end, as in "/* c */ SELECT 1;", stays.
                        commentStart = false;
                        string rest = p.Substring(commentEnd + cEnd.Length);
                        if (rest.Trim().Length > 0)
                            sb.Append(rest + empty);
                    }
                    else if (!commentStart)
                    {
                        // The space before each newline keeps a line's last word apart from the
                        // next line's first under the space-only split.
                        sb.Append(p + empty);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Cuts a '--' comment off a line; a '--' inside quotes stays.
        /// </summary>
        private static string CutLineComment(string line)
        {
            char quote = '\0';
            for (int i = 0; i < line.Length - 1; i++)
            {
                char ch = line[i];
                if (quote != '\0')
                {
                    if (ch == quote) quote = '\0';
                }
                else if (ch == '\'' || ch == '"')
                    quote = ch;
                else if (ch == '-' && line[i + 1] == '-')
                    return line.Substring(0, i).TrimEnd();
            }
            return line;
        }

        /// <summary>
        /// Parses the insert command.
        /// </summary>
        /// <param name="sqlCmd">The SQL CMD.</param>
        /// <returns></returns>
        protected string ParseInsertCommand(string sqlCmd, string sqlText, int tempstart, out int newstart)
        {
            sqlCmd = sqlCmd + ";";
            int start = tempstart;
            //index of the last delimiter
            int idx1 = sqlText.IndexOf(';', start);
            int indext;
            indext = idx1;
            //go through and search for the next delimiter
            while (idx1 != -1)
            {
                indext = idx1;
                start = idx1 + 1;
                if (IsSqlDelimiter(sqlText, idx1))
                {
                    break; //break out - next delimiter found
                }
                idx1 = sqlText.IndexOf(';', start);
            }

            // With no later ';', the command is the piece plus ';' and newstart sits just past it.
            // If later ones exist but none passes IsSqlDelimiter, text up to the last one is
            // joined.
            if (indext != -1)
            {
                sqlCmd = sqlCmd + sqlText.Substring(tempstart, indext - tempstart).Trim();  //adding insert ... to the end with ';'
            }
            newstart = start;
            return sqlCmd;
        }

        public int FindProcedureEnd(string sqlText, int start, out int endLen) {
            // Returns the first listed token found, not the earliest match, so "END;" is listed
            // before "END" to keep the ';' in the statement. Matching is a case-insensitive
            // substring search.
            foreach (var x in procedureEndTokens) {
                int endx = sqlText.IndexOf(x, start, StringComparison.OrdinalIgnoreCase);
                if (endx != -1) {
                    endLen = x.Length;
                    return endx;
                }
            }
            endLen = 0;
            return -1;
        }
        protected bool ParseProcedureCommand(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd, List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end)
        {
            if (CheckProcedureStartToken(sqlTokens))
            {
                int finishLen = 0;
                // A routine body holds its own ';' delimiters, so its end is searched from the
                // statement start rather than taken from the split.
                int finishx = FindProcedureEnd(sqlText, start, out finishLen);
                if (finishx != -1)
                {
                    end = finishx;
                    tempstart = tempstart + 1;
                }

                if (end != -1)
                {
                    // For "CREATE PROCEDURE p AS BEGIN x; END;" with start 0, "END;" is at 31, so
                    // count is 35 and parsing resumes at 35.
                    count = (end + finishLen) - start;
                    sqlCmd = sqlText.Substring(start, count).Trim();

                    
                    qdata = new SqlQueryData();
                    qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.DML;
                    qdata.Query = RemoveCommands(sqlCmd);
                    queryList.Add(qdata);

                    tempstart = end + finishLen;
                }
                else
                {
                    count = sqlText.Length - start;
                    qdata = new SqlQueryData();
                    qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.DML;
                    qdata.Query = RemoveCommands(sqlCmd);
                    queryList.Add(qdata);
                }

                start = tempstart;
                return true;
            }
            return false;
        }

        protected bool CheckProcedureStartToken(string[] sqlTokens)
        {
            // Needs CREATE plus at least two tokens. A later token must equal PROCEDURE, FUNCTION
            // or TRIGGER exactly, so "CREATE OR REPLACE FUNCTION f" matches and "CREATE TABLE
            // procedure_log" does not.
            if (sqlTokens.Length > 2)
            {
                if (sqlTokens[0].Equals(create, StringComparison.OrdinalIgnoreCase))
                {
                    for (int i = 1; i < sqlTokens.Length; i++)
                    {
                        string token = sqlTokens[i].Trim();
                        foreach (string comm in procedureStartTokens)
                        {
                            if (comm.Equals(token, StringComparison.OrdinalIgnoreCase)) return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the unnecessary commands.
        /// </summary>
        /// <param name="sqlText">The SQL text.</param>
        /// <returns></returns>
        protected virtual string RemoveCommands(string sqlText)
        {
            return sqlText;
        }
        #endregion Methods
    }

    /// <summary>
    /// The SQL Parser
    /// </summary>
    public class FireBirdParser : SqlParser
    {
        private const string execute = "EXECUTE";

        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end)
        {
            // EXECUTE statements are typed PROCEDURE and stored without passing through
            // RemoveCommands.
            if (firstToken.StartsWith(execute, StringComparison.OrdinalIgnoreCase)) {//execute procedure
                qdata = new SqlQueryData();
                qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.PROCEDURE;
                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                tempstart = end + 1;
                start = tempstart;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The SQL Parser
    /// </summary>
    public class InformixParser : SqlParser
    {
        private const string exec = "EXEC";
        private const string go = "GO";
        const string explain = "EXPLAIN";

        public InformixParser()
        {
            // Listed longest first because FindProcedureEnd takes the first token found, so "END
            // PROCEDURE;" wins even if "END;" appears earlier.
            this.procedureEndTokens = new[] { "END PROCEDURE;", "END;", "END" };
        }
        protected override bool CustomCommands(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, List<SqlQueryData> queryList, SqlQueryData qdata, ref int tempstart, ref int start, ref int count, int end) {
            // GO is checked before EXEC, both as prefixes of the first token. EXEC, which also
            // covers EXECUTE, is typed SELECT.
            if (firstToken.StartsWith(go, StringComparison.OrdinalIgnoreCase)) {
                qdata = new SqlQueryData();
                qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.DML;
                qdata.Query = sqlCmd;
                queryList.Add(qdata);
                tempstart = end + 1;
                start = tempstart;
                return true;
            } else if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase)) {//execute procedure
                qdata = new SqlQueryData();
                qdata.QueryType = Cymevio.Database.Provider.Data.SqlCommandType.SELECT;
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
