/*
 * Code generation variants in two groups, DM_ entries numbered 0–10 and TM_ entries 11–19, with
 * None set apart at 9999; inserting an entry renumbers every entry after it.
 */
namespace Pelbevex.DE.IBase
{
    public enum GenerateCodeTypes
    {
        DM_Sel_ExecuteReader=0,
        DM_Sel_Sim_ExecuteReader,
        DM_Sel_ExecuteScalar,
        DM_Cmd_Sim_ExecuteNonQuery,
        DM_Cmd_Sim_ExecuteScalar,
        DM_Cmd_Rep_ExecuteNonQuery,
        DM_Cmd_Rep_ExecuteScalar,
        DM_Cmd_UpdateAll,
        DM_Cmd_Call,
        DM_Cmd_Rep_Call,
        DM_GetDbCommand,

        TM_Sel,
        TM_Sel_ExecuteScalar,
        TM_Cmd_UpdateDataSet,
        TM_Cmd_Sim_ExecuteNonQuery,
        TM_Cmd_Sim_ExecuteScalar,
        TM_Cmd_Rep_ExecuteNonQuery,
        TM_Cmd_Rep_ExecuteScalar,
        TM_GetDbCommand,
        TM_Cmd_UpdateAll,
        None = 9999
    }
}
