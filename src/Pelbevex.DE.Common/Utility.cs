/*
 * Static helpers that escape and unescape text for XML attributes, plus SortedList and List
 * helpers that trim keys and tolerate missing entries.
 */
using System.Collections.Generic;

namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 类说明：通用工具方法
    /// </summary>
    public sealed class Utility
    {
        /// <summary>
        /// 将 XML 转义字符还原为原字符
        /// </summary>
        public static string XMLDataRevivification(string value)
        {
            if (value == null) return string.Empty;
            // &amp; is decoded last, so the text &amp;lt; becomes &lt; and not <.
            return value.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        /// <summary>
        /// 将字符串转换为可写入 XML 属性的形式
        /// </summary>
        public static string XMLDataTransferred(string value)
        {
            if (value == null) return string.Empty;
            // & is escaped first; escaping it later would re-escape the entities just produced,
            // turning < into &amp;lt;.
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        /// <summary>
        /// 获取列表中指定键的值，键不存在时返回空字符串
        /// </summary>
        public static string GetSortedListValue(string key, SortedList<string, string> list)
        {
            string value;
            // Keys are trimmed, so " Name " finds "Name". A null key, a null list or an absent key
            // all yield an empty string.
            if (key != null && list != null && list.TryGetValue(key.Trim(), out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// 设置列表中指定键的值，键不存在时添加
        /// </summary>
        public static void SetSortedListValue(string key, string value, SortedList<string, string> list)
        {
            // The indexer adds the key or overwrites it, trimmed to match GetSortedListValue; a
            // null key or list throws.
            list[key.Trim()] = value;
        }

        /// <summary>
        /// 添加不重复的项
        /// </summary>
        public static void AddListNotRepeat<T>(List<T> list, T item)
        {
            // Contains uses default equality, so for a reference type without an Equals override
            // only the same instance counts as a duplicate.
            if (!list.Contains(item))
            {
                list.Add(item);
            }
        }
    }
}
