namespace Cymevio.Database.Main.Data.Project.SQL
{
    /// <summary>
    /// An SQL script of the project, opened from its full path.
    /// </summary>
    public class SQLFileData : FileData
    {
        public string FullPath { get; set; }
    }
}
