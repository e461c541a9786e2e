/*
 * Builds the plugin grid's right-click menu and forwards clicks to an IPlugins. The constructor
 * stores the handler and sets the base caption before building the refresh, install and delete
 * buttons and attaching the menu to the target control. BarItemClick casts the item's Tag to the
 * nested Keys enum and calls Refurbish, PluginSetup or PluginRemove. The switch matches members by
 * name, so the enum order does not need to follow the menu order.
 */
using System;
using DevExpress.XtraBars;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// Plugins Grid右菜单.
	/// </summary>
	public class PMPlugins : AbstractPopupMenu
	{
		private IPlugins interfaceObj;
		public PMPlugins( IPlugins interfaceObj, BarManager barManager, System.Windows.Forms.Control targetControl) : base(barManager, targetControl)
		{
			this.interfaceObj = interfaceObj;
			base.caption = "Plugins";

			this.CreatePopupMenu();
		}

		#region IServerRight Members

		protected override void CreatePopupMenu()
		{
			base.AddButtonItem(Keys.刷新.ToString()+ "(&R)", Keys.刷新, 33, "CtrlR", true);
			base.AddButtonItem(Keys.安装插件.ToString() + "(&A)", Keys.安装插件, 2, "CtrlL", true);
			base.AddButtonItem(Keys.删除.ToString() + "(&D)", Keys.删除, 31, "Del", false);

			// 将Root Menu指定给targetControl控件
			barManager.SetPopupContextMenu(targetControl, popupMenuObj);
		}

		// 事件
		protected override void BarItemClick(object sender, ItemClickEventArgs e)
		{
			// Untagged items do nothing. A Tag of any other type would make the cast throw.
			if(e.Item.Tag == null) return;
			Keys key = (Keys) e.Item.Tag;
			switch(key)
			{
				case Keys.安装插件:
					interfaceObj.PluginSetup();
					break;
				case Keys.删除:
					interfaceObj.PluginRemove();
					break;
				case Keys.刷新:
					interfaceObj.Refurbish();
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
			安装插件, 删除, 刷新
		}
	}
}
