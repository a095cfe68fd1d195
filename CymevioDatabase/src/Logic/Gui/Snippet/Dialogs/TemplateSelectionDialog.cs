/*
 * Lets the user pick a template file from one folder and loads its text for the caller. A
 * constructor stores the folder, search pattern and "Empty" setting, then LoadSnippets fills the
 * list through AddItems, which gets the folder's top-level files from
 * TemplateManager.FindSnippets. Typing in the filter box rebuilds the list through AddItems again.
 * OK, double-click and Enter all lead to GetSelectedItem, which stores the chosen path, reads the
 * file through ReadAndSetName and closes with DialogResult.OK. The caller reads SelectedFilePath
 * and TemplateContent after ShowDialog returns, as TemplateManager does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;
using System.Drawing;

namespace Cymevio.Database.Logic.Gui.Snippet.Dialogs
{
    /// <summary>
    /// Lists template files from one folder, optionally led by an "Empty" entry, and on OK exposes
    /// the chosen path and its file content.
    /// </summary>
    public class TemplateSelectionDialog : System.Windows.Forms.Form
    {
        private ImageList imageList1;
        private Label lbPath;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.ListViewEx listView1;
        private DevComponents.DotNetBar.ButtonX btnOpenFolder;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Cymevio.Common.Windows.SingleLine singleLine1;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.TextBoxItem tbFilter;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private string templateName;
        private string templateContent;

        /// <summary>
        /// Used here only to list files, and it keeps no state between calls.
        /// </summary>
        TemplateManager snipManager=new TemplateManager();
        private string snippetFolder = "";
        bool emptyItem = true;
        /// <summary>
        /// Passed as the search pattern to Directory.GetFiles, so "*.*" lists every file and a
        /// value like "*.sql" narrows the list.
        /// </summary>
        string ext = "*.*";
        public bool openSqlEditor = true;
        /// <summary>
        /// contain the selected filepath
        /// </summary>
        string selectedFilePath = string.Empty;
        /// <summary>
        /// Created by InitializeComponent to own the image list, and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Benutzen Sie TemplateSelectionDialog (For internal use...), wenn
        /// es ein SQLTemplate ist.
        /// </summary>
        public TemplateSelectionDialog(string snippetFol,string ext)
		{
			//       
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            //add any constructor code after initializeComponent calls
            snippetFolder = snippetFol;
            this.ext = ext;
            // The fields must be set before LoadSnippets, since it reads snippetFolder, ext and
            // emptyItem at once.
            LoadSnippets();
        }

        /// <summary>
        /// emptyItem controls whether an "Empty" entry with an empty path is listed first.
        /// </summary>
        public TemplateSelectionDialog(string snippetFol,bool emptyItem,string title,string ext)
        {
			//       
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            // The title is set after InitializeComponent, so it replaces the designer's "Template
            // Manager".
            this.Text = title;
            //add any constructor code after initializeComponent calls
            this.ext = ext;
            snippetFolder = snippetFol;
            this.emptyItem= emptyItem;
            LoadSnippets();
        }

        /// <summary>
        /// Stays empty until an item is confirmed, and choosing the "Empty" entry also leaves it
        /// empty, so this property alone cannot tell those two cases apart.
        /// </summary>
        public string SelectedFilePath
        {
            get{return selectedFilePath;}
        }

        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }
        public string TemplateContent
        {
            get { return templateContent; }
            set { templateContent = value; }
        }




        /// <summary>
        /// The "Empty" entry is added before the folder check, so it stays available even when the
        /// folder is missing.
        /// </summary>
        public void LoadSnippets()
        {
            if (emptyItem)
                AddEmptyItem();

            // Without this check FindSnippets would throw for a missing folder, and the list then
            // holds only the "Empty" entry, if that is enabled.
            if (!Directory.Exists(snippetFolder))
            {
                lbPath.ForeColor = Color.Red;
                lbPath.Text = "The path '" + snippetFolder + "' doesn't exist.";
                return;
            }

            lbPath.Text = "Path:" + snippetFolder;

            // AddItems clears the list first, so the entry added above is removed and added again
            // there; only the missing-folder path keeps the first one.
            AddItems("");
        }

        /// <summary>
        /// Rebuilds the whole list on every call; the "Empty" entry leads it while no filter is
        /// typed.
        /// </summary>
        private void AddItems(string filter)
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            if (emptyItem && filter.Length == 0)
                AddEmptyItem();

            // Files appear in the order Directory.GetFiles returns them, since no sorting is
            // applied.
            var files=snipManager.FindSnippets(snippetFolder, ext);
            // An empty filter shows every file; otherwise the match is a case-insensitive
            // substring test on the file name only, e.g. "tab" matches "CreateTable.sql".
            bool applyFilter = (filter.Length > 0);

            foreach (var f in files)
            {
                if (applyFilter)
                {
                    string p = Path.GetFileName(f);
                    if (p.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1)
                        AddItem(f);
                }
                else
                AddItem(f);
            }
            // Preselecting the first row lets Enter confirm straight away without a click.
            if (listView1.Items.Count > 0)
                listView1.Items[0].Selected = true;
            listView1.EndUpdate();
        }

        private void AddEmptyItem()
        {
            ListViewItem item = new ListViewItem();
            item.ImageIndex = 0;
            // An empty Tag marks the "Empty" entry, which GetSelectedItem passes on and
            // ReadAndSetName skips without reading a file.
            item.Tag = "";
            item.Text = "Empty";
            listView1.Items.Add(item);
        }

        private void AddItem(string file)
        {
            ListViewItem item = new ListViewItem();
            item.ImageIndex = 0;
            // GetSelectedItem reads the full path back from Tag, while the shown text is only the
            // file name.
            item.Tag = file;
            item.Text = Path.GetFileName(file);
            // Fills the second column, "Path".
            item.SubItems.Add(file);
            listView1.Items.Add(item);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Runs only from the Cancel button, and closing through the title bar does not go
            // through this handler.
            Close();
            DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // get the selected item
            GetSelectedItem();
        }

        /// <summary>
        /// An empty path, as carried by the "Empty" entry, leaves TemplateContent untouched, so it
        /// stays null unless it was set before.
        /// </summary>
        private void ReadAndSetName(string name, string tempPath)
        {
            if (tempPath.Length == 0)
                return;

            using (StreamReader reader = new StreamReader(tempPath))
            {
                TemplateContent = reader.ReadToEnd();
                // Every "$Name" in the file is replaced with name; the caller passes an empty
                // string, so the placeholders are removed.
                TemplateContent = TemplateContent.Replace("$Name", name);
            }
        }

        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            GetSelectedItem();
        }

        /// <summary>
        /// Shared by OK, double-click and Enter; with nothing selected the dialog stays open.
        /// </summary>
        private void GetSelectedItem()
        {
            if (listView1.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select an item.", "Select item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else // new snippet
            {
                ListViewItem item = listView1.SelectedItems[0];
                // The cast holds because AddItem and AddEmptyItem store only strings in Tag.
                selectedFilePath = (string)item.Tag;

                // Reset on each confirm, so a name set earlier by the caller is replaced before
                // the substitution.
                TemplateName = "";
                ReadAndSetName(TemplateName, selectedFilePath);
                // DialogResult is set before Close so ShowDialog returns OK.
                DialogResult = DialogResult.OK;
                   Close();
            }

        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures of Process.Start are caught here, and their message is shown instead of
                // being passed on.
                System.Diagnostics.Process.Start("explorer.exe", snippetFolder);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only Enter triggers the OK path.
        /// </summary>
        private void TemplateSelectionDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys, Escape included, are not handled here.
            if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(sender,e);
            }
        }

        /// <summary>
        /// Fires on each keystroke and rereads the folder every time.
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            // This guard stops FindSnippets from throwing on each keystroke when the folder is
            // missing, and the list then stays as LoadSnippets left it.
            if (Directory.Exists(snippetFolder))
                AddItems(tbFilter.Text);
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Forwarding from the list lets Enter confirm the choice while the list has focus.
            TemplateSelectionDialog_KeyDown(sender, e);
        }
        #region "Vom Windows Form-Designer generierter Code"
        /// <summary>
        /// Only components is disposed here, and base.Dispose releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-generated layout that also wires the handlers for the buttons, the list, the
        /// filter box and the form's KeyDown, so renaming a handler must be matched in this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateSelectionDialog));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbPath = new System.Windows.Forms.Label();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.listView1 = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnOpenFolder = new DevComponents.DotNetBar.ButtonX();
            this.singleLine1 = new Cymevio.Common.Windows.SingleLine();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.tbFilter = new DevComponents.DotNetBar.TextBoxItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "filenew.png");
            // 
            // lbPath
            // 
            this.lbPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPath.Location = new System.Drawing.Point(4, 403);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(685, 22);
            this.lbPath.TabIndex = 3;
            this.lbPath.Text = "...";
           // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;this.btnOK.Location = new System.Drawing.Point(505, 438);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 26);
            this.btnOK.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(611, 438);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 26);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.listView1.Border.Class = "ListViewBorder";
            this.listView1.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(0, 25);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(697, 373);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Path";
            this.columnHeader2.Width = 400;
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));this.btnOpenFolder.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnOpenFolder.Location = new System.Drawing.Point(11, 438);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(137, 26);
            this.btnOpenFolder.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOpenFolder.TabIndex = 9;
            this.btnOpenFolder.Text = "Open Folder";
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // singleLine1
            // 
            this.singleLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.singleLine1.Location = new System.Drawing.Point(4, 425);
            this.singleLine1.Name = "singleLine1";
            this.singleLine1.Size = new System.Drawing.Size(685, 11);
            this.singleLine1.TabIndex = 10;
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1,
            this.tbFilter});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(697, 24);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 11;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // tbFilter
            // 
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TextBoxWidth = 120;
            this.tbFilter.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // labelItem1
            // 
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "Filter:";
            // 
            // TemplateSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 473);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.singleLine1);
            this.Controls.Add(this.btnOpenFolder);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbPath);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(604, 488);
            this.Name = "TemplateSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Template Manager";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TemplateSelectionDialog_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
	}
}
