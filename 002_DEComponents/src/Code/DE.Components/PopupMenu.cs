using System;
using DevExpress.XtraBars;


namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PopupMenu抽象类.
	/// 右菜单对象,都应该继承该类.
	/// </summary>
	public abstract class AbstractPopupMenu
	{
		protected BarManager barManager;
		protected PopupMenu popupMenuObj;
		protected System.Windows.Forms.Control targetControl;
		protected string caption = null;

		public AbstractPopupMenu(BarManager barManager, System.Windows.Forms.Control targetControl)
		{
			this.barManager		= barManager;
			this.targetControl	= targetControl;
		}

		#region IServerRight Members

		/// <summary>
		/// 添加子菜单
		/// </summary>
		protected virtual void AddButtonItem(string caption, object tagKey, int imageIndex, string shortcutKey, bool beginGroup)
		{
			if(this.popupMenuObj == null) this.popupMenuObj = new PopupMenu(this.barManager);

			// 创建菜单
			BarButtonItem button = new BarButtonItem(this.barManager, caption);
			button.Tag					= tagKey;
			button.ImageIndex			= imageIndex;
			button.Alignment			= BarItemLinkAlignment.Left;
			button.Border				= BarItemBorderStyle.None;
			button.ItemShortcut			= new BarShortcut((System.Windows.Forms.Shortcut)Enum.Parse(typeof(System.Windows.Forms.Shortcut), shortcutKey));
			button.PaintStyle			= BarItemPaintStyle.CaptionGlyph;
			this.popupMenuObj.AddItem(button).BeginGroup = beginGroup;
			// 绑定按菜单事件
			button.ItemClick			+= new ItemClickEventHandler(this.BarItemClick);
		}

		/// <summary>
		/// 初始化右键菜单
		/// </summary>
		protected virtual void CreatePopupMenu()
		{
		}

		// 事件
		/// <summary>
		/// 按钮事件处理.
		/// </summary>
		protected virtual void BarItemClick(object sender, ItemClickEventArgs e)
		{
		}

		#endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
