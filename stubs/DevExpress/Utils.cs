// 替代品（stand-in）：DevExpress.Utils 与 DevExpress.LookAndFeel 的最小可用实现，并非 DevExpress 的代码。
// 外观、皮肤类成员只保存程序设置的值；WaitDialogForm 是一个真正显示出来的小等待窗口。
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { Default, True, False }
	public enum FormatType { None, Numeric, DateTime }
	public enum HorzAlignment { Default, Near, Center, Far }

	public class AppearanceOptions
	{
		private bool useBackColor, useFont, useForeColor, useImage, useTextOptions;
		public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; } }
		public bool UseFont { get { return useFont; } set { useFont = value; } }
		public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; } }
		public bool UseImage { get { return useImage; } set { useImage = value; } }
		public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; } }
	}

	public class TextOptions
	{
		private HorzAlignment hAlignment;
		public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; } }
	}

	public class AppearanceObject
	{
		private Color backColor = Color.Empty, foreColor = Color.Empty;
		private Font font = Control.DefaultFont;
		private AppearanceOptions options = new AppearanceOptions();
		private TextOptions textOptions = new TextOptions();
		/// <summary>
		/// In this stub, setting BackColor, ForeColor or Font leaves the matching Options flag
		/// unchanged. In DevExpress, setting these properties turns on the matching Use option.
		/// </summary>
		public Color BackColor { get { return backColor; } set { backColor = value; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; } }
		public Font Font { get { return font; } set { font = value == null ? Control.DefaultFont : value; } }
		public AppearanceOptions Options { get { return options; } }
		public TextOptions TextOptions { get { return textOptions; } }
	}

	public class FormatInfo
	{
		private string formatString = "";
		private FormatType formatType;
		public string FormatString { get { return formatString; } set { formatString = value; } }
		public FormatType FormatType { get { return formatType; } set { formatType = value; } }
	}

	/// <summary>
	/// 等待窗口：构造即显示（置顶、非模态），Caption 改动立即重绘；用完由调用方 Close/Dispose。
	/// </summary>
	public class WaitDialogForm : Form
	{
		private Label lblCaption = new Label();
		private Label lblTitle = new Label();

		public WaitDialogForm(string caption, string title)
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(280, 64);
			lblCaption.Font = new Font(Font, FontStyle.Bold);
			lblCaption.SetBounds(12, 10, 256, 22);
			lblTitle.SetBounds(12, 36, 256, 18);
			Controls.Add(lblCaption);
			Controls.Add(lblTitle);
			lblTitle.Text = title;
			Caption = caption;
			Show();
			Refresh();
			Application.DoEvents();
		}

		public string Caption
		{
			get { return lblCaption.Text; }
			set
			{
				lblCaption.Text = value;
				if (Visible) Refresh();
			}
		}
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

	public class UserLookAndFeel
	{
		private string skinName = "";
		private LookAndFeelStyle style = LookAndFeelStyle.Office2003;
		private bool useWindowsXPTheme;
		public string SkinName { get { return skinName; } set { skinName = value; } }
		public LookAndFeelStyle Style { get { return style; } set { style = value; } }
		public bool UseWindowsXPTheme { get { return useWindowsXPTheme; } set { useWindowsXPTheme = value; } }
	}

	public class DefaultLookAndFeel : System.ComponentModel.Component
	{
		/// <summary>
		/// Settings stay only in this object. A real DefaultLookAndFeel applies its style and skin
		/// to every control that uses the default look and feel.
		/// </summary>
		private UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
	}
}
