/*
 * Holds one database's object lists, each starting empty so callers can count or walk them before
 * anything is loaded; Collections uses the Mongo data type, the others the relational ones.
 */
using System.Collections.Generic;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Provider.Data.Database
{
    /// <summary>
    /// A database and the objects loaded from it.
    /// </summary>
    public class DatabaseData : DbBaseData
    {
        public List<TableData> Tables { get; set; } = new List<TableData>();

        public List<ViewData> Views { get; set; } = new List<ViewData>();

        public List<ProcedureData> Procedures { get; set; } = new List<ProcedureData>();

        public List<CollectionData> Collections { get; set; } = new List<CollectionData>();

        public List<RelationData> Relations { get; set; } = new List<RelationData>();
    }
}
