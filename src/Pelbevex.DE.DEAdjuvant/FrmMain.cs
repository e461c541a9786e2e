/*
 * Hosts the tabbed MDI shell of the application: the constructor builds the designer layout, shows
 * a splash form and runs Initialize, which loads configuration, builds menus, toolbars and context
 * menus, binds the task grid and starts a background polling thread. Menu and toolbar commands
 * arrive through the public methods, most of which reuse an already open child of the wanted type
 * (or key) and otherwise construct one, open it only if its FrmClose flag is false, and dispose it
 * otherwise. Shared state lives in DEConfigs (MdiParent, Workaround, SqlManager, Isqlw,
 * Colorimpact, Tablename), so other windows reach this form and each other through it. Scheme and
 * plugin changes come in as static events, and messages from other processes come in as
 * WM_COPYDATA. Work results are shown in the output panel and appended to the in-memory task
 * table.
 */
using System;
using Pelbevex;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.DEAdjuvant;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Model;
using Pelbevex.DE.Resources;
using Pelbevex.APIEncase;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using DevExpress.XtraTabbedMdi;
using Pelbevex.DE.BLL;
using DevExpress.Utils;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// Main window; it also implements IMain, whose members are the public command, output and
    /// state methods below.
    /// </summary>
    public class FrmMain : AbstractFrm, IMain
    {
        #region Fields

        /// <summary>
        /// Designer container; xtraTabbedMdiManager1 and notifyIcon1 are created with it, so
        /// Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dpOutput;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Docking.DockPanel dpTask;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraGrid.GridControl gridTask;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colIcons;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraGrid.Columns.GridColumn colTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colDateHandle;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.MemoEdit txtOutput;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerBottom;
        private System.Windows.Forms.NotifyIcon notifyIcon1;

        /// <summary>
        /// Builds and owns the main menu, toolbar and state bar; it must exist before
        /// OnDefaultSchemeChanged, SetMenuBarItemEnabled or StateBar are used.
        /// </summary>
        private CreateBars createBars;
        /// <summary>
        /// Context menu shown on right-clicks over the MDI tab headers; OnDefaultSchemeChanged
        /// toggles it as a whole.
        /// </summary>
        private PMMdiManage pmMdiManage;
        /// <summary>
        /// Context menu of the tray icon, opened from notifyIcon1_MouseDown.
        /// </summary>
        private PMNotify pmNotify;
        /// <summary>
        /// Time of the last left click on a tab header, in milliseconds (ticks divided by
        /// TicksPerMillisecond), used to spot a double click; 0 means no click counts as a first
        /// click.
        /// </summary>
        private long prevClickTicks;
        /// <summary>
        /// In-memory task table behind gridTask; filled by Record and emptied by ClearRecords.
        /// </summary>
        private TasksBusinessEntity dataTasks;
        /// <summary>
        /// Background polling thread started at the end of Initialize; IsBackground lets the
        /// process end while it is still looping.
        /// </summary>
        private Thread thdRound;
        /// <summary>
        /// Number of completed one-second rounds of RoundThreadStart; its remainder by SPACE_UPDATE
        /// picks when the update actions run.
        /// </summary>
        private int roundCount;

        /// <summary>
        /// Windows message number of WM_COPYDATA, the message DefWndProc intercepts to receive a
        /// command string from another process.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Releases the designer components, and with them the tab manager and tray icon, before
        /// the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the bar manager is tied to the dock manager, and a tabbed auto-hide
        /// bottom container holds the task grid panel and the read-only output memo panel. The
        /// image combo box maps the values 0, 1 and 2 to images 0, 1 and 2 of the image list set
        /// later in Initialize, which lets colIcons show an icon for a task's Imageindex. Every
        /// grid column is read-only and unfilterable.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
            this.hideContainerBottom = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpOutput = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.txtOutput = new DevExpress.XtraEditors.MemoEdit();
            this.dpTask = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.gridTask = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIcons = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateHandle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabbedMdiManager1 = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerBottom.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.dpOutput.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutput.Properties)).BeginInit();
            this.dpTask.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            this.barManager1.ShowFullMenus = true;
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerBottom});
            this.dockManager1.DockingOptions.ShowCloseButton = false;
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar"});
            // 
            // hideContainerBottom
            // 
            this.hideContainerBottom.Controls.Add(this.panelContainer1);
            this.hideContainerBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hideContainerBottom.Location = new System.Drawing.Point(0, 349);
            this.hideContainerBottom.Name = "hideContainerBottom";
            this.hideContainerBottom.Size = new System.Drawing.Size(709, 20);
            // 
            // panelContainer1
            // 
            this.panelContainer1.ActiveChild = this.dpOutput;
            this.panelContainer1.Controls.Add(this.dpTask);
            this.panelContainer1.Controls.Add(this.dpOutput);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.panelContainer1.FloatVertical = true;
            this.panelContainer1.ID = new System.Guid("a2e25ecb-a71e-4955-bb27-46d38b783a77");
            this.panelContainer1.Location = new System.Drawing.Point(0, 0);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.panelContainer1.SavedIndex = 0;
            this.panelContainer1.Size = new System.Drawing.Size(709, 200);
            this.panelContainer1.Tabbed = true;
            this.panelContainer1.Text = "panelContainer1";
            this.panelContainer1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dpOutput
            // 
            this.dpOutput.Controls.Add(this.dockPanel2_Container);
            this.dpOutput.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpOutput.ID = new System.Guid("403467e3-26c1-4395-973b-505936bc401b");
            this.dpOutput.Location = new System.Drawing.Point(4, 22);
            this.dpOutput.Name = "dpOutput";
            this.dpOutput.Size = new System.Drawing.Size(701, 174);
            this.dpOutput.Text = "   --- 输出 ---   ";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.txtOutput);
            this.dockPanel2_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(701, 174);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // txtOutput
            // 
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Location = new System.Drawing.Point(0, 0);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Properties.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.txtOutput.Properties.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.txtOutput.Properties.Appearance.Options.UseFont = true;
            this.txtOutput.Properties.Appearance.Options.UseForeColor = true;
            this.txtOutput.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtOutput.Properties.ReadOnly = true;
            this.txtOutput.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.Size = new System.Drawing.Size(701, 174);
            this.txtOutput.TabIndex = 0;
            // 
            // dpTask
            // 
            this.dpTask.Controls.Add(this.dockPanel1_Container);
            this.dpTask.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpTask.FloatVertical = true;
            this.dpTask.ID = new System.Guid("d7b2f723-15f1-4663-ba95-411d3a23f40c");
            this.dpTask.Location = new System.Drawing.Point(4, 22);
            this.dpTask.Name = "dpTask";
            this.dpTask.Size = new System.Drawing.Size(701, 174);
            this.dpTask.Text = "  --- 任务 ---   ";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.gridTask);
            this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(701, 174);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // gridTask
            // 
            this.gridTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTask.EmbeddedNavigator.Name = "";
            this.gridTask.Location = new System.Drawing.Point(0, 0);
            this.gridTask.MainView = this.gridView1;
            this.gridTask.Name = "gridTask";
            this.gridTask.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.gridTask.Size = new System.Drawing.Size(701, 174);
            this.gridTask.TabIndex = 0;
            this.gridTask.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIcons,
            this.colTitle,
            this.colDateHandle,
            this.colDescription});
            this.gridView1.GridControl = this.gridTask;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowFilterPanel = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // colIcons
            // 
            this.colIcons.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colIcons.AppearanceHeader.Options.UseFont = true;
            this.colIcons.Caption = "!";
            this.colIcons.ColumnEdit = this.repositoryItemImageComboBox1;
            this.colIcons.Name = "colIcons";
            this.colIcons.OptionsColumn.AllowEdit = false;
            this.colIcons.OptionsColumn.AllowMove = false;
            this.colIcons.OptionsColumn.ReadOnly = true;
            this.colIcons.OptionsFilter.AllowAutoFilter = false;
            this.colIcons.OptionsFilter.AllowFilter = false;
            this.colIcons.Visible = true;
            this.colIcons.VisibleIndex = 0;
            this.colIcons.Width = 31;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 1, 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 2, 2)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.ReadOnly = true;
            // 
            // colTitle
            // 
            this.colTitle.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colTitle.AppearanceHeader.Options.UseFont = true;
            this.colTitle.Caption = "标题";
            this.colTitle.Name = "colTitle";
            this.colTitle.OptionsColumn.AllowEdit = false;
            this.colTitle.OptionsColumn.AllowMove = false;
            this.colTitle.OptionsColumn.ReadOnly = true;
            this.colTitle.OptionsFilter.AllowAutoFilter = false;
            this.colTitle.OptionsFilter.AllowFilter = false;
            this.colTitle.Visible = true;
            this.colTitle.VisibleIndex = 1;
            this.colTitle.Width = 474;
            // 
            // colDateHandle
            // 
            this.colDateHandle.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colDateHandle.AppearanceHeader.Options.UseFont = true;
            this.colDateHandle.Caption = "操作时间";
            this.colDateHandle.DisplayFormat.FormatString = "g";
            this.colDateHandle.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDateHandle.Name = "colDateHandle";
            this.colDateHandle.OptionsColumn.AllowEdit = false;
            this.colDateHandle.OptionsColumn.AllowMove = false;
            this.colDateHandle.OptionsColumn.ReadOnly = true;
            this.colDateHandle.OptionsFilter.AllowAutoFilter = false;
            this.colDateHandle.OptionsFilter.AllowFilter = false;
            this.colDateHandle.Visible = true;
            this.colDateHandle.VisibleIndex = 2;
            this.colDateHandle.Width = 109;
            // 
            // colDescription
            // 
            this.colDescription.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colDescription.AppearanceHeader.Options.UseFont = true;
            this.colDescription.Caption = "备注";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowMove = false;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.OptionsFilter.AllowAutoFilter = false;
            this.colDescription.OptionsFilter.AllowFilter = false;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 3;
            this.colDescription.Width = 350;
            // 
            // xtraTabbedMdiManager1
            // 
            this.xtraTabbedMdiManager1.AllowDragDrop = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabbedMdiManager1.HeaderButtons = DevExpress.XtraTab.TabButtons.Prev | DevExpress.XtraTab.TabButtons.Next | DevExpress.XtraTab.TabButtons.Close | DevExpress.XtraTab.TabButtons.Default;
            this.xtraTabbedMdiManager1.HeaderButtonsShowMode = DevExpress.XtraTab.TabButtonShowMode.Never;
            this.xtraTabbedMdiManager1.MdiParent = this;
            this.xtraTabbedMdiManager1.SetNextMdiChildMode = DevExpress.XtraTabbedMdi.SetNextMdiChildMode.Windows;
            this.xtraTabbedMdiManager1.ShowHeaderFocus = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabbedMdiManager1.ShowToolTips = DevExpress.Utils.DefaultBoolean.True;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(709, 369);
            this.Controls.Add(this.hideContainerBottom);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IsMdiContainer = true;
            this.Name = "FrmMain";
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerBottom.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.dpOutput.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtOutput.Properties)).EndInit();
            this.dpTask.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region CTORS

        public FrmMain()
        {
            // Kept outside the try so the catch block can close the splash form if Initialize
            // fails halfway.
            FrmApplicationStart frmStart = null;
            try
            {
                // Controls must exist before the catch block may touch notifyIcon1 or the window
                // icon.
                InitializeComponent();
                
                frmStart = new FrmApplicationStart();
                frmStart.Show();

                // The main window stays minimized and off the taskbar while Initialize runs, so
                // only the splash form is visible during start-up.
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
                Initialize();

                frmStart.Close();
                frmStart = null;

                // Only reached when Initialize finished without throwing; the window is then shown
                // maximized and brought to the front.
                this.WindowState = FormWindowState.Maximized;
                this.ShowInTaskbar = true;
                this.Activate();
            }
            catch (Exception e)
            {
                if (frmStart != null)
                {
                    frmStart.Close();
                    frmStart.Dispose();
                }
                // Setting frmClose makes FrmMain_FormClosing return at once, so after a failed
                // start the window really closes instead of hiding to the tray.
                this.frmClose = true;
                this.Text = "系统初始化时出错";
                notifyIcon1.Text = this.Text;
                this.Icon = Properties.Resources.DE_Error;
                notifyIcon1.Icon = this.Icon;
                LogManager.Log(this.GetType(), "系统初始化时出错", e);
                Msgbox.Instance.Error("系统初始化时发生错误："+e.Message,"系统初始化时出错");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Wires the whole shell together, and the order matters: configuration is loaded before
        /// ConfigManager.Caption is read, DEConfigs.MdiParent is set before anything reaches this
        /// form through it, and createBars and pmMdiManage exist before OnDefaultSchemeChanged
        /// touches their items. The polling thread starts last, after the grid is bound, so nothing
        /// runs in the background against a half-built form.
        /// </summary>
        private void Initialize()
        {
            this.Icon = Properties.Resources.DE;
            this.notifyIcon1.Icon = this.Icon;

            ///配置初始化
            ConfigManager.InitConfig(Application.StartupPath + "/DEAdjuvant.exe.config");

            // Published so child forms and helpers can call back into this window, for example
            // DEConfigs.MdiParent.SetMenuBarItemEnabled in OnDefaultSchemeChanged.
            DEConfigs.MdiParent = this;
            this.Text = ConfigManager.Caption;

            //Mdi工具栏的图片管理
            barManager1.LargeImages = Imgs.Instance.ImageList32;
            // Small and large image lists are shared by the bar items and the MDI tab headers, so
            // tab ImageIndex values set in xtraTabbedMdiManager1_PageAdded index into ImageList16.
            barManager1.Images = Imgs.Instance.ImageList16;
            xtraTabbedMdiManager1.Images = Imgs.Instance.ImageList16;

            //表格图片
            repositoryItemImageComboBox1.SmallImages = Imgs.Instance.ImageListTaskGrid;

            //插件列表
            SortedList<string, string> codeOtherList = new SortedList<string, string>();
            // Copies the plugins into a list keyed by ID and sorted by it; SortedList.Add throws
            // ArgumentException if two plugins share an ID. DEPlugins_PluginChanged repeats this
            // when the plugin set changes.
            foreach (ParmPluginsinfo o in DEPlugins.CodeotherList)
            {
                codeOtherList.Add(o.ID , o.Name);
            }

            ///创建工具栏
            createBars = new CreateBars(this, this, this.barManager1);
            // The SoftAutoUpdate flag is raised only when separated upgrade mode is configured and
            // the updater executable is present beside the application.
            if (ConfigManager.UpgraderMode == UpgraderModes.分离模式 && File.Exists(Application.StartupPath + "/SmartUp.exe"))
            {
                this.StateBar.SoftAutoUpdate = true;
            }

            ///初始化菜单
            createBars.MainMenuInstanceObj.AddPlugins(codeOtherList);
            // The scheme menu is built here and rebuilt in DESchemes_SchemeChanged after each
            // scheme switch.
            createBars.MainMenuInstanceObj.AddSchemes(DESchemes.SchemeList);

            ///初始化上下文菜单
            pmMdiManage = new PMMdiManage(this.barManager1, this);
            // Must be created before OnDefaultSchemeChanged runs below, because that method sets
            // pmMdiManage.Enabled.
            pmNotify = new PMNotify(this.barManager1, this);

            //替换DevExpress.XtraEditors 库的中文字符串
            DevExpress.XtraEditors.Controls.Localizer.Active = new Editzhcn();
            //替换DevExpress.XtraGrid 库的中文字符串
            DevExpress.XtraGrid.Localization.GridLocalizer.Active = new Gridzhcn();

            //界面控件事件
            xtraTabbedMdiManager1.MouseDown += new MouseEventHandler( xtraTabbedMdiManager1_MouseDown );
            // Each new tab gets its icon from the child form in xtraTabbedMdiManager1_PageAdded.
            xtraTabbedMdiManager1.PageAdded += new DevExpress.XtraTabbedMdi.MdiTabPageEventHandler( xtraTabbedMdiManager1_PageAdded );
            // Switching tabs restores that child's last state-bar messages.
            xtraTabbedMdiManager1.SelectedPageChanged += new EventHandler( xtraTabbedMdiManager1_SelectedPageChanged );

            //配置文件事件
            DESchemes.SchemeChanged += new EventHandler( DESchemes_SchemeChanged );
            // Static events: the handlers rebuild menus and reset state when the scheme or plugin
            // configuration changes anywhere in the program.
            DEPlugins.PluginChanged += new EventHandler( DEPlugins_PluginChanged );

            //主窗体事件
            this.FormClosing += new FormClosingEventHandler( FrmMain_FormClosing );
            // Double-clicking the tray icon toggles between hidden-in-tray and maximized through
            // SetFrmStates.
            notifyIcon1.DoubleClick += new EventHandler( notifyIcon1_DoubleClick );
            notifyIcon1.MouseDown += new MouseEventHandler(notifyIcon1_MouseDown);
            // Keeps the floating colour picker in front whenever the main window is activated.
            this.Activated += new EventHandler(FrmMain_Activated);


            // Without a current scheme the scheme-dependent toolbar items, menus and open children
            // are disabled; otherwise the title shows scheme name, caption and version.
            if (DESchemes.CurrentScheme == null)
            {
                OnDefaultSchemeChanged(false);
            }
            else
            {
                this.Text = DESchemes.CurrentScheme.Name + " -- " + ConfigManager.Caption + "(" + ConfigManager.Version + ")";
                notifyIcon1.Text = this.Text;
            }

            ///dev控件绑定字段
            dataTasks = new TasksBusinessEntity();
            // Field names come from the typed table's column objects, so the grid columns follow
            // the table schema rather than hard-coded strings.
            colIcons.FieldName = dataTasks.TableTasksDataEntity.ColumnImageindex.ColumnName;
            colDescription.FieldName = dataTasks.TableTasksDataEntity.ColumnDescription.ColumnName;
            colDateHandle.FieldName = dataTasks.TableTasksDataEntity.ColumnDateHandle.ColumnName;
            colTitle.FieldName = dataTasks.TableTasksDataEntity.ColumnTitle.ColumnName;
            gridTask.DataSource = dataTasks;
            // DataMember picks the tasks table inside the business entity bound as DataSource.
            gridTask.DataMember = dataTasks.TableTasksDataEntity.TableName;

            gridTask.DoubleClick += new EventHandler(gridTask_DoubleClick);

            //开启线程
            thdRound = new Thread(new ThreadStart(RoundThreadStart));
            thdRound.IsBackground = true;
            // Starts the loop in RoundThreadStart; it never ends on its own and only stops when
            // the process exits.
            thdRound.Start();   
        }

        #endregion

        #region OnEvents

        /// <summary>
        /// Once the window handle exists it is written to Program.sharedMemory under a lock; this
        /// is the same window that receives the WM_COPYDATA messages handled in DefWndProc. If
        /// writing fails for any reason the application exits instead of running without a
        /// published handle.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            //将当前窗体的句柄存放与共享内存中
            try
            {
                lock(this)
                {
                    Program.sharedMemory.WriteHandle(this.Handle);
                }
            }
            catch (Exception)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Intercepts WM_COPYDATA: the lParam is marshalled into a MessageOrder structure, its
        /// filePath becomes the pending command in dictate, and ExecDictate runs on the UI thread
        /// through Invoke. Every other message falls through to the base handling.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            MessageOrder order;
            switch (m.Msg)
            {
                case WM_COPYDATA:
                    order = new MessageOrder();
                    order = (MessageOrder)m.GetLParam(order.GetType());
                    dictate = order.filePath;
                    this.Invoke(new MethodInvoker(ExecDictate));
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        #endregion

        #region Private Methods

        //当切换选项卡时
        private void xtraTabbedMdiManager1_SelectedPageChanged(object sender, EventArgs e)
        {
            // With no active child there is nothing to restore; the cast below requires every MDI
            // child to derive from AbstractMDIChildFrm, or it throws InvalidCastException.
            if (ActiveMdiChild == null)
            {
                return;
            }

            AbstractMDIChildFrm activeFrm = (AbstractMDIChildFrm)this.ActiveMdiChild;
            createBars.StateBarInstanceObj.Messages = activeFrm.LastStateBarMessages;
        }

        //当增加选项卡时
        private void xtraTabbedMdiManager1_PageAdded(object sender, DevExpress.XtraTabbedMdi.MdiTabPageEventArgs e)
        {
            // Icon choice: children opened with PageActions.Default use ImageIndex or PageImage,
            // any other action uses the Edit variants. A non-negative index wins over an image; if
            // neither is set the tab keeps no icon.
            AbstractMDIChildFrm activeFrm = (AbstractMDIChildFrm)e.Page.MdiChild;
           
            switch (activeFrm.PageAction)
            {
                case PageActions.Default:
                    if (activeFrm.ImageIndex >= 0)
                    {
                        e.Page.ImageIndex = activeFrm.ImageIndex;
                    }
                    else if (activeFrm.PageImage != null)
                    {
                        e.Page.Image = activeFrm.PageImage;
                    }
                    break;
                default:
                    if (activeFrm.EditImageIndex >= 0)
                    {
                        e.Page.ImageIndex = activeFrm.EditImageIndex;
                    }
                    else if (activeFrm.EditPageImage != null)
                    {
                        e.Page.Image = activeFrm.EditPageImage;
                    }
                    break;
            }
        }

        //双击关闭页面
        private void xtraTabbedMdiManager1_MouseDown(object sender, MouseEventArgs e)
        {
            // Left clicks detect a double click on a tab header, which closes the active child.
            // Any other button opens the tab context menu at a position built from the form
            // location, the click point and bar heights, and enables the close items only for a
            // tab other than the main page.
            if (this.ActiveMdiChild == null)
            {
                return;
            }
            long ClickTicks;
            if (e.Button == MouseButtons.Left)
            {
                // A click outside any tab header resets prevClickTicks to 0, so the next click on
                // a tab can never be taken as the second half of a double click.
                if (this.MdiChildren.Length == 0 || xtraTabbedMdiManager1.CalcHitInfo(new Point(e.X, e.Y)).Page == null)
                {
                    prevClickTicks = 0;
                    return;
                }
                ClickTicks = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                // Two clicks less than 250 ms apart close the active child; e.g. clicks at 10000
                // ms and 10180 ms differ by 180, so the window closes, while 10000 and 10300
                // differ by 300 and it stays open.
                if (ClickTicks - prevClickTicks < 250 && this.ActiveMdiChild != null)
                {
                    this.ActiveMdiChild.Close();
                }
                this.prevClickTicks = ClickTicks;

            }
            else
            {
                if (this.MdiChildren.Length == 0)
                {
                    return;
                }

                // Vertical offset added to the click point before showing the menu; it starts at
                // 27 and grows for each visible bar.
                int controlYY = 27;

                System.Drawing.Point loc = this.Location;
                if (this.createBars.ToolBarInstanceObj.BarVisible)
                {
                    if (this.createBars.ToolBarInstanceObj.CurrentBar.VisibleLinks.Count > 0)
                    {
                        // Example: toolbar visible with links (+42) and main menu visible with
                        // links (+21) give 27 + 42 + 21 = 90, and the popup is shown at loc.Y +
                        // e.Y + 88.
                        controlYY += 42;
                    }
                    else
                    {
                        controlYY += 24;
                    }
                }
                if (this.createBars.MainMenuInstanceObj.BarVisible)
                {
                    if (this.createBars.MainMenuInstanceObj.CurrentBar.VisibleLinks.Count > 0)
                    {
                        controlYY += 21;
                    }
                    else
                    {
                        controlYY += 24;
                    }
                }

                this.pmMdiManage.PopupMenuObj.ShowPopup(new System.Drawing.Point(loc.X + e.X + 3, loc.Y + e.Y + controlYY - 2));

                IXtraTabPage page = xtraTabbedMdiManager1.CalcHitInfo(new Point(e.X, e.Y)).Page;
                // The page titled "主页面" and clicks off any tab get the close-this and
                // close-all-others items disabled, so that page cannot be closed from this menu.
                if (page == null || page.Text == "主页面")
                {
                    this.pmMdiManage.GetBarItem(PMMdiManage.Keys.关闭窗口.ToString()).Enabled = false;
                    this.pmMdiManage.GetBarItem(PMMdiManage.Keys.除此之外全部关闭.ToString()).Enabled = false;
                }
                else
                {
                    this.pmMdiManage.GetBarItem(PMMdiManage.Keys.关闭窗口.ToString()).Enabled = true;
                    this.pmMdiManage.GetBarItem(PMMdiManage.Keys.除此之外全部关闭.ToString()).Enabled = true;
                }
            }
        }

        //notify
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.SetFrmStates();
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After frmClose is set (failed start or 退出) the close goes ahead untouched.
            if (this.frmClose) return;
            if (this.MdiChildren.Length == 0)
            {
                // The close is cancelled only when no child windows are open; with children open
                // it proceeds. In both cases SetFrmStates toggles visibility, which hides a
                // visible window to the tray.
                e.Cancel = true;
            }
            this.SetFrmStates();
        }
        
        private void notifyIcon1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only non-left buttons open the tray menu; left double clicks are handled by
            // notifyIcon1_DoubleClick.
            if (e.Button == MouseButtons.Left)
            {
                return;
            }
            if (this.Visible)
            {
                // The same menu item serves as hide or show: its caption and icon (74 or 75)
                // follow whether the window is currently visible.
                this.pmNotify.GetBarItem(PMNotify.Keys.隐藏主窗体.ToString()).Caption = PMNotify.Keys.隐藏主窗体.ToString();
                this.pmNotify.GetBarItem(PMNotify.Keys.隐藏主窗体.ToString()).ImageIndex = 74;
            }
            else
            {
                this.pmNotify.GetBarItem(PMNotify.Keys.隐藏主窗体.ToString()).Caption = PMNotify.Keys.显示主窗体.ToString();
                this.pmNotify.GetBarItem(PMNotify.Keys.隐藏主窗体.ToString()).ImageIndex = 75;
            }

            Rectangle rect = Screen.GetWorkingArea(this);
            // The menu opens 238 pixels right of and 57 above the pointer; if that passes the
            // working-area width it opens 238 pixels left instead, e.g. pointer X 1800 on a
            // 1920-wide area gives 2038 > 1920, so X becomes 1562.
            int iPositionX = System.Windows.Forms.Control.MousePosition.X + 238;
            int iPositionY = System.Windows.Forms.Control.MousePosition.Y - 57;
            if (iPositionX > rect.Width)
            {
                iPositionX = System.Windows.Forms.Control.MousePosition.X - 238;
            }
            this.pmNotify.PopupMenuObj.ShowPopup(new System.Drawing.Point(iPositionX, iPositionY));
        }
        
        private void FrmMain_Activated(object sender, EventArgs e)
        {
            // The colour picker is a separate top-level form, not an MDI child, so it is brought
            // forward by hand.
            if (DEConfigs.Colorimpact != null)
            {
                DEConfigs.Colorimpact.Activate();
            }
        }

        //gridtask点击
        private void gridTask_DoubleClick(object sender, EventArgs e)
        {
            // Negative row handles mean no data row is focused, so there is no TasksRow to read.
            int rowHandler = this.gridView1.FocusedRowHandle;
            if (rowHandler < 0)
            {
                return;
            }
            TasksRow taskRow = (TasksRow)this.gridView1.GetDataRow(rowHandler);
            // Shows the task's description in the output panel again through Display; unlike
            // Output it adds no new task row.
            Display(taskRow.Description);
        }

        //配置方案更改了
        private void DESchemes_SchemeChanged(object sender, EventArgs e)
        {
            // On a scheme switch all children are closed and the workaround form and environment
            // variables are reset before the scheme menu is rebuilt and the UI is enabled or
            // disabled to match the new current scheme. A database failure opens the configuration
            // dialog on the current scheme so the connection can be fixed; any other failure
            // disables the workaround form and scheme-dependent items and is logged.
            try
            {
                DEUtility.CloseAll();
                if (DEConfigs.Workaround != null)
                {
                    DEConfigs.Workaround.ResetForm();
                }

                DEConfigs.ResetEnvironmentVariables();
                createBars.MainMenuInstanceObj.AddSchemes(DESchemes.SchemeList);
                if (DESchemes.CurrentScheme == null)
                {
                    OnDefaultSchemeChanged(false);
                }
                else
                {
                    // Items are re-enabled before BindData so the workaround form loads data only
                    // after the UI matches the new scheme.
                    OnDefaultSchemeChanged(true);
                    if (DEConfigs.Workaround != null)
                    {
                        DEConfigs.Workaround.BindData();
                    }
                }
            }
            catch (DbException)
            {
                Msgbox.Instance.Error("连接数据库失败。请打开当前配置方案，重新设置数据库连接字符串。","连接数据库失败");
                FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGSchemes);
                if (!frm.FrmClose)
                {
                    frm.OpenCurrentScheme();
                    frm.ShowDialog();
                    frm.Dispose();
                    frm = null;
                }
            }
            catch (Exception ex)   
            {
                Msgbox.Instance.Error("切换配置方案时发生错误：" + ex.Message,"切换配置方案时出错");
                if (DEConfigs.Workaround != null)
                {
                    DEConfigs.Workaround.Enabled = false;
                }
                OnDefaultSchemeChanged(false);
                LogManager.Log(this.GetType(),"切换配置方案时发生错误",ex);
            }
        }

        //插件更改了
        private void DEPlugins_PluginChanged(object sender, EventArgs e)
        {
            // Rebuilds the plugin menu from the current plugin list, with the same duplicate-ID
            // rule as in Initialize.
            SortedList<string, string> codeOtherList = new SortedList<string, string>();
            foreach (ParmPluginsinfo o in DEPlugins.CodeotherList)
            {
                codeOtherList.Add(o.ID, o.Name);
            }
            createBars.MainMenuInstanceObj.AddPlugins(codeOtherList);
        }

        #endregion 

        #endregion

        #region Frmmain菜单和工具栏操作实现

        #region 系统设置

        public void Open系统设置(bool closePrev)
        {
            // Opens the configuration dialog on the schemes page; the dialog is shown only if its
            // constructor did not set FrmClose, and is disposed either way.
            FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGSchemes);
            if (!frm.FrmClose)
            {
                frm.ShowDialog();
            }
            frm.Dispose();
            frm = null;
        }

        public void SetPaintStyle(string paintStyle)
        {
            try
            {
                // The style is stored in configuration first, then applied to the bars; any
                // failure is logged and reported without rethrowing.
                ConfigManager.PaintStyle = paintStyle;
                createBars.SetPaintStyle(paintStyle);
            }
            catch (Exception e)
            {
                LogManager.Log(this.GetType(),"更换系统界面时发生错误", e);
                Msgbox.Instance.Error("更换系统界面时发生错误。\n"+e.Message,"更换系统界面出错");
            } 
        }

        #endregion

        #region 窗口

        public void CloseActivedForm()
        {
            // Reaches the active child through DEConfigs.MdiParent, which Initialize set to this
            // form.
            DEConfigs.MdiParent.ActiveMdiChild.Close();
        }
        
        public void CloseAllForm()
        {
            DEUtility.CloseAll();
        }

        public void CloseAllWithoutCurrent()
        {
            DEUtility.CloseAllWithoutCurrent();
        }

        #endregion

        #region 数据

        public void Reload()
        {

        } 

        public void 退出()
        {
            // The no-argument form always asks for confirmation when child windows are open.
            退出(true);
        }

        public void 退出(bool confirm)
        {
            // A window hidden in the tray is restored first so the confirmation dialog has a
            // visible owner.
            if (!this.Visible)
            {
                this.Visible = true;
                this.ShowInTaskbar = true;
                this.WindowState = FormWindowState.Maximized;
                this.Activate();
            }
            if (confirm)
            {
                // The question is asked only when confirm is true and at least one child window is
                // open; any answer but Yes cancels the exit.
                if (this.MdiChildren.Length > 0)
                {
                    if (Msgbox.Instance.Question("你将要退出务系统,是否确定？","退出系统确定") != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }
            try   
            {
                this.Icon =Properties.Resources.DE_Close;
                this.Text = "正在退出...";
                this.notifyIcon1.Icon = this.Icon;
                this.notifyIcon1.Text = this.Text;
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
                // frmClose makes FrmMain_FormClosing let the close through, and hiding the tray
                // icon keeps it from lingering after Application.Exit.
                this.frmClose = true;
                this.notifyIcon1.Visible = false;
                Application.Exit();     
            }
            catch (Exception e)   
            {
                LogManager.Log(this.GetType(), "退出系统时发生错误", e);
                Msgbox.Instance.Error("退出系统时发生错误：" + e.ToString(),"退出系统时出错");
            }
        }

        #endregion

        #region 工具

        public void CreateNewProject()
        {
            // Only one workaround form is opened; if one is already open nothing else happens.
            bool formIsOpened = this.MdiChildIsOpen(typeof(FrmWorkaround), false, 0);     
            if (formIsOpened)
            {
                return;
            }    
            FrmWorkaround frmWorkaround = new FrmWorkaround();
            // DEConfigs.Workaround is set only after a successful open, so the debug and window
            // menu handlers below do nothing until then.
            if (!frmWorkaround.FrmClose)
            {
                this.OpenMdiChild(frmWorkaround);
                DEConfigs.Workaround =frmWorkaround;
            }
            else
            {
                // A database error during construction sends the user to the current scheme's
                // settings; the failed form is disposed in every failure case.
                if(frmWorkaround.DBException)
                {
                    FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGSchemes);
                    if (!frm.FrmClose)
                    {                   
                        frm.OpenCurrentScheme();
                        frm.ShowDialog();
                        frm.Dispose();
                        frm = null;
                    }
                }
                frmWorkaround.Dispose();
                frmWorkaround = null;
            }
        }

        #endregion 

        #region 帮助

        public void About()
        {
            FrmAbort frm = new FrmAbort();
            if (!frm.FrmClose)
            {
                frm.ShowDialog();
            }
            frm.Dispose();
            frm = null;
        }
    
        #endregion

        #endregion

        #region 很少调用的方法

        /// <summary>
        /// 打开存储过程平台
        /// </summary>
        /// <param name="closePrev">自动关闭其他存储的窗体</param>
        public void Open存储过程平台(bool closePrev)
        {
            // If a SQL manager window is already open, DEConfigs.SqlManager is pointed at that
            // instance and nothing new is created.
            bool formIsOpened = this.MdiChildIsOpen(typeof(FrmSQLManager), false, 0);
          
            if (formIsOpened)
            {
                foreach (Form frm in this.MdiChildren)
                {
                    AbstractMDIChildFrm mdiChild = (AbstractMDIChildFrm)frm;
                    if (mdiChild.GetType() == typeof(FrmSQLManager))
                    {
                        DEConfigs.SqlManager = (FrmSQLManager)mdiChild;
                        break;
                    }
                }
                return;
            }
            // Ensures the workaround form is open before the SQL manager is created.
            this.CreateNewProject();
            FrmSQLManager frmSQLManager = new FrmSQLManager();
            if (!frmSQLManager.FrmClose)
            {
                this.OpenMdiChild(frmSQLManager);
                DEConfigs.SqlManager = frmSQLManager;
            }
            else
            {
                frmSQLManager.Dispose();
                frmSQLManager = null;
            }
        }

        public void GenerateCode(List<string> spList, GenerateCodeModes gcMode)
        {
            // Simple mode generates from the given stored-procedure list; every other mode goes to
            // batch generation, where spList is not used.
            switch (gcMode)
            {
                case GenerateCodeModes.Simple:
                    this.GenerateCode_Simple(spList);
                    break;
                default:
                    this.GenerateCode_Batch(gcMode);
                    break;
            }
        }

        private void GenerateCode_Simple(List<string> spList)
        {

            // Nothing is generated while no table is selected; Tablename must not be null here.
            if (DEConfigs.Tablename.Trim().Length == 0)
            {
                return;
            }
            FrmGenerateCode frmGenerateCode = null;
            // Reuses the open generator window if there is one, otherwise opens a new one;
            // frmGenerateCode stays null if construction set FrmClose, and then no code is
            // generated.
            bool formIsOpened = this.MdiChildIsOpen(typeof(FrmGenerateCode), false, 0);

            if (formIsOpened)
            {
                foreach (Form frm in this.MdiChildren)
                {

                    AbstractMDIChildFrm mdiChild = (AbstractMDIChildFrm)frm;
                    if (mdiChild.GetType() == typeof(FrmGenerateCode))
                    {
                        frmGenerateCode = (FrmGenerateCode)mdiChild;
                        break;
                    }
                }
            }
            else
            {
                frmGenerateCode = new FrmGenerateCode();
                if (!frmGenerateCode.FrmClose)
                {
                    this.OpenMdiChild(frmGenerateCode);
                }
                else
                {
                    frmGenerateCode.Dispose();
                    frmGenerateCode = null;
                }
            }

            if (frmGenerateCode != null)
            {
                frmGenerateCode.GenerateCode(spList);
            }
        }

        private void GenerateCode_Batch(GenerateCodeModes gcMode)
        {
            FrmGenerateCodeBatch frmGenerateCodeBatch = null;
            // Same reuse-or-create rule as GenerateCode_Simple, then the batch window is bound to
            // the current table and mode.
            bool formIsOpened = this.MdiChildIsOpen(typeof(FrmGenerateCodeBatch), false, 0);

            if (formIsOpened)
            {
                foreach (Form frm in this.MdiChildren)
                {

                    AbstractMDIChildFrm mdiChild = (AbstractMDIChildFrm)frm;
                    if (mdiChild.GetType() == typeof(FrmGenerateCodeBatch))
                    {
                        frmGenerateCodeBatch = (FrmGenerateCodeBatch)mdiChild;
                        break;
                    }
                }
            }
            else
            {
                frmGenerateCodeBatch = new FrmGenerateCodeBatch();
                if (!frmGenerateCodeBatch.FrmClose)
                {
                    this.OpenMdiChild(frmGenerateCodeBatch);
                }
                else
                {
                    frmGenerateCodeBatch.Dispose();
                    frmGenerateCodeBatch = null;
                }
            }

            if (frmGenerateCodeBatch != null)
            {
                frmGenerateCodeBatch.BindDBTables(DEConfigs.Tablename, gcMode);
            }
        }

        /// <summary>
        /// 打开查询分析器
        /// </summary>
        /// <param name="closePrev">自动关闭先前的窗体</param>
        public void Open查询分析器(bool closePrev, string procedureID, string procedure, string tsqlContent)
        {
            // Reuse rule: with a non-empty procedureID an analyser whose ProcedureID matches after
            // trimming and lower-casing is activated, so "SP_Orders " matches "sp_orders". With an
            // empty procedureID the first analyser found gets tsqlContent as its SQL text and is
            // activated.
            foreach (Form frm in this.MdiChildren)
            {
                if (frm is FrmIsqlw)
                {
                    if (procedureID.Trim().Length > 0)
                    {
                        if (((FrmIsqlw)frm).ProcedureID.Trim().ToLower() == procedureID.Trim().ToLower())
                        {
                            frm.Activate();
                            return;
                        }
                    }
                    else
                    {
                        ((FrmIsqlw)frm).SQLText = tsqlContent;
                        frm.Activate();
                        return;
                    }
                }
            }
            // No match means a new analyser is opened, after making sure the workaround form is
            // open; DEConfigs.Isqlw then points at it.
            this.CreateNewProject();
            FrmIsqlw frmSQLAnalyser = new FrmIsqlw(procedure, procedureID, tsqlContent);
            if (!frmSQLAnalyser.FrmClose)
            {
                this.OpenMdiChild(frmSQLAnalyser);
                DEConfigs.Isqlw = frmSQLAnalyser;
            }
            else
            {
                frmSQLAnalyser.Dispose();
                frmSQLAnalyser = null;
            }
        }

        /// <summary>
        /// 载入代码
        /// </summary>
        /// <param name="closePrev">自动关闭先前的窗体</param>
        public void Open载入代码(bool closePrev)
        {
            // Same guard and reuse-or-create rule as GenerateCode_Simple; here the generator
            // window loads saved code instead of generating it.
            if (DEConfigs.Tablename.Trim().Length == 0)
            {
                return;
            }

            FrmGenerateCode frmGenerateCode = null;
            bool formIsOpened = this.MdiChildIsOpen(typeof(FrmGenerateCode), false, 0);

            if (formIsOpened)
            {
                foreach (Form frm in this.MdiChildren)
                {
                    AbstractMDIChildFrm mdiChild = (AbstractMDIChildFrm)frm;
                    if (mdiChild.GetType() == typeof(FrmGenerateCode))
                    {
                        frmGenerateCode = (FrmGenerateCode)mdiChild;
                        break;
                    }
                }
            }
            else
            {
                frmGenerateCode = new FrmGenerateCode();
                if (!frmGenerateCode.FrmClose)
                {
                    this.OpenMdiChild(frmGenerateCode);
                }
                else
                {
                    frmGenerateCode.Dispose();
                    frmGenerateCode = null;
                }
            }

            if (frmGenerateCode != null)
            {
                frmGenerateCode.LoadCodes();
            }
        }

        public void Open写入工程(bool closePrev)
        {
            // Acts only when a generator window is already open; otherwise the call does nothing.
            bool formIsOpened = this.MdiChildIsOpen(typeof(FrmGenerateCode), false, 0);
            if (formIsOpened)
            {
                foreach (Form frm in this.MdiChildren)
                {
                    AbstractMDIChildFrm mdiChild = (AbstractMDIChildFrm)frm;
                    if (mdiChild.GetType() == typeof(FrmGenerateCode))
                    {
                        FrmGenerateCode frmGenerateCode =(FrmGenerateCode) mdiChild;
                        frmGenerateCode.SaveCodes();
                        break;
                    }
                }
            }
        }

        public void ExportDocument(string table)
        {
            // One export window at a time: an open one is activated and the table argument is
            // ignored.
            foreach (Form frm in DEConfigs.MdiParent.MdiChildren)
            {
                AbstractMDIChildFrm child = (AbstractMDIChildFrm)frm;
                if (child is FrmExportDocument)
                {
                    child.Activate();
                    return;
                }
            }
            FrmExportDocument childFrm = new FrmExportDocument(table);
            if (!childFrm.FrmClose)
            {
                this.OpenMdiChild(childFrm);
            }
            else
            {
                childFrm.Dispose();
                childFrm = null;
            }
        }

        public void OpenSQLCollector()
        {
            // One SQL collector window at a time; an open one is just activated.
            foreach (Form frm in DEConfigs.MdiParent.MdiChildren)
            {
                AbstractMDIChildFrm child = (AbstractMDIChildFrm)frm;
                if (child is FrmSQLCollector)
                {
                    child.Activate();
                    return;
                }
            }
            FrmSQLCollector childFrm = new FrmSQLCollector();
            if (!childFrm.FrmClose)
            {
                this.OpenMdiChild(childFrm);
            }
            else
            {
                childFrm.Dispose();
                childFrm = null;
            }
        }

        #region 创建和修改存储过程

        public void CreateProcedure(bool closePrev, SPTypes spType, string tablename, string tableID)
        {
            foreach (Form frm in this.MdiChildren)
            {
                // A window is reused when its table matches DEConfigs.Tablename (trimmed,
                // case-insensitive) and its procedure type is the same; the tablename parameter is
                // used only to build a new window.
                if (frm is FrmProcedure && ((FrmProcedure)frm).CurrentTablename.Trim().ToLower() == DEConfigs.Tablename.Trim().ToLower() && ((FrmProcedure)frm).SPType == spType )
                {
                    frm.Activate();
                    return;
                }
            }
            FrmProcedure childFrmEdit = new FrmProcedure(spType, tablename, tableID);
            if (!childFrmEdit.FrmClose)
            {
                this.OpenMdiChild(childFrmEdit);
            }
            else
            {
                childFrmEdit.Dispose();
                childFrmEdit = null;
            }
        }

        public void ModifyProcedure(bool closePrev, string procedureName, string tablename, string tableID)
        {
            foreach (Form frm in this.MdiChildren)
            {
                // Reused when both the current table and the procedure name match after trimming
                // and lower-casing; otherwise a new editor opens for procedureName.
                if (frm is FrmProcedure && ((FrmProcedure)frm).CurrentTablename.Trim().ToLower()== DEConfigs.Tablename.Trim().ToLower() && ((FrmProcedure)frm).ProcedureName.Trim().ToLower() == procedureName.Trim().ToLower())
                {
                    frm.Activate();
                    return;
                }
            }
            FrmProcedure childFrmEdit = new FrmProcedure(procedureName, tablename, tableID);
            if (!childFrmEdit.FrmClose)
            {
                this.OpenMdiChild(childFrmEdit);
            }
            else
            {
                childFrmEdit.Dispose();
                childFrmEdit = null;
            }
        }

        #endregion

        #region 创建辅助窗口

        public void TableDesign(string table, bool closePrev)
        {
            // One table-design window per table name, compared after trimming and lower-casing.
            foreach (Form frm in DEConfigs.MdiParent.MdiChildren)
            {
                AbstractMDIChildFrm child =(AbstractMDIChildFrm) frm;
                if (child is FrmTableDesign && ((FrmTableDesign)child).Table.Trim().ToLower() == table.Trim().ToLower())
                {
                    child.Activate();
                    return;
                }
            }
            FrmTableDesign childFrm = new FrmTableDesign(table);
            if (!childFrm.FrmClose)
            {
                this.OpenMdiChild(childFrm);
            }
            else
            {
                childFrm.Dispose();
                childFrm = null;
            }
        }

        public void DataView(string table, bool closePrev)
        {
            // An empty or whitespace table name opens nothing; otherwise one viewer per table,
            // compared case-insensitively.
            if (table.Trim().Length == 0)
            {
                return;
            }
            foreach (Form frm in DEConfigs.MdiParent.MdiChildren)
            {
                AbstractMDIChildFrm child = (AbstractMDIChildFrm)frm;
                if (child is FrmDataViwer && ((FrmDataViwer)child).Table.Trim().ToLower() == table.Trim().ToLower())
                {
                    child.Activate();
                    return;
                }
            }
            FrmDataViwer childFrm = new FrmDataViwer(table);
            if (!childFrm.FrmClose)
            {
                this.OpenMdiChild(childFrm);
            }
            else
            {
                childFrm.Dispose();
                childFrm = null;
            }
        }

        #endregion

        #region 打开方案和颜色吸取器

        public void OpenScheme(string name)
        {
            // The chosen scheme becomes the default and is saved before the workaround form is
            // opened for it.
            DESchemes.SetDefault(name);
            ConfigManager.SaveDESchemes();
            CreateNewProject();
        }

        public void ColorPick()
        {
            // One colour picker instance is kept in DEConfigs.Colorimpact; later calls restart it
            // instead of creating another.
            if (DEConfigs.Colorimpact != null)
            {
                DEConfigs.Colorimpact.Start();
            }
            else
            {
                FrmColorimpact frmColorimpact = new FrmColorimpact();
                if (!frmColorimpact.FrmClose)
                {
                    frmColorimpact.Show();
                    DEConfigs.Colorimpact = frmColorimpact;
                }
            }
        }

        #endregion

        #region 管理器

        public void PluginManager()
        {
            // Opens the configuration dialog on the plugins page, with the same FrmClose and
            // dispose rule as Open系统设置.
            FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGPlugins);
            if (!frm.FrmClose)
            {
                frm.ShowDialog();
            }
            frm.Dispose();
            frm = null;   
        }

        #endregion

        #region 执行插件

        public void ExecPlugin(string plugID)
        {
            ICodeOther codeOtherPlugIn = null;
            ParmPluginsinfo plugInfo = null;

            // The plugin must be present both in the configured plugin list and as a creatable
            // instance; either lookup returning null reports the same error and stops.
            plugInfo = DEPlugins.GetCodeOtherPluginInfo(plugID);   
            if (plugInfo == null)
            {
                Msgbox.Instance.Error("未能创建该插件实例。该插件不存在或被删除，请打开插件管理重新安装！","未能创建该插件实例");
                return;
            }
            codeOtherPlugIn = Pelbevex.DE.BLL.PluginManager.GetPlugIn_CodeOther(plugID);            
            if (codeOtherPlugIn == null)
            {
                Msgbox.Instance.Error("未能创建该插件实例。该插件不存在或被删除，请打开插件管理重新安装！","未能创建该插件实例");
                return;
            }
            // The plugin runs inside the generator window, reused or created with the same rule as
            // GenerateCode_Simple.
            FrmGenerateCode frmGenerateCode = null;
            bool formIsOpened = this.MdiChildIsOpen(typeof(FrmGenerateCode), false, 0);
            if (formIsOpened)
            {
                foreach (Form frm in this.MdiChildren)
                {
                    AbstractMDIChildFrm mdiChild = (AbstractMDIChildFrm)frm;
                    if (mdiChild.GetType() == typeof(FrmGenerateCode))
                    {
                        frmGenerateCode = (FrmGenerateCode)mdiChild;
                        break;
                    }
                }
            }
            else
            {
                frmGenerateCode = new FrmGenerateCode();
                if (!frmGenerateCode.FrmClose)
                {
                    this.OpenMdiChild(frmGenerateCode);
                }
                else
                {
                    frmGenerateCode.Dispose();
                    frmGenerateCode = null;
                }
            }
            if (frmGenerateCode != null)
            {
                frmGenerateCode.GenerateCodeOther(codeOtherPlugIn, plugInfo);
            }
        }
        
        #endregion

        #endregion

        #region 菜单和工具栏处发的事件

        #region 调试菜单

        public void 创建表()
        {
            // Each debug command is forwarded to the workaround form and is a no-op while none is
            // open.
            if (DEConfigs.Workaround != null)
            {
                DEConfigs.Workaround.CreateTable();
            }   
        }

        public void 清空数据库日志()
        {
            if (DEConfigs.Workaround != null)
            {
                DEConfigs.Workaround.清空数据库日志();
            }
        }

        public void 收缩数据库()
        {
            if (DEConfigs.Workaround != null)
            {
                DEConfigs.Workaround.收缩数据库();
            }
        }

        public void 从存储过程创建代码()
        {
            if (DEConfigs.Workaround != null)
            {
                DEConfigs.Workaround.为当前存储过程创建代码();
            }  
        }

        #endregion
   
        #region 窗口菜单

        public void 所有存储过程()
        {
            // Window-menu commands also need the workaround form and do nothing without it.
            if (DEConfigs.Workaround != null)
            {
                DEConfigs.Workaround.获取所有存储过程();
            }
        }

        public void 搜索存储过程()
        {
            if (DEConfigs.Workaround != null)
            {
                DEConfigs.Workaround.SearchProcedure();
            }             
        }

        public void ShowOrHiddleForm()
        {
            // Toggles between hidden in the tray and shown maximized, the same as double-clicking
            // the tray icon.
            this.SetFrmStates();
        }

        #endregion

        #region 帮助菜单

        public void HelpCenter()
        {
            // Opens a page of the help file beside the executable as a compiled-help URL in an
            // in-app browser tab; OpenWebBrowser reuses a tab already showing the same URL.
            string _link = "mk:@MSITStore:" + Application.StartupPath + "/HELPS.CHM::/Index.htm";
            this.OpenWebBrowser(_link, "帮助中心", 82);
        }

        public void SoftUpgrade()
        {
            SmartUpdate(UpgraderModes.安静模式);
        }

        public void OpenUpgraderForm()
        {
            FrmConfig frm = new FrmConfig(FrmConfig.ActiveObjects.NBGConfigs);
            if (!frm.FrmClose)
            {
                frm.OpenUpgraderForm();
                frm.ShowDialog();
            }
            frm.Dispose();
            frm = null;
        }

        public void ContactAuthor()
        {
            string _link = "mk:@MSITStore:" + Application.StartupPath + "/HELPS.CHM::/Htmls/ContactAuthor.htm";
            OpenWebBrowser(_link, "联系作者", 83);
        }

        public void Recommend()
        {
            // Builds a mailto link with subject and body and hands it to the shell, so the default
            // mail client opens a prefilled message.
            string _link = "mailto:xxx@xxx.com?subject=向你推荐一款好的.net开发工具";
            _link += "&body=.net项目开发工具是一款为.net开发设计的工具软件。它内建SQL创建与管理，代码生成(仿Petshop分层架构)，开放式的开发框架及其它辅助功能。";
            _link += ".net项目开发工具绿色免费、功能强大，提供多种界面风格，欢迎使用。作者：Pelbevex；博客：(开发者博客)http://author-blog.example；邮箱：author@mail.example。";
            API.ShellExecute(IntPtr.Zero, new StringBuilder("Open"), new StringBuilder(_link), new StringBuilder(string.Empty), new StringBuilder(string.Empty), 1);
        }

        public void LatestAbout()
        {
            string _link = "http://author-blog.example/archive/2007/06/07/774503.html";
            OpenWebBrowser(_link, "最新动态", 92);
        }

        #endregion
 
        public  void SetMenuBarItemEnabled(string tag, bool enabled)
        {
            // The tag must name an existing main-menu item; GetBarItem's result is used directly.
            this.createBars.MainMenuInstanceObj.GetBarItem(tag).Enabled = enabled;
        }

        public  void SetToolBarBarItemEnabled(string tag, bool enabled)
        {
            this.createBars.ToolBarInstanceObj.GetBarItem(tag).Enabled = enabled;
        }

        #endregion

        #region 线程与其他方法

        #region 循环线程

        private string dictate = String.Empty;
        private int SPACE_UPDATE = 1800;
        private int SPACE_ROUND = 1000;
        /// <summary>
        /// Each round runs the update checks and then sleeps SPACE_ROUND milliseconds.
        /// UpdateUpgrader.Update runs on rounds 0, 1800, 3600 and so on; in separated upgrade mode
        /// SmartUpdate runs 15 rounds later (15, 1815, ...), so with one-second rounds the checks
        /// repeat about every 30 minutes.
        /// </summary>
        private void RoundThreadStart()
        {
            while (true)
            {
                #region 自动更新

                if (roundCount % SPACE_UPDATE == 0)
                {
                    UpdateUpgrader.Update();
                }

                if (ConfigManager.UpgraderMode == UpgraderModes.分离模式)
                {
                    if (roundCount % SPACE_UPDATE == 15)
                    {
                        SmartUpdate(UpgraderModes.分离模式);
                    }
                }
                #endregion

                Thread.Sleep(SPACE_ROUND);
                roundCount++;
            }
        }

        #endregion

        #region 其他方法

        private void SetBarItemEnabled(string key,bool enabled)
        {
            // Keys are FrmmainToolBar.Keys names turned into strings; this helper touches only the
            // toolbar, not the main menu.
            this.createBars.ToolBarInstanceObj.GetBarItem(key).Enabled = enabled;
        }

        //默认配置方案已经更改
        public void OnDefaultSchemeChanged(bool enabled)
        {
            // These five toolbar items depend only on a scheme being current and follow enabled
            // both ways.
            SetBarItemEnabled(FrmmainToolBar.Keys.查询分析器.ToString(),enabled);
            SetBarItemEnabled(FrmmainToolBar.Keys.导出文档.ToString(),enabled);
            SetBarItemEnabled(FrmmainToolBar.Keys.新建工程.ToString(),enabled);
            SetBarItemEnabled(FrmmainToolBar.Keys.SQL收藏.ToString(),enabled);
            SetBarItemEnabled(FrmmainToolBar.Keys.生成代码.ToString(),enabled);
            // Code-loading, stored-procedure and write-to-solution items are only ever disabled
            // here; enabling the first two is left to OnDefaultDataTableChanged once a table is
            // selected.
            if (!enabled)
            {
                SetBarItemEnabled(FrmmainToolBar.Keys.载入代码.ToString(),enabled);
                SetBarItemEnabled(FrmmainToolBar.Keys.存储过程.ToString(), enabled);
                SetBarItemEnabled(FrmmainToolBar.Keys.写入解决方案.ToString(), enabled);

            }
            // Disables or enables the main-menu item tagged "T" and every plugin menu item, whose
            // tags are the plugin IDs.
            SetMenuBarItemEnabled("T", enabled);
            foreach (ParmPluginsinfo _plugin in DEPlugins.CodeotherList)
            {
                DEConfigs.MdiParent.SetMenuBarItemEnabled(_plugin.ID, enabled);
            }
            //上下文菜单
            this.pmMdiManage.Enabled = enabled;

            //子窗体启用或不启用
            foreach (Form frm in this.MdiChildren)
            {
                frm.Enabled = enabled;
            }

            if (enabled)
            {
                // With enabled true a current scheme is required, since its Name is read without a
                // null check.
                this.Text = DESchemes.CurrentScheme.Name + " -- " + ConfigManager.Caption + "(" + ConfigManager.Version + ")";
            }
            else
            {
                this.Text = "没有任何默认的配置方案 -- " + ConfigManager.Caption + "(" + ConfigManager.Version + ")";
            }
            this.notifyIcon1.Text = this.Text;
        }

        //默认配置方案的当前表格已经更改
        public void OnDefaultDataTableChanged(bool enabled)
        {
            // Turns the code-loading and stored-procedure toolbar items on or off as the current
            // table of the default scheme changes.
            SetBarItemEnabled(FrmmainToolBar.Keys.载入代码.ToString(),enabled);
            SetBarItemEnabled(FrmmainToolBar.Keys.存储过程.ToString(),enabled);
        }

        public void OpenWebBrowser(string url, string caption, int imageIndex)
        {
            // One browser tab per URL, compared after trimming and lower-casing; a match is
            // activated instead of reloaded.
            foreach (Form frm in this.MdiChildren)
            {
                if (frm is FrmWebBrowser && ((FrmWebBrowser)frm).Url.Trim().ToLower() == url.Trim().ToLower())
                {
                    frm.Activate();
                    return;
                }
            }
            FrmWebBrowser frmWebBrowser = new FrmWebBrowser(url, caption, imageIndex);
            if (!frmWebBrowser.FrmClose)
            {
                this.OpenMdiChild(frmWebBrowser);
            }
            else
            {
                frmWebBrowser.Dispose();
                frmWebBrowser = null;
            }
        }

        #endregion

        #region IMain

        /// <summary>
        /// Toggles the window: a visible one is minimized, removed from the taskbar and hidden with
        /// a tray notification; a hidden one is shown maximized and activated.
        /// </summary>
        private void SetFrmStates()
        {
            if (this.Visible)
            {
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
                this.Visible = false;
                TaskNotify.Instance.Show(string.Empty);
            }
            else
            {
                this.Visible = true;
                this.ShowInTaskbar = true;
                this.WindowState = FormWindowState.Maximized;
                this.Activate();
            }
        }

        #region ApplicationUpdate触发的处理

        private void ExecDictate()
        {
            // Runs on the UI thread through Invoke from DefWndProc. A blank command is ignored;
            // any other command first brings the window to the front.
            if (this.dictate.Trim().Length == 0)
            {
                return;
            }
            this.Visible = true;
            this.ShowInTaskbar = true;
            this.WindowState = FormWindowState.Maximized;
            this.Activate();
            // An update request must contain Keys_ApplicationUpdate and a '|' after the first
            // character; the text after the first '|' is the sender's window handle as a decimal
            // integer. For example "<key>|1234" yields orders[1] = "1234" and a reply to handle
            // 1234.
            if (this.dictate.IndexOf(DEConfigs.Keys_ApplicationUpdate) >= 0 && this.dictate.IndexOf("|") > 0)
            {
                char splitChar = '|';
                string[] orders = this.dictate.Split(splitChar);
                IntPtr caller = (IntPtr)Convert.ToInt32(orders[1]);

                if (DialogResult.Yes == Msgbox.Instance.Question("应用程序发现服务器上有新的版本，是否马上升级？", "升级确认"))
                {
                    // Accepting sends the Yes reply to the sender and exits without a second
                    // confirmation; declining only sends the No reply.
                    APIUtility.SendMessages(caller, DEConfigs.Keys_ApplicationUpdate_Reply_Yes);

                    this.退出(false);
                }
                else
                {
                    APIUtility.SendMessages(caller, DEConfigs.Keys_ApplicationUpdate_Reply_No);
                }
            }
        }
        #endregion

        #region SmartUpdate触发的处理

        public void SmartUpdate(UpgraderModes modes)
        {
            string filename = Application.StartupPath + "/SmartUp.exe";
            // Nothing happens if the updater executable is not beside the application.
            if (!File.Exists(filename))
            {
                return;
            }
            // RoundThreadStart calls this from the background thread, and the window handle must
            // be read on the UI thread, so the call re-enters itself there through Invoke.
            if (this.InvokeRequired)
            {
                //循环线程调用：主窗体的句柄在界面线程中读取
                this.Invoke(new MethodInvoker(delegate { SmartUpdate(modes); }));
                return;
            }
            // Command line: window handle, the mode as an integer, the caption in quotes and the
            // executable name, each separated by two spaces.
            Process.Start(filename, this.Handle.ToString() +//传入参数1
                "  " + Convert.ToInt32(modes).ToString() +//传入参数2
                "  \"" + ConfigManager.Caption + "\"" +//传入参数3
                "  DEAdjuvant.exe");
        }

        #endregion

        #region 输出信息
        public void Output(string outputString, int imageIndex,string taskTitle)
        {
            // Blank output is ignored entirely: nothing is displayed and no task row is added.
            if (outputString.Trim().Length == 0)
            {
                return;
            }
            this.Display(outputString);
            this.Record(imageIndex,taskTitle,outputString);
            // Image index 1 gives green text and any other index red, so the colour follows the
            // same index shown in the task grid's icon column.
            if (imageIndex == 1)
            {
                this.txtOutput.ForeColor = Color.Green;
            }
            else
            {
                this.txtOutput.ForeColor = Color.Red;
            }
        }

        public void Display(string outputString)
        {
            // Replaces the memo's whole content with a header and the new text, so only the latest
            // output is shown; the output panel is then brought into view.
            this.txtOutput.Text = Environment.NewLine;
            this.txtOutput.Text += "操作输出：";
            this.txtOutput.Text += Environment.NewLine;
            this.txtOutput.Text += "-----------------------------------------------------------------------------------------";
            this.txtOutput.Text += Environment.NewLine;
            this.txtOutput.Text += outputString;
            this.dpOutput.Show();

            // Moves the caret to the end of the text.
            this.txtOutput.SelectionStart = this.txtOutput.Text.Length;
        }

        public void Record(int imageIndex, string taskTitle, string taskDescription)
        {
            // Adds a task row stamped with the current time; AcceptChanges marks it unchanged so
            // the table holds no pending changes.
            TasksRow r = this.dataTasks.TableTasksDataEntity.NewRow();
            r.Imageindex = imageIndex;
            r.Description = taskDescription;
            r.Title = taskTitle;
            r.DateHandle = DateTime.Now;
            this.dataTasks.TableTasksDataEntity.Rows.Add(r);
            this.dataTasks.AcceptChanges();
        }

        public void ClearRecords()
        {
            // Marks every row deleted, and the final AcceptChanges removes them from the table.
            foreach (TasksRow r in this.dataTasks.TableTasksDataEntity.Rows)
            {
                r.Delete();
            }
            this.dataTasks.AcceptChanges();
        }

        #endregion

        /// <summary>
        /// Exposes the tab manager to IMain callers.
        /// </summary>
        public XtraTabbedMdiManager XtraTabbedMdiManager1
        {
            get
            {
                return xtraTabbedMdiManager1;
            }
        }

        public FrmmainStateBar StateBar
        {
            get
            {
                // The state bar belongs to createBars, so this is valid only after Initialize has
                // created it.
                return this.createBars.StateBarInstanceObj;
            }
        }

        #endregion

        #endregion
    }
}
