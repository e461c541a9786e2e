// 替代品（stand-in）：DevExpress.XtraEditors（含 .Controls、.Repository、.Mask）的最小可用实现，并非 DevExpress 的代码。
// 每个编辑器直接派生自最接近的 System.Windows.Forms 控件；Properties 为设置容器，改动即作用到控件上。
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	internal static class Ui
	{
		/// <summary>在控件所属的界面线程上执行（工作线程写进度时用）</summary>
		public static void Run(Control c, MethodInvoker m)
		{
			if (c.IsHandleCreated && c.InvokeRequired) c.BeginInvoke(m);
			else m();
		}

		public static BorderStyle ToWinForms(BorderStyles style)
		{
			return style == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
		}
	}

	public class XtraForm : Form
	{
	}

	public class XtraUserControl : UserControl
	{
	}

	public class XtraMessageBox
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// The stub shows the standard Windows Forms message box, unlike DevExpress, whose
			// XtraMessageBox shows its own skinned dialog.
			return MessageBox.Show(text, caption, buttons, icon);
		}
	}

	/// <summary>文本框；Properties.Mask 为 RegEx 时，离开时不符合的输入恢复为上一次合格的值</summary>
	public class TextEdit : TextBox
	{
		private RepositoryItemTextEdit properties;
		private string lastValid = "";

		public TextEdit() : this(new RepositoryItemTextEdit()) { }

		internal TextEdit(RepositoryItemTextEdit properties)
		{
			this.properties = properties;
			properties.Changed += new EventHandler(properties_Changed);
		}

		public RepositoryItemTextEdit Properties { get { return properties; } }

		public object EditValue
		{
			get { return Text; }
			set { Text = value == null ? "" : value.ToString(); }
		}

		private void properties_Changed(object sender, EventArgs e)
		{
			ApplyProperties();
		}

		protected virtual void ApplyProperties()
		{
			ReadOnly = properties.ReadOnly;
			HideSelection = properties.HideSelection;
			if (properties.MaxLength > 0) MaxLength = properties.MaxLength;
			BorderStyle = Ui.ToWinForms(properties.BorderStyle);
		}

		private bool MatchesMask(string text)
		{
			MaskProperties m = properties.Mask;
			if (m.MaskType != MaskType.RegEx || m.EditMask == null || m.EditMask == "" || text == "") return true;
			return Regex.IsMatch(text, "^(?:" + m.EditMask + ")$");
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!Focused && MatchesMask(Text)) lastValid = Text;
			base.OnTextChanged(e);
		}

		/// <summary>
		/// A RegEx mask is checked only here, when the editor is validated, and a text that does
		/// not match is reverted to the last matching one. DevExpress instead checks the mask as
		/// the user types and keeps non-matching input out.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			if (MatchesMask(Text)) lastValid = Text;
			else Text = lastValid;
			base.OnValidating(e);
		}
	}

	/// <summary>多行文本框</summary>
	public class MemoEdit : TextEdit
	{
		public MemoEdit() : base(new RepositoryItemMemoEdit())
		{
			Multiline = true;
			AcceptsReturn = true;
			ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		}

		public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

		protected override void ApplyProperties()
		{
			base.ApplyProperties();
			ScrollBars = Properties.ScrollBars;
			WordWrap = Properties.WordWrap;
		}
	}

	/// <summary>下拉框：Properties.Items 的增删同步到列表；TextEditStyle=DisableTextEditor 时只能选</summary>
	public class ComboBoxEdit : ComboBox
	{
		private RepositoryItemComboBox properties;
		private bool readOnly;

		public ComboBoxEdit()
		{
			SetProperties(new RepositoryItemComboBox());
		}

		public RepositoryItemComboBox Properties { get { return properties; } }

		/// <summary>换用另一组设置（表格内编辑时用列的设置）</summary>
		internal void SetProperties(RepositoryItemComboBox p)
		{
			if (p == properties) return;
			if (properties != null)
			{
				properties.Changed -= new EventHandler(properties_Changed);
				properties.Items.mirrors.Remove(base.Items);
			}
			properties = p;
			p.Changed += new EventHandler(properties_Changed);
			p.Items.mirrors.Add(base.Items);
			base.Items.Clear();
			foreach (object o in p.Items) base.Items.Add(o);
			properties_Changed(p, EventArgs.Empty);
		}

		private void properties_Changed(object sender, EventArgs e)
		{
			DropDownStyle = properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			// ReadOnly is shown by disabling the whole combo box. In DevExpress, a read-only
			// editor stays enabled and only blocks changes.
			if (readOnly != properties.ReadOnly) Enabled = !(readOnly = properties.ReadOnly);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && properties != null) properties.Items.mirrors.Remove(base.Items);
			base.Dispose(disposing);
		}
	}

	public class CheckEdit : CheckBox
	{
		private RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();

		public CheckEdit()
		{
			properties.Changed += new EventHandler(properties_Changed);
		}

		public RepositoryItemCheckEdit Properties { get { return properties; } }

		public object EditValue
		{
			get { return Checked; }
			set { Checked = value != null && Convert.ToBoolean(value); }
		}

		private void properties_Changed(object sender, EventArgs e)
		{
			Text = properties.Caption;
		}
	}

	/// <summary>单选组：Properties.Items 每项一个单选钮，等宽排成一行</summary>
	public class RadioGroup : Panel
	{
		private RepositoryItemRadioGroup properties = new RepositoryItemRadioGroup();
		private int selectedIndex = -1;
		private BorderStyles borderStyle;
		public event EventHandler SelectedIndexChanged;

		public RadioGroup()
		{
			properties.Items.Changed += new EventHandler(items_Changed);
		}

		public RepositoryItemRadioGroup Properties { get { return properties; } }

		public new BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; base.BorderStyle = Ui.ToWinForms(value); }
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value == selectedIndex) return;
				selectedIndex = value;
				for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
				if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		private void items_Changed(object sender, EventArgs e)
		{
			Controls.Clear();
			for (int i = 0; i < properties.Items.Count; i++)
			{
				RadioButton rb = new RadioButton();
				rb.Text = properties.Items[i].Description;
				rb.Tag = i;
				rb.Checked = i == selectedIndex;
				rb.CheckedChanged += new EventHandler(rb_CheckedChanged);
				Controls.Add(rb);
			}
			if (selectedIndex >= properties.Items.Count) selectedIndex = -1;
			PerformLayout();
		}

		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			if (rb.Checked) SelectedIndex = (int)rb.Tag;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int n = Controls.Count;
			if (n == 0) return;
			Rectangle r = DisplayRectangle;
			int w = r.Width / n;
			for (int i = 0; i < n; i++) Controls[i].Bounds = new Rectangle(r.X + i * w, r.Y, w, r.Height);
		}
	}

	/// <summary>带下拉钮的文本框：下拉时显示 Properties.PopupControl</summary>
	public class PopupContainerEdit : UserControl
	{
		private RepositoryItemPopupContainerEdit properties = new RepositoryItemPopupContainerEdit();
		private TextBox box = new TextBox();
		private Button button = new Button();
		private ToolStripDropDown dropDown;

		public PopupContainerEdit()
		{
			button.Width = 20;
			button.Paint += new PaintEventHandler(button_Paint);
			button.Dock = DockStyle.Right;
			button.Click += new EventHandler(button_Click);
			box.Dock = DockStyle.Fill;
			box.ReadOnly = true;
			box.Click += new EventHandler(button_Click);
			Controls.Add(box);
			Controls.Add(button);
			Height = 21;
		}

		public RepositoryItemPopupContainerEdit Properties { get { return properties; } }

		public object EditValue
		{
			get { return box.Text; }
			set { box.Text = value == null ? "" : value.ToString(); }
		}

		private void button_Paint(object sender, PaintEventArgs e)
		{
			int x = button.Width / 2, y = button.Height / 2;
			e.Graphics.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
		}

		private void button_Click(object sender, EventArgs e)
		{
			if (dropDown != null && dropDown.Visible) { dropDown.Close(); return; }
			PopupContainerControl popup = properties.PopupControl;
			if (popup == null) return;
			if (dropDown == null)
			{
				dropDown = new ToolStripDropDown();
				dropDown.Padding = Padding.Empty;
			}
			// Both close flags are folded into the one AutoClose setting of the drop-down, so they
			// cannot act separately as they do in DevExpress.
			dropDown.AutoClose = properties.CloseOnOuterMouseClick || properties.CloseOnLostFocus;
			dropDown.Items.Clear();
			popup.Visible = true;
			ToolStripControlHost host = new ToolStripControlHost(popup);
			host.AutoSize = false;
			host.Size = popup.PreferredSize;
			dropDown.Items.Add(host);
			dropDown.Show(this, new Point(0, Height));
		}

		// 下拉是独立的顶层窗口，随编辑框（所在窗体）释放
		protected override void Dispose(bool disposing)
		{
			if (disposing && dropDown != null) dropDown.Dispose();
			base.Dispose(disposing);
		}
	}

	public class ProgressBarControl : ProgressBar
	{
		private RepositoryItemProgressBar properties = new RepositoryItemProgressBar();
		private object editValue;

		public RepositoryItemProgressBar Properties { get { return properties; } }

		/// <summary>进度值 0-100；可从工作线程写</summary>
		public object EditValue
		{
			get { return editValue; }
			set
			{
				editValue = value;
				int v = value == null ? 0 : Convert.ToInt32(value);
				Ui.Run(this, delegate { Value = Math.Max(Minimum, Math.Min(Maximum, v)); });
			}
		}

		public new void Update()
		{
			Ui.Run(this, delegate { base.Update(); });
		}
	}

	public class SimpleButton : Button
	{
		/// <summary>
		/// The stub only stores Appearance and never applies its settings to the button, unlike
		/// DevExpress, which draws the button with them.
		/// </summary>
		private AppearanceObject appearance = new AppearanceObject();
		public AppearanceObject Appearance { get { return appearance; } }

		public new Image Image
		{
			get { return base.Image; }
			set
			{
				base.Image = value;
				ImageAlign = ContentAlignment.MiddleLeft;
				TextImageRelation = TextImageRelation.ImageBeforeText;
			}
		}
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		private BorderStyles borderStyle = BorderStyles.Default;

		public PanelControl()
		{
			base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}

		public new BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; base.BorderStyle = Ui.ToWinForms(value); }
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>带标题栏的分组面板；子控件排在标题栏之下</summary>
	public class GroupControl : PanelControl
	{
		private const int CaptionHeight = 20;
		private AppearanceObject appearanceCaption = new AppearanceObject();

		public GroupControl()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public AppearanceObject AppearanceCaption { get { return appearanceCaption; } }

		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = base.DisplayRectangle;
				return new Rectangle(r.X, r.Y + CaptionHeight, r.Width, Math.Max(0, r.Height - CaptionHeight));
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ControlLight, r);
			Font font = appearanceCaption.Font != null ? appearanceCaption.Font : Font;
			TextRenderer.DrawText(e.Graphics, Text, font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}

	public class PopupContainerControl : PanelControl
	{
	}

	public class SplitterControl : Splitter
	{
	}

	public class HScrollBar : System.Windows.Forms.HScrollBar
	{
	}

	public class VScrollBar : System.Windows.Forms.VScrollBar
	{
	}

	public class CheckedListBoxItemCollection : IEnumerable
	{
		private CheckedListBoxControl owner;
		internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }
		private CheckedListBox.ObjectCollection Inner { get { return owner.BaseItems; } }

		public int Count { get { return Inner.Count; } }
		public CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)Inner[index]; } }

		public int Add(CheckedListBoxItem item)
		{
			item.owner = owner;
			int index = owner.BaseItems.Add(item, item.initial);
			owner.Invalidate();   //Mono 不一定重绘选中项之后加入即勾选的项
			return index;
		}

		public int Add(object value, bool isChecked)
		{
			return Add(new CheckedListBoxItem(value, isChecked));
		}

		public void Remove(CheckedListBoxItem item)
		{
			item.initial = item.CheckState;
			Inner.Remove(item);
			item.owner = null;
		}

		public void Clear()
		{
			foreach (CheckedListBoxItem item in Inner) { item.initial = item.CheckState; item.owner = null; }
			Inner.Clear();
		}

		public IEnumerator GetEnumerator() { return Inner.GetEnumerator(); }
	}

	/// <summary>带复选框的列表：项为 CheckedListBoxItem，显示 Value.ToString()；勾选前触发 ItemChecking</summary>
	public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
	{
		private CheckedListBoxItemCollection items;
		private BorderStyles borderStyle = BorderStyles.Default;
		public event ItemCheckingEventHandler ItemChecking;

		public CheckedListBoxControl()
		{
			items = new CheckedListBoxItemCollection(this);
		}

		internal CheckedListBox.ObjectCollection BaseItems { get { return base.Items; } }

		public new CheckedListBoxItemCollection Items { get { return items; } }

		public new BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; base.BorderStyle = Ui.ToWinForms(value); }
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			// The arguments carry no Cancel, so a handler cannot veto the check change as it can
			// in DevExpress.
			if (ItemChecking != null) ItemChecking(this, new ItemCheckingEventArgs(ice.Index, ice.NewValue));
			base.OnItemCheck(ice);
		}

		/// <summary>至少一行高：Mono 的 ListBox 不足一行高时（如所在窗体尚未铺开），选中最后一项会把 TopIndex 移出列表（GetItemRectangle 越界）</summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, Math.Max(height, ItemHeight + Height - ClientSize.Height), specified);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public delegate void ItemCheckingEventHandler(object sender, ItemCheckingEventArgs e);

	public enum BorderStyles { Default, NoBorder, Simple, Flat }
	public enum ButtonPredefines { Combo }
	public enum TextEditStyles { Standard, DisableTextEditor }

	public class ItemCheckingEventArgs : EventArgs
	{
		private int index;
		private CheckState newValue;
		public ItemCheckingEventArgs(int index, CheckState newValue) { this.index = index; this.newValue = newValue; }
		public int Index { get { return index; } }
		public CheckState NewValue { get { return newValue; } }
	}

	/// <summary>复选列表的一项；放进列表后 CheckState 读写的就是列表上的勾选状态</summary>
	public class CheckedListBoxItem
	{
		private object value;
		internal CheckState initial;
		internal CheckedListBoxControl owner;

		public CheckedListBoxItem(object value) : this(value, false) { }
		public CheckedListBoxItem(object value, bool isChecked)
		{
			this.value = value;
			initial = isChecked ? CheckState.Checked : CheckState.Unchecked;
		}

		public object Value { get { return value; } }

		public CheckState CheckState
		{
			get
			{
				int i = owner == null ? -1 : owner.BaseItems.IndexOf(this);
				return i < 0 ? initial : owner.GetItemCheckState(i);
			}
			set
			{
				int i = owner == null ? -1 : owner.BaseItems.IndexOf(this);
				if (i < 0) initial = value;
				else owner.SetItemCheckState(i, value);
			}
		}

		public override string ToString() { return value == null ? "" : value.ToString(); }
	}

	public class EditorButton
	{
		/// <summary>
		/// The stub ignores the button kind and never draws the button. In DevExpress, a Combo
		/// button shows a drop-down arrow on the editor.
		/// </summary>
		public EditorButton(ButtonPredefines kind) { }
	}

	public class EditorButtonCollection : CollectionBase
	{
		public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) List.Add(b); }
	}

	/// <summary>图像下拉项：值对应的图片序号</summary>
	public class ImageComboBoxItem
	{
		private object value;
		private int imageIndex;
		/// <summary>
		/// The stub drops the description, unlike DevExpress, which keeps it as the text shown for
		/// the item.
		/// </summary>
		public ImageComboBoxItem(string description, object value, int imageIndex)
		{
			this.value = value;
			this.imageIndex = imageIndex;
		}
		public object Value { get { return value; } }
		public int ImageIndex { get { return imageIndex; } }
	}

	public class RadioGroupItem
	{
		private object value;
		private string description;
		public RadioGroupItem(object value, string description) { this.value = value; this.description = description; }
		public object Value { get { return value; } }
		public string Description { get { return description; } }
	}
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, RegEx }

	public class MaskProperties
	{
		private MaskType maskType;
		private string editMask = "";
		public MaskType MaskType { get { return maskType; } set { maskType = value; } }
		public string EditMask { get { return editMask; } set { editMask = value; } }
	}
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>编辑器设置；属性改动时通知所属编辑器</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		private AppearanceObject appearance = new AppearanceObject();
		private bool autoHeight = true, readOnly;
		private BorderStyles borderStyle;
		private string name = "";
		internal event EventHandler Changed;

		public AppearanceObject Appearance { get { return appearance; } }
		public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; } }
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }
		public string Name { get { return name; } set { name = value; } }
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }

		protected void OnChanged()
		{
			if (Changed != null) Changed(this, EventArgs.Empty);
		}

		public void BeginInit() { }
		public void EndInit() { OnChanged(); }
	}

	public class RepositoryItemCollection : CollectionBase
	{
		public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) List.Add(i); }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		private bool hideSelection = true;
		private int maxLength;
		private MaskProperties mask = new MaskProperties();
		public bool HideSelection { get { return hideSelection; } set { hideSelection = value; OnChanged(); } }
		public int MaxLength { get { return maxLength; } set { maxLength = value; OnChanged(); } }
		public MaskProperties Mask { get { return mask; } }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		private EditorButtonCollection buttons = new EditorButtonCollection();
		private TextEditStyles textEditStyle;
		public EditorButtonCollection Buttons { get { return buttons; } }
		public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }
	}

	/// <summary>下拉项集合；增删同步到显示它的各个列表（mirrors）</summary>
	public class ComboBoxItemCollection : CollectionBase
	{
		internal ArrayList mirrors = new ArrayList();
		public object this[int index] { get { return List[index]; } }
		public int Add(object item) { return List.Add(item); }
		public void AddRange(object[] items) { foreach (object o in items) List.Add(o); }
		protected override void OnInsertComplete(int index, object value) { foreach (IList m in mirrors) m.Insert(index, value); }
		protected override void OnRemoveComplete(int index, object value) { foreach (IList m in mirrors) m.RemoveAt(index); }
		protected override void OnClearComplete() { foreach (IList m in mirrors) m.Clear(); }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		private ComboBoxItemCollection items = new ComboBoxItemCollection();
		/// <summary>表格内编辑时由编辑控件（ComboBoxEdit）触发，sender 为该编辑控件</summary>
		public event EventHandler SelectedIndexChanged;
		public ComboBoxItemCollection Items { get { return items; } }

		internal void OnSelectedIndexChanged(object editor)
		{
			if (SelectedIndexChanged != null) SelectedIndexChanged(editor, EventArgs.Empty);
		}
	}

	public class ImageComboBoxItemCollection : CollectionBase
	{
		public void AddRange(ImageComboBoxItem[] items) { foreach (ImageComboBoxItem i in items) List.Add(i); }
	}

	public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
	{
		private ImageComboBoxItemCollection items = new ImageComboBoxItemCollection();
		private object smallImages;
		public ImageComboBoxItemCollection Items { get { return items; } }
		public object SmallImages { get { return smallImages; } set { smallImages = value; OnChanged(); } }

		/// <summary>按值取对应的图片</summary>
		internal Image GetImage(object value)
		{
			ImageList list = smallImages as ImageList;
			if (list == null || value == null || value == DBNull.Value) return null;
			foreach (ImageComboBoxItem item in items)
			{
				if (item.Value != null && item.Value.ToString() == value.ToString())
					return item.ImageIndex >= 0 && item.ImageIndex < list.Images.Count ? list.Images[item.ImageIndex] : null;
			}
			return null;
		}
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
		private ScrollBars scrollBars = ScrollBars.Vertical;
		private bool wordWrap = true;
		public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnChanged(); } }
		public bool WordWrap { get { return wordWrap; } set { wordWrap = value; OnChanged(); } }
	}

	public class RepositoryItemMemoExEdit : RepositoryItemButtonEdit
	{
		private Size popupStartSize;
		private ScrollBars scrollBars;
		private bool showIcon, wordWrap;
		public Size PopupStartSize { get { return popupStartSize; } set { popupStartSize = value; } }
		public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; } }
		public bool ShowIcon { get { return showIcon; } set { showIcon = value; } }
		public bool WordWrap { get { return wordWrap; } set { wordWrap = value; } }
	}

	public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
	{
		private bool closeOnLostFocus = true, closeOnOuterMouseClick = true;
		private PopupContainerControl popupControl;
		public bool CloseOnLostFocus { get { return closeOnLostFocus; } set { closeOnLostFocus = value; } }
		public bool CloseOnOuterMouseClick { get { return closeOnOuterMouseClick; } set { closeOnOuterMouseClick = value; } }
		public PopupContainerControl PopupControl { get { return popupControl; } set { popupControl = value; if (value != null) value.Visible = false; } }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		private string caption = "";
		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
	}

	public class RadioGroupItemCollection : CollectionBase
	{
		internal event EventHandler Changed;
		public RadioGroupItem this[int index] { get { return (RadioGroupItem)List[index]; } }
		public int Add(RadioGroupItem item) { return List.Add(item); }
		protected override void OnInsertComplete(int index, object value) { OnChanged(); }
		protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
		protected override void OnClearComplete() { OnChanged(); }
		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		private RadioGroupItemCollection items = new RadioGroupItemCollection();
		public RadioGroupItemCollection Items { get { return items; } }
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
	}
}
