/*
 * Lets the user pick a GUI style from a combo box, and an Office 2007 color scheme or a custom
 * tint from the Style Manager drop-down. Each choice is written into the GeneralSettings instance
 * passed to the constructor. The three preset items and the custom color picker share
 * AppCommandTheme, whose handler tells them apart by whether CommandParameter is a string or a
 * Color. AppColorScheme holds the scheme that tints are laid over. m_ColorSelected records whether
 * an opened picker ended in a real pick, so closing it knows whether to keep the tint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using Cymevio.FileMaster.Main.Logic;
using Cymevio.FileMaster.Main.Data.Settings;

namespace Cymevio.FileMaster.Main.UI.Settings
{
    /// <summary>
    /// Settings page that writes every choice straight into gs and retints this control as a
    /// preview.
    /// </summary>
    public class GuiStyleControl : System.Windows.Forms.UserControl
    {     
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmGuiStyle;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonItem Blue;
        private DevComponents.DotNetBar.ButtonItem VistaGlass;
        private DevComponents.DotNetBar.ButtonItem Silver;
        private DevComponents.DotNetBar.ColorPickerDropDown buttonStyleCustom;
        private DevComponents.DotNetBar.Command AppCommandTheme;
        private System.Windows.Forms.Label label2;
        private string[] guiList;
        private GeneralSettings gs;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Cleared each time the picker opens and set by SelectedColorChanged. ExpandChange reads
        /// it when the picker closes.
        /// </summary>
        private bool m_ColorSelected = false;
        /// <summary>
        /// Base scheme for custom tints. It starts as the renderer's initial scheme, changes on a
        /// preset pick and resets to the initial scheme whenever the picker opens.
        /// </summary>
        private eOffice2007ColorScheme AppColorScheme;

        /// <summary>
        /// Shows the stored style and the scheme the program is painted with.
        /// </summary>
        public GuiStyleControl(GeneralSettings gs)
        {
            InitializeComponent();
            this.gs = gs;
            guiList = new string[] { "Office 2007" };
            cmGuiStyle.Items.AddRange(guiList);
            // gs must already be assigned at this point. Setting SelectedIndex from -1 to 0 fires
            // cmGuiStyle_SelectedIndexChanged, which writes the style back into gs. IndexOf
            // returns -1 for a stored style missing from guiList, including null, and Math.Max
            // turns that into index 0, "Office 2007".
            cmGuiStyle.SelectedIndex = Math.Max(0, Array.IndexOf(guiList, gs.StandartAppStyle));
            // The cast throws InvalidCastException if GlobalManager.Renderer is not an
            // Office2007Renderer. The same cast runs again when the custom picker opens.
            AppColorScheme = ((Office2007Renderer)GlobalManager.Renderer).ColorTable.InitialColorScheme;
            // Checks the preset whose Name matches the scheme name, for example Silver. A scheme
            // with no matching item leaves all three presets unchecked.
            foreach (ButtonItem item in new ButtonItem[] { Blue, VistaGlass, Silver })
                item.Checked = item.Name == AppColorScheme.ToString();
        }

        #region Functions

        private void cmGuiStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {                        
            // guiList must be in the same order as the combo entries. Style Manager is enabled
            // only for "Office 2007".
            gs.StandartAppStyle = this.guiList[cmGuiStyle.SelectedIndex];
            if (gs.StandartAppStyle == "Office 2007")
            {
                this.buttonX1.Enabled = true;
            }
            else
            {
                this.buttonX1.Enabled = false;
            }                        
        }

        /// <summary>
        /// Shared command for the three presets and the custom picker. A string parameter must be
        /// an exact eOffice2007ColorScheme name, or Enum.Parse throws. A Color parameter tints the
        /// current scheme.
        /// </summary>
        private void AppCommandTheme_Executed(object sender, EventArgs e)
        {            
            Control control = this;
            ICommandSource command   = sender as ICommandSource;
            if (command.CommandParameter is String)
            {
                // Presets behave like radio items: exactly one stays checked after a pick.
                DeselectItems();
                ButtonItem buttonItem = sender as ButtonItem;
                buttonItem.Checked = true;

                eOffice2007ColorScheme colorScheme = (eOffice2007ColorScheme)Enum.Parse(typeof(eOffice2007ColorScheme),command.CommandParameter.ToString());
                AppColorScheme = colorScheme;
                RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(control, AppColorScheme);                
                // Stored as the enum name, for example "VistaGlass", which is the same text that
                // the preset's CommandParameter carried.
                gs.AppColorSchema = AppColorScheme.ToString();

                // A preset resets the custom tint to Silver.
                gs.AppColor = gs.ToColor("Silver");
            }
            else if (command.CommandParameter is Color)
            {
                Color color = (Color)command.CommandParameter;
                
                gs.AppColor = color;
                // The tint is laid over AppColorScheme. If Blue was picked and the picker was not
                // reopened since, the color tints Blue.
                RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(control, AppColorScheme, color);
            }
            this.Invalidate();
        }        

        private void DeselectItems()
        {
            Blue.Checked = false;
            Silver.Checked = false;
            VistaGlass.Checked = false;                    
        }

        private void buttonStyleCustom_ExpandChange(object sender, EventArgs e)
        {
            Control control = this;
            // Opening the picker clears the selection flag and previews the selected color over
            // the renderer's initial scheme. Closing without a pick restores the untinted scheme.
            if (buttonStyleCustom.Expanded)
            {
                m_ColorSelected = false;
                // Resetting here drops a preset picked earlier as the tint base. For example,
                // after picking Blue, opening the picker previews over the renderer's initial
                // scheme instead of Blue.
                AppColorScheme = ((Office2007Renderer)GlobalManager.Renderer).ColorTable.InitialColorScheme;
                RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(control, AppColorScheme, buttonStyleCustom.SelectedColor);
            }
            else
            {
                if (!m_ColorSelected)
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(control, AppColorScheme);
            }
        }

        private void buttonStyleCustom_ColorPreview(object sender, ColorPreviewEventArgs e)
        {
            // Preview only; gs is not changed.
            RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, AppColorScheme, e.Color);
        }

        private void buttonStyleCustom_SelectedColorChanged(object sender, EventArgs e)
        {
            // The flag keeps the tint when the picker closes. CommandParameter is updated so the
            // shared command receives the Color.
            m_ColorSelected = true;
            buttonStyleCustom.CommandParameter = buttonStyleCustom.SelectedColor;
            gs.AppColor = buttonStyleCustom.SelectedColor;
            RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, AppColorScheme, buttonStyleCustom.SelectedColor);         
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // InitializeComponent never assigns components, so it stays null here and the child
            // controls are released by base.Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.Blue = new DevComponents.DotNetBar.ButtonItem();
            this.AppCommandTheme = new DevComponents.DotNetBar.Command();
            this.VistaGlass = new DevComponents.DotNetBar.ButtonItem();
            this.Silver = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleCustom = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.cmGuiStyle = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(444, 23);
            this.label1.TabIndex = 9;
            this.label1.Text = "GUI Style";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.buttonX1);
            this.groupBox1.Controls.Add(this.cmGuiStyle);
            this.groupBox1.Location = new System.Drawing.Point(6, 53);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(441, 121);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Style";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(272, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "(Only for Office 2007 Mode)";
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX1.Location = new System.Drawing.Point(275, 34);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(130, 21);
            this.buttonX1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.Blue,
            this.VistaGlass,
            this.Silver,
            this.buttonStyleCustom});
            this.buttonX1.TabIndex = 13;
            this.buttonX1.Text = "Style Manager";
            // 
            // Blue
            // 
            this.Blue.Command = this.AppCommandTheme;
            this.Blue.CommandParameter = "Blue";
            this.Blue.GlobalItem = false;
            this.Blue.Name = "Blue";
            this.Blue.Text = "Blue";
            // 
            // AppCommandTheme
            // 
            this.AppCommandTheme.Executed += new System.EventHandler(this.AppCommandTheme_Executed);
            // 
            // VistaGlass
            // 
            this.VistaGlass.Command = this.AppCommandTheme;
            this.VistaGlass.CommandParameter = "VistaGlass";
            this.VistaGlass.GlobalItem = false;
            this.VistaGlass.Name = "VistaGlass";
            this.VistaGlass.Text = "Vista Glass";
            // 
            // Silver
            // 
            this.Silver.Command = this.AppCommandTheme;
            this.Silver.CommandParameter = "Silver";
            this.Silver.GlobalItem = false;
            this.Silver.Name = "Silver";
            this.Silver.Text = "Silver";
            // 
            // buttonStyleCustom
            // 
            this.buttonStyleCustom.BeginGroup = true;
            this.buttonStyleCustom.Command = this.AppCommandTheme;
            this.buttonStyleCustom.GlobalItem = false;
            this.buttonStyleCustom.Name = "buttonStyleCustom";
            this.buttonStyleCustom.Text = "<font face=\"Wingdings\">J</font> <font face=\"Segoe UI\">Custom</font>";
            this.buttonStyleCustom.SelectedColorChanged += new System.EventHandler(this.buttonStyleCustom_SelectedColorChanged);
            this.buttonStyleCustom.ExpandChange += new System.EventHandler(this.buttonStyleCustom_ExpandChange);
            // 
            // cmGuiStyle
            // 
            this.cmGuiStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmGuiStyle.FormattingEnabled = true;
            this.cmGuiStyle.Location = new System.Drawing.Point(6, 34);
            this.cmGuiStyle.Name = "cmGuiStyle";
            this.cmGuiStyle.Size = new System.Drawing.Size(215, 21);
            this.cmGuiStyle.TabIndex = 0;
            this.cmGuiStyle.SelectedIndexChanged += new System.EventHandler(this.cmGuiStyle_SelectedIndexChanged);
            // 
            // GuiStyleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Name = "GuiStyleControl";
            this.Size = new System.Drawing.Size(450, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
