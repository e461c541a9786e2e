/*
 * Dialog that lists each generated code editor by caption with its target file, then writes the
 * checked ones into the solution. The caption is the shared key. It selects the editor's text from
 * editors and, through GetFilePath, the project folder and class name from the current scheme and
 * the code-project plugin. Saving writes each file, adds it to its project and collects one result
 * line per item, then sends the summary to the MDI parent's output and closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.IBase;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 将生成的各层代码写入解决方案：选择要写入的代码，写到方案中各层的工程路径并加入工程文件。
    /// </summary>
    public class FrmCodeSaveDialog : AbstractFrm
    {
        private System.ComponentModel.IContainer components = null;
        private GroupControl groupControl1;
        private CheckedListBoxControl chkCodes;
        private CheckEdit chkAllorNone;
        private SimpleButton btSave;
        private SimpleButton btCancel;
        private SortedList<string, TextEditorEx> editors;

        public FrmCodeSaveDialog(SortedList<string, TextEditorEx> editors)
        {
            try
            {
                this.editors = editors;
                InitializeComponent();
                foreach (string caption in editors.Keys)
                {
                    // The ParmItem is the item's value: its ToString gives the shown text "caption
                    // →  path", and ValueField keeps the caption for saving.
                    this.chkCodes.Items.Add(new ParmItem(caption + "  →  " + GetFilePath(caption), caption), true);
                }
                // Set before the handler is attached, so this first check does not run the loop
                // over the items.
                this.chkAllorNone.Checked = true;
                this.chkAllorNone.CheckStateChanged += new EventHandler(chkAllorNone_CheckStateChanged);
                this.btSave.Click += new EventHandler(btSave_Click);
            }
            catch (Exception ex)
            {
                // Construction errors are not rethrown; instead frmClose is set, the user is told
                // and the error is logged.
                frmClose = true;
                Msgbox.Instance.Error("打开写入工程对话框时发生错误：" + ex.Message, "打开写入工程对话框时出错");
                LogManager.Log(this.GetType(), "打开写入工程对话框时发生错误", ex);
            }
        }

        /// <summary>
        /// 代码在工程中的文件路径
        /// </summary>
        private static string GetFilePath(string caption)
        {
            // The folder and class name are trimmed: folder "Model " and class "User" with
            // extension ".cs" give Model\User.cs.
            return Path.Combine(DESchemes.CurrentScheme.Projectpath(caption).Trim(),
                BIUtility.GetParmGenerateCode(caption, PluginManager.Plugin_CodeProgramme.GenerateCodeList).ClassName.Trim()
                + PluginManager.Plugin_CodeProgramme.FileExtension);
        }

        private void chkAllorNone_CheckStateChanged(object sender, EventArgs e)
        {
            foreach (CheckedListBoxItem item in this.chkCodes.Items)
            {
                item.CheckState = this.chkAllorNone.Checked ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            string outputString = string.Empty;
            int count = 0, failed = 0;
            foreach (CheckedListBoxItem item in this.chkCodes.Items)
            {
                if (item.CheckState != CheckState.Checked) continue;
                string caption = ((ParmItem)item.Value).ValueField;
                try
                {
                    string path = GetFilePath(caption);
                    // A missing folder is thrown as an error, so it is reported and counted like
                    // any other failure for this item while the loop moves on.
                    if (!Directory.Exists(Path.GetDirectoryName(path)))
                    {
                        throw new DirectoryNotFoundException("路径「" + Path.GetDirectoryName(path) + "」不存在，请进入“系统配置”进行相关设置");
                    }
                    DEUtility.SaveFileWithoutDialog(editors[caption].Text, path);
                    DEUtility.AddToProj(path);
                    outputString += "ok，「" + caption + "」已写入：" + path + Environment.NewLine;
                    count++;
                }
                catch (Exception ex)
                {
                    outputString += "Sorry，「" + caption + "」写入失败：" + ex.Message + Environment.NewLine;
                    failed++;
                    LogManager.Log(this.GetType(), "将代码写入工程时发生错误", ex);
                }
            }
            // With nothing checked, the dialog stays open and no output is sent.
            if (count + failed == 0) return;
            // The second argument is 1 when nothing failed and 0 otherwise; 2 written and 1 failed
            // gives the "Sorry，有 1 个…" summary with 0.
            DEConfigs.MdiParent.Output(outputString, failed == 0 ? 1 : 0,
                failed == 0 ? "ok，已成功将 " + count + " 个代码写入工程" : "Sorry，有 " + failed + " 个代码写入工程时失败");
            this.Close();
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
            this.chkCodes = new CheckedListBoxControl();
            this.chkAllorNone = new CheckEdit();
            this.btSave = new SimpleButton();
            this.btCancel = new SimpleButton();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupControl1.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.chkCodes);
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(584, 260);
            this.groupControl1.Text = " -- 写入工程的代码 -- ";
            // 
            // chkCodes
            // 
            this.chkCodes.BorderStyle = BorderStyles.NoBorder;
            this.chkCodes.CheckOnClick = true;
            this.chkCodes.Dock = DockStyle.Fill;
            this.chkCodes.Name = "chkCodes";
            // 
            // chkAllorNone
            // 
            this.chkAllorNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkAllorNone.Location = new Point(12, 272);
            this.chkAllorNone.Name = "chkAllorNone";
            this.chkAllorNone.Properties.Caption = "全选 / 不选";
            this.chkAllorNone.Size = new Size(93, 19);
            // 
            // btSave
            // 
            this.btSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btSave.Location = new Point(416, 270);
            this.btSave.Name = "btSave";
            this.btSave.Size = new Size(75, 23);
            this.btSave.Text = "写入工程";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(497, 270);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.Text = "取消";
            // 
            // FrmCodeSaveDialog
            // 
            this.AcceptButton = this.btSave;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(584, 305);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.chkAllorNone);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCodeSaveDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "写入工程";
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
