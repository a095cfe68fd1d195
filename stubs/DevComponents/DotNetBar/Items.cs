// Stand-in for DevComponents DotNetBar: bar items, each shown as a Windows Forms tool strip item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Items of a bar or a parent item; a change lays the owner out again.</summary>
    public class ItemCollection<T> : Collection<T> where T : BaseItem
    {
        internal Action Changed;

        public T this[string name]
        {
            get { return this.FirstOrDefault(i => i.Name == name); }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items) Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }

    /// <summary>Base of all items; keeps its state and mirrors it on its tool strip item.</summary>
    public class BaseItem : Component
    {
        string text, tooltip;
        bool enabled = true, visible = true, beginGroup;
        Image image;
        eItemAlignment alignment;
        readonly ToolStripSeparator separator = new ToolStripSeparator();
        internal ToolStripItem view;
        internal Control page;
        internal Bar Owner;

        public event EventHandler Click;

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                Sync();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Sync();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Sync();
            }
        }

        public bool BeginGroup
        {
            get { return beginGroup; }
            set
            {
                beginGroup = value;
                Sync();
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Sync();
            }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                Sync();
            }
        }

        public eItemAlignment ItemAlignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                Owner?.RecalcLayout();
            }
        }

        internal virtual bool IsPage
        {
            get { return false; }
        }

        internal virtual string DisplayText
        {
            get { return text; }
        }

        internal virtual ToolStripItem CreateView(bool menu)
        {
            return menu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
        }

        /// <summary>Adds the item (after its group separator) to a tool strip or menu.</summary>
        internal virtual void AddTo(ToolStripItemCollection items, bool menu)
        {
            if (view == null)
            {
                view = CreateView(menu);
                view.Click += (s, e) => OnClick();
                Sync();
            }
            bool far = alignment == eItemAlignment.Far;
            view.Alignment = separator.Alignment = far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            items.AddRange(far ? new[] { view, separator } : new[] { separator, view });
        }

        /// <summary>Fills a tool strip or menu; far items are added last, right to left.</summary>
        internal static void Fill(ToolStripItemCollection target, IEnumerable<BaseItem> items, Bar owner, bool menu)
        {
            target.Clear();
            IEnumerable<BaseItem> far = items.Where(i => i.alignment == eItemAlignment.Far).Reverse();
            foreach (BaseItem item in items.Where(i => i.alignment != eItemAlignment.Far).Concat(far))
            {
                item.Owner = owner;
                item.AddTo(target, menu);
            }
        }

        protected virtual void OnClick()
        {
            if (IsPage) Owner?.SelectPage(this);
            Click?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void Sync()
        {
            separator.Available = beginGroup && visible;
            if (view == null) return;
            if (view.Text != (DisplayText ?? "")) view.Text = DisplayText;
            view.ToolTipText = tooltip ?? view.Text;
            view.Enabled = enabled;
            view.Available = visible;
            view.Image = image;
            if (IsPage) Owner?.ShowPage();
        }
    }

    public interface ICommandSource
    {
        object CommandParameter { get; set; }
    }

    /// <summary>Raises Executed, with the item as sender, when an item bound to it is clicked.</summary>
    public class Command : Component
    {
        public event EventHandler Executed;

        internal void Execute(object source)
        {
            Executed?.Invoke(source, EventArgs.Empty);
        }
    }

    public class ButtonItem : BaseItem, ICommandSource
    {
        bool isChecked;
        eButtonStyle buttonStyle;
        eImagePosition imagePosition;

        public eButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                Sync();
            }
        }

        public eImagePosition ImagePosition
        {
            get { return imagePosition; }
            set
            {
                imagePosition = value;
                Sync();
            }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                Sync();
            }
        }

        public Command Command { get; set; }
        public object CommandParameter { get; set; }
        /// <summary>
        /// GlobalItem is only stored; DotNetBar passes property changes on to every item sharing a
        /// global item's name, which this stub never does.
        /// </summary>
        public bool GlobalItem { get; set; }

        /// <summary>The text without its markup tags.</summary>
        internal override string DisplayText
        {
            // Markup tags are stripped, not rendered, so "<b>Save</b>" shows as plain "Save",
            // where DotNetBar draws its text markup in bold.
            get { return Text == null ? null : Regex.Replace(Text, "<[^>]*>", ""); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            Command?.Execute(this);
        }

        internal override void Sync()
        {
            base.Sync();
            if (view == null) return;
            view.DisplayStyle = buttonStyle == eButtonStyle.ImageAndText || Image == null
                ? ToolStripItemDisplayStyle.ImageAndText
                : ToolStripItemDisplayStyle.Image;
            view.TextImageRelation = imagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            if (view is ToolStripButton b) b.Checked = isChecked;
            if (view is ToolStripMenuItem m) m.Checked = isChecked;
        }
    }

    public class ColorPreviewEventArgs : EventArgs
    {
        public Color Color { get; set; }
    }

    /// <summary>A button that opens a colour dialog; a picked colour raises SelectedColorChanged, then Click and the command.</summary>
    public class ColorPickerDropDown : ButtonItem
    {
        public event EventHandler SelectedColorChanged;
        public event EventHandler ExpandChange;

        public bool Expanded { get; private set; }
        public Color SelectedColor { get; set; }

        /// <summary>
        /// A modal ColorDialog takes the place of DotNetBar's drop-down colour palette, so Expanded
        /// is true only while that dialog is open.
        /// </summary>
        protected override void OnClick()
        {
            SetExpanded(true);
            using (ColorDialog dialog = new ColorDialog { Color = SelectedColor })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SelectedColor = dialog.Color;
                    SelectedColorChanged?.Invoke(this, EventArgs.Empty);
                    base.OnClick();
                }
            }
            SetExpanded(false);
        }

        void SetExpanded(bool value)
        {
            Expanded = value;
            ExpandChange?.Invoke(this, EventArgs.Empty);
        }
    }

    public class LabelItem : BaseItem
    {
        internal override ToolStripItem CreateView(bool menu)
        {
            return new ToolStripLabel();
        }
    }

    public class TextBoxItem : BaseItem
    {
        int width = 100;

        public event EventHandler TextChanged;

        public int TextBoxWidth
        {
            get { return width; }
            set
            {
                width = value;
                Sync();
            }
        }

        public Color WatermarkColor { get; set; }

        internal override ToolStripItem CreateView(bool menu)
        {
            ToolStripTextBox box = new ToolStripTextBox();
            box.TextBox.TextChanged += (s, e) =>
            {
                Text = box.Text;
                TextChanged?.Invoke(this, EventArgs.Empty);
            };
            return box;
        }

        internal override void Sync()
        {
            base.Sync();
            if (view != null) view.Width = width;
        }
    }

    public class ProgressBarItem : BaseItem
    {
        int value, step = 10, width = 100;

        /// <summary>
        /// ColorTable is only stored, like ChunkGradientAngle, MenuVisibility, RecentlyUsed and
        /// TextVisible below, so Error does not draw the bar in DotNetBar's error colour.
        /// </summary>
        public eProgressBarItemColor ColorTable { get; set; }

        public int Step
        {
            get { return step; }
            set
            {
                step = value;
                Sync();
            }
        }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Sync();
            }
        }

        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                Sync();
            }
        }

        public ElementStyle BackStyle { get; } = new ElementStyle();
        public float ChunkGradientAngle { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public bool RecentlyUsed { get; set; }
        public bool TextVisible { get; set; }

        internal override ToolStripItem CreateView(bool menu)
        {
            return new ToolStripProgressBar();
        }

        internal override void Sync()
        {
            base.Sync();
            if (!(view is ToolStripProgressBar bar)) return;
            bar.Value = value;
            bar.Step = step;
            bar.Width = width;
        }
    }

    /// <summary>A document or panel tab of a bar, showing its Control while selected.</summary>
    public class DockContainerItem : BaseItem
    {
        public DockContainerItem()
        {
        }

        public DockContainerItem(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public Control Control
        {
            get { return page; }
            set
            {
                page = value;
                Owner?.ShowPage();
            }
        }

        public AccessibleRole AccessibleRole { get; set; }

        internal override bool IsPage
        {
            get { return true; }
        }
    }

    public class DockTabClosingEventArgs : CancelEventArgs
    {
        public DockTabClosingEventArgs(DockContainerItem item)
        {
            DockContainerItem = item;
        }

        public DockContainerItem DockContainerItem { get; }
        /// <summary>Set to take the item out of the bar; otherwise a closed tab is only hidden.</summary>
        public bool RemoveDockTab { get; set; }
    }

    /// <summary>A tab of a TabControl, showing its AttachedControl while selected.</summary>
    public class TabItem : BaseItem
    {
        public TabItem()
        {
        }

        public TabItem(IContainer container)
        {
            container.Add(this);
        }

        public Control AttachedControl
        {
            get { return page; }
            set
            {
                page = value;
                Owner?.ShowPage();
            }
        }

        internal override bool IsPage
        {
            get { return true; }
        }
    }

    /// <summary>A titled group of a SideBar, followed by its sub items.</summary>
    public class SideBarPanelItem : BaseItem
    {
        bool fontBold;

        public SideBarPanelItem()
        {
            SubItems.Changed = () => Owner?.RecalcLayout();
        }

        public ItemCollection<BaseItem> SubItems { get; } = new ItemCollection<BaseItem>();

        public bool FontBold
        {
            get { return fontBold; }
            set
            {
                fontBold = value;
                Sync();
            }
        }

        internal override ToolStripItem CreateView(bool menu)
        {
            return new ToolStripLabel();
        }

        internal override void AddTo(ToolStripItemCollection items, bool menu)
        {
            base.AddTo(items, menu);
            foreach (BaseItem item in SubItems)
            {
                item.Owner = Owner;
                item.AddTo(items, menu);
            }
        }

        internal override void Sync()
        {
            base.Sync();
            if (view != null) view.Font = new Font(view.Font, fontBold ? FontStyle.Bold : FontStyle.Regular);
        }
    }
}
