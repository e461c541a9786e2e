/*
 * Edits a MariaDB table's column list in a grid whose rows are the table's columns. Bind adds the
 * Temp flag, normalises Length and accepts all changes, so later edits show up as Added, Modified
 * or Deleted row states. GetModifyTableSQL turns those states and the original row versions into
 * an ALTER TABLE, or into a CREATE TABLE through SqlscriptMariaDB while the table is new. Rows
 * flagged Temp stay in the grid but are left out of the SQL and of ColumnLength, and are carried
 * across Refresh and through GetTempColumns and LoadTempColumns. Grid events keep length,
 * precision, decimals and identity consistent with the chosen type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Pelbevex.DE.Common;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.Model;

namespace Pelbevex.DE.CodeSqlscript
{
    /// <summary>
    /// MariaDB 数据表设计器：表格的每行为表的一个字段。
    /// 临时列（Temp）不写入数据库，由宿主以 GetTempColumns 保存到 SerializePath（&lt;方案&gt;/&lt;表&gt;.tableex）。
    /// </summary>
    public class TableDesignMariaDB : AbstractTableDesign
    {
        /// <summary>
        /// Name of the bool flag column that Bind adds to the column table.
        /// </summary>
        private const string TEMP = "Temp";
        private DataGridView grid;
        /// <summary>
        /// Besides the known types, Bind adds any unknown type found in the table so that its cells
        /// can show it.
        /// </summary>
        private DataGridViewComboBoxColumn colTypes;

        public TableDesignMariaDB(string table, bool created, IDataaccess dal)
            : base(table, created, dal)
        {
            // Must be set before InitGrid, which fills the type list from it; InitGrid in turn
            // must run before Initialize, because Bind uses the grid and colTypes.
            this.dataTypeCollection = SqlscriptMariaDB.DataTypes;
            this.caption = created ? "新建数据表" : "设计数据表「" + table + "」";
            InitGrid();
            Initialize();
        }

        public override Control DesignControl
        {
            get { return designControl; }
        }

        public override int ColumnLength
        {
            // Counts only live rows not flagged Temp.
            get { return Columns(false).Count; }
        }

        public override void Initialize()
        {
            if (created)
            {
                // A new table starts from an empty column set.
                Bind(new DatacolumnsBUSEntity());
            }
            else
            {
                Refresh();
            }
        }

        #region 表格
        private void InitGrid()
        {
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            // Only the columns added below are shown, each bound through its DataPropertyName.
            grid.AutoGenerateColumns = false;
            //新列由 InsertColumn（插入列）添加；Mono 的 DataGridView 在绑定的表中由新行添加数据时出错
            grid.AllowUserToAddRows = false;

            AddColumn(new DataGridViewTextBoxColumn(), "Name", "列名", 130);
            colTypes = new DataGridViewComboBoxColumn();
            foreach (ParmDatatype type in dataTypeCollection.List)
            {
                colTypes.Items.Add(type.Name);
            }
            AddColumn(colTypes, "Types", "数据类型", 100);
            AddColumn(new DataGridViewTextBoxColumn(), "Length", "长度", 50);
            AddColumn(new DataGridViewTextBoxColumn(), "Precisionvalue", "精度", 50);
            AddColumn(new DataGridViewTextBoxColumn(), "Decimaldigitvalue", "小数位数", 60);
            AddColumn(new DataGridViewCheckBoxColumn(), "Isnullable", "允许空", 50);
            AddColumn(new DataGridViewTextBoxColumn(), "Defaultvalue", "默认值", 100);
            AddColumn(new DataGridViewCheckBoxColumn(), "Identity", "标识", 40);
            AddColumn(new DataGridViewCheckBoxColumn(), "Primarykey", "主键", 40);
            AddColumn(new DataGridViewTextBoxColumn(), "Columnremark", "说明", 180);
            // Users cannot toggle it; only AddTempColumn sets it.
            AddColumn(new DataGridViewCheckBoxColumn(), TEMP, "临时列", 50).ReadOnly = true;

            grid.DataError += new DataGridViewDataErrorEventHandler(grid_DataError);
            // Check box and combo box edits are committed at once, so CellValueChanged fires
            // immediately rather than when the cell is left.
            grid.CurrentCellDirtyStateChanged += new EventHandler(grid_CurrentCellDirtyStateChanged);
            grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);
            grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(grid_CellBeginEdit);

            this.Controls.Add(grid);
            this.designControl = grid;
        }

        private DataGridViewColumn AddColumn(DataGridViewColumn column, string field, string header, int width)
        {
            column.DataPropertyName = field;
            // The column's Name equals its field, so code can find cells by field name, e.g.
            // Cells["Types"].
            column.Name = field;
            column.HeaderText = header;
            column.Width = width;
            grid.Columns.Add(column);
            return column;
        }

        private void Bind(DataSet columns)
        {
            DataTable table = columns.Tables[0];
            if (!table.Columns.Contains(TEMP))
            {
                table.Columns.Add(TEMP, typeof(bool)).DefaultValue = false;
            }
            foreach (DataRow row in table.Rows)
            {
                row[TEMP] = false;
                //bit 的位数在精度中
                ParmDatatype type = dataTypeCollection[row["Types"].ToString()];
                if (row["Length"] == DBNull.Value || (type != null && type.AllowChangeLength && Convert.ToInt32(row["Length"]) == 0))
                {
                    // E.g. a bit(8) column read with Length 0 and Precisionvalue 8 gets Length 8;
                    // a type with no changeable length gets Length 0.
                    row["Length"] = type != null && type.AllowChangeLength ? row["Precisionvalue"] : 0;
                }
                //数据库中有而列表中没有的类型
                if (!colTypes.Items.Contains(row["Types"].ToString()))
                {
                    // Without this, a combo cell holding a type not in its list would raise a
                    // DataError.
                    colTypes.Items.Add(row["Types"].ToString());
                }
            }
            // All loaded rows become Unchanged, so the Temp and Length adjustments above are not
            // counted as edits by GetModifyTableSQL.
            table.AcceptChanges();
            // NewRow raises this event, so every row created by InsertColumn or AddTempColumn
            // starts with these defaults.
            table.TableNewRow += new DataTableNewRowEventHandler(table_TableNewRow);

            this.dataColumns = columns;
            grid.DataSource = table;
        }

        /// <summary>
        /// 新列的默认值
        /// </summary>
        private void table_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            int i = SqlscriptMariaDB.Live(dataColumns).Count + 1;
            // Starts at the live row count plus one and skips names in use (case-insensitively),
            // e.g. with Column1 and Column3 it tries Column3, then takes Column4.
            while (Find("Column" + i) != null) { i++; }
            e.Row["Name"] = "Column" + i;
            e.Row["Types"] = "varchar";
            // The default varchar length comes from DataTypesMariaDB.
            e.Row["Length"] = dataTypeCollection["varchar"].DefaultLength;
        }

        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (grid.CurrentCell is DataGridViewCheckBoxCell || grid.CurrentCell is DataGridViewComboBoxCell)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// 改变类型时取该类型的默认长度、精度与小数位数
        /// </summary>
        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to the type column; row index -1 is the header.
            if (e.RowIndex < 0 || grid.Columns[e.ColumnIndex] != colTypes)
            {
                return;
            }
            DataRowView view = grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
            ParmDatatype type = dataTypeCollection[Convert.ToString(grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)];
            if (view == null || type == null)
            {
                return;
            }
            // Changing the type overwrites any size already typed, with the new type's defaults,
            // or 0 where the type has none.
            view.Row["Length"] = type.AllowChangeLength ? type.DefaultLength : 0;
            view.Row["Precisionvalue"] = type.HavePrecision ? type.DefaultPrecision : 0;
            view.Row["Decimaldigitvalue"] = type.HaveDecimaldigit ? type.DefaultDecimaldigit : 0;
            if (!type.HaveIdentity)
            {
                // An identity flag left on a type that cannot be identity would produce
                // AUTO_INCREMENT on it.
                view.Row["Identity"] = false;
            }
        }

        /// <summary>
        /// 类型没有的长度、精度、小数位数与标识不能编辑
        /// </summary>
        private void grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            ParmDatatype type = dataTypeCollection[Convert.ToString(grid.Rows[e.RowIndex].Cells["Types"].Value)];
            // For a type missing from the list, every field stays editable.
            if (type == null)
            {
                return;
            }
            switch (grid.Columns[e.ColumnIndex].Name)
            {
                case "Length": e.Cancel = !type.AllowChangeLength; break;
                case "Precisionvalue": e.Cancel = !type.HavePrecision; break;
                case "Decimaldigitvalue": e.Cancel = !type.HaveDecimaldigit; break;
                case "Identity": e.Cancel = !type.HaveIdentity; break;
            }
        }

        /// <summary>
        /// 选中的单元格所在的行
        /// </summary>
        private List<DataRow> SelectedRows()
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataGridViewCell cell in grid.SelectedCells)
            {
                // Each row is listed once, however many of its cells are selected.
                DataRowView view = grid.Rows[cell.RowIndex].DataBoundItem as DataRowView;
                if (view != null && !rows.Contains(view.Row))
                {
                    rows.Add(view.Row);
                }
            }
            return rows;
        }

        private DataRow Find(string name)
        {
            foreach (DataRow row in SqlscriptMariaDB.Live(dataColumns))
            {
                // The search is trimmed and case-insensitive, and deleted rows are ignored, so a
                // deleted column's name can be reused.
                if (SqlscriptMariaDB.Str(row, "Name").ToLower() == name.Trim().ToLower())
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// 表的列（temp 为 true 时为临时列）
        /// </summary>
        private List<DataRow> Columns(bool temp)
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in SqlscriptMariaDB.Live(dataColumns))
            {
                if (SqlscriptMariaDB.Bool(row, TEMP) == temp)
                {
                    rows.Add(row);
                }
            }
            return rows;
        }
        #endregion

        #region 操作
        /// <summary>
        /// 选中的列设为主键，其它列取消主键；选中的列都已是主键时取消之
        /// </summary>
        public override void SetPrimaryKey()
        {
            List<DataRow> selected = SelectedRows();
            if (selected.Count == 0)
            {
                return;
            }
            // key is true when any selected row is not yet a key. When all selected rows already
            // are keys, key stays false and every row loses its key flag, not only the selected
            // ones.
            bool key = false;
            foreach (DataRow row in selected)
            {
                key = key || !SqlscriptMariaDB.Bool(row, "Primarykey");
            }
            foreach (DataRow row in SqlscriptMariaDB.Live(dataColumns))
            {
                bool b = key && selected.Contains(row);
                // The value is written only when it differs, so rows that keep their flag are not
                // touched.
                if (SqlscriptMariaDB.Bool(row, "Primarykey") != b)
                {
                    row["Primarykey"] = b;
                }
                if (b && SqlscriptMariaDB.Bool(row, "Isnullable"))
                {
                    // A primary key column cannot allow NULL.
                    row["Isnullable"] = false;
                }
            }
        }

        /// <summary>
        /// 在当前行前插入新列
        /// </summary>
        public override void InsertColumn()
        {
            DataTable table = dataColumns.Tables[0];
            // NewRow fires table_TableNewRow, which fills in the default name and type.
            DataRow row = table.NewRow();
            DataRowView current = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (current == null)
            {
                table.Rows.Add(row);
            }
            else
            {
                // The index counts rows marked Deleted too, because they stay in Rows until
                // changes are accepted.
                table.Rows.InsertAt(row, table.Rows.IndexOf(current.Row));
            }
        }

        public override void DelSelected()
        {
            //正在编辑的单元格先结束编辑，否则其值会写到删除后的当前行
            grid.EndEdit();
            foreach (DataRow row in SelectedRows())
            {
                // DataRow.Delete removes an Added row entirely, so a column added and deleted
                // before saving produces no DROP COLUMN.
                row.Delete();
            }
        }

        public override void SelectAll()
        {
            grid.SelectAll();
        }

        /// <summary>
        /// 从数据库重新读取表的列（新建的表未保存时保留设计），临时列保留
        /// </summary>
        public override void Refresh()
        {
            // A new table that is not in the database yet keeps its current design.
            if (created && !TableExists())
            {
                return;
            }
            // The temp rows are captured before Bind replaces dataColumns; their values are copied
            // back afterwards.
            List<DataRow> temps = dataColumns == null ? new List<DataRow>() : Columns(true);
            // Once the table exists the designer switches from CREATE to ALTER mode.
            created = false;
            this.caption = "设计数据表「" + table + "」";
            Bind(dal.GetColumns(table));
            foreach (DataRow row in temps)
            {
                // AddTempColumn skips a temp row whose name now belongs to a database column.
                AddTempColumn(row);
            }
        }

        private bool TableExists()
        {
            DataSet tables = dal.GetTables();
            foreach (DataRow row in tables.Tables[0].Rows)
            {
                // Names are compared trimmed and case-insensitively; an empty table name never
                // matches.
                if (table.Trim().Length > 0 && row["name"].ToString().ToLower() == table.Trim().ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 临时列
        /// <summary>
        /// 载入 SerializePath 中保存的临时列
        /// </summary>
        public override void LoadTempColumns()
        {
            // An empty path or a missing file leaves the columns unchanged.
            if (serializePath.Length == 0 || !File.Exists(serializePath))
            {
                return;
            }
            // The file holds the DataSet produced by GetTempColumns, with Tables[0] carrying the
            // same column names as the column table.
            DataSet temps = (DataSet)DataTransfer.DeserializeObject(serializePath);
            foreach (DataRow row in temps.Tables[0].Rows)
            {
                AddTempColumn(row);
            }
        }

        /// <summary>
        /// 添加临时列 Checked（是否选中）
        /// </summary>
        public override void AddTempColumn_Checked()
        {
            DataTable values = new DataTable();
            foreach (string column in new string[] { "Name", "Types", "Length", "Isnullable", "Defaultvalue", "Columnremark" })
            {
                values.Columns.Add(column);
            }
            // Adds a Checked column of type bit(1) with default 0; nothing is added if a column of
            // that name exists.
            AddTempColumn(values.Rows.Add("Checked", "bit", 1, false, "0", "是否选中"));
        }

        private void AddTempColumn(DataRow source)
        {
            if (Find(SqlscriptMariaDB.Str(source, "Name")) != null)
            {
                return;
            }
            DataTable table = dataColumns.Tables[0];
            DataRow row = table.NewRow();
            foreach (DataColumn column in source.Table.Columns)
            {
                // Only columns that exist in the target, are writable and hold a value are copied;
                // other fields keep the defaults set by table_TableNewRow.
                if (table.Columns.Contains(column.ColumnName) && !table.Columns[column.ColumnName].ReadOnly && source[column] != DBNull.Value)
                {
                    row[column.ColumnName] = source[column];
                }
            }
            // Flagged so it is left out of the SQL and of ColumnLength; it is still an Added row.
            row[TEMP] = true;
            table.Rows.Add(row);
        }

        /// <summary>
        /// 临时列：Tables[0] 的列与 GetColumns 的字段表同名（DEUtility.LoadTmpColumns 按列名读回）
        /// </summary>
        public override DataSet GetTempColumns()
        {
            DataTable source = dataColumns.Tables[0];
            DataTable temps = new DataTable(source.TableName);
            foreach (DataColumn column in source.Columns)
            {
                // Read-only columns and the Temp flag itself are left out of the saved table.
                if (!column.ReadOnly && column.ColumnName != TEMP)
                {
                    temps.Columns.Add(column.ColumnName, column.DataType);
                }
            }
            foreach (DataRow row in Columns(true))
            {
                DataRow temp = temps.NewRow();
                foreach (DataColumn column in temps.Columns)
                {
                    temp[column.ColumnName] = row[column.ColumnName];
                }
                temps.Rows.Add(temp);
            }
            DataSet data = new DataSet();
            data.Tables.Add(temps);
            return data;
        }
        #endregion

        #region SQL
        /// <summary>
        /// 新表为 CREATE TABLE，已有的表为 ALTER TABLE（删除、修改、添加的列与主键），无更改时为空字符串
        /// </summary>
        public override string GetModifyTableSQL()
        {
            // Pending cell and row edits are committed first so that the row states and values
            // read below are current.
            grid.EndEdit();
            foreach (DataRow row in SqlscriptMariaDB.Live(dataColumns))
            {
                row.EndEdit();
            }
            if (created)
            {
                // Temp rows are skipped by GetCreateTableSQL.
                return new SqlscriptMariaDB(dal, caption, string.Empty).GetCreateTableSQL(dataColumns, table);
            }

            List<string> changes = new List<string>();
            List<DataRow> oldKeys = new List<DataRow>(), newKeys = new List<DataRow>();
            // Name of the last kept column before the current row, used to place added columns.
            string previous = null;
            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                // The original key flag is also read for Deleted rows, whose original version
                // stays readable.
                if (row.RowState != DataRowState.Added && Convert.ToBoolean(row["Primarykey", DataRowVersion.Original]))
                {
                    oldKeys.Add(row);
                }
                if (row.RowState == DataRowState.Deleted)
                {
                    // A deleted column is dropped by the name it had in the database.
                    changes.Add("DROP COLUMN " + SqlscriptMariaDB.Quote(row["Name", DataRowVersion.Original].ToString()));
                    continue;
                }
                if (SqlscriptMariaDB.Bool(row, TEMP))
                {
                    continue;
                }
                if (row.RowState == DataRowState.Added)
                {
                    // Added columns go where they sit in the grid, e.g. a new row after Name gives
                    // ADD COLUMN ... AFTER `Name`, and a new first row gives FIRST.
                    changes.Add("ADD COLUMN " + SqlscriptMariaDB.ColumnDefinition(row) + (previous == null ? " FIRST" : " AFTER " + SqlscriptMariaDB.Quote(previous)));
                }
                else if (row.RowState == DataRowState.Modified)
                {
                    // CHANGE COLUMN uses the original name, so renames work; KeptType keeps the
                    // database's full type when the size fields are unchanged.
                    changes.Add("CHANGE COLUMN " + SqlscriptMariaDB.Quote(row["Name", DataRowVersion.Original].ToString()) + " " + SqlscriptMariaDB.ColumnDefinition(row, KeptType(row)));
                }
                if (SqlscriptMariaDB.Bool(row, "Primarykey"))
                {
                    newKeys.Add(row);
                }
                // Unchanged columns also update previous, so AFTER always refers to the nearest
                // kept column.
                previous = SqlscriptMariaDB.Str(row, "Name");
            }

            bool keysChanged = oldKeys.Count != newKeys.Count;
            bool keysLeft = false;
            foreach (DataRow row in oldKeys)
            {
                // The key changes when the counts differ or any old key row is no longer a key.
                keysChanged = keysChanged || !newKeys.Contains(row);
                keysLeft = keysLeft || row.RowState != DataRowState.Deleted;
            }
            if (keysChanged)
            {
                //主键的列全部删除时主键随之删除
                if (keysLeft)
                {
                    // E.g. if the old key Id was deleted and Code becomes the key, keysLeft is
                    // false and only ADD PRIMARY KEY (`Code`) is written.
                    changes.Add("DROP PRIMARY KEY");
                }
                if (newKeys.Count > 0)
                {
                    List<string> names = new List<string>();
                    foreach (DataRow row in newKeys)
                    {
                        names.Add(SqlscriptMariaDB.Quote(SqlscriptMariaDB.Str(row, "Name")));
                    }
                    changes.Add("ADD PRIMARY KEY (" + string.Join(", ", names.ToArray()) + ")");
                }
            }

            // All changes go into one ALTER TABLE, separated by commas; with no changes the result
            // is an empty string.
            return changes.Count == 0 ? string.Empty
                : "ALTER TABLE " + SqlscriptMariaDB.Quote(table) + "\n\t" + string.Join(",\n\t", changes.ToArray());
        }

        /// <summary>
        /// 类型、长度、精度与小数位数都没有改的列在数据库中的完整类型（如 int unsigned、enum('x','y')），否则为 null
        /// </summary>
        private string KeptType(DataRow row)
        {
            foreach (string field in new string[] { "Types", "Length", "Precisionvalue", "Decimaldigitvalue" })
            {
                // Any change in type, length, precision or decimals gives null, so
                // ColumnDefinition builds the type through ColumnType.
                if (!row[field, DataRowVersion.Original].Equals(row[field]))
                {
                    return null;
                }
            }
            //GetColumns 的 Tables[1] 为 information_schema.COLUMNS 的原始信息
            foreach (DataRow column in dataColumns.Tables[1].Rows)
            {
                // Columns are matched by their original name, because a renamed column still has
                // its old name in the database.
                if (column["COLUMN_NAME"].Equals(row["Name", DataRowVersion.Original]))
                {
                    return column["COLUMN_TYPE"].ToString();
                }
            }
            return null;
        }
        #endregion
    }
}
