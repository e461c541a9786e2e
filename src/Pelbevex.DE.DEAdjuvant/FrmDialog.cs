/*
 * A modal input box with one text field. The constructor seeds the field and Filename reads and
 * writes that same text. The OK and Cancel buttons set DialogResult, and they are also the form's
 * AcceptButton and CancelButton, so Enter and Esc close the dialog. The caller checks the result
 * and then reads Filename.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 输入对话框：输入一个名称或关键字(Filename)。
    /// </summary>
    public class FrmDialog : AbstractFrm
    {
        private System.ComponentModel.IContainer components = null;
        protected Label lblName;
        protected TextEdit txtName;
        protected SimpleButton btOk;
        protected SimpleButton btCancel;

        public FrmDialog(string filename)
        {
            InitializeComponent();
            this.txtName.Text = filename;
        }

        /// <summary>
        /// 输入的内容
        /// </summary>
        public string Filename
        {
            // Reads the text box at call time, so the value can be read after ShowDialog returns,
            // as long as the form has not been disposed.
            get { return this.txtName.Text; }
            set { this.txtName.Text = value; }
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
            this.lblName = new Label();
            this.txtName = new TextEdit();
            this.btOk = new SimpleButton();
            this.btCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 17);
            this.lblName.Name = "lblName";
            this.lblName.Text = "请输入：";
            // 
            // txtName
            // 
            this.txtName.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.txtName.Location = new Point(72, 14);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(250, 21);
            this.txtName.TabIndex = 0;
            // 
            // btOk
            // 
            this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Location = new Point(166, 50);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "确定";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(247, 50);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "取消";
            // 
            // FrmDialog
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(334, 85);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "请输入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
