/*
 * Supplies Chinese text for the DevExpress print-preview window by overriding PreviewLocalizer.
 * GetLocalizedString maps each preview string id it lists to a fixed Chinese string and passes
 * every other id to the base localizer. The window caption is the one value not written into the
 * switch: it comes from a field the constructor sets, so callers can choose their own title. Its
 * strings are used once it is made the active preview localizer, which DevExpress then asks for
 * the text it draws.
 */
using DevExpress.XtraPrinting.Localization;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 翻译报表预览翻页器中文
    /// </summary>
    public class ChineaseReportLocalizer : PreviewLocalizer
    {
        /// <summary>
        /// Window caption returned for PreviewForm_Caption. It starts empty, and both constructors
        /// overwrite it.
        /// </summary>
        private string caption = "";

        /// <summary>
        /// Uses the built-in Chinese caption for the preview window.
        /// </summary>
        public ChineaseReportLocalizer()
        {
            this.caption = "打印预览";
        }

        /// <summary>
        /// Takes the preview window's caption from the caller and stores it as given, so a null or
        /// empty caption is exactly what PreviewForm_Caption will return.
        /// </summary>
        public ChineaseReportLocalizer(string caption)
        {
            this.caption = caption;
        }

        /// <summary>
        /// Display name reported for this localizer. It is a fixed string and does not affect which
        /// text GetLocalizedString returns.
        /// </summary>
        public override string Language
        {
            get
            {
                return "简体中文";
            }
        }

        /// <summary>
        /// Resolves one preview string id. A matching case returns its Chinese text at once, and an
        /// id with no case falls out of the switch to the base class. For example, TB_TTip_NextPage
        /// returns the next-page text, while an id not listed here keeps whatever the base
        /// localizer supplies.
        /// </summary>
        public override string GetLocalizedString(PreviewStringId id)
        {
            switch (id)
            {
                // The caption is the only entry read from instance state, so two localizers built
                // with different captions differ only here.
                case PreviewStringId.PreviewForm_Caption:
                    return caption;
                case PreviewStringId.MenuItem_File:
                    return "文件";
                case PreviewStringId.MenuItem_View:
                    return "查看";
                case PreviewStringId.MenuItem_Background:
                    return "背景";
                // Menu entries and their toolbar tooltips are separate ids, so texts such as page
                // setup, print and export appear again further down under the TB_TTip_ cases.
                case PreviewStringId.MenuItem_PageSetup:
                    return "页面设置";
                case PreviewStringId.MenuItem_PrintDirect:
                    return "直接打印";
                case PreviewStringId.MenuItem_Print:
                    return "打印";
                case PreviewStringId.MenuItem_Export:
                    return "导出";
                case PreviewStringId.MenuItem_PdfDocument:
                    return "PDF文件";
                case PreviewStringId.MenuItem_RtfDocument:
                    return "RTF文件";
                case PreviewStringId.MenuItem_TxtDocument:
                    return "TXT文件";
                case PreviewStringId.MenuItem_XlsDocument:
                    return "XLS文件";
                case PreviewStringId.MenuItem_HtmDocument:
                    return "HTML文件";
                case PreviewStringId.MenuItem_GraphicDocument:
                    return "图片文件";
                case PreviewStringId.MenuItem_CsvDocument:
                    return "CSV文件";
                case PreviewStringId.MenuItem_MhtDocument:
                    return "MHT文件";
                case PreviewStringId.MenuItem_Send:
                    return "发送";
                case PreviewStringId.MenuItem_Exit:
                    return "退出";
                case PreviewStringId.MenuItem_ViewToolbar:
                    return "工具栏";
                case PreviewStringId.MenuItem_ViewStatusbar:
                    return "状态栏";
                case PreviewStringId.MenuItem_BackgrColor:
                    return "背景色";
                case PreviewStringId.MenuItem_Watermark:
                    return "水印";
                case PreviewStringId.MenuItem_PageLayout:
                    return "页面";
                case PreviewStringId.Button_Ok:
                    return "确定";
                case PreviewStringId.Button_Cancel:
                    return "取消";
                case PreviewStringId.Button_Help:
                    return "帮助";
                case PreviewStringId.Button_Apply:
                    return "应用";
                case PreviewStringId.EMail_From:
                    return "邮箱地址";
                case PreviewStringId.Msg_PageMarginsWarning:
                    return "设置的页边距不正确";
                case PreviewStringId.TB_TTip_PageSetup:
                    return "页面设置";
                case PreviewStringId.TB_TTip_Print:
                    return "打印";
                case PreviewStringId.TB_TTip_PrintDirect:
                    return "直接打印";
                case PreviewStringId.TB_TTip_Export:
                    return "导出";
                case PreviewStringId.TB_TTip_Close:
                    return "退出";
                case PreviewStringId.TB_TTip_Send:
                    return "发送";
                case PreviewStringId.TB_TTip_Backgr:
                    return "背景";
                case PreviewStringId.TB_TTip_FirstPage:
                    return "首页";
                case PreviewStringId.TB_TTip_LastPage:
                    return "尾页";
                case PreviewStringId.TB_TTip_NextPage:
                    return "下一页";
                case PreviewStringId.TB_TTip_PreviousPage:
                    return "上一页";
                case PreviewStringId.TB_TTip_ZoomIn:
                    return "放大";
                case PreviewStringId.TB_TTip_ZoomOut:
                    return "缩小";
                case PreviewStringId.TB_TTip_Zoom:
                    return "显示比例";
                case PreviewStringId.MenuItem_ZoomPageWidth:
                    return "页面宽度";
                case PreviewStringId.MenuItem_ZoomTextWidth:
                    return "文本宽度";
                case PreviewStringId.TB_TTip_MultiplePages:
                    return "多页显示";
                case PreviewStringId.TB_TTip_Magnifier:
                    return "放大镜";
                case PreviewStringId.TB_TTip_Search:
                    return "查找";
                case PreviewStringId.TB_TTip_HandTool:
                    return "移动工具";
                case PreviewStringId.TB_TTip_Map:
                    return "文档视图";
                case PreviewStringId.WMForm_Direction_BackwardDiagonal:
                    return "后对角线";
                case PreviewStringId.WMForm_Direction_ForwardDiagonal:
                    return "前对角线";
                case PreviewStringId.WMForm_Direction_Horizontal:
                    return "水平对齐";
                case PreviewStringId.WMForm_Direction_Vertical:
                    return "垂直对齐";
                case PreviewStringId.WMForm_HorzAlign_Center:
                    return "居中";
                case PreviewStringId.WMForm_HorzAlign_Left:
                    return "左对齐";
                case PreviewStringId.WMForm_HorzAlign_Right:
                    return "右对齐";
                case PreviewStringId.WMForm_ImageClip:
                    return "图片修剪";
                case PreviewStringId.WMForm_ImageStretch:
                    return "图像伸展";
                case PreviewStringId.WMForm_ImageZoom:
                    return "图像缩放";
                // These two page-range options return English text.
                case PreviewStringId.WMForm_PageRangeRgrItem_All:
                    return "All";
                case PreviewStringId.WMForm_PageRangeRgrItem_Pages:
                    return "Pages";
                case PreviewStringId.WMForm_PictureDlg_Title:
                    return "图像标题";
                case PreviewStringId.WMForm_VertAlign_Bottom:
                    return "底部";
                case PreviewStringId.WMForm_VertAlign_Middle:
                    return "中间";
                case PreviewStringId.WMForm_VertAlign_Top:
                    return "顶部";
                // The standard watermark texts offered by the watermark dialog are also mapped
                // here, and the returned string is what the user sees and picks from.
                case PreviewStringId.WMForm_Watermark_Asap:
                    return "快速";
                case PreviewStringId.WMForm_Watermark_Confidential:
                    return "隐密";
                case PreviewStringId.WMForm_Watermark_Copy:
                    return "重复";
                case PreviewStringId.WMForm_Watermark_DoNotCopy:
                    return "不重复";
                case PreviewStringId.WMForm_Watermark_Draft:
                    return "草稿";
                case PreviewStringId.WMForm_Watermark_Evaluation:
                    return "赋值";
                case PreviewStringId.WMForm_Watermark_Original:
                    return "原始";
                case PreviewStringId.WMForm_Watermark_Personal:
                    return "私有";
                case PreviewStringId.WMForm_Watermark_Sample:
                    return "样例";
                case PreviewStringId.WMForm_Watermark_TopSecret:
                    return "秘密";
                case PreviewStringId.WMForm_Watermark_Urgent:
                    return "紧急";
            }
            // Fallback for every id not matched above, so unlisted preview strings still get text
            // from the base localizer.
            return base.GetLocalizedString(id);
        }

    }
}
