/*
 * Kinds of DEException. DataRepetition is 0 and the next three members follow as 1, 2 and 3, while
 * the last three are English aliases that share those values.
 */
namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 系统异常类型
    /// </summary>
    public enum DEExceptionType
    {
        /// <summary>
        /// 数据重复
        /// </summary>
        DataRepetition = 0,
        数据接口访问接口IDataaccess实例化失败,
        代码生成器管理脚本资源插件接口ICodeSqlscript实例化失败,
        代码生成器管理工程资源插件接口ICodeProgramme实例化失败,
        /// <summary>
        /// Each alias equals the member above, so a switch cannot list both a name and its alias as
        /// cases.
        /// </summary>
        PluginForDataAccess = 数据接口访问接口IDataaccess实例化失败,
        PluginForSqlscript = 代码生成器管理脚本资源插件接口ICodeSqlscript实例化失败,
        PluginForProduceMainProgram = 代码生成器管理工程资源插件接口ICodeProgramme实例化失败
    }
}
