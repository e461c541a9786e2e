/*
 * Right-click menu for a data viewer with refresh, delete and save commands. The constructor
 * stores the IDataViewer, sets caption and builds the menu; CreatePopupMenu adds one item per Keys
 * value, tagging each item with that value, and attaches the menu to targetControl through the
 * BarManager. BarItemClick turns the tag back into a Keys value and calls the matching IDataViewer
 * method.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 数据查看器的弹出菜单
    /// </summary>
    public class PMDataViewer : AbstractPopupMenu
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
            /// 保存
            /// </summary>
            保存,
            /// <summary>
            /// 删除
            /// </summary>
            删除
        }

        /// <summary>
        /// 数据查看器父级接口引用
        /// </summary>
        private IDataViewer idataViewer;


        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="barManager">菜单</param>
        /// <param name="targetControl">菜单选取目标容器</param>
        public PMDataViewer(IDataViewer idataViewer, BarManager barManager, Control targetControl)
            : base(barManager, targetControl)
        {
            this.idataViewer = idataViewer;
            caption = "PELBEVEX";
            CreatePopupMenu();
        }
        /// <summary>
        /// 生成
        /// </summary>
        protected override void CreatePopupMenu()
        {
            // Enum names become caption text, e.g. Keys.刷新 gives "刷新(&R)" plus the spaces kept in
            // the string, with & marking R as the access key; the shortcut strings are Shortcut
            // member names.
            base.AddButtonItem(PMDataViewer.Keys.刷新.ToString() + "(&R)        ",
                PMDataViewer.Keys.刷新, 33, "CtrlR", false);
            base.AddButtonItem(PMDataViewer.Keys.删除.ToString() + "(&D)",
                PMDataViewer.Keys.删除, 31, "ShiftDel", true);
            base.AddButtonItem(PMDataViewer.Keys.保存.ToString() + "(&S)",
                PMDataViewer.Keys.保存, 8, "CtrlS", false);
            // Links popupMenuObj to targetControl so that a right-click on that control opens this
            // menu.
            barManager.SetPopupContextMenu(targetControl, popupMenuObj);
        }

        /// <summary>
        /// 处理子项的单击事件
        /// </summary>
        /// <param name="sender">DevExpress.XtraBars.BarItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        protected override void BarItemClick(object sender, ItemClickEventArgs e)
        {
            // Items without a tag are ignored, and any other tag must be a Keys value or the cast
            // below throws.
            if (e.Item.Tag == null)
            {
                return;
            }
            Keys key = (Keys)e.Item.Tag;
            switch (key)
            {
                case Keys.刷新:
                    idataViewer.刷新();
                    break;
                case Keys.删除:
                    idataViewer.删除();
                    break;
                case Keys.保存:
                    idataViewer.保存();
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
