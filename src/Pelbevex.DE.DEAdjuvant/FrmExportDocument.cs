/*
 * Lets the user tick database tables, pick an .htm or .html path, and write one HTML document
 * built from each selected table's columns. The constructor binds the table list and pre-checks
 * the table it was given. The export button checks the path, copies the checked table names into
 * exportList and the path into the path field, then starts a background thread running
 * CreateDocument. That thread reaches the UI only through Invoke (SendMessages, SetControlEnabled,
 * OpenWebBrowser, base.Output), sharing controlState, sb, exportList and path with the UI thread.
 */
namespace Pelbevex.DE.DEAdjuvant
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Pelbevex.DE.BLL;
    using Pelbevex.DE.Common;
    using Pelbevex.DE.Components;
    using Pelbevex.DE.Configuration;
    using Pelbevex.DE.Resources;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class FrmExportDocument : AbstractMDIChildFrm
    {
        private CheckEdit chkAllorNone;
        private CheckedListBoxControl chkTables;
        private IContainer components;
        private SimpleButton btCancel;
        private SimpleButton btExport;
        private SimpleButton btSelectPath;
        private GroupControl groupControl1;
        private GroupControl groupControl2;
        private Label label1;
        private Label lblMessages;
        private ProgressBarControl progressBarControl1;
        private TextEdit txtPath;
        /// <summary>
        /// Value that SetControlEnabled copies to the three buttons: false while an export runs,
        /// true once it ends.
        /// </summary>
        private bool controlState = false;
        /// <summary>
        /// Table names collected on the UI thread before the worker starts; the worker only reads
        /// it.
        /// </summary>
        private List<string> exportList;
        /// <summary>
        /// HTML body built up by the worker; a new builder is made for each export.
        /// </summary>
        private StringBuilder sb;
        /// <summary>
        /// Name of the table to pre-check; BindDBTables compares it trimmed and lower-cased.
        /// </summary>
        private string table = string.Empty;
        /// <summary>
        /// 文档保存路径（导出开始时从界面读取，供导出线程使用）
        /// </summary>
        private string path = string.Empty;

        /// <summary>
        /// Any exception from building controls or binding tables is shown and logged rather than
        /// thrown, and base.frmClose is set.
        /// </summary>
        public FrmExportDocument(string table)
        {
            try
            {
                this.table = table;
                this.InitializeComponent();
                this.Initialize();
            }
            catch (Exception exception)
            {
                Msgbox.Instance.Error("页面初始化时生错误：" + exception.Message, "页面初始化时出错");
                base.frmClose = true;
                LogManager.Log(base.GetType(), "初始化生成HTML文档页面时生错误", exception);
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btExport_Click(object sender, EventArgs e)
        {
            this.ExportToDocument();
        }

        /// <summary>
        /// txtPath is read-only, so this dialog is the only way to set the path from the UI. When
        /// the box is empty, the proposed file name is built from the current database name.
        /// </summary>
        private void btSelectPath_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            if (this.txtPath.Text.Trim().Length > 0)
            {
                dialog.FileName = this.txtPath.Text.Trim();
            }
            else
            {
                dialog.FileName = "Document_" + PluginManager.Plugin_Dataaccess.CurrentDatabase;
            }
            dialog.Filter = "网页文件(*.htm)|*.htm|网页文件(*.html)|*.html";
            if (DialogResult.OK == dialog.ShowDialog())
            {
                this.txtPath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Pushes the master box's state onto every item; ticking items one by one never changes
        /// the master box.
        /// </summary>
        private void chkAllorNone_CheckStateChanged(object sender, EventArgs e)
        {
            foreach (CheckedListBoxItem item in this.chkTables.Items)
            {
                item.CheckState = this.chkAllorNone.Checked ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Runs on the worker thread. ExportToDocument uses progress 0 to 2, the tables share 90
        /// points, saving shows 92 and the end shows 100. Example with 3 tables: sub = 30, and the
        /// messages show 32, 62 and 92.
        /// </summary>
        private void CreateDocument()
        {
            int num = 1;
            float sub = 0;
            string docTitle = "数据库「" + PluginManager.Plugin_Dataaccess.CurrentDatabase + "」的文档";
            this.controlState = false;
            try
            {
                try
                {
                    base.Invoke(new MethodInvoker(this.SetControlEnabled));
                    this.sb = new StringBuilder();
                    // exportList is never empty here, because ExportToDocument only starts the
                    // thread when Count > 0.
                    sub = 90f / this.exportList.Count;
                    foreach (string table in this.exportList)
                    {
                        // The progress value uses num, which only grows for exported tables, so a
                        // skipped table leaves the next value where it was.
                        this.SendMessages("正在导出数据表「" + table + "」...", 2 + (int)(sub * num));
                        Thread.Sleep(50);
                        DataSet columns = PluginManager.Plugin_Dataaccess.GetColumns(table);
                        // A null column set is skipped: nothing is appended and it is not counted,
                        // so num - 1 is the number of tables actually written.
                        if (columns != null)
                        {
                            string html = PluginManager.Plugin_CodeSqlscript.GetHtml(columns, table);
                            this.sb.Append(html);
                            this.sb.Append("\t\t<br/><br/>\n");
                            columns.Dispose();
                            columns = null;
                            num++;
                        }
                    }
                    this.sb.Append("\t\t<div style=\"height:45px;font-size:13px;margin-left:7px;\">ok，已成功导出 <u>" + (num - 1).ToString() + "</u> 个数据表。</div>\n");
                    this.sb.Append("\t\t<div style=\"height:35px;text-align:right;font-size:13px;margin:0px 35px 0px 0px;\">Powered by：" + ConfigManager.Caption + " " + DateTime.Now.ToString() + "</div>\n");
                    this.SendMessages("正在保存文档...", 92);
                    Thread.Sleep(500);
                    // Wraps the body under docTitle and writes it to the path captured on the UI
                    // thread, not to txtPath.
                    DEUtility.SaveFileWithoutDialog(DEUtility.CreateExplorerDocument(docTitle, this.sb.ToString()), this.path);
                    // Runs only after the save call has returned.
                    base.Invoke(new MethodInvoker(this.OpenWebBrowser));
                    this.SendMessages("ok，已完成。", 100);
                    this.outputString = "ok，已成功导出文档(共导出" + (num - 1).ToString() + "个数据表)。" + System.Environment.NewLine + "位于：" + this.path;
                    base.taskImageIndex = 1;
                    base.taskTitle = "ok，已成功导出文档";
                }
                catch (Exception exception)
                {
                    this.outputString = "Sorry，导出文档失败：" + System.Environment.NewLine + exception.Message;
                    base.taskImageIndex = 0;
                    base.taskTitle = "Sorry，导出文档失败";
                    LogManager.Log(base.GetType(), "导出文档失败", exception);
                }
            }
            finally
            {
                // Re-enables the buttons whether the export worked or failed.
                this.controlState = true;
                try
                {
                    base.Invoke(new MethodInvoker(this.SetControlEnabled));
                }
                catch (InvalidOperationException)
                {
                    //导出时窗体已关闭
                }
            }
            try
            {
                // Runs after the finally, so the buttons are already enabled again when
                // base.Output runs with outputString and taskTitle set.
                base.Invoke(new MethodInvoker(base.Output));
            }
            catch (InvalidOperationException)
            {
                //导出时窗体已关闭
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the UI thread, so each Thread.Sleep here holds the form still for half a second.
        /// </summary>
        private void ExportToDocument()
        {
            if (this.txtPath.Text.Trim().Length == 0)
            {
                Msgbox.Instance.Error("你尚未设置「文档保存路径」，请重新输入。", "输入错误");
                this.btSelectPath.Focus();
            }
            else if (this.txtPath.Text.Trim().Length == 0)
            {
                Msgbox.Instance.Error("你尚未设置「文档保存路径」，请重新输入。", "输入错误");
                this.btSelectPath.Focus();
            }
            else
            {
                this.SendMessages("正在获取要生成的数据表...", 0);
                Thread.Sleep(500);
                this.exportList = new List<string>();
                foreach (CheckedListBoxItem item in this.chkTables.Items)
                {
                    if (item.CheckState == CheckState.Checked)
                    {
                        // Each item's Value is the ParmItem built in BindDBTables; its trimmed
                        // TextField is the table name.
                        this.exportList.Add(((ParmItem)item.Value).TextField.Trim());
                    }
                }
                if (this.exportList.Count == 0)
                {
                    this.SendMessages("Sorry，没有任何需要生成的数据表。", 0);
                }
                else
                {
                    this.SendMessages("正准备生成文档...", 2);
                    Thread.Sleep(500);
                    // Copied to a field so the worker never reads txtPath from its own thread.
                    this.path = this.txtPath.Text.Trim();
                    // A background thread does not keep the process alive if the application exits
                    // mid-export.
                    Thread thread = new Thread(new ThreadStart(this.CreateDocument)) {
                        IsBackground = true
                    };
                    thread.Start();
                }
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 32;
            }
        }

        /// <summary>
        /// Handlers are wired after BindDBTables, so the items pre-checked during binding raise no
        /// handler.
        /// </summary>
        private void Initialize()
        {
            this.btExport.Image = Imgs.Instance.ImageList16.Images[46];
            this.btCancel.Image = Imgs.Instance.ImageList16.Images[47];
            this.btSelectPath.Image = Imgs.Instance.ImageList16.Images[50];
            this.BindDBTables();
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            this.btExport.Click += new EventHandler(this.btExport_Click);
            this.btSelectPath.Click += new EventHandler(this.btSelectPath_Click);
            this.chkAllorNone.CheckStateChanged += new EventHandler(this.chkAllorNone_CheckStateChanged);
        }

        /// <summary>
        /// Each row becomes a ParmItem from its "name" and "id" columns. The item is checked and
        /// selected when its name equals table, ignoring case and surrounding spaces; for example
        /// "Orders " matches "orders". A null result or zero rows leaves the list empty.
        /// </summary>
        private void BindDBTables()
        {
            DataSet tables = PluginManager.Plugin_Dataaccess.GetTables();
            if ((tables != null) && (tables.Tables[0].Rows.Count != 0))
            {
                foreach (DataRow row in tables.Tables[0].Rows)
                {
                    CheckedListBoxItem item = new CheckedListBoxItem(new ParmItem(row["name"].ToString(), row["id"].ToString()), row["name"].ToString().Trim().ToLower() == this.table.Trim().ToLower());
                    this.chkTables.Items.Add(item);
                    if (row["name"].ToString().Trim().ToLower() == this.table.Trim().ToLower())
                    {
                        this.chkTables.SelectedItem = item;
                    }
                }
                tables.Dispose();
                tables = null;
            }
        }

        /// <summary>
        /// The table list fills the top. The bottom group holds the path box, message label,
        /// progress bar and buttons. AcceptButton and CancelButton map Enter to export and Esc to
        /// exit.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkAllorNone = new CheckEdit();
            this.txtPath = new TextEdit();
            this.btSelectPath = new SimpleButton();
            this.label1 = new Label();
            this.groupControl2 = new GroupControl();
            this.progressBarControl1 = new ProgressBarControl();
            this.btCancel = new SimpleButton();
            this.btExport = new SimpleButton();
            this.lblMessages = new Label();
            this.groupControl1 = new GroupControl();
            this.chkTables = new CheckedListBoxControl();
            ((ISupportInitialize)this.chkAllorNone.Properties).BeginInit();
            ((ISupportInitialize)this.txtPath.Properties).BeginInit();
            ((ISupportInitialize)this.groupControl2).BeginInit();
            this.groupControl2.SuspendLayout();
            ((ISupportInitialize)this.progressBarControl1.Properties).BeginInit();
            ((ISupportInitialize)this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)this.chkTables).BeginInit();
            base.SuspendLayout();
            this.chkAllorNone.Location = new Point(12, 131);
            this.chkAllorNone.Name = "chkAllorNone";
            this.chkAllorNone.Properties.Caption = "全选 / 不选";
            this.chkAllorNone.Size = new Size(93, 19);
            this.chkAllorNone.TabIndex = 0;
            this.txtPath.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.txtPath.Location = new Point(12, 46);
            this.txtPath.Name = "txtPath";
            this.txtPath.Properties.ReadOnly = true;
            this.txtPath.Size = new Size(533, 23);
            this.txtPath.TabIndex = 1;
            this.btSelectPath.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.btSelectPath.Location = new Point(551, 45);
            this.btSelectPath.Name = "btSelectPath";
            this.btSelectPath.Size = new Size(75, 23);
            this.btSelectPath.TabIndex = 2;
            this.btSelectPath.Text = "选择";
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.label1.Location = new Point(9, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(98, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "文档保存路径：";
            this.groupControl2.AppearanceCaption.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.progressBarControl1);
            this.groupControl2.Controls.Add(this.btCancel);
            this.groupControl2.Controls.Add(this.btExport);
            this.groupControl2.Controls.Add(this.btSelectPath);
            this.groupControl2.Controls.Add(this.lblMessages);
            this.groupControl2.Controls.Add(this.label1);
            this.groupControl2.Controls.Add(this.txtPath);
            this.groupControl2.Controls.Add(this.chkAllorNone);
            this.groupControl2.Dock = DockStyle.Bottom;
            this.groupControl2.Location = new Point(0, 281);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new Size(803, 168);
            this.groupControl2.TabIndex = 4;
            this.groupControl2.Text = " -- 相关操作 -- ";
            this.progressBarControl1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.progressBarControl1.Location = new Point(12, 98);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new Size(779, 22);
            this.progressBarControl1.TabIndex = 5;
            this.progressBarControl1.TabStop = false;
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(731, 132);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(60, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "退出";
            this.btExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btExport.Location = new Point(589, 132);
            this.btExport.Name = "btExport";
            this.btExport.Size = new Size(136, 23);
            this.btExport.TabIndex = 4;
            this.btExport.Text = "导出文档";
            this.lblMessages.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.lblMessages.Font = new Font("Tahoma", 9f);
            this.lblMessages.ForeColor = Color.DimGray;
            this.lblMessages.Location = new Point(12, 81);
            this.lblMessages.Name = "lblMessages";
            this.lblMessages.Size = new Size(779, 14);
            this.lblMessages.TabIndex = 3;
            this.lblMessages.TextAlign = ContentAlignment.MiddleLeft;
            this.groupControl1.AppearanceCaption.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.chkTables);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(803, 281);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.Text = " -- 数据表 -- ";
            this.chkTables.BorderStyle = BorderStyles.NoBorder;
            this.chkTables.CheckOnClick = true;
            this.chkTables.Dock = DockStyle.Fill;
            this.chkTables.Location = new Point(3, 18);
            this.chkTables.Name = "chkTables";
            this.chkTables.Size = new Size(797, 260);
            this.chkTables.TabIndex = 0;
            base.AcceptButton = this.btExport;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btCancel;
            base.ClientSize = new Size(803, 449);
            base.Controls.Add(this.groupControl1);
            base.Controls.Add(this.groupControl2);
            base.Name = "FrmExportDocument";
            this.Text = "导出文档";
            ((ISupportInitialize)this.chkAllorNone.Properties).EndInit();
            ((ISupportInitialize)this.txtPath.Properties).EndInit();
            ((ISupportInitialize)this.groupControl2).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((ISupportInitialize)this.progressBarControl1.Properties).EndInit();
            ((ISupportInitialize)this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((ISupportInitialize)this.chkTables).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Must run on the UI thread, because it reads txtPath and calls the MDI parent.
        /// </summary>
        private void OpenWebBrowser()
        {
            DEConfigs.MdiParent.OpenWebBrowser(this.txtPath.Text.Trim(), "数据库「" + PluginManager.Plugin_Dataaccess.CurrentDatabase + "」的文档", 80);
        }

        /// <summary>
        /// Called from both threads. On the worker, Invoke runs the same method on the UI thread
        /// and blocks until it returns, so each message is shown before the export goes on. Both
        /// this form's bar and the parent's status bar get the value.
        /// </summary>
        private void SendMessages(string messages, int numCompleted)
        {
            //导出线程的消息交给界面线程显示
            if (base.InvokeRequired)
            {
                base.Invoke(new Action<string, int>(this.SendMessages), messages, numCompleted);
                return;
            }
            this.lblMessages.Text = messages;
            this.progressBarControl1.EditValue = numCompleted;
            this.progressBarControl1.Update();
            DEConfigs.MdiParent.StateBar.ProgressBarValue = numCompleted;
        }

        /// <summary>
        /// Only these three buttons follow controlState; the table list and the select-all box stay
        /// enabled during an export.
        /// </summary>
        private void SetControlEnabled()
        {
            this.btExport.Enabled = this.controlState;
            this.btCancel.Enabled = this.controlState;
            this.btSelectPath.Enabled = this.controlState;
        }
    }
}
