/*
 * Shows every row of a MariaDB table or view in a grid and writes deletions and edits back when
 * saved. LoadData fills the inherited data set with SELECT * and binds its first table to the
 * grid. DeleteData only marks rows as deleted in that data set, and SaveData commits pending
 * edits, sends the whole data set through the data access plugin's UpdateDataSet and then reloads.
 * Until SaveData runs, nothing reaches the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;

namespace Pelbevex.DE.CodeSqlscript
{
    /// <summary>
    /// MariaDB 数据浏览器：显示表（或视图）的所有行，删除与修改经保存写回数据库
    /// </summary>
    public class DataViewerMariaDB : AbstractDataViewer
    {
        private DataGridView grid;

        public DataViewerMariaDB(string table, IDataaccess plugDataaccess)
            : base(table, plugDataaccess)
        {
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            //Mono 的 DataGridView 在绑定的表中由新行添加数据时出错（程序退出）：只修改与删除
            grid.AllowUserToAddRows = false;
            // Swallows grid conversion errors, such as text typed into a numeric cell, instead of
            // letting them throw.
            grid.DataError += new DataGridViewDataErrorEventHandler(grid_DataError);
            this.Controls.Add(grid);
        }

        public override Control DesignControl
        {
            get { return grid; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Data is loaded only on the first load; after that the current data, with any unsaved
            // changes, is kept.
            if (data == null)
            {
                LoadData();
            }
        }

        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        public override void LoadData()
        {
            // The table name is wrapped in backticks by Quote, so names with spaces or reserved
            // words work.
            data = plugDataaccess.ExecuteDataSet("SELECT * FROM " + SqlscriptMariaDB.Quote(table));
            data.Tables[0].TableName = table;
            grid.DataSource = data.Tables[0];
        }

        /// <summary>
        /// 删除选中的行（保存后写回数据库）
        /// </summary>
        public override void DeleteData()
        {
            //正在编辑的单元格先结束编辑，否则其值会写到删除后的当前行
            grid.EndEdit();
            // Rows are collected first and deduplicated, since several selected cells can belong
            // to one row and deleting while enumerating the selection would change it.
            List<DataRow> rows = new List<DataRow>();
            foreach (DataGridViewCell cell in grid.SelectedCells)
            {
                DataRowView view = grid.Rows[cell.RowIndex].DataBoundItem as DataRowView;
                if (view != null && !rows.Contains(view.Row))
                {
                    rows.Add(view.Row);
                }
            }
            foreach (DataRow row in rows)
            {
                // Delete only marks the row; the database sees the change only through SaveData.
                row.Delete();
            }
        }

        public override void SaveData()
        {
            grid.EndEdit();
            if (data == null)
            {
                return;
            }
            foreach (DataRow row in data.Tables[0].Rows)
            {
                // Rows marked Deleted are skipped because their current values cannot be accessed.
                if (row.RowState != DataRowState.Deleted)
                {
                    row.EndEdit();
                }
            }
            plugDataaccess.UpdateDataSet(data, table);
            // Reloading replaces the data set with the database's state after the update.
            LoadData();
        }
    }
}
