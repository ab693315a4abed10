using System.IO;
using System.Xml.Serialization;

namespace ZALNORIAAudioUtility
{
    /// <summary>
    /// Writes objects to XML files and reads them back.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Writes obj as XML to path, after what the file holds when append is true.
        /// </summary>
        public static void XmlSerialize(string path, bool append, object obj)
        {
            using (StreamWriter writer = new StreamWriter(path, append))
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }
        }

        public static T XmlDeserialize<T>(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
