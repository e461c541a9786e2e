/*
 * Context menu over the ICollector view. Nine commands are added in a fixed order, each captioned
 * by its Keys name plus a mnemonic and given an image index and a shortcut name. The menu is then
 * bound to the target control, and each click is dispatched on the item's Tag to the matching
 * ICollector method.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Pelbevex.DE.Factory;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMCollector 的摘要说明。
	/// </summary>
	public class PMCollector : AbstractPopupMenu
	{
		public enum Keys
		{
			刷新,
			添加收藏,
			重新编辑,
			删除,
			打开,
			在浏览器中打开,
			在查询分析器中打开,
			从文件导入,
			另存为,
		}

		ICollector icollector;

		public PMCollector(ICollector icollector,BarManager barManager,Control targetControl):base(barManager,targetControl)
		{
			this.icollector = icollector;
			
			CreatePopupMenu();
		}

		#region ＝＝ 公共方法 ＝＝
		#endregion ＝＝ 公共方法 ＝＝

		#region ＝＝ 私有 ＝＝

		protected override void CreatePopupMenu()
		{
			AddButtonItem((Keys.刷新).ToString() + "(&R)             ", Keys.刷新,33,"CtrlR",false);
			AddButtonItem((Keys.添加收藏).ToString() + "(&A)", Keys.添加收藏,9,"CtrlN",true);
			AddButtonItem((Keys.重新编辑).ToString() + "(&E)", Keys.重新编辑,35,"CtrlU",false);
			AddButtonItem((Keys.删除).ToString() + "(&D)", Keys.删除,31,"Del",false);
			AddButtonItem((Keys.从文件导入).ToString() + "(&L)", Keys.从文件导入,-1,"",true);
			
			AddButtonItem((Keys.另存为).ToString() + "(&S)", Keys.另存为,8,"CtrlS",false);
			AddButtonItem((Keys.打开).ToString() + "(&O)", Keys.打开,-1,"",true);
			AddButtonItem((Keys.在浏览器中打开).ToString() + "(&V)", Keys.在浏览器中打开,80,"",false);
			AddButtonItem((Keys.在查询分析器中打开).ToString() + "(&I)", Keys.在查询分析器中打开,51,"",false);
			// Binding happens unconditionally here, so this menu needs to be built with a target
			// control.
			barManager.SetPopupContextMenu(targetControl,popupMenuObj);
		}

		/// <summary>
		/// 事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			// Tagless items are skipped; each of the nine Keys members has its own case, so every
			// item added above reaches exactly one ICollector call.
			if(e.Item.Tag==null)
				return;

			Keys key = (Keys) e.Item.Tag;
			switch(key)
			{
				case Keys.刷新:
					icollector.Refurbish();
					break;
				case Keys.添加收藏:

					icollector.Add();
					break;
				case Keys.重新编辑:
					icollector.Modify();
					break;
				case Keys.删除:					
					icollector.Delete();
					break;
				case Keys.从文件导入:
					icollector.Import();
					break;
				case Keys.另存为:
					icollector.SaveAs();
					break;
				case Keys.在查询分析器中打开:
					icollector.OpenWithIsqlw();
					break;
				case Keys.打开:
					icollector.Open();
					break;
				case Keys.在浏览器中打开:
					icollector.OpenWithBrowser();
					break;
			}
		}

		/// <summary>
		/// 释放占用的资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// No extra resources are held here; disposal is left to the base menu.
			base.Dispose (disposing);
		}

		#endregion

	}
}
