/*
 * Small topmost tool window that shows a message in the lower-right corner of the primary screen
 * and hides after four seconds or when the text is clicked. One instance is reused through
 * Instance. Hiding instead of closing keeps it alive, and a new one is built only after the old
 * one has been disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelbevex.DE.Configuration;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 托盘附近的小提示窗：显示几秒后自动关闭
    /// </summary>
    public sealed class TaskNotify : Form
    {
        private Label lblText = new Label();
        private Timer timer = new Timer();

        private TaskNotify()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(260, 90);
            lblText.Dock = DockStyle.Fill;
            lblText.TextAlign = ContentAlignment.MiddleCenter;
            lblText.Click += new EventHandler(Notice_Close);
            Controls.Add(lblText);
            // Set to 4000 ms; each Show restarts the countdown.
            timer.Interval = 4000;
            timer.Tick += new EventHandler(Notice_Close);
        }

        public static TaskNotify Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                    instance = new TaskNotify();
                return instance;
            }
        }
        private static TaskNotify instance;

        /// <summary>
        /// 显示提示；text 为空时提示程序已隐藏到托盘
        /// </summary>
        public void Show(string text)
        {
            Text = ConfigManager.Caption;
            // Empty or whitespace-only text gets the tray message instead, and text must not be
            // null because Trim is called on it.
            lblText.Text = text.Trim().Length > 0 ? text : ConfigManager.Caption + " 已隐藏到系统托盘，\n双击托盘图标可恢复窗口。";
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The window sits 8 px in from the working area's corner: for a 1920×1040 area at the
            // origin and a 260×90 window, it lands at (1652, 942).
            Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
            timer.Stop();
            timer.Start();
            Show();
        }

        private void Notice_Close(object sender, EventArgs e)
        {
            timer.Stop();
            // Hides rather than closes, so Instance keeps returning this same form.
            Hide();
        }
    }
}
