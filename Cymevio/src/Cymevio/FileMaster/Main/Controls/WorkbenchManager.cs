/*
 * WorkbenchManager hosts editors, data grids and the relationship diagram as tabs
 * (DockContainerItem) on one DotNetBar Bar, mainBar. It also closes those tabs, asking whether to
 * save changed query editors first. Each Add method builds or reuses a tab, attaches a control
 * initialised with AppState.Provider and serviceProvider, adds it to mainBar, selects it and
 * recalculates the layout. The private dockItems list records the tabs that the bulk close methods
 * walk, while query editor tabs are found by Name through mainBar.Items. mainBar, serviceProvider
 * and (for diagrams and errors) messageService must be assigned before any of these methods runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.FileMaster.Main;
using Cymevio.FileMaster.Main.Logic;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.IO;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Editor;
using Cymevio.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Diagramming.Editor;
using System.Drawing;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Provider.Data;
using Cymevio.Common.Framework.Common;
using Cymevio.Common.Framework.Settings;
using Cymevio.Framework.Query;
using Cymevio.Common.Gui;
using Cymevio.Common.IO;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.FileMaster.Main.Controls
{
    #region Class WorkbenchManager
    public class WorkbenchManager : IWorkbenchService, IEditorService
    {
        #region Fields

        public ApplicationManager AppManager;
        /// <summary>
        /// Passed to the constructors of both grid-style data views in AddDataViewEditor.
        /// </summary>
        public IApplicationService iapp;
        /// <summary>
        /// Passed to every editor and data view this class creates.
        /// </summary>
        public IFrameworkServiceProvider serviceProvider;
        /// <summary>
        /// The bar that holds every tab; all Add and Close methods dereference it.
        /// </summary>
        public Bar mainBar;
        /// <summary>
        /// Numbers untitled query editors; it advances only when AddQueryEditor gets an empty file
        /// path.
        /// </summary>
        public int documentCounter;
        public Form MainForm;
        public IMessageService messageService;
        /// <summary>
        /// Tabs tracked for bulk closing, filled by AddControl, AddDataViewEditor (new tabs only)
        /// and AddRelationsEditor. AddQueryEditor does not add to it.
        /// </summary>
        private List<DockContainerItem> dockItems;
        /// <summary>
        /// Created together with each new relationship tab and reused to redraw that tab's diagram.
        /// </summary>
        private Cymevio.Database.Logic.Gui.Drawing.DiagrammingManager diaManager;
        /// <summary>
        /// The single relationship tab, reused for as long as mainBar still contains it.
        /// </summary>
        private DockContainerItem drawingItem;

        #endregion

        #region Constructor

        /// <summary>
		/// Constructor
		/// </summary>
		public WorkbenchManager()
		{

            // Starts at 1, so the first untitled query editor gets title + "1".
            documentCounter = 1;
            dockItems = new List<DockContainerItem>();

		}
		#endregion

        #region Properties
        public IMessageService MessageService
        {
            get { return messageService; }
            set { messageService = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Forwards to the overload below with a null hint.
        /// </summary>
        [Obsolete]
        public Control CreateEditor(Type type, Form parentForm, Image img, 
            string name, string title, bool canAddMore)
        {
            return CreateEditor(type, parentForm, img, name, title, canAddMore, null);
        }

        public Control CreateEditor(Type type, Form parentForm, Image img, 
            string name, string title, bool canAddMore, object hint)
        {
            BaseWorkControl baseEditor = null;
            // With canAddMore false, an existing tab of the same name is brought to the front and
            // its control returned instead of creating a second one. That control is null if it is
            // not a BaseWorkControl.
            if (!canAddMore && mainBar.Items.Contains(name))
            {
                DockContainerItem dci = (DockContainerItem)mainBar.Items[name];
                mainBar.SelectedDockContainerItem = dci;
                baseEditor = dci.Control as BaseWorkControl;
                return baseEditor;
            }

            // AddControl repeats the name check, but by this point it has already failed here, so
            // the new control is always added.
            baseEditor = CreateEditor(type, parentForm, hint);
            AddControl(baseEditor, parentForm, img, name,title, canAddMore);

            return baseEditor;
        }

        public BaseWorkControl CreateEditor(Type type, Form parentForm, object hint)
        {
            // Needs a public parameterless constructor. A type that is not a BaseWorkControl makes
            // bc null, so the InitEditor call throws.
            object obj = Activator.CreateInstance(type);
            BaseWorkControl bc = obj as BaseWorkControl;
            bc.InitEditor(AppState.Provider, parentForm, serviceProvider, hint);

            return bc;
        }

        public void AddControl(BaseWorkControl baseEditor, Form parentForm, Image img, 
            string name, string title, bool canAddMore)
        {

            DockContainerItem dci;

            // Same single-instance rule as CreateEditor: when the name exists, the existing tab is
            // selected and the given control is not added.
            if (!canAddMore && mainBar.Items.Contains(name))
            {
                dci = (DockContainerItem)mainBar.Items[name];
                mainBar.SelectedDockContainerItem = dci;
                baseEditor = dci.Control as BaseWorkControl;
                return;

            }

            dci = new DockContainerItem(name, title);
            dci.AccessibleRole = AccessibleRole.Document;

            dci.Image = img;
            dci.Control = baseEditor;
            // Gives the control a reference back to the tab that hosts it.
            baseEditor.docItem = dci;

            mainBar.Items.Add(dci);
            dockItems.Add(dci);

            // The bar may be hidden, for instance when it has no tabs, so it is shown before
            // selecting the new tab.
            if (!mainBar.Visible) mainBar.Visible = true;

            mainBar.SelectedDockContainerItem = dci;

            mainBar.RecalcLayout();
        }

        public void AddQueryEditor(Form parent, Type editorType, string title, 
            string queryType, string filePath, string content, Image img)
        {

            // filePath must not be null. With a path the tab shows the file name. Without one it
            // shows title plus the counter: title "Query" with counter 3 gives "Query3" and the
            // counter becomes 4.
            string menuText = "";
            if (filePath.Length > 0)
                menuText = Path.GetFileName(filePath) + Constants.BLANK_STRING;
            else
            {
                menuText = title + documentCounter;
                documentCounter++;
            }

            BaseWorkControl sqlEditorControl = (BaseWorkControl)Activator.CreateInstance(editorType);

            // The tab's Name is queryType, so all editors of one kind share a Name.
            // workBench_DockTabClosing, GetSQLItems and OnConnection recognise them by that Name.
            DockContainerItem dockContainerItem = new DockContainerItem(queryType, menuText);
            dockContainerItem.Image = img;

            dockContainerItem.AccessibleRole = AccessibleRole.Document;

            // The editor receives this manager and its own tab during Init, before the tab's
            // Control is set.
            sqlEditorControl.Init(parent, AppState.Provider, this, 
                dockContainerItem, serviceProvider, filePath, content);
            sqlEditorControl.Dock = DockStyle.Fill;

            sqlEditorControl.BorderStyle = BorderStyle.None;

            dockContainerItem.Control = sqlEditorControl;

            // Not added to dockItems, so CloseAllItems, CloseItemsOnDisConnect and
            // CloseAllItemsOnDatabaseChange leave this tab alone. GetSQLItems finds it through
            // mainBar.Items instead.
            mainBar.Items.Add(dockContainerItem);

            // For query editors, entering the control passes focus to its first child. BeginInvoke
            // defers the Focus call until the current Enter handling has finished, and Controls[0]
            // must exist.
            if (sqlEditorControl is IQueryEditor)          
                sqlEditorControl.Enter += delegate(object sender, System.EventArgs e) {
                    UserControl ctl = (UserControl)sender;
                    ctl.BeginInvoke((Action<UserControl>)
                        delegate(UserControl p) {
                           p.Controls[0].Focus();
                         }, ctl);
                };
            

            if (!mainBar.Visible) mainBar.Visible = true;
            mainBar.SelectedDockContainerItem = dockContainerItem;

            mainBar.RecalcLayout();
        }

        public void AddDataViewEditor(object data, DbBaseData dbdata, List<DbBaseData> items, string msg,
            int total, bool value, string name, bool dataEdit, int pagingCount, bool supportsPaging, DataViewType viewType)
        {

            // For name "Orders" the title is BLANK_STRING + Titles.Data + "(Orders)" +
            // BLANK_STRING.
            string menuText = FormatDataViewTitle(name);

            DockContainerItem dataGridBarItem;
            //			//show existing bar item.
            if (!mainBar.Items.Contains(name))
            {

                // One tab per name. The constructor's name argument is overwritten with name,
                // which is what the Contains check and later lookups match.
                dataGridBarItem = new DockContainerItem(Titles.Data, menuText);
                dataGridBarItem.Name = name;
                dataGridBarItem.AccessibleRole = AccessibleRole.Document;

                mainBar.Items.Add(dataGridBarItem);
                dockItems.Add(dataGridBarItem);

                if (!mainBar.Visible) mainBar.Visible = true;
            }
            else
            {
                // On reuse only the text is refreshed; the old view is replaced below.
                dataGridBarItem = mainBar.Items[name] as DockContainerItem;
                dataGridBarItem.Text = menuText;
            }

            // The previous view is disposed before a new one is built, so reloading the same name
            // does not keep old controls alive.
            if (dataGridBarItem.Control != null)
            {
                dataGridBarItem.Control.Dispose();
                dataGridBarItem.Control = null;
            }

            // Three branches: the two grid types, and a tree view for any other viewType.
            if (viewType == DataViewType.StandardGridView)
            {
                Guid dataid = Guid.Empty;
                DataTable dt = null;

                // A DataSelectResult supplies both the table and the Id given to the view as
                // DataAdapterId. A plain DataTable keeps Guid.Empty, and any other object leaves
                // dt null.
                if (data is DataSelectResult)
                {
                    DataSelectResult dsr = (DataSelectResult)data;
                    dataid = dsr.Id;
                    dt = (DataTable)dsr.Data;
                }
                else if (data is DataTable)
                {
                    dt = (DataTable)data;
                }

                // The row count for the view comes from the settings, while the pagingCount
                // argument goes to PopulateData.
                int numberOfRows = AppState.appConfig.GeneralSettings.SqlPagingCount;

                DefaultDataView dataView = new DefaultDataView(iapp, AppState.Provider, dataGridBarItem,
                    serviceProvider, supportsPaging, numberOfRows, dbdata, items);

                // DataAdapterId is set before PopulateData, which receives the table.
                dataView.DataAdapterId = dataid;
                dataView.PopulateData(dt, msg, dataEdit, 1, pagingCount);

                dataGridBarItem.Control = dataView;

            }
            else if (viewType == DataViewType.StandardSuperGridView)
            {
                Guid dataid = Guid.Empty;
                DataTable dt = null;

                if (data is DataSelectResult)
                {
                    DataSelectResult dsr = (DataSelectResult)data;
                    dataid = dsr.Id;
                    dt = (DataTable)dsr.Data;
                }
                else if (data is DataTable)
                {
                    dt = (DataTable)data;
                }

                // Both the dock width and the row count are read from the general settings.
                int dockWidth = AppState.appConfig.GeneralSettings.SuperDataViewDockWidth;
                int numberOfRows = AppState.appConfig.GeneralSettings.SqlPagingCount;


                AdvancedDataView dataView = new AdvancedDataView(iapp, AppState.Provider, dataGridBarItem, 
                    serviceProvider, AppState.appSettings.VisSettings, numberOfRows, MainFrame.AppGuiStyle, 
                    supportsPaging, dockWidth, dbdata, items);

                dataView.DataAdapterId = dataid;
                dataView.PopulateData(dt, msg, dataEdit, 1, pagingCount);

                dataGridBarItem.Control = dataView;

            }

            else
            {
                // The tree branch keeps no adapter Id and passes name where the grid branches pass
                // msg.
                DataTable dt = null;

                if (data is DataSelectResult)
                {
                    DataSelectResult dsr = (DataSelectResult)data;
                    dt = (DataTable)dsr.Data;
                }
                else if (data is DataTable)
                {
                    dt = (DataTable)data;
                }

                TreeAdvancedDataView dataView = new TreeAdvancedDataView(AppState.Provider, serviceProvider, supportsPaging, AppState.TrialExpired);
                dataView.PopulateData(dt, name, dataEdit, 1, pagingCount);

                dataGridBarItem.Control = dataView;

            }

            // Selected whether the tab is new or reused.
            mainBar.SelectedDockContainerItem = dataGridBarItem;

            mainBar.RecalcLayout();

        }

        /// <summary>
        /// A new tab and DiagrammingManager are built only when none exists or mainBar no longer
        /// contains the previous one.
        /// </summary>
        public void AddRelationsEditor()
        {

            //			//show existing bar item.
            if (drawingItem == null ||
                !mainBar.Items.Contains(drawingItem))
            {

                drawingItem = new DockContainerItem(Names.Relations.ToString(), Titles.Relationships);
                drawingItem.Image = Images.RelationshipsHS;
                DatabaseDiagrammingEditor drawingPackage = new DatabaseDiagrammingEditor();

                drawingItem.Control = drawingPackage;

                mainBar.Items.Add(drawingItem);
                dockItems.Add(drawingItem);
                if (!mainBar.Visible) mainBar.Visible = true;
                mainBar.RecalcLayout();

                // The manager is bound to this editor instance, so it is replaced together with
                // the tab.
                diaManager = new Cymevio.Database.Logic.Gui.Drawing.DiagrammingManager(drawingPackage);
            }

            // The diagram is redrawn on every call, including when the tab is reused.
            mainBar.SelectedDockContainerItem = drawingItem;
            drawingItem.Visible = true;

            diaManager.DrawDiagram(AppState.Provider, messageService);
        }

        #endregion	

        #region Private Methods

        private void DisposeResources()
        {
        }

        #endregion

        #region Public Methods
        public string FormatDataViewTitle(string name)
        {
            return Constants.BLANK_STRING + Titles.Data + "(" + name + ")" + Constants.BLANK_STRING;
        }

        #endregion
        #region Add Window related functionality

        /// <summary>
        /// Handles the bar's tab-closing event. SQL, JSON and LinqToEF tabs go through
        /// SaveQueryDocument, whose true result cancels the close; text editor tabs get no save
        /// prompt here.
        /// </summary>
        internal void workBench_DockTabClosing(object sender, DockTabClosingEventArgs e)
		{

			if (e.DockContainerItem.Name == Framework.Query.Names.SqlEditorName || e.DockContainerItem.Name == Framework.Query.Names.JsonEditorName 
                || e.DockContainerItem.Name == Framework.Query.Names.LinqToEFEditorName)
                e.Cancel = SaveQueryDocument(e.DockContainerItem, e.DockContainerItem.Name);

			if (!e.Cancel)
			{

				// The hosted control is disposed, then the tab itself, and RemoveDockTab tells the
				// bar to drop it.
				if (e.DockContainerItem.Control != null)
				{
					if (e.DockContainerItem.Control != null)
						e.DockContainerItem.Control.Dispose();
					e.DockContainerItem.Control = null;
				}

				e.DockContainerItem.Dispose();

				e.RemoveDockTab = true;
			}
		}

		/// <summary>
		/// Returns true when the tab should stay open: Cancel was chosen, or Yes was chosen but no
		/// file path came back. No returns false, so the tab closes unsaved. Without a
		/// ContentChanged flag no prompt appears.
		/// </summary>
		public bool SaveQueryDocument (DockContainerItem item, string editorName) 
		{
			SqlQueryControl sqlEditor = item.Control as SqlQueryControl;
			JsonQueryControl jsonEditor = item.Control as JsonQueryControl;
			LinqToEFQueryControl linqEditor = item.Control as LinqToEFQueryControl;

			bool canSave = false;
			if (sqlEditor != null)
			{
				canSave = sqlEditor.ContentChanged;
			} else if (jsonEditor != null)
			{
				canSave = jsonEditor.ContentChanged;
			} else if (linqEditor != null)
			{
				canSave = linqEditor.ContentChanged;
			}

			if (canSave)
			{

				DialogResult result = MessageBox.Show(item.Text + " has been modified. Save ?",
					"Confirm Save", MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question);

				if (result == DialogResult.Yes)
				{
					string filePath = string.Empty;

					// An editor that already has a file path saves to it. A LinqToEF editor's
					// CurrentFile is not checked, so it always gets the save dialog.
					if (sqlEditor != null && sqlEditor.CurrentFile.Length > 0)
					{
						filePath = sqlEditor.CurrentFile;
					} else if (jsonEditor != null &&
						jsonEditor.CurrentFile.Length > 0)
					{
						filePath = jsonEditor.CurrentFile;
					}
					else
					{
                        // The dialog's filter and file kind are chosen by matching editorName
                        // against each factory definition's Name. If none match, filePath stays
                        // empty and the tab stays open.
                        SqlEditorComponentDefinition ectrl = Framework.Query.EditorFactory.Make(Framework.Query.EditorType.SQL);
                        if (editorName.Equals(ectrl.Name))
                            filePath = GuiUtil.SaveFile(ectrl.FileFilter,
							FileSupport.SQL);
                        ectrl = Framework.Query.EditorFactory.Make(Framework.Query.EditorType.JSON);
                        if (editorName.Equals(ectrl.Name))
                            filePath = GuiUtil.SaveFile(ectrl.FileFilter,
							FileSupport.JSON);
                        ectrl = Framework.Query.EditorFactory.Make(Framework.Query.EditorType.LinqtoEF);
                        if (editorName.Equals(ectrl.Name))
                            filePath = GuiUtil.SaveFile(ectrl.FileFilter,
							FileSupport.LINQ2EF);
					}

					// The editor's QueryText is written to the chosen path.
					if (filePath.Length > 0)
					{
						if (sqlEditor != null)
						{
							FileUtility.SaveFile(filePath, sqlEditor.QueryText);
						} else if (jsonEditor != null)
						{
							FileUtility.SaveFile(filePath, jsonEditor.QueryText);
						} else if (linqEditor != null)
						{
							FileUtility.SaveFile(filePath, linqEditor.QueryText);
						}
					}
					else
					{
						// Reached when the save dialog returned an empty path, so the close is
						// cancelled.
						return true;
					}
				}
				//Closes even if user said NO.
				else if (result == DialogResult.Cancel) return true;
			}

			// False means the caller may close the tab.
			return false;
		}


        #endregion

        #region Query Outline

        /// <summary>
        /// Hands the new provider to every open query editor tab, identified by comparing its Name
        /// with the factory definitions' Names. The factory is called again for each tab and each
        /// comparison.
        /// </summary>
        public void OnConnection(DatabaseProvider provider)
        {
            foreach (DockContainerItem item in mainBar.Items)
            {
                if (item.Name == Framework.Query.EditorFactory.Make(Framework.Query.EditorType.SQL).Name)
                {
                    SqlQueryControl sqlCtrl = item.Control as SqlQueryControl;
                    sqlCtrl.OnConnection(provider);
                }
                else if (item.Name == Framework.Query.EditorFactory.Make(Framework.Query.EditorType.JSON).Name)
                {
                    JsonQueryControl jsonCtrl = item.Control as JsonQueryControl;
                    jsonCtrl.OnConnection(provider);
                }
                else if (item.Name == Framework.Query.EditorFactory.Make(Framework.Query.EditorType.LinqtoEF).Name)
                {
                    LinqToEFQueryControl linqCtrl = item.Control as LinqToEFQueryControl;
                    linqCtrl.OnConnection(provider);
                }
            }
        }

        #endregion

        #region Close Forms

        /// <summary>
        /// Closes the selected tab; CloseItem swallows any exception from the bar.
        /// </summary>
        public void closeBarItem()
        {
            CloseItem(mainBar.SelectedDockContainerItem);
        }

        public void closeAllBarItems()
        {
            CloseAllItems(null);
        }

        /// <summary>
        /// Closes the tracked tabs first, then prompts to save query editors; the result of the
        /// save prompts is discarded.
        /// </summary>
        public void closeAllAppItems()
        {
            CloseAllItems(null);
            CloseAllSQLItems();
        }

        private void closeAllToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            CloseAllItems(null);
        }

        public void CloseAllItems()
        {

            CloseAllItems(null);
        }

        /// <summary>
        /// Closes every tracked tab except the Tables tab, which is kept and becomes the only
        /// tracked item. An exception from one tab is swallowed so the others still close.
        /// </summary>
        public void CloseAllItemsOnDatabaseChange()
        {


            DockContainerItem keepItem = null;

            foreach (DockContainerItem item in dockItems)
            {
                try
                {
                    if (item.Name != Names.Tables.ToString())
                        mainBar.CloseDockTab(item);
                    else
                        keepItem = item;
                }
                catch (Exception)
                {
                }
            }

            dockItems.Clear();

            if (keepItem != null)
                dockItems.Add(keepItem);

        }

        /// <summary>
        /// Closes every tracked tab, ignoring per-tab exceptions, and empties the list.
        /// </summary>
        public void CloseItemsOnDisConnect()
        {
            foreach (DockContainerItem item in dockItems)
            {
                try
                {
                    mainBar.CloseDockTab(item);
                }
                catch (Exception)
                {
                }
            }

            dockItems.Clear();

        }

        #endregion

        #region Dockbar item manipulation
        /// <summary>
        /// A null itemNotClose closes every tracked tab; otherwise that one stays open. The list is
        /// cleared either way, so a kept tab is no longer tracked.
        /// </summary>
        public void CloseAllItems(DockContainerItem itemNotClose)
        {

            foreach (DockContainerItem item in dockItems)
                CloseItem(item, itemNotClose);

            dockItems.Clear();
        }


        /// <summary>
        /// Returns true only when CloseDockTab was called and did not throw.
        /// </summary>
        private bool CloseItem(DockContainerItem item, DockContainerItem itemNotClose)
        {
            try
            {

                if (itemNotClose == null)
                {
                    mainBar.CloseDockTab(item);
                    return true;
                }

                if (item != itemNotClose)
                {
                    mainBar.CloseDockTab(item);
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }


        public bool CloseAllItemsOnAppClosing()
        {

            // True means some query editor must stay open, so the caller should stop closing.
            return CloseAllSQLItems();
        }

        /// <summary>
        /// Stops at the first editor whose save prompt asks to stay open, or whose save fails, and
        /// returns true, so the remaining editors are not asked. Tabs are collected into a separate
        /// list first because mainBar.Items may change while they close.
        /// </summary>
        private bool CloseAllSQLItems()
        {
            //Close all SQLEditor Items
            foreach (DockContainerItem item in GetSQLItems())
            {
                try
                {
                    // true means the prompt kept this editor open.
                    bool cl = SaveQueryDocument(item, item.Name); 
                    if (cl) return cl;
                }
                catch (Exception ex)
                {
                    // Any exception while saving is shown and treated as a request to stay open.
                    messageService.ShowErrorDialog(ex);
                    return true;
                }
            }
            return false;
        }

        #region A little hacked to remove from List
        /// <summary>
        /// Unlike the bulk close methods, which clear dockItems afterwards, this removes the single
        /// tab from the list itself.
        /// </summary>
        public void CloseItem(DockContainerItem item)
        {

            try
            {
                mainBar.CloseDockTab(item);
                dockItems.Remove(item);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Copies the matches into a new list; unlike workBench_DockTabClosing it also includes
        /// text editor tabs.
        /// </summary>
        private List<DockContainerItem> GetSQLItems()
        {

            List<DockContainerItem> items = new List<DockContainerItem>();
            foreach (DockContainerItem item in mainBar.Items)
                if (item.Name == Framework.Query.Names.SqlEditorName || item.Name == Framework.Query.Names.TextEditorName
                    || item.Name == Framework.Query.Names.JsonEditorName || item.Name == Framework.Query.Names.LinqToEFEditorName)
                    items.Add(item);


            return items;
        }
        #endregion

        #region IWorkbenchService Members


        public void ChangeTitle(string title)
        {
        }


        public Form ParentFrame
        {
            get
            {
                // Returns MainForm, which must be assigned by the owner of this manager.
                return MainForm;
            }
        }

        #endregion

        public string AppPath
        {
            // The following properties pass through static application state and settings.
            get { return ApplicationManager.AppPath; }
        }

        public eDotNetBarStyle AppGuiStyle
        {
            get { return MainFrame.AppGuiStyle; }
        }

        public eTabStripStyle TabStripStyle
        {
            get { return MainFrame.TabStripStyle; }
        }

        public EditorSettings EditorSettings
        {
            get { return AppState.appConfig.EditorSettings; }
        }

        #region Snippets


        public string GetSnippetPath(QueryType qtype, string name)
        {

            // Only name is passed on, so the path does not depend on qtype.
            return ApplicationManager.GetSnippetPath(name);
        }

        #endregion
    }
    #endregion
}
