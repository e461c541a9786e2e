// 替代品（stand-in）：DevExpress.XtraBars 的最小可用实现，并非 DevExpress 的代码。
// 只含本项目调用的类型与成员，基于 System.Windows.Forms 的 ToolStrip：
// 主菜单 → MenuStrip，工具栏 → ToolStrip，状态栏 → StatusStrip，PopupMenu → ContextMenuStrip。
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
	public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);
	public delegate void BarCustomDrawEventHandler(object sender, BarCustomDrawEventArgs e);

	public enum BarCanDockStyle { Top, Bottom }
	public enum BarDockStyle { None, Top, Bottom }
	public enum BarItemPaintStyle { Standard, CaptionGlyph }
	public enum BarItemCaptionAlignment { Left, Bottom }
	public enum BarStaticItemSize { None, Content, Spring }

	public class ItemClickEventArgs : EventArgs
	{
		private BarItem item;
		public ItemClickEventArgs(BarItem item) { this.item = item; }
		public BarItem Item { get { return item; } }
	}

	public class ListItemClickEventArgs : EventArgs
	{
		private int index;
		public ListItemClickEventArgs(int index) { this.index = index; }
		public int Index { get { return index; } }
	}

	public class BarCustomDrawEventArgs : EventArgs
	{
		private Graphics graphics;
		private Rectangle bounds;
		private bool handled;
		public BarCustomDrawEventArgs(Graphics graphics, Rectangle bounds) { this.graphics = graphics; this.bounds = bounds; }
		public Graphics Graphics { get { return graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}

	/// <summary>快捷键：包装 System.Windows.Forms.Shortcut（其值即 Keys 组合）</summary>
	public class BarShortcut
	{
		private Shortcut shortcut;
		public BarShortcut(Shortcut shortcut) { this.shortcut = shortcut; }
		internal Keys Key { get { return (Keys)shortcut; } }
		public override string ToString()
		{
			if (shortcut == Shortcut.None) return "";
			Keys k = Key;
			string s = "";
			if ((k & Keys.Control) != 0) s += "Ctrl+";
			if ((k & Keys.Shift) != 0) s += "Shift+";
			if ((k & Keys.Alt) != 0) s += "Alt+";
			return s + (k & Keys.KeyCode).ToString();
		}
	}

	/// <summary>一条链接：把某项放在某个菜单/工具栏上，可带分隔线</summary>
	public class LinkPersistInfo
	{
		private BarItem item;
		private bool beginGroup;
		public LinkPersistInfo(BarItem item) : this(item, false) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) { this.item = item; this.beginGroup = beginGroup; }
		public BarItem Item { get { return item; } }
		public bool BeginGroup { get { return beginGroup; } }
	}

	/// <summary>活的链接集合：每次增删都让所属的菜单/工具栏重建显示</summary>
	public class LinksInfo : CollectionBase
	{
		private object owner;
		internal LinksInfo(object owner) { this.owner = owner; }
		internal object Owner { get { return owner; } }
		public int Add(LinkPersistInfo info) { return List.Add(info); }
		public LinkPersistInfo this[int index] { get { return (LinkPersistInfo)List[index]; } }
		protected override void OnInsertComplete(int index, object value) { Link((LinkPersistInfo)value, true); Changed(); }
		protected override void OnRemoveComplete(int index, object value) { Link((LinkPersistInfo)value, false); Changed(); }
		protected override void OnClear() { foreach (LinkPersistInfo l in InnerList) Link(l, false); }
		protected override void OnClearComplete() { Changed(); }
		private void Link(LinkPersistInfo l, bool add)
		{
			if (l.Item == null) return;
			if (add) l.Item.owners.Add(this); else l.Item.owners.Remove(this);
		}
		private void Changed()
		{
			if (owner is Bar) ((Bar)owner).Rebuild();
			else if (owner is BarLinkContainerItem) ((BarLinkContainerItem)owner).RebuildViews();
		}
	}

	public class BarItemLinkReadOnlyCollection : ReadOnlyCollectionBase
	{
		internal BarItemLinkReadOnlyCollection(ICollection links) { InnerList.AddRange(links); }
	}

	public class OptionsBar
	{
		private bool multiLine, useWholeRow;
		public bool MultiLine { get { return multiLine; } set { multiLine = value; } }
		public bool UseWholeRow { get { return useWholeRow; } set { useWholeRow = value; } }
	}

	/// <summary>菜单、工具栏、状态栏上的项；显示为一个或多个 ToolStripItem（views）</summary>
	public class BarItem : Component
	{
		private string caption = "";
		private bool enabled = true;
		private string hint = "";
		private int imageIndex = -1;
		private Image glyph;
		private BarShortcut itemShortcut;
		private object tag;
		private BarItemPaintStyle paintStyle;
		internal BarManager manager;
		internal ArrayList views = new ArrayList();
		internal ArrayList owners = new ArrayList();

		public event ItemClickEventHandler ItemClick;
		public event ItemClickEventHandler ItemDoubleClick;

		public string Caption { get { return caption; } set { caption = value == null ? "" : value; UpdateViews(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; UpdateViews(); } }
		/// <summary>
		/// Hint is only stored and no view's ToolTipText is set from it. DevExpress, by contrast,
		/// shows the hint as the item's tooltip.
		/// </summary>
		public string Hint { get { return hint; } set { hint = value == null ? "" : value; } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; UpdateViews(); } }
		public Image Glyph { get { return glyph; } set { glyph = value; UpdateViews(); } }
		public BarShortcut ItemShortcut { get { return itemShortcut; } set { itemShortcut = value; UpdateViews(); } }
		public object Tag { get { return tag; } set { tag = value; } }
		/// <summary>
		/// PaintStyle is read only by BarListItem, and every other item keeps the ToolStripItem's
		/// default display. In DevExpress this setting controls caption and glyph display for any
		/// item.
		/// </summary>
		public BarItemPaintStyle PaintStyle { get { return paintStyle; } set { paintStyle = value; } }

		/// <summary>是否挂在可用的位置上（用于快捷键）；focused=true 时只认焦点所在控件的右键菜单</summary>
		internal bool Reachable(bool focused)
		{
			foreach (LinksInfo links in owners)
			{
				object o = links.Owner;
				if (o is Bar && !focused && ((Bar)o).manager != null) return true;
				if (o is PopupMenu && ((PopupMenu)o).TargetMatches(focused)) return true;
				if (o is BarLinkContainerItem && ((BarItem)o).Reachable(focused)) return true;
			}
			return false;
		}

		internal Image GetImage(ImageList list, int index)
		{
			if (list != null && index >= 0 && index < list.Images.Count) return list.Images[index];
			return null;
		}

		internal virtual Image SmallImage
		{
			get
			{
				if (glyph != null) return glyph;
				return manager == null ? null : GetImage(manager.Images as ImageList, imageIndex);
			}
		}

		/// <summary>生成一个显示对象；inMenu 为 true 时放在下拉菜单/主菜单里，否则放在工具栏/状态栏上</summary>
		internal ToolStripItem AddView(bool inMenu)
		{
			ToolStripItem v = CreateView(inMenu);
			v.Tag = this;
			views.Add(v);
			UpdateView(v);
			return v;
		}

		internal virtual ToolStripItem CreateView(bool inMenu)
		{
			ToolStripItem v = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			v.Click += new EventHandler(view_Click);
			return v;
		}

		internal virtual void UpdateView(ToolStripItem v)
		{
			v.Text = caption;
			v.Enabled = enabled;
			v.Image = SmallImage;
			ToolStripMenuItem mi = v as ToolStripMenuItem;
			if (mi != null && itemShortcut != null) mi.ShortcutKeyDisplayString = itemShortcut.ToString();
		}

		/// <summary>更新所有显示对象；可从工作线程调用</summary>
		internal void UpdateViews()
		{
			foreach (ToolStripItem v in views.ToArray())
			{
				ToolStrip owner = v.Owner;
				if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
				{
					ToolStripItem target = v;
					owner.BeginInvoke(new MethodInvoker(delegate { UpdateView(target); }));
				}
				else
				{
					UpdateView(v);
				}
			}
		}

		internal static void Unregister(ToolStripItemCollection items)
		{
			foreach (ToolStripItem v in items)
			{
				BarItem bi = v.Tag as BarItem;
				if (bi != null) bi.views.Remove(v);
				ToolStripDropDownItem dd = v as ToolStripDropDownItem;
				if (dd != null && dd.HasDropDownItems) Unregister(dd.DropDownItems);
			}
		}

		/// <summary>按链接集合重建一组显示对象</summary>
		internal static void Fill(ToolStripItemCollection target, LinksInfo links, bool inMenu)
		{
			Unregister(target);
			target.Clear();
			foreach (LinkPersistInfo link in links)
			{
				if (link.Item == null) continue;
				if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
				target.Add(link.Item.AddView(inMenu));
			}
		}

		private void view_Click(object sender, EventArgs e)
		{
			PerformClick();
		}

		internal virtual void PerformClick()
		{
			if (!enabled) return;
			if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
		}

		internal void PerformDoubleClick()
		{
			if (ItemDoubleClick != null) ItemDoubleClick(this, new ItemClickEventArgs(this));
		}
	}

	public class BarButtonItem : BarItem
	{
	}

	public class BarLargeButtonItem : BarButtonItem
	{
		private int largeImageIndex = -1;
		private BarItemCaptionAlignment captionAlignment;
		public int LargeImageIndex { get { return largeImageIndex; } set { largeImageIndex = value; UpdateViews(); } }
		public BarItemCaptionAlignment CaptionAlignment { get { return captionAlignment; } set { captionAlignment = value; UpdateViews(); } }

		internal override void UpdateView(ToolStripItem v)
		{
			base.UpdateView(v);
			if (v is ToolStripButton)
			{
				Image large = manager == null ? null : GetImage(manager.LargeImages as ImageList, largeImageIndex);
				if (large != null) v.Image = large;
				v.TextImageRelation = captionAlignment == BarItemCaptionAlignment.Bottom ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
			}
		}
	}

	public class BarCheckItem : BarItem
	{
		private bool isChecked;
		public bool Checked { get { return isChecked; } set { isChecked = value; UpdateViews(); } }

		internal override void UpdateView(ToolStripItem v)
		{
			base.UpdateView(v);
			if (v is ToolStripMenuItem) ((ToolStripMenuItem)v).Checked = isChecked;
			if (v is ToolStripButton) ((ToolStripButton)v).Checked = isChecked;
		}

		internal override void PerformClick()
		{
			if (!Enabled) return;
			Checked = !isChecked;
			base.PerformClick();
		}
	}

	/// <summary>状态栏文字格</summary>
	public class BarStaticItem : BarItem
	{
		private StringAlignment textAlignment = StringAlignment.Near;
		private BarStaticItemSize autoSize = BarStaticItemSize.Content;
		public StringAlignment TextAlignment { get { return textAlignment; } set { textAlignment = value; UpdateViews(); } }
		public BarStaticItemSize AutoSize { get { return autoSize; } set { autoSize = value; UpdateViews(); } }

		internal override ToolStripItem CreateView(bool inMenu)
		{
			if (inMenu) return base.CreateView(true);
			ToolStripStatusLabel label = new ToolStripStatusLabel();
			label.DoubleClickEnabled = true;
			label.DoubleClick += new EventHandler(label_DoubleClick);
			return label;
		}

		internal override void UpdateView(ToolStripItem v)
		{
			base.UpdateView(v);
			ToolStripStatusLabel label = v as ToolStripStatusLabel;
			if (label == null) return;
			label.Spring = autoSize == BarStaticItemSize.Spring;
			label.TextAlign = textAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter
				: (textAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft);
			label.ImageAlign = ContentAlignment.MiddleLeft;
		}

		private void label_DoubleClick(object sender, EventArgs e)
		{
			PerformDoubleClick();
		}
	}

	/// <summary>带编辑器的项；编辑器为 RepositoryItemProgressBar 时显示为进度条</summary>
	public class BarEditItem : BarItem
	{
		private object editValue;
		private DevExpress.XtraEditors.Repository.RepositoryItem edit;
		private int width = 100;
		public object EditValue { get { return editValue; } set { editValue = value; UpdateViews(); } }
		public DevExpress.XtraEditors.Repository.RepositoryItem Edit { get { return edit; } set { edit = value; } }
		public int Width { get { return width; } set { width = value; UpdateViews(); } }

		public void Refresh()
		{
			UpdateViews();
		}

		internal override ToolStripItem CreateView(bool inMenu)
		{
			if (edit is DevExpress.XtraEditors.Repository.RepositoryItemProgressBar) return new ToolStripProgressBar();
			// Any editor other than the progress bar becomes a plain label showing Caption
			// followed by EditValue, and inMenu is ignored. In DevExpress a BarEditItem hosts the
			// editor itself, so the user can type or pick a value there. Setting Edit later does
			// not change views already created.
			return new ToolStripLabel();
		}

		internal override void UpdateView(ToolStripItem v)
		{
			ToolStripProgressBar bar = v as ToolStripProgressBar;
			if (bar == null)
			{
				v.Text = Caption + (editValue == null ? "" : editValue.ToString());
				return;
			}
			bar.AutoSize = false;
			bar.Width = width;
			bar.Enabled = Enabled;
			int value = editValue == null ? 0 : Convert.ToInt32(editValue);
			// The value is clamped to the ToolStripProgressBar's own range, which is 0 to 100
			// unless changed, and no range is read from the repository item. DevExpress takes
			// Minimum and Maximum from RepositoryItemProgressBar.
			bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
		}
	}

	/// <summary>含子链接的项（子菜单）</summary>
	public class BarLinkContainerItem : BarItem
	{
		private LinksInfo links;
		public BarLinkContainerItem() { links = new LinksInfo(this); }
		public LinksInfo LinksPersistInfo { get { return links; } }

		internal override ToolStripItem CreateView(bool inMenu)
		{
			ToolStripDropDownItem v = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			BarItem.Fill(v.DropDownItems, links, true);
			return v;
		}

		internal void RebuildViews()
		{
			if (manager != null && manager.IsInitializing) return;
			foreach (ToolStripItem v in views.ToArray())
				BarItem.Fill(((ToolStripDropDownItem)v).DropDownItems, links, true);
		}
	}

	public class BarSubItem : BarLinkContainerItem
	{
	}

	/// <summary>字符串列表项：点其中一条时以序号触发 ListItemClick</summary>
	public class BarListItem : BarItem
	{
		private StringCollection strings = new StringCollection();
		public event ListItemClickEventHandler ListItemClick;
		public StringCollection Strings { get { return strings; } }

		internal override ToolStripItem CreateView(bool inMenu)
		{
			ToolStripDropDownItem v = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			FillStrings(v);
			v.DropDownOpening += new EventHandler(view_DropDownOpening);
			return v;
		}

		internal override void UpdateView(ToolStripItem v)
		{
			base.UpdateView(v);
			if (PaintStyle == BarItemPaintStyle.CaptionGlyph) v.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
		}

		private void view_DropDownOpening(object sender, EventArgs e)
		{
			FillStrings((ToolStripDropDownItem)sender);
		}

		private void FillStrings(ToolStripDropDownItem v)
		{
			v.DropDownItems.Clear();
			for (int i = 0; i < strings.Count; i++)
			{
				ToolStripMenuItem mi = new ToolStripMenuItem(strings[i]);
				mi.Tag = i;
				mi.Click += new EventHandler(string_Click);
				v.DropDownItems.Add(mi);
			}
		}

		private void string_Click(object sender, EventArgs e)
		{
			if (Enabled && ListItemClick != null) ListItemClick(this, new ListItemClickEventArgs((int)((ToolStripItem)sender).Tag));
		}
	}

	/// <summary>MDI 子窗体列表：下拉时列出 BarManager.Form 的 MDI 子窗体，点选即激活</summary>
	public class BarMdiChildrenListItem : BarItem
	{
		internal override ToolStripItem CreateView(bool inMenu)
		{
			ToolStripDropDownItem v = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			v.DropDownItems.Add(new ToolStripMenuItem("(无)"));
			v.DropDownOpening += new EventHandler(view_DropDownOpening);
			return v;
		}

		private Form MdiParentForm
		{
			get
			{
				Form f = manager == null ? null : manager.Form as Form;
				if (f != null && !f.IsMdiContainer) f = f.MdiParent;
				return f;
			}
		}

		private void view_DropDownOpening(object sender, EventArgs e)
		{
			ToolStripDropDownItem v = (ToolStripDropDownItem)sender;
			v.DropDownItems.Clear();
			Form parent = MdiParentForm;
			Form[] children = parent == null ? new Form[0] : parent.MdiChildren;
			for (int i = 0; i < children.Length; i++)
			{
				ToolStripMenuItem mi = new ToolStripMenuItem((i + 1).ToString() + " " + children[i].Text);
				mi.Tag = children[i];
				mi.Checked = children[i] == parent.ActiveMdiChild;
				mi.Click += new EventHandler(child_Click);
				v.DropDownItems.Add(mi);
			}
			if (children.Length == 0) v.DropDownItems.Add(new ToolStripMenuItem("(无)"));
		}

		private void child_Click(object sender, EventArgs e)
		{
			((Form)((ToolStripItem)sender).Tag).Activate();
		}
	}

	/// <summary>菜单栏、工具栏或状态栏；由 BarManager 放到它的 Form 上</summary>
	public class Bar : IDisposable
	{
		private LinksInfo links;
		private string barName = "", text = "";
		private BarCanDockStyle canDockStyle;
		private int dockCol, dockRow;
		private BarDockStyle dockStyle = BarDockStyle.Top;
		private OptionsBar optionsBar = new OptionsBar();
		private bool visible = true;
		internal BarManager manager;
		internal ToolStrip strip;

		public Bar() { links = new LinksInfo(this); }

		/// <summary>
		/// BarName, CanDockStyle, DockCol, DockRow and OptionsBar are only stored, and placement
		/// comes from LayoutBars order and DockStyle alone. DevExpress uses these values to
		/// position bars and wrap their items.
		/// </summary>
		public string BarName { get { return barName; } set { barName = value; } }
		public string Text { get { return text; } set { text = value; } }
		public BarCanDockStyle CanDockStyle { get { return canDockStyle; } set { canDockStyle = value; } }
		public int DockCol { get { return dockCol; } set { dockCol = value; } }
		public int DockRow { get { return dockRow; } set { dockRow = value; } }
		public BarDockStyle DockStyle { get { return dockStyle; } set { dockStyle = value; if (manager != null) manager.LayoutBars(); } }
		public OptionsBar OptionsBar { get { return optionsBar; } }
		public LinksInfo LinksPersistInfo { get { return links; } }
		public bool Visible { get { return visible; } set { visible = value; if (strip != null) strip.Visible = value; } }

		public BarItemLinkReadOnlyCollection VisibleLinks
		{
			get { return new BarItemLinkReadOnlyCollection(visible ? (ICollection)links : new object[0]); }
		}

		/// <summary>按角色（主菜单/状态栏/工具栏）生成或更换 ToolStrip</summary>
		internal void EnsureStrip()
		{
			bool isMenu = manager.MainMenu == this;
			bool isStatus = manager.StatusBar == this || (!isMenu && dockStyle == BarDockStyle.Bottom);
			Type want = isMenu ? typeof(MenuStrip) : (isStatus ? typeof(StatusStrip) : typeof(ToolStrip));
			if (strip != null && strip.GetType() == want) return;
			RemoveStrip();
			strip = (ToolStrip)Activator.CreateInstance(want);
			strip.Text = text;
			strip.Visible = visible;
			strip.Dock = isStatus ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top;
			ImageList large = manager.LargeImages as ImageList;
			if (!isMenu && !isStatus && large != null)
			{
				// 大图标在文字之上：Mono 的 ToolStrip 不会随之增高，按图标与一行文字定高
				strip.ImageScalingSize = large.ImageSize;
				strip.AutoSize = false;
				strip.Height = large.ImageSize.Height + strip.Font.Height + 12;
			}
			Rebuild();
		}

		internal bool IsMenu { get { return manager != null && manager.MainMenu == this; } }

		internal void Rebuild()
		{
			if (strip == null || manager == null || manager.IsInitializing) return;
			strip.SuspendLayout();
			BarItem.Fill(strip.Items, links, IsMenu);
			strip.ResumeLayout();
		}

		private void RemoveStrip()
		{
			if (strip == null) return;
			BarItem.Unregister(strip.Items);
			if (strip.Parent != null) strip.Parent.Controls.Remove(strip);
			strip.Dispose();
			strip = null;
		}

		public void Dispose()
		{
			RemoveStrip();
			if (manager != null) manager.Bars.Remove(this);
		}
	}

	public class Bars : CollectionBase
	{
		private BarManager manager;
		internal Bars(BarManager manager) { this.manager = manager; }
		public Bar this[int index] { get { return (Bar)List[index]; } }
		public int Add(Bar bar) { return List.Add(bar); }
		public void AddRange(Bar[] bars) { foreach (Bar b in bars) List.Add(b); }
		public void Remove(Bar bar) { if (List.Contains(bar)) List.Remove(bar); }
		internal bool Contains(Bar bar) { return List.Contains(bar); }
		protected override void OnInsertComplete(int index, object value) { ((Bar)value).manager = manager; manager.LayoutBars(); }
		protected override void OnRemoveComplete(int index, object value) { ((Bar)value).manager = null; }
	}

	public class BarManagerItemsCollection : CollectionBase
	{
		private BarManager manager;
		internal BarManagerItemsCollection(BarManager manager) { this.manager = manager; }
		public int Add(BarItem item) { item.manager = manager; return List.Add(item); }
		public void Remove(BarItem item) { if (List.Contains(item)) List.Remove(item); }
	}

	/// <summary>设计器的停靠位：在此替代品中不显示</summary>
	public class BarDockControl : Control
	{
		public BarDockControl() { Visible = false; Size = Size.Empty; }
	}

	public class BarDockControls : CollectionBase
	{
		public int Add(BarDockControl control) { return List.Add(control); }
	}

	/// <summary>
	/// 管理菜单/工具栏/状态栏与右键菜单：把 Bars 放到 Form 上，处理快捷键，挂接右键菜单。
	/// </summary>
	public class BarManager : Component, ISupportInitialize
	{
		private Bars bars;
		private BarManagerItemsCollection items;
		private BarDockControls dockControls = new BarDockControls();
		private Bar mainMenu, statusBar;
		private Control form;
		private object images, largeImages;
		private int initCount;
		private bool allowCustomization, allowMoveBarOnToolbar, allowShowToolbarsPopup, showFullMenus;
		private int maxItemId;
		private DevExpress.XtraBars.Docking.DockManager dockManager;
		internal ArrayList popups = new ArrayList();

		public BarManager()
		{
			bars = new Bars(this);
			items = new BarManagerItemsCollection(this);
		}

		public Bars Bars { get { return bars; } }
		public BarManagerItemsCollection Items { get { return items; } }
		public BarDockControls DockControls { get { return dockControls; } }
		/// <summary>
		/// These five settings are only stored and change nothing here, whereas in DevExpress they
		/// drive customization, bar moving, the toolbars menu, full or partial menus and item IDs.
		/// </summary>
		public bool AllowCustomization { get { return allowCustomization; } set { allowCustomization = value; } }
		public bool AllowMoveBarOnToolbar { get { return allowMoveBarOnToolbar; } set { allowMoveBarOnToolbar = value; } }
		public bool AllowShowToolbarsPopup { get { return allowShowToolbarsPopup; } set { allowShowToolbarsPopup = value; } }
		public bool ShowFullMenus { get { return showFullMenus; } set { showFullMenus = value; } }
		public int MaxItemId { get { return maxItemId; } set { maxItemId = value; } }
		public DevExpress.XtraBars.Docking.DockManager DockManager { get { return dockManager; } set { dockManager = value; } }

		public object Images { get { return images; } set { images = value; RefreshItems(); } }
		public object LargeImages { get { return largeImages; } set { largeImages = value; RefreshItems(); } }

		public Bar MainMenu { get { return mainMenu; } set { mainMenu = value; LayoutBars(); } }
		public Bar StatusBar { get { return statusBar; } set { statusBar = value; LayoutBars(); } }

		/// <summary>菜单、工具栏所在的窗体；其上的按键由本管理器按快捷键分派</summary>
		public Control Form
		{
			get { return form; }
			set
			{
				Form old = form as Form;
				if (old != null) old.KeyDown -= new KeyEventHandler(form_KeyDown);
				form = value;
				Form f = form as Form;
				if (f != null)
				{
					f.KeyPreview = true;
					f.KeyDown += new KeyEventHandler(form_KeyDown);
				}
				LayoutBars();
			}
		}

		internal bool IsInitializing { get { return initCount > 0; } }

		public void BeginInit() { initCount++; }

		public void EndInit()
		{
			if (initCount > 0) initCount--;
			if (initCount == 0)
			{
				foreach (BarItem item in items)
					if (item is BarLinkContainerItem) ((BarLinkContainerItem)item).RebuildViews();
				foreach (Bar bar in bars) bar.Rebuild();
			}
		}

		/// <summary>给控件（及其子控件）挂上右键菜单</summary>
		public void SetPopupContextMenu(Control control, PopupMenu menu)
		{
			if (control != null && menu != null) menu.Attach(control);
		}

		/// <summary>把各 Bar 的 ToolStrip 依次放到窗体上：主菜单在最上，状态栏在最下</summary>
		internal void LayoutBars()
		{
			if (form == null) return;
			ArrayList order = new ArrayList();
			for (int i = bars.Count - 1; i >= 0; i--)
				if (bars[i] != mainMenu && bars[i] != statusBar) order.Add(bars[i]);
			if (statusBar != null && bars.Contains(statusBar)) order.Add(statusBar);
			if (mainMenu != null && bars.Contains(mainMenu)) order.Add(mainMenu);
			foreach (Bar bar in order)
			{
				bar.EnsureStrip();
				// WinForms 按 Controls 逆序停靠：越靠后的控件越在外侧
				if (!form.Controls.Contains(bar.strip)) form.Controls.Add(bar.strip);
				else form.Controls.SetChildIndex(bar.strip, form.Controls.Count - 1);
			}
			Form f = form as Form;
			if (f != null && mainMenu != null && mainMenu.strip is MenuStrip) f.MainMenuStrip = (MenuStrip)mainMenu.strip;
		}

		private void RefreshItems()
		{
			foreach (BarItem item in items) item.UpdateViews();
		}

		/// <summary>快捷键：先找焦点所在控件的右键菜单项，再找菜单/工具栏及未挂控件的弹出菜单项</summary>
		private void form_KeyDown(object sender, KeyEventArgs e)
		{
			BarItem found = FindShortcut(e.KeyData, true);
			if (found == null) found = FindShortcut(e.KeyData, false);
			if (found == null) return;
			e.Handled = true;
			e.SuppressKeyPress = true;
			found.PerformClick();
		}

		private BarItem FindShortcut(Keys keys, bool focused)
		{
			foreach (BarItem item in items)
				if (item.ItemShortcut != null && item.ItemShortcut.Key == keys && item.Enabled && item.Reachable(focused))
					return item;
			return null;
		}
	}

	/// <summary>右键菜单：ShowPopup 在屏幕坐标处弹出；SetPopupContextMenu 挂到控件后右击弹出</summary>
	public class PopupMenu : Component
	{
		private BarManager manager;
		private LinksInfo links;
		private ContextMenuStrip strip;
		private int menuBarWidth;
		private ArrayList targets = new ArrayList();
		public event BarCustomDrawEventHandler PaintMenuBar;

		public PopupMenu(BarManager manager)
		{
			this.manager = manager;
			links = new LinksInfo(this);
			if (manager != null) manager.popups.Add(this);
		}

		public LinksInfo LinksPersistInfo { get { return links; } }
		public int MenuBarWidth { get { return menuBarWidth; } set { menuBarWidth = value; } }
		public bool Visible { get { return strip != null && strip.Visible; } }

		internal ContextMenuStrip Strip
		{
			get
			{
				if (strip == null)
				{
					strip = new ContextMenuStrip();
					strip.Renderer = new MenuBarRenderer(this);
					strip.Opening += new CancelEventHandler(strip_Opening);
				}
				return strip;
			}
		}

		/// <summary>未挂控件的弹出菜单总算可达；挂了控件的，focused 时要求某个目标控件有焦点</summary>
		internal bool TargetMatches(bool focused)
		{
			if (targets.Count == 0) return !focused;
			if (!focused) return false;
			foreach (Control c in targets)
				if (c.ContainsFocus) return true;
			return false;
		}

		public void ShowPopup(Point point)
		{
			Strip.Show(point);
		}

		internal void Attach(Control control)
		{
			targets.Add(control);
			AttachTree(control);
		}

		private void AttachTree(Control control)
		{
			control.ContextMenuStrip = Strip;
			control.ControlAdded += new ControlEventHandler(control_ControlAdded);
			foreach (Control child in control.Controls) AttachTree(child);
		}

		private void control_ControlAdded(object sender, ControlEventArgs e)
		{
			AttachTree(e.Control);
		}

		private void strip_Opening(object sender, CancelEventArgs e)
		{
			strip.SuspendLayout();
			BarItem.Fill(strip.Items, links, true);
			strip.ResumeLayout();
			e.Cancel = strip.Items.Count == 0;
		}

		internal void OnPaintMenuBar(Graphics g, Rectangle bounds)
		{
			if (PaintMenuBar != null && menuBarWidth > 0) PaintMenuBar(this, new BarCustomDrawEventArgs(g, bounds));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (Control c in targets)
					if (c.ContextMenuStrip == strip) c.ContextMenuStrip = null;
				targets.Clear();
				if (manager != null) manager.popups.Remove(this);
				if (strip != null) strip.Dispose();
				strip = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>弹出菜单左侧的竖条交给 PaintMenuBar 绘制</summary>
		private class MenuBarRenderer : ToolStripProfessionalRenderer
		{
			private PopupMenu owner;
			public MenuBarRenderer(PopupMenu owner) { this.owner = owner; }
			protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
			{
				base.OnRenderImageMargin(e);
				// The rectangle handed to PaintMenuBar is drawn over the image margin, and the
				// menu is not widened by MenuBarWidth. DevExpress instead reserves a separate
				// vertical bar of that width beside the items.
				owner.OnPaintMenuBar(e.Graphics, new Rectangle(0, 0, owner.menuBarWidth, e.ToolStrip.Height));
			}
		}
	}
}

namespace DevExpress.XtraBars.Docking
{
	public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
	public enum DockVisibility { Visible, Hidden, AutoHide }

	public class DockingOptions
	{
		private bool showCloseButton = true;
		/// <summary>
		/// ShowCloseButton has no effect, because DockPanel here shows only a caption label with no
		/// close button. DevExpress shows a close button on panel captions while this is true.
		/// </summary>
		public bool ShowCloseButton { get { return showCloseButton; } set { showCloseButton = value; } }
	}

	public class AutoHideContainerCollection : CollectionBase
	{
		public void AddRange(AutoHideContainer[] containers) { foreach (AutoHideContainer c in containers) List.Add(c); }
	}

	public class DockManager : Component, ISupportInitialize
	{
		private AutoHideContainerCollection autoHideContainers = new AutoHideContainerCollection();
		private DockingOptions dockingOptions = new DockingOptions();
		private ContainerControl form;
		private StringCollection topZIndexControls = new StringCollection();
		public AutoHideContainerCollection AutoHideContainers { get { return autoHideContainers; } }
		public DockingOptions DockingOptions { get { return dockingOptions; } }
		public ContainerControl Form { get { return form; } set { form = value; } }
		public StringCollection TopZIndexControls { get { return topZIndexControls; } }
		/// <summary>
		/// BeginInit and EndInit do nothing, and AutoHideContainers, DockingOptions, Form and
		/// TopZIndexControls are never read here. DevExpress's DockManager uses these values to
		/// arrange its panels.
		/// </summary>
		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>停靠面板的内容区</summary>
	public class ControlContainer : Panel
	{
		public ControlContainer() { Dock = System.Windows.Forms.DockStyle.Fill; }
	}

	/// <summary>
	/// 自动隐藏的停靠区：在此替代品中始终展开，高度随其中的停靠面板。
	/// </summary>
	public class AutoHideContainer : Panel
	{
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is DockPanel) e.Control.SizeChanged += new EventHandler(panel_SizeChanged);
		}

		private void panel_SizeChanged(object sender, EventArgs e)
		{
			Control p = (Control)sender;
			if (Height != p.Height) Height = p.Height;
		}
	}

	/// <summary>
	/// 停靠面板：带标题；Tabbed 时把子停靠面板做成底部的标签页，Show() 把自己切到前面。
	/// </summary>
	public class DockPanel : Panel
	{
		private DockingStyle dock = DockingStyle.Float;
		private DockPanel activeChild;
		private bool tabbed, floatVertical;
		private Guid id;
		private DockingStyle savedDock;
		private int savedIndex;
		private DockVisibility visibility;
		private ToolStrip tabStrip;
		private Label header;

		public DockPanel()
		{
			header = new Label();
			header.Dock = System.Windows.Forms.DockStyle.Top;
			header.Height = 18;
			header.BackColor = SystemColors.ActiveCaption;
			header.ForeColor = SystemColors.ActiveCaptionText;
			header.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(header);
		}

		public new DockingStyle Dock
		{
			get { return dock; }
			set
			{
				dock = value;
				switch (value)
				{
					case DockingStyle.Fill: base.Dock = System.Windows.Forms.DockStyle.Fill; break;
					case DockingStyle.Top: base.Dock = System.Windows.Forms.DockStyle.Top; break;
					case DockingStyle.Bottom: base.Dock = System.Windows.Forms.DockStyle.Bottom; break;
					case DockingStyle.Left: base.Dock = System.Windows.Forms.DockStyle.Left; break;
					case DockingStyle.Right: base.Dock = System.Windows.Forms.DockStyle.Right; break;
					// Float maps to no docking, so the panel stays inside its parent at its own
					// bounds. In DevExpress it would move to a separate floating window.
					default: base.Dock = System.Windows.Forms.DockStyle.None; break;
				}
				UpdateHeader();
			}
		}

		public bool FloatVertical { get { return floatVertical; } set { floatVertical = value; } }
		public Guid ID { get { return id; } set { id = value; } }
		public DockingStyle SavedDock { get { return savedDock; } set { savedDock = value; } }
		public int SavedIndex { get { return savedIndex; } set { savedIndex = value; } }
		/// <summary>
		/// FloatVertical, ID, SavedDock, SavedIndex and Visibility are only stored. In particular,
		/// AutoHide neither hides nor collapses the panel, unlike DevExpress, where it slides the
		/// panel to the form's edge.
		/// </summary>
		public DockVisibility Visibility { get { return visibility; } set { visibility = value; } }
		/// <summary>Tabbed：子停靠面板显示为标签页</summary>
		public bool Tabbed
		{
			get { return tabbed; }
			set
			{
				tabbed = value;
				if (tabbed && tabStrip == null)
				{
					tabStrip = new ToolStrip();
					tabStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
					tabStrip.GripStyle = ToolStripGripStyle.Hidden;
					Controls.Add(tabStrip);
				}
				UpdateTabs();
			}
		}

		public DockPanel ActiveChild
		{
			get { return activeChild; }
			set { activeChild = value; UpdateTabs(); }
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is DockPanel) UpdateTabs();
			// 先加入的控件在 z 序里靠后、先停靠；标题与标签条要在最外侧
			if (tabStrip != null) Controls.SetChildIndex(tabStrip, Controls.Count - 1);
			Controls.SetChildIndex(header, Controls.Count - 1);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Parent is DockPanel) ((DockPanel)Parent).UpdateTabs();
			UpdateHeader();
		}

		private void UpdateHeader()
		{
			// 标签页里的面板不显示自己的标题：由外层面板显示当前页的标题
			header.Visible = !(Parent is DockPanel && ((DockPanel)Parent).tabbed);
			header.Text = tabbed && activeChild != null ? activeChild.Text.Trim() : Text.Trim();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			UpdateHeader();
		}

		private void UpdateTabs()
		{
			if (!tabbed || tabStrip == null) { UpdateHeader(); return; }
			tabStrip.Items.Clear();
			foreach (Control c in Controls)
			{
				DockPanel p = c as DockPanel;
				if (p == null) continue;
				p.UpdateHeader();
				if (activeChild == null) activeChild = p;
				ToolStripButton b = new ToolStripButton(p.Text.Trim());
				b.Tag = p;
				b.Checked = p == activeChild;
				b.Click += new EventHandler(tab_Click);
				tabStrip.Items.Insert(0, b);
				p.Visible = p == activeChild;
			}
			UpdateHeader();
		}

		private void tab_Click(object sender, EventArgs e)
		{
			ActiveChild = (DockPanel)((ToolStripItem)sender).Tag;
		}

		/// <summary>显示本面板：若在标签页中则切到本页</summary>
		public new void Show()
		{
			base.Show();
			DockPanel parent = Parent as DockPanel;
			if (parent != null && parent.tabbed) parent.ActiveChild = this;
			for (Control c = Parent; c != null && !(c is Form); c = c.Parent) c.Visible = true;
		}
	}
}
