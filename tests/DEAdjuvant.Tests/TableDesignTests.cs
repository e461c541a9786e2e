/*
 * Tests the table designer and data viewer through a fresh main form with its main page open. The
 * designer tests fill the design grid, save, and check the result through Dal.GetColumns, the
 * output pane text and the main page's table list. SelectTable creates the table with plain SQL
 * and binds it on the main page before the designer or viewer opens it. Each instance has its own
 * table name, dropped in Dispose.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Pelbevex.DE.Common;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.ICode;
using Xunit;

using static DEAdjuvant.Tests.MainFormTests;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// 数据表设计（创建表、修改表）与数据浏览（打开表）：经 FrmMain 打开的 FrmTableDesign、FrmDataViwer
    /// </summary>
    public class TableDesignTests : IDisposable
    {
        private readonly string table = "t_tabledesign_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose()
        {
            // IF EXISTS because a failing or refused create leaves no table.
            Dal.ExecuteNonQuery("DROP TABLE IF EXISTS `" + table + "`", false);
        }

        /// <summary>
        /// 如 Program 创建主窗体，并打开主页面（新建工程）
        /// </summary>
        private static FrmMain CreateMain()
        {
            FrmMain main = MainFormTests.CreateMain();
            main.CreateNewProject();
            // Lets the newly opened main page finish loading before tests use it.
            Application.DoEvents();
            return main;
        }

        private static string Output(FrmMain main)
        {
            // Searches nested controls; indexing [0] throws if the output box is not found.
            return main.Controls.Find("txtOutput", true)[0].Text;
        }

        /// <summary>
        /// 主页面数据表区列出的表
        /// </summary>
        private static string MainPageTables(FrmMain main)
        {
            string names = string.Empty;
            foreach (CheckedListBoxItem item in ((CheckedListBoxControl)Child<FrmWorkaround>(main).Controls.Find("chkboxTable", true)[0]).Items)
            {
                // Names are joined with a trailing ";". Callers test by substring, so a longer
                // name containing this table's name would also match.
                names += ((ParmItem)item.Value).TextField + ";";
            }
            return names;
        }

        private DataTable Rows(string sql)
        {
            return Dal.ExecuteDataSet(sql).Tables[0];
        }

        [Fact]
        public void NewTableWithTwoColumnsAndAKeyIsCreatedAndListedOnTheMainPage()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    main.创建表();
                    FrmTableDesign design = Child<FrmTableDesign>(main);
                    AbstractTableDesign control = Find<AbstractTableDesign>(design);
                    DataGridView grid = (DataGridView)control.DesignControl;
                    // Two empty column rows; only the first gets a type.
                    design.插入列();
                    design.插入列();
                    grid.Rows[0].Cells["Name"].Value = "id";
                    grid.Rows[0].Cells["Types"].Value = "int";
                    // Left without a type; the assertion below expects it saved as varchar.
                    grid.Rows[1].Cells["Name"].Value = "title";
                    // Only id's Name cell is selected, so 设置主键 marks only that row.
                    grid.ClearSelection();
                    grid.Rows[0].Cells["Name"].Selected = true;
                    design.设置主键();

                    control.Table = table;   //新表的表名（程序中由 FrmDialog 输入）
                    design.保存数据表();

                    Assert.Contains("ok，已成功保存数据表「" + table + "」", Output(main));
                    DataTable columns = Dal.GetColumns(table).Tables[0];
                    // Each column prints as name, type and Primarykey flag, in table order.
                    Assert.Equal("id int True, title varchar False", string.Join(", ", Array.ConvertAll(columns.Select(),
                        r => r["Name"] + " " + r["Types"] + " " + r["Primarykey"])));
                    // After a successful save the designer is bound to the new table name.
                    Assert.Equal(table, design.Table);
                    Assert.Contains(table, MainPageTables(main));
                    //保存后为已有的表：没有更改时不执行空的脚本
                    design.保存数据表();
                    // The second save sees no structural change and reports it instead of running
                    // a script.
                    Assert.Contains("数据表「" + table + "」的结构没有更改。", Output(main));
                }
            });
        }

        [Fact]
        public void NewTableThatMariaDBRefusesIsReportedAndNotCreated()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    main.创建表();
                    FrmTableDesign design = Child<FrmTableDesign>(main);
                    AbstractTableDesign control = Find<AbstractTableDesign>(design);
                    design.插入列();
                    design.插入列();
                    DataGridView grid = (DataGridView)control.DesignControl;
                    // Copies row 0's name into row 1, giving two columns with the same name, which
                    // the server rejects.
                    grid.Rows[1].Cells["Name"].Value = grid.Rows[0].Cells["Name"].Value;   //列名重复
                    control.Table = table;
                    design.保存数据表();

                    Assert.Contains("Sorry，保存数据表「" + table + "」失败", Output(main));
                    // A refused table must not appear on the main page.
                    Assert.DoesNotContain(table, MainPageTables(main));
                }
            });
        }
        /// <summary>
        /// 主页面数据表区选中的表（修改表、打开表、载入临时列作用于它）
        /// </summary>
        private FrmWorkaround SelectTable(FrmMain main, string columns)
        {
            // The column list is inserted into the CREATE TABLE as raw SQL.
            Dal.ExecuteNonQuery("CREATE TABLE `" + table + "` (" + columns + ")", false);
            FrmWorkaround workaround = Child<FrmWorkaround>(main);
            workaround.BindDBTables(table);
            Application.DoEvents();
            return workaround;
        }

        [Fact]
        public void ModifiedTableIsAlteredAndItsSavedTempColumnsLoadOnTheMainPage()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    // Four columns: id key, name, unsigned n and enum e. The later checks rely on
                    // this order.
                    FrmWorkaround workaround = SelectTable(main, "`id` int NOT NULL PRIMARY KEY, `name` varchar(20) NULL, `n` int unsigned NULL, `e` enum('x','y') NOT NULL");
                    workaround.ModifyTable();
                    FrmTableDesign design = Child<FrmTableDesign>(main);
                    DataGridView grid = (DataGridView)Find<AbstractTableDesign>(design).DesignControl;
                    //只改说明的列保留其完整类型
                    grid.Rows[2].Cells["Columnremark"].Value = "数量";
                    // The enum keeps its value list in the change clause when only the comment
                    // changes.
                    grid.Rows[3].Cells["Columnremark"].Value = "类别";
                    //正在编辑“id”时删除它：编辑中的值不写到其后的列
                    grid.CurrentCell = grid.Rows[0].Cells["Name"];
                    grid.BeginEdit(true);
                    design.删除选择();
                    // After reload, the members list expects a temporary column named Checked as
                    // its fourth entry, after name, n and e.
                    design.AddTempColumn_Checked();

                    design.生成SQL();
                    // Expected script: id is dropped, n and e get CHANGE COLUMN with full types
                    // and new comments. name is unchanged, so it does not appear.
                    Assert.Equal("ALTER TABLE `" + table + "`\n\tDROP COLUMN `id`,\n\tCHANGE COLUMN `n` `n` int(10) unsigned NULL COMMENT '数量',\n\tCHANGE COLUMN `e` `e` enum('x','y') NOT NULL COMMENT '类别'", Child<FrmSQLManager>(main).SqlEditor.Text);
                    design.保存数据表();
                    // Temporary columns go to a .tableex file named after the table under the
                    // MariaDB folder; the finally block deletes it.
                    design.保存临时列();
                    string tableex = Path.Combine(Path.Combine(Application.StartupPath, "MariaDB"), table + ".tableex");
                    try
                    {
                        workaround.载入临时列();
                        // Table 1 of GetColumns carries COLUMN_NAME and COLUMN_TYPE; after the
                        // drop only name, n and e remain.
                        Assert.Equal(new string[] { "name varchar(20)", "n int(10) unsigned", "e enum('x','y')" }, Array.ConvertAll(Dal.GetColumns(table).Tables[1].Select(), r => r["COLUMN_NAME"] + " " + r["COLUMN_TYPE"]));
                        CheckedListBoxItemCollection members = ((CheckedListBoxControl)workaround.Controls.Find("chkboxMembers", true)[0]).Items;
                        // members[0] is the first real column; members[3] is the loaded temporary
                        // column.
                        Assert.Equal("name Checked", ((ParmItem)members[0].Value).TextField + " " + ((ParmItem)members[3].Value).TextField);
                    }
                    finally
                    {
                        File.Delete(tableex);
                    }
                }
            });
        }

        [Fact]
        public void DataViewerSavesAChangedAndADeletedRow()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    FrmWorkaround workaround = SelectTable(main, "`id` int NOT NULL PRIMARY KEY, `name` varchar(20) NULL");
                    // Rows are inserted after binding but before ViewTable, so the viewer loads
                    // all three.
                    Dal.ExecuteNonQuery("INSERT INTO `" + table + "` VALUES (1, 'alpha'), (2, 'beta'), (3, 'gamma')", false);
                    workaround.ViewTable();
                    FrmDataViwer viewer = Child<FrmDataViwer>(main);
                    DataGridView grid = (DataGridView)Find<AbstractDataViewer>(viewer).DesignControl;
                    Assert.Equal(3, grid.Rows.Count);
                    // Row index 2 is id 3, so gamma becomes delta.
                    grid.Rows[2].Cells["name"].Value = "delta";
                    //正在编辑第一行时删除它
                    grid.CurrentCell = grid.Rows[0].Cells["name"];
                    // Row 0 (id 1) is in edit mode when 删除 runs; the saved data must show it
                    // deleted and no edit leaking into another row.
                    grid.BeginEdit(true);
                    viewer.删除();
                    viewer.保存();

                    Assert.Contains("ok，已成功保存数据表「" + table + "」的数据", Output(main));
                    DataTable rows = Rows("SELECT id, name FROM `" + table + "` ORDER BY id");
                    // Expected result: id 1 gone, id 2 untouched, id 3 renamed.
                    Assert.Equal("2 beta, 3 delta", string.Join(", ", Array.ConvertAll(rows.Select(), r => r["id"] + " " + r["name"])));
                }
            });
        }
    }
}
