// 替代品（stand-in）：DevExpress.XtraTab 与 DevExpress.XtraTabbedMdi 的最小可用实现，并非 DevExpress 的代码。
// XtraTabControl 是 System.Windows.Forms.TabControl；XtraTabbedMdiManager 在 MDI 父窗体上自绘一条标签栏，
// 每个 MDI 子窗体一页，子窗体无边框地铺满 MDI 客户区，点标签即激活对应的子窗体。
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;

namespace DevExpress.XtraTab
{
	/// <summary>
	/// XtraTabControl wraps the platform TabControl. Its TabPages go through a collection that
	/// skips pages already present, and HeaderLocation is mapped onto Alignment.
	/// XtraTabbedMdiManager, once given an MdiParent, hooks that form's MdiClient and wraps each
	/// child form in a page. It strips each child's border, docks the child to fill, and keeps a
	/// self-painted HeaderStrip docked just above the client area. MdiChildActivate updates the
	/// selected page and raises SelectedPageChanged, and a left or right press on a tab activates
	/// that page's child.
	/// </summary>
	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	[Flags]
	public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }
	public enum TabButtonShowMode { Default, Always, Never }
	public enum TabHeaderLocation { Top, Bottom, Left, Right }

	public interface IXtraTabPage
	{
		string Text { get; }
	}

	public class TabPageChangedEventArgs : EventArgs
	{
		private XtraTabPage page;
		public TabPageChangedEventArgs(XtraTabPage page) { this.page = page; }
		public XtraTabPage Page { get { return page; } }
	}

	public class PageAppearance
	{
		private AppearanceObject header = new AppearanceObject();
		public AppearanceObject Header { get { return header; } }
	}

	public class XtraTabPage : TabPage, IXtraTabPage
	{
	}

	/// <summary>标签页集合；已在 Controls 中的页不会重复加入</summary>
	public class XtraTabPageCollection : IEnumerable
	{
		private XtraTabControl owner;
		internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
		private TabControl.TabPageCollection Inner { get { return owner.BaseTabPages; } }

		public int Count { get { return Inner.Count; } }
		public XtraTabPage this[int index] { get { return (XtraTabPage)Inner[index]; } }

		public int Add(XtraTabPage page)
		{
			if (!Inner.Contains(page)) Inner.Add(page);
			return Inner.IndexOf(page);
		}

		public void AddRange(XtraTabPage[] pages) { foreach (XtraTabPage p in pages) Add(p); }
		/// <summary>移除选中的页前先选中前一页（Mono 的 TabControl 移除含焦点的选中页时重绘越界）</summary>
		public void RemoveAt(int index)
		{
			if (index == owner.SelectedIndex && index > 0) owner.SelectedIndex = index - 1;
			Inner.RemoveAt(index);
		}
		public IEnumerator GetEnumerator() { return Inner.GetEnumerator(); }
	}

	public class XtraTabControl : TabControl, ISupportInitialize
	{
		private XtraTabPageCollection tabPages;
		private PageAppearance appearancePage = new PageAppearance();
		private BorderStyles borderStyle;
		private TabHeaderLocation headerLocation;
		public event TabPageChangedEventHandler SelectedPageChanged;

		public XtraTabControl() { tabPages = new XtraTabPageCollection(this); }

		internal TabControl.TabPageCollection BaseTabPages { get { return base.TabPages; } }
		public new XtraTabPageCollection TabPages { get { return tabPages; } }
		public PageAppearance AppearancePage { get { return appearancePage; } }
		/// <summary>
		/// BorderStyle is only stored and leaves the control's border unchanged, unlike DevExpress.
		/// </summary>
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; } }

		public TabHeaderLocation HeaderLocation
		{
			get { return headerLocation; }
			set
			{
				headerLocation = value;
				Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : (value == TabHeaderLocation.Left ? TabAlignment.Left : (value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top));
			}
		}

		public object Images { get { return ImageList; } set { ImageList = value as ImageList; } }
		public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
		public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(SelectedTabPage));
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraTabbedMdi
{
	public delegate void MdiTabPageEventHandler(object sender, MdiTabPageEventArgs e);

	public enum SetNextMdiChildMode { Default, TabControl, Windows }

	public class MdiTabPageEventArgs : EventArgs
	{
		private XtraMdiTabPage page;
		public MdiTabPageEventArgs(XtraMdiTabPage page) { this.page = page; }
		public XtraMdiTabPage Page { get { return page; } }
	}

	/// <summary>一个 MDI 子窗体的标签页；标题即子窗体的 Text</summary>
	public class XtraMdiTabPage : IXtraTabPage
	{
		private Form mdiChild;
		private Image image;
		private int imageIndex = -1;
		private XtraTabbedMdiManager manager;
		internal Rectangle bounds;

		internal XtraMdiTabPage(XtraTabbedMdiManager manager, Form mdiChild) { this.manager = manager; this.mdiChild = mdiChild; }

		public Form MdiChild { get { return mdiChild; } }
		public string Text { get { return mdiChild.Text; } }
		public Image Image { get { return image; } set { image = value; manager.Invalidate(); } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; manager.Invalidate(); } }

		internal Image DisplayImage
		{
			get
			{
				ImageList list = manager.Images as ImageList;
				if (list != null && imageIndex >= 0 && imageIndex < list.Images.Count) return list.Images[imageIndex];
				return image;
			}
		}
	}

	public class XtraMdiTabPageCollection : CollectionBase
	{
		internal int Add(XtraMdiTabPage page) { return List.Add(page); }
		internal void Remove(XtraMdiTabPage page) { List.Remove(page); }
	}

	public class XtraTabbedMdiHitInfo
	{
		private IXtraTabPage page;
		internal XtraTabbedMdiHitInfo(IXtraTabPage page) { this.page = page; }
		/// <summary>点中的标签页；不在标签上时为 null</summary>
		public IXtraTabPage Page { get { return page; } }
	}

	/// <summary>
	/// 标签式 MDI：MdiParent 的每个 MDI 子窗体一页。子窗体加入时触发 PageAdded，切换时触发 SelectedPageChanged，
	/// 标签栏上的鼠标按下以标签栏坐标触发 MouseDown，CalcHitInfo 据此找出标签页；子窗体关闭即去掉其页。
	/// </summary>
	public class XtraTabbedMdiManager : Component, ISupportInitialize
	{
		private Form mdiParent;
		private MdiClient client;
		private HeaderStrip header;
		private XtraMdiTabPageCollection pages = new XtraMdiTabPageCollection();
		private XtraMdiTabPage selectedPage;
		private object images;
		private DefaultBoolean allowDragDrop, showHeaderFocus, showToolTips;
		private TabButtons headerButtons;
		private TabButtonShowMode headerButtonsShowMode;
		private SetNextMdiChildMode setNextMdiChildMode;

		public event MdiTabPageEventHandler PageAdded;
		public event EventHandler SelectedPageChanged;
		public event MouseEventHandler MouseDown;

		public XtraTabbedMdiManager() { }
		public XtraTabbedMdiManager(IContainer container) { if (container != null) container.Add(this); }

		public XtraMdiTabPageCollection Pages { get { return pages; } }
		public object Images { get { return images; } set { images = value; Invalidate(); } }
		/// <summary>
		/// AllowDragDrop, ShowHeaderFocus, ShowToolTips, HeaderButtons, HeaderButtonsShowMode and
		/// SetNextMdiChildMode are only stored. The header never draws close or scroll buttons,
		/// tabs cannot be dragged and no tooltips appear, unlike DevExpress.
		/// </summary>
		public DefaultBoolean AllowDragDrop { get { return allowDragDrop; } set { allowDragDrop = value; } }
		public DefaultBoolean ShowHeaderFocus { get { return showHeaderFocus; } set { showHeaderFocus = value; } }
		public DefaultBoolean ShowToolTips { get { return showToolTips; } set { showToolTips = value; } }
		public TabButtons HeaderButtons { get { return headerButtons; } set { headerButtons = value; } }
		public TabButtonShowMode HeaderButtonsShowMode { get { return headerButtonsShowMode; } set { headerButtonsShowMode = value; } }
		public SetNextMdiChildMode SetNextMdiChildMode { get { return setNextMdiChildMode; } set { setNextMdiChildMode = value; } }

		public Form MdiParent
		{
			get { return mdiParent; }
			set
			{
				if (mdiParent != null)
				{
					mdiParent.ControlAdded -= new ControlEventHandler(parent_ControlAdded);
					mdiParent.MdiChildActivate -= new EventHandler(parent_MdiChildActivate);
				}
				mdiParent = value;
				if (mdiParent == null) return;
				mdiParent.ControlAdded += new ControlEventHandler(parent_ControlAdded);
				mdiParent.MdiChildActivate += new EventHandler(parent_MdiChildActivate);
				foreach (Control c in mdiParent.Controls)
					if (c is MdiClient) AttachClient((MdiClient)c);
			}
		}

		public XtraTabbedMdiHitInfo CalcHitInfo(Point point)
		{
			if (header != null) header.LayoutTabs();
			foreach (XtraMdiTabPage p in pages)
				if (p.bounds.Contains(point)) return new XtraTabbedMdiHitInfo(p);
			return new XtraTabbedMdiHitInfo(null);
		}

		internal void Invalidate()
		{
			if (header != null) header.Invalidate();
		}

		private void parent_ControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control is MdiClient) AttachClient((MdiClient)e.Control);
			KeepOrder();
		}

		private void AttachClient(MdiClient mdiClient)
		{
			if (client == mdiClient) return;
			client = mdiClient;
			client.ControlAdded += new ControlEventHandler(client_ControlAdded);
			client.ControlRemoved += new ControlEventHandler(client_ControlRemoved);
			if (header == null)
			{
				header = new HeaderStrip(this);
				mdiParent.Controls.Add(header);
			}
			foreach (Control c in client.Controls)
				if (c is Form) AddPage((Form)c);
			KeepOrder();
		}

		/// <summary>WinForms 按 Controls 逆序停靠：MDI 客户区最后停靠（序号 0），标签栏紧贴其上（序号 1）</summary>
		private void KeepOrder()
		{
			if (client == null || header == null || mdiParent == null) return;
			if (mdiParent.Controls.GetChildIndex(client) != 0) mdiParent.Controls.SetChildIndex(client, 0);
			if (mdiParent.Controls.GetChildIndex(header) != 1) mdiParent.Controls.SetChildIndex(header, 1);
		}

		private void client_ControlAdded(object sender, ControlEventArgs e)
		{
			Form child = e.Control as Form;
			if (child != null) AddPage(child);
		}

		private void client_ControlRemoved(object sender, ControlEventArgs e)
		{
			XtraMdiTabPage page = FindPage(e.Control as Form);
			if (page == null) return;
			pages.Remove(page);
			if (page == selectedPage) selectedPage = null;
			header.Visible = pages.Count > 0;
			Invalidate();
		}

		private void AddPage(Form child)
		{
			if (FindPage(child) != null) return;
			child.FormBorderStyle = FormBorderStyle.None;
			child.Dock = DockStyle.Fill;
			child.TextChanged += new EventHandler(child_TextChanged);
			XtraMdiTabPage page = new XtraMdiTabPage(this, child);
			pages.Add(page);
			header.Visible = true;
			if (PageAdded != null) PageAdded(this, new MdiTabPageEventArgs(page));
			Invalidate();
		}

		private void child_TextChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private XtraMdiTabPage FindPage(Form child)
		{
			foreach (XtraMdiTabPage p in pages)
				if (p.MdiChild == child) return p;
			return null;
		}

		private void parent_MdiChildActivate(object sender, EventArgs e)
		{
			XtraMdiTabPage page = FindPage(mdiParent.ActiveMdiChild);
			if (page != null) page.MdiChild.BringToFront();
			if (page == selectedPage) return;
			selectedPage = page;
			Invalidate();
			if (SelectedPageChanged != null) SelectedPageChanged(this, EventArgs.Empty);
		}

		private void header_MouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				XtraMdiTabPage page = (XtraMdiTabPage)CalcHitInfo(e.Location).Page;
				if (page != null && page != selectedPage) page.MdiChild.Activate();
			}
			if (MouseDown != null) MouseDown(this, e);
		}

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>自绘的标签栏</summary>
		private class HeaderStrip : Control
		{
			private XtraTabbedMdiManager owner;

			public HeaderStrip(XtraTabbedMdiManager owner)
			{
				this.owner = owner;
				Dock = DockStyle.Top;
				Height = 24;
				Visible = false;
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				owner.header_MouseDown(e);
			}

			private Font TabFont(XtraMdiTabPage p)
			{
				return p == owner.selectedPage ? new Font(Font, FontStyle.Bold) : Font;
			}

			/// <summary>计算各标签的位置</summary>
			internal void LayoutTabs()
			{
				int x = 2;
				foreach (XtraMdiTabPage p in owner.pages)
				{
					int w = TextRenderer.MeasureText(p.Text, TabFont(p)).Width + 16 + (p.DisplayImage != null ? 20 : 0);
					bool selected = p == owner.selectedPage;
					p.bounds = new Rectangle(x, selected ? 1 : 3, w, Height - (selected ? 2 : 4));
					x += w + 2;
				}
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				Graphics g = e.Graphics;
				g.Clear(SystemColors.Control);
				g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
				LayoutTabs();
				foreach (XtraMdiTabPage p in owner.pages)
				{
					Rectangle r = p.bounds;
					g.FillRectangle(p == owner.selectedPage ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
					g.DrawRectangle(SystemPens.ControlDark, r);
					int tx = r.X + 8;
					Image img = p.DisplayImage;
					if (img != null)
					{
						g.DrawImage(img, new Rectangle(tx, (Height - 16) / 2, 16, 16));
						tx += 20;
					}
					TextRenderer.DrawText(g, p.Text, TabFont(p), new Rectangle(tx, r.Y, r.Right - tx, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
				}
			}
		}
	}
}
