namespace Pelbevex.DE.DEAdjuvant
{
    partial class FrmConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfig));
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgConfigs = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiUpgrader = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgSchemes = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiCreatenew = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgPlugins = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiDataaccess = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCodeProgramme = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCodeSqlscript = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCodeOther = new DevExpress.XtraNavBar.NavBarItem();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panRightBottom = new DevExpress.XtraEditors.PanelControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.panUsercontrols = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRightBottom)).BeginInit();
            this.panRightBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panUsercontrols)).BeginInit();
            this.SuspendLayout();
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.nbgConfigs;
            this.navBarControl1.AllowDrop = false;
            this.navBarControl1.AllowSelectedLink = true;
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgSchemes,
            this.nbgPlugins,
            this.nbgConfigs});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiDataaccess,
            this.nbiCodeProgramme,
            this.nbiCodeSqlscript,
            this.nbiCodeOther,
            this.nbiCreatenew,
            this.nbiUpgrader});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navBarControl1.Size = new System.Drawing.Size(232, 467);
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "navBarControl1";
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.SkinNavigationPaneViewInfoRegistrator();
            this.navBarControl1.ActiveGroupChanged += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.navBarControl1_ActiveGroupChanged);
            // 
            // nbgConfigs
            // 
            this.nbgConfigs.Caption = " + 系统设置 + ";
            this.nbgConfigs.Expanded = true;
            this.nbgConfigs.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiUpgrader)});
            this.nbgConfigs.Name = "nbgConfigs";
            this.nbgConfigs.SelectedLinkIndex = 0;
            // 
            // nbiUpgrader
            // 
            this.nbiUpgrader.Caption = "升级配置";
            this.nbiUpgrader.Name = "nbiUpgrader";
            this.nbiUpgrader.SmallImageIndex = 84;
            // 
            // nbgSchemes
            // 
            this.nbgSchemes.Caption = " + 解决方案 + ";
            this.nbgSchemes.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCreatenew)});
            this.nbgSchemes.Name = "nbgSchemes";
            // 
            // nbiCreatenew
            // 
            this.nbiCreatenew.Caption = "创建一个新方案";
            this.nbiCreatenew.Name = "nbiCreatenew";
            this.nbiCreatenew.SmallImageIndex = 9;
            // 
            // nbgPlugins
            // 
            this.nbgPlugins.Caption = " + 插件管理 + ";
            this.nbgPlugins.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiDataaccess),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCodeProgramme),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCodeSqlscript),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCodeOther)});
            this.nbgPlugins.Name = "nbgPlugins";
            // 
            // nbiDataaccess
            // 
            this.nbiDataaccess.Caption = "数据访问";
            this.nbiDataaccess.Name = "nbiDataaccess";
            this.nbiDataaccess.SmallImageIndex = 72;
            // 
            // nbiCodeProgramme
            // 
            this.nbiCodeProgramme.Caption = "生成程序代码";
            this.nbiCodeProgramme.Name = "nbiCodeProgramme";
            this.nbiCodeProgramme.SmallImageIndex = 11;
            // 
            // nbiCodeSqlscript
            // 
            this.nbiCodeSqlscript.Caption = "生成SQL脚本";
            this.nbiCodeSqlscript.Name = "nbiCodeSqlscript";
            this.nbiCodeSqlscript.SmallImageIndex = 71;
            // 
            // nbiCodeOther
            // 
            this.nbiCodeOther.Caption = "生成其它代码";
            this.nbiCodeOther.Name = "nbiCodeOther";
            this.nbiCodeOther.SmallImageIndex = 73;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(232, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(4, 467);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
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
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btCancel.Appearance.Options.UseFont = true;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(393, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(136, 45);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "退 出";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // panRightBottom
            // 
            this.panRightBottom.Controls.Add(this.btCancel);
            this.panRightBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panRightBottom.Location = new System.Drawing.Point(236, 407);
            this.panRightBottom.Name = "panRightBottom";
            this.panRightBottom.Size = new System.Drawing.Size(538, 60);
            this.panRightBottom.TabIndex = 8;
            this.panRightBottom.Text = "panelControl1";
            // 
            // splitterControl2
            // 
            this.splitterControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterControl2.Location = new System.Drawing.Point(236, 403);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(538, 4);
            this.splitterControl2.TabIndex = 9;
            this.splitterControl2.TabStop = false;
            // 
            // panUsercontrols
            // 
            this.panUsercontrols.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.panUsercontrols.AppearanceCaption.Options.UseFont = true;
            this.panUsercontrols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panUsercontrols.Location = new System.Drawing.Point(236, 0);
            this.panUsercontrols.Name = "panUsercontrols";
            this.panUsercontrols.Size = new System.Drawing.Size(538, 403);
            this.panUsercontrols.TabIndex = 10;
            this.panUsercontrols.Text = " -- 系统配置 -- ";
            // 
            // FrmConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(774, 467);
            this.Controls.Add(this.panUsercontrols);
            this.Controls.Add(this.splitterControl2);
            this.Controls.Add(this.panRightBottom);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.navBarControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmConfig";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRightBottom)).EndInit();
            this.panRightBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panUsercontrols)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup nbgPlugins;
        private DevExpress.XtraNavBar.NavBarGroup nbgSchemes;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraNavBar.NavBarGroup nbgConfigs;
        private DevExpress.XtraNavBar.NavBarItem nbiDataaccess;
        private DevExpress.XtraNavBar.NavBarItem nbiCodeProgramme;
        private DevExpress.XtraNavBar.NavBarItem nbiCodeSqlscript;
        private DevExpress.XtraNavBar.NavBarItem nbiCodeOther;
        private DevExpress.XtraNavBar.NavBarItem nbiCreatenew;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.GroupControl panUsercontrols;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        private DevExpress.XtraEditors.PanelControl panRightBottom;
        private DevExpress.XtraEditors.SimpleButton btCancel;
        private DevExpress.XtraNavBar.NavBarItem nbiUpgrader;
    }
}
