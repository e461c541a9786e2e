/*
 * Lazily creates and caches, in static fields, the plugin objects the business layer works
 * through: one data access plugin, one script resource plugin, one programme resource plugin and a
 * keyed set of other code plugins. Each getter builds its instance through Factorys on first use
 * and returns the cached one afterwards. The script plugin is built from the data access plugin,
 * so asking for it creates that one first. Other plugins are looked up by ID in the cache, then in
 * the DEPlugins.CodeotherList configuration. Dispose drops the cached instances so later calls
 * create fresh ones.
 */
using System;
using System.Collections.Generic;

namespace Pelbevex.DE.BLL
{
    /// <summary>
    /// 类说明：插件管理类
    /// </summary>
    public abstract class PluginManager
    {
        /// <summary>
        /// 1.插件：数据接口访问插件类
        /// </summary>
        private static  Pelbevex.DE.IDAL.IDataaccess  plugin_Dataaccess = null;  

        /// <summary>
        /// 2.插件：代码生成插件类（脚本资源管理）
        /// </summary>
        private static Pelbevex.DE.ICode.ICodeSqlscript plugin_CodeSqlscript = null;

        /// <summary>
        /// 3.插件：代码生成插件类（方案资源管理）
        /// </summary>
        private static Pelbevex.DE.ICode.ICodeProgramme plugin_CodeProgramme = null;

        /// <summary>
        /// 4.插件：代码生成插件类（其它资源管理）
        /// </summary>
        private static SortedList<string, Pelbevex.DE.ICode.ICodeOther> plugin_CodeOtherList = new SortedList<string, Pelbevex.DE.ICode.ICodeOther>();



        /// <summary>
        /// 属性说明：1.插件：数据接口访问插件类
        /// </summary>
        public static Pelbevex.DE.IDAL.IDataaccess Plugin_Dataaccess
        {
            get
            {
                try
                {
                    if (plugin_Dataaccess == null)
                    {
                        plugin_Dataaccess = Pelbevex.DE.Factory.Factorys.CreateDataAccess();
                    }
                    return plugin_Dataaccess;
                }
                catch (Exception ex)
                {
                    // Only the failure's message is passed into the DEException; the original
                    // exception object is not handed on.
                    throw new Pelbevex.DE.Common.DEException(Pelbevex.DE.Common.DEExceptionType.数据接口访问接口IDataaccess实例化失败, ex.Message);
                }
            }
        }

        /// <summary>
        /// 属性说明：2.插件：代码生成插件类（脚本资源管理）
        /// </summary>
        public static Pelbevex.DE.ICode.ICodeSqlscript Plugin_CodeSqlscript
        {
            get
            {
                try
                {
                    if (plugin_CodeSqlscript == null)
                    {
                        // Going through the Plugin_Dataaccess property means a data access failure
                        // surfaces here and is rewrapped with the ICodeSqlscript failure type,
                        // keeping only the inner exception's message.
                        plugin_CodeSqlscript = Pelbevex.DE.Factory.Factorys.CreateCodeSqlscript(Plugin_Dataaccess);  
                    }
                    return plugin_CodeSqlscript;
                }
                catch (Exception ex)
                {
                    throw new Pelbevex.DE.Common.DEException(Pelbevex.DE.Common.DEExceptionType.代码生成器管理脚本资源插件接口ICodeSqlscript实例化失败, ex.Message);
                }
            }
        }

        /// <summary>
        /// 属性说明：3.插件：代码生成插件类（方案资源管理）
        /// </summary>
        public static Pelbevex.DE.ICode.ICodeProgramme Plugin_CodeProgramme
        {
            get
            {
                try
                {
                    if (plugin_CodeProgramme == null)
                    {
                        plugin_CodeProgramme = Pelbevex.DE.Factory.Factorys.CreateCodeProgramme();
                    }
                    return plugin_CodeProgramme;
                }
                catch (Exception ex)
                {
                    throw new Pelbevex.DE.Common.DEException(Pelbevex.DE.Common.DEExceptionType.代码生成器管理工程资源插件接口ICodeProgramme实例化失败, ex.Message);
                }
            }
        }

        /// <summary>
        /// 属性说明：4.插件：代码生成插件类（其它资源管理）
        /// 方法说明：获取插件接口 ICodeOther
        /// </summary>
        public static Pelbevex.DE.ICode.ICodeOther GetPlugIn_CodeOther(string key)
        {
            Pelbevex.DE.ICode.ICodeOther iCodeOther;

            // Both sides are trimmed before comparing, so " gen" and "gen " match the same cached
            // entry.
            foreach (string pluginID in plugin_CodeOtherList.Keys)
            {
                if (pluginID.Trim() == key.Trim())
                {
                    return  plugin_CodeOtherList[pluginID];
                }
            }

            // On a cache miss the configured plugin list is searched by trimmed ID; exceptions
            // from the factory here are not wrapped in DEException.
            foreach (Pelbevex.DE.Configuration.ParmPluginsinfo pluginInfo in Pelbevex.DE.Configuration.DEPlugins.CodeotherList)
            {
                if (pluginInfo.ID.Trim() == key.Trim())
                {
                    iCodeOther = Pelbevex.DE.Factory.Factorys.CreateCodeOther(pluginInfo.AssemblyName,pluginInfo.FullClassName);
                    // The entry is stored under the caller's untrimmed key, but because lookups
                    // trim, a later call with "gen" still finds an entry stored as " gen".
                    plugin_CodeOtherList.Add(key, iCodeOther);
                    return iCodeOther;
                }
            }
            // Reached when neither the cache nor the configuration has a matching ID, so callers
            // must handle null.
            return null;
        }

        /// <summary>
        /// 方法说明：释放资源
        /// </summary>
        public static void Dispose()
        {
            // These two instances are dropped without being disposed; the next property read
            // creates new ones through the factory.
            plugin_Dataaccess = null;
            plugin_CodeSqlscript = null;

            if (plugin_CodeProgramme != null)
            {
                plugin_CodeProgramme.Dispose();
                plugin_CodeProgramme = null;

            }
            if (plugin_CodeOtherList != null)
            {
                // The list is cleared rather than replaced, and its plugins are not disposed here;
                // the next GetPlugIn_CodeOther call rebuilds entries from configuration.
                plugin_CodeOtherList.Clear();
            }

        }
    }
}
