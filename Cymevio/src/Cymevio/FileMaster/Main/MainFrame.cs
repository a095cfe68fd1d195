/*
 * Builds and runs the main window: a menu, a project tree above a data source tree on the left,
 * and the workbench's tab bar on the right. The window is the service provider and the project,
 * connection and main-window service, and it wires the ApplicationManager and WorkbenchManager to
 * itself and to each other. Connect sets AppState.Provider and the connection field, then updates
 * the trees, the table list, the editors and the menu. Disconnect undoes those steps. Tools items
 * are enabled only for jobs the connected provider supports, and they are rechecked after each
 * connect and disconnect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Main.Data.Project;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.File.Logic.Report;
using Cymevio.FileMaster.Main.Controls;
using Cymevio.FileMaster.Main.Dialogs;
using Cymevio.FileMaster.Main.Logic;
using Cymevio.FileMaster.Main.Service;
using Cymevio.Framework.Data;
using Cymevio.Framework.Query;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;

namespace Cymevio.FileMaster.Main
{
    /// <summary>
    /// The main window: the project and data source panels beside the workbench's tabs. It runs
    /// the projects and the connection, and serves the program's services to the controls.
    /// </summary>
    public class MainFrame : Form, IProjectService, IConnectionService, IFrameworkServiceProvider, IMainService, IApplicationService
    {
        /// <summary>
        /// This filter is used by the project open and save dialogs, which list only .ndf files.
        /// </summary>
        private const string ProjectFilter = "Project File (*.ndf)|*.ndf";

        public static eDotNetBarStyle AppGuiStyle = eDotNetBarStyle.StyleManagerControlled;
        public static eTabStripStyle TabStripStyle = eTabStripStyle.Office2007Document;

        public ProjectControl projectControl;
        public ServerControl serverControl;
        public ProjectManager projectManager;
        public WorkbenchManager workbench;
        public ApplicationManager appManager;
        /// <summary>
        /// OpenTableList sets tableList, and Disconnect clears it.
        /// </summary>
        public TableManagerControl tableList;
        /// <summary>
        /// Tells the user about errors; the ApplicationManager's message boxes unless replaced.
        /// </summary>
        public IMessageService MessageService;
        /// <summary>
        /// This is the connection now in use, or null. Disconnect uses it as its guard, and Connect
        /// sets it only after the provider has reported success.
        /// </summary>
        private ConnectionData connection;
        /// <summary>
        /// Each gated Tools item is stored with the Support it needs. Tool fills this while the
        /// menu is built, and EnableTools reads it. Items made without Tool never enter it and stay
        /// enabled.
        /// </summary>
        private readonly Dictionary<ToolStripMenuItem, Support> tools = new Dictionary<ToolStripMenuItem, Support>();

        public MainFrame()
        {
            Text = Localized.Product;
            Size = new Size(1100, 750);
            // This is set before any control is built, so AppState.GetService called from inside
            // their constructors can already reach this window.
            AppState.ServiceProvider = this;

            // The ApplicationManager doubles as the default message service. The workbench gets
            // the same manager and this window as its app, service provider and form.
            appManager = new ApplicationManager { mainFrame = this };
            MessageService = appManager;
            workbench = new WorkbenchManager
            {
                AppManager = appManager,
                iapp = this,
                serviceProvider = this,
                MainForm = this,
                messageService = appManager
            };
            workbench.mainBar = new Bar { Dock = DockStyle.Fill };
            // Tab close requests on the bar go to the workbench's handler.
            workbench.mainBar.DockTabClosing += workbench.workBench_DockTabClosing;
            appManager.editorManager = workbench;

            projectControl = new ProjectControl(this) { Dock = DockStyle.Fill };
            serverControl = new ServerControl { Dock = DockStyle.Fill };
            serverControl.InitEditor(null, this, this, null);
            projectManager = new ProjectManager(this);
            appManager.projectManager = projectManager;

            SplitContainer panels = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            panels.Panel1.Controls.Add(projectControl);
            panels.Panel2.Controls.Add(serverControl);
            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            main.Panel1.Controls.Add(panels);
            main.Panel2.Controls.Add(workbench.mainBar);
            Controls.Add(main);
            Controls.Add(CreateMenu());
            EnableTools();
            // The colour scheme chosen by the ApplicationManager is applied to this window.
            RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, appManager.GetColorSchema());
            // The splitter width is set once the form loads, when the split container has its
            // docked size.
            Load += (s, e) => main.SplitterDistance = 300;

            // A new empty project is started only after the panels and managers exist.
            projectManager.CreateNewProject();
        }

        private MenuStrip CreateMenu()
        {
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(new ToolStripMenuItem("&File", null,
                new ToolStripMenuItem("&New Project...", null, (s, e) => NewProject()),
                new ToolStripMenuItem("&Open Project...", null, (s, e) => OpenProject()),
                new ToolStripMenuItem("&Edit Project...", null, (s, e) => EditProject()),
                new ToolStripMenuItem("&Save Project", null, (s, e) => SaveProject()),
                new ToolStripMenuItem("Save Project &As...", null, (s, e) => SaveAsProject()),
                new ToolStripSeparator(),
                new ToolStripMenuItem("&Connect...", null, (s, e) => OpenFile()),
                new ToolStripMenuItem("&Disconnect", null, (s, e) => Disconnect()),
                new ToolStripSeparator(),
                new ToolStripMenuItem("E&xit", null, (s, e) => Close())));
            // Each Query item opens an empty, unsaved editor of its kind.
            menu.Items.Add(new ToolStripMenuItem("&Query", null,
                new ToolStripMenuItem("New &SQL Query", null, (s, e) => OpenEditor(EditorType.SQL, "", "")),
                new ToolStripMenuItem("New &JSON Query", null, (s, e) => OpenEditor(EditorType.JSON, "", "")),
                new ToolStripMenuItem("New &LINQ Query", null, (s, e) => OpenEditor(EditorType.LinqtoEF, "", ""))));
            // Both View items do nothing without a connection.
            menu.Items.Add(new ToolStripMenuItem("&View", null,
                new ToolStripMenuItem("&Tables", null, (s, e) => { if (AppState.Provider != null) OpenTableList(); }),
                new ToolStripMenuItem("&Relations", null, (s, e) => { if (AppState.Provider != null) workbench.AddRelationsEditor(); })));
            // Items made by Tool follow the provider's supports, while the XML converter and
            // Options are always available. The report item reads AppState.Provider directly, and
            // it can only be clicked when enabled, which needs a connection.
            menu.Items.Add(new ToolStripMenuItem("&Tools", null,
                Tool("Export &SQL...", Support.Table, appManager.SqlExport),
                Tool("Export &Package...", Support.PackGo, appManager.PacketExport),
                Tool("I&mport Package...", Support.PackGo, appManager.PacketImport),
                Tool("Export &Data...", Support.ExportData, appManager.DataExport),
                Tool("Import &CSV...", Support.Csv, appManager.CsvImport),
                Tool("&Import Data...", Support.ImportData, appManager.ImportData),
                Tool("Import &XML...", Support.XmlImport, appManager.XmlImport),
                new ToolStripMenuItem("Convert XML to XmlD&B...", null, (s, e) => appManager.XmlToXmlDBConverter()),
                Tool("&Report of the Tables", Support.Reports, f => appManager.ShowReport(
                    ReportFactory.GetReport(AppState.Provider.ProviderType, "Database"), AppState.Provider.Server.CurrentDatabase.Name)),
                new ToolStripSeparator(),
                new ToolStripMenuItem("&Options...", null, (s, e) =>
                {
                    // The options dialog is modal and is disposed once it closes.
                    using (OptionsDialog dialog = new OptionsDialog())
                        dialog.ShowDialog(this);
                })));
            menu.Items.Add(new ToolStripMenuItem("&Help", null,
                new ToolStripMenuItem("&Contents", null, (s, e) => appManager.HelpContent()),
                new ToolStripMenuItem("Check for &Updates...", null, (s, e) => appManager.UpdateCheck()),
                new ToolStripMenuItem("&Activate Licence...", null, (s, e) => appManager.Activation()),
                new ToolStripMenuItem("A&bout...", null, (s, e) => appManager.ShowAboutDialog(this))));
            return menu;
        }

        /// <summary>
        /// A menu item for a job that needs the connected provider to support it.
        /// </summary>
        private ToolStripMenuItem Tool(string text, Support support, Action<Form> job)
        {
            // The job receives this window as its form argument.
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, (s, e) => job(this));
            tools.Add(item, support);
            return item;
        }

        /// <summary>
        /// Enables the jobs that ApplicationManager.GetSupports gives as supported by the connected
        /// provider; without a connection, or without an entry, a job is not supported.
        /// </summary>
        private void EnableTools()
        {
            // Without a provider there is nothing to ask, so supports stays null and all eight
            // gated items are disabled. This is the case at construction, before any connect.
            Dictionary<Support, bool> supports = AppState.Provider == null ? null : appManager.GetSupports(AppState.Provider);
            // An item is enabled only when its entry exists and is true. A missing or false entry
            // disables it; for example, a provider with no Csv entry turns Import CSV off.
            foreach (KeyValuePair<ToolStripMenuItem, Support> tool in tools)
                tool.Key.Enabled = supports != null && supports.TryGetValue(tool.Value, out bool supported) && supported;
        }

        /// <summary>
        /// Opens (or brings forward) the "Tables" tab with the table list of the connection.
        /// </summary>
        private void OpenTableList()
        {
            // The tab is named and titled after Names.Tables with the DataView_16 icon. The
            // returned control is kept so PopulateTables can refill it.
            tableList = (TableManagerControl)workbench.CreateEditor(typeof(TableManagerControl), this, Images.DataView_16,
                Names.Tables.ToString(), Names.Tables.ToString(), false, null);
            // This fills the list from the provider's loaded tables.
            tableList.AddItems();
        }

        private void OpenEditor(EditorType type, string filePath, string content)
        {
            // The factory supplies the control type, title and name for the kind of editor.
            SqlEditorComponentDefinition editor = EditorFactory.Make(type);
            // An empty path and content give a new blank query, while OpenSQLFile passes a file's
            // path and text.
            workbench.AddQueryEditor(this, editor.ControlType, editor.Title, editor.Name, filePath, content, null);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The workbench's result becomes Cancel. True keeps the window open with the
            // connection up, and only a close that goes ahead disconnects.
            e.Cancel = workbench.CloseAllItemsOnAppClosing();
            if (!e.Cancel)
                Disconnect();
            base.OnFormClosing(e);
        }

        #region Connection

        /// <summary>
        /// Connects to the connection's database through the provider for its type; on success the
        /// data source tree, the table list and the open editors take the new provider.
        /// </summary>
        public bool Connect(ConnectionData cd)
        {
            // Any earlier connection is dropped first, so at most one provider is live at a time.
            Disconnect();
            DatabaseProvider provider = ProviderFactory.CreateProvider(cd.ProviderType);
            // A provider type with no provider fails at once, before any handler is added.
            if (provider == null)
            {
                MessageService.ShowErrorDialog(cd.ProviderType + ": " + Localized.ConnectionFailed);
                return false;
            }
            bool done = false;
            string error = null;
            // The handler stores the message of an Error status and marks the attempt done on any
            // status other than Continue, so an Error also ends the wait.
            ApplicationManager.ConnectionEventHandler handler = (step, status, msg, exp) =>
            {
                if (status == ApplicationManager.ConnectionStatus.Error)
                    error = msg;
                done |= status != ApplicationManager.ConnectionStatus.Continue;
            };
            Cursor = Cursors.WaitCursor;
            // The handler is subscribed before ConnectToHost, so no status raised during that call
            // is missed.
            appManager.OnConnect += handler;
            try
            {
                appManager.ConnectToHost(cd, provider);
                // This polls every 10 ms while pumping the message queue, which keeps the window
                // painting and lets status events delivered through the queue arrive. The wait
                // ends only on a status other than Continue.
                while (!done)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // Provider and connection are published only after success. A status other than
                // Continue and Error leaves error null and sets them, while an Error leaves both
                // unset.
                if (error == null)
                {
                    AppState.Provider = provider;
                    connection = cd;
                    serverControl.PopulateDatabases(cd);
                }
            }
            catch (Exception ex)
            {
                // An exception from connecting or from filling the database tree takes the same
                // failure path as an Error status.
                error = ex.Message;
            }
            finally
            {
                // The handler is removed in every case, so later connects never touch this
                // attempt's locals.
                appManager.OnConnect -= handler;
                Cursor = Cursors.Default;
            }
            if (error != null)
            {
                // Disconnect undoes a connection field that was set before a later step threw, and
                // it returns at once if the field was never set. Then the provider is disposed and
                // the connection is marked not connected.
                Disconnect();
                provider.Dispose();
                cd.IsConnected = false;
                MessageService.ShowErrorDialog(Localized.ConnectionFailed + Environment.NewLine + error);
                return false;
            }
            // Only a successful connect gets here. The table list opens, the project tree marks
            // the connection, the editors get the provider and the tools are rechecked.
            OpenTableList();
            projectControl.SetConnectedNode(cd);
            workbench.OnConnection(provider);
            EnableTools();
            return true;
        }

        public bool Connect()
        {
            OpenFile();
            // This is true whenever a provider is connected after the dialog closes, including one
            // that was connected before it opened.
            return AppState.Provider != null;
        }

        public void Disconnect()
        {
            // Without a connection there is nothing to undo, so a repeated call does nothing.
            if (connection == null) return;
            ConnectionData cd = connection;
            // The field is cleared before the teardown, so a Disconnect reached again during it
            // returns at the guard.
            connection = null;
            // Editors tied to the connection close before the provider is released.
            workbench.CloseItemsOnDisConnect();
            tableList = null;
            appManager.Disconnect();
            // The provider is cleared before the tree and editors are told, so they see no
            // provider.
            AppState.Provider = null;
            serverControl.OnDisconnect(cd);
            cd.IsConnected = false;
            // The project tree re-marks the node, which now shows it as not connected.
            projectControl.SetConnectedNode(cd);
            workbench.OnConnection(null);
            // With no provider, every gated tool is disabled.
            EnableTools();
        }

        /// <summary>
        /// Lets the user pick one of the project's connections and connects to it.
        /// </summary>
        public void OpenFile()
        {
            // The dialog is shown modally with this window as its owner and services, and it is
            // disposed on close.
            using (FileOpenDialog dialog = new FileOpenDialog(this, this, this, MessageService))
            {
                dialog.PopulateConnections();
                dialog.ShowDialog(this);
            }
        }

        #endregion

        #region Database objects

        public void PopulateTables(bool refresh)
        {
            // Without a provider, each Populate method here returns at once.
            if (AppState.Provider == null) return;
            // refresh goes only to the provider's load, and the tree itself is always repopulated
            // with true.
            AppState.Provider.LoadTableList(refresh);
            serverControl.PopulateTables(true);
            // The table list tab is refilled only while it is open.
            tableList?.AddItems();
        }

        public void PopulateViews()
        {
            if (AppState.Provider == null) return;
            // Views are always reloaded from the provider.
            AppState.Provider.LoadViewList(true);
            serverControl.PopulateViews(true);
        }

        /// <summary>
        /// The providers of this program list no collections or procedures.
        /// </summary>
        public void PopulateCollections(bool refresh)
        {
        }

        public void PopulateProcedures()
        {
        }

        public void ChangeDatabase(string dbName)
        {
            // An unknown name finds nothing and leaves the current database unchanged.
            DatabaseData database = AppState.Provider.Server.Databases.Find(d => d.Name == dbName);
            if (database == null) return;
            AppState.Provider.Server.CurrentDatabase = database;
            // Open tabs are closed once the current database has changed.
            workbench.CloseAllItemsOnDatabaseChange();
        }

        public void RefreshList()
        {
            // Does nothing without a provider.
            AppState.Provider?.RefreshDatabaseList();
        }

        public void AddDbObjectData(TableData tableData)
        {
            serverControl.AddDbObjectData(tableData);
        }

        public void DropDbObjectData(TableData tableData)
        {
            serverControl.DropDbObjectData(tableData);
        }

        /// <summary>
        /// Opens the first page of the table's rows in a data tab of the asked view.
        /// </summary>
        public void SelectData(string name, DataViewType viewType, TableData tableData)
        {
            DatabaseProvider provider = AppState.Provider;
            int pageSize = AppState.appConfig.GeneralSettings.SqlPagingCount;
            // The provider quotes the name for the COUNT query, and the count is read from the
            // first cell of the result.
            int total = Convert.ToInt32(provider.ExecuteSelectAsDS("SELECT COUNT(*) FROM " + provider.QuoteName(name)).Tables[0].Rows[0][0]);
            // Offset 0 with pageSize gives the first page, holding at most SqlPagingCount rows.
            DataTable table = provider.ExecuteSelectAsDS(provider.GetPagingSql(name), pageSize, 0).Tables[0];
            // The page count rounds up. For example, 250 rows with a page size of 100 give (250 +
            // 99) / 100 = 3 pages, and 0 rows give 0, which Math.Max raises to 1.
            workbench.AddDataViewEditor(table, tableData, new List<DbBaseData> { tableData }, total + " rows", total, false, name,
                provider.SupportEditTable, Math.Max(1, (total + pageSize - 1) / pageSize), true, viewType);
        }

        #endregion

        #region Projects

        public bool NewProject()
        {
            // Any result other than OK leaves the project as it was.
            if (ProjectSetupDialog.Show(this, this, MessageService, false, ProjectSetupDialog.lastSelectedItem) != DialogResult.OK)
                return false;
            // The dialog has set the current project. Reopening it from its path also drops any
            // connection.
            OpenProject(ProjectManager.CurrentProject.ProjectFullPath);
            return true;
        }

        public void OpenProject()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = ProjectFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenProject(dialog.FileName);
            }
        }

        public void OpenProject(string filePath)
        {
            // Any connection is dropped before another project is read.
            Disconnect();
            projectManager.ReadProject(filePath);
        }

        public void EditProject()
        {
            if (ProjectSetupDialog.Show(this, this, MessageService, true, ProjectSetupDialog.lastSelectedItem) != DialogResult.OK)
                return;
            // The dialog has saved the project, so showing it again marks nothing as changed.
            projectControl.projectOpenShield = true;
            projectControl.PopulateProject(ProjectManager.CurrentProject);
            projectControl.projectOpenShield = false;
            // The rebuilt tree is re-marked with the live connection.
            if (connection != null)
                projectControl.SetConnectedNode(connection);
        }

        public void SaveProject()
        {
            // A project that was never saved has an empty path, so Save goes through Save As.
            if (ProjectManager.CurrentProject.ProjectFullPath.Length == 0)
            {
                SaveAsProject();
                return;
            }
            projectManager.SaveProject();
            projectControl.ProjectSaved();
        }

        public void SaveAsProject()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = ProjectFilter })
            {
                // Cancelling the dialog saves nothing.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                projectManager.SaveProject(dialog.FileName);
                projectControl.ProjectSaved();
            }
        }

        public void OpenSQLFile(string fileName)
        {
            // The whole file is read into the new editor's text, and read errors pass to the
            // caller.
            OpenEditor(EditorType.SQL, fileName, System.IO.File.ReadAllText(fileName));
        }

        /// <summary>
        /// This reads and writes the static current project, not state of this window.
        /// </summary>
        public string ProjectFilePath
        {
            get { return ProjectManager.CurrentProject.ProjectFullPath; }
            set { ProjectManager.CurrentProject.ProjectFullPath = value; }
        }

        public ProjectData ProjectCurrent
        {
            get { return ProjectManager.CurrentProject; }
            set { ProjectManager.CurrentProject = value; }
        }

        public void RemoveConnection(ConnectionData data)
        {
            projectControl.RemoveConnection(data);
        }

        #endregion

        #region Services

        public void ShowProperties(object obj)
        {
            // The window is titled with the object's runtime type name and no name.
            ShowProperties(obj.GetType().Name, obj, "");
        }

        /// <summary>
        /// Shows an object's properties in a window of their own.
        /// </summary>
        public void ShowProperties(string typeName, object data, string name)
        {
            // The window is modeless and owned by this one, and it is not disposed here.
            Form form = new Form { Text = typeName + " " + name, Size = new Size(400, 500), StartPosition = FormStartPosition.CenterParent };
            form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = data });
            form.Show(this);
        }

        public void ShowReport(ReportData report, object hint)
        {
            appManager.ShowReport(report, hint);
        }

        public bool TrialExpired()
        {
            return AppState.TrialExpired;
        }

        /// <summary>
        /// The main window serves the project, connection, main-window and application services;
        /// the ApplicationManager the report service; the workbench the editor service.
        /// </summary>
        public T GetService<T>()
        {
            // The first match wins, in this order: the message service, this window, the
            // ApplicationManager, then the workbench. For example, IMessageService comes from
            // MessageService. Without a match the default of T is returned, which is null for
            // interfaces.
            if (MessageService is T messages) return messages;
            if (this is T me) return me;
            if (appManager is T app) return app;
            if (workbench is T wb) return wb;
            return default(T);
        }

        #endregion
    }
}
