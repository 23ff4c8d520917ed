using System;
using System.IO;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices
{
    /// <summary>
    /// Reads and writes objects as XML, from strings and from files.
    /// </summary>
    public static class MI_XMLSerializerGeneric
    {
        /// <summary>
        /// Returns null for a text that is not a T.
        /// </summary>
        public static T DeSerializeObjectFromString<T>(string xml) where T : class
        {
            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public static string SerializeObjectToString(object value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Returns null for a file that does not hold a T.
        /// </summary>
        public static T DeSerializeObject<T>(string path) where T : class
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return DeSerializeObjectFromString<T>(reader.ReadToEnd());
            }
        }

        public static void SerializeObject(object value, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, SerializeObjectToString(value));
        }
    }
}
