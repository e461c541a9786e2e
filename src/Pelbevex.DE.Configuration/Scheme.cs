/*
 * Describes one configuration scheme: its name, its database connection, the IDs of the plugins it
 * uses, and three keyed lists of namespaces, project paths and naming rules. DESchemes keeps these
 * objects in its list and uses IsDefault together with IsLegal to pick the current scheme.
 * Projectpath, Namespace and NamingRules read the keyed lists through Utility.GetSortedListValue.
 * ToXml turns the scheme into a Scheme element that DESchemes.ToXml collects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelbevex.DE.Common;

namespace Pelbevex.DE.Configuration
{
    /// <summary>
    /// 配置方案类
    /// </summary>
    public class Scheme
    {
        /// <summary>
        /// Every field starts empty or false, so a new Scheme fails IsLegal until its name, the
        /// three handler IDs and the connection string are set.
        /// </summary>
        public Scheme() { }

        private string name = "";
        /// <summary>
        /// 方案名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// DESchemes.SetDefault and AddScheme clear this flag on the other schemes before setting
        /// it; setting it here directly does not.
        /// </summary>
        private bool isDefault = false;
        /// <summary>
        /// 是否默认配置方案
        /// </summary>
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        private bool enableCaching = false;
        /// <summary>
        /// 是否启用默认缓存
        /// </summary>
        public bool EnableCaching
        {
            get { return enableCaching; }
            set { enableCaching = value; }
        }

        private bool bllAbstract = false;
        /// <summary>
        /// 是否为抽象类（所有模块）
        /// </summary>
        public bool BLLAbstract
        {
            get { return bllAbstract; }
            set { bllAbstract = value; }
        }


        private string commonNamespace = string.Empty;
        /// <summary>
        /// 公共工具类方法空间
        /// </summary>
        public string CommonNamespace
        {
            get { return commonNamespace; }
            set { commonNamespace = value; }
        }

        /// <summary>
        /// IsLegal only checks that this is non-blank; its contents are not parsed here.
        /// </summary>
        private string dataBase_ConnectionString = "";
        /// <summary>
        /// 数据源连接字符串
        /// </summary>
        public string DataBase_ConnectionString
        {
            get { return dataBase_ConnectionString; }
            set { dataBase_ConnectionString = value; }
        }

        private string handlers_DataAccess_PluginsID = string.Empty;
        /// <summary>
        /// 数据访问处理程序的编号
        /// </summary>
        public string Handlers_DataAccess_PluginsID
        {
            get { return handlers_DataAccess_PluginsID; }
            set { handlers_DataAccess_PluginsID = value; }
        }

        private string handlers_CodeSQLScript_PluginsID = string.Empty;
        /// <summary>
        /// SQL脚本生成处理程序的编号
        /// </summary>
        public string Handlers_CodeSQLScript_PluginsID
        {
            get { return handlers_CodeSQLScript_PluginsID; }
            set { handlers_CodeSQLScript_PluginsID = value; }
        }

        private string handlers_CodeProgramme_PluginsID = string.Empty;
        /// <summary>
        /// 程序代码生成处理程序的编号
        /// </summary>
        public string Handlers_CodeProgramme_PluginsID
        {
            get { return handlers_CodeProgramme_PluginsID; }
            set { handlers_CodeProgramme_PluginsID = value; }
        }

        private string remark_Description = "";
        /// <summary>
        /// 描述信息
        /// </summary>
        public string Remark_Description
        {
            get { return remark_Description; }
            set { remark_Description = value; }
        }

        private string remark_Applicability_Database = "";
        /// <summary>
        /// 适用的数据库平台
        /// </summary>
        public string Remark_Applicability_Database
        {
            get { return remark_Applicability_Database; }
            set { remark_Applicability_Database = value; }
        }

        private string remark_Applicability_Programme = "";
        /// <summary>
        /// 适用的程序平台
        /// </summary>
        public string Remark_Applicability_Programme
        {
            get { return remark_Applicability_Programme; }
            set { remark_Applicability_Programme = value; }
        }

        private string remark_Applicability_DesignMode = "";
        /// <summary>
        /// 适用的设计模式
        /// </summary>
        public string Remark_Applicability_DesignMode
        {
            get { return remark_Applicability_DesignMode; }
            set { remark_Applicability_DesignMode = value; }
        }

        /// <summary>
        /// SortedList keeps its keys ordered by the default string comparer, so ToXml writes
        /// entries in key order, not insertion order. The setter replaces the whole list, and a
        /// null list makes ToXml throw.
        /// </summary>
        private SortedList<string, string> namespaceList = new SortedList<string, string>();
        /// <summary>
        /// 各代码类型之所在空间
        /// </summary>
        public SortedList<string, string> NamespaceList
        {
            get { return namespaceList; }
            set { namespaceList = value; }
        }

        private SortedList<string, string> projectpathList = new SortedList<string, string>();
        /// <summary>
        /// 各代码类型的存放路径
        /// </summary>
        public SortedList<string, string> ProjectpathList
        {
            get { return projectpathList; }
            set { projectpathList = value; }
        }

        private SortedList<string, string> namingrulesList = new SortedList<string, string>();
        /// <summary>
        /// 命名规则
        /// </summary>
        public SortedList<string, string> NamingrulesList
        {
            get { return namingrulesList; }
            set { namingrulesList = value; }
        }

        private string tableTagPrefix = string.Empty;
        /// <summary>
        /// 数据表前缀
        /// </summary>
        public string TableTagPrefix
        {
            get { return tableTagPrefix; }
            set { tableTagPrefix = value; }
        }

        /// <summary>
        /// 本方案是否合法
        /// </summary>
        public bool IsLegal
        {
            get
            {
                // Requires a non-blank name, all three handler plugin IDs and a connection string;
                // caching, namespaces, paths, naming rules, prefix and remarks are optional. For
                // example, a scheme whose CodeSQLScript ID is blank is not legal, so CurrentScheme
                // skips it even when it is the default.
                if (name.Trim().Length == 0)
                {
                    return false;
                }
                if (handlers_DataAccess_PluginsID.Trim().Length == 0)
                {
                    return false;
                }
                if (handlers_CodeSQLScript_PluginsID.Trim().Length == 0)
                {
                    return false;
                }
                if (handlers_CodeProgramme_PluginsID.Trim().Length == 0)
                {
                    return false;
                }
                if (DataBase_ConnectionString.Trim().Length == 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 取出SortedList中指定名值的值,若没有匹配项系统将返回空字符串
        /// </summary>
        /// <param name="key">名</param>
        /// <returns></returns>
        public string Projectpath(string key)
        {
            // The three lookups share one helper and differ only in the list they pass.
            return Utility.GetSortedListValue(key, projectpathList);
        }

        /// <summary>
        /// 取出SortedList中指定名值的值,若没有匹配项系统将返回空字符串
        /// </summary>
        /// <param name="key">名</param>
        /// <returns></returns>
        public string Namespace(string key)
        {
            return Utility.GetSortedListValue(key, namespaceList);
        }

        /// <summary>
        /// 取出SortedList中指定名值的值,若没有匹配项系统将返回空字符串
        /// </summary>
        /// <param name="key">名</param>
        /// <returns></returns>
        public string NamingRules(string key)
        {
            return Utility.GetSortedListValue(key, namingrulesList);
        }

        public override string ToString()
        {
            // String conversion, including concatenation, shows the scheme by its name.
            return name;
        }

        #region XML相关

        public string ToXml()
        {
            StringBuilder strXml = new StringBuilder();
            // Text values go through Utility.XMLDataTransferred before being placed in attributes,
            // while the plugin IDs and the keyed lists' keys are written as they are.
            // bool.ToString writes True or False, as in default="True".
            strXml.Append("<Scheme name=\"" + Utility.XMLDataTransferred(name) + "\" default=\"" + isDefault.ToString() + "\">");
            strXml.Append("<Database ConnectionString=\"" + Utility.XMLDataTransferred(dataBase_ConnectionString) + "\" />");
            // The Caching element carries commonNamespace in its FullClass attribute.
            strXml.Append("<Caching Enabled=\"" + enableCaching.ToString() + "\" FullClass=\"" + Utility.XMLDataTransferred(commonNamespace) + "\" />");
            strXml.Append("<BLLAbstract Enabled=\"" + bllAbstract.ToString() + "\" />");
            strXml.Append("<TableTagPrefix Value=\"" + Utility.XMLDataTransferred(tableTagPrefix) + "\" />");
            // Handlers nests the three plugin IDs as PluginsID attributes on DataAccess,
            // CodeSQLScript and CodeProgramme elements.
            strXml.Append("<Handlers>");
            strXml.Append("<DataAccess PluginsID=\"" + handlers_DataAccess_PluginsID.ToString() + "\"/>");
            strXml.Append("<CodeSQLScript PluginsID=\"" + handlers_CodeSQLScript_PluginsID.ToString() + "\"/>");
            strXml.Append("<CodeProgramme PluginsID=\"" + handlers_CodeProgramme_PluginsID.ToString() + "\"/>");
            strXml.Append("</Handlers>");
            // Each keyed list becomes a container element with one add element per pair, as in
            // <add key="k" value="v"/>.
            strXml.Append("<Namespace>");
            foreach (string _key in namespaceList.Keys)
            {
                strXml.Append("<add key=\"" + _key + "\" value=\"" + Utility.XMLDataTransferred(namespaceList[_key]) + "\"/>");
            }
            strXml.Append("</Namespace>");
            strXml.Append("<ProjectPath>");
            foreach (string _key in projectpathList.Keys)
            {
                strXml.Append("<add key=\"" + _key + "\" value=\"" + Utility.XMLDataTransferred(projectpathList[_key]) + "\"/>");
            }
            strXml.Append("</ProjectPath>");
            strXml.Append("<NamingRules>");
            foreach (string _key in namingrulesList.Keys)
            {
                strXml.Append("<add key=\"" + _key + "\" value=\"" + Utility.XMLDataTransferred(namingrulesList[_key]) + "\"/>");
            }
            strXml.Append("</NamingRules>");
            strXml.Append("<Remark>");
            strXml.Append("<Description description=\"" + Utility.XMLDataTransferred(remark_Description) + "\" />");
            strXml.Append("</Remark>");
            strXml.Append("</Scheme>");

            // The result has no line breaks; DESchemes.ToXml indents each scheme and adds the
            // newline.
            return strXml.ToString();
        }

        #endregion
    }
}
