/*
 * Extends the AdvTree Node with a NodeType category and five boolean flags that callers can set to
 * record that column, index, trigger, view or procedure data has been retrieved for the node. The
 * category starts as None and every flag starts as false. Callers change them only through the
 * properties.
 */
namespace Cymevio.FileMaster.Main.Controls
{
    using System;
    using DevComponents.AdvTree;
    using System.Windows.Forms;

    public class CustomTreeNode : Node
    {
        public CustomTreeNode()
        {
            // Without this the field would hold 0, which no NodeType member uses, so an unset node
            // reports None instead of an undefined value.
            this.nodeType = NodeType.None;
        }

        public CustomTreeNode(string nodeName, NodeType nodeType)
        {
            this.nodeType = NodeType.None;
            // The node's Name and its displayed Text get the same string, so a lookup by name
            // matches the label the user sees.
            this.Name = nodeName;
            this.Text = nodeName;
            this.TreeNodeType = nodeType;
        }

        /// <summary>
        /// Values are explicit and not contiguous (10–15 and 26–31 are unused), so any integer cast
        /// to or from NodeType must use these numbers, not the order of declaration.
        /// </summary>
        public enum NodeType
        {
            Root = 1,
            Connection = 2,
            Database = 3,
            DbObject = 4,

            Tables = 5,
            Views = 6,
            Procedures = 7,
            Functions = 8,
            SQL = 9,
            Folder = 16,
            SQLFile = 17,
            Host = 18,
            Connections = 19,
            None = 20,
            Table = 21,
            View = 22,
            Procedure = 23,
            Column = 24,
            Index = 25,
            Undefined = 32,
            Indexes = 33,
            Columns = 34,
            Triggers = 35,
            Project = 36,
            CustomFolder = 37,
            CustomFile = 38,
            ViewColumns = 39,
            Collections= 40,
            Domains = 41,
            Schemas = 42,
            Sequences = 43,
            Users = 44,
        }

        public NodeType TreeNodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        /// <summary>
        /// Backed by the field dataRetrieved, whose name differs from the pattern the other flags
        /// follow.
        /// </summary>
        public bool IsColumnDataRetrieved
        {
            get { return dataRetrieved; }
            set { dataRetrieved = value; }
        }

        public bool IsIndexDataRetrieved
        {
            set { isIndexdataRetrieved = value; }
            get { return isIndexdataRetrieved; }
        }

        public bool IsTriggerDataRetrieved
        {
            set { isTriggerdataRetrieved = value; }
            get { return isTriggerdataRetrieved; }
        }

        public bool IsViewDataRetrieved
        {
            set { isViewDataRetrieved = value; }
            get { return isViewDataRetrieved; }
        }

        public bool IsProcedureDataRetrieved
        {
            set { isProcedureDataRetrieved = value; }
            get { return isProcedureDataRetrieved; }
        }

        private NodeType nodeType;
        private bool dataRetrieved = false;
        private bool isIndexdataRetrieved = false;
        private bool isTriggerdataRetrieved = false;
        private bool isViewDataRetrieved = false;
        private bool isProcedureDataRetrieved = false;
    }
}
