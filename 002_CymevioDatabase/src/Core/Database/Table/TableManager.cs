using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Core.Database.Table
{
    /// <summary>
    /// Drops tables and deletes their rows; errors are shown through the message service.
    /// </summary>
    public class TableManager : BaseDbObjectManager
    {
        public TableManager(DatabaseProvider provider, IMessageService ims) : base(provider, ims)
        {
        }

        /// <summary>
        /// Gives false when the server refused.
        /// </summary>
        public bool DropDbObject(TableData table)
        {
            return Execute("DROP TABLE " + provider.QuoteName(table.Name));
        }

        public void DeleteData(TableData table)
        {
            Execute("DELETE FROM " + provider.QuoteName(table.Name));
        }
    }
}
