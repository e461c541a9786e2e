/*
 * Drives the main form end to end to generate layered code for two fresh related tables. Each test
 * checks what the code window shows, which files are written, and what is added to the project
 * files. Every test instance creates the tables under a random suffix and generates three stored
 * procedures for the parent table through the SQL-script plugin. It also points the current
 * scheme's project paths at a temp directory holding one project file per layer. Dispose puts back
 * the scheme's paths and BLLAbstract flag, then drops the procedures, tables and directory. Tests
 * select the table with Choose, then read results with Tabs and Read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Components;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Xunit;

using static DEAdjuvant.Tests.MainFormTests;

namespace DEAdjuvant.Tests
{
    /// <summary>
    /// 代码生成：方案的各层工程路径指向临时的工程目录（Model、IDAL、DALFactory 为旧式 .csproj，BLL 写入其下的 Code 目录，DAL 为 SDK 风格）
    /// </summary>
    public class CodegenTests : IDisposable
    {
        /// <summary>
        /// The instance field initializers read DESchemes.CurrentScheme. A static constructor runs
        /// before the first instance is built, so the configuration is loaded before those reads.
        /// </summary>
        static CodegenTests()
        {
            ConfigManager.InitConfig(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        /// <summary>
        /// Old-style project with one explicit Compile item; written layer files must be added as
        /// further Compile items.
        /// </summary>
        private const string OldProj = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Project ToolsVersion=\"3.5\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n"
            + "  <ItemGroup>\r\n    <Reference Include=\"System\" />\r\n  </ItemGroup>\r\n  <ItemGroup>\r\n    <Compile Include=\"Properties\\AssemblyInfo.cs\" />\r\n  </ItemGroup>\r\n</Project>";
        /// <summary>
        /// SDK-style project, used for DAL; the batch test asserts its text is left exactly as
        /// written.
        /// </summary>
        private const string SdkProj = "<Project Sdk=\"Microsoft.NET.Sdk\">\r\n  <ItemGroup>\r\n    <Compile Remove=\"Old/**\" />\r\n  </ItemGroup>\r\n</Project>";

        /// <summary>
        /// The scheme object is shared by every test, so its project paths and BLLAbstract value
        /// are captured here and restored in Dispose.
        /// </summary>
        private readonly Scheme scheme = DESchemes.CurrentScheme;
        private readonly SortedList<string, string> shippedPaths = DESchemes.CurrentScheme.ProjectpathList;
        private readonly bool shippedAbstract = DESchemes.CurrentScheme.BLLAbstract;
        private readonly string ord, item, dir;

        public CodegenTests()
        {
            // Eight hex characters of a new Guid make the table names and the temp directory
            // unique for this instance.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            ord = "cg" + id + "_ord";
            item = "cg" + id + "_item";
            Dal.ExecuteNonQuery("CREATE TABLE `" + ord + "` (`id` int NOT NULL AUTO_INCREMENT PRIMARY KEY, `name` varchar(30) NOT NULL, `price` decimal(10,2) NULL)", false);
            // item points at ord through a foreign key, which is what makes the relation batch
            // pick both tables.
            Dal.ExecuteNonQuery("CREATE TABLE `" + item + "` (`id` int NOT NULL AUTO_INCREMENT PRIMARY KEY, `pid` int NOT NULL, FOREIGN KEY (`pid`) REFERENCES `" + ord + "`(`id`))", false);
            // Insert and SelectByPrimary select every column, DeleteByPrimary selects none, and
            // the last two filter on the primary key only. Choose therefore waits for three
            // procedures.
            Procedure(SPTypes.Insert, "select", false);
            Procedure(SPTypes.SelectByPrimary, "select", true);
            Procedure(SPTypes.DeleteByPrimary, null, true);

            dir = Path.Combine(Path.GetTempPath(), "cg" + id);
            scheme.ProjectpathList = new SortedList<string, string>();
            foreach (string layer in new string[] { "Model", "IDAL", "DAL", "DALFactory", "BLL" })
            {
                Directory.CreateDirectory(Path.Combine(dir, layer));
                // DAL gets the SDK-style project and every other layer the old-style one.
                File.WriteAllText(Path.Combine(dir, layer + "/" + layer + ".csproj"), layer == "DAL" ? SdkProj : OldProj);
                // BLL's path is its Code subfolder. Its file lands in BLL/Code, and the BLL
                // project lists it as Code\<table>.cs.
                scheme.ProjectpathList.Add(layer, Path.Combine(dir, layer == "BLL" ? "BLL/Code" : layer));
            }
            Directory.CreateDirectory(Path.Combine(dir, "BLL/Code"));
            File.WriteAllText(Path.Combine(dir, "Demo.sln"), "");
        }

        public void Dispose()
        {
            // The shared scheme is restored first, so cleanup failures below cannot leave other
            // tests with the temp paths.
            scheme.ProjectpathList = shippedPaths;
            scheme.BLLAbstract = shippedAbstract;
            foreach (SPTypes spType in new SPTypes[] { SPTypes.Insert, SPTypes.SelectByPrimary, SPTypes.DeleteByPrimary })
            {
                // Procedure names are rebuilt with the same BIUtility.GetProcedureName calls used
                // when they were created.
                Dal.ExecuteNonQuery("DROP PROCEDURE IF EXISTS `" + BIUtility.GetProcedureName(spType, ord) + "`", false);
            }
            Dal.ExecuteNonQuery("DROP TABLE IF EXISTS `" + item + "`, `" + ord + "`", false);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// 数据表 ord 的存储过程，由 SQL 脚本插件按向导的字段设置生成（flag 列全部勾选，primaryOnly 为仅以主键为条件）
        /// </summary>
        private void Procedure(SPTypes spType, string flag, bool primaryOnly)
        {
            // Starts from the table's real columns, then adds the wizard's per-column flags. set,
            // where, select and paramIsnullable default to false, condition to "=", sort to -1 and
            // sortDirection to empty.
            DataSet columns = Dal.GetColumns(ord);
            foreach (string c in new string[] { "set", "where", "select", "paramIsnullable" }) columns.Tables[0].Columns.Add(c, typeof(bool)).DefaultValue = false;
            columns.Tables[0].Columns.Add("condition", typeof(string)).DefaultValue = "=";
            columns.Tables[0].Columns.Add("sort", typeof(short)).DefaultValue = -1;
            columns.Tables[0].Columns.Add("sortDirection", typeof(string)).DefaultValue = string.Empty;
            foreach (DataRow row in columns.Tables[0].Rows)
            {
                // where is true only for the primary-key column and only when primaryOnly; select
                // is true for all columns exactly when flag is "select".
                row["where"] = Convert.ToBoolean(row["PrimaryKey"]) && primaryOnly;
                row["select"] = flag == "select";
            }
            ParmGenerateProcedure parm = new ParmGenerateProcedure(columns, ord, BIUtility.GetProcedureName(spType, ord), ExecModes.ExecuteNonQuery, spType, "");
            ICodeSqlscript sqlscript = PluginManager.Plugin_CodeSqlscript;
            // Insert and DeleteByPrimary have their own generators; every other type uses the
            // select generator.
            string script = spType == SPTypes.Insert ? sqlscript.Create_Procedure_Insert(parm)
                : spType == SPTypes.DeleteByPrimary ? sqlscript.Create_Procedure_Delete(parm) : sqlscript.Create_Procedure_Select(parm);
            Dal.ExecuteNonQuery(script, false);
        }

        /// <summary>
        /// 在主页面的数据表列表中选中数据表，等其存储过程载入
        /// </summary>
        private void Choose(FrmMain main, string table, int procedures)
        {
            // A new project is opened before the table is selected by its text in the table list.
            main.CreateNewProject();
            CheckedListBoxControl tables = Find<CheckedListBoxControl>(Child<FrmWorkaround>(main), "chkboxTable");
            for (int i = 0; i < tables.Items.Count; i++)
            {
                if (tables.Items[i].ToString() == table) tables.SelectedIndex = i;
            }
            CheckedListBoxControl list = Find<CheckedListBoxControl>(Child<FrmWorkaround>(main), "chkboxProcedure");
            // Waits until the procedure list holds the expected count (three for ord), so later
            // steps see every procedure.
            Until(delegate { return list.Items.Count == procedures; });
        }

        /// <summary>
        /// 代码窗口的各页：标题 → 代码
        /// </summary>
        private static SortedList<string, string> Tabs(FrmMain main)
        {
            SortedList<string, string> tabs = new SortedList<string, string>();
            foreach (XtraTabPage tp in Find<XtraTabControl>(Child<FrmGenerateCode>(main), "xtraTabControl1").TabPages)
            {
                // Keyed by page title, so Keys come back sorted, e.g. BLL, DAL, Model. The value
                // is the text of the page's first control.
                tabs.Add(tp.Text, tp.Controls[0].Text);
            }
            return tabs;
        }

        /// <summary>
        /// Paths are relative to this instance's temp directory.
        /// </summary>
        private string Read(string file)
        {
            return File.ReadAllText(Path.Combine(dir, file));
        }

        [Fact]
        public void CodeFromTheCheckedProceduresOfTheTableCallsOnlyThose()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = MainFormTests.CreateMain())
                {
                    Choose(main, ord, 3);
                    // The dialog handler is registered before the call that shows the dialog.
                    WhenShown<FrmSPSelectDialog>(delegate (FrmSPSelectDialog dlg)
                    {
                        CheckedListBoxControl list = Find<CheckedListBoxControl>(dlg, "chkProcedures");
                        // All three procedures start checked.
                        Assert.Equal(3, list.CheckedItems.Count);
                        list.Items[0].CheckState = CheckState.Unchecked;   //UP_Del_…_PrimaryKey
                        Find<SimpleButton>(dlg, "btOk").PerformClick();
                    });
                    main.从存储过程创建代码();

                    SortedList<string, string> tabs = Tabs(main);
                    // Only the BLL, DAL and Model layers are shown for code built from procedures.
                    Assert.Equal(new string[] { "BLL", "DAL", "Model" }, tabs.Keys);
                    Assert.Contains("\"" + BIUtility.GetProcedureName(SPTypes.Insert, ord) + "\"", tabs["DAL"]);
                    Assert.Contains("\"" + BIUtility.GetProcedureName(SPTypes.SelectByPrimary, ord) + "\"", tabs["DAL"]);
                    // The unchecked procedure's name must not appear in the DAL code at all.
                    Assert.DoesNotContain(BIUtility.GetProcedureName(SPTypes.DeleteByPrimary, ord), tabs["DAL"]);
                    //可空列的值类型为可空类型
                    Assert.Contains("public decimal? price", tabs["Model"]);
                    // id is NOT NULL, so it stays a plain int, unlike the nullable price.
                    Assert.Contains("public int id", tabs["Model"]);
                }
            });
        }

        [Fact]
        public void WrittenLayersAreInTheOldStyleProjectsOnceAndLoadBackFromTheProjectPaths()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = MainFormTests.CreateMain())
                {
                    Choose(main, ord, 3);
                    main.GenerateCode(null, GenerateCodeModes.Simple);
                    // Saves twice with item 1 (DAL) unchecked. The second pass checks that a file
                    // already in a project is not listed again.
                    for (int i = 0; i < 2; i++)
                    {
                        WhenShown<FrmCodeSaveDialog>(delegate (FrmCodeSaveDialog dlg)
                        {
                            Find<CheckedListBoxControl>(dlg, "chkCodes").Items[1].CheckState = CheckState.Unchecked;   //DAL
                            Find<SimpleButton>(dlg, "btSave").PerformClick();
                        });
                        main.Open写入工程(false);
                    }

                    Assert.Contains("ok，「Model」已写入：", main.Controls.Find("txtOutput", true)[0].Text);
                    // The Model file on disk is exactly the Model tab's text.
                    Assert.Equal(Tabs(main)["Model"], Read("Model/" + ord + "Info.cs"));
                    Assert.False(File.Exists(Path.Combine(dir, "DAL/" + ord + ".cs")));
                    Assert.Contains("<Compile Include=\"" + ord + "Info.cs\" />", Read("Model/Model.csproj"));
                    // Splitting on ord gives 2 parts only when ord occurs exactly once in
                    // Model.csproj, i.e. one Compile entry after two saves.
                    Assert.Equal(2, Read("Model/Model.csproj").Split(new string[] { ord }, StringSplitOptions.None).Length);
                    Assert.Contains("<Compile Include=\"Code\\" + ord + ".cs\" />", Read("BLL/BLL.csproj"));

                    // Overwrites the BLL file so the reload can be told apart from regenerated
                    // code.
                    File.WriteAllText(Path.Combine(dir, "BLL/Code/" + ord + ".cs"), "// 手工修改");
                    main.Open载入代码(false);
                    Assert.Equal("// 手工修改", Tabs(main)["BLL"]);
                    // DAL was never written, so loading reports its file as missing while the
                    // other layers still load.
                    Assert.Contains("Sorry，没有找到「DAL」层代码(" + ord + ".cs)", main.Controls.Find("txtOutput", true)[0].Text);
                }
            });
        }

        [Fact]
        public void SchemeSavedWhileTheSettingsDialogIsOpenClosesTheCodeWindow()
        {
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = MainFormTests.CreateMain())
                {
                    Choose(main, ord, 3);
                    main.GenerateCode(null, GenerateCodeModes.Simple);
                    // The settings dialog raises the scheme-changed event while it is still open,
                    // then closes.
                    WhenShown<FrmConfig>(delegate (FrmConfig frm)
                    {
                        DESchemes.Changed();   //保存方案（ConfigManager.SaveDESchemes）时引发
                        frm.Close();
                    });
                    main.Open系统设置(false);

                    // After that, no code window remains under the main form.
                    Assert.Null(Child<FrmGenerateCode>(main));
                }
            });
        }

        [Fact]
        public void BatchOverTheRelatedTablesWritesEveryLayerOfBothAndOneFactory()
        {
            // Restored by Dispose.
            scheme.BLLAbstract = true;
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = MainFormTests.CreateMain())
                {
                    Choose(main, ord, 3);
                    main.GenerateCode(null, GenerateCodeModes.Relation);
                    FrmGenerateCodeBatch batch = Child<FrmGenerateCodeBatch>(main);
                    List<string> checkedTables = new List<string>();
                    foreach (object o in Find<CheckedListBoxControl>(batch, "chkTables").CheckedItems) checkedTables.Add(o.ToString());
                    checkedTables.Sort();
                    // Relation mode pre-checks ord and its related table item. The list is sorted
                    // because item comes before ord alphabetically.
                    Assert.Equal(new string[] { item, ord }, checkedTables);

                    //生成线程不直接改动界面控件
                    WithCrossThreadCheck(delegate ()
                    {
                        Find<SimpleButton>(batch, "btGenerateCode").PerformClick();
                        // Nine files: four layer files for each of the two tables, plus one shared
                        // DALFactory/DataAccess.cs.
                        Until(delegate { return main.Controls.Find("txtOutput", true)[0].Text.Contains("共生成 9 个文件"); });
                    });

                    foreach (string t in new string[] { ord, item })
                    {
                        foreach (string file in new string[] { "Model/" + t + "Info.cs", "IDAL/I" + t + ".cs", "DAL/" + t + ".cs", "BLL/Code/" + t + ".cs" })
                        {
                            Assert.True(File.Exists(Path.Combine(dir, file)), file);
                        }
                        Assert.Contains("<Compile Include=\"" + t + "Info.cs\" />", Read("Model/Model.csproj"));
                        // The one factory file holds a Create method for each table.
                        Assert.Contains("Create" + t + "()", Read("DALFactory/DataAccess.cs"));
                    }
                    Assert.Contains("<Compile Include=\"DataAccess.cs\" />", Read("DALFactory/DALFactory.csproj"));
                    Assert.Equal(SdkProj, Read("DAL/DAL.csproj"));

                    //生成时关闭窗体：生成线程随之结束，程序照常
                    Find<SimpleButton>(batch, "btGenerateCode").PerformClick();
                    DateTime end = DateTime.Now.AddSeconds(2);
                    CloseWhileRunning(batch, delegate () { return DateTime.Now > end; });
                }
            });
        }

        [Fact]
        public void BatchWithoutProjectPathsWritesNothingAndSaysSo()
        {
            // Empty project paths, restored by Dispose.
            scheme.ProjectpathList = new SortedList<string, string>();
            MainFormTests.RunSta(delegate ()
            {
                using (FrmMain main = MainFormTests.CreateMain())
                {
                    Choose(main, ord, 3);
                    main.GenerateCode(null, GenerateCodeModes.All);
                    CheckedListBoxControl tables = Find<CheckedListBoxControl>(Child<FrmGenerateCodeBatch>(main), "chkTables");
                    // All mode starts with every table checked; all but ord are then unchecked.
                    Assert.Equal(tables.Items.Count, tables.CheckedItems.Count);
                    foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem t in tables.Items)
                    {
                        if (t.ToString() != ord) t.CheckState = CheckState.Unchecked;
                    }
                    Find<SimpleButton>(Child<FrmGenerateCodeBatch>(main), "btGenerateCode").PerformClick();
                    Until(delegate { return main.Controls.Find("txtOutput", true)[0].Text.Contains("Sorry，生成代码失败"); });

                    // The failure names the Model layer and its empty path.
                    Assert.Contains("项目「Model」的路径「」不存在", main.Controls.Find("txtOutput", true)[0].Text);
                    // No .cs file may exist anywhere under the temp directory.
                    Assert.Empty(Directory.GetFiles(dir, "*.cs", SearchOption.AllDirectories));
                }
            });
        }

        [Fact]
        public void OtherCodePluginReplacesTheLayersWithItsOwnTab()
        {
            //插件菜单按插件的标识分派：标识中有大写 S 也是插件
            ParmPluginsinfo html = DEPlugins.CodeotherList[0];
            // Same plugin, only its ID prefixed with S-. The entry is put back in the finally
            // block because the list is shared by all tests.
            DEPlugins.CodeotherList[0] = new ParmPluginsinfo("S-" + html.ID, html.Name, html.Copyright, html.Version, html.Author, html.Webpage, html.Description, html.FullClassName, html.AssemblyName);
            try
            {
                MainFormTests.RunSta(delegate ()
                {
                    using (FrmMain main = MainFormTests.CreateMain())
                    {
                        Choose(main, ord, 3);
                        main.GenerateCode(null, GenerateCodeModes.Simple);
                        SettingsTests.Click(main, "HTML 录入表单");

                        SortedList<string, string> tabs = Tabs(main);
                        // The plugin's single tab replaces all layer tabs, and the window title
                        // takes the plugin name.
                        Assert.Equal(new string[] { "HTML 录入表单" }, tabs.Keys);
                        Assert.Contains("name=\"price\"", tabs["HTML 录入表单"]);
                        Assert.Equal("HTML 录入表单", Child<FrmGenerateCode>(main).Text);

                        //不带插件信息也能生成
                        FrmGenerateCode code = Child<FrmGenerateCode>(main);
                        // Passing null as the second argument must still generate without closing
                        // the window.
                        code.GenerateCodeOther(PluginManager.GetPlugIn_CodeOther(DEPlugins.CodeotherList[0].ID), null);
                        Assert.False(code.FrmClose);
                    }
                });
            }
            finally
            {
                DEPlugins.CodeotherList[0] = html;
            }
        }
    }
}
