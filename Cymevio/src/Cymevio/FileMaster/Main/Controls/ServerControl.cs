/*
 * Shows a database connection as a tree that fills in lazily: a host node holds the current
 * database's tables plus a Views folder, and each table holds Columns, Indexes and Triggers
 * folders. Folders are created with a placeholder child. The tree's BeforeExpand event then goes
 * through RetrieveDBObjectItems to a loader that clears the placeholder, asks the provider to load
 * the data and adds the real nodes. Flags on CustomTreeNode let most loaders skip a folder they
 * have already filled, and retrievingShield blocks lazy loads while PopulateTables rebuilds the
 * tree. Connect, disconnect, refresh and database-change requests go to the project service, while
 * PopulateDatabases and OnDisconnect keep the host node and IsConnected in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;
using System.Data.SqlClient;
using System.Xml.Serialization;

using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data.Trigger;
using DevComponents.AdvTree;
using Cymevio.Common.Framework.Controls;
using Cymevio.Framework.Services;
using Cymevio.FileMaster.Main.Service;
using Cymevio.File.Logic.Report;
using Cymevio.Framework.Data;
using System.Drawing;

namespace Cymevio.FileMaster.Main.Controls
{
	public class ServerControl : BaseWorkControl
	{ 
		#region Fields
		/// <summary>
		/// Format for a column node's label: name, type name and nullability. For example, a column
		/// named Id of type int with NotNull set becomes "Id (int, NOT NULL)".
		/// </summary>
		private const string columnFormat = "{0} ({1}, {2})";
		/// <summary>
		/// Name of the database node most recently passed to ChangeDatabase, forwarded to the
		/// project service.
		/// </summary>
		private string currentDbName;
		private Cymevio.Database.Core.Database.DatabaseManager dbManager;
		private IProjectService projectService;
		private IMessageService ims;
		/// <summary>
		/// Database node that ChangeDatabase last switched to. The double-click handler ignores
		/// this node, and ChangeDatabase returns early for it.
		/// </summary>
		private CustomTreeNode currentTreeNode;
		/// <summary>
		/// Root node of the tree. PopulateTables adds table nodes directly under it (not under a
		/// Tables folder), followed by the Views folder.
		/// </summary>
		private CustomTreeNode hostFolderNode;
		/// <summary>
		/// Set to the host node after a successful PopulateDatabases. OnDisconnect does nothing
		/// while this is still null.
		/// </summary>
		public Node ConnectedTreeNode;
		public bool IsConnected;
		/// <summary>
		/// True while PopulateTables is rebuilding the tree. RetrieveDBObjectItems returns at once
		/// while it is set, so the Expand calls made during the rebuild do not start lazy loads.
		/// </summary>
		private bool retrievingShield;
		private CustomTreeNode tablesFolderNode;
		/// <summary>
		/// Folder that PopulateViews, AddViewData and DeleteView work on. SetNodeProperty assigns
		/// it, so it stays null until PopulateTables or RetrieveDbObjects has created a Views
		/// folder.
		/// </summary>
		private CustomTreeNode viewsFolderNode;
		#endregion

		#region Constructor
		public ServerControl()
		{
			currentDbName = String.Empty;

			InitializeComponent();

			// The field has just been default-initialised here, so the host node is always created
			// and added as the tree's first node. DeleteDatabaseNode relies on it sitting at
			// Nodes[0].
			if (hostFolderNode == null)
			{
				hostFolderNode = new CustomTreeNode(Localized.DataSource, CustomTreeNode.NodeType.Host);
				hostFolderNode.ContextMenu = cmsConn;
				hostFolderNode.ImageIndex = 29;
				mainTreeView.Nodes.Add(hostFolderNode);
			}
		}
		#endregion 

		/// <summary>
		/// The base initialisation runs first, then the project service is taken from the supplied
		/// service provider. Most user actions are forwarded to that service, so it must be set
		/// before any handler runs.
		/// </summary>
		public override void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, 
			object hint)
		{
			base.InitEditor(provider, parentForm, ifsp, hint);
			projectService = ifsp.GetService<IProjectService>();
		}

		/// <summary>
		/// Looks up the message service from AppState on first use and caches it in ims for later
		/// error dialogs.
		/// </summary>
		private IMessageService GetMessageService()
		{
			if (ims == null)
				ims = AppState.GetService<IMessageService>();

			return ims;
		}

		public CustomTreeNode CurrentTreeNode
		{
			get { return currentTreeNode;}
			set { currentTreeNode = value;}
		}
		/// <summary>
		/// Removes every node from the tree, including the host node, and repaints it.
		/// </summary>
		public void Clear()
		{
			mainTreeView.Nodes.Clear();
			mainTreeView.Refresh();
		}
		#region Button Events
		#region OnClick mainTreeView1_DoubleClick
		/// <summary>
		/// Double-click dispatches on the selected node's type. The host node opens a file, a
		/// database node switches databases, and the Tables, Views and Procedures folders are
		/// reloaded through the project service. Any exception is shown in an error dialog rather
		/// than propagated.
		/// </summary>
		private void mainTreeView1_DoubleClick(object sender, EventArgs e)
		{
			if (mainTreeView.SelectedNode == null)
				return;

			CustomTreeNode node = mainTreeView.SelectedNode as CustomTreeNode;
			if (node == currentTreeNode)
				return;

			try
			{
				switch (node.TreeNodeType)
				{
					case CustomTreeNode.NodeType.Host:
                        projectService.OpenFile();
						break;
					case CustomTreeNode.NodeType.Database:
						ChangeDatabase(node);
						break;
					case CustomTreeNode.NodeType.Tables:
						ShowDataObject(node);
						break;
					case CustomTreeNode.NodeType.Views:
						ShowDataObject(node);
						break;
					case CustomTreeNode.NodeType.Procedures:
						ShowDataObject(node);
						break;
				}
			}
			catch (Exception ex)
			{
				GetMessageService().ShowErrorDialog(ex);
			}
		}
		/// <summary>
		/// Called for folder nodes only. Tables are requested without a refresh flag; views and
		/// procedures have no such option.
		/// </summary>
		private void ShowDataObject(CustomTreeNode node)
		{
			switch (node.TreeNodeType)
			{
				case CustomTreeNode.NodeType.Tables:
                    projectService.PopulateTables(false);
					break;
				case CustomTreeNode.NodeType.Views:
                    projectService.PopulateViews();
					break;
				case CustomTreeNode.NodeType.Procedures:
                    projectService.PopulateProcedures();
					break;
			}
		}
		#endregion 
		#region OnClick btnCollpaseAll_Click
		private void btnCollpaseAll_Click(object sender, EventArgs e)
		{
			CollapseAll();
		}
		#endregion
		#region OnClick collapseAllToolStripMenuItem1_Click
		private void collapseAllToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			mainTreeView.SelectedNode.Collapse();
		}
		#endregion
		#region OnClick CollapseAll
		private void CollapseAll()
		{
			mainTreeView.CollapseAll();
		}
		#endregion
		#region OnClick collapseToolStripMenuItem_Click
		private void collapseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Node node = mainTreeView.SelectedNode;
			if (node == null)
				return;

			node.CollapseAll();
		}
		#endregion 
		#region OnClick expanAllToolStripMenuItem_Click
		private void expanAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Node node = mainTreeView.SelectedNode;
			if (node == null)
				return;

			node.Expand();
		}
		#endregion 
		#region OnClick connectMenuItem_Click
		private void connectMenuItem_Click(object sender, EventArgs e)
		{
            projectService.Connect();
		}
		#endregion
		#region OnClick disconnectMenuItem_Click
		private void disconnectMenuItem_Click(object sender, EventArgs e)
		{
			Disconnect();
		}
		#endregion
		#region OnClick mainTreeView_MouseUp
		/// <summary>
		/// On a right click, the node under the pointer is selected, falling back to the current
		/// selection when the pointer is over empty space. The context menu is then shown for that
		/// node.
		/// </summary>
		private void mainTreeView_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				Point p = new Point(e.X, e.Y);
				CustomTreeNode node = mainTreeView.GetNodeAt(p) as CustomTreeNode;
				if (node == null)
					node = mainTreeView.SelectedNode as CustomTreeNode;

				if (node != null)
				{
					mainTreeView.SelectedNode = node;
					TreeContextMenuEnabler(mainTreeView.SelectedNode.Level, node, p);
				}
			}
		}
		#endregion
		#region OnClick contextMenuStrip1_Opening
		/// <summary>
		/// Only folder-type nodes get a menu, which is the single-item refresh menu. Every other
		/// node type, including individual tables, views and columns, gets no menu from here.
		/// </summary>
		private void TreeContextMenuEnabler(int level, CustomTreeNode node, Point p)
		{
			switch (node.TreeNodeType)
			{
				case CustomTreeNode.NodeType.Tables:
				case CustomTreeNode.NodeType.Views:
				case CustomTreeNode.NodeType.Procedures:
				case CustomTreeNode.NodeType.Functions:
				case CustomTreeNode.NodeType.Collections:
				case CustomTreeNode.NodeType.Domains:
				case CustomTreeNode.NodeType.Schemas:
				case CustomTreeNode.NodeType.Sequences:
				case CustomTreeNode.NodeType.Users:
					cmsRefresh.Show(mainTreeView, p);
					break;
			}
		}
		#endregion
		#region OnClick mainTreeView1_BeforeExpand
		private void mainTreeView1_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
		{
			RetrieveDBObjectItems(e.Node, false);
		}
		/// <summary>
		/// Central lazy loader, called from BeforeExpand with refresh false and from the refresh
		/// menu with refresh true. Refreshing tables or views goes through the project service.
		/// Expanding them loads locally and may be skipped when already loaded. Columns, Indexes
		/// and Triggers folders take their table from the parent node's Tag, because
		/// AddTableSubFolder places them under the table node. A View node carries its own
		/// ViewData.
		/// </summary>
		private void RetrieveDBObjectItems(Node treenode, bool refresh)
		{
			if (retrievingShield)
				return;

			CustomTreeNode node = treenode as CustomTreeNode;
			try
			{
				switch (node.TreeNodeType)
				{
					case CustomTreeNode.NodeType.Tables:
						if (refresh)
							projectService.PopulateTables(true);
						else
							PopulateTables(false);
						break;
					case CustomTreeNode.NodeType.Views:
						if (refresh)
							projectService.PopulateViews();
						else
							PopulateViews(refresh);
						break;
					case CustomTreeNode.NodeType.Columns:
						RetrieveTableColumns(node, node.Parent.Tag as TableData);
						break;
					case CustomTreeNode.NodeType.Indexes:
						RetrieveTableIndexes(node, node.Parent.Tag as DbBaseData);
						break;
					case CustomTreeNode.NodeType.Triggers:
                        RetrieveTriggers(node, node.Parent.Tag as TableData);
						break;
					case CustomTreeNode.NodeType.View:
						RetrieveViewColumns(node, node.Tag as ViewData);
						break;
				}
			}
			catch (Exception ex)
			{
				GetMessageService().ShowErrorDialog(ex);
			}
		}
		#endregion
		#endregion 

		#region Populate Database Methods

		/// <summary>
		/// The host node is renamed to the connection name before connecting, then to the name
		/// built from the provider's host information once the connection opens. Tables are loaded
		/// through the project service while the connection is forced open. The finally block
		/// closes the connection again and restores the cursor whether or not loading succeeded.
		/// </summary>
		public bool PopulateDatabases(ConnectionData data)
		{
			provider = AppState.Provider;
			hostFolderNode.Text = data.ConnectionName;
			hostFolderNode.Tag = data;
			try
			{
				provider.ForceOpenConnection();
				mainTreeView.BeginUpdate();
				mainTreeView.Cursor = Cursors.AppStarting;
				string hostInfo = provider.GetHostInformation();
				hostFolderNode.Text = data.GetConnectionName(hostInfo);
				projectService.PopulateTables(true);
                hostFolderNode.Expand();
                ConnectedTreeNode = hostFolderNode;
				IsConnected = true;
				return true;
			
			}
			catch (Exception ex)
			{
				// On failure the host node goes back to its unconnected label and loses its data
				// and children, so the tree does not show a half-loaded connection.
				hostFolderNode.Text = Localized.DataSource;
				hostFolderNode.Tag = null;
				hostFolderNode.Nodes.Clear();
				IsConnected = false;
                // Rethrows after the reset, so the caller still sees the failure.
                throw ex;
			}
			finally
			{
				mainTreeView.EndUpdate();
				mainTreeView.Cursor = Cursors.Default;
				provider.ForceCloseConnection();
			}
		}
		
		/// <summary>
		/// Searches only the direct children of parent and compares names case-insensitively.
		/// Returns the first match, or null when no child matches.
		/// </summary>
		private Node FindNode(Node parent, string name)
		{
			foreach (Node child in parent.Nodes)
				if (child.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
					return child;
			return null;
		}

		public void Disconnect() 
		{
			projectService.Disconnect();
		}

		/// <summary>
		/// Acts only when the connection data is still flagged as connected. It clears that flag
		/// and IsConnected, empties the connected node and restores its label.
		/// </summary>
		public void OnDisconnect(ConnectionData data)
		{
			if (ConnectedTreeNode == null)
				return;

			if (data.IsConnected)
			{
				data.IsConnected = false;
				IsConnected = false;
				ConnectedTreeNode.Nodes.Clear();
				ConnectedTreeNode.Text = "Data Source";
			}
		}
		

		public void PopulateDatabases(Node rootNode, List<Database.Provider.Data.Database.DatabaseData> dbList)
		{
		}

		/// <summary>
		/// Adds a folder node with a placeholder child for a database object type from the
		/// provider. The loop stops after the first type has been added.
		/// </summary>
		private void RetrieveDbObjects(Node rootNode)
		{
			List<DbObjectType> objectTypes = provider.DatabaseObjects();
			int count = 0;
			foreach (DbObjectType dbo in objectTypes)
			{
				CustomTreeNode node = new CustomTreeNode();
				SetNodeProperty(dbo, node);
				node.ImageIndex = 4;
				node.Tag = dbo;
				rootNode.Nodes.Add(node);
				AddDummyNode(node);

				count++;
				if (count == 1)
				{
					break;
				}
			}

			rootNode.Expand();
		}

		/// <summary>
		/// Clears the previous database node's children before switching, so only the active
		/// database shows its objects. The previous node then gets image 16 and the new one image
		/// 15, both indexes into imageList, to mark which database is active. The cursor and update
		/// state are restored even if the switch throws.
		/// </summary>
		private void ChangeDatabase(CustomTreeNode node)
		{
			if (CurrentTreeNode == node)
				return;

			try
			{
				mainTreeView.Cursor = Cursors.AppStarting;
				mainTreeView.BeginUpdate();
				CurrentTreeNode.Nodes.Clear();
				currentDbName = node.Name;

                projectService.ChangeDatabase(currentDbName);
				RetrieveDbObjects(node);
                projectService.PopulateTables(true);

				CurrentTreeNode.ImageIndex = 16;
				CurrentTreeNode.ImageExpandedIndex = 16;
				
				node.ImageIndex = 15;
				node.ImageExpandedIndex = 15;
				CurrentTreeNode = node;
			}
			finally
			{
				mainTreeView.EndUpdate();
				mainTreeView.Cursor = Cursors.Default;
				mainTreeView.Cursor = null;
			}
		}
		public void AddDbObjectData(DbBaseData dbobj)
		{
			DoDbObjectData(dbobj, true);
		}
		public void DropDbObjectData(DbBaseData dbobj)
		{
			DoDbObjectData(dbobj, false);
		}
		/// <summary>
		/// Dispatches on the runtime type of the data object. Tables and views are added or
		/// removed; any other DbBaseData is ignored.
		/// </summary>
		private void DoDbObjectData(DbBaseData dbobjData, bool add)
		{
			if (dbobjData is TableData)
			{
				if (add)
					AddTableData(dbobjData as TableData);
				else
					DeleteTable(dbobjData as TableData);
			}
			else if (dbobjData is ViewData)
			{
				if (add)
					AddViewData(dbobjData as ViewData);
				else
					DeleteView(dbobjData as ViewData);
			}
		}


		/// <summary>
		/// Besides naming the node, this stores it as tablesFolderNode or viewsFolderNode, which is
		/// how later view operations find the folder. Object types other than Table and View leave
		/// the node unchanged.
		/// </summary>
		private void SetNodeProperty(DbObjectType dbo, CustomTreeNode node)
		{
			switch (dbo)
			{
				case Database.Provider.DbObjectType.Table:
					node.Name = "Tables";
					node.Text = "Tables";
					node.TreeNodeType = CustomTreeNode.NodeType.Tables;
					tablesFolderNode = node;
					break;
				case Database.Provider.DbObjectType.View:
					node.Name = "Views";
					node.Text = "Views";
					node.TreeNodeType = CustomTreeNode.NodeType.Views;
					viewsFolderNode = node;
					break;
			}
		}
		public void SetRootTree(string name)
		{
			hostFolderNode.Text = name;
		}
		/// <summary>
		/// Asks the project service to disconnect, then empties the host node. The host node is
		/// only recreated if the field is null; this path uses image 14 instead of the
		/// constructor's 29.
		/// </summary>
		public void CreateNewProject()
		{
            Disconnect();
			if (hostFolderNode == null)
			{
				hostFolderNode = new CustomTreeNode(Localized.DataSource, CustomTreeNode.NodeType.Host);
				hostFolderNode.ContextMenu = cmsConn;
				hostFolderNode.ImageIndex = 14;
				mainTreeView.Nodes.Add(hostFolderNode);
			}
			hostFolderNode.Nodes.Clear();
		}
		#endregion

		#region Populate Table and View methods
		private void btnConnect_Click(object sender, EventArgs e)
		{
			projectService.Connect();
		}
		
		private void btnDisConnect_Click(object sender, EventArgs e)
		{
			Disconnect();
		}
		
		public void AddNode(Node node)
		{
			mainTreeView.Nodes.Add(node);
		}
		/// <summary>
		/// Looks up the database by name, case-insensitively, among the children of the tree's
		/// first root node and removes it.
		/// </summary>
		public void DeleteDatabaseNode(DatabaseData dbData)
		{
			Node root = mainTreeView.Nodes[0];
			Node node = FindNode(root, dbData.Name);
			mainTreeView.Nodes[0].Nodes.Remove(node);
		}
		
		/// <summary>
		/// Unless refresh is true, a host node already marked as loaded is left alone. A rebuild
		/// clears all host children, including any previous Views folder, re-adds one node per
		/// table from the provider's current database, then appends a fresh Views folder when the
		/// provider reports views. retrievingShield is cleared only after the final Expand, so that
		/// expand does not start a nested load.
		/// </summary>
		public void PopulateTables(bool refresh)
		{
			if (!refresh && hostFolderNode.IsViewDataRetrieved)
				return;
			try
			{
				retrievingShield = true;
				mainTreeView.BeginUpdate();
				hostFolderNode.Nodes.Clear();
				foreach (TableData td in provider.Server.CurrentDatabase.Tables)
					AddTableData(td);
				// The views folder follows the tables; its views load when it is expanded.
				if (provider.DatabaseObjects().Contains(DbObjectType.View))
				{
					CustomTreeNode views = new CustomTreeNode();
					SetNodeProperty(DbObjectType.View, views);
					views.ImageIndex = 4;
					AddDummyNode(views);
					hostFolderNode.Nodes.Add(views);
				}
			}
			finally
			{
				hostFolderNode.Expand();
				mainTreeView.EndUpdate();
				retrievingShield = false;
			}
		}

        /// <summary>
        /// Table nodes go directly under the host node and get their fixed subfolders straight
        /// away, so they need no placeholder.
        /// </summary>
        private void AddTableData(TableData tableData)
		{
			CustomTreeNode node = new CustomTreeNode(tableData.Name, CustomTreeNode.NodeType.Table);
			node.Tag = tableData;
			node.ImageIndex = 8;
			AddTableSubFolder(node);
			hostFolderNode.Nodes.Add(node);
		}

		private void AddIndexSubFolder(Node tableNode)
		{
			CustomTreeNode iNode = new CustomTreeNode(Localized.Indexes, CustomTreeNode.NodeType.Indexes);
			iNode.ImageIndex = 4;
			AddDummyNode(iNode);
			tableNode.Nodes.Add(iNode);
		}

		/// <summary>
		/// Clears first so the subfolders are not duplicated. The Columns folder is always added.
		/// The Indexes and Triggers folders are added only when the provider reports index support.
		/// </summary>
		private void AddTableSubFolder(Node tableNode)
		{
			tableNode.Nodes.Clear();

			CustomTreeNode cNode = new CustomTreeNode(Localized.Columns, CustomTreeNode.NodeType.Columns);
			cNode.ImageIndex = 4;
			AddDummyNode(cNode);
			tableNode.Nodes.Add(cNode);

			if (provider.SupportIndexes == false)
				return;

			AddIndexSubFolder(tableNode);

			CustomTreeNode tNode = new CustomTreeNode(Localized.Triggers, CustomTreeNode.NodeType.Triggers);
			tNode.ImageIndex = 4;
			AddDummyNode(tNode);
			tableNode.Nodes.Add(tNode);
		}
		#endregion
		#region Method Table SubItems
		/// <summary>
		/// Clears the placeholder, loads the table's columns through the provider, and adds one
		/// node per column labelled with columnFormat. The primary-key image takes precedence over
		/// the foreign-key image. The loaded flag is set only after every column has been added, so
		/// if loading throws, the next expand tries again.
		/// </summary>
		private void RetrieveTableColumns(CustomTreeNode parentNode, TableData tableData)
		{
			if (parentNode.IsColumnDataRetrieved)
				return;

			try
			{
				mainTreeView.BeginUpdate();
				parentNode.Nodes.Clear();
				provider.LoadTableData(tableData);
				string formatValue;
				foreach (ColumnData column in tableData.Columns.Items)
				{
					formatValue = string.Format(columnFormat, column.Name, column.ColumnTypeName,
						(column.NotNull ? "NOT NULL" : "NULL"));

					CustomTreeNode colNode = new CustomTreeNode(formatValue, CustomTreeNode.NodeType.Column);
					colNode.Tag = column;
					if (column.IsPrimaryKey)
						colNode.ImageIndex = 27;
					else if (column.IsForeignKey)
						colNode.ImageIndex = 28;
					else
						colNode.ImageIndex = 9;
					parentNode.Nodes.Add(colNode);
				}
				parentNode.IsColumnDataRetrieved = true;
			}
			finally
			{
				mainTreeView.EndUpdate();
			}

		}
		/// <summary>
		/// The placeholder is cleared before loading. If the provider throws, a dialog is shown and
		/// the flag stays false, so a later expand retries with an empty folder.
		/// </summary>
		private void RetrieveTableIndexes(CustomTreeNode parentNode, DbBaseData tableData)
		{
			if (parentNode.IsIndexDataRetrieved)
				return;

			parentNode.Nodes.Clear();
			try
			{
				provider.LoadIndexList(tableData);
			}
			catch (Exception dse)
			{
                GetMessageService().ShowErrorDialog("No primary key", dse);
				return;
			}

			PopulateTableIndexes(tableData, parentNode);

			parentNode.IsIndexDataRetrieved = true;
		}

		/// <summary>
		/// Assumes the data object is a TableData whose Indexes the provider has just loaded.
		/// Primary-key indexes use image 5 and the rest use image 12.
		/// </summary>
		private void PopulateTableIndexes(DbBaseData baseData, CustomTreeNode parentNode)
		{
			TableData td = baseData as TableData;
			foreach (IndexData id in td.Indexes)
			{
				CustomTreeNode indexNode = new CustomTreeNode(id.Name, CustomTreeNode.NodeType.Index);
				indexNode.Tag = id;
				if(id.PrimaryKey)
					indexNode.ImageIndex = 5;
				else
					indexNode.ImageIndex = 12;
				parentNode.Nodes.Add(indexNode);
			}
		}
		/// <summary>
		/// Follows the same pattern as RetrieveTableIndexes. A load failure shows a dialog and
		/// leaves the flag unset. Each trigger is added as a leaf node named after the trigger.
		/// </summary>
		private void RetrieveTriggers(CustomTreeNode parentNode, TableData tableData)
		{
			if (parentNode.IsTriggerDataRetrieved)
				return;

			parentNode.Nodes.Clear();
			try
			{
				provider.LoadTriggerList(tableData);
			}
			catch (Exception ex)
			{
				GetMessageService().ShowErrorDialog("No triggers found", ex);
				return;
			}
			
			foreach (TriggerData td in tableData.Triggers)
			{
				CustomTreeNode triggerNode = new CustomTreeNode(td.Name, CustomTreeNode.NodeType.Triggers);
				triggerNode.Tag = td;
				triggerNode.Name = td.Name;
				triggerNode.ImageIndex = 26;
				parentNode.Nodes.Add(triggerNode);
			}
			parentNode.IsTriggerDataRetrieved = true;

		}

		/// <summary>
		/// Gives a folder a child so it can be expanded before its contents are known. Every loader
		/// clears this placeholder before adding real nodes.
		/// </summary>
		private void AddDummyNode(CustomTreeNode parentNode)
		{
			CustomTreeNode dumb = new CustomTreeNode("Dumb", CustomTreeNode.NodeType.Undefined);
			parentNode.Nodes.Add(dumb);
		}
		#endregion
        

		#region Method View methods
		
		/// <summary>
		/// Requires viewsFolderNode to exist. The folder is skipped when already loaded and refresh
		/// is false. Otherwise the view list is reloaded from the provider and one node is added
		/// per view. Errors are shown in a dialog rather than rethrown, and the folder is expanded
		/// and the cursor reset in every case.
		/// </summary>
		public void PopulateViews(bool refresh)
		{
			if (!refresh && viewsFolderNode.IsViewDataRetrieved)
				return;
			
			try
			{
                Cursor.Current = Cursors.WaitCursor;
				mainTreeView.BeginUpdate();

                viewsFolderNode.Nodes.Clear();
				provider.LoadViewList(true);

				foreach (ViewData vi in provider.Server.CurrentDatabase.Views)
					AddViewData(vi);

				viewsFolderNode.IsViewDataRetrieved = true;
			}
			catch (Exception ex)
			{
                GetMessageService().ShowErrorDialog(ex.Message, ex);
			}
			finally
			{
                viewsFolderNode.Expand();
				mainTreeView.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Replaces the view node's placeholder with one leaf per view column loaded by the
		/// provider. The same key-based images as for table columns are used.
		/// </summary>
		private void RetrieveViewColumns(CustomTreeNode parentNode, ViewData viewData)
		{
			if (parentNode.IsColumnDataRetrieved)
				return;

			try
			{
				mainTreeView.BeginUpdate();
				parentNode.Nodes.Clear();
				provider.LoadViewColumns(viewData);

				foreach (ColumnData column in viewData.Columns.Items)
				{
					CustomTreeNode colNode = new CustomTreeNode(column.Name, CustomTreeNode.NodeType.ViewColumns);
					
					colNode.Tag = column;
					if (column.IsPrimaryKey)
						colNode.ImageIndex = 27;
					else if (column.IsForeignKey)
						colNode.ImageIndex = 28;
					else
						colNode.ImageIndex = 9;
					parentNode.Nodes.Add(colNode);
				}
			}
			finally
			{
				mainTreeView.EndUpdate();
			}
		}
        /// <summary>
        /// Each view node gets a placeholder child, so expanding it later reaches
        /// RetrieveViewColumns through the View case of RetrieveDBObjectItems.
        /// </summary>
        public void AddViewData(ViewData vi)
		{
			CustomTreeNode node = new CustomTreeNode(vi.Name, CustomTreeNode.NodeType.View);
			node.Tag = vi;
			node.Name = vi.Name;
			node.ImageIndex = 10;
			AddDummyNode(node);
			viewsFolderNode.Nodes.Add(node);
		}
		#endregion
		#region Methods Generic

		/// <summary>
		/// Adds a leaf with the caller's node type and image index and no placeholder, so expanding
		/// it loads nothing.
		/// </summary>
		public void AddDbObjectData(Node parentNode, DbBaseData dbData, CustomTreeNode.NodeType nodeType, int imgIndex)
		{
			CustomTreeNode node = new CustomTreeNode(dbData.Name, nodeType);

			node.Tag = dbData;
			node.Name = dbData.Name;
			node.ImageIndex = imgIndex;
			parentNode.Nodes.Add(node);
		}
		public void DeleteTable(DbBaseData obj)
		{
			DeleteNode(hostFolderNode, obj);
		}
		public void DeleteView(DbBaseData obj)
		{
			DeleteNode(viewsFolderNode, obj);
		}
		public void DeleteUser(DbBaseData obj)
		{
		}
		/// <summary>
		/// Compares names exactly, unlike FindNode, and removes only the first matching child. The
		/// break is needed because removing from the collection inside the foreach would break the
		/// enumeration. Nodes without a Tag, such as folders, are skipped.
		/// </summary>
		private void DeleteNode(Node parentNode, DbBaseData dbdata)
		{
			DbBaseData db;
			foreach (Node node in parentNode.Nodes)
				if (node.Tag != null)
				{
					db = node.Tag as DbBaseData;
                    if (db.Name == dbdata.Name)
					{
						parentNode.Nodes.Remove(node);
						break;
					}
				}
		}
		#endregion

		#region ContextMenu Properties

		private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewProperties();
		}

		private void viewPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewProperties();
		}

		private void viewPropertiesToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ViewProperties();
		}

		private void viewPropertiesToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			ViewProperties();
		}

		private void viewPropertiesToolStripMenuItem3_Click(object sender, EventArgs e)
		{
			ViewProperties();
		}


		/// <summary>
		/// Passes the node type's name, the node's data object and its name to the main service.
		/// Nothing happens when no node is selected.
		/// </summary>
		public void ViewProperties()
		{
			CustomTreeNode node = mainTreeView.SelectedNode as CustomTreeNode;
			if (node == null)
				return;

			mainService.ShowProperties(node.TreeNodeType.ToString(),node.Tag, node.Name);
		}

		#endregion

		#region ContextMenu Report
		private void viewReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewReport();
		}

		private void viewReportToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ViewReport();
		}
		
		/// <summary>
		/// The report is chosen by the current provider's type and the selected node's type name,
		/// then shown under the node's name.
		/// </summary>
		public void ViewReport()
		{
			CustomTreeNode node = mainTreeView.SelectedNode as CustomTreeNode;
			if (node == null)
				return;

			ReportData report = ReportFactory.GetReport(AppState.Provider.ProviderType, node.TreeNodeType.ToString());
			mainService.ShowReport(report, node.Name);
		}
	
		#endregion

		#region Refresh Methods
		private void refreshItemsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RetrieveDBObjectItems(mainTreeView.SelectedNode, true);
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			RefreshList();
		}

		/// <summary>
		/// Uses the current AppState provider rather than the field. A failure shows only the
		/// exception message, and since it is caught, the cursor is always restored afterwards.
		/// </summary>
		public void RefreshList()
		{
			Cursor.Current = Cursors.WaitCursor;
			DatabaseProvider provider = AppState.Provider;
			try
			{
				provider.RefreshDatabaseList();
			}
			catch (Exception ex)
			{
				GetMessageService().ShowErrorDialog(ex.Message);
			}
			Cursor.Current = Cursors.Default;
		}

		#endregion

		#region OnClick btnOpen_Click
		private void btnOpen_Click(object sender, EventArgs e)
		{
			projectService.OpenFile();
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer Generated Code
		/// <summary>
		/// Builds the context menus, the image list whose indexes the node code uses, and the tree,
		/// and wires the tree's BeforeExpand, DoubleClick and MouseUp events to the lazy-loading
		/// and menu handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerControl));
			this.cmsConn = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.cmsDatabase = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.collapseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.expanAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.collapseAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mainTreeView = new DevComponents.AdvTree.AdvTree();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.cmsRefresh = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.refreshItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsConn.SuspendLayout();
			this.cmsDatabase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTreeView)).BeginInit();
			this.cmsRefresh.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmsConn
			// 
			this.cmsConn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripSeparator4,
            this.collapseAllToolStripMenuItem});
			this.cmsConn.Name = "cmsConn";
			resources.ApplyResources(this.cmsConn, "cmsConn");
			// 
			// connectToolStripMenuItem
			// 
			this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
			resources.ApplyResources(this.connectToolStripMenuItem, "connectToolStripMenuItem");
			this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
			// 
			// disconnectToolStripMenuItem
			// 
			this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
			resources.ApplyResources(this.disconnectToolStripMenuItem, "disconnectToolStripMenuItem");
			this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// collapseAllToolStripMenuItem
			// 
			this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
			resources.ApplyResources(this.collapseAllToolStripMenuItem, "collapseAllToolStripMenuItem");
			this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.btnCollpaseAll_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "table (1).gif");
			this.imageList.Images.SetKeyName(1, "viewcolumn.gif");
			this.imageList.Images.SetKeyName(2, "unique key.gif");
			this.imageList.Images.SetKeyName(3, "procedure.gif");
			this.imageList.Images.SetKeyName(4, "leaf.gif");
			this.imageList.Images.SetKeyName(5, "primary key.gif");
			this.imageList.Images.SetKeyName(6, "table.gif");
			this.imageList.Images.SetKeyName(7, "Closed.gif");
			this.imageList.Images.SetKeyName(8, "table2.gif");
			this.imageList.Images.SetKeyName(9, "column.gif");
			this.imageList.Images.SetKeyName(10, "view1.gif");
			this.imageList.Images.SetKeyName(11, "function.gif");
			this.imageList.Images.SetKeyName(12, "index-pk.gif");
			this.imageList.Images.SetKeyName(13, "clipboard2.gif");
			this.imageList.Images.SetKeyName(14, "Server.gif");
			this.imageList.Images.SetKeyName(15, "open.gif");
			this.imageList.Images.SetKeyName(16, "Closed2.gif");
			this.imageList.Images.SetKeyName(17, "column2.gif");
			this.imageList.Images.SetKeyName(18, "Opened2.gif");
			this.imageList.Images.SetKeyName(19, "rule.gif");
			this.imageList.Images.SetKeyName(20, "tableconstraint.gif");
			this.imageList.Images.SetKeyName(21, "checkconstraint.gif");
			this.imageList.Images.SetKeyName(22, "default.gif");
			this.imageList.Images.SetKeyName(23, "package.gif");
			this.imageList.Images.SetKeyName(24, "foreignkey.gif");
			this.imageList.Images.SetKeyName(25, "package-body.gif");
			this.imageList.Images.SetKeyName(26, "trigger.gif");
			this.imageList.Images.SetKeyName(27, "key1.gif");
			this.imageList.Images.SetKeyName(28, "foreignkey.gif");
			this.imageList.Images.SetKeyName(29, "HostConnected.gif");
			// 
			// cmsDatabase
			// 
			this.cmsDatabase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.collapseToolStripMenuItem,
            this.toolStripSeparator1,
            this.expanAllToolStripMenuItem});
			this.cmsDatabase.Name = "cmsDatabase";
			resources.ApplyResources(this.cmsDatabase, "cmsDatabase");
			// 
			// collapseToolStripMenuItem
			// 
			this.collapseToolStripMenuItem.Name = "collapseToolStripMenuItem";
			resources.ApplyResources(this.collapseToolStripMenuItem, "collapseToolStripMenuItem");
			this.collapseToolStripMenuItem.Click += new System.EventHandler(this.collapseToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// expanAllToolStripMenuItem
			// 
			this.expanAllToolStripMenuItem.Name = "expanAllToolStripMenuItem";
			resources.ApplyResources(this.expanAllToolStripMenuItem, "expanAllToolStripMenuItem");
			this.expanAllToolStripMenuItem.Click += new System.EventHandler(this.expanAllToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// collapseAllToolStripMenuItem1
			// 
			this.collapseAllToolStripMenuItem1.Name = "collapseAllToolStripMenuItem1";
			resources.ApplyResources(this.collapseAllToolStripMenuItem1, "collapseAllToolStripMenuItem1");
			this.collapseAllToolStripMenuItem1.Click += new System.EventHandler(this.collapseAllToolStripMenuItem1_Click);
			// 
			// mainTreeView
			// 
			this.mainTreeView.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
			this.mainTreeView.AllowDrop = true;
			this.mainTreeView.AntiAlias = false;
			this.mainTreeView.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.mainTreeView.BackgroundStyle.Class = "TreeBorderKey";
			this.mainTreeView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			resources.ApplyResources(this.mainTreeView, "mainTreeView");
			this.mainTreeView.DragDropEnabled = false;
			this.mainTreeView.ImageIndex = 0;
			this.mainTreeView.ImageList = this.imageList;
			this.mainTreeView.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
			this.mainTreeView.Name = "mainTreeView";
			this.mainTreeView.NodesConnector = this.nodeConnector1;
			this.mainTreeView.NodeSpacing = 1;
			this.mainTreeView.NodeStyle = this.elementStyle1;
			this.mainTreeView.PathSeparator = ">";
			this.mainTreeView.Styles.Add(this.elementStyle1);
			this.mainTreeView.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.mainTreeView1_BeforeExpand);
			this.mainTreeView.DoubleClick += new System.EventHandler(this.mainTreeView1_DoubleClick);
			this.mainTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainTreeView_MouseUp);
			// 
			// nodeConnector1
			// 
			this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
			// 
			// elementStyle1
			// 
			this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// cmsRefresh
			// 
			this.cmsRefresh.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshItemsToolStripMenuItem});
			this.cmsRefresh.Name = "cmsRefresh";
			resources.ApplyResources(this.cmsRefresh, "cmsRefresh");
			// 
			// refreshItemsToolStripMenuItem
			// 
			this.refreshItemsToolStripMenuItem.Image = global::Cymevio.FileMaster.Main.Images.refresh_16x16;
			this.refreshItemsToolStripMenuItem.Name = "refreshItemsToolStripMenuItem";
			resources.ApplyResources(this.refreshItemsToolStripMenuItem, "refreshItemsToolStripMenuItem");
			this.refreshItemsToolStripMenuItem.Click += new System.EventHandler(this.refreshItemsToolStripMenuItem_Click);
			// 
			// ServerControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainTreeView);
			this.Name = "ServerControl";
			this.cmsConn.ResumeLayout(false);
			this.cmsDatabase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainTreeView)).EndInit();
			this.cmsRefresh.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip cmsConn;
		private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip cmsDatabase;
		private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private DevComponents.AdvTree.AdvTree mainTreeView;
		private DevComponents.AdvTree.NodeConnector nodeConnector1;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private System.Windows.Forms.ToolStripMenuItem collapseToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip cmsRefresh;
		private System.Windows.Forms.ToolStripMenuItem refreshItemsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem expanAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		#endregion
	}
}
