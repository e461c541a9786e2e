/*
 * Right-click menu for the table designer. The constructor stores the ITableDesign and builds the
 * menu. CreatePopupMenu adds one button per command with its Keys value as the tag, adds the
 * Checked command through the overload that takes a 添加临时列 sub-item, and then attaches the whole
 * menu to targetControl. BarItemClick converts a clicked item's tag back to Keys and forwards it
 * to the matching ITableDesign method, for example 保存表 to 保存数据表.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 表设计的弹出菜单
    /// </summary>
    public class PMTableDesign : AbstractPopupMenu
    {

        /// <summary>
        /// 菜单项 
        /// </summary>
        public enum Keys
        {
            /// <summary>
            /// 设置主键
            /// </summary>
            主键,
            /// <summary>
            /// 新建
            /// </summary>
            新建,
            /// <summary>
            /// 插入列
            /// </summary>
            插入列,
            /// <summary>
            /// 删除
            /// </summary>
            删除,
            /// <summary>
            /// 全选
            /// </summary>
            全选,
            /// <summary>
            /// 刷新
            /// </summary>
            刷新,
            /// <summary>
            /// 生成SQL
            /// </summary>
            生成SQL,
            /// <summary>
            /// 生成文档
            /// </summary>
            生成文档,
            /// <summary>
            /// 保存
            /// </summary>
            保存表,
            /// <summary>
            /// 另存新表
            /// </summary>
            表另存为,
            /// <summary>
            /// 保存临时列
            /// </summary>
            保存临时列,
            /// <summary>
            /// 加载临时列
            /// </summary>
            载入临时列,
            /// <summary>
            /// 添加临时列标签
            /// </summary>
            添加临时列,
            /// <summary>
            /// 将选中列添加为临时列
            /// </summary>
            Checked
        }

        /// <summary>
        /// 表父级接口引用
        /// </summary>
        private ITableDesign itableDesign;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="itableDesign">DataTable父级接口引用</param>
        /// <param name="barManager">菜单</param>
        /// <param name="targetControl">菜单选取目标容器</param>
        public PMTableDesign(ITableDesign itableDesign, BarManager barManager, Control targetControl)
            : base(barManager, targetControl)
        {
            // This must be set before any click arrives, because every handled case in
            // BarItemClick calls through it.
            this.itableDesign = itableDesign;
            CreatePopupMenu();
        }
        /// <summary>
        /// 生成
        /// </summary>
        protected override void CreatePopupMenu()
        {
            // Each caption is the enum name plus an access-key suffix, e.g. Keys.全选 gives
            // "全选(&A)"; shortcut strings such as CtrlShiftT are Shortcut member names.
            base.AddButtonItem(PMTableDesign.Keys.刷新.ToString() + "(&R)",
                PMTableDesign.Keys.刷新, 33, "CtrlR", false);
            base.AddButtonItem(PMTableDesign.Keys.主键.ToString() + "(&P)                  ",
                PMTableDesign.Keys.主键, 49, "CtrlP", true);
            base.AddButtonItem(PMTableDesign.Keys.全选.ToString() + "(&A)",
                PMTableDesign.Keys.全选, 87, "CtrlA", false);
            base.AddButtonItem(PMTableDesign.Keys.删除.ToString() + "(&D)",
                PMTableDesign.Keys.删除, 31, "ShiftDel", false);
            base.AddButtonItem(PMTableDesign.Keys.插入列.ToString() + "(&I)",
                PMTableDesign.Keys.插入列, 9, "CtrlM", true);
            base.AddButtonItem(PMTableDesign.Keys.载入临时列.ToString() + "(&T)",
                PMTableDesign.Keys.载入临时列, 88, "CtrlT", false);
            base.AddButtonItem(PMTableDesign.Keys.保存临时列.ToString() + "(&S)",
                PMTableDesign.Keys.保存临时列, 89, "CtrlShiftT", false);
            // The sub-item is kept in bsi because the next call takes it as its first argument; it
            // gets image index -1 and an empty shortcut string.
            BarSubItem bsi= base.AddSubItem(PMTableDesign.Keys.添加临时列.ToString(),
                PMTableDesign.Keys.添加临时列, -1, "", false);
            // Uses the overload that takes bsi, so the Checked item is added against that sub-item
            // rather than directly like the others; its trailing spaces stay in the caption.
            base.AddButtonItem(bsi,
                PMTableDesign.Keys.Checked.ToString() + "(&C)     ",
                PMTableDesign.Keys.Checked, 90, "", false);
            base.AddButtonItem(PMTableDesign.Keys.生成SQL.ToString() + "(&G)",
                PMTableDesign.Keys.生成SQL, 12, "F8", true);
            base.AddButtonItem(PMTableDesign.Keys.生成文档.ToString() + "(&D)",
                PMTableDesign.Keys.生成文档, 32, "CtrlShiftD", false);
            base.AddButtonItem(PMTableDesign.Keys.保存表.ToString() + "(&S)",
                PMTableDesign.Keys.保存表, 8, "CtrlS", true);
            base.AddButtonItem(PMTableDesign.Keys.表另存为.ToString() + "(&A)",
                PMTableDesign.Keys.表另存为, -1, "CtrlShiftS", false);

            // Links popupMenuObj to targetControl via barManager so that right-clicking the
            // control shows this menu.
            barManager.SetPopupContextMenu(targetControl, popupMenuObj);
        }

        /// <summary>
        /// 处理子项的单击事件
        /// </summary>
        /// <param name="sender">DevExpress.XtraBars.BarItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        protected override void BarItemClick(object sender, ItemClickEventArgs e)
        {
            // Untagged items are ignored, and the cast assumes every other tag is a Keys value.
            if (e.Item.Tag == null)
            {
                return;
            }
            Keys key = (Keys)e.Item.Tag;
            // Keys.新建 and Keys.添加临时列 have no case, so an item tagged with either does nothing
            // here; 删除 calls 删除选择 and 保存表 calls 保存数据表, not methods with the same names.
            switch (key)
            {
                case Keys.主键:
                    itableDesign.设置主键();
                    break;
                case Keys.插入列:
                    itableDesign.插入列();
                    break;
                case Keys.删除:
                    itableDesign.删除选择();
                    break;
                case Keys.全选:
                    itableDesign.全选();
                    break;
                case Keys.刷新:
                    itableDesign.刷新();
                    break;
                case Keys.生成SQL:
                    itableDesign.生成SQL();
                    break;
                case Keys.生成文档:
                    itableDesign.生成文档();
                    break;
                case Keys.保存表:
                    itableDesign.保存数据表();
                    break;
                case Keys.表另存为:
                    itableDesign.另存数据表();
                    break;
                case Keys.保存临时列:
                    itableDesign.保存临时列();
                    break;
                case Keys.载入临时列:
                    itableDesign.载入临时列();
                    break;
                // Reached from the item added with the 添加临时列 sub-item.
                case Keys.Checked:
                    itableDesign.AddTempColumn_Checked();
                    break;
            }
        }

        /// <summary>
        /// Adds no cleanup of its own, and the ITableDesign reference is left as it is.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
