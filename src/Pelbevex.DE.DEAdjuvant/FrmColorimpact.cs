/*
 * Color picker that freezes the whole desktop in a screenshot and shows it on a borderless topmost
 * form covering every monitor. Pixel colors are read from that bitmap as the mouse moves. A click
 * keeps the color under the cursor and copies its #RRGGBB code to the clipboard, while Esc
 * cancels. frmScreen and screen exist only while picking, and CloseScreen releases both on a pick,
 * a cancel, an error or when this form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 颜色吸取器：吸取屏幕上任意一点的颜色，并将其颜色代码复制到剪贴板。
    /// </summary>
    public class FrmColorimpact : AbstractFrm
    {
        private System.ComponentModel.IContainer components = null;
        private PanelControl panColor;
        private TextEdit txtCode;
        private Label lblRGB;
        private Label lblMessages;
        private SimpleButton btStart;

        //吸取时覆盖全屏的屏幕快照
        private Form frmScreen;
        private Bitmap screen;
        /// <summary>
        /// Holds the last picked color; it starts as white, so the form first shows #FFFFFF.
        /// </summary>
        private Color color = Color.White;

        public FrmColorimpact()
        {
            try
            {
                InitializeComponent();
                this.btStart.Click += new EventHandler(btStart_Click);
                this.Shown += new EventHandler(FrmColorimpact_Shown);
                this.FormClosed += new FormClosedEventHandler(FrmColorimpact_FormClosed);
                SetColor(this.color);
            }
            catch (Exception ex)
            {
                frmClose = true;
                Msgbox.Instance.Error("初始化颜色吸取器时发生错误：" + ex.Message, "初始化颜色吸取器时出错");
                LogManager.Log(this.GetType(), "初始化颜色吸取器时发生错误", ex);
            }
        }

        /// <summary>
        /// 颜色的网页代码(#RRGGBB)
        /// </summary>
        public static string GetColorCode(Color color)
        {
            // Alpha is dropped; R 255, G 128, B 0 gives #FF8000.
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// 开始吸取：显示屏幕快照，单击取色，Esc 取消
        /// </summary>
        public void Start()
        {
            // A picking session that is already open is brought to the front instead of being
            // replaced.
            if (frmScreen != null && !frmScreen.IsDisposed)
            {
                frmScreen.Activate();
                return;
            }
            CloseScreen();      //快照窗体已由系统按键关闭：释放其快照
            try
            {
                // VirtualScreen spans all monitors and its origin can be negative. Copying from
                // that origin to (0,0) and giving the form the same bounds makes each client point
                // equal its bitmap pixel. With a monitor left of the primary at x -1920, client
                // (0,0) is screen (-1920,0) and bitmap pixel (0,0).
                Rectangle bounds = SystemInformation.VirtualScreen;
                screen = new Bitmap(bounds.Width, bounds.Height);
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                frmScreen = new Form();
                frmScreen.FormBorderStyle = FormBorderStyle.None;
                frmScreen.StartPosition = FormStartPosition.Manual;
                frmScreen.Bounds = bounds;
                frmScreen.BackgroundImage = screen;
                // ImageLayout.None draws the snapshot unscaled at the top-left, which keeps the
                // one-to-one pixel mapping.
                frmScreen.BackgroundImageLayout = ImageLayout.None;
                frmScreen.ShowInTaskbar = false;
                frmScreen.TopMost = true;
                frmScreen.Cursor = Cursors.Cross;
                frmScreen.MouseMove += new MouseEventHandler(frmScreen_MouseMove);
                frmScreen.MouseClick += new MouseEventHandler(frmScreen_MouseClick);
                frmScreen.KeyDown += new KeyEventHandler(frmScreen_KeyDown);
                this.lblMessages.Text = "单击屏幕吸取颜色，Esc 取消。";
                frmScreen.Show();
                // Activation gives the snapshot form keyboard focus, so its KeyDown handler sees
                // Esc.
                frmScreen.Activate();
            }
            catch (Exception ex)
            {
                // Releases whatever was created before the failure.
                CloseScreen();
                Msgbox.Instance.Error("吸取颜色时发生错误：" + ex.Message, "吸取颜色时出错");
                LogManager.Log(this.GetType(), "吸取颜色时发生错误", ex);
            }
        }

        private void SetColor(Color color)
        {
            this.color = color;
            this.panColor.BackColor = color;
            this.txtCode.Text = GetColorCode(color);
            this.lblRGB.Text = "RGB(" + color.R + "," + color.G + "," + color.B + ")";
        }

        private void CloseScreen()
        {
            if (frmScreen != null)
            {
                frmScreen.Close();
                frmScreen.Dispose();
                frmScreen = null;
            }
            if (screen != null)
            {
                screen.Dispose();
                screen = null;
            }
        }

        private void frmScreen_MouseMove(object sender, MouseEventArgs e)
        {
            // The bounds check keeps GetPixel from throwing for points outside the bitmap.
            if (e.X >= 0 && e.Y >= 0 && e.X < screen.Width && e.Y < screen.Height)
            {
                SetColor(screen.GetPixel(e.X, e.Y));
            }
        }

        private void frmScreen_MouseClick(object sender, MouseEventArgs e)
        {
            // The pixel is read before CloseScreen disposes the bitmap, and the clipboard then
            // gets the code that SetColor just wrote.
            frmScreen_MouseMove(sender, e);
            CloseScreen();
            Clipboard.SetText(this.txtCode.Text);
            this.lblMessages.Text = "颜色代码 " + this.txtCode.Text + " 已复制到剪贴板。";
            this.Activate();
        }

        private void frmScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape) return;
            CloseScreen();
            this.lblMessages.Text = "已取消吸取。";
        }

        private void btStart_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void FrmColorimpact_Shown(object sender, EventArgs e)
        {
            Start();
        }

        private void FrmColorimpact_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseScreen();
            // Clears the reference held in DEConfigs.Colorimpact once this form has closed.
            DEConfigs.Colorimpact = null;
        }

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
            this.panColor = new PanelControl();
            this.txtCode = new TextEdit();
            this.lblRGB = new Label();
            this.lblMessages = new Label();
            this.btStart = new SimpleButton();
            this.SuspendLayout();
            // 
            // panColor
            // 
            this.panColor.Location = new Point(12, 12);
            this.panColor.Name = "panColor";
            this.panColor.Size = new Size(60, 60);
            // 
            // txtCode
            // 
            this.txtCode.Location = new Point(84, 12);
            this.txtCode.Name = "txtCode";
            this.txtCode.Properties.ReadOnly = true;
            this.txtCode.Size = new Size(120, 21);
            // 
            // lblRGB
            // 
            this.lblRGB.Location = new Point(84, 40);
            this.lblRGB.Name = "lblRGB";
            this.lblRGB.Size = new Size(120, 18);
            // 
            // lblMessages
            // 
            this.lblMessages.ForeColor = Color.DimGray;
            this.lblMessages.Location = new Point(12, 80);
            this.lblMessages.Name = "lblMessages";
            this.lblMessages.Size = new Size(290, 18);
            // 
            // btStart
            // 
            this.btStart.Location = new Point(222, 12);
            this.btStart.Name = "btStart";
            this.btStart.Size = new Size(80, 23);
            this.btStart.Text = "吸取(&P)";
            // 
            // FrmColorimpact
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(314, 106);
            this.Controls.Add(this.panColor);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.lblRGB);
            this.Controls.Add(this.lblMessages);
            this.Controls.Add(this.btStart);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FrmColorimpact";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "颜色吸取器";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
