/*
 * Provides the editor panel for one code-generation scheme: it creates a new scheme when
 * constructed with null, or edits the scheme it is given. Plugin lists fill three combo boxes.
 * Choosing a main-program plugin builds three groups of editors at runtime, one row per item that
 * plugin generates: namespace, class naming rule and output folder. Two check boxes also rebuild
 * those groups. Save validates the form, assembles a fresh Scheme from the controls and stores it
 * through DESchemes and ConfigManager. Save and Delete both raise SchemeChanged, and ActionMode
 * tells listeners which of the two happened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Pelbevex.DE.Common;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.Factory;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.Resources;
using DevExpress.XtraEditors.Repository;

namespace Pelbevex.DE.Components
{
    public partial class UCSchemeManager : System.Windows.Forms.UserControl
    {
        #region 全局变量成员
        /// <summary>
        /// Vertical pitch in pixels between rows of the generated editors. Row i has its label at
        /// i*42+23 and its editor at i*42+40 (i*42+42 in the path group), so row 2 uses y=107 and
        /// y=124.
        /// </summary>
        const int SPACE_CONTROL_HEIGHT = 42;
        /// <summary>
        /// Null means the form is creating a new scheme. Otherwise it is the stored scheme that
        /// supplies initial values and the per-caption dictionaries that Save carries forward.
        /// </summary>
        private Scheme currentScheme = null;
        /// <summary>
        /// Set by OnSchemeChanged just before the event is raised, so it holds the reason for the
        /// most recent SchemeChanged.
        /// </summary>
        private ActionModes actionMode = ActionModes.Modified;
        #endregion

        #region 全局属性
        /// <summary>
        /// The scheme passed to the constructor. Saving builds a new Scheme object and does not
        /// replace this reference.
        /// </summary>
        public Scheme CurrentScheme
        {
            get { return currentScheme; }
        }
        /// <summary>
        /// ActionMode
        /// </summary>
        public ActionModes ActionMode
        {
            get { return actionMode; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UCSchemeManager(Scheme currentScheme)
        {
            // Any failure while building the designer layout or loading the scheme is shown and
            // logged, but not rethrown, so the caller still gets an instance that may be only
            // partly set up.
            try
            {
                this.currentScheme = currentScheme;
                InitializeComponent();
                Initialize();
            }
            catch (Exception ex)
            {
                // The scheme name is added to the message only when a scheme was supplied. With a
                // null scheme the general text is used.
                string msgStr = string.Empty;
                if (currentScheme != null)
                {
                    msgStr = "载入配置方案「" + currentScheme.Name + "」时发生错误";
                }
                else
                {
                    msgStr = "载入配置方案时发生错误";
                }
                Msgbox.Instance.Error(msgStr + ex.Message, "载入配置方案时出错");
                LogManager.Log(this.GetType(), "载入配置方案时出错", ex);
            }
        }
        #endregion

        #region 方案修改事件定义
        /// <summary>
        /// Values that ActionMode can take when SchemeChanged fires.
        /// </summary>
        public enum ActionModes
        {
            /// <summary>
            /// 保存方案修改
            /// </summary>
            Modified = 0,
            /// <summary>
            /// 当前方案被移除
            /// </summary>
            Remove = 1

        }

        /// <summary>
        /// Raised after a successful save (Modified) or delete (Remove). Read ActionMode inside the
        /// handler to tell them apart.
        /// </summary>
        public event EventHandler SchemeChanged;

        private void OnSchemeChanged(ActionModes actionMode)
        {
            // The mode is stored before the handlers run, so any subscriber that reads ActionMode
            // sees the current reason and not the previous one.
            this.actionMode = actionMode;
            if (SchemeChanged != null)
            {
                SchemeChanged(this, new EventArgs());
            }
        }
        #endregion

        #region 窗体加载初始化
        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void Initialize()
        {
            // Button icons are taken by fixed index from the shared 16-pixel image list.
            this.btSave.Image = Imgs.Instance.ImageList16.Images[8];
            this.btDBConnection.Image = Imgs.Instance.ImageList16.Images[14];
            this.btDelete.Image = Imgs.Instance.ImageList16.Images[31];
            // Combo items are filled before any handler is attached, so filling them cannot start
            // a rebuild of the generated editors.
            LoadPlugins();
            // Handlers must be attached before GetCurrentSchemeInfos runs. Setting
            // comCodeProgramme.SelectedIndex there is what builds the namespace, path and
            // naming-rule editors for an existing scheme.
            comCodeProgramme.SelectedIndexChanged += new EventHandler(comCodeProgramme_SelectedIndexChanged);
            btSave.Click += new EventHandler(btSave_Click);
            btDelete.Click += new EventHandler(btDelete_Click);
            btDBConnection.Click += new EventHandler(btDBConnection_Click);

            chkEnableCaching.CheckStateChanged += new EventHandler(chkEnableCaching_CheckStateChanged);
            chkBLLAbstract.CheckStateChanged += new EventHandler(chkBLLAbstract_CheckStateChanged);

            chkTagPrefix.CheckStateChanged += new EventHandler(chkTagPrefix_CheckStateChanged);
            // The caption is set on the control's Text; a container that hosts this control may
            // use it.
            if (currentScheme == null)//如果当前方案为空，则为创建新方案
            {
                this.Text = "创建新方案";
            }
            else//为方案编辑
            {
                this.Text = "方案--" + currentScheme.Name;
                GetCurrentSchemeInfos();
            }


        }


        /// <summary>
        /// 加载插件
        /// </summary>
        private void LoadPlugins()
        {
            // Each list adds ParmPluginsinfo objects directly as combo items, so SelectedItem can
            // later be cast back to read ID, AssemblyName and FullClassName.
            foreach (ParmPluginsinfo info in DEPlugins.DataaccessList)
            {
                this.comDataaccess.Properties.Items.Add(info);
            }

            foreach (ParmPluginsinfo info in DEPlugins.CodeprogrammeList)
            {
                this.comCodeProgramme.Properties.Items.Add(info);
            }

            foreach (ParmPluginsinfo info in DEPlugins.CodesqlscriptList)
            {
                this.comCodeSQLScript.Properties.Items.Add(info);
            }
        }


        /// <summary>
        /// 初始化TextBox的值
        /// </summary>
        private void GetCurrentSchemeInfos()
        {
            // Copies the stored scheme into the static controls. It also selects the matching
            // plugins, and the main-program selection triggers the dynamic rebuild.
            if (currentScheme == null)
                return;

            // Delete is offered only when an existing scheme is being edited. For a new scheme the
            // button stays hidden, as set in the designer.
            btDelete.Visible = true;
            this.txtName.Text = currentScheme.Name.Trim();
            this.txtDescription.Text = currentScheme.Remark_Description;
            // This raises chkEnableCaching_CheckStateChanged. At this point no main-program plugin
            // is selected, so any rebuild it asks for returns at once on a null SelectedItem.
            this.chkEnableCaching.Checked = currentScheme.EnableCaching;
            if (currentScheme.EnableCaching)
            {
                this.lblCaching.Visible = true;
                this.txtCommonNamespace.Visible = true;
            }
            this.txtCommonNamespace.Text = currentScheme.CommonNamespace;
            this.chkBLLAbstract.Checked = currentScheme.BLLAbstract;
            // A non-blank stored prefix turns the option on and shows its editor and hint label. A
            // blank one leaves the check box in its designer state and the editor hidden.
            if (currentScheme.TableTagPrefix.Trim().Length > 0)
            {
                this.chkTagPrefix.Checked = true;
                this.txtTagPrefix.Text = currentScheme.TableTagPrefix.Trim();
                this.txtTagPrefix.Visible = true;
                this.lblTagPrefix.Visible = true;
            }
            // Plugins are matched by trimmed ID. If no item matches, the combo stays at index -1,
            // and ValidateInput later asks the user to pick a plugin.
            for (int i = 0; i < this.comDataaccess.Properties.Items.Count; i++)
            {
                ParmPluginsinfo info = (ParmPluginsinfo)this.comDataaccess.Properties.Items[i];
                if (info.ID.Trim() == currentScheme.Handlers_DataAccess_PluginsID.Trim())
                {
                    this.comDataaccess.SelectedIndex = i;
                    break;
                }
            }

            // Selecting here fires comCodeProgramme_SelectedIndexChanged, which builds all three
            // dynamic editor groups from the stored scheme's values.
            for (int i = 0; i < this.comCodeProgramme.Properties.Items.Count; i++)
            {
                ParmPluginsinfo info = (ParmPluginsinfo)this.comCodeProgramme.Properties.Items[i];
                if (info.ID.Trim() == currentScheme.Handlers_CodeProgramme_PluginsID.Trim())
                {
                    this.comCodeProgramme.SelectedIndex = i;
                    break;
                }
            }

            for (int i = 0; i < this.comCodeSQLScript.Properties.Items.Count; i++)
            {
                ParmPluginsinfo info = (ParmPluginsinfo)this.comCodeSQLScript.Properties.Items[i];
                if (info.ID.Trim() == currentScheme.Handlers_CodeSQLScript_PluginsID.Trim())
                {
                    this.comCodeSQLScript.SelectedIndex = i;
                    break;
                }
            }

            // The stored string is shown even when it is blank. It is added to the drop-down list
            // only when it has text, next to the two entries defined in the designer.
            this.txtDBConnstring.Text = currentScheme.DataBase_ConnectionString;

            if (currentScheme.DataBase_ConnectionString.Trim().Length > 0)
            {
                this.txtDBConnstring.Properties.Items.Add(currentScheme.DataBase_ConnectionString);
            }

            // Preloads the option that asks Save to make this scheme the applied one.
            this.chkApply.Checked = currentScheme.IsDefault;
        }
        #endregion

        #region 创建方案内置命名空间输入控件的方法
        /// <summary>
        /// 重建前释放容器中动态创建的控件，以及标签的粗体字体
        /// </summary>
        private static void DisposeControls(System.Windows.Forms.Control parent)
        {
            // The loop runs backwards because disposing a child control removes it from its
            // parent's Controls collection. Counting down keeps the remaining indices valid.
            for (int n = parent.Controls.Count - 1; n >= 0; n--)
            {
                System.Windows.Forms.Control c = parent.Controls[n];
                // The font is read before Dispose. Labels receive their own bold Font in the
                // CreateControls_* methods, and that Font is released here together with the
                // label.
                System.Drawing.Font font = c.Font;
                c.Dispose();
                if (c is System.Windows.Forms.Label) font.Dispose();
            }
        }

        private void CreateControls_NamespaceValue(List<string> captionList, List<string> valueList)
        {
            // Nothing is changed when either list is null or empty. The previous editors then stay
            // in place.
            if (captionList == null || valueList == null || captionList.Count == 0 || valueList.Count == 0)
            { return; }
            // Old editors are disposed before new ones are built, so each plugin switch or option
            // change starts from an empty group.
            DisposeControls(gcNamespace);
            gcNamespace.Controls.Clear();
            TextEdit txtEditName = null;
            RadioGroup rg = null;
            // Entries of valueList are read by the same index as captionList. valueList therefore
            // needs at least as many items as captionList has.
            int width = 250;
            int i = 0;
            int len;
            foreach (string key in captionList)
            {
                len = i * SPACE_CONTROL_HEIGHT + 23;
                System.Windows.Forms.Label lbClassname = new System.Windows.Forms.Label();
                gcNamespace.Controls.Add(lbClassname);
                lbClassname.BorderStyle = System.Windows.Forms.BorderStyle.None;
                lbClassname.Location = new System.Drawing.Point(5, len);
                lbClassname.Text = key + "：";
                lbClassname.Size = new System.Drawing.Size(200, 14);
                lbClassname.AutoSize = true;
                // A new bold Font is created from the label's inherited font. DisposeControls
                // later releases it when the group is rebuilt.
                lbClassname.Font = new System.Drawing.Font(lbClassname.Font.FontFamily, lbClassname.Font.Size, System.Drawing.FontStyle.Bold);
                len = i * SPACE_CONTROL_HEIGHT + 40;
                txtEditName = new TextEdit();
                txtEditName.Location = new System.Drawing.Point(5, len);
                txtEditName.Size = new System.Drawing.Size(width, 21);
                txtEditName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                // The Tag keeps the caption. Save uses it as the dictionary key when it writes
                // this editor's text into scheme.NamespaceList.
                txtEditName.Tag = key;
                txtEditName.Name = "txt_classname_" + i.ToString();
                txtEditName.Text = valueList[i];
                gcNamespace.Controls.Add(txtEditName);

                rg = new RadioGroup();
                rg.Location = new System.Drawing.Point(260, len);
                rg.Size = new System.Drawing.Size(265, 24);
                // The radio group stores its editor's Name, which is unique by row index.
                // rgNamespace_SelectedIndexChanged uses it to find the editor to change.
                rg.Tag = txtEditName.Name;
                rg.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
                rg.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                rg.Properties.Items.Add(new RadioGroupItem(0, "固定名称"));
                rg.Properties.Items.Add(new RadioGroupItem(1, "前缀.<数据库>.后缀"));
                rg.SelectedIndex = 0;
                // Fixed-name mode accepts 3 to 30 letters, digits, underscores or dots.
                txtEditName.Properties.Mask.EditMask = "[0-9a-zA-Z_\\.]{3,30}";
                // A value that contains the <数据库> marker starts in template mode. For example,
                // "Pelbevex.<数据库>.DAL" selects option 1 and the mask that allows up to 20
                // characters on each side of the marker.
                if (valueList[i].IndexOf("<数据库>") >= 0)
                {
                    rg.SelectedIndex = 1;
                    txtEditName.Properties.Mask.EditMask = "[0-9a-zA-Z\\.]{0,20}\\.*<数据库>\\.*[0-9a-zA-Z_\\.]{0,20}";
                }
                rg.SelectedIndexChanged += new EventHandler(rgNamespace_SelectedIndexChanged);
                gcNamespace.Controls.Add(rg);
                i++;
            }

        }

        void rgNamespace_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioGroup rgg = (RadioGroup)sender;
            TextEdit txtEditName = null;
            foreach (System.Windows.Forms.Control item in this.gcNamespace.Controls)
            {
                // Only TextEdit children are checked, so the Label and RadioGroup in the same
                // group can never be matched by name.
                if (item is TextEdit && item.Name == rgg.Tag.ToString().Trim())
                {
                    txtEditName = (TextEdit)item;
                    break;
                }
            }
            if (txtEditName == null)
            { return; }
            // The text is cleared first because a value typed under one mask usually does not fit
            // the other. For example, a fixed name has no <数据库> marker.
            txtEditName.Text = string.Empty;
            // The choice is made by the Value of the selected RadioGroupItem (0 or 1), not by its
            // position in the list.
            if (Convert.ToInt32(rgg.Properties.Items[rgg.SelectedIndex].Value) == 0)
            {
                txtEditName.Properties.Mask.EditMask = "[0-9a-zA-Z_\\.]{3,30}";
            }
            else
            {
                txtEditName.Properties.Mask.EditMask = "[0-9a-zA-Z\\.]{0,20}\\.*<数据库>\\.*[0-9a-zA-Z_\\.]{0,20}";
            }
        }
        #endregion

        #region 创建方案内置存储路径输入控件的方法
        private void CreateControls_SavePathValue(List<string> captionList, List<string> valueList)
        {
            // Same guard as the namespace builder: null or empty lists leave the current path
            // editors untouched.
            if (captionList == null || valueList == null || captionList.Count == 0 || valueList.Count == 0)
            { return; }
            int i = 0;
            DisposeControls(gcPath);
            gcPath.Controls.Clear();
            TextEdit txtEditName = null;
            SimpleButton btOpenfolder = null;
            int width = 450;
            int len;
            foreach (string key in captionList)
            {
                len = i * SPACE_CONTROL_HEIGHT + 23;
                System.Windows.Forms.Label lbClassname = new System.Windows.Forms.Label();
                gcPath.Controls.Add(lbClassname);
                lbClassname.AutoSize = true;
                lbClassname.BorderStyle = System.Windows.Forms.BorderStyle.None;
                lbClassname.Location = new System.Drawing.Point(5, len);
                lbClassname.Text = key + "：";
                lbClassname.Size = new System.Drawing.Size(200, 14);
                lbClassname.Font = new System.Drawing.Font(lbClassname.Font.FontFamily, lbClassname.Font.Size, System.Drawing.FontStyle.Bold);
                // Path rows place the editor 2 pixels lower than the other groups do (offset 42
                // instead of 40).
                len = i * SPACE_CONTROL_HEIGHT + 42;
                txtEditName = new TextEdit();
                txtEditName.Location = new System.Drawing.Point(5, len);
                txtEditName.Size = new System.Drawing.Size(width, 21);
                txtEditName.Text =valueList[i];
                txtEditName.Name = "txtPath_" + i.ToString();
                // The caption in Tag is the key under which Save writes this path and the label
                // that ValidateInput shows in its error text.
                txtEditName.Tag = key;
                gcPath.Controls.Add(txtEditName);
                btOpenfolder = new SimpleButton();
                btOpenfolder.Location = new System.Drawing.Point(461, len);
                btOpenfolder.Size = new System.Drawing.Size(49, 23);
                btOpenfolder.Text = "选择";
                // The button stores the Name of its row's editor, so one shared Click handler can
                // tell which path to update.
                btOpenfolder.Tag = txtEditName.Name;
                btOpenfolder.Click += new EventHandler(btOpenfolder_Click);
                gcPath.Controls.Add(btOpenfolder);
                i++;
            }
        }
        private void btOpenfolder_Click(object sender, EventArgs e)
        {
            SimpleButton sb = (SimpleButton)sender;
            // The editor is found by comparing trimmed control names inside gcPath with the Name
            // stored in the button's Tag.
            string name = sb.Tag.ToString().Trim();
            TextEdit txtname = null;
            foreach (System.Windows.Forms.Control item in this.gcPath.Controls)
            {
                if (item.Name.Trim() == name)
                {
                    txtname = (TextEdit)item;
                    break;
                }
            }

            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            // A non-blank current value becomes the dialog's starting folder. The editor is
            // updated only when the user confirms with OK.
            if (txtname.Text.Trim().Length > 0)
            {
                folderBrowserDialog1.SelectedPath = txtname.Text.Trim();
            }
            if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtname.Text = folderBrowserDialog1.SelectedPath;
            }
            folderBrowserDialog1.Dispose(); folderBrowserDialog1 = null;
        }
        #endregion

        #region 创建内置命名规则控件的方法
        private void CreateControls_NamingRules(List<string> captionList, List<string> valueList)
        {
            // Same guard as the other builders: nothing is rebuilt unless both lists contain
            // items.
            if (captionList == null || valueList == null || captionList.Count == 0 || valueList.Count == 0)
            { return; }
            DisposeControls(this.gcNamingRules);
            this.gcNamingRules.Controls.Clear();
            TextEdit textEditName = null;
            RadioGroup rg = null;
            int width = 250;
            int i = 0;
            int len;
            foreach (string key in captionList)
            {
                len = i * SPACE_CONTROL_HEIGHT + 23;
                System.Windows.Forms.Label labelName = new System.Windows.Forms.Label();
                gcNamingRules.Controls.Add(labelName);
                labelName.BorderStyle = System.Windows.Forms.BorderStyle.None;
                labelName.Location = new System.Drawing.Point(5, len);
                labelName.Text = key + "：";
                labelName.Size = new System.Drawing.Size(200, 14);
                labelName.AutoSize = true;
                labelName.Font = new System.Drawing.Font(labelName.Font.FontFamily, labelName.Font.Size, System.Drawing.FontStyle.Bold);
                len = i * SPACE_CONTROL_HEIGHT + 40;
                textEditName = new TextEdit();
                textEditName.Name = "txt_NamingRules_" + i.ToString();
                textEditName.Location = new System.Drawing.Point(5, len);
                textEditName.Size = new System.Drawing.Size(width, 21);
                textEditName.Tag = key;
                textEditName.Text = valueList[i];
                textEditName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                gcNamingRules.Controls.Add(textEditName);

                rg = new RadioGroup();
                rg.Location = new System.Drawing.Point(260, len);
                rg.Size = new System.Drawing.Size(236, 24);
                rg.Tag = textEditName.Name;
                rg.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
                rg.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                rg.Properties.Items.Add(new RadioGroupItem(0, "固定名称"));
                rg.Properties.Items.Add(new RadioGroupItem(1, "前缀<表名>后缀"));
                rg.SelectedIndex = 0;
                // Fixed class names allow 3 to 30 letters, digits or underscores. Unlike
                // namespaces, dots are not allowed.
                textEditName.Properties.Mask.EditMask = "[0-9a-zA-Z_]{3,30}";
                // A value that contains <表名> starts in template mode. For example, "T<表名>Info"
                // selects option 1, with at most 10 characters allowed before and after the
                // marker.
                if (valueList[i].IndexOf("<表名>") >= 0)
                {
                    rg.SelectedIndex = 1;
                    textEditName.Properties.Mask.EditMask = "[0-9a-zA-Z_]{0,10}<表名>[0-9a-zA-Z_]{0,10}";
                }
                rg.SelectedIndexChanged += new EventHandler(rg_SelectedIndexChanged);
                gcNamingRules.Controls.Add(rg);
                i++;
            }

        }

        /// <summary>
        /// Works like rgNamespace_SelectedIndexChanged, but searches gcNamingRules and switches
        /// between the class-name masks.
        /// </summary>
        void rg_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioGroup rgg = (RadioGroup)sender;
            TextEdit textEditName = null;
            foreach (System.Windows.Forms.Control item in this.gcNamingRules.Controls)
            {
                if (item is TextEdit && item.Name == rgg.Tag.ToString().Trim())
                {
                    textEditName = (TextEdit)item;
                    break;
                }
            }
            if (textEditName == null)
            { return; }
            // The old text is cleared before the mask changes, so the editor never holds a value
            // the new mask would reject.
            textEditName.Text = string.Empty;
            if (Convert.ToInt32(rgg.Properties.Items[rgg.SelectedIndex].Value) == 0)
            {
                textEditName.Properties.Mask.EditMask = "[0-9a-zA-Z_]{3,30}";
            }
            else
            {
                textEditName.Properties.Mask.EditMask = "[0-9a-zA-Z_]{0,10}<表名>[0-9a-zA-Z_]{0,10}";
            }
        }
        #endregion

        #region 实现验证输入方法

        /// <summary>
        ///  验证输入
        /// </summary>
        private bool ValidateInput()
        {
            #region 验证控件不为空
            // Checks run in a fixed order. The first failure shows a message, moves focus where
            // possible and returns false, so only one error is reported per attempt.
            if (this.txtName.Text.Trim().Length == 0)
            {
                Msgbox.Instance.Error("「方案名称」不能为空。", "输入错误");
                this.txtName.Focus();
                return false;
            }
            // The scheme name must not contain the "√" character.
            if (this.txtName.Text.IndexOf("√") >= 0)
            {
                Msgbox.Instance.Error("「方案名称」包含非法字符。", "输入错误");
                this.txtName.Focus();
                return false;
            }
            if (this.txtDescription.Text.Trim().Length == 0)
            {
                Msgbox.Instance.Error("「方案备注」不能为空。", "输入错误");
                this.txtDescription.Focus();
                return false;
            }
            if (this.comDataaccess.SelectedIndex < 0)
            {
                Msgbox.Instance.Error("请选择一个「数据访问」插件。", "输入错误");
                this.comDataaccess.Focus();
                return false;
            }
            if (this.comCodeProgramme.SelectedIndex < 0)
            {
                Msgbox.Instance.Error("请选择一个「生成主程序代码」插件。", "输入错误");
                this.comCodeProgramme.Focus();
                return false;
            }
            if (this.comCodeSQLScript.SelectedIndex < 0)
            {
                Msgbox.Instance.Error("请选择一个「生成SQL代码」插件。", "输入错误");
                this.comCodeSQLScript.Focus();
                return false;
            }
            // Only the path editors are checked here, and each must be non-blank and name an
            // existing directory. Namespace and naming-rule values rely on their input masks
            // alone.
            foreach (System.Windows.Forms.Control ctr in this.gcPath.Controls)
            {
                if (ctr is TextEdit)
                {
                    TextEdit txtPath = (TextEdit)ctr;
                    if (txtPath.Text.Trim().Length == 0)
                    {
                        Msgbox.Instance.Error("「代码写入路径--" + txtPath.Tag.ToString() + "」不能为空。", "输入错误");
                        txtPath.SelectAll();
                        return false;
                    }
                    // Directory.Exists gets the trimmed text, so a path with surrounding spaces
                    // passes if the trimmed folder exists.
                    if (!System.IO.Directory.Exists(txtPath.Text.Trim()))
                    {
                        Msgbox.Instance.Error("「代码写入路径--" + txtPath.Tag.ToString() + "」的路径不存在。", "输入错误");
                        txtPath.SelectAll();
                        return false;
                    }

                }
            }
            if (this.txtDBConnstring.Text.Trim().Length == 0)
            {
                Msgbox.Instance.Error("「数据库连接」不能为空。", "输入错误");
                this.txtDBConnstring.Focus();
                return false;
            }
            #endregion

            return true;
        }

        #endregion

        #region 插件事件
        private void comCodeProgramme_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection happens while the combo still has no choice, for example when the
            // check-box handlers run during GetCurrentSchemeInfos.
            if (comCodeProgramme.SelectedItem == null)
            {
                return;
            }
            List<string> captionList = new List<string>();
            List<string> valueList = new List<string>();

            ParmPluginsinfo info = (ParmPluginsinfo)comCodeProgramme.SelectedItem;
            string assemblyname = info.AssemblyName;
            string fullclassname = info.FullClassName;
            // The plugin is created from its assembly and class name, with the application caption
            // and version as arguments. OnOptionsChanged receives the two check-box states before
            // GenerateCodeList is read, so the three loops below see the list after the options
            // are applied.
            ICodeProgramme codeProgramme = Factorys.CreateCodeProgramme(assemblyname, fullclassname, new object[] { ConfigManager.Caption, ConfigManager.Version });
            // If the plugin cannot be created, the earlier editors stay in place.
            if (codeProgramme == null)
            { return; }
            //更改插件参数
            codeProgramme.OnOptionsChanged(chkBLLAbstract.Checked, chkEnableCaching.Checked);
            #region 命名空间

            valueList.Clear();
            captionList.Clear();
            foreach (Pelbevex.DE.IBase.ParmGenerateCode item in codeProgramme.GenerateCodeList)
            {
                captionList.Add(item.Caption);
                // A stored namespace is used only when it is non-blank. Otherwise the plugin's
                // default for the same caption, found through BIUtility.GetParmGenerateCode, is
                // used.
                if (currentScheme != null && currentScheme.Namespace(item.Caption).Trim().Length > 0)
                {
                    valueList.Add(currentScheme.Namespace(item.Caption));
                }
                else
                {
                    valueList.Add(Pelbevex.DE.IBase.BIUtility.GetParmGenerateCode(item.Caption, codeProgramme.GenerateCodeList).Namdspace);
                }
            }
            CreateControls_NamespaceValue(captionList, valueList);

            #endregion

            #region 存储位置
            // The same two list objects are cleared and refilled for each group. This works
            // because each CreateControls_* call has finished reading them before the next Clear.
            valueList.Clear();
            captionList.Clear();
            foreach (Pelbevex.DE.IBase.ParmGenerateCode item in codeProgramme.GenerateCodeList)
            {
                captionList.Add(item.Caption);
                // Paths have no plugin default. A new scheme starts with empty folders, and the
                // user must fill them before ValidateInput accepts the form.
                if (currentScheme != null)
                {
                    valueList.Add(currentScheme.Projectpath(item.Caption));
                }
                else
                {
                    valueList.Add(string.Empty);
                }
            }
            CreateControls_SavePathValue(captionList, valueList);
            #endregion

            #region 命名规则
            valueList.Clear();
            captionList.Clear();
            foreach (Pelbevex.DE.IBase.ParmGenerateCode item in codeProgramme.GenerateCodeList)
            {
                captionList.Add(item.Caption);
                // Naming rules fall back the same way as namespaces, but use the plugin's default
                // ClassName.
                if (currentScheme != null && currentScheme.NamingRules(item.Caption).Trim().Length > 0)
                {
                    valueList.Add(currentScheme.NamingRules(item.Caption));
                }
                else
                {
                    valueList.Add(Pelbevex.DE.IBase.BIUtility.GetParmGenerateCode(item.Caption, codeProgramme.GenerateCodeList).ClassName);
                }
            }
            CreateControls_NamingRules(captionList, valueList);

            #endregion
        }
        #endregion

        #region 方案动作事件
        /// <summary>
        /// 保存事件
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            // Nothing is built or saved unless every check passes and the user confirms.
            if (!ValidateInput())
            { return; }
            if (System.Windows.Forms.DialogResult.Yes != Msgbox.Instance.Question("你将要保存当前方案，是否确定？", "保存方案确认"))
            { return; }
            // A fresh Scheme is filled from the controls, and currentScheme itself is not
            // modified.
            Scheme scheme = new Scheme();
            try
            {
                scheme.Name = this.txtName.Text.Trim();
                scheme.Remark_Description = this.txtDescription.Text;
                scheme.DataBase_ConnectionString = this.txtDBConnstring.Text.Trim();
                scheme.Handlers_DataAccess_PluginsID = ((ParmPluginsinfo)this.comDataaccess.SelectedItem).ID;
                scheme.Handlers_CodeProgramme_PluginsID = ((ParmPluginsinfo)this.comCodeProgramme.SelectedItem).ID;
                scheme.Handlers_CodeSQLScript_PluginsID = ((ParmPluginsinfo)this.comCodeSQLScript.SelectedItem).ID;
                scheme.EnableCaching = this.chkEnableCaching.Checked;
                scheme.CommonNamespace = this.txtCommonNamespace.Text.Trim();

                // The prefix is copied only while its option is checked. Otherwise the new Scheme
                // keeps whatever its constructor gives TableTagPrefix.
                if (this.chkTagPrefix.Checked)
                {
                    scheme.TableTagPrefix = this.txtTagPrefix.Text.Trim();
                }
                scheme.BLLAbstract = this.chkBLLAbstract.Checked;
                // The old dictionaries are copied first, so entries for captions that the current
                // plugin does not show still appear in the saved scheme.
                if (currentScheme != null)
                {
                    foreach (string key in currentScheme.NamespaceList.Keys)
                    {
                        scheme.NamespaceList.Add(key, currentScheme.NamespaceList[key]);
                    }
                    foreach (string key in currentScheme.ProjectpathList.Keys)
                    {
                        scheme.ProjectpathList.Add(key, currentScheme.ProjectpathList[key]);
                    }
                    foreach (string key in currentScheme.NamingrulesList.Keys)
                    {
                        scheme.NamingrulesList.Add(key, currentScheme.NamingrulesList[key]);
                    }

                }
                //更改命名空间属性
                foreach (System.Windows.Forms.Control ctr in this.gcNamespace.Controls)
                {
                    // Only the TextEdit in each row holds a value. Its Tag caption is the key and
                    // its trimmed text is the value passed to Utility.SetSortedListValue.
                    if (ctr is TextEdit)
                    {
                        TextEdit txtName = (TextEdit)ctr;
                        Pelbevex.DE.Common.Utility.SetSortedListValue(txtName.Tag.ToString(), txtName.Text.Trim(), scheme.NamespaceList);
                    }
                }
                //更改代码存放路径属性
                foreach (System.Windows.Forms.Control ctr in this.gcPath.Controls)
                {
                    if (ctr is TextEdit)
                    {
                        TextEdit txtName = (TextEdit)ctr;
                        Pelbevex.DE.Common.Utility.SetSortedListValue(txtName.Tag.ToString(), txtName.Text.Trim(), scheme.ProjectpathList);
                    }
                }
                //更改命名规则属性
                foreach (System.Windows.Forms.Control ctr in this.gcNamingRules.Controls)
                {
                    if (ctr is TextEdit)
                    {
                        TextEdit txtName = (TextEdit)ctr;
                        Pelbevex.DE.Common.Utility.SetSortedListValue(txtName.Tag.ToString(), txtName.Text.Trim(), scheme.NamingrulesList);
                    }
                }

                // The scheme is stored together with the "apply current scheme" flag and the
                // scheme file is saved. Listeners are notified only after both calls return, so a
                // failure in either skips the event and lands in the catch block.
                DESchemes.AddScheme(scheme, true, chkApply.Checked);
                ConfigManager.SaveDESchemes();
                OnSchemeChanged(ActionModes.Modified);
                Msgbox.Instance.Information("ok，方案保存成功。", "方案保存成功");
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("保存配置方案时发生错误。\n" + ex.Message, "保存配置方案时出错");
                LogManager.Log(this.GetType(), "保存配置方案时发生错误", ex);
            }

        }
        /// <summary>
        /// 方案删除事件
        /// </summary>
        void btDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The scheme is removed by the name it was loaded with, not by the possibly edited
                // text in txtName.
                if (System.Windows.Forms.DialogResult.Yes != Msgbox.Instance.Question("你将要删除当前方案，是否确定？", "删除方案确认"))
                { return; }
                DESchemes.RemoveScheme(currentScheme.Name);
                ConfigManager.SaveDESchemes();
                OnSchemeChanged(ActionModes.Remove);
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("删除当前配置方案时发生错误。\n" + ex.Message, "删除配置方案时出错");
                LogManager.Log(this.GetType(), "删除当前配置方案时发生错误", ex);
            }
        }
        /// <summary>
        /// 测试数据库连接事件
        /// </summary>
        void btDBConnection_Click(object sender, EventArgs e)
        {
            #region 验证控件不为空
            if (this.txtDBConnstring.Text.Trim().Length == 0)
            {
                Msgbox.Instance.Error("「数据库连接」不能为空。", "输入错误");
                this.txtDBConnstring.Focus();
                return;
            }
            if (this.comDataaccess.SelectedIndex < 0)
            {
                Msgbox.Instance.Error("请选择一个「数据访问」插件。", "输入错误");
                this.comDataaccess.Focus();
                return;
            }
            #endregion

            // The whole control is disabled and shows a wait cursor while the connection is
            // attempted. The finally block restores both whether the test succeeds, fails or
            // throws.
            try
            {
                this.Enabled = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ParmPluginsinfo info = (ParmPluginsinfo)this.comDataaccess.SelectedItem;
                // A new data-access plugin instance is created for each test, with no constructor
                // arguments. A false result and an exception both report failure, but only the
                // exception is logged.
                IDataaccess da = Factorys.CreateDataAccess(info.AssemblyName, info.FullClassName, null);
                if (da.DBConnect(this.txtDBConnstring.Text.Trim()))
                {
                    Msgbox.Instance.Information("ok，数据库连接成功!", "连接成功");
                }
                else
                {
                    Msgbox.Instance.Information("Sorry，数据库连接失败! ", "连接失败");
                }
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，数据库连接失败。\n" + ex.Message, "数据库连接失败");
                LogManager.Log(this.GetType(), "数据库连接失败", ex);
            }
            finally
            {
                this.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }

        }
        #endregion

        #region 其它事件

        private void chkEnableCaching_CheckStateChanged(object sender, EventArgs e)
        {
            // Caching needs abstract business logic. Checking caching while that option is off
            // turns it on, which fires chkBLLAbstract_CheckStateChanged, and that handler does the
            // rebuild. Each path therefore rebuilds the editors once.
            if (chkEnableCaching.Checked && !chkBLLAbstract.Checked)
            {
                chkBLLAbstract.Checked = true;
            }
            else
            {
                comCodeProgramme_SelectedIndexChanged(comCodeProgramme, new EventArgs());
            }
        }

        private void chkBLLAbstract_CheckStateChanged(object sender, EventArgs e)
        {
            // This mirrors the caching handler. Unchecking the business-logic option while caching
            // is on turns caching off, and the caching handler then performs the single rebuild.
            if (!chkBLLAbstract.Checked && chkEnableCaching.Checked)
            {
                chkEnableCaching.Checked = false;
            }
            else
            {
                comCodeProgramme_SelectedIndexChanged(comCodeProgramme, new EventArgs());
            }
        }

        /// <summary>
        /// This only shows or hides the prefix editor and its hint label. The typed text is kept,
        /// and Save reads it only while the box is checked.
        /// </summary>
        private void chkTagPrefix_CheckStateChanged(object sender, EventArgs e)
        {
            this.lblTagPrefix.Visible = chkTagPrefix.Checked;
            this.txtTagPrefix.Visible = chkTagPrefix.Checked;
        }
        #endregion

    }
}
