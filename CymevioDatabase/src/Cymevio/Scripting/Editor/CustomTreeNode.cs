/*
 * Tree node for a database explorer built on DevComponents AdvTree. It adds a NodeType that says
 * what the node stands for (connection, table, column, folder and so on) and five flags recording
 * whether columns, indexes, triggers, view data and procedure data have been retrieved for it. The
 * class only stores these values and never reads them itself.
 */
using DevComponents.AdvTree;

namespace Cymevio.Scripting.Editor
{
    /// <summary>
    /// Extends Node to provide additional Node definition and persistant data.
    /// </summary>
    public class CustomTreeNode : Node
    {
        /// <summary>
        /// Every member has an explicit value, with gaps at 10 to 15 and 26 to 31; a new member
        /// needs an unused number of its own so that no existing value changes.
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
            Collections = 40,
            Domains = 41,
            Schemas = 42,
            Sequences = 43,
            Users = 44
        }


        #region Public Constructors

        /// <summary>
        /// Leaves TreeNodeType at None.
        /// </summary>
        public CustomTreeNode()
        {
        }

        /// <summary>
        /// Uses the same string for the node's Name and its displayed Text.
        /// </summary>
        public CustomTreeNode(string nodeName, NodeType nodeType)
        {
            Name = nodeName;
            Text = nodeName;
           
            TreeNodeType = nodeType;
        }

        #endregion

        #region Public Properties

        public NodeType TreeNodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        /// <summary>
        /// Each retrieval flag starts false and changes only through its setter.
        /// </summary>
        public bool IsColumnDataRetrieved
        {
            get { return dataRetrieved; }
            set { dataRetrieved = value; }
        }

        public bool IsIndexDataRetrieved
        {
            get { return isIndexdataRetrieved; }
            set { isIndexdataRetrieved = value; }
        }
        public bool IsTriggerDataRetrieved
        {
            get { return isTriggerdataRetrieved; }
            set { isTriggerdataRetrieved = value; }
        }

        public bool IsViewDataRetrieved
        {

            get { return isViewDataRetrieved; }
            set { isViewDataRetrieved = value; }
        }

        public bool IsProcedureDataRetrieved
        {
            get { return isProcedureDataRetrieved; }
            set { isProcedureDataRetrieved = value; }
        }

        #endregion



        #region Private Fields

        private NodeType nodeType = NodeType.None;


        private bool dataRetrieved = false, isIndexdataRetrieved = false, isTriggerdataRetrieved = false, isViewDataRetrieved = false, isProcedureDataRetrieved = false;

        #endregion


    }
}
