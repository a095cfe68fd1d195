/*
 * An options dialog that edits the application's settings in place and then keeps or undoes the
 * edits. Three editor controls share one panel, and the sidebar buttons bring one of them to the
 * front. The editors write straight into the live AppState.appConfig. OK saves that config through
 * ConfigManager. Cancel puts the copy taken at opening back into AppState and reapplies the colour
 * table.
 */
namespace Cymevio.FileMaster.Main.Dialogs
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Cymevio.FileMaster.Main.Data.Settings;
    using Cymevio.FileMaster.Main.Logic;
    using Cymevio.FileMaster.Main.UI.Settings;
    using DevComponents.DotNetBar;

    public class OptionsDialog : Form
    {
        private AppConfig settings;
        /// <summary>
        /// Snapshot used by Cancel. If it is null, Cancel only closes and the live edits stay.
        /// </summary>
        private AppConfig settingsCloned;
        private GeneralSettingsEditor app;
        private SqlSettingsEditor ses;
        private GuiStyleControl guiset;
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private SideBar sideBar1;
        private SideBarPanelItem Bar;
        private ButtonItem btnGeneral;
        private System.Windows.Forms.Panel panel;
        private ButtonX btnCancel;
        private ButtonX btnOK;
        private ButtonItem biGuiStyle;
        private ButtonItem btnSqlEditor;

        public OptionsDialog()
        {
            // Must run before InitEditors, because the panel the editors are added to is created
            // here.
            InitializeComponent();

            settings = AppState.appConfig;
            // The clone is taken before the editors bind to the live settings, so it keeps the
            // values as they were when the dialog opened. 'as' gives null if the clone is not an
            // AppConfig.
            settingsCloned = settings.DeepClone() as AppConfig;
            InitEditors();
        }

        public void InitEditors()
        {
            // All three editors are given sections of the live settings, not the clone.
            app = new GeneralSettingsEditor(settings.GeneralSettings);
            app.Dock = DockStyle.Fill;
            panel.Controls.Add(app);

            ses = new SqlSettingsEditor(settings.EditorSettings);
            ses.Dock = DockStyle.Fill;
            panel.Controls.Add(ses);

            // Gets the same GeneralSettings object as the General editor, so both edit one shared
            // section.
            guiset = new GuiStyleControl(settings.GeneralSettings);
            guiset.Dock = DockStyle.Fill;
            panel.Controls.Add(guiset);

            // The editor added last is on top, so General is raised to show first.
            app.BringToFront();
        }

        private void btnGeneral_Click(object sender, EventArgs e)
        {
            app.BringToFront();
        }

        private void btnSqlEditor_Click(object sender, EventArgs e)
        {
            ses.BringToFront();
        }

        private void btnOK_Click_1(object sender, EventArgs e)
        {
            // The editors have already changed the live settings, so saving them is all that is left.
            ConfigManager.SaveSettings();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (settingsCloned != null)
            {
                // Replaces the config object instead of copying values back, so the settings field
                // and the editors still hold the edited object.
                AppState.appConfig = settingsCloned;
                ApplicationManager appManager = AppState.GetService<ApplicationManager>();
                // Reapplies the colour table from ApplicationManager to this form after the swap.
                RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, appManager.GetColorSchema());
            }
            this.Close();
        }


        private void biGuiStyle_Click(object sender, EventArgs e)
        {
            guiset.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.sideBar1 = new SideBar();
            this.Bar = new SideBarPanelItem();
            this.btnGeneral = new ButtonItem();
            this.biGuiStyle = new ButtonItem();
            this.btnSqlEditor = new ButtonItem();
            this.panel = new System.Windows.Forms.Panel();
            this.btnCancel = new ButtonX();
            this.btnOK = new ButtonX();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new Point(4, 2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.sideBar1);
            this.splitContainer1.Panel2.Controls.Add(this.panel);
            this.splitContainer1.Size = new Size(680, 367);
            this.splitContainer1.SplitterDistance = 160;
            this.splitContainer1.TabIndex = 5;
            // 
            // sideBar1
            // 
            this.sideBar1.AccessibleRole = AccessibleRole.ToolBar;
            this.sideBar1.BorderStyle = eBorderType.None;
            this.sideBar1.Dock = DockStyle.Fill;
            this.sideBar1.ExpandedPanel = this.Bar;
            this.sideBar1.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World);
            this.sideBar1.Location = new Point(0, 0);
            this.sideBar1.Name = "sideBar1";
            this.sideBar1.Panels.AddRange(new BaseItem[] { this.Bar });
            this.sideBar1.Size = new Size(160, 367);
            this.sideBar1.Style = eDotNetBarStyle.Office2007;
            this.sideBar1.TabIndex = 0;
            this.sideBar1.Text = "sideBar1";
            // 
            // Bar
            // 
            this.Bar.FontBold = true;
            this.Bar.Name = "Bar";
            this.Bar.SubItems.AddRange(new BaseItem[] { this.btnGeneral, this.btnSqlEditor, this.biGuiStyle });
            this.Bar.Text = "Settings";
            // 
            // btnGeneral
            // 
            this.btnGeneral.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnGeneral.ImagePosition = eImagePosition.Top;
            this.btnGeneral.Name = "btnGeneral";
            this.btnGeneral.Text = "General";
            this.btnGeneral.Click += new EventHandler(this.btnGeneral_Click);
            // 
            // btnSqlEditor
            // 
            this.btnSqlEditor.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnSqlEditor.ImagePosition = eImagePosition.Top;
            this.btnSqlEditor.Name = "btnSqlEditor";
            this.btnSqlEditor.Text = "SQL Editor";
            this.btnSqlEditor.Click += new EventHandler(this.btnSqlEditor_Click);
            // 
            // biGuiStyle
            // 
            this.biGuiStyle.BeginGroup = true;
            this.biGuiStyle.ButtonStyle = eButtonStyle.ImageAndText;
            this.biGuiStyle.ImagePosition = eImagePosition.Top;
            this.biGuiStyle.Name = "biGuiStyle";
            this.biGuiStyle.Text = "User Interface";
            this.biGuiStyle.Click += new EventHandler(this.biGuiStyle_Click);
            // 
            // panel
            // 
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new Size(516, 367);
            this.panel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.ColorTable = eButtonColor.BlueWithBackground;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(599, 384);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 26);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.ColorTable = eButtonColor.BlueWithBackground;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(508, 384);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 26);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click_1);
            // 
            // OptionsDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(696, 429);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(695, 437);
            this.Name = "OptionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
