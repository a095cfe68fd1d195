/*
 * Connects a Windows Forms side panel to one database provider at a time and shows what that
 * provider reports in an AdvTree. Connect gets ConnectionData from ConnectionManager or from the
 * caller. DoConnect drops any earlier provider, creates a new one through ProviderFactory, shows a
 * progress dialog and asks ApplicationManager to connect. ApplicationManager reports progress to
 * AppManager_OnConnect, which on Finished calls PopulateDatabases to build the database and folder
 * nodes and then hands the provider to the query editor. Deeper levels are loaded in
 * mainTreeView_BeforeExpand, which dispatches on node type. The provider, the connection data and
 * the folder-node fields are shared state, so PopulateTables and PopulateViews work only after
 * RetrieveDbObjects has set their folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Cymevio.Common.Framework.Connection;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data.Trigger;
using Cymevio.Database.Query.DbConnection;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Framework.Services;
using Cymevio.Framework.Data;
using Cymevio.Scripting.Editor;
using DevComponents.DotNetBar;

namespace Cymevio.Database.Query.Editor
{
	/// <summary>
	/// Side panel that connects to one data source at a time and lists its databases and their
	/// objects in a tree. Folder contents below tables and views are loaded on demand and cached by
	/// per-node flags.
	/// </summary>
	public class DataSourceExplorer : UserControl
	{
		/// <summary>
		/// Caption for table column nodes: the name, then the type name and either NOT NULL or
		/// NULL. Used by RetrieveTableColumns.
		/// </summary>
		private const string columnFormat = "{0} ({1}, {2})";
		private AdvTree mainTreeView;
		private NodeConnector nodeConnector1;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private IContainer components = null;
		/// <summary>
		/// Shows the dialog that gives Connect() its ConnectionData; Providers is passed to it.
		/// </summary>
		private ConnectionManager conManager = new ConnectionManager();

		/// <summary>
		/// Stored by reference. SetEditor replaces the list, and InitProviders appends to it.
		/// </summary>
		public List<ProviderType> Providers = new List<ProviderType>();

		private DevComponents.DotNetBar.Bar bar2;
		private DevComponents.DotNetBar.ButtonItem btnConnect;
		private DevComponents.DotNetBar.ButtonItem btnDisconnect;
		private ImageList imageList;
		/// <summary>
		/// Set by SetEditor and dereferenced by Disconnect and AppManager_OnConnect. SetEditor must
		/// therefore run before a connection is made or dropped.
		/// </summary>
		private IQueryEditor qeditor;
		/// <summary>
		/// True while PopulateTables rebuilds its folder. The Expand call at the end of that method
		/// raises BeforeExpand again, and this flag makes that nested call return at once.
		/// </summary>
		private bool retrievingShield = false;

		/// <summary>
		/// The host node is created once in the constructor and reused for every connection. The
		/// folder fields below are reassigned by SetNodeProperty each time RetrieveDbObjects runs.
		/// </summary>
		private CustomTreeNode hostFolderNode;
		private CustomTreeNode tablesFolderNode;
		private CustomTreeNode viewsFolderNode;
		private CustomTreeNode proceduresFolderNode;
		private CustomTreeNode functionsFolderNode;
		private CustomTreeNode sequencesFolderNode;
		private CustomTreeNode domainsFolderNode;
		private CustomTreeNode schemasFolderNode;
		private CustomTreeNode usersFolderNode;

		/// <summary>
		/// Null whenever no connection is active. Disconnect and OnConnectionError both leave it
		/// null.
		/// </summary>
		private DatabaseProvider provider;

		/// <summary>
		/// Assigned by the owner. Every error path in this control shows its dialog through this
		/// field, so it must be set before connecting.
		/// </summary>
		public IMessageService ims;
		/// <summary>
		/// Holds the selected database node chosen by PopulateDatabases.
		/// </summary>
		private CustomTreeNode		currentTreeNode;
		public ApplicationManager	AppManager;
		/// <summary>
		/// A new dialog is created for each DoConnect; the status callbacks step and close the
		/// latest one.
		/// </summary>
		private ProgressBarDialog	pbd;
		/// <summary>
		/// The ConnectionData last passed to DoConnect. The Finished callback and Disconnect read
		/// it.
		/// </summary>
		private ConnectionData		cd;

		/// <summary>
		/// Points at the host node after a successful PopulateDatabases. OnDisconnect does nothing
		/// while it is null.
		/// </summary>
		public Node					ConnectedTreeNode;
		public bool					IsConnected;
		
		/// <summary>
		/// Field initializers run first and give hostFolderNode no value, so the host node is
		/// always created here. It becomes the tree's first root node, which DeleteDatabaseNode
		/// relies on.
		/// </summary>
		public DataSourceExplorer()
		{
			InitializeComponent();

			AppManager = new ApplicationManager();
			
			if( hostFolderNode == null )
			{
				hostFolderNode            = new CustomTreeNode("Data Source", CustomTreeNode.NodeType.Host);
				hostFolderNode.ImageIndex = 14;
				
				mainTreeView.Nodes.Add(hostFolderNode);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the bar docks at the top and the tree fills the rest. The order of
		/// image keys fixes every ImageIndex number used in this class, so reordering the keys
		/// changes node icons throughout. BeforeExpand is wired here and drives all on-demand
		/// loading.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceExplorer));
			this.mainTreeView = new DevComponents.AdvTree.AdvTree();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.bar2 = new DevComponents.DotNetBar.Bar();
			this.btnConnect = new DevComponents.DotNetBar.ButtonItem();
			this.btnDisconnect = new DevComponents.DotNetBar.ButtonItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mainTreeView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
			this.SuspendLayout();
			// 
			// mainTreeView
			// 
			this.mainTreeView.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
			this.mainTreeView.AllowDrop = true;
			this.mainTreeView.AntiAlias = false;
			this.mainTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.mainTreeView.BackgroundStyle.Class = "TreeBorderKey";
			this.mainTreeView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.mainTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTreeView.DragDropEnabled = false;
			this.mainTreeView.ImageIndex = 0;
			this.mainTreeView.ImageList = this.imageList;
			this.mainTreeView.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.mainTreeView.Location = new System.Drawing.Point(0, 25);
			this.mainTreeView.Margin = new System.Windows.Forms.Padding(0);
			this.mainTreeView.Name = "mainTreeView";
			this.mainTreeView.NodesConnector = this.nodeConnector1;
			this.mainTreeView.NodeSpacing = 1;
			this.mainTreeView.NodeStyle = this.elementStyle1;
			this.mainTreeView.PathSeparator = ";";
			this.mainTreeView.Size = new System.Drawing.Size(343, 399);
			this.mainTreeView.Styles.Add(this.elementStyle1);
			this.mainTreeView.TabIndex = 8;
			this.mainTreeView.Text = "advTree1";
			this.mainTreeView.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.mainTreeView_BeforeExpand);
			// 
			// nodeConnector1
			// 
			this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
			// 
			// elementStyle1
			// 
			this.elementStyle1.Class = "";
			this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// bar2
			// 
			this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
			this.bar2.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.btnConnect,
				this.btnDisconnect});
			this.bar2.Location = new System.Drawing.Point(0, 0);
			this.bar2.Name = "bar2";
			this.bar2.Size = new System.Drawing.Size(343, 25);
			this.bar2.Stretch = true;
			this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
			this.bar2.TabIndex = 9;
			this.bar2.TabStop = false;
			this.bar2.Text = "bar2";
			// 
			// btnConnect
			// 
			this.btnConnect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
			this.btnConnect.Image = Images.connect16;
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Text = "Connect";
			this.btnConnect.Tooltip = "Connect to host...";
			this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.BeginGroup = true;
			this.btnDisconnect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
			this.btnDisconnect.Image = Images.disconnect16;
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Text = "Disconnect";
			this.btnDisconnect.Tooltip = "Disconnect";
			this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "disconnect16.gif");
			this.imageList.Images.SetKeyName(1, "connect16.gif");
			this.imageList.Images.SetKeyName(2, "db24_d.gif");
			this.imageList.Images.SetKeyName(3, "db16.gif");
			this.imageList.Images.SetKeyName(4, "FolderClosed.ico");
			this.imageList.Images.SetKeyName(5, "PrimaryKeyIndex.png");
			this.imageList.Images.SetKeyName(6, "file_16x16.gif");
			this.imageList.Images.SetKeyName(7, "Folder Star.ico");
			this.imageList.Images.SetKeyName(8, "table_16_h.gif");
			this.imageList.Images.SetKeyName(9, "Column_16.png");
			this.imageList.Images.SetKeyName(10, "view16.gif");
			this.imageList.Images.SetKeyName(11, "procedure16.gif");
			this.imageList.Images.SetKeyName(12, "indexes16.png");
			this.imageList.Images.SetKeyName(13, "server_connect.png");
			this.imageList.Images.SetKeyName(14, "DbHost.png");
			this.imageList.Images.SetKeyName(15, "db_16x16.ico");
			this.imageList.Images.SetKeyName(16, "db_16x16.ico");
			this.imageList.Images.SetKeyName(17, "key-yellow.png");
			this.imageList.Images.SetKeyName(18, "db16_d.gif");
			this.imageList.Images.SetKeyName(19, "db16_2.ico");
			this.imageList.Images.SetKeyName(20, "db16_h.gif");
			this.imageList.Images.SetKeyName(21, "db_16.gif");
			this.imageList.Images.SetKeyName(22, "table16.gif");
			this.imageList.Images.SetKeyName(23, "view16.gif");
			this.imageList.Images.SetKeyName(24, "db16.gif");
			this.imageList.Images.SetKeyName(25, "db_16_d.gif");
			this.imageList.Images.SetKeyName(26, "Table Trigger.png");
			this.imageList.Images.SetKeyName(27, "pk.png");
			this.imageList.Images.SetKeyName(28, "fk.png");
			this.imageList.Images.SetKeyName(29, "Datasource List.png");
			// 
			// DataSourceExplorer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainTreeView);
			this.Controls.Add(this.bar2);
			this.Name = "DataSourceExplorer";
			this.Size = new System.Drawing.Size(343, 424);
			((System.ComponentModel.ISupportInitialize)(this.mainTreeView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Both references are stored as given, without copying. The editor is later told about
		/// each connect and disconnect through OnConnection.
		/// </summary>
		public void SetEditor( IQueryEditor editor, List<ProviderType> Providers )
		{
			this.Providers       = Providers;
			this.qeditor  = editor;
		}

		public CustomTreeNode CurrentTreeNode
		{
			get { return currentTreeNode; }
			set { currentTreeNode = value; }
		}

		/// <summary>
		/// Appends seven provider types after whatever Providers already holds. A second call
		/// therefore adds each type again.
		/// </summary>
		private void InitProviders()
		{
			Providers.Add( ProviderType.MSSQL );
			Providers.Add( ProviderType.SQLite );
			Providers.Add( ProviderType.OleDB );
			Providers.Add( ProviderType.FireBirdSQL );
			Providers.Add( ProviderType.Oracle );
			Providers.Add( ProviderType.PostgreSQL );
			Providers.Add( ProviderType.MySQL );
		}
		
		/// <summary>
		/// Returns false only when the dialog yields no data. Once data exists, the return value is
		/// true whatever DoConnect then returns.
		/// </summary>
		public bool Connect()
		{
			ConnectionData data = conManager.AddConnection(this, Providers);
			
			if(data != null)
			{
				DoConnect(data);
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// A null argument makes DoConnect return false without touching the current connection.
		/// </summary>
		public bool Connect(ConnectionData cd)
		{
			return DoConnect(cd);
		}

		/// <summary>
		/// True means only that the connection was started. The tree is built later, when
		/// ApplicationManager reports Finished to AppManager_OnConnect. False means an exception
		/// was already shown through OnConnectionError.
		/// </summary>
		public bool DoConnect(ConnectionData cd)
		{
			if (cd == null)
				return false;

			try
			{
				// Releases any earlier provider and clears its tree before a new provider is
				// created for this connection.
				Disconnect();
				this.cd = cd;

				provider = ProviderFactory.CreateProvider(cd.ProviderType);
				provider.NumberOfTablesToLoad = 1000;

				string msg = String.Format("Connecting to {0}...", cd.ConnectionName);
				// The dialog must exist before ConnectToHost, because the connection callbacks
				// step and close it.
				pbd = new ProgressBarDialog(msg, null);
				pbd.Show(this);
				
				// Removing the handler before adding it keeps a single subscription, so a
				// reconnect does not get every status callback twice.
				AppManager.OnConnect -= new ApplicationManager.ConnectionEventHandler(AppManager_OnConnect);
				AppManager.OnConnect += new ApplicationManager.ConnectionEventHandler(AppManager_OnConnect);
				AppManager.ConnectToHost(cd, provider);
			}
			catch(Exception exp)
			{
				OnConnectionError(exp);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Leaves provider null, so a later Disconnect returns at once. The editor is not notified
		/// here, and the dialog is closed only if one was created.
		/// </summary>
		private void OnConnectionError(Exception exp)
		{
			if (provider != null)
			{
				provider.Dispose();
				provider.Disconnect();
				provider = null;
			}

			if (pbd != null)
				pbd.CloseDialog();

			ims.ShowErrorDialog(exp.Message, exp);
		}
		
		private void AppManager_OnConnect(int step,
			ApplicationManager.ConnectionStatus status, string msg, Exception conexp)
		{
			// On Finished, the tree is filled, the connection is closed again and the dialog is
			// closed before the editor receives the provider. The handler is then removed, so the
			// next connection's callbacks reach it only after DoConnect subscribes it again.
			if(status == ApplicationManager.ConnectionStatus.Finished )
			{
				try
				{
					// The dialog values 60, 90 and 100 mark progress after ApplicationManager has
					// finished its own steps.
					pbd.StepValue( 60, "Retrieving Database");

					PopulateDatabases( cd );

					pbd.StepValue( 90, "Populate Database");
					
					// PopulateDatabases already closes the connection in its finally block; it is
					// closed here again before the editor receives the provider.
					provider.ForceCloseConnection();
					pbd.StepValue( 100, "");

					pbd.CloseDialog();

					qeditor.OnConnection(provider);
				}
				catch(Exception exp)
				{
					OnConnectionError(exp);
				}

				// Placed after the try/catch, so the handler is removed whether populating
				// succeeded or failed.
				AppManager.OnConnect -= new ApplicationManager.ConnectionEventHandler(AppManager_OnConnect);
				Cursor.Current = Cursors.Default;
			}
			else if( status == ApplicationManager.ConnectionStatus.Error )
			{
				// The dialog receives the error message, and OnConnectionError then closes it and
				// shows the exception.
				pbd.StepContinue( 50, msg);

				OnConnectionError(conexp);
				
				AppManager.OnConnect -= new ApplicationManager.ConnectionEventHandler(AppManager_OnConnect);
			}
			else
			{
				// Intermediate statuses pass ApplicationManager's step value and message straight
				// to the dialog.
				pbd.StepValue(step, msg );
			}
		}
		
		public void Disconnect()
		{
			if (provider == null)
				return;
				
			// provider is set to null before the editor is notified, so the editor receives null
			// as the sign that no connection is active.
			provider.Disconnect();
			provider.Dispose();
			provider = null;
			
			qeditor.OnConnection(provider);
			// OnDisconnect clears the tree only when the connection data still reports itself as
			// connected.
			OnDisconnect(cd);
			// With the handler gone, status callbacks raised after a disconnect no longer reach
			// this control.
			AppManager.OnConnect -= new ApplicationManager.ConnectionEventHandler(AppManager_OnConnect);
		}
		#region HostNode
		private void mainTreeView_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
		{
			// PopulateTables sets the shield while its own Expand runs.
			if (retrievingShield)
				return;

			CustomTreeNode node = e.Node as CustomTreeNode;
			try
			{
				// Placeholder nodes have type Undefined and match no case, so expanding them does
				// nothing.
				switch (node.TreeNodeType)
				{
					case CustomTreeNode.NodeType.Tables:
						PopulateTables(false);
						break;
					case CustomTreeNode.NodeType.Views:
						PopulateViews(false);
						break;
					case CustomTreeNode.NodeType.Columns:
						// Columns, Indexes and Triggers folders take their data object from the
						// parent table node's Tag. A View node carries its own ViewData.
						RetrieveTableColumns(node, node.Parent.Tag as TableData);
						break;
					case CustomTreeNode.NodeType.Indexes:
						// Cast to DbBaseData so that both TableData and Mongo CollectionData
						// parents reach RetrieveTableIndexes.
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
				// Load errors are shown here and not rethrown, and the expand is not cancelled.
				ims.ShowErrorDialog(ex);
			}
		}

		public bool PopulateDatabases( ConnectionData data)
		{
			CustomTreeNode nb = hostFolderNode;
			
			hostFolderNode.Text = data.ConnectionName;
			hostFolderNode.Tag  = data;
			
			// Clears the previous connection's database nodes before the host is queried again.
			nb.Nodes.Clear();

			try
			{
				// The connection stays open only for this method; the finally block closes it on
				// success and on failure.
				provider.ForceOpenConnection();
				
				mainTreeView.BeginUpdate();
				mainTreeView.Cursor = Cursors.AppStarting;
				
				string hostName = provider.GetHostInformation();
				
				hostFolderNode.Text = data.GetConnectionName(hostName);
				
                // Adds one node per database, in the order the provider lists them.
                PopulateDatabases(nb, provider.Server.Databases);

				string dbName = data.DefaultDatabase;
				
				// An empty DefaultDatabase falls back to the database the provider reports as
				// current.
				if(dbName.Length == 0)
					dbName = provider.CurrentDatabaseName;
					
				CustomTreeNode dbNode;
				
				// Matching is case-insensitive on Name. If nothing matches, the first database
				// listed is used.
				dbNode = FindNode(nb, dbName) as CustomTreeNode;
				
				if( dbNode == null )
					dbNode = nb.Nodes[0] as CustomTreeNode;
					
				// Image indexes follow the key order set in InitializeComponent; 15 marks the
				// selected database, and other databases use 16.
				dbNode.ImageIndex         = 15;
				dbNode.ImageExpandedIndex = 15;
				CurrentTreeNode			  = dbNode;
				currentDbName			  = dbNode.Text;

				// Only the first two object folders are added, and PopulateTables and
				// PopulateViews run right after and use tablesFolderNode and viewsFolderNode. The
				// provider's first two object types must therefore be tables or collections, and
				// views.
				RetrieveDbObjects(dbNode);
				PopulateTables(true);
				PopulateViews(true);
				
				nb.Expand();

				ConnectedTreeNode = nb;
				IsConnected = true;
				
				return true;
			}
			catch(Exception exp)
			{
				// Restores the disconnected look before rethrowing, so AppManager_OnConnect's
				// catch reports the error.
				hostFolderNode.Text="DataSource";
				hostFolderNode.Tag=null;
				nb.Nodes.Clear();
				IsConnected = false;
				
				throw exp;
			}
			finally
			{
				mainTreeView.EndUpdate();
				mainTreeView.Cursor = Cursors.Default;
				
				provider.ForceCloseConnection();
			}
		}

		/// <summary>
		/// Searches direct children only, compares Name rather than Text and ignores case. The
		/// first match wins, and null means no match.
		/// </summary>
		private Node FindNode(Node parent, string name)
		{
			foreach(Node node in parent.Nodes)
			{
				if(node.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return node;
				}
			}
			
			return null;
		}
		
		public void OnDisconnect(ConnectionData data)
		{
			// Before any successful connection, ConnectedTreeNode is null and there is nothing to
			// clear.
			if(ConnectedTreeNode == null)
				return;
				
			// Checking the flag first makes repeated calls harmless: only the first clears the
			// tree.
			if(data.IsConnected)
			{
				data.IsConnected    = false;
				IsConnected         = false;
				
				ConnectedTreeNode.Nodes.Clear();
				ConnectedTreeNode.Text    = "Data Source";
			}
		}

        public void PopulateDatabases(Node rootNode, List<DatabaseData> dbList)
		{
            foreach (DatabaseData dbItem in dbList)
			{
				AddDatabaseNode(rootNode, dbItem);
			}
		}

		/// <summary>
		/// Name is set so FindNode can match the database by name, and Tag keeps the DatabaseData.
		/// No children are added here; only the selected database gets folders, through
		/// RetrieveDbObjects.
		/// </summary>
		private void AddDatabaseNode(Node rootNode, DatabaseData dbi)
		{
			CustomTreeNode node	= new CustomTreeNode(dbi.Name, CustomTreeNode.NodeType.Database);

			node.Name			= dbi.Name;
			node.Text			= dbi.Name;
			node.ImageIndex		= 16;
			node.Tag			= dbi;

			rootNode.Nodes.Add(node);
		}
		#endregion

		/// <summary>
		/// Each folder gets the folder image, its DbObjectType as Tag and a placeholder child. For
		/// a provider returning Table, View and Procedure, only the Tables and Views folders are
		/// created.
		/// </summary>
		private void RetrieveDbObjects(Node rootNode)
		{
			List<DbObjectType> olist = provider.DatabaseObjects();
			int idx = 0;
			
			foreach(DbObjectType dbo in olist)
			{
				CustomTreeNode node = new CustomTreeNode();
				
				node.ImageIndex         = 4;
				node.Tag                = dbo;
				
				SetNodeProperty(dbo, node);
				
				rootNode.Nodes.Add(node);
				AddDummyNode(node);
				
				// Folder fields for object types after the second are not set by this call.
				if(++idx == 2)
					break;
			}
			
			// Expands the database node so its two folders show at once.
			rootNode.Expand();
		}

		/// <summary>
		/// Name and Text are both set, so the folder can be found by name. Any other value leaves
		/// the node as the parameterless constructor created it.
		/// </summary>
		private void SetNodeProperty( DbObjectType dbo, CustomTreeNode node)
		{
			switch( dbo )
			{
				case DbObjectType.Table:
					node.Name				= "Tables";
					node.Text				= "Tables";
					node.TreeNodeType		= CustomTreeNode.NodeType.Tables;
					tablesFolderNode		= node;
					break;

				case DbObjectType.View:
					node.Name				= "Views";
					node.Text				= "Views";
					node.TreeNodeType		= CustomTreeNode.NodeType.Views;
					viewsFolderNode			= node;
					break;

				case DbObjectType.Procedure:
					node.Name				= "Procedures";
					node.Text				= "Procedures";
					node.TreeNodeType		= CustomTreeNode.NodeType.Procedures;
					proceduresFolderNode	= node;
					break;

				case DbObjectType.Collection:
					node.Name				= "Collections";
					node.Text				= "Collections";
					// Collections share tablesFolderNode, so PopulateTables fills this folder when
					// the provider is MongoDB.
					node.TreeNodeType		= CustomTreeNode.NodeType.Collections;
					tablesFolderNode		= node;
					break;

				case DbObjectType.Function:
					node.Name				= "Functions";
					node.Text				= "Functions";
					node.TreeNodeType		= CustomTreeNode.NodeType.Functions;
					functionsFolderNode		= node;
					break;

				case DbObjectType.Sequence:
					node.Name				= "Sequences";
					node.Text				= "Sequences";
					node.TreeNodeType		= CustomTreeNode.NodeType.Sequences;
					sequencesFolderNode		= node;
					break;

				case DbObjectType.Domain:
					node.Name				= "Domains";
					node.Text				= "Domains";
					node.TreeNodeType		= CustomTreeNode.NodeType.Domains;
					domainsFolderNode		= node;
					break;

				case DbObjectType.Schemas:
					node.Name				= "Schemas";
					node.Text				= "Schemas";
					node.TreeNodeType		= CustomTreeNode.NodeType.Schemas;
					schemasFolderNode		= node;
					break;

				case DbObjectType.User:
					node.Name				= "Users";
					node.Text				= "Users";
					node.TreeNodeType		= CustomTreeNode.NodeType.Users;
					usersFolderNode			= node;
					break;
			}
		}
#region DatabaseNode
		/// <summary>
		/// Adds directly under the host node, with no folders or placeholder.
		/// </summary>
		public void AddDatabaseNode(DatabaseData dbi)
		{
			AddDatabaseNode(hostFolderNode, dbi);
		}

		/// <summary>
		/// Adds at the root, beside the host node rather than under it.
		/// </summary>
		public void AddNode(Node node)
		{
			mainTreeView.Nodes.Add(node);
		}

		/// <summary>
		/// Only the first child of the host node whose Name matches, ignoring case, is removed.
		/// </summary>
		public void DeleteDatabaseNode(DatabaseData dbData)
		{
			// The host node is always the first root node, added in the constructor.
			Node hostNode = mainTreeView.Nodes[0];
			
			Node foundNode = FindNode(hostNode, dbData.Name);
			
			mainTreeView.Nodes[0].Nodes.Remove(foundNode);		
		}
		#region TableNode
		/// <summary>
		/// With refresh false, the folder's flag can skip the rebuild; with true, the folder is
		/// always rebuilt. The folder is cleared first, so repeated calls do not duplicate nodes.
		/// Both branches read lists the provider already holds; no load call is made here.
		/// </summary>
		public void PopulateTables(bool refresh)
		{
			if((!refresh) && (tablesFolderNode.IsViewDataRetrieved))
			{
				return;
			}
				
			if (provider.ProviderType == ProviderType.MongoDB)
			{
			    try
			    {
				    retrievingShield = true;
				    // retrievingShield stays true while the folder is rebuilt and is reset in
				    // finally, even if enumeration throws.
				    mainTreeView.BeginUpdate();
				    tablesFolderNode.Nodes.Clear();
				foreach (CollectionData cd in provider.Server.CurrentDatabase.Collections)
				{
					AddCollectionData( cd );
				}
			}
                finally
                {
                    tablesFolderNode.Expand();
                    mainTreeView.EndUpdate();
                    retrievingShield = false;
                }
            }
			else
			{

			try
			{
				retrievingShield = true;
				mainTreeView.BeginUpdate();
				tablesFolderNode.Nodes.Clear();
					foreach (TableData td in provider.Server.CurrentDatabase.Tables)
					{
						AddTableData(td);
					}
				}
				finally
				{
					tablesFolderNode.Expand();
					mainTreeView.EndUpdate();
					retrievingShield = false;
				}
			}
		}
		/// <summary>
		/// TableData is stored in Tag because the sub-folders read it back through node.Parent.Tag
		/// on expand.
		/// </summary>
		private void AddTableData(TableData tableData)
		{
			CustomTreeNode node = new CustomTreeNode( tableData.Name, CustomTreeNode.NodeType.Table);
			node.Tag = tableData;
			node.ImageIndex         = 8;
			
			AddTableSubFolder(node);
			tablesFolderNode.Nodes.Add(node);
		}

		/// <summary>
		/// The node uses the Collections type, the same as its folder, and gets only an Indexes
		/// sub-folder, whose expand loads collection indexes.
		/// </summary>
		private void AddCollectionData(CollectionData colData)
		{
			CustomTreeNode node = new CustomTreeNode(colData.Name, CustomTreeNode.NodeType.Collections);

			node.Tag = colData;
			node.ImageIndex = 29;

			AddIndexSubFolder(node);
			
			tablesFolderNode.Nodes.Add(node);
		}
		/// <summary>
		/// The placeholder lets the folder be expanded before any index has been loaded.
		/// </summary>
		private void AddIndexSubFolder(Node tableNode)
		{
			CustomTreeNode node = new CustomTreeNode("Indexes", CustomTreeNode.NodeType.Indexes);
			node.ImageIndex         = 4;
			AddDummyNode(node);
			
			tableNode.Nodes.Add(node);
		}
		/// <summary>
		/// Clearing first means a second call on the same table node does not duplicate its
		/// sub-folders.
		/// </summary>
		private void AddTableSubFolder(Node tableNode)
		{
			tableNode.Nodes.Clear();
			
			CustomTreeNode node = new CustomTreeNode("Columns", CustomTreeNode.NodeType.Columns);
			node.ImageIndex         = 4;
			AddDummyNode(node);
			
			tableNode.Nodes.Add(node);
			
			// Columns are always added; Indexes and Triggers only when the provider reports index
			// support.
			if(!provider.SupportIndexes)
				return;
			
			AddIndexSubFolder(tableNode);
				
			CustomTreeNode triggersNode = new CustomTreeNode("Triggers", CustomTreeNode.NodeType.Triggers);
			triggersNode.ImageIndex         = 4;
			AddDummyNode(triggersNode);
				
			tableNode.Nodes.Add(triggersNode);
		}

		/// <summary>
		/// LoadTableData fills tableData.Columns. The placeholder is removed before loading, so if
		/// loading throws, the folder stays empty, the error reaches BeforeExpand's handler, and
		/// the next expand retries.
		/// </summary>
		private void RetrieveTableColumns(CustomTreeNode parentNode, TableData tableData)
		{
			if(parentNode.IsColumnDataRetrieved)
			{
				return;
			}
			
			try
			{
				mainTreeView.BeginUpdate();
				parentNode.Nodes.Clear();
				
				provider.LoadTableData(tableData);
				
				foreach(ColumnData columnData in tableData.Columns.Items)
				{
					// For example, a column Id of type int that is not nullable shows as "Id (int,
					// NOT NULL)".
					string text = string.Format(columnFormat, columnData.Name, columnData.ColumnTypeName,
						(columnData.NotNull ? "NOT NULL" : "NULL"));
						
					CustomTreeNode node = new CustomTreeNode(text, CustomTreeNode.NodeType.Column);
					node.Tag = columnData;
					
					// Primary key is checked first, so a column that is both a primary and a
					// foreign key shows image 27.
					if (columnData.IsPrimaryKey)
						node.ImageIndex = 27;
					else if (columnData.IsForeignKey)
						node.ImageIndex = 28;
					else
						node.ImageIndex = 9;
					
					parentNode.Nodes.Add(node);
				}
				
				// Set only after every column is added. If loading throws, the flag stays unset
				// and the next call retries.
				parentNode.IsColumnDataRetrieved = true;
			}
			finally
			{
				mainTreeView.EndUpdate();
			}
		}

		/// <summary>
		/// LoadIndexList fills the Indexes list of the object it is given. That object is a
		/// CollectionData for MongoDB and a TableData otherwise, which decides the populator below.
		/// </summary>
		private void RetrieveTableIndexes(CustomTreeNode parentNode, DbBaseData tableData)
		{
			if(parentNode.IsIndexDataRetrieved)
			{
				return;
			}
			parentNode.Nodes.Clear();
			
			try
			{
				provider.LoadIndexList(tableData);
			}
			catch(Exception exp)
			{
				// On failure the flag stays unset so the next expand retries. The placeholder has
				// already been cleared.
				ims.ShowErrorDialog("Could not retrieve the indexes.", exp);
				return;
			}
			
			// Collection indexes mark primary keys with the key image 27; table indexes use 5.
			if (provider.ProviderType == ProviderType.MongoDB)
				PopulateCollectionIndexes(tableData, parentNode);
			else
				PopulateTableIndexes(tableData, parentNode);
			
			parentNode.IsIndexDataRetrieved = true;
		}

		private void PopulateTableIndexes(DbBaseData baseData, CustomTreeNode parentNode)
		{
			TableData tableData = baseData as TableData;

			foreach(IndexData indexData in tableData.Indexes)
			{
				CustomTreeNode node = new CustomTreeNode(indexData.Name, CustomTreeNode.NodeType.Index);
				node.Tag = indexData;
				
				if(indexData.PrimaryKey)
					node.ImageIndex = 5;
				else
					node.ImageIndex = 12;
					
				parentNode.Nodes.Add(node);
			}
		}

		private void PopulateCollectionIndexes(DbBaseData baseData, CustomTreeNode parentNode)
		{
			CollectionData collectionData = baseData as CollectionData;

			foreach(IndexData indexData in collectionData.Indexes)
			{
				CustomTreeNode node = new CustomTreeNode(indexData.Name, CustomTreeNode.NodeType.Index);
				node.Tag = indexData;
				
				if(indexData.PrimaryKey)
					node.ImageIndex = 27;
				else
					node.ImageIndex = 12;
					
				parentNode.Nodes.Add(node);
			}
		}

		/// <summary>
		/// LoadTriggerList fills tableData.Triggers, and each trigger becomes a leaf node named
		/// after it.
		/// </summary>
		private void RetrieveTriggers(CustomTreeNode parentNode, TableData tableData)
		{
			if (parentNode.IsTriggerDataRetrieved)
				return;
				
			parentNode.Nodes.Clear();
			
			// As with indexes, a load failure is reported and leaves the flag unset so the next
			// call retries.
			try
			{
				provider.LoadTriggerList(tableData);
			}
			catch(Exception exp)
			{
				ims.ShowErrorDialog("Could not retrieve triggers.", exp);
				return;
			}
			
			foreach(TriggerData triggerData in tableData.Triggers)
			{
				CustomTreeNode node = new CustomTreeNode(triggerData.Name,
					CustomTreeNode.NodeType.Triggers);
				node.Tag = triggerData;
				
				// Name is set as well as Text, so FindNode can locate a trigger by its name.
				node.Name = triggerData.Name;
				
				node.ImageIndex         = 26;
				
				parentNode.Nodes.Add(node);
			}
			
			parentNode.IsTriggerDataRetrieved = true;
		}

		/// <summary>
		/// Creates the placeholder "None" child that lets a folder show as expandable. The real
		/// load removes it through Nodes.Clear before adding the real nodes.
		/// </summary>
		private void AddDummyNode(CustomTreeNode parentNode)
		{
			CustomTreeNode node = new CustomTreeNode("None", CustomTreeNode.NodeType.Undefined);
				
			parentNode.Nodes.Add(node);
		}
		#endregion
		#region ViewNode
		/// <summary>
		/// Unlike PopulateTables, this calls LoadViewList before reading the views. Errors are
		/// shown here and not rethrown, so PopulateDatabases carries on when views fail. The flag
		/// is set only after every view has been added.
		/// </summary>
		public void PopulateViews(bool refresh)
		{
			if( (!refresh) && (viewsFolderNode.IsViewDataRetrieved) )
				return;
				
			try
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					mainTreeView.BeginUpdate();
					
					viewsFolderNode.Nodes.Clear();
					
					provider.LoadViewList(true);

					foreach(ViewData viewData in provider.Server.CurrentDatabase.Views)
					{
						AddViewData(viewData);
					}
					
					viewsFolderNode.IsViewDataRetrieved = true;
				}
				catch(Exception exp)
				{
					ims.ShowErrorDialog(exp.Message, exp);
				}
			}
			finally
			{
				// Runs after a failure as well, so updates always resume and the cursor is always
				// reset.
				viewsFolderNode.Expand();
				mainTreeView.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// LoadViewColumns fills viewData.Columns. Captions are the bare column name, not the
		/// columnFormat used for tables, while the icons follow the same key rules as table
		/// columns.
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
				
				foreach (ColumnData columnData in viewData.Columns.Items)
				{
					CustomTreeNode node = new CustomTreeNode(columnData.Name, CustomTreeNode.NodeType.ViewColumns);
					node.Tag = columnData;
					
				if (columnData.IsPrimaryKey)
					node.ImageIndex = 27;
				else if (columnData.IsForeignKey)
					node.ImageIndex = 28;
				else
					node.ImageIndex = 9;

					parentNode.Nodes.Add(node);
				}
			}
			finally
			{
				mainTreeView.EndUpdate();
			}
		}

		/// <summary>
		/// The View node gets a placeholder so that expanding it loads its columns; its Tag holds
		/// the ViewData that BeforeExpand reads.
		/// </summary>
		public void AddViewData(ViewData vi)
		{
						CustomTreeNode node  = new CustomTreeNode(vi.Name, CustomTreeNode.NodeType.View);
			node.Tag            = vi;
			node.Name           = vi.Name;
			node.ImageIndex     = 10;
			
			AddDummyNode(node);
			
			viewsFolderNode.Nodes.Add(node);
		}
		#endregion

		#region ProcedureNode
		/// <summary>
		/// proceduresFolderNode must already have been set by SetNodeProperty, which happens only
		/// when the provider lists Procedure among its first two object types.
		/// </summary>
		public void PopulateProcedures(bool refresh)
		{
			if((!refresh) && (proceduresFolderNode.IsProcedureDataRetrieved) )
				return;
				
			try
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					mainTreeView.BeginUpdate();
					
					proceduresFolderNode.Nodes.Clear();
					
					// Unlike views, no load call is made here; this lists whatever Procedures the
					// current database already holds.
					foreach(ProcedureData procData in provider.Server.CurrentDatabase.Procedures)
					{
						AddProcedureData(procData);
					}
					
					proceduresFolderNode.IsProcedureDataRetrieved = true;
				}
				catch(Exception exp)
				{
					ims.ShowErrorDialog(exp);
					// The finally block still runs after this return, so the folder is expanded
					// and tree updates resume.
					return;
				}
			}
			finally
			{
				proceduresFolderNode.Expand();
				mainTreeView.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Procedure nodes get no placeholder child and are leaves.
		/// </summary>
		public void AddProcedureData(ProcedureData proData)
		{
			CustomTreeNode node  = new CustomTreeNode(proData.Name, CustomTreeNode.NodeType.Procedure);
			node.Tag            = proData;
			node.Name           = proData.Name;
			node.ImageIndex     = 11;
			
			proceduresFolderNode.Nodes.Add(node);
		}
		#endregion

		#endregion
		
		/// <summary>
		/// Text of the selected database node, set by PopulateDatabases.
		/// </summary>
		private string currentDatabaseName;
		public string currentDbName
		{
			get { return currentDatabaseName; }
			set { currentDatabaseName = value; }
		}

		/// <summary>
		/// The result of Connect is ignored; failures are already shown through ims.
		/// </summary>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			Connect();
		}

		private void btnDisconnect_Click(object sender, EventArgs e)
		{
			Disconnect();
		}
	}
}
