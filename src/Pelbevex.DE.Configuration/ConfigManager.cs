/*
 * Holds the application's global settings as static state and writes changes back to configuration
 * files. The static constructor makes the configuration system load the DESchemes and DEPlugins
 * sections through their registered handlers. It then reads appSettings into cached fields, using
 * defaults where values are missing. SaveAppSettings rewrites one appSettings entry in the
 * executable's configuration and updates the matching cached field. SaveDESchemes and
 * SaveDEPlugins serialize the shared scheme and plugin lists, put that XML in place of the old
 * section in the file given to InitConfig, and then raise the matching change event; InitConfig
 * must be called before either save.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Pelbevex.DE.Common;

namespace Pelbevex.DE.Configuration
{
    public class ConfigManager
    {
        /// <summary>
        /// Runs once, before the first use of any static member, so every property below already
        /// reflects the loaded configuration. The GetSection calls are made only for their side
        /// effect of running each section's handler, which for DEPlugins refills the lists in
        /// DEPlugins; the returned objects are discarded. If anything here throws, the runtime
        /// reports it as a TypeInitializationException and the class stays unusable.
        /// </summary>
        static ConfigManager()
        {
            //在此处添加任何区段配置以便在程序中使用（由配置系统创建各区段的处理程序并载入一次）
            ConfigurationManager.GetSection("DESchemes");
            ConfigurationManager.GetSection("DEPlugins");
            AppSettingsReader();
        }

        #region 配置项

        /// <summary>
        /// 有关配置信息在 Configuration.AppSettings 部分中的名称
        /// </summary>
        public const string AppSettingsKey_PaintStyle = "PaintStyle";
        /// <summary>
        /// 有关配置信息在 Configuration.AppSettings 部分中的名称
        /// </summary>
        public const string AppSettingsKey_PluginPath = "PluginPath";
        /// <summary>
        /// 有关配置信息在 Configuration.AppSettings 部分中的名称
        /// </summary>
        public const string AppSettingsKey_UpgraderMode = "UpgraderMode";

        /// <summary>
        /// 应用程序配置文件（Xml格式）的路径
        /// </summary>
        private static string configPath = "";
        /// <summary>
        /// 应用程序配置文件（Xml格式）的路径
        /// </summary>
        public static string ConfigPath
        {
            get { return configPath; }
        }

        /// <summary>
        /// 应用程序插件DLL文件所在路径
        /// </summary>
        private static string pluginPath = string.Empty;
        /// <summary>
        /// 应用程序插件DLL文件所在路径
        /// </summary>
        public static string PluginPath
        {
            get { return pluginPath; }
        }

        private static string paintStyle = "";
        public static string PaintStyle
        {
            get { return paintStyle; }
            set
            {
                // Compared after trimming and lowercasing, so changing only the case or the
                // surrounding spaces writes nothing and keeps the old spelling. value must not be
                // null, since Trim is called on it.
                if (paintStyle.Trim().ToLower() != value.Trim().ToLower())
                {
                    paintStyle = value;
                    SaveAppSettings(AppSettingsKey_PaintStyle, value);
                }
            }
        }

        private static DateTime overTime = new DateTime(2007, 6, 20);

        /// <summary>
        /// 允许使用的最后期限
        /// </summary>
        public static DateTime OverTime
        {
            get { return overTime; }
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public static string Caption
        {
            get { return ".net项目开发工具"; }
        }

        /// <summary>
        /// 项目版本号
        /// </summary>
        public static string Version
        {
            get { return "V2.2.0.3"; }
        }

        private static UpgraderModes upgraderMode = UpgraderModes.Auto;
        public static UpgraderModes UpgraderMode
        {
            get { return upgraderMode; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 修改 &lt;appSettings&gt; 部分指定配置项的值
        /// </summary>
        public static void SaveAppSettings(string key, string value)
        {
            // Removing and then re-adding the key replaces the entry in the executable's own
            // configuration file, and also covers a key that was not there yet;
            // ConfigurationSaveMode.Modified writes only what changed.
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);

            // The cached field is matched on the trimmed key, while the file was written with the
            // key as passed. The file is saved before Enum.Parse runs, so an UpgraderMode name
            // that matches no member is still stored, while the parse throws ArgumentException and
            // upgraderMode keeps its old value.
            key = key.Trim();
            if (key == AppSettingsKey_PaintStyle)
            {
                paintStyle = value;
            }
            else if (key == AppSettingsKey_PluginPath)
            {
                pluginPath = value;
            }
            else if (key == AppSettingsKey_UpgraderMode)
            {
                upgraderMode = (UpgraderModes)Enum.Parse(typeof(UpgraderModes), value, true);
            }
        }

        /// <summary>
        /// 获取 &lt;appSettings&gt; 部分指定配置项的值
        /// </summary>
        public static string GetAppSettings(string key)
        {
            return System.Configuration.ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        /// <param name="_configPath"></param>
        public static void InitConfig(string _configPath)
        {
            // The path is not checked here, so an empty or missing path only shows up as an
            // exception on the next SaveDESchemes or SaveDEPlugins.
            configPath = _configPath;
        }

        /// <summary>
        /// 设置DESchemes区块配置
        /// </summary>
        public static void SaveDESchemes()
        {
            // The file is written before the event fires, so SchemeChanged handlers see the saved
            // state.
            CreateXmlNode("DESchemes", DESchemes.ToXml());
            DESchemes.Changed();
        }

        /// <summary>
        /// 设置DEPlugins区块配置
        /// </summary>
        public static void SaveDEPlugins()
        {
            CreateXmlNode("DEPlugins", DEPlugins.ToXml());
            DEPlugins.Plugin_CodeOther_Changed();
        }

        /// <summary> 
        /// 解析 appSettings 部分
        /// </summary>
        private static void AppSettingsReader()
        { 
                // A missing or blank PaintStyle falls back to a fixed default skin string.
                if (ConfigurationManager.AppSettings[AppSettingsKey_PaintStyle] != null)
                {
                    paintStyle = ConfigurationManager.AppSettings[AppSettingsKey_PaintStyle];
                }
                if (paintStyle.Trim().Length == 0)
                {
                    paintStyle = "Skin: Money Twins";
                }
                 
                if (ConfigurationManager.AppSettings[AppSettingsKey_PluginPath] != null)
                {
                    pluginPath = ConfigurationManager.AppSettings[AppSettingsKey_PluginPath].Trim();
                }
                if (pluginPath.Trim().Length == 0)
                {
                    pluginPath = "Plug-ins";
                }
                // Only one trailing separator is removed: "Plug-ins\" becomes "Plug-ins", but
                // "Plug-ins//" becomes "Plug-ins/".
                if (pluginPath.EndsWith(@"\") || pluginPath.EndsWith("/"))
                {
                    pluginPath = pluginPath.Substring(0, pluginPath.Length - 1);
                }

                // The mode is parsed case-insensitively, so "auto" matches UpgraderModes.Auto. A
                // blank value keeps the Auto default, and an unknown name throws out of the static
                // constructor.
                if (ConfigurationManager.AppSettings[AppSettingsKey_UpgraderMode] != null)
                {
                    string strUpgraderMode = ConfigurationManager.AppSettings[AppSettingsKey_UpgraderMode].Trim();
                    if (strUpgraderMode.Trim().Length > 0)
                    {
                        upgraderMode = (UpgraderModes)Enum.Parse(typeof(UpgraderModes), strUpgraderMode, true);
                    }
                }
         
        }

        /// <summary>
        /// 创建区块名字为nodeName的配置区块（Xml节点）
        /// </summary>
        /// <param name="nodeName">区块名字（Xml节点）</param>
        /// <param name="xmlString">区块的值（Xml格式字符串）</param>
        private static void CreateXmlNode(string nodeName, string xmlString)
        {
            // Both checks run before anything is loaded, so a failed save leaves the file as it
            // was.
            if (configPath.Trim().Length == 0)
            {
                throw new Exception("未设置应用程序配置文件的路径。");
            }
            if (!File.Exists(configPath))
            {
                throw new Exception("未能找到路径为「" + configPath + "」的应用程序配置文件。");
            }

            XmlDocument xDoc = new XmlDocument();
            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver set to null, neither document resolves external DTDs or entities
            // while loading.
            xDoc.XmlResolver = null;
            xmlDoc.XmlResolver = null;
            xDoc.Load(configPath);
            // Finds the first direct child of the root with the section's name. The old section is
            // removed and a new element is appended at the end of the root, so the section moves
            // to the last position on each save.
            XmlNode newNode = xDoc.DocumentElement.SelectSingleNode(nodeName);
            xmlDoc.LoadXml(xmlString);
            XmlNode newValueNode = xmlDoc.DocumentElement;

            if (newNode != null)
            {
                xDoc.DocumentElement.RemoveChild(newNode);
            }
            newNode = xDoc.CreateElement(nodeName);
            XmlNodeClone(newValueNode, newNode, xDoc);
            xDoc.DocumentElement.AppendChild(newNode);
            xDoc.Save(configPath);
        }

        private static void XmlNodeClone(XmlNode sourceNode, XmlNode targetNode, XmlDocument xDoc)
        {
            // Rebuilds sourceNode's attributes and children inside targetNode, recursing through
            // the tree. It uses xDoc's factory methods because nodes from another XmlDocument
            // cannot be appended to xDoc directly. A child whose name contains '#', such as
            // #comment, becomes a comment holding its Value and is not descended into. Every other
            // child becomes an element with the same name and is copied recursively.
            XmlAttribute _xAttribute;
            foreach (XmlAttribute _xmlAttribute in sourceNode.Attributes)
            {
                _xAttribute = xDoc.CreateAttribute(_xmlAttribute.Name);
                _xAttribute.Value = _xmlAttribute.Value;
                targetNode.Attributes.SetNamedItem(_xAttribute);
            }

            XmlNode _xmlNode;
            foreach (XmlNode _xNode in sourceNode.ChildNodes)
            {
                _xmlNode = null;
                if (_xNode.Name.Trim().Length == 0)
                {
                    continue;
                }
                else if (_xNode.Name.Trim().IndexOf("#") >= 0)
                {
                    _xmlNode = xDoc.CreateComment(_xNode.Value);
                    targetNode.AppendChild(_xmlNode);
                    continue;
                }
                else
                {
                    _xmlNode = xDoc.CreateElement(_xNode.Name);
                    targetNode.AppendChild(_xmlNode);
                }
                XmlNodeClone(_xNode, _xmlNode, xDoc);
            }
        }

        #endregion
    }
}
