/*
 * Builds the main window's bar layout: it creates a main menu, a toolbar and a status bar wrapper
 * on one shared BarManager, each given the same IMain for its commands. It registers their bars
 * and then applies the paint style named in configuration. The wrappers are exposed read-only for
 * the main form. Disposing this object disposes all three and clears the references, after which
 * the properties return null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Pelbevex.DE.Factory;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// 主窗体菜单、控制条
	/// </summary>
	public class CreateBars: IDisposable
	{
		private Form parent;//主窗体
		IMain imain;
		BarManager barManager;
		FrmmainMainMenu mainMenuInstanceObj;
		FrmmainToolBar toolBarInstanceObj;
		FrmmainStateBar stateBarInstanceObj;
		#region ＝＝ 构造函数 ＝＝

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="parent">父窗体</param>
		public CreateBars(Form parent,IMain imain,BarManager barManager)
		{
			this.parent = parent;
			this.imain = imain;
			this.barManager = barManager;
			InitializeComponent();

			SetPaintStyle(Pelbevex.DE.Configuration.ConfigManager.PaintStyle);

		}
		#endregion

		#region ＝＝  ＝＝
		public FrmmainToolBar ToolBarInstanceObj
		{
			get{ return toolBarInstanceObj; }
		}
		public FrmmainMainMenu MainMenuInstanceObj
		{
			get{ return mainMenuInstanceObj; }
		}
		public FrmmainStateBar StateBarInstanceObj
		{
			get{ return stateBarInstanceObj; }
		}
		#endregion

		/// <summary>
		/// All three wrappers are added to Bars, but only the menu and status bar get special
		/// roles; the toolbar stays an ordinary bar.
		/// </summary>
		private void InitializeComponent()
		{
			//创建
			mainMenuInstanceObj= new FrmmainMainMenu(barManager,imain) ;
			toolBarInstanceObj = new FrmmainToolBar(barManager,imain) ;
			stateBarInstanceObj= new FrmmainStateBar(barManager,imain) ;

			//添加Bar
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
				mainMenuInstanceObj.CurrentBar,
				toolBarInstanceObj.CurrentBar,
				stateBarInstanceObj.CurrentBar
			});
		
			//设置MainMenu、StatusBar
			this.barManager.MainMenu = mainMenuInstanceObj.CurrentBar;
			this.barManager.StatusBar = stateBarInstanceObj.CurrentBar;
		}

		#region ＝＝ 皮肤 ＝＝
		public void SetPaintStyle(string paintStyleName)
		{
			LookAndFeelDesigner.Instance.SetPaintStyle(paintStyleName);
		}

		/// <summary>
		/// Falls back to the Office2003 member of PaintStyles, passed as its enum name string.
		/// </summary>
		public void SetPaintStyle()
		{
			//使用默认的皮肤	
			this.SetPaintStyle(PaintStyles.Office2003.ToString());
		}
		#endregion

		#region ＝＝ 接口 ＝＝

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	
		#endregion ＝＝ 接口 ＝＝

		#region ＝＝ 私有 ＝＝

	
	

		protected virtual void Dispose(bool disposing)
		{
			// Each reference is nulled after disposal, so a second call skips it.
			if(disposing)
			{
				//释放资源控制条资源
				if(toolBarInstanceObj != null)
				{
					toolBarInstanceObj.Dispose();
					toolBarInstanceObj=null;
				}
				
				//释放主菜单资源
				if(mainMenuInstanceObj != null)
				{
					mainMenuInstanceObj.Dispose();
					mainMenuInstanceObj=null;
				}

				//释放状态栏资源
				if(stateBarInstanceObj != null)
				{
					stateBarInstanceObj.Dispose();
					stateBarInstanceObj=null;
				}
			}
		}

		#endregion

	}
}
