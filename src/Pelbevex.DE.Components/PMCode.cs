/*
 * Context menu for a code editor. It adds six commands, each with an image index and a shortcut
 * name, attaches the menu to the target control when one is given, and routes each click to the
 * matching ICode operation. The Keys names serve as both captions and item tags, so renaming a
 * member changes the label and the dispatch together.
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
	/// PMCode 的摘要说明。
	/// </summary>
	public class PMCode : AbstractPopupMenu
	{
		public enum Keys
		{
			载入代码,
			写入工程,
			另存为,
			Copy,
			Cut,
			Paste,
		}

		ICode icode;

		public PMCode(ICode icode,BarManager barManager,Control targetControl) : base(barManager,targetControl)
		{
			this.icode =icode;
			
			CreatePopupMenu();
		}


		#region ＝＝ 公共方法 ＝＝

		


		#endregion ＝＝ 公共方法 ＝＝

		#region ＝＝ 私有 ＝＝

	
		protected override void CreatePopupMenu()
		{
		
			// The caption is the enum name plus an ampersand mnemonic such as (&L).
			AddButtonItem(Keys.载入代码.ToString()+ "(&L)     ", Keys.载入代码,63,"CtrlO",false);
			AddButtonItem(Keys.写入工程.ToString()+ "(&W)     ", Keys.写入工程, 60, "CtrlS", true);

			AddButtonItem(Keys.另存为.ToString()+ "(&S)", Keys.另存为,8,"CtrlShiftS",false);


			AddButtonItem(Keys.Copy.ToString() + "(&C)", Keys.Copy,39,"CtrlC",true);
			AddButtonItem(Keys.Cut.ToString() + "(&X)", Keys.Cut,40,"CtrlX",false);
			AddButtonItem(Keys.Paste.ToString() + "(&P)", Keys.Paste,41,"CtrlV",false);

			// Without a target control the menu is built but not bound to any control.
			if(targetControl != null)
				barManager.SetPopupContextMenu(targetControl,popupMenuObj);
		}

		/// <summary>
		/// 事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			// Untagged items are ignored; other tags are cast to Keys, so a tag of any other type
			// throws.
			if(e.Item.Tag==null)
				return;
			
			Keys key = (Keys) e.Item.Tag;

			switch(key)
			{
				case Keys.写入工程:
					icode.SaveToSolution();
					break;
				case Keys.载入代码:
					icode.LoadCode();
					break;
				case Keys.另存为:
					icode.SaveAs();
					break;
				case Keys.Copy:
					icode.TextEditCopy();
					break;
				case Keys.Cut:
					icode.TextEditCut();
					break;
				case Keys.Paste:
					icode.TextEditPaste();
					break;
			}
		}

		/// <summary>
		///释放对象占用的资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);

		}

		#endregion

	}
}
