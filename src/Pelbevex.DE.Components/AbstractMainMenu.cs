using System;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

using DevExpress.XtraBars;
using DevExpress.XtraTreeList;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 抽象主菜单类; 子类将实现该该类完成界面组件的布局和子级菜单的创建
    /// </summary>
    public abstract class AbstractMainMenu : AbstractBar, IDisposable
    {
        /// <summary>
        /// 构件名称   
        /// </summary>
        private const string ASSEMBLYNAME = "DevExpress.XtraBars3";

        /// <summary>
        /// Created in InitializeComponent; null after Dispose.
        /// </summary>
        protected DevExpress.XtraBars.Bar barMainmenu;

        /// <summary>
        /// 抽象主菜单类的构造方法
        /// </summary>
        /// <param name="barManager"></param>
        public AbstractMainMenu(BarManager barManager)
            : base(barManager)
        {
            // Virtual call from the base constructor. An override runs before the derived
            // constructor body, so fields set there are still unassigned.
            InitializeComponent();
        }

        /// <summary>
        /// 设置界面上的初始布局
        /// </summary>
        protected virtual void InitializeComponent()
        {
            barMainmenu = new Bar();
            barMainmenu.BarName = "主菜单";
            barMainmenu.Text = "主菜单";
            barMainmenu.CanDockStyle = BarCanDockStyle.Top;
            barMainmenu.DockCol = 0;
            barMainmenu.DockRow = 1;
            barMainmenu.DockStyle = BarDockStyle.Top;
            barMainmenu.OptionsBar.MultiLine = true;
            barMainmenu.OptionsBar.UseWholeRow = true;
        }

        /// <summary>
        /// 根据Xml文档创建菜单项
        /// </summary>
        /// <param name="xDoc"></param>
        protected virtual void CreateMainMenuFromXmlDocument(XmlDocument xDoc)
        {
            // Each child of the root becomes a link directly on the main bar. Its descendants are
            // attached by Recursion.
            XmlNode root = xDoc.DocumentElement;
            BarItem barItem;
            foreach (XmlNode node in root.ChildNodes)
            {
                barItem = CreateBarItem(node, false);
                barMainmenu.LinksPersistInfo.Add(new LinkPersistInfo(barItem));
                Recursion(node, barItem);
            }
        }

        /// <summary>
        /// 创建菜单项,重写此构造方法完成菜单项的添加；
        /// </summary>
        protected virtual void CreateMainMenu() { }

        /// <summary>
        /// 递归遍历
        /// </summary>
        /// <param name="parentXmlNode"></param>
        /// <param name="parentBarItem"></param>
        protected virtual void Recursion(XmlNode parentXmlNode, BarItem parentBarItem)
        {
            BarItem vCurrentBarItem;
            bool beginGroup;
            // Children are attached only under a BarSubItem. Child nodes of any other item type
            // are skipped together with their subtrees.
            foreach (XmlNode currentXmlNode in parentXmlNode.ChildNodes)
            {
                if (parentBarItem is BarSubItem)
                {
                    vCurrentBarItem = CreateBarItem(currentXmlNode, true);
                    // Hint carries the lower-cased Group attribute from CreateBarItem. Here it
                    // decides whether a separator starts before this link.
                    beginGroup = vCurrentBarItem.Hint.Trim().ToLower() == "true" ? true : false;
                    ((BarLinkContainerItem)parentBarItem).LinksPersistInfo.Add(new LinkPersistInfo(vCurrentBarItem, beginGroup));
                    // Only leaf nodes get the click handler; nodes with children serve as
                    // submenus.
                    if (!currentXmlNode.HasChildNodes)
                    {
                        vCurrentBarItem.ItemClick += new ItemClickEventHandler(BarItemClick);
                    }
                    Recursion(currentXmlNode, vCurrentBarItem);
                }
            }
        }

        /// <summary>
        /// 从配置文件中构建条目项
        /// </summary>
        /// <param name="currentNode">当前Xml节点</param>
        /// <param name="addSpaceChar">是否添加空格占位符</param>
        /// <returns></returns>
        protected virtual BarItem CreateBarItem(XmlNode currentNode, bool addSpaceChar)
        {
            // The node must have all of Type, Caption, Tag, Shortcut, ImageIndex, Checked, Radio,
            // Enabled and Group.
            string type = currentNode.Attributes["Type"].Value.Trim();
            // Items below the top level get six trailing spaces appended to their caption.
            string placeholder = addSpaceChar ? "      " : "";
            string caption = currentNode.Attributes["Caption"].Value + placeholder;
            string tag = currentNode.Attributes["Tag"].Value.Trim();
            string hotKeyString = currentNode.Attributes["Shortcut"].Value.Trim();
            Shortcut shortcut = Shortcut.None;
            if (hotKeyString.Trim() != "")
            {
                // Shortcut must be the exact name of a System.Windows.Forms.Shortcut member, such
                // as "CtrlS". An unknown name throws MissingFieldException.
                shortcut = (Shortcut)Shortcut.F1.GetType().
                InvokeMember(hotKeyString, BindingFlags.GetField, null, Shortcut.F1, null);
            }
            string imageIndexString = currentNode.Attributes["ImageIndex"].Value.Trim();
            // An empty ImageIndex means -1, no image. Any other text must parse as an int or a
            // FormatException is thrown.
            int imageIndex = imageIndexString == "" ? -1 : Convert.ToInt32(imageIndexString);
            string checkString = currentNode.Attributes["Checked"].Value.Trim().ToLower();
            // Only "true", in any case, counts as true. "1" or "yes" give false.
            bool check = checkString == "true" ? true : false;
            string radioString = currentNode.Attributes["Radio"].Value.Trim().ToLower();
            bool radio = radioString == "true" ? true : false;
            string enableString = currentNode.Attributes["Enabled"].Value.Trim().ToLower();
            bool enabled = enableString == "true" ? true : false;
            string groupString = currentNode.Attributes["Group"].Value.Trim().ToLower();


            BarItem barItem = CreateBarItemControls(type, check, radio);

            // Hint is used as storage for the group flag, not as a tooltip.
            barItem.Hint = groupString;
            barItem.Caption = caption;
            barItem.Tag = tag;
            barItem.ItemShortcut = new BarShortcut(shortcut);
            barItem.ImageIndex = imageIndex;
            barItem.Enabled = enabled;
            // The item is registered in both collections, so GetBarItem, RemoveBarItem and the
            // manager all see it.
            barList.Add(barItem);
            barManager.Items.Add(barItem);
            return barItem;
        }

        /// <summary>
        /// 创建BarButtonItem类型的菜单项
        /// </summary>
        /// <param name="caption">标题</param>
        /// <param name="tag">标识</param>
        /// <param name="imageIndex">图片索引值</param>
        /// <param name="group">是否添加分割线</param>
        /// <param name="shortcut">快捷键</param>
        /// <param name="enabled">是否启用</param>
        /// <returns></returns>
        protected virtual BarButtonItem CreateBarButtonItem(string caption,
            object tag, int imageIndex, bool group, string shortcut, bool enabled)
        {
            BarButtonItem BarItemMain = new BarButtonItem();
            // Stores "True" or "False"; Recursion lower-cases Hint before comparing it.
            BarItemMain.Hint = group.ToString();
            BarItemMain.Caption = caption;
            BarItemMain.Tag = tag;
            // A null shortcut throws. An empty or blank one leaves no shortcut.
            if (shortcut.Trim().Length > 0)
            {
                Shortcut s = (Shortcut)Shortcut.F1.GetType().
                    InvokeMember(shortcut, BindingFlags.GetField, null, Shortcut.F1, null);
                BarItemMain.ItemShortcut = new BarShortcut(s);
            }
            BarItemMain.ImageIndex = imageIndex;
            BarItemMain.Enabled = enabled;
            // Always wired to clicks, unlike XML items, where only leaves are.
            BarItemMain.ItemClick += new ItemClickEventHandler(BarItemClick);
            barList.Add(BarItemMain);
            barManager.Items.Add(BarItemMain);
            return BarItemMain;
        }

        /// <summary>
        ///  创建菜单上的子项
        /// </summary>
        /// <param name="type">BarItem类型</param>
        /// <param name="check">是否选中</param>
        /// <param name="radio">是否单选</param>
        /// <returns></returns>
        protected virtual BarItem CreateBarItemControls(string type, bool check, bool radio)
        {

            type = type.Trim();
            // Only these exact, case-sensitive full type names are accepted. Any other value
            // throws.
            switch (type)
            {
                case "DevExpress.XtraBars.BarButtonItem":
                    // Created by name from the assembly in ASSEMBLYNAME. Assembly.Load throws if
                    // that assembly cannot be resolved.
                    BarButtonItem btnItem = (BarButtonItem)Assembly.Load(ASSEMBLYNAME).CreateInstance(type);
                    return InitBarItem(btnItem);
                case "DevExpress.XtraBars.BarCheckItem":
                    BarCheckItem checkItem = (BarCheckItem)Assembly.Load(ASSEMBLYNAME).CreateInstance(type);
                    // The check flag is applied only to BarCheckItem.
                    return InitBarItem(checkItem, check);
                case "DevExpress.XtraBars.BarEditItem":
                    BarEditItem editItem = (BarEditItem)Assembly.Load(ASSEMBLYNAME).CreateInstance(type);
                    return InitBarItem(editItem);
                case "DevExpress.XtraBars.BarListItem":
                    BarListItem listItem = (BarListItem)Assembly.Load(ASSEMBLYNAME).CreateInstance(type);
                    return InitBarItem(listItem);
                case "DevExpress.XtraBars.BarMdiChildrenListItem":
                    BarMdiChildrenListItem mdiChildrenListItem = (BarMdiChildrenListItem)Assembly.Load(ASSEMBLYNAME).CreateInstance(type);
                    return InitBarItem(mdiChildrenListItem);
                case "DevExpress.XtraBars.BarSubItem":
                    BarSubItem subItem = (BarSubItem)Assembly.Load(ASSEMBLYNAME).CreateInstance(type);
                    return InitBarItem(subItem);
                default:
                    throw new Exception("不正确的数据类型：" + type);
            }
        }

        /// <summary>
        /// 初始化按钮子项
        /// </summary>
        /// <param name="barItem">按钮子项</param>
        /// <returns>按钮子项</returns>
        protected virtual BarButtonItem InitBarItem(BarButtonItem barItem)
        {
            // The InitBarItem overloads are hooks for subclasses. Only the BarCheckItem version
            // changes the item.
            return barItem;
        }

        protected virtual BarCheckItem InitBarItem(BarCheckItem barItem, bool check)
        {
            barItem.Checked = check;
            return barItem;
        }

        protected virtual BarEditItem InitBarItem(BarEditItem barItem)
        {
            return barItem;
        }

        protected virtual BarListItem InitBarItem(BarListItem barItem)
        {
            return barItem;
        }

        protected virtual BarMdiChildrenListItem InitBarItem(BarMdiChildrenListItem barItem)
        {
            return barItem;
        }

        protected virtual BarSubItem InitBarItem(BarSubItem barItem)
        {
            return barItem;
        }

        public virtual Bar CurrentBar
        {
            get
            {
                return barMainmenu;
            }
        }

        #region AbstractBar成员
        /// <summary>
        /// 获取菜单栏是否可见
        /// </summary>
        public override bool BarVisible
        {
            get
            {
                // Reflects the bar's own Visible, where the base class always returns true.
                return barMainmenu.Visible;
            }
        }

        #endregion
        #region IDispose成员

        /// <summary>
        /// 实现IDispose释放资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Items stay registered in barManager. Only the bar and this class's own list are
            // released.
            if (disposing)
            {
                if (barMainmenu != null)
                {
                    barMainmenu.Dispose();
                    barMainmenu = null;
                }

                if (barList != null)
                {
                    barList.Clear();
                    // BarList returns null from here on.
                    barList = null;
                }
            }
        }
        #endregion
    }
}
