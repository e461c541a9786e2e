/*
 * Borderless, topmost splash window centered on screen that shows the caption with its version and
 * a fixed please-wait message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelbevex.DE.Configuration;

namespace Pelbevex.DE.DEAdjuvant
{
	/// <summary>
	/// 启动画面：主窗体初始化(Initialize)期间显示。
	/// </summary>
	public class FrmApplicationStart : Form
	{
		private Label lblCaption;
		private Label lblMessages;

		public FrmApplicationStart()
		{
			InitializeComponent();
			// A caption X with version 1.0 shows as "X(1.0)".
			this.lblCaption.Text = ConfigManager.Caption + "(" + ConfigManager.Version + ")";
		}

		private void InitializeComponent()
		{
			this.lblCaption = new Label();
			this.lblMessages = new Label();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Font = new Font("Tahoma", 14F, FontStyle.Bold);
			this.lblCaption.ForeColor = Color.White;
			this.lblCaption.Location = new Point(20, 40);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new Size(360, 30);
			this.lblCaption.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblMessages
			// 
			this.lblMessages.Font = new Font("Tahoma", 9F);
			this.lblMessages.ForeColor = Color.WhiteSmoke;
			this.lblMessages.Location = new Point(20, 110);
			this.lblMessages.Name = "lblMessages";
			this.lblMessages.Size = new Size(360, 20);
			this.lblMessages.Text = "正在初始化系统，请稍候...";
			this.lblMessages.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// FrmApplicationStart
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.SteelBlue;
			this.ClientSize = new Size(400, 160);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lblMessages);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FrmApplicationStart";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "FrmApplicationStart";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 显示后立即绘制(主线程随后忙于初始化，不处理消息)
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			this.Refresh();
			this.lblCaption.Update();
			this.lblMessages.Update();
		}
	}
}
