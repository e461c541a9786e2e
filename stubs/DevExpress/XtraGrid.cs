// 替代品（stand-in）：DevExpress.XtraGrid（.Views.Base、.Views.Grid、.Columns）的最小可用实现，并非 DevExpress 的代码。
// GridControl 就是一个 DataGridView：按 GridView.Columns 生成列，绑定 DataSource + DataMember，
// 行号（row handle）即 DataGridView 的行序号，GetDataRow 返回绑定的 DataRow 本身，编辑直接写回该行。
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	/// <summary>
	/// In this stub the navigator only holds a name; in DevExpress the embedded navigator is a
	/// visible control with record-navigation buttons.
	/// </summary>
	public class ControlNavigator
	{
		private string name = "";
		public string Name { get { return name; } set { name = value; } }
	}

	public class ViewRepositoryCollection : CollectionBase
	{
		public void AddRange(BaseView[] views) { foreach (BaseView v in views) List.Add(v); }
	}

	/// <summary>表格控件：DataGridView，列与选项来自 MainView（GridView）</summary>
	public class GridControl : DataGridView
	{
		private object dataSource;
		private string dataMember = "";
		private BaseView mainView;
		private ControlNavigator embeddedNavigator = new ControlNavigator();
		private RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		private ViewRepositoryCollection viewCollection = new ViewRepositoryCollection();
		private bool rebinding;
		private int focusedRow = -1;

		public GridControl()
		{
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToResizeRows = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			BackgroundColor = SystemColors.Window;
			RowTemplate.Height = 20;
		}

		public new object DataSource { get { return dataSource; } set { dataSource = value; Rebind(); } }
		public new string DataMember { get { return dataMember; } set { dataMember = value == null ? "" : value; Rebind(); } }
		public ControlNavigator EmbeddedNavigator { get { return embeddedNavigator; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public ViewRepositoryCollection ViewCollection { get { return viewCollection; } }

		public BaseView MainView
		{
			get { return mainView; }
			set { mainView = value; if (value != null) value.GridControl = this; Rebind(); }
		}

		internal GridView View { get { return mainView as GridView; } }

		/// <summary>绑定的表（DataSet + DataMember 或 DataTable）</summary>
		internal DataTable BoundTable
		{
			get
			{
				DataSet ds = dataSource as DataSet;
				if (ds != null) return dataMember != "" && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember] : null;
				return dataSource as DataTable;
			}
		}

		/// <summary>重新生成列并重新绑定</summary>
		internal void Rebind()
		{
			if (rebinding) return;
			rebinding = true;
			try
			{
				if (IsCurrentCellInEditMode) EndEdit();
				base.DataSource = null;
				Columns.Clear();
				GridView view = View;
				if (view != null)
				{
					view.ApplyOptions();
					DataTable table = BoundTable;
					foreach (GridColumn col in view.Columns)
					{
						DataColumn dc = table != null && col.FieldName != "" && table.Columns.Contains(col.FieldName) ? table.Columns[col.FieldName] : null;
						Columns.Add(col.CreateColumn(dc == null ? null : dc.DataType));
					}
					view.ApplyVisibleIndexes();
				}
				if (dataSource != null && (BoundTable != null || !(dataSource is DataSet)))
				{
					base.DataMember = dataSource is DataSet ? dataMember : "";
					base.DataSource = dataSource;
				}
			}
			finally
			{
				rebinding = false;
			}
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			GridView view = View;
			if (view != null && e.ColumnIndex >= 0 && e.ColumnIndex < view.Columns.Count)
			{
				GridColumn col = view.Columns[e.ColumnIndex];
				RepositoryItemImageComboBox ri = col.ColumnEdit as RepositoryItemImageComboBox;
				if (ri != null)
				{
					e.Value = ri.GetImage(e.Value);
					e.FormattingApplied = true;
				}
				else if (col.DisplayFormat.FormatType == FormatType.DateTime && col.DisplayFormat.FormatString != "" && e.Value is DateTime)
				{
					e.Value = ((DateTime)e.Value).ToString(col.DisplayFormat.FormatString);
					e.FormattingApplied = true;
				}
			}
			base.OnCellFormatting(e);
		}

		/// <summary>复选框一点即写回绑定行</summary>
		protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
		{
			base.OnCurrentCellDirtyStateChanged(e);
			if (IsCurrentCellDirty && CurrentCell is DataGridViewCheckBoxCell) CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>单元格的值一提交即结束该行的编辑，数据行里就是当前值</summary>
		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);
			if (e.RowIndex < 0 || e.RowIndex >= Rows.Count) return;
			DataRowView drv = Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (drv != null && drv.IsEdit) drv.EndEdit();
		}

		/// <summary>下拉列单击即进入编辑</summary>
		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			base.OnCellClick(e);
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is ComboEditColumn && !Columns[e.ColumnIndex].ReadOnly)
				BeginEdit(false);
		}

		/// <summary>下拉编辑时上下键留给下拉框（Mono 的表格会另行移动当前行并结束编辑）</summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (IsCurrentCellInEditMode && EditingControl is ComboEditingControl && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)) return true;
			return base.ProcessDataGridViewKey(e);
		}

		/// <summary>当前行一变即为视图的焦点行改变</summary>
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			int row = CurrentCell == null ? -1 : CurrentCell.RowIndex;
			if (row == focusedRow) return;
			int previous = focusedRow;
			focusedRow = row;
			if (View != null) View.OnFocusedRowChanged(previous, row);
		}

		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
			base.OnDataError(false, e);
		}
	}

	/// <summary>下拉编辑列：编辑控件是 ComboBoxEdit，下拉项来自列的 RepositoryItemComboBox</summary>
	internal class ComboEditColumn : DataGridViewColumn
	{
		public ComboEditColumn(RepositoryItemComboBox item) : base(new ComboEditCell())
		{
			Item = item;
		}
		public RepositoryItemComboBox Item;

		public override object Clone()
		{
			ComboEditColumn c = (ComboEditColumn)base.Clone();
			c.Item = Item;
			return c;
		}
	}

	internal class ComboEditCell : DataGridViewTextBoxCell
	{
		public override Type EditType { get { return typeof(ComboEditingControl); } }

		/// <summary>不调用基类：Mono 的文本框单元格会在此换成它自己的文本编辑控件</summary>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			ComboEditingControl c = (ComboEditingControl)DataGridView.EditingControl;
			c.EditingControlDataGridView = DataGridView;
			c.EditingControlRowIndex = rowIndex;
			c.Init(((ComboEditColumn)OwningColumn).Item, initialFormattedValue == null ? "" : initialFormattedValue.ToString());
		}
	}

	internal class ComboEditingControl : ComboBoxEdit, IDataGridViewEditingControl
	{
		private DataGridView grid;
		private int rowIndex;
		private bool changed, initializing;

		internal void Init(RepositoryItemComboBox item, string text)
		{
			initializing = true;
			SetProperties(item);
			SelectedIndex = FindStringExact(text);
			if (DropDownStyle != ComboBoxStyle.DropDownList) Text = text;
			initializing = false;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (initializing) return;
			NotifyChanged();
			// 先把选中值写回绑定行，处理程序随后读写同一行
			if (grid != null) grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			Properties.OnSelectedIndexChanged(this);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			NotifyChanged();
		}

		private void NotifyChanged()
		{
			if (grid == null || initializing) return;
			changed = true;
			grid.NotifyCurrentCellDirty(true);
		}

		public DataGridView EditingControlDataGridView { get { return grid; } set { grid = value; } }
		public object EditingControlFormattedValue { get { return Text; } set { Text = value == null ? "" : value.ToString(); } }
		public int EditingControlRowIndex { get { return rowIndex; } set { rowIndex = value; } }
		public bool EditingControlValueChanged { get { return changed; } set { changed = value; } }
		public Cursor EditingPanelCursor { get { return Cursors.Default; } }
		public bool RepositionEditingControlOnValueChange { get { return false; } }
		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return Text; }
		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
		public void PrepareEditingControlForEdit(bool selectAll) { }

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Home: case Keys.End: case Keys.Left: case Keys.Right: return true;
			}
			return !dataGridViewWantsInputKey;
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs
	{
		private int prevFocusedRowHandle, focusedRowHandle;
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { this.prevFocusedRowHandle = prevFocusedRowHandle; this.focusedRowHandle = focusedRowHandle; }
		public int PrevFocusedRowHandle { get { return prevFocusedRowHandle; } }
		public int FocusedRowHandle { get { return focusedRowHandle; } }
	}

	public class BaseView : Component, ISupportInitialize
	{
		private GridControl gridControl;
		private string name = "";
		public GridControl GridControl { get { return gridControl; } set { gridControl = value; } }
		public string Name { get { return name; } set { name = value; } }
		/// <summary>
		/// Does nothing in this stub, while DevExpress suspends view updates until EndInit; here
		/// only EndInit acts, by rebuilding the grid's columns and binding.
		/// </summary>
		public void BeginInit() { }
		public void EndInit() { if (gridControl != null) gridControl.Rebind(); }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsMenu
	{
		/// <summary>
		/// These menu flags are only stored in this stub and no column, footer or group-panel menu
		/// is ever shown, whereas DevExpress shows those menus when the flags are true.
		/// </summary>
		private bool enableColumnMenu = true, enableFooterMenu = true, enableGroupPanelMenu = true;
		public bool EnableColumnMenu { get { return enableColumnMenu; } set { enableColumnMenu = value; } }
		public bool EnableFooterMenu { get { return enableFooterMenu; } set { enableFooterMenu = value; } }
		public bool EnableGroupPanelMenu { get { return enableGroupPanelMenu; } set { enableGroupPanelMenu = value; } }
	}

	public class GridOptionsSelection
	{
		private bool multiSelect;
		public bool MultiSelect { get { return multiSelect; } set { multiSelect = value; } }
	}

	public class GridOptionsView
	{
		/// <summary>
		/// Only ColumnAutoWidth and ShowIndicator are read, in ApplyOptions; ShowDetailButtons,
		/// ShowFilterPanel and ShowGroupPanel change nothing in this stub, unlike DevExpress, where
		/// they show or hide those parts of the view.
		/// </summary>
		private bool columnAutoWidth = true, showDetailButtons = true, showFilterPanel = true, showGroupPanel = true, showIndicator = true;
		public bool ColumnAutoWidth { get { return columnAutoWidth; } set { columnAutoWidth = value; } }
		public bool ShowDetailButtons { get { return showDetailButtons; } set { showDetailButtons = value; } }
		public bool ShowFilterPanel { get { return showFilterPanel; } set { showFilterPanel = value; } }
		public bool ShowGroupPanel { get { return showGroupPanel; } set { showGroupPanel = value; } }
		public bool ShowIndicator { get { return showIndicator; } set { showIndicator = value; } }
	}

	/// <summary>表格视图：列、选项与行访问</summary>
	public class GridView : BaseView
	{
		private GridColumnCollection columns;
		private GridOptionsMenu optionsMenu = new GridOptionsMenu();
		private GridOptionsSelection optionsSelection = new GridOptionsSelection();
		private GridOptionsView optionsView = new GridOptionsView();

		public GridView() { columns = new GridColumnCollection(this); }

		/// <summary>焦点行改变（GridControl 的当前行改变时引发）</summary>
		public event FocusedRowChangedEventHandler FocusedRowChanged;

		internal void OnFocusedRowChanged(int previous, int focused)
		{
			if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(previous, focused));
		}

		public GridColumnCollection Columns { get { return columns; } }
		public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
		public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
		public GridOptionsView OptionsView { get { return optionsView; } }

		/// <summary>焦点行号；无焦点行时为负</summary>
		public int FocusedRowHandle
		{
			get
			{
				GridControl g = GridControl;
				return g == null || g.CurrentCell == null ? -1 : g.CurrentCell.RowIndex;
			}
		}

		/// <summary>行号对应的绑定 DataRow（就是数据表里的那一行）</summary>
		public DataRow GetDataRow(int rowHandle)
		{
			GridControl g = GridControl;
			if (g == null || rowHandle < 0 || rowHandle >= g.Rows.Count) return null;
			DataRowView drv = g.Rows[rowHandle].DataBoundItem as DataRowView;
			return drv == null ? null : drv.Row;
		}

		/// <summary>选中行的行号（按行序）；没有选中行时为焦点行</summary>
		public int[] GetSelectedRows()
		{
			GridControl g = GridControl;
			ArrayList list = new ArrayList();
			if (g != null)
				foreach (DataGridViewRow r in g.SelectedRows) list.Add(r.Index);
			if (list.Count == 0 && FocusedRowHandle >= 0) list.Add(FocusedRowHandle);
			list.Sort();
			return (int[])list.ToArray(typeof(int));
		}

		internal void ApplyOptions()
		{
			GridControl g = GridControl;
			g.MultiSelect = optionsSelection.MultiSelect;
			g.RowHeadersVisible = optionsView.ShowIndicator;
			g.AutoSizeColumnsMode = optionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
		}

		/// <summary>按 VisibleIndex 排列显示的列</summary>
		internal void ApplyVisibleIndexes()
		{
			GridControl g = GridControl;
			if (g == null || g.Columns.Count != columns.Count) return;
			ArrayList shown = new ArrayList();
			foreach (GridColumn c in columns) if (c.VisibleIndex >= 0) shown.Add(c);
			shown.Sort(new VisibleIndexComparer());
			int n = 0;
			foreach (GridColumn c in shown) g.Columns[columns.IndexOf(c)].DisplayIndex = n++;
			for (int i = 0; i < columns.Count; i++)
			{
				if (columns[i].VisibleIndex < 0) g.Columns[i].DisplayIndex = n++;
				g.Columns[i].Visible = columns[i].VisibleIndex >= 0;
			}
		}

		internal int MaxVisibleIndex
		{
			get
			{
				int max = -1;
				foreach (GridColumn c in columns) max = Math.Max(max, c.VisibleIndex);
				return max;
			}
		}

		private class VisibleIndexComparer : IComparer
		{
			public int Compare(object x, object y) { return ((GridColumn)x).VisibleIndex.CompareTo(((GridColumn)y).VisibleIndex); }
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		private GridColumn owner;
		private bool allowEdit = true, allowMove = true, fixedWidth, readOnly;
		internal OptionsColumn(GridColumn owner) { this.owner = owner; }
		public bool AllowEdit { get { return allowEdit; } set { allowEdit = value; owner.Apply(); } }
		/// <summary>
		/// Stored only in this stub; the user cannot reorder columns either way, unlike DevExpress,
		/// where AllowMove lets columns be dragged to new positions.
		/// </summary>
		public bool AllowMove { get { return allowMove; } set { allowMove = value; } }
		public bool FixedWidth { get { return fixedWidth; } set { fixedWidth = value; owner.Apply(); } }
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; owner.Apply(); } }
	}

	public class OptionsColumnFilter
	{
		/// <summary>
		/// Stored only in this stub; no filtering is offered, unlike DevExpress, where these flags
		/// enable the column filter and auto filter row.
		/// </summary>
		private bool allowAutoFilter = true, allowFilter = true;
		public bool AllowAutoFilter { get { return allowAutoFilter; } set { allowAutoFilter = value; } }
		public bool AllowFilter { get { return allowFilter; } set { allowFilter = value; } }
	}

	public class GridColumnCollection : CollectionBase
	{
		private GridView view;
		internal GridColumnCollection(GridView view) { this.view = view; }
		public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
		public int Add(GridColumn column) { return List.Add(column); }
		public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) List.Add(c); }
		public int IndexOf(GridColumn column) { return List.IndexOf(column); }
		protected override void OnInsertComplete(int index, object value) { ((GridColumn)value).view = view; }
	}

	/// <summary>表格列：字段、标题、显示位置、宽度、编辑器；改动即作用到 DataGridView 的列上</summary>
	public class GridColumn : Component
	{
		internal GridView view;
		internal DataGridViewColumn column;
		private string caption = "", fieldName = "", name = "";
		private int visibleIndex = -1, width = 75, minWidth;
		private RepositoryItem columnEdit;
		/// <summary>
		/// These appearance objects are kept but never applied to cells or headers in this stub,
		/// unlike DevExpress, which draws with them.
		/// </summary>
		private AppearanceObject appearanceCell = new AppearanceObject(), appearanceHeader = new AppearanceObject();
		private FormatInfo displayFormat = new FormatInfo();
		private OptionsColumn optionsColumn;
		private OptionsColumnFilter optionsFilter = new OptionsColumnFilter();

		public GridColumn() { optionsColumn = new OptionsColumn(this); }

		public string Caption { get { return caption; } set { caption = value; Apply(); } }
		public string Name { get { return name; } set { name = value; } }
		public int Width { get { return width; } set { width = value; Apply(); } }
		public int MinWidth { get { return minWidth; } set { minWidth = value; Apply(); } }
		public AppearanceObject AppearanceCell { get { return appearanceCell; } }
		public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
		public FormatInfo DisplayFormat { get { return displayFormat; } }
		public OptionsColumn OptionsColumn { get { return optionsColumn; } }
		public OptionsColumnFilter OptionsFilter { get { return optionsFilter; } }

		public string FieldName { get { return fieldName; } set { fieldName = value == null ? "" : value; Rebind(); } }
		public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Rebind(); } }

		/// <summary>显示位置；-1 为隐藏</summary>
		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = value < 0 ? -1 : value; ApplyVisible(); }
		}

		public bool Visible
		{
			get { return visibleIndex >= 0; }
			set
			{
				if (value == Visible) return;
				visibleIndex = value ? (view == null ? 0 : view.MaxVisibleIndex + 1) : -1;
				ApplyVisible();
			}
		}

		private void ApplyVisible()
		{
			if (view != null) view.ApplyVisibleIndexes();
		}

		private void Rebind()
		{
			if (view != null && view.GridControl != null) view.GridControl.Rebind();
		}

		/// <summary>按编辑器与字段类型生成 DataGridView 列</summary>
		internal DataGridViewColumn CreateColumn(Type dataType)
		{
			if (columnEdit is RepositoryItemComboBox) column = new ComboEditColumn((RepositoryItemComboBox)columnEdit);
			else if (columnEdit is RepositoryItemImageComboBox)
			{
				DataGridViewImageColumn ic = new DataGridViewImageColumn();
				ic.ImageLayout = DataGridViewImageCellLayout.Normal;
				ic.DefaultCellStyle.NullValue = null;
				column = ic;
			}
			else if (dataType == typeof(bool)) column = new DataGridViewCheckBoxColumn();
			else column = new DataGridViewTextBoxColumn();
			column.DataPropertyName = fieldName;
			column.Name = name != "" ? name : fieldName;
			// Header clicks never sort in this stub, while DevExpress columns sort on a header
			// click by default.
			column.SortMode = DataGridViewColumnSortMode.NotSortable;
			Apply();
			return column;
		}

		internal void Apply()
		{
			if (column == null) return;
			column.HeaderText = caption;
			column.MinimumWidth = Math.Max(2, minWidth);
			column.Width = Math.Max(column.MinimumWidth, width);
			column.FillWeight = Math.Max(1, width);
			column.ReadOnly = !optionsColumn.AllowEdit || optionsColumn.ReadOnly || (columnEdit != null && columnEdit.ReadOnly);
			column.Resizable = optionsColumn.FixedWidth ? DataGridViewTriState.False : DataGridViewTriState.True;
		}
	}
}
