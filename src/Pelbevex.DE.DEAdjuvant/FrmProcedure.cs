/*
 * A wizard form that builds the SQL text of one stored procedure for one table and hands it to an
 * editor. It has two modes: creating a new procedure of a given type, or editing an existing one
 * by name. Initialize loads the table's columns into a DataSet and adds editable flag columns
 * (set, where, select, condition, sort and others) that the grid binds to. It then shows or hides
 * grid columns and checkboxes according to spType. The checkbox handlers keep the row flags and
 * the suggested procedure name in step with the user's choices. On OK, CreateProcedure passes the
 * DataSet and options to the SQL script plugin and sends the generated code to
 * DEConfigs.SqlManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pelbevex.DE.Components;
using Pelbevex.DE.Resources;
using Pelbevex.DE.IBase;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using Pelbevex.DE.Common;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Pelbevex.DE.BLL;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 存储过程创建向导
    /// </summary>
    public class FrmProcedure : AbstractMDIChildFrm, IProcedureDesign
    {
        /// <summary>
        /// Chosen procedure kind; it decides which grid columns, checkboxes and command types
        /// appear. In edit mode LoadProcedureInfos replaces it, and CreateProcedure may overwrite
        /// it with Select or SelectPaging from the paging checkbox.
        /// </summary>
        private SPTypes spType = SPTypes.None;
        /// <summary>
        /// Table the procedure is built for; Initialize overwrites the constructor value with
        /// DEConfigs.Tablename, so that configured table is what name generation and the scheme
        /// path use.
        /// </summary>
        private string currentTablename = "";
        private string procedureName = "";
        private string tableID = "";
        /// <summary>
        /// Command execution mode; it stays None in create mode, so BindCommandTypes falls back to
        /// the first item, and it is loaded from stored metadata in edit mode.
        /// </summary>
        private ExecModes execMode = ExecModes.None;

        private PMProcedureDesign pmProcedureDesign;
        /// <summary>
        /// Column list of the table plus the flag columns added by InitData; the grid, the checkbox
        /// handlers and the code generator all read and write this one DataSet.
        /// </summary>
        private DataSet dataColumns;

        /// <summary>
        /// 创建新存储过程向导
        /// </summary>
        /// <param name="spType">存储过程类型</param>
        /// <param name="tablename">表名</param>
        public FrmProcedure(SPTypes spType, string tablename, string tableID)
        {
            // Any failure during setup is caught here, so the constructor never throws; frmClose
            // is set for the base form to act on, and the error is shown and logged.
            try
            {
                
                // spType must be set before Initialize, because InitDataValues,
                // InitGridControlColumns and BindCommandTypes all branch on it.
                this.spType = spType;
                this.currentTablename = tablename;
                this.tableID = tableID;
                InitializeComponent();
                Initialize();
            }
            catch (Exception ex)
            {
                this.frmClose = true;
                Msgbox.Instance.Error("打开存储过程创建向导时发生错误：" + ex.Message, "打开存储过程创建向导时出错");
                LogManager.Log(this.GetType(), "打开存储过程创建向导时发生错误", ex);
            }
        }

        /// <summary>
        /// 修改存储过程向导
        /// </summary>
        public FrmProcedure(string procedureName, string tablename, string tableID)
        {
            try
            {
                this.procedureName = procedureName;
                this.currentTablename = tablename;
                this.tableID = tableID;
                // Setting Edit here makes Initialize load the existing procedure's metadata
                // instead of generating a default name and default row flags.
                this.pageAction = PageActions.Edit;
                InitializeComponent();
                Initialize();
            }
            catch (Exception ex)
            {
                this.frmClose = true;
                Msgbox.Instance.Error("打开存储过程创建向导时发生错误：" + ex.Message, "打开存储过程创建向导时出错");
                LogManager.Log(this.GetType(), "打开存储过程创建向导时发生错误", ex);
            }
        }


        /// <summary>
        /// 选择任务面板项目图标
        /// </summary>
        public override int ImageIndex
        {
            get { return 69; }
        }

        /// <summary>
        /// 编辑任务面板项目图标
        /// </summary>
        public override int EditImageIndex
        {
            get { return 70; }
        }

        /// <summary>
        /// 当前设计表
        /// </summary>
        public string CurrentTablename
        {
            get { return this.currentTablename; }
        }

        /// <summary>
        /// 存储过程类型
        /// </summary>
        public SPTypes SPType
        {
            get { return this.spType; }
        }

        /// <summary>
        /// 存储过程名称
        /// </summary>
        public string ProcedureName
        {
            get { return this.procedureName; }
        }


        #region FrmProcedure初始化

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            // InitData must run first: BindGridControl and BindSort both read dataColumns, and
            // BindSort adds one sort option per row.
            InitData();
            BindGridControl();

            BindSort();

            // The constructor's tablename argument is replaced here by the configured table, which
            // is also the table InitData loaded columns from.
            currentTablename = DEConfigs.Tablename;

            //表操作
            if (this.pageAction == PageActions.Default)
            {
                procedureName = BIUtility.GetProcedureName(spType, currentTablename);
                this.Text = " 创建「" + procedureName + "」";
                this.gcColumns.Text = this.Text;

                // Create mode gives every row default flags for spType. In edit mode
                // LoadProcedureInfos fills the rows from stored metadata instead.
                InitDataValues();
            }
            else
            {
                this.Text = " 修改「" + procedureName + "」";
                this.gcColumns.Text = this.Text;

                // Loads spType, execMode and the description for the existing procedure; this must
                // finish before InitGridControlColumns and BindCommandTypes, which depend on those
                // values.
                LoadProcedureInfos();
            }

            // This runs before the CheckStateChanged handlers below are attached, so checking
            // chkPager or chkPrimary here raises no rename prompt and does not reset the where
            // flags.
            InitGridControlColumns();
            BindCommandTypes();
            txtName.Text = procedureName;

            barManager1.Images = Imgs.Instance.ImageList16;
            pmProcedureDesign = new PMProcedureDesign(this, this.barManager1, this.gridControl1);

            /* 各控件事件 */
            this.gridControl1.Click += new EventHandler(gridControl1_Click);
            this.chkAll.CheckStateChanged += new EventHandler(chkAll_CheckStateChanged);
            this.btOk.Click += new EventHandler(btOk_Click);
            this.btCancel.Click += new EventHandler(btCancel_Click);

            this.FormClosing += new FormClosingEventHandler(FrmProcedure_FormClosing);
            this.picTooltip.Resize += new EventHandler(picTooltip_Resize);
            this.gcLeft.Resize += new EventHandler(gcLeft_Resize);
            this.chkPager.CheckStateChanged += new EventHandler(chkPager_CheckStateChanged);
            this.chkPrimary.CheckStateChanged += new EventHandler(chkPrimary_CheckStateChanged);

            this.btOk.Image = Imgs.Instance.ImageList16.Images[46];
            this.btCancel.Image = Imgs.Instance.ImageList16.Images[47];

            this.riComSort.SelectedIndexChanged += new EventHandler(riComSort_SelectedIndexChanged);
        }

        #region chkPager_CheckStateChanged
        /// <summary>
        /// chkPager_CheckStateChanged
        /// </summary>
        void chkPager_CheckStateChanged(object sender, EventArgs e)
        {
            string proName = string.Empty;

            if (this.chkPager.Checked)
            {
                // Switching paging on always suggests the paging name, whatever spType is; the
                // name box changes only if the user answers Yes.
                proName = BIUtility.GetProcedureName(SPTypes.SelectPaging, currentTablename);

                if (DialogResult.Yes == Msgbox.Instance.Question("你已经启用分页，是否重新设定存储过程名称为「" + proName + "」？", "重新设定存储过程确认"))
                {
                    this.txtName.Text = proName;
                }
            }
            else
            {
                // With paging off, the name suggestion falls back to the by-primary select name
                // when chkPrimary is checked, and to the plain select name otherwise.
                if (this.chkPrimary.Checked)
                {
                    proName = BIUtility.GetProcedureName(SPTypes.SelectByPrimary, currentTablename);
                }
                else
                {
                    proName = BIUtility.GetProcedureName(SPTypes.Select, currentTablename);
                }

                if (DialogResult.Yes == Msgbox.Instance.Question("你已经取消分页，是否重新设定存储过程名称为「" + proName + "」？", "重新设定存储过程确认"))
                {
                    this.txtName.Text = proName;
                }
            }

            if (this.spType == SPTypes.Select)
            {
                // For a plain select, the command type is fixed once primary-only or paging is
                // chosen; other select kinds keep the combo editable.
                this.comCommand.Properties.ReadOnly = this.chkPrimary.Checked || this.chkPager.Checked;
            }
        }
        #endregion

        #region chkPrimary_CheckStateChanged
        /// <summary>
        /// chkPrimary_CheckStateChanged
        /// </summary>
        void chkPrimary_CheckStateChanged(object sender, EventArgs e)
        {
            string proName = string.Empty;

            if (this.chkPrimary.Checked)
            {
                // Checking primary-only resets each row's where, nullable and condition settings,
                // then marks only primary-key columns as where columns. Unchecking later leaves
                // these values as they are.
                foreach (DataRow row in dataColumns.Tables[0].Rows)
                {

                    row["where"] = false;
                    row["paramIsnullable"] = false;
                    row["condition"] = "=";

                    if (Convert.ToBoolean(row["PrimaryKey"]))
                    {
                        row["where"] = true;
                    }
                }

                // Only update, delete and select kinds are matched here; chkPrimary is shown only
                // for those kinds by InitGridControlColumns.
                switch (this.spType)
                {
                    case SPTypes.Update:
                    case SPTypes.UpdateByPrimary:
                        proName = BIUtility.GetProcedureName(SPTypes.UpdateByPrimary, currentTablename);
                        break;
                    case SPTypes.Delete:
                    case SPTypes.DeleteByPrimary:
                        proName = BIUtility.GetProcedureName(SPTypes.DeleteByPrimary, currentTablename);
                        break;
                    case SPTypes.Select:
                    case SPTypes.SelectByPrimary:
                    case SPTypes.SelectPaging:
                        proName = BIUtility.GetProcedureName(SPTypes.SelectByPrimary, currentTablename);
                        break;
                }

                if (DialogResult.Yes == Msgbox.Instance.Question("你已经设定为“仅以主键为选择条件”，是否重新设定存储过程名称为「" + proName + "」？", "重新设定存储过程确认"))
                {
                    this.txtName.Text = proName;
                }

                // The unchecked branch below is skipped, so the name suggestion depends only on
                // the checked state.
                return;
            }


            // On uncheck, the name goes back to the non-primary variant of the same kind; for
            // selects, paging decides between the paging and plain select names.
            switch (this.spType)
            {
                case SPTypes.Select:
                case SPTypes.SelectByPrimary:
                case SPTypes.SelectPaging:
                    if (this.chkPager.Checked)
                    {
                        proName = BIUtility.GetProcedureName(SPTypes.SelectPaging, currentTablename);
                    }
                    else
                    {
                        proName = BIUtility.GetProcedureName(SPTypes.Select, currentTablename);
                    }
                    break;
                case SPTypes.Delete:
                case SPTypes.DeleteByPrimary:
                    proName = BIUtility.GetProcedureName(SPTypes.Delete, currentTablename);
                    break;
                case SPTypes.Update:
                case SPTypes.UpdateByPrimary:
                    proName = BIUtility.GetProcedureName(SPTypes.Update, currentTablename);
                    break;
            }

            if (DialogResult.Yes == Msgbox.Instance.Question("你已经取消设定“仅以主键为选择条件”，是否重新设定存储过程名称为「" + proName + "」？", "重新设定存储过程确认"))
            {
                this.txtName.Text = proName;
            }
        }
        #endregion

        void FrmProcedure_FormClosing(object sender, FormClosingEventArgs e)
        {
            // frmClosedConfirm is a base-form flag; only when it is set does closing ask for
            // confirmation, and answering anything but Yes cancels the close.
            if (this.frmClosedConfirm)
            {
                if (DialogResult.Yes != Msgbox.Instance.Question("你将要退出，是否确定？", "退出确认"))
                {
                    e.Cancel = true;
                }
            }
        }

        #region btCancel_Click
        /// <summary>
        /// btCancel_Click
        /// </summary>
        void btCancel_Click(object sender, EventArgs e)
        {
            //程序正常，直接关闭
            this.Close();
        }
        #endregion

        #region btOk_Click
        /// <summary>
        /// btOk_Click
        /// </summary>
        void btOk_Click(object sender, EventArgs e)
        {
            // All validation and generation happen in CreateProcedure; the form stays open
            // afterwards.
            CreateProcedure();
        }
        #endregion

        #region chkAll_CheckStateChanged
        /// <summary>
        /// chkAll_CheckStateChanged
        /// </summary>
        void chkAll_CheckStateChanged(object sender, EventArgs e)
        {
            string columnName = "";

            // The column that "select all" toggles depends on the kind: set for updates, where for
            // deletes, and select for inserts, selects and None.
            switch (this.spType)
            {
                case SPTypes.Update:
                case SPTypes.UpdateByPrimary:
                    columnName = "set";
                    break;
                case SPTypes.Delete:
                case SPTypes.DeleteByPrimary:
                    columnName = "where";
                    break;
                default:
                    columnName = "select";
                    break;
            }

            // Every row gets the checkbox value, which overwrites any per-row choices the user
            // made.
            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                row[columnName] = chkAll.Checked;
            }
        }
        #endregion

        #region gridControl1_Click
        /// <summary>
        /// gridControl1_Click
        /// </summary>
        void gridControl1_Click(object sender, EventArgs e)
        {
            int rowhandle = this.gridView1.FocusedRowHandle;

            // A negative handle means no data row is focused (for example a group row), so the
            // info label is cleared below.
            if (rowhandle >= 0)
            {
                DataRow row = this.gridView1.GetDataRow(rowhandle);

                if (row != null)
                {
                    // An empty or whitespace remark shows as "..."; the label shows the column
                    // name, a divider line and then the remark.
                    string columnRemark = row["columnRemark"].ToString().Trim();

                    if (columnRemark.Length == 0)
                    {
                        columnRemark = "...";
                    }

                    this.txtInfos.Text = row["name"].ToString() + "：\n"
                                         + "------------------------------------" + "\n"
                                         + columnRemark;

                    return;
                }
            }

            this.txtInfos.Text = string.Empty;
        }
        #endregion

        #region gcLeft_Resize
        /// <summary>
        /// gcLeft_Resize
        /// </summary>
        void gcLeft_Resize(object sender, EventArgs e)
        {
            // Keeps the left panel between 241 and 349 pixels wide; any other width snaps back to
            // 240. For example, 300 stays 300 and 400 becomes 240.
            int minWidth = 240;

            if (this.gcLeft.Width > minWidth && this.gcLeft.Width < 350)
            {
                minWidth = this.gcLeft.Width;
            }

            // Setting Size raises Resize again, but the width is then already in range or exactly
            // 240, so the second pass changes nothing.
            this.gcLeft.Size = new Size(minWidth, this.gcLeft.Height);
        }
        #endregion

        #region picTooltip_Resize
        /// <summary>
        /// picTooltip_Resize
        /// </summary>
        void picTooltip_Resize(object sender, EventArgs e)
        {
            // The tooltip resource is rescaled to the picture box's new size; the old background
            // is disposed after the swap, so each resize leaves only one scaled bitmap held.
            Bitmap bitmap = new Bitmap(Pelbevex.DE.DEAdjuvant.Properties.Resources.tooltip, this.picTooltip.Size);
            Image previous = this.picTooltip.BackgroundImage;
            this.picTooltip.BackgroundImage = bitmap;
            if (previous != null) previous.Dispose();
        }
        #endregion

        #region riComSort_SelectedIndexChanged
        /// <summary>
        /// 排序选择改变事件
        /// </summary>
        void riComSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit control = (DevExpress.XtraEditors.ComboBoxEdit)sender;
            // The sort combo edits the focused row, so that row is the one whose direction
            // changes.
            DataRow row = this.gridView1.GetDataRow(this.gridView1.FocusedRowHandle);

            // Sort items are -1 and 1..N from BindSort. Picking any positive position sets DESC,
            // and picking -1 clears the direction; for example, choosing 2 gives "DESC".
            if (Convert.ToInt16(control.SelectedItem) > 0)
            {
                row["sortDirection"] = "DESC";
            }
            else
            {
                row["sortDirection"] = string.Empty;
            }
        }
        #endregion

        #region InitData
        private void InitData()
        {
            // Each call fetches a new DataSet from the data-access plugin, which is why Refurbish
            // can call this again without adding the flag columns twice.
            dataColumns = PluginManager.Plugin_Dataaccess.GetColumns(DEConfigs.Tablename);

            // The default values fill every existing and new row: flags false, condition "=", sort
            // -1 (no sort) and an empty direction.
            dataColumns.Tables[0].Columns.Add(CreateDataColumn("set", false, typeof(bool)));
            dataColumns.Tables[0].Columns.Add(CreateDataColumn("where", false, typeof(bool)));
            dataColumns.Tables[0].Columns.Add(CreateDataColumn("select", false, typeof(bool)));

            dataColumns.Tables[0].Columns.Add(CreateDataColumn("condition", "=", typeof(string)));
            dataColumns.Tables[0].Columns.Add(CreateDataColumn("paramIsnullable", false, typeof(bool)));
            dataColumns.Tables[0].Columns.Add(CreateDataColumn("sort", -1, typeof(short)));
            dataColumns.Tables[0].Columns.Add(CreateDataColumn("sortDirection", string.Empty, typeof(string)));
        }

        /// <summary>
        /// Builds a typed DataColumn whose DefaultValue is applied to rows already in the table
        /// when the column is added.
        /// </summary>
        private DataColumn CreateDataColumn(string columnName, object defaultValue, Type t)
        {
            DataColumn dataColumn = new DataColumn(columnName, t);
            dataColumn.DefaultValue = defaultValue;

            return dataColumn;
        }
        #endregion

        #region BindGridControl
        private void BindGridControl()
        {
            // Binding the DataSet with DataMember set to the first table's name makes the grid
            // show that table; it must be rebound after InitData replaces dataColumns.
            this.gridControl1.DataSource = dataColumns;
            this.gridControl1.DataMember = dataColumns.Tables[0].TableName;
        }
        #endregion

        #region InitGridControlColumns
        private void InitGridControlColumns()
        {
            // All optional columns are hidden first, so only the ones the switch turns back on
            // appear for the current kind.
            this.colSelect.Visible = false;
            this.colSet.Visible = false;
            this.colWhere.Visible = false;
            this.colCondition.Visible = false;
            this.colParamIsnullable.Visible = false;
            this.colSort.Visible = false;
            this.colSortDirection.Visible = false;

            this.colSelect.VisibleIndex = -1;
            this.colSet.VisibleIndex = -1;
            this.colWhere.VisibleIndex = -1;
            this.colCondition.VisibleIndex = -1;
            this.colParamIsnullable.VisibleIndex = -1;

            // VisibleIndex values of 10 and above place the shown option columns after the
            // always-visible icon, name and type columns, in the order given.
            switch (this.spType)
            {
                case SPTypes.Insert:
                    this.colSelect.Visible = true;

                    break;
                case SPTypes.Update:
                case SPTypes.UpdateByPrimary:
                    this.chkPrimary.Visible = true;

                    this.colSet.Visible = true;
                    this.colSet.VisibleIndex = 10;

                    this.colWhere.Visible = true;
                    this.colWhere.VisibleIndex = 11;

                    this.colCondition.Visible = true;
                    this.colCondition.VisibleIndex = 12;

                    break;
                case SPTypes.Delete:
                case SPTypes.DeleteByPrimary:
                    this.chkPrimary.Visible = true;

                    this.colWhere.Visible = true;
                    this.colWhere.VisibleIndex = 10;

                    this.colCondition.Visible = true;
                    this.colCondition.VisibleIndex = 11;

                    break;
                case SPTypes.Select:
                case SPTypes.SelectPaging:
                case SPTypes.SelectByPrimary:
                    this.chkPager.Visible = true;
                    // Pager starts checked only for SelectPaging; no handler is attached yet, so
                    // no rename prompt appears.
                    this.chkPager.Checked = (this.spType == SPTypes.SelectPaging);
                    this.chkPrimary.Visible = true;

                    this.colSelect.Visible = true;
                    this.colSelect.VisibleIndex = 10;

                    this.colWhere.Visible = true;
                    this.colWhere.VisibleIndex = 11;

                    this.colCondition.Visible = true;
                    this.colCondition.VisibleIndex = 12;

                    this.colParamIsnullable.Visible = true;
                    this.colParamIsnullable.VisibleIndex = 13;

                    this.colSort.Visible = true;
                    this.colSort.VisibleIndex = 14;

                    this.colSortDirection.Visible = true;
                    this.colSortDirection.VisibleIndex = 15;
                    break;
            }

            // By-primary kinds start with chkPrimary checked. Because its handler is not attached
            // yet, the row where flags are not rewritten from primary keys at this point.
            if (this.spType == SPTypes.UpdateByPrimary || this.spType == SPTypes.DeleteByPrimary || this.spType == SPTypes.SelectByPrimary)
            {
                this.chkPrimary.Checked = true;
            }
        }
        #endregion

        #region InitDataValues
        /// <summary>
        /// 初始化数据采集列表
        /// </summary>
        private void InitDataValues()
        {
            // The three flags are applied to every row: inserts and selects start with all columns
            // selected, updates with all columns in SET, and deletes with nothing marked.
            bool bset = false, bwhere = false, bselect = false;

            switch (this.spType)
            {
                case SPTypes.Insert:
                    bset = false;
                    bwhere = false;
                    bselect = true;
                    break;
                case SPTypes.Update:
                case SPTypes.UpdateByPrimary:
                    bset = true;
                    bwhere = false;
                    bselect = false;
                    break;
                case SPTypes.Delete:
                case SPTypes.DeleteByPrimary:
                    bset = false;
                    bwhere = false;
                    bselect = false;
                    break;
                case SPTypes.Select:
                case SPTypes.SelectPaging:
                case SPTypes.SelectByPrimary:
                    bset = false;
                    bwhere = false;
                    bselect = true;
                    break;
            }

            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                row["set"] = bset;
                row["where"] = bwhere;
                row["select"] = bselect;
            }

            // The first primary-key row gets sort 1 DESC and the loop stops there; identity rows
            // met before it also get sort 1 DESC. For example, with rows Id(identity), Code(PK),
            // Name, both Id and Code get sort 1, and Name keeps -1.
            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                if (Convert.ToBoolean(row["Primarykey"]))
                {
                    row["sort"] = 1;
                    row["sortDirection"] = "DESC";
                    break;
                }
                else if (Convert.ToBoolean(row["identity"]))
                {
                    row["sort"] = 1;
                    row["sortDirection"] = "DESC";
                }
            }
        }
        #endregion

        #region CreateProcedure
        /// <summary>
        /// 创建存储过程
        /// </summary>
        private void CreateProcedure()
        {
            // A blank or whitespace-only name stops generation before anything else is read.
            if (this.txtName.Text.Trim().Length == 0)
            {
                Msgbox.Instance.Error("存储过程名称不能为空。", "输入错误");
                return;
            }

            string procedureName = txtName.Text.Trim();
            string codes = "";

            // The combo holds ExecModes values, so their text parses back case-insensitively into
            // the enum.
            this.execMode = (ExecModes)Enum.Parse(typeof(ExecModes), this.comCommand.SelectedItem.ToString().Trim(), true);

            // SPType starts as None and is set in the switch below to the exact variant that the
            // plugin method receives.
            ParmGenerateProcedure parmGenerateProcedure = new ParmGenerateProcedure(dataColumns, currentTablename, procedureName, execMode, SPTypes.None, txtDescription.Text.Trim());

            // chkPager is visible only for select kinds; there, its state decides between Select
            // and SelectPaging and overwrites the spType field for later calls too.
            if (this.chkPager.Visible)
            {
                if (this.chkPager.Checked)
                {
                    spType = SPTypes.SelectPaging;
                }
                else
                {
                    spType = SPTypes.Select;
                }
            }

            try
            {
                // ByPrimary variants are chosen from chkPrimary at generation time, not from the
                // kind the form opened with. SelectPaging ignores chkPrimary.
                switch (spType)
                {
                    case SPTypes.Insert:
                        parmGenerateProcedure.SPType = SPTypes.Insert;
                        codes = PluginManager.Plugin_CodeSqlscript.Create_Procedure_Insert(parmGenerateProcedure);
                        break;
                    case SPTypes.Update:
                    case SPTypes.UpdateByPrimary:
                        parmGenerateProcedure.SPType = SPTypes.Update;

                        if (chkPrimary.Checked)
                        {
                            //现在是表示强制设定为主键
                            parmGenerateProcedure.SPType = SPTypes.UpdateByPrimary;
                        }

                        codes = PluginManager.Plugin_CodeSqlscript.Create_Procedure_Update(parmGenerateProcedure);
                        break;
                    case SPTypes.Delete:
                    case SPTypes.DeleteByPrimary:
                        parmGenerateProcedure.SPType = SPTypes.Delete;

                        if (chkPrimary.Checked)
                        {
                            parmGenerateProcedure.SPType = SPTypes.DeleteByPrimary;
                        }

                        codes = PluginManager.Plugin_CodeSqlscript.Create_Procedure_Delete(parmGenerateProcedure);
                        break;
                    case SPTypes.Select:
                    case SPTypes.SelectByPrimary:
                        parmGenerateProcedure.SPType = SPTypes.Select;

                        if (chkPrimary.Checked)
                        {
                            parmGenerateProcedure.SPType = SPTypes.SelectByPrimary;
                        }

                        codes = PluginManager.Plugin_CodeSqlscript.Create_Procedure_Select(parmGenerateProcedure);
                        break;
                    case SPTypes.SelectPaging:
                        parmGenerateProcedure.SPType = SPTypes.SelectPaging;
                        codes = PluginManager.Plugin_CodeSqlscript.Create_Procedure_Select_Paging(parmGenerateProcedure);
                        break;
                }

                // The editor gets a copy of the column data, so later edits in this grid do not
                // change what it received; the scheme path is SchemePath/table.xml.
                DEConfigs.SqlManager.BindEditor(codes, dataColumns.Copy(), DEConfigs.SchemePath + "/" + currentTablename + ".xml", parmGenerateProcedure.SPType, procedureName, execMode, txtDescription.Text);

                //创建完成提示
                outputString = "ok，已成功创建存储过程「" + procedureName + "」的代码。";
                //完成通知
                taskImageIndex = 1;
                taskTitle = "ok，已成功创建存储过程「" + procedureName + "」的代码";
            }
            catch (Exception ex)
            {
                // The generation and binding error message goes to the output text, and the task
                // icon index 0 marks the failure.
                outputString = "Sorry，创建存储过程「" + procedureName + "」的代码失败：" + Environment.NewLine + ex.Message;
                //完成通知
                taskImageIndex = 0;
                taskTitle = "Sorry，创建存储过程「" + procedureName + "」的代码失败";

                LogManager.Log(this.GetType(), "创建存储过程「" + procedureName + "」的代码失败", ex);
            }

            // Output runs on both success and failure, using the outputString, taskImageIndex and
            // taskTitle set above.
            Output();
        }
        #endregion

        #region BindCommandTypes
        /// <summary>
        /// 绑定执行命令类型
        /// </summary>
        private void BindCommandTypes()
        {
            // Select kinds offer reader/dataset or scalar; write kinds offer non-query or scalar;
            // None offers all three.
            switch (this.spType)
            {
                case SPTypes.SelectPaging:
                case SPTypes.Select:
                case SPTypes.SelectByPrimary:
                    this.comCommand.Properties.Items.Add(ExecModes.ExecuteReaderOrDataSet);
                    this.comCommand.Properties.Items.Add(ExecModes.ExecuteScalar);

                    break;
                case SPTypes.Insert:
                case SPTypes.Update:
                case SPTypes.UpdateByPrimary:
                case SPTypes.Delete:
                case SPTypes.DeleteByPrimary:
                    this.comCommand.Properties.Items.Add(ExecModes.ExecuteNonQuery);
                    this.comCommand.Properties.Items.Add(ExecModes.ExecuteScalar);

                    break;
                case SPTypes.None:
                    this.comCommand.Properties.Items.Add(ExecModes.ExecuteNonQuery);
                    this.comCommand.Properties.Items.Add(ExecModes.ExecuteScalar);
                    this.comCommand.Properties.Items.Add(ExecModes.ExecuteReaderOrDataSet);
                    break;
            }

            // The item whose text matches execMode, ignoring case and spaces, is selected, and
            // index 0 is the fallback. For example, an update stored as ExecuteScalar selects
            // index 1.
            if (this.comCommand.Properties.Items.Count > 0)
            {
                int selectedIndex = 0;

                for (int i = 0; i < this.comCommand.Properties.Items.Count; i++)
                {
                    string str = this.comCommand.Properties.Items[i].ToString();

                    if (str.Trim().ToLower() == this.execMode.ToString().Trim().ToLower())
                    {
                        selectedIndex = i;
                        break;
                    }
                }

                this.comCommand.SelectedIndex = selectedIndex;
            }
        }
        #endregion

        #region BindSort
        private void BindSort()
        {
            int i = 0;
            // -1 is the "no sort" value, matching the sort column's default; then 1..N follows for
            // N rows, so 3 columns give -1, 1, 2, 3.
            this.riComSort.Items.Add(-1);

            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                i = i + 1;
                this.riComSort.Items.Add(i);
            }
        }
        #endregion

        #region LoadProcedureInfos
        /// <summary>
        /// 加载存储过程信息
        /// </summary>
        private void LoadProcedureInfos()
        {
            string comment = string.Empty;
            // Both values are reset so that whatever DEUtility.InitDataColumns returns through the
            // ref parameters is the starting point.
            execMode = ExecModes.None;
            spType = SPTypes.None;
            ParmGenerateProcedure parmGenerateProcedure = null;

            // Fills the row flags of dataColumns from the saved design of this procedure and
            // returns its kind, mode and comment through the ref parameters.
            DEUtility.InitDataColumns(this.procedureName, dataColumns, ref spType, ref execMode, ref comment);

            List<string> procedures = new List<string>();
            procedures.Add(this.procedureName);

            List<ParmGenerateProcedure> results = PluginManager.Plugin_Dataaccess.GetProcedures(procedures);

            if (results != null && results.Count > 0)
            {
                parmGenerateProcedure = results[0];
            }

            // Metadata from GetProcedures takes priority, but only for values that are set: a None
            // kind or mode and an empty comment keep what InitDataColumns returned.
            if (parmGenerateProcedure != null)
            {
                if (parmGenerateProcedure.ExecMode != ExecModes.None)
                {
                    execMode = parmGenerateProcedure.ExecMode;
                }

                if (parmGenerateProcedure.SPType != SPTypes.None)
                {
                    spType = parmGenerateProcedure.SPType;
                }

                if (parmGenerateProcedure.Comment.Trim().Length > 0)
                {
                    comment = parmGenerateProcedure.Comment;
                }
            }

            // When neither source knows the kind, it is derived from the configured table name and
            // the procedure name.
            if (spType == SPTypes.None)
            {
                spType = BIUtility.GetProcedureType(DEConfigs.Tablename, procedureName);
            }            

            this.txtDescription.Text = comment;
        }
        #endregion
        #endregion

        #region IProcedureDesign 接口实现
        /// <summary>
        /// 刷新显示数据
        /// </summary>
        public void Refurbish()
        {
            // Reloads the columns and reapplies the default flags for the current spType, which
            // discards the user's grid edits. BindSort is not rerun, so the sort choices keep the
            // count built at startup.
            try
            {
                //重新初始化列表行数据
                InitData();

                InitDataValues();

                BindGridControl();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("刷新数据时发生错误：" + ex.Message, "刷新数据时出错");
                LogManager.Log(this.GetType(), "刷新数据时发生错误", ex);
            }
        }

        /// <summary>
        /// 设置主键标记
        /// </summary>
        public void SetPrimaryKey()
        {
            try
            {
                DataRow row = null;

                // Uses the grid's multi-selection; with nothing selected, nothing changes.
                int[] rowHandles = this.gridView1.GetSelectedRows();

                if (rowHandles.Length == 0)
                {
                    return;
                }

                //清空所有标记设为主键
                foreach (DataRow row2 in this.dataColumns.Tables[0].Rows)
                {
                    bool b = false;

                    foreach (int rowHandle in rowHandles)
                    {
                        //取消选择的取消主键设置
                        row = this.gridView1.GetDataRow(rowHandle);

                        if (row["name"].ToString().Trim().ToLower() == row2["name"].ToString().Trim().ToLower())
                        {
                            b = true;

                            break;
                        }
                    }

                    if (!b)
                    {
                        row2["PrimaryKey"] = false;
                    }
                }

                bool isPrimaryKey;

                // Each selected row's flag is flipped rather than set. For example, with A as the
                // key and B and C selected, the result is B and C as keys; selecting only A leaves
                // no key at all.
                foreach (int rowHandle in rowHandles)
                {
                    //设定选择的主键
                    row = this.gridView1.GetDataRow(rowHandle);
                    isPrimaryKey = Convert.ToBoolean(row["PrimaryKey"]);
                    row["PrimaryKey"] = !isPrimaryKey;
                }
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("设置或取消主键时发生错误：" + ex.Message, "设置或取消主键时出错");
                LogManager.Log(this.GetType(), "设置或取消主键时发生错误", ex);
            }
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Container that owns designer-created components such as imageList1, so that Dispose
        /// releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private DevExpress.XtraEditors.GroupControl gcLeft;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.CheckEdit chkPager;
        private DevExpress.XtraEditors.CheckEdit chkAll;
        private DevExpress.XtraEditors.SimpleButton btOk;
        private DevExpress.XtraEditors.SimpleButton btCancel;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.GroupControl gcColumns;
        private DevExpress.XtraEditors.TextEdit txtName;
        private Label label2;
        private Label label1;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private GridControl gridControl1;
        private GridView gridView1;
        private GridColumn colName;
        private GridColumn colTypes;
        private GridColumn colLength;
        private GridColumn colSelect;
        private GridColumn colSet;
        private GridColumn colWhere;
        private GridColumn colCondition;
        private GridColumn colParamIsnullable;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private PictureBox picTooltip;
        private Label txtInfos;
        private DevExpress.XtraEditors.CheckEdit chkPrimary;
        private DevExpress.XtraEditors.ComboBoxEdit comCommand;
        private Label label3;
        private GridColumn colIcon;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private ImageList imageList1;
        private GridColumn colSort;
        private RepositoryItemComboBox riComSort;
        private GridColumn colSortDirection;
        private RepositoryItemComboBox riComSortDirecton;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        /// <summary>
        /// Designer layout: the left group holds the name, command mode, description and tooltip;
        /// the right group holds the column grid; the bottom row holds the checkboxes and buttons.
        /// chkPager and chkPrimary start hidden until InitGridControlColumns shows them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProcedure));
            this.gcLeft = new DevExpress.XtraEditors.GroupControl();
            this.comCommand = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtInfos = new System.Windows.Forms.Label();
            this.picTooltip = new System.Windows.Forms.PictureBox();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.chkPager = new DevExpress.XtraEditors.CheckEdit();
            this.chkAll = new DevExpress.XtraEditors.CheckEdit();
            this.btOk = new DevExpress.XtraEditors.SimpleButton();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.gcColumns = new DevExpress.XtraEditors.GroupControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTypes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLength = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSet = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWhere = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colParamIsnullable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSort = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riComSort = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colSortDirection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riComSortDirecton = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.chkPrimary = new DevExpress.XtraEditors.CheckEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcLeft)).BeginInit();
            this.gcLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comCommand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTooltip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPager.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcColumns)).BeginInit();
            this.gcColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComSort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComSortDirecton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrimary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // gcLeft
            // 
            this.gcLeft.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcLeft.AppearanceCaption.Options.UseFont = true;
            this.gcLeft.Controls.Add(this.comCommand);
            this.gcLeft.Controls.Add(this.txtInfos);
            this.gcLeft.Controls.Add(this.picTooltip);
            this.gcLeft.Controls.Add(this.txtDescription);
            this.gcLeft.Controls.Add(this.txtName);
            this.gcLeft.Controls.Add(this.label2);
            this.gcLeft.Controls.Add(this.label3);
            this.gcLeft.Controls.Add(this.label1);
            this.gcLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.gcLeft.Location = new System.Drawing.Point(0, 0);
            this.gcLeft.Name = "gcLeft";
            this.gcLeft.Size = new System.Drawing.Size(240, 476);
            this.gcLeft.TabIndex = 0;
            this.gcLeft.Text = " -- 输入 --";
            // 
            // comCommand
            // 
            this.comCommand.Location = new System.Drawing.Point(10, 86);
            this.comCommand.Name = "comCommand";
            this.comCommand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comCommand.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comCommand.Size = new System.Drawing.Size(205, 23);
            this.comCommand.TabIndex = 5;
            // 
            // txtInfos
            // 
            this.txtInfos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtInfos.AutoEllipsis = true;
            this.txtInfos.BackColor = System.Drawing.Color.Transparent;
            this.txtInfos.ForeColor = System.Drawing.Color.DimGray;
            this.txtInfos.Location = new System.Drawing.Point(26, 317);
            this.txtInfos.Name = "txtInfos";
            this.txtInfos.Size = new System.Drawing.Size(178, 115);
            this.txtInfos.TabIndex = 4;
            // 
            // picTooltip
            // 
            this.picTooltip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picTooltip.BackgroundImage = global::Pelbevex.DE.DEAdjuvant.Properties.Resources.tooltip;
            this.picTooltip.Location = new System.Drawing.Point(7, 217);
            this.picTooltip.Name = "picTooltip";
            this.picTooltip.Size = new System.Drawing.Size(225, 250);
            this.picTooltip.TabIndex = 3;
            this.picTooltip.TabStop = false;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(9, 133);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(222, 63);
            this.txtDescription.TabIndex = 2;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(9, 39);
            this.txtName.Name = "txtName";
            this.txtName.Properties.MaxLength = 50;
            this.txtName.Size = new System.Drawing.Size(206, 23);
            this.txtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(6, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "存储过程描述：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(7, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(186, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "命令执行方式(创建代码之用)：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "存储过程名称：";
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Location = new System.Drawing.Point(0, 488);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(795, 2);
            this.panelControl1.TabIndex = 1;
            this.panelControl1.Text = "panelControl1";
            // 
            // chkPager
            // 
            this.chkPager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkPager.Location = new System.Drawing.Point(288, 502);
            this.chkPager.Name = "chkPager";
            this.chkPager.Properties.Caption = "启用分页";
            this.chkPager.Size = new System.Drawing.Size(75, 19);
            this.chkPager.TabIndex = 2;
            this.chkPager.Visible = false;
            // 
            // chkAll
            // 
            this.chkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAll.EditValue = true;
            this.chkAll.Location = new System.Drawing.Point(493, 502);
            this.chkAll.Name = "chkAll";
            this.chkAll.Properties.Caption = "全选/不选";
            this.chkAll.Size = new System.Drawing.Size(86, 19);
            this.chkAll.TabIndex = 2;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(581, 498);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(136, 23);
            this.btOk.TabIndex = 3;
            this.btOk.Text = "确定";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(723, 498);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(64, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "取消";
            // 
            // panelControl2
            // 
            this.panelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.splitterControl1);
            this.panelControl2.Controls.Add(this.gcColumns);
            this.panelControl2.Controls.Add(this.gcLeft);
            this.panelControl2.Location = new System.Drawing.Point(5, 4);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(783, 476);
            this.panelControl2.TabIndex = 4;
            this.panelControl2.Text = "panelControl2";
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(240, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(4, 476);
            this.splitterControl1.TabIndex = 3;
            this.splitterControl1.TabStop = false;
            // 
            // gcColumns
            // 
            this.gcColumns.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gcColumns.AppearanceCaption.Options.UseFont = true;
            this.gcColumns.Controls.Add(this.gridControl1);
            this.gcColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcColumns.Location = new System.Drawing.Point(240, 0);
            this.gcColumns.Name = "gcColumns";
            this.gcColumns.Size = new System.Drawing.Size(543, 476);
            this.gcColumns.TabIndex = 2;
            this.gcColumns.Text = " -- 输入 --";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(3, 18);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemImageComboBox1,
            this.riComSort,
            this.riComSortDirecton});
            this.gridControl1.Size = new System.Drawing.Size(537, 455);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIcon,
            this.colName,
            this.colTypes,
            this.colLength,
            this.colSelect,
            this.colSet,
            this.colWhere,
            this.colCondition,
            this.colParamIsnullable,
            this.colSort,
            this.colSortDirection});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colIcon
            // 
            this.colIcon.AppearanceCell.Options.UseTextOptions = true;
            this.colIcon.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colIcon.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colIcon.AppearanceHeader.Options.UseFont = true;
            this.colIcon.AppearanceHeader.Options.UseTextOptions = true;
            this.colIcon.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colIcon.Caption = "!";
            this.colIcon.ColumnEdit = this.repositoryItemImageComboBox1;
            this.colIcon.FieldName = "Primarykey";
            this.colIcon.Name = "colIcon";
            this.colIcon.OptionsColumn.AllowEdit = false;
            this.colIcon.OptionsColumn.FixedWidth = true;
            this.colIcon.OptionsColumn.ReadOnly = true;
            this.colIcon.OptionsFilter.AllowAutoFilter = false;
            this.colIcon.OptionsFilter.AllowFilter = false;
            this.colIcon.Visible = true;
            this.colIcon.VisibleIndex = 0;
            this.colIcon.Width = 20;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", false, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", true, 1)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.SmallImages = this.imageList1;
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) }); //原图不在源码中：空白占位图
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "blank.gif");
            this.imageList1.Images.SetKeyName(1, "Security.png");
            // 
            // colName
            // 
            this.colName.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colName.AppearanceCell.Options.UseFont = true;
            this.colName.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colName.AppearanceHeader.Options.UseFont = true;
            this.colName.Caption = "列名";
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 60;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.OptionsFilter.AllowAutoFilter = false;
            this.colName.OptionsFilter.AllowFilter = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 60;
            // 
            // colTypes
            // 
            this.colTypes.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colTypes.AppearanceHeader.Options.UseFont = true;
            this.colTypes.Caption = "数据类型";
            this.colTypes.FieldName = "Types";
            this.colTypes.Name = "colTypes";
            this.colTypes.OptionsColumn.AllowEdit = false;
            this.colTypes.OptionsColumn.FixedWidth = true;
            this.colTypes.OptionsColumn.ReadOnly = true;
            this.colTypes.OptionsFilter.AllowAutoFilter = false;
            this.colTypes.OptionsFilter.AllowFilter = false;
            this.colTypes.Visible = true;
            this.colTypes.VisibleIndex = 2;
            this.colTypes.Width = 90;
            // 
            // colLength
            // 
            this.colLength.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colLength.AppearanceHeader.Options.UseFont = true;
            this.colLength.Caption = "数据长度";
            this.colLength.FieldName = "Length";
            this.colLength.Name = "colLength";
            this.colLength.OptionsColumn.AllowEdit = false;
            this.colLength.OptionsColumn.FixedWidth = true;
            this.colLength.OptionsColumn.ReadOnly = true;
            this.colLength.OptionsFilter.AllowAutoFilter = false;
            this.colLength.OptionsFilter.AllowFilter = false;
            this.colLength.Width = 52;
            // 
            // colSelect
            // 
            this.colSelect.AppearanceCell.Options.UseTextOptions = true;
            this.colSelect.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSelect.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colSelect.AppearanceHeader.Options.UseFont = true;
            this.colSelect.AppearanceHeader.Options.UseTextOptions = true;
            this.colSelect.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSelect.Caption = "选择";
            this.colSelect.FieldName = "select";
            this.colSelect.Name = "colSelect";
            this.colSelect.OptionsColumn.FixedWidth = true;
            this.colSelect.OptionsFilter.AllowAutoFilter = false;
            this.colSelect.OptionsFilter.AllowFilter = false;
            this.colSelect.Visible = true;
            this.colSelect.VisibleIndex = 3;
            this.colSelect.Width = 45;
            // 
            // colSet
            // 
            this.colSet.AppearanceCell.Options.UseTextOptions = true;
            this.colSet.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSet.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colSet.AppearanceHeader.Options.UseFont = true;
            this.colSet.AppearanceHeader.Options.UseTextOptions = true;
            this.colSet.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSet.Caption = "包含在Set子句中";
            this.colSet.FieldName = "set";
            this.colSet.Name = "colSet";
            this.colSet.OptionsColumn.FixedWidth = true;
            this.colSet.OptionsFilter.AllowAutoFilter = false;
            this.colSet.OptionsFilter.AllowFilter = false;
            this.colSet.Visible = true;
            this.colSet.VisibleIndex = 4;
            this.colSet.Width = 115;
            // 
            // colWhere
            // 
            this.colWhere.AppearanceCell.Options.UseTextOptions = true;
            this.colWhere.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWhere.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colWhere.AppearanceHeader.Options.UseFont = true;
            this.colWhere.AppearanceHeader.Options.UseTextOptions = true;
            this.colWhere.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWhere.Caption = "包含在Where子句中";
            this.colWhere.FieldName = "where";
            this.colWhere.Name = "colWhere";
            this.colWhere.OptionsColumn.FixedWidth = true;
            this.colWhere.OptionsFilter.AllowAutoFilter = false;
            this.colWhere.OptionsFilter.AllowFilter = false;
            this.colWhere.Visible = true;
            this.colWhere.VisibleIndex = 5;
            this.colWhere.Width = 122;
            // 
            // colCondition
            // 
            this.colCondition.AppearanceCell.Options.UseTextOptions = true;
            this.colCondition.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCondition.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colCondition.AppearanceHeader.Options.UseFont = true;
            this.colCondition.AppearanceHeader.Options.UseTextOptions = true;
            this.colCondition.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCondition.Caption = "条件关系";
            this.colCondition.ColumnEdit = this.repositoryItemComboBox1;
            this.colCondition.FieldName = "condition";
            this.colCondition.Name = "colCondition";
            this.colCondition.OptionsColumn.FixedWidth = true;
            this.colCondition.OptionsFilter.AllowAutoFilter = false;
            this.colCondition.OptionsFilter.AllowFilter = false;
            this.colCondition.Visible = true;
            this.colCondition.VisibleIndex = 6;
            this.colCondition.Width = 70;
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Items.AddRange(new object[] {
            "=",
            ">",
            ">=",
            "<",
            "<=",
            "<>",
            "like"});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // colParamIsnullable
            // 
            this.colParamIsnullable.AppearanceCell.Options.UseTextOptions = true;
            this.colParamIsnullable.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colParamIsnullable.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colParamIsnullable.AppearanceHeader.Options.UseFont = true;
            this.colParamIsnullable.AppearanceHeader.Options.UseTextOptions = true;
            this.colParamIsnullable.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colParamIsnullable.Caption = "允许为空";
            this.colParamIsnullable.FieldName = "paramIsnullable";
            this.colParamIsnullable.Name = "colParamIsnullable";
            this.colParamIsnullable.OptionsColumn.FixedWidth = true;
            this.colParamIsnullable.OptionsFilter.AllowAutoFilter = false;
            this.colParamIsnullable.OptionsFilter.AllowFilter = false;
            this.colParamIsnullable.Visible = true;
            this.colParamIsnullable.VisibleIndex = 7;
            this.colParamIsnullable.Width = 70;
            // 
            // colSort
            // 
            this.colSort.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colSort.AppearanceHeader.Options.UseFont = true;
            this.colSort.AppearanceHeader.Options.UseTextOptions = true;
            this.colSort.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSort.Caption = "排序";
            this.colSort.ColumnEdit = this.riComSort;
            this.colSort.FieldName = "sort";
            this.colSort.Name = "colSort";
            this.colSort.OptionsColumn.FixedWidth = true;
            this.colSort.OptionsFilter.AllowAutoFilter = false;
            this.colSort.OptionsFilter.AllowFilter = false;
            this.colSort.Visible = true;
            this.colSort.VisibleIndex = 8;
            this.colSort.Width = 45;
            // 
            // riComSort
            // 
            this.riComSort.AutoHeight = false;
            this.riComSort.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riComSort.Name = "riComSort";
            this.riComSort.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colSortDirection
            // 
            this.colSortDirection.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.colSortDirection.AppearanceHeader.Options.UseFont = true;
            this.colSortDirection.AppearanceHeader.Options.UseTextOptions = true;
            this.colSortDirection.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSortDirection.Caption = "排序方向";
            this.colSortDirection.ColumnEdit = this.riComSortDirecton;
            this.colSortDirection.FieldName = "sortDirection";
            this.colSortDirection.Name = "colSortDirection";
            this.colSortDirection.OptionsColumn.FixedWidth = true;
            this.colSortDirection.OptionsFilter.AllowAutoFilter = false;
            this.colSortDirection.OptionsFilter.AllowFilter = false;
            this.colSortDirection.Visible = true;
            this.colSortDirection.VisibleIndex = 9;
            this.colSortDirection.Width = 65;
            // 
            // riComSortDirecton
            // 
            this.riComSortDirecton.AutoHeight = false;
            this.riComSortDirecton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riComSortDirecton.Items.AddRange(new object[] {
            "",
            "DESC",
            "ASC"});
            this.riComSortDirecton.Name = "riComSortDirecton";
            // 
            // chkPrimary
            // 
            this.chkPrimary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkPrimary.Location = new System.Drawing.Point(361, 502);
            this.chkPrimary.Name = "chkPrimary";
            this.chkPrimary.Properties.Caption = "仅以主键为选择条件";
            this.chkPrimary.Size = new System.Drawing.Size(131, 19);
            this.chkPrimary.TabIndex = 2;
            this.chkPrimary.Visible = false;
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
            // FrmProcedure
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(795, 528);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.chkAll);
            this.Controls.Add(this.chkPrimary);
            this.Controls.Add(this.chkPager);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FrmProcedure";
            this.Text = "FrmProcedure";
            ((System.ComponentModel.ISupportInitialize)(this.gcLeft)).EndInit();
            this.gcLeft.ResumeLayout(false);
            this.gcLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comCommand.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTooltip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPager.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcColumns)).EndInit();
            this.gcColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComSort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComSortDirecton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrimary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
