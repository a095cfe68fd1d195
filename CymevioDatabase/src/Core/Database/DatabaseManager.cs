using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Core.Database
{
    /// <summary>
    /// Changes the databases of a server.
    /// </summary>
    public class DatabaseManager : BaseDbObjectManager
    {
        public DatabaseManager(DatabaseProvider provider, IMessageService ims) : base(provider, ims)
        {
        }
    }
}
