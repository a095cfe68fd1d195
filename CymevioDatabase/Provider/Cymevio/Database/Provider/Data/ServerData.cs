using System.Collections.Generic;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// The databases of the connected server and the one in use.
    /// </summary>
    public class ServerData
    {
        public List<DatabaseData> Databases { get; set; } = new List<DatabaseData>();

        public DatabaseData CurrentDatabase { get; set; } = new DatabaseData();
    }
}
