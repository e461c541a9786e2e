/*
 * Builds a complete HTML page holding an entry form for one data table. It fills the single code
 * entry that the constructor creates. Generate walks the rows of the first table in the column
 * DataSet; each row describes one field and becomes one table row holding a label, an input chosen
 * by the field's type and flags, and the escaped remark. When no table name or no column data is
 * given, the page carries only a notice paragraph. The result goes into that entry's ClassName and
 * Code rather than being returned, so callers read it back through GenerateCodeList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Text;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;

namespace Pelbevex.DE.CodeOther
{
    /// <summary>
    /// 当前数据表的 HTML 录入表单：每个字段一行（标签、输入框、说明）
    /// </summary>
    [PluginInfo("HTML 录入表单", "1.0", "", "Pelbevex", "", "数据表的 HTML 录入表单")]
    public class HtmlForm : ICodeOther
    {
        private const string NL = "\r\n";
        private string caption = string.Empty;
        private string version = string.Empty;
        /// <summary>
        /// Holds exactly one entry, added in the constructor; Generate always writes into index 0.
        /// </summary>
        private List<ParmGenerateCode> generateCodeList = new List<ParmGenerateCode>();

        public HtmlForm(string caption, string version)
        {
            this.caption = caption;
            this.version = version;
            generateCodeList.Add(new ParmGenerateCode("HTML 录入表单"));
        }

        public CodeTypes Codetype
        {
            get { return CodeTypes.HTML; }
        }

        public string FileExtension
        {
            get { return ".htm"; }
        }

        public List<ParmGenerateCode> GenerateCodeList
        {
            get { return generateCodeList; }
        }

        public void Generate(DataSet dataColumns, string table, IDataaccess plugin_Dataaccess)
        {
            // A null table name is treated like an empty one, so every later check can test Length
            // instead of null.
            table = table == null ? string.Empty : table.Trim();
            ParmGenerateCode item = generateCodeList[0];
            // With no table name the generated item is named "Form", matching the fallback page
            // title below.
            item.ClassName = table.Length > 0 ? table : "Form";

            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>" + NL + "<html>" + NL + "<head>" + NL + "<meta charset=\"utf-8\" />" + NL);
            sb.Append("<title>" + Escape(table.Length > 0 ? table : "录入表单") + "</title>" + NL + "</head>" + NL + "<body>" + NL);
            // Even in this case the page still gets its closing body and html tags at the end, so
            // the output is always a whole document.
            if (table.Length == 0 || dataColumns == null || dataColumns.Tables.Count == 0)
            {
                sb.Append("<p>没有选择数据表：请先在数据表列表中选择一个数据表。</p>" + NL);
            }
            else
            {
                sb.Append("<form id=\"form_" + Escape(table) + "\" method=\"post\" action=\"\">" + NL + "<table>" + NL);
                sb.Append("<caption>" + Escape(table) + "</caption>" + NL);
                foreach (DataRow row in dataColumns.Tables[0].Rows)
                {
                    // Deleted rows are skipped because reading their current values throws.
                    if (row.RowState == DataRowState.Deleted) continue;
                    // The name is escaped once here and then used in the id, name and for
                    // attributes and in the label text.
                    string name = Escape(Str(row, "name"));
                    if (name.Length == 0) continue;
                    string type = Str(row, "types").ToLower();
                    string input;
                    // The identity check comes before the type checks, so an identity column of
                    // any type becomes a hidden input.
                    if (Str(row, "identity").ToLower() == "true")
                    {
                        input = "<input type=\"hidden\" id=\"" + name + "\" name=\"" + name + "\" />（自动编号）";
                    }
                    else if (type == "bit" || type == "bool" || type == "boolean")
                    {
                        input = "<input type=\"checkbox\" id=\"" + name + "\" name=\"" + name + "\" value=\"1\" />";
                    }
                    else if (type.EndsWith("text"))
                    {
                        input = "<textarea id=\"" + name + "\" name=\"" + name + "\" rows=\"4\" cols=\"40\"></textarea>";
                    }
                    else
                    {
                        // Only types ending in "char" get a maxlength, and only when the length is
                        // neither empty nor "0"; e.g. varchar with length 50 gives maxlength="50",
                        // while int gives none.
                        string length = Str(row, "length");
                        input = "<input type=\"text\" id=\"" + name + "\" name=\"" + name + "\""
                            + (type.EndsWith("char") && length != "0" && length.Length > 0 ? " maxlength=\"" + length + "\"" : string.Empty) + " />";
                    }
                    sb.Append("<tr><td><label for=\"" + name + "\">" + name + "</label></td><td>" + input + "</td><td>"
                        + Escape(Str(row, "columnremark")) + "</td></tr>" + NL);
                }
                sb.Append("<tr><td></td><td><input type=\"submit\" value=\"提交\" /> <input type=\"reset\" value=\"重置\" /></td><td></td></tr>" + NL);
                sb.Append("</table>" + NL + "</form>" + NL);
            }
            sb.Append("</body>" + NL + "</html>" + NL);
            item.Code = sb.ToString();
        }

        /// <summary>
        /// SecurityElement.Escape replaces the five XML special characters &amp;, &lt;, &gt;, " and
        /// ' with entities.
        /// </summary>
        private static string Escape(string text)
        {
            return SecurityElement.Escape(text);
        }

        /// <summary>
        /// A missing column yields an empty string, so rows from column sets that lack "identity"
        /// or "columnremark" still render.
        /// </summary>
        private static string Str(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? Convert.ToString(row[column]).Trim() : string.Empty;
        }
    }
}
