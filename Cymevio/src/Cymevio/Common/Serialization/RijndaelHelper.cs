/*
 * Encrypts a serialized object to a file and decrypts it back. Both directions build the cipher
 * from the key string in the same way, so reading needs the key string that writing used. The
 * writer puts a fresh IV ahead of the ciphertext, and the reader takes one block's worth of bytes
 * back before decrypting the rest.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cymevio.Common.Serialization
{
    /// <summary>
    /// Writes objects as XML encrypted with Rijndael (AES) and reads them back. The cipher key is
    /// derived from the key string; the file starts with the initialization vector.
    /// </summary>
    public class RijndaelHelper
    {
        /// <summary>
        /// The salt is fixed and shared by writing and reading; changing it would keep files
        /// already written from being read.
        /// </summary>
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("project file");

        public static RijndaelHelper Create()
        {
            return new RijndaelHelper();
        }

        public void SerializeAndEncryptFile(object obj, string fileName, string key)
        {
            using (Rijndael aes = CreateCipher(key))
            using (FileStream file = System.IO.File.Create(fileName))
            {
                // A new random IV for each file, written unencrypted so the reader can rebuild the
                // decryptor.
                aes.GenerateIV();
                file.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    SerializationUtility.Serialize(obj, crypto);
            }
        }

        public T DeserializeAndDecryptFile<T>(string fileName, string key)
        {
            using (Rijndael aes = CreateCipher(key))
            using (FileStream file = System.IO.File.OpenRead(fileName))
            {
                // BlockSize is in bits, and Rijndael defaults to 128, so 16 bytes are read,
                // matching what GenerateIV produced.
                byte[] iv = new byte[aes.BlockSize / 8];
                // A file shorter than one IV cannot hold the header, so it is rejected before any
                // decryption.
                if (file.Read(iv, 0, iv.Length) != iv.Length)
                    throw new InvalidDataException(fileName);
                // The IV must be set before CreateDecryptor, which uses the current IV.
                aes.IV = iv;
                using (CryptoStream crypto = new CryptoStream(file, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    return (T)SerializationUtility.Deserialize(typeof(T), crypto);
            }
        }

        private static Rijndael CreateCipher(string key)
        {
            Rijndael aes = Rijndael.Create();
            // PBKDF2 with 10000 iterations stretches the key string into 32 bytes, which gives a
            // 256-bit key.
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, Salt, 10000))
                aes.Key = derive.GetBytes(32);
            return aes;
        }
    }
}
