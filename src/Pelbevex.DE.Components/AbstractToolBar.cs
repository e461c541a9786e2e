/*
 * Builds a DevExpress toolbar docked at the top and gives subclasses helpers that fill it. Each
 * Add helper creates an item, hooks its click to a virtual handler, appends a link to barToolbar,
 * records the item in barList and registers it in barManager.Items, then returns it for further
 * setup. The Create hooks are empty for subclasses to override, and Dispose disposes the bar and
 * drops the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraBars;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 抽象工具栏类；子类将实现该该类完成界面组件的布局和子级工具栏的创建
    /// </summary>
    public abstract class AbstractToolBar : AbstractBar, IDisposable
    {
        protected DevExpress.XtraBars.Bar barToolbar;

        public AbstractToolBar(BarManager barManager)
            : base(barManager)
        {
            // InitializeComponent is virtual and called from this constructor, so an override runs
            // before the derived constructor's body and must not depend on anything that body
            // sets; barToolbar exists before any Add helper is called.
            InitializeComponent();
        }

        protected virtual void InitializeComponent()
        {
            barToolbar = new Bar();
            barToolbar.BarName = "工具栏";
            barToolbar.Text = "工具栏";
            barToolbar.DockCol = 0;
            barToolbar.DockRow = 1;
            barToolbar.CanDockStyle = BarCanDockStyle.Top;
            barToolbar.DockStyle = BarDockStyle.Top;
        }

        protected virtual void CreateLargeButtonItems()
        {

        }

        protected virtual void CreateButtonItems()
        {
        }

        protected virtual BarLargeButtonItem AddLargeButtonItem(string caption, object tag, int largeImageIndex, bool group, string shortcut)
        {
            BarLargeButtonItem bar = new BarLargeButtonItem();
            bar.Caption = caption;
            bar.LargeImageIndex = largeImageIndex;
            bar.Tag = tag;
            bar.CaptionAlignment = BarItemCaptionAlignment.Bottom;
            // Blank or all-space text leaves the item without a shortcut; otherwise the text is
            // looked up by reflection as a static field of the Shortcut enum, so it must match a
            // member name exactly, e.g. "CtrlS" gives Shortcut.CtrlS, an unknown name makes
            // InvokeMember throw, and a null string fails at Trim.
            if (shortcut.Trim() != "")
            {
                Shortcut s = (Shortcut)Shortcut.F1.GetType().
                                    InvokeMember(shortcut, System.Reflection.BindingFlags.GetField, null,
                                                    Shortcut.F1, null);
                bar.ItemShortcut = new BarShortcut(s);
            }
            bar.ItemClick += new ItemClickEventHandler(BarItemClick);
            // The bool is the LinkPersistInfo begin-group flag, so true starts a new group on the
            // toolbar before this item.
            barToolbar.LinksPersistInfo.Add(new LinkPersistInfo(bar, group));
            barList.Add(bar);
            barManager.Items.Add(bar);
            return bar;
        }

        /// <summary>
        /// Builds through the virtual five-argument overload, so an override of that overload also
        /// shapes items made here.
        /// </summary>
        protected virtual BarLargeButtonItem AddLargeButtonItem(string caption, object tag, int largeImageIndex, bool group, string shortcut, bool enabled)
        {
            BarLargeButtonItem bar = AddLargeButtonItem(caption, tag, largeImageIndex, group, shortcut);
            bar.Enabled = enabled;
            return bar;
        }

        protected virtual BarButtonItem AddButtonItem(string caption, object tag, int imageIndex, bool group)
        {
            BarButtonItem bar = new BarButtonItem();
            bar.Caption = caption;
            bar.ImageIndex = imageIndex;
            bar.Tag = tag;
            bar.ItemClick += new ItemClickEventHandler(BarItemClick);
            barToolbar.LinksPersistInfo.Add(new LinkPersistInfo(bar, group));
            barList.Add(bar);
            barManager.Items.Add(bar);
            return bar;
        }

        protected virtual BarListItem AddBarListItem(string caption, object tag, System.Drawing.Image image, bool group, string[] childCaptions, bool enabled)
        {
            BarListItem bar = new BarListItem();
            bar.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            bar.Glyph = image;
            bar.Tag = tag;
            bar.Enabled = enabled;
            bar.Caption = caption;
            bar.Strings.AddRange(childCaptions);
            barToolbar.LinksPersistInfo.Add(new LinkPersistInfo(bar, group));
            // List entries keep the order of childCaptions, and a pick raises ListItemClick to
            // BarListItemClick; this item is not hooked to BarItemClick.
            bar.ListItemClick += new ListItemClickEventHandler(BarListItemClick);
            barList.Add(bar);
            barManager.Items.Add(bar);
            return bar;
        }

        public virtual Bar CurrentBar
        {
            get
            {
                return barToolbar;
            }
        }

        #region AbstractBar成员

        /// <summary>
        /// Reads barToolbar, so it works only until Dispose sets that field to null.
        /// </summary>
        public override bool BarVisible
        {
            get
            {
                return barToolbar.Visible;
            }
        }

        #endregion

        protected virtual void BarListItemClick(object sender, ListItemClickEventArgs e)
        {

        }

        #region IDispose成员

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs only when disposing is true, and nulling both fields makes a repeated
            // call skip both blocks.
            if (disposing)
            {
                if (barToolbar != null)
                {
                    barToolbar.Dispose();
                    barToolbar = null;
                }

                if (barList != null)
                {
                    barList.Clear();
                    barList = null;
                }
            }
        }
        #endregion
    }
}
