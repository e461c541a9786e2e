/*
 * Builds the right-click menu of the saved-query view and maps each item to an ISQLCollector
 * method. Items are tagged with their Keys value and captioned with its name plus an accelerator.
 * BarItemClick casts the tag back to Keys and calls the ISQLCollector method of the same name.
 */
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMSQLCollector 的摘要说明。
	/// 查询收藏菜单视图类
	/// </summary>
	public class PMSQLCollector : AbstractPopupMenu
	{
		/// <summary>
		/// Names serve as both caption text and tags. Each one has a same-named ISQLCollector
		/// method that BarItemClick calls.
		/// </summary>
		public enum Keys
		{			
			刷新,			
			添加收藏分类,
			修改分类,
			删除分类,
			添加SQL收藏,
			修改SQL,
			删除SQL,
			搜索,
			在查询分器中打开
		}

		/// <summary>
		/// Set in the constructor before the menu is built, and used for every command.
		/// </summary>
		private ISQLCollector isqlCollector = null;

		public PMSQLCollector(ISQLCollector isqlCollector, DevExpress.XtraBars.BarManager barManager, System.Windows.Forms.Control targetControl)
			:base(barManager,targetControl)
		{
			this.isqlCollector = isqlCollector;
			CreatePopupMenu();
			// caption is assigned only after CreatePopupMenu has added the items.
			caption = "My SQLCollector";
		}

		protected override void CreatePopupMenu()
		{
			// Captions are the Keys name plus an accelerator in parentheses. The extra spaces here
			// and on the last item are part of the caption text.
			base.AddButtonItem(Keys.刷新 + "(&R)    ", Keys.刷新, 33, "CtrlR", false);
			// true is passed for the first item of each block of related commands: the record
			// items, the category items, and the search and open items.
			base.AddButtonItem(Keys.添加SQL收藏 + "(&N)", Keys.添加SQL收藏, 9, "CtrlN", true);
			base.AddButtonItem(Keys.修改SQL + "(&E)", Keys.修改SQL, 35, "CtrlE", false);
			base.AddButtonItem(Keys.删除SQL + "(&D)", Keys.删除SQL, 31, "Del", false);
			base.AddButtonItem(Keys.添加收藏分类 + "(&C)", Keys.添加收藏分类, 53, "CtrlShiftN", true);
			base.AddButtonItem(Keys.修改分类 + "(&M)", Keys.修改分类, 52, "CtrlShiftE", false);
			base.AddButtonItem(Keys.删除分类 + "(&A)", Keys.删除分类, 61, "ShiftDel", false);

			base.AddButtonItem(Keys.搜索 + "(&F)", Keys.搜索, 65, "CtrlF", true);
			base.AddButtonItem(Keys.在查询分器中打开 + "(&I)             ", Keys.在查询分器中打开, 51, "", false);

			// Binds the finished menu to targetControl, so right-clicking that control opens it.
			barManager.SetPopupContextMenu(this.targetControl, popupMenuObj);
		}

		protected override void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Untagged items are ignored. Every other tag is a Keys value set by CreatePopupMenu.
			if(e.Item.Tag == null)return;			
			Keys key = (Keys)e.Item.Tag;
			switch(key)
			{
				case Keys.刷新:
                    this.isqlCollector.刷新();
					break;
				case Keys.添加SQL收藏:
					this.isqlCollector.添加SQL收藏();
					break;
				case Keys.修改SQL:
					this.isqlCollector.修改SQL();
					break;
				case Keys.删除SQL:
					this.isqlCollector.删除SQL();
					break;
				case Keys.添加收藏分类:
					this.isqlCollector.添加收藏分类();
					break;
				case Keys.修改分类:
					this.isqlCollector.修改分类();
					break;
				case Keys.删除分类:
					this.isqlCollector.删除分类();
					break;
				case Keys.搜索:
					this.isqlCollector.搜索();
					break;
				case Keys.在查询分器中打开:
					this.isqlCollector.在查询分器中打开();
					break;
				// Values with no case here do nothing.
				default:
					break;

			}//end switch
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

	}//end class
}//end namespace
