/*
 * Tests the main MDI form and provides the helpers that the settings tests reuse. Every test does
 * its form work through RunSta on a new STA thread. Each builds the form with CreateMain, which
 * first puts a memory-mapped block into Program.sharedMemory by reflection. The tests then drive
 * the form by pumping messages with Application.DoEvents, Until or a nested Application.Run.
 * WinForms timers answer modal dialogs from inside their own message loops: WhenShown handles one
 * form type, and Answerer handles message boxes and Mono file dialogs. FakeProgram shell scripts
 * stand in for external programs, and tests read the arguments those scripts received back from a
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Pelbevex.APIEncase;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Components;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.Model;
using Xunit;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// 主窗体：按 Program.ApplicationStart 的方式（先建共享内存，再 new FrmMain()）在 STA 线程上创建；
    /// 其余测试共用此处的 STA 线程、主窗体、数据访问、查找控件与应答模态框
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Runs body on a new thread and blocks until it ends, because WinForms windows and the
        /// clipboard need a single-threaded apartment. An exception from body is caught on that
        /// thread and rethrown here, so xUnit reports it with its original stack trace and the test
        /// fails. Without the catch, it would be an unhandled thread exception that ends the
        /// process.
        /// </summary>
        internal static void RunSta(ThreadStart body)
        {
            // The closure writes this variable, and it is read only after Join, so the read sees
            // the worker's final value.
            Exception error = null;
            Thread thread = new Thread(delegate ()
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            // The apartment state must be set before Start; setting it on a thread that has
            // already started throws.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Capture(...).Throw keeps the worker's stack trace, which a plain throw would
            // replace.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal static FrmMain CreateMain()
        {
            // Program is reached by its type name through reflection. This reproduces the start-up
            // order, in which the shared memory exists before FrmMain is constructed.
            FieldInfo sharedMemory = typeof(FrmMain).Assembly.GetType("Pelbevex.DE.DEAdjuvant.Program").GetField("sharedMemory");
            // The block is created only once per test process, and later CreateMain calls reuse
            // the static value instead of opening the named mapping again.
            if (sharedMemory.GetValue(null) == null)
            {
                // An 8-byte read/write mapping under the session-local "Local\" namespace.
                sharedMemory.SetValue(null, MemoryMappedFile.CreateMMF("Local\\sharedMemory_DEAdjuvant.Tests", MemoryMappedFile.FileAccess.ReadWrite, 8));
            }
            FrmMain main = new FrmMain();
            // FrmClose starts false; the exit test later expects it to be true.
            Assert.False(main.FrmClose);
            //程序只有一个主窗体；测试中释放后即退订配置的静态事件，以后保存配置时不再调到它
            main.Disposed += delegate
            {
                // The handlers are rebuilt from their method names; because -= matches a delegate
                // with the same target and method, this removes the form's own subscriptions.
                DESchemes.SchemeChanged -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "DESchemes_SchemeChanged");
                DEPlugins.PluginChanged -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "DEPlugins_PluginChanged");
            };
            // Show followed by DoEvents lets Load and the first layout run before a test touches
            // controls.
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// 配置所建的数据访问插件（需要 ./start.sh db 准备的数据库）；先读取配置（ConfigManager 的静态构造）
        /// </summary>
        internal static IDataaccess Dal
        {
            get
            {
                // Asserting a non-empty plugin path makes the test fail early when no plugin
                // directory is configured, instead of failing later inside PluginManager.
                Assert.NotEmpty(ConfigManager.PluginPath);
                return PluginManager.Plugin_Dataaccess;
            }
        }

        /// <summary>
        /// root 之下名为 name 的 T 类控件；name 为 null 时为第一个 T 类控件
        /// </summary>
        internal static T Find<T>(Control root, string name = null) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                // Depth-first search: a matching direct child wins before its descendants;
                // otherwise that child's whole subtree is searched before the next sibling. With
                // name null, the first T in this order is returned.
                T found = c is T && (name == null || c.Name == name) ? (T)c : Find<T>(c, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// 主窗体中已打开的 T 类子窗体
        /// </summary>
        internal static T Child<T>(FrmMain main) where T : Form
        {
            // Messages are pumped first so that children opened by queued messages are already in
            // MdiChildren. When there is no match, Array.Find returns null and the cast yields
            // null.
            Application.DoEvents();
            return (T)Array.Find(main.MdiChildren, delegate (Form f) { return f is T; });
        }

        /// <summary>
        /// 处理消息直到条件成立（后台线程的结果 Invoke 回界面）
        /// </summary>
        internal static void Until(Func<bool> done)
        {
            // The loop has a 30-second deadline. Each round checks done, fails through Assert once
            // the deadline has passed, pumps messages so results invoked from background threads
            // arrive, then sleeps 20 ms.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "等待超时");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// 执行 act，其间后台线程直接访问界面控件即产生异常
        /// </summary>
        internal static void WithCrossThreadCheck(Action act)
        {
            // The check is on only while act runs, and the finally block sets it back to false
            // even if act throws, so other tests run with it off.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                act();
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }

        /// <summary>
        /// 关闭正在后台运行的页面，处理消息直到 finished（其后台线程结束）；其间后台线程中未处理的异常令测试失败
        /// </summary>
        internal static void CloseWhileRunning(AbstractMDIChildFrm form, Func<bool> finished)
        {
            // Collects the exception objects of unhandled exceptions on any thread while the page
            // closes; the list must stay empty.
            List<object> unhandled = new List<object>();
            UnhandledExceptionEventHandler record = delegate (object sender, UnhandledExceptionEventArgs e) { unhandled.Add(e.ExceptionObject); };
            AppDomain.CurrentDomain.UnhandledException += record;
            try
            {
                form.frmClosedConfirm = false;
                form.Close();
                // Messages are pumped until finished reports that the page's worker has ended; the
                // extra DoEvents lets the closing and disposal messages run before the checks.
                Until(finished);
                Application.DoEvents();
            }
            finally
            {
                // The handler is detached in finally, so a timeout in Until does not leave it
                // subscribed for later tests.
                AppDomain.CurrentDomain.UnhandledException -= record;
            }
            Assert.True(form.IsDisposed);
            Assert.Empty(unhandled);
        }

        /// <summary>
        /// 模态窗体 T 出现后在其消息循环中执行 act
        /// </summary>
        internal static void WhenShown<T>(Action<T> act) where T : Form
        {
            // The timer ticks on this thread's message loop, so it also fires inside a modal
            // dialog's loop. It must therefore be started before the call that shows the dialog,
            // because that call blocks. The timer is disposed before act runs, so act is called at
            // most once, for the first visible T.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!(f is T) || !f.Visible) continue;
                    timer.Dispose();
                    act((T)f);
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>程序弹出的模态框：消息框记下文字并答「是」；打开文件框选 FileToOpen 并按「打开」</summary>
        internal sealed class Answerer : IDisposable
        {
            /// <summary>
            /// The texts of the answered message boxes, in the order they were seen.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            public string FileToOpen;
            /// <summary>
            /// A WinForms timer, so Tick runs on the creating thread even while a modal dialog is
            /// open.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

            public Answerer()
            {
                // Polls every 20 ms until the answerer is disposed.
                timer.Interval = 20;
                timer.Tick += new EventHandler(Tick);
                timer.Start();
            }

            private void Tick(object sender, EventArgs e)
            {
                // Walks from the last open form to the first, so the newest form is handled first
                // and a form leaving the collection does not shift the indexes still to visit.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    // Forms are recognised by private instance fields: a form with msgbox_text is
                    // treated as a message box, and a form whose owner field holds a FileDialog is
                    // treated as the file dialog's window.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    FieldInfo owner = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (!form.Visible) continue;
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(form));
                        // Setting DialogResult on a modal form ends its ShowDialog. Every message
                        // box gets Yes, so every confirmation is accepted.
                        form.DialogResult = DialogResult.Yes;
                    }
                    else if (owner != null && owner.GetValue(form) is FileDialog)
                    {
                        // Mono 的文件框：在「文件名」框里填上完整路径，按「打开」
                        Control(owner.GetValue(form), "fileNameComboBox").Text = FileToOpen;
                        ((Button)Control(owner.GetValue(form), "openSaveButton")).PerformClick();
                    }
                }
            }

            private static Control Control(object dialog, string field)
            {
                // Reads a non-public field that is declared on FileDialog itself from the dialog
                // object, and returns it as a Control.
                return (Control)typeof(FileDialog).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            }

            /// <summary>
            /// Stops the polling; the tests end it with a using block.
            /// </summary>
            public void Dispose() { timer.Dispose(); }
        }

        /// <summary>
        /// 代替外部程序的脚本：把收到的参数写入 path + ".txt"
        /// </summary>
        internal static void FakeProgram(string path)
        {
            // The script writes "$*" (all arguments joined by single spaces) to a .tmp file and
            // then renames it to path.txt. A caller polling for the .txt file therefore never
            // reads a partly written file. chmod makes the script executable.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\nprintf '%s' \"$*\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.txt\"\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        [Fact]
        public void MainFormCreatedWithTheShippedConfigHasTheSchemeInItsTitle()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    // The title is the current scheme's name followed by the program caption.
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
                    // Text made only of spaces must add no task row, so exactly one row is
                    // expected below.
                    main.Output("  ", 0, "空输出");

                    Assert.Contains("ok，已成功执行。", main.Controls.Find("txtOutput", true)[0].Text);
                    GridControl grid = (GridControl)main.Controls.Find("gridTask", true)[0];
                    // The grid is bound to a DataSet, and the table is selected by the grid's
                    // DataMember.
                    DataTable tasks = ((DataSet)grid.DataSource).Tables[grid.DataMember];
                    Assert.Equal(1, tasks.Rows.Count);
                    Assert.Equal("ok，执行成功", ((TasksRow)tasks.Rows[0]).Title);
                    Assert.Equal("ok，已成功执行。", ((TasksRow)tasks.Rows[0]).Description);

                    //任务列表序列化后读回
                    MemoryStream stream = new MemoryStream();
                    // A BinaryFormatter round trip checks that the task DataSet is serialisable
                    // and comes back as a TasksBusinessEntity with the same row.
                    new BinaryFormatter().Serialize(stream, tasks.DataSet);
                    stream.Position = 0;
                    TasksBusinessEntity read = (TasksBusinessEntity)new BinaryFormatter().Deserialize(stream);
                    Assert.Equal("ok，执行成功", read.TableTasksDataEntity[0].Title);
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
                    // The middle page is made active, so the test can show that the active page is
                    // kept rather than the first or last one.
                    Form second = Array.Find(main.MdiChildren, delegate (Form f) { return f.Text == "页面2"; });
                    second.Activate();
                    Application.DoEvents();
                    Assert.Same(second, main.ActiveMdiChild);

                    main.CloseAllWithoutCurrent();
                    Application.DoEvents();

                    // Only the active page remains, and it still shows its own address.
                    Assert.Equal(new Form[] { second }, main.MdiChildren);
                    Assert.Equal("about:blank#2", ((FrmWebBrowser)second).Url);
                }
            });
        }

        [Fact]
        public void ExitWithAPageOpenAsksFirstAndEndsTheProgramsMessageLoop()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                using (Answerer answers = new Answerer())
                using (System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer())
                {
                    main.OpenWebBrowser("about:blank", "页面", 80);
                    bool timedOut = false;
                    guard.Interval = 20000;
                    // If Application.Run has not returned within 20 seconds, the guard sets
                    // timedOut and ends the loop, so the test fails instead of hanging.
                    guard.Tick += delegate { timedOut = true; Application.ExitThread(); };
                    guard.Start();
                    // BeginInvoke queues the exit so that it runs once Application.Run starts
                    // pumping; the Answerer answers Yes to the exit prompt.
                    main.BeginInvoke(new MethodInvoker(((IMain)main).退出));

                    Application.Run(main);   //如 Program.ApplicationStart：退出时消息循环结束

                    Assert.False(timedOut);
                    Assert.Equal(new string[] { "你将要退出务系统,是否确定？" }, answers.Messages);
                    Assert.True(main.FrmClose);
                    Assert.Equal("正在退出...", main.Text);
                }
            });
        }

        [Fact]
        public void HidingTheMainWindowLeavesATrayNoticeAndShowingRestoresIt()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    ((IMain)main).ShowOrHiddleForm();
                    Assert.False(main.Visible);
                    Assert.False(main.ShowInTaskbar);
                    // TaskNotify.Instance is disposed at the end of the test, so later tests do
                    // not start with a visible tray notice.
                    Assert.True(TaskNotify.Instance.Visible);

                    ((IMain)main).ShowOrHiddleForm();
                    Assert.True(main.Visible);
                    Assert.True(main.ShowInTaskbar);
                    TaskNotify.Instance.Dispose();
                }
            });
        }

        [Fact]
        public void HelpPagesOpenOnceEachWithTheirAddressAndAboutShowsTheVersion()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                {
                    IMain menu = main;
                    menu.HelpCenter();
                    menu.ContactAuthor();
                    menu.LatestAbout();
                    // The second HelpCenter call must reuse the page already open, so only three
                    // pages exist, in the order they were first opened, and the help page is
                    // active.
                    menu.HelpCenter();

                    List<string> pages = new List<string>();
                    foreach (Form f in main.MdiChildren) pages.Add(f.Text + " " + ((FrmWebBrowser)f).Url);
                    // The help file address is built from Application.StartupPath.
                    string chm = "mk:@MSITStore:" + Application.StartupPath + "/HELPS.CHM::/";
                    Assert.Equal(new string[] { "帮助中心 " + chm + "Index.htm", "联系作者 " + chm + "Htmls/ContactAuthor.htm",
                        "最新动态 http://author-blog.example/archive/2007/06/07/774503.html" }, pages);
                    Assert.Equal("帮助中心", main.ActiveMdiChild.Text);

                    string version = null;
                    // The handler is registered before About, because About shows a modal dialog
                    // and returns only after the handler closes it.
                    WhenShown<FrmAbort>(delegate (FrmAbort about)
                    {
                        version = Find<Label>(about, "lblVersion").Text;
                        about.Close();
                    });
                    menu.About();
                    Assert.Equal("V2.2.0.3", version);
                }
            });
        }

        [Fact]
        public void RecommendHandsTheMailtoToTheDesktopOpener()
        {
            // A unique temporary folder holds the fake xdg-open.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string path = Environment.GetEnvironmentVariable("PATH");
            //API.ShellExecute 在 Mono 下交给 PATH 中的 xdg-open
            FakeProgram(Path.Combine(folder, "xdg-open"));
            // The folder is put first on PATH so the fake script is found before any real one; the
            // finally block restores the old PATH.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        ((IMain)main).Recommend();
                    }
                });
                // Polls until the script has renamed its output into place.
                Until(delegate () { return File.Exists(Path.Combine(folder, "xdg-open.txt")); });
                // Only the start of the mailto argument is checked.
                Assert.StartsWith("mailto:xxx@xxx.com?subject=向你推荐一款好的.net开发工具&body=.net项目开发工具是一款", File.ReadAllText(Path.Combine(folder, "xdg-open.txt")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ColourPickedOnTheScreenGoesToTheClipboardAsItsHtmlCode()
        {
            RunSta(delegate ()
            {
                using (FrmMain main = CreateMain())
                using (Form patch = new Form())
                {
                    //屏幕上一块已知颜色
                    patch.FormBorderStyle = FormBorderStyle.None;
                    patch.StartPosition = FormStartPosition.Manual;
                    // A 200×200 topmost patch at the screen origin, with colour (0, 84, 227), so
                    // that the screen snapshot holds a known colour at (100, 100).
                    patch.Bounds = new Rectangle(0, 0, 200, 200);
                    patch.BackColor = Color.FromArgb(0, 84, 227);
                    patch.TopMost = true;
                    patch.Show();
                    patch.Refresh();

                    ((IMain)main).ColorPick();
                    //吸取：屏幕快照铺满屏幕，单击其上一点
                    Form screen = null;
                    Until(delegate ()
                    {
                        // The snapshot form is recognised by its cross cursor and its visibility.
                        foreach (Form f in Application.OpenForms) if (f.Cursor == Cursors.Cross && f.Visible) screen = f;
                        return screen != null;
                    });
                    // OnMouseClick is protected, so it is invoked by reflection with a left click
                    // at (100, 100), which lies inside the patch. The colour 0, 84, 227 becomes
                    // the hex pairs 00, 54 and E3, giving #0054E3.
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0) });

                    FrmColorimpact picker = null;
                    // The last FrmColorimpact among the open forms is taken as the picker; it is
                    // closed at the end.
                    foreach (Form f in Application.OpenForms) if (f is FrmColorimpact) picker = (FrmColorimpact)f;
                    Assert.False(screen.Visible);
                    Assert.Equal("#0054E3", Clipboard.GetText());
                    Assert.Equal("#0054E3", Find<Control>(picker, "txtCode").Text);
                    picker.Close();
                }
            });
        }
    }
}
