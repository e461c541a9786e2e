using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.CSharp;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.Model;
using Xunit;

namespace DEAdjuvant.Tests
{
    public class CodePluginTests
    {
        private static readonly string[,] columns = { { "Id", "int" }, { "Name", "varchar" }, { "Price", "decimal" }, { "OnSale", "bit" }, { "Created", "datetime" }, { "Photo", "blob" }, { "class", "text" } };

        public CodePluginTests()
        {
            //同程序启动时：先读配置
            ConfigManager.InitConfig(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        /// <summary>
        /// 字段表，与数据访问插件的 GetColumns 相同
        /// </summary>
        private static DatacolumnsBUSEntity Columns()
        {
            DatacolumnsBUSEntity ds = new DatacolumnsBUSEntity();
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                DataRow row = ds.Tables[0].NewRow();
                row["Name"] = columns[i, 0];
                row["Types"] = columns[i, 1];
                row["Length"] = 0;
                row["Identity"] = i == 0;
                row["Primarykey"] = i == 0;
                row["Isnullable"] = columns[i, 1] == "decimal" || columns[i, 1] == "datetime";
                ds.Tables[0].Rows.Add(row);
            }
            return ds;
        }

        [Fact]
        public void GeneratedLayersCompileAndTheModelHasOnePropertyPerColumn()
        {
            ICodeProgramme plugin = PluginManager.Plugin_CodeProgramme;
            foreach (bool bllAbstract in new bool[] { false, true })
            {
                plugin.Generate(Columns(), "tb_Goods", null, DESchemes.CurrentScheme.NamespaceList, DESchemes.CurrentScheme.NamingrulesList, new FakeDal(), bllAbstract, false, "", "t_|tb_");
                ParmGenerateCode model = BIUtility.GetParmGenerateCode("Model", plugin.GenerateCodeList);
                Assert.Equal("GoodsInfo", model.ClassName);

                List<string> sources = new List<string>();
                foreach (ParmGenerateCode item in plugin.GenerateCodeList)
                {
                    sources.Add(item.SaveBySelf ? item.Code : item.Code.Replace(item.BittyCodeReplacemen, item.BittyCode));
                }
                CompilerParameters parms = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Configuration.dll" });
                parms.ReferencedAssemblies.Add(Path.Combine(ConfigManager.PluginPath, "MySqlConnector.dll"));
                parms.GenerateInMemory = true;
                CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parms, sources.ToArray());
                foreach (CompilerError error in results.Errors)
                {
                    Assert.True(error.IsWarning, error.ToString() + "\n" + string.Join("\n", sources.ToArray()));
                }

                Type type = results.CompiledAssembly.GetType(model.Namdspace + "." + model.ClassName);
                Assert.Equal("deadjuvant.Model", model.Namdspace);
                Assert.Equal(columns.GetLength(0), type.GetProperties().Length);
                Assert.NotNull(type.GetProperty("Price"));
            }
        }

        [Fact]
        public void HtmlFormNamesEachColumnAndCopesWithNoTable()
        {
            ICodeOther plugin = PluginManager.GetPlugIn_CodeOther(DEPlugins.CodeotherList[0].ID);
            plugin.Generate(Columns(), "Goods", null);
            string html = plugin.GenerateCodeList[0].Code;
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                Assert.Contains("name=\"" + columns[i, 0] + "\"", html);
            }

            plugin.Generate(null, "", null);
            Assert.Contains("没有选择数据表", plugin.GenerateCodeList[0].Code);
        }

        /// <summary>
        /// 数据表 tb_Goods 的存储过程，参数同 SQL 脚本插件所生成的（p_ + 列名）
        /// </summary>
        private class FakeDal : IDataaccess
        {
            private static readonly string[][] procedures = {
                new string[] { "UP_Ins_tb_Goods", "p_Name", "p_Price", "p_OnSale", "p_Created", "p_Photo", "p_class" },
                new string[] { "UP_Upd_tb_Goods_PrimaryKey", "p_Id", "p_Name", "p_Price" },
                new string[] { "UP_Del_tb_Goods_PrimaryKey", "p_Id" },
                new string[] { "UP_Sel_tb_Goods_PrimaryKey", "p_Id" },
                new string[] { "UP_Sel_tb_Goods_Paging", "p_OnSale", "p_PageIndex", "p_PageSize" },
                new string[] { "UP_Count_Goods", "p_Name", "OUT p_Total" } };

            public string CurrentDatabase { get { return "deadjuvant"; } }

            public List<ParmGenerateProcedure> GetProcedures(string table, string keywords)
            {
                List<ParmGenerateProcedure> list = new List<ParmGenerateProcedure>();
                foreach (string[] p in procedures) list.Add(new ParmGenerateProcedure(p[0], "id:" + p[0]));
                return list;
            }

            public List<ParmGenerateProcedure> GetProcedures(List<string> procedureNames)
            {
                List<ParmGenerateProcedure> list = new List<ParmGenerateProcedure>();
                foreach (string name in procedureNames) list.Add(new ParmGenerateProcedure(null, "tb_Goods", name, ExecModes.None, SPTypes.None, ""));
                return list;
            }

            public DataSet GetObjectMembers(string objectId)
            {
                DataTable table = new DataTable();
                table.Columns.Add("name");
                table.Columns.Add("types");
                table.Columns.Add("length", typeof(int));
                table.Columns.Add("isoutparamstring");
                foreach (string[] p in procedures)
                {
                    if ("id:" + p[0] != objectId) continue;
                    for (int i = 1; i < p.Length; i++)
                    {
                        string name = p[i].Replace("OUT ", "");
                        string type = name.StartsWith("p_Page") || name == "p_Total" ? "int" : columns[Array.IndexOf(new string[] { "p_Id", "p_Name", "p_Price", "p_OnSale", "p_Created", "p_Photo", "p_class" }, name), 1];
                        table.Rows.Add(name, type, 0, p[i].StartsWith("OUT") ? "OUT" : "IN");
                    }
                }
                DataSet ds = new DataSet();
                ds.Tables.Add(table);
                return ds;
            }

            public bool DBConnect(string connectionString) { throw new NotImplementedException(); }
            public DataSet GetTables() { throw new NotImplementedException(); }
            public DataSet GetViews() { throw new NotImplementedException(); }
            public DataSet GetFunctions() { throw new NotImplementedException(); }
            public DatacolumnsBUSEntity GetColumns(string table) { throw new NotImplementedException(); }
            public string GetComments(string objectNameOrId) { throw new NotImplementedException(); }
            public List<string> GetTableDescription(string table) { throw new NotImplementedException(); }
            public DataSet GetPrimaryConstraint(string table) { throw new NotImplementedException(); }
            public void DropTable(List<string> names) { throw new NotImplementedException(); }
            public void DropView(List<string> names) { throw new NotImplementedException(); }
            public void DropFunction(List<string> names) { throw new NotImplementedException(); }
            public void DropProcedures(List<string> names) { throw new NotImplementedException(); }
            public void ClearDBLog() { throw new NotImplementedException(); }
            public bool ExecuteNonQuery(string sql, bool parseOnly) { throw new NotImplementedException(); }
            public ObjectXTypes ExecuteNonQueryConfirm(string sql, ref string status, ref string objectName) { throw new NotImplementedException(); }
            public DataSet ExecuteDataSet(string sql) { throw new NotImplementedException(); }
            public int UpdateDataSet(DataSet data, string table) { throw new NotImplementedException(); }
        }
    }
}
