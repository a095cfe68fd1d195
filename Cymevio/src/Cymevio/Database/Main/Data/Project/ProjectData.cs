using System.Collections.Generic;
using System.Xml.Serialization;
using Cymevio.Common.Collection;
using Cymevio.Database.Main.Data.Project.SQL;
using Cymevio.Framework.Data;

namespace Cymevio.Database.Main.Data.Project
{
    /// <summary>
    /// A project: its tree of folders, files and connections (SubItems, which is what is saved)
    /// and the list of its connections, which the project tree fills as it shows them.
    /// </summary>
    [XmlInclude(typeof(FolderData)), XmlInclude(typeof(SQLFileData)), XmlInclude(typeof(ConnectionData))]
    public class ProjectData : BaseProjectItem
    {
        public override ProjectItemType ItemType
        {
            get { return ProjectItemType.Project; }
        }

        public string ProjectName { get; set; }

        public string ProjectFullPath { get; set; } = "";

        public List<BaseProjectItem> SubItems { get; } = new List<BaseProjectItem>();

        [XmlIgnore]
        public BaseCollection<ConnectionData> Connections { get; } = new BaseCollection<ConnectionData>();

        /// <summary>
        /// True while there are changes not saved yet.
        /// </summary>
        [XmlIgnore]
        public bool IsChanged { get; set; }
    }
}
