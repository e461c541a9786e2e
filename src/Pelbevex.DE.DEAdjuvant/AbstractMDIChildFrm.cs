/*
 * Base for pages opened inside the MDI parent. It carries the record id that MdiChildIsOpen looks
 * up and the output fields sent to the shared parent. A page is given its parent and shown, and
 * then its tab image is set through the parent's SetSelectedPageImageindex hook. The page fills in
 * the output text, image index and title, which are then passed to DEConfigs.MdiParent.Output;
 * Output clears them afterwards, while Output2 keeps them.
 */
namespace Pelbevex.DE.DEAdjuvant
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// 所有Mdi子窗体抽象类(就象用于创建继承窗体的页面模版)
	/// </summary>
	public class AbstractMDIChildFrm : AbstractFrm
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// 指定输出字符结果(OutputString显示的内容是完整信息,StateBarMessages显示的是OutputString的最后一条内容)
		/// </summary>
		public string outputString = "";
		/// <summary>
		/// 指定任务标题
		/// </summary>
		public string taskTitle = "";
		/// <summary>
		/// 输出任务条中图片的索引值
		/// </summary>
		public int taskImageIndex = -1;
		/// <summary>
		/// 在状态栏上显示的一条最小信息,是OutputString显示的最后一行信息
		/// </summary>
		protected string lastStateBarMessages = "";
		/// <summary>
		/// 窗口关闭时是否需要询问进行确认动作[true;需要,false:不需要]
		/// </summary>
		public bool frmClosedConfirm = true;
		
		/// <summary>
		/// 构造方法
		/// </summary>
		protected AbstractMDIChildFrm()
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
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "AbstractMDIChildFrm";
		}

		#endregion
		#region 自定义方法
		/// <summary>
		/// 根据imageIndex参数，设置当前实例对应任务条页上相关信息
		/// </summary>
		public void Show(int imageIndex)
		{
			// MdiParent must already be set, for example by OpenMdiChild. If it is null the form
			// still shows but no tab image is set, and a parent that is not an AbstractFrm makes
			// this cast throw.
			AbstractFrm mdiParent = (AbstractFrm)this.MdiParent;
			this.Show(imageIndex,mdiParent);
		}

		/// <summary>
		/// 根据imageIndex参数，设置当前实例对应任务条页上相关信息
		/// </summary>
		public void Show(int imageIndex,AbstractFrm mdiParent)
		{
			// The form is shown before the parent hook runs, so the hook acts on the tab of a
			// child that is already visible.
			base.Show();
			if(mdiParent != null)
			{
				mdiParent.SetSelectedPageImageindex(imageIndex); //选中当前选定的标签页并设置其图片
			}
		}
		#endregion
		#region 属性
		/// <summary>
		/// 在状态栏上显示的一条最小信息,框架保持此属性
		/// </summary>
		public string LastStateBarMessages
		{
			get{return lastStateBarMessages;}
		}

		/// <summary>
		/// Set this before opening the page so MdiChildIsOpen can tell apart two open pages of the
		/// same type.
		/// </summary>
		private int dataRowId = 0;
		/// <summary>
		/// 页面对应记录的编号(MdiChildIsOpen的targetRowID>=0时按此查找页面)
		/// </summary>
		public int DataRowId
		{
			get{return dataRowId;}
			set{dataRowId = value;}
		}
		#endregion
		#region 公开方法
		/// <summary>
		/// 重置输出信息为默认值
		/// </summary>
		public virtual void ResetOutputValues()
		{
			this.outputString = "";
			this.taskImageIndex = -1;
			this.taskTitle = "";
		}

		/// <summary>
		/// 以默认形式进行输出,输出后自动重置:outputString,taskImageIndex,taskTitle的值为默认值
		/// 要求这三个属性都应在使用前已经被设置正确
		/// </summary>
		public virtual void Output()
		{
			// This needs DEConfigs.MdiParent to be set. The values are sent first and then reset,
			// so a second call without refilling them sends an empty string, -1 and an empty
			// title.
			DEConfigs.MdiParent.Output(this.outputString,this.taskImageIndex,this.taskTitle);
			this.ResetOutputValues();
		}

		/// <summary>
		/// 以默认形式进行输出(使用前应提前设置实例的三个输出属性:outputString,taskImageIndex,taskTitle的值)
		/// </summary>
		public virtual void Output2()
		{
			// Unlike Output, the fields are kept, so repeated calls send the same text, image
			// index and title.
			DEConfigs.MdiParent.Output(this.outputString,this.taskImageIndex,this.taskTitle);
		}
		#endregion
	}
}
