/*
 * Object kinds for the member list: None is 0 and Table through Function are 1 to 4, with the
 * lowercase names as aliases.
 */
namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 成员列表所显示的对象类型
    /// </summary>
    public enum MemberTypes
    {
        None = 0,
        Table,
        Procedure,
        View,
        Function,
        table = Table,
        storeProcedure = Procedure,
        view = View,
        function = Function
    }
}
