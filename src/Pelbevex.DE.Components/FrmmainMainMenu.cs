/*
 * Builds the application's main menu bar and routes its clicks to the IMain object supplied at
 * construction. The constructor parses the menu layout from an XML resource string and appends one
 * check item per configured paint style under the style submenu. It then hands the finished
 * document to the base class, which creates the bar items. AddPlugins and AddSchemes later rebuild
 * the plugin and favourites submenus in place, finding each one by its Tag and replacing its
 * links. BarItemClick dispatches on each item's Tag text: scheme items, paint-style items and the
 * fixed tags are handled directly, and anything else is treated as a plugin key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.Controls;

using Pelbevex.DE.Common;
using Pelbevex.DE.IBase;
using Pelbevex.DE.Factory;
using Pelbevex.DE.Resources;
using Pelbevex.DE.Configuration;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// FrmmainMainMenu 的摘要说明。
	/// 显示主窗体的主菜单类
	/// </summary>
    public class FrmmainMainMenu : AbstractMainMenu
    {
        /// <summary>
        /// Receiver of every menu command. It is set once in the constructor and used by
        /// BarItemClick.
        /// </summary>
        private IMain imain;

        public FrmmainMainMenu(DevExpress.XtraBars.BarManager barManager, IMain imain)
            : base(barManager)
        {
            this.imain = imain;
            // imain is stored before the menu is built, and the whole menu exists when the
            // constructor returns, so AddPlugins and AddSchemes can be called right after
            // construction.
            CreateMainMenuFromXmlFile();
        }

        /// <summary>
        /// 根据XML文件创建菜单
        /// </summary>
        private void CreateMainMenuFromXmlFile()
        {
            // Loads the layout from the Res.MainmenuChars string rather than from a file on disk.
            // Each child of the root element is a top-level menu, and the one whose Tag is S
            // receives the generated style entries.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Res.MainmenuChars);
            XmlNodeList xnl = doc.DocumentElement.ChildNodes;
            foreach (XmlNode xn in xnl)
            {
                if (xn.Attributes["Tag"].Value.Trim() == "S")
                {
                    // Creates one check item per entry in Configs.Styles. The image index comes
                    // from Configs.ImageLists at the same position, and a style past the end of
                    // that array gets -1.
                    for (int i = 0; i < Configs.Styles.Length; i++)
                    {
                        string imgIndex = "-1";
                        if (i < Configs.ImageLists.Length)
                        {
                            imgIndex = Configs.ImageLists[i];
                        }
                        string ischecked = "False";
                        // Marks the style that matches ConfigManager.PaintStyle, with both sides
                        // trimmed, so the menu opens showing the current style as checked.
                        if (Configs.Styles[i].Trim() == ConfigManager.PaintStyle.Trim())
                        {
                            ischecked = "True";
                        }
                        // Tags are numbered from 1, so style index 0 becomes S1 and index 2
                        // becomes S3. BarItemClick recognises these items by the S prefix together
                        // with the BarCheckItem type.
                        XmlNode node = DESimplified.CreateElement("MenuItem", doc, "DevExpress.XtraBars.BarCheckItem", Configs.Styles[i], string.Empty, ("S" + (i + 1).ToString()), string.Empty, imgIndex, ischecked, "False", "True");
                        xn.AppendChild(node);
                    }
                }
            }
            // The base class turns the document into bar items only after all style nodes are
            // appended, so the generated entries are created along with the rest of the menu.
            CreateMainMenuFromXmlDocument(doc);
        }

        /// <summary>
        /// 载入其他插件菜单
        /// </summary>
        public void AddPlugins(SortedList<string, string> pluginList)
        {
            // Searches barList from the end for the submenu tagged P and stops after the first
            // match, so only that submenu is rebuilt.
            for (int index = this.barList.Count - 1; index >= 0; index--)
            {
                BarItem bi = this.barList[index];
                if ((bi is BarSubItem) && (bi.Tag.ToString().Trim() == "P"))
                {
                    // BeginInit and EndInit bracket the whole rebuild so the bar manager applies
                    // the removals and additions together.
                    barManager.BeginInit();
                    BarSubItem bsi = (BarSubItem)bi;
                    // Walks the links backwards so RemoveAt does not shift indices still to be
                    // visited. Every link except the one tagged P1 is removed, so repeated calls
                    // replace the earlier plugin entries instead of adding to them.
                    for (int i = bsi.LinksPersistInfo.Count - 1; i >= 0; i--)
                    {
                        BarItem it = bsi.LinksPersistInfo[i].Item;
                        // P1 is the item BarItemClick sends to PluginManager, and it stays as the
                        // first entry.
                        if (it.Tag.ToString() != "P1")
                        {
                            bsi.LinksPersistInfo.RemoveAt(i);
                            this.RemoveBarItem(it);
                        }
                    }
                    if (pluginList.Count > 0)
                    {
                        int n = 0;
                        foreach (string caption in pluginList.Keys)
                        {
                            // Only the first plugin starts a group, which puts a separator between
                            // P1 and the plugin list.
                            bool beginGroup = (n != 0) ? false : true;
                            // AddSchemes passes the scheme name first and BarItemClick reads it
                            // back as Caption, so the first argument is the caption and the second
                            // is the tag. Here the list value is shown and the key becomes the tag
                            // that ExecPlugin receives. Entries appear in the SortedList's key
                            // order, and an empty list leaves only P1.
                            BarButtonItem bis = this.CreateBarButtonItem(pluginList[caption], caption, -1, beginGroup, string.Empty, true);
                            bsi.LinksPersistInfo.Add(new LinkPersistInfo(bis, beginGroup));
                            n++;
                        }
                    }
                    barManager.EndInit();
                    break;
                }
            }
        }

        /// <summary>
        /// 载入收藏夹
        /// </summary>
        public void AddSchemes(List<Scheme> schemeList)
        {
            // Follows the same search-and-rebuild pattern as AddPlugins, but for the submenu
            // tagged FS, and here every existing link is removed before the schemes are added.
            for (int index = this.barList.Count - 1; index >= 0; index--)
            {
                BarItem bi = this.barList[index];
                if ((bi is BarSubItem) && (bi.Tag.ToString().Trim() == "FS"))
                {
                    barManager.BeginInit();
                    BarSubItem bsi = (BarSubItem)bi;
                    for (int i = bsi.LinksPersistInfo.Count - 1; i >= 0; i--)
                    {
                        BarItem it = bsi.LinksPersistInfo[i].Item;
                        bsi.LinksPersistInfo.RemoveAt(i);
                        this.RemoveBarItem(it);
                    }
                    if (schemeList.Count > 0)
                    {
                        foreach (Scheme s in schemeList)
                        {
                            // All scheme items share the tag Schemes and image 13. BarItemClick
                            // tells them apart only by caption, so two schemes with the same name
                            // open the same scheme.
                            BarButtonItem bis = this.CreateBarButtonItem(s.Name, "Schemes", 13, false, string.Empty, true);
                            if (s.IsDefault)
                            {
                                // The default scheme is marked by switching its image to 64.
                                // Schemes are added in list order with no separators.
                                bis.ImageIndex = 64;
                            }
                            bsi.LinksPersistInfo.Add(new LinkPersistInfo(bis, false));
                        }
                    }
                    barManager.EndInit();
                    break;
                }
            }
        }

        /// <summary>
        /// Dispatches on the trimmed Tag string, and the checks run in a fixed order. Schemes is
        /// tested before the S prefix because Schemes also starts with S, although the BarCheckItem
        /// test would exclude those button items anyway.
        /// </summary>
        protected override void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Submenus and the MDI window list are containers, so clicking them carries no
            // command.
            if (e.Item is BarSubItem)
            {
                return;
            }
            if (e.Item is BarMdiChildrenListItem)
            {
                return;
            }
            string tag = e.Item.Tag.ToString().Trim();

            if (tag.Trim() == "Schemes")
            {
                imain.OpenScheme(e.Item.Caption.Trim());
                return;
            }

            // Handles paint-style items, whose caption is the style name from Configs.Styles.
            // After the style is applied, the check marks are updated so that only this item stays
            // checked.
            if (tag.StartsWith("S") && e.Item is BarCheckItem)
            {
                imain.SetPaintStyle(e.Item.Caption.Trim());
                this.SetBarCheckItemChecked(e);
                return;
            }

            switch (tag)
            {
                case "F1":
                    imain.Open系统设置(false);
                    break;
                case "F2":
                    imain.CreateNewProject();
                    break;
                case "F3":
                    imain.退出();
                    break;
                case "W2":
                    imain.CloseActivedForm();
                    break;
                case "W3":
                    imain.CloseAllForm();
                    break;
                case "H1":
                    imain.HelpCenter();
                    break;
                case "H2":
                    imain.SoftUpgrade();
                    break;
                case "H3":
                    imain.ContactAuthor();
                    break;
                case "H4":
                    imain.Recommend();
                    break;
                case "H5":
                    imain.About();
                    break;
                case "H6":
                    imain.LatestAbout();
                    break;
                case "T1":
                    imain.创建表();
                    break;
                case "T2":
                    imain.ExportDocument(string.Empty);
                    break;
                case "T3":
                    imain.清空数据库日志();
                    break;
                case "T4":
                    imain.收缩数据库();
                    break;
                case "T5":
                    imain.从存储过程创建代码();
                    break;
                case "T6":
                    imain.所有存储过程();
                    break;
                case "T7":
                    imain.搜索存储过程();
                    break;
                case "T8":
                    imain.Open查询分析器(false, string.Empty, string.Empty, string.Empty);
                    break;
                case "T9":
                    imain.OpenSQLCollector();
                    break;
                case "T10":
                    imain.ColorPick();
                    break;
                case "P1":
                    imain.PluginManager();
                    break;
                // Any tag not matched above, including the plugin keys added by AddPlugins, goes
                // to ExecPlugin. A new fixed tag therefore needs its own case, or it will be
                // treated as a plugin.
                default:
                    imain.ExecPlugin(tag);
                    break;
            }
        }

        #region 其他功能

        /// <summary>
        /// Gives the style submenu radio-button behaviour: it clears every check item under the
        /// top-level submenu tagged S, then checks the clicked one. This requires every top-level
        /// link of barMainmenu to be a BarSubItem and every link in the S submenu to be a
        /// BarCheckItem, because the casts throw otherwise.
        /// </summary>
        private void SetBarCheckItemChecked(ItemClickEventArgs e)
        {
            foreach (LinkPersistInfo lpi in this.barMainmenu.LinksPersistInfo)
            {
                DevExpress.XtraBars.BarSubItem bsi = (DevExpress.XtraBars.BarSubItem)lpi.Item;
                if (bsi.Tag.ToString().Trim() == "S")
                {
                    foreach (LinkPersistInfo l in bsi.LinksPersistInfo)
                    {
                        DevExpress.XtraBars.BarCheckItem bci = (DevExpress.XtraBars.BarCheckItem)l.Item;
                        bci.Checked = false;
                    }
                    DevExpress.XtraBars.BarCheckItem bc = (DevExpress.XtraBars.BarCheckItem)e.Item;
                    bc.Checked = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds nothing to the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}//end namespace
