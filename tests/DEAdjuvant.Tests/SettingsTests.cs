/*
 * Tests the system configuration: schemes, plugin management, paint style and upgrade mode. It
 * checks both the static lists in memory and the XML written to a temporary copy of the
 * application configuration. Most tests go through WithMain, which runs WithMainOnSta on an STA
 * thread. WithMainOnSta records the shared static state, points the AppDomain's configuration file
 * at the copy and adds any extra schemes copied from the current one. It then builds FrmMain and
 * an Answerer and passes the body the form, the copy's path and the answerer. Its finally block
 * writes the recorded settings back, refills the lists in place and reloads the original
 * configuration. XPath helpers read saved values from the file, and NextStart reads them as a new
 * program start would.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.DEAdjuvant;
using Xunit;

using static DEAdjuvant.Tests.MainFormTests;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// 系统配置（issue 13）：方案、插件管理、界面风格与升级模式，经 FrmMain 打开的 FrmConfig 与主菜单。
    /// 配置写入临时副本；共享的静态状态（方案、插件、外观）在测试后还原。
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// The part of the main form's title that follows the current scheme's name.
        /// </summary>
        private const string Caption = " -- .net项目开发工具(V2.2.0.3)";
        /// <summary>
        /// The internal DEConfigs type, fetched by name through reflection.
        /// </summary>
        private static readonly Type DEConfigs = typeof(FrmMain).Assembly.GetType("Pelbevex.DE.DEAdjuvant.DEConfigs");

        private static void WithMain(Action<FrmMain, string, Answerer> body, params string[] extraSchemes)
        {
            MainFormTests.RunSta(delegate () { WithMainOnSta(body, extraSchemes); });
        }

        private static void WithMainOnSta(Action<FrmMain, string, Answerer> body, string[] extraSchemes)
        {
            // Reading these properties loads the configuration and records the values that the
            // finally block writes back.
            string paintStyle = ConfigManager.PaintStyle;       // 先载入配置
            UpgraderModes upgraderMode = ConfigManager.UpgraderMode;
            string configPath = ConfigManager.ConfigPath;
            // Mono 的 OpenExeConfiguration 取 AppDomain 的配置文件：指向临时副本
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain, null);
            string appConfig = setup.ConfigurationFile, path = Path.GetTempFileName();
            // The copy overwrites the empty file that GetTempFileName created.
            File.Copy(appConfig, path, true);
            setup.ConfigurationFile = path;
            List<Scheme> schemes = new List<Scheme>(DESchemes.SchemeList);
            // The IsDefault flags are recorded separately because saving or choosing a scheme
            // changes them on the same Scheme objects that the copied list holds.
            List<bool> defaults = schemes.ConvertAll(s => s.IsDefault);
            // These are the live static plugin lists; copies of their contents are kept so the
            // same list objects can be refilled afterwards.
            List<ParmPluginsinfo>[] plugins = { DEPlugins.DataaccessList, DEPlugins.CodesqlscriptList, DEPlugins.CodeprogrammeList, DEPlugins.CodeotherList };
            List<ParmPluginsinfo>[] saved = Array.ConvertAll(plugins, l => new List<ParmPluginsinfo>(l));
            PropertyInfo[] mdi = { DEConfigs.GetProperty("MdiParent"), DEConfigs.GetProperty("Workaround") };
            // The current MdiParent and Workaround values are kept, and the finally block puts
            // both back.
            object[] mdiForms = Array.ConvertAll(mdi, p => p.GetValue(null, null));
            try
            {
                // Workaround is cleared before the main form is built.
                mdi[1].SetValue(null, null, null);
                // Each extra name becomes a copy of the current scheme added to the static list
                // before FrmMain is created, so the main menu and the configuration navigation
                // list it.
                DESchemes.SchemeList.AddRange(Array.ConvertAll(extraSchemes, CopyOfCurrent));
                using (FrmMain main = MainFormTests.CreateMain())
                using (Answerer answers = new Answerer())
                {
                    // From here on, ConfigManager uses the temporary copy.
                    ConfigManager.InitConfig(path);
                    body(main, path, answers);
                }
            }
            finally
            {
                // The paint style and upgrade mode recorded at the start are saved through
                // ConfigManager, and the paint style is applied again to the shared look-and-feel
                // designer.
                ConfigManager.SaveAppSettings(ConfigManager.AppSettingsKey_PaintStyle, paintStyle);
                ConfigManager.SaveAppSettings(ConfigManager.AppSettingsKey_UpgraderMode, ((int)upgraderMode).ToString());
                LookAndFeelDesigner.Instance.SetPaintStyle(paintStyle);
                setup.ConfigurationFile = appConfig;
                DESchemes.SchemeList.Clear();
                DESchemes.SchemeList.AddRange(schemes);
                // The lists are refilled in place, and each scheme's IsDefault flag is set back by
                // index from defaults.
                for (int i = 0; i < schemes.Count; i++) schemes[i].IsDefault = defaults[i];
                for (int i = 0; i < plugins.Length; i++) { plugins[i].Clear(); plugins[i].AddRange(saved[i]); }
                for (int i = 0; i < mdi.Length; i++) mdi[i].SetValue(null, mdiForms[i], null);
                // The original configuration is loaded again before the temporary copy is deleted.
                ConfigManager.InitConfig(configPath);
                File.Delete(path);
            }
        }

        /// <summary>窗体上（导航条、菜单、工具栏）文字为 text 的项</summary>
        private static ToolStripItem Item(Control root, string text)
        {
            // Depth-first search over controls: for each child, the items of a ToolStrip are
            // searched first, then the child's own controls.
            foreach (Control c in root.Controls)
            {
                ToolStripItem found = c is ToolStrip ? Item(((ToolStrip)c).Items, text) : null;
                if (found == null) found = Item(c, text);
                if (found != null) return found;
            }
            return null;
        }

        private static ToolStripItem Item(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                // The comparison uses trimmed text, so captions with surrounding spaces still
                // match. Drop-down items are searched recursively, and the first match in order
                // wins.
                if (item.Text.Trim() == text) return item;
                ToolStripItem found = item is ToolStripDropDownItem ? Item(((ToolStripDropDownItem)item).DropDownItems, text) : null;
                if (found != null) return found;
            }
            return null;
        }

        internal static void Click(Control root, string text)
        {
            // The assertion makes a missing item fail the test with a clear message instead of a
            // NullReferenceException.
            ToolStripItem item = Item(root, text);
            Assert.NotNull(item);
            item.PerformClick();
        }

        private static XmlNode Node(string config, string xpath)
        {
            // The file is loaded fresh on each call, so the result reflects what was last written
            // to disk; the method returns null when nothing matches.
            XmlDocument doc = new XmlDocument();
            doc.Load(config);
            return doc.SelectSingleNode(xpath);
        }

        private static XmlNode SchemeNode(string config, string name)
        {
            return Node(config, "/configuration/DESchemes/Scheme[@name='" + name + "']");
        }

        private static string AppSetting(string config, string key)
        {
            // When the key is absent, Node returns null and reading Value throws.
            return Node(config, "/configuration/appSettings/add[@key='" + key + "']/@value").Value;
        }

        private static Scheme CopyOfCurrent(string name)
        {
            // The copy shares the current scheme's connection string and its three plugin IDs, so
            // switching to it uses the same database and plugins.
            Scheme current = DESchemes.CurrentScheme, copy = new Scheme();
            copy.Name = name;
            copy.Remark_Description = "settings test";
            copy.DataBase_ConnectionString = current.DataBase_ConnectionString;
            copy.Handlers_DataAccess_PluginsID = current.Handlers_DataAccess_PluginsID;
            copy.Handlers_CodeSQLScript_PluginsID = current.Handlers_CodeSQLScript_PluginsID;
            copy.Handlers_CodeProgramme_PluginsID = current.Handlers_CodeProgramme_PluginsID;
            return copy;
        }

        /// <summary>系统配置里「创建一个新方案」，填上名称、备注、三个插件、各层的写入路径与数据库连接</summary>
        private static UCSchemeManager NewScheme(FrmConfig config, string name, string projectPath)
        {
            // The navigation item opens an empty scheme page; each plugin box then gets its first
            // entry.
            Click(config, "创建一个新方案");
            UCSchemeManager page = Find<UCSchemeManager>(config, "UCSchemeManager");
            Find<TextEdit>(page, "txtName").Text = name;
            Find<MemoEdit>(page, "txtDescription").Text = "settings test";
            Find<ComboBoxEdit>(page, "comDataaccess").SelectedIndex = 0;
            Find<ComboBoxEdit>(page, "comCodeSQLScript").SelectedIndex = 0;
            Find<ComboBoxEdit>(page, "comCodeProgramme").SelectedIndex = 0;
            // Every TextEdit directly inside gcPath gets the same path, so every layer writes to
            // projectPath.
            foreach (Control c in Find<Control>(page, "gcPath").Controls)
            {
                if (c is TextEdit) c.Text = projectPath;
            }
            Find<ComboBoxEdit>(page, "txtDBConnstring").Text = DESchemes.CurrentScheme.DataBase_ConnectionString;
            return page;
        }

        [Fact]
        public void SchemeSavedAsDefaultIsWrittenAndReloadsTheMainPageOnIt()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                // The trailing slash is trimmed because the saved Model path is compared exactly.
                string projectPath = Path.GetTempPath().TrimEnd('/');
                // Opens the project page, so there is an FrmWorkaround whose state can be checked
                // after the save.
                main.CreateNewProject();
                using (FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGSchemes))
                {
                    frm.Show();
                    UCSchemeManager page = NewScheme(frm, "SettingsNew", projectPath);
                    // The appended & must survive escaping on save and reading back at the next
                    // start.
                    string connection = DESchemes.CurrentScheme.DataBase_ConnectionString + ";Application Name=a&b";
                    Find<ComboBoxEdit>(page, "txtDBConnstring").Text = connection;
                    Find<CheckEdit>(page, "chkApply").Checked = true;

                    Find<SimpleButton>(page, "btSave").PerformClick();

                    // The Answerer answered Yes to the confirmation, so the save went ahead.
                    Assert.Equal(new string[] { "你将要保存当前方案，是否确定？", "ok，方案保存成功。" }, answers.Messages);
                    Assert.Equal("SettingsNew", DESchemes.CurrentScheme.Name);
                    XmlNode saved = SchemeNode(config, "SettingsNew");
                    Assert.Equal("True", saved.Attributes["default"].Value);
                    Assert.Equal(projectPath, saved.SelectSingleNode("ProjectPath/add[@key='Model']/@value").Value);
                    Assert.Equal("<数据库>.Model", saved.SelectSingleNode("Namespace/add[@key='Model']/@value").Value);
                    // Saving the new scheme as the default clears the default flag on the shipped
                    // scheme.
                    Assert.Equal("False", SchemeNode(config, "MariaDB").Attributes["default"].Value);
                    Assert.Equal("SettingsNew" + Caption, main.Text);
                    Assert.NotNull(Item(main, "SettingsNew"));
                    Form workaround = Array.Find(main.MdiChildren, f => f is FrmWorkaround);
                    Assert.True(workaround.Enabled);
                    // The new scheme is listed second in the configuration navigation.
                    Assert.NotNull(Item(frm, "2. SettingsNew"));
                    //下次启动时读取：连接字符串中的 & 照旧
                    DESchemes.SchemeList.Clear();
                    // Rebuilds the scheme list from the saved element as the configuration section
                    // handler does at start-up.
                    new DESchemesSectionManager().Create(null, null, Node(config, "/configuration/DESchemes"));
                    Assert.Equal(connection, DESchemes.CurrentScheme.DataBase_ConnectionString);
                }
            });
        }

        [Fact]
        public void SchemeWithAMissingProjectPathIsRefusedAndNotSaved()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                using (FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGSchemes))
                {
                    frm.Show();
                    // A fresh GUID path does not exist, so the save is refused with a single
                    // message and nothing is written.
                    UCSchemeManager page = NewScheme(frm, "SettingsRefused", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

                    Find<SimpleButton>(page, "btSave").PerformClick();

                    Assert.Equal(new string[] { "「代码写入路径--Model」的路径不存在。" }, answers.Messages);
                    Assert.Null(SchemeNode(config, "SettingsRefused"));
                    Assert.Single(DESchemes.SchemeList);
                }
            });
        }

        [Fact]
        public void TestConnectionAnswersForAGoodAndABadConnectionString()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                using (FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGSchemes))
                {
                    frm.Show();
                    UCSchemeManager page = NewScheme(frm, "SettingsConnect", Path.GetTempPath());
                    Find<SimpleButton>(page, "btDBConnection").PerformClick();
                    // Inserting "wrong" in front of the existing password makes the second test
                    // fail while the first succeeds.
                    Find<ComboBoxEdit>(page, "txtDBConnstring").Text = DESchemes.CurrentScheme.DataBase_ConnectionString.Replace("Password=", "Password=wrong");
                    Find<SimpleButton>(page, "btDBConnection").PerformClick();

                    Assert.Equal(2, answers.Messages.Count);
                    Assert.Equal("ok，数据库连接成功!", answers.Messages[0]);
                    Assert.StartsWith("Sorry，数据库连接失败", answers.Messages[1]);
                }
            });
        }

        [Fact]
        public void DeletingASchemeRemovesItFromTheConfigAndItsPage()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                using (FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGSchemes))
                {
                    frm.Show();
                    // The extra scheme passed to WithMain appears second in the navigation.
                    Click(frm, "2. SettingsDeleted");
                    UCSchemeManager page = Find<UCSchemeManager>(frm, "UCSchemeManager");
                    Assert.Equal("SettingsDeleted", page.CurrentScheme.Name);

                    Find<SimpleButton>(page, "btDelete").PerformClick();

                    Assert.Equal(new string[] { "你将要删除当前方案，是否确定？" }, answers.Messages);
                    Assert.Null(DESchemes.SchemeList.Find(s => s.Name == "SettingsDeleted"));
                    Assert.Null(SchemeNode(config, "SettingsDeleted"));
                    Assert.NotNull(SchemeNode(config, "MariaDB"));
                    Assert.True(page.IsDisposed);
                    Assert.Null(Item(frm, "2. SettingsDeleted"));
                    Assert.Equal("MariaDB" + Caption, main.Text);
                }
            }, "SettingsDeleted");
        }

        [Fact]
        public void SchemeChosenInTheMainMenuIsSavedAndTheMainPageOpensOnIt()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                // The extra scheme's main menu item switches schemes with no confirmation, so no
                // messages are expected.
                Click(main, "SettingsOther");

                Assert.Equal("SettingsOther", DESchemes.CurrentScheme.Name);
                Assert.Equal("True", SchemeNode(config, "SettingsOther").Attributes["default"].Value);
                Assert.Equal("False", SchemeNode(config, "MariaDB").Attributes["default"].Value);
                Assert.Equal("SettingsOther" + Caption, main.Text);
                Assert.Contains(main.MdiChildren, f => f is FrmWorkaround);
                Assert.Empty(answers.Messages);
            }, "SettingsOther");
        }

        [Fact]
        public void PluginManagerRemovesAndInstallsTheOtherCodePluginAndTheMenuFollows()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(folder);
                // The plugin DLL is copied to a temporary folder; the Answerer picks it in the
                // file dialog during PluginSetup.
                answers.FileToOpen = Path.Combine(folder, "DE.CodeOther.dll");
                File.Copy(Path.Combine(ConfigManager.PluginPath, "DE.CodeOther.dll"), answers.FileToOpen);
                try
                {
                    using (FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGPlugins))
                    {
                        frm.Show();
                        Click(frm, "生成其它代码");
                        UCPlugins page = Find<UCPlugins>(frm, "UCPlugins");
                        TreeList tree = Find<TreeList>(page, "treeList1");
                        // The first plugin in the tree is selected for removal.
                        tree.Items[0].Selected = true;

                        page.PluginRemove();
                        Assert.Empty(DEPlugins.CodeotherList);
                        Assert.Null(Node(config, "//DEPlugins/CodeOther/add"));
                        Assert.Null(Item(main, "HTML 录入表单"));

                        page.PluginSetup();
                        ParmPluginsinfo installed = Assert.Single(DEPlugins.CodeotherList);
                        Assert.Equal("Pelbevex.DE.CodeOther.HtmlForm", installed.FullClassName);
                        Assert.Equal("DE.CodeOther", installed.AssemblyName);
                        Assert.Equal("Pelbevex.DE.CodeOther.HtmlForm,DE.CodeOther", Node(config, "//DEPlugins/CodeOther/add[@id='" + installed.ID + "']/@type").Value);
                        Assert.Single(tree.Items);
                        // The DLL is still in the plugin directory after removal, so setup asks
                        // whether to overwrite it, and the Answerer answers Yes.
                        Assert.Equal(new string[] { "你将要删除当前选择的插件，是否确定？", "ok，已成功删除当前插件。",
                            "在插件目录下发现同名文件「DE.CodeOther.dll」，是否覆盖？", "ok，插件已经安装成功。" }, answers.Messages);
                    }
                    // After the configuration form is disposed, the plugin's menu item is back in
                    // the main menu.
                    Assert.NotNull(Item(main, "HTML 录入表单"));
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            });
        }

        [Fact]
        public void RemovingThePluginTheCurrentSchemeUsesTakesItOutOfTheSavedScheme()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                // The scheme and its plugin ID are kept so that the ID can be put back afterwards.
                Scheme scheme = DESchemes.CurrentScheme;
                string id = scheme.Handlers_CodeProgramme_PluginsID;
                try
                {
                    using (FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGPlugins))
                    {
                        frm.Show();
                        Click(frm, "生成程序代码");
                        UCPlugins page = Find<UCPlugins>(frm, "UCPlugins");
                        Find<TreeList>(page, "treeList1").Items[0].Selected = true;

                        page.PluginRemove();

                        Assert.Equal("ok，已成功删除当前插件。", answers.Messages[1]);
                        // Removing the plugin empties the PluginsID attribute in the saved scheme.
                        Assert.Equal("", Node(config, "//DESchemes/Scheme[@name='MariaDB']/Handlers/CodeProgramme/@PluginsID").Value);
                        Assert.Null(Node(config, "//DEPlugins/CodeProgramme/add"));
                    }
                }
                finally
                {
                    scheme.Handlers_CodeProgramme_PluginsID = id;   //方案不合法时 CurrentScheme 为 null
                }
            });
        }

        private static void ReadPaintStyle()
        {
            // Runs inside the new domain; SetData stores the value where NextStart's GetData can
            // read it from the calling domain.
            AppDomain.CurrentDomain.SetData("PaintStyle", ConfigManager.PaintStyle);
        }

        private static void ReadUpgraderMode()
        {
            AppDomain.CurrentDomain.SetData("UpgraderMode", ConfigManager.UpgraderMode);
        }

        /// <summary>下次启动：在以 config 为配置的新应用程序域里执行 read，取回它存入 key 的值</summary>
        internal static object NextStart(string config, CrossAppDomainDelegate read, string key)
        {
            // The new domain uses the same base directory so the same assemblies load. Its
            // configuration file is the given copy, so its ConfigManager reads the saved values.
            // The domain is unloaded in finally even if the callback throws.
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = config;
            AppDomain next = AppDomain.CreateDomain("next start", null, setup);
            try
            {
                next.DoCallBack(read);
                return next.GetData(key);
            }
            finally
            {
                AppDomain.Unload(next);
            }
        }

        [Fact]
        public void PaintStyleChosenInTheMenuIsAppliedAndSaved()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                // Clicking the skin menu item applies the style and saves it.
                Click(main, "Skin: Caramel");

                Assert.Equal("Skin: Caramel", ConfigManager.PaintStyle);
                Assert.Equal("Skin: Caramel", AppSetting(config, ConfigManager.AppSettingsKey_PaintStyle));
                //下次启动：新的应用程序域里的 ConfigManager 从保存的配置读取
                Assert.Equal("Skin: Caramel", NextStart(config, ReadPaintStyle, "PaintStyle"));
            });
        }

        [Fact]
        public void UpgradeModeChosenOnTheUpgradePageIsSavedAsANumberAndShownInTheStatusBar()
        {
            WithMain(delegate (FrmMain main, string config, Answerer answers)
            {
                using (FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGConfigs))
                {
                    // The upgrade page is opened before Show. Index 1 is the initial choice;
                    // choosing index 0 must save the number 0 and switch the status bar to
                    // automatic updates.
                    frm.OpenUpgraderForm();
                    frm.Show();
                    RadioGroup modes = Find<RadioGroup>(frm, "rgModes");
                    Assert.Equal(1, modes.SelectedIndex);

                    modes.SelectedIndex = 0;

                    Assert.Equal(UpgraderModes.Auto, ConfigManager.UpgraderMode);
                    Assert.Equal("0", AppSetting(config, ConfigManager.AppSettingsKey_UpgraderMode));
                    Assert.True(main.StateBar.SoftAutoUpdate);

                    //以名称保存的升级方式，下次启动时照样读出
                    ConfigManager.SaveAppSettings(ConfigManager.AppSettingsKey_UpgraderMode, "安静模式");
                    Assert.Equal(UpgraderModes.安静模式, NextStart(config, ReadUpgraderMode, "UpgraderMode"));
                }
            });
        }

        [Fact]
        public void SoftUpgradeStartsSmartUpBesideTheProgramWithTheWindowAndQuietMode()
        {
            // SmartUp.exe is expected next to the program; the finally block deletes the script
            // and its output.
            string smartUp = Path.Combine(Application.StartupPath, "SmartUp.exe");
            try
            {
                RunSta(delegate ()
                {
                    using (FrmMain main = CreateMain())
                    {
                        ((IMain)main).SoftUpgrade();   //没有 SmartUp.exe：什么也不做
                        FakeProgram(smartUp);
                        ((IMain)main).SoftUpgrade();
                        Until(delegate () { return File.Exists(smartUp + ".txt"); });
                        // The script joins the arguments with spaces: the main window handle, 1,
                        // the program title and the executable name.
                        Assert.Equal(main.Handle + " 1 .net项目开发工具 DEAdjuvant.exe", File.ReadAllText(smartUp + ".txt"));
                    }
                });
            }
            finally
            {
                File.Delete(smartUp);
                File.Delete(smartUp + ".txt");
            }
        }
    }
}
