/*
 * Builds a DevExpress popup menu from helper calls. Each helper makes an item, reads its shortcut
 * by name, routes its click to the virtual BarItemClick, and links it into the popup or into a sub
 * item. It also records the item in barList and in barManager.Items. The base constructor creates
 * the popup through InitializeComponent, and subclasses add their items afterwards in
 * CreatePopupMenu. The popup's side bar is painted with a gradient and a rotated caption.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraBars;
using System.Windows.Forms;
using System.Reflection;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// AbstractPopupMenu 的摘要说明。
	/// </summary>
	public abstract class AbstractPopupMenu : AbstractBar
	{
		//弹出菜单
		protected PopupMenu popupMenuObj=null;

		//目标控件
		protected Control targetControl=null;	

		//标题
		protected string caption="DEAdjuvant";

		//初始化
		public AbstractPopupMenu(BarManager barManager,Control targetControl):base(barManager)
		{
			this.targetControl=targetControl;
			// This runs inside the base constructor, before any subclass constructor body, so an
			// override cannot rely on subclass fields; the popup must exist before any Add helper
			// runs.
			InitializeComponent();
		}

		//初始化
		protected virtual void InitializeComponent()
		{
			//初始化
			popupMenuObj=new PopupMenu(barManager);
			popupMenuObj.MenuBarWidth=20;
			popupMenuObj.PaintMenuBar+=new BarCustomDrawEventHandler(popupMenuObj_PaintMenuBar);

		}

		//产生菜单
		protected virtual void CreatePopupMenu()
		{}

		//生成工具按钮
		protected virtual BarButtonItem AddButtonItem(string caption,
			object tag,
			int imageIndex,
			string shortcut,
			bool group)
		{
			//初始化
			BarButtonItem item=new BarButtonItem();
			item.Caption=caption;
			item.ImageIndex=imageIndex;
			// The Tag set here is what GetBarItem matches and what subclass click handlers cast
			// back to their own key type.
			item.Tag=tag;

			//添加快捷键
			if(shortcut.Trim()!="")
			{
				//取得类型
				Shortcut target=(Shortcut)Shortcut.F1.GetType().InvokeMember(shortcut,
					BindingFlags.GetField, 
					null, 
					Shortcut.F1, 
					new Object[0]);	
				// The shortcut string names a field of the Shortcut enum and is read by
				// reflection, so "CtrlR" gives Shortcut.CtrlR. A blank string skips the shortcut,
				// and a name that is not a field makes InvokeMember throw.
				item.ItemShortcut=new BarShortcut(target);
			}

			//处理事件
			item.ItemClick+=new ItemClickEventHandler(BarItemClick);

			//添加
			popupMenuObj.LinksPersistInfo.Add(new LinkPersistInfo(item,group));
			// Being in barList lets Enabled, GetBarItem and RemoveBarItem reach the item, and
			// adding it to barManager.Items registers it with the manager.
			barList.Add(item);
			barManager.Items.Add(item);
			return item;
		}

		//生成工具按钮
		protected virtual BarButtonItem AddButtonItem(string caption,
			object tag,
			int imageIndex,
			string shortcut,
			bool group,
			bool enabled)
		{
			// The item is fully built and linked first, and only then is its enabled state set.
			BarButtonItem item=AddButtonItem(caption,tag,imageIndex,shortcut,group);
			item.Enabled=enabled;
			return item;
		}

		//子菜单按钮
		protected virtual BarButtonItem AddButtonItem(BarSubItem subItem,
			string caption,
			object tag,
			int imageIndex,
			string shortcut,
			bool group)
		{
			//初始化
			BarButtonItem item=new BarButtonItem();
			// Same steps as the overload above, except the link goes under the given sub item
			// rather than the popup root; the item is still recorded in barList.
			item.Caption=caption;
			item.ImageIndex=imageIndex;
			item.Tag=tag;

			//添加快捷键
			if(shortcut.Trim()!="")
			{
				//取得类型
				Shortcut target=(Shortcut)Shortcut.F1.GetType().InvokeMember(shortcut,
					BindingFlags.GetField, 
					null, 
					Shortcut.F1, 
					new Object[0]);	
				item.ItemShortcut=new BarShortcut(target);
			}

			//处理事件
			item.ItemClick+=new ItemClickEventHandler(BarItemClick);

			//添加
			subItem.LinksPersistInfo.Add(new LinkPersistInfo(item,group));		
			barList.Add(item);
			barManager.Items.Add(item);
			return item;
		}

		//生成子项
		protected virtual BarSubItem AddSubItem(string caption,
			object tag,
			int imageIndex,
			string shortcut,
			bool group)
		{
			//初始化
			BarSubItem item=new BarSubItem();

			// No click handler is attached to a sub item, so it only opens its children; its own
			// link goes on the popup root.
			item.Caption=caption;
			item.ImageIndex=imageIndex;
			item.Tag=tag;

			//添加快捷键
			if(shortcut.Trim()!="")
			{
				//取得类型
				Shortcut target=(Shortcut)Shortcut.F1.GetType().InvokeMember(shortcut,
					BindingFlags.GetField, 
					null, 
					Shortcut.F1, 
					new Object[0]);	
				item.ItemShortcut=new BarShortcut(target);
			}

			//添加
			popupMenuObj.LinksPersistInfo.Add(new LinkPersistInfo(item,group));
			barList.Add(item);			
			barManager.Items.Add(item);
			return item;
		}

		//生成单选,复选菜单项
		protected virtual void AddCheckItem(string caption,
			object tag,
			int imageIndex,
			string shortcut,
			bool check,
			bool group)
		{
			//初始化
			BarCheckItem item=new BarCheckItem();
			item.Caption=caption;
			item.ImageIndex=imageIndex;
			item.Tag=tag;
			// The initial Checked state comes from the caller; this helper returns nothing, so
			// callers find the item later by its Tag.
			item.Checked=check;//是否选中

			//添加快捷键
			if(shortcut.Trim()!="")
			{
				//取得类型
				Shortcut target=(Shortcut)Shortcut.F1.GetType().InvokeMember(shortcut,
					BindingFlags.GetField, 
					null, 
					Shortcut.F1, 
					new Object[0]);	
				item.ItemShortcut=new BarShortcut(target);
			}

			//处理事件
			item.ItemClick+=new ItemClickEventHandler(BarItemClick);

			//添加
			popupMenuObj.LinksPersistInfo.Add(new LinkPersistInfo(item,group));
			barList.Add(item);
			barManager.Items.Add(item);
		}

		//生成复选菜单项
		protected virtual void AddCheckItem(BarSubItem parentItem,
			string caption,
			object tag,
			int imageIndex,
			string shortcut,
			bool check,
			bool group)
		{
			//初始化
			BarCheckItem item=new BarCheckItem();
			item.Caption=caption;
			item.ImageIndex=imageIndex;
			item.Tag=tag;
			// Same as the overload above, but linked under parentItem instead of the popup root.
			item.Checked=check;//是否选中

			//添加快捷键
			if(shortcut.Trim()!="")
			{
				//取得类型
				Shortcut target=(Shortcut)Shortcut.F1.GetType().InvokeMember(shortcut,
					BindingFlags.GetField, 
					null, 
					Shortcut.F1, 
					new Object[0]);	
				item.ItemShortcut=new BarShortcut(target);
			}

			//处理事件
			item.ItemClick+=new ItemClickEventHandler(BarItemClick);

			//添加
			parentItem.LinksPersistInfo.Add(new LinkPersistInfo(item,group));
			barList.Add(item);
			barManager.Items.Add(item);
		}

		//生成MDI列表
		protected virtual void AddMdiChildrenListItem(string caption,bool group)
		{
			// This item goes into neither barList nor the click handler, so Enabled, GetBarItem
			// and RemoveBarItem never see it.
			BarMdiChildrenListItem item=new BarMdiChildrenListItem();
			item.Caption=caption;			
			popupMenuObj.LinksPersistInfo.Add(new LinkPersistInfo(item,group));			
			barManager.Items.Add(item);
		}

		//弹出菜单
		public DevExpress.XtraBars.PopupMenu PopupMenuObj
		{
			get{return popupMenuObj;}
		}		

		//是否可见
		public override bool BarVisible
		{
			get{return popupMenuObj.Visible;}
		}

		//菜单标题处理
		private void popupMenuObj_PaintMenuBar(object sender, DevExpress.XtraBars.BarCustomDrawEventArgs e)
		{  
			//转换矩形
			System.Drawing.Rectangle boundedRect=e.Bounds;
			// The brush rectangle is grown by one pixel on each side while the fill uses the
			// original bounds, so the gradient fully covers the area it paints.
			boundedRect.Inflate(1,1); 
                
			//定义区域
			LinearGradientBrush brush=new LinearGradientBrush(boundedRect,Color.DarkBlue,Color.White,-90.0F);                
			e.Graphics.FillRectangle(brush,e.Bounds);                
			brush.Dispose();
           
			//进行矩形转换
			boundedRect=this.CaptionTransform(e.Graphics,e.Bounds);   

			//字体
			Font caption=new Font("Arial", 11, FontStyle.Bold);

			//绘制文本                
			e.Graphics.DrawString(this.caption,caption,Brushes.Black,boundedRect);
          
			//字体偏移
			boundedRect.X-=1;
			// Drawing black, then white one pixel up and left, gives the caption a shadow.
			boundedRect.Y-=1;

			//绘制白色文本
			e.Graphics.DrawString(this.caption,caption,Brushes.White,boundedRect);
			caption.Dispose();
			// The rotation from CaptionTransform stays on the Graphics until reset, so leaving
			// this out would rotate later painting; Handled then stops the default bar painting.
			e.Graphics.ResetTransform();                

			//修改标志         
			e.Handled=true;
		}

		//坐标转换
		private Rectangle CaptionTransform(Graphics g,Rectangle r)
		{
			//旋转
			g.RotateTransform(-90);                  
                              
			//处理X坐标
			r.X=r.X-r.Height+5;                    

			//转换矩形
			r.Width=r.Height;

			// After a -90 degree rotation, text drawn at increasing X climbs the bar on screen.
			// With bounds X = 0 and Height = 300, X becomes -295 and Width 300, so the caption
			// starts near the bottom of the bar and runs upward.
			return r;
		}

		//释放资源
		public void Dispose()
		{
			// Items already added to barManager.Items are not removed here.
			Dispose(true);
			GC.SuppressFinalize(true);
		}

		protected virtual void Dispose(bool disposing)      
		{            
			// The popup is nulled after disposal, so a second call does nothing.
			if(disposing&&popupMenuObj!=null)
			{
				popupMenuObj.Dispose();
				popupMenuObj=null;
			}
		}
	}
}
