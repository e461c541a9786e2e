/*
 * Tests the SQL-script plugin's procedure generators directly, without forms. Each test builds a
 * column-settings DataSet like the wizard's and generates a script. It then creates the procedure
 * through Dal and CALLs it to check the rows. xUnit makes one instance per test, so each test gets
 * its own table from the constructor. Dispose drops the procedures the test recorded, then the
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pelbevex.DE.BLL;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Pelbevex.DE.Configuration;
using Xunit;

using static DEAdjuvant.Tests.MainFormTests;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// SQL 脚本插件：向导的字段设置生成的存储过程经数据访问插件执行
    /// </summary>
    public class SqlscriptTests : IDisposable
    {
        //插件由配置创建：先读取配置（ConfigManager 的静态构造），程序中由 FrmMain 先读取
        static SqlscriptTests()
        {
            // Runs once before any instance, so the plugin field initializer below reads a loaded
            // configuration.
            ConfigManager.InitConfig(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        private readonly ICodeSqlscript sqlscript = PluginManager.Plugin_CodeSqlscript;
        /// <summary>
        /// 't_sqlscript_' plus 8 hex digits gives each test instance its own table.
        /// </summary>
        private readonly string table = "t_sqlscript_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Names are added before each script runs, so Dispose drops them even if a later assertion
        /// fails.
        /// </summary>
        private readonly List<string> procedures = new List<string>();

        public SqlscriptTests()
        {
            Dal.ExecuteNonQuery("CREATE TABLE `" + table + "` (`id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,"
                + " `name` varchar(30) NOT NULL COMMENT '名称', `price` decimal(10,2) NULL DEFAULT 0, `note` text NULL)", false);
        }

        public void Dispose()
        {
            // Skipped when no procedure was recorded, such as when a test failed before Create.
            if (procedures.Count > 0)
            {
                Dal.DropProcedures(procedures);
            }
            // IF EXISTS keeps Dispose from failing when the constructor could not create the
            // table.
            Dal.ExecuteNonQuery("DROP TABLE IF EXISTS `" + table + "`", false);
        }

        /// <summary>
        /// FrmProcedure.InitData 与 InitDataValues：flag 列全部勾选，主键按降序排序；primaryOnly 为勾选“仅以主键为选择条件”
        /// </summary>
        private DataSet Wizard(string flag, bool primaryOnly)
        {
            // Table 0 holds one row per table column with a PrimaryKey flag; the wizard's own
            // columns are added to it below.
            DataSet dataColumns = Dal.GetColumns(table);
            DataColumnCollection columns = dataColumns.Tables[0].Columns;
            columns.Add("set", typeof(bool)).DefaultValue = false;
            columns.Add("where", typeof(bool)).DefaultValue = false;
            columns.Add("select", typeof(bool)).DefaultValue = false;
            columns.Add("condition", typeof(string)).DefaultValue = "=";
            columns.Add("paramIsnullable", typeof(bool)).DefaultValue = false;
            columns.Add("sort", typeof(short)).DefaultValue = -1;
            columns.Add("sortDirection", typeof(string)).DefaultValue = string.Empty;
            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                // Flag "set" marks every column to be set and "select" marks every column to be
                // selected; null, as used for delete, marks neither.
                row["set"] = flag == "set";
                // Only primary-key columns become conditions, and only when primaryOnly is true.
                row["where"] = Convert.ToBoolean(row["PrimaryKey"]) && primaryOnly;
                row["select"] = flag == "select";
            }
            // Only the first primary-key column gets sort order 1 descending, because of the
            // break. With the single id key this orders rows newest first.
            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                if (Convert.ToBoolean(row["Primarykey"]))
                {
                    row["sort"] = 1;
                    row["sortDirection"] = "DESC";
                    break;
                }
            }
            return dataColumns;
        }

        private string Create(string script, string name)
        {
            string status = string.Empty, objectName = string.Empty;
            procedures.Add(name);
            // The status and object name are filled by Dal. The script must be recognised as a
            // procedure whose name matches the expected one, ignoring case.
            Assert.Equal(ObjectXTypes.Procedure, Dal.ExecuteNonQueryConfirm(script, ref status, ref objectName));
            Assert.Equal(name, objectName, true);
            return name;
        }

        private DataTable Call(string sql)
        {
            // Returns only the first result table of the CALL.
            return Dal.ExecuteDataSet("CALL " + sql).Tables[0];
        }

        [Fact]
        public void InsertAndSelectProceduresFromTheWizardInsertARowAndReturnIt()
        {
            // Generated name and expected name must agree, or Create's name assertion fails.
            string insert = Create(sqlscript.Create_Procedure_Insert(new ParmGenerateProcedure(Wizard("select", false), table
                , BIUtility.GetProcedureName(SPTypes.Insert, table), ExecModes.ExecuteNonQuery, SPTypes.Insert, "新增")), "UP_Ins_" + table);
            string select = Create(sqlscript.Create_Procedure_Select(new ParmGenerateProcedure(Wizard("select", true), table
                , BIUtility.GetProcedureName(SPTypes.SelectByPrimary, table), ExecModes.ExecuteReaderOrDataSet, SPTypes.SelectByPrimary, "")), "UP_Sel_" + table + "_PrimaryKey");

            // Arguments are name, price and note. The doubled quote in 'it''s' stores it's, which
            // is checked below.
            Dal.ExecuteNonQuery("CALL " + insert + "('苹果', 2.50, 'it''s')", false);

            // The table is new, so the inserted row got id 1; id 2 does not exist and returns no
            // rows.
            DataTable rows = Call(select + "(1)");
            Assert.Single(rows.Rows);
            Assert.Equal("苹果", rows.Rows[0]["name"]);
            Assert.Equal(2.50m, rows.Rows[0]["price"]);
            Assert.Equal("it's", rows.Rows[0]["note"]);
            Assert.Empty(Call(select + "(2)").Rows);
        }

        [Fact]
        public void UpdateAndDeleteByPrimaryKeyTouchOnlyThatRow()
        {
            // Rows get ids 1 (a) and 2 (b).
            Dal.ExecuteNonQuery("INSERT INTO `" + table + "` (name, price) VALUES ('a', 1), ('b', 2)", false);
            string update = Create(sqlscript.Create_Procedure_Update(new ParmGenerateProcedure(Wizard("set", true), table
                , "UP_Upd_" + table + "_PrimaryKey", ExecModes.ExecuteNonQuery, SPTypes.UpdateByPrimary, "")), "UP_Upd_" + table + "_PrimaryKey");
            string delete = Create(sqlscript.Create_Procedure_Delete(new ParmGenerateProcedure(Wizard(null, true), table
                , "UP_Del_" + table + "_PrimaryKey", ExecModes.ExecuteNonQuery, SPTypes.DeleteByPrimary, "")), "UP_Del_" + table + "_PrimaryKey");

            //参数：主键（条件），其后为更新的列
            Dal.ExecuteNonQuery("CALL " + update + "(2, 'c', 3, NULL)", false);
            // After update and delete, only id 2 remains, with name c and price 3 shown as 3.00
            // from decimal(10,2).
            Dal.ExecuteNonQuery("CALL " + delete + "(1)", false);

            DataTable rows = Dal.ExecuteDataSet("SELECT id, name, price FROM `" + table + "`").Tables[0];
            Assert.Single(rows.Rows);
            Assert.Equal("2 c 3.00", rows.Rows[0]["id"] + " " + rows.Rows[0]["name"] + " " + rows.Rows[0]["price"]);
        }

        [Fact]
        public void PagingReturnsThePageInSortOrderAndANullOptionalConditionFiltersNothing()
        {
            // Ids 1 to 5 hold a to e.
            Dal.ExecuteNonQuery("INSERT INTO `" + table + "` (name) VALUES ('a'), ('b'), ('c'), ('d'), ('e')", false);
            DataSet dataColumns = Wizard("select", false);
            DataRow name = dataColumns.Tables[0].Select("name = 'name'")[0];
            name["where"] = true;
            name["condition"] = "like";
            // Makes name an optional LIKE condition, so passing NULL applies no filter.
            name["paramIsnullable"] = true;
            string paging = Create(sqlscript.Create_Procedure_Select_Paging(new ParmGenerateProcedure(dataColumns, table
                , "UP_Sel_" + table + "_Paging", ExecModes.ExecuteReaderOrDataSet, SPTypes.SelectPaging, "")), "UP_Sel_" + table + "_Paging");

            // Sorted by id descending, the rows run e d c b a. The expected c then b is the second
            // pair of that order.
            DataTable page = Call(paging + "(NULL, 2, 2)");
            Assert.Equal("c b", page.Rows[0]["name"] + " " + page.Rows[1]["name"]);
            // LIKE 'b' matches only the row named b.
            Assert.Equal("b", Call(paging + "('b', 1, 2)").Rows[0]["name"]);
        }
    }
}
