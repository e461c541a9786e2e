/*
 * Static UI helpers: adding items to a DevExpress NavBar, formatting a time as a compact digit
 * string, reading embedded manifest resources as an image, icon, text or raw stream, building XML
 * attribute and element nodes for menu definitions, and creating preconfigured editor controls.
 * The methods share no state and can be called in any order. Overloads without an Assembly
 * argument use GetExecutingAssembly, which is the assembly holding this class, so their resources
 * must be embedded here and not in the caller's assembly.
 */
using System;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.Repository;
using ICSharpCode.TextEditor.Document;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// 一些工具性方法.
	/// </summary>
	public sealed class DESimplified
	{
		#region 自定义设计器

		/// <summary>
		/// 添加菜单项至NavBarCotnrol中.
		/// </summary>
		/// <param name="caption">界面显示的文本.</param>
		/// <param name="name">菜单项名.</param>
		/// <param name="imageIndex">图标索引.</param>
		/// <param name="nbGroup">菜单项所属分组.</param>
		/// <param name="nbControl">菜单项将添加至该NavBarControl中.</param>
		/// <returns>返回一个NavBarItem控件.</returns>
        public static NavBarItem AddNavBarItem(string caption, string name, int imageIndex, NavBarGroup nbGroup, NavBarControl nbControl)
        {
            // The item is registered in the control's Items collection and is also linked into the
            // group; the group shows only items added through its ItemLinks.
            NavBarItem activedItem = new NavBarItem();
            activedItem.Caption = caption;
            activedItem.Name = name;
            activedItem.SmallImageIndex = imageIndex;
            nbControl.Items.Add(activedItem);
            nbGroup.ItemLinks.Add(activedItem);
            return activedItem;
        }

		#endregion

		#region 字符串



		/// <summary>
		/// 获取当前日期时间字符串.
		/// </summary>
		/// <returns>当前日期时间字符串.</returns>
		public static string GetDateTimeString()
		{
			// Uses local time, not UTC.
			DateTime dt=DateTime.Now;
			return GetDateTimeString(dt);
		}

		/// <summary>
		/// 格式化日期时间字符串.
		/// </summary>
		/// <param name="dt">日期对象.</param>
		/// <returns>格式化后的日期字符串.</returns>
		public static string GetDateTimeString(DateTime dt)
		{
			// yyyyMMddHHmmss
			string y	= dt.Year.ToString("0000");
			// Each field is zero-padded to a fixed width, so month 4 becomes "04" and minute 5
			// becomes "05". Hour is 0–23, so there is no AM/PM ambiguity.
			string m	= dt.Month.ToString("00");
			string d	= dt.Day.ToString("00");
			string h	= dt.Hour.ToString("00");
			string n	= dt.Minute.ToString("00");
			string s	= dt.Second.ToString("00");

			// The result is always 14 digits with no separators, because DateTime years run from 1
			// to 9999 and are padded to four digits. Strings of equal length therefore sort in
			// chronological order.
			return y + m + d + h + n + s;
		}
		#endregion

		#region 资源

		/// <summary>
		/// 获取当前应用程序集嵌入的资源图片.
		/// </summary>
		/// <param name="name">资源路径.</param>
		/// <returns>返回一个Image对象.</returns>
		public static Image GetImageFromResources(string name)
		{
			System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			return DESimplified.GetImageFromResources(asm, name);
		}

		/// <summary>
		/// 获取资源
		/// </summary>
		/// <param name="asm">程序集对象.</param>
		/// <param name="name">资源名</param>
		/// <returns>返回一个Image对象.</returns>
		public static Image GetImageFromResources(Assembly asm, string name)
		{
			// A null assembly, or a name that is empty or only whitespace, gives null rather than
			// an exception.
			if (asm == null || name.Trim().ToLower() == "")
				return null;

			Stream reader = null;
			try
			{
				// The name must match the full manifest resource name exactly. An unknown name
				// returns null, and the method passes that on as a null image.
				reader = asm.GetManifestResourceStream(name);
				if (reader == null) return null;

				//复制一份：Image.FromStream 所得的图像在其流关闭后不能再用
				using (Image image = Image.FromStream(reader))
				{
					// The decoded image is disposed when the using block ends, so the caller owns
					// only the returned Bitmap and should dispose it.
					return new Bitmap(image);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// This runs on every path, including after the return. That is safe because the
				// returned copy no longer depends on the stream.
				if (reader != null)
				{
					reader.Close();
					reader = null;
				}
			}
		}

		/// <summary>
		/// 获取当前Assemble对象资源.
		/// </summary>
		/// <param name="name">资源路径.</param>
		/// <returns>以流形式返回</returns>
		public static Stream GetResources(Assembly asm, string name)
		{
			// Unlike GetImageFromResources, a null assembly or a blank name throws here instead of
			// returning null.
			if (asm == null || name.Trim().ToLower() == "")
				throw new Exception("程序集对象不能为空!");
			
			// The caller owns the returned stream and must close it. The result is null when no
			// resource has this name.
			return asm.GetManifestResourceStream(name);
		}

		/// <summary>
		/// 获取当前Assemble对象资源.
		/// </summary>
		/// <param name="name">资源路径.</param>
		/// <returns>以字符串返回</returns>
		public static string GetStringFromResources(Assembly asm, string name)
		{
			// A null assembly and a missing resource both produce an empty string, so callers
			// cannot tell either case apart from an empty resource.
			if (asm == null)
				return "";

			Stream reader = null;
			StreamReader sr = null;
			try
			{
				reader = asm.GetManifestResourceStream(name);
				if (reader == null) return "";

				// This StreamReader constructor still detects a byte-order mark. A resource with a
				// BOM is decoded by that mark; one without a BOM uses the system default code
				// page.
				sr = new StreamReader(reader, Encoding.Default);
				if (sr == null) return "";

				return sr.ReadToEnd();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// The reader is closed first, which also closes the underlying stream. Closing
				// that stream again afterwards is allowed and has no further effect.
				if (sr != null)
				{
					sr.Close();
					sr = null;
				}

				if (reader != null)
				{
					reader.Close();
					reader = null;
				}
			}
		}

		/// <summary>
		/// 根据当前Assemble对象返回资源中的图标文件Icon对象.
		/// </summary>
		/// <param name="asm">单前程序集Assemble对象.</param>
		/// <param name="name">资源路径.</param>
		/// <returns>返回一个Icon对象</returns>
		public static Icon GetIconFromResources(Assembly asm, string name)
		{
			// Unlike the image and string loaders, both a null assembly and a missing resource
			// throw here.
			if (asm == null)
				throw new Exception("Assembly对象不能为空!");

			Stream reader = null;
			try
			{
				reader = asm.GetManifestResourceStream(name);
				if (reader == null)
					throw new Exception("不能从当前程序集中获取资源!");

				// The stream is closed in the finally block after the Icon has been built.
				return new System.Drawing.Icon(reader);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader = null;
				}
			}
		}

		/// <summary>
		/// 读取当前程序集中嵌入的资源文本.
		/// </summary>
		/// <param name="resourceName">资源名.</param>
		/// <returns>资源内容.</returns>
		public static string LoadResources(string resourceName)
		{
			// The text must be embedded in this component's assembly. An unknown name yields an
			// empty string.
			Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			return GetStringFromResources(asm, resourceName);
		}

		#endregion

		#region xml
		/// <summary>
		/// 创建XmlNode属性对象.
		/// </summary>
		/// <param name="xDoc">XmlDocument对象.</param>
		/// <param name="name">属性名.</param>
		/// <param name="value">属性值.</param>
		/// <returns>返回一个属性节点.</returns>
		public static XmlNode CreateXmlAttribute(XmlDocument xDoc, string name, string value)
		{
			// The attribute is created by the document but is not attached to any element; the
			// caller must add it.
			XmlNode xNode = xDoc.CreateAttribute(name);
			xNode.Value = value;

			return xNode;
		}

		/// <summary>
		/// 创建XmlElement对象.
		/// 格式如下:
		/// <item Type="1" Caption="image" Group="Thumbnail" Tag="1" Shortcut="万能钥匙(&C)" ImageIndex="1" Checked="1" Radio="1" Enabled="0"></item>
		/// </summary>
		/// <param name="tagName">元素名</param>
		/// <param name="xDoc">XmlDocument对象.</param>
		/// <param name="type">类型.</param>
		/// <param name="caption">按钮名.</param>
		/// <param name="group">菜单分组.</param>
		/// <param name="tag">菜单项Tag.</param>
		/// <param name="shortcut">快捷键.</param>
		/// <param name="imageIndex">图标索引.</param>
		/// <param name="check">是否选择图标状态.</param>
		/// <param name="radio">是否RadioButton状态.</param>
		/// <param name="enabled">是否可用.</param>
		/// <returns>返回一个XmlElement.</returns>
		public static XmlNode CreateElement(string tagName, XmlDocument xDoc, string type, string caption, string group, string tag, string shortcut, string imageIndex, string check, string radio, string enabled)
		{
			// The element is not appended to xDoc; the caller must insert it. SetNamedItem
			// replaces an attribute of the same name, and all nine names are distinct, so every
			// attribute is written, including empty ones.
			XmlNode xNode = xDoc.CreateElement(tagName);

			// 增加属性
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Type", type));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Caption", caption));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Group", group));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Tag", tag));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Shortcut", shortcut));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "ImageIndex", imageIndex));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Checked", check));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Radio", radio));
			xNode.Attributes.SetNamedItem(CreateXmlAttribute(xDoc, "Enabled", enabled));
			
			return xNode;
		}

		#endregion

		#region others
		/// <summary>
		/// 创建一个TextArea控件.
		/// </summary>
		/// <param name="codeType">代码类型.</param>
		/// <returns>返回一个TextArea对象.</returns>
		public static TextEditorEx CreateTextEditorControl(ICSharpCode.TextEditor.TextEditorControl.CodeType codeType, string text, object tag)
		{
			// The editor is not added to any parent here. Dock Fill takes effect once the caller
			// places it in a container.
			TextEditorEx textedit	= new TextEditorEx();
			textedit.SetCodeType(codeType);
			textedit.Dock	= DockStyle.Fill;
			textedit.Text	= text;
			textedit.Tag	= tag;

			return textedit;
		}

		/// <summary>
		/// 创建一个RepositoryItemMemoExEdit.
		/// </summary>
		/// <param name="size">弹出窗口的初始大小.</param>
		/// <returns>返回一个RepositoryItemMemoExEdit对象.</returns>
		public static RepositoryItemMemoExEdit CreateRepositoryItemMemoExEditControl(Size size)
		{
			RepositoryItemMemoExEdit memoExEdit = new RepositoryItemMemoExEdit();
			// The size is 12 pixels, not points, because of GraphicsUnit.Pixel. UseFont must be
			// true, or the appearance font is ignored.
			memoExEdit.Appearance.Font					= new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			memoExEdit.Appearance.Options.UseFont 		= true;
			memoExEdit.Appearance.Options.UseForeColor	= true;
			memoExEdit.AutoHeight						= false;
			memoExEdit.PopupStartSize 					= size;
			// The popup shows the text but does not allow editing. WordWrap is off and both scroll
			// bars are on, so long lines scroll horizontally instead of wrapping.
			memoExEdit.ReadOnly							= true;
			memoExEdit.WordWrap							= false;
			memoExEdit.ScrollBars						= ScrollBars.Both;

			return memoExEdit;
		}

		#endregion
	}
}
