/*
 * Small popup menu built with no target control, so it is not bound as a context menu here. It
 * offers a hide-window command and an exit command, both routed to IMain.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Pelbevex.DE.Factory;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMNotify 的摘要说明。
	/// </summary>
	public class PMNotify : AbstractPopupMenu
	{
		public enum Keys
		{
			显示主窗体,
			隐藏主窗体,
			退出,
		}

		IMain imain;

		public PMNotify(BarManager barManager, IMain imain) : base(barManager,null)
		{
			this.imain = imain;
			this.caption = "PELBEVEX";

			CreatePopupMenu();
		}

		#region ＝＝ 公共方法 ＝＝
		#endregion ＝＝ 公共方法 ＝＝

		#region ＝＝ 私有 ＝＝

		protected override void CreatePopupMenu()
		{
			AddButtonItem((Keys.隐藏主窗体).ToString() + "(&V)", Keys.隐藏主窗体,74,"CtrlShiftZ",false);
			AddButtonItem((Keys.退出).ToString() + "(&Q)", Keys.退出,7,"AltF4",true);
		}

		/// <summary>
		/// 事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			// Only the hide and exit keys are handled; any other Keys value falls through without
			// action.
			if(e.Item.Tag==null)
				return;

			Keys key = (Keys) e.Item.Tag;
			switch(key)
			{
				case Keys.隐藏主窗体:					
					imain.ShowOrHiddleForm();
					break;
				case Keys.退出:
					imain.退出();
					break;
			}
		}

		/// <summary>
		/// 释放占用的资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		#endregion

	}
}
