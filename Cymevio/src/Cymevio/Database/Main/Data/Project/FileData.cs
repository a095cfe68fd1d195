using Cymevio.Framework.Data;

namespace Cymevio.Database.Main.Data.Project
{
    /// <summary>
    /// A file of the project tree.
    /// </summary>
    public class FileData : BaseProjectItem
    {
        public override ProjectItemType ItemType
        {
            get { return ProjectItemType.File; }
        }

        public string FileName { get; set; }
    }
}
