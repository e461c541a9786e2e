// 替代品（stand-in）：DevExpress.XtraTreeList 的最小可用实现，并非 DevExpress 的代码。
// 本项目只用无绑定的单层节点，故 TreeList 是一个详细视图的 ListView：每列一个 TreeListColumn，每个节点一行。
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// TreeList is a details-view ListView. Its shown columns, sorted by VisibleIndex, become the
	/// column headers. Each node is one ListViewItem whose texts come from its values array,
	/// indexed by each shown column's position in Columns. Any column change calls RebuildColumns,
	/// which also refreshes every node.
	/// </summary>
	public class TreeListOptionsMenu
	{
		private bool enableColumnMenu = true, enableFooterMenu = true;
		public bool EnableColumnMenu { get { return enableColumnMenu; } set { enableColumnMenu = value; } }
		public bool EnableFooterMenu { get { return enableFooterMenu; } set { enableFooterMenu = value; } }
	}

	public class TreeListOptionsView
	{
		private bool showIndicator = true, showRoot = true;
		public bool ShowIndicator { get { return showIndicator; } set { showIndicator = value; } }
		public bool ShowRoot { get { return showRoot; } set { showRoot = value; } }
	}

	public class TreeList : ListView, ISupportInitialize
	{
		private TreeListColumnCollection columns;
		private TreeListNodes nodes;
		private TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
		private TreeListOptionsView optionsView = new TreeListOptionsView();
		private RepositoryItemCollection repositoryItems = new RepositoryItemCollection();

		public TreeList()
		{
			columns = new TreeListColumnCollection(this);
			nodes = new TreeListNodes(this);
			View = System.Windows.Forms.View.Details;
			FullRowSelect = true;
			HideSelection = false;
			MultiSelect = false;
		}

		public new TreeListColumnCollection Columns { get { return columns; } }
		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListOptionsMenu OptionsMenu { get { return optionsMenu; } }
		public TreeListOptionsView OptionsView { get { return optionsView; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public object SelectImageList { get { return SmallImageList; } set { SmallImageList = value as ImageList; } }

		/// <summary>选中的节点；未选中时为 null</summary>
		public TreeListNode FocusedNode
		{
			// Only a getter exists, unlike DevExpress, where setting FocusedNode moves the focus.
			get
			{
				if (SelectedItems.Count > 0) return (TreeListNode)SelectedItems[0].Tag;
				return FocusedItem == null ? null : (TreeListNode)FocusedItem.Tag;
			}
		}

		/// <summary>追加一个节点；values 依次对应各列</summary>
		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			// parentNode is ignored and every node is added flat at the top level, unlike
			// DevExpress, which appends the new node as a child of parentNode.
			TreeListNode node = new TreeListNode(this, (object[])nodeData);
			nodes.Add(node);
			return node;
		}

		/// <summary>按 VisibleIndex 重建列头</summary>
		internal void RebuildColumns()
		{
			base.Columns.Clear();
			ArrayList shown = new ArrayList();
			foreach (TreeListColumn c in columns) if (c.VisibleIndex >= 0) shown.Add(c);
			shown.Sort(new IndexComparer());
			foreach (TreeListColumn c in shown) base.Columns.Add(c.Caption, c.Width);
			foreach (TreeListNode n in nodes) n.Update();
		}

		internal int[] ShownColumnIndexes
		{
			get
			{
				ArrayList shown = new ArrayList();
				foreach (TreeListColumn c in columns) if (c.VisibleIndex >= 0) shown.Add(c);
				shown.Sort(new IndexComparer());
				int[] result = new int[shown.Count];
				for (int i = 0; i < shown.Count; i++) result[i] = columns.IndexOf((TreeListColumn)shown[i]);
				return result;
			}
		}

		private class IndexComparer : IComparer
		{
			public int Compare(object x, object y) { return ((TreeListColumn)x).VisibleIndex.CompareTo(((TreeListColumn)y).VisibleIndex); }
		}

		public void BeginInit() { }
		public void EndInit() { RebuildColumns(); }
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		private bool allowEdit = true, fixedWidth;
		public bool AllowEdit { get { return allowEdit; } set { allowEdit = value; } }
		public bool FixedWidth { get { return fixedWidth; } set { fixedWidth = value; } }
	}

	public class TreeListColumnCollection : CollectionBase
	{
		private TreeList owner;
		internal TreeListColumnCollection(TreeList owner) { this.owner = owner; }
		public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
		public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) List.Add(c); }
		internal int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
		protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).owner = owner; owner.RebuildColumns(); }
	}

	public class TreeListColumn
	{
		internal TreeList owner;
		private string caption = "", fieldName = "", name = "";
		private int visibleIndex = -1, width = 75;
		private RepositoryItem columnEdit;
		private TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();

		public string Caption { get { return caption; } set { caption = value; Changed(); } }
		public string FieldName { get { return fieldName; } set { fieldName = value; } }
		public string Name { get { return name; } set { name = value; } }
		public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(); } }
		public int Width { get { return width; } set { width = value; Changed(); } }
		public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; } }
		public TreeListOptionsColumn OptionsColumn { get { return optionsColumn; } }

		private void Changed()
		{
			if (owner != null) owner.RebuildColumns();
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>一个节点：一行 ListViewItem，Tag 与 ImageIndex 由程序读写</summary>
	public class TreeListNode
	{
		private TreeList owner;
		private object[] values;
		internal ListViewItem item = new ListViewItem();
		private object tag;

		internal TreeListNode(TreeList owner, object[] values)
		{
			this.owner = owner;
			this.values = values == null ? new object[0] : values;
			item.Tag = this;
			Update();
		}

		public object Tag { get { return tag; } set { tag = value; } }
		public int ImageIndex { get { return item.ImageIndex; } set { item.ImageIndex = value; } }

		internal void Update()
		{
			int[] shown = owner.ShownColumnIndexes;
			item.SubItems.Clear();
			for (int i = 0; i < shown.Length || i == 0; i++)
			{
				int v = i < shown.Length ? shown[i] : 0;
				string text = v < values.Length && values[v] != null ? values[v].ToString() : "";
				if (i == 0) item.Text = text; else item.SubItems.Add(text);
			}
		}
	}

	public class TreeListNodes : IEnumerable
	{
		private TreeList owner;
		private ArrayList list = new ArrayList();
		internal TreeListNodes(TreeList owner) { this.owner = owner; }
		internal void Add(TreeListNode node) { list.Add(node); owner.Items.Add(node.item); }
		public void Clear() { list.Clear(); owner.Items.Clear(); }
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
	}
}
