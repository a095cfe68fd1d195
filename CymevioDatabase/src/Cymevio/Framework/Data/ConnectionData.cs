using System;
using System.Xml.Serialization;
using Cymevio.Database.Provider;

namespace Cymevio.Framework.Data
{
    /// <summary>
    /// A saved database connection of a project.
    /// </summary>
    [Serializable]
    public class ConnectionData : BaseProjectItem
    {
        public override ProjectItemType ItemType
        {
            get { return ProjectItemType.Connection; }
        }

        /// <summary>
        /// Tells this connection apart from any other; a copy keeps it.
        /// </summary>
        public Guid Identity { get; set; } = Guid.NewGuid();

        public string ConnectionName { get; set; }

        public ProviderType ProviderType { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// The database file, for a server that keeps a database in one file (SQLite).
        /// </summary>
        public string DatabaseFile { get; set; }

        public string HostName { get; set; }

        /// <summary>
        /// The database to show first; empty for the one the server gives the connection.
        /// </summary>
        public string DefaultDatabase { get; set; } = "";

        public string Comment { get; set; }

        /// <summary>
        /// Not saved with the project.
        /// </summary>
        [XmlIgnore]
        public bool IsConnected { get; set; }

        /// <summary>
        /// The name shown for the connection once its host is known, e.g. "Shop (127.0.0.1)".
        /// </summary>
        public string GetConnectionName(string host)
        {
            return ConnectionName + " (" + host + ")";
        }

        /// <summary>
        /// A copy that can be edited without changing this one (every member is a value or a string).
        /// </summary>
        public object DeepClone()
        {
            return MemberwiseClone();
        }
    }
}
