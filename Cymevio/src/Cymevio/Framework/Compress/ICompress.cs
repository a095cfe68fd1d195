namespace Cymevio.Framework.Compress
{
    /// <summary>
    /// Writes a zip archive one file at a time and extracts single entries from one.
    /// </summary>
    public interface ICompress
    {
        /// <summary>
        /// Starts a new archive at the path; an empty password leaves it unencrypted.
        /// </summary>
        void CreateZipFile(string zipFile, string password);

        void AddFileToZip(string fileName, string entryName);

        void CloseZipFile();

        /// <summary>
        /// Writes the archive's entry to the target file.
        /// </summary>
        void ExractFile(string zipFile, string entryName, string targetFile, string password);
    }
}
