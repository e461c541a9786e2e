/*
 * Builds the right-click menu for the favourites category list and routes each click to an
 * ICollector. The constructor stores the handler, then builds four buttons and attaches the menu
 * to the target control. BarItemClick casts the clicked item's Tag to the nested Keys enum and
 * calls Refurbish, Add, Modify or Delete. Each caption is the enum member's name plus an "&"
 * access-key suffix, so renaming a member changes the visible text.
 */
using System;
using DevExpress.XtraBars;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// 收藏区右菜单.
	/// </summary>
	public class PMCollectorCategory : AbstractPopupMenu
	{
		private ICollector icollector;
		public PMCollectorCategory(ICollector icollector, BarManager barManager, System.Windows.Forms.Control targetControl) : base(barManager, targetControl)
		{
			this.icollector = icollector;
			this.CreatePopupMenu();
		}

		#region IServerRight Members

		protected override void CreatePopupMenu()
		{
			base.AddButtonItem(Keys.刷新.ToString()+ "(&R)             ", Keys.刷新, 33, "CtrlR", false);
			base.AddButtonItem(Keys.添加收藏分类.ToString() + "(&A)", Keys.添加收藏分类, 9, "CtrlN", true);
			base.AddButtonItem(Keys.重命名.ToString() + "(&N)", Keys.重命名, 78, "CtrlU", false);
			base.AddButtonItem(Keys.删除.ToString() + "(&D)", Keys.删除, 31, "Del", false);

			// 将Root Menu指定给targetControl控件
			barManager.SetPopupContextMenu(targetControl, popupMenuObj);
		}

		// 事件
		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			// Items without a Tag are ignored. A Tag that is not a Keys value would make the cast
			// below throw InvalidCastException.
			if(e.Item.Tag == null) return;

			Keys key = (Keys) e.Item.Tag;
			switch(key)
			{
				case Keys.刷新: // 刷新
					icollector.Refurbish();
					break;
				case Keys.添加收藏分类:
					icollector.Add();
					break;
				case Keys.重命名:
					icollector.Modify();
					break;
				case Keys.删除:
					icollector.Delete();
					break;
			}
		}

		#endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

		public enum Keys
		{
			刷新, 添加收藏分类, 重命名, 删除
		}
	}
}
