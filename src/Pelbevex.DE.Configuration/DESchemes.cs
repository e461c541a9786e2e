/*
 * Holds the configuration schemes in one static list and tracks which scheme is the default.
 * AddScheme, RemoveScheme and SetDefault change the list and the IsDefault flags but raise no
 * event. To raise SchemeChanged, callers call Changed, or ConfigManager.SaveDESchemes, which
 * writes ToXml's output to the file and then calls Changed. CurrentScheme works out the active
 * scheme from the flags on every read.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using Pelbevex.DE.Common;

namespace Pelbevex.DE.Configuration
{
    /// <summary>
    /// 配置方案配置项
    /// </summary>
    public class DESchemes
    {

        #region 事件

        /// <summary>
        /// 当前的配置方案已更改。
        /// </summary>
        public static event EventHandler SchemeChanged;

        #endregion

        #region 属性

        private static List<Scheme> schemeList = new List<Scheme>();

        public static List<Scheme> SchemeList
        {
            get { return schemeList; }
        }

        public static Scheme CurrentScheme
        {
            get
            {
                // Returns the first scheme in list order that is both default and legal. A default
                // scheme that fails IsLegal is passed over, and null is returned when none
                // qualifies.
                foreach (Scheme scheme in schemeList)
                {
                    if (scheme.IsDefault && scheme.IsLegal)
                    {
                        return scheme;
                    }
                }
                return null;
            }
        }

        #endregion

        #region 方法

        #region 私有方法

        /// <summary>
        /// 引发配置方案已更改事件。
        /// </summary>
        /// <param name="e"></param>
        private static void OnSchemeChanged(EventArgs e)
        {
            if (SchemeChanged != null)
            {
                SchemeChanged(null, e);
            }
        }

        #endregion

        /// <summary>
        /// 把配置方案列表中指定名称的配置方案设置为默认方案。
        /// 其它配置方案将会被设置为非默认（原默认的将变为非默认）。
        /// </summary>
        /// <param name="name">配置方案名称</param>
        public static void SetDefault(string name)
        {
            Scheme scheme = null;
            foreach (Scheme item in schemeList)
            {
                // Names match after trimming and lowercasing. If nothing matches, no flag changes
                // and the old default stays.
                if (item.Name.Trim().ToLower() == name.Trim().ToLower())
                {
                    scheme = item;
                    break;
                }
            }

            if (scheme != null)
            {
                // Clearing every flag first leaves the found scheme as the only default.
                foreach (Scheme item in schemeList)
                {
                    item.IsDefault = false;
                }
                scheme.IsDefault = true;
            }
        }

        /// <summary>
        /// 当前的配置方案已被修改
        /// </summary>
        public static void Changed()
        {
            OnSchemeChanged(new EventArgs());
        }

        /// <summary>
        /// 将配置方案加入配置方案列表中。
        /// 若配置方案已存在且不允许覆盖，产生一个异常。
        /// 若配置方案允许覆盖，则更新。
        /// </summary>
        /// <param name="newScheme">待加入的配置方案</param>
        /// <param name="overwrite">是否允许覆盖</param>
        /// <param name="isDefault">是否把加入的配置方案设置为当前配置方案</param>
        public static void AddScheme(Scheme newScheme, bool overwrite, bool isDefault)
        {
            //同名方案已存在且不允许覆盖时，下面产生异常，此前不改动原方案的默认标志
            if (isDefault && (overwrite || !schemeList.Exists(delegate (Scheme s) { return s.Name.Trim().ToLower() == newScheme.Name.Trim().ToLower(); })))
            {
                foreach (Scheme scheme in schemeList)
                {
                    scheme.IsDefault = false;
                }
            }
            // The flag is set on newScheme even when the add then throws. For example, with A as
            // default in the list, AddScheme(B, false, true) clears A, marks B and appends it,
            // whereas AddScheme(a, false, true) leaves A as default and throws.
            newScheme.IsDefault = isDefault;

            for (int i = schemeList.Count - 1; i >= 0; i--)
            {
                Scheme scheme = schemeList[i];
                if (scheme.Name.Trim().ToLower() == newScheme.Name.Trim().ToLower())
                {
                    if (!overwrite)
                    {
                        throw new DEException(DEExceptionType.DataRepetition, "已存在名为「" + scheme.Name.Trim() + "」的配置方案。");
                    }
                    // A replacement keeps the old scheme's position. With isDefault false,
                    // replacing the current default leaves the list with no default scheme.
                    schemeList.RemoveAt(i);
                    schemeList.Insert(i, newScheme);
                    return;
                }
            }
            schemeList.Add(newScheme);
        }

        /// <summary>
        /// 移除指定名称的配置方案
        /// </summary>
        /// <param name="schemeName"></param>
        public static void RemoveScheme(string schemeName)
        {
            for (int i = schemeList.Count - 1; i >= 0; i--)
            {
                // Searching from the end removes only the last scheme with a matching name; an
                // unknown name changes nothing.
                if (schemeList[i].Name.Trim().ToLower() == schemeName.Trim().ToLower())
                {
                    schemeList.RemoveAt(i);
                    break;
                }
            }
        }

        #region XML相关

        public static string ToXml()
        {
            StringBuilder strXml = new StringBuilder();
            strXml.Append("<DESchemes>\n");
            strXml.Append("\t<!--配置方案-->\n");
            foreach (Scheme scheme in schemeList)
            {
                strXml.Append("\t\t" + scheme.ToXml() + "\n");
            }
            strXml.Append("</DESchemes>\n");
            return strXml.ToString();
        }
        #endregion

        #endregion
    }
}
