namespace Cymevio.Database.Query.Engine.Linq
{
    /// <summary>
    /// need to build eval query
    /// </summary>
    public class BaseScriptBuilder
    {
        #region (Fields)
        bool editMode = true;

        #endregion
        /// <summary>
        /// EditMode is stored here but not read anywhere in this class.
        /// </summary>
        public BaseScriptBuilder(bool editMode)
        {
            this.editMode = editMode;
        }
        #region public attribute
        public bool EditMode
        {
            get { return this.editMode; }
            set { this.editMode = value; }
        }
        #endregion
       
        #region public virtual function


        /// <summary>
        /// set the linq query
        /// </summary>
        /// <param name="query"></param>
        public virtual void SetQuery(string query)
        {
        
        }

        /// <summary>
        /// get the header
        /// </summary>
        /// <returns></returns>
        public virtual string GetHeaderCode()
        {
            return string.Empty;
        }

        public virtual string GetFooterCode()
        {
            return string.Empty;
        }
     
 
        #endregion
    }
}
