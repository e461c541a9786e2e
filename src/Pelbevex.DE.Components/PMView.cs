/*
 * Context menu for the view list. Six commands for refresh, debug, preview, create, edit and
 * delete are added with image indexes and shortcut names, and the menu is bound to the target
 * control. Each click is routed by the item's Tag to the matching Iworkaround call.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Pelbevex.DE.Factory;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMView 的摘要说明。
	/// </summary>
	public class PMView : AbstractPopupMenu
	{
	
		public enum Keys
		{
			创建视图,
			重新编辑,
			删除选中, 
			调试, 
			刷新,
			预览
		}

		Iworkaround idbview;

		public PMView(Iworkaround idbview,BarManager barManager, Control targetControl) : base(barManager,targetControl)
		{
			this.idbview = idbview;

			CreatePopupMenu();
		}

		#region ＝＝ 构造函数 ＝＝
		#endregion ＝＝ 构造函数 ＝＝

		#region ＝＝ 公共方法 ＝＝


		protected override void CreatePopupMenu()
		{
					// Captions come from the Keys names plus a mnemonic, so renaming a member also
					// changes the visible label.
					AddButtonItem((Keys.刷新).ToString()+"(&R)", Keys.刷新,33,"CtrlR",false);
					AddButtonItem(Keys.调试.ToString() + "(&U)", Keys.调试,34,"F5",true);
					AddButtonItem(Keys.预览.ToString() + "(&O)", Keys.预览,36,"CtrlO",false);
					AddButtonItem(Keys.创建视图.ToString() +"(&N)", Keys.创建视图,9,"CtrlN",true);

					AddButtonItem(Keys.重新编辑.ToString()  + "(&E)", Keys.重新编辑,35,"CtrlU",false);
					AddButtonItem(Keys.删除选中.ToString() + "(&D)", Keys.删除选中,31,"Del",false);
			barManager.SetPopupContextMenu(targetControl,popupMenuObj);
		}

	
		/// <summary>
		/// 事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			// Every Keys member has a case, so any tagged item from this menu reaches exactly one
			// Iworkaround method; untagged items are skipped.
			if(e.Item.Tag==null)
				return;

			Keys key = (Keys) e.Item.Tag;
			switch(key)
			{
				case Keys.创建视图:
					idbview.Create();
					break;
				case Keys.重新编辑:
					idbview.Modify();
					break;
				case Keys.删除选中:					
					idbview.Delete();
					break;
				case Keys.调试:
					idbview.Debug();
					break;
				case Keys.刷新:
					idbview.Refurbish();
					break;
				case Keys.预览:
					idbview.View();
					break;
			}
		}

		/// <summary>
		/// 释放占用的资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Holds nothing beyond the base menu, so disposal is delegated to it.
			base.Dispose (disposing);

		}

		#endregion

	

	
	
	}
}
