// 替代品（stand-in）：DevExpress 的本地化基类（XtraEditors.Controls.Localizer、XtraGrid.Localization.GridLocalizer、
// XtraPrinting.Localization.PreviewLocalizer）与字符串标识枚举，并非 DevExpress 的代码。
// 枚举只含本项目用到的成员；默认文本即标识名。Active 保存程序设置的本地化对象。
namespace DevExpress.XtraEditors.Controls
{
	public enum StringId
	{
		CalcButtonBack, CalcButtonC, CalcButtonCE, CalcButtonMC, CalcButtonMR, CalcButtonMS, CalcButtonMx,
		CalcButtonSqrt, CalcError, Cancel, CaptionError, CheckChecked, CheckIndeterminate, CheckUnchecked,
		ColorTabCustom, ColorTabSystem, ColorTabWeb, DataEmpty, DateEditClear, DateEditToday, ImagePopupEmpty,
		ImagePopupPicture, InvalidValueText, LookUpEditValueIsNull, LookUpInvalidEditValueType, MaskBoxValidateError,
		NavigatorAppendButtonHint, NavigatorCancelEditButtonHint, NavigatorEditButtonHint,
		NavigatorEndEditButtonHint, NavigatorFirstButtonHint, NavigatorLastButtonHint, NavigatorNextButtonHint,
		NavigatorNextPageButtonHint, NavigatorPreviousButtonHint, NavigatorPreviousPageButtonHint,
		NavigatorRemoveButtonHint, NavigatorTextStringFormat, None, NotValidArrayLength, OK, PictureEditMenuCopy,
		PictureEditMenuCut, PictureEditMenuDelete, PictureEditMenuLoad, PictureEditMenuPaste, PictureEditMenuSave,
		PictureEditOpenFileError, PictureEditOpenFileErrorCaption, PictureEditOpenFileFilter,
		PictureEditOpenFileTitle, PictureEditSaveFileFilter, PictureEditSaveFileTitle, UnknownPictureFormat,
		XtraMessageBoxAbortButtonText, XtraMessageBoxCancelButtonText, XtraMessageBoxIgnoreButtonText,
		XtraMessageBoxNoButtonText, XtraMessageBoxOkButtonText, XtraMessageBoxRetryButtonText,
		XtraMessageBoxYesButtonText
	}

	public class Localizer
	{
		private static Localizer active = new Localizer();
		public static Localizer Active { get { return active; } set { active = value == null ? new Localizer() : value; } }
		/// <summary>
		/// Unlike DevExpress, whose default localizers return English display text, this one
		/// returns the enum member's name, so NavigatorFirstButtonHint appears on screen as that
		/// identifier unless an overriding localizer is set as Active. GridLocalizer and
		/// PreviewLocalizer below behave the same way.
		/// </summary>
		public virtual string GetLocalizedString(StringId id) { return id.ToString(); }
	}
}

namespace DevExpress.XtraGrid.Localization
{
	public enum GridStringId
	{
		ColumnViewExceptionMessage, CustomFilterDialog2FieldCheck, CustomFilterDialogCancelButton,
		CustomFilterDialogCaption, CustomFilterDialogConditionBlanks, CustomFilterDialogConditionEQU,
		CustomFilterDialogConditionGT, CustomFilterDialogConditionGTE, CustomFilterDialogConditionLT,
		CustomFilterDialogConditionLTE, CustomFilterDialogConditionLike, CustomFilterDialogConditionNEQ,
		CustomFilterDialogConditionNonBlanks, CustomFilterDialogConditionNotLike, CustomFilterDialogFormCaption,
		CustomFilterDialogOkButton, CustomFilterDialogRadioAnd, CustomFilterDialogRadioOr, CustomizationBands,
		CustomizationCaption, CustomizationColumns, FileIsNotFoundError, GridGroupPanelText, MenuColumnBestFit,
		MenuColumnBestFitAllColumns, MenuColumnClearFilter, MenuColumnColumnCustomization, MenuColumnFilter,
		MenuColumnGroup, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnUnGroup, MenuFooterAverage,
		MenuFooterAverageFormat, MenuFooterCount, MenuFooterCountFormat, MenuFooterMax, MenuFooterMaxFormat,
		MenuFooterMin, MenuFooterMinFormat, MenuFooterNone, MenuFooterSum, MenuFooterSumFormat,
		MenuGroupPanelClearGrouping, MenuGroupPanelFullCollapse, MenuGroupPanelFullExpand, PopupFilterAll,
		PopupFilterBlanks, PopupFilterCustom, PopupFilterNonBlanks, PrintDesignerBandHeader, PrintDesignerBandedView,
		PrintDesignerCardView, PrintDesignerGridView
	}

