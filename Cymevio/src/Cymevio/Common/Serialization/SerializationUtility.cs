using System;
using System.IO;
using System.Xml.Serialization;

namespace Cymevio.Common.Serialization
{
    /// <summary>
    /// Plain XML serialization of objects to and from streams and files.
    /// </summary>
    public static class SerializationUtility
    {
        public static void Serialize(object obj, Stream stream)
        {
            new XmlSerializer(obj.GetType()).Serialize(stream, obj);
        }

        public static object Deserialize(Type type, Stream stream)
        {
            return new XmlSerializer(type).Deserialize(stream);
        }

        /// <summary>
        /// Reads an object of the type from the XML file.
        /// </summary>
        public static object DeserializeFromString(Type type, string fileName)
        {
            using (FileStream stream = System.IO.File.OpenRead(fileName))
                return Deserialize(type, stream);
        }
    }
}
