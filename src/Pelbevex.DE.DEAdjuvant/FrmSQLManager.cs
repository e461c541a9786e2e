/*
 * Hosts a SQL editor inside an MDI child form, with side buttons that create stored procedures or
 * tables, analyse or execute the editor text, and cancel a running command. Analyse and execute
 * each start one background thread held in thdExecuteSQL, and a second request is ignored while
 * that field is non-null. The worker fills outputString, taskTitle and taskImageIndex, clears
 * thdExecuteSQL, then marshals SetActionButtonEnabled and Output onto the UI thread. Metadata
 * passed to the seven-argument BindEditor is kept until the next successful execution, which saves
 * it if the created object's name matches and then resets it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Model;
using Pelbevex.DE.IBase;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.DEAdjuvant
{
	/// <summary>
	/// Implements ISqlmanager and ISearch so commands such as execute, analyse, cut, copy, paste
	/// and search can be sent to this form through those interfaces.
	/// </summary>
	public class FrmSQLManager : AbstractMDIChildFrm, ISqlmanager, ISearch {
		private TextEditorEx sqlEditor;
		private PMSqlmanager pmSqlmanager;
		/// <summary>
		/// This field and the four after it hold metadata from the seven-argument BindEditor; empty
		/// strings and the None values mean nothing is pending.
		/// </summary>
		private string sql_FilePath = string.Empty;
		private SPTypes sql_Type = SPTypes.None;
		private string sql_Name = string.Empty;
		private ExecModes sql_ExecMode = ExecModes.None;
		private string sql_Description = string.Empty;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Non-null only between the seven-argument BindEditor and the next successful ExecuteSQL,
		/// which disposes it and sets it to null.
		/// </summary>
		private System.Data.DataSet sql_DataColumns;

		public FrmSQLManager() {
			// Any error during setup is shown, logged and marked through frmClose, but the
			// constructor itself still completes.
			try {
				//
				// Windows 窗体设计器支持所必需的
				//
				InitializeComponent();
				// 添加任何构造函数代码
				Initialize();
			} catch ( Exception ex ) {
				Msgbox.Instance.Error("初始化SQL操作平台时发生错误：" + ex.Message, "初始化SQL操作平台时出错");
				frmClose = true;
				LogManager.Log(this.GetType(), "初始化SQL操作平台时发生错误", ex);
			}
		}

		public override int ImageIndex {
			get { return 37; }
		}

		public TextEditorEx SqlEditor {
			get { return sqlEditor; }
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent() {
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.btTable = new DevExpress.XtraEditors.SimpleButton();
			this.btTest = new DevExpress.XtraEditors.SimpleButton();
			this.btExec = new DevExpress.XtraEditors.SimpleButton();
			this.btProcedure = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.rdProcedureList = new DevExpress.XtraEditors.RadioGroup();
			this.panTSQL = new DevExpress.XtraEditors.PanelControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.btAbort = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdProcedureList.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panTSQL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.groupControl1.AppearanceCaption.Options.UseFont = true;
			this.groupControl1.Controls.Add(this.btTable);
			this.groupControl1.Controls.Add(this.btTest);
			this.groupControl1.Controls.Add(this.btAbort);
			this.groupControl1.Controls.Add(this.btExec);
			this.groupControl1.Controls.Add(this.btProcedure);
			this.groupControl1.Controls.Add(this.panelControl2);
			this.groupControl1.Controls.Add(this.panelControl1);
			this.groupControl1.Controls.Add(this.rdProcedureList);
			this.groupControl1.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupControl1.Location = new System.Drawing.Point(0, 0);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(144, 392);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = " -- 存储过程类型 -- ";
			// 
			// btTable
			// 
			this.btTable.Location = new System.Drawing.Point(12, 210);
			this.btTable.Name = "btTable";
			this.btTable.Size = new System.Drawing.Size(112, 23);
			this.btTable.TabIndex = 2;
			this.btTable.Text = "创建数据表";
			// 
			// btTest
			// 
			this.btTest.Location = new System.Drawing.Point(12, 262);
			this.btTest.Name = "btTest";
			this.btTest.Size = new System.Drawing.Size(112, 23);
			this.btTest.TabIndex = 2;
			this.btTest.Text = "分析";
			// 
			// btExec
			// 
			this.btExec.Location = new System.Drawing.Point(12, 295);
			this.btExec.Name = "btExec";
			this.btExec.Size = new System.Drawing.Size(112, 23);
			this.btExec.TabIndex = 2;
			this.btExec.Text = "执行";
			// 
			// btProcedure
			// 
			this.btProcedure.Location = new System.Drawing.Point(15, 178);
			this.btProcedure.Name = "btProcedure";
			this.btProcedure.Size = new System.Drawing.Size(112, 23);
			this.btProcedure.TabIndex = 2;
			this.btProcedure.Text = "创建存储过程";
			// 
			// panelControl2
			// 
			this.panelControl2.Location = new System.Drawing.Point(5, 249);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(133, 2);
			this.panelControl2.TabIndex = 1;
			this.panelControl2.Text = "panelControl1";
			// 
			// panelControl1
			// 
			this.panelControl1.Location = new System.Drawing.Point(6, 166);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(133, 2);
			this.panelControl1.TabIndex = 1;
			this.panelControl1.Text = "panelControl1";
			// 
			// rdProcedureList
			// 
			this.rdProcedureList.Location = new System.Drawing.Point(15, 27);
			this.rdProcedureList.Name = "rdProcedureList";
			this.rdProcedureList.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rdProcedureList.Properties.Appearance.Options.UseBackColor = true;
			this.rdProcedureList.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rdProcedureList.Size = new System.Drawing.Size(112, 128);
			this.rdProcedureList.TabIndex = 0;
			// 
			// panTSQL
			// 
			this.panTSQL.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panTSQL.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panTSQL.Location = new System.Drawing.Point(144, 0);
			this.panTSQL.Name = "panTSQL";
			this.panTSQL.Size = new System.Drawing.Size(425, 392);
			this.panTSQL.TabIndex = 1;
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
			// btAbort
			// 
			this.btAbort.Location = new System.Drawing.Point(12, 328);
			this.btAbort.Name = "btAbort";
			this.btAbort.Size = new System.Drawing.Size(112, 23);
			this.btAbort.TabIndex = 2;
			this.btAbort.Text = "取消";
			// 
			// FrmSQLManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(569, 392);
			this.Controls.Add(this.panTSQL);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "FrmSQLManager";
			this.Text = "SQL操作平台";
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdProcedureList.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panTSQL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 初始化SQL操作平台
		/// </summary>
		private void Initialize() {
			btExec.Image = Imgs.Instance.ImageList16.Images[34];
			btTest.Image = Imgs.Instance.ImageList16.Images[38];
			btAbort.Image = Imgs.Instance.ImageList16.Images[86];
			btProcedure.Image = Imgs.Instance.ImageList16.Images[56];
			btTable.Image = Imgs.Instance.ImageList16.Images[17];
			barManager1.Images = Imgs.Instance.ImageList16;
			// No worker exists yet, so cancel starts disabled.
			btAbort.Enabled = false;

			// The editor is built in code rather than by the designer, so it must exist before
			// PMSqlmanager receives it and before the MouseDown hook below reaches into its text
			// area.
			sqlEditor = new TextEditorEx();
			sqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			panTSQL.Controls.Add(sqlEditor);

			rdProcedureList.Properties.Items.Clear();
			// Each item's Value is an SPTypes member, which btProcedure_Click casts back; for
			// example, index 2 yields SPTypes.Delete.
			rdProcedureList.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(SPTypes.Insert, "添加"));
			rdProcedureList.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(SPTypes.Update, "修改"));
			rdProcedureList.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(SPTypes.Delete, "删除"));
			rdProcedureList.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(SPTypes.Select, "选择"));
			rdProcedureList.SelectedIndex = 0;

			pmSqlmanager = new PMSqlmanager(this, barManager1, this.SqlEditor);

			btProcedure.Click += new EventHandler(btProcedure_Click);
			btTable.Click += new EventHandler(btTable_Click);
			btExec.Click += new EventHandler(btExec_Click);
			btTest.Click += new EventHandler(btTest_Click);
			btAbort.Click += new EventHandler(btAbort_Click);
			this.FormClosed += new FormClosedEventHandler(FrmSQLManager_FormClosed);
			this.sqlEditor.CurrentTextEditor.ActiveTextAreaControl.TextArea.MouseDown
				+= new MouseEventHandler(this.TextArea_MouseDown);
			// Runs last because it calls into pmSqlmanager, which is created above.
			AddDataColumnNames();
		}

		private void btProcedure_Click(object sender, EventArgs e) {
			// A negative index means no procedure type is selected.
			if (rdProcedureList.SelectedIndex < 0) { return; } //取消
			if (DEConfigs.Tablename.Trim().Length == 0) {
				Msgbox.Instance.Error("请在主页面选择一个要创建存储过程的数据表。", "创建存储过程出错");
				return;
			}
			SPTypes spType = (SPTypes)rdProcedureList.Properties.Items[rdProcedureList.SelectedIndex].Value;
			DEConfigs.MdiParent.CreateProcedure(false, spType, DEConfigs.Tablename, DEConfigs.TableID);
		}

		private void btTable_Click(object sender, EventArgs e) {
			DEConfigs.MdiParent.TableDesign(string.Empty, false);
		}

		private void btExec_Click(object sender, EventArgs e) {
			this.执行();
		}

		private void btTest_Click(object sender, EventArgs e) {
			this.分析();
		}

		private void btAbort_Click(object sender, EventArgs e) {
			this.Abort();
		}

		private void TextArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				// Menu states are refreshed on each right-click, so they reflect the editor
				// selection and whether a worker is running at that moment.
				pmSqlmanager.GetBarItem(PMSqlmanager.Keys.Copy.ToString()).Enabled = this.sqlEditor.CopyCutEnabled;
				pmSqlmanager.GetBarItem(PMSqlmanager.Keys.Cut.ToString()).Enabled = this.sqlEditor.CopyCutEnabled;
				pmSqlmanager.GetBarItem(PMSqlmanager.Keys.Paste.ToString()).Enabled = this.sqlEditor.PasteEnabled;
				pmSqlmanager.GetBarItem(PMSqlmanager.Keys.Exec.ToString()).Enabled = (null == thdExecuteSQL);
				pmSqlmanager.GetBarItem(PMSqlmanager.Keys.Analysis.ToString()).Enabled = (null == thdExecuteSQL);
				pmSqlmanager.GetBarItem(PMSqlmanager.Keys.Abort.ToString()).Enabled = (null != thdExecuteSQL);
			}
		}

		private void FrmSQLManager_FormClosed(object sender, FormClosedEventArgs e) {
			DEConfigs.SqlManager = null;
		}

		/// <summary> 
		/// 添加可用字段列名
		/// </summary>
		public void AddDataColumnNames() {
			if (DEConfigs.DataColumns != null) {
				pmSqlmanager.ClearDataColumnBarItems();
				// Sized to the row count of the first table, then filled from each row's "name"
				// column; three rows give three names in row order.
				string[] columns = new string[DEConfigs.DataColumns.Tables[0].Rows.Count];
				int i = 0;
				foreach ( System.Data.DataRow dr in DEConfigs.DataColumns.Tables[0].Rows ) {
					columns[i] = dr["name"].ToString();
					i++;
				}
				pmSqlmanager.AddDataColumnBarItems(columns);
			}
		}

		public void BindEditor( string sqlString ) {
			sqlEditor.Text = sqlString;
			this.Activate();
		}

		/// <summary>
		/// Parameter names shadow the fields, so each assignment needs the this. prefix; the text
		/// is bound last through the one-argument overload.
		/// </summary>
		public void BindEditor( string sqlString, System.Data.DataSet sql_DataColumns, string sql_FilePath, Pelbevex.DE.IBase.SPTypes sql_Type, string sql_Name, Pelbevex.DE.IBase.ExecModes sql_ExecMode, string sql_Description ) {
			this.sql_DataColumns = sql_DataColumns;
			this.sql_FilePath = sql_FilePath;
			this.sql_Type = sql_Type;
			this.sql_Name = sql_Name;
			this.sql_ExecMode = sql_ExecMode;
			this.sql_Description = sql_Description;
			this.BindEditor(sqlString);
		}

		/// <summary>
		/// Runs on the worker thread, and only a true result from ExecuteNonQuery sets the success
		/// text.
		/// </summary>
		private void TestSQL() {
			try {
				if (PluginManager.Plugin_Dataaccess.ExecuteNonQuery(sqlEditor.Text, true)) {
					outputString = "命令已成功完成。";
					taskImageIndex = 1;
					taskTitle = "命令已成功完成。";
				}
			} catch (System.Threading.ThreadAbortException) {
				taskImageIndex = 0;
				taskTitle = "已取消分析";
				outputString = "已取消分析。";
			} catch (Exception ex) {
				taskTitle = "分析失败";
				outputString = ex.Message;
				taskImageIndex = 0;
				LogManager.Log(this.GetType(), "分析SQL时发生错误", ex);
			} finally {
				// The field is cleared before the UI update so the re-enabled buttons can start a
				// new run; Invoke throws InvalidOperationException once the form's handle is gone.
				thdExecuteSQL = null;
				buttonAbortEnabled = false;
				try {
					this.Invoke(new System.Windows.Forms.MethodInvoker(SetActionButtonEnabled));
					this.Invoke(new System.Windows.Forms.MethodInvoker(this.Output));
				} catch (InvalidOperationException) {
					//执行时窗体已关闭
				}
			}
		}

		private void ExecuteSQL() {
			string status = string.Empty;
			string objname = string.Empty;
			try {
				// Returns the kind of object the SQL affected and fills status and objname by
				// reference; only the four listed kinds trigger a list refresh, and any other kind
				// skips the switch.
				ObjectXTypes objType = PluginManager.Plugin_Dataaccess.ExecuteNonQueryConfirm(sqlEditor.Text, ref status, ref objname);
				switch ( objType ) {
					case ObjectXTypes.Table:
						DEConfigs.Workaround.BindDBTables(DEConfigs.Tablename);
						break;
					case ObjectXTypes.Procedure:
						DEConfigs.Workaround.currentLoadTable = DEConfigs.Tablename;
						DEConfigs.Workaround.currentLoadKeywords = string.Empty;
						DEConfigs.Workaround.BindProceduresByAsync();
						break;
					case ObjectXTypes.View:
						DEConfigs.Workaround.BindDBViews();
						break;
					case ObjectXTypes.Function:
						DEConfigs.Workaround.BindDBFunctions();
						break;
				}
				// Trimmed, case-insensitive comparison, so an objname of " usp_A " matches a
				// sql_Name of "USP_a".
				if (this.sql_DataColumns != null && objname.Trim().ToLower() == sql_Name.Trim().ToLower()) {
					DEUtility.SaveParms(this.sql_DataColumns, this.sql_FilePath, this.sql_Type, this.sql_Name, this.sql_ExecMode, this.sql_Description);
				}
				// Pending metadata is dropped after every successful run, matched or not, so the
				// next execution saves nothing unless BindEditor supplies new metadata.
				if (this.sql_DataColumns != null) {
					this.sql_DataColumns.Dispose();
					this.sql_DataColumns = null;
				}
				this.sql_FilePath = string.Empty;
				this.sql_Type = SPTypes.None;
				this.sql_Name = string.Empty;
				this.sql_ExecMode = ExecModes.None;
				this.sql_Description = string.Empty;
				taskImageIndex = 1;
				// The status text from the data access call serves as both title and message.
				taskTitle = status;
				outputString = status;
			} catch (System.Threading.ThreadAbortException) {
				taskImageIndex = 0;
				taskTitle = "已取消执行";
				outputString = "已取消执行。";
			} catch (Exception ex) {
				taskImageIndex = 0;
				taskTitle = "Sorry，执行SQL语句失败";
				outputString = "Sorry，执行SQL语句失败：" + ex.Message;
				LogManager.Log(this.GetType(), "执行SQL时发生错误", ex);
			} finally {
				thdExecuteSQL = null;
				buttonAbortEnabled = false;
				try {
					this.Invoke(new System.Windows.Forms.MethodInvoker(SetActionButtonEnabled));
					this.Invoke(new System.Windows.Forms.MethodInvoker(this.Output));
				} catch (InvalidOperationException) {
					//执行时窗体已关闭
				}
			}
		}

		private void Abort() {
			//执行线程结束时会把 thdExecuteSQL 置空：只读取一次
			Thread thread = thdExecuteSQL;
			if (thread != null) {
				thread.Abort();
			} else {
				// With no worker running, only the button state is reset.
				buttonAbortEnabled = false;
				this.SetActionButtonEnabled();
			}
		}

		/// <summary>
		/// buttonAbortEnabled true means a worker is running: cancel is enabled, and execute and
		/// analyse are disabled.
		/// </summary>
		private void SetActionButtonEnabled() {
			btAbort.Enabled = buttonAbortEnabled;
			btExec.Enabled = !buttonAbortEnabled;
			btTest.Enabled = !buttonAbortEnabled;
		}
		#region ISqlmanager 成员
		/// <summary> 
		/// 分析SQL
		/// </summary>
		public void 分析() {
			// Whitespace-only text is ignored, and the next check allows only one worker at a
			// time.
			if (sqlEditor.Text.Trim().Length == 0) {
				return;
			}
			if (thdExecuteSQL != null) {
				return;
			}
			thdExecuteSQL = new Thread(new ThreadStart(this.TestSQL));
			// A background thread does not keep the process alive after the main window closes.
			thdExecuteSQL.IsBackground = true;
			thdExecuteSQL.Start();
			buttonAbortEnabled = true;
			this.SetActionButtonEnabled();
		}

		/// <summary> 
		/// 执行SQL
		/// </summary>
		public void 执行() {
			if (sqlEditor.Text.Trim().Length == 0) {
				return;
			}
			if (thdExecuteSQL != null) {
				return;
			}
			thdExecuteSQL = new Thread(new ThreadStart(this.ExecuteSQL));
			thdExecuteSQL.IsBackground = true;
			thdExecuteSQL.Start();
			buttonAbortEnabled = true;
			this.SetActionButtonEnabled();
		}

		/// <summary> 
		/// 取消
		/// </summary>
		public void 取消() {
			this.Abort();
		}
		#endregion

		#region ISearch 成员
		/// <summary> 
		/// 清空右侧的sql文本框
		/// </summary>
		public void 清空() {
			BindEditor(string.Empty);
		}

		/// <summary> 
		/// 在当前光标处插入选中的字符（仅用于插入字段名）
		/// </summary>
		public void 插入字符( string chars ) {
			// The text goes in at the caret of the active text area.
			this.sqlEditor.CurrentTextEditor.ActiveTextAreaControl.TextArea.InsertString(chars);
		}

		/// <summary> 
		/// 剪切
		/// </summary>
		public void 剪切() {
			// The editor takes the command only when its text area has focus; otherwise a visible
			// search dialog receives it.
			if (this.sqlEditor.CurrentTextEditor.ActiveTextAreaControl.TextArea.Focused) {
				sqlEditor.Cut();
				return;
			}
			if (frmSearch != null && frmSearch.Visible) {
				frmSearch.Cut();
			}
		}

		/// <summary> 
		/// 复制
		/// </summary>
		public void 复制() {
			if (this.sqlEditor.CurrentTextEditor.ActiveTextAreaControl.TextArea.Focused) {
				sqlEditor.Copy();
				return;
			}
			if (frmSearch != null && frmSearch.Visible) {
				frmSearch.Copy();
			}
		}

		/// <summary> 
		/// 粘贴
		/// </summary>
		public void 粘贴() {
			if (this.sqlEditor.CurrentTextEditor.ActiveTextAreaControl.TextArea.Focused) {
				sqlEditor.Paste();
				return;
			}
			if (frmSearch != null && frmSearch.Visible) {
				frmSearch.Paste();
			}
		}

		/// <summary> 
		/// 收藏
		/// </summary>
		public void 收藏() {
			FrmSQLCollectorDialog dialog = null;
			try {
				dialog = new FrmSQLCollectorDialog(null, string.Empty, this.SqlEditor.Text);
				dialog.ShowDialog();
				// Disposed and set to null here, so the finally block only disposes when
				// ShowDialog or the constructor threw.
				dialog.Dispose();
				dialog = null;
			} catch (Exception ex) {
				Msgbox.Instance.Error("添加SQL收藏时发生错误：\n" + ex.Message, "添加SQL收藏时出错");
				LogManager.Log(this.GetType(), "添加SQL收藏时发生错误", ex);
			} finally {
				if (dialog != null) {
					dialog.Dispose();
					dialog = null;
				}
			}
		}

		/// <summary> 
		/// 预览收藏
		/// </summary>
		public void 预览收藏() {
			DEConfigs.MdiParent.OpenSQLCollector();
		}

		/// <summary> 
		/// 设置执行模式
		/// </summary>
		public void SetExecMode( string chars ) {
			try {
				// Matches headers such as "--execute:<A>", allowing either an ASCII or a
				// full-width colon, and rewrites every match; with chars "B", that example becomes
				// "-- Execute：<B>". Errors are swallowed and the text is left unchanged.
				string pattern = @"--\s*Execute\s*[：:]\s*<([^>]+)>";
				string content = sqlEditor.Text;
				content = Regex.Replace(content, pattern, "-- Execute：<" + chars + ">", RegexOptions.IgnoreCase);
				sqlEditor.Text = content;
			} catch ( Exception ) { }
		}

		/// <summary> 
		/// 设置存储过程类型
		/// </summary>
		public void SetSPType( string chars ) {
			try {
				// Same rewrite as SetExecMode, applied to the SPType header line.
				string pattern = @"--\s*SPType\s*[：:]\s*<([^>]+)>";
				string content = sqlEditor.Text;
				content = Regex.Replace(content, pattern, "-- SPType：<" + chars + ">", RegexOptions.IgnoreCase);
				sqlEditor.Text = content;
			} catch ( Exception ) { } 
		}

		/// <summary> 
		/// 另存为
		/// </summary>
		public void 另存为() {
			if (this.sqlEditor.Text.Trim().Length == 0) { return; }
			try {
				string path = DEUtility.SaveFile(this.sqlEditor.Text, "无标题1.sql");
				// An empty path from SaveFile means nothing was saved, so no output is produced.
				if (path.Trim().Length == 0) {
					return;
				}
				outputString = "ok，文件保存成功。位于" + path;
				taskImageIndex = 1;
				taskTitle = "ok，文件保存成功";
			} catch (Exception ex) {
				taskTitle = "Sorry，保存文件失败";
				outputString = "Sorry，保存文件失败：" + Environment.NewLine + ex.Message;
				taskImageIndex = 0;
				LogManager.Log(this.GetType(), "保存文件失败", ex);
			}
			// Called directly because this method already runs on the UI thread.
			this.Output();
		}

		/// <summary> 
		/// 搜索
		/// </summary>
		public void 搜索() {
			string word = this.SqlEditor.SelectedText;
			if (frmSearch == null) {
				// Created once and reused afterwards, seeded with the current selection.
				frmSearch = new FrmSearchDialog(word, this);
			}
			if (word.Trim().Length > 0) {
				frmSearch.Filename = word;
			}
			if (!frmSearch.Visible) {
				frmSearch.Show(this);
			}
		}

		/// <summary> 
		/// 关键词搜索
		/// </summary>
		/// <param name="keywords"></param>
		public void Search(string keywords) {
			this.SqlEditor.MatchKeywords(keywords);
		}

		/// <summary> 
		/// 隐藏搜索框
		/// </summary>
		public void CloseDialog() {
			if (frmSearch != null) {
				// Hidden rather than disposed, so 搜索 can show the same instance again.
				frmSearch.Visible = false;
			}
		}
		#endregion

		/// <summary>
		/// Set by the UI thread when a worker starts and cleared by that worker when it finishes;
		/// non-null means a command is running.
		/// </summary>
		private System.Threading.Thread thdExecuteSQL;
		/// <summary>
		/// Shared between the worker and SetActionButtonEnabled; it holds the button state to apply
		/// on the UI thread.
		/// </summary>
		private bool buttonAbortEnabled;
		private FrmSearchDialog frmSearch;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.RadioGroup rdProcedureList;
		private DevExpress.XtraEditors.PanelControl panTSQL;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton btTable;
		private DevExpress.XtraEditors.SimpleButton btExec;
		private DevExpress.XtraEditors.SimpleButton btProcedure;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private SimpleButton btTest;
		private SimpleButton btAbort;
	}
}
