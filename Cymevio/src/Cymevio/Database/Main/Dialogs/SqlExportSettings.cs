using System;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// The SQL export's choices, kept with the program's settings.
    /// </summary>
    [Serializable]
    public class SqlExportSettings
    {
        /// <summary>
        /// A CREATE TABLE statement is written for each table.
        /// </summary>
        public bool CreateTable = true;

        /// <summary>
        /// An INSERT statement is written for each row.
        /// </summary>
        public bool InsertData = true;

        /// <summary>
        /// The script file last written.
        /// </summary>
        public string FileName;
    }
}
