/*
 * Hosts the SQL-script plugin's table designer as a child window and carries out the table-design
 * commands (ITableDesign) on it. The constructor builds the designer, sets the file path for its
 * temporary columns and wires the PMTableDesign menu to the designer's control. Saving turns the
 * design into modify SQL, runs it through the data-access plugin, reloads the designer and the
 * table list, and reports through Done to the output panel. If construction fails, frmClose is set
 * and the error is shown and logged instead of thrown.
 */
using System;
using System.Drawing;
using System.IO;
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
    /// 数据表设计：承载SQL脚本插件的表设计器(AbstractTableDesign)，右键菜单 PMTableDesign。
    /// </summary>
    public class FrmTableDesign : AbstractMDIChildFrm, ITableDesign
    {
        private System.ComponentModel.IContainer components = null;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// Stays null if the constructor fails before the plugin returns; Table then yields an
        /// empty string.
        /// </summary>
        private AbstractTableDesign tableDesign;
        private PMTableDesign pmTableDesign;

        /// <summary>
        /// 设计数据表
        /// </summary>
        /// <param name="table">表名，为空时新建数据表</param>
        public FrmTableDesign(string table)
        {
            try
            {
                InitializeComponent();
                barManager1.Images = Imgs.Instance.ImageList16;

                // An empty or all-space name opens the designer for a new table (second argument
                // true). A null name makes Trim throw, which the catch below turns into an error
                // box.
                tableDesign = PluginManager.Plugin_CodeSqlscript.TableDesignInstance(table, table.Trim().Length == 0);
                tableDesign.Dock = DockStyle.Fill;
                tableDesign.TableDesignControlImageList = Imgs.Instance.ImageList16;
                this.Controls.Add(tableDesign);
                tableDesign.BringToFront();
                // Runs after the designer exists because it reads tableDesign.Table; a new table
                // gets an empty path.
                SetSerializePath();
                this.Text = tableDesign.Caption;

                // Created last because it attaches to tableDesign.DesignControl, which exists only
                // once the designer is built.
                pmTableDesign = new PMTableDesign(this, barManager1, tableDesign.DesignControl);
            }
            catch (Exception ex)
            {
                frmClose = true;
                Msgbox.Instance.Error("打开数据表设计器时发生错误：" + ex.Message, "打开数据表设计器时出错");
                LogManager.Log(this.GetType(), "打开数据表设计器时发生错误", ex);
            }
        }

        /// <summary>
        /// 设计的表名(新建的表保存前为空)
        /// </summary>
        public string Table
        {
            get { return tableDesign == null ? string.Empty : tableDesign.Table; }
        }

        public override int ImageIndex
        {
            get { return 17; }
        }

        //临时列保存在 <方案目录>/<表名>.tableex
        private void SetSerializePath()
        {
            // Example: if Table is " Orders ", SchemePath is C:\s and TableEx is ".tableex", the
            // path is C:\s\Orders.tableex. An unnamed table gets an empty path, which 保存临时列 checks
            // for.
            tableDesign.SerializePath = tableDesign.Table.Trim().Length == 0 ? string.Empty
                : Path.Combine(DEConfigs.SchemePath, tableDesign.Table.Trim() + DEConfigs.TableEx);
        }

        private void Done(bool ok, string title, string messages)
        {
            // Image 1 marks success and 0 marks failure; Output publishes the title and message
            // set here.
            this.taskImageIndex = ok ? 1 : 0;
            this.taskTitle = title;
            this.outputString = messages;
            this.Output();
        }

        #region ITableDesign 成员

        public void 设置主键()
        {
            tableDesign.SetPrimaryKey();
        }

        public void 插入列()
        {
            tableDesign.InsertColumn();
        }

        public void 删除选择()
        {
            tableDesign.DelSelected();
        }

        public void 全选()
        {
            tableDesign.SelectAll();
        }

        public void 刷新()
        {
            tableDesign.Refresh();
        }

        /// <summary>
        /// 在SQL操作平台中打开修改表结构的SQL
        /// </summary>
        public void 生成SQL()
        {
            string sql = tableDesign.GetModifyTableSQL();
            // An empty script means the design matches the database, so nothing is sent to the SQL
            // editor.
            if (sql.Trim().Length == 0)
            {
                Msgbox.Instance.Information("数据表的结构没有更改。", "生成SQL");
                return;
            }
            DEConfigs.SqlManager.BindEditor(sql);
        }

        public void 生成文档()
        {
            DEConfigs.MdiParent.ExportDocument(this.Table);
        }

        /// <summary>
        /// 保存表结构的更改(新表先输入表名)
        /// </summary>
        public void 保存数据表()
        {
            // A new table has no name yet. The user supplies one here, and cancelling or leaving
            // it blank stops the save before any SQL runs.
            if (tableDesign.Table.Trim().Length == 0)
            {
                string name = InputTableName("保存数据表");
                if (name.Length == 0) return;
                tableDesign.Table = name;
            }
            // Recomputed because a name may just have been set, so temporary columns are stored
            // under the new table's name.
            SetSerializePath();
            try
            {
                string sql = tableDesign.GetModifyTableSQL();
                if (sql.Trim().Length == 0)
                {
                    Done(true, "数据表「" + Table + "」没有更改", "数据表「" + Table + "」的结构没有更改。");
                    return;
                }
                // parseOnly is false, so the script really runs. The designer is then reloaded
                // from the database and the caption updated, so a new table shows its new name.
                PluginManager.Plugin_Dataaccess.ExecuteNonQuery(sql, false);
                tableDesign.Refresh();
                this.Text = tableDesign.Caption;
                RefreshTables();
                Done(true, "ok，已成功保存数据表「" + Table + "」", "ok，已成功保存数据表「" + Table + "」。" + Environment.NewLine + Environment.NewLine + sql);
            }
            catch (Exception ex)
            {
                // A failed save goes to the output panel, not a message box, and the designer
                // keeps its unsaved design.
                Done(false, "Sorry，保存数据表「" + Table + "」失败", "Sorry，保存数据表「" + Table + "」失败：" + Environment.NewLine + ex.Message);
                LogManager.Log(this.GetType(), "保存数据表时发生错误", ex);
            }
        }

        /// <summary>
        /// 以当前的设计创建一个新表
        /// </summary>
        public void 另存数据表()
        {
            string name = InputTableName("数据表另存为");
            if (name.Length == 0) return;
            try
            {
                // Builds a CREATE script from the current columns under the new name. The designed
                // table, its name and its SerializePath stay unchanged.
                string sql = PluginManager.Plugin_CodeSqlscript.GetCreateTableSQL(tableDesign.DataColumns, name);
                PluginManager.Plugin_Dataaccess.ExecuteNonQuery(sql, false);
                RefreshTables();
                Done(true, "ok，已成功创建数据表「" + name + "」", "ok，已成功创建数据表「" + name + "」。" + Environment.NewLine + Environment.NewLine + sql);
            }
            catch (Exception ex)
            {
                Done(false, "Sorry，创建数据表「" + name + "」失败", "Sorry，创建数据表「" + name + "」失败：" + Environment.NewLine + ex.Message);
                LogManager.Log(this.GetType(), "数据表另存时发生错误", ex);
            }
        }

        public void 载入临时列()
        {
            tableDesign.LoadTempColumns();
        }

        public void 保存临时列()
        {
            // An empty path means the table has no name yet (see SetSerializePath), so there is no
            // file to write to.
            if (tableDesign.SerializePath.Length == 0)
            {
                Msgbox.Instance.Error("请先保存数据表。", "保存临时列出错");
                return;
            }
            try
            {
                // Makes sure the scheme folder exists before the file is written; CreateDirectory
                // does nothing if it is already there.
                Directory.CreateDirectory(DEConfigs.SchemePath);
                DataTransfer.SerializeObject(tableDesign.GetTempColumns(), tableDesign.SerializePath);
                Done(true, "ok，已成功保存临时列", "ok，已成功保存数据表「" + Table + "」的临时列。位于：" + tableDesign.SerializePath);
            }
            catch (Exception ex)
            {
                Done(false, "Sorry，保存临时列失败", "Sorry，保存临时列失败：" + Environment.NewLine + ex.Message);
                LogManager.Log(this.GetType(), "保存临时列时发生错误", ex);
            }
        }

        public void AddTempColumn_Checked()
        {
            tableDesign.AddTempColumn_Checked();
        }

        #endregion

        private string InputTableName(string caption)
        {
            FrmDialog dialog = new FrmDialog(string.Empty);
            try
            {
                dialog.Text = caption;
                // Any result other than OK, such as closing the window, returns an empty name,
                // which every caller treats as cancel.
                if (DialogResult.OK != dialog.ShowDialog()) return string.Empty;
                return dialog.Filename.Trim();
            }
            finally
            {
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here on every path.
                dialog.Dispose();
            }
        }

        private void RefreshTables()
        {
            // Skipped when DEConfigs.Workaround is null; otherwise its table list is rebound with
            // DEConfigs.Tablename.
            if (DEConfigs.Workaround != null)
            {
                DEConfigs.Workaround.BindDBTables(DEConfigs.Tablename);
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
            // FrmTableDesign
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 450);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FrmTableDesign";
            this.Text = "数据表设计";
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
