/*
 * Checks how SqlParser and its dialect subclasses cut a script into statements and give each a
 * SqlCommandType. Each test compares the trimmed Query texts returned by ParseQuery, and at times
 * their QueryType, with expected arrays.
 */
using System.Linq;
using Cymevio.Database.Core.SQL;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Xunit;

namespace Cymevio.Tests.Database
{
    public class SqlParserTests
    {
        /// <summary>
        /// Trimming makes the expected texts ignore whitespace left around each statement.
        /// </summary>
        private static string[] Split(SqlParser parser, string script, ProviderType type = ProviderType.NotInitialized)
        {
            return parser.ParseQuery(script, type).Select(q => q.Query.Trim()).ToArray();
        }

        [Fact]
        public void SplitsScriptIntoTypedStatements()
        {
            var list = new SqlParser().ParseQuery("CREATE TABLE t (a int);\nINSERT INTO t VALUES (1);\nSELECT * FROM t;",
                ProviderType.NotInitialized);
            Assert.Equal(new[] { "CREATE TABLE t (a int)", "INSERT INTO t VALUES (1)", "SELECT * FROM t" }, list.Select(q => q.Query.Trim()));
            // CREATE TABLE counts as DML, just like INSERT.
            Assert.Equal(new[] { SqlCommandType.DML, SqlCommandType.DML, SqlCommandType.SELECT }, list.Select(q => q.QueryType).ToArray());
        }

        [Fact]
        public void CommentsAreRemoved()
        {
            string script = "-- heading\n# mysql note\n/* block\n ; still comment */ SELECT 1;\nSELECT 2; -- trailing; note\nSELECT '--x';";
            var list = new SqlParser().ParseQuery(script, ProviderType.MySQL);
            Assert.Equal(new[] { "SELECT 1", "SELECT 2", "SELECT '--x'" }, list.Select(q => q.Query.Trim()));
            Assert.All(list, q => Assert.Equal(SqlCommandType.SELECT, q.QueryType));
        }

        [Fact]
        public void UnclosedCommentDoesNotSwallowTheNextScript()
        {
            var parser = new SqlParser();
            // An unclosed comment yields nothing, and the same parser then splits the next script
            // normally, so no comment state lasts between calls.
            Assert.Empty(parser.ParseQuery("/* open", ProviderType.NotInitialized));
            Assert.Equal(new[] { "SELECT 1" }, Split(parser, "SELECT 1;"));
        }

        [Fact]
        public void InsertValuesHoldingSemicolonsStayOneStatement()
        {
            // The semicolon inside the quoted 'a;b' does not end the statement.
            Assert.Equal(new[] { "INSERT INTO t VALUES ('a;b')", "SELECT 1" },
                Split(new SqlParser(), "INSERT INTO t VALUES ('a;b'); SELECT 1;"));
            // Text is kept as written, down to the space before the bracket.
            Assert.Equal(new[] { "INSERT INTO t VALUES (1,'b' )", "ALTER TABLE t ADD c int" },
                Split(new SqlParser(), "INSERT INTO t VALUES (1,'b' ); ALTER TABLE t ADD c int;"));
            Assert.Equal(new[] { "INSERT INTO t SELECT 1 FROM x", "DELETE FROM t" },
                Split(new SqlParser(), "INSERT INTO t SELECT 1 FROM x; DELETE FROM t;"));
        }

        [Fact]
        public void LastStatementWithoutSemicolonIsKept()
        {
            // A last statement without a semicolon is still returned.
            Assert.Equal(new[] { "SELECT 1" }, Split(new SqlParser(), "SELECT 1"));
            Assert.Equal(new[] { "SELECT 1", "INSERT INTO t SELECT * FROM s" },
                Split(new SqlParser(), "SELECT 1; INSERT INTO t SELECT * FROM s"));
        }

        [Fact]
        public void ProcedureBodyIsOneStatement()
        {
            // The body between $$ marks holds semicolons yet stays one statement, which, unlike
            // the others, keeps its closing semicolon.
            string script = "CREATE OR REPLACE\nFUNCTION f() RETURNS int AS $$ BEGIN x := 1; RETURN x; END; $$ LANGUAGE plpgsql;\nSELECT f();";
            var result = Split(new PostgreParser(), script, ProviderType.PostgreSQL);
            Assert.Equal(2, result.Length);
            Assert.StartsWith("CREATE OR REPLACE", result[0]);
            Assert.EndsWith("plpgsql;", result[0]);
            Assert.Equal("SELECT f()", result[1]);

            // A trigger's BEGIN ... END block likewise stays whole, keeping END;.
            var trigger = Split(new SQLiteParser(), "CREATE TRIGGER tr AFTER INSERT ON t BEGIN UPDATE t SET a = 1; END;\nSELECT 1;");
            Assert.Equal(new[] { "CREATE TRIGGER tr AFTER INSERT ON t BEGIN UPDATE t SET a = 1; END;", "SELECT 1" }, trigger);
        }

        [Theory]
        [InlineData(typeof(MySqlParser), "SHOW TABLES", SqlCommandType.Other)]
        [InlineData(typeof(PostgreParser), "WITH x AS (SELECT 1) SELECT * FROM x", SqlCommandType.Select)]
        [InlineData(typeof(OracleParser), "DESC emp", SqlCommandType.Method)]
        [InlineData(typeof(OdbcParser), "EXEC p 1", SqlCommandType.Execute)]
        [InlineData(typeof(FireBirdParser), "EXECUTE PROCEDURE p", SqlCommandType.PROCEDURE)]
        [InlineData(typeof(InformixParser), "EXECUTE PROCEDURE p()", SqlCommandType.SELECT)]
        [InlineData(typeof(SQLServerParser), "EXEC sp_who", SqlCommandType.Execute)]
        [InlineData(typeof(DB2Parser), "CALL p(1)", SqlCommandType.Execute)]
        [InlineData(typeof(SQLiteParser), "PRAGMA table_info(t)", SqlCommandType.SELECT)]
        [InlineData(typeof(IngresParser), "EXECUTE PROCEDURE p", SqlCommandType.PROCEDURE)]
        [InlineData(typeof(SqlParser), "SHOW TABLES", SqlCommandType.DML)]
        public void DialectCommandsGetTheirType(System.Type parserType, string command, SqlCommandType expected)
        {
            // CreateInstance needs a public parameterless constructor in each parser type. The
            // appended UPDATE checks that each dialect command still ends at its semicolon; SHOW
            // TABLES is DML for the base parser but Other for MySqlParser.
            var parser = (SqlParser)System.Activator.CreateInstance(parserType);
            var list = parser.ParseQuery(command + ";\nUPDATE t SET a = 1;", ProviderType.NotInitialized);
            Assert.Equal(new[] { command, "UPDATE t SET a = 1" }, list.Select(q => q.Query.Trim()));
            Assert.Equal(expected, list[0].QueryType);
        }

        [Fact]
        public void DialectDelimitersSplitLikeSemicolons()
        {
            // GO on its own line ends a statement in either letter case for SQL Server; Ingres
            // ends one at \g, with or without \p before it, each backslash being doubled in the C#
            // string.
            Assert.Equal(new[] { "SELECT 1", "UPDATE t SET a = 1" }, Split(new SQLServerParser(), "SELECT 1\nGO\nUPDATE t SET a = 1\ngo\n"));
            Assert.Equal(new[] { "SELECT 1", "UPDATE t SET a = 1" }, Split(new IngresParser(), "SELECT 1\\p\\g\nUPDATE t SET a = 1\\g\n"));
        }
    }
}
