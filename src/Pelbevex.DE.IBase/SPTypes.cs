/*
 * Stored-procedure kinds: Insert through UpdateByPrimary are 0–7 and have name patterns in
 * BIUtility, the Prefix_* kinds are 8–11, and None is 12.
 */
namespace Pelbevex.DE.IBase
{
    public enum SPTypes
    {
        Insert = 0,
        Update,
        Delete,
        Select,
        SelectByPrimary,
        SelectPaging,
        DeleteByPrimary,
        UpdateByPrimary,
        Prefix_Sel,
        Prefix_Ins,
        Prefix_Del,
        Prefix_Upd,
        None =12
    }
}
