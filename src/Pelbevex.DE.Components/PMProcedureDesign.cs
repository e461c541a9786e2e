/*
 * Right-click menu for procedure design with refresh and set-primary-key commands. Construction
 * stores the IProcedureDesign, builds the items and then sets caption. Each item carries its Keys
 * value as its tag, and BarItemClick maps that tag to Refurbish or SetPrimaryKey.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 存储过程设计的弹出菜单
    /// </summary>
    public class PMProcedureDesign : AbstractPopupMenu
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
            /// 设置主键
            /// </summary>
            主键,
        }

        private IProcedureDesign iprocedureDesign;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="barManager">菜单</param>
        /// <param name="targetControl">菜单选取目标容器</param>
        public PMProcedureDesign(IProcedureDesign iprocedureDesign, BarManager barManager, Control targetControl)
            : base(barManager, targetControl)
        {
            this.iprocedureDesign = iprocedureDesign;
            CreatePopupMenu();
            caption = "PELBEVEX";
        }
        /// <summary>
        /// 生成
        /// </summary>
        protected override void CreatePopupMenu()
        {
            base.AddButtonItem(PMProcedureDesign.Keys.刷新.ToString() + "(&R)",
                PMProcedureDesign.Keys.刷新, 33, "CtrlR", false);
            // The caption becomes "主键(&P)", with P as the access key and CtrlP as the shortcut
            // name.
            base.AddButtonItem(PMProcedureDesign.Keys.主键.ToString() + "(&P)",
                PMProcedureDesign.Keys.主键, 49, "CtrlP", true);

            // Ties the menu to targetControl through barManager so that a right-click on that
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
            // Untagged items are skipped; a tag that is not a Keys value makes the cast throw, and
            // a value with no case does nothing.
            if (e.Item.Tag == null)
            {
                return;
            }
            Keys key = (Keys)e.Item.Tag;
            switch (key)
            {
                case Keys.刷新:
                    iprocedureDesign.Refurbish();
                    break;
                case Keys.主键:
                    iprocedureDesign.SetPrimaryKey();
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
