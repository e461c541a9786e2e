/*
 * Checks that the shipped configuration loads with the MariaDB scheme and its data-access plugin.
 * It then checks that saving the schemes and plugins sections and re-reading them through their
 * section handlers reproduces the same XML. The config is copied to a temp file so saving leaves
 * the shipped file unchanged. The shared scheme and plugin lists are copied before being cleared
 * and restored in finally.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;
using Pelbevex.DE.Common;
using Pelbevex.DE.Configuration;
using Xunit;

namespace DEAdjuvant.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ShippedConfigIsReadAndTheSavedSectionsReadBackTheSame()
        {
            string path = Path.GetTempFileName();
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, path, true);
            ConfigManager.InitConfig(path);
            Scheme current = DESchemes.CurrentScheme;
            Assert.Equal("MariaDB", current.Name);
            ParmPluginsinfo dal = DEPlugins.DataaccessList.Find(p => p.ID == current.Handlers_DataAccess_PluginsID);
            Assert.Equal("Pelbevex.DE.DataaccessDAL.DALMariaDB", dal.FullClassName);
            Assert.Equal("DE.DataaccessDAL", dal.AssemblyName);
            // XML captured before saving, compared against the reread lists below.
            string schemesXml = DESchemes.ToXml(), pluginsXml = DEPlugins.ToXml();

            ConfigManager.SaveDESchemes();
            ConfigManager.SaveDEPlugins();

            XmlDocument written = new XmlDocument();
            written.Load(path);
            List<Scheme> schemes = new List<Scheme>(DESchemes.SchemeList);
            List<ParmPluginsinfo>[] plugins = { DEPlugins.DataaccessList, DEPlugins.CodesqlscriptList, DEPlugins.CodeprogrammeList, DEPlugins.CodeotherList };
            // Each plugin list is copied, because the originals are cleared and refilled in place.
            List<ParmPluginsinfo>[] saved = Array.ConvertAll(plugins, l => new List<ParmPluginsinfo>(l));
            try
            {
                DESchemes.SchemeList.Clear();
                Array.ForEach(plugins, l => l.Clear());
                // The handlers are given the nodes of the file just saved, so equal XML proves the
                // round trip.
                new DESchemesSectionManager().Create(null, null, written.DocumentElement.SelectSingleNode("DESchemes"));
                new DEPluginsSectionManager().Create(null, null, written.DocumentElement.SelectSingleNode("DEPlugins"));
                Assert.Equal("MariaDB", DESchemes.CurrentScheme.Name);
                Assert.Equal(schemesXml, DESchemes.ToXml());
                Assert.Equal(pluginsXml, DEPlugins.ToXml());

                //同名方案不允许覆盖：产生异常，当前方案不变
                Scheme same = new Scheme();
                // The name differs from the existing one only in letter case, yet adding it must
                // throw, so names are matched ignoring case.
                same.Name = "mariadb";
                Assert.Throws<DEException>(() => DESchemes.AddScheme(same, false, true));
                Assert.Equal("MariaDB", DESchemes.CurrentScheme.Name);
            }
            finally
            {
                DESchemes.SchemeList.Clear();
                DESchemes.SchemeList.AddRange(schemes);
                for (int i = 0; i < plugins.Length; i++) { plugins[i].Clear(); plugins[i].AddRange(saved[i]); }
                File.Delete(path);
            }

            //新启动的程序中，配置系统先求取插件区段（而不是 ConfigManager）时，插件只载入一次
            Assert.Equal(1, SettingsTests.NextStart(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, ReadPluginsSectionFirst, "Dataaccess"));
        }

        private static void ReadPluginsSectionFirst()
        {
            // The plugins section is requested before anything on ConfigManager is touched.
            // ConfigManager is then used, and the plugin count is stored under Dataaccess for the
            // caller.
            ConfigurationManager.GetSection("DEPlugins");
            string pluginPath = ConfigManager.PluginPath;   //随后 ConfigManager 载入配置
            AppDomain.CurrentDomain.SetData("Dataaccess", DEPlugins.DataaccessList.Count);
        }
    }
}
