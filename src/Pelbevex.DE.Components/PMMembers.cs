/*
 * Builds the right-click menu for a member list and forwards each choice to an Iworkaround object.
 * Each item's tag is its Keys value, and its caption is that value's name plus a keyboard
 * accelerator, so BarItemClick casts the tag back to Keys and calls the matching method. The four
 * member items all call BindObjectParms and differ only in the MemberTypes value they pass.
 */
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using Pelbevex.DE.Resources;
using Pelbevex.DE.Common;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// PMMembers 的摘要说明。
	/// 存储过程表列表右键菜单类。
	/// </summary>
	public class PMMembers : AbstractPopupMenu
    {
        /// <summary>
        /// Values serve as both the item tags and the caption text, so renaming one changes the
        /// menu wording.
        /// </summary>
        public enum Keys
        {
            刷新,
            载入临时列,
            数据表成员,
            存储过程成员,
            视图成员,
            自定义函数成员
        }

        /// <summary>
        /// Receiver of every menu command. It is assigned before CreatePopupMenu runs.
        /// </summary>
        private Iworkaround iprocedures = null;

        public PMMembers(Iworkaround iprocedures, DevExpress.XtraBars.BarManager barManager, System.Windows.Forms.Control targetControl)
            :base(barManager,targetControl)
        {
            this.iprocedures = iprocedures;
            CreatePopupMenu();
        }

        protected override void CreatePopupMenu()
        {
            // Concatenating an enum with a string uses the enum's name, so this caption is the
            // name followed by (&R), where the ampersand marks R as the accelerator key.
            base.AddButtonItem(Keys.刷新 + "(&R)", Keys.刷新, 33, "CtrlR", false);
            base.AddButtonItem(Keys.数据表成员 + "(&T)", Keys.数据表成员, -1, "", true);
            base.AddButtonItem(Keys.存储过程成员 + "(&P)", Keys.存储过程成员, -1, "", false);
            base.AddButtonItem(Keys.视图成员 + "(&V)", Keys.视图成员, -1, "", false);
            base.AddButtonItem(Keys.自定义函数成员+"(&F)        ", Keys.自定义函数成员, -1, "", false);            
            base.AddButtonItem(Keys.载入临时列 + "(&L)", Keys.载入临时列, 88, "CtrlO", true);            
            // Binds the finished menu to targetControl, so right-clicking that control opens it.
            barManager.SetPopupContextMenu(this.targetControl, popupMenuObj);
        }

        protected override void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Items without a tag are ignored, and the rest are cast straight to Keys.
            if (e.Item.Tag == null) return;
            Keys key = (Keys)e.Item.Tag;
            switch (key)
            {
                case Keys.刷新:
                    this.iprocedures.Refurbish();
                    break;
                case Keys.载入临时列:
                    this.iprocedures.载入临时列();
                    break;
                case Keys.数据表成员:
                    this.iprocedures.BindObjectParms(MemberTypes.table);
                    break;
                case Keys.存储过程成员:
                    this.iprocedures.BindObjectParms(MemberTypes.storeProcedure);
                    break;
                case Keys.视图成员:
                    this.iprocedures.BindObjectParms(MemberTypes.view);
                    break;
                case Keys.自定义函数成员:
                    this.iprocedures.BindObjectParms(MemberTypes.function);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

    }
}
