namespace Pelbevex.DE.Components
{
    partial class UCSchemeManager
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btSave = new DevExpress.XtraEditors.SimpleButton();
            this.pccPath = new DevExpress.XtraEditors.PopupContainerControl();
            this.gcPath = new DevExpress.XtraEditors.GroupControl();
            this.comCodeSQLScript = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pccNamingRules = new DevExpress.XtraEditors.PopupContainerControl();
            this.gcNamingRules = new DevExpress.XtraEditors.GroupControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.popupContainerEdit2 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.pccNamespace = new DevExpress.XtraEditors.PopupContainerControl();
            this.gcNamespace = new DevExpress.XtraEditors.GroupControl();
            this.gcOptions = new DevExpress.XtraEditors.GroupControl();
            this.popupContainerEdit3 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.comCodeProgramme = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.comDataaccess = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkApply = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.chkTagPrefix = new DevExpress.XtraEditors.CheckEdit();
            this.txtTagPrefix = new DevExpress.XtraEditors.TextEdit();
            this.lblTagPrefix = new System.Windows.Forms.Label();
            this.chkBLLAbstract = new DevExpress.XtraEditors.CheckEdit();
            this.txtCommonNamespace = new DevExpress.XtraEditors.TextEdit();
            this.chkEnableCaching = new DevExpress.XtraEditors.CheckEdit();
            this.lblCaching = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btDelete = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.gcDBConnection = new DevExpress.XtraEditors.GroupControl();
            this.txtDBConnstring = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btDBConnection = new DevExpress.XtraEditors.SimpleButton();
            this.label5 = new System.Windows.Forms.Label();
            this.gcScheme = new DevExpress.XtraEditors.GroupControl();
            this.gcPlugin = new DevExpress.XtraEditors.GroupControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pccPath)).BeginInit();
            this.pccPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comCodeSQLScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccNamingRules)).BeginInit();
            this.pccNamingRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcNamingRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccNamespace)).BeginInit();
            this.pccNamespace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcNamespace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOptions)).BeginInit();
            this.gcOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comCodeProgramme.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comDataaccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApply.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTagPrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTagPrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBLLAbstract.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCommonNamespace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableCaching.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDBConnection)).BeginInit();
            this.gcDBConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDBConnstring.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcScheme)).BeginInit();
            this.gcScheme.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPlugin)).BeginInit();
            this.gcPlugin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btSave
            // 
            this.btSave.Location = new System.Drawing.Point(10, 593);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(119, 23);
            this.btSave.TabIndex = 15;
            this.btSave.Text = "保存";
            // 
            // pccPath
            // 
            this.pccPath.AutoSize = true;
            this.pccPath.Controls.Add(this.gcPath);
            this.pccPath.Location = new System.Drawing.Point(1, 665);
            this.pccPath.Name = "pccPath";
            this.pccPath.Size = new System.Drawing.Size(225, 58);
            this.pccPath.TabIndex = 102;
            this.pccPath.Text = "popupContainerControl1";
            // 
            // gcPath
            // 
            this.gcPath.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcPath.AppearanceCaption.Options.UseFont = true;
            this.gcPath.AutoSize = true;
            this.gcPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcPath.Location = new System.Drawing.Point(0, 0);
            this.gcPath.Name = "gcPath";
            this.gcPath.Size = new System.Drawing.Size(225, 58);
            this.gcPath.TabIndex = 0;
            this.gcPath.Text = " 代码写入路径 ";
            // 
            // comCodeSQLScript
            // 
            this.comCodeSQLScript.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comCodeSQLScript.Location = new System.Drawing.Point(11, 93);
            this.comCodeSQLScript.Name = "comCodeSQLScript";
            this.comCodeSQLScript.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comCodeSQLScript.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comCodeSQLScript.Size = new System.Drawing.Size(545, 23);
            this.comCodeSQLScript.TabIndex = 5;
            // 
            // pccNamingRules
            // 
            this.pccNamingRules.AutoSize = true;
            this.pccNamingRules.Controls.Add(this.gcNamingRules);
            this.pccNamingRules.Location = new System.Drawing.Point(253, 655);
            this.pccNamingRules.Name = "pccNamingRules";
            this.pccNamingRules.Size = new System.Drawing.Size(225, 58);
            this.pccNamingRules.TabIndex = 102;
            this.pccNamingRules.Text = "popupContainerControl1";
            // 
            // gcNamingRules
            // 
            this.gcNamingRules.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcNamingRules.AppearanceCaption.Options.UseFont = true;
            this.gcNamingRules.AutoSize = true;
            this.gcNamingRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcNamingRules.Location = new System.Drawing.Point(0, 0);
            this.gcNamingRules.Name = "gcNamingRules";
            this.gcNamingRules.Size = new System.Drawing.Size(225, 58);
            this.gcNamingRules.TabIndex = 0;
            this.gcNamingRules.Text = " 类命名规则 ";
            // 
            // panelControl2
            // 
            this.panelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl2.Location = new System.Drawing.Point(2, 584);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(680, 2);
            this.panelControl2.TabIndex = 103;
            this.panelControl2.Text = "panelControl2";
            // 
            // popupContainerEdit2
            // 
            this.popupContainerEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.popupContainerEdit2.EditValue = "代码写入路径";
            this.popupContainerEdit2.Location = new System.Drawing.Point(443, 31);
            this.popupContainerEdit2.Name = "popupContainerEdit2";
            this.popupContainerEdit2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.popupContainerEdit2.Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
            this.popupContainerEdit2.Properties.Appearance.Options.UseFont = true;
            this.popupContainerEdit2.Properties.Appearance.Options.UseForeColor = true;
            this.popupContainerEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit2.Properties.CloseOnLostFocus = false;
            this.popupContainerEdit2.Properties.CloseOnOuterMouseClick = false;
            this.popupContainerEdit2.Properties.HideSelection = false;
            this.popupContainerEdit2.Properties.PopupControl = this.pccPath;
            this.popupContainerEdit2.Size = new System.Drawing.Size(200, 23);
            this.popupContainerEdit2.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(11, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 14);
            this.label3.TabIndex = 1;
            this.label3.Text = "生成SQL代码：";
            // 
            // pccNamespace
            // 
            this.pccNamespace.AutoSize = true;
            this.pccNamespace.Controls.Add(this.gcNamespace);
            this.pccNamespace.Location = new System.Drawing.Point(1, 655);
            this.pccNamespace.Name = "pccNamespace";
            this.pccNamespace.Size = new System.Drawing.Size(225, 58);
            this.pccNamespace.TabIndex = 102;
            this.pccNamespace.Text = "popupContainerControl1";
            // 
            // gcNamespace
            // 
            this.gcNamespace.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcNamespace.AppearanceCaption.Options.UseFont = true;
            this.gcNamespace.AutoSize = true;
            this.gcNamespace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcNamespace.Location = new System.Drawing.Point(0, 0);
            this.gcNamespace.Name = "gcNamespace";
            this.gcNamespace.Size = new System.Drawing.Size(225, 58);
            this.gcNamespace.TabIndex = 0;
            this.gcNamespace.Text = " 命名空间 ";
            // 
            // gcOptions
            // 
            this.gcOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gcOptions.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcOptions.AppearanceCaption.Options.UseFont = true;
            this.gcOptions.Controls.Add(this.popupContainerEdit3);
            this.gcOptions.Controls.Add(this.popupContainerEdit2);
            this.gcOptions.Controls.Add(this.popupContainerEdit1);
            this.gcOptions.Location = new System.Drawing.Point(11, 442);
            this.gcOptions.Name = "gcOptions";
            this.gcOptions.Size = new System.Drawing.Size(668, 63);
            this.gcOptions.TabIndex = 11;
            this.gcOptions.Text = " 命名空间 | 类命名规则  | 代码写入路径 ";
            // 
            // popupContainerEdit3
            // 
            this.popupContainerEdit3.EditValue = "类命名规则";
            this.popupContainerEdit3.Location = new System.Drawing.Point(227, 31);
            this.popupContainerEdit3.Name = "popupContainerEdit3";
            this.popupContainerEdit3.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.popupContainerEdit3.Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
            this.popupContainerEdit3.Properties.Appearance.Options.UseFont = true;
            this.popupContainerEdit3.Properties.Appearance.Options.UseForeColor = true;
            this.popupContainerEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit3.Properties.CloseOnLostFocus = false;
            this.popupContainerEdit3.Properties.CloseOnOuterMouseClick = false;
            this.popupContainerEdit3.Properties.HideSelection = false;
            this.popupContainerEdit3.Properties.PopupControl = this.pccNamingRules;
            this.popupContainerEdit3.Size = new System.Drawing.Size(200, 23);
            this.popupContainerEdit3.TabIndex = 7;
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.EditValue = "命名空间";
            this.popupContainerEdit1.Location = new System.Drawing.Point(11, 31);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.popupContainerEdit1.Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
            this.popupContainerEdit1.Properties.Appearance.Options.UseFont = true;
            this.popupContainerEdit1.Properties.Appearance.Options.UseForeColor = true;
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Properties.CloseOnLostFocus = false;
            this.popupContainerEdit1.Properties.CloseOnOuterMouseClick = false;
            this.popupContainerEdit1.Properties.HideSelection = false;
            this.popupContainerEdit1.Properties.PopupControl = this.pccNamespace;
            this.popupContainerEdit1.Size = new System.Drawing.Size(200, 23);
            this.popupContainerEdit1.TabIndex = 6;
            // 
            // comCodeProgramme
            // 
            this.comCodeProgramme.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comCodeProgramme.Location = new System.Drawing.Point(11, 142);
            this.comCodeProgramme.Name = "comCodeProgramme";
            this.comCodeProgramme.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comCodeProgramme.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comCodeProgramme.Size = new System.Drawing.Size(545, 23);
            this.comCodeProgramme.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(11, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(111, 14);
            this.label6.TabIndex = 1;
            this.label6.Text = "生成主程序代码：";
            // 
            // comDataaccess
            // 
            this.comDataaccess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comDataaccess.Location = new System.Drawing.Point(11, 44);
            this.comDataaccess.Name = "comDataaccess";
            this.comDataaccess.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comDataaccess.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comDataaccess.Size = new System.Drawing.Size(546, 23);
            this.comDataaccess.TabIndex = 3;
            // 
            // chkApply
            // 
            this.chkApply.Location = new System.Drawing.Point(219, 595);
            this.chkApply.Name = "chkApply";
            this.chkApply.Properties.Caption = "应用当前方案";
            this.chkApply.Size = new System.Drawing.Size(105, 19);
            this.chkApply.TabIndex = 10;
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.checkEdit2);
            this.groupControl1.Controls.Add(this.chkTagPrefix);
            this.groupControl1.Controls.Add(this.txtTagPrefix);
            this.groupControl1.Controls.Add(this.lblTagPrefix);
            this.groupControl1.Controls.Add(this.chkBLLAbstract);
            this.groupControl1.Controls.Add(this.txtCommonNamespace);
            this.groupControl1.Controls.Add(this.chkEnableCaching);
            this.groupControl1.Controls.Add(this.lblCaching);
            this.groupControl1.Location = new System.Drawing.Point(10, 345);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(669, 89);
            this.groupControl1.TabIndex = 104;
            this.groupControl1.Text = " 生成主程序代码的插件选项 ";
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(-254, 76);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "抽象业务逻辑";
            this.checkEdit2.Size = new System.Drawing.Size(360, 19);
            this.checkEdit2.TabIndex = 0;
            // 
            // chkTagPrefix
            // 
            this.chkTagPrefix.Location = new System.Drawing.Point(11, 60);
            this.chkTagPrefix.Name = "chkTagPrefix";
            this.chkTagPrefix.Properties.Caption = "生成代码时剔除表名前缀";
            this.chkTagPrefix.Size = new System.Drawing.Size(154, 19);
            this.chkTagPrefix.TabIndex = 0;
            // 
            // txtTagPrefix
            // 
            this.txtTagPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTagPrefix.EditValue = "";
            this.txtTagPrefix.Location = new System.Drawing.Point(168, 57);
            this.txtTagPrefix.Name = "txtTagPrefix";
            this.txtTagPrefix.Properties.MaxLength = 50;
            this.txtTagPrefix.Size = new System.Drawing.Size(349, 23);
            this.txtTagPrefix.TabIndex = 1;
            this.txtTagPrefix.Visible = false;
            // 
            // lblTagPrefix
            // 
            this.lblTagPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTagPrefix.AutoSize = true;
            this.lblTagPrefix.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblTagPrefix.Location = new System.Drawing.Point(522, 62);
            this.lblTagPrefix.Name = "lblTagPrefix";
            this.lblTagPrefix.Size = new System.Drawing.Size(118, 14);
            this.lblTagPrefix.TabIndex = 1;
            this.lblTagPrefix.Text = "(多个前缀以|号分隔)";
            this.lblTagPrefix.Visible = false;
            // 
            // chkBLLAbstract
            // 
            this.chkBLLAbstract.Location = new System.Drawing.Point(10, 29);
            this.chkBLLAbstract.Name = "chkBLLAbstract";
            this.chkBLLAbstract.Properties.Caption = "抽象业务逻辑";
            this.chkBLLAbstract.Size = new System.Drawing.Size(95, 19);
            this.chkBLLAbstract.TabIndex = 0;
            // 
            // txtCommonNamespace
            // 
            this.txtCommonNamespace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCommonNamespace.EditValue = "Pelbevex.DE.Common";
            this.txtCommonNamespace.Location = new System.Drawing.Point(381, 27);
            this.txtCommonNamespace.Name = "txtCommonNamespace";
            this.txtCommonNamespace.Properties.MaxLength = 50;
            this.txtCommonNamespace.Size = new System.Drawing.Size(262, 23);
            this.txtCommonNamespace.TabIndex = 1;
            // 
            // chkEnableCaching
            // 
            this.chkEnableCaching.Location = new System.Drawing.Point(110, 29);
            this.chkEnableCaching.Name = "chkEnableCaching";
            this.chkEnableCaching.Properties.Caption = "启用数据缓存(b/s)";
            this.chkEnableCaching.Size = new System.Drawing.Size(122, 19);
            this.chkEnableCaching.TabIndex = 10;
            // 
            // lblCaching
            // 
            this.lblCaching.AutoSize = true;
            this.lblCaching.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblCaching.Location = new System.Drawing.Point(257, 31);
            this.lblCaching.Name = "lblCaching";
            this.lblCaching.Size = new System.Drawing.Size(127, 14);
            this.lblCaching.TabIndex = 1;
            this.lblCaching.Text = "Common层命名空间：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(11, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "数据访问：";
            // 
            // btDelete
            // 
            this.btDelete.Location = new System.Drawing.Point(138, 593);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(75, 23);
            this.btDelete.TabIndex = 17;
            this.btDelete.Text = "删除";
            this.btDelete.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(11, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "方案名称：";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(11, 90);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(546, 46);
            this.txtDescription.TabIndex = 2;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(11, 43);
            this.txtName.Name = "txtName";
            this.txtName.Properties.MaxLength = 100;
            this.txtName.Size = new System.Drawing.Size(405, 23);
            this.txtName.TabIndex = 1;
            // 
            // gcDBConnection
            // 
            this.gcDBConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gcDBConnection.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcDBConnection.AppearanceCaption.Options.UseFont = true;
            this.gcDBConnection.Controls.Add(this.txtDBConnstring);
            this.gcDBConnection.Controls.Add(this.btDBConnection);
            this.gcDBConnection.Location = new System.Drawing.Point(10, 513);
            this.gcDBConnection.Name = "gcDBConnection";
            this.gcDBConnection.Size = new System.Drawing.Size(669, 63);
            this.gcDBConnection.TabIndex = 104;
            this.gcDBConnection.Text = " 数据库连接";
            // 
            // txtDBConnstring
            // 
            this.txtDBConnstring.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDBConnstring.Location = new System.Drawing.Point(11, 32);
            this.txtDBConnstring.Name = "txtDBConnstring";
            this.txtDBConnstring.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtDBConnstring.Properties.Items.AddRange(new object[] {
            "packet size=4096;integrated security=SSPI;data source=PELBEVEX\\SQLEXPRESS;persist s" +
                "ecurity info=False;initial catalog=Test",
            "User id=sa;password=<password>;initial catalog=Test;data source=PELBEVEX"});
            this.txtDBConnstring.Size = new System.Drawing.Size(519, 23);
            this.txtDBConnstring.TabIndex = 10;
            // 
            // btDBConnection
            // 
            this.btDBConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDBConnection.Location = new System.Drawing.Point(536, 30);
            this.btDBConnection.Name = "btDBConnection";
            this.btDBConnection.Size = new System.Drawing.Size(107, 23);
            this.btDBConnection.TabIndex = 9;
            this.btDBConnection.Text = " 测试连接 ";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(11, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 14);
            this.label5.TabIndex = 3;
            this.label5.Text = "备注：";
            // 
            // gcScheme
            // 
            this.gcScheme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gcScheme.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcScheme.AppearanceCaption.Options.UseFont = true;
            this.gcScheme.AppearanceCaption.Options.UseImage = true;
            this.gcScheme.Controls.Add(this.txtDescription);
            this.gcScheme.Controls.Add(this.txtName);
            this.gcScheme.Controls.Add(this.label5);
            this.gcScheme.Controls.Add(this.label1);
            this.gcScheme.Location = new System.Drawing.Point(9, 9);
            this.gcScheme.Name = "gcScheme";
            this.gcScheme.Size = new System.Drawing.Size(670, 146);
            this.gcScheme.TabIndex = 14;
            this.gcScheme.Text = " 方案信息  ";
            // 
            // gcPlugin
            // 
            this.gcPlugin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gcPlugin.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcPlugin.AppearanceCaption.Options.UseFont = true;
            this.gcPlugin.Controls.Add(this.comCodeSQLScript);
            this.gcPlugin.Controls.Add(this.label3);
            this.gcPlugin.Controls.Add(this.comCodeProgramme);
            this.gcPlugin.Controls.Add(this.label6);
            this.gcPlugin.Controls.Add(this.comDataaccess);
            this.gcPlugin.Controls.Add(this.label2);
            this.gcPlugin.Location = new System.Drawing.Point(9, 160);
            this.gcPlugin.Name = "gcPlugin";
            this.gcPlugin.Size = new System.Drawing.Size(670, 179);
            this.gcPlugin.TabIndex = 13;
            this.gcPlugin.Text = " 插件选择";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btDelete);
            this.panelControl1.Controls.Add(this.chkApply);
            this.panelControl1.Controls.Add(this.groupControl1);
            this.panelControl1.Controls.Add(this.gcDBConnection);
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Controls.Add(this.btSave);
            this.panelControl1.Controls.Add(this.pccPath);
            this.panelControl1.Controls.Add(this.pccNamingRules);
            this.panelControl1.Controls.Add(this.pccNamespace);
            this.panelControl1.Controls.Add(this.gcOptions);
            this.panelControl1.Controls.Add(this.gcScheme);
            this.panelControl1.Controls.Add(this.gcPlugin);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(691, 625);
            this.panelControl1.TabIndex = 1;
            this.panelControl1.Text = "panelControl1";
            // 
            // UCSchemeManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Name = "UCSchemeManager";
            this.Size = new System.Drawing.Size(691, 625);
            ((System.ComponentModel.ISupportInitialize)(this.pccPath)).EndInit();
            this.pccPath.ResumeLayout(false);
            this.pccPath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comCodeSQLScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccNamingRules)).EndInit();
            this.pccNamingRules.ResumeLayout(false);
            this.pccNamingRules.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcNamingRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccNamespace)).EndInit();
            this.pccNamespace.ResumeLayout(false);
            this.pccNamespace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcNamespace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOptions)).EndInit();
            this.gcOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comCodeProgramme.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comDataaccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApply.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTagPrefix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTagPrefix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBLLAbstract.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCommonNamespace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableCaching.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDBConnection)).EndInit();
            this.gcDBConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDBConnstring.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcScheme)).EndInit();
            this.gcScheme.ResumeLayout(false);
            this.gcScheme.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPlugin)).EndInit();
            this.gcPlugin.ResumeLayout(false);
            this.gcPlugin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btSave;
        private DevExpress.XtraEditors.PopupContainerControl pccPath;
        private DevExpress.XtraEditors.GroupControl gcPath;
        private DevExpress.XtraEditors.ComboBoxEdit comCodeSQLScript;
        private DevExpress.XtraEditors.PopupContainerControl pccNamingRules;
        private DevExpress.XtraEditors.GroupControl gcNamingRules;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit2;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.PopupContainerControl pccNamespace;
        private DevExpress.XtraEditors.GroupControl gcNamespace;
        private DevExpress.XtraEditors.GroupControl gcOptions;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit3;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comCodeProgramme;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.ComboBoxEdit comDataaccess;
        private DevExpress.XtraEditors.CheckEdit chkApply;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.CheckEdit chkTagPrefix;
        private DevExpress.XtraEditors.TextEdit txtTagPrefix;
        private System.Windows.Forms.Label lblTagPrefix;
        private DevExpress.XtraEditors.CheckEdit chkBLLAbstract;
        private DevExpress.XtraEditors.TextEdit txtCommonNamespace;
        private DevExpress.XtraEditors.CheckEdit chkEnableCaching;
        private System.Windows.Forms.Label lblCaching;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SimpleButton btDelete;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.GroupControl gcDBConnection;
        private DevExpress.XtraEditors.ComboBoxEdit txtDBConnstring;
        private DevExpress.XtraEditors.SimpleButton btDBConnection;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.GroupControl gcScheme;
        private DevExpress.XtraEditors.GroupControl gcPlugin;
        private DevExpress.XtraEditors.PanelControl panelControl1;

    }
}
