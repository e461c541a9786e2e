/*
 * Keeps SQL snippets grouped into categories and shows them in three panes: a category list, a
 * grid of the snippets in that category, and an SQL editor holding the focused snippet's content.
 * Both lists bind to the shared SQLCollector tables. The grid reads through a DataView whose
 * RowFilter follows either the selected category or a search, sorted newest first. Edits change
 * those tables and are then committed and written through Save. The popup menus receive this form
 * and call back into its methods. The shared Add, Delete and Modify act on categories when the
 * category list has focus and on snippets otherwise.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// SQL收藏夹：按分类收藏的SQL片段(SQLCollector，保存于 SQLCollector.xml)。
    /// 分类列表的右键菜单为 PMCollectorCategory，收藏列表的为 PMCollector，SQL内容的为 PMSQLCollector。
    /// </summary>
    public class FrmSQLCollector : AbstractMDIChildFrm, ISQLCollector, ICollector
    {
        private System.ComponentModel.IContainer components = null;
        private GroupControl gcCategory;
        private ListBox lstCategory;
        private SplitterControl splitterControl1;
        private GroupControl gcSQL;
        private GridControl gridSQL;
        private GridView gridView1;
        private GridColumn colTitle;
        private GridColumn colKeywords;
        private GridColumn colDateCreated;
        private SplitterControl splitterControl2;
        private GroupControl gcContent;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        private TextEditorEx txtContent;
        private PMCollectorCategory pmCollectorCategory;
        private PMCollector pmCollector;
        private PMSQLCollector pmSQLCollector;
        private DataView sqlView;

        public FrmSQLCollector()
        {
            try
            {
                InitializeComponent();
                Initialize();
            }
            catch (Exception ex)
            {
                // Setup failures are reported and logged here instead of thrown out of the
                // constructor, and frmClose is set.
                frmClose = true;
                Msgbox.Instance.Error("初始化SQL收藏夹时发生错误：" + ex.Message, "初始化SQL收藏夹时出错");
                LogManager.Log(this.GetType(), "初始化SQL收藏夹时发生错误", ex);
            }
        }

        public override int ImageIndex
        {
            get { return 53; }
        }

        private void Initialize()
        {
            barManager1.Images = Imgs.Instance.ImageList16;

            // The editor is built in code and placed into gcContent, which the layout leaves
            // empty.
            txtContent = DESimplified.CreateTextEditorControl(ICSharpCode.TextEditor.TextEditorControl.CodeType.SQL, string.Empty, "SQL");
            txtContent.Dock = DockStyle.Fill;
            gcContent.Controls.Add(txtContent);

            // The display and value members are set before DataSource, so SelectedValue yields the
            // category id that the filter and CategoryID use.
            lstCategory.DisplayMember = "name";
            lstCategory.ValueMember = "id";
            lstCategory.DataSource = SQLCollector.CategoryDataTable;
            // A separate DataView gives the grid its own filter and sort without changing the
            // table.
            sqlView = new DataView(SQLCollector.SQLDataTable);
            sqlView.Sort = "dateCreated DESC";
            gridSQL.DataSource = sqlView;

            pmCollectorCategory = new PMCollectorCategory(this, barManager1, lstCategory);
            pmCollector = new PMCollector(this, barManager1, gridSQL);
            pmSQLCollector = new PMSQLCollector(this, barManager1, txtContent);

            lstCategory.SelectedIndexChanged += new EventHandler(lstCategory_SelectedIndexChanged);
            // Clicking a list moves focus to it, because Add, Delete and Modify choose their
            // target by whether lstCategory is focused.
            lstCategory.MouseDown += new MouseEventHandler(SetControlFocus);
            gridSQL.MouseDown += new MouseEventHandler(SetControlFocus);
            gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            gridSQL.DoubleClick += new EventHandler(gridSQL_DoubleClick);
            // Applies the filter for the category selected by the initial binding and fills the
            // editor.
            BindSQL();
        }

        #region 绑定

        private string CategoryID
        {
            // Returns an empty string when nothing is selected, for example when there are no
            // categories, and callers treat that as no category.
            get { return lstCategory.SelectedValue == null ? string.Empty : lstCategory.SelectedValue.ToString(); }
        }

        private DataRow CurrentSQL
        {
            // Callers treat a null result as no snippet focused, for example when the filter
            // leaves the grid empty.
            get { return gridView1.GetDataRow(gridView1.FocusedRowHandle); }
        }

        /// <summary>
        /// 显示当前分类的收藏
        /// </summary>
        private void BindSQL()
        {
            // With no category, the always-false "1 = 0" empties the grid. With id 3 the filter is
            // "categoryID = 3". This also replaces any search filter and resets the caption that a
            // search changed.
            sqlView.RowFilter = CategoryID.Length == 0 ? "1 = 0" : "categoryID = " + CategoryID;
            gcSQL.Text = " -- SQL收藏 -- ";
            ShowContent();
        }

        private void ShowContent()
        {
            DataRow row = CurrentSQL;
            txtContent.Text = row == null ? string.Empty : row["content"].ToString();
        }

        private void lstCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindSQL();
        }

        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ShowContent();
        }

        private void gridSQL_DoubleClick(object sender, EventArgs e)
        {
            this.修改SQL();
        }

        private void SetControlFocus(object sender, MouseEventArgs e)
        {
            ((Control)sender).Focus();
        }

        private void Save()
        {
            // Commits pending changes in the collector's data set before it is written.
            SQLCollector.DataSQLCollector.AcceptChanges();
            SQLCollector.SaveData();
        }

        private string InputName(string caption, string name)
        {
            // The input dialog's Filename holds the typed text, and a cancel or an all-blank entry
            // returns an empty string, which callers treat as abort.
            FrmDialog dialog = new FrmDialog(name);
            try
            {
                dialog.Text = caption;
                if (DialogResult.OK != dialog.ShowDialog()) return string.Empty;
                return dialog.Filename.Trim();
            }
            finally
            {
                dialog.Dispose();
            }
        }

        private void EditSQL(DataRow row, string title, string content)
        {
            FrmSQLCollectorDialog dialog = new FrmSQLCollectorDialog(row, title, content);
            try
            {
                // Only a new snippet is preset to the current category, because an edited row
                // keeps the category the dialog reads from it.
                if (row == null && CategoryID.Length > 0) dialog.CategoryID = CategoryID;
                dialog.ShowDialog();
            }
            finally
            {
                dialog.Dispose();
            }
            // Runs after OK or cancel, so the editor shows the focused row's possibly changed
            // content.
            ShowContent();
        }

        #endregion

        #region ISQLCollector 成员

        public void 刷新()
        {
            try
            {
                // The selected id is remembered before the tables are cleared and reloaded, then
                // converted back to an integer to reselect the same category.
                string id = CategoryID;
                SQLCollector.Clear();
                SQLCollector.LoadData();
                if (id.Length > 0) lstCategory.SelectedValue = Convert.ToInt32(id);
                BindSQL();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("读取SQL收藏时发生错误：" + ex.Message, "读取SQL收藏时出错");
                LogManager.Log(this.GetType(), "读取SQL收藏时发生错误", ex);
            }
        }

        public void 添加收藏分类()
        {
            string name = InputName("添加收藏分类", string.Empty);
            if (name.Length == 0) return;
            DataRow row = SQLCollector.CategoryDataTable.NewRow();
            row["name"] = name;
            // Appends at the end, so with 4 categories the new one gets orderID 5.
            row["orderID"] = SQLCollector.CategoryDataTable.Rows.Count + 1;
            SQLCollector.CategoryDataTable.Rows.Add(row);
            Save();
            // Selecting the new row raises SelectedIndexChanged, which rebinds the grid to the
            // empty new category.
            lstCategory.SelectedValue = row["id"];
        }

        public void 修改分类()
        {
            DataRowView category = lstCategory.SelectedItem as DataRowView;
            if (category == null) return;
            string name = InputName("修改分类", category["name"].ToString());
            if (name.Length == 0) return;
            // The edit goes to the underlying row through the view, so the list shows the new
            // name.
            category.Row["name"] = name;
            Save();
        }

        public void 删除分类()
        {
            if (CategoryID.Length == 0) return;
            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除选中的分类及其中的SQL收藏，是否确定？", "删除分类确认")) return;
            SQLCollector.RemoveCategory(CategoryID);
            Save();
            // Refilters for whichever category is selected after the removal.
            BindSQL();
        }

        public void 添加SQL收藏()
        {
            // A new snippet is prefilled with the editor's current text, so SQL typed there can be
            // saved as a new entry.
            EditSQL(null, string.Empty, txtContent.Text);
        }

        public void 修改SQL()
        {
            DataRow row = CurrentSQL;
            if (row == null) return;
            EditSQL(row, row["title"].ToString(), row["content"].ToString());
        }

        public void 删除SQL()
        {
            DataRow row = CurrentSQL;
            if (row == null) return;
            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除SQL收藏「" + row["title"] + "」，是否确定？", "删除SQL收藏确认")) return;
            SQLCollector.RemoveSQL(row["id"].ToString());
            Save();
            // The focused row changes after the removal, so the editor is refreshed.
            ShowContent();
        }

        /// <summary>
        /// 在所有分类中按标题、关键字与内容搜索
        /// </summary>
        public void 搜索()
        {
            string keywords = InputName("搜索SQL收藏", string.Empty);
            if (keywords.Length == 0) return;
            // Quotes are doubled for the filter literal, and [, % and * are wrapped in brackets so
            // that LIKE matches them literally. The bracket is replaced first so that the brackets
            // added later are not escaped again, for example "50%" becomes "50[%]".
            string k = keywords.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            // There is no categoryID term, so the search spans all categories until the next
            // category change calls BindSQL.
            sqlView.RowFilter = "title LIKE '%" + k + "%' OR keywords LIKE '%" + k + "%' OR content LIKE '%" + k + "%'";
            gcSQL.Text = " -- 搜索「" + keywords + "」的结果 -- ";
            ShowContent();
        }

        public void 在查询分器中打开()
        {
            DataRow row = CurrentSQL;
            if (row == null) return;
            DEConfigs.MdiParent.Open查询分析器(false, string.Empty, string.Empty, row["content"].ToString());
        }

        #endregion

        #region ICollector 成员(分类列表与收藏列表共用，按焦点区分)

        /// <summary>
        /// Categories are targeted only while their list has focus, and every other focus targets
        /// the snippet grid.
        /// </summary>
        public void Add()
        {
            if (lstCategory.Focused) 添加收藏分类(); else 添加SQL收藏();
        }

        public void Delete()
        {
            if (lstCategory.Focused) 删除分类(); else 删除SQL();
        }

        public void Modify()
        {
            if (lstCategory.Focused) 修改分类(); else 修改SQL();
        }

        public void Refurbish()
        {
            刷新();
        }

        /// <summary>
        /// 从SQL文件导入一条收藏
        /// </summary>
        public void Import()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            try
            {
                dialog.Filter = "sql 文件(*.sql)|*.sql|所有文件(*.*)|*.*";
                if (DialogResult.OK != dialog.ShowDialog()) return;
                // Nothing is stored until the add dialog's OK, and "report.sql" gives the title
                // "report".
                EditSQL(null, Path.GetFileNameWithoutExtension(dialog.FileName), DEUtility.LoadFile(dialog.FileName));
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("导入SQL文件时发生错误：" + ex.Message, "导入SQL文件时出错");
                LogManager.Log(this.GetType(), "导入SQL文件时发生错误", ex);
            }
            finally
            {
                dialog.Dispose();
            }
        }

        public void SaveAs()
        {
            DataRow row = CurrentSQL;
            if (row == null) return;
            try
            {
                // The snippet's title plus ".sql" is passed as the file name.
                DEUtility.SaveFile(row["content"].ToString(), row["title"] + ".sql");
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error(ex.Message, "保存文件时出错");
                LogManager.Log(this.GetType(), "保存文件时发生错误", ex);
            }
        }

        public void OpenWithIsqlw()
        {
            在查询分器中打开();
        }

        /// <summary>
        /// 在SQL操作平台中打开
        /// </summary>
        public void Open()
        {
            DataRow row = CurrentSQL;
            if (row == null) return;
            DEConfigs.SqlManager.BindEditor(row["content"].ToString());
        }

        public void OpenWithBrowser()
        {
            DataRow row = CurrentSQL;
            if (row == null) return;
            try
            {
                string title = row["title"].ToString();
                // Ampersands are escaped before < and >, so the entities those produce are not
                // escaped twice, for example "a<b" becomes "a&lt;b". The pre tag keeps the line
                // breaks.
                string body = "<pre>" + row["content"].ToString().Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") + "</pre>";
                // The temporary file is named after the row id, for example SQLCollector_7.htm, so
                // each snippet reuses its own file.
                string fileName = Path.Combine(Path.GetTempPath(), "SQLCollector_" + row["id"] + ".htm");
                DEUtility.SaveFileWithoutDialog(DEUtility.CreateExplorerDocument(title, body), fileName);
                DEConfigs.MdiParent.OpenWebBrowser(fileName, title, 80);
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("浏览SQL收藏时发生错误：" + ex.Message, "浏览SQL收藏时出错");
                LogManager.Log(this.GetType(), "浏览SQL收藏时发生错误", ex);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components holds barManager1, so the bars are disposed with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fill panel is added first because docking lays out the last-added controls first.
        /// The bar dock controls, category panel, splitter and top grid take their edges before
        /// gcContent fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcCategory = new GroupControl();
            this.lstCategory = new ListBox();
            this.splitterControl1 = new SplitterControl();
            this.gcSQL = new GroupControl();
            this.gridSQL = new GridControl();
            this.gridView1 = new GridView();
            this.colTitle = new GridColumn();
            this.colKeywords = new GridColumn();
            this.colDateCreated = new GridColumn();
            this.splitterControl2 = new SplitterControl();
            this.gcContent = new GroupControl();
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new BarManager();
            this.components.Add(this.barManager1);
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // gcCategory
            // 
            this.gcCategory.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.gcCategory.AppearanceCaption.Options.UseFont = true;
            this.gcCategory.Controls.Add(this.lstCategory);
            this.gcCategory.Dock = DockStyle.Left;
            this.gcCategory.Name = "gcCategory";
            this.gcCategory.Size = new Size(180, 400);
            this.gcCategory.Text = " -- 分类 -- ";
            // 
            // lstCategory
            // 
            this.lstCategory.BorderStyle = BorderStyle.None;
            this.lstCategory.Dock = DockStyle.Fill;
            this.lstCategory.IntegralHeight = false;
            this.lstCategory.Name = "lstCategory";
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = DockStyle.Left;
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new Size(5, 400);
            // 
            // gcSQL
            // 
            this.gcSQL.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.gcSQL.AppearanceCaption.Options.UseFont = true;
            this.gcSQL.Controls.Add(this.gridSQL);
            this.gcSQL.Dock = DockStyle.Top;
            this.gcSQL.Name = "gcSQL";
            this.gcSQL.Size = new Size(500, 200);
            this.gcSQL.Text = " -- SQL收藏 -- ";
            // 
            // gridSQL
            // 
            this.gridSQL.Dock = DockStyle.Fill;
            this.gridSQL.MainView = this.gridView1;
            this.gridSQL.Name = "gridSQL";
            this.gridSQL.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new GridColumn[] {
            this.colTitle,
            this.colKeywords,
            this.colDateCreated});
            this.gridView1.GridControl = this.gridSQL;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // colTitle
            // 
            this.colTitle.Caption = "标题";
            this.colTitle.FieldName = "title";
            this.colTitle.Name = "colTitle";
            this.colTitle.OptionsColumn.AllowEdit = false;
            this.colTitle.Visible = true;
            this.colTitle.VisibleIndex = 0;
            this.colTitle.Width = 240;
            // 
            // colKeywords
            // 
            this.colKeywords.Caption = "关键字";
            this.colKeywords.FieldName = "keywords";
            this.colKeywords.Name = "colKeywords";
            this.colKeywords.OptionsColumn.AllowEdit = false;
            this.colKeywords.Visible = true;
            this.colKeywords.VisibleIndex = 1;
            this.colKeywords.Width = 140;
            // 
            // colDateCreated
            // 
            this.colDateCreated.Caption = "收藏时间";
            this.colDateCreated.DisplayFormat.FormatString = "g";
            this.colDateCreated.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDateCreated.FieldName = "dateCreated";
            this.colDateCreated.Name = "colDateCreated";
            this.colDateCreated.OptionsColumn.AllowEdit = false;
            this.colDateCreated.Visible = true;
            this.colDateCreated.VisibleIndex = 2;
            this.colDateCreated.Width = 120;
            // 
            // splitterControl2
            // 
            this.splitterControl2.Dock = DockStyle.Top;
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new Size(500, 5);
            // 
            // gcContent
            // 
            this.gcContent.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.gcContent.AppearanceCaption.Options.UseFont = true;
            this.gcContent.Dock = DockStyle.Fill;
            this.gcContent.Name = "gcContent";
            this.gcContent.Text = " -- SQL -- ";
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
            // FrmSQLCollector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 450);
            this.Controls.Add(this.gcContent);
            this.Controls.Add(this.splitterControl2);
            this.Controls.Add(this.gcSQL);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.gcCategory);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FrmSQLCollector";
            this.Text = "SQL收藏";
            ((System.ComponentModel.ISupportInitialize)(this.gridSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
