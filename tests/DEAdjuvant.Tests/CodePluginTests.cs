/*
 * Checks the program-code plugin and the first other-code plugin against a fixed seven-column
 * field table built in memory. Columns() turns the static name/type pairs into a
 * DatacolumnsBUSEntity. Each plugin's Generate fills its GenerateCodeList, which the tests then
 * read. Compile() builds all generated sources together in memory with CSharpCodeProvider, so the
 * layers must reference each other correctly, and any non-warning error fails the test. The first
 * test creates procedures with empty bodies on the database before generating and drops them by
 * name in a finally block, even when an assertion fails.
 */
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
using Pelbevex.DE.Model;
using Xunit;

namespace DEAdjuvant.Tests
{
    public class CodePluginTests
    {
        /// <summary>
        /// Name/type pairs, seven in all, so the generated model must have seven properties. The
        /// last name is the C# keyword class, so generated code that compiles has had to cope with
        /// it.
        /// </summary>
        private static readonly string[,] columns = { { "Id", "int" }, { "Name", "varchar" }, { "Price", "decimal" }, { "OnSale", "bit" }, { "Created", "datetime" }, { "Photo", "blob" }, { "class", "text" } };

        /// <summary>
        /// xUnit builds a new instance for each test, so the configuration of the test app domain
        /// is loaded again before every test.
        /// </summary>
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
            // Each pair becomes one row. Only row 0 (Id) is identity and primary key, only the
            // decimal and datetime columns are nullable, and Length is 0 for all rows.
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

        /// <summary>
        /// 编译插件生成的各层代码（引用 MySqlConnector 与 references），不得有错误
        /// </summary>
        private static CompilerResults Compile(ICodeProgramme plugin, params string[] references)
        {
            List<string> sources = new List<string>();
            foreach (ParmGenerateCode item in plugin.GenerateCodeList)
            {
                // SaveBySelf code is compiled as it is; otherwise the BittyCodeReplacemen
                // placeholder in Code is swapped for BittyCode first.
                sources.Add(item.SaveBySelf ? item.Code : item.Code.Replace(item.BittyCodeReplacemen, item.BittyCode));
            }
            CompilerParameters parms = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Configuration.dll" });
            // MySqlConnector.dll is taken from the configured plugin path, so the generated DAL
            // can compile against it.
            parms.ReferencedAssemblies.Add(Path.Combine(ConfigManager.PluginPath, "MySqlConnector.dll"));
            parms.ReferencedAssemblies.AddRange(references);
            // In-memory output makes CompiledAssembly available for reflection in the caller.
            parms.GenerateInMemory = true;
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parms, sources.ToArray());
            // Warnings pass; the first error fails with its text followed by every source, so the
            // failing code can be seen.
            foreach (CompilerError error in results.Errors)
            {
                Assert.True(error.IsWarning, error.ToString() + "\n" + string.Join("\n", sources.ToArray()));
            }
            return results;
        }

        [Fact]
        public void GeneratedLayersCompileAndTheModelHasOnePropertyPerColumn()
        {
            //数据表 tb_Goods 的存储过程，参数同 SQL 脚本插件所生成的（p_ + 列名）；由 MariaDB 数据访问插件读取
            string[] procedures = { "UP_Ins_tb_Goods(IN p_Name varchar(20), IN p_Price decimal(10,2), IN p_OnSale bit, IN p_Created datetime, IN p_Photo blob, IN p_class text)",
                "UP_Sel_tb_Goods_PrimaryKey(IN p_Id int)", "UP_Sel_tb_Goods_Paging(IN p_OnSale bit, IN p_PageIndex int, IN p_PageSize int, OUT p_Total int)" };
            foreach (string p in procedures) Assert.True(MainFormTests.Dal.ExecuteNonQuery("CREATE OR REPLACE PROCEDURE " + p + " BEGIN END", false));
            try
            {
                ICodeProgramme plugin = PluginManager.Plugin_CodeProgramme;
                // The prefix list t_|tb_ strips tb_ from tb_Goods, which is why the model class is
                // GoodsInfo.
                plugin.Generate(Columns(), "tb_Goods", null, DESchemes.CurrentScheme.NamespaceList, DESchemes.CurrentScheme.NamingrulesList, MainFormTests.Dal, true, false, "", "t_|tb_");
                ParmGenerateCode model = BIUtility.GetParmGenerateCode("Model", plugin.GenerateCodeList);
                Assert.Equal("GoodsInfo", model.ClassName);

                CompilerResults results = Compile(plugin);

                Type type = results.CompiledAssembly.GetType(model.Namdspace + "." + model.ClassName);
                Assert.Equal("deadjuvant.Model", model.Namdspace);
                // Seven columns, so exactly seven properties, Price among them.
                Assert.Equal(columns.GetLength(0), type.GetProperties().Length);
                Assert.NotNull(type.GetProperty("Price"));
                string dal = BIUtility.GetParmGenerateCode("DAL", plugin.GenerateCodeList).Code;
                // Each procedure name is the text before '(', e.g. UP_Sel_tb_Goods_PrimaryKey, and
                // the DAL code must hold it in double quotes.
                Assert.All(procedures, p => Assert.Contains("\"" + p.Substring(0, p.IndexOf('(')) + "\"", dal));

                //启用数据缓存，方案中填有 Common 层的命名空间：BLL 引用该命名空间，以 HttpRuntime.Cache 缓存
                plugin.Generate(Columns(), "tb_Goods", null, DESchemes.CurrentScheme.NamespaceList, DESchemes.CurrentScheme.NamingrulesList, MainFormTests.Dal, true, true, "System.Web.Caching", "t_|tb_");
                Compile(plugin, "System.Web.dll");
                Assert.Contains("using System.Web.Caching;", BIUtility.GetParmGenerateCode("BLL", plugin.GenerateCodeList).Code);
            }
            finally
            {
                // Drop results are not asserted, so one failed drop does not stop the others from
                // being tried.
                foreach (string p in procedures) MainFormTests.Dal.ExecuteNonQuery("DROP PROCEDURE IF EXISTS " + p.Substring(0, p.IndexOf('(')), false);
            }
        }

        [Fact]
        public void HtmlFormNamesEachColumnAndCopesWithNoTable()
        {
            // The first registered other-code plugin must write a name attribute for every column.
            ICodeOther plugin = PluginManager.GetPlugIn_CodeOther(DEPlugins.CodeotherList[0].ID);
            plugin.Generate(Columns(), "Goods", null);
            string html = plugin.GenerateCodeList[0].Code;
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                Assert.Contains("name=\"" + columns[i, 0] + "\"", html);
            }

            // A null table with an empty name must still yield one code item, carrying the message
            // instead of a form.
            plugin.Generate(null, "", null);
            Assert.Contains("没有选择数据表", plugin.GenerateCodeList[0].Code);
        }
    }
}
