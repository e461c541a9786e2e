/*
 * Shows a borderless, semi-transparent, centred about box with the configured version drawn over a
 * background image. Clicking anywhere or pressing Escape closes it, and each Paint clips the
 * window to a fixed rectangle. If construction throws, an error box appears and the inherited
 * frmClose flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Pelbevex.DE.Components;
using Pelbevex.DE.Configuration;

namespace Pelbevex.DE.DEAdjuvant
{
	public class FrmAbort : AbstractFrm
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblVersion;

		#region Initializes the contents of this page

		public FrmAbort()
		{
			try
			{
				InitializeComponent();

				// Overwrites the placeholder text set in InitializeComponent with the version from
				// configuration.
				this.lblVersion.Text = ConfigManager.Version;

				#region Registers
				this.KeyDown += new KeyEventHandler(FrmAbort_KeyDown);
				this.Click += new EventHandler(FrmAbort_Click);
				this.Paint += new PaintEventHandler(FrmAbort_Paint);
				#endregion
			}
			catch (Exception e)
			{
				frmClose = true;

				Msgbox.Instance.Error("初始化时发行错误：" + e.Message, "初始化时出错");
			}
		}
		#endregion

		#region Registered methods event handling
		/// <summary>
		/// The five points trace a closed rectangle from (6,7) to (535,307), inset from the 543x315
		/// client area. Setting it as Region hides everything outside it. The transparent pen
		/// leaves no visible outline.
		/// </summary>
		private void FrmAbort_Paint(object sender, PaintEventArgs e)
		{
			GraphicsPath path = new GraphicsPath();
			Point[] points = {
								new Point(6, 7),
								new Point(535, 7),
								new Point(535, 307),
								new Point(6, 307),
								new Point(6, 7)
							};
			path.AddLines(points);
			using (Pen pen = new Pen(Color.Transparent))
			{
				e.Graphics.DrawPath(pen, path);
			}
			this.Region = new Region(path);
			path.Dispose();
		}

		private void FrmAbort_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void FrmAbort_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Escape) return;
			this.Close();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblVersion = new Label();
			this.SuspendLayout();
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.BackColor = Color.Transparent;
			this.lblVersion.Font = new Font("方正舒体", 11F);
			this.lblVersion.Location = new Point(425, 104);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(61, 16);
			this.lblVersion.TabIndex = 0;
			this.lblVersion.Text = "V 2.0.0.1";
			// 
			// FrmAbort
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = global::Pelbevex.DE.DEAdjuvant.Properties.Resources.关于;
			this.ClientSize = new Size(543, 315);
			this.Controls.Add(this.lblVersion);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FrmAbort";
			this.Opacity = 0.9;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "FrmAbort";
			this.TransparencyKey = SystemColors.Control;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
