using System.Collections.Generic;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Provider.Mongo.Data
{
    /// <summary>
    /// A document collection and its indexes.
    /// </summary>
    public class CollectionData : DbBaseData
    {
        public List<IndexData> Indexes { get; set; } = new List<IndexData>();
    }
}
