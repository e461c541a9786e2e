/*
 * A child window showing a web page or local HTML file in a WebBrowser that fills the window, with
 * the caller's caption and tab image index. Navigation starts in the constructor. A failure there
 * is shown, logged and flagged with frmClose rather than thrown.
 */
using System;
using System.Windows.Forms;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 内置浏览器：在主窗体的标签页中显示网页或本地 HTML 文档。
    /// </summary>
    public class FrmWebBrowser : AbstractMDIChildFrm
    {
        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowser1;
        private string url = string.Empty;
        /// <summary>
        /// Stays -1 unless the constructor sets it; ImageIndex returns it unchanged.
        /// </summary>
        private int imageIndex = -1;

        public FrmWebBrowser(string url, string caption, int imageIndex)
        {
            try
            {
                this.url = url;
                this.imageIndex = imageIndex;
                InitializeComponent();
                this.Text = caption;
                // Navigate only starts the load, which finishes asynchronously, so page-load
                // failures never reach this catch.
                this.webBrowser1.Navigate(url);
            }
            catch (Exception ex)
            {
                frmClose = true;
                Msgbox.Instance.Error("打开网页时发生错误：" + ex.Message, "打开网页时出错");
                LogManager.Log(this.GetType(), "打开网页时发生错误", ex);
            }
        }

        /// <summary>
        /// 网页地址
        /// </summary>
        public string Url
        {
            get { return url; }
        }

        public override int ImageIndex
        {
            get { return imageIndex; }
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
            this.webBrowser1 = new WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            // 
            // FrmWebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.webBrowser1);
            this.Name = "FrmWebBrowser";
            this.ResumeLayout(false);
        }
    }
}
