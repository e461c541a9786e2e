/*
 * Popup for managing MDI windows, built with no target control. It has three buttons followed by
 * the MDI children list. A button click is turned back into its Keys value and sent to the
 * matching close call on imain.
 */
using DevExpress.XtraBars;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMMdiManage 的摘要说明。
	/// </summary>
	public class PMMdiManage:AbstractPopupMenu
	{
		//标签
		public enum Keys{关闭窗口,关闭所有窗口,重新载入,除此之外全部关闭};
		
		//接口
		private IMain imain;

		//构造
		public PMMdiManage(BarManager barManager,IMain imain):base(barManager,null)
		{
			this.imain=imain;

			// imain is stored first, then the menu is built.
			CreatePopupMenu();			
		}

		//产生菜单
		protected override void CreatePopupMenu()
		{
			// An empty shortcut string means this button gets no shortcut.
			AddButtonItem(Keys.关闭窗口.ToString()+"(&C)",Keys.关闭窗口,91,"",false);
			AddButtonItem(Keys.关闭所有窗口.ToString()+"(&A)",Keys.关闭所有窗口,61,"CtrlShiftA",false);
			// An image index of -1 leaves this button without an image; the MDI list added next
			// begins a new group.
			AddButtonItem(Keys.除此之外全部关闭.ToString()+"(&X)",Keys.除此之外全部关闭,-1,"CtrlShiftX",false);
		
			//增加MDI子窗套项	
			AddMdiChildrenListItem("MDI",true);//一条线
		}

		//菜单事件
		protected override void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			//检查标记
			if(e.Item.Tag==null)
				return;
			
			//事件处理
			PMMdiManage.Keys keys=(PMMdiManage.Keys)e.Item.Tag;
			// Only the three buttons carry tags, and the MDI list item has no click handler here,
			// so only these cases are reached from the menu.
			switch(keys)
			{
				case PMMdiManage.Keys.关闭窗口:
					imain.CloseActivedForm();
					break;
				case PMMdiManage.Keys.关闭所有窗口:
					imain.CloseAllForm();
					break;
				case PMMdiManage.Keys.除此之外全部关闭:
					imain.CloseAllWithoutCurrent();
					break;
				case PMMdiManage.Keys.重新载入:
					
					break;
			}		
		}

		//资源处理
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

	}
}
