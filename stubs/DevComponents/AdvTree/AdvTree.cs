// Stand-in for DevComponents AdvTree: a tree of nodes built on the Windows Forms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);
    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public class CellEditEventArgs : CancelEventArgs
    {
        public CellEditEventArgs(Cell cell, string newText)
        {
            Cell = cell;
            NewText = newText;
        }

        public Cell Cell { get; }
        public string NewText { get; }
    }

    /// <summary>The text cell of a node.</summary>
    public class Cell
    {
        public Cell(Node parent)
        {
            Parent = parent;
        }

        public Node Parent { get; }
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    /// <summary>A tree node; ImageIndex indexes the tree's ImageList, ImageExpandedIndex is shown while expanded.</summary>
    public class Node : TreeNode
    {
        int imageIndex = -1, imageExpandedIndex = -1;

        public event EventHandler NodeDoubleClick;

        public new NodeCollection Nodes
        {
            get { return new NodeCollection(base.Nodes); }
        }

        public new Node Parent
        {
            get { return base.Parent as Node; }
        }

        /// <summary>A ContextMenuStrip shown on a right click on the node.</summary>
        public new object ContextMenu { get; set; }

        public new int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                UpdateImage();
            }
        }

        public int ImageExpandedIndex
        {
            get { return imageExpandedIndex; }
            set
            {
                imageExpandedIndex = value;
                UpdateImage();
            }
        }

        public void CollapseAll()
        {
            Collapse(false);
        }

        public new void BeginEdit()
        {
            if (TreeView == null) return;
            TreeView.LabelEdit = true;
            base.BeginEdit();
        }

        internal void UpdateImage()
        {
            base.ImageIndex = base.SelectedImageIndex = IsExpanded && imageExpandedIndex >= 0 ? imageExpandedIndex : imageIndex;
        }

        internal void OnNodeDoubleClick()
        {
            NodeDoubleClick?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NodeCollection : IEnumerable<Node>
    {
        readonly TreeNodeCollection nodes;

        internal NodeCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public Node this[int index]
        {
            get { return (Node)nodes[index]; }
        }

        /// <summary>Adds the node, taking it out of its current place first.</summary>
        public int Add(Node node)
        {
            if (node.TreeView != null || ((TreeNode)node).Parent != null) node.Remove();
            return nodes.Add(node);
        }

        public void Remove(Node node)
        {
            nodes.Remove(node);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return nodes.Cast<Node>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The tree control: raises node select, expand, double-click, drag start and cell edit events.</summary>
    public class AdvTree : TreeView, ISupportInitialize
    {
        public AdvTree()
        {
            HideSelection = false;
        }

        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public new event AdvTreeNodeCancelEventHandler BeforeExpand;
        public event CellEditEventHandler AfterCellEdit;
        /// <summary>Raised with the dragged node as sender.</summary>
        public event EventHandler NodeDragStart;

        public new NodeCollection Nodes
        {
            get { return new NodeCollection(base.Nodes); }
        }

        public new Node SelectedNode
        {
            get { return base.SelectedNode as Node; }
            set { base.SelectedNode = value; }
        }

        public new int ImageIndex
        {
            get { return base.ImageIndex; }
            set { base.ImageIndex = base.SelectedImageIndex = value; }
        }

        /// <summary>
        /// Stored only; nothing here reads it, whereas the DevComponents tree uses it to switch
        /// anti-aliased painting on or off.
        /// </summary>
        public bool AntiAlias { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool DragDropEnabled { get; set; } = true;
        public string LicenseKey { get; set; }
        /// <summary>
        /// Stored only; the underlying TreeView draws its own lines, so LineColor has no effect
        /// here, unlike the DevComponents tree, which draws node connectors with it.
        /// </summary>
        public NodeConnector NodesConnector { get; set; }
        /// <summary>
        /// Stored only; the real tree adds this spacing between nodes, while here the TreeView's
        /// own item height applies.
        /// </summary>
        public int NodeSpacing { get; set; }
        /// <summary>
        /// These styles are kept but never applied here; the DevComponents tree paints its nodes
        /// with them.
        /// </summary>
        public ElementStyle NodeStyle { get; set; }
        public ElementStyle NodeStyleMouseOver { get; set; }
        public ElementStyle NodeStyleSelected { get; set; }
        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();

        public new Node GetNodeAt(Point p)
        {
            return base.GetNodeAt(p) as Node;
        }

        public new Node GetNodeAt(int x, int y)
        {
            return base.GetNodeAt(x, y) as Node;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(e.Node as Node));
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            AdvTreeNodeCancelEventArgs a = new AdvTreeNodeCancelEventArgs(e.Node as Node);
            BeforeExpand?.Invoke(this, a);
            e.Cancel = a.Cancel;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            (e.Node as Node)?.UpdateImage();
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            (e.Node as Node)?.UpdateImage();
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            LabelEdit = false;
            CellEditEventArgs a = new CellEditEventArgs(new Cell(e.Node as Node), e.Label);
            AfterCellEdit?.Invoke(this, a);
            e.CancelEdit = a.Cancel;
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (!DragDropEnabled || !(e.Item is Node node)) return;
            NodeDragStart?.Invoke(node, EventArgs.Empty);
            DoDragDrop(node, DragDropEffects.Move);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            (e.Node as Node)?.OnNodeDoubleClick();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && GetNodeAt(e.Location)?.ContextMenu is ContextMenuStrip menu)
                menu.Show(this, e.Location);
        }
    }
}
