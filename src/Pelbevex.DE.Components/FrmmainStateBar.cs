using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Pelbevex.DE.Configuration;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// FrmmainStateBar 的摘要说明。
	/// </summary>
	public class FrmmainStateBar : AbstractStateBar
	{
		/// <summary>
		/// Built once, when the type is first used, from the configured caption and version;
		/// Messages falls back to it.
		/// </summary>
		public static string DefaultMessages = ConfigManager.Caption + "(" + ConfigManager.Version + "),欢迎使用!";
		public enum Keys
		{
			CopyRight,
			Welcome,
			SoftUpdate,
		}
	
		

		

		private BarStaticItem messageItem;
		private BarStaticItem barSmartUp;
		IMain imain;
		private DevExpress.XtraBars.BarEditItem barProgressBar;
		/// <summary>
		/// Starts false, which matches the manual caption and image 93 that CreateStaticBar gives
		/// the upgrade item.
		/// </summary>
		bool softAutoUpdate;
		#region ＝＝ 构造函数 ＝＝

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="barManager">BarManager</param>
		public FrmmainStateBar(BarManager barManager, IMain imain) : base(barManager)
		{
			this.imain = imain;
			
			CreateStaticBar();
		}

		#endregion

		#region ＝＝ 属性 ＝＝
		/// <summary>
		/// 信息栏文本
		/// </summary>
		public string Messages
		{
			get { return messageItem.Caption; }
			set
			{
				// Blank or whitespace text restores the default welcome message; a null value
				// throws, because Trim is called on it.
				if(value.Trim() == "")
				{
					messageItem.Caption = DefaultMessages;
					return;
				}
				messageItem.Caption = value;
			}
		}

		/// <summary>
		/// 进度条
		/// </summary>
		public int ProgressBarValue
		{
			// An empty EditValue converts to 0.
			get { return	System.Convert.ToInt32(barProgressBar.EditValue); }
			set
			{
				barProgressBar.EditValue = value;
				// Refresh repaints the item so the new value shows at once.
				barProgressBar.Refresh();
			}
		}

		/// <summary>
		/// 自动升级
		/// </summary>
		public bool SoftAutoUpdate
		{
			get { return softAutoUpdate; }
			set
			{
				softAutoUpdate = value;
				if(value)
				{
					// Image and caption change together: image index 84 goes with automatic mode
					// and 93 with manual mode.
					barSmartUp.ImageIndex = 84;
					barSmartUp.Caption = "升级模式：自动 ";
				}
				else
				{
					barSmartUp.ImageIndex = 93;
					barSmartUp.Caption = "升级模式：手动 ";
				}
			}
		}
		#endregion

		#region ＝＝ 公共方法 ＝＝

		protected override void CreateStaticBar()
		{
			//版权信息
			BarStaticItem copyrightItem = AddBarStaticItem(FrmmainStateBar.Keys.CopyRight, " Copyright(c) 2005-2007 | Powered by Pelbevex. ", StringAlignment.Near, -1, BarStaticItemSize.Content);
				copyrightItem.ImageIndex = 23;
				copyrightItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
				// The message item gets no double-click handler; only this item and the upgrade
				// item have one.
				copyrightItem.ItemDoubleClick += new ItemClickEventHandler(item_ItemDoubleClick);

			//信息
			messageItem = AddBarStaticItem(FrmmainStateBar.Keys.Welcome, DefaultMessages, StringAlignment.Near, -1,BarStaticItemSize.Spring);
				messageItem.ImageIndex = 24;
				messageItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
		

			barSmartUp = AddBarStaticItem(FrmmainStateBar.Keys.SoftUpdate,  "升级模式：手动 ", StringAlignment.Near, 93, BarStaticItemSize.Content);
				barSmartUp.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			barSmartUp.ItemDoubleClick += new ItemClickEventHandler(item_ItemDoubleClick);
			

			//进度条
			barProgressBar = AddProgressBar(string.Empty, 100);
			
		
			AddBarMdiChildrenListItem(" 窗口 ", -1);
		}

		/// <summary>
		/// 注：目前尚未使用该方法
		/// </summary>
		/// <param name="roleids">角色号</param>
		public void SetBarItemEnableState(object[] roleids)
		{
		}

		#endregion ＝＝ 公共方法 ＝＝

		#region ＝＝ 私有 ＝＝

		private void item_ItemDoubleClick(object sender, ItemClickEventArgs e)
		{
			// Items without a Tag are ignored; any other Tag must be a Keys value or the cast
			// throws.
			if(e.Item.Tag==null)
				return;
			
			Keys key = (Keys) e.Item.Tag;

			switch(key)
			{

				case Keys.CopyRight:
					imain.About();
					break;
				case Keys.SoftUpdate:
					imain.OpenUpgraderForm();
					break;
				// Welcome has a case but takes no action.
				case Keys.Welcome:
					break;
			}
		}

		/// <summary>
		/// 释放对象占用的资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);

		}

		#endregion

		
	}
}
