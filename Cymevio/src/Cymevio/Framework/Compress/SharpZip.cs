/*
 * Writes archives through SharpZipLib: CreateZipFile opens an output stream held in the zip field,
 * AddFileToZip writes entries into it, and CloseZipFile disposes it, so calls must come in that
 * order on one instance. ExractFile works on its own and doesn't touch the field.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Cymevio.Framework.Compress
{
    /// <summary>
    /// ICompress on SharpZipLib.
    /// </summary>
    public class SharpZip : ICompress
    {
        private ZipOutputStream zip;

        public void CreateZipFile(string zipFile, string password)
        {
            zip = new ZipOutputStream(System.IO.File.Create(zipFile));
            // The password must not be null, since its Length is read.
            if (password.Length != 0)
                zip.Password = password;
        }

        public void AddFileToZip(string fileName, string entryName)
        {
            zip.PutNextEntry(new ZipEntry(entryName));
            using (FileStream file = System.IO.File.OpenRead(fileName))
                file.CopyTo(zip);
            zip.CloseEntry();
        }

        public void CloseZipFile()
        {
            zip.Dispose();
            // Cleared so a later AddFileToZip needs a new CreateZipFile first.
            zip = null;
        }

        public void ExractFile(string zipFile, string entryName, string targetFile, string password)
        {
            using (ZipFile archive = new ZipFile(zipFile))
            {
                if (password.Length != 0)
                    archive.Password = password;
                // An absent entry throws FileNotFoundException carrying the entry name and the
                // archive path.
                ZipEntry entry = archive.GetEntry(entryName) ?? throw new FileNotFoundException(entryName, zipFile);
                using (Stream input = archive.GetInputStream(entry))
                using (FileStream output = System.IO.File.Create(targetFile))
                    input.CopyTo(output);
            }
        }
    }
}
