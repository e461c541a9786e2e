/*
 * Drives the browse pages of FrmMain, the main FrmWorkaround page and the FrmExportDocument page,
 * against a live MariaDB reached through Dal, and checks both the controls and the database
 * afterwards. Tests that need tables, procedures, views or functions create them under unique
 * names first and drop them in a finally block, so a failed assertion still cleans up. Every test
 * does its form work inside RunSta; OpenProject and the small helpers below read list texts, the
 * SQL preview and the last logged task, while Find, Child, Until and Answerer come from
 * MainFormTests through the static import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.Model;
using Xunit;

using static DEAdjuvant.Tests.MainFormTests;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// 浏览数据库（问题 9）：FrmMain 打开的主页面 FrmWorkaround 与导出文档页 FrmExportDocument，在测试自建的 MariaDB 数据表上
    /// </summary>
    public class BrowseTests
    {
        /// <summary>
        /// The name is br_ plus the first 12 of the 32 hex digits of a GUID's N form, so tables
        /// left by an aborted run do not clash; the fixed table comment is what the first test
        /// later finds in the description as (浏览测试).
        /// </summary>
        private static string NewTable(string columns)
        {
            string t = "br_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.True(Dal.ExecuteNonQuery("CREATE TABLE " + t + " (" + columns + ") COMMENT '浏览测试'", false));
            return t;
        }

        /// <summary>
        /// IF EXISTS lets cleanup run for a table the test already dropped, and the result is
        /// ignored so one failure does not stop the rest.
        /// </summary>
        private static void Drop(params string[] tables)
        {
            foreach (string t in tables)
            {
                Dal.ExecuteNonQuery("DROP TABLE IF EXISTS " + t, false);
            }
        }

        private static List<string> Texts(CheckedListBoxControl list)
        {
            List<string> texts = new List<string>();
            // Each item's Value must be a ParmItem; the cast throws for any other value type.
            foreach (CheckedListBoxItem item in list.Items) texts.Add(((ParmItem)item.Value).TextField);
            return texts;
        }

        /// <summary>
        /// 新建工程，并选中数据表
        /// </summary>
        private static FrmWorkaround OpenProject(FrmMain main, string table)
        {
            main.CreateNewProject();
            FrmWorkaround workaround = Child<FrmWorkaround>(main);
            CheckedListBoxControl tables = Find<CheckedListBoxControl>(workaround, "chkboxTable");
            // IndexOf gives -1 when no item has that text, so passing string.Empty leaves no table
            // selected; DoEvents then lets the queued selection handlers fill the dependent lists
            // before the caller reads them.
            tables.SelectedIndex = Texts(tables).IndexOf(table);
            Application.DoEvents();
            return workaround;
        }

        /// <summary>
        /// 主页面的「SQL预览」
        /// </summary>
        private static string SqlPreview(FrmWorkaround workaround)
        {
            return Find<TextEditorEx>(Find<Control>(workaround, "gcSQL")).Text;
        }

        private static TasksRow LastTask(FrmMain main)
        {
            GridControl grid = Find<GridControl>(main, "gridTask");
            // The task grid is bound to a DataSet plus DataMember, so the table is looked up by
            // DataMember; the last row is the most recently logged task, and an empty table throws
            // on index -1.
            DataTable tasks = ((DataSet)grid.DataSource).Tables[grid.DataMember];
            return (TasksRow)tasks.Rows[tasks.Rows.Count - 1];
        }

        [Fact]
        public void TheMainPageListsTheTablesAndChoosingOneListsItsColumnsWithTheirDescription()
        {
            string t1 = NewTable("id int NOT NULL AUTO_INCREMENT PRIMARY KEY, title varchar(20) COMMENT '标题'");
            string t2 = NewTable("x int");
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        FrmWorkaround workaround = OpenProject(main, t1);
                        List<string> tables = Texts(Find<CheckedListBoxControl>(workaround, "chkboxTable"));
                        Assert.Contains(t1, tables);
                        Assert.Contains(t2, tables);
                        //按记录编号找已打开的页：主页面的编号为 0
                        Assert.True(main.MdiChildIsOpen(typeof(FrmWorkaround), false, 0));
                        Assert.False(main.MdiChildIsOpen(typeof(FrmWorkaround), false, 1));

                        CheckedListBoxControl members = Find<CheckedListBoxControl>(workaround, "chkboxMembers");
                        Assert.Equal(new string[] { "id", "title" }, Texts(members));
                        Assert.Contains("(浏览测试)", Find<Control>(workaround, "txtDescription").Text);

                        // Checking the second member, title, makes the description show its type
                        // and length as varchar / 20 together with its column comment.
                        members.Items[1].CheckState = CheckState.Checked;
                        string description = Find<Control>(workaround, "txtDescription").Text;
                        Assert.Contains("varchar / 20", description);
                        Assert.Contains("标题", description);
                    }
                });
            }
            finally
            {
                Drop(t1, t2);
            }
        }

        [Fact]
        public void ChoosingATableListsItsProceduresWhoseSourceIsInTheSqlPreviewAndSearchAndRefreshRelist()
        {
            string t = NewTable("id int PRIMARY KEY"), other = NewTable("id int");
            // The second procedure belongs to the other table, so the first listing must leave it
            // out while the keyword search must find it.
            string insert = "UP_Ins_" + t, select = "UP_Sel_" + t + "_PrimaryKey";
            Assert.True(Dal.ExecuteNonQuery("CREATE PROCEDURE " + insert + "(IN p_id int) BEGIN INSERT INTO " + t + " VALUES (p_id); END;"
                + " CREATE PROCEDURE UP_Ins_" + other + "() BEGIN END", false));
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        FrmWorkaround workaround = OpenProject(main, t);
                        CheckedListBoxControl procedures = Find<CheckedListBoxControl>(workaround, "chkboxProcedure");
                        // Procedures are loaded in the background, so the test waits until the
                        // list reads exactly the insert procedure.
                        Until(delegate () { return string.Join(" ", Texts(procedures)) == insert; });

                        procedures.SelectedIndex = 0;
                        Assert.Contains("INSERT INTO " + t + " VALUES (p_id);", SqlPreview(workaround));
                        Assert.Equal(new string[] { "p_id" }, Texts(Find<CheckedListBoxControl>(workaround, "chkboxMembers")));

                        //搜索：按关键字，不限于选中的表
                        WhenShown<FrmDialog>(delegate (FrmDialog dialog)
                        {
                            Find<Control>(dialog, "txtName").Text = other;
                            Find<Button>(dialog, "btOk").PerformClick();
                        });
                        workaround.SearchProcedure();
                        Until(delegate () { return string.Join(" ", Texts(procedures)) == "UP_Ins_" + other; });

                        //刷新：选中的表的存储过程，连同此后创建的
                        Assert.True(Dal.ExecuteNonQuery("CREATE PROCEDURE " + select + "() BEGIN END", false));
                        procedures.Focus();
                        workaround.Refurbish();
                        // The select procedure was created after the first listing, so the
                        // expected text is both names in list order, insert then select.
                        Until(delegate () { return string.Join(" ", Texts(procedures)) == insert + " " + select; });

                        //后台载入时数据库出错：记入日志，程序照常
                        System.Reflection.FieldInfo connection = Dal.GetType().GetField("connectionString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        string connectionString = (string)connection.GetValue(Dal);
                        string log = Path.Combine(Application.StartupPath, "DEAdjuvant.log");
                        // The log's current length is taken first so the wait below decodes only
                        // bytes appended afterwards; with 1000 bytes already present, only bytes
                        // from offset 1000 on are searched.
                        int logged = File.Exists(log) ? File.ReadAllBytes(log).Length : 0;
                        connection.SetValue(Dal, connectionString.Replace("Password=deadjuvant", "Password=wrong"));
                        try
                        {
                            workaround.BindProceduresByAsync();
                            Until(delegate ()
                            {
                                byte[] bytes = File.Exists(log) ? File.ReadAllBytes(log) : new byte[0];
                                return bytes.Length > logged && Encoding.UTF8.GetString(bytes, logged, bytes.Length - logged).Contains("载入存储过程时发生错误");
                            });
                        }
                        finally
                        {
                            // Restored in finally so the cleanup and later tests connect again
                            // even if the wait times out.
                            connection.SetValue(Dal, connectionString);
                        }
                        // The failed reload must leave the two previously listed procedures in
                        // place.
                        Assert.Equal(insert + " " + select, string.Join(" ", Texts(procedures)));
                    }
                });
            }
            finally
            {
                // Each DROP uses IF EXISTS because the test may already have removed some of these
                // procedures.
                Dal.ExecuteNonQuery("DROP PROCEDURE IF EXISTS " + insert + "; DROP PROCEDURE IF EXISTS " + select + "; DROP PROCEDURE IF EXISTS UP_Ins_" + other, false);
                Drop(t, other);
            }
        }

        [Fact]
        public void DeletingAProcedureAndThenAllDropsThemAndTheirWizardSettings()
        {
            string t = NewTable("id int PRIMARY KEY");
            // The three names sort as Del, Ins, Sel, which is the order the list is expected in,
            // so index 1 below is the insert procedure.
            string[] names = { "UP_Del_" + t + "_PrimaryKey", "UP_Ins_" + t, "UP_Sel_" + t + "_PrimaryKey" };
            //向导保存的设置：<方案>/<表>.xml 中每个存储过程一个 Procedure
            string settings = Path.Combine(Path.Combine(Application.StartupPath, "MariaDB"), t + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(settings));
            // One Procedure element per name is written, so the assertions can see which entries
            // deleting removes from the settings file.
            File.WriteAllText(settings, "<Procedures>" + string.Join("", Array.ConvertAll(names, n => "<Procedure Name=\"" + n + "\" />")) + "</Procedures>");
            foreach (string name in names) Assert.True(Dal.ExecuteNonQuery("CREATE PROCEDURE " + name + "() BEGIN END", false));
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    using (Answerer answers = new Answerer())
                    {
                        FrmWorkaround workaround = OpenProject(main, t);
                        CheckedListBoxControl procedures = Find<CheckedListBoxControl>(workaround, "chkboxProcedure");
                        Until(delegate () { return procedures.Items.Count == 3; });
                        procedures.Focus();
                        procedures.SelectedIndex = 1;

                        workaround.Delete();
                        Assert.Equal(new string[] { names[0], names[2] }, Texts(procedures));
                        Assert.Equal(2, Dal.GetProcedures(t, "").Count);
                        // Deleting one procedure removes its setting entry but keeps the others in
                        // the file.
                        Assert.DoesNotContain(names[1], File.ReadAllText(settings));
                        Assert.Contains(names[2], File.ReadAllText(settings));

                        procedures.Focus();
                        workaround.DeleteAll();
                        Assert.Empty(procedures.Items);
                        Assert.Empty(Dal.GetProcedures(t, ""));
                        Assert.DoesNotContain("Procedure Name", File.ReadAllText(settings));
                        // Answerer records the confirmation messages in the order asked, one per
                        // delete.
                        Assert.Equal(new string[] { "你将要删除选中的存储过程,是否确定？", "你将要删除当前列表中所有存储过程,是否确定？" }, answers.Messages);
                        Assert.Equal("ok，已成功删除所有存储过程", LastTask(main).Title);
                    }
                });
            }
            finally
            {
                foreach (string name in names) Dal.ExecuteNonQuery("DROP PROCEDURE IF EXISTS " + name, false);
                File.Delete(settings);
                Drop(t);
            }
        }

        [Fact]
        public void ViewsAndFunctionsAreListedShowTheirSourceAndMembersAndAreDeleted()
        {
            string t = NewTable("id int PRIMARY KEY, title varchar(20)");
            string view = "v_" + t, function = "f_" + t;
            Assert.True(Dal.ExecuteNonQuery("CREATE VIEW " + view + " AS SELECT id, title FROM " + t + ";"
                + " CREATE FUNCTION " + function + "(a int) RETURNS int DETERMINISTIC RETURN a + 1", false));
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    using (Answerer answers = new Answerer())
                    {
                        // An empty name selects no table, so the member list depends only on the
                        // chosen view or function.
                        FrmWorkaround workaround = OpenProject(main, string.Empty);
                        CheckedListBoxControl views = Find<CheckedListBoxControl>(workaround, "chkViews");
                        CheckedListBoxControl functions = Find<CheckedListBoxControl>(workaround, "chkFunctions");
                        CheckedListBoxControl members = Find<CheckedListBoxControl>(workaround, "chkboxMembers");
                        XtraTabControl tabs = Find<XtraTabControl>(workaround);
                        //刷新数据表区：视图与函数照旧列出
                        workaround.RefurbishTable();
                        Assert.Contains(view, Texts(views));
                        Assert.Contains(function, Texts(functions));

                        tabs.SelectedTabPage = Find<XtraTabPage>(workaround, "tpViews");
                        views.SelectedIndex = Texts(views).IndexOf(view);
                        // The view's source in the SQL preview quotes its name in backticks.
                        Assert.Contains("VIEW `" + view + "`", SqlPreview(workaround));
                        Assert.Equal(new string[] { "id", "title" }, Texts(members));
                        //「数据表成员」：没有选中数据表时成员区清空
                        workaround.BindObjectParms(MemberTypes.table);
                        Assert.Empty(members.Items);
                        views.Focus();
                        workaround.Delete();
                        Assert.DoesNotContain(view, Texts(views));

                        tabs.SelectedTabPage = Find<XtraTabPage>(workaround, "tpFunctions");
                        functions.SelectedIndex = Texts(functions).IndexOf(function);
                        Assert.Contains("RETURN a + 1", SqlPreview(workaround));
                        // A function's members list its return value first and then its parameter
                        // a.
                        Assert.Equal(new string[] { "[返回值]", "a" }, Texts(members));
                        functions.Focus();
                        workaround.Delete();
                        Assert.DoesNotContain(function, Texts(functions));

                        // The database itself is queried to confirm that both objects were really
                        // dropped, not only removed from the lists.
                        Assert.Empty(Dal.GetViews().Tables[0].Select("name = '" + view + "'"));
                        Assert.Empty(Dal.GetFunctions().Tables[0].Select("name = '" + function + "'"));
                        Assert.Equal(new string[] { "你将要删除选中的视图，是否确定？", "你将要删除选中的自定义函数，是否确定？" }, answers.Messages);
                    }
                });
            }
            finally
            {
                Dal.ExecuteNonQuery("DROP VIEW IF EXISTS " + view + "; DROP FUNCTION IF EXISTS " + function, false);
                Drop(t);
            }
        }

        [Fact]
        public void DeletingTheChosenTableDropsItAndLogsATask()
        {
            string t = NewTable("id int");
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        FrmWorkaround workaround = OpenProject(main, t);
                        CheckedListBoxControl tables = Find<CheckedListBoxControl>(workaround, "chkboxTable");
                        tables.Focus();
                        // The Answerer covers only the Delete call, confirming its prompt.
                        using (new Answerer()) workaround.Delete();

                        Assert.DoesNotContain(t, Texts(tables));
                        Assert.Empty(Dal.GetTables().Tables[0].Select("name = '" + t + "'"));
                        Assert.Equal("ok，已成功删除数据表", LastTask(main).Title);
                    }
                });
            }
            finally
            {
                Drop(t);
            }
        }

        [Fact]
        public void ShrinkingTheDatabaseLogsItsResult()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    FrmWorkaround workaround = OpenProject(main, string.Empty);
                    using (new Answerer()) workaround.收缩数据库();
                    Assert.Equal("ok，收缩数据库成功", LastTask(main).Title);
                }
            });
        }

        [Fact]
        public void BrowsingTheStructureWritesTheTablesHtmlAndOpensIt()
        {
            string t = NewTable("id int PRIMARY KEY COMMENT '编号'");
            // The structure page is written to the internet cache folder as <table>.htm, and the
            // page must open that exact path.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), t + ".htm");
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        OpenProject(main, t).浏览数据结构();

                        // The column comment cell ends with a non-breaking space entity.
                        Assert.Contains("<td>编号&nbsp;</td>", File.ReadAllText(file));
                        FrmWebBrowser page = Child<FrmWebBrowser>(main);
                        Assert.Equal(file, page.Url);
                        Assert.Equal("表「" + t + "」的结构", page.Text);
                    }
                });
            }
            finally
            {
                File.Delete(file);
                Drop(t);
            }
        }

        [Fact]
        public void ExportingTheDocumentWritesEveryChosenTableAndOpensIt()
        {
            string t1 = NewTable("id int COMMENT '一号表的列'");
            string t2 = NewTable("id int");
            string t3 = NewTable("id int");
            string file = Path.Combine(Path.GetTempPath(), t1 + ".htm");
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        // Opening the export page for t1 checks t1 in advance; t2 is checked here
                        // and t3 stays unchecked, so the document must contain only t1 and t2.
                        main.ExportDocument(t1);
                        FrmExportDocument export = Child<FrmExportDocument>(main);
                        CheckedListBoxControl tables = Find<CheckedListBoxControl>(export, "chkTables");
                        List<string> names = Texts(tables);
                        Assert.Equal(CheckState.Checked, tables.Items[names.IndexOf(t1)].CheckState);
                        Assert.Equal(CheckState.Unchecked, tables.Items[names.IndexOf(t3)].CheckState);
                        tables.Items[names.IndexOf(t2)].CheckState = CheckState.Checked;
                        Find<Control>(export, "txtPath").Text = file;

                        GridControl grid = Find<GridControl>(main, "gridTask");
                        DataTable tasks = ((DataSet)grid.DataSource).Tables[grid.DataMember];
                        // The task count before exporting marks the end of the export: the wait
                        // below ends once a new task row appears.
                        int count = tasks.Rows.Count;
                        //导出线程不直接改动界面控件
                        WithCrossThreadCheck(delegate ()
                        {
                            Find<SimpleButton>(export, "btExport").PerformClick();
                            Until(delegate () { return tasks.Rows.Count > count; });
                        });

                        string html = File.ReadAllText(file);
                        Assert.Contains("数据表「" + t1 + "」", html);
                        Assert.Contains("一号表的列", html);
                        Assert.Contains("数据表「" + t2 + "」", html);
                        // The unchecked table must not appear anywhere in the document.
                        Assert.DoesNotContain(t3, html);
                        Assert.Equal(file, Child<FrmWebBrowser>(main).Url);
                        Assert.Equal("ok，已成功导出文档", LastTask(main).Title);

                        //导出时关闭窗体：导出线程随之结束，程序照常
                        Find<SimpleButton>(export, "btExport").PerformClick();
                        // The second export is started and the form closed while it runs; the
                        // two-second deadline bounds how long the wait lasts.
                        DateTime end = DateTime.Now.AddSeconds(2);
                        CloseWhileRunning(export, delegate () { return DateTime.Now > end; });
                    }
                });
            }
            finally
            {
                // The exported file and all three tables are removed even when an assertion
                // failed.
                File.Delete(file);
                Drop(t1, t2, t3);
            }
        }
    }
}
