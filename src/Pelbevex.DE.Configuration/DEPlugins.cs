/*
 * Keeps the loaded plugin configuration in four static lists, one per plugin group, shared by the
 * whole process. DEPluginsSectionManager clears and refills these lists whenever the DEPlugins
 * section is read. The properties return the lists themselves, so changes made through them are
 * seen everywhere. ToXml turns the lists back into a DEPlugins section, which
 * ConfigManager.SaveDEPlugins writes before calling Plugin_CodeOther_Changed to raise
 * PluginChanged.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Pelbevex.DE.Common;

namespace Pelbevex.DE.Configuration
{
    /// <summary>
    /// 系统插件配置项
    /// </summary>
    public class DEPlugins
    {
        /// <summary>
        /// Every member is static, so instances carry no state of their own.
        /// </summary>
        public DEPlugins()
        { }

        #region 事件

        /// <summary>
        /// 当前的插件已更改。
        /// </summary>
        public static event EventHandler PluginChanged;

        #endregion

        #region 属性

        private static List<ParmPluginsinfo> dataaccessList = new List<ParmPluginsinfo>();

        public static List<ParmPluginsinfo> DataaccessList
        {
            get { return dataaccessList; }
        }

        private static List<ParmPluginsinfo> codesqlscriptList = new List<ParmPluginsinfo>();

        public static List<ParmPluginsinfo> CodesqlscriptList
        {
            get { return codesqlscriptList; }
        }

        private static List<ParmPluginsinfo> codeprogrammeList = new List<ParmPluginsinfo>();

        public static List<ParmPluginsinfo> CodeprogrammeList
        {
            get { return codeprogrammeList; }
        }

        private static List<ParmPluginsinfo> codeotherList = new List<ParmPluginsinfo>();

        public static List<ParmPluginsinfo> CodeotherList
        {
            get { return codeotherList; }
        }


        #endregion

        #region 方法

        #region 私有方法

        /// <summary>
        /// 引发插件已更改事件。
        /// </summary>
        /// <param name="e"></param>
        private static void OnPluginChanged(EventArgs e)
        {
            if (PluginChanged != null)
            {
                // The sender is null because the event is static and there is no instance to
                // report.
                PluginChanged(null, e);
            }
        }


        #endregion

        /// <summary>
        /// 获取类型为“CodeOther”的插件的配置信息。
        /// 未找到时返回空值
        /// </summary>
        /// <param name="plugID">插件ID</param>
        /// <returns></returns>
        public static ParmPluginsinfo GetCodeOtherPluginInfo(string plugID)
        {
            // Searches only CodeotherList, comparing trimmed IDs case-sensitively. The first match
            // wins when IDs repeat, and a null plugID throws NullReferenceException.
            foreach (ParmPluginsinfo pluginInfo in CodeotherList)
            {
                if (pluginInfo.ID.Trim() == plugID.Trim())
                {
                    return pluginInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// 插件区段的配置发生变化
        /// </summary>
        public static void Plugin_CodeOther_Changed()
        {
            // Despite the name, the event carries no group information; SaveDEPlugins calls this
            // after writing all four groups.
            OnPluginChanged(new EventArgs());
        }

        /// <summary>
        /// 指定插件在指定插件列表中是否已存在
        /// </summary>
        /// <param name="fullClassName">类的完全限定名</param>
        /// <param name="list">插件列表</param>
        /// <returns></returns>
        public static bool PluginIsExists(string fullClassName, List<ParmPluginsinfo> list)
        {
            // Matches on FullClassName after trimming both sides, case-sensitively. The caller
            // supplies the list, so any of the four groups can be checked.
            foreach (ParmPluginsinfo pluginInfo in list)
            {
                if (pluginInfo.FullClassName.Trim() == fullClassName.Trim())
                {
                    return true;
                }
            }
            return false;
        }

        #region XML相关

        public static string ToXml()
        {
            StringBuilder strXml = new StringBuilder();
            // Groups are written as Dataaccess, CodeSqlscript, CodeProgramme, CodeOther. The
            // section manager looks each one up by name, so this order does not affect reading
            // back; the tabs and newlines only lay out the saved file.
            strXml.Append("\t<DEPlugins>\n");
            strXml.Append("\t\t<!--系统插件-->\n");

            strXml.Append("\t\t<Dataaccess>\n");
            strXml.Append("\t\t\t<!--数据访问插件(Pelbevex.DE.IDAL.IDataaccess)-->\n");
            // A commented-out sample entry is always written into Dataaccess; loading reads only
            // add elements, so it is ignored.
            strXml.Append("\t\t\t<!--\n");
            strXml.Append("\t\t\t<add id=\"1\" type=\"Pelbevex.DE.DataaccessDAL.DALSqlserver2000,DE.DataaccessDAL\" />\n");
            strXml.Append("\t\t\t-->\n");
            foreach (ParmPluginsinfo pluginInfo in dataaccessList)
            {
                // Each entry's own ToXml text is inserted as is, so it must be a well-formed
                // element for LoadXml in ConfigManager.CreateXmlNode to succeed.
                strXml.Append("\t\t\t" + pluginInfo.ToXml() + "\n");
            }
            strXml.Append("\t\t</Dataaccess>\n");

            strXml.Append("\t\t<CodeSqlscript>\n");
            strXml.Append("\t\t\t<!--生成SQL脚本的插件(Pelbevex.DE.ICode.ICodeSqlscript)-->\n");
            foreach (ParmPluginsinfo pluginInfo in codesqlscriptList)
            {
                strXml.Append("\t\t\t" + pluginInfo.ToXml() + "\n");
            }
            strXml.Append("\t\t</CodeSqlscript>\n");

            strXml.Append("\t\t<CodeProgramme>\n");
            strXml.Append("\t\t\t<!--生成主程序代码的插件(Pelbevex.DE.ICode.ICodeProgramme)-->\n");
            foreach (ParmPluginsinfo pluginInfo in codeprogrammeList)
            {
                strXml.Append("\t\t\t" + pluginInfo.ToXml() + "\n");
            }
            strXml.Append("\t\t</CodeProgramme>\n");

            strXml.Append("\t\t<CodeOther>\n");
            strXml.Append("\t\t\t<!--生成其它代码的插件(Pelbevex.DE.ICode.ICodeOther)-->\n");
            foreach (ParmPluginsinfo pluginInfo in codeotherList)
            {
                strXml.Append("\t\t\t" + pluginInfo.ToXml() + "\n");
            }
            strXml.Append("\t\t</CodeOther>\n");

            strXml.Append("\t</DEPlugins>\n");
            return strXml.ToString();
        }

        #endregion

        #endregion
    }
}
