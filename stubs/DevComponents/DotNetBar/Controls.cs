// Stand-in for DevComponents DotNetBar: buttons, splitter, property grid, message box, styles and colour schemes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    /// <summary>A button; with sub items a click drops down a menu of them.</summary>
    public class ButtonX : Button
    {
        readonly ContextMenuStrip menu = new ContextMenuStrip();

        /// <summary>
        /// ColorTable and Style are only stored, so this button paints as a plain Windows Forms
        /// button rather than in DotNetBar's styled look.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public ItemCollection<BaseItem> SubItems { get; } = new ItemCollection<BaseItem>();

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (SubItems.Count == 0) return;
            BaseItem.Fill(menu.Items, SubItems, null, true);
            menu.Show(this, 0, Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) menu.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A splitter; a double click hides or shows ExpandableControl.</summary>
    public class ExpandableSplitter : Splitter
    {
        public Control ExpandableControl { get; set; }
        public eSplitterStyle Style { get; set; }
        /// <summary>
        /// The colour and scheme-part properties here are only stored; nothing paints the splitter
        /// with them, as DotNetBar's splitter does for its grip and expand button.
        /// </summary>
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (ExpandableControl != null) ExpandableControl.Visible = !ExpandableControl.Visible;
        }
    }

    public class AdvPropertyGrid : PropertyGrid, ISupportInitialize
    {
        public Color GridLinesColor
        {
            get { return LineColor; }
            set { LineColor = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public static class MessageBoxEx
    {
        /// <summary>
        /// Every overload shows the plain Windows Forms message box rather than DotNetBar's styled
        /// one.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }

    /// <summary>Switches the colour scheme that bars are painted with.</summary>
    public static class RibbonPredefinedColorSchemes
    {
        public static void ChangeOffice2007ColorTable(Control control, eOffice2007ColorScheme scheme)
        {
            ChangeOffice2007ColorTable(control, scheme, Color.Empty);
        }

        /// <summary>A non-empty colour tints the scheme.</summary>
        public static void ChangeOffice2007ColorTable(Control control, eOffice2007ColorScheme scheme, Color tint)
        {
            GlobalManager.Renderer.ColorTable = new Office2007ColorTable(scheme, tint);
            foreach (Form form in Application.OpenForms)
            {
                Repaint(form);
            }
            control.TopLevelControl?.Refresh();
        }

        /// <summary>Under Mono a form's Refresh leaves the tool strips nested in its panels unpainted.</summary>
        private static void Repaint(Control control)
        {
            control.Refresh();
            foreach (Control child in control.Controls)
            {
                Repaint(child);
            }
        }
    }

    public class ElementStyle
    {
        public string Class { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public Color BorderColor { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
    }
}
