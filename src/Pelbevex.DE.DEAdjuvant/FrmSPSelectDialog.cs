/*
 * Shows a checklist of stored procedure names, with every item checked at first, and a toggle that
 * checks or clears all items at once. Clicking OK copies the names of the checked items into the
 * list exposed by CheckedProcedureList. Because the button's DialogResult is OK, the dialog then
 * closes, so the caller reads the list after ShowDialog returns OK. Cancel does not touch the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 选择用于生成代码的存储过程。
    /// </summary>
    public class FrmSPSelectDialog : AbstractFrm
    {
        private System.ComponentModel.IContainer components = null;
        private GroupControl groupControl1;
        private CheckedListBoxControl chkProcedures;
        private CheckEdit chkAllorNone;
        private SimpleButton btOk;
        private SimpleButton btCancel;
        private List<string> checkedProcedureList = new List<string>();

        public FrmSPSelectDialog(List<string> procedures)
        {
            InitializeComponent();
            foreach (string procedure in procedures)
            {
                this.chkProcedures.Items.Add(procedure, true);
            }
            // The toggle starts checked to match the items, which were all added as checked.
            this.chkAllorNone.Checked = true;
            // The handler is attached after the toggle is set, so the initial assignment does not
            // run the loop over the items.
            this.chkAllorNone.CheckStateChanged += new EventHandler(chkAllorNone_CheckStateChanged);
            this.btOk.Click += new EventHandler(btOk_Click);
        }

        /// <summary>
        /// 选中的存储过程
        /// </summary>
        public List<string> CheckedProcedureList
        {
            get { return checkedProcedureList; }
        }

        private void chkAllorNone_CheckStateChanged(object sender, EventArgs e)
        {
            foreach (CheckedListBoxItem item in this.chkProcedures.Items)
            {
                // Overwrites every individual choice with the toggle's state, and checking single
                // items never updates the toggle.
                item.CheckState = this.chkAllorNone.Checked ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Clearing first makes a repeated OK rebuild the list instead of appending duplicate
            // names.
            checkedProcedureList.Clear();
            foreach (CheckedListBoxItem item in this.chkProcedures.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    checkedProcedureList.Add(item.Value.ToString());
                }
            }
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
            this.groupControl1 = new GroupControl();
            this.chkProcedures = new CheckedListBoxControl();
            this.chkAllorNone = new CheckEdit();
            this.btOk = new SimpleButton();
            this.btCancel = new SimpleButton();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupControl1.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.chkProcedures);
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(384, 300);
            this.groupControl1.Text = " -- 存储过程 -- ";
            // 
            // chkProcedures
            // 
            this.chkProcedures.BorderStyle = BorderStyles.NoBorder;
            this.chkProcedures.CheckOnClick = true;
            this.chkProcedures.Dock = DockStyle.Fill;
            this.chkProcedures.Name = "chkProcedures";
            // 
            // chkAllorNone
            // 
            this.chkAllorNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkAllorNone.Location = new Point(12, 312);
            this.chkAllorNone.Name = "chkAllorNone";
            this.chkAllorNone.Properties.Caption = "全选 / 不选";
            this.chkAllorNone.Size = new Size(93, 19);
            // 
            // btOk
            // 
            this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Location = new Point(216, 310);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.Text = "生成代码";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(297, 310);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.Text = "取消";
            // 
            // FrmSPSelectDialog
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(384, 345);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.chkAllorNone);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSPSelectDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择存储过程";
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
