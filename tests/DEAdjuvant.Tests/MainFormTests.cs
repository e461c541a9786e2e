using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Pelbevex.APIEncase;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.Model;
using Xunit;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// 主窗体：按 Program.ApplicationStart 的方式（先建共享内存，再 new FrmMain()）在 STA 线程上创建
    /// </summary>
    public class MainFormTests
    {
        internal static void RunSta(ThreadStart body)
        {
            Exception error = null;
            Thread thread = new Thread(delegate ()
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal static FrmMain CreateMain()
        {
            FieldInfo sharedMemory = typeof(FrmMain).Assembly.GetType("Pelbevex.DE.DEAdjuvant.Program").GetField("sharedMemory");
            if (sharedMemory.GetValue(null) == null)
            {
                sharedMemory.SetValue(null, MemoryMappedFile.CreateMMF("Local\\sharedMemory_DEAdjuvant.Tests", MemoryMappedFile.FileAccess.ReadWrite, 8));
            }
            FrmMain main = new FrmMain();
            Assert.False(main.FrmClose);
            main.Show();
            Application.DoEvents();
            return main;
        }

        [Fact]
        public void MainFormCreatedWithTheShippedConfigHasTheSchemeInItsTitle()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    Assert.Equal("MariaDB -- .net项目开发工具(V2.2.0.3)", main.Text);
                }
            });
        }

        [Fact]
        public void OutputShowsTheTextAndAddsATaskRowButIgnoresBlankText()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    main.Output("ok，已成功执行。", 1, "ok，执行成功");
                    main.Output("  ", 0, "空输出");

                    Assert.Contains("ok，已成功执行。", main.Controls.Find("txtOutput", true)[0].Text);
                    GridControl grid = (GridControl)main.Controls.Find("gridTask", true)[0];
                    DataTable tasks = ((DataSet)grid.DataSource).Tables[grid.DataMember];
                    Assert.Equal(1, tasks.Rows.Count);
                    Assert.Equal("ok，执行成功", ((TasksRow)tasks.Rows[0]).Title);
                    Assert.Equal("ok，已成功执行。", ((TasksRow)tasks.Rows[0]).Description);
                }
            });
        }

        [Fact]
        public void CloseAllWithoutCurrentClosesTheOtherPagesAndLeavesTheActiveOne()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    main.OpenWebBrowser("about:blank#1", "页面1", 80);
                    main.OpenWebBrowser("about:blank#2", "页面2", 80);
                    main.OpenWebBrowser("about:blank#3", "页面3", 80);
                    Form second = Array.Find(main.MdiChildren, delegate (Form f) { return f.Text == "页面2"; });
                    second.Activate();
                    Application.DoEvents();
                    Assert.Same(second, main.ActiveMdiChild);

                    main.CloseAllWithoutCurrent();
                    Application.DoEvents();

                    Assert.Equal(new Form[] { second }, main.MdiChildren);
                    Assert.Equal("about:blank#2", ((FrmWebBrowser)second).Url);
                }
            });
        }

        [Fact]
        public void ColorimpactGivesTheHtmlCodeEvenForANamedColor()
        {
            Assert.Equal("#FF0000", FrmColorimpact.GetColorCode(Color.Red));
            Assert.Equal("#0054E3", FrmColorimpact.GetColorCode(Color.FromArgb(0, 84, 227)));
        }
    }
}
