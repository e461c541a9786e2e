/*
 * A query analyzer in an MDI child window, with an SQL editor on top, result tabs below and
 * Execute, Analyze and Cancel buttons on the left. Execute and Analyze copy the editor text and
 * run it on one background thread through the data-access plugin. The worker stores the DataSet,
 * the message text and the task fields in instance fields, then marshals ShowResult onto the UI
 * thread with Invoke. ShowResult clears the thread field, rebuilds one read-only grid tab per
 * returned table plus the messages tab, and calls Output. The thread field doubles as the running
 * flag: Start refuses to begin while it is set, and 取消 aborts it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 查询分析器：执行 SQL，在表格中显示返回的数据，在消息页显示执行结果。
    /// </summary>
    public class FrmIsqlw : AbstractMDIChildFrm, ISqlmanager, ISearch
    {
        private System.ComponentModel.IContainer components = null;
        private GroupControl groupControl1;
        private SimpleButton btExec;
        private SimpleButton btTest;
        private SimpleButton btAbort;
        private PanelControl panTSQL;
        private SplitterControl splitterControl1;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage tpMessages;
        private MemoEdit txtMessages;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        private TextEditorEx sqlEditor;
        private PMSqlmanager pmSqlmanager;
        private FrmSearchDialog frmSearch;
        /// <summary>
        /// Non-null while a run is in progress; only Start sets it and only ShowResult clears it,
        /// on the UI thread.
        /// </summary>
        private Thread thdExecuteSQL;
        /// <summary>
        /// result and messages are written by the worker thread and read by ShowResult only after
        /// Invoke hands control back to the UI thread.
        /// </summary>
        private DataSet result;
        private string messages = string.Empty;
        private string sql = string.Empty;
        private string procedureID = string.Empty;
        private string procedureName = string.Empty;

        /// <summary>
        /// 打开查询分析器
        /// </summary>
        /// <param name="procedureName">要调试的存储过程名称</param>
        /// <param name="procedureID">要调试的存储过程编号</param>
        /// <param name="tsql">SQL 内容</param>
        public FrmIsqlw(string procedureName, string procedureID, string tsql)
        {
            try
            {
                this.procedureName = procedureName;
                this.procedureID = procedureID;
                InitializeComponent();
                Initialize();
                // Initialize must run before SQLText is set, because it creates sqlEditor. When no
                // SQL is given but a procedure name is, a CALL statement is generated instead.
                if (tsql.Trim().Length == 0 && procedureName.Trim().Length > 0)
                {
                    tsql = GetCallSQL();
                }
                this.SQLText = tsql;
            }
            catch (Exception ex)
            {
                frmClose = true;
                Msgbox.Instance.Error("初始化查询分析器时发生错误：" + ex.Message, "初始化查询分析器时出错");
                LogManager.Log(this.GetType(), "初始化查询分析器时发生错误", ex);
            }
        }

        public override int ImageIndex
        {
            get { return 51; }
        }

        /// <summary>
        /// 调试的存储过程编号
        /// </summary>
        public string ProcedureID
        {
            get { return procedureID; }
        }

        /// <summary>
        /// 编辑器中的 SQL
        /// </summary>
        public string SQLText
        {
            set { sqlEditor.Text = value; }
        }

        private void Initialize()
        {
            btExec.Image = Imgs.Instance.ImageList16.Images[34];
            btTest.Image = Imgs.Instance.ImageList16.Images[38];
            btAbort.Image = Imgs.Instance.ImageList16.Images[86];
            barManager1.Images = Imgs.Instance.ImageList16;
            btAbort.Enabled = false;
            if (procedureName.Trim().Length > 0)
            {
                this.Text = "查询分析器「" + procedureName + "」";
            }

            sqlEditor = new TextEditorEx();
            sqlEditor.Dock = DockStyle.Fill;
            panTSQL.Controls.Add(sqlEditor);

            pmSqlmanager = new PMSqlmanager(this, barManager1, sqlEditor);

            btExec.Click += new EventHandler(btExec_Click);
            btTest.Click += new EventHandler(btTest_Click);
            btAbort.Click += new EventHandler(btAbort_Click);
            this.FormClosed += new FormClosedEventHandler(FrmIsqlw_FormClosed);
            AddDataColumnNames();
        }

        /// <summary>
        /// 调用存储过程的 SQL(参数以 NULL 占位)
        /// </summary>
        private string GetCallSQL()
        {
            string parms = string.Empty, comments = string.Empty;
            // Parameters are looked up by procedureID when it is non-blank, otherwise by
            // procedureName.
            DataSet members = PluginManager.Plugin_Dataaccess.GetObjectMembers(procedureID.Trim().Length > 0 ? procedureID : procedureName);
            if (members != null && members.Tables.Count > 0)
            {
                foreach (DataRow row in members.Tables[0].Rows)
                {
                    // Rows with an empty name are skipped, so they add neither a NULL placeholder
                    // nor a comment line.
                    if (row["name"].ToString().Length == 0) continue;
                    // For rows a and b, parms becomes "NULL, NULL"; with no usable rows it stays
                    // empty and the result is "CALL p();".
                    parms += (parms.Length > 0 ? ", " : string.Empty) + "NULL";
                    comments += "--   " + row["name"] + " " + row["types"] + " " + row["isoutparamstring"] + Environment.NewLine;
                }
            }
            // The parameter header is emitted only when at least one comment line exists; each
            // line shows a row's name, types and isoutparamstring values.
            return (comments.Length > 0 ? "-- 参数：" + Environment.NewLine + comments : string.Empty)
                + "CALL " + procedureName + "(" + parms + ");" + Environment.NewLine;
        }

        /// <summary>
        /// 添加可用字段列名
        /// </summary>
        public void AddDataColumnNames()
        {
            // Only the first table of DEConfigs.DataColumns is read, and it must exist whenever
            // DataColumns is non-null.
            if (DEConfigs.DataColumns == null) return;
            // Clears the current column items, then adds one item per row's name, in row order.
            pmSqlmanager.ClearDataColumnBarItems();
            string[] columns = new string[DEConfigs.DataColumns.Tables[0].Rows.Count];
            int i = 0;
            foreach (DataRow dr in DEConfigs.DataColumns.Tables[0].Rows)
            {
                columns[i++] = dr["name"].ToString();
            }
            pmSqlmanager.AddDataColumnBarItems(columns);
        }

        #region 执行

        private void Start(ThreadStart start)
        {
            // A blank editor or an active run makes the call return silently, so a second click
            // cannot start a second thread.
            if (sqlEditor.Text.Trim().Length == 0 || thdExecuteSQL != null) return;
            // The SQL is copied on the UI thread, so the worker reads this field and never touches
            // the editor control.
            sql = sqlEditor.Text;
            thdExecuteSQL = new Thread(start);
            // A background thread does not keep the process alive after the main window exits.
            thdExecuteSQL.IsBackground = true;
            // Buttons switch to the running state before the thread starts; only ShowResult
            // switches them back.
            SetActionButtonEnabled(true);
            thdExecuteSQL.Start();
        }

        private void ExecuteSQL()
        {
            // Cleared first so a failed or cancelled run shows no stale result tabs.
            result = null;
            try
            {
                result = PluginManager.Plugin_Dataaccess.ExecuteDataSet(sql);
                messages = string.Empty;
                foreach (DataTable table in result.Tables)
                {
                    // One line per returned table; for example, tables with 3 and 0 rows give "(3
                    // 行受影响)" then "(0 行受影响)".
                    messages += "(" + table.Rows.Count + " 行受影响)" + Environment.NewLine;
                }
                // Convert.ToInt32 turns a missing (null) property into 0, so the extra line
                // appears only when the plugin reports a positive count.
                if (Convert.ToInt32(result.ExtendedProperties["RecordsAffected"]) > 0)
                {
                    messages += "(" + result.ExtendedProperties["RecordsAffected"] + " 行受影响)" + Environment.NewLine;
                }
                messages += "命令已成功完成。";
                taskImageIndex = 1;
                taskTitle = "ok，查询已成功执行";
            }
            catch (ThreadAbortException)
            {
                // ResetAbort stops the abort from being re-raised at the end of the catch, so the
                // method goes on to report the cancel and invoke ShowResult.
                Thread.ResetAbort();
                messages = "已取消执行。";
                taskImageIndex = 0;
                taskTitle = "已取消执行";
            }
            catch (Exception ex)
            {
                messages = ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，执行查询失败";
                LogManager.Log(this.GetType(), "执行查询时发生错误", ex);
            }
            outputString = messages;
            try
            {
                // Invoke blocks this worker until ShowResult finishes on the UI thread; if the
                // form has already closed, it throws InvalidOperationException, which is caught
                // below.
                this.Invoke(new MethodInvoker(ShowResult));
            }
            catch (InvalidOperationException)
            {
                //执行时窗体已关闭
            }
        }

        private void TestSQL()
        {
            result = null;
            try
            {
                // Runs through ExecuteNonQuery with true as its second argument; result stays
                // null, so only the messages tab is shown afterwards.
                PluginManager.Plugin_Dataaccess.ExecuteNonQuery(sql, true);
                messages = "命令已成功完成。";
                taskImageIndex = 1;
                taskTitle = "命令已成功完成。";
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
                messages = "已取消分析。";
                taskImageIndex = 0;
                taskTitle = "已取消分析";
            }
            catch (Exception ex)
            {
                messages = ex.Message;
                taskImageIndex = 0;
                taskTitle = "分析失败";
                LogManager.Log(this.GetType(), "分析SQL时发生错误", ex);
            }
            outputString = messages;
            try
            {
                this.Invoke(new MethodInvoker(ShowResult));
            }
            catch (InvalidOperationException)
            {
                //执行时窗体已关闭
            }
        }

        /// <summary>
        /// 每个返回的数据表一个结果页，消息页显示执行结果
        /// </summary>
        private void ShowResult()
        {
            // Cleared first so a new run may start once this method returns.
            thdExecuteSQL = null;
            SetActionButtonEnabled(false);
            // Removing from the last index down keeps the remaining indexes valid. This also
            // removes tpMessages, which is added back at the end so it is always the last tab.
            for (int i = xtraTabControl1.TabPages.Count - 1; i >= 0; i--)
            {
                xtraTabControl1.TabPages.RemoveAt(i);
            }
            txtMessages.Text = messages;
            int n = 0;
            if (result != null)
            {
                foreach (DataTable table in result.Tables)
                {
                    XtraTabPage tp = new XtraTabPage();
                    // A single table gives the tab "结果"; three tables give "结果1", "结果2" and "结果3".
                    tp.Text = "结果" + (result.Tables.Count > 1 ? (n + 1).ToString() : string.Empty);
                    DataGridView grid = new DataGridView();
                    grid.Dock = DockStyle.Fill;
                    grid.ReadOnly = true;
                    grid.AllowUserToAddRows = false;
                    grid.AllowUserToDeleteRows = false;
                    grid.BackgroundColor = SystemColors.Window;
                    grid.DataSource = table;
                    tp.Controls.Add(grid);
                    xtraTabControl1.TabPages.Add(tp);
                    n++;
                }
            }
            xtraTabControl1.TabPages.Add(tpMessages);
            // Selects the first result tab only when tables came back and the run succeeded;
            // otherwise the messages tab, at the last index, is selected, as after every Analyze.
            xtraTabControl1.SelectedTabPageIndex = n > 0 && taskImageIndex == 1 ? 0 : xtraTabControl1.TabPages.Count - 1;
            this.Output();
        }

        private void SetActionButtonEnabled(bool running)
        {
            // While running, only Cancel is enabled.
            btAbort.Enabled = running;
            btExec.Enabled = !running;
            btTest.Enabled = !running;
        }

        private void btExec_Click(object sender, EventArgs e)
        {
            this.执行();
        }

        private void btTest_Click(object sender, EventArgs e)
        {
            this.分析();
        }

        private void btAbort_Click(object sender, EventArgs e)
        {
            this.取消();
        }

        private void FrmIsqlw_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the shared reference only if it still points to this form, so a different
            // analyzer registered there is left alone.
            if (DEConfigs.Isqlw == this) DEConfigs.Isqlw = null;
        }

        #endregion

        #region ISqlmanager 成员

        public void 分析()
        {
            Start(new ThreadStart(TestSQL));
        }

        public void 执行()
        {
            Start(new ThreadStart(ExecuteSQL));
        }

        public void 取消()
        {
            // Abort raises ThreadAbortException inside the worker, where ExecuteSQL and TestSQL
            // catch and reset it; when no run is active, this does nothing.
            if (thdExecuteSQL != null) thdExecuteSQL.Abort();
        }

        public void 清空()
        {
            sqlEditor.Text = string.Empty;
        }

        public void 插入字符(string chars)
        {
            // Inserts the text at the caret of the editor's active text area.
            this.sqlEditor.CurrentTextEditor.ActiveTextAreaControl.TextArea.InsertString(chars);
        }

        public void 剪切()
        {
            // Cut, copy and paste act on the search dialog while it has focus, otherwise on the
            // SQL editor.
            if (frmSearch != null && frmSearch.ContainsFocus) frmSearch.Cut(); else sqlEditor.Cut();
        }

        public void 复制()
        {
            if (frmSearch != null && frmSearch.ContainsFocus) frmSearch.Copy(); else sqlEditor.Copy();
        }

        public void 粘贴()
        {
            if (frmSearch != null && frmSearch.ContainsFocus) frmSearch.Paste(); else sqlEditor.Paste();
        }

        public void 收藏()
        {
            // Passes null, the window caption and the current SQL to the collector dialog, which
            // is shown modally and disposed when it closes.
            FrmSQLCollectorDialog dialog = new FrmSQLCollectorDialog(null, this.Text, sqlEditor.Text);
            dialog.ShowDialog();
            dialog.Dispose();
        }

        public void 预览收藏()
        {
            DEConfigs.MdiParent.OpenSQLCollector();
        }

        public void 另存为()
        {
            // A blank editor saves nothing and reports nothing.
            if (sqlEditor.Text.Trim().Length == 0) return;
            try
            {
                string path = DEUtility.SaveFile(sqlEditor.Text, "无标题1.sql");
                // An empty path returns without calling Output.
                if (path.Length == 0) return;
                outputString = "ok，文件保存成功。位于" + path;
                taskImageIndex = 1;
                taskTitle = "ok，文件保存成功";
            }
            catch (Exception ex)
            {
                outputString = "Sorry，保存文件失败：" + Environment.NewLine + ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，保存文件失败";
                LogManager.Log(this.GetType(), "保存文件失败", ex);
            }
            this.Output();
        }

        public void 搜索()
        {
            string word = sqlEditor.SelectedText;
            // The dialog is created once and reused; 640's CloseDialog only hides it.
            if (frmSearch == null) frmSearch = new FrmSearchDialog(word, this);
            // Selected text, when non-blank, replaces what the search box already holds.
            if (word.Trim().Length > 0) frmSearch.Filename = word;
            // Show(this) makes this form the owner of the modeless dialog.
            if (!frmSearch.Visible) frmSearch.Show(this);
        }

        public void SetExecMode(string chars)
        {
            // Every case-insensitive match such as "--execute : <a>" is rewritten to "--
            // Execute：<chars>" with a full-width colon. Text without a match is left unchanged,
            // but Text is still reassigned.
            sqlEditor.Text = Regex.Replace(sqlEditor.Text, @"--\s*Execute\s*[：:]\s*<([^>]+)>", "-- Execute：<" + chars + ">", RegexOptions.IgnoreCase);
        }

        public void SetSPType(string chars)
        {
            // Works like SetExecMode, applied to the "-- SPType：<...>" marker.
            sqlEditor.Text = Regex.Replace(sqlEditor.Text, @"--\s*SPType\s*[：:]\s*<([^>]+)>", "-- SPType：<" + chars + ">", RegexOptions.IgnoreCase);
        }

        #endregion

        #region ISearch 成员

        public void Search(string keywords)
        {
            sqlEditor.MatchKeywords(keywords);
        }

        public void CloseDialog()
        {
            // Hides the dialog rather than disposing it, so 搜索 can show the same instance again.
            if (frmSearch != null) frmSearch.Visible = false;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && frmSearch != null)
            {
                // frmSearch is not in components, so it is disposed separately here.
                frmSearch.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupControl1 = new GroupControl();
            this.btExec = new SimpleButton();
            this.btTest = new SimpleButton();
            this.btAbort = new SimpleButton();
            this.panTSQL = new PanelControl();
            this.splitterControl1 = new SplitterControl();
            this.xtraTabControl1 = new XtraTabControl();
            this.tpMessages = new XtraTabPage();
            this.txtMessages = new MemoEdit();
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new BarManager();
            this.components.Add(this.barManager1);
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.btExec);
            this.groupControl1.Controls.Add(this.btTest);
            this.groupControl1.Controls.Add(this.btAbort);
            this.groupControl1.Dock = DockStyle.Left;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(144, 392);
            this.groupControl1.Text = " -- 查询分析器 -- ";
            // 
            // btExec
            // 
            this.btExec.Location = new Point(15, 30);
            this.btExec.Name = "btExec";
            this.btExec.Size = new Size(112, 23);
            this.btExec.Text = "执行";
            // 
            // btTest
            // 
            this.btTest.Location = new Point(15, 63);
            this.btTest.Name = "btTest";
            this.btTest.Size = new Size(112, 23);
            this.btTest.Text = "分析";
            // 
            // btAbort
            // 
            this.btAbort.Location = new Point(15, 96);
            this.btAbort.Name = "btAbort";
            this.btAbort.Size = new Size(112, 23);
            this.btAbort.Text = "取消";
            // 
            // panTSQL
            // 
            this.panTSQL.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panTSQL.Dock = DockStyle.Top;
            this.panTSQL.Name = "panTSQL";
            this.panTSQL.Size = new Size(425, 220);
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = DockStyle.Top;
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new Size(425, 5);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.TabPages.Add(this.tpMessages);
            // 
            // tpMessages
            // 
            this.tpMessages.Controls.Add(this.txtMessages);
            this.tpMessages.Name = "tpMessages";
            this.tpMessages.Text = "消息";
            // 
            // txtMessages
            // 
            this.txtMessages.Dock = DockStyle.Fill;
            this.txtMessages.Name = "txtMessages";
            this.txtMessages.Properties.ReadOnly = true;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // FrmIsqlw
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(569, 392);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panTSQL);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FrmIsqlw";
            this.Text = "查询分析器";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
