/*
 * Builds the main window's toolbar of large buttons and forwards its clicks to an IMain object.
 * Each button's caption is the name of a Keys value and its tag is that value itself, so
 * BarItemClick can cast the tag straight back to Keys and switch on it. The code-generation entry
 * is a list item whose three strings are also Keys names. BarListItemClick parses the chosen
 * string back into Keys and calls GenerateCode with the matching mode.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Pelbevex.DE.IBase;
using Pelbevex.DE.Resources;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// FrmmainToolBar 的摘要说明。
	/// 带有大按钮的工具类
	/// </summary>
    public class FrmmainToolBar : AbstractToolBar
    {
        /// <summary>
        /// Each name doubles as the displayed caption. Renaming a value changes the button text
        /// and, for the generation entries, the string that BarListItemClick must be able to parse.
        /// </summary>
        public enum Keys
        {
            系统配置,
            生成代码,
            生成关联表代码,
            生成所有表代码,
            载入代码,
            写入解决方案,
            创建表,
            导出文档,
            退出,
            新建工程,
            存储过程,
            查询分析器,
            SQL收藏
        }

        /// <summary>
        /// Set in the constructor before the buttons are created. BarItemClick throws if it is
        /// null.
        /// </summary>
        private IMain imain;

        public FrmmainToolBar(DevExpress.XtraBars.BarManager barManager, IMain imain)
            : base(barManager)
        {
            this.imain = imain;
            // Buttons are added in the constructor, after imain is stored.
            this.CreateLargeButtonItems();
        }

        protected override void CreateLargeButtonItems()
        {
            // The numbers 0 to 9 run in button order. The generate-code list takes image 5
            // directly from ImageList32, filling the gap between 4 and 6.
            base.AddLargeButtonItem(Keys.系统配置.ToString(), Keys.系统配置, 0, false, "F2");
            base.AddLargeButtonItem(Keys.新建工程.ToString(), Keys.新建工程, 1, false, "");
            base.AddLargeButtonItem(Keys.存储过程.ToString(), Keys.存储过程, 2, true, "", false);
            base.AddLargeButtonItem(Keys.查询分析器.ToString(), Keys.查询分析器, 3, false, "", false);
            base.AddLargeButtonItem(Keys.SQL收藏.ToString(), Keys.SQL收藏, 4, false, "", false);
            // These strings are enum names, not free text, so Enum.Parse in BarListItemClick can
            // map the clicked index back to a Keys value.
            string[] barCaption = new string[] { Keys.生成代码.ToString(), Keys.生成关联表代码.ToString(), Keys.生成所有表代码.ToString() };
            base.AddBarListItem(Keys.生成代码.ToString(), Keys.生成代码, Imgs.Instance.ImageList32.Images[5], true, barCaption, false);
            base.AddLargeButtonItem(Keys.载入代码.ToString(), Keys.载入代码, 6, false, "", false);
            base.AddLargeButtonItem(Keys.写入解决方案.ToString(), Keys.写入解决方案, 7, false, "", false);
            base.AddLargeButtonItem(Keys.导出文档.ToString(), Keys.导出文档, 8, true, "", false);
            base.AddLargeButtonItem(Keys.退出.ToString(), Keys.退出, 9, true, "AltF4");
        }

        protected override void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (imain == null)
            {
                throw new Exception("未初始化IToolBarModule接口对象类");
            }
            // Items created without a tag are ignored. Any tag that is not a Keys value would fail
            // the cast below.
            if (e.Item.Tag == null)
            {
                return;
            }
            Keys key = (Keys)e.Item.Tag;
            switch (key)
            {
                case Keys.系统配置:
                    imain.Open系统设置(false);
                    break;
                case Keys.退出:
                    imain.退出();
                    break;
                case Keys.新建工程:
                    imain.CreateNewProject();
                    break;
                case Keys.存储过程:
                    imain.Open存储过程平台(false);
                    break;
                case Keys.SQL收藏:
                    imain.OpenSQLCollector();
                    break;
                case Keys.查询分析器:
                    imain.Open查询分析器(false, "", "", "");
                    break;
                case Keys.载入代码:
                    imain.Open载入代码(false);
                    break;
                case Keys.导出文档:
                    imain.ExportDocument(string.Empty);
                    break;
                case Keys.写入解决方案:
                    imain.Open写入工程(false);
                    break;
                // Keys with no case here, such as the generation entries that BarListItemClick
                // handles, do nothing.
                default:
                    break;
            }//end switch
        }

        protected override void BarListItemClick(object sender, ListItemClickEventArgs e)
        {
            BarListItem bli = (BarListItem)sender;
            // Takes the string at the clicked index and parses it without regard to case. Index 1,
            // for example, gives 生成关联表代码 and therefore GenerateCodeModes.Relation. A string that
            // is not a Keys name makes Enum.Parse throw ArgumentException.
            Keys key = (Keys)Enum.Parse(typeof(Keys), bli.Strings[e.Index], true);
            switch (key)
            {
                case Keys.生成代码:
                    imain.GenerateCode(null, GenerateCodeModes.Simple);
                    break;
                case Keys.生成关联表代码:
                    imain.GenerateCode(null, GenerateCodeModes.Relation);
                    break;
                case Keys.生成所有表代码:
                    imain.GenerateCode(null, GenerateCodeModes.All);
                    break;
                default:
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

    }
}
