/*
 * Runs the Tools menu's jobs against SQLite files and against the MySQL test database named by
 * ProviderTests.MySql, and checks results by reading the tables back through AppState.Provider.
 * Dialogs the tests create themselves are shown modeless, filled by Fill and run with their
 * button. Tools started from the menu wait on their dialog, so Answer fills it. ConnectMySql drops
 * and recreates the tables first, so the MySQL tests start from the same rows. Most tests end by
 * checking that the message service recorded nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Cymevio.Database.Main.Data.Settings;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.FileMaster.Main;
using Cymevio.FileMaster.Main.Dialogs;
using Cymevio.FileMaster.Main.Logic;
using Cymevio.FileMaster.Main.UI.Settings;
using Cymevio.Framework.Data;
using Cymevio.Tests.Provider;
using DevComponents.DotNetBar;
using Xunit;

namespace Cymevio.Tests.FileMaster
{
    /// <summary>
    /// The main window's tools on SQLite files the tests make, and on the MariaDB test databases
    /// where the program enables more tools. A dialog is shown without waiting for it, filled in and
    /// run with its button.
    /// </summary>
    public class ToolsTests : MainWindowTests
    {
        /// <summary>
        /// There is no foreign key and no view here. customer holds 1 'a' and 2 'b', and orders
        /// holds one row (1, 1).
        /// </summary>
        private const string Tables = "CREATE TABLE customer (id INT PRIMARY KEY, name VARCHAR(20));"
            + "CREATE TABLE orders (id INT PRIMARY KEY, customer_id INT);"
            + "INSERT INTO customer VALUES (1, 'a'); INSERT INTO customer VALUES (2, 'b'); INSERT INTO orders VALUES (1, 1);";

        private void Connect(string sql)
        {
            // Each call makes a new SQLite file, so a second Connect moves the window to a new
            // database.
            Assert.True(frame.Connect(Connection(NewDatabase(sql))));
        }

        /// <summary>
        /// Makes the tables anew in the MariaDB test database, or in the one whose name ends in
        /// suffix, and connects the main window to it.
        /// </summary>
        private void ConnectMySql(string sql, string suffix = "")
        {
            // The suffix is appended to the Database value of the test connection string. With
            // "2", a second test database is used.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = ProviderTests.MySql };
            builder["Database"] = builder["Database"] + suffix;
            using (DatabaseProvider setup = ProviderFactory.CreateProvider(ProviderType.MySQL))
            {
                setup.Connect(builder.ConnectionString, false);
                // Dropping the big_orders view and both tables first lets the given script build
                // them from scratch on every run.
                setup.ExecuteNonQuery("DROP VIEW IF EXISTS big_orders; DROP TABLE IF EXISTS orders, customer;" + sql);
            }
            ConnectionData cd = new ConnectionData
            {
                ConnectionName = "test",
                ProviderType = ProviderType.MySQL,
                ConnectionString = builder.ConnectionString
            };
            Assert.True(frame.Connect(cd));
        }

        private string[] EnabledTools()
        {
            // The texts of the Tools menu's enabled items, in menu order. OfType skips separators
            // and other items that are not menu items.
            return Menu("&Tools").DropDownItems.OfType<ToolStripMenuItem>().Where(i => i.Enabled).Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Fills the dialog's first path box (and its table list), presses the button and checks
        /// that no error was shown.
        /// </summary>
        private void Run(Form dialog, string button, string file, string table = null)
        {
            // Show, not ShowDialog, returns at once, so the test can fill the dialog on this
            // thread.
            dialog.Show();
            Fill(dialog, button, file, table);
            // The dialog is disposed right after its button runs, so the button's work has to
            // finish within the click.
            dialog.Dispose();
            Assert.Empty(messages.Shown);
        }

        private static void Fill(Form dialog, string button, string file, string table)
        {
            // Only the first text box gets the path and the single combo box gets the table, which
            // fits dialogs with one box of each kind.
            Find<TextBox>(dialog).First().Text = file;
            if (table != null)
            {
                Find<ComboBox>(dialog).Single().SelectedItem = table;
            }
            Find<Button>(dialog).Single(b => b.Text == button).PerformClick();
        }

        private static string Rows(string table)
        {
            // Rows are ordered by id, with fields joined by commas and rows by semicolons, so
            // customer gives "1,a;2,b". A field such as "c, d" appears unquoted.
            return string.Join(";", AppState.Provider.ExecuteSelectAsDS("SELECT * FROM " + table + " ORDER BY id")
                .Tables[0].Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        private static string TempFile(string text)
        {
            string file = Path.GetTempFileName();
            System.IO.File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void SqlExportOfTwoTablesIsReadBackIntoANewDatabase()
        {
            UiThread.Run(() =>
            {
                Connect(Tables);
                frame.Show();
                // Every table in the list is selected, so the export covers both.
                foreach (ListViewItem item in frame.tableList.listView.Items)
                    item.Selected = true;
                string script = Path.GetTempFileName();

                Run(frame.tableList.CreateSqlExportDialog(), "Export", script);

                // The exported script becomes the new database's setup, so it has to recreate the
                // tables as well as fill them.
                Connect(System.IO.File.ReadAllText(script));
                Assert.Equal("1,a;2,b", Rows("customer"));
                Assert.Equal("1,1", Rows("orders"));
            });
        }

        [Fact]
        public void PackageIsExportedAndImportedIntoAnotherDatabase()
        {
            UiThread.Run(() =>
            {
                ConnectMySql(Tables);
                string package = Path.GetTempFileName();
                // The package comes from the first test database and goes into the one with suffix
                // 2, which has only an empty customer table, so orders must come from the package.
                Run(new PackageExportDialog(messages, AppState.Provider, null, new PackageExportSettings()), "Export", package);

                ConnectMySql("CREATE TABLE customer (id INT PRIMARY KEY, name VARCHAR(20));", "2");
                Run(new PackageImportDialog(AppState.Provider, messages), "Import", package);

                Assert.Equal("1,a;2,b", Rows("customer"));
                Assert.Equal("1,1", Rows("orders"));
            });
        }

        [Fact]
        public void XmlFileIsImported()
        {
            UiThread.Run(() =>
            {
                ConnectMySql(Tables);
                string file = TempFile("<rows><row><id>3</id><name>c</name></row></rows>");
                // The XML row becomes a third customer row, with its element names matching the
                // column names.
                Run(new XmlImportDialog(AppState.Provider, messages), "Import", file, "customer");
                Assert.Equal("1,a;2,b;3,c", Rows("customer"));
            });
        }

        [Fact]
        public void DataIsExportedToCsvHtmlAndXmlFiles()
        {
            UiThread.Run(() =>
            {
                ConnectMySql(Tables);
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(folder);
                foreach (string format in new[] { "CSV", "HTML", "XML" })
                {
                    // Each format runs the menu tool once into the same folder and writes one file
                    // per table, named after the table.
                    Answer(() => ClickMenu("&Tools", "Export &Data..."), f =>
                    {
                        Find<ComboBox>(f).Single().SelectedItem = format;
                        Fill(f, "Export", folder, null);
                    });
                }

                // Carriage returns are removed, so the CSV check holds with either line ending.
                // ReadXml gives customer_id as int, so the XML file carries its column types.
                Assert.Equal("id,name\n1,a\n2,b\n", System.IO.File.ReadAllText(Path.Combine(folder, "customer.csv")).Replace("\r", ""));
                Assert.Contains("<tr><td>2</td><td>b</td></tr>", System.IO.File.ReadAllText(Path.Combine(folder, "customer.html")));
                DataSet data = new DataSet();
                data.ReadXml(Path.Combine(folder, "orders.xml"));
                Assert.Equal(typeof(int), data.Tables["orders"].Columns["customer_id"].DataType);
                Assert.Equal(1, data.Tables["orders"].Rows[0]["customer_id"]);
                Assert.Empty(messages.Shown);
            });
        }

        [Fact]
        public void CsvFilesAreImportedByBothImportTools()
        {
            UiThread.Run(() =>
            {
                ConnectMySql(Tables);
                foreach (string tool in new[] { "Import &CSV...", "&Import Data..." })
                {
                    // The first tool gets a quoted field containing a comma and the second gets a
                    // plain row, and both are appended to customer.
                    string file = TempFile(tool == "Import &CSV..." ? "id,name\n3,\"c, d\"\n" : "id,name\n4,e\n");
                    Answer(() => ClickMenu("&Tools", tool), f =>
                    {
                        Fill(f, "Import", file, "customer");
                    });
                }
                Assert.Equal("1,a;2,b;3,c, d;4,e", Rows("customer"));
                Assert.Empty(messages.Shown);
            });
        }

        [Fact]
        public void XmlIsConvertedToXmlDB()
        {
            UiThread.Run(() =>
            {
                string source = TempFile("<rows><row><id>3</id><name>c</name></row></rows>");
                string target = Path.GetTempFileName();
                Answer(() => ClickMenu("&Tools", "Convert XML to XmlD&B..."), f =>
                {
                    // The first text box takes the source path and the second takes the target.
                    TextBox[] paths = Find<TextBox>(f).ToArray();
                    paths[0].Text = source;
                    paths[1].Text = target;
                    Find<Button>(f).Single(b => b.Text == "Convert").PerformClick();
                });

                DataSet data = new DataSet();
                data.ReadXml(target);
                // ReadXml names the table after the row element.
                Assert.Equal("c", data.Tables["row"].Rows.Cast<DataRow>().Single()["name"]);
                // The file carries its schema, which describes the table's columns.
                XNamespace xs = "http://www.w3.org/2001/XMLSchema";
                IEnumerable<XElement> schema = XDocument.Load(target).Root.Elements(xs + "schema");
                Assert.Contains(schema.Descendants(xs + "element"), e => (string)e.Attribute("name") == "name");
            });
        }

        [Fact]
        public void ReportOfTheTablesIsShown()
        {
            UiThread.Run(() =>
            {
                ConnectMySql(Tables);
                // A second order gives both tables two rows, which the report shows as the name,
                // spaces and the count.
                AppState.Provider.ExecuteNonQuery("INSERT INTO orders VALUES (2, 2)");
                ClickMenu("&Tools", "&Report of the Tables");

                string name = AppState.Provider.Server.CurrentDatabase.Name;
                // The report opens modeless, titled with the database name, so the test finds it
                // among the open forms.
                Form report = Application.OpenForms.Cast<Form>().Single(f => f.Text == name);
                string text = Find<TextBox>(report).Single().Text;
                Assert.Matches(@"customer +2\b", text);
                Assert.Matches(@"orders +2\b", text);

                // With no printer, printing shows the error and leaves the report open.
                ToolStripItem print = Find<ToolStrip>(report).Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Print");
                // The print dialog is accepted. With no printer installed, the error is recorded
                // and the report stays open, so the test disposes it here.
                Answer(print.PerformClick, f => f.AcceptButton.PerformClick());
                Assert.Contains("No printers are installed.", messages.Shown);
                Assert.False(report.IsDisposed);
                report.Dispose();
            });
        }

        [Fact]
        public void ToolsAreEnabledForTheConnectedProvider()
        {
            UiThread.Run(() =>
            {
                Connect(Tables);
                // On SQLite only SQL export, the XML conversion and Options are enabled. On MySQL
                // every item of the menu is enabled.
                Assert.Equal(new[] { "Export &SQL...", "Convert XML to XmlD&B...", "&Options..." }, EnabledTools());

                ConnectMySql(Tables);
                Assert.Equal(Menu("&Tools").DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text), EnabledTools());
            });
        }

        [Theory]
        [InlineData(true, "There is a newer version available!")]
        [InlineData(false, "You are running the latest available version!")]
        public void UpdateCheckComparesTheVersionAtTheAddress(bool newer, string shown)
        {
            Version version = typeof(MainFrame).Assembly.GetName().Version;
            string latest = newer ? new Version(version.Major + 1, 0).ToString() : version.ToString();
            // The update address is pointed at the file URI of a temporary file holding that
            // version.
            Cymevio.Settings.HomeSite.UpdateCheckUri = new Uri(TempFile(latest)).AbsoluteUri;

            UiThread.Run(() =>
            {
                using (UpdateCheckForm form = new UpdateCheckForm(version))
                {
                    form.UpdateCheck();
                    Assert.Contains(Find<Label>(form), l => l.Text == shown);
                }
            });
        }

        [Fact]
        public void OptionsDialogSavesAChangedSetting()
        {
            UiThread.Run(() =>
            {
                // A new settings folder keeps the saved value apart, and reading the settings back
                // after OK checks that 42 was written there.
                ConfigManager.SettingsFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                OptionsDialog dialog = new OptionsDialog();
                dialog.Show();
                // The general settings editor has a single NumericUpDown, and the read-back shows
                // that it holds the SQL paging count.
                Find<NumericUpDown>(Find<GeneralSettingsEditor>(dialog).Single()).Single().Value = 42;

                Find<ButtonX>(dialog).Single(b => b.Text == "OK").PerformClick();

                ConfigManager.ReadSettings();
                Assert.Equal(42, AppState.appConfig.GeneralSettings.SqlPagingCount);

                // The side bar shows the SQL editor's settings, and Cancel puts back what was changed.
                dialog = new OptionsDialog();
                dialog.Show();
                // Clicking SQL Editor in the side bar puts its editor first among its parent's
                // controls.
                Find<ToolStrip>(dialog).SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "SQL Editor").PerformClick();
                SqlSettingsEditor sql = Find<SqlSettingsEditor>(dialog).Single();
                Assert.Same(sql, sql.Parent.Controls[0]);
                Find<NumericUpDown>(Find<GeneralSettingsEditor>(dialog).Single()).Single().Value = 7;
                // Cancel leaves the saved 42 in place even though 7 was typed.
                Find<ButtonX>(dialog).Single(b => b.Text == "Cancel").PerformClick();
                Assert.Equal(42, AppState.appConfig.GeneralSettings.SqlPagingCount);
            });
        }
    }
}
