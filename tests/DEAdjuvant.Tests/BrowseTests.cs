using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Common;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.Model;
using Xunit;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// 浏览数据库（问题 9）：FrmMain 打开的主页面 FrmWorkaround 与导出文档页 FrmExportDocument，在测试自建的 MariaDB 数据表上
    /// </summary>
    public class BrowseTests
    {
        private static string NewTable(string columns)
        {
            string t = "br_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.NotEmpty(ConfigManager.PluginPath);
            Assert.True(PluginManager.Plugin_Dataaccess.ExecuteNonQuery("CREATE TABLE " + t + " (" + columns + ") COMMENT '浏览测试'", false));
            return t;
        }

        private static void Drop(params string[] tables)
        {
            foreach (string t in tables)
            {
                PluginManager.Plugin_Dataaccess.ExecuteNonQuery("DROP TABLE IF EXISTS " + t, false);
            }
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static List<string> Texts(CheckedListBoxControl list)
        {
            List<string> texts = new List<string>();
            foreach (CheckedListBoxItem item in list.Items) texts.Add(((ParmItem)item.Value).TextField);
            return texts;
        }

        /// <summary>
        /// 新建工程，并选中数据表
        /// </summary>
        private static FrmWorkaround OpenProject(FrmMain main, string table)
        {
            main.CreateNewProject();
            FrmWorkaround workaround = (FrmWorkaround)Array.Find(main.MdiChildren, delegate (Form f) { return f is FrmWorkaround; });
            CheckedListBoxControl tables = Find<CheckedListBoxControl>(workaround, "chkboxTable");
            tables.SelectedIndex = Texts(tables).IndexOf(table);
            Application.DoEvents();
            return workaround;
        }

        /// <summary>
        /// 对接下来弹出的消息框回答“是”
        /// </summary>
        private static void AnswerYes()
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal)
                    {
                        timer.Dispose();
                        f.DialogResult = DialogResult.Yes;
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static TasksRow LastTask(FrmMain main)
        {
            GridControl grid = Find<GridControl>(main, "gridTask");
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
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = MainFormTests.CreateMain())
                    {
                        FrmWorkaround workaround = OpenProject(main, t1);
                        List<string> tables = Texts(Find<CheckedListBoxControl>(workaround, "chkboxTable"));
                        Assert.Contains(t1, tables);
                        Assert.Contains(t2, tables);

                        CheckedListBoxControl members = Find<CheckedListBoxControl>(workaround, "chkboxMembers");
                        Assert.Equal(new string[] { "id", "title" }, Texts(members));
                        Assert.Contains("(浏览测试)", Find<Control>(workaround, "txtDescription").Text);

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
        public void LoadingTheTemporaryColumnsAppendsTheOnesSavedBesideTheScheme()
        {
            string t = NewTable("id int PRIMARY KEY, title varchar(20)");
            //DEConfigs.SchemePath：<程序目录>/<当前方案>
            string scheme = (string)typeof(FrmMain).Assembly.GetType("Pelbevex.DE.DEAdjuvant.DEConfigs").GetProperty("SchemePath").GetValue(null, null);
            string path = Path.Combine(scheme, t + ".tableex");
            try
            {
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = MainFormTests.CreateMain())
                    {
                        FrmWorkaround workaround = OpenProject(main, t);

                        //表设计器以 DataTransfer.SerializeObject 保存的临时列：字段表中可写的列
                        DataTable temp = PluginManager.Plugin_Dataaccess.GetColumns(t).Tables[0].Copy();
                        temp.Constraints.Clear();
                        temp.Columns.Remove("Index");
                        temp.Rows.RemoveAt(0);
                        temp.Rows[0]["name"] = "tmp_note";
                        DataSet saved = new DataSet();
                        saved.Tables.Add(temp);
                        Directory.CreateDirectory(scheme);
                        DataTransfer.SerializeObject(saved, path);

                        workaround.载入临时列();
                        Assert.Equal(new string[] { "id", "title", "tmp_note" }, Texts(Find<CheckedListBoxControl>(workaround, "chkboxMembers")));
                    }
                });
            }
            finally
            {
                File.Delete(path);
                Drop(t);
            }
        }

        [Fact]
        public void TableMembersWithNoTableChosenLeaveTheMembersEmpty()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = MainFormTests.CreateMain())
                {
                    FrmWorkaround workaround = OpenProject(main, string.Empty);
                    workaround.BindObjectParms(MemberTypes.table);
                    Assert.Empty(Texts(Find<CheckedListBoxControl>(workaround, "chkboxMembers")));
                }
            });
        }

        [Fact]
        public void DeletingTheChosenTableDropsItAndLogsATask()
        {
            string t = NewTable("id int");
            try
            {
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = MainFormTests.CreateMain())
                    {
                        FrmWorkaround workaround = OpenProject(main, t);
                        CheckedListBoxControl tables = Find<CheckedListBoxControl>(workaround, "chkboxTable");
                        tables.Focus();
                        AnswerYes();
                        workaround.Delete();

                        Assert.DoesNotContain(t, Texts(tables));
                        Assert.Empty(PluginManager.Plugin_Dataaccess.GetTables().Tables[0].Select("name = '" + t + "'"));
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
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = MainFormTests.CreateMain())
                {
                    FrmWorkaround workaround = OpenProject(main, string.Empty);
                    AnswerYes();
                    workaround.收缩数据库();
                    Assert.Equal("ok，收缩数据库成功", LastTask(main).Title);
                }
            });
        }

        [Fact]
        public void BrowsingTheStructureWritesTheTablesHtmlAndOpensIt()
        {
            string t = NewTable("id int PRIMARY KEY COMMENT '编号'");
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), t + ".htm");
            try
            {
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = MainFormTests.CreateMain())
                    {
                        OpenProject(main, t).浏览数据结构();

                        Assert.Contains("<td>编号&nbsp;</td>", File.ReadAllText(file));
                        FrmWebBrowser page = (FrmWebBrowser)Array.Find(main.MdiChildren, delegate (Form f) { return f is FrmWebBrowser; });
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
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = MainFormTests.CreateMain())
                    {
                        main.ExportDocument(t1);
                        FrmExportDocument export = (FrmExportDocument)Array.Find(main.MdiChildren, delegate (Form f) { return f is FrmExportDocument; });
                        CheckedListBoxControl tables = Find<CheckedListBoxControl>(export, "chkTables");
                        List<string> names = Texts(tables);
                        Assert.Equal(CheckState.Checked, tables.Items[names.IndexOf(t1)].CheckState);
                        Assert.Equal(CheckState.Unchecked, tables.Items[names.IndexOf(t3)].CheckState);
                        tables.Items[names.IndexOf(t2)].CheckState = CheckState.Checked;
                        Find<Control>(export, "txtPath").Text = file;

                        GridControl grid = Find<GridControl>(main, "gridTask");
                        DataTable tasks = ((DataSet)grid.DataSource).Tables[grid.DataMember];
                        int count = tasks.Rows.Count;
                        Find<SimpleButton>(export, "btExport").PerformClick();
                        DateTime until = DateTime.Now.AddSeconds(30);
                        while (tasks.Rows.Count == count && DateTime.Now < until)
                        {
                            Application.DoEvents();
                        }

                        string html = File.ReadAllText(file);
                        Assert.Contains("数据表「" + t1 + "」", html);
                        Assert.Contains("一号表的列", html);
                        Assert.Contains("数据表「" + t2 + "」", html);
                        Assert.DoesNotContain(t3, html);
                        Assert.Equal(file, ((FrmWebBrowser)Array.Find(main.MdiChildren, delegate (Form f) { return f is FrmWebBrowser; })).Url);
                        Assert.Equal("ok，已成功导出文档", LastTask(main).Title);
                    }
                });
            }
            finally
            {
                File.Delete(file);
                Drop(t1, t2, t3);
            }
        }
    }
}
