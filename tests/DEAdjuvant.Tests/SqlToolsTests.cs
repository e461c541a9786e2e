/*
 * Tests that drive the SQL tools through the main form on an STA thread: the stored-procedure
 * wizard and SQL platform, the query analyser, and the SQL collector. Each test creates a uniquely
 * named table or snippet title and opens tools through FrmMain or FrmWorkaround. SQL runs on a
 * background thread, so the tests poll output text boxes with Until before asserting on the
 * database, the wizard settings file or grid contents. The finally blocks drop the procedures and
 * tables, and restore the collector file and its static data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.Components;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.IBase;
using Xunit;

using static DEAdjuvant.Tests.MainFormTests;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// SQL 工具：存储过程向导、SQL操作平台、查询分析器与SQL收藏，经由 FrmMain 打开（需要 ./start.sh db 准备的数据库）
    /// </summary>
    public class SqlToolsTests
    {
        /// <summary>
        /// DEConfigs is reached by its type name through reflection. If the type or the property is
        /// absent, GetType returns null and this throws a NullReferenceException.
        /// </summary>
        private static PropertyInfo Config(string name)
        {
            return typeof(FrmMain).Assembly.GetType("Pelbevex.DE.DEAdjuvant.DEConfigs").GetProperty(name, BindingFlags.Static | BindingFlags.Public);
        }

        /// <summary>
        /// 如 Program 所建的主窗体；上一个主窗体留下的平台与分析器引用先清掉
        /// </summary>
        private static FrmMain CreateMain()
        {
            // Static property, so the target is null; the value and the index arguments are also
            // null.
            Config("SqlManager").SetValue(null, null, null);
            Config("Isqlw").SetValue(null, null, null);
            return MainFormTests.CreateMain();
        }

        /// <summary>
        /// 窗体正在执行 SQL 的线程是否已结束
        /// </summary>
        private static Func<bool> Finished(Form form)
        {
            // The field is read when Finished is called, not when the delegate runs, so call it
            // right after 执行 has started the thread. If the field is still null, the delegate
            // throws a NullReferenceException when polled.
            Thread thread = (Thread)form.GetType().GetField("thdExecuteSQL", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return delegate () { return !thread.IsAlive; };
        }

        private static bool Listed(CheckedListBoxControl list, string text)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                // Exact ordinal match on each item's Value text; an empty list gives false.
                if (list.Items[i].Value.ToString() == text) return true;
            }
            return false;
        }

        private static string NewTable()
        {
            // The "N" format gives 32 hex digits without hyphens. Ten of them give a 15-character
            // name such as sqlt_0123456789, so concurrent runs do not share a table.
            string table = "sqlt_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Both statements go in one call. The two seeded rows, 甲 with id 1 and 乙 with id 2,
            // are what the analyser test expects back in id order.
            Assert.True(Dal.ExecuteNonQuery("CREATE TABLE " + table + " (id int AUTO_INCREMENT PRIMARY KEY, name varchar(20) NOT NULL);"
                + " INSERT INTO " + table + " (name) VALUES ('甲'), ('乙')", false));
            return table;
        }

        [Fact]
        public void WizardInsertExecutedInThePlatformIsCreatedListedAndReopenedWithItsSettings()
        {
            string table = NewTable();
            // Must equal the name the wizard generates; the wizard caption is asserted against it
            // below.
            string procedure = "UP_Ins_" + table;
            // Stays null unless the settings path was read, so the finally block deletes the file
            // only when the test got that far.
            string settings = null;
            try
            {
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        main.CreateNewProject();
                        FrmWorkaround workaround = Child<FrmWorkaround>(main);
                        // Binds the fresh table on the main page, so the insert wizard opened next
                        // targets it.
                        workaround.BindDBTables(table);
                        workaround.CreateProcedure_Insert();

                        FrmProcedure wizard = Child<FrmProcedure>(main);
                        Assert.Equal(" 创建「" + procedure + "」", wizard.Text);
                        // The reopened wizard is later expected to show this same execution mode,
                        // which proves the setting was saved.
                        Find<ComboBoxEdit>(wizard, "comCommand").SelectedItem = ExecModes.ExecuteScalar;
                        Find<Control>(wizard, "txtDescription").Text = "新增";
                        // Confirming sends the generated CREATE PROCEDURE script to the SQL
                        // platform, which the next assertion reads.
                        Find<Button>(wizard, "btOk").PerformClick();

                        FrmSQLManager platform = Child<FrmSQLManager>(main);
                        Assert.Contains("PROCEDURE `" + procedure + "`", platform.SqlEditor.Text);
                        // Execution is asynchronous, so success is awaited in the main form's
                        // output pane.
                        platform.执行();
                        Until(delegate () { return Find<Control>(main, "txtOutput").Text.Contains("命令已成功完成"); });
                        CheckedListBoxControl procedures = Find<CheckedListBoxControl>(workaround, "chkboxProcedure");
                        // The procedure list is refreshed separately from the output message, so
                        // it gets its own wait.
                        Until(delegate () { return Listed(procedures, procedure); });

                        Assert.Contains(Dal.GetProcedures(table, string.Empty), delegate (ParmGenerateProcedure p) { return p.Name == procedure; });
                        // Read only after execution, because that is when the wizard settings,
                        // keyed by the procedure Name, are found in this file.
                        settings = (string)Config("ProcedurePath").GetValue(null, null);
                        Assert.Contains("Name=\"" + procedure + "\"", File.ReadAllText(settings));

                        //重新编辑：类型、执行方式与说明照旧
                        wizard.frmClosedConfirm = false;
                        // The creation wizard is closed first, so the FrmProcedure found after
                        // ModifyProcedure is the edit wizard.
                        wizard.Close();
                        // ModifyProcedure acts on the selected entry; index 0 assumes the new
                        // procedure heads the list.
                        procedures.SelectedIndex = 0;
                        workaround.ModifyProcedure();
                        FrmProcedure edit = Child<FrmProcedure>(main);
                        Assert.Equal(" 修改「" + procedure + "」", edit.Text);
                        Assert.Equal(SPTypes.Insert, edit.SPType);
                        Assert.Equal(ExecModes.ExecuteScalar, Find<ComboBoxEdit>(edit, "comCommand").SelectedItem);
                        Assert.Equal("新增", Find<Control>(edit, "txtDescription").Text);

                        //调试（F5）：查询分析器以 CALL 打开
                        workaround.DebugProcedure();
                        FrmIsqlw isqlw = Child<FrmIsqlw>(main);
                        Assert.Equal(procedure, isqlw.ProcedureID);
                        // One NULL argument, matching the single non-key column the insert
                        // procedure takes.
                        Assert.Contains("CALL " + procedure + "(NULL);", Find<TextEditorEx>(isqlw).Text);
                    }
                });
            }
            finally
            {
                // Guarded because the procedure may never have been created if the test failed
                // early. The table always exists by then, so its drop is not guarded.
                try { Dal.DropProcedures(new List<string> { procedure }); } catch (Exception) { }
                Dal.DropTable(new List<string> { table });
                if (settings != null) File.Delete(settings);
            }
        }

        [Fact]
        public void QueryAnalyserShowsTheRowsOfASelectAndTheRowCountOfAnUpdate()
        {
            string table = NewTable();
            try
            {
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        // The last argument is the text loaded into the analyser; the other three
                        // open it without any procedure context.
                        main.Open查询分析器(false, string.Empty, string.Empty, "SELECT name FROM " + table + " ORDER BY id");
                        FrmIsqlw isqlw = Child<FrmIsqlw>(main);
                        isqlw.执行();
                        // Waits for any message text, since the result grid and the messages
                        // arrive from the execution thread.
                        Until(delegate () { return Find<Control>(isqlw, "txtMessages").Text.Length > 0; });

                        // Two selected rows give "(2 行受影响)" followed by the success line.
                        Assert.Equal("(2 行受影响)" + Environment.NewLine + "命令已成功完成。", Find<Control>(isqlw, "txtMessages").Text);
                        DataTable rows = (DataTable)Find<DataGridView>(isqlw).DataSource;
                        Assert.Equal(new object[] { "甲", "乙" }, new object[] { rows.Rows[0]["name"], rows.Rows[1]["name"] });

                        //没有返回行的语句：所影响的行数
                        isqlw.SQLText = "UPDATE " + table + " SET name = '丙' WHERE id = 1";
                        // Cleared so the next Until waits for this statement's output rather than
                        // the previous one.
                        Find<Control>(isqlw, "txtMessages").Text = string.Empty;
                        isqlw.执行();
                        Until(delegate () { return Find<Control>(isqlw, "txtMessages").Text.Length > 0; });
                        Assert.Equal("(1 行受影响)" + Environment.NewLine + "命令已成功完成。", Find<Control>(isqlw, "txtMessages").Text);

                        //执行时关闭窗体：执行线程结束，程序照常
                        isqlw.SQLText = "SELECT SLEEP(1)";
                        // SLEEP(1) keeps the execution thread alive for about a second, so the
                        // close happens mid-run.
                        isqlw.执行();
                        CloseWhileRunning(isqlw, Finished(isqlw));
                    }
                });
            }
            finally
            {
                Dal.DropTable(new List<string> { table });
            }
        }

        [Fact]
        public void PlainSqlExecutedInThePlatformSucceedsWithoutWizardSettings()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    // Opens the SQL platform by itself, with no wizard behind it, so no procedure
                    // settings are involved.
                    main.Open存储过程平台(false);
                    FrmSQLManager platform = Child<FrmSQLManager>(main);
                    platform.BindEditor("SELECT 1");
                    platform.执行();
                    // Waiting for either outcome lets a failure end the wait early; the assertion
                    // that follows then reports it.
                    Until(delegate () { return Find<Control>(main, "txtOutput").Text.Contains("命令已成功完成") || Find<Control>(main, "txtOutput").Text.Contains("失败"); });
                    Assert.Contains("命令已成功完成", Find<Control>(main, "txtOutput").Text);

                    //执行时关闭窗体：执行线程结束，程序照常
                    platform.BindEditor("DO SLEEP(1)");
                    // DO runs SLEEP(1) without returning a result set, keeping the thread busy
                    // while the form is closed.
                    platform.执行();
                    CloseWhileRunning(platform, Finished(platform));
                }
            });
        }

        [Fact]
        public void SnippetCollectedFromThePlatformIsSavedInTheFileAndReadBackByTheCollector()
        {
            // The collector file sits next to the executable. Its bytes are saved so the finally
            // block can restore it, or delete it if it did not exist.
            string path = Path.Combine(Application.StartupPath, "SQLCollector.xml");
            byte[] before = File.Exists(path) ? File.ReadAllBytes(path) : null;
            // Only the prefix and hex digits, so it can go inside quotes in a DataTable.Select
            // filter without escaping.
            string title = "snip_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            try
            {
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        main.Open存储过程平台(false);
                        FrmSQLManager platform = Child<FrmSQLManager>(main);
                        platform.BindEditor("SELECT 42");

                        //收藏对话框是模式的：先不填标题确定（提示后对话框仍在），再填写标题并确定
                        using (Answerer answers = new Answerer())
                        {
                            // 收藏 shows a modal dialog and blocks, so handlers are queued in
                            // advance. The first OK, with an empty title, raises a prompt and the
                            // dialog stays open. The nested handler then fills in the title and
                            // confirms.
                            WhenShown<FrmSQLCollectorDialog>(delegate (FrmSQLCollectorDialog form)
                            {
                                Find<Button>(form, "btOk").PerformClick();
                                WhenShown<FrmSQLCollectorDialog>(delegate (FrmSQLCollectorDialog again)
                                {
                                    Find<Control>(again, "txtTitle").Text = title;
                                    Find<Button>(again, "btOk").PerformClick();
                                });
                            });
                            // Returns only after the dialog has closed.
                            platform.收藏();
                            // Exactly one message box: the prompt for a missing title.
                            Assert.Equal(new string[] { "请输入收藏的标题。" }, answers.Messages);
                        }
                        Assert.Contains("title=\"" + title + "\"", File.ReadAllText(path));

                        main.OpenSQLCollector();
                        // Refreshing reloads the static SQLCollector tables from the file that was
                        // just written.
                        Child<FrmSQLCollector>(main).刷新();
                        DataRow[] rows = SQLCollector.SQLDataTable.Select("title = '" + title + "'");
                        Assert.Single(rows);
                        Assert.Equal("SELECT 42", rows[0]["content"]);
                        // The saved snippet must be linked to a category row through the relation.
                        Assert.NotNull(rows[0].GetParentRow(SQLCollector.RELATION_Category));

                        //在收藏列表中换一行（方向键或单击）：内容区显示该行的 SQL
                        FrmSQLCollector collector = Child<FrmSQLCollector>(main);
                        // This second row is added in memory only, in the same category, to give
                        // the grid two rows to move between.
                        DataRow second = SQLCollector.SQLDataTable.NewRow();
                        second["title"] = title + "_2";
                        second["categoryID"] = rows[0]["categoryID"];
                        second["content"] = "SELECT 43";
                        SQLCollector.SQLDataTable.Rows.Add(second);
                        Find<ListBox>(collector, "lstCategory").SelectedValue = rows[0]["categoryID"];
                        DataGridView grid = Find<DataGridView>(collector, "gridSQL");
                        // Visiting the new row and then the original makes each step a real change
                        // of current row.
                        foreach (string content in new string[] { "SELECT 43", "SELECT 42" })
                        {
                            foreach (DataGridViewRow row in grid.Rows)
                            {
                                if (((DataRowView)row.DataBoundItem)["content"].ToString() == content) grid.CurrentCell = row.Cells[0];
                            }
                            // Lets the grid's current-row handling run before the content editor
                            // is read.
                            Application.DoEvents();
                            Assert.Equal(content, Find<TextEditorEx>(collector).Text);
                        }
                    }
                });
            }
            finally
            {
                if (before == null) File.Delete(path); else File.WriteAllBytes(path, before);
                SQLCollector.Clear();
                // Clearing and reloading puts the static collector data back in line with the
                // restored file.
                SQLCollector.LoadData();
            }
        }
    }
}
