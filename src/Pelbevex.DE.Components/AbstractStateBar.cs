/*
 * Builds a bottom-docked, full-row status bar for a BarManager and offers helpers that put text
 * cells, progress editors and an MDI window list on it. Each helper links the new item into
 * barStatebar and registers it in barManager.Items. Text cells and progress bars are also tracked
 * in barList, which Dispose clears.
 */
using System;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 抽象状态栏类；子类实现该类完成状态栏上各信息格、进度条与窗口列表的创建
    /// </summary>
    public abstract class AbstractStateBar : AbstractBar, IDisposable
    {
        protected DevExpress.XtraBars.Bar barStatebar;

        public AbstractStateBar(BarManager barManager)
            : base(barManager)
        {
            // InitializeComponent is virtual and called here, so an override runs before the
            // derived constructor's body and cannot rely on fields that body sets.
            InitializeComponent();
        }

        protected virtual void InitializeComponent()
        {
            barStatebar = new Bar();
            barStatebar.BarName = "状态栏";
            barStatebar.Text = "状态栏";
            barStatebar.CanDockStyle = BarCanDockStyle.Bottom;
            barStatebar.DockCol = 0;
            barStatebar.DockRow = 0;
            barStatebar.DockStyle = BarDockStyle.Bottom;
            barStatebar.OptionsBar.UseWholeRow = true;
        }

        /// <summary>
        /// 创建状态栏上的各项
        /// </summary>
        protected virtual void CreateStaticBar()
        {
        }

        /// <summary>
        /// 添加一个信息格
        /// </summary>
        protected virtual BarStaticItem AddBarStaticItem(object tag, string caption, StringAlignment align, int imageIndex, BarStaticItemSize autoSize)
        {
            BarStaticItem item = new BarStaticItem();
            item.Tag = tag;
            item.Caption = caption;
            item.TextAlignment = align;
            item.ImageIndex = imageIndex;
            item.AutoSize = autoSize;
            // The true argument begins a new link group, which puts a separator before the item.
            barStatebar.LinksPersistInfo.Add(new LinkPersistInfo(item, true));
            barList.Add(item);
            barManager.Items.Add(item);
            return item;
        }

        /// <summary>
        /// 添加一个进度条（值为 0-100）
        /// </summary>
        protected virtual BarEditItem AddProgressBar(string caption, int width)
        {
            BarEditItem item = new BarEditItem();
            item.Tag = "ProgressBar";
            item.Caption = caption;
            item.Edit = new RepositoryItemProgressBar();
            item.Width = width;
            // Starts at 0 on the editor's default 0–100 scale; callers move it by setting
            // EditValue.
            item.EditValue = 0;
            barStatebar.LinksPersistInfo.Add(new LinkPersistInfo(item, true));
            barList.Add(item);
            barManager.Items.Add(item);
            return item;
        }

        /// <summary>
        /// 添加 MDI 子窗体列表
        /// </summary>
        protected virtual void AddBarMdiChildrenListItem(string caption, int imageIndex)
        {
            BarMdiChildrenListItem item = new BarMdiChildrenListItem();
            item.Caption = caption;
            item.ImageIndex = imageIndex;
            // Unlike the other two helpers, this one does not add the item to barList.
            barStatebar.LinksPersistInfo.Add(new LinkPersistInfo(item, true));
            barManager.Items.Add(item);
        }

        public virtual Bar CurrentBar
        {
            get
            {
                // Returns null once Dispose has run.
                return barStatebar;
            }
        }

        #region AbstractBar成员

        public override bool BarVisible
        {
            get
            {
                return barStatebar.Visible;
            }
        }

        #endregion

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
            // Each field is set to null after it is released, so a second Dispose call does
            // nothing.
            if (disposing)
            {
                if (barStatebar != null)
                {
                    barStatebar.Dispose();
                    barStatebar = null;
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
