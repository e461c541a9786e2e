/*
 * Plugin kinds numbered 0 to 3; CodeSQLScript is an alias with CodeSqlscript's value 2.
 */
namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 插件类型
    /// </summary>
    public enum PluginTypes
    {
        DataAccess = 0,
        CodeProgramme,
        CodeSqlscript,
        CodeOther,
        CodeSQLScript = CodeSqlscript
    }
}
