/*
 * Windows Forms dialog that creates a new project or edits the current one. The static Show method
 * builds it, loads the current project through InitProject when editing, and shows it modally. Add
 * and Edit open a ConnectionSetupForm, and each list row keeps its ConnectionData in Tag so later
 * handlers can reach it. OK copies the chosen path and derived name into projectData, makes it the
 * current project on both the service and ProjectManager, then saves. An Application.Idle handler
 * keeps the buttons' enabled state in step with the form, and it is detached again on FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevComponents.DotNetBar;

using Cymevio.Framework.Data;
using Cymevio.Framework.Services;
using Cymevio.Framework.Dialogs;
using Cymevio.Database.Main.Data.Project;
using Cymevio.FileMaster.Main.Logic;

namespace Cymevio.FileMaster.Main.Dialogs {
    public class ProjectSetupDialog : Form {
        #region Fields
        /// <summary>
        /// Kept as a field so FormClosing can remove the same delegate instance that the
        /// constructor attached.
        /// </summary>
        EventHandler idleHandler = null;
        IConnectionService service = null;
        Form parentForm = null;
        bool newProject = false;
        /// <summary>
        /// Starts as an empty project for a new project; InitProject replaces it with the service's
        /// current project.
        /// </summary>
        ProjectData projectData = new ProjectData();
        IMessageService ims = null;

        /// <summary>
        /// Shared by all instances, so the last provider choice in the connection form carries over
        /// to the next dialog. The constructor overwrites it with lastItem.
        /// </summary>
        public static int lastSelectedItem = 0;

        /// <summary>
        /// Holds the connection being added. btnAdd_Click replaces it on every Add, even when that
        /// Add is cancelled.
        /// </summary>
        ConnectionData connectionData;

        private IContainer components;
        private ButtonX btnOK;
        private Label label2;
        private ButtonX btnCancel;
        private ButtonX btnBrowseFile;
        private DevComponents.DotNetBar.Controls.TextBoxX tbProjectPath;
        private DevComponents.DotNetBar.Controls.ListViewEx lvConnections;
        private ColumnHeader columnHeader1;
        private GroupBox groupBox1;
        private ButtonX btnRemove;
        private ButtonX btnAddCon;
        private GroupBox groupBox2;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ButtonX btnEdit;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ColumnHeader columnHeader4;

        #endregion
        #region Constructor
        /// <summary>
        /// newProject decides whether added connections also go into SubItems, and lastItem seeds
        /// the shared provider choice.
        /// </summary>
        public ProjectSetupDialog(Form parent, IConnectionService conservice, IMessageService ims, bool newProject, int lastItem) {
            InitializeComponent();
            this.parentForm = parent;
            // Disabled until the first idle pass, because no row is selected when the form opens.
            btnRemove.Enabled = false;
            this.service = conservice;
            this.ims = ims;
            lastSelectedItem = lastItem;
            this.newProject = newProject;
            this.idleHandler = new EventHandler(Enabler);
            // Application.Idle is static and holds this handler, so it must be detached in
            // FormClosing. Otherwise it keeps the form alive and keeps calling Enabler on disposed
            // controls.
            Application.Idle += this.idleHandler;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Runs on every idle pass. OK needs a non-empty path, and Edit/Remove need at least one
        /// selected row.
        /// </summary>
        private void Enabler(object sender, EventArgs e) {
            btnOK.Enabled = tbProjectPath.Text.Length != 0;
            btnRemove.Enabled = lvConnections.SelectedItems.Count != 0;
            btnEdit.Enabled = btnRemove.Enabled;
        }

        #endregion
        #region Public properties
        /// <summary>
        /// After a confirmed Add, this holds the value reported by the connection form.
        /// </summary>
        public ConnectionData ConnectionData {
            get { return this.connectionData; }
            set { this.connectionData = value; }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Loads the current project for editing
        /// </summary>
        public void InitProject() {
            // Has to run before ShowDialog so the path box and the list show the loaded project;
            // Show calls it in that order.
            this.projectData = this.service.ProjectCurrent;
            tbProjectPath.Text = this.service.ProjectCurrent.ProjectFullPath;
            // A project that has a file keeps its location. Only its connections can be changed
            // here.
            tbProjectPath.Enabled = false;
            // Browse stays available only when the loaded project has no path yet, for example an
            // empty ProjectFullPath.
            btnBrowseFile.Enabled = tbProjectPath.Text.Length == 0;
            // The list is cleared first so it shows exactly the project's Connections, with no
            // leftover rows.
            lvConnections.Items.Clear();
            foreach (ConnectionData conData in this.service.ProjectCurrent.Connections)
                AddListViewItem(conData);
        }

        /// <summary>
        /// Returns the Tag of the first selected row. It returns null when nothing is selected or
        /// when the Tag is not a ConnectionData.
        /// </summary>
        private ConnectionData GetSelectedData() {
            if (lvConnections.SelectedItems.Count == 0) return null;
            ListViewItem item = lvConnections.SelectedItems[0];
            return item.Tag as ConnectionData;
        }

        /// <summary>
        /// The Tag keeps the ConnectionData object itself, which is how Edit and Remove find the
        /// data behind a row.
        /// </summary>
        private void AddListViewItem(ConnectionData data) {
            ListViewItem item = new ListViewItem(data.ConnectionName);
            item.Tag = data;
            item.SubItems.Add(data.ProviderType.ToString());
            item.SubItems.Add(data.HostName);
            item.SubItems.Add(data.Comment);
            lvConnections.Items.Add(item);
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            // A fresh object is created for each Add, and EditData fills it through the connection
            // form.
            this.connectionData = new ConnectionData();
            using (ConnectionSetupForm c = new ConnectionSetupForm(this, null)) {
                c.EditData(this.connectionData, lastSelectedItem);
                if (c.ShowDialog(this.parentForm) == DialogResult.OK) {
                    AddListViewItem(this.connectionData);
                    projectData.Connections.AddItem(this.connectionData);
                    // Only a new project also records the connection in SubItems. For an existing
                    // project, Connections alone gets the new entry.
                    if (this.newProject) projectData.SubItems.Add(this.connectionData);
                    // By this point the list row and projectData already hold this.connectionData.
                    // This line then points the property at the form's ConnectionData.
                    this.ConnectionData = c.ConnectionData;
                    // Remembered so the next Add opens with the same provider choice.
                    lastSelectedItem = c.GetSelectedItem();
                }
            }
        }

        /// <summary>
        /// OK stays disabled while the path is empty, so this handler always receives a non-empty
        /// path.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            projectData.ProjectFullPath = tbProjectPath.Text;
            // The name is taken from the chosen path. For example, "Sales.ndf" gives "Sales".
            projectData.ProjectName = Path.GetFileNameWithoutExtension(projectData.ProjectFullPath);
            // Both the service and ProjectManager must point at this project before SaveProject,
            // which saves the service's current project.
            this.service.ProjectCurrent = projectData;
            ProjectManager.CurrentProject = projectData;
            // SaveProject runs before DialogResult is set. If it throws, the dialog stays open and
            // is not closed with OK.
            this.service.SaveProject();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Both the Edit button and the context menu's Edit item call this handler.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e) {
            if (lvConnections.SelectedItems.Count == 0) return;
            try {
                Cursor.Current = Cursors.WaitCursor;
                ListViewItem item = lvConnections.SelectedItems[0];
                ConnectionData conData = item.Tag as ConnectionData;
                if (conData == null) return;
                using (ConnectionSetupForm c = new ConnectionSetupForm(this, null)) {
                    // Snapshot taken before the edit form gets conData.
                    ConnectionData backup = conData.DeepClone() as ConnectionData;

                    // The provider index is always 0 here, unlike Add, which uses
                    // lastSelectedItem.
                    c.EditData(conData, 0);
                    if (c.ShowDialog(this.parentForm) == DialogResult.Cancel) conData = backup; else {
                        item.Text = conData.ConnectionName;
                        item.Tag = conData;
                        // Column order follows AddListViewItem. Index 0 is the item text (name), 1
                        // is the provider, 2 is the host and 3 is the comment.
                        item.SubItems[1].Text = conData.ProviderType.ToString();
                        item.SubItems[2].Text = conData.HostName;
                        item.SubItems[3].Text = conData.Comment;
                    }
                }
            } finally {
                // The wait cursor is reset even when a null Tag returns early.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shared by the Remove button and the context menu's Remove item. It takes out the
        /// connection from Connections and from SubItems, whether or not the project is new.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e) {
            if (lvConnections.SelectedItems.Count > 0) {
                foreach (ListViewItem item in lvConnections.SelectedItems) {
                    ConnectionData conData = item.Tag as ConnectionData;
                    projectData.Connections.Remove(conData);
                    projectData.SubItems.Remove(conData);
                    lvConnections.Items.Remove(item);
                    // The connection is removed from the project, the list and the service in one
                    // step, so Cancel does not bring it back.
                    this.service.RemoveConnection(conData);
                }
            }
        }
        /// <summary>
        /// Returns the dialog's result; the dialog is disposed before this method returns. Passing
        /// initproject as true edits the service's current project.
        /// </summary>
        public static DialogResult Show(Form parent, IConnectionService conservice, IMessageService ims, bool initproject, int lastItem) {
            DialogResult result = DialogResult.None; 
            // newProject is the inverse of initproject. Editing an existing project loads it
            // first, while a new project starts from the empty ProjectData field.
            using (ProjectSetupDialog dialog = new ProjectSetupDialog(parent, conservice, ims, !initproject, lastItem)) {
                if (initproject) dialog.InitProject();
                result = dialog.ShowDialog(parent);
            }
            return result;
        }

        private void button2_Click(object sender, EventArgs e) {
            // Uses the standard dialog filter format of a description, a pipe, then a pattern.
            string filter = "NDF Files(*.ndf)|*.ndf";
            // An empty result leaves the path box empty, which keeps OK disabled through Enabler.
            string file = Cymevio.Common.Gui.GuiUtil.SaveFile(this, "NDF Files (*.ndf) | *.ndf", filter);
            tbProjectPath.Text = file;
        }

        /// <summary>
        /// This is the only place the idle handler is removed. Skipping it would leave the form
        /// referenced from Application.Idle.
        /// </summary>
        private void ProjectSetupDialog_FormClosing(object sender, FormClosingEventArgs e) {
            Application.Idle -= this.idleHandler;
        }

        /// <summary>
        /// Closes without saving. As the form's CancelButton, it also runs when Esc is pressed.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ProjectSetupDialog_Load(object sender, EventArgs e) {

        }
        #endregion
        #region Designer
        /// <summary>
        /// Disposing components also disposes the context menu, which was created inside that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Most layout and text come from the form's resource file. The path box is read-only, so
        /// Browse is the only way to set a path. btnOK and btnCancel also carry DialogResult
        /// values, and the context menu items reuse the Edit and Remove handlers.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjectSetupDialog));
            this.btnOK = new ButtonX();
            this.label2 = new Label();
            this.btnCancel = new ButtonX();
            this.btnBrowseFile = new ButtonX();
            this.groupBox1 = new GroupBox();
            this.btnEdit = new ButtonX();
            this.lvConnections = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.removeToolStripMenuItem = new ToolStripMenuItem();
            this.btnRemove = new ButtonX();
            this.btnAddCon = new ButtonX();
            this.tbProjectPath = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.groupBox2 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // btnOK
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // btnCancel
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // btnBrowseFile
            this.btnBrowseFile.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnBrowseFile, "btnBrowseFile");
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Click += new EventHandler(this.button2_Click);
            // groupBox1
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnEdit);
            this.groupBox1.Controls.Add(this.lvConnections);
            this.groupBox1.Controls.Add(this.btnRemove);
            this.groupBox1.Controls.Add(this.btnAddCon);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // btnEdit
            this.btnEdit.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // lvConnections
            resources.ApplyResources(this.lvConnections, "lvConnections");
            this.lvConnections.Border.Class = "ListViewBorder";
            this.lvConnections.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader4});
            this.lvConnections.ContextMenuStrip = this.contextMenuStrip1;
            this.lvConnections.Name = "lvConnections";
            this.lvConnections.UseCompatibleStateImageBehavior = false;
            this.lvConnections.View = View.Details;
            // columnHeader1
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // columnHeader2
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // columnHeader3
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // columnHeader4
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.editToolStripMenuItem,
                this.toolStripSeparator1,
                this.removeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // editToolStripMenuItem
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Click += new EventHandler(this.btnEdit_Click);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // removeToolStripMenuItem
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new EventHandler(this.btnRemove_Click);
            // btnRemove
            this.btnRemove.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // btnAddCon
            this.btnAddCon.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnAddCon, "btnAddCon");
            this.btnAddCon.Name = "btnAddCon";
            this.btnAddCon.Click += new EventHandler(this.btnAdd_Click);
            // tbProjectPath
            resources.ApplyResources(this.tbProjectPath, "tbProjectPath");
            this.tbProjectPath.BackColor = SystemColors.Window;
            this.tbProjectPath.Border.Class = "TextBoxBorder";
            this.tbProjectPath.Name = "tbProjectPath";
            this.tbProjectPath.ReadOnly = true;
            // groupBox2
            this.groupBox2.Controls.Add(this.tbProjectPath);
            this.groupBox2.Controls.Add(this.btnBrowseFile);
            this.groupBox2.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // ProjectSetupDialog
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ProjectSetupDialog_Load);
            this.FormClosing += new FormClosingEventHandler(this.ProjectSetupDialog_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
