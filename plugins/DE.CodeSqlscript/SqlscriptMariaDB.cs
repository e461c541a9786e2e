/*
 * Produces MariaDB SQL text from a column-description DataSet whose first table holds one row per
 * column, with flag columns such as select, where, set, sort and identity. The five
 * Create_Procedure_ methods pick their columns through Rows and Live, build a statement body and
 * pass it to Procedure, which adds the parameter list, COMMENT and header lines. GetCreateTableSQL
 * and GetHtml describe a table from the same rows, using ColumnType and ColumnDefinition for each
 * column. The class also creates the MariaDB table designer and data viewer with its data access
 * plugin. The static helpers are internal and are shared with TableDesignMariaDB.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;

namespace Pelbevex.DE.CodeSqlscript
{
    /// <summary>
    /// MariaDB 的 SQL 脚本生成器。
    /// 存储过程为一条 CREATE OR REPLACE PROCEDURE 语句：参数名为 p_ + 列名，
    /// BEGIN 后的前两行为「-- Execute：&lt;执行方式&gt;」与「-- SPType：&lt;存储过程类型&gt;」，说明写在 COMMENT 中，
    /// 数据访问插件的 GetProcedures(names) 从中读回。
    /// </summary>
    [PluginInfo("MariaDB SQL 脚本", "1.0", "", "Pelbevex", "", "MariaDB 的存储过程、视图、函数与数据表脚本，数据表设计器与数据浏览器")]
    public class SqlscriptMariaDB : ICodeSqlscript
    {
        /// <summary>
        /// One shared type list; TableDesignMariaDB assigns this same instance to its designer.
        /// </summary>
        internal static readonly DataTypesMariaDB DataTypes = new DataTypesMariaDB();

        /// <summary>
        /// Handed on to every designer and viewer created by TableDesignInstance and
        /// TableViewInstance.
        /// </summary>
        private IDataaccess dal;
        private string caption;
        private string version;

        public SqlscriptMariaDB(IDataaccess dal, string caption, string version)
        {
            this.dal = dal;
            this.caption = caption;
            this.version = version;
        }

        #region 存储过程
        public string Create_Procedure_Insert(ParmGenerateProcedure parm)
        {
            //标识列由 MariaDB 自动填写
            List<DataRow> columns = Rows(parm.DataColumns, "select", true);
            if (columns.Count == 0)
            {
                throw new Exception("没有选择要插入的列。");
            }

            List<string> names = new List<string>(), values = new List<string>();
            foreach (DataRow row in columns)
            {
                names.Add(Quote(Str(row, "name")));
                values.Add(Param(row));
            }

            // E.g. with Id (identity), Name and Age selected: INSERT INTO `T` (`Name`, `Age`)
            // VALUES (p_Name, p_Age).
            return Procedure(parm, columns, null, "\tINSERT INTO " + Quote(parm.Table) + " (" + string.Join(", ", names.ToArray())
                + ")\n\tVALUES (" + string.Join(", ", values.ToArray()) + ");\n");
        }

        public string Create_Procedure_Update(ParmGenerateProcedure parm)
        {
            // Identity columns are allowed as conditions, so updates by an auto-increment key
            // work.
            List<DataRow> where = Rows(parm.DataColumns, "where", false);
            List<string> sets = new List<string>();
            foreach (DataRow row in Rows(parm.DataColumns, "set", true))
            {
                //条件列的值即参数本身，不再更新
                if (!where.Contains(row))
                {
                    sets.Add(Quote(Str(row, "name")) + " = " + Param(row));
                }
            }
            if (sets.Count == 0)
            {
                throw new Exception("没有选择要更新的列。");
            }

            // Walks Live in column order so that a column that is both set and where appears only
            // once as a parameter.
            List<DataRow> parms = new List<DataRow>();
            foreach (DataRow row in Live(parm.DataColumns))
            {
                if ((Bool(row, "set") && !Bool(row, "identity")) || where.Contains(row))
                {
                    parms.Add(row);
                }
            }

            // E.g. Name set and Id where: UPDATE `T` SET `Name` = p_Name WHERE `Id` = p_Id, with
            // parameters p_Id and p_Name in table order.
            return Procedure(parm, parms, null, "\tUPDATE " + Quote(parm.Table) + "\n\tSET " + string.Join(", ", sets.ToArray()) + Where(where) + ";\n");
        }

        public string Create_Procedure_Delete(ParmGenerateProcedure parm)
        {
            List<DataRow> where = Rows(parm.DataColumns, "where", false);
            // With no where column, Where returns an empty string and the statement has no WHERE
            // clause.
            return Procedure(parm, where, null, "\tDELETE FROM " + Quote(parm.Table) + Where(where) + ";\n");
        }

        public string Create_Procedure_Select(ParmGenerateProcedure parm)
        {
            List<DataRow> where = Rows(parm.DataColumns, "where", false);
            return Procedure(parm, where, null, Select(parm, where, string.Empty));
        }

        public string Create_Procedure_Select_Paging(ParmGenerateProcedure parm)
        {
            List<DataRow> where = Rows(parm.DataColumns, "where", false);
            // Page numbers start at 1; GREATEST turns 0 or negatives into page 1. E.g. page 3 with
            // size 20 gives v_Offset 40 and LIMIT 40, 20.
            return Procedure(parm, where, "IN p_PageIndex int, IN p_PageSize int"
                , "\tDECLARE v_Offset int DEFAULT (GREATEST(p_PageIndex, 1) - 1) * p_PageSize;\n"
                + Select(parm, where, "\n\tLIMIT v_Offset, p_PageSize"));
        }

        /// <summary>
        /// 查询语句：select 列为输出列，sort 大于 0 的列按其顺序排序
        /// </summary>
        private static string Select(ParmGenerateProcedure parm, List<DataRow> where, string limit)
        {
            List<string> names = new List<string>();
            // Identity columns are included here, unlike the insert column list.
            foreach (DataRow row in Rows(parm.DataColumns, "select", false))
            {
                names.Add(Quote(Str(row, "name")));
            }
            if (names.Count == 0)
            {
                throw new Exception("没有选择要查询的列。");
            }

            // This is a stable insertion sort on the sort value. E.g. A=2, B=1, C=2 ends as B, A,
            // C, so ties keep table order.
            List<DataRow> sorts = new List<DataRow>();
            foreach (DataRow row in Live(parm.DataColumns))
            {
                if (Int(row, "sort") > 0)
                {
                    int i = sorts.Count;
                    while (i > 0 && Int(sorts[i - 1], "sort") > Int(row, "sort")) { i--; }
                    sorts.Insert(i, row);
                }
            }
            List<string> orders = new List<string>();
            foreach (DataRow row in sorts)
            {
                // Trim removes the trailing space left when sortDirection is empty, giving just
                // the quoted name.
                orders.Add((Quote(Str(row, "name")) + " " + Str(row, "sortDirection").ToUpper()).Trim());
            }

            // The limit text is placed after ORDER BY, which is where MariaDB requires LIMIT.
            return "\tSELECT " + string.Join(", ", names.ToArray()) + "\n\tFROM " + Quote(parm.Table) + Where(where)
                + (orders.Count > 0 ? "\n\tORDER BY " + string.Join(", ", orders.ToArray()) : string.Empty) + limit + ";\n";
        }

        /// <summary>
        /// 条件：列 condition 参数；paramIsnullable 的参数为 NULL 时不作为条件
        /// </summary>
        private static string Where(List<DataRow> where)
        {
            if (where.Count == 0)
            {
                return string.Empty;
            }

            List<string> conditions = new List<string>();
            foreach (DataRow row in where)
            {
                string condition = Str(row, "condition");
                // An empty condition means "="; others are uppercased, e.g. "like" becomes `Name`
                // LIKE p_Name.
                string expression = Quote(Str(row, "name")) + " " + (condition.Length == 0 ? "=" : condition.ToUpper()) + " " + Param(row);
                if (Bool(row, "paramIsnullable"))
                {
                    // A NULL argument then makes the test always true, e.g. (p_Age IS NULL OR
                    // `Age` = p_Age).
                    expression = "(" + Param(row) + " IS NULL OR " + expression + ")";
                }
                conditions.Add(expression);
            }
            return "\n\tWHERE " + string.Join("\n\t\tAND ", conditions.ToArray());
        }

        private static string Procedure(ParmGenerateProcedure parm, List<DataRow> parms, string moreParms, string body)
        {
            List<string> list = new List<string>();
            // Each column parameter is declared IN with the column's full type, e.g. IN p_Price
            // decimal(10,2).
            foreach (DataRow row in parms)
            {
                list.Add("IN " + Param(row) + " " + ColumnType(row));
            }
            // Extra declarations, such as the paging parameters, always follow the column
            // parameters.
            if (moreParms != null)
            {
                list.Add(moreParms);
            }

            StringBuilder sb = new StringBuilder();
            // CREATE OR REPLACE lets the script run again over an existing procedure of the same
            // name.
            sb.Append("CREATE OR REPLACE PROCEDURE ").Append(Quote(parm.Name)).Append("(").Append(string.Join(", ", list.ToArray())).Append(")\n");
            // The comment text is written as a quoted literal, so quotes and backslashes in it are
            // escaped.
            sb.Append("COMMENT ").Append(Literal(parm.Comment)).Append("\n");
            sb.Append("BEGIN\n");
            sb.Append("-- Execute：<").Append(parm.ExecMode.ToString()).Append(">\n");
            sb.Append("-- SPType：<").Append(parm.SPType.ToString()).Append(">\n");
            sb.Append(body);
            sb.Append("END");
            return sb.ToString();
        }
        #endregion

        #region 函数、视图模板
        public string Create_Function()
        {
            // A fixed template; it ignores the selected table.
            return "CREATE OR REPLACE FUNCTION `FN_Name`(p_Value int)\nRETURNS int\nCOMMENT ''\nBEGIN\n\tRETURN p_Value;\nEND";
        }

        public string Create_View()
        {
            return "CREATE OR REPLACE VIEW `V_Name`\nAS\nSELECT 1 AS `Column1`";
        }
        #endregion

        #region 数据表
        /// <summary>
        /// Temp rows are skipped; all primary key columns, in row order, form one PRIMARY KEY
        /// clause, e.g. PRIMARY KEY (`Id`, `Code`).
        /// </summary>
        public string GetCreateTableSQL(DataSet dataColumns, string table)
        {
            List<string> lines = new List<string>(), keys = new List<string>();
            foreach (DataRow row in Live(dataColumns))
            {
                if (Bool(row, "Temp"))
                {
                    continue;
                }
                lines.Add("\t" + ColumnDefinition(row));
                if (Bool(row, "Primarykey"))
                {
                    keys.Add(Quote(Str(row, "name")));
                }
            }
            if (keys.Count > 0)
            {
                lines.Add("\tPRIMARY KEY (" + string.Join(", ", keys.ToArray()) + ")");
            }
            return "CREATE TABLE " + Quote(table) + " (\n" + string.Join(",\n", lines.ToArray()) + "\n)";
        }

        public string GetHtml(DataSet dataColumns, string table)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\t\t<table border=\"1\" cellspacing=\"0\" cellpadding=\"4\" style=\"border-collapse:collapse;width:96%;margin:7px;font-size:12px;\">\n");
            sb.Append("\t\t\t<caption style=\"text-align:left;font-size:14px;font-weight:bold;padding:4px;\">数据表「").Append(Html(table)).Append("」</caption>\n");
            sb.Append("\t\t\t<tr style=\"background:#e0e0e0;\"><th>序号</th><th>列名</th><th>数据类型</th><th>允许空</th><th>默认值</th><th>标识</th><th>主键</th><th>说明</th></tr>\n");
            int index = 0;
            // Unlike GetCreateTableSQL, rows flagged Temp are listed here too; numbering starts at
            // 1 and counts only live rows.
            foreach (DataRow row in Live(dataColumns))
            {
                index++;
                sb.Append("\t\t\t<tr><td>").Append(index).Append("</td><td>").Append(Html(Str(row, "name")))
                    .Append("</td><td>").Append(Html(ColumnType(row)))
                    .Append("</td><td>").Append(Bool(row, "Primarykey") || !Bool(row, "Isnullable") ? "否" : "是")
                    .Append("</td><td>").Append(Html(Str(row, "Defaultvalue")))
                    .Append("</td><td>").Append(Bool(row, "identity") ? "是" : "&nbsp;")
                    .Append("</td><td>").Append(Bool(row, "Primarykey") ? "是" : "&nbsp;")
                    .Append("</td><td>").Append(Html(Str(row, "Columnremark"))).Append("&nbsp;</td></tr>\n");
            }
            sb.Append("\t\t</table>\n");
            return sb.ToString();
        }

        public AbstractTableDesign TableDesignInstance(string table, bool created)
        {
            return new TableDesignMariaDB(table, created, dal);
        }

        public AbstractDataViewer TableViewInstance(string table)
        {
            return new DataViewerMariaDB(table, dal);
        }

        public bool EditorTableable
        {
            get { return true; }
        }
        #endregion

        #region 列定义
        /// <summary>
        /// 列的类型：按数据类型加上长度或精度与小数位数
        /// </summary>
        internal static string ColumnType(DataRow row)
        {
            string name = Str(row, "Types");
            // Types missing from the list, such as enum read from the database, are returned
            // unchanged.
            ParmDatatype type = DataTypes[name];
            if (type == null)
            {
                return name;
            }
            if (type.HavePrecision)
            {
                // Precision comes from Precisionvalue, then Length, then the type default. E.g.
                // decimal with precision 0, length 10 and 2 decimals gives decimal(10,2).
                int precision = Int(row, "Precisionvalue") > 0 ? Int(row, "Precisionvalue") : (Int(row, "Length") > 0 ? Int(row, "Length") : type.DefaultPrecision);
                return name + "(" + precision + "," + Int(row, "Decimaldigitvalue") + ")";
            }
            if (type.AllowChangeLength)
            {
                //bit 的位数在精度中
                int length = Int(row, "Length") > 0 ? Int(row, "Length") : Int(row, "Precisionvalue");
                // E.g. varchar with length 0 and precision 0 falls back to its default, giving
                // varchar(50).
                return name + "(" + (length > 0 ? length : type.DefaultLength) + ")";
            }
            return name;
        }

        /// <summary>
        /// 列定义：名称 类型 [NOT] NULL [AUTO_INCREMENT] [DEFAULT 值] [COMMENT 说明]（type 为空时类型按 ColumnType）
        /// </summary>
        internal static string ColumnDefinition(DataRow row, string type = null)
        {
            // A non-null type replaces ColumnType; the designer passes the database's full type so
            // that unchanged columns keep details such as unsigned.
            StringBuilder sb = new StringBuilder(Quote(Str(row, "name")) + " " + (type ?? ColumnType(row)));
            // A primary key column is always NOT NULL, whatever Isnullable says.
            sb.Append(Bool(row, "Primarykey") || !Bool(row, "Isnullable") ? " NOT NULL" : " NULL");
            string defaultValue = Str(row, "Defaultvalue");
            // An identity column gets AUTO_INCREMENT and its default value is ignored.
            if (Bool(row, "identity"))
            {
                sb.Append(" AUTO_INCREMENT");
            }
            else if (defaultValue.Length > 0)
            {
                //数值、NULL、已加引号的字符串与函数原样使用，其它作为字符串
                bool expression = defaultValue.StartsWith("'") || defaultValue.IndexOf('(') > 0
                    || Regex.IsMatch(defaultValue, @"^(-?[0-9.]+|NULL|CURRENT_TIMESTAMP)$", RegexOptions.IgnoreCase);
                sb.Append(" DEFAULT ").Append(expression ? defaultValue : Literal(defaultValue));
            }
            if (Str(row, "Columnremark").Length > 0)
            {
                sb.Append(" COMMENT ").Append(Literal(Str(row, "Columnremark")));
            }
            return sb.ToString();
        }
        #endregion

        #region 工具
        /// <summary>
        /// 字段表中未删除的行
        /// </summary>
        internal static List<DataRow> Live(DataSet dataColumns)
        {
            List<DataRow> rows = new List<DataRow>();
            // Deleted rows are left out because their current values cannot be read.
            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// 勾选了 flag 列的行
        /// </summary>
        private static List<DataRow> Rows(DataSet dataColumns, string flag, bool withoutIdentity)
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in Live(dataColumns))
            {
                // With withoutIdentity set, identity rows are dropped even when their flag is
                // checked.
                if (Bool(row, flag) && !(withoutIdentity && Bool(row, "identity")))
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static string Param(DataRow row)
        {
            string name = "p_" + Str(row, "name");
            // .NET \w also matches non-Latin letters, so such names stay bare; a name with a
            // space, e.g. Unit Price, gives `p_Unit Price`.
            return Regex.IsMatch(name, @"^\w+$") ? name : Quote(name);
        }

        private static string Html(string value)
        {
            // & is replaced first so the entities added afterwards are not escaped again.
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        internal static string Quote(string name)
        {
            // Backticks inside a name are doubled, e.g. a`b becomes `a``b`.
            return "`" + name.Replace("`", "``") + "`";
        }

        internal static string Literal(string value)
        {
            // Backslashes are doubled because MariaDB treats them as escapes in string literals by
            // default; then quotes are doubled, e.g. it's becomes 'it''s'.
            return "'" + value.Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        internal static string Str(DataRow row, string column)
        {
            // The invariant culture keeps a decimal point as '.'; a missing column gives an empty
            // string.
            return row.Table.Columns.Contains(column) ? Convert.ToString(row[column], CultureInfo.InvariantCulture).Trim() : string.Empty;
        }

        internal static bool Bool(DataRow row, string column)
        {
            // A missing column or a DBNull value reads as false.
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value && Convert.ToBoolean(row[column]);
        }

        internal static int Int(DataRow row, string column)
        {
            // A missing column or a DBNull value reads as 0, which callers treat as "not set".
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToInt32(row[column]) : 0;
        }
        #endregion
    }
}
