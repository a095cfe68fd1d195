/*
 * Describes a project-tree folder: its name, plus SubItems, a list created with the object that
 * can hold further folders and files.
 */
using System.Collections.Generic;
using Cymevio.Framework.Data;

namespace Cymevio.Database.Main.Data.Project
{
    /// <summary>
    /// A folder of the project tree.
    /// </summary>
    public class FolderData : BaseProjectItem
    {
        public override ProjectItemType ItemType
        {
            get { return ProjectItemType.Folder; }
        }

        public string FolderName { get; set; }

        public List<BaseProjectItem> SubItems { get; } = new List<BaseProjectItem>();
    }
}
