/*
 * Builds data access, SQL script and program generation plugins from the current configuration
 * scheme. Each parameterless Create method first checks that DESchemes.CurrentScheme exists, then
 * reads a plugin ID from the scheme. It finds the first entry with that ID in the matching
 * DEPlugins list, takes its assembly and class names, builds constructor arguments, and passes
 * everything to CreateInstance. CreateInstance loads the DLL from the plugin folder under the
 * startup path and constructs the type. CreateCodeOther skips the scheme lookup and takes the
 * names directly from the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.Configuration;
using System.Reflection;

namespace Pelbevex.DE.Factory {
    /// <history>
    /// 2009-08-04 11:50:19 根据系统参数配置，创建对应的数据访问实例
    /// </history>
    public sealed class Factorys {

        /// <summary>
        /// 根据系统参数配置，创建对应的数据访问实例。
        /// </summary>
        /// <returns>返回当前系统所使用的数据访问实例。</returns>
        public static IDataaccess CreateDataAccess() {

#region 获取参数信息
            // The scheme is checked here because the plugin ID and the connection string are both
            // read from it further down.
            if (DESchemes.CurrentScheme == null) {
                throw new Exception("未能找到一个默认的系统配置方案。");
            }

            //数据访问类插件ID
            string dataaccessID = DESchemes.CurrentScheme.Handlers_DataAccess_PluginsID;

            ParmPluginsinfo DataaccessInfo = null;

            foreach (ParmPluginsinfo parm in DEPlugins.DataaccessList) {
                // IDs are compared after trimming, so a configured " SQL1 " matches an entry
                // "SQL1". The break keeps the first match when the list has duplicate IDs.
                if (parm.ID.Trim() == dataaccessID.Trim()) {
                    DataaccessInfo = parm;
                    break;
                }
            }

            string assemblyName = string.Empty;
            string fullClassName = string.Empty;

            // If no entry matches, both names stay empty. CreateInstance then looks for a file
            // named just ".dll" in the plugin folder and throws unless one exists.
            if (DataaccessInfo != null) {
                assemblyName = DataaccessInfo.AssemblyName;
                fullClassName = DataaccessInfo.FullClassName;
            } 

#endregion 取参数信息

            // The plugin class needs a public constructor that accepts this single connection
            // string argument, because Activator picks the constructor from the argument types.
            object[] args = { DESchemes.CurrentScheme.DataBase_ConnectionString };

            return CreateDataAccess(assemblyName, fullClassName, args);

        }

        /// <summary>
        /// 根据程序集名称、完整类型名称及实例化参数列表实例化对象。
        /// 当前的插件路径应该已在配置文件中指定。
        /// </summary>
        /// <param name="assemblyName">程序集名称</param>
        /// <param name="fullClassName">类型实名称</param>
        /// <param name="args">实例化参数列表</param>
        /// <returns>返回实例化后的对象</returns>
        public static IDataaccess CreateDataAccess(string assemblyName,string fullClassName,object[] args) {
            // The cast throws InvalidCastException if the loaded type does not implement
            // IDataaccess.
            return (IDataaccess)CreateInstance(assemblyName, fullClassName, args);
        }

        /// <summary>
        /// 根据系统参数配置，创建对应的插件和对象化SQL脚本接口
        /// </summary>
        /// <param name="plugIDataaccess">数据访问实例</param>
        /// <returns>返回当前系统所使用的插件和对象化SQL脚本接口</returns>
        public static ICodeSqlscript CreateCodeSqlscript(IDataaccess plugIDataaccess) {

#region 获取参数信息
            if (DESchemes.CurrentScheme == null) {
                throw new Exception("未能找到一个默认的系统配置方案。");
            }

            //插件和对象化SQL脚本接口类所使用的插件ID
            string codesqlscriptID = DESchemes.CurrentScheme.Handlers_CodeSQLScript_PluginsID;

            ParmPluginsinfo CodesqlscriptInfo = null;

            foreach (ParmPluginsinfo parm in DEPlugins.CodesqlscriptList) {
                if (parm.ID.Trim() == codesqlscriptID.Trim()) {
                    CodesqlscriptInfo = parm;
                    break;
                }
            }

            string assemblyName = string.Empty;
            string fullClassName = string.Empty;

            if (CodesqlscriptInfo != null) {
                assemblyName = CodesqlscriptInfo.AssemblyName;
                fullClassName = CodesqlscriptInfo.FullClassName;
            }

#endregion 取参数信息

            // The order here (data access instance, caption, version) must match the plugin
            // constructor's parameter order.
            object[] args = { plugIDataaccess , ConfigManager.Caption , ConfigManager.Version};

            return (ICodeSqlscript)CreateInstance(assemblyName, fullClassName, args);

        }

        /// <summary>
        /// 根据系统参数配置，创建对应的对象化程序生成接口
        /// </summary>
        /// <returns>返回当前系统所使用的对象化程序生成接口</returns>
        public static ICodeProgramme CreateCodeProgramme() {

#region 获取参数信息
            if (DESchemes.CurrentScheme == null) {
                throw new Exception("未能找到一个默认的系统配置方案。");
            }

            //对象化程序生成接口类所使用的插件ID
            string codeprogrammeID = DESchemes.CurrentScheme.Handlers_CodeProgramme_PluginsID;

            ParmPluginsinfo Codeprogrammeinfo = null;

            foreach (ParmPluginsinfo parm in DEPlugins.CodeprogrammeList) {
                if (parm.ID.Trim() == codeprogrammeID.Trim()) {
                    Codeprogrammeinfo = parm;
                    break;
                }
            }

            string assemblyName = string.Empty;
            string fullClassName = string.Empty;

            if (Codeprogrammeinfo != null) {
                assemblyName = Codeprogrammeinfo.AssemblyName;
                fullClassName = Codeprogrammeinfo.FullClassName;
            } 

#endregion 取参数信息
            // Program generation plugins get only the caption and the version, with no data access
            // instance.
            object[] args = { ConfigManager.Caption, ConfigManager.Version };
            return CreateCodeProgramme(assemblyName, fullClassName, args);

        }

        /// <summary>
        /// 根据程序集名称、完整类型名称及实例化参数列表实例化对象。
        /// 当前的插件路径应该已在配置文件中指定。
        /// </summary>
        /// <param name="assemblyName">程序集名称</param>
        /// <param name="fullClassName">类型实名称</param>
        /// <param name="args">实例化参数列表</param>
        /// <returns>返回实例化后的对象</returns>
        public static ICodeProgramme CreateCodeProgramme(string assemblyName, string fullClassName, object[] args) {
            return (ICodeProgramme)CreateInstance(assemblyName, fullClassName, args);
        }

        /// <summary>
        /// 根据程序集名称、完整类型名称实例化其他对象
        /// </summary>
        /// <param name="assemblyName">程序集名称</param>
        /// <param name="fullClassName">类型实名称</param>
        /// <returns>返回实例化后的对象</returns>
        public static ICodeOther CreateCodeOther(string assemblyName, string fullClassName) {

            // Shares the caption and version argument list with program generation plugins, so
            // ICodeOther types need the same two-argument constructor.
            object[] args = { ConfigManager.Caption, ConfigManager.Version };
            return (ICodeOther)CreateInstance(assemblyName, fullClassName, args);

        }

        /// <summary>
        /// 根据程序集名称、完整类型名称及实例化参数列表实例化对象。
        /// 当前的插件路径应该已在配置文件中指定。
        /// </summary>
        /// <param name="assemblyName">程序集名称</param>
        /// <param name="fullClassName">类型实名称</param>
        /// <param name="args">实例化参数列表</param>
        /// <returns>返回实例化后的对象</returns>
        public static object CreateInstance(string assemblyName,string fullClassName,object[] args) {

            // With PluginPath "Plugins" and assemblyName "X", this gives startup
            // folder\Plugins\X.dll. If PluginPath is an absolute path, Path.Combine discards the
            // startup folder.
            string assemblyPath = Path.Combine(Application.StartupPath, ConfigManager.PluginPath, assemblyName + ".dll");

            if (!File.Exists(assemblyPath)) {
                throw new Exception("未能找到插件「" + assemblyPath + "」");
            }

            // LoadFile loads the assembly from this exact path and needs the absolute path built
            // above.
            Assembly assembly = Assembly.LoadFile(assemblyPath);
            // GetType returns null when fullClassName is not found in the assembly. The Activator
            // call below then throws an ArgumentNullException rather than a clearer error.
            Type t = assembly.GetType(fullClassName);
            object instance = null;

            // A null args array selects the parameterless constructor, while an array selects a
            // constructor matching the runtime types of its elements.
            if (args == null) {
                instance = Activator.CreateInstance(t);
            } else {
                instance = Activator.CreateInstance(t, args);
            }

            return instance;

        }

    }

}
