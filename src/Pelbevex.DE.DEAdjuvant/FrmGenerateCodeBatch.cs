/*
 * Lets the user tick database tables, generates code files for them through the code-generation
 * plugin, and copies the files into the configured project folders. BindDBTables fills the checked
 * list from the data-access plugin. It checks either every table or only a start table plus the
 * tables linked to it by key constraints. The generate button builds generateCodeTablelist on the
 * UI thread and starts a background thread. That thread writes the output into a temp folder for
 * this run, then copies each file into its project path and adds it to the project. It reports
 * progress through SendMessages and toggles the buttons through the shared controlState flag; the
 * final result text is left in outputString for Output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.IBase;
using Pelbevex.DE.Resources;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using Pelbevex.DE.BLL;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 批量代码生成
    /// </summary>
    public class FrmGenerateCodeBatch : AbstractMDIChildFrm
    {
        #region 定义变量
        /// <summary>
        /// Value that SetControlEnabled copies to both buttons; the worker sets it false before
        /// generating and true in its finally block.
        /// </summary>
        private bool controlState;
        /// <summary>
        /// Trimmed names of the checked tables, rebuilt on the UI thread by GenerateCode before the
        /// worker thread starts, then read by that thread.
        /// </summary>
        private List<string> generateCodeTablelist;
        /// <summary>
        /// Percentage at which the next progress phase starts: 2 before generation, then the last
        /// generation value before saving.
        /// </summary>
        private int preProgressValue;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.CheckEdit chkAllorNone;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private CheckedListBoxControl chkTables;
        private DevExpress.XtraEditors.SimpleButton btCancel;
        private DevExpress.XtraEditors.SimpleButton btGenerateCode;
        private Label lblMessages;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private LinkLabel lnkRelation;
        private Label label1;
        private Label label2;
        private CheckEdit chkLoadTmpColumns;
        #endregion

        #region 构造函数
        /// <summary>
        /// 批量代码生成
        /// </summary>
        public FrmGenerateCodeBatch()
        {
            // Any failure while building or wiring the form is shown, logged and flagged through
            // the inherited frmClose field instead of propagating out of the constructor.
            try
            {
                InitializeComponent();
                Initialize();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("页面初始化时生错误：" + ex.Message, "页面初始化时出错");
                frmClose = true;
                LogManager.Log(this.GetType(), "初始化生代码批量生成页面时生错误", ex);
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 页面图标
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                return 94;
            }
        }
        #endregion


        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Initialize()
        {
            btGenerateCode.Image = Imgs.Instance.ImageList16.Images[46];
            btCancel.Image = Imgs.Instance.ImageList16.Images[47];
            btCancel.Click += new EventHandler(btCancel_Click);
            btGenerateCode.Click += new EventHandler(btGenerateCode_Click);
            chkAllorNone.CheckStateChanged += new EventHandler(chkAllorNone_CheckStateChanged);
            lnkRelation.Click += new EventHandler(lnkRelation_Click);
        }
        #endregion

        #region 显示数据库表
        /// <summary>
        /// 显示数据库表
        /// </summary>
        public void BindDBTables(string table, GenerateCodeModes gcMode)
        {
            // Rebuilds the list from scratch on each call. Mode All checks every table. Relation
            // checks the start table plus both sides of every constraint row from
            // GetPrimaryConstraint. Any other mode checks only the start table, because the list
            // always begins with it. Example: start table "Order" with one row fkey "Order", rkey
            // "Customer" checks Order and Customer.
            bool result = false;
            DataSet RelationTables = null;
            List<string> RelationTableList = new List<string>();

            chkTables.Items.Clear();

            DataSet ds = PluginManager.Plugin_Dataaccess.GetTables();
            // With no tables returned, the list stays cleared and nothing is checked.
            if (ds == null || ds.Tables[0].Rows.Count == 0) return;

            RelationTableList.Add(table);
            if (gcMode == GenerateCodeModes.Relation)
            {
                RelationTables = PluginManager.Plugin_Dataaccess.GetPrimaryConstraint(table);
                foreach (DataRow dr in RelationTables.Tables[0].Rows)
                {
                    // Both the referencing and referenced side are taken, so a related table is
                    // picked up whichever direction the key points.
                    Utility.AddListNotRepeat<string>(RelationTableList, dr["fkeyTableName"].ToString().Trim());
                    Utility.AddListNotRepeat<string>(RelationTableList, dr["rkeyTableName"].ToString().Trim());
                }
            }

            CheckedListBoxItem item;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Reset for each row so one table's check state cannot carry over to the next.
                result = false;
                if (gcMode == GenerateCodeModes.All)
                    result = true;
                else if (RelationTableList.Contains(dr["name"].ToString().Trim()))
                    result = true;

                // Each item's value is a ParmItem built from the row's name and id; GenerateCode
                // and lnkRelation_Click later read its TextField back as the table name.
                item = new CheckedListBoxItem(new ParmItem(dr["name"].ToString(), dr["id"].ToString()), result);
                chkTables.Items.Add(item);
                // Trimmed, case-insensitive match selects the start table, so the relation link
                // can act on it straight away.
                if (dr["name"].ToString().Trim().ToLower() == table.Trim().ToLower())
                    chkTables.SelectedItem = item;
            }

            ds.Dispose();
            ds = null;
        }
        #endregion

        #region 生成代码
        /// <summary>
        /// 生成代码
        /// </summary>
        private void GenerateCode()
        {
            // Runs on the UI thread, so these sleeps hold the form while the message is visible.
            SendMessages("正在获取要生成的数据表...", 0);
            System.Threading.Thread.Sleep(500);
            generateCodeTablelist = new List<string>();

            // Only fully Checked items are collected; unchecked or indeterminate ones are skipped.
            foreach (CheckedListBoxItem item in chkTables.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    ParmItem pi = (ParmItem)item.Value;
                    generateCodeTablelist.Add(pi.TextField.Trim());
                }
            }

            // With nothing checked the run ends here and no worker thread is started.
            if (generateCodeTablelist.Count == 0)
            {
                SendMessages("Sorry，没有任何需要生成代码的数据表。", 0);
                return;
            }

            // The first 2 percent is the preparation step; the generation phase fills the next 60.
            preProgressValue = 2;
            SendMessages("正准备生成代码...", preProgressValue);
            System.Threading.Thread.Sleep(500);

            System.Threading.Thread th = new System.Threading.Thread(GenerateCodeThread);
            // A background thread does not keep the process alive after the application exits; all
            // control updates from it go through Invoke.
            th.IsBackground = true;
            th.Start();
        }
        #endregion

        #region 代码生成过程
        /// <summary>
        /// 代码生成过程
        /// </summary>
        private void GenerateCodeThread()
        {
            // 1-based count of the table being generated; after generation it is reused as a
            // 0-based count of files saved.
            int CompletedTable = 1;
            float tmpValue = 0;
            int controlValue = 0;
            bool isFirst = true;
            int fileNumbers = 0;
            int progressValue = 0;
            string filepath = string.Empty;
            string error = string.Empty;

            // Folder named from the current tick count so each run writes into its own folder; the
            // finally block deletes it whatever the outcome.
            string tempPath = System.IO.Path.GetTempPath() + "/" + DateTime.Now.Ticks.ToString();
            System.IO.Directory.CreateDirectory(tempPath);
            // Per project caption, the fragments gathered across tables for outputs that are
            // combined into one file rather than saved per table.
            SortedList<string, string> slBittyCodes = new SortedList<string, string>();

            controlState = false;

            try
            {
                // Buttons are disabled before any work so a second run cannot start while this one
                // is going.
                Invoke(new MethodInvoker(SetControlEnabled));
                DataSet dsTableColumns;

                foreach (string tableName in generateCodeTablelist)
                {
                    dsTableColumns = PluginManager.Plugin_Dataaccess.GetColumns(tableName);
                    if (chkLoadTmpColumns.Checked)
                        dsTableColumns = DEUtility.LoadTmpColumns(dsTableColumns, tableName);
                    // After this call, the loops below read the outputs for this table from the
                    // plugin's GenerateCodeList.
                    PluginManager.Plugin_CodeProgramme.Generate(dsTableColumns, tableName, null, DESchemes.CurrentScheme.NamespaceList, DESchemes.CurrentScheme.NamingrulesList, PluginManager.Plugin_Dataaccess, DESchemes.CurrentScheme.BLLAbstract, DESchemes.CurrentScheme.EnableCaching, DESchemes.CurrentScheme.CommonNamespace, DESchemes.CurrentScheme.TableTagPrefix);

                    #region 判断项目路径
                    // Project paths are checked once, on the first table and before any file is
                    // written. A missing folder aborts the run, and the message lists every
                    // configured path.
                    if (isFirst)
                    {
                        foreach (ParmGenerateCode genCode in PluginManager.Plugin_CodeProgramme.GenerateCodeList)
                        {
                            string projectpath = DESchemes.CurrentScheme.Projectpath(genCode.Caption);
                            if (!System.IO.Directory.Exists(projectpath))
                            {
                                error += "项目「" + genCode.Caption + "」的路径「" + projectpath + "」不存在，请进入“系统配置”进行相入设置。";
                                error += System.Environment.NewLine + System.Environment.NewLine;
                                error += "以下为当前设置的项目写入路径：";
                                error += System.Environment.NewLine;
                                error += "**********************************************************************";
                                error += System.Environment.NewLine + System.Environment.NewLine;
                                foreach (ParmGenerateCode item in PluginManager.Plugin_CodeProgramme.GenerateCodeList)
                                {
                                    error += "项目「" + item.Caption + "」：" + DESchemes.CurrentScheme.Projectpath(item.Caption);
                                    error += System.Environment.NewLine;
                                }
                                error += System.Environment.NewLine;
                                error += "**********************************************************************";
                                throw new Exception(error);
                            }
                        }
                    }
                    #endregion

                    int fileIndex = 0;
                    foreach (ParmGenerateCode genCode in PluginManager.Plugin_CodeProgramme.GenerateCodeList)
                    {
                        string fileContent = string.Empty;
                        // isFirst is cleared at the first output of the first table, so the path
                        // check and slot sizing happen once. Slots = tables × outputs, and each
                        // slot is worth 60 / slots percent; with 3 tables and 4 outputs, each slot
                        // is 5 percent.
                        if (isFirst)
                        {
                            isFirst = false;
                            controlValue = generateCodeTablelist.Count * PluginManager.Plugin_CodeProgramme.GenerateCodeList.Count;
                            tmpValue = 60f / controlValue;
                        }

                        // Combined output: this table's BittyCode is appended under its caption.
                        // Only on the last table is one file produced, by putting the gathered
                        // text in place of BittyCodeReplacemen in Code. Other outputs write one
                        // file per table.
                        if (genCode.SaveBySelf == false)
                        {
                            string currentEnd = Utility.GetSortedListValue(genCode.Caption, slBittyCodes) + genCode.BittyCode;
                            Utility.SetSortedListValue(genCode.Caption, currentEnd, slBittyCodes);
                            if (CompletedTable == generateCodeTablelist.Count)
                            {
                                fileContent = genCode.Code.Replace(genCode.BittyCodeReplacemen, Utility.GetSortedListValue(genCode.Caption, slBittyCodes));
                                fileNumbers++;
                            }
                        }
                        else
                        {
                            fileContent = genCode.Code;
                            fileNumbers++;
                        }

                        // Empty content, such as a combined output before the last table, writes
                        // nothing and leaves progress unchanged.
                        if (fileContent.Trim().Length > 0)
                        {//写入文件
                            if (!System.IO.Directory.Exists(tempPath + "/" + genCode.Caption))
                                System.IO.Directory.CreateDirectory(tempPath + "/" + genCode.Caption);

                            filepath = tempPath + "/" + genCode.Caption + "/" + genCode.ClassName + PluginManager.Plugin_CodeProgramme.FileExtension;
                            DEUtility.SaveFileWithoutDialog(fileContent, filepath);

                            // Example: base 2, slot 5, second table (CompletedTable 2), 4 outputs,
                            // fileIndex 1 gives 2 + (int)(5 × (1×4 + 1 + 1)) = 32.
                            progressValue = preProgressValue + (int)(tmpValue * ((CompletedTable - 1) * PluginManager.Plugin_CodeProgramme.GenerateCodeList.Count + fileIndex + 1));
                            SendMessages("正在为数据表「" + tableName + "」生成代码「" + System.IO.Path.GetFileName(filepath) + "」...", progressValue);
                        }

                        System.Threading.Thread.Sleep(50);
                        fileIndex++;
                    }
                    CompletedTable++;
                }
                // The save phase starts from the last value reached while writing files.
                preProgressValue = progressValue;

                // -1 updates only the message and leaves both progress bars unchanged.
                SendMessages("正在保存代码...", -1);
                System.Threading.Thread.Sleep(500);

                CompletedTable = 0;
                // The remaining percentage is split across the files written; base 62 with 10
                // files gives 3.8 percent per saved file.
                tmpValue = (float)(100 - preProgressValue) / fileNumbers;
                foreach (ParmGenerateCode genCode in PluginManager.Plugin_CodeProgramme.GenerateCodeList)
                {
                    string currentdir = tempPath + "/" + genCode.Caption;
                    foreach (string file in System.IO.Directory.GetFiles(currentdir))
                    {
                        // Existing files in the project folder are overwritten, then each copied
                        // file is passed to AddToProj.
                        System.IO.File.Copy(file, DESchemes.CurrentScheme.Projectpath(genCode.Caption) + "/" + System.IO.Path.GetFileName(file), true);
                        DEUtility.AddToProj(DESchemes.CurrentScheme.Projectpath(genCode.Caption) + "/" + System.IO.Path.GetFileName(file));

                        progressValue = preProgressValue + (int)(tmpValue * CompletedTable);
                        SendMessages("正在保存文件「" + System.IO.Path.GetFileName(file) + "」...", progressValue);
                        System.Threading.Thread.Sleep(50);
                        CompletedTable++;
                    }
                }

                SendMessages("ok，已完成。", 100);

                // On success the error string holds only this summary, because any path error
                // would have thrown before this point.
                error += "总共对 " + generateCodeTablelist.Count + " 个表创建代码，共生成 " + fileNumbers + " 个文件。";
                error += System.Environment.NewLine;
                error += "以下为项目写入路径：";
                error += System.Environment.NewLine;
                error += "**********************************************************************";
                error += System.Environment.NewLine + System.Environment.NewLine;
                foreach (ParmGenerateCode item in PluginManager.Plugin_CodeProgramme.GenerateCodeList)
                {
                    error += "项目「" + item.Caption + "」：" + DESchemes.CurrentScheme.Projectpath(item.Caption);
                    error += System.Environment.NewLine;
                }
                error += System.Environment.NewLine;
                error += "**********************************************************************";

                outputString = "ok，已成功生成代码。";
                outputString += System.Environment.NewLine;
                outputString += error;
                // taskImageIndex, taskTitle and outputString are set here for Output: 1 on
                // success, 0 on failure.
                taskImageIndex = 1;
                taskTitle = "ok，已成功生成代码";
            }
            catch (Exception ex)
            {
                outputString = "Sorry，生成代码失败：" + System.Environment.NewLine + ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，生成代码失败";
                LogManager.Log(this.GetType(), "生成代码失败", ex);
            }
            finally
            {
                // Runs on success or failure so the buttons are always re-enabled. If the form was
                // closed during the run, Invoke throws InvalidOperationException, which is
                // ignored.
                controlState = true;
                try
                {
                    Invoke(new MethodInvoker(SetControlEnabled));
                }
                catch (InvalidOperationException)
                {
                    //生成时窗体已关闭
                }
                if (System.IO.Directory.Exists(tempPath))
                    System.IO.Directory.Delete(tempPath, true);
            }
            try
            {
                // Output is invoked only after the finally block, so the result appears once the
                // buttons are usable again and the temp folder is gone.
                Invoke(new MethodInvoker(Output));
            }
            catch (InvalidOperationException)
            {
                //生成时窗体已关闭
            }
        }
        #endregion

        #region 发生消息
        /// <summary>
        /// When called from the worker, this marshals itself to the UI thread with a blocking
        /// Invoke and returns. A negative numCompleted updates the text only; otherwise both this
        /// form's bar and the parent's status-bar bar are set.
        /// </summary>
        private void SendMessages(string messages, int numCompleted)
        {
            //生成线程的消息交给界面线程显示
            if (InvokeRequired)
            {
                Invoke(new Action<string, int>(SendMessages), messages, numCompleted);
                return;
            }
            lblMessages.Text = messages;
            if (numCompleted >= 0)
            {
                progressBarControl1.EditValue = numCompleted;
                DEConfigs.MdiParent.StateBar.ProgressBarValue = numCompleted;
            }
            // Forces a repaint right away, since the UI thread may be blocked by GenerateCode's
            // sleeps before the next message loop pass.
            progressBarControl1.Update();
        }
        #endregion

        #region 设置界面控件可用性
        /// <summary>
        /// Touches controls, so the worker thread always calls it through Invoke.
        /// </summary>
        private void SetControlEnabled()
        {
            btGenerateCode.Enabled = controlState;
            btCancel.Enabled = controlState;
        }
        #endregion

        #region 鼠标事件
        private void btGenerateCode_Click(object sender, EventArgs e)
        {
            GenerateCode();
        }

        void btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Applies the box's state to every item, overwriting whatever BindDBTables or the user
        /// checked.
        /// </summary>
        void chkAllorNone_CheckStateChanged(object sender, EventArgs e)
        {
            foreach (CheckedListBoxItem item in chkTables.Items)
            {
                item.CheckState = chkAllorNone.Checked ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Needs a selected item. It rebinds the whole list in Relation mode around that table,
        /// replacing the current checks.
        /// </summary>
        void lnkRelation_Click(object sender, EventArgs e)
        {
            if (chkTables.SelectedIndex < 0) return;
            CheckedListBoxItem item = (CheckedListBoxItem)this.chkTables.SelectedItem;
            ParmItem pi = (ParmItem)item.Value;
            string table = pi.TextField.Trim();
            BindDBTables(table, GenerateCodeModes.Relation);
        }
        #endregion

        #region Dispose 方法
        /// <summary>
        /// Disposes designer components before the base form's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region 自动生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.chkAllorNone = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lnkRelation = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btGenerateCode = new DevExpress.XtraEditors.SimpleButton();
            this.lblMessages = new System.Windows.Forms.Label();
            this.chkLoadTmpColumns = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chkTables = new DevExpress.XtraEditors.CheckedListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllorNone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadTmpColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTables)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAllorNone
            // 
            this.chkAllorNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAllorNone.Location = new System.Drawing.Point(14, 94);
            this.chkAllorNone.Name = "chkAllorNone";
            // 
            // 
            // 
            this.chkAllorNone.Properties.Caption = "全选 / 不选";
            this.chkAllorNone.Size = new System.Drawing.Size(92, 19);
            this.chkAllorNone.TabIndex = 0;
            // 
            // groupControl2
            // 
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.lnkRelation);
            this.groupControl2.Controls.Add(this.label2);
            this.groupControl2.Controls.Add(this.label1);
            this.groupControl2.Controls.Add(this.progressBarControl1);
            this.groupControl2.Controls.Add(this.btCancel);
            this.groupControl2.Controls.Add(this.btGenerateCode);
            this.groupControl2.Controls.Add(this.lblMessages);
            this.groupControl2.Controls.Add(this.chkLoadTmpColumns);
            this.groupControl2.Controls.Add(this.chkAllorNone);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl2.Location = new System.Drawing.Point(0, 325);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(803, 124);
            this.groupControl2.TabIndex = 4;
            this.groupControl2.Text = " -- 相关操作 -- ";
            // 
            // lnkRelation
            // 
            this.lnkRelation.AutoSize = true;
            this.lnkRelation.Location = new System.Drawing.Point(215, 95);
            this.lnkRelation.Name = "lnkRelation";
            this.lnkRelation.Size = new System.Drawing.Size(67, 14);
            this.lnkRelation.TabIndex = 7;
            this.lnkRelation.TabStop = true;
            this.lnkRelation.Text = "选择关联表";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(200, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(12, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "|";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(99, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 14);
            this.label1.TabIndex = 6;
            this.label1.Text = "|";
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControl1.Location = new System.Drawing.Point(12, 51);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new System.Drawing.Size(779, 22);
            this.progressBarControl1.TabIndex = 5;
            this.progressBarControl1.TabStop = false;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(731, 89);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(60, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "退出";
            // 
            // btGenerateCode
            // 
            this.btGenerateCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btGenerateCode.Location = new System.Drawing.Point(589, 89);
            this.btGenerateCode.Name = "btGenerateCode";
            this.btGenerateCode.Size = new System.Drawing.Size(136, 23);
            this.btGenerateCode.TabIndex = 4;
            this.btGenerateCode.Text = "生成代码";
            // 
            // lblMessages
            // 
            this.lblMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessages.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblMessages.ForeColor = System.Drawing.Color.DimGray;
            this.lblMessages.Location = new System.Drawing.Point(12, 29);
            this.lblMessages.Name = "lblMessages";
            this.lblMessages.Size = new System.Drawing.Size(779, 14);
            this.lblMessages.TabIndex = 3;
            this.lblMessages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkLoadTmpColumns
            // 
            this.chkLoadTmpColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLoadTmpColumns.Location = new System.Drawing.Point(115, 94);
            this.chkLoadTmpColumns.Name = "chkLoadTmpColumns";
            // 
            // 
            // 
            this.chkLoadTmpColumns.Properties.Caption = "载入临时列";
            this.chkLoadTmpColumns.Size = new System.Drawing.Size(83, 19);
            this.chkLoadTmpColumns.TabIndex = 0;
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.chkTables);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(803, 325);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.Text = " -- 数据表 -- ";
            // 
            // chkTables
            // 
            this.chkTables.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chkTables.CheckOnClick = true;
            this.chkTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkTables.Location = new System.Drawing.Point(3, 18);
            this.chkTables.Name = "chkTables";
            this.chkTables.Size = new System.Drawing.Size(797, 304);
            this.chkTables.TabIndex = 0;
            // 
            // FrmGenerateCodeBatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(803, 449);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControl2);
            this.Name = "FrmGenerateCodeBatch";
            this.Text = "批量代码生成";
            ((System.ComponentModel.ISupportInitialize)(this.chkAllorNone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadTmpColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkTables)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
