// 替代品（stand-in）：DevExpress.XtraNavBar 的最小可用实现，并非 DevExpress 的代码。
// 导航面板：上方是当前分组的标题与各项链接，下方是各分组的按钮；点链接触发该项的 LinkClicked（sender 为 NavBarItem）。
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
	/// <summary>
	/// A panel docks three parts: a bold caption label at the top, a vertical ToolStrip of the
	/// active group's links in the middle, and a ToolStrip of group buttons at the bottom. Rebuild
	/// recreates every button from the groups, the active group and the image lists. Changes to a
	/// caption, an image index, the selected link or the links reach Rebuild through the owning
	/// control, unless BeginInit has raised initCount. Clicking a group button sets ActiveGroup.
	/// Clicking a link checks it and raises that item's LinkClicked.
	/// </summary>
	public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);
	public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

	public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane }

	public class NavBarGroupEventArgs : EventArgs
	{
		private NavBarGroup group;
		public NavBarGroupEventArgs(NavBarGroup group) { this.group = group; }
		public NavBarGroup Group { get { return group; } }
	}

	public class NavBarLinkEventArgs : EventArgs
	{
		/// <summary>
		/// The link argument is dropped and no Link property exists, unlike DevExpress, whose
		/// NavBarLinkEventArgs carries the clicked link.
		/// </summary>
		public NavBarLinkEventArgs(NavBarItemLink link) { }
	}

	public class NavElement : Component
	{
		private AppearanceObject appearance = new AppearanceObject();
		private string caption = "", name = "";
		private int largeImageIndex = -1, smallImageIndex = -1;
		private object tag;
		internal NavBarControl control;

		public AppearanceObject Appearance { get { return appearance; } }
		public string Caption { get { return caption; } set { caption = value; Changed(); } }
		public string Name { get { return name; } set { name = value; } }
		public int LargeImageIndex { get { return largeImageIndex; } set { largeImageIndex = value; Changed(); } }
		public int SmallImageIndex { get { return smallImageIndex; } set { smallImageIndex = value; Changed(); } }
		public object Tag { get { return tag; } set { tag = value; } }

		protected void Changed()
		{
			if (control != null) control.Rebuild();
		}
	}

	public class NavBarItem : NavElement
	{
		public event NavBarLinkEventHandler LinkClicked;

		internal void OnLinkClicked(NavBarItemLink link)
		{
			if (LinkClicked != null) LinkClicked(this, new NavBarLinkEventArgs(link));
		}
	}

	public class NavBarItemLink
	{
		private NavBarItem item;
		public NavBarItemLink(NavBarItem item) { this.item = item; }
		public NavBarItem Item { get { return item; } }
	}

	public class NavLinkCollection : CollectionBase
	{
		private NavBarGroup group;
		internal NavLinkCollection(NavBarGroup group) { this.group = group; }
		public NavBarItemLink this[int index] { get { return (NavBarItemLink)List[index]; } }
		public NavBarItemLink Add(NavBarItem item) { NavBarItemLink link = new NavBarItemLink(item); List.Add(link); return link; }
		public void AddRange(NavBarItemLink[] links) { foreach (NavBarItemLink l in links) List.Add(l); }
		internal int IndexOf(NavBarItemLink link) { return List.IndexOf(link); }
		protected override void OnInsertComplete(int index, object value) { group.OnLinksChanged(); }
		protected override void OnRemoveComplete(int index, object value) { group.OnLinksChanged(); }
		protected override void OnClearComplete() { group.OnLinksChanged(); }
	}

	public class NavBarGroup : NavElement
	{
		private NavLinkCollection itemLinks;
		private bool expanded;
		private int selectedLinkIndex = -1;

		public NavBarGroup() { itemLinks = new NavLinkCollection(this); }

		public NavLinkCollection ItemLinks { get { return itemLinks; } }
		/// <summary>
		/// Expanded is only stored, and nothing expands or collapses the group, unlike DevExpress.
		/// </summary>
		public bool Expanded { get { return expanded; } set { expanded = value; } }
		public int SelectedLinkIndex { get { return selectedLinkIndex; } set { selectedLinkIndex = value; Changed(); } }

		internal void OnLinksChanged() { Changed(); }
	}

	public class NavGroupCollection : CollectionBase
	{
		private NavBarControl control;
		internal NavGroupCollection(NavBarControl control) { this.control = control; }
		public NavBarGroup this[int index] { get { return (NavBarGroup)List[index]; } }
		public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup g in groups) List.Add(g); }
		protected override void OnInsertComplete(int index, object value) { ((NavBarGroup)value).control = control; control.Rebuild(); }
	}

	public class NavItemCollection : CollectionBase
	{
		private NavBarControl control;
		internal NavItemCollection(NavBarControl control) { this.control = control; }
		public int Add(NavBarItem item) { return List.Add(item); }
		public void AddRange(NavBarItem[] items) { foreach (NavBarItem i in items) List.Add(i); }
		public void Remove(NavBarItem item) { if (List.Contains(item)) List.Remove(item); }
		protected override void OnInsertComplete(int index, object value) { ((NavBarItem)value).control = control; }
		protected override void OnRemoveComplete(int index, object value) { ((NavBarItem)value).control = null; }
	}

	/// <summary>导航面板</summary>
	public class NavBarControl : Panel, ISupportInitialize
	{
		private NavGroupCollection groups;
		private NavItemCollection items;
		private NavBarGroup activeGroup;
		private object smallImages, largeImages;
		private bool allowSelectedLink;
		private NavBarViewKind paintStyleKind;
		private DevExpress.XtraNavBar.ViewInfo.BaseViewInfoRegistrator view;
		private Label caption = new Label();
		private ToolStrip links = new ToolStrip();
		private ToolStrip groupButtons = new ToolStrip();
		private int initCount;
		public event NavBarGroupEventHandler ActiveGroupChanged;

		public NavBarControl()
		{
			groups = new NavGroupCollection(this);
			items = new NavItemCollection(this);
			BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			links.Dock = DockStyle.Fill;
			links.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
			links.GripStyle = ToolStripGripStyle.Hidden;
			links.BackColor = SystemColors.Window;
			groupButtons.Dock = DockStyle.Bottom;
			groupButtons.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
			groupButtons.GripStyle = ToolStripGripStyle.Hidden;
			groupButtons.AutoSize = true;
			caption.Dock = DockStyle.Top;
			caption.Height = 24;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			caption.BackColor = SystemColors.ControlDark;
			caption.ForeColor = SystemColors.ControlLightLight;
			caption.Font = new Font(Font, FontStyle.Bold);
			Controls.Add(links);
			Controls.Add(groupButtons);
			Controls.Add(caption);
		}

		public NavGroupCollection Groups { get { return groups; } }
		public NavItemCollection Items { get { return items; } }
		public object SmallImages { get { return smallImages; } set { smallImages = value; Rebuild(); } }
		public object LargeImages { get { return largeImages; } set { largeImages = value; Rebuild(); } }
		public bool AllowSelectedLink { get { return allowSelectedLink; } set { allowSelectedLink = value; } }
		/// <summary>
		/// PaintStyleKind and View are only stored, and the panel looks the same for every value,
		/// unlike DevExpress, where they choose how the control is painted.
		/// </summary>
		public NavBarViewKind PaintStyleKind { get { return paintStyleKind; } set { paintStyleKind = value; } }
		public DevExpress.XtraNavBar.ViewInfo.BaseViewInfoRegistrator View { get { return view; } set { view = value; } }

		/// <summary>当前打开的分组；改变时触发 ActiveGroupChanged</summary>
		public NavBarGroup ActiveGroup
		{
			get { return activeGroup; }
			set
			{
				if (value == activeGroup) return;
				activeGroup = value;
				Rebuild();
				if (ActiveGroupChanged != null && value != null) ActiveGroupChanged(this, new NavBarGroupEventArgs(value));
			}
		}

		private static Image GetImage(object list, int index)
		{
			ImageList il = list as ImageList;
			return il != null && index >= 0 && index < il.Images.Count ? il.Images[index] : null;
		}

		internal void Rebuild()
		{
			if (initCount > 0) return;
			links.Items.Clear();
			groupButtons.Items.Clear();
			foreach (NavBarGroup g in groups)
			{
				ToolStripButton b = new ToolStripButton(g.Caption, GetImage(largeImages, g.LargeImageIndex));
				b.Tag = g;
				b.Checked = g == activeGroup;
				b.Font = new Font(Font, FontStyle.Bold);
				b.ImageAlign = ContentAlignment.MiddleLeft;
				b.TextAlign = ContentAlignment.MiddleLeft;
				b.Click += new EventHandler(group_Click);
				groupButtons.Items.Add(b);
			}
			caption.Text = activeGroup == null ? "" : activeGroup.Caption;
			if (activeGroup == null) return;
			for (int i = 0; i < activeGroup.ItemLinks.Count; i++)
			{
				NavBarItemLink link = activeGroup.ItemLinks[i];
				ToolStripButton b = new ToolStripButton(link.Item.Caption, GetImage(smallImages, link.Item.SmallImageIndex));
				b.Tag = link;
				b.Font = link.Item.Appearance.Font;
				b.ImageAlign = ContentAlignment.MiddleLeft;
				b.TextAlign = ContentAlignment.MiddleLeft;
				b.Checked = allowSelectedLink && i == activeGroup.SelectedLinkIndex;
				b.Click += new EventHandler(link_Click);
				links.Items.Add(b);
			}
		}

		private void group_Click(object sender, EventArgs e)
		{
			ActiveGroup = (NavBarGroup)((ToolStripItem)sender).Tag;
		}

		private void link_Click(object sender, EventArgs e)
		{
			NavBarItemLink link = (NavBarItemLink)((ToolStripItem)sender).Tag;
			if (activeGroup != null)
			{
				initCount++;
				activeGroup.SelectedLinkIndex = activeGroup.ItemLinks.IndexOf(link);
				initCount--;
				foreach (ToolStripButton b in links.Items) b.Checked = allowSelectedLink && b.Tag == link;
			}
			link.Item.OnLinkClicked(link);
		}

		public void BeginInit() { initCount++; }
		public void EndInit() { if (initCount > 0) initCount--; Rebuild(); }
	}
}

namespace DevExpress.XtraNavBar.ViewInfo
{
	public class BaseViewInfoRegistrator
	{
	}

	public class SkinNavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator
	{
	}
}
