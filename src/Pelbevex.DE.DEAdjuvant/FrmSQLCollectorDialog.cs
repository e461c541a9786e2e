/*
 * Edits a snippet row of SQLCollector.SQLDataTable in place, or builds a new one when the row is
 * null, and fills the category combo from SQLCollector.CategoryDataTable. After construction a
 * caller may set CategoryID to preselect a category. OK checks the title, writes the fields, adds
 * a new row with its creation time, then commits and saves. OK has no DialogResult of its own, so
 * the form closes only after a successful save, and on an error it stays open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 添加或修改一条SQL收藏(保存到 SQLCollector.xml)。
    /// </summary>
    public class FrmSQLCollectorDialog : AbstractFrm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextEdit txtTitle;
        private ComboBoxEdit comCategory;
        private TextEdit txtKeywords;
        private MemoEdit txtContent;
        private SimpleButton btOk;
        private SimpleButton btCancel;
        private DataRow sqlRow;

        /// <summary>
        /// 添加或修改SQL收藏
        /// </summary>
        /// <param name="sqlRow">要修改的收藏(SQLCollector.SQLDataTable 的行)，为 null 时添加</param>
        /// <param name="title">标题</param>
        /// <param name="sqlText">SQL内容</param>
        public FrmSQLCollectorDialog(DataRow sqlRow, string title, string sqlText)
        {
            InitializeComponent();
            this.sqlRow = sqlRow;
            this.txtTitle.Text = title;
            this.txtContent.Text = sqlText;

            //没有分类时建立默认分类
            if (SQLCollector.CategoryDataTable.Rows.Count == 0)
            {
                // Creating a category when none exist keeps the combo non-empty, so the cast of
                // SelectedItem in btOk_Click always has an item.
                DataRow category = SQLCollector.CategoryDataTable.NewRow();
                category["name"] = "默认分类";
                SQLCollector.CategoryDataTable.Rows.Add(category);
                SQLCollector.CategoryDataTable.AcceptChanges();
            }
            // A new snippet has an empty id here, so no item matches and the first item stays
            // selected.
            string categoryID = sqlRow == null ? string.Empty : sqlRow["categoryID"].ToString();
            foreach (DataRow row in SQLCollector.CategoryDataTable.Rows)
            {
                ParmItem item = new ParmItem(row["name"].ToString(), row["id"].ToString());
                this.comCategory.Properties.Items.Add(item);
                // The first item is selected until a match turns up. A row in category 3 among ids
                // 1, 2 and 3 ends with item 3 selected.
                if (item.ValueField == categoryID || this.comCategory.SelectedIndex < 0)
                {
                    this.comCategory.SelectedItem = item;
                }
            }
            if (sqlRow != null)
            {
                this.Text = "修改SQL收藏";
                this.txtKeywords.Text = sqlRow["keywords"].ToString();
            }
            this.btOk.Click += new EventHandler(btOk_Click);
        }

        /// <summary>
        /// 收藏所在分类的编号
        /// </summary>
        public string CategoryID
        {
            // When no item matches the value, the current selection stays.
            set
            {
                foreach (ParmItem item in this.comCategory.Properties.Items)
                {
                    if (item.ValueField == value) this.comCategory.SelectedItem = item;
                }
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // A blank or all-whitespace title is flagged on the field and keeps the dialog open.
            if (this.txtTitle.Text.Trim().Length == 0)
            {
                ControlErrorTips(this.txtTitle, "请输入收藏的标题。", "输入错误");
                return;
            }
            try
            {
                // An existing row is changed directly, so the edits land in the shared table that
                // the collector's grid shows.
                DataRow row = sqlRow == null ? SQLCollector.SQLDataTable.NewRow() : sqlRow;
                row["title"] = this.txtTitle.Text.Trim();
                row["categoryID"] = ((ParmItem)this.comCategory.SelectedItem).ValueField;
                row["keywords"] = this.txtKeywords.Text.Trim();
                row["content"] = this.txtContent.Text;
                if (sqlRow == null)
                {
                    // The creation time is set only when a snippet is added, so edits keep the
                    // original time and its place in the newest-first sort.
                    row["dateCreated"] = DateTime.Now;
                    SQLCollector.SQLDataTable.Rows.Add(row);
                }
                SQLCollector.SQLDataTable.AcceptChanges();
                SQLCollector.SaveData();
                // This is reached only after SaveData returns, so a failed save leaves the dialog
                // open with the entered text.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("保存SQL收藏时发生错误：" + ex.Message, "保存SQL收藏时出错");
                LogManager.Log(this.GetType(), "保存SQL收藏时发生错误", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtTitle = new TextEdit();
            this.comCategory = new ComboBoxEdit();
            this.txtKeywords = new TextEdit();
            this.txtContent = new MemoEdit();
            this.btOk = new SimpleButton();
            this.btCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "标题：";
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.txtTitle.Location = new Point(60, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(412, 21);
            this.txtTitle.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Text = "分类：";
            // 
            // comCategory
            // 
            this.comCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comCategory.Location = new Point(60, 41);
            this.comCategory.Name = "comCategory";
            this.comCategory.Size = new Size(160, 21);
            this.comCategory.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(232, 44);
            this.label3.Text = "关键字：";
            // 
            // txtKeywords
            // 
            this.txtKeywords.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.txtKeywords.Location = new Point(290, 41);
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.Size = new Size(182, 21);
            this.txtKeywords.TabIndex = 2;
            // 
            // txtContent
            // 
            this.txtContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtContent.Font = new Font("Courier New", 9F);
            this.txtContent.Location = new Point(12, 72);
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new Size(460, 220);
            this.txtContent.TabIndex = 3;
            // 
            // btOk
            // 
            this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOk.Location = new Point(316, 302);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "确定";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(397, 302);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "取消";
            // 
            // FrmSQLCollectorDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(484, 337);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comCategory);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtKeywords);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSQLCollectorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "添加SQL收藏";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
