/*
 * Runs the data-access plugin from the current scheme against a live database. Each test creates
 * its own uniquely named table, procedure, function or view and drops it in finally. The tests
 * check column metadata and procedure headers, recreate objects from the text read back, run
 * parse-only execution, and check how a wrong password fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.Factory;
using Pelbevex.DE.IBase;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.Model;
using Xunit;

using static DEAdjuvant.Tests.MainFormTests;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// MariaDB 数据访问插件，经由配置所建的 PluginManager.Plugin_Dataaccess（需要 ./start.sh db 准备的数据库）
    /// </summary>
    public class DataaccessTests
    {
        private static string NewName(string prefix)
        {
            // Twelve hex characters keep object names from clashing between tests and runs.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static void Run(string sql)
        {
            // Only for setup statements that must succeed.
            Assert.True(Dal.ExecuteNonQuery(sql, false));
        }

        [Fact]
        public void GetColumnsReadsTypeLengthNullabilityKeyIdentityAndRemark()
        {
            string t = NewName("t_");
            Run("CREATE TABLE " + t + " (id int NOT NULL AUTO_INCREMENT PRIMARY KEY COMMENT '编号', title varchar(40) NULL DEFAULT 'x', amount decimal(10,2) NOT NULL)");
            try
            {
                DatacolumnsBUSEntity columns = Dal.GetColumns(t);
                // At least two tables; the column rows are read through
                // TableDatacolumnsDataEntity.
                Assert.True(columns.Tables.Count >= 2);
                DatacolumnsDataEntity table = columns.TableDatacolumnsDataEntity;
                Assert.Equal(3, table.Count);

                Assert.Equal("id", table[0].Name);
                Assert.Equal("int", table[0].Types);
                Assert.True(table[0].Primarykey);
                Assert.True(table[0].Identity);
                Assert.False(table[0].Isnullable);
                Assert.Equal("编号", table[0].Columnremark);

                Assert.Equal("varchar", table[1].Types);
                Assert.Equal(40, table[1].Length);
                Assert.True(table[1].Isnullable);
                Assert.False(table[1].Primarykey || table[1].Identity);
                // The default value is returned quoted, as 'x' rather than x.
                Assert.Equal("'x'", table[1].Defaultvalue);

                // For decimal(10,2) the length column is 0, while precision and scale carry 10 and
                // 2.
                Assert.Equal(0, Convert.ToInt32(table.Rows[2]["length"]));
                Assert.Equal(10, table[2].Precisionvalue);
                Assert.Equal(2, table[2].Decimaldigitvalue);

                //按主键（Index）查找；复制的表与序列化后读回的实体，其行照样可读
                Assert.Equal("title", table.Find(table[1].Index).Name);
                Assert.Equal("amount", table.Copy()[2].Name);
                MemoryStream stream = new MemoryStream();
                // A binary round trip must keep the typed tables readable, remark included.
                new BinaryFormatter().Serialize(stream, columns);
                stream.Position = 0;
                DatacolumnsBUSEntity read = (DatacolumnsBUSEntity)new BinaryFormatter().Deserialize(stream);
                Assert.Equal("编号", read.TableDatacolumnsDataEntity[0].Columnremark);
            }
            finally
            {
                Dal.DropTable(new List<string> { t });
            }
        }

        [Fact]
        public void ExecuteNonQueryConfirmCreatesAProcedureWhoseHeaderIsReadBack()
        {
            string t = NewName("t_");
            string p = BIUtility.GetProcedureName(SPTypes.SelectByPrimary, t);
            Run("CREATE TABLE " + t + " (id int PRIMARY KEY, title varchar(20))");
            try
            {
                string status = string.Empty, name = string.Empty;
                // The header comment lines tag the exec mode and SP type, which GetProcedures must
                // read back along with the COMMENT text.
                ObjectXTypes type = Dal.ExecuteNonQueryConfirm("CREATE OR REPLACE PROCEDURE " + p + "(IN p_id int) COMMENT '按主键查询' BEGIN\n-- Execute：<ExecuteReaderOrDataSet>\n-- SPType：<SelectByPrimary>\nSELECT id, title FROM " + t + " WHERE id = p_id;\nEND", ref status, ref name);
                Assert.Equal(ObjectXTypes.Procedure, type);
                Assert.Equal(p, name);
                Assert.Equal("命令已成功完成。", status);

                ParmGenerateProcedure read = Dal.GetProcedures(new List<string> { p })[0];
                Assert.Equal(ExecModes.ExecuteReaderOrDataSet, read.ExecMode);
                Assert.Equal(SPTypes.SelectByPrimary, read.SPType);
                Assert.Equal("按主键查询", read.Comment);

                //该表的存储过程、按关键字搜索
                Assert.Equal(p, Assert.Single(Dal.GetProcedures(t, "")).ID);
                // Searching by a keyword taken from the name, without its first four characters,
                // must still find it.
                Assert.Contains(Dal.GetProcedures("", p.Substring(4)), x => x.Name == p);
                // The single IN parameter is listed with its name and direction text.
                DataRow member = Assert.Single(Dal.GetObjectMembers(p).Tables[0].Rows.Cast<DataRow>());
                Assert.Equal("p_id", member["name"]);
                Assert.Equal("输入", member["isoutparamstring"]);
            }
            finally
            {
                Dal.DropProcedures(new List<string> { p });
                Dal.DropTable(new List<string> { t });
            }
        }

        [Fact]
        public void GetCommentsGivesTextThatReExecutes()
        {
            string f = NewName("f_"), v = NewName("v_");
            string status = string.Empty, name = string.Empty;
            // One batch creates the function, then a view that calls it with 1.
            Run("CREATE FUNCTION " + f + "(a int) RETURNS int DETERMINISTIC BEGIN\n-- 加一\nRETURN a + 1;\nEND;\nCREATE VIEW " + v + " AS SELECT " + f + "(1) AS two");
            try
            {
                string function = Dal.GetComments(f), view = Dal.GetComments(v);
                Assert.Contains("-- 加一", function);
                // The returned text carries no DEFINER clause, so running it again recreates the
                // object.
                Assert.DoesNotContain("DEFINER", function);
                Assert.Equal(ObjectXTypes.Function, Dal.ExecuteNonQueryConfirm(function, ref status, ref name));
                Assert.Equal(ObjectXTypes.View, Dal.ExecuteNonQueryConfirm(view, ref status, ref name));
                Assert.Equal(v, name);
                // The recreated view returns 2, i.e. f(1) = 1 + 1.
                Assert.Equal("2", Dal.ExecuteDataSet("SELECT * FROM " + v).Tables[0].Rows[0][0].ToString());
                // An unknown object yields an empty string, not an exception.
                Assert.Equal("", Dal.GetComments(NewName("none_")));
            }
            finally
            {
                Dal.DropView(new List<string> { v });
                Dal.DropFunction(new List<string> { f });
            }
        }

        [Fact]
        public void ParseOnlyChecksWithoutExecuting()
        {
            string t = NewName("t_"), p = NewName("p_");
            Run("CREATE TABLE " + t + " (id int)");
            try
            {
                // Parse-only returns true but must run nothing. No row is inserted, the table is
                // not dropped, and the procedure is not created.
                Assert.True(Dal.ExecuteNonQuery("INSERT INTO " + t + " VALUES (1); CREATE PROCEDURE " + p + "() BEGIN DELETE FROM " + t + "; SELECT 1; END; DROP TABLE " + t, true));
                // A count of 0 proves that the INSERT did not run and that the DROP did not run.
                Assert.Equal(0, Convert.ToInt32(Dal.ExecuteDataSet("SELECT COUNT(*) FROM " + t).Tables[0].Rows[0][0]));
                // No object with the de_parse_ prefix may remain after the check.
                Assert.Empty(Dal.GetProcedures("", "de_parse_"));
                Assert.Empty(Dal.GetProcedures("", p));

                // A misspelt keyword inside a procedure body still raises a database exception.
                Assert.ThrowsAny<DbException>(() => Dal.ExecuteNonQuery("CREATE PROCEDURE " + p + "() BEGIN SELEC 1; END", true));
                // An unknown column in a later statement of the batch is also reported.
                Assert.ThrowsAny<DbException>(() => Dal.ExecuteNonQuery("INSERT INTO " + t + " VALUES (1); SELECT nosuchcolumn FROM " + t, true));
            }
            finally
            {
                Dal.DropTable(new List<string> { t });
            }
        }

        [Fact]
        public void AWrongPasswordFailsWithTheDatabaseException()
        {
            // Only the password in the scheme's connection string is changed.
            string wrong = DESchemes.CurrentScheme.DataBase_ConnectionString.Replace("Password=deadjuvant", "Password=wrong");
            //“测试连接”：无参构造后 DBConnect
            IDataaccess test = Factorys.CreateDataAccess("DE.DataaccessDAL", "Pelbevex.DE.DataaccessDAL.DALMariaDB", null);
            // DBConnect with the wrong password throws; the real string then connects on the same
            // instance.
            Assert.ThrowsAny<DbException>(() => test.DBConnect(wrong));
            Assert.True(test.DBConnect(DESchemes.CurrentScheme.DataBase_ConnectionString));
            //主页面载入数据表时的异常不经包装，FrmWorkaround 与 FrmMain 据此打开配置方案
            IDataaccess dal = Factorys.CreateDataAccess("DE.DataaccessDAL", "Pelbevex.DE.DataaccessDAL.DALMariaDB", new object[] { wrong });
            Assert.ThrowsAny<DbException>(() => dal.GetTables());
        }
    }
}
