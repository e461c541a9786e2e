/*
 * Right-click menu for table nodes that routes commands to an Iworkaround. The constructor stores
 * the Iworkaround and builds the menu, tagging each item with its Keys value and attaching the
 * menu to targetControl. BarItemClick maps a clicked tag to the matching call: Refurbish, Create,
 * Modify, View and Delete, or the log clearing, shrinking, document and structure-browsing
 * methods.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 表节点的弹出菜单
    /// </summary>
    public class PMTables : AbstractPopupMenu
    {

        /// <summary>
        /// 菜单项 
        /// </summary>
        public enum Keys
        {
            /// <summary>
            /// 刷新
            /// </summary>
            刷新,
            /// <summary>
            /// 创建表
            /// </summary>
            创建表,
            /// <summary>
            /// 修改表
            /// </summary>
            修改表,
            /// <summary>
            /// 打开表
            /// </summary>
            打开表,
            /// <summary>
            /// 删除选中
            /// </summary>
            删除选中,
            /// <summary>
            /// 删除所有
            /// </summary>
            删除所有,
            /// <summary>
            /// 清空数据库日志
            /// </summary>
            清空数据库日志,
            /// <summary>
            /// 收缩数据库
            /// </summary>
            收缩数据库,
            /// <summary>
            /// 生成文档
            /// </summary>
            生成文档,
            /// <summary>
            /// 浏览数据结构
            /// </summary>
            浏览数据结构
        }

        /// <summary>
        /// 数据库设计父级接口引用
        /// </summary>
        private Iworkaround itables;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="itables">数据库设计父级接口引用</param>
        /// <param name="barManager">菜单</param>
        /// <param name="targetControl">菜单选取目标容器</param>
        public PMTables(Iworkaround itables, BarManager barManager, Control targetControl)
            : base(barManager, targetControl)
        {
            // Set before CreatePopupMenu runs; clicks call through it, so it must not be null once
            // the menu can be shown.
            this.itables = itables;
            CreatePopupMenu();
        }
        /// <summary>
        /// 生成
        /// </summary>
        protected override void CreatePopupMenu()
        {
            // Captions are enum names with an access key, e.g. "刷新(&R)" followed by spaces kept in
            // the text; CtrlR and the other shortcut strings are Shortcut member names.
            base.AddButtonItem(PMTables.Keys.刷新.ToString() + "(&R)             ",
                PMTables.Keys.刷新, 33, "CtrlR", false);
            base.AddButtonItem(PMTables.Keys.修改表.ToString() + "(&E)",
                PMTables.Keys.修改表, 30, "CtrlU", true);
            base.AddButtonItem(PMTables.Keys.打开表.ToString() + "(&O)",
                PMTables.Keys.打开表, 17, "CtrlO", false);
            base.AddButtonItem(PMTables.Keys.创建表.ToString() + "(&N)",
                PMTables.Keys.创建表, 9, "CtrlN", false);
            // 清空数据库日志 and 收缩数据库 pass -1 and an empty shortcut string; 浏览数据结构 also has no shortcut
            // text but keeps an image index.
            base.AddButtonItem(PMTables.Keys.清空数据库日志.ToString() + "(&L)",
                PMTables.Keys.清空数据库日志, -1, "", true);
            base.AddButtonItem(PMTables.Keys.收缩数据库.ToString() + "(&C)",
                PMTables.Keys.收缩数据库, -1, "", false);
            base.AddButtonItem(PMTables.Keys.浏览数据结构.ToString() + "(&H)",
                PMTables.Keys.浏览数据结构, 80, "", false);
            base.AddButtonItem(PMTables.Keys.生成文档.ToString() + "(&G)",
                PMTables.Keys.生成文档, 32, "CtrlShiftD", false);
            // Delete-selected uses the plain Del shortcut name, and Keys.删除所有 is never added as an
            // item.
            base.AddButtonItem(PMTables.Keys.删除选中.ToString() + "(&D)",
                PMTables.Keys.删除选中, 31, "Del", true);

            // Links popupMenuObj to targetControl through barManager so that a right-click on the
            // control opens it.
            barManager.SetPopupContextMenu(targetControl, popupMenuObj);
        }

        /// <summary>
        /// 处理子项的单击事件
        /// </summary>
        /// <param name="sender">DevExpress.XtraBars.BarItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        protected override void BarItemClick(object sender, ItemClickEventArgs e)
        {
            // Tagless items are skipped, and any other tag is cast straight to Keys.
            if (e.Item.Tag == null)
            {
                return;
            }
            Keys key = (Keys)e.Item.Tag;
            // Keys.删除所有 has no case, so that value passes through the switch without a call; 删除选中
            // maps to Delete.
            switch (key)
            {
                case Keys.刷新:
                    itables.Refurbish();
                    break;
                case Keys.创建表:
                    itables.Create();
                    break;
                case Keys.修改表:
                    itables.Modify();
                    break;
                case Keys.打开表:
                    itables.View();
                    break;
                case Keys.删除选中:
                    itables.Delete();
                    break;
                case Keys.清空数据库日志:
                    itables.清空数据库日志();
                    break;
                case Keys.收缩数据库:
                    itables.收缩数据库();
                    break;
                case Keys.生成文档:
                    itables.生成文档();
                    break;
                case Keys.浏览数据结构:
                    itables.浏览数据结构();
                    break;
            }
        }

        /// <summary>
        /// Only forwards to the base, and the itables reference is not cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
