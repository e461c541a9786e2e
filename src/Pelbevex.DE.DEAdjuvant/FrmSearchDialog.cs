/*
 * A modeless find box built on FrmDialog. "Find next" hands the typed text to the owning ISearch.
 * Cancel and a user close both go to owner.CloseDialog rather than closing the form, so the owner
 * keeps one instance it can show again.
 */
using System;
using System.Windows.Forms;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 查找对话框(非模式)：查找下一个由所有者(ISearch)执行，关闭时只隐藏。
    /// </summary>
    public class FrmSearchDialog : FrmDialog
    {
        private ISearch owner;

        public FrmSearchDialog(string keywords, ISearch owner)
            : base(keywords)
        {
            this.owner = owner;
            this.Text = "查找";
            this.lblName.Text = "查找内容：";
            this.btOk.Text = "查找下一个";
            // With DialogResult.None, neither button closes the form by itself; the Click handlers
            // below do the work.
            this.btOk.DialogResult = DialogResult.None;
            this.btCancel.DialogResult = DialogResult.None;
            this.btOk.Click += new EventHandler(btOk_Click);
            this.btCancel.Click += new EventHandler(btCancel_Click);
            this.FormClosing += new FormClosingEventHandler(FrmSearchDialog_FormClosing);
        }

        public void Cut()
        {
            this.txtName.Cut();
        }

        public void Copy()
        {
            this.txtName.Copy();
        }

        public void Paste()
        {
            this.txtName.Paste();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Empty text sends no search to the owner.
            if (this.Filename.Length == 0) return;
            owner.Search(this.Filename);
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            owner.CloseDialog();
        }

        private void FrmSearchDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled and handed to the owner. Closes started by the
            // application or by Windows shutting down go through, so they are never blocked.
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            owner.CloseDialog();
        }
    }
}
