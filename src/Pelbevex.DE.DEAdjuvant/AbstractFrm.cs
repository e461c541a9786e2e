/*
 * Base form for both the MDI parent and its child pages. It holds page state and images, shows
 * error tips and wait dialogs, and finds or opens MDI child pages. The short MdiChildIsOpen and
 * OpenMdiChild overloads take DEConfigs.MdiParent as the parent, so that parent must be assigned
 * before they are called. The full MdiChildIsOpen overload walks the parent's tabbed MDI pages and
 * records the matching position in the shared DEConfigs.PageIndex. The image-index hooks and
 * ReLoad are empty virtual members that derived forms fill in.
 */
namespace Pelbevex.DE.DEAdjuvant
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.Utils;
	using DevExpress.XtraTabbedMdi;
	using Pelbevex.DE.Configuration;
	using Pelbevex.DE.Components;
	using Pelbevex.DE.Resources;

	/// <summary>
	/// DevExpress基本Form抽象类
	/// </summary>
	public class AbstractFrm : XtraForm
	{
		private Container components = null;
		/// <summary>
		/// Nothing in this class sets this field, so it stays false unless a derived form changes
		/// it; it is only read through FrmClose.
		/// </summary>
		protected bool frmClose = false;
		/// <summary>
		/// 当前页面操作状态
		/// </summary>
		protected PageActions pageAction;
		/// <summary>
		/// 页面相关的图片信息
		/// </summary>
		protected Image pageImage;
		/// <summary>
		/// 页面编辑时相关的图片
		/// </summary>
		protected Image editPageImage;
		
		protected AbstractFrm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new Size(6, 14);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "AbstractFrm";
		}
		#endregion

		#region 属性
		/// <summary>
		/// 当前页面是否已关闭[true:已关闭,false:未关闭]
		/// </summary>
		public virtual bool FrmClose
		{
			get{return frmClose;}
		}

		/// <summary>
		/// 当前窗体对应页面在标签控件上的图标索引值(每次从父窗体上读取相应的图片)
		/// </summary>
		public virtual int ImageIndex
		{
			// Returns -1, meaning no icon, until a derived form overrides it; EditImageIndex
			// follows this value unless it is overridden as well.
			get{return -1;}
		}

		/// <summary>
		/// 对应页面上显示图片的索引值(每次从父窗体上读取相应的图片) 
		/// </summary>
		public virtual int EditImageIndex
		{
			get{return this.ImageIndex;}
		}

		/// <summary>
		/// 当前窗体对应页面在标签控件上的PageImage(直接取pageImage属性的值)
		/// </summary>
		public virtual Image PageImage
		{
			get{return pageImage;}
			set{pageImage = value;}
		}

		/// <summary>
		/// 对应页面上显示的图片(直接取editPageImage属性的值) 
		/// </summary>
		public Image EditPageImage
		{
			get{return editPageImage;}
		}

		/// <summary>
		/// 获取或设置当前页面操作状态
		/// </summary>
		public PageActions PageAction
		{
			get{return pageAction;}
			set{pageAction = value;}
		}
		#endregion

		#region 公开方法(当前可供外部调用的方法)
		/// <summary>
		/// 根据指定的任务条目更新MDI父窗体标签控件中相应标签项的图标索引值
		/// </summary>
		/// <param name="imageIndex">用于在MDI父窗体标签项上显示的图片的索引值</param>
		public virtual void SetSelectedPageImageindex(int imageIndex)
		{

		}

		/// <summary>
		/// 弹出出错信息提示并设置焦点
		/// </summary>
		public virtual bool ControlErrorTips(Control control,string text,string caption)
		{
			Msgbox.Instance.Error(text,caption);
			control.Focus();
			// Always returns false, so a validation method can return this call's result directly
			// as its failed outcome.
			return false;
		}

		/// <summary>
		/// 创建一个等待窗口
		/// </summary>
		/// <param name="caption">初始化控制标题栏上显示的标题</param>
		/// <param name="title">标题下面的一行小字</param>
		protected virtual WaitDialogForm CreateWaitDialog(string caption,string title)
		{
			WaitDialogForm dlg = new WaitDialogForm(caption,title);
			return dlg;
		}

		/// <summary>
		/// 关闭等待窗口
		/// </summary>
		protected virtual void CloseWaitDialog(ref WaitDialogForm targetDlg)
		{
			// The ref parameter lets this clear the caller's own variable, so a second call on the
			// same variable does nothing.
			if(targetDlg != null)
			{
				targetDlg.Close();
				targetDlg.Dispose();
				targetDlg = null;
			}
		}

		/// <summary>
		/// 获取MDI父类的引用
		/// </summary>
		public virtual AbstractFrm GetMdiParent()
		{
			AbstractFrm mdiParent = null;
			// A container form is its own parent. Otherwise the cast gives null when there is no
			// parent, and throws if the parent is not an AbstractFrm.
			if(this.IsMdiContainer)
			{
				mdiParent = this;
			}
			else
			{
				mdiParent = (AbstractFrm)this.MdiParent;
			}
			return mdiParent;
		}

		/// <summary>
		/// 指定的Mdi子窗体类型对象是否已经打开
		/// </summary>
		/// <param name="closePrev">如果已经打开,是否要关闭?[true:关闭,false:直接取得对应已打开窗体的引用]</param>
		/// <param name="targetRowID">如果targetRowID>=0时,在条化父窗体上打开的页中查找DataRowId属性与其值相同的页</param>
		public virtual bool MdiChildIsOpen(System.Type targetType,bool closePrev,int targetRowID)
		{
			AbstractMDIChildFrm targetForm = null;
			return this.MdiChildIsOpen(targetType,DEConfigs.MdiParent,closePrev,targetRowID,ref targetForm);
		}

		/// <summary>
		/// 指定的Mdi子窗体类型对象是否已经打开
		/// </summary>
		/// <param name="closePrev">如果已经打开,是否要关闭?[true:关闭,false:直接取得对应已打开窗体的引用]</param>
		/// <param name="targetRowID">如果targetRowID>=0时,在条化父窗体上打开的页中查找DataRowId属性与其值相同的页</param>
		/// <param name="targetForm">取已经打开窗体的引用</param>
		public virtual bool MdiChildIsOpen(System.Type targetType,bool closePrev,int targetRowID,ref AbstractMDIChildFrm targetForm)
		{
			return MdiChildIsOpen(targetType,DEConfigs.MdiParent,closePrev,targetRowID,ref targetForm);
		}
		
		/// <summary>
		/// (在指定的条化父窗体上)指定的Mdi子窗体类型对象是否已经打开
		/// </summary>
		/// <param name="closePrev">如果已经打开,是否要关闭?[true:关闭,false:直接取得对应已打开窗体的引用]</param>
		/// <param name="targetRowID">如果targetRowID>=0时,在条化父窗体上打开的页中查找DataRowId属性与其值相同的页</param>
		/// <param name="targetForm">取已经打开窗体的引用</param>
		public virtual bool MdiChildIsOpen(System.Type targetType,AbstractFrm mdiParent,bool closePrev,int targetRowID,ref AbstractMDIChildFrm targetForm)
		{
			if(mdiParent == null) throw new Exception("程序开发错误,未指定MDI父窗体或指定的MDI父窗体对象不存在!");
			// The parent must be a FrmMain, or this cast throws InvalidCastException.
			XtraTabbedMdiManager xtraTabbedMdiManager = ((FrmMain)mdiParent).XtraTabbedMdiManager1;
			
			// PageIndex counts the pages passed over, so on a match it holds that page's
			// zero-based position, for example 2 when the third tab matches; it is set to -1 when
			// nothing matches.
			DEConfigs.PageIndex = 0;
			AbstractMDIChildFrm tmpFrm;
			foreach(XtraMdiTabPage mdiTabPage in xtraTabbedMdiManager.Pages)
			{
				// Every tab page's child must derive from AbstractMDIChildFrm, or this cast
				// throws.
				tmpFrm = (AbstractMDIChildFrm)mdiTabPage.MdiChild;
				// A negative targetRowID matches on type alone; a targetRowID of 0 also matches
				// pages whose DataRowId was never set, because DataRowId defaults to 0.
				if(tmpFrm.GetType() == targetType && (targetRowID < 0 || tmpFrm.DataRowId == targetRowID))
				{
					if(closePrev)
					{
						// Returning false after closing tells the caller to open a new form. Only
						// the first match is closed, and targetForm is left unchanged.
						tmpFrm.Close();
						return false;
					}
					else
					{
						tmpFrm.Activate();
						targetForm = tmpFrm;
						return true;
					}
				}
				
				DEConfigs.PageIndex++;
			}
			DEConfigs.PageIndex = -1;
			return false;
		}

		/// <summary>
		/// 打开一个mdi子窗体对象
		/// </summary>
		public virtual void OpenMdiChild(AbstractMDIChildFrm targetForm)
		{
			this.OpenMdiChild(targetForm,DEConfigs.MdiParent);
		}

		/// <summary>
		/// 打开一个指定父窗口的子窗体对象
		/// </summary>
		public virtual void OpenMdiChild(AbstractMDIChildFrm targetForm,AbstractFrm mdiParent)
		{
			if(mdiParent == null) throw new Exception("程序开发错误,未指定MDI父窗体或指定的MDI父窗体对象不存在!");
			targetForm.MdiParent = mdiParent;
			targetForm.Show();
		}

		/// <summary>
		/// 刷新当前页的数据
		/// </summary>
		public virtual void ReLoad()
		{

		}
		#endregion
	}
}
