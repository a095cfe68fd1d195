/*
 * Shows the connections of ProjectManager.CurrentProject in a single-select list and passes the
 * chosen ConnectionData to MainFrame.Connect. The constructor only stores the frame and the
 * services, so the list stays empty until PopulateConnections runs. Each row keeps its
 * ConnectionData in Tag, where Connect reads it back. The Open button, a double click and Enter
 * all lead to Connect. Manage Projects opens the project editor through the project service and
 * then rebuilds the list. Whether Open is enabled follows whether a row is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Collection;
using Cymevio.Framework.Data;		
using Cymevio.Framework.Services;		
using Cymevio.FileMaster.Main;		
using Cymevio.FileMaster.Main.Service;		
using Cymevio.FileMaster.Main.Logic;		

namespace Cymevio.FileMaster.Main.Dialogs
{
    /// <summary>
    /// Lists the current project's connections. A successful connect closes the dialog, and Exit
    /// closes it without connecting.
    /// </summary>
    public class FileOpenDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private System.Windows.Forms.ImageList imageList1;
        private IMessageService ims;
        private MainFrame MainFrame;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.Controls.ListViewEx lvConnections;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chHost;
        private System.Windows.Forms.ColumnHeader chComment;
        private DevComponents.DotNetBar.ButtonX btnAddConn;
        private IConnectionService conservice;
        private EventHandler idleHandler;
        public ConnectionData ConnectionData;
        private IProjectService ips;

        /// <summary>
        /// Disposing components also disposes imageList1, which InitializeComponent created inside
        /// that container. The buttons and the list are released by base.Dispose through the form's
        /// Controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode f?r die Designerunterst?tzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge?ndert werden.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileOpenDialog));
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.lvConnections = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chHost = new System.Windows.Forms.ColumnHeader();
            this.chComment = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnAddConn = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(538, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Exit";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(424, 347);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(108, 26);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Open Project";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvConnections
            // 
            this.lvConnections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.lvConnections.Border.Class = "ListViewBorder";
            this.lvConnections.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chHost,
            this.chComment});
            this.lvConnections.FullRowSelect = true;
            this.lvConnections.Location = new System.Drawing.Point(6, 6);
            this.lvConnections.MultiSelect = false;
            this.lvConnections.Name = "lvConnections";
            this.lvConnections.ShowItemToolTips = true;
            this.lvConnections.Size = new System.Drawing.Size(599, 335);
            this.lvConnections.SmallImageList = this.imageList1;
            this.lvConnections.TabIndex = 0;
            this.lvConnections.UseCompatibleStateImageBehavior = false;
            this.lvConnections.View = System.Windows.Forms.View.Details;
            this.lvConnections.SelectedIndexChanged += new System.EventHandler(this.lvConnections_SelectedIndexChanged);
            this.lvConnections.DoubleClick += new System.EventHandler(this.btnOK_Click);
            this.lvConnections.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lvConnections_KeyPress);
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 250;
            // 
            // chHost
            // 
            this.chHost.Text = "Host";
            this.chHost.Width = 150;
            // 
            // chComment
            // 
            this.chComment.Text = "Comment";
            this.chComment.Width = 500;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // btnAddConn
            // 
            this.btnAddConn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddConn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddConn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAddConn.Location = new System.Drawing.Point(6, 347);
            this.btnAddConn.Name = "btnAddConn";
            this.btnAddConn.Size = new System.Drawing.Size(137, 26);
            this.btnAddConn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddConn.TabIndex = 3;
            this.btnAddConn.Text = "Manage Projects";
            this.btnAddConn.Click += new System.EventHandler(this.btnAddConn_Click);
            // 
            // FileOpenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 383);
            this.Controls.Add(this.btnAddConn);
            this.Controls.Add(this.lvConnections);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "FileOpenDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Open Project";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectDialog_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// InitializeComponent runs first so the controls exist before any handler can fire. The
        /// list is not filled here, so the caller must call PopulateConnections before showing the
        /// dialog.
        /// </summary>
        public FileOpenDialog(MainFrame parent, IProjectService ips, IConnectionService conservice, IMessageService ims)
        {            
            InitializeComponent();

            this.MainFrame = parent;
            this.ims = ims;
            this.conservice = conservice;
            this.ips = ips;
        }

        /// <summary>
        /// The delegate is kept in idleHandler so FormClosing can detach that same instance.
        /// Application.Idle is static and would otherwise keep this form alive.
        /// </summary>
        private void Init()
        {
            idleHandler = new EventHandler(Enabler);
            Application.Idle += idleHandler;                                
        }

        /// <summary>
        /// Once attached to Application.Idle, this runs on every idle pass. It keeps Open enabled
        /// only while a row is selected, using the same rule as the SelectedIndexChanged handler.
        /// </summary>
        private void Enabler(object sender, EventArgs e)
        {
            if (lvConnections.SelectedItems.Count == 0)
                this.btnOK.Enabled = false;
            else
                this.btnOK.Enabled = true;            
        }

        public void PopulateConnections()
        {            
            try
            {                
                // Clearing first matters because the list is rebuilt after Manage Projects.
                // Without it, every rebuild would append a second copy of the rows already shown.
                this.lvConnections.Items.Clear();
                this.lvConnections.BeginUpdate();

                ListViewItem lvi;
                // Each item's Tag carries its ConnectionData, and Connect reads it back from
                // there. ImageIndex 0 is the only image set in imageList1.
                foreach (ConnectionData cd in ProjectManager.CurrentProject.Connections)
                {
                    // The item text fills the Name column. The two subitems added below fill Host
                    // and Comment, in the order chHost and chComment were added to the list's
                    // columns.
                    lvi = new ListViewItem(cd.ConnectionName);
                    lvi.ImageIndex = 0;
                    lvi.StateImageIndex = 0;
                    lvi.Tag = cd;                    
                    lvi.SubItems.Add(cd.HostName);
                    lvi.SubItems.Add(cd.Comment);
                    this.lvConnections.Items.Add(lvi);
                }

                // Preselecting the first row and focusing the list lets Enter or a double click
                // open it straight away. An empty project leaves nothing selected.
                if (this.lvConnections.Items.Count != 0)
                {
                    this.lvConnections.Items[0].Selected = true;
                    this.lvConnections.Select();
                }
            }
            finally
            {
                // EndUpdate runs in finally so the list repaints even if reading the project's
                // connections throws.
                this.lvConnections.EndUpdate();
            }
        }
	
        /// <summary>
        /// The list's DoubleClick is also wired here, so double-clicking a row connects just as the
        /// button does.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {                                       
            Connect();
        }

        /// <summary>
        /// MultiSelect is off, so at most one item is selected. The dialog closes only when
        /// MainFrame.Connect reports success, so a failed connect leaves it open for another
        /// choice.
        /// </summary>
        public bool Connect()
        {
            if ( lvConnections.SelectedItems.Count > 0 )
            {
                ListViewItem lvi = lvConnections.SelectedItems[0];
                if ( lvi == null )
                    return false;

                // "as" yields null for a Tag that is not ConnectionData, and that null is passed
                // on to MainFrame.Connect.
                ConnectionData conDef = lvi.Tag as ConnectionData;                					

                if (MainFrame.Connect(conDef))
                {
                    // Close raises FormClosing, which detaches the idle handler before the dialog
                    // goes away.
                    this.Close();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exit never calls MainFrame.Connect. Closing still raises FormClosing, so the idle
        /// handler is detached on this path too.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same rule as Enabler, applied immediately instead of waiting for the next idle pass.
        /// </summary>
        private void lvConnections_SelectedIndexChanged(object sender, System.EventArgs e)
        {            
            if (this.lvConnections.SelectedItems.Count == 0)
            {
                this.btnOK.Enabled = false;
                return;
            }
            this.btnOK.Enabled = true;                        
        }

        /// <summary>
        /// While idleHandler is still null, removing it is a no-op, so closing works whether or not
        /// the idle hook was ever attached.
        /// </summary>
        private void ConnectDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Application.Idle -= idleHandler;
        }	

        private void btnAddConn_Click(object sender, System.EventArgs e)
        {
            // Editing may add, remove or rename connections, so the list is rebuilt afterwards and
            // the selection returns to the first row.
            ips.EditProject();

            PopulateConnections();
        }

        private void lvConnections_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter arrives in KeyPress as character 13 ('\r'), which equals
            // Convert.ToChar(Keys.Enter).
            if (e.KeyChar == Convert.ToChar(Keys.Enter))
                Connect();
        }
    }
}
