/*
 * Context menu for a target control with six buttons, each tagged with its Keys value. A click is
 * turned back into that key and sent to the matching call on idbFunction. The popup is attached to
 * the control once all buttons are added.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMFunctionm 的摘要说明。
	/// </summary>
	public class PMFunctionm:AbstractPopupMenu
	{
		//标签
		public enum Keys{创建自定义函数,重新编辑,删除选中,调试,刷新,预览};

		//接口
		private Iworkaround idbFunction;

		//构造
		public PMFunctionm(Iworkaround idbFunction,BarManager barManager,Control targetControl):base(barManager,targetControl)
		{
			this.idbFunction=idbFunction;

			CreatePopupMenu();			
		}

		//菜单处理
		//产生菜单
		protected override void CreatePopupMenu()
		{
			// Each caption is the key's name plus an ampersand mnemonic. The number is an image
			// index, the string is a Shortcut field name, and true begins a new group above that
			// button.
			AddButtonItem(Keys.刷新.ToString()+"(&R)",Keys.刷新,33,"CtrlR",false);
			AddButtonItem(Keys.调试.ToString()+"(&U)",Keys.调试,34,"F5",true);
			AddButtonItem(Keys.预览.ToString()+"(&O)",Keys.预览,36,"CtrlO",false);
		
			AddButtonItem(Keys.创建自定义函数.ToString()+"(&N)",Keys.创建自定义函数,9,"CtrlN",true);
			AddButtonItem(Keys.重新编辑.ToString()+"(&M)",Keys.重新编辑,35,"CtrlU",false);
			AddButtonItem(Keys.删除选中.ToString()+"(&D)",Keys.删除选中,31,"Del",false);
			// After this, right-clicking targetControl opens the popup.
			barManager.SetPopupContextMenu(targetControl,popupMenuObj);
		}

		//菜单事件
		protected override void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			//检查标记
			if(e.Item.Tag==null)
				return;
			
			//事件处理
			PMFunctionm.Keys keys=(PMFunctionm.Keys)e.Item.Tag;
			// Every button here is tagged with a PMFunctionm.Keys value, so the unboxing cast
			// holds; a tag of any other type would throw.
			switch(keys)
			{
				case PMFunctionm.Keys.创建自定义函数:
					idbFunction.Create();
					break;
				case PMFunctionm.Keys.重新编辑:
					idbFunction.Modify();
					break;
				case PMFunctionm.Keys.删除选中:
					idbFunction.Delete();
					break;
				case PMFunctionm.Keys.调试:
					idbFunction.Debug();
					break;
				case PMFunctionm.Keys.刷新:
					idbFunction.Refurbish();
					break;
				case PMFunctionm.Keys.预览:
					idbFunction.View();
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