	public class GridLocalizer
	{
		private static GridLocalizer active = new GridLocalizer();
		public static GridLocalizer Active { get { return active; } set { active = value == null ? new GridLocalizer() : value; } }
		public virtual string GetLocalizedString(GridStringId id) { return id.ToString(); }
	}
}

namespace DevExpress.XtraPrinting.Localization
{
	public enum PreviewStringId
	{
		Button_Apply, Button_Cancel, Button_Help, Button_Ok, EMail_From, MenuItem_BackgrColor, MenuItem_Background,
		MenuItem_CsvDocument, MenuItem_Exit, MenuItem_Export, MenuItem_File, MenuItem_GraphicDocument,
		MenuItem_HtmDocument, MenuItem_MhtDocument, MenuItem_PageLayout, MenuItem_PageSetup, MenuItem_PdfDocument,
		MenuItem_Print, MenuItem_PrintDirect, MenuItem_RtfDocument, MenuItem_Send, MenuItem_TxtDocument,
		MenuItem_View, MenuItem_ViewStatusbar, MenuItem_ViewToolbar, MenuItem_Watermark, MenuItem_XlsDocument,
		MenuItem_ZoomPageWidth, MenuItem_ZoomTextWidth, Msg_PageMarginsWarning, PreviewForm_Caption, TB_TTip_Backgr,
		TB_TTip_Close, TB_TTip_Export, TB_TTip_FirstPage, TB_TTip_HandTool, TB_TTip_LastPage, TB_TTip_Magnifier,
		TB_TTip_Map, TB_TTip_MultiplePages, TB_TTip_NextPage, TB_TTip_PageSetup, TB_TTip_PreviousPage, TB_TTip_Print,
		TB_TTip_PrintDirect, TB_TTip_Search, TB_TTip_Send, TB_TTip_Zoom, TB_TTip_ZoomIn, TB_TTip_ZoomOut,
		WMForm_Direction_BackwardDiagonal, WMForm_Direction_ForwardDiagonal, WMForm_Direction_Horizontal,
		WMForm_Direction_Vertical, WMForm_HorzAlign_Center, WMForm_HorzAlign_Left, WMForm_HorzAlign_Right,
		WMForm_ImageClip, WMForm_ImageStretch, WMForm_ImageZoom, WMForm_PageRangeRgrItem_All,
		WMForm_PageRangeRgrItem_Pages, WMForm_PictureDlg_Title, WMForm_VertAlign_Bottom, WMForm_VertAlign_Middle,
		WMForm_VertAlign_Top, WMForm_Watermark_Asap, WMForm_Watermark_Confidential, WMForm_Watermark_Copy,
		WMForm_Watermark_DoNotCopy, WMForm_Watermark_Draft, WMForm_Watermark_Evaluation, WMForm_Watermark_Original,
		WMForm_Watermark_Personal, WMForm_Watermark_Sample, WMForm_Watermark_TopSecret, WMForm_Watermark_Urgent
	}

	public class PreviewLocalizer
	{
		public virtual string Language { get { return "English"; } }
		public virtual string GetLocalizedString(PreviewStringId id) { return id.ToString(); }
	}
}
