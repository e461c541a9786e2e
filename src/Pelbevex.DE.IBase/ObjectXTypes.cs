/*
 * Database object kinds numbered 1–4, with None set apart at 9999.
 */
namespace Pelbevex.DE.IBase
{
    public enum ObjectXTypes
    {
        Procedure=1,
        Table,
        View,
        Function ,
        None =9999
    }
}
