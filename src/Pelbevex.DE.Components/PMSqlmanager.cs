/*
 * Context menu for a SQL editor that turns each click into a call on an ISqlmanager.
 * CreatePopupMenu builds the fixed commands tagged with Keys values, submenus of ExecModes and
 * SPTypes names under prefixed string tags, and a column submenu that starts empty.
 * ClearDataColumnBarItems and AddDataColumnBarItems refill that column submenu. BarItemClick
 * routes the prefixed string tags first, then casts the remaining tags to Keys.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Pelbevex.DE.IBase;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// SQL 编辑器的右键菜单：执行、分析、中止，剪贴板，收藏，执行模式与存储过程类型，插入字段名。
	/// </summary>
	public class PMSqlmanager : AbstractPopupMenu
	{
		/// <summary>
		/// Inside this class, Keys means this enum and not System.Windows.Forms.Keys; its values
		/// tag the fixed commands.
		/// </summary>
		public enum Keys
		{
			Exec,
			Analysis,
			Abort,
			Copy,
			Cut,
			Paste,
			Clear,
			Search,
			SaveAs,
			Collect,
			ViewCollection,
			ExecMode,
			SPType,
			DataColumns,
		}

		//字段名菜单项的标识前缀
		private const string ColumnTag = "Column:";
		//执行模式、存储过程类型菜单项的标识前缀
		private const string ExecModeTag = "ExecMode:";
		private const string SPTypeTag = "SPType:";

		/// <summary>
		/// Receives every command the menu dispatches, so it must be non-null before any click.
		/// </summary>
		private ISqlmanager isqlmanager;
		private BarSubItem dataColumnsItem;

		public PMSqlmanager(ISqlmanager isqlmanager, BarManager barManager, Control targetControl) : base(barManager, targetControl)
		{
			this.isqlmanager = isqlmanager;

			CreatePopupMenu();
		}

		protected override void CreatePopupMenu()
		{
			AddButtonItem("执行(&E)", Keys.Exec, 56, "F5", false);
			AddButtonItem("分析(&A)", Keys.Analysis, 57, "CtrlF5", false);
			AddButtonItem("中止(&B)", Keys.Abort, 86, "ShiftF5", false, false);

			AddButtonItem("复制(&C)", Keys.Copy, 39, "CtrlC", true);
			AddButtonItem("剪切(&X)", Keys.Cut, 40, "CtrlX", false);
			AddButtonItem("粘贴(&P)", Keys.Paste, 41, "CtrlV", false);
			AddButtonItem("清空(&L)", Keys.Clear, -1, "", false);
			AddButtonItem("搜索(&F)", Keys.Search, 65, "CtrlF", false);

			dataColumnsItem = AddSubItem("插入字段名", Keys.DataColumns, -1, "", true);

			BarSubItem execModeItem = AddSubItem("执行模式", Keys.ExecMode, -1, "", false);
			// Adds one item per enum name except None; a member named X gets the tag "ExecMode:X".
			foreach (string name in Enum.GetNames(typeof(ExecModes)))
			{
				if (name != ExecModes.None.ToString())
					AddButtonItem(execModeItem, name, ExecModeTag + name, -1, "", false);
			}
			BarSubItem spTypeItem = AddSubItem("存储过程类型", Keys.SPType, -1, "", false);
			foreach (string name in Enum.GetNames(typeof(SPTypes)))
			{
				// Names starting with Prefix_ are also left out of the stored procedure type list.
				if (name != SPTypes.None.ToString() && !name.StartsWith("Prefix_"))
					AddButtonItem(spTypeItem, name, SPTypeTag + name, -1, "", false);
			}

			AddButtonItem("另存为(&S)", Keys.SaveAs, 8, "CtrlShiftS", true);
			AddButtonItem("收藏(&D)", Keys.Collect, -1, "", false);
			AddButtonItem("浏览收藏(&V)", Keys.ViewCollection, -1, "", false);

			// The menu is attached to the editor control only when one was given.
			if (targetControl != null)
				barManager.SetPopupContextMenu(targetControl, popupMenuObj);
		}

		/// <summary>
		/// 清除「插入字段名」下的字段
		/// </summary>
		public void ClearDataColumnBarItems()
		{
			// Walks backwards so that RemoveAt does not shift links not yet visited, and each
			// removed link's item is also released through RemoveBarItem.
			for (int i = dataColumnsItem.LinksPersistInfo.Count - 1; i >= 0; i--)
			{
				BarItem item = dataColumnsItem.LinksPersistInfo[i].Item;
				dataColumnsItem.LinksPersistInfo.RemoveAt(i);
				RemoveBarItem(item);
			}
		}

		/// <summary>
		/// 在「插入字段名」下列出字段，点击即在光标处插入该字段名
		/// </summary>
		public void AddDataColumnBarItems(string[] columnNames)
		{
			// Appends without clearing, so calling this twice without ClearDataColumnBarItems
			// lists the columns twice; a null array throws.
			foreach (string name in columnNames)
			{
				AddButtonItem(dataColumnsItem, name, ColumnTag + name, -1, "", false);
			}
		}

		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			if (e.Item.Tag == null)
				return;

			string tag = e.Item.Tag.ToString();
			// Prefixed tags are handled first; for example, the tag "Column:OrderId" inserts
			// OrderId.
			if (tag.StartsWith(ColumnTag))
			{
				isqlmanager.插入字符(tag.Substring(ColumnTag.Length));
				return;
			}
			if (tag.StartsWith(ExecModeTag))
			{
				isqlmanager.SetExecMode(tag.Substring(ExecModeTag.Length));
				return;
			}
			if (tag.StartsWith(SPTypeTag))
			{
				isqlmanager.SetSPType(tag.Substring(SPTypeTag.Length));
				return;
			}

			// The unboxing cast succeeds only for tags stored as Keys values, which is why string
			// tags are handled above.
			switch ((Keys)e.Item.Tag)
			{
				case Keys.Exec:
					isqlmanager.执行();
					break;
				case Keys.Analysis:
					isqlmanager.分析();
					break;
				case Keys.Abort:
					isqlmanager.取消();
					break;
				case Keys.Copy:
					isqlmanager.复制();
					break;
				case Keys.Cut:
					isqlmanager.剪切();
					break;
				case Keys.Paste:
					isqlmanager.粘贴();
					break;
				case Keys.Clear:
					isqlmanager.清空();
					break;
				case Keys.Search:
					isqlmanager.搜索();
					break;
				case Keys.SaveAs:
					isqlmanager.另存为();
					break;
				case Keys.Collect:
					isqlmanager.收藏();
					break;
				case Keys.ViewCollection:
					isqlmanager.预览收藏();
					break;
			}
		}
	}
}
