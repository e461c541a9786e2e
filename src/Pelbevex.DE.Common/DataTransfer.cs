/*
 * Writes an object graph to a file with BinaryFormatter and reads it back. An object saved by
 * SerializeObject comes back from DeserializeObject as a plain object that the caller must cast.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 类说明：对象的序列化与反序列化
    /// </summary>
    public sealed class DataTransfer
    {
        /// <summary>
        /// 将对象序列化到文件
        /// </summary>
        public static void SerializeObject(object obj, string filePath)
        {
            // FileMode.Create overwrites any existing file, and every type in the graph must be
            // serializable or Serialize throws.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                new BinaryFormatter().Serialize(fs, obj);
            }
        }

        /// <summary>
        /// 从文件反序列化对象
        /// </summary>
        public static object DeserializeObject(string filePath)
        {
            // FileMode.Open throws when the file does not exist.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return new BinaryFormatter().Deserialize(fs);
            }
        }
    }
}
