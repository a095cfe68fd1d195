/*
 * Shows one project as a tree of folders, files and connections, next to a property grid that
 * displays the selected node's item. PopulateProject builds the tree from a ProjectData. After
 * that, menu, toolbar, rename and drag handlers edit both the nodes and the item lists, or pass
 * the action to the IProjectService given to the constructor. Most edits end in
 * ProjectStatusChanged, which flags ProjectManager.CurrentProject as changed and puts "*" on the
 * root text; ProjectSaved clears both. Many handlers act on the tree's SelectedNode, which a
 * right-click moves to the node under the pointer. StartNodeEditing and the folder handlers
 * instead use the selectedNode field.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Cymevio.Common.Gui;
using Cymevio.Database.Main.Data.Project;
using Cymevio.Database.Main.Data.Project.SQL;
using Cymevio.FileMaster.Main.Logic;
using Cymevio.FileMaster.Main.Service;
using Cymevio.Framework.Data;

#endregion

namespace Cymevio.FileMaster.Main.Controls
{
    /// <summary>
    /// Every tree node carries its data item in Tag: ProjectData on the root, and FolderData,
    /// ConnectionData or file data below it. Each change to the tree is also made to the parent's
    /// SubItems list, so the two stay in step.
    /// </summary>
    public class ProjectControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Receives every toolbar action and the connect, disconnect, open-file and show-properties
        /// requests coming from the tree.
        /// </summary>
        private IProjectService projectService;
        /// <summary>
        /// The root node, rebuilt on each PopulateProject call; its Tag is the ProjectData.
        /// RemoveConnection, ProjectStatusChanged and ProjectSaved treat null as "no project shown
        /// yet".
        /// </summary>
        private CustomTreeNode projectNode;
        /// <summary>
        /// While true, ProjectStatusChanged neither adds the "*" nor sets IsChanged. AddConnection
        /// calls it, so this matters while the tree is being filled.
        /// </summary>
        public bool projectOpenShield;
        /// <summary>
        /// Read once in the static constructor. projectFormat receives the project name as {0}, and
        /// connected is the suffix shown on connected connection nodes.
        /// </summary>
        static string projectFormat;
        static string connected;
        System.ComponentModel.IContainer components;
        /// <summary>
        /// One menu shared by every file node, whether the file was added as SQL or loaded with the
        /// project.
        /// </summary>
        ContextMenuStrip cmsFile;
        /// <summary>
        /// Set by mouse-down and by menu handlers; it can differ from the tree's SelectedNode.
        /// </summary>
        DevComponents.AdvTree.Node selectedNode;
        /// <summary>
        /// Kept from NodeDragStart until DragDrop.
        /// </summary>
        DevComponents.AdvTree.Node nodeToMove;
        /// <summary>
        /// The Tag of nodeToMove as a BaseProjectItem. It is null when that Tag is of another type,
        /// and DragDrop then moves nothing.
        /// </summary>
        BaseProjectItem itemToMove;
        
        #endregion Fields

        #region Constructors

        /// <summary>
        /// The localized values are copied once, when the type is initialized, so the fields keep
        /// those strings for the life of the process.
        /// </summary>
        static ProjectControl()
        {
            projectFormat = Localized.Project;
            connected = Localized.Connected;
        }

        public ProjectControl()
        {
            InitializeComponent();
            btnEdit.Enabled = false;
            btnSave.Enabled = false;
            btnSaveAll.Enabled = false;
        }

        /// <summary>
        /// Handlers that call projectService need this constructor; the parameterless one leaves
        /// the field null.
        /// </summary>
        public ProjectControl(IProjectService ips)
        {
            InitializeComponent();
            projectService = ips;
            btnEdit.Enabled = false;
            btnSave.Enabled = false;
            btnSaveAll.Enabled = false;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The root node must exist before PopulateProjectItems, which hangs every top-level item
        /// under this.projectNode. The toolbar buttons disabled by the constructors are enabled
        /// only from here.
        /// </summary>
        public void PopulateProject(ProjectData projectData)
        {
            CreateProjectTreeNodes(projectData);
            // PopulateProject never sets projectOpenShield itself. So when a loaded project holds
            // a connection, it is marked changed here unless the caller set the shield first and
            // CurrentProject.IsChanged was false.
            PopulateProjectItems(projectData);
            // Only the root is expanded here.
            this.projectNode.Expand();
            btnEdit.Enabled = true;
            btnSave.Enabled = true;
            btnSaveAll.Enabled = true;
        }

        /// <summary>
        /// Empties the tree, dropping every node built earlier, and builds one fresh root whose Tag
        /// is projectData and whose context menu is cmsGeneral.
        /// </summary>
        void CreateProjectTreeNodes(ProjectData projectData)
        {
            // create project node
            try
            {
                // Any exception from clearing is caught and ignored, so building the new root goes
                // ahead.
                this.projectTreeView.Nodes.Clear();
            }
            catch (Exception ex)
            { };
            // Cleared so a new root node is built on every call, matching the tree just emptied
            // above.
            this.projectNode = null;
            if (this.projectNode == null)
            {
                this.projectNode = new CustomTreeNode(String.Format(projectFormat, projectData.ProjectName), CustomTreeNode.NodeType.Project);
                this.projectNode.Tag = projectData;
                // cmsGeneral gives the root its add-file, add-folder and add-connection items.
                this.projectNode.ContextMenu = this.cmsGeneral;
                // Index 4 is the project image in imageList.
                projectNode.ImageIndex = 4;
                projectNode.ImageExpandedIndex = 4;
                this.projectTreeView.Nodes.Add(this.projectNode);
            }
            else
            {
                this.projectNode.Name = projectData.ProjectName;
                this.projectNode.Text = String.Format(projectFormat, projectData.ProjectName);
            }
        }

        /// <summary>
        /// Adds only the tree node; callers update the SubItems lists themselves. A null parent
        /// means the root.
        /// </summary>
        public void AddConnection(DevComponents.AdvTree.Node parentNode, ConnectionData data)
        {
            if (parentNode == null)
                parentNode = this.projectNode;
            
            CustomTreeNode connectionNode = new CustomTreeNode(data.ConnectionName, CustomTreeNode.NodeType.Connection);
            connectionNode.Tag = data;
            // Image 3 shows the disconnected state. SetConnectedNode switches the node to 2 once
            // the item reports IsConnected.
            connectionNode.ImageIndex = 3;
            connectionNode.ImageExpandedIndex = 3;
            // The handler connects the tree's selected node, not the sender.
            connectionNode.NodeDoubleClick += new EventHandler(connectionNode_NodeDoubleClick);
            // connMenuStrip offers connect, disconnect, add connection, remove connection and
            // properties.
            connectionNode.ContextMenu = this.connMenuStrip;
            parentNode.Nodes.Add(connectionNode);
            ProjectStatusChanged();
         }

        /// <summary>
        /// Places the connection under the selected node's nearest folder, or under the root when
        /// nothing is selected, and records it in that parent's SubItems.
        /// </summary>
        public void AddConnection(ConnectionData data)
        {
            // assign project as default
            DevComponents.AdvTree.Node parentNode = null;
            if (this.projectTreeView.SelectedNode == null)
            {
                parentNode = this.projectNode;
                AddConnection(parentNode, data);
                // The root's Tag is the ProjectData set in CreateProjectTreeNodes, so the cast
                // succeeds whenever a project has been populated.
                ProjectData projectData = parentNode.Tag as ProjectData;
                projectData.SubItems.Add(data);
            }
            else // assign parent as a folder data
            {
                // GetParentFolder yields either a folder node or the root. The Tag tested below is
                // therefore either ProjectData or FolderData.
                parentNode = GetParentFolder(this.projectTreeView.SelectedNode);
                AddConnection(parentNode, data);
                BaseProjectItem parentData = parentNode.Tag as BaseProjectItem;
                ProjectData childProjectData = parentData as ProjectData;
                if (childProjectData != null)
                {
                    childProjectData.SubItems.Add(data);
                }
                else
                {
                    FolderData folderItemData = parentData as FolderData;
                    folderItemData.SubItems.Add(data);
                }
            }
        }

        /// <summary>
        /// Walks up to the nearest node whose item is a folder. Stepping past the root gives a null
        /// node, which maps back to the root. So a file inside folder F gives F, and a connection
        /// directly under the project gives the root. Every node on the way must carry a
        /// BaseProjectItem in Tag.
        /// </summary>
        DevComponents.AdvTree.Node GetParentFolder(DevComponents.AdvTree.Node parentNode)
        {
            if (parentNode == null) return this.projectNode;

            DevComponents.AdvTree.Node resultNode = this.projectNode;
            
            BaseProjectItem parentData = parentNode.Tag as BaseProjectItem;
            if (parentData.ItemType != ProjectItemType.Folder)
                return GetParentFolder(parentNode.Parent);

            resultNode = parentNode;
            if (resultNode == null)
                resultNode = this.projectNode;

            return resultNode;
        }

        void connectionNode_NodeDoubleClick(object sender, EventArgs e)
        {
            DevComponents.AdvTree.Node selectedNode = this.projectTreeView.SelectedNode;
            this.projectService.Connect(selectedNode.Tag as ConnectionData);
        }

        public void RemoveConnection(ConnectionData data)
        {
            // Before PopulateProject there is no tree to search, so the call does nothing.
            if (this.projectNode == null) return;
            RemoveConn(this.projectNode, data);
        }

        /// <summary>
        /// Recursive search that matches by Identity rather than by reference. The match is removed
        /// after the loop because changing Nodes while foreach enumerates it would break the
        /// enumeration.
        /// </summary>
        void RemoveConn(DevComponents.AdvTree.Node parentNode, ConnectionData data)
        {
            DevComponents.AdvTree.Node nodeToRemove = null;
            foreach (DevComponents.AdvTree.Node node in parentNode.Nodes)
            {
                BaseProjectItem nodeData = node.Tag as BaseProjectItem;
                // Folders are searched depth-first. A match inside a subfolder is removed by that
                // inner call, and the outer loop goes on over later siblings, so each level
                // removes at most one match.
                if (nodeData.ItemType == ProjectItemType.Folder)
                    RemoveConn(node, data);
                else if (nodeData.ItemType == ProjectItemType.Connection)
                {
                    ConnectionData dataNode = nodeData as ConnectionData;
                    if (dataNode.Identity == data.Identity)
                    {
                        // Uses the flag on the passed item. Disconnect takes no argument.
                        if (data.IsConnected)
                            this.projectService.Disconnect();

                        // parentNode is where the match sits, so its Tag leads to the list that
                        // holds the item.
                        BaseProjectItem parentData = parentNode.Tag as BaseProjectItem;
                        if (parentData is ProjectData)
                            ((ProjectData)parentData).SubItems.Remove(dataNode);
                        else
                        {
                            FolderData folderItemData = parentData as FolderData;
                            folderItemData.SubItems.Remove(dataNode);
                        }
                        nodeToRemove = node;
                        break;
                    }
                }
            }
            if(nodeToRemove != null)
            {
                // ProjectStatusChanged runs only when this level actually removed a node.
                parentNode.Nodes.Remove(nodeToRemove);
                ProjectStatusChanged();
            }
        }

        /// <summary>
        /// Finds the node for data by Identity and shows its state: image 2 with the connected
        /// suffix when data.IsConnected, otherwise image 3 without it.
        /// </summary>
        public void SetConnectedNode(ConnectionData data)
        {
            SetConnectedNode(this.projectNode, data);
        }

        void SetConnectedNode(DevComponents.AdvTree.Node parentNode, ConnectionData data)
        {
            foreach (DevComponents.AdvTree.Node childNode in parentNode.Nodes)
            {
                BaseProjectItem nodeData = childNode.Tag as BaseProjectItem;
                if (nodeData.ItemType == ProjectItemType.Connection)
                {
                    ConnectionData dataNode = childNode.Tag as ConnectionData;
                    if (dataNode.Identity == data.Identity)
                    {
                        if (data.IsConnected)
                        {
                            childNode.ImageIndex = 2;
                            childNode.ImageExpandedIndex = 2;
                            // Trailing spaces are trimmed before the connected suffix is appended.
                            // The else branch strips that suffix with Replace.
                            childNode.Text = childNode.Text.TrimEnd(' ') + connected;
                        }
                        else
                        {
                            childNode.ImageIndex = 3;
                            childNode.ImageExpandedIndex = 3;
                            // Replace removes every occurrence of the suffix, not only a trailing
                            // one. Spaces trimmed when the suffix was added are not restored.
                            childNode.Text = childNode.Text.Replace(connected, "");
                        }
                        break;
                    }
                }
                // Recursion runs on every child, folder or not, until the break above ends this
                // level.
                SetConnectedNode(childNode, data);
            }
        }

        /// <summary>
        /// Builds nodes under the root in SubItems order without changing SubItems; connections are
        /// also added to projectData.Connections.
        /// </summary>
        public void PopulateProjectItems(ProjectData projectData)
        {
            foreach (BaseProjectItem item in projectData.SubItems)
            {
                // An item whose ItemType is none of the three kinds gets no node and is skipped.
                if (item.ItemType == ProjectItemType.Folder)
                {
                    // The returned folder node becomes the parent for that folder's own items, so
                    // nesting in the data gives the same nesting in the tree.
                    CustomTreeNode childNode = AddFolderNode(this.projectNode, item);
                    PopulateSubProjecItems(childNode, item as FolderData);
                }
                else if (item.ItemType == ProjectItemType.File)
                    AddFileNode(this.projectNode, item);
                else if (item.ItemType == ProjectItemType.Connection)
                {
                    AddConnection(this.projectNode, item as ConnectionData);
                    // The Connections list is filled only as the tree is built and is not cleared
                    // here.
                    projectData.Connections.Add(item as ConnectionData);
                }
            }
        }

        /// <summary>
        /// Same dispatch as PopulateProjectItems, one level down. The folder's SubItems order sets
        /// the order of the child nodes.
        /// </summary>
        public void PopulateSubProjecItems(DevComponents.AdvTree.Node parentNode, FolderData itemData)
        {
            foreach (BaseProjectItem item in itemData.SubItems)
            {
                if (item.ItemType == ProjectItemType.Folder)
                {
                    CustomTreeNode childNode = AddFolderNode(parentNode, item);
                    PopulateSubProjecItems(childNode, item as FolderData);
                }
                else if (item.ItemType == ProjectItemType.File)
                    AddFileNode(parentNode, item);
                else if (item.ItemType == ProjectItemType.Connection)
                {
                    AddConnection(parentNode, item as ConnectionData);
                    // Nested connections go to ProjectManager.CurrentProject, not to the project
                    // being populated, so CurrentProject must already be that project.
                    ProjectManager.CurrentProject.Connections.Add(item as ConnectionData);
                }
            }
        }

        /// <summary>
        /// Adds only the node; the caller owns the data list.
        /// </summary>
        CustomTreeNode AddFolderNode(DevComponents.AdvTree.Node parentNode, BaseProjectItem folderItem)
        {
            // The item must be FolderData. Otherwise the as-cast gives null and reading FolderName
            // throws a NullReferenceException.
            FolderData folderData = folderItem as FolderData;
            CustomTreeNode childNode = new CustomTreeNode(folderData.FolderName, CustomTreeNode.NodeType.CustomFolder);
            childNode.Tag = folderData;
            childNode.ContextMenu = cmsFolder;
            childNode.ImageIndex = 0;
            childNode.ImageExpandedIndex = 0;
            parentNode.Nodes.Add(childNode);
            return childNode;
        }

        /// <summary>
        /// Loaded files get the CustomFile type but share the file menu and double-click handler
        /// with added SQL files.
        /// </summary>
        void AddFileNode(DevComponents.AdvTree.Node parentNode, BaseProjectItem fileItem)
        {
            FileData fileData = fileItem as FileData;
            CustomTreeNode fileNode = new CustomTreeNode(fileData.FileName,CustomTreeNode.NodeType.CustomFile);
            fileNode.Tag = fileData;
            fileNode.ImageIndex = 1;
            fileNode.ImageExpandedIndex = 1;
            fileNode.ContextMenu = cmsFile;
            fileNode.NodeDoubleClick += new EventHandler(sqlNode_NodeDoubleClick);
            parentNode.Nodes.Add(fileNode);
        }

        /// <summary>
        /// Data is added before the node. A parent whose Tag is not FolderData records the file in
        /// the current project's top-level SubItems.
        /// </summary>
        public void AddSqlFile(DevComponents.AdvTree.Node parentNode, SQLFileData data)
        {
            FolderData parentData = parentNode.Tag as FolderData;
            if (parentData == null)
                ProjectManager.CurrentProject.SubItems.Add(data);
             else
                parentData.SubItems.Add(data);
            // This call and the one in AddSQLFileNode together add the "*" at most once, because
            // ProjectStatusChanged marks only while IsChanged is false.
            ProjectStatusChanged();
            AddSQLFileNode(parentNode, data);
        }

        /// <summary>
        /// Builds an SQLFile node with the file image and the file menu. Its Tag is the data item,
        /// from which OpenSQLFile later reads FullPath.
        /// </summary>
        void AddSQLFileNode(DevComponents.AdvTree.Node parentNode, SQLFileData data)
        {
            CustomTreeNode node = new CustomTreeNode(data.FileName, CustomTreeNode.NodeType.SQLFile);
            node.Tag = data;
            node.ImageIndex = 1;
            node.ImageExpandedIndex = 1;
            node.ContextMenu = this.cmsFile;
            ProjectStatusChanged();
            node.NodeDoubleClick += new EventHandler(sqlNode_NodeDoubleClick);
            parentNode.Nodes.Add(node);
        }
        /// <summary>
        /// Opens the tree's selected node, not the sender. A selection that is not a CustomTreeNode
        /// is ignored.
        /// </summary>
        void sqlNode_NodeDoubleClick(object sender, EventArgs e)
        {
            CustomTreeNode node = this.projectTreeView.SelectedNode as CustomTreeNode;
            if (node == null)
                return;
            this.OpenSQLFile(node);
        }

        public void RemoveSQLFile(CustomTreeNode node)
        {
            ProjectStatusChanged();
       }

        #endregion Public Methods

        #region Event Handlers

        void addSQLFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectedNode = this.projectTreeView.SelectedNode;
            AddSQLFile(selectedNode);
        }

        void AddSQLFile(DevComponents.AdvTree.Node parentNode)
        {
            string ext = ".sql";
            string[] files = GuiUtil.OpenFile(null, ext, true);
            // A null or empty result means no file was chosen.
            if (files == null || files.Length == 0) return;
            // Each chosen path becomes one entry. "dir\a.sql" gives FileName "a.sql", and the full
            // path is kept for opening.
            foreach (string file in files)
            {
                SQLFileData data = new SQLFileData();
                data.FileName = System.IO.Path.GetFileName(file);
                data.FullPath = file;
                // parentNode must not be null, since AddSqlFile reads its Tag. Every chosen file
                // goes under the same parent, in the order the dialog returned them.
                AddSqlFile(parentNode, data);
                ProjectStatusChanged();
            }
        }

        void removeSQLFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomTreeNode node = this.projectTreeView.SelectedNode as CustomTreeNode;
            // SQLFile nodes come from adding files and CustomFile nodes from loading a project;
            // both can be removed here.
            if (node.TreeNodeType == CustomTreeNode.NodeType.SQLFile || node.TreeNodeType ==CustomTreeNode.NodeType.CustomFile)
            {
                // Parent is read here, before the node is detached below, because it leads to the
                // list holding the item.
                FolderData parentData = node.Parent.Tag as FolderData;
                SQLFileData data = node.Tag as SQLFileData;
                if (parentData != null)
                    parentData.SubItems.Remove(data);
                else
                {
                    ProjectData parentPorject = node.Parent.Tag as ProjectData;
                    parentPorject.SubItems.Remove(data);
                }
                ProjectStatusChanged();
                node.Parent.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// The wait cursor is shown only for the duration of the service call.
        /// </summary>
        void OpenSQLFile(CustomTreeNode node)
        {
            Cursor.Current = Cursors.WaitCursor;
            SQLFileData data = node.Tag as SQLFileData;
            // If the service throws, the next line is skipped and the wait cursor is not reset
            // here.
            this.projectService.OpenSQLFile(data.FullPath);
            Cursor.Current = Cursors.Default;
        }

        void btnNewProject_Click(object sender, EventArgs e)
        {
            // The project is marked changed only when NewProject reports success.
            if (this.projectService.NewProject())
            {
                ProjectStatusChanged();
            }
        }

        void btnOpenProject_Click(object sender, EventArgs e)
        {
            this.projectService.OpenProject();
        }

        void btnEditProject_Click(object sender, EventArgs e)
        {
            this.projectService.EditProject();
        }

        void btnSaveProject_Click(object sender, EventArgs e)
        {
            this.projectService.SaveProject();
        }

        /// <summary>
        /// Wired to btnSaveAll in InitializeComponent.
        /// </summary>
        void btnSaveAsProject_Click(object sender, EventArgs e)
        {
            this.projectService.SaveAsProject();
        }

        /// <summary>
        /// Every add-connection entry (in the connection, root and folder menus, plus a click on
        /// cmsConnection itself) lands here and calls EditProject.
        /// </summary>
        void addConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.projectService.EditProject();
        }

        /// <summary>
        /// The connection leaves CurrentProject.Connections first. RemoveConn then searches down
        /// from the clicked node's parent.
        /// </summary>
        void removeConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The parent is read now, while the node is still attached. RemoveConn detaches the
            // node from that parent.
            DevComponents.AdvTree.Node parentNode = this.projectTreeView.SelectedNode.Parent;
            ConnectionData data = this.projectTreeView.SelectedNode.Tag as ConnectionData;
            ProjectManager.CurrentProject.Connections.Remove(data);
            // The search starts at the parent, so any earlier sibling folder is searched first. If
            // a connection with the same Identity sits in it, that one is removed instead.
            RemoveConn(parentNode, data);
        }

        void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Takes the same route as double-clicking a connection node: the selected node's Tag
            // goes to Connect.
            CustomTreeNode selectedNode = this.projectTreeView.SelectedNode as CustomTreeNode;
            this.projectService.Connect(selectedNode.Tag as ConnectionData);
        }

        void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Disconnect takes no item, so which connection it closes is left to the service.
            this.projectService.Disconnect();
        }

        void viewPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomTreeNode selectedNode = this.projectTreeView.SelectedNode as CustomTreeNode;
            // The raw Tag is passed, whatever kind of item the selected node holds.
            this.projectService.ShowProperties(selectedNode.Tag);
        }

        #endregion Event Handlers

        /// <summary>
        /// Adds the "*" only on the first change. IsChanged stays true until ProjectSaved, so root
        /// text T becomes "T*" and never "T**". Nothing is marked while projectOpenShield is set or
        /// before a root exists. ProjectManager.CurrentProject must be set once a root node exists.
        /// </summary>
        public void ProjectStatusChanged()
        {
            if (this.projectNode != null && !this.projectOpenShield && !ProjectManager.CurrentProject.IsChanged)
            {
                this.projectNode.Text += "*";
                ProjectManager.CurrentProject.IsChanged = true;
            }
        }

        /// <summary>
        /// Strips every trailing "*" and clears IsChanged even when no root exists.
        /// </summary>
        public void ProjectSaved()
        {
            if (this.projectNode != null)
                this.projectNode.Text = this.projectNode.Text.TrimEnd('*');
            ProjectManager.CurrentProject.IsChanged = false;
        }

        /// <summary>
        /// The property grid shows the selected node's data item.
        /// </summary>
        void projectTreeView1_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            if (this.projectTreeView.SelectedNode != null)
                this.propertyGrid.SelectedObject = this.projectTreeView.SelectedNode.Tag;
        }

        void projectTreeView_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A right click selects the node under the pointer, so the context menu handlers, which
        /// read SelectedNode, act on it. With no node there, the selection is kept.
        /// </summary>
        void projectTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point pt = new Point(e.X, e.Y);

                // MouseEventArgs coordinates are already in control space, so no PointToClient is
                // needed, unlike in DragDrop.
                CustomTreeNode node = this.projectTreeView.GetNodeAt(pt) as CustomTreeNode;
                if (node != null || (node = this.projectTreeView.SelectedNode as CustomTreeNode) != null)
                    this.projectTreeView.SelectedNode = node;
            }
        }

        /// <summary>
        /// Stores the node under the pointer, or null. GetName reads it when naming a new folder.
        /// </summary>
        void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            selectedNode = projectTreeView.GetNodeAt(e.X, e.Y);
        }

        void btnEditFolder_Click(object sender, EventArgs e)
        {
            // The selection is copied into selectedNode because StartNodeEditing reads that field,
            // not SelectedNode.
            selectedNode = this.projectTreeView.SelectedNode;
            StartNodeEditing();
        }

        /// <summary>
        /// The root, which has no parent, cannot be renamed. The edited text reaches the data in
        /// AfterCellEdit. The node's Tag must be FolderData.
        /// </summary>
        void StartNodeEditing()
        {
            if (this.selectedNode != null && this.selectedNode.Parent!= null)
            {
                this.projectTreeView.SelectedNode = this.selectedNode;
                // A node already in edit mode is left as it is rather than starting a second edit.
                if (this.selectedNode.IsEditing)
                {
                    return;
                }
                // The rename is checked and stored in projectTreeView1_AfterCellEdit, not here.
                this.selectedNode.BeginEdit();
            }
            else
                DevComponents.DotNetBar.MessageBoxEx.Show("Folder to edit is not selected or this is a root Folder", "Warning");
        }

        /// <summary>
        /// A null NewText leaves everything as is. Empty text, or text containing '@', '.', ',' or
        /// '!', is rejected by setting Cancel. So "Reports.old" is refused and "Reports" accepted.
        /// </summary>
        void projectTreeView1_AfterCellEdit(object sender, CellEditEventArgs e)
        {
            if (e.NewText != null)
            {
                if (e.NewText.Length > 0)
                {
                    char[] invalids = { '@', '.', ',', '!',};
                    if (e.NewText.IndexOfAny(invalids) != -1)
                    {
                        e.Cancel = true;
                        DevComponents.DotNetBar.MessageBoxEx.Show("This text contains characters not allowed", "Invalid characters");
                    }
                }
                else
                {
                    e.Cancel = true;
                    MessageBox.Show("Enter a text for this Node.", "Cannot Edit Node");
                }
                if (e.Cancel)
                    return;
                // Only accepted text reaches the folder data and marks the project changed.
                FolderData data = e.Cell.Parent.Tag as FolderData;
                // The cell's parent node holds the folder item, which takes the accepted name.
                data.FolderName = e.NewText;
                ProjectStatusChanged();
            }
        }

        /// <summary>
        /// The name is checked against the children of the tree's SelectedNode, under which the
        /// folder is added.
        /// </summary>
        void addFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectedNode must not be null. Its Tag decides whether the new folder joins a
            // FolderData list or the root's ProjectData list.
            DevComponents.AdvTree.Node parentNode = this.projectTreeView.SelectedNode;
            string name = GetName(parentNode, Localized.ToolFolder, 1);
            FolderData parentData = parentNode.Tag as FolderData;

            FolderData data = new FolderData();
            data.FolderName = name;
            CustomTreeNode childNode = new CustomTreeNode(name, CustomTreeNode.NodeType.CustomFolder);
            childNode.ContextMenu = this.cmsFolder;
            childNode.Tag = data;
            childNode.ImageIndex = 0;
            childNode.ImageExpandedIndex = 0;
            parentNode.Nodes.Add(childNode);
            if (parentData != null)
                parentData.SubItems.Add(data);
            else
            {
                ProjectData projectData = parentNode.Tag as ProjectData;
                projectData.SubItems.Add(data);
            }
            // Making the new folder selectedNode lets StartNodeEditing open it for renaming at
            // once.
            selectedNode = childNode;
            ProjectStatusChanged();
            StartNodeEditing();
        }

        /// <summary>
        /// Returns name plus the smallest number from id upward that no child uses as its text.
        /// With prefix P and children P1 and P2, starting at 1 gives P3. A null parent returns name
        /// + id unchecked.
        /// </summary>
        string GetName(DevComponents.AdvTree.Node parentNode, string name, int id)
        {
            // Each clash rescans all children with id one higher, so n clashing names cost n + 1
            // passes.
            string result = name + id;
            if (parentNode != null)
            {
                // Only direct children are compared, by exact, case-sensitive text equality.
                foreach (DevComponents.AdvTree.Node node in parentNode.Nodes)
                    if (node.Text == result)
                    {
                        id++;
                        return GetName(parentNode, name, id);
                    }
            }
            return result;
        }

        void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Wired to the add-file items of both cmsGeneral and cmsFolder. The right-clicked root
            // or folder becomes the parent of every chosen file.
            selectedNode = this.projectTreeView.SelectedNode;
            AddSQLFile(selectedNode);
        }

        void deleteFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult delete = MessageBox.Show(this, Localized.DeleteFolderMessage, Localized.ConfirmDelete, MessageBoxButtons.YesNo);
            // Only No cancels. The folder and its whole subtree then leave both the data and the
            // tree.
            if (delete == System.Windows.Forms.DialogResult.No) return;
            selectedNode = this.projectTreeView.SelectedNode;
            FolderData data = selectedNode.Tag as FolderData;
            // A FolderData Tag means a nested folder. Any other parent is taken to be the root,
            // whose ProjectData list holds the folder.
            FolderData parentData = selectedNode.Parent.Tag as FolderData;
            if (parentData != null)
                parentData.SubItems.Remove(data);
            else
            {
                ProjectData parentProject = selectedNode.Parent.Tag as ProjectData;
                parentProject.SubItems.Remove(data);
            }

            selectedNode.Parent.Nodes.Remove(selectedNode);
            ProjectStatusChanged();
        }

        /// <summary>
        /// Drop coordinates arrive in screen space and go through PointToClient before GetNodeAt.
        /// Only the node dragged out of this tree is taken, and only a folder or the project,
        /// outside the dragged node, takes it: the item then leaves its old parent's SubItems and
        /// joins the target's. Any other drop moves nothing.
        /// </summary>
        void projectTreeView1_DragDrop(object sender, DragEventArgs e)
        {
            AdvTree tree = (AdvTree)sender;

            Point p = new Point(e.X, e.Y);
            p = tree.PointToClient(p);
            Node target = tree.GetNodeAt(p);
            // e.Data must hold the very node saved by NodeDragStart, compared by reference. The
            // root, which has no parent, can never be moved.
            if (target == null || itemToMove == null || e.Data.GetData(nodeToMove.GetType()) != nodeToMove
                || nodeToMove.Parent == null || !(target.Tag is FolderData || target.Tag is ProjectData))
                return;
            // Walking up from the target rejects a drop onto the dragged node or onto any of its
            // descendants, which would make the node its own ancestor.
            for (Node node = target; node != null; node = node.Parent)
                if (node == nodeToMove) return;
            // The item leaves its old list while nodeToMove still points to its old Parent. Once
            // the node is added under target, that link is gone.
            RemoveDraggedItem();
            FolderData parentData = target.Tag as FolderData;
            if (parentData != null)
            {
                // The item's own SubItems come with it, so a dragged folder keeps its contents in
                // the data.
                parentData.SubItems.Add(itemToMove);
            }
            ProjectData projectData = target.Tag as ProjectData;
            if (projectData != null)
            {
                projectData.SubItems.Add(itemToMove);
            }
            target.Nodes.Add(nodeToMove);
            ProjectStatusChanged();
        }

        void projectTreeView1_DragEnter(object sender, DragEventArgs e)
        {
            // Only the node dragged out of this tree is accepted, as a move.
            if (nodeToMove != null && e.Data.GetData(nodeToMove.GetType()) == nodeToMove)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// DragDrop moves the node and its item, read from nodeToMove and itemToMove, which are set
        /// here first.
        /// </summary>
        void projectTreeView1_NodeDragStart(object sender, EventArgs e)
        {         
            nodeToMove = (Node)sender;          
            itemToMove = nodeToMove.Tag as BaseProjectItem;
        }

        /// <summary>
        /// Takes the dragged item out of its old parent's SubItems.
        /// </summary>
        void RemoveDraggedItem()
        {
            // At most one list changes. A FolderData parent returns early after its removal, then
            // a ProjectData parent is tried, and a parent with any other Tag changes no list.
            Node parentNode = nodeToMove.Parent;
            FolderData parentData = parentNode.Tag as FolderData;
            if (parentData != null)
            {
                parentData.SubItems.Remove(itemToMove);
                return;
            }
            ProjectData projectData = parentNode.Tag as ProjectData;
            if (projectData != null)
                projectData.SubItems.Remove(itemToMove);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the image list and the context menus built with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The image list order fixes the indices used in code: 0 folder, 1 file, 2 connected
        /// connection, 3 disconnected connection, 4 project root.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectControl));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.cmsFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeSQLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.addConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.viewPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsConnection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addConnectionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.projectTreeView = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle3 = new DevComponents.DotNetBar.ElementStyle();
            this.propertyGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
            this.cmsGeneral = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addConnectionToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addConnectionToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.addFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.addFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnNew = new DevComponents.DotNetBar.ButtonItem();
            this.btnEdit = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpen = new DevComponents.DotNetBar.ButtonItem();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveAll = new DevComponents.DotNetBar.ButtonItem();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.cmsFile.SuspendLayout();
            this.connMenuStrip.SuspendLayout();
            this.cmsConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectTreeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
            this.cmsGeneral.SuspendLayout();
            this.cmsFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "imgFolder");
            this.imageList.Images.SetKeyName(1, "imgFile");
            this.imageList.Images.SetKeyName(2, "connectionConnected");
            this.imageList.Images.SetKeyName(3, "imgConnectionDisconnected");
            this.imageList.Images.SetKeyName(4, "imgProjectFolder");
            // 
            // cmsFile
            // 
            this.cmsFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.removeSQLFileToolStripMenuItem});
            this.cmsFile.Name = "cmsFile";
            this.cmsFile.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cmsFile.ShowImageMargin = false;
            resources.ApplyResources(this.cmsFile, "cmsFile");
            // 
            // removeSQLFileToolStripMenuItem
            // 
            this.removeSQLFileToolStripMenuItem.Name = "removeSQLFileToolStripMenuItem";
            resources.ApplyResources(this.removeSQLFileToolStripMenuItem, "removeSQLFileToolStripMenuItem");
            this.removeSQLFileToolStripMenuItem.Click += new System.EventHandler(this.removeSQLFileToolStripMenuItem_Click);
            // 
            // connMenuStrip
            // 
            this.connMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.connectToolStripMenuItem,
        this.disconnectToolStripMenuItem,
        this.toolStripSeparator1,
        this.addConnectionToolStripMenuItem,
        this.removeConnectionToolStripMenuItem,
        this.toolStripSeparator2,
        this.viewPropertiesToolStripMenuItem});
            this.connMenuStrip.Name = "cmsConnection";
            resources.ApplyResources(this.connMenuStrip, "connMenuStrip");
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = Images.connect16;
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            resources.ApplyResources(this.connectToolStripMenuItem, "connectToolStripMenuItem");
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Image = Images.disconnect16;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            resources.ApplyResources(this.disconnectToolStripMenuItem, "disconnectToolStripMenuItem");
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // addConnectionToolStripMenuItem
            // 
            this.addConnectionToolStripMenuItem.Name = "addConnectionToolStripMenuItem";
            resources.ApplyResources(this.addConnectionToolStripMenuItem, "addConnectionToolStripMenuItem");
            this.addConnectionToolStripMenuItem.Click += new System.EventHandler(this.addConnectionToolStripMenuItem_Click);
            // 
            // removeConnectionToolStripMenuItem
            // 
            this.removeConnectionToolStripMenuItem.Name = "removeConnectionToolStripMenuItem";
            resources.ApplyResources(this.removeConnectionToolStripMenuItem, "removeConnectionToolStripMenuItem");
            this.removeConnectionToolStripMenuItem.Click += new System.EventHandler(this.removeConnectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // viewPropertiesToolStripMenuItem
            // 
            this.viewPropertiesToolStripMenuItem.Image = Images.PropertiesHS;
            this.viewPropertiesToolStripMenuItem.Name = "viewPropertiesToolStripMenuItem";
            resources.ApplyResources(this.viewPropertiesToolStripMenuItem, "viewPropertiesToolStripMenuItem");
            this.viewPropertiesToolStripMenuItem.Click += new System.EventHandler(this.viewPropertiesToolStripMenuItem_Click);
            // 
            // cmsConnection
            // 
            this.cmsConnection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.addConnectionToolStripMenuItem1});
            this.cmsConnection.Name = "cmsFile";
            resources.ApplyResources(this.cmsConnection, "cmsConnection");
            this.cmsConnection.Click += new System.EventHandler(this.addConnectionToolStripMenuItem_Click);
            // 
            // addConnectionToolStripMenuItem1
            // 
            this.addConnectionToolStripMenuItem1.Name = "addConnectionToolStripMenuItem1";
            resources.ApplyResources(this.addConnectionToolStripMenuItem1, "addConnectionToolStripMenuItem1");
            // 
            // projectTreeView
            // 
            this.projectTreeView.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.projectTreeView.AllowDrop = true;
            this.projectTreeView.AntiAlias = false;
            this.projectTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.projectTreeView.BackgroundStyle.Class = "TreeBorderKey";
            resources.ApplyResources(this.projectTreeView, "projectTreeView");
            this.projectTreeView.ImageIndex = 0;
            this.projectTreeView.ImageList = this.imageList;
            this.projectTreeView.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
            this.projectTreeView.Name = "projectTreeView";
            this.projectTreeView.NodesConnector = this.nodeConnector1;
            this.projectTreeView.NodeSpacing = 1;
            this.projectTreeView.NodeStyle = this.elementStyle1;
            this.projectTreeView.NodeStyleMouseOver = this.elementStyle2;
            this.projectTreeView.NodeStyleSelected = this.elementStyle3;
            this.projectTreeView.PathSeparator = ";";
            this.projectTreeView.Styles.Add(this.elementStyle1);
            this.projectTreeView.Styles.Add(this.elementStyle2);
            this.projectTreeView.Styles.Add(this.elementStyle3);
            this.projectTreeView.NodeDragStart += new System.EventHandler(this.projectTreeView1_NodeDragStart);
            this.projectTreeView.DoubleClick += new System.EventHandler(this.projectTreeView_DoubleClick);
            this.projectTreeView.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.projectTreeView1_AfterNodeSelect);
            this.projectTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.projectTreeView_MouseUp);
            this.projectTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.projectTreeView1_DragDrop);
            this.projectTreeView.AfterCellEdit += new DevComponents.AdvTree.CellEditEventHandler(this.projectTreeView1_AfterCellEdit);
            this.projectTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.projectTreeView1_DragEnter);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Class = "";
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle2
            // 
            this.elementStyle2.BackColor = System.Drawing.Color.FromArgb(234, 240, 226);
            this.elementStyle2.BackColor2 = System.Drawing.Color.FromArgb(183, 201, 151);
            this.elementStyle2.BackColorGradientAngle = 90;
            this.elementStyle2.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle2.BorderBottomWidth = 1;
            this.elementStyle2.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle2.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle2.BorderLeftWidth = 1;
            this.elementStyle2.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle2.BorderRightWidth = 1;
            this.elementStyle2.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle2.BorderTopWidth = 1;
            this.elementStyle2.Class = "";
            this.elementStyle2.CornerDiameter = 4;
            this.elementStyle2.Description = resources.GetString("elementStyle2.Description");
            this.elementStyle2.Name = "elementStyle2";
            this.elementStyle2.PaddingBottom = 1;
            this.elementStyle2.PaddingLeft = 1;
            this.elementStyle2.PaddingRight = 1;
            this.elementStyle2.PaddingTop = 1;
            this.elementStyle2.TextColor = System.Drawing.Color.Black;
            // 
            // elementStyle3
            // 
            this.elementStyle3.BackColor = System.Drawing.Color.FromArgb(225, 225, 232);
            this.elementStyle3.BackColor2 = System.Drawing.Color.FromArgb(149, 149, 170);
            this.elementStyle3.BackColorGradientAngle = 90;
            this.elementStyle3.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderBottomWidth = 1;
            this.elementStyle3.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle3.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderLeftWidth = 1;
            this.elementStyle3.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderRightWidth = 1;
            this.elementStyle3.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderTopWidth = 1;
            this.elementStyle3.Class = "";
            this.elementStyle3.CornerDiameter = 4;
            this.elementStyle3.Description = "CornerType = Rounded\r\nnew BorderSide(this.elementStyle3, eBorderSide.Right, 5)\r\nn" +
                "ew BorderSide(this.elementStyle3, eBorderSide.Bottom, 1)\r\nnew BorderSide(this." +
                "elementStyle3, eBorderSide.Left, 40)";
            this.elementStyle3.Name = "elementStyle3";
            this.elementStyle3.PaddingBottom = 1;
            this.elementStyle3.PaddingLeft = 1;
            this.elementStyle3.PaddingRight = 1;
            this.elementStyle3.PaddingTop = 1;
            this.elementStyle3.TextColor = System.Drawing.Color.Black;
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.GridLinesColor = System.Drawing.Color.WhiteSmoke;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.ToolbarVisible = false;
            // 
            // cmsGeneral
            // 
            this.cmsGeneral.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.addFileToolStripMenuItem,
        this.toolStripSeparator6,
        this.addToolStripMenuItem,
        this.addConnectionToolStripMenuItem2});
            this.cmsGeneral.Name = "cmsFile";
            resources.ApplyResources(this.cmsGeneral, "cmsGeneral");
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            resources.ApplyResources(this.addFileToolStripMenuItem, "addFileToolStripMenuItem");
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Image = Images.NewFolderHS;
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addFolderToolStripMenuItem_Click);
            // 
            // addConnectionToolStripMenuItem2
            // 
            this.addConnectionToolStripMenuItem2.Image = Images.connect16;
            this.addConnectionToolStripMenuItem2.Name = "addConnectionToolStripMenuItem2";
            resources.ApplyResources(this.addConnectionToolStripMenuItem2, "addConnectionToolStripMenuItem2");
            this.addConnectionToolStripMenuItem2.Click += new System.EventHandler(this.addConnectionToolStripMenuItem_Click);
            // 
            // cmsFolder
            // 
            this.cmsFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.addConnectionToolStripMenuItem3,
        this.toolStripSeparator5,
        this.addFileToolStripMenuItem1,
        this.toolStripSeparator7,
        this.addFolderToolStripMenuItem,
        this.editFolderToolStripMenuItem,
        this.deleteFolderToolStripMenuItem});
            this.cmsFolder.Name = "cmsFolder";
            resources.ApplyResources(this.cmsFolder, "cmsFolder");
            // 
            // addConnectionToolStripMenuItem3
            // 
            this.addConnectionToolStripMenuItem3.Name = "addConnectionToolStripMenuItem3";
            resources.ApplyResources(this.addConnectionToolStripMenuItem3, "addConnectionToolStripMenuItem3");
            this.addConnectionToolStripMenuItem3.Click += new System.EventHandler(this.addConnectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // addFileToolStripMenuItem1
            // 
            this.addFileToolStripMenuItem1.Image = Images.sql_script_new16;
            this.addFileToolStripMenuItem1.Name = "addFileToolStripMenuItem1";
            resources.ApplyResources(this.addFileToolStripMenuItem1, "addFileToolStripMenuItem1");
            this.addFileToolStripMenuItem1.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // addFolderToolStripMenuItem
            // 
            this.addFolderToolStripMenuItem.Image = Images.NewFolderHS;
            this.addFolderToolStripMenuItem.Name = "addFolderToolStripMenuItem";
            resources.ApplyResources(this.addFolderToolStripMenuItem, "addFolderToolStripMenuItem");
            this.addFolderToolStripMenuItem.Click += new System.EventHandler(this.addFolderToolStripMenuItem_Click);
            // 
            // editFolderToolStripMenuItem
            // 
            this.editFolderToolStripMenuItem.Image = Images.RenameFolderHS;
            this.editFolderToolStripMenuItem.Name = "editFolderToolStripMenuItem";
            resources.ApplyResources(this.editFolderToolStripMenuItem, "editFolderToolStripMenuItem");
            this.editFolderToolStripMenuItem.Click += new System.EventHandler(this.btnEditFolder_Click);
            // 
            // deleteFolderToolStripMenuItem
            // 
            this.deleteFolderToolStripMenuItem.Image = Images.DeleteFolderHS;
            this.deleteFolderToolStripMenuItem.Name = "deleteFolderToolStripMenuItem";
            resources.ApplyResources(this.deleteFolderToolStripMenuItem, "deleteFolderToolStripMenuItem");
            this.deleteFolderToolStripMenuItem.Click += new System.EventHandler(this.deleteFolderToolStripMenuItem_Click);
            // 
            // bar1
            // 
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
        this.btnNew,
        this.btnEdit,
        this.btnOpen,
        this.btnSave,
        this.btnSaveAll});
            this.bar1.Name = "bar1";
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.bar1.TabStop = false;
            // 
            // btnNew
            // 
            this.btnNew.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnNew.Image = Images.new_document16;
            this.btnNew.Name = "btnNew";
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Click += new System.EventHandler(this.btnNewProject_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnEdit.Image = Images.edit16;
            this.btnEdit.Name = "btnEdit";
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Click += new System.EventHandler(this.btnEditProject_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnOpen.Image = Images.open_document16;
            this.btnOpen.Name = "btnOpen";
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new System.EventHandler(this.btnOpenProject_Click);
            // 
            // btnSave
            // 
            this.btnSave.BeginGroup = true;
            this.btnSave.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSave.Image = Images.save;
            this.btnSave.Name = "btnSave";
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.btnSaveProject_Click);
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSaveAll.Image = Images.save_as;
            this.btnSaveAll.Name = "btnSaveAll";
            resources.ApplyResources(this.btnSaveAll, "btnSaveAll");
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAsProject_Click);
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            resources.ApplyResources(this.expandableSplitter1, "expandableSplitter1");
            this.expandableSplitter1.ExpandableControl = this.propertyGrid;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabStop = false;
            // 
            // ProjectControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.projectTreeView);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.bar1);
            this.Name = "ProjectControl";
            this.cmsFile.ResumeLayout(false);
            this.connMenuStrip.ResumeLayout(false);
            this.cmsConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.projectTreeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
            this.cmsGeneral.ResumeLayout(false);
            this.cmsFolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);
        }
        
        #region Private Fields

        System.Windows.Forms.ToolStripMenuItem removeSQLFileToolStripMenuItem;
        System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Context menu for each connection node. Its designer Name is "cmsConnection", although a
        /// separate cmsConnection field exists.
        /// </summary>
        System.Windows.Forms.ContextMenuStrip connMenuStrip;
        System.Windows.Forms.ToolStripMenuItem addConnectionToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem removeConnectionToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        System.Windows.Forms.ToolStripMenuItem viewPropertiesToolStripMenuItem;
        /// <summary>
        /// A click on this strip itself, rather than on its single item, calls the add-connection
        /// handler.
        /// </summary>
        System.Windows.Forms.ContextMenuStrip cmsConnection;
        System.Windows.Forms.ToolStripMenuItem addConnectionToolStripMenuItem1;
        /// <summary>
        /// Root menu: add file, add folder and add connection.
        /// </summary>
        System.Windows.Forms.ContextMenuStrip cmsGeneral;
        System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem addFileToolStripMenuItem;
        /// <summary>
        /// Folder menu: add connection, add file, add folder, rename and delete.
        /// </summary>
        System.Windows.Forms.ContextMenuStrip cmsFolder;
        System.Windows.Forms.ToolStripMenuItem addFolderToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem editFolderToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem deleteFolderToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem addFileToolStripMenuItem1;
        /// <summary>
        /// AllowDrop is set on it, and DragEnter accepts only the node dragged out of this tree.
        /// </summary>
        DevComponents.AdvTree.AdvTree projectTreeView;
        DevComponents.AdvTree.NodeConnector nodeConnector1;
        DevComponents.DotNetBar.ElementStyle elementStyle1;
        DevComponents.DotNetBar.ElementStyle elementStyle2;
        DevComponents.DotNetBar.ElementStyle elementStyle3;
        /// <summary>
        /// Shows the Tag of the selected node. expandableSplitter1 can collapse it.
        /// </summary>
        DevComponents.DotNetBar.AdvPropertyGrid propertyGrid;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        System.Windows.Forms.ToolStripMenuItem addConnectionToolStripMenuItem2;
        System.Windows.Forms.ToolStripMenuItem addConnectionToolStripMenuItem3;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        DevComponents.DotNetBar.Bar bar1;
        DevComponents.DotNetBar.ButtonItem btnNew;
        DevComponents.DotNetBar.ButtonItem btnEdit;
        DevComponents.DotNetBar.ButtonItem btnOpen;
        DevComponents.DotNetBar.ButtonItem btnSave;
        DevComponents.DotNetBar.ButtonItem btnSaveAll;
        DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        #endregion
    }
}
