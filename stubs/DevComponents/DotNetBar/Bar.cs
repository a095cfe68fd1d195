// Stand-in for DevComponents DotNetBar: bars (tool strips and tab strips), tab controls, side bars and dock sites.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Shows its items on a tool strip. DockContainerItems become tabs: the selected one's Control fills the
    /// rest of the bar, and the close button calls CloseDockTab.
    /// </summary>
    public class Bar : Control, ISupportInitialize
    {
        internal readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Renderer = new SchemeRenderer() };
        readonly ToolStripButton closer = new ToolStripButton("x") { Alignment = ToolStripItemAlignment.Right, ToolTipText = "Close" };
        BaseItem selected;

        public Bar()
        {
            Items.Changed = RecalcLayout;
            closer.Click += (s, e) => CloseDockTab(SelectedDockContainerItem);
            Controls.Add(strip);
        }

        public event EventHandler<DockTabClosingEventArgs> DockTabClosing;

        public ItemCollection<BaseItem> Items { get; } = new ItemCollection<BaseItem>();

        public DockContainerItem SelectedDockContainerItem
        {
            get { return Current as DockContainerItem; }
            set { SelectPage(value); }
        }

        /// <summary>
        /// AntiAlias, GrabHandleStyle and Style are stored only and change nothing in how this bar
        /// is drawn, unlike DotNetBar, where they set its painting.
        /// </summary>
        public bool AntiAlias { get; set; }
        public bool AutoSyncBarCaption { get; set; }
        public bool CloseSingleTab { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public eLayoutType LayoutType { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        internal virtual IEnumerable<BaseItem> Shown
        {
            get { return Items; }
        }

        internal virtual bool Closable
        {
            get { return true; }
        }

        IEnumerable<BaseItem> Pages
        {
            get { return Shown.Where(i => i.IsPage); }
        }

        /// <summary>The selected tab, or the first visible one when the selected tab is hidden or gone.</summary>
        internal BaseItem Current
        {
            get { return Pages.Contains(selected) && selected.Visible ? selected : Pages.FirstOrDefault(p => p.Visible); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Raises DockTabClosing; unless cancelled the tab is removed (RemoveDockTab) or hidden.</summary>
        public void CloseDockTab(DockContainerItem item)
        {
            if (!Items.Contains(item)) return;
            DockTabClosingEventArgs e = new DockTabClosingEventArgs(item);
            DockTabClosing?.Invoke(this, e);
            if (e.Cancel) return;
            if (e.RemoveDockTab) Items.Remove(item);
            else item.Visible = false;
        }

        public void RecalcLayout()
        {
            BaseItem.Fill(strip.Items, Shown, this, false);
            if (Closable && Pages.Any()) strip.Items.Add(closer);
            foreach (Control control in Controls.Cast<Control>().Where(c => c != strip && !Pages.Any(p => p.page == c)).ToList())
                Controls.Remove(control);
            ShowPage();
        }

        internal void SelectPage(BaseItem item)
        {
            selected = item;
            ShowPage();
        }

        internal void ShowPage()
        {
            BaseItem current = Current;
            foreach (BaseItem item in Pages)
            {
                if (item.view is ToolStripButton button) button.Checked = item == current;
                if (item.page == null) continue;
                if (item == current)
                {
                    if (item.page.Parent != this) Controls.Add(item.page);
                    item.page.Dock = DockStyle.Fill;
                    item.page.BringToFront();
                }
                item.page.Visible = item == current;
            }
            closer.Available = current != null;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            if (strip.Dock == DockStyle.Top && Dock != DockStyle.Fill && !Pages.Any()) Height = strip.Height;
            base.OnLayout(e);
        }
    }

    /// <summary>A tab strip whose selected TabItem shows its AttachedControl.</summary>
    public class TabControl : Bar
    {
        public TabControl()
        {
            Tabs.Changed = RecalcLayout;
        }

        public ItemCollection<TabItem> Tabs { get; } = new ItemCollection<TabItem>();

        public TabItem SelectedTab
        {
            get { return Current as TabItem; }
            set { SelectPage(value); }
        }

        public int SelectedTabIndex
        {
            get { return Tabs.IndexOf(SelectedTab); }
            set { SelectPage(value >= 0 && value < Tabs.Count ? Tabs[value] : null); }
        }

        public bool CanReorderTabs { get; set; }
        public Font SelectedTabFont { get; set; }
        public new eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }

        public eTabStripAlignment TabAlignment
        {
            get { return strip.Dock == DockStyle.Bottom ? eTabStripAlignment.Bottom : 0; }
            set { strip.Dock = value == eTabStripAlignment.Bottom ? DockStyle.Bottom : DockStyle.Top; }
        }

        internal override IEnumerable<BaseItem> Shown
        {
            get { return Tabs; }
        }

        internal override bool Closable
        {
            get { return false; }
        }
    }

    /// <summary>A vertical bar of panels, each a title followed by its buttons.</summary>
    public class SideBar : Bar
    {
        public SideBar()
        {
            Panels.Changed = RecalcLayout;
            strip.Dock = DockStyle.Fill;
            strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
        }

        public ItemCollection<BaseItem> Panels { get; } = new ItemCollection<BaseItem>();
        /// <summary>
        /// Stored only: every panel's items are shown at once here, whereas the DotNetBar side bar
        /// shows only the buttons of its expanded panel.
        /// </summary>
        public SideBarPanelItem ExpandedPanel { get; set; }
        public eBorderType BorderStyle { get; set; }

        internal override IEnumerable<BaseItem> Shown
        {
            get { return Panels; }
        }
    }

    public class StyleColor
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class PanelStyle
    {
        public StringAlignment Alignment { get; set; }
        public StyleColor BackColor1 { get; } = new StyleColor();
        public StyleColor BackColor2 { get; } = new StyleColor();
        public StyleColor BorderColor { get; } = new StyleColor();
        public StyleColor ForeColor { get; } = new StyleColor();
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
        public int GradientAngle { get; set; }
    }

    public class TabControlPanel : Panel
    {
        public PanelStyle Style { get; } = new PanelStyle();
        public TabItem TabItem { get; set; }
    }

    public class PanelDockContainer : Panel
    {
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public PanelStyle Style { get; } = new PanelStyle();
    }

    public abstract class DocumentBaseContainer
    {
    }

    public class DocumentBarContainer : DocumentBaseContainer
    {
        /// <summary>The bar fills its dock site.</summary>
        public DocumentBarContainer(Bar bar, int width, int height)
        {
            // width and height are ignored and the bar simply fills its site; in DotNetBar they
            // give the bar's size within the document layout.
            bar.Dock = DockStyle.Fill;
        }
    }

    public class DocumentDockContainer
    {
        public DocumentDockContainer()
        {
        }

        /// <summary>
        /// The containers and orientation are dropped here, while DotNetBar keeps them and lays the
        /// documents out side by side or stacked.
        /// </summary>
        public DocumentDockContainer(DocumentBaseContainer[] containers, eOrientation orientation)
        {
        }
    }

    /// <summary>A panel at an edge of its parent; a bottom site can be resized by dragging its top edge.</summary>
    public class DockSite : Panel
    {
        const int Grip = 4;
        int dragY = -1;

        public DocumentDockContainer DocumentDockContainer { get; set; }

        protected override void OnLayout(LayoutEventArgs e)
        {
            Padding = new Padding(0, Dock == DockStyle.Bottom ? Grip : 0, 0, 0);
            base.OnLayout(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Dock == DockStyle.Bottom && e.Y < Grip) dragY = e.Y;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = Dock == DockStyle.Bottom && (e.Y < Grip || dragY >= 0) ? Cursors.HSplit : Cursors.Default;
            if (dragY >= 0) Height = Math.Max(Grip, Height - (e.Y - dragY));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragY = -1;
        }
    }

    /// <summary>
    /// Only holds what is set on it: unlike DotNetBar's manager, it docks no bars, dispatches no
    /// shortcuts and applies no style.
    /// </summary>
    public class DotNetBarManager : Component
    {
        public DotNetBarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<eShortcut> AutoDispatchShortcuts { get; } = new List<eShortcut>();
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite TopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public bool EnableFullSizeDock { get; set; }
        public string LicenseKey { get; set; }
        public Form ParentForm { get; set; }
        public UserControl ParentUserControl { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }
}
