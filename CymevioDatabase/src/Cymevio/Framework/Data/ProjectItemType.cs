namespace Cymevio.Framework.Data
{
    /// <summary>
    /// The kinds of item a project holds.
    /// </summary>
    public enum ProjectItemType
    {
        Project,
        Folder,
        File,
        Connection
    }
}
