/*
 * Shows one table's data in an MDI child window. The constructor asks the SQL script plugin for a
 * viewer control built for the table name, docks it to fill the form, and attaches a PMDataViewer
 * context menu to the form's bar manager and the viewer's design control. The IDataViewer members
 * hand refresh, delete and save to that viewer. Load and save failures are logged, and save also
 * fills the task fields and calls Output so the result is reported. If construction throws,
 * frmClose is set and an error box is shown instead of the exception propagating.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.ICode;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 数据浏览：承载SQL脚本插件的数据查看器(AbstractDataViewer)，右键菜单 PMDataViewer。
    /// </summary>
    public class FrmDataViwer : AbstractMDIChildFrm, IDataViewer
    {
        private System.ComponentModel.IContainer components = null;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// Set only by the constructor, so it stays null if the plugin call or anything before it
        /// throws.
        /// </summary>
        private AbstractDataViewer dataViewer;
        private PMDataViewer pmDataViewer;
        private string table = string.Empty;

        public FrmDataViwer(string table)
        {
            try
            {
                this.table = table;
                InitializeComponent();
                // The image list is assigned before PMDataViewer is created on this bar manager.
                barManager1.Images = Imgs.Instance.ImageList16;
                this.Text = "浏览数据「" + table + "」";

                dataViewer = PluginManager.Plugin_CodeSqlscript.TableViewInstance(table);
                dataViewer.Dock = DockStyle.Fill;
                this.Controls.Add(dataViewer);
                // Docking is processed from the back of the z-order, so bringing the fill-docked
                // viewer to the front makes it dock last, after the bar dock controls have taken
                // their edges.
                dataViewer.BringToFront();

                pmDataViewer = new PMDataViewer(this, barManager1, dataViewer.DesignControl);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the caller still gets an instance; the
                // inherited frmClose flag records the failure, and the error is both shown and
                // logged.
                frmClose = true;
                Msgbox.Instance.Error("打开数据浏览时发生错误：" + ex.Message, "打开数据浏览时出错");
                LogManager.Log(this.GetType(), "打开数据浏览时发生错误", ex);
            }
        }

        /// <summary>
        /// 浏览的表名
        /// </summary>
        public string Table
        {
            get { return table; }
        }

        public override int ImageIndex
        {
            get { return 36; }
        }

        #region IDataViewer 成员

        public void 刷新()
        {
            try
            {
                // Load errors are shown and logged here rather than rethrown to the caller.
                dataViewer.LoadData();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("读取数据时发生错误：" + ex.Message, "读取数据时出错");
                LogManager.Log(this.GetType(), "读取数据时发生错误", ex);
            }
        }

        public void 删除()
        {
            // No try block here, so any exception from DeleteData reaches the caller.
            dataViewer.DeleteData();
        }

        public void 保存()
        {
            try
            {
                dataViewer.SaveData();
                // taskImageIndex 1 marks success and 0 failure, the same convention the query
                // analyzer uses; the title and output text are set to match.
                this.taskImageIndex = 1;
                this.taskTitle = "ok，已成功保存数据表「" + table + "」的数据";
                this.outputString = "ok，已成功保存数据表「" + table + "」的数据。";
            }
            catch (Exception ex)
            {
                this.taskImageIndex = 0;
                this.taskTitle = "Sorry，保存数据失败";
                this.outputString = "Sorry，保存数据表「" + table + "」的数据失败：" + Environment.NewLine + ex.Message;
                LogManager.Log(this.GetType(), "保存数据时发生错误", ex);
            }
            // Runs after either branch, so every save attempt, successful or not, is reported
            // through the task fields set above.
            this.Output();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // barManager1 is registered in components by InitializeComponent, so it is
                // disposed here along with the container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new BarManager();
            this.components.Add(this.barManager1);
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // FrmDataViwer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 450);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FrmDataViwer";
            this.Text = "浏览数据";
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
