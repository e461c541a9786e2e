/*
 * An MDI child form that lists a database's tables, views and user functions on three tabs, the
 * stored procedures for the chosen table, and the members of the chosen object, with a read-only
 * description pane and an SQL preview. Data comes from PluginManager.Plugin_Dataaccess and is
 * stored in list items that wrap ParmItem(name, id); selecting an item refills the member,
 * description and SQL panes, which all tabs share. chkboxMembers.Tag records which kind of object
 * the member pane holds, and the member commands branch on it. Procedure loading runs on a
 * background thread that reads currentLoadTable and currentLoadKeywords under a lock and updates
 * the list through Invoke. Toolbar commands are routed to whichever list has focus, and the
 * MouseDown handlers give a list focus when it is clicked. Construction runs under a wait dialog,
 * and failures set frmClose instead of throwing.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraTab;

namespace Pelbevex.DE.DEAdjuvant
{
    using Pelbevex.DE.IBase;
    using Pelbevex.DE.BLL;
    using Pelbevex.DE.Common;
    using Pelbevex.DE.Components;
    using Pelbevex.DE.Configuration;
    using Pelbevex.DE.Model;


    /// <summary>
    /// 主页面。
    /// </summary>
    public class FrmWorkaround : AbstractMDIChildFrm, Iworkaround
    {
        #region 变量、构造、释放、属性


        /// <summary>
        /// 标题。
        /// </summary>
        public const string Keys_Caption = "主页面";
        

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl gcTable;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.GroupControl gcProcedure;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        private DevExpress.XtraEditors.GroupControl gcMembers;
        private DevExpress.XtraEditors.SplitterControl splitterControl3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.SplitterControl splitterControl4;
        private DevExpress.XtraEditors.GroupControl gcSQL;
        /// <summary>
        /// The four object lists hold CheckedListBoxItem values that wrap ParmItem(name, id).
        /// chkboxMembers instead wraps ParmItem(name, formatted description text), and
        /// chkboxMembers_ItemChecking shows that text when a member is checked.
        /// </summary>
        private DevExpress.XtraEditors.CheckedListBoxControl chkboxTable;
        private DevExpress.XtraEditors.CheckedListBoxControl chkboxProcedure;
        private DevExpress.XtraEditors.CheckedListBoxControl chkboxMembers;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage tpTables;
        private XtraTabPage tpViews;
        private XtraTabPage tpFunctions;
        private CheckedListBoxControl chkViews;
        private CheckedListBoxControl chkFunctions;
        /// <summary>
        /// InitializeComponent does not create this editor. Initialize builds it and docks it into
        /// gcSQL, so Display and the clear helpers can only be used after Initialize has reached
        /// that point.
        /// </summary>
        private Pelbevex.DE.Components.TextEditorEx txtSql;
        /// <summary>
        /// 进度条窗体。
        /// </summary>
        private WaitDialogForm wdf;

        /// <summary>
        /// These are the right-click menus for the five lists. Initialize builds them on
        /// barManager1, DisposePopupMenus releases them, and SetControlFocus and
        /// chkboxMembers_MouseDown enable or disable their items before a menu opens.
        /// </summary>
        private Pelbevex.DE.Components.PMTables pmTables;
        private Pelbevex.DE.Components.PMView pmView;
        private Pelbevex.DE.Components.PMFunctionm pmFunctionm;
        private Pelbevex.DE.Components.PMProcedures pmProcedures;
        private Pelbevex.DE.Components.PMMembers pmMembers;

        /// <summary>
        /// This flag is true while Shift is down in the table, procedure, view or function list.
        /// All lists share it, and while it is set SelectedOnlyOne leaves other checks alone, so
        /// several items can stay checked at once.
        /// </summary>
        private bool shiftKey = false;
        /// <summary>
        /// Only the constructor's DbException handler sets this field, and it is read through
        /// DBException.
        /// </summary>
        private bool dbException = false;

        /// <summary>
        /// 当前载入存储过程所属的数据表。
        /// </summary>
        internal string currentLoadTable = string.Empty;

        /// <summary>
        /// 当前搜索存储过程的关键字。
        /// </summary>
        internal string currentLoadKeywords = string.Empty;

        /// <summary>
        /// 载入存储过程的线程所用的锁。
        /// </summary>
        private readonly object procedureLoading = new object();


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Child resources are released only on the managed-dispose path; the other path goes
            // straight to the base.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The popup menus are built in Initialize rather than by the designer, so
                // components does not own them and they are disposed here separately.
                DisposePopupMenus();
            }
            base.Dispose(disposing);
        }


        #region Windows Form 设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.gcTable = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tpTables = new DevExpress.XtraTab.XtraTabPage();
            this.chkboxTable = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.tpViews = new DevExpress.XtraTab.XtraTabPage();
            this.chkViews = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.tpFunctions = new DevExpress.XtraTab.XtraTabPage();
            this.chkFunctions = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.gcProcedure = new DevExpress.XtraEditors.GroupControl();
            this.chkboxProcedure = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.gcMembers = new DevExpress.XtraEditors.GroupControl();
            this.chkboxMembers = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.splitterControl3 = new DevExpress.XtraEditors.SplitterControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.splitterControl4 = new DevExpress.XtraEditors.SplitterControl();
            this.gcSQL = new DevExpress.XtraEditors.GroupControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcTable)).BeginInit();
            this.gcTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tpTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkboxTable)).BeginInit();
            this.tpViews.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkViews)).BeginInit();
            this.tpFunctions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFunctions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcProcedure)).BeginInit();
            this.gcProcedure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkboxProcedure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMembers)).BeginInit();
            this.gcMembers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkboxMembers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // gcTable
            // 
            this.gcTable.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcTable.AppearanceCaption.Options.UseFont = true;
            this.gcTable.Controls.Add(this.xtraTabControl1);
            this.gcTable.Dock = System.Windows.Forms.DockStyle.Left;
            this.gcTable.Location = new System.Drawing.Point(0, 0);
            this.gcTable.Name = "gcTable";
            this.gcTable.Size = new System.Drawing.Size(196, 455);
            this.gcTable.TabIndex = 0;
            this.gcTable.Text = " -- 数据表 -- ";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AppearancePage.Header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.Header.Options.UseFont = true;
            this.xtraTabControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(3, 18);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tpTables;
            this.xtraTabControl1.Size = new System.Drawing.Size(190, 434);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpTables,
            this.tpViews,
            this.tpFunctions});
            this.xtraTabControl1.Text = "xtraTabControl1";
            // 
            // tpTables
            // 
            this.tpTables.Controls.Add(this.chkboxTable);
            this.tpTables.Name = "tpTables";
            this.tpTables.Size = new System.Drawing.Size(167, 434);
            this.tpTables.Text = " -- 数据表 -- ";
            // 
            // chkboxTable
            // 
            this.chkboxTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chkboxTable.CheckOnClick = true;
            this.chkboxTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkboxTable.Location = new System.Drawing.Point(0, 0);
            this.chkboxTable.Name = "chkboxTable";
            this.chkboxTable.Size = new System.Drawing.Size(167, 434);
            this.chkboxTable.TabIndex = 0;
            // 
            // tpViews
            // 
            this.tpViews.Controls.Add(this.chkViews);
            this.tpViews.Name = "tpViews";
            this.tpViews.Size = new System.Drawing.Size(167, 434);
            this.tpViews.Text = "   -- 视图 --   ";
            // 
            // chkViews
            // 
            this.chkViews.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chkViews.CheckOnClick = true;
            this.chkViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkViews.Location = new System.Drawing.Point(0, 0);
            this.chkViews.Name = "chkViews";
            this.chkViews.Size = new System.Drawing.Size(167, 434);
            this.chkViews.TabIndex = 1;
            // 
            // tpFunctions
            // 
            this.tpFunctions.Controls.Add(this.chkFunctions);
            this.tpFunctions.Name = "tpFunctions";
            this.tpFunctions.Size = new System.Drawing.Size(167, 434);
            this.tpFunctions.Text = " -- 自定义函数 -- ";
            // 
            // chkFunctions
            // 
            this.chkFunctions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chkFunctions.CheckOnClick = true;
            this.chkFunctions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkFunctions.Location = new System.Drawing.Point(0, 0);
            this.chkFunctions.Name = "chkFunctions";
            this.chkFunctions.Size = new System.Drawing.Size(167, 434);
            this.chkFunctions.TabIndex = 1;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(196, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(4, 455);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
            // 
            // gcProcedure
            // 
            this.gcProcedure.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcProcedure.AppearanceCaption.Options.UseFont = true;
            this.gcProcedure.Controls.Add(this.chkboxProcedure);
            this.gcProcedure.Dock = System.Windows.Forms.DockStyle.Left;
            this.gcProcedure.Location = new System.Drawing.Point(200, 0);
            this.gcProcedure.Name = "gcProcedure";
            this.gcProcedure.Size = new System.Drawing.Size(218, 455);
            this.gcProcedure.TabIndex = 2;
            this.gcProcedure.Text = " -- 存储过程 -- ";
            // 
            // chkboxProcedure
            // 
            this.chkboxProcedure.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chkboxProcedure.CheckOnClick = true;
            this.chkboxProcedure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkboxProcedure.Location = new System.Drawing.Point(3, 18);
            this.chkboxProcedure.Name = "chkboxProcedure";
            this.chkboxProcedure.Size = new System.Drawing.Size(212, 434);
            this.chkboxProcedure.TabIndex = 1;
            // 
            // splitterControl2
            // 
            this.splitterControl2.Location = new System.Drawing.Point(418, 0);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(4, 455);
            this.splitterControl2.TabIndex = 3;
            this.splitterControl2.TabStop = false;
            // 
            // gcMembers
            // 
            this.gcMembers.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcMembers.AppearanceCaption.Options.UseFont = true;
            this.gcMembers.Controls.Add(this.chkboxMembers);
            this.gcMembers.Dock = System.Windows.Forms.DockStyle.Left;
            this.gcMembers.Location = new System.Drawing.Point(422, 0);
            this.gcMembers.Name = "gcMembers";
            this.gcMembers.Size = new System.Drawing.Size(148, 455);
            this.gcMembers.TabIndex = 4;
            this.gcMembers.Text = " -- 成员列表 -- ";
            // 
            // chkboxMembers
            // 
            this.chkboxMembers.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chkboxMembers.CheckOnClick = true;
            this.chkboxMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkboxMembers.Location = new System.Drawing.Point(3, 18);
            this.chkboxMembers.Name = "chkboxMembers";
            this.chkboxMembers.Size = new System.Drawing.Size(142, 434);
            this.chkboxMembers.TabIndex = 1;
            // 
            // splitterControl3
            // 
            this.splitterControl3.Location = new System.Drawing.Point(570, 0);
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.Size = new System.Drawing.Size(4, 455);
            this.splitterControl3.TabIndex = 5;
            this.splitterControl3.TabStop = false;
            // 
            // groupControl4
            // 
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.Controls.Add(this.txtDescription);
            this.groupControl4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl4.Location = new System.Drawing.Point(574, 309);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(297, 146);
            this.groupControl4.TabIndex = 9;
            this.groupControl4.Text = " -- 备注 -- ";
            // 
            // txtDescription
            // 
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDescription.EditValue = "";
            this.txtDescription.Location = new System.Drawing.Point(3, 18);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Properties.Appearance.BackColor = System.Drawing.SystemColors.Info;
            this.txtDescription.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtDescription.Properties.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.txtDescription.Properties.Appearance.Options.UseBackColor = true;
            this.txtDescription.Properties.Appearance.Options.UseFont = true;
            this.txtDescription.Properties.Appearance.Options.UseForeColor = true;
            this.txtDescription.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtDescription.Properties.ReadOnly = true;
            this.txtDescription.Properties.WordWrap = false;
            this.txtDescription.Size = new System.Drawing.Size(291, 125);
            this.txtDescription.TabIndex = 0;
            // 
            // splitterControl4
            // 
            this.splitterControl4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterControl4.Location = new System.Drawing.Point(574, 305);
            this.splitterControl4.Name = "splitterControl4";
            this.splitterControl4.Size = new System.Drawing.Size(297, 4);
            this.splitterControl4.TabIndex = 10;
            this.splitterControl4.TabStop = false;
            // 
            // gcSQL
            // 
            this.gcSQL.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcSQL.AppearanceCaption.Options.UseFont = true;
            this.gcSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSQL.Location = new System.Drawing.Point(574, 0);
            this.gcSQL.Name = "gcSQL";
            this.gcSQL.Size = new System.Drawing.Size(297, 305);
            this.gcSQL.TabIndex = 11;
            this.gcSQL.Text = " -- SQL预览 -- ";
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
            // FrmWorkaround
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(871, 455);
            this.Controls.Add(this.gcSQL);
            this.Controls.Add(this.splitterControl4);
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.splitterControl3);
            this.Controls.Add(this.gcMembers);
            this.Controls.Add(this.splitterControl2);
            this.Controls.Add(this.gcProcedure);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.gcTable);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FrmWorkaround";
            this.Text = " 主页面 ";
            ((System.ComponentModel.ISupportInitialize)(this.gcTable)).EndInit();
            this.gcTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpTables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkboxTable)).EndInit();
            this.tpViews.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkViews)).EndInit();
            this.tpFunctions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkFunctions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcProcedure)).EndInit();
            this.gcProcedure.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkboxProcedure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMembers)).EndInit();
            this.gcMembers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkboxMembers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        } 
        #endregion

        #endregion

        
        /// <summary>
        /// 构造函数。
        /// </summary>
        public FrmWorkaround()
        {
            // The wait dialog is created before InitializeComponent so its caption can follow
            // progress through Initialize. An exception from any step flags the form through
            // frmClose instead of failing construction.
            try
            {
                //创建等待窗体
                this.wdf = this.CreateWaitDialog("正在初始化工程主页面，请稍候...", "页面载入中...");

                InitializeComponent();

                //初始化
                this.Initialize();
            }
            catch (DbException)
            {
                // A DbException from any binding step is reported with advice to fix the
                // connection string. It is also recorded in dbException, so the owner can test
                // DBException once construction has finished.
                Msgbox.Instance.Error("连接数据库失败。请打开当前配置方案，重新设置数据库连接字符串。", "连接数据库失败");
                this.dbException = true;
                this.frmClose = true;
            }
            catch (Exception ex)
            {
                // Any other failure is shown, logged and closes the form, but dbException stays
                // false, so callers can tell it apart from a connection failure.
                Msgbox.Instance.Error("建立工程时发生错误：" + ex.Message, "建立工程时出错");
                this.frmClose = true;
                LogManager.Log(this.GetType(), "建立工程时发生错误", ex);
            }
            finally
            {
                // This runs on success and on failure alike. It sets a final caption and a
                // progress value of 0 before the dialog is closed, and DisplayWaitDialogCaption
                // does nothing if wdf is already null.
                this.DisplayWaitDialogCaption("已完成。", 0);
                this.CloseWaitDialog(ref this.wdf);
            }
        }


        /// <summary>
        /// 窗体标题栏图标索引。
        /// </summary>
        public override int ImageIndex
        {
            get { return 29; }
        }

        /// <summary>
        /// 数据库异常。当配置方案的连接字符串错误链接不正确的时候，会无法连接数据库。
        /// </summary>
        public bool DBException
        {
            // This returns the flag set by the constructor when a DbException stopped
            // initialisation.
            get { return dbException; }
        }


        /// <summary>
        /// 初始化界面。
        /// </summary>
        private void Initialize()
        {
            #region 加载插件

            // Progress rises 20, 30, then 50, 70 and 90 inside BindData, and 100 at the end. Each
            // call also moves the MDI parent's state-bar progress.
            this.DisplayWaitDialogCaption("正在载入相关插件", 20);

            // LoadPlugins reads each plugin property, so a failed load surfaces as a DEException
            // and sets frmClose. In that case the rest of setup is skipped, because every later
            // step needs the plugins.
            this.LoadPlugins();
            if (this.frmClose) return;

            #endregion

            #region 初始化窗体相关事件、菜单项、工具栏

            this.DisplayWaitDialogCaption("正在初始化组件", 30);


            //TabPage属性
            this.xtraTabControl1.Images = Pelbevex.DE.Resources.Imgs.Instance.ImageList16;
            this.tpTables.ImageIndex = 17;
            this.tpViews.ImageIndex = 67;
            this.tpFunctions.ImageIndex = 68;


            //主页面
            this.Text = Keys_Caption;


            //chkboxTable事件
            this.chkboxTable.Click += new EventHandler(this.SelectedOnlyOne);
            // MouseDown gives the list focus. The toolbar dispatchers (Refurbish, Create, Modify,
            // Delete, Debug and View) use that focus to decide which list a command acts on.
            this.chkboxTable.MouseDown += new MouseEventHandler(SetControlFocus);
            // The key handlers only track Shift for SelectedOnlyOne. The same pair is attached to
            // the procedure, view and function lists.
            this.chkboxTable.KeyDown += new KeyEventHandler(this.FrmWorkaround_KeyDown);
            this.chkboxTable.KeyUp += new KeyEventHandler(this.FrmWorkaround_KeyUp);
            // Choosing a table clears the shared panes and the procedure list, publishes the table
            // to DEConfigs, binds its columns and starts a background procedure load.
            this.chkboxTable.SelectedIndexChanged += new EventHandler(this.chkboxTable_SelectedIndexChanged);

            //chkboxProcedure事件
            this.chkboxProcedure.Click += new EventHandler(this.SelectedOnlyOne);
            this.chkboxProcedure.MouseDown += new MouseEventHandler(SetControlFocus);
            // A double-click opens the selected procedure's text in the procedure platform through
            // ViewProcedure.
            this.chkboxProcedure.DoubleClick += new EventHandler(this.chkboxProcedure_DoubleClick);
            this.chkboxProcedure.KeyDown += new KeyEventHandler(this.FrmWorkaround_KeyDown);
            this.chkboxProcedure.KeyUp += new KeyEventHandler(this.FrmWorkaround_KeyUp);
            this.chkboxProcedure.SelectedIndexChanged += new EventHandler(this.chkboxProcedure_SelectedIndexChanged);

            //chkboxMembers事件
            this.chkboxMembers.Click += new EventHandler(this.SelectedOnlyOne);
            // The member list has no Shift tracking of its own. Its Click still runs
            // SelectedOnlyOne, which reads the shiftKey flag set from the other lists.
            // ItemChecking copies the checked member's text into the description.
            this.chkboxMembers.ItemChecking += new ItemCheckingEventHandler(this.chkboxMembers_ItemChecking);
            this.chkboxMembers.DoubleClick += new EventHandler(this.chkboxMembers_DoubleClick);
            // The member list's own MouseDown also takes focus, and it enables the member menu
            // items according to the current Tag.
            this.chkboxMembers.MouseDown += new MouseEventHandler(this.chkboxMembers_MouseDown);


            //视图
            this.chkViews.Click += new EventHandler(this.SelectedOnlyOne);
            this.chkViews.MouseDown += new MouseEventHandler(SetControlFocus);
            this.chkViews.KeyDown += new KeyEventHandler(this.FrmWorkaround_KeyDown);
            this.chkViews.KeyUp += new KeyEventHandler(this.FrmWorkaround_KeyUp);
            this.chkViews.DoubleClick += new EventHandler(this.chkViews_DoubleClick);
            this.chkViews.SelectedIndexChanged += new EventHandler(this.chkViews_SelectedIndexChanged);

            //函数
            this.chkFunctions.Click += new EventHandler(this.SelectedOnlyOne);
            this.chkFunctions.MouseDown += new MouseEventHandler(SetControlFocus);
            this.chkFunctions.KeyDown += new KeyEventHandler(this.FrmWorkaround_KeyDown);
            this.chkFunctions.KeyUp += new KeyEventHandler(this.FrmWorkaround_KeyUp);
            this.chkFunctions.DoubleClick += new EventHandler(this.chkFunctions_DoubleClick);
            this.chkFunctions.SelectedIndexChanged += new EventHandler(this.chkFunctions_SelectedIndexChanged);


            //TabPageControl1
            this.xtraTabControl1.SelectedPageChanged += new TabPageChangedEventHandler(xtraTabControl1_SelectedPageChanged);


            //窗体关闭
            this.Closing += new CancelEventHandler(this.FrmWorkaround_Closing);


            //主菜单
            this.barManager1.Images = Pelbevex.DE.Resources.Imgs.Instance.ImageList16;


            //数据表右键菜单
            this.pmTables = new PMTables(this, this.barManager1, this.chkboxTable);
            // Table creation is offered only when the SQL-script plugin reports EditorTableable.
            // This depends on LoadPlugins having succeeded just above.
            this.pmTables.GetBarItem(PMTables.Keys.创建表.ToString()).Enabled = PluginManager.Plugin_CodeSqlscript.EditorTableable;



            //所有存储过程右键菜单
            this.pmProcedures = new PMProcedures(this, this.barManager1, this.chkboxProcedure);


            //视图右键菜单
            this.pmView = new PMView(this, this.barManager1, this.chkViews);


            //函数右键菜单
            this.pmFunctionm = new PMFunctionm(this, this.barManager1, this.chkFunctions);


            //成员右键菜单
            this.pmMembers = new PMMembers(this, this.barManager1, this.chkboxMembers);


            //控件权限
            DEConfigs.MdiParent.SetMenuBarItemEnabled("T", true);   //其他菜单

            // Toolbar items are looked up by the name of the FrmmainToolBar.Keys member as a
            // string, so the four lines depend on those enum names.
            DEConfigs.MdiParent.SetToolBarBarItemEnabled(FrmmainToolBar.Keys.查询分析器.ToString(), true);
            DEConfigs.MdiParent.SetToolBarBarItemEnabled(FrmmainToolBar.Keys.SQL收藏.ToString(), true);
            DEConfigs.MdiParent.SetToolBarBarItemEnabled(FrmmainToolBar.Keys.生成代码.ToString(), true);
            DEConfigs.MdiParent.SetToolBarBarItemEnabled(FrmmainToolBar.Keys.导出文档.ToString(), true);

            //其他插件
            foreach (ParmPluginsinfo pi in DEPlugins.CodeotherList)
            {
                // Each extra code plugin in DEPlugins.CodeotherList has its menu item, keyed by
                // the plugin ID, enabled here.
                DEConfigs.MdiParent.SetMenuBarItemEnabled(pi.ID, true);
            }


            //Sql编辑器
            this.txtSql = new Pelbevex.DE.Components.TextEditorEx();
            // The editor fills the SQL group box, and it is added after the designer layout has
            // been resumed.
            this.txtSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSQL.Controls.Add(this.txtSql);

            #endregion

            #region 绑定数据

            // BindData is the first step that reads the database, so a DbException here reaches
            // the constructor's dedicated handler.
            this.BindData();

            #endregion

            this.DisplayWaitDialogCaption("已完成。", 100);
        }

        #region 绑定数据

        /// <summary>
        /// 绑定数据。
        /// </summary>
        public void BindData()
        {
            // BindDBTables itself rebinds views and functions after clearing, so the next two
            // calls read views and functions again. Each step updates the wait-dialog caption and
            // the progress value first.
            this.DisplayWaitDialogCaption("正在载入数据表", 50);
            // With an empty name no table is preselected, unless a table name trims to an empty
            // string.
            this.BindDBTables(string.Empty);

            this.DisplayWaitDialogCaption("正在载入视图", 70);
            this.BindDBViews();

            this.DisplayWaitDialogCaption("正在载入自定义函数", 90);
            this.BindDBFunctions();
        }


        /// <summary>
        /// 绑定数据表。
        /// </summary>
        /// <param name="selectedTable">选中的数据表。搜索的时候将此参数设置为空。</param>
        public void BindDBTables(string selectedTable)
        {
            // ResetForm clears every list and both text panes, including views and functions, so
            // those two lists are reloaded right away, before the tables.
            this.ResetForm();
            //ResetForm 也清空了视图与函数：重新载入
            this.BindDBViews();
            this.BindDBFunctions();

            // The first DataTable is expected to have "name" and "id" columns. A null, table-less
            // or row-less result leaves the table list empty.
            System.Data.DataSet ds = PluginManager.Plugin_Dataaccess.GetTables();
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            foreach (System.Data.DataRow dataRow in ds.Tables[0].Rows)
            {
                // The match ignores case and outer spaces. For example, selectedTable " Orders "
                // matches a row named "orders", and that item is added already checked.
                bool selected = dataRow["name"].ToString().Trim().ToLower() == selectedTable.Trim().ToLower();
                CheckedListBoxItem cli = new CheckedListBoxItem(new ParmItem(dataRow["name"].ToString(), dataRow["id"].ToString()), selected);
                this.chkboxTable.Items.Add(cli);

                //是否选中此项。
                if (selected)
                {
                    // Selecting the matched item keeps a refresh on the same table. If several
                    // rows match, the last one ends up selected.
                    this.chkboxTable.SelectedItem = cli;
                }
            }
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// 绑定视图。
        /// </summary>
        public void BindDBViews()
        {
            // The list is cleared first, so a reload replaces the views instead of adding to them.
            // A null or empty result leaves the list empty.
            this.chkViews.Items.Clear();
            System.Data.DataSet ds = PluginManager.Plugin_Dataaccess.GetViews();
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            foreach (System.Data.DataRow dataRow in ds.Tables[0].Rows)
            {
                CheckedListBoxItem cli = new CheckedListBoxItem(new ParmItem(dataRow["name"].ToString(), dataRow["id"].ToString()));
                this.chkViews.Items.Add(cli);
            }
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// 绑定自定义函数。
        /// </summary>
        public void BindDBFunctions()
        {
            // This is the same pattern as BindDBViews, applied to user functions: clear, then add
            // one ParmItem(name, id) per row.
            this.chkFunctions.Items.Clear();
            System.Data.DataSet ds = PluginManager.Plugin_Dataaccess.GetFunctions();
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            foreach (System.Data.DataRow dataRow in ds.Tables[0].Rows)
            {
                CheckedListBoxItem cli = new CheckedListBoxItem(new ParmItem(dataRow["name"].ToString(), dataRow["id"].ToString()));
                this.chkFunctions.Items.Add(cli);
            }
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// 绑定存储过程。
        /// </summary>
        public void BindProcedures()
        {
            //一次只有一个线程载入，后选的数据表的存储过程不与先前的混在一起
            lock (this.procedureLoading)
            {
                // This method runs on the thread started by BindProceduresByAsync. The lock makes
                // each load finish its clear-and-add sequence before the next load starts, so two
                // quick table changes cannot interleave their items.
                try
                {
                    // The fields are read inside the lock, so a load gets the values current when
                    // it starts. Callers set them as follows: table with empty keywords (table
                    // change, refresh), both empty (获取所有存储过程), or empty table with keywords
                    // (SearchProcedure).
                    List<ParmGenerateProcedure> plist = PluginManager.Plugin_Dataaccess.GetProcedures(this.currentLoadTable, this.currentLoadKeywords);
                    // A null result leaves the current list untouched. An empty list clears it and
                    // adds nothing.
                    if (plist == null) return;
                    // Controls may only be changed on the UI thread, so the clear and each add go
                    // through Invoke. Invoke blocks this thread until the UI thread has run the
                    // delegate.
                    this.Invoke(new MethodInvoker(this.ClearCheckedListBox_Procedure));      //清除数据
                    if (plist.Count == 0) return;
                    foreach (ParmGenerateProcedure pgp in plist)
                    {
                        // There is one Invoke per procedure, and each adds an unchecked
                        // ParmItem(name, id) to chkboxProcedure.
                        this.Invoke(new AddCheckedListBoxItemInvoker(this.AddCheckedListBoxItem_Procedure), new ParmItem(pgp.Name, pgp.ID), false);
                    }
                }
                catch (Exception ex)
                {
                    //后台线程中的异常（数据库出错、窗体已关闭）不能让程序退出
                    LogManager.Log(this.GetType(), "载入存储过程时发生错误", ex);
                }
            }
        }

        /// <summary>
        /// 异步获取存储过程。
        /// </summary>
        public void BindProceduresByAsync()
        {
            // Each request gets its own background thread. IsBackground lets the process exit
            // without waiting for a load, and requests made close together wait on
            // procedureLoading and run one after another.
            Thread thread = new Thread(new ThreadStart(this.BindProcedures));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 清理下拉框控件。
        /// </summary>
        private void ClearCheckedListBox_Procedure()
        {
            // This is called only through Invoke from BindProcedures, so it runs on the UI thread.
            this.chkboxProcedure.Items.Clear();
        }

        /// <summary>
        /// 添加下拉框条目。
        /// </summary>
        /// <param name="value">条目值。</param>
        /// <param name="isChecked">是否选中。</param>
        private void AddCheckedListBoxItem_Procedure(object value, bool isChecked)
        {
            // This is the UI-thread target for the AddCheckedListBoxItemInvoker delegate used by
            // BindProcedures; its parameters match the delegate's (object, bool) arguments.
            this.chkboxProcedure.Items.Add(value, isChecked);
        }


        /// <summary>
        /// 绑定成员信息在组成员信息。（数据表-->表字段信息）
        /// </summary>
        /// <param name="refresh">是否刷新。不刷新就从内存中取，刷新则重新获取。</param>
        /// <param name="loadTempColumn">是否载入临时列。</param>
        public void BindParm_Table(bool refresh, bool loadTempColumn)
        {
            // ds ends up holding the column set that is both displayed and written back to
            // DEConfigs.DataColumns.
            DataSet ds = null;
            
            // The member pane is cleared first, so the early return for no selected table leaves
            // an empty pane with Tag None.
            this.ClearMemberInfos();
            if (this.chkboxTable.SelectedIndex < 0) return;
            // With refresh, columns are read again for DEConfigs.Tablename. Without it, the cached
            // DEConfigs.DataColumns is used, which must already hold the selected table's columns.
            if (refresh)
            {
                ds = PluginManager.Plugin_Dataaccess.GetColumns(DEConfigs.Tablename);
            }
            else
            {
                ds = DEConfigs.DataColumns;
            }
            
            //是否载入临时列。
            if (loadTempColumn)
            {
                // Temporary columns are merged onto whichever set was chosen. 载入临时列 passes refresh
                // and temp together, so it starts from a fresh read.
                ds = DEUtility.LoadTmpColumns(ds, DEConfigs.Tablename);
            }

            // The result is written back, so later non-refresh calls and 浏览数据结构 see the same
            // columns, temporary ones included.
            DEConfigs.DataColumns = ds;
            // The set must contain at least one DataTable. Each row becomes one unchecked member
            // item.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                this.AddTableMembers(row);
            }
            // The Tag is set only after every row has been added; chkboxMembers_DoubleClick and
            // RefurbishMembers branch on it.
            this.chkboxMembers.Tag = MemberTypes.Table;
        }

        /// <summary>
        /// 在成员区域中添加数据表字段条目。
        /// </summary>
        /// <param name="dRow">数据表字段行。</param>
        private void AddTableMembers(DataRow dRow)
        {
            // This builds the text shown when the member is checked. For example, name ID,
            // PrimaryKey true, types int, length 4, identity true and identityStep 1 give 主键：主键,
            // 类型/长度：int / 4 and 递增/步长：True / 1, followed by the default value and the remark.
            string outPut = "";
            string primaryKeyString = "False";
            // A non-key column prints the literal text "False" on the 主键 line instead of a blank.
            if (Convert.ToBoolean(dRow["PrimaryKey"]))
            {
                primaryKeyString = "主键";
            }

            string enter = System.Environment.NewLine;
            outPut += enter;
            outPut = outPut + " 数据表（ " + DEConfigs.Tablename + " ）的数据列：";
            outPut += enter;
            outPut += " -------------------------------------------------";
            outPut += enter;
            outPut = outPut + "  列     名：" + dRow["name"].ToString() + enter;
            outPut = outPut + "  主     键：" + primaryKeyString + enter;
            // The " / length" suffix is added only when the length is positive; a length of 0 or
            // less prints the type alone.
            outPut = outPut + "  类型/长度：" + dRow["types"].ToString() + (Convert.ToInt32(dRow["length"]) > 0 ? " / " + dRow["length"].ToString() : "");
            outPut += enter;

            bool identity = Convert.ToBoolean(dRow["identity"]);
            // The step is appended only for identity columns, so a non-identity column prints just
            // "False".
            string s = (identity ? " / " + dRow["identityStep"].ToString() : "");
            outPut = outPut + "  递增/步长：" + identity.ToString() + s + enter;
            outPut = outPut + "  列默 认值：" + dRow["defaultValue"].ToString() + enter;
            outPut = outPut + "  备     注：" + dRow["columnRemark"].ToString();

            // The column name becomes the display text and the whole description becomes
            // ValueField, which chkboxMembers_ItemChecking later copies into txtDescription.
            this.chkboxMembers.Items.Add(new ParmItem(dRow["name"].ToString(), outPut), false);
        }


        /// <summary>
        /// 在成员区域中添加存储过程参数条目。（存储过程-->参数信息）
        /// </summary>
        private void BindParms_Procedure()
        {
            // The member pane is cleared first, so when nothing is selected or the lookup fails,
            // the pane stays empty with Tag None.
            ClearMemberInfos();
            if (this.chkboxProcedure.SelectedIndex < 0) return;
            try
            {
                CheckedListBoxItem cli = this.chkboxProcedure.Items[this.chkboxProcedure.SelectedIndex];
                ParmItem pi = (ParmItem)(cli.Value);

                // Parameters are looked up by the procedure's ValueField, which is the id that
                // GetProcedures supplied, not by its name.
                DataSet ds = PluginManager.Plugin_Dataaccess.GetObjectMembers(pi.ValueField);
                // A null set returns with the cleared pane. A set with no DataTable throws into
                // the catch below.
                if (ds == null) return;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string outPut = "";
                    string enter = System.Environment.NewLine;
                    outPut += enter;
                    // The header uses DEConfigs.Tablename, so a procedure listed by a search
                    // without a table shows an empty table name here.
                    outPut = outPut + " 数据表（ " + DEConfigs.Tablename + " ） --> 存储过程（ " + pi.TextField + " ）的参数：";
                    outPut += enter;
                    outPut += " ----------------------------------------------------------------------";
                    outPut += enter;
                    outPut = outPut + "  参  数 名：" + dr["name"].ToString() + enter;
                    outPut = outPut + "  类     型：" + dr["types"].ToString() + enter;
                    // The length line is written only for a positive length, so parameters without
                    // a length get one line fewer.
                    if (Convert.ToInt32(dr["length"]) > 0)
                        outPut = outPut + "  长     度：" + dr["length"].ToString() + enter;
                    // The input/output text is printed as the column holds it, with no trailing
                    // newline because it is the last line.
                    outPut = outPut + "  输入/输出：" + dr["isoutparamstring"].ToString();

                    this.chkboxMembers.Items.Add(new ParmItem(dr["name"].ToString(), outPut), false);
                }
                // The Tag is set only after every row has been added. If a row fails, the catch
                // leaves the rows added so far with Tag None.
                this.chkboxMembers.Tag = MemberTypes.Procedure;

                ds.Dispose();
                ds = null;
            }
            catch (Exception ex)
            {
                // The error is shown and logged, not rethrown, so callers such as the procedure
                // selection handler carry on afterwards.
                Msgbox.Instance.Error("绑定成员时发生错误：" + ex.Message, "绑定成员时出错");
                LogManager.Log(this.GetType(), "绑定成员时发生错误", ex);
            }
        }


        /// <summary>
        /// 获取存储过程内容。
        /// </summary>
        /// <param name="procedureName">存储过程名称。</param>
        /// <returns></returns>
        private string GetProcedureContent(string procedureName)
        {
            // Text that is blank after trimming is treated as a missing procedure. The user is
            // told, but the blank string is still returned, so each caller checks it again to
            // stop.
            string str = PluginManager.Plugin_Dataaccess.GetComments(procedureName);
            if (str.Trim().Length == 0)
            {
                Msgbox.Instance.Error("无法获取存储过程「" + procedureName + "」。错误的名称或已经被删除！", "获取存储过程出错");
            }
            return str;
        }

        /// <summary>
        /// 在成员区域中添加视图和函数成员和参数条目。（视图和自定义函数-->列和参数信息）
        /// </summary>
        /// <param name="mt"></param>
        private void BindParms_View_Function(MemberTypes mt)
        {
            // str holds the label printed in each member's header, and chkbox is the list whose
            // selection is read.
            string str = string.Empty;
            CheckedListBoxControl chkbox = null;
            ClearMemberInfos();
            // Only View and Function choose a list and a label. Callers must pass one of these
            // two, because chkbox is used below without a null check.
            switch (mt)
            {
                case MemberTypes.View:
                    chkbox = chkViews;
                    str = "视图";
                    break;
                case MemberTypes.Function:
                    chkbox = chkFunctions;
                    str = "自定义函数";
                    break;
            }
            // With no selection the method returns, leaving the cleared pane with Tag None.
            if (chkbox.SelectedIndex < 0) return;
            try
            {
                CheckedListBoxItem cli = chkbox.Items[chkbox.SelectedIndex];
                ParmItem pi = (ParmItem)(cli.Value);

                // Members are looked up by the object's id in ValueField, as for procedures.
                DataSet ds = PluginManager.Plugin_Dataaccess.GetObjectMembers(pi.ValueField);
                if (ds == null) return;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string outPut = "";
                    string name = string.Empty;
                    name = dr["name"].ToString().Trim();
                    // A function's return value comes back as a row with a blank name. It is
                    // labelled [返回值] so the member list shows a readable entry; views keep blank
                    // names.
                    if (mt == MemberTypes.Function && name.Length == 0)
                    {
                        name = "[返回值]";
                    }
                    string enter = System.Environment.NewLine;
                    outPut += enter;
                    outPut = outPut + " " + str + "（ " + pi.TextField + " ）的成员或参数：";
                    outPut += enter;
                    outPut += " ----------------------------------------------------------------------";
                    outPut += enter;
                    outPut = outPut + "  名     称：" + name + enter;
                    outPut = outPut + "  类     型：" + dr["types"].ToString() + enter;
                    if (Convert.ToInt32(dr["length"]) > 0)
                        outPut = outPut + "  长     度：" + dr["length"].ToString() + enter;

                    // As for table columns, the formatted text is kept in ValueField for the
                    // description pane.
                    this.chkboxMembers.Items.Add(new ParmItem(name, outPut), false);
                }

                ds.Dispose();
                ds = null;
                // The Tag is set only after a successful pass. The two selection handlers set it
                // again after calling this method anyway.
                this.chkboxMembers.Tag = mt;
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("绑定成员或参数时发生错误：" + ex.Message, "绑定成员时出错");
                LogManager.Log(this.GetType(), "绑定成员时发生错误", ex);
            }
        }


        #endregion


        #region 小程序

        /// <summary>
        /// 一次只能选中一条条目。
        /// </summary>
        private void SelectedOnlyOne(object sender, EventArgs e)
        {
            // While Shift is held, a click keeps the other checks, so several items can be checked
            // for batch work.
            if (shiftKey) return;

            CheckedListBoxControl chkb = (CheckedListBoxControl)sender;
            // For example, with four items, items 0 and 2 checked, and a click that selects 2,
            // item 0 is unchecked and item 2 is left as it is. With no selection (index -1) every
            // item is unchecked.
            int selectedIndex = chkb.SelectedIndex;
            int i = 0;
            foreach (CheckedListBoxItem cli in chkb.Items)
            {
                if (i != selectedIndex)
                {
                    cli.CheckState = CheckState.Unchecked;
                }
                i++;
            }
        }

        /// <summary>
        /// 当鼠标在某些控件上按下的时候，设置它们为焦点控件。
        /// </summary>
        private void SetControlFocus(object sender, MouseEventArgs e)
        {
            // Focus moves on any mouse button, so toolbar commands act on the clicked list. Menu
            // items are adjusted only on a right-click.
            Control ctrl = (Control)sender;
            ctrl.Focus();

            #region IconMenu

            if (e.Button == MouseButtons.Right)
            {
                // Table-dependent items use DEConfigs.Tablename, not chkboxTable.SelectedIndex, so
                // they follow the table last published to DEConfigs.
                bool tableSelected = DEConfigs.Tablename.Trim().Length > 0;

                //判断当前是否选中了数据表。
                if (sender == this.chkboxTable)
                {
                    // Modify, open and structure browsing need a current table. 创建表 keeps the
                    // plugin-based setting made in Initialize.
                    this.pmTables.GetBarItem(PMTables.Keys.修改表.ToString()).Enabled = tableSelected;
                    this.pmTables.GetBarItem(PMTables.Keys.打开表.ToString()).Enabled = tableSelected;
                    this.pmTables.GetBarItem(PMTables.Keys.浏览数据结构.ToString()).Enabled = tableSelected;
                    return;
                }

                //判断当前是否选中了存储过程。
                if (sender == this.chkboxProcedure)
                {
                    // Create and refresh need a table; re-edit, debug and preview need a selected
                    // procedure; deleting one needs both; 删除所有 needs at least one listed item.
                    bool itemSelected = this.chkboxProcedure.SelectedIndex >= 0;
                    this.pmProcedures.GetBarItem(PMProcedures.Keys.创建存储过程.ToString()).Enabled = tableSelected;
                    this.pmProcedures.GetBarItem(PMProcedures.Keys.刷新.ToString()).Enabled = tableSelected;

                    this.pmProcedures.GetBarItem(PMProcedures.Keys.重新编辑.ToString()).Enabled = itemSelected;
                    this.pmProcedures.GetBarItem(PMProcedures.Keys.调试.ToString()).Enabled = itemSelected;
                    this.pmProcedures.GetBarItem(PMProcedures.Keys.删除选中.ToString()).Enabled = tableSelected ? itemSelected : false;
                    this.pmProcedures.GetBarItem(PMProcedures.Keys.预览.ToString()).Enabled = itemSelected;

                    this.pmProcedures.GetBarItem(PMProcedures.Keys.删除所有.ToString()).Enabled = this.chkboxProcedure.Items.Count > 0;
                    return;
                }

                // For views, debug, re-edit and delete each need a selected view.
                if (sender == this.chkViews)
                {
                    bool itemSelected = this.chkViews.SelectedIndex >= 0;
                    this.pmView.GetBarItem(PMView.Keys.调试.ToString()).Enabled = itemSelected;
                    this.pmView.GetBarItem(PMView.Keys.重新编辑.ToString()).Enabled = itemSelected;
                    this.pmView.GetBarItem(PMView.Keys.删除选中.ToString()).Enabled = itemSelected;
                    return;
                }

                // For functions, the same three items each need a selected function.
                if (sender == this.chkFunctions)
                {
                    bool itemSelected = this.chkFunctions.SelectedIndex >= 0;
                    this.pmFunctionm.GetBarItem(PMFunctionm.Keys.调试.ToString()).Enabled = itemSelected;
                    this.pmFunctionm.GetBarItem(PMFunctionm.Keys.重新编辑.ToString()).Enabled = itemSelected;
                    this.pmFunctionm.GetBarItem(PMFunctionm.Keys.删除选中.ToString()).Enabled = itemSelected;
                    return;
                }
            }
            #endregion
        }

        /// <summary>
        /// Shift键抬起。
        /// </summary>
        private void FrmWorkaround_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the Shift key itself clears the flag; other key releases leave it unchanged.
            if (e.KeyCode == Keys.ShiftKey)
            {
                this.shiftKey = false;
            }
        }

        /// <summary>
        /// Shift键按下。
        /// </summary>
        private void FrmWorkaround_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Shift key itself sets the flag that SelectedOnlyOne reads.
            if (e.KeyCode == Keys.ShiftKey)
            {
                this.shiftKey = true;
            }
        }


        /// <summary>
        /// 当数据表切换的时候。
        /// </summary>
        private void chkboxTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Members, description, SQL and the procedure list are cleared before anything is
            // fetched, so a failed lookup shows nothing left over from the previous table.
            ClearObjectInfos(true);

            try
            {
                //判断是否有选择行。
                if (this.chkboxTable.SelectedIndex >= 0 && this.chkboxTable.SelectedIndex < this.chkboxTable.Items.Count)
                {
                    // The index was just checked against Items.Count, so the item exists.
                    CheckedListBoxItem cli = this.chkboxTable.Items[this.chkboxTable.SelectedIndex];
                    ParmItem pi = (ParmItem)(cli.Value);

                    //取得数据表基本信息。
                    DatacolumnsBUSEntity dcbe = PluginManager.Plugin_Dataaccess.GetColumns(pi.TextField);
                    // Fewer than two result tables counts as a failed lookup. It is thrown into
                    // the catch below, which shows and logs it.
                    if (dcbe == null || dcbe.Tables.Count < 2)
                    {
                        throw new Exception("获取数据表「" + pi.TextField + "」相关信息时发生错误。");
                    }
                    // This publishes the table name, id and column set to DEConfigs.
                    // BindParm_Table(false, false) then reads DEConfigs.Tablename and
                    // DEConfigs.DataColumns, so this call must come first.
                    DEConfigs.OnDefaultDataTableChanged(pi.TextField, pi.ValueField, dcbe);

                    //绑定数据表列集合。
                    this.BindParm_Table(false, false);

                    //获取存储过程。
                    this.currentLoadTable = pi.TextField;       //为了防止出现重复表名搜索存储过程，在这里设置。
                    // The fields are set before the thread starts, because BindProcedures reads
                    // them on the background thread. Clearing the keywords turns any earlier
                    // search into a table load.
                    this.currentLoadKeywords = string.Empty;
                    // The procedure list fills in later; the rest of this handler does not wait
                    // for it.
                    this.BindProceduresByAsync();


                    #region 现实常规信息到备注备注里

                    string s = string.Empty;

                    //取得数据表/存储过程备注
                    List<string> list = PluginManager.Plugin_Dataaccess.GetTableDescription(pi.TextField);
                    // Only the first remark is used, and a non-blank one is put in brackets. For
                    // example, remark "sales" gives the header 数据表(sales)： followed by the table
                    // name.
                    if (list.Count > 0)
                    {
                        s = list[0];
                    }
                    if (s.Trim().Length > 0)
                    {
                        s = "(" + s + ")";
                    }
                    string outPut = string.Empty;
                    string enters = System.Environment.NewLine;
                    outPut += enters;
                    outPut = outPut + " 数据表" + s + "：";
                    outPut += enters;
                    outPut += " -------------------------------------------------";
                    outPut += enters;
                    outPut = outPut + " " + pi.TextField;
                    // This replaces the description text that BindParm_Table had just cleared.
                    this.txtDescription.Text = outPut;

                    #endregion

                    //修改成员标记。
                    this.chkboxMembers.Tag = MemberTypes.Table;
                }
                else
                {
                    //移除当前数据表和数据集。
                    DEConfigs.OnDefaultDataTableChanged();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the thrown lookup error, is shown and logged, and the
                // panes stay cleared.
                Msgbox.Instance.Error("Sorry，系统异常。\n" + ex.Message, "系统异常");
                LogManager.Log(this.GetType(), "数据表切换时发生错误", ex);
            }
        }

        /// <summary>
        /// 当存储过程切换的时候。
        /// </summary>
        private void chkboxProcedure_SelectedIndexChanged(object sender, EventArgs e)
        {
            // false keeps the procedure list, because this selection came from that list; members,
            // description and SQL are still cleared.
            ClearObjectInfos(false);

            try
            {
                //判断是否有选择行。
                if (this.chkboxProcedure.SelectedIndex >= 0 && this.chkboxProcedure.SelectedIndex < this.chkboxProcedure.Items.Count)
                {
                    CheckedListBoxItem cli = this.chkboxProcedure.Items[this.chkboxProcedure.SelectedIndex];
                    ParmItem pi = (ParmItem)(cli.Value);


                    // The member pane is refilled with this procedure's parameters, looked up by
                    // its id.
                    this.BindParms_Procedure();

                    //获取存储过程内容
                    string s = this.GetProcedureContent(pi.TextField);
                    // A blank body stops here, after GetProcedureContent has shown its error. The
                    // SQL and description panes stay empty, and the member pane keeps what
                    // BindParms_Procedure bound.
                    if (s.Trim().Length == 0) return;
                    // The procedure text is shown in the SQL preview.
                    this.Display(s);


                    #region 现实常规信息到备注备注里

                    string outPut = string.Empty;
                    string enters = System.Environment.NewLine;
                    outPut += enters;
                    outPut = outPut + " 数据表（ " + DEConfigs.Tablename + " ） --> 存储过程：";
                    outPut += enters;
                    outPut += " -------------------------------------------------";
                    outPut += enters;
                    outPut = outPut + " " + pi.TextField;
                    // The header uses DEConfigs.Tablename, which holds the table chosen earlier
                    // and not a table looked up for this procedure.
                    this.txtDescription.Text = outPut;

                    #endregion

                    //修改成员标记。
                    this.chkboxMembers.Tag = MemberTypes.Procedure;
                }
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，系统异常。" + ex.Message, "系统异常");
                LogManager.Log(this.GetType(), "存储过程切换时发生错误", ex);
            }
        }


        /// <summary>
        /// 当双击存储过程字段的时候，就生成新窗体来查看。
        /// </summary>
        private void chkboxProcedure_DoubleClick(object sender, EventArgs e)
        {
            ViewProcedure();
        }

        /// <summary>
        /// This clears the procedure list as well, since those procedures belong to a table. A
        /// blank definition from GetComments stops the handler before any members are bound.
        /// </summary>
        private void chkViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearObjectInfos(true);

            try
            {
                //判断是否有选择行。
                if (this.chkViews.SelectedIndex >= 0)
                {
                    CheckedListBoxItem cli = this.chkViews.Items[this.chkViews.SelectedIndex];
                    ParmItem pi = (ParmItem)(cli.Value);

                    string str = PluginManager.Plugin_Dataaccess.GetComments(pi.TextField);
                    // A blank definition means the view could not be read, so the user is told and
                    // the panes stay cleared.
                    if (str.Trim().Length == 0)
                    {
                        Msgbox.Instance.Error("无法获取视图「" + pi.TextField + "」。错误的名称或已经被删除！", "获取视图出错");
                        return;
                    }

                    //绑定视图成员。
                    this.BindParms_View_Function(MemberTypes.View);
                    // BindParms_View_Function already sets this Tag on success. Setting it here
                    // also marks the pane as View when that call failed.
                    this.chkboxMembers.Tag = MemberTypes.View;


                    #region 现实常规信息到备注备注里

                    string outPut = string.Empty;
                    string enters = System.Environment.NewLine;
                    outPut += enters;
                    outPut = outPut + " 视图：";
                    outPut += enters;
                    outPut += " -------------------------------------------------";
                    outPut += enters;
                    outPut = outPut + " " + pi.TextField;
                    this.txtDescription.Text = outPut;

                    #endregion

                    //显示调用信息
                    this.Display(str);
                }
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，系统异常。\n" + ex.Message, "系统异常");
                LogManager.Log(this.GetType(), "视图切换时发生错误", ex);
            }
        }

        /// <summary>
        /// This mirrors chkViews_SelectedIndexChanged for user functions: it clears all shared
        /// panes and the procedure list, then stops if no definition text comes back.
        /// </summary>
        private void chkFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearObjectInfos(true);

            try
            {
                //判断是否有选择行。
                if (this.chkFunctions.SelectedIndex >= 0)
                {
                    CheckedListBoxItem cli = this.chkFunctions.Items[this.chkFunctions.SelectedIndex];
                    ParmItem pi = (ParmItem)(cli.Value);

                    string str = PluginManager.Plugin_Dataaccess.GetComments(pi.TextField);
                    // A blank definition means the function could not be read, and the handler
                    // stops before binding members.
                    if (str.Trim().Length == 0)
                    {
                        Msgbox.Instance.Error("无法获取自定义函数「" + pi.TextField + "」。错误的名称或已经被删除！", "获取自定义函数出错");
                        return;
                    }

                    //绑定自定义函数参数。
                    this.BindParms_View_Function(MemberTypes.Function);
                    // This marks the pane as Function even when BindParms_View_Function failed and
                    // left Tag as None.
                    this.chkboxMembers.Tag = MemberTypes.Function;


                    #region 现实常规信息到备注备注里

                    string outPut = string.Empty;
                    string enters = System.Environment.NewLine;
                    outPut += enters;
                    outPut = outPut + " 自定义函数：";
                    outPut += enters;
                    outPut += " -------------------------------------------------";
                    outPut += enters;
                    outPut = outPut + " " + pi.TextField;
                    this.txtDescription.Text = outPut;

                    #endregion

                    //显示调用信息
                    this.Display(str);
                }
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，系统异常。\n" + ex.Message, "系统异常");
                LogManager.Log(this.GetType(), "自定义函数切换时发生错误", ex);
            }
        }

        /// <summary>
        /// A double-click opens the function's definition in the procedure platform.
        /// </summary>
        private void chkFunctions_DoubleClick(object sender, EventArgs e)
        {
            ViewFunction();
        }

        /// <summary>
        /// A double-click opens the view's definition in the procedure platform.
        /// </summary>
        private void chkViews_DoubleClick(object sender, EventArgs e)
        {
            this.View_View();
        }


        /// <summary>
        /// 当双击成员区域的时候，在数据表和存储过程的成员之间切换。
        /// </summary>
        private void chkboxMembers_DoubleClick(object sender, EventArgs e)
        {
            //此时若成员标记为空，则返回。
            if (this.chkboxMembers.Tag == null) return;

            // A double-click switches between the selected table's columns and the selected
            // procedure's parameters. With Tag View, Function or None, nothing happens.
            try
            {
                //判断是数据表还是存储过程
                if ((MemberTypes)(this.chkboxMembers.Tag) == MemberTypes.Table)
                {
                    //存储过程中有选中项。
                    if (this.chkboxProcedure.SelectedIndex >= 0)
                    {
                        // Each rebind sets the Tag to the other kind, so repeated double-clicks
                        // alternate between the two.
                        this.BindParms_Procedure();
                    }
                }
                else if ((MemberTypes)(this.chkboxMembers.Tag) == MemberTypes.Procedure)
                {
                    //数据表有选中项。
                    if (this.chkboxTable.SelectedIndex >= 0)
                    {
                        // Without refresh, the cached DEConfigs.DataColumns is shown again.
                        this.BindParm_Table(false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，系统异常。\n" + ex.Message, "系统异常");
                LogManager.Log(this.GetType(), "数据表、存储过程成员切换时发生错误", ex);
            }
        }


        /// <summary>
        /// 当成员项改变的时候，将成员信息填充到备注区。
        /// </summary>
        private void chkboxMembers_ItemChecking(object sender, ItemCheckingEventArgs e)
        {
            // ItemChecking fires before the state changes, so e.NewValue is the state being
            // applied. Unchecking empties the description, and checking shows the member's stored
            // text.
            try
            {
                //如果是选中的话，就把描述添加到备注文本框中。
                if (e.NewValue == CheckState.Unchecked)
                {
                    this.txtDescription.Text = "";
                }
                else if (this.chkboxMembers.Tag != null)
                {
                    // e.Index identifies the item whose check is changing, which is not always the
                    // selected one.
                    CheckedListBoxItem cli = this.chkboxMembers.Items[e.Index];
                    ParmItem pi = (ParmItem)(cli.Value);

                    this.txtDescription.Text = pi.ValueField;
                }
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，获取成员信息时发生错误："+ex.Message, "获取成员信息时出错");
                LogManager.Log(this.GetType(), "获取成员信息时发生错误", ex);
            }
        }


        /// <summary>
        /// 当鼠标点击成员的时候
        /// </summary>
        private void chkboxMembers_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus lets Refurbish reach RefurbishMembers, since that dispatcher checks
            // chkboxMembers.Focused last.
            this.chkboxMembers.Focus();

            #region IconMenu

            // The Tag is null before anything has been bound, and the menu is left as it is in
            // that case.
            if (this.chkboxMembers.Tag == null) return;
            MemberTypes mt = (MemberTypes)(this.chkboxMembers.Tag);
            // 载入临时列 is offered only for table columns, and each other item is off when it would
            // show the kind already displayed. For example, with Tag Procedure, 载入临时列 and 存储过程成员
            // are off and the other three are on.
            this.pmMembers.GetBarItem(PMMembers.Keys.载入临时列.ToString()).Enabled = mt == MemberTypes.Table;
            this.pmMembers.GetBarItem(PMMembers.Keys.数据表成员.ToString()).Enabled = !(mt == MemberTypes.Table);
            this.pmMembers.GetBarItem(PMMembers.Keys.存储过程成员.ToString()).Enabled = !(mt == MemberTypes.Procedure);
            this.pmMembers.GetBarItem(PMMembers.Keys.视图成员.ToString()).Enabled = !(mt == MemberTypes.View);
            this.pmMembers.GetBarItem(PMMembers.Keys.自定义函数成员.ToString()).Enabled = !(mt == MemberTypes.Function);

            #endregion

        }


        /// <summary>
        /// 当面板区改变的时候。
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Only the three known pages are handled; any other page does nothing.
            if (e.Page == this.tpTables)
            {
                // The call passes the list as sender with an empty EventArgs, so the handler runs
                // as if the selection had just changed and refills the shared panes for that tab's
                // current item.
                this.chkboxTable_SelectedIndexChanged(this.chkboxTable, new EventArgs());
            }
            else if (e.Page == this.tpViews)
            {
                this.chkViews_SelectedIndexChanged(this.chkViews, new EventArgs());
            }
            else if (e.Page == this.tpFunctions)
            {
                this.chkFunctions_SelectedIndexChanged(this.chkFunctions, new EventArgs());
            }
        }


        #region 窗体

        /// <summary>
        /// 窗体关闭事件。
        /// </summary>
        private void FrmWorkaround_Closing(object sender, CancelEventArgs e)
        {
            //用户界面不允许关闭，否则会连锁其他的窗体，诸如Sql编辑器窗体，等等。所以将此窗体设置为不允许关闭。
            e.Cancel = !DEConfigs.MdiParent.FrmClose;
        }

        #endregion

        #endregion


        #region 内部方法

        /// <summary>
        /// 插件加载。
        /// </summary>
        private void LoadPlugins()
        {
            // Reading each PluginManager property is enough to load that plugin; the locals are
            // not used afterwards.
            try
            {
                IDAL.IDataaccess testPluginForDataAccess = PluginManager.Plugin_Dataaccess;
                Pelbevex.DE.ICode.ICodeSqlscript testPluginForSqlscript = PluginManager.Plugin_CodeSqlscript;
                Pelbevex.DE.ICode.ICodeProgramme testPluginForProduceMainProgram = PluginManager.Plugin_CodeProgramme;
            }
            catch (DEException deEx)
            {
                // frmClose makes Initialize return as soon as this method finishes.
                frmClose = true;

                string str = string.Empty;
                // An exception type not listed below leaves the plugin label empty in the message.
                switch (deEx.ExceptionType)
                {
                    case DEExceptionType.PluginForDataAccess:
                        str = "数据访问";
                        break;
                    case DEExceptionType.PluginForSqlscript:
                        str = "生成SQL代码";
                        break;
                    case DEExceptionType.PluginForProduceMainProgram:
                        str = "生成主程序代码";
                        break;
                    default:
                        break;
                }

                // The message names the plugin that failed and tells the user to reconfigure the
                // scheme in 系统配置.
                Msgbox.Instance.Error("载入「" + str + "」插件时发生错误：" + deEx.Message + "\n请打开「系统配置」重新设置配置方案。", "载入「" + str + "」插件时出错");
                LogManager.Log(this.GetType(), "载入「" + str + "」插件时发生错误", deEx);
            }
        }


        /// <summary>
        /// 绑定到编辑器中文本块。
        /// </summary>
        /// <param name="text">显示在编辑器中的文本。</param>
        public void Display(string text)
        {
            // The text is written to the inner CurrentTextEditor instead of txtSql.Text, and then
            // refreshed so the new text is drawn.
            this.txtSql.CurrentTextEditor.Text = text;
            this.txtSql.CurrentTextEditor.Refresh();
        }


        /// <summary>
        /// 获取CheckedListBoxControl中选中的条目数。
        /// </summary>
        /// <param name="c">控件。</param>
        /// <returns>返回选中的条目数。</returns>
        private int NumChecked(CheckedListBoxControl c)
        {
            // Only items in the Checked state are counted; Indeterminate items are skipped.
            int num = 0;
            foreach (CheckedListBoxItem cbi in c.Items)
            {
                if (cbi.CheckState == CheckState.Checked)
                    num++;
            }
            return num;
        }


        /// <summary>
        /// 显示进度条标题和数值。
        /// </summary>
        /// <param name="caption">进度条标题。</param>
        /// <param name="progressValue">百分比数值。</param>
        private void DisplayWaitDialogCaption(string caption, int progressValue)
        {
            // A null wdf makes the whole call do nothing, including the state-bar progress update.
            if (this.wdf == null) return;

            this.wdf.Caption = caption;

            // The progress value is a percentage, from 0 to 100, as passed by Initialize, BindData
            // and the constructor.
            DEConfigs.MdiParent.StateBar.ProgressBarValue = progressValue;
        }


        /// <summary>
        /// 清理所有有关对象的信息。
        /// </summary>
        private void ClearObjectInfos(bool clearProcedure)
        {
            // This resets the shared panes and sets Tag to None, so member commands do nothing
            // until a new object is bound. The procedure list is cleared only when the caller
            // asks.
            this.chkboxMembers.Items.Clear();
            this.chkboxMembers.Tag = MemberTypes.None;
            this.txtDescription.Text = string.Empty;
            this.txtSql.Text = string.Empty;

            if (clearProcedure)
            {
                this.chkboxProcedure.Items.Clear();
            }
        }

        /// <summary>
        /// 清理成员信息。
        /// </summary>
        private void ClearMemberInfos()
        {
            // This works like ClearObjectInfos, but it keeps the SQL preview and the procedure
            // list.
            this.chkboxMembers.Items.Clear();
            this.chkboxMembers.Tag = MemberTypes.None;
            this.txtDescription.Text = string.Empty;
        }


        /// <summary>
        /// 重置所有组件。
        /// </summary>
        public void ResetForm()
        {
            // Every list and both text panes are emptied. BindDBTables calls this first and then
            // rebinds views and functions itself.
            this.txtDescription.Text = string.Empty;
            this.txtSql.Text = string.Empty;

            this.chkboxMembers.Items.Clear();
            this.chkboxProcedure.Items.Clear();
            this.chkboxTable.Items.Clear();
            this.chkViews.Items.Clear();
            this.chkFunctions.Items.Clear();
        }


        /// <summary>
        /// 释放所有其它对象。
        /// </summary>
        private void DisposePopupMenus()
        {
            // Each menu is set to null after Dispose, so a second call does nothing.
            if (this.pmTables != null)
            {
                this.pmTables.Dispose();
                this.pmTables = null;
            }


            //存储过程
            if (this.pmProcedures != null)
            {
                this.pmProcedures.Dispose();
                this.pmProcedures = null;
            }

            //视图、函数、成员
            if (this.pmView != null)
            {
                this.pmView.Dispose();
                this.pmView = null;
            }
            if (this.pmFunctionm != null)
            {
                this.pmFunctionm.Dispose();
                this.pmFunctionm = null;
            }
            if (this.pmMembers != null)
            {
                this.pmMembers.Dispose();
                this.pmMembers = null;
            }
        }

        #endregion


        #region 接口

        #region 工具栏

        #region 通用

        /// <summary>
        /// 刷新。
        /// </summary>
        public void Refurbish()
        {
            // The command goes to the focused list, checked in a fixed order. When no list has
            // focus, nothing is done.
            if (this.chkboxTable.Focused)
            {
                this.RefurbishTable();
                return;
            }
            if (this.chkboxProcedure.Focused)
            {
                this.RefurbishProcedure();
                return;
            }
            if (this.chkViews.Focused)
            {
                this.RefurbishView();
                return;
            }
            if (this.chkFunctions.Focused)
            {
                this.RefurbishFunction();
                return;
            }
            if (this.chkboxMembers.Focused)
            {
                this.RefurbishMembers();
                return;
            }
        }

        /// <summary>
        /// 创建。
        /// </summary>
        public void Create()
        {
            // Procedures have no branch here; the CreateProcedure_* methods below cover them.
            if (this.chkboxTable.Focused)
            {
                this.CreateTable();
                return;
            }
            if (this.chkViews.Focused)
            {
                this.CreateView();
                return;
            }
            if (this.chkFunctions.Focused)
            {
                this.CreateFunction();
                return;
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public void Modify()
        {
            // Members have no branch here, so Modify does nothing while the member list has focus.
            if (this.chkboxTable.Focused)
            {
                this.ModifyTable();
                return;
            }
            if (this.chkboxProcedure.Focused)
            {
                this.ModifyProcedure();
                return;
            }
            if (this.chkViews.Focused)
            {
                this.ModifyView();
                return;
            }
            if (this.chkFunctions.Focused)
            {
                this.ModifyFunction();
                return;
            }
        }

        /// <summary>
        /// 删除。
        /// </summary>
        public void Delete()
        {
            // Each branch asks for confirmation inside its own delete method.
            if (this.chkboxTable.Focused)
            {
                this.DeleteTable();
                return;
            }
            if (this.chkboxProcedure.Focused)
            {
                this.DeleteProcedure();
                return;
            }
            if (this.chkViews.Focused)
            {
                this.DeleteView();
                return;
            }
            if (this.chkFunctions.Focused)
            {
                this.DeleteFunction();
                return;
            }
        }

        /// <summary>
        /// 全部删除。
        /// </summary>
        public void DeleteAll()
        {
            // Bulk delete exists only for the procedure list.
            if (this.chkboxProcedure.Focused)
            {
                this.DeleteAllProcedure();
                return;
            }
        }

        /// <summary>
        /// 调试。
        /// </summary>
        public void Debug()
        {
            // Tables have no debug branch; procedures, views and functions each open the query
            // analyzer.
            if (this.chkboxProcedure.Focused)
            {
                this.DebugProcedure();
                return;
            }
            if (this.chkViews.Focused)
            {
                this.DebugView();
                return;
            }
            if (this.chkFunctions.Focused)
            {
                this.DebugFunction();
                return;
            }
        }

        /// <summary>
        /// 浏览。
        /// </summary>
        public void View()
        {
            // Each branch opens the selected object through its own view method.
            if (this.chkboxTable.Focused)
            {
                this.ViewTable();
                return;
            }
            if (this.chkboxProcedure.Focused)
            {
                this.ViewProcedure();
                return;
            }
            if (this.chkViews.Focused)
            {
                this.View_View();
                return;
            }
            if (this.chkFunctions.Focused)
            {
                this.ViewFunction();
                return;
            }
        }

        #endregion
        #region 数据表区

        /// <summary>
        /// 刷新数据表区。
        /// </summary>
        public void RefurbishTable()
        {
            // Everything is reloaded through BindDBTables, and the current table is selected again
            // by name.
            this.BindDBTables(DEConfigs.Tablename);
        }

        /// <summary>
        /// 修改表结构。
        /// </summary>
        public void ModifyTable()
        {
            // This acts on DEConfigs.Tablename, not on the list selection; with no table
            // published, an empty name is passed.
            DEConfigs.MdiParent.TableDesign(DEConfigs.Tablename, false);
        }

        /// <summary>
        /// 浏览表。
        /// </summary>
        public void ViewTable()
        {
            // Like ModifyTable, this acts on DEConfigs.Tablename rather than on the list
            // selection.
            DEConfigs.MdiParent.DataView(DEConfigs.Tablename, false);
        }

        /// <summary>
        /// 删除表。
        /// </summary>
        public void DeleteTable()
        {
            // The item is removed from the list only after DropTable returns, so a failed drop
            // leaves it in place.
            if (this.chkboxTable.SelectedIndex < 0)
                return;

            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除选中的数据表,是否确定？", "删除数据表确认")) 
                return;
            string tableName = string.Empty;
            List<string> list = new List<string>();
            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkboxTable.SelectedItem;
            try
            {
                tableName = ((ParmItem)(cli.Value)).TextField;
                list.Add(tableName);
                PluginManager.Plugin_Dataaccess.DropTable(list);
                this.chkboxTable.Items.Remove(cli);
                // outputString, taskImageIndex and taskTitle are set on both paths and used
                // together by Output(); the image index is 1 on success and 0 on failure.
                outputString = "ok，已成功删除数据表「" + list[0] + "」。";
                taskImageIndex = 1;
                taskTitle = "ok，已成功删除数据表";
            }
            catch (Exception ex)
            {
                outputString = "Sorry，删除数据表时发生错误：" + ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，删除数据表出错";

                LogManager.Log(this.GetType(), "删除数据表出错", ex);
            }
            this.Output();
        }


        /// <summary>
        /// 创建表。
        /// </summary>
        public void CreateTable()
        {
            // An empty table name asks TableDesign for a new table rather than an existing one.
            DEConfigs.MdiParent.TableDesign(string.Empty, false);
        }


        #region 日志文档


        /// <summary>
        /// 清空数据库日志。
        /// </summary>
        public void 清空数据库日志()
        {
            // The database call is made only after a Yes answer. Success and failure both end in
            // Output(), with the same three result fields as the delete methods.
            if (DialogResult.Yes != Msgbox.Instance.Question("你将要清空当前数据库日志,是否确定？", "操作确认"))
                return;
            try
            {
                PluginManager.Plugin_Dataaccess.ClearDBLog();
                taskImageIndex = 1;
                taskTitle = "ok，清空数据库的日志操作已经成功";
                outputString = "ok，清空数据库日志的操作已经成功。";
            }
            catch (Exception ex)
            {
                taskImageIndex = 0;
                taskTitle = "Sorry，清空数据库日志时出错";
                outputString = "Sorry，清空数据库日志时发生错误：" + Environment.NewLine + ex.Message;

                LogManager.Log(this.GetType(), "清空数据库日志时发生错误", ex);
            }
            this.Output();
        }

        /// <summary>
        /// 收缩数据库。
        /// </summary>
        public void 收缩数据库()
        {
            // This follows the same confirm, call and Output() pattern as 清空数据库日志.
            if (DialogResult.Yes != Msgbox.Instance.Question("你将要收缩当前数据库,是否确定？", "操作确认"))
                return;

            try
            {
                PluginManager.Plugin_Dataaccess.ClearDBLog();
                taskImageIndex = 1;
                taskTitle = "ok，收缩数据库成功";
                outputString = "ok，收缩数据库成功。";
            }
            catch (Exception ex)
            {
                taskImageIndex = 0;
                taskTitle = "Sorry，收缩数据库时出错";
                outputString = "Sorry，收缩数据库时发生错误：" + Environment.NewLine + ex.Message;

                LogManager.Log(this.GetType(), "收缩数据库时发生错误", ex);
            }
            this.Output();
        }

        /// <summary>
        /// 调出代码文档生成器。
        /// </summary>
        public void 生成文档()
        {
            // The current table name is passed, and it may be empty when no table has been
            // published.
            DEConfigs.MdiParent.ExportDocument(DEConfigs.Tablename);
        }


        /// <summary>
        /// 浏览数据表结构。
        /// </summary>
        public void 浏览数据结构()
        {
            // This needs a current table. The HTML is built from the cached DEConfigs.DataColumns,
            // so it matches the member pane, temporary columns included.
            if (DEConfigs.Tablename.Trim().Length == 0)
                return;

            try
            {
                string name = "表「" + DEConfigs.Tablename + "」的结构";
                string html = DEUtility.CreateExplorerDocument(name, PluginManager.Plugin_CodeSqlscript.GetHtml(DEConfigs.DataColumns, DEConfigs.Tablename));

                // For example, table Orders is written as Orders.htm in the user's Internet cache
                // folder.
                string fileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), DEConfigs.Tablename + ".htm");

                DEUtility.SaveFileWithoutDialog(html, fileName);
                DEConfigs.MdiParent.OpenWebBrowser(fileName, name, 80);
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("浏览数据结构时发生错误：" + ex.Message, "浏览数据结构时出错");
                LogManager.Log(this.GetType(), "浏览数据结构时发生错误", ex);
            }
        }

        #endregion

        #endregion
        #region 存储过程区

        /// <summary>
        /// 刷新存储过程。
        /// </summary>
        public void RefurbishProcedure()
        {
            // This reloads the procedures of the current DEConfigs table and discards any earlier
            // search keywords.
            this.currentLoadTable = DEConfigs.Tablename;
            this.currentLoadKeywords = string.Empty;
            this.BindProceduresByAsync();
        }

        /// <summary>
        /// 修改存储过程。
        /// </summary>
        public void ModifyProcedure()
        {
            // The call passes the procedure name with the current table's name and id.
            if (this.chkboxProcedure.SelectedIndex < 0)
                return;

            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkboxProcedure.SelectedItem;
            DEConfigs.MdiParent.ModifyProcedure(false, ((ParmItem)(cli.Value)).TextField, DEConfigs.Tablename, DEConfigs.TableID);
        }

        /// <summary>
        /// 调试存储过程。
        /// </summary>
        public void DebugProcedure()
        {
            if (this.chkboxProcedure.SelectedIndex < 0)
                return;

            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkboxProcedure.SelectedItem;
            // The call passes the procedure's id (ValueField) and name (TextField), with no preset
            // SQL.
            DEConfigs.MdiParent.Open查询分析器(false, ((ParmItem)(cli.Value)).ValueField, ((ParmItem)(cli.Value)).TextField, string.Empty);
        }

        /// <summary>
        /// 删除存储过程。
        /// </summary>
        public void DeleteProcedure()
        {
            // The item and its ParmItem are read before the confirmation, and the item is removed
            // only after a successful drop.
            if (this.chkboxProcedure.SelectedIndex < 0)
                return;

            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkboxProcedure.SelectedItem;
            ParmItem pi = (ParmItem)(cli.Value);

            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除选中的存储过程,是否确定？", "删除存储过程确认")) 
                return;
           

            List<string> list = new List<string>();
            string tableName = string.Empty;
            try
            {
                tableName = pi.TextField;
                list.Add(tableName);
                PluginManager.Plugin_Dataaccess.DropProcedures(list);
                this.chkboxProcedure.Items.Remove(cli);
                // Saved parameter data under DEConfigs.ProcedurePath is removed for the dropped
                // name as well.
                DEUtility.RemoveParms(DEConfigs.ProcedurePath, list[0]);

                outputString = "ok，已成功删除存储过程「" + list[0] + "」。";
                taskImageIndex = 1;
                taskTitle = "ok，已成功删除存储过程";
            }
            catch (Exception ex)
            {
                outputString = "Sorry，删除存储过程时发生错误：" + ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，删除存储过程出错";

                LogManager.Log(this.GetType(), "删除存储过程出错", ex);
            }
            this.Output();
        }

        /// <summary>
        /// 全部删除存储过程。
        /// </summary>
        public void DeleteAllProcedure()
        {
            // An empty list returns before asking the user.
            if (this.chkboxProcedure.Items.Count == 0)
                return;

            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除当前列表中所有存储过程,是否确定？", "删除存储过程确认"))
                return;

            try
            {
                List<string> list = new List<string>();
                foreach (CheckedListBoxItem cli in this.chkboxProcedure.Items)
                {
                    ParmItem pi = (ParmItem)(cli.Value);
                    list.Add(pi.TextField);
                }
                // All listed names go in one DropProcedures call. The list is cleared only if that
                // call and every RemoveParms succeed.
                PluginManager.Plugin_Dataaccess.DropProcedures(list);
                foreach (string s in list)
                {
                    DEUtility.RemoveParms(DEConfigs.ProcedurePath, s);
                }
                this.chkboxProcedure.Items.Clear();
                list.Clear();

                outputString = "ok，已成功删除所有存储过程。";
                taskImageIndex = 1;
                taskTitle = "ok，已成功删除所有存储过程";
            }
            catch (Exception ex)
            {
                outputString = "Sorry，删除存储过程时发生错误：" + Environment.NewLine + ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，删除存储过程出错";

                LogManager.Log(this.GetType(), "删除存储过程出错", ex);
            }
            this.Output();
        }

        /// <summary>
        /// 浏览存储过程。
        /// </summary>
        public void ViewProcedure()
        {
            // The open happens only when GetProcedureContent returns non-blank text;
            // GetProcedureContent has already shown the error otherwise.
            if (this.chkboxProcedure.SelectedIndex < 0) return;

            try
            {
                CheckedListBoxItem cli = this.chkboxProcedure.Items[this.chkboxProcedure.SelectedIndex];
                ParmItem pi = (ParmItem)(cli.Value);

                string str = this.GetProcedureContent(pi.TextField);
                if (str.Trim().Length == 0)
                {
                    return;
                }

                // The platform is opened first, and then the text is passed to
                // DEConfigs.SqlManager.
                DEConfigs.MdiParent.Open存储过程平台(false);
                DEConfigs.SqlManager.BindEditor(str);
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，载入存储过程时发生错误："+ex.Message, "载入存储过程出错");
                LogManager.Log(this.GetType(), "载入存储过程时发生错误", ex);
            }
        }


        /// <summary>
        /// 搜索全部存储过程。
        /// </summary>
        public void 获取所有存储过程()
        {
            // Clearing both fields asks for every procedure rather than one table's or a search
            // result.
            this.currentLoadTable = string.Empty;
            this.currentLoadKeywords = string.Empty;
            this.BindProceduresByAsync();
        }

        /// <summary>
        /// 为当前存储过程创建代码。
        /// </summary>
        public void 为当前存储过程创建代码()
        {
            // Every listed procedure, checked or not, is offered in the selection dialog; an empty
            // list returns without showing it.
            List<string> selectedList = new List<string>();
            foreach (CheckedListBoxItem cli in this.chkboxProcedure.Items)
            {
                selectedList.Add(((ParmItem)(cli.Value)).TextField);
            }
            if (selectedList.Count == 0) return;


            using (FrmSPSelectDialog fspsd = new FrmSPSelectDialog(selectedList))
            {
                // If the dialog flags FrmClose after construction, it is never shown.
                if (fspsd.FrmClose) return;
                if (DialogResult.OK != fspsd.ShowDialog()) return;
                if (fspsd.CheckedProcedureList.Count == 0)
                    return;


                DEConfigs.MdiParent.GenerateCode(fspsd.CheckedProcedureList, GenerateCodeModes.Simple);
            }
        }


        /// <summary>
        /// 搜索存储过程。
        /// </summary>
        public void SearchProcedure()
        {
            // The dialog's Filename text is used as the search keyword, and a blank entry cancels
            // the search.
            FrmDialog dialog = null;
            try
            {
                dialog = new FrmDialog(string.Empty);
                if (DialogResult.OK != dialog.ShowDialog())
                {
                    return;
                }
                if (dialog.Filename.Trim().Length == 0)
                    return;

                // The table is cleared so the search is not limited to the current table.
                this.currentLoadTable = string.Empty;
                this.currentLoadKeywords = dialog.Filename;
                this.BindProceduresByAsync();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("搜索存储过程时发生错误："+ex.Message, "搜索存储过程时出错");
                LogManager.Log(this.GetType(), "搜索存储过程时发生错误", ex);
            }
            finally
            {
                if (dialog != null)
                {
                    dialog.Dispose();
                    dialog = null;
                }
            }
        }


        /// <summary>
        /// 创建插入存储过程。
        /// </summary>
        public void CreateProcedure_Insert()
        {
            // The four CreateProcedure_* methods differ only in the SPTypes value passed with the
            // current table's name and id.
            DEConfigs.MdiParent.CreateProcedure(false, SPTypes.Insert, DEConfigs.Tablename, DEConfigs.TableID);
        }

        /// <summary>
        /// 创建修改存储过程。
        /// </summary>
        public void CreateProcedure_Update()
        {
            DEConfigs.MdiParent.CreateProcedure(false, SPTypes.Update, DEConfigs.Tablename, DEConfigs.TableID);
        }

        /// <summary>
        /// 创建删除存储过程。
        /// </summary>
        public void CreateProcedure_Delete()
        {
            DEConfigs.MdiParent.CreateProcedure(false, SPTypes.Delete, DEConfigs.Tablename, DEConfigs.TableID);
        }

        /// <summary>
        /// 创建查询存储过程。
        /// </summary>
        public void CreateProcedure_Select()
        {
            DEConfigs.MdiParent.CreateProcedure(false, SPTypes.Select, DEConfigs.Tablename, DEConfigs.TableID);
        }

        #endregion
        #region 视图区

        /// <summary>
        /// 创建视图。
        /// </summary>
        public void CreateView()
        {
            // The plugin's template text opens in the procedure platform; nothing is sent to the
            // database here.
            string str = PluginManager.Plugin_CodeSqlscript.Create_View();
            DEConfigs.MdiParent.Open存储过程平台(false);
            DEConfigs.SqlManager.BindEditor(str);
        }

        /// <summary>
        /// 修改视图。
        /// </summary>
        public void ModifyView()
        {
            // The null check covers a selected index with no matching SelectedItem.
            if (this.chkViews.SelectedIndex < 0)
                return;

            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkViews.SelectedItem;
            if (cli == null)
            {
                return;
            }
            string text = ((ParmItem)(cli.Value)).TextField;
            // The view's definition text is loaded into the platform for editing. Unlike
            // View_View, a blank result is not checked.
            string s = PluginManager.Plugin_Dataaccess.GetComments(text);

            DEConfigs.MdiParent.Open存储过程平台(false);
            DEConfigs.SqlManager.BindEditor(s);
        }

        /// <summary>
        /// 删除视图。
        /// </summary>
        public void DeleteView()
        {
            // The item is removed only after DropView returns, and the result is reported through
            // Output().
            if (this.chkViews.SelectedIndex < 0)
                return;

            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除选中的视图，是否确定？", "删除视图确认")) 
                return;

            string tableName = string.Empty;
            List<string> list = new List<string>();
            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkViews.SelectedItem;
            try
            {
                tableName = ((ParmItem)(cli.Value)).TextField;
                list.Add(tableName);
                PluginManager.Plugin_Dataaccess.DropView(list);
                this.chkViews.Items.Remove(cli);
                outputString = "ok，已成功删除视图「" + list[0] + "」。";
                taskImageIndex = 1;
                taskTitle = "ok，已成功删除视图";
            }
            catch (Exception ex)
            {
                outputString = "Sorry，删除视图时发生错误：" + ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，删除视图出错";

                LogManager.Log(this.GetType(), "删除视图出错", ex);
            }
            this.Output();
        }

        /// <summary>
        /// 调试视图。
        /// </summary>
        public void DebugView()
        {
            // With no selection, nothing is opened.
            if (this.chkViews.SelectedIndex < 0) return;

            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkViews.SelectedItem;
            if (cli == null)
            {
                return;
            }
            string text = ((ParmItem)(cli.Value)).TextField;


            string sql = string.Empty;
            // For a view named vOrders, this builds "SELECT * FROM vOrders" followed by a newline.
            sql += "SELECT * FROM " + text + "\n";

            DEConfigs.MdiParent.Open查询分析器(false, string.Empty, string.Empty, sql);
        }

        /// <summary>
        /// 刷新视图。
        /// </summary>
        public void RefurbishView()
        {
            // Unlike the startup load, load errors here are shown and logged instead of
            // propagating.
            try
            {
                this.BindDBViews();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("载入视图时发生错误：" + ex.Message, "载入视图时出错");
                LogManager.Log(this.GetType(), "载入视图时发生错误", ex);
            }
        }


        /// <summary>
        /// 浏览视图。
        /// </summary>
        public void View_View()
        {
            // A blank definition returns silently, unlike the selection handler, which shows an
            // error.
            if (this.chkViews.SelectedIndex < 0) return;
            CheckedListBoxItem cli = this.chkViews.Items[this.chkViews.SelectedIndex];
            ParmItem pi = (ParmItem)(cli.Value);

            string str = PluginManager.Plugin_Dataaccess.GetComments(pi.TextField);
            if (str.Trim().Length == 0)
            {
                return;
            }

            DEConfigs.MdiParent.Open存储过程平台(false);
            DEConfigs.SqlManager.BindEditor(str);
        }

        #endregion
        #region 函数区

        /// <summary>
        /// 创建函数。
        /// </summary>
        public void CreateFunction()
        {
            // The plugin's function template opens in the procedure platform, as CreateView does
            // for views.
            string str = PluginManager.Plugin_CodeSqlscript.Create_Function();
            DEConfigs.MdiParent.Open存储过程平台(false);
            DEConfigs.SqlManager.BindEditor(str);
        }

        /// <summary>
        /// 修改函数。
        /// </summary>
        public void ModifyFunction()
        {
            // Like ModifyView, this loads the definition without checking for a blank result.
            if (this.chkFunctions.SelectedIndex < 0)
                return;

            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkFunctions.SelectedItem;
            if (cli == null)
            {
                return;
            }
            string text = ((ParmItem)(cli.Value)).TextField;
            string s = PluginManager.Plugin_Dataaccess.GetComments(text);

            DEConfigs.MdiParent.Open存储过程平台(false);
            DEConfigs.SqlManager.BindEditor(s);
        }

        /// <summary>
        /// 删除函数。
        /// </summary>
        public void DeleteFunction()
        {
            // The item is removed only after DropFunction returns, and the result is reported
            // through Output().
            if (this.chkFunctions.SelectedIndex < 0)
                return;

            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除选中的自定义函数，是否确定？", "删除自定义函数")) 
                return;

            string tableName = string.Empty;
            List<string> list = new List<string>();
            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkFunctions.SelectedItem;
            try
            {
                tableName = ((ParmItem)(cli.Value)).TextField;
                list.Add(tableName);
                PluginManager.Plugin_Dataaccess.DropFunction(list);
                this.chkFunctions.Items.Remove(cli);
                outputString = "ok，已成功删除自定义函数「" + list[0] + "」。";
                taskImageIndex = 1;
                taskTitle = "ok，已成功删除自定义函数";
            }
            catch (Exception ex)
            {
                outputString = "Sorry，删除自定义函数时发生错误：" + ex.Message;
                taskImageIndex = 0;
                taskTitle = "Sorry，删除自定义函数出错";

                LogManager.Log(this.GetType(), "删除自定义函数出错", ex);
            }
            this.Output();
        }


        /// <summary>
        /// 调试自定义函数。
        /// </summary>
        public void DebugFunction()
        {
            // With no selection, the query analyzer is not opened.
            if (this.chkFunctions.SelectedIndex < 0) return;

            CheckedListBoxItem cli = (CheckedListBoxItem)this.chkFunctions.SelectedItem;
            if (cli == null)
            {
                return;
            }
            string text = ((ParmItem)(cli.Value)).TextField;


            string sql = string.Empty;
            // For a function named fnTotal, the query text is "SELECT fnTotal" followed by a
            // newline; any arguments have to be typed in the analyzer.
            sql += "SELECT " + text + "\n";

            DEConfigs.MdiParent.Open查询分析器(false, string.Empty, string.Empty, sql);
        }

        /// <summary>
        /// 刷新自定义函数。
        /// </summary>
        public void RefurbishFunction()
        {
            // Errors from the reload are shown and logged rather than rethrown.
            try
            {
                this.BindDBFunctions();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("载入自定义函数时发生错误：" + ex.Message, "载入自定义函数时出错");
                LogManager.Log(this.GetType(), "载入自定义函数时发生错误", ex);
            }
        }

        /// <summary>
        /// 浏览自定义函数。
        /// </summary>
        public void ViewFunction()
        {
            // As with View_View, a blank definition returns without a message.
            if (this.chkFunctions.SelectedIndex < 0) return;
            CheckedListBoxItem cli = this.chkFunctions.Items[this.chkFunctions.SelectedIndex];
            ParmItem pi = (ParmItem)(cli.Value);

            string str = PluginManager.Plugin_Dataaccess.GetComments(pi.TextField);
            if (str.Trim().Length == 0)
            {
                return;
            }

            DEConfigs.MdiParent.Open存储过程平台(false);
            DEConfigs.SqlManager.BindEditor(str);
        }

        #endregion


        /// <summary>
        /// 载入临时列
        /// </summary>
        public void 载入临时列()
        {
            // Columns are read again from the database and temporary columns are merged in; the
            // result replaces DEConfigs.DataColumns.
            this.BindParm_Table(true, true);
        }


        #region 关于成员区域

        /// <summary>
        /// 刷新成员。
        /// </summary>
        private void RefurbishMembers()
        {
            //此时若成员标记为空，则返回。
            if (this.chkboxMembers.Tag == null) return;

            // Tables are re-read from the database (refresh true). Procedures, views and functions
            // rebind from their selected items, and None does nothing.
            MemberTypes mt = (MemberTypes)(this.chkboxMembers.Tag);
            switch (mt)
            {
                case MemberTypes.None:
                    break;
                case MemberTypes.Table:
                    this.BindParm_Table(true, false);
                    break;
                case MemberTypes.Procedure:
                    this.BindParms_Procedure();
                    break;
                case MemberTypes.View:
                    this.BindParms_View_Function(MemberTypes.View);
                    break;
                case MemberTypes.Function:
                    this.BindParms_View_Function(MemberTypes.Function);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 綁定所有对象及其成员。
        /// </summary>
        /// <param name="mt"></param>
        public void BindObjectParms(MemberTypes mt)
        {
            // This is the same dispatch as RefurbishMembers, except that tables use the cached
            // DEConfigs.DataColumns (refresh false).
            switch (mt)
            {
                case MemberTypes.None:
                    break;
                case MemberTypes.Table:
                    this.BindParm_Table(false, false);
                    break;
                case MemberTypes.Procedure:
                    this.BindParms_Procedure();
                    break;
                case MemberTypes.View:
                    this.BindParms_View_Function(MemberTypes.View);
                    break;
                case MemberTypes.Function:
                    this.BindParms_View_Function(MemberTypes.Function);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
