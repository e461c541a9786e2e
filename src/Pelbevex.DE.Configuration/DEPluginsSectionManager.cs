/*
 * Reads the DEPlugins configuration section into the static lists of DEPlugins. The configuration
 * system calls Create when the section is requested, as ConfigManager's static constructor does.
 * Create empties all four lists, then LoadAllPlugins walks the Dataaccess, CodeProgramme,
 * CodeSqlscript and CodeOther child elements and turns each add element into a ParmPluginsinfo
 * appended to the matching list. The handler returns null, so the loaded data lives only in
 * DEPlugins. Any failure while loading is rethrown wrapped in one exception.
 */
using System;
using System.Configuration;
using System.Xml;
using Pelbevex.DE.Common;

namespace Pelbevex.DE.Configuration
{
    /// <summary>
    /// 系统插件配置节点处理程序
    /// </summary>
    public class DEPluginsSectionManager : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler 成员

        /// <summary>
        /// parent and configContext are not used; only the section node is read.
        /// </summary>
        public Object Create(Object parent, Object configContext, XmlNode section)
        {
            try
            {
                //区段每求取一次就处理一次（Mono 不缓存处理程序的结果）：列表只含区段中的插件
                DEPlugins.DataaccessList.Clear();
                DEPlugins.CodeprogrammeList.Clear();
                DEPlugins.CodesqlscriptList.Clear();
                DEPlugins.CodeotherList.Clear();
                // If loading fails partway, the lists keep whatever entries were added before the
                // failure, since they were cleared first and are not restored.
                LoadAllPlugins(section);
            }
            catch (Exception e)
            {
                // The original exception is kept as InnerException, so the cause, for example a
                // missing id attribute, stays visible.
                throw new Exception("载入系统插件时发生错误", e);
            }
            // Callers read the DEPlugins lists, not the value GetSection returns.
            return null;
        }

