/*
 * Context menu for the stored-procedure list. Its top level holds commands for refresh, preview,
 * debug, editing, code generation, deletion, listing and search, and a submenu creates insert,
 * update, delete and select procedures. Every click is dispatched on the item's Tag to the
 * Iworkaround passed in.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Pelbevex.DE.Factory;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMProcedures 的摘要说明。
	/// </summary>
	public class PMProcedures : AbstractPopupMenu
	{
		Iworkaround iprocedures;

		public enum Keys
		{
			刷新,
			重新编辑,
			调试,
			预览,
			删除选中,
			删除所有,
			所有存储过程,

			生成代码,

			搜索,

			创建存储过程,

			添加,
			修改,
			删除,
			选择,
		}

		public PMProcedures(Iworkaround iprocedures,BarManager barManager,Control targetControl):base(barManager,targetControl)
		{
			this.iprocedures = iprocedures;
			
			CreatePopupMenu();
		}


		#region ＝＝ 构造函数 ＝＝
		#endregion ＝＝ 构造函数 ＝＝

		#region ＝＝ 公共方法 ＝＝

		protected override void CreatePopupMenu()
		{
			AddButtonItem(Keys.刷新.ToString() + "(&R)", Keys.刷新,33,"CtrlR",false);
			AddButtonItem(Keys.预览.ToString() + "(&O)", Keys.预览,36,"CtrlO",true);
			AddButtonItem(Keys.调试.ToString() + "(&U)", Keys.调试,34,"F5",false);
			AddButtonItem(Keys.重新编辑.ToString() + "(&E)", Keys.重新编辑,35,"CtrlU",false);
			
			// AddSubItem returns the submenu, so the next four items go under it rather than to
			// the top level; its own key, 创建存储过程, has no case in BarItemClick, so clicking the
			// parent triggers nothing.
			BarSubItem subItem = AddSubItem(Keys.创建存储过程.ToString(), Keys.创建存储过程,69,"",false);
			AddButtonItem(subItem , Keys.添加.ToString() + "(&I)           ", Keys.添加,-1,string.Empty,false);
			AddButtonItem(subItem , Keys.修改.ToString() + "(&U)", Keys.修改,-1,string.Empty,false);
			AddButtonItem(subItem , Keys.删除.ToString() + "(&D)", Keys.删除,-1,string.Empty,false);
			AddButtonItem(subItem , Keys.选择.ToString() + "(&S)", Keys.选择,-1,string.Empty,false);

			AddButtonItem(Keys.生成代码.ToString() + "(&G)              ", Keys.生成代码,62,"",false);
			// The top-level 删除选中 and the submenu's 删除 both use (&D), but they sit in different
			// menus.
			AddButtonItem(Keys.删除选中.ToString() + "(&D)", Keys.删除选中, 31,"Del",true);
			AddButtonItem(Keys.删除所有.ToString() + "(&A)", Keys.删除所有,-1,"ShiftDel",false);

			AddButtonItem(Keys.所有存储过程.ToString() + "(&P)", Keys.所有存储过程,87,"CtrlShiftP",true);
			AddButtonItem(Keys.搜索.ToString() + "(&F)", Keys.搜索,65,"CtrlF",false);
			// The menu is bound to the target control without a null check.
			barManager.SetPopupContextMenu(targetControl,popupMenuObj);
		}

		/// <summary>
		/// 事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			// Items with no Tag are ignored; a Tag that is not a Keys value makes the cast throw.
			if(e.Item.Tag==null)
				return;

			Keys key = (Keys) e.Item.Tag;
			switch(key)
			{
				case Keys.刷新:
					iprocedures.Refurbish();
					break;
				case Keys.重新编辑:
					iprocedures.Modify();
					break;
				case Keys.调试:
					iprocedures.Debug();
					break;
				case Keys.生成代码:
					iprocedures.为当前存储过程创建代码();
						break;
				case Keys.删除选中:
					iprocedures.Delete();
					break;

				case Keys.删除所有:
					iprocedures.DeleteAll();
					break;
				case Keys.预览:
					iprocedures.View();
					break;
				
				case Keys.所有存储过程:
					iprocedures.获取所有存储过程();
					break;              
				case Keys.搜索:
					iprocedures.SearchProcedure();
					break;
					
				// These four cases come from the submenu and call the procedure-creation method
				// for each statement kind.
				case Keys.添加:
					iprocedures.CreateProcedure_Insert();
						break;
				case Keys.修改:
					iprocedures.CreateProcedure_Update();
					break;
				case Keys.删除:
					iprocedures.CreateProcedure_Delete();
					break;
				case Keys.选择:
					iprocedures.CreateProcedure_Select();
						break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		#endregion

	}
}
