/*
 * Converts between stored-procedure kinds and their names, and finds code entries by caption.
 * GetProcedureName builds a name from a fixed prefix, the table and, for four kinds, a suffix.
 * GetProcedureType reads such a name back into an SPTypes value, so for the eight named kinds the
 * two methods round-trip. Every comparison trims and lower-cases both sides.
 */
using System;
using System.Collections.Generic;

namespace Pelbevex.DE.IBase
{
    public sealed class BIUtility
    {
        /// <summary>
        /// Returns the first item whose trimmed, lower-cased Caption equals the trimmed,
        /// lower-cased caption, or null when none matches or the list is empty; for example ' Main
        /// ' finds 'main'. A null caption or list throws.
        /// </summary>
        public static ParmGenerateCode GetParmGenerateCode
            (string caption, List<ParmGenerateCode> list)
        {
            foreach (ParmGenerateCode item in list)
            {
                if (item.Caption.Trim().ToLower() == caption.Trim().ToLower())
                {
                    return item;
                }
            }
            return null;
        }

        public static string GetProcedureName(SPTypes spType, string table)
        {
            switch (spType)
            {
                case SPTypes.Insert:
                    return "UP_Ins_" + table;                
                case SPTypes.Update:
                    return "UP_Upd_" + table;                
                case SPTypes.Delete:
                    return "UP_Del_" + table;              
                case SPTypes.Select:
                    return "UP_Sel_" + table;              
                case SPTypes.SelectByPrimary:
                    return "UP_Sel_" + table + "_PrimaryKey";
                case SPTypes.SelectPaging:
                    return "UP_Sel_" + table + "_Paging";
                case SPTypes.DeleteByPrimary:
                    return "UP_Del_" + table + "_PrimaryKey";
                case SPTypes.UpdateByPrimary:
                    return "UP_Upd_" + table + "_PrimaryKey";                
                // Prefix_* kinds and None have no name pattern here and yield an empty string.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Suffix forms are tested before bare prefixes because 'UP_Upd_Orders_PrimaryKey' also
        /// starts with 'UP_Upd_' and would otherwise come back as Update. Only the suffix tests use
        /// table; the prefix tests accept any table. Any unmatched name falls back to Select, so
        /// 'GetAll' gives Select.
        /// </summary>
        public static SPTypes GetProcedureType(string table, string procedure)
        {
            if (procedure.Trim().ToLower() == "UP_Upd_".ToLower() + table.Trim().ToLower() + "_PrimaryKey".ToLower())
            {
                return SPTypes.UpdateByPrimary;
            }
            else if (procedure.Trim().ToLower() == "UP_Del_".ToLower() + table.Trim().ToLower() + "_PrimaryKey".ToLower())
            {
                return SPTypes.DeleteByPrimary;
            }
            else if (procedure.Trim().ToLower() == "UP_Sel_".ToLower() + table.Trim().ToLower() + "_PrimaryKey".ToLower())
            {
                return SPTypes.SelectByPrimary;
            }
            else if (procedure.Trim().ToLower() == "UP_Sel_".ToLower() + table.Trim().ToLower() + "_Paging".ToLower())
            {
                return SPTypes.SelectPaging;
            }
            else if (procedure.Trim().ToLower().IndexOf("UP_Ins_".ToLower()) == 0)
            {
                return SPTypes.Insert;
            }
            else if (procedure.Trim().ToLower().IndexOf("UP_Upd_".ToLower()) == 0)
            {
                return SPTypes.Update;
            }
            else if (procedure.Trim().ToLower().IndexOf("UP_Del_".ToLower()) == 0)
            {
                return SPTypes.Delete;
            }
            else if (procedure.Trim().ToLower().IndexOf("UP_Sel_".ToLower()) == 0)
            {
                return SPTypes.Select;
            }
            else
            {
                return SPTypes.Select;
            }
        }
    }
}
