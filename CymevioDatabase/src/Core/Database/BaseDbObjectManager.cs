using System;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Core.Database
{
    /// <summary>
    /// Base of the managers that change database objects through a provider.
    /// </summary>
    public class BaseDbObjectManager
    {
        protected DatabaseProvider provider;
        protected IMessageService ims;

        public BaseDbObjectManager(DatabaseProvider provider, IMessageService ims)
        {
            this.provider = provider;
            this.ims = ims;
        }

        /// <summary>
        /// Runs a statement; a failure is shown to the user and gives false.
        /// </summary>
        protected bool Execute(string sql)
        {
            try
            {
                provider.ExecuteNonQuery(sql);
                return true;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
        }
    }
}