        /// <summary>
        /// 载入所有插件
        /// </summary>
        /// <param name="section"></param>
        private static void LoadAllPlugins(XmlNode section)
        {
            // These locals are reused for every entry in every group.
            string id = string.Empty;
            string type = string.Empty;
            string name = string.Empty;
            string copyright = string.Empty;
            string description = string.Empty;
            string version = string.Empty;
            string author = string.Empty;
            string webPage = string.Empty;
            XmlNode node = null;
            ParmPluginsinfo parmPInfo = null;

            //载入数据访问插件
            node = section.SelectSingleNode("Dataaccess");
            // SelectSingleNode with a bare name finds the first direct child element with that
            // name. A missing group is skipped and its list stays empty.
            if (node != null)
            {
                // Children are visited in document order, so list order follows the file. Anything
                // not named add, such as the comments ToXml writes, is skipped.
                foreach (XmlNode tempNode in node.ChildNodes)
                {
                    if (tempNode.Name.Trim() == "add")
                    {
                        // Resetting the optional fields for each entry stops values from the
                        // previous add element leaking into one that omits an attribute.
                        name = copyright = description = version = author = webPage = string.Empty;
                        // id and type are required. If either attribute is missing, the indexer
                        // returns null, .Value throws NullReferenceException and Create wraps it.
                        // Unlike the optional attributes, these two are only trimmed.
                        id = tempNode.Attributes["id"].Value.Trim();
                        type = tempNode.Attributes["type"].Value.Trim();
                        // Each optional attribute is trimmed and then passed through
                        // Utility.XMLDataRevivification before use.
                        if (tempNode.Attributes["name"] != null)
                        {
                            name = tempNode.Attributes["name"].Value.Trim();
                            name = Utility.XMLDataRevivification(name);
                        }
                        if (tempNode.Attributes["copyright"] != null)
                        {
                            copyright = tempNode.Attributes["copyright"].Value.Trim();
                            copyright = Utility.XMLDataRevivification(copyright);
                        }
                        if (tempNode.Attributes["description"] != null)
                        {
                            description = tempNode.Attributes["description"].Value.Trim();
                            description = Utility.XMLDataRevivification(description);
                        }
                        if (tempNode.Attributes["version"] != null)
                        {
                            version = tempNode.Attributes["version"].Value.Trim();
                            version = Utility.XMLDataRevivification(version);
                        }
                        if (tempNode.Attributes["author"] != null)
                        {
                            author = tempNode.Attributes["author"].Value.Trim();
                            author = Utility.XMLDataRevivification(author);
                        }
                        if (tempNode.Attributes["webpage"] != null)
                        {
                            webPage = tempNode.Attributes["webpage"].Value.Trim();
                            webPage = Utility.XMLDataRevivification(webPage);
                        }
                        // type is split on commas:
                        // "Pelbevex.DE.DataaccessDAL.DALSqlserver2000,DE.DataaccessDAL" gives
                        // "Pelbevex.DE.DataaccessDAL.DALSqlserver2000" and "DE.DataaccessDAL" as
                        // the last two arguments. A type with no comma throws
                        // IndexOutOfRangeException, and any parts after the second are dropped. In
                        // the argument order, webPage comes before description.
                        parmPInfo = new ParmPluginsinfo(
                            id,
                            name,
                            copyright,
                            version,
                            author,
                            webPage,
                            description,
                            type.Split(new char[] { ',' })[0].Trim(),
                            type.Split(new char[] { ',' })[1].Trim());
                        // No duplicate check is made: every add element becomes its own entry,
                        // even when its id repeats.
                        DEPlugins.DataaccessList.Add(parmPInfo);
                    }
                }
            }

            //载入生成主程序代码的插件
            node = section.SelectSingleNode("CodeProgramme");
            // The CodeProgramme group follows the same rules as Dataaccess; only the target list
            // differs.
            if (node != null)
            {
                foreach (XmlNode tempNode in node.ChildNodes)
                {
                    if (tempNode.Name.Trim() == "add")
                    {
                        name = copyright = description = version = author = webPage = string.Empty;
                        id = tempNode.Attributes["id"].Value.Trim();
                        type = tempNode.Attributes["type"].Value.Trim();
                        if (tempNode.Attributes["name"] != null)
                        {
                            name = tempNode.Attributes["name"].Value.Trim();
                            name = Utility.XMLDataRevivification(name);
                        }
                        if (tempNode.Attributes["copyright"] != null)
                        {
                            copyright = tempNode.Attributes["copyright"].Value.Trim();
                            copyright = Utility.XMLDataRevivification(copyright);
                        }
                        if (tempNode.Attributes["description"] != null)
                        {
                            description = tempNode.Attributes["description"].Value.Trim();
                            description = Utility.XMLDataRevivification(description);
                        }
                        if (tempNode.Attributes["version"] != null)
                        {
                            version = tempNode.Attributes["version"].Value.Trim();
                            version = Utility.XMLDataRevivification(version);
                        }
                        if (tempNode.Attributes["author"] != null)
                        {
                            author = tempNode.Attributes["author"].Value.Trim();
                            author = Utility.XMLDataRevivification(author);
                        }
                        if (tempNode.Attributes["webpage"] != null)
                        {
                            webPage = tempNode.Attributes["webpage"].Value.Trim();
                            webPage = Utility.XMLDataRevivification(webPage);
                        }
                        // As in every group, one entry whose type has fewer than two
                        // comma-separated parts aborts the whole section, including groups not yet
                        // read.
                        parmPInfo = new ParmPluginsinfo(
                            id,
                            name,
                            copyright,
                            version,
                            author,
                            webPage,
                            description,
                            type.Split(new char[] { ',' })[0].Trim(),
                            type.Split(new char[] { ',' })[1].Trim());
                        // These entries go to CodeprogrammeList, which DEPlugins.ToXml writes back
                        // under CodeProgramme.
                        DEPlugins.CodeprogrammeList.Add(parmPInfo);
                    }
                }
            }

            //载入生成SQL脚本插件
            node = section.SelectSingleNode("CodeSqlscript");
            // Element names must match exactly, including case, because XPath names are
            // case-sensitive; a group spelled CodeSQLScript would be skipped.
            if (node != null)
            {
                foreach (XmlNode tempNode in node.ChildNodes)
                {
                    if (tempNode.Name.Trim() == "add")
                    {
                        name = copyright = description = version = author = webPage = string.Empty;
                        id = tempNode.Attributes["id"].Value.Trim();
                        type = tempNode.Attributes["type"].Value.Trim();
                        if (tempNode.Attributes["name"] != null)
                        {
                            name = tempNode.Attributes["name"].Value.Trim();
                            name = Utility.XMLDataRevivification(name);
                        }
                        if (tempNode.Attributes["copyright"] != null)
                        {
                            copyright = tempNode.Attributes["copyright"].Value.Trim();
                            copyright = Utility.XMLDataRevivification(copyright);
                        }
                        if (tempNode.Attributes["description"] != null)
                        {
                            description = tempNode.Attributes["description"].Value.Trim();
                            description = Utility.XMLDataRevivification(description);
                        }
                        if (tempNode.Attributes["version"] != null)
                        {
                            version = tempNode.Attributes["version"].Value.Trim();
                            version = Utility.XMLDataRevivification(version);
                        }
                        if (tempNode.Attributes["author"] != null)
                        {
                            author = tempNode.Attributes["author"].Value.Trim();
                            author = Utility.XMLDataRevivification(author);
                        }
                        if (tempNode.Attributes["webpage"] != null)
                        {
                            webPage = tempNode.Attributes["webpage"].Value.Trim();
                            webPage = Utility.XMLDataRevivification(webPage);
                        }
                        parmPInfo = new ParmPluginsinfo(
                            id,
                            name,
                            copyright,
                            version,
                            author,
                            webPage,
                            description,
                            type.Split(new char[] { ',' })[0].Trim(),
                            type.Split(new char[] { ',' })[1].Trim());
                        // These entries go to CodesqlscriptList.
                        DEPlugins.CodesqlscriptList.Add(parmPInfo);
                    }
                }
            }

            //载入生成其它代码的插件
            node = section.SelectSingleNode("CodeOther");
            // These CodeOther entries are the ones DEPlugins.GetCodeOtherPluginInfo searches by
            // id.
            if (node != null)
            {
                foreach (XmlNode tempNode in node.ChildNodes)
                {
                    if (tempNode.Name.Trim() == "add")
                    {
                        name = copyright = description = version = author = webPage = string.Empty;
                        id = tempNode.Attributes["id"].Value.Trim();
                        // Attribute names are case-sensitive as well, so webpage must be lower
                        // case. Attributes other than the eight read here are ignored.
                        type = tempNode.Attributes["type"].Value.Trim();
                        if (tempNode.Attributes["name"] != null)
                        {
                            name = tempNode.Attributes["name"].Value.Trim();
                            name = Utility.XMLDataRevivification(name);
                        }
                        if (tempNode.Attributes["copyright"] != null)
                        {
                            copyright = tempNode.Attributes["copyright"].Value.Trim();
                            copyright = Utility.XMLDataRevivification(copyright);
                        }
                        if (tempNode.Attributes["description"] != null)
                        {
                            description = tempNode.Attributes["description"].Value.Trim();
                            description = Utility.XMLDataRevivification(description);
                        }
                        if (tempNode.Attributes["version"] != null)
                        {
                            version = tempNode.Attributes["version"].Value.Trim();
                            version = Utility.XMLDataRevivification(version);
                        }
                        if (tempNode.Attributes["author"] != null)
                        {
                            author = tempNode.Attributes["author"].Value.Trim();
                            author = Utility.XMLDataRevivification(author);
                        }
                        if (tempNode.Attributes["webpage"] != null)
                        {
                            webPage = tempNode.Attributes["webpage"].Value.Trim();
                            webPage = Utility.XMLDataRevivification(webPage);
                        }
                        parmPInfo = new ParmPluginsinfo(
                            id,
                            name,
                            copyright,
                            version,
                            author,
                            webPage,
                            description,
                            type.Split(new char[] { ',' })[0].Trim(),
                            type.Split(new char[] { ',' })[1].Trim());
                        // If ids repeat in this group, GetCodeOtherPluginInfo returns the first
                        // one added.
                        DEPlugins.CodeotherList.Add(parmPInfo);
                    }
                }
            }
        }

        #endregion
    }
}
