/*
 * Integration tests that run each provider (SQLite, MySQL, PostgreSQL) against a real database.
 * Each test first builds the same schema with raw SQL through a separate setup provider. It then
 * connects again through Connect, which takes the program's connect path, and checks the metadata
 * the provider loads. Other tests check which parser each provider type gets, how a wrong password
 * is reported, and that a connection string edited in the setup dialog still runs MySQL user
 * variables. The MySQL and PostgreSQL tests need reachable servers, while SQLite uses a temporary
 * file.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using Cymevio.Database.Core.SQL;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Query.DbConnection;
using Cymevio.Framework.Data;
using Cymevio.Framework.Dialogs;
using Xunit;
using Status = Cymevio.Database.Query.DbConnection.ApplicationManager.ConnectionStatus;

namespace Cymevio.Tests.Provider
{
    public class ProviderTests
    {
        /// <summary>
        /// Read from the CYMEVIO_MYSQL environment variable, with a local default when it is unset;
        /// internal, so other classes in the test assembly can use it.
        /// </summary>
        internal static readonly string MySql = Environment.GetEnvironmentVariable("CYMEVIO_MYSQL")
            ?? "Server=127.0.0.1;Port=3306;User ID=cymevio;Password=cymevio;Database=cymevio_test";
        internal static readonly string PgSql = Environment.GetEnvironmentVariable("CYMEVIO_PGSQL")
            ?? "Host=127.0.0.1;Port=5432;Username=cymevio;Password=cymevio;Database=cymevio_test";

        /// <summary>
        /// The schema has a foreign key from orders.customer_id to customer.id, one index, and a
        /// view over orders; the assertions below expect exactly these names.
        /// </summary>
        private const string Tables = "CREATE TABLE customer (id INT PRIMARY KEY, name VARCHAR(20) NOT NULL);"
            + "CREATE TABLE orders (id INT PRIMARY KEY, customer_id INT, total DECIMAL(8,2) NOT NULL, "
            + "FOREIGN KEY (customer_id) REFERENCES customer (id));"
            + "CREATE INDEX ix_total ON orders (total); CREATE VIEW big_orders AS SELECT id, total FROM orders WHERE total > 10;";
        /// <summary>
        /// Two orders with totals 20 and 5, so the orders count is "2" and big_orders returns one
        /// row, since only 20 is above 10.
        /// </summary>
        private const string Rows = "INSERT INTO customer VALUES (1, 'a'); INSERT INTO orders VALUES (1, 1, 20), (2, 1, 5);";

        /// <summary>
        /// Writes the content to a new temporary file and returns a connection string that points
        /// at it; with "" the file is empty and serves as a fresh database.
        /// </summary>
        private static string SQLiteFile(string content)
        {
            string file = Path.GetTempFileName();
            System.IO.File.WriteAllText(file, content);
            return "Data Source=" + file;
        }

        /// <summary>
        /// Connects as the program does: a provider from ProviderFactory, then ApplicationManager.ConnectToHost.
        /// </summary>
        private static (Status, string, ConnectionData, DatabaseProvider) Connect(ProviderType type, string cs)
        {
            var cd = new ConnectionData { ProviderType = type, ConnectionString = cs };
            var provider = ProviderFactory.CreateProvider(type);
            var done = new ManualResetEventSlim();
            Status status = Status.Continue;
            string msg = null;
            var manager = new ApplicationManager();
            // Continue reports from intermediate steps are ignored; a report with any other status
            // records that status and message and releases the wait.
            manager.OnConnect += (step, s, m, e) => { if (s != Status.Continue) { status = s; msg = m; done.Set(); } };
            manager.ConnectToHost(cd, provider);
            // Fails the test after 60 seconds, so a connect that never reports an end status
            // cannot hang the run.
            Assert.True(done.Wait(60000));
            return (status, msg, cd, provider);
        }

        /// <summary>
        /// The drop script clears tables left on the shared servers by earlier runs, dropping the
        /// view before the table it reads; SQLite gets a new file, so it needs none. PostgreSQL
        /// needs a trigger function to exist before the trigger itself.
        /// </summary>
        [Theory]
        [InlineData(ProviderType.SQLite, "", "CREATE TRIGGER tr_orders AFTER INSERT ON orders BEGIN UPDATE orders SET total = total; END;")]
        [InlineData(ProviderType.MySQL, "DROP VIEW IF EXISTS big_orders; DROP TABLE IF EXISTS orders, customer;",
            "CREATE TRIGGER tr_orders BEFORE INSERT ON orders FOR EACH ROW SET NEW.total = NEW.total;")]
        [InlineData(ProviderType.PostgreSQL, "DROP VIEW IF EXISTS big_orders; DROP TABLE IF EXISTS orders, customer;",
            "CREATE OR REPLACE FUNCTION tr_fn() RETURNS trigger AS $$ BEGIN RETURN NEW; END $$ LANGUAGE plpgsql;"
            + "CREATE TRIGGER tr_orders BEFORE INSERT ON orders FOR EACH ROW EXECUTE FUNCTION tr_fn();")]
        public void ConnectsAndLoadsTheDatabase(ProviderType type, string drop, string trigger)
        {
            string cs = type == ProviderType.MySQL ? MySql : type == ProviderType.PostgreSQL ? PgSql : SQLiteFile("");
            using (var setup = ProviderFactory.CreateProvider(type))
            {
                setup.Connect(cs, false);
                // The trigger must come after Tables because it is attached to orders; the rows
                // are inserted last, and each trigger leaves total unchanged.
                setup.ExecuteNonQuery(drop + Tables + trigger + Rows);
            }

            // The second connection goes through ApplicationManager, which fills provider.Server
            // with the databases, tables and views checked below.
            var (status, msg, cd, provider) = Connect(type, cs);
            Assert.Equal(Status.Finished, status);
            Assert.True(cd.IsConnected);
            DatabaseData db = provider.Server.CurrentDatabase;
            Assert.Contains(db, provider.Server.Databases);
            TableData orders = db.Tables.Single(t => t.Name == "orders");
            // The test expects this exact order, customer before orders.
            Assert.Equal(new[] { "customer", "orders" }, db.Tables.Select(t => t.Name));
            // The row count is held as a string.
            Assert.Equal("2", orders.Count);
            Assert.Equal("big_orders", db.Views.Single().Name);

            // Columns are filled only after this call; indexes, triggers and view columns below
            // load the same way.
            provider.LoadTableData(orders);
            Assert.Equal(new[] { "id", "customer_id", "total" }, orders.Columns.Items.Select(c => c.Name));
            Assert.True(orders.Columns.Items[0].IsPrimaryKey && orders.Columns.Items[2].NotNull && !orders.Columns.Items[1].NotNull);
            Assert.True(orders.Columns.Items[1].IsForeignKey && !orders.Columns.Items[2].IsForeignKey);
            provider.LoadIndexList(orders);
            // Contains rather than Single, because the primary key may add its own index to the
            // list.
            Assert.Contains(orders.Indexes, i => i.Name == "ix_total" && !i.PrimaryKey);
            provider.LoadTriggerList(orders);
            Assert.Equal("tr_orders", orders.Triggers.Single().Name);
            provider.LoadViewColumns(db.Views[0]);
            Assert.Equal(new[] { "id", "total" }, db.Views[0].Columns.Items.Select(c => c.Name));
            // Fills db.Relations; the single foreign key gives one relation.
            provider.InitRelations();
            RelationData rel = db.Relations.Single();
            Assert.Equal("orders.customer_id -> customer.id", $"{rel.TableName}.{rel.ColumnName} -> {rel.ReferencedTable}.{rel.ReferencedColumn}");
            Assert.Single(provider.ExecuteSelectAsDS("SELECT * FROM big_orders").Tables[0].Rows);
            provider.Dispose();
        }

        [Theory]
        [InlineData(ProviderType.SQLite, typeof(SQLiteParser))]
        [InlineData(ProviderType.MySQL, typeof(MySqlParser))]
        [InlineData(ProviderType.PostgreSQL, typeof(PostgreParser))]
        public void ParserFollowsTheProvider(ProviderType type, Type parser)
        {
            // The provider is never connected, so the parser is chosen from the provider object
            // alone.
            Assert.IsType(parser, ParserFactory.GetSqlParser(ProviderFactory.CreateProvider(type)));
        }

        [Fact]
        public void WrongPasswordGivesTheClientsError()
        {
            // The added Password key comes after the one in MySql and replaces it.
            var (status, msg, cd, provider) = Connect(ProviderType.MySQL, MySql + ";Password=wrong");
            Assert.Equal(Status.Error, status);
            // The message is the client's error text, passed through unchanged.
            Assert.Contains("Access denied", msg);
            Assert.False(cd.IsConnected);
        }

        [Fact]
        public void MySqlConnectionFromTheDialogKeepsUserVariables()
        {
            // The builder is used only to read the Server and Database values for the dialog's
            // fields.
            var server = new DbConnectionStringBuilder { ConnectionString = MySql };
            var cd = new ConnectionData
            {
                ProviderType = ProviderType.MySQL,
                HostName = (string)server["Server"],
                DefaultDatabase = (string)server["Database"],
                ConnectionString = MySql
            };
            // The dialog is a window, so it runs on the shared window thread; after the accept
            // click the test uses whatever connection string cd then holds.
            UiThread.Run(() =>
            {
                using (var form = new ConnectionSetupForm(null, null))
                {
                    form.EditData(cd, 0);
                    form.Show();
                    form.AcceptButton.PerformClick();
                }
            });

            using (DatabaseProvider provider = ProviderFactory.CreateProvider(ProviderType.MySQL))
            {
                provider.Connect(cd.ConnectionString, true);
                // The batch sets a session variable and reads it back; "3" shows that the
                // connection made from the dialog's string accepts user variables.
                Assert.Equal("3", provider.ExecuteSelectAsDS("SET @n = 3; SELECT @n;").Tables[0].Rows[0][0].ToString());
            }
        }
    }
}
