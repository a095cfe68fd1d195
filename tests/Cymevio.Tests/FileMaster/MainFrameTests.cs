/*
 * Drives the program through its main window on SQLite files made by the base class, with each
 * test running on the tests' window thread. Tests reach into the window's parts: the project
 * manager, the server tree, the table list and the workbench tabs. They call those parts' methods
 * or press their buttons and menu items, and Answer's queued steps fill in any window a call waits
 * on. The shared message service records errors and warnings, so tests end by asserting either
 * that nothing was shown or exactly what was. Tests change program-wide state such as
 * ProjectManager.CurrentProject, AppState.Provider, the settings folder and the paging count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cymevio.Database.Diagramming.Editor;
using Cymevio.Database.Logic.Gui.Snippet.Dialogs;
using Cymevio.Database.Main.Data.Project;
using Cymevio.Database.Main.Data.Project.SQL;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.FileMaster.Main;
using Cymevio.FileMaster.Main.Logic;
using DevComponents.DotNetBar;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;
using Xunit;

namespace Cymevio.Tests.FileMaster
{
    /// <summary>
    /// The program's jobs through its main window, on SQLite files the tests make.
    /// </summary>
    public class MainFrameTests : MainWindowTests
    {
        /// <summary>
        /// Two tables joined by a foreign key, a view over customer, customer rows 1 'a' and 2 'b',
        /// and one order. Tests rely on these names and on customer holding exactly these two rows
        /// in this order.
        /// </summary>
        private const string Tables = "CREATE TABLE customer (id INT PRIMARY KEY, name VARCHAR(20));"
            + "CREATE TABLE orders (id INT PRIMARY KEY, customer_id INT REFERENCES customer (id));"
            + "CREATE VIEW named AS SELECT name FROM customer;"
            + "INSERT INTO customer VALUES (1, 'a'); INSERT INTO customer VALUES (2, 'b'); INSERT INTO orders VALUES (1, 1);";

        [Fact]
        public void ProjectIsSavedAndReadBack()
        {
            UiThread.Run(() =>
            {
                // The project the window starts with is filled in place and saved through the
                // project manager. CurrentProject is static, so the test reads it again after the
                // open.
                ProjectData project = ProjectManager.CurrentProject;
                FolderData folder = new FolderData { FolderName = "scripts" };
                folder.SubItems.Add(new SQLFileData { FileName = "a.sql", FullPath = "/tmp/a.sql" });
                ConnectionData cd = Connection("/tmp/x.db");
                project.SubItems.Add(folder);
                project.Connections.AddItem(cd);
                string file = Path.GetTempFileName();
                frame.projectManager.SaveProject(file);

                // Opening the saved file puts a new object in CurrentProject, which NotSame
                // checks. The equal values that follow must therefore have come from the file.
                frame.OpenProject(file);

                ProjectData read = ProjectManager.CurrentProject;
                Assert.NotSame(project, read);
                FolderData readFolder = read.SubItems.OfType<FolderData>().Single();
                Assert.Equal("scripts", readFolder.FolderName);
                Assert.Equal("/tmp/a.sql", readFolder.SubItems.OfType<SQLFileData>().Single().FullPath);
                Assert.Equal("Data Source=/tmp/x.db", read.Connections.Single().ConnectionString);

                // A project file that is plain XML rather than a zip archive is read as well.
                string plain = Path.GetTempFileName();
                // The serializer writes the project just read back straight to the stream, with
                // nothing wrapped around it.
                using (FileStream stream = System.IO.File.Create(plain))
                    Cymevio.Common.Serialization.SerializationUtility.Serialize(read, stream);
                frame.OpenProject(plain);
                Assert.Equal("scripts", ProjectManager.CurrentProject.SubItems.OfType<FolderData>().Single().FolderName);
                // The project remembers the plain file as its path, and the save made on New
                // Project below lands there, as the reopen shows.
                Assert.Equal(plain, ProjectManager.CurrentProject.ProjectFullPath);

                // New Project saves a changed project when its question is answered Yes.
                ProjectManager.CurrentProject.SubItems.Add(new FolderData { FolderName = "more" });
                // With IsChanged set, CreateNewProject asks whether to save first.
                ProjectManager.CurrentProject.IsChanged = true;
                // The question comes as a form, not through the message service, whose answer to a
                // question is always No. The step presses the form's AcceptButton.
                Answer(frame.projectManager.CreateNewProject, f => f.AcceptButton.PerformClick());
                frame.OpenProject(plain);
                // Two folders, scripts and more, after reopening show that the Yes saved the
                // changed project to the plain file before it was replaced.
                Assert.Equal(2, ProjectManager.CurrentProject.SubItems.OfType<FolderData>().Count());
                Assert.Empty(messages.Shown);
            });
        }

        [Fact]
        public void DraggedFileMovesIntoAFolderOfTheProject()
        {
            UiThread.Run(() =>
            {
                ProjectData project = ProjectManager.CurrentProject;
                FolderData folder = new FolderData { FolderName = "scripts" };
                SQLFileData file = new SQLFileData { FileName = "a.sql", FullPath = "/tmp/a.sql" };
                SQLFileData other = new SQLFileData { FileName = "b.sql", FullPath = "/tmp/b.sql" };
                project.SubItems.Add(folder);
                project.SubItems.Add(file);
                project.SubItems.Add(other);
                // The tree is filled from the project and the window is shown, so the nodes get
                // real bounds for the drops below.
                frame.projectControl.PopulateProject(project);
                frame.Show();
                var tree = Find<DevComponents.AdvTree.AdvTree>(frame.projectControl).Single();
                // Under the root, nodes follow SubItems order: 0 is the folder, 1 is a.sql and 2
                // is b.sql.
                var root = tree.Nodes[0];
                var fileNode = root.Nodes[1];
                var otherNode = root.Nodes[2];
                // drop sends a drag-enter and then a drag-drop to the tree at a client point,
                // moved one pixel in and turned into screen coordinates, and returns the effect
                // the tree set on the event. The protected Control handlers are called by
                // reflection because no mouse drag takes place.
                Func<System.Drawing.Point, DataObject, DragDropEffects> drop = (at, data) =>
                {
                    System.Drawing.Point p = tree.PointToScreen(at);
                    var e = new DragEventArgs(data, 0, p.X + 1, p.Y + 1, DragDropEffects.All, DragDropEffects.None);
                    foreach (string step in new[] { "OnDragEnter", "OnDragDrop" })
                        typeof(Control).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { e });
                    return e.Effect;
                };

                // The tree keeps its drag-start handler in a non-public field. Calling it with a
                // node starts a drag of that node, as a mouse drag would.
                var dragStart = (EventHandler)typeof(DevComponents.AdvTree.AdvTree).GetField("NodeDragStart", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree);
                dragStart(fileNode, EventArgs.Empty);
                // Dropping a.sql on the folder must report Move, reparent the tree node under the
                // folder, move the item into the folder's SubItems and mark the project changed.
                Assert.Equal(DragDropEffects.Move, drop(root.Nodes[0].Bounds.Location, new DataObject(fileNode)));
                Assert.Same(root.Nodes[0], fileNode.Parent);
                Assert.Equal(new[] { file }, folder.SubItems);
                Assert.True(project.IsChanged);

                // Files dragged in from another program move nothing.
                Assert.Equal(DragDropEffects.None, drop(root.Bounds.Location, new DataObject(DataFormats.FileDrop, new[] { "/tmp/b.sql" })));
                // Nor do the root, a drop on blank space and a drop on a file.
                dragStart(root, EventArgs.Empty);
                drop(root.Nodes[0].Bounds.Location, new DataObject(root));
                dragStart(otherNode, EventArgs.Empty);
                // A point one pixel from the left and two above the bottom of the client area lies
                // below the three nodes, on blank space.
                drop(new System.Drawing.Point(1, tree.ClientSize.Height - 2), new DataObject(otherNode));
                // fileNode now sits inside the folder, so this is a drop onto a file.
                drop(fileNode.Bounds.Location, new DataObject(otherNode));
                // After the refused drops, b.sql stays under the root and a.sql stays in the
                // folder, and the project's list holds the folder and b.sql in that order.
                Assert.Same(root, otherNode.Parent);
                Assert.Same(root.Nodes[0], fileNode.Parent);
                Assert.Equal(new BaseProjectItem[] { folder, other }, project.SubItems);
                Assert.Equal(new[] { file }, folder.SubItems);
            });
        }

        [Fact]
        public void ConnectingFillsTheDataSourceTreeAndTheTableList()
        {
            UiThread.Run(() =>
            {
                // NewDatabase writes the script to a temporary file and disposes its provider, so
                // the window opens its own connection.
                ConnectionData cd = Connection(NewDatabase(Tables));
                Assert.True(frame.Connect(cd));

                Assert.True(cd.IsConnected);
                // The server node lists the tables and then one Views group, while the table list
                // shows only the tables.
                Assert.Equal(new[] { "customer", "orders", "Views" },
                    frame.serverControl.ConnectedTreeNode.Nodes.Cast<DevComponents.AdvTree.Node>().Select(n => n.Text));
                Assert.Equal(new[] { "customer", "orders" }, Find<ListView>(frame.tableList).Single().Items.Cast<ListViewItem>().Select(i => i.Text));

                var host = frame.serverControl.ConnectedTreeNode;
                // Expanding a table node also expands its host, which the test checks before the
                // host's context menu Collapse all closes it.
                host.Nodes[0].Expand();
                Assert.True(host.IsExpanded);
                ((ContextMenuStrip)host.ContextMenu).Items.Cast<ToolStripItem>().First(i => i.Text == "Collapse all").PerformClick();
                Assert.False(host.IsExpanded);

                // Disconnecting clears the program-wide provider and marks the connection data as
                // no longer connected.
                frame.Disconnect();
                Assert.Null(AppState.Provider);
                Assert.False(cd.IsConnected);
            });
        }

        [Fact]
        public void DataSourceExplorerListsTheDatabaseAndHandsTheProviderToItsEditor()
        {
            UiThread.Run(() =>
            {
                // Opening an empty temporary file gives a SQL editor tab, which becomes the main
                // bar's selected item.
                frame.OpenSQLFile(Path.GetTempFileName());
                var editor = (SqlQueryControl)frame.workbench.mainBar.SelectedDockContainerItem.Control;
                ToolStripItem execute = Find<ToolStrip>(editor).SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == "Execute");
                // The explorer is made outside the window, given the recording message service
                // through its field and added to the frame, so it has a shown parent.
                var explorer = new DataSourceExplorer { ims = messages };
                frame.Controls.Add(explorer);
                frame.Show();
                // SetEditor ties the explorer to the editor and limits it to SQLite. The editor's
                // Execute button is watched to see the provider handed over and taken back.
                explorer.SetEditor(editor, new List<ProviderType> { ProviderType.SQLite });
                ConnectionData first = Connection(NewDatabase(Tables)), second = Connection(NewDatabase(Tables));

                Assert.True(explorer.Connect(first));
                // The test waits until IsConnected rather than asserting it right after Connect.
                UiThread.WaitFor(() => explorer.IsConnected);
                // Connecting the second database drops the first, so one connection is open and
                // Execute becomes enabled for it.
                Assert.True(explorer.Connect(second));
                Assert.False(first.IsConnected);
                UiThread.WaitFor(() => explorer.IsConnected && execute.Enabled);

                // For SQLite the connected node holds a single database, whose children are the
                // Tables and Views groups.
                var database = explorer.ConnectedTreeNode.Nodes.Cast<DevComponents.AdvTree.Node>().Single();
                var tables = database.Nodes[0];
                Assert.Equal(new[] { "Tables", "Views" }, database.Nodes.Cast<DevComponents.AdvTree.Node>().Select(n => n.Text));
                Assert.Equal(new[] { "customer", "orders" }, tables.Nodes.Cast<DevComponents.AdvTree.Node>().Select(n => n.Text));
                Assert.Equal("named", database.Nodes[1].Nodes[0].Text);
                // A table's first child is its column group. Once expanded, its texts start with
                // the column name followed by a space.
                var columns = tables.Nodes[0].Nodes[0];
                columns.Expand();
                Assert.Equal(new[] { "id", "name" }, columns.Nodes.Cast<DevComponents.AdvTree.Node>().Select(n => n.Text.Split(' ')[0]));

                // Disconnecting takes the provider back from the editor, which disables Execute,
                // and empties the tree without any message.
                explorer.Disconnect();
                Assert.False(execute.Enabled);
                Assert.False(second.IsConnected);
                Assert.Empty(explorer.ConnectedTreeNode.Nodes);
                Assert.Empty(messages.Shown);

                // 4096 bytes of 'x' are not a SQLite file. The failure is reported through the
                // message service, and the test waits until exactly one message has arrived.
                string junk = Path.GetTempFileName();
                System.IO.File.WriteAllText(junk, new string('x', 4096));
                explorer.Connect(Connection(junk));
                UiThread.WaitFor(() => messages.Shown.Count == 1);
                Assert.Contains("not a database", messages.Shown[0]);
            });
        }

        [Fact]
        public void WrongDatabaseFileShowsTheErrorAndLeavesTheProgramUsable()
        {
            UiThread.Run(() =>
            {
                string junk = Path.GetTempFileName();
                System.IO.File.WriteAllText(junk, new string('x', 4096));
                // A failed Connect returns false, records SQLite's error and leaves no provider
                // set, and a later Connect to a good file still succeeds.
                Assert.False(frame.Connect(Connection(junk)));
                Assert.Contains(messages.Shown, m => m.Contains("not a database"));
                Assert.Null(AppState.Provider);

                Assert.True(frame.Connect(Connection(NewDatabase(Tables))));
            });
        }

        [Fact]
        public void RowEditedOnTheSecondPageOfADataTabIsSaved()
        {
            UiThread.Run(() =>
            {
                Assert.True(frame.Connect(Connection(NewDatabase(Tables))));
                frame.Show();
                TableData customer = AppState.Provider.Server.CurrentDatabase.Tables.First(t => t.Name == "customer");
                // The paging count is 1 only while SelectData builds the tab, so each page shows
                // one row. Setting it back to 100 right after, while page two still shows one row,
                // proves that the tab keeps the count it was made with.
                AppState.appConfig.GeneralSettings.SqlPagingCount = 1;
                frame.SelectData("customer", DataViewType.Default, customer);
                AppState.appConfig.GeneralSettings.SqlPagingCount = 100;

                DefaultDataView view = Assert.IsType<DefaultDataView>(frame.workbench.mainBar.SelectedDockContainerItem.Control);
                DataGridView grid = Find<DataGridView>(view).Single();
                ToolStripItem[] bar = Find<ToolStrip>(view).SelectMany(b => b.Items.Cast<ToolStripItem>()).ToArray();
                Assert.Equal("a", grid.Rows[0].Cells[1].Value);
                // '>' moves to the second page, which holds only customer 2, 'b'. The grid's
                // new-row line is left out of the check.
                bar.Single(i => i.Text == ">").PerformClick();
                Assert.Equal(new object[] { "b" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[1].Value));
                // Cell 1 is the name column. After Save, the database row with id 2 holds 'z', so
                // the edit on page two was written to the right key.
                grid.Rows[0].Cells[1].Value = "z";
                bar.Single(i => i.Text == "Save").PerformClick();

                Assert.Equal("z", AppState.Provider.ExecuteSelectAsDS("SELECT name FROM customer WHERE id = 2").Tables[0].Rows[0][0]);
                Assert.Empty(messages.Shown);
            });
        }

        [Fact]
        public void SnippetFromTheTemplateFolderIsInsertedIntoTheSqlEditor()
        {
            UiThread.Run(() =>
            {
                // A new settings folder under the temp path keeps the test's template apart from
                // other settings, and ReadSettings loads from it.
                ConfigManager.SettingsFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                ConfigManager.ReadSettings();
                // Templates are read from Templates/SQL under the settings folder.
                string folder = Path.Combine(ConfigManager.SettingsFolder, "Templates", "SQL");
                Directory.CreateDirectory(folder);
                System.IO.File.WriteAllText(Path.Combine(folder, "count.sql"), "SELECT COUNT(*) FROM customer;");
                ClickMenu("&Query", "New &SQL Query");
                frame.Show();
                var editor = (SqlQueryControl)frame.workbench.mainBar.SelectedDockContainerItem.Control;
                ToolStripItem snippets = Find<ToolStrip>(editor).SelectMany(b => b.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Snippets");

                // Snippets waits on its dialog. The step clicks the dialog's OK button, and the
                // template's text becomes the editor's query text.
                Answer(snippets.PerformClick, f => Find<Button>(f).Single(b => b.Name == "btnOK").PerformClick());
                Assert.Equal("SELECT COUNT(*) FROM customer;", editor.QueryText);

                using (var dialog = new TemplateSelectionDialog(folder, true, "Templates", "*.sql"))
                {
                    // The dialog lists a fixed Empty entry ahead of the template files that match
                    // *.sql.
                    Assert.Equal(new[] { "Empty", "count.sql" }, Find<ListView>(dialog).Single().Items.Cast<ListViewItem>().Select(i => i.Text));
                }
            });
        }

        [Fact]
        public void JsonTabSavesItsTextToAFile()
        {
            UiThread.Run(() =>
            {
                frame.Show();
                ClickMenu("&Query", "New &JSON Query");
                DockContainerItem item = frame.workbench.mainBar.SelectedDockContainerItem;
                Find<RichTextBox>(item.Control).Single().Text = "{ \"a\": 1 }";
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
                // keepOpen starts true, so the assert proves that SaveQueryDocument returned
                // false.
                bool keepOpen = true;

                // Saving the tab first asks a Yes/No question and then opens a save dialog, and
                // the two steps answer them in turn. The path goes into the plain ComboBox whose
                // text holds no '*', which leaves out a box showing a wildcard pattern.
                Answer(() => keepOpen = frame.workbench.SaveQueryDocument(item, item.Name),
                    f => Find<Button>(f).Single(b => b.Text.Replace("&", "") == "Yes").PerformClick(),
                    f =>
                    {
                        Find<ComboBox>(f).Single(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*")).Text = file;
                        Find<Button>(f).Single(b => b.Text == "Save").PerformClick();
                    });
                Assert.False(keepOpen);
                Assert.Equal("{ \"a\": 1 }", System.IO.File.ReadAllText(file));

                // Typing a space makes the tab changed again. Closing everything on exit then
                // asks, and Cancel makes the call return true, which keeps the program open.
                Find<RichTextBox>(item.Control).Single().SelectedText = " ";
                Answer(() => keepOpen = frame.workbench.CloseAllItemsOnAppClosing(),
                    f => Find<Button>(f).Single(b => b.Text.Replace("&", "") == "Cancel").PerformClick());
                Assert.True(keepOpen);
            });
        }

        [Fact]
        public void ActivationRefusesAKeyAndTheFreeEditionGateStopsAnUnlicensedCopy()
        {
            UiThread.Run(() =>
            {
                // The menu brings up three windows in turn. The first is the key dialog, where the
                // key is typed and accepted. The second is a refusal whose title is kept and which
                // is dismissed with OK. The last is simply closed.
                frame.Show();
                string refusal = null;
                Answer(() => ClickMenu("&Help", "&Activate Licence..."),
                    f =>
                    {
                        Find<TextBox>(f).Single().Text = "AAAA-BBBB-CCCC-DDDD";
                        f.AcceptButton.PerformClick();
                    },
                    f =>
                    {
                        refusal = f.Text;
                        Find<Button>(f).Single(b => b.Text == "OK").PerformClick();
                    },
                    f => f.Close());
                Assert.EndsWith("Activation", refusal);

                // With the key refused the copy stays unlicensed. The free-edition check returns
                // true, the trial counts as expired and one message has been recorded.
                Assert.True(LicenseHelper.CheckFreeVersion());
                Assert.False(LicenseManager.IsLicensed);
                Assert.True(AppState.TrialExpired);
                Assert.Single(messages.Shown);
            });
        }

        [Fact]
        public void SqlTabRunsAScriptAndSavesIt()
        {
            UiThread.Run(() =>
            {
                // The script has four statements: a select, a select on a missing table, an update
                // setting every name to 'c', and a select of the names.
                string file = NewDatabase(Tables);
                Assert.True(frame.Connect(Connection(file)));
                string script = Path.GetTempFileName();
                System.IO.File.WriteAllText(script, "SELECT * FROM customer;\nSELECT * FROM nosuch;\n"
                    + "UPDATE customer SET name = 'c';\nSELECT name FROM customer;");
                frame.OpenSQLFile(script);
                frame.Show();
                var editor = Assert.IsType<SqlQueryControl>(frame.workbench.mainBar.SelectedDockContainerItem.Control);

                // The log is the grid not inside an OutputDataView, and the test polls until it
                // holds 5 rows.
                editor.ExecuteQuery(editor.QueryText);
                DataGridView log = Find<DataGridView>(editor).First(g => !(g.Parent is Cymevio.Database.Shared.Win.DataView.OutputDataView));
                UiThread.WaitFor(() => log.Rows.Count == 5);
                string logText = string.Join("\n", log.Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
                // The missing table's SQLite error is in the log and the script went on past it.
                // The two working selects give two result grids, one of them showing 'c' first.
                Assert.Contains("no such table: nosuch", logText);
                var grids = Find<OutputDataView>(editor).ToList();
                Assert.Equal(2, grids.Count);
                Assert.Contains(grids, g => "c".Equals(Find<DataGridView>(g).Single().Rows[0].Cells[0].Value));

                // A line is typed, then SetContent replaces the text and Undo is called. The saved
                // file holding SetContent's text shows that the typed line was not brought back.
                Find<RichTextBox>(editor).Single().SelectedText = "-- typed\n";
                editor.SetContent("SELECT 1;");
                editor.Undo();
                editor.SaveFile(script);
                Assert.Equal("SELECT 1;", System.IO.File.ReadAllText(script));

                // A save that fails while the program closes is shown and keeps the program open.
                Find<RichTextBox>(editor).Single().SelectedText = "-- more\n";
                // The new path lies under the script, which is a file and not a folder, so saving
                // there fails.
                editor.CurrentFile = Path.Combine(script, "x.sql");
                bool keepOpen = false;
                // Answering Yes runs the failing save. Its error is the one message recorded, and
                // the call returns true, which keeps the program open.
                Answer(() => keepOpen = frame.workbench.CloseAllItemsOnAppClosing(),
                    f => Find<Button>(f).Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());
                Assert.True(keepOpen);
                Assert.Single(messages.Shown);
            });
        }

        [Fact]
        public void StopSkipsTheRestOfTheScript()
        {
            UiThread.Run(() =>
            {
                Assert.True(frame.Connect(Connection(NewDatabase(Tables))));
                frame.OpenSQLFile(Path.GetTempFileName());
                var editor = (SqlQueryControl)frame.workbench.mainBar.SelectedDockContainerItem.Control;
                // The recursive count to ten million is the first statement and 20 updates follow
                // it, 21 statements in all.
                string slow = "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 10000000) SELECT COUNT(*) FROM n;";
                editor.ExecuteQuery(slow + string.Concat(Enumerable.Repeat("UPDATE customer SET name = 'd';", 20)));
                ToolStripItem stop = Find<ToolStrip>(editor).SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == "Stop");
                // Waiting half a second gives the script time to start before Stop is clicked.
                DateTime running = DateTime.Now.AddMilliseconds(500);
                UiThread.WaitFor(() => DateTime.Now > running);
                stop.PerformClick();
                DataGridView log = Find<DataGridView>(editor).First(g => !(g.Parent is OutputDataView));
                UiThread.WaitFor(() => !stop.Enabled);
                // Once Stop is disabled, fewer than 21 log rows is the check that the script did
                // not run to its end.
                Assert.True(log.Rows.Count < 21);

                // The tab is closed while a query may still be running. The editor is disposed at
                // once, and a second later its log holds no rows.
                editor.ExecuteQuery("UPDATE customer SET name = 'e';");
                Thread.Sleep(500);
                frame.workbench.CloseItem(frame.workbench.mainBar.SelectedDockContainerItem);
                Assert.True(editor.IsDisposed);
                DateTime closed = DateTime.Now.AddSeconds(1);
                UiThread.WaitFor(() => DateTime.Now > closed);
                Assert.Equal(0, log.Rows.Count);
            });
        }

        [Fact]
        public void RelationsTabDrawsTheTablesAndTheirForeignKey()
        {
            UiThread.Run(() =>
            {
                Assert.True(frame.Connect(Connection(NewDatabase(Tables))));
                // The relations editor opens as the selected tab on the connected database.
                frame.workbench.AddRelationsEditor();

                var diagram = Assert.IsType<DatabaseDiagrammingEditor>(frame.workbench.mainBar.SelectedDockContainerItem.Control);
                Assert.Equal(new[] { "customer", "orders" }, diagram.Shapes.Select(s => s.Table.Name));
                // The two table shapes must not overlap, and the single connection runs from
                // orders, which holds the foreign key, to customer.
                Assert.False(diagram.Shapes[0].Bounds.IntersectsWith(diagram.Shapes[1].Bounds));
                TableConnection line = diagram.Connections.Single();
                Assert.Equal("orders -> customer", line.From.Table.Name + " -> " + line.To.Table.Name);
            });
        }
    }
}
