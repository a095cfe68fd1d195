/*
 * Saves text to a file path, creating the file or replacing its whole contents.
 */
namespace Cymevio.Common.IO
{
    /// <summary>
    /// Writes text files.
    /// </summary>
    public static class FileUtility
    {
        public static void SaveFile(string path, string text)
        {
            System.IO.File.WriteAllText(path, text);
        }
    }
}
