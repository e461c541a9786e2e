/*
 * Supplies Simplified Chinese text for the editor library's built-in strings by overriding its
 * localizer lookup. Each StringId the switch knows returns a fixed caption, message, hint or
 * file-dialog filter, and every other id falls through to the base localizer's text. Some entries,
 * such as the calculator buttons and color tabs, return English text.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// DevExpress.XtraEditors.Controls.Localizer 的 中文简体Locale 的摘要说明。
	/// </summary>
	public class Editzhcn:DevExpress.XtraEditors.Controls.Localizer
	{
		/// <summary>
		/// A pure lookup with no state, so the same id always yields the same string; a new id
		/// needs only another case before default.
		/// </summary>
		public override string GetLocalizedString(StringId id) {
			switch (id) {
				case StringId.InvalidValueText:
					return "非法值";
				case StringId.CaptionError:			//错误
					return "错误";
				// None maps to an empty string rather than to the base text.
				case StringId.None:
					return string.Empty;

				case StringId.XtraMessageBoxCancelButtonText:				//取消
					return "取消";
				case StringId.XtraMessageBoxIgnoreButtonText:				//忽略
					return "忽略";
				case StringId.XtraMessageBoxNoButtonText:					//否
					return "否";
				case StringId.XtraMessageBoxOkButtonText:					//确定
					return "确定";
				case StringId.XtraMessageBoxRetryButtonText:				//重试
					return "重试";
				case StringId.XtraMessageBoxYesButtonText:				//是
					return "是";
				case StringId.XtraMessageBoxAbortButtonText:				//终止
					return "终止";
				case StringId.CheckChecked:					
					return "选中";
				case StringId.CheckUnchecked://未选中
					return "未选中";
				case StringId.CheckIndeterminate:
					return "Indeterminate";
				case StringId.DateEditToday:
					return "今天";
				case StringId.DateEditClear:
					return "清除";
				// The ampersand marks the following letter as the keyboard mnemonic on the dialog
				// button.
				case StringId.OK:
					return "&OK";
				case StringId.Cancel:
					return "&Cancel";
				case StringId.NavigatorFirstButtonHint:
					return "首个";
				case StringId.NavigatorPreviousButtonHint:
					return "上一个";
				case StringId.NavigatorPreviousPageButtonHint:
					return "上一页";
				case StringId.NavigatorNextButtonHint:
					return "下一个";
				case StringId.NavigatorNextPageButtonHint:
					return "下一页";
				case StringId.NavigatorLastButtonHint:
					return "最后";
				case StringId.NavigatorAppendButtonHint:
					return "增加";
				case StringId.NavigatorRemoveButtonHint:
					return "删除";
				case StringId.NavigatorEditButtonHint:
					return "编辑";
				case StringId.NavigatorEndEditButtonHint:
					return "结束编辑";
				case StringId.NavigatorCancelEditButtonHint:
					return "中断编辑";

				// Composite format string: the caller fills {0} and {1} with two values, so 3 and
				// 10 give 记录 3 至 10.
				case StringId.NavigatorTextStringFormat:
					return "记录 {0} 至 {1}" ;
				case StringId.PictureEditMenuCut:
					return "剪切";
				case StringId.PictureEditMenuCopy:
					return "复制";
				case StringId.PictureEditMenuPaste:
					return "粘贴";
				case StringId.PictureEditMenuDelete:
					return "删除";
				case StringId.PictureEditMenuLoad:
					return "打开";
				case StringId.PictureEditMenuSave:
					return "保存";
				case StringId.PictureEditOpenFileFilter:
					// Standard file dialog filter: description|pattern pairs joined by pipes, with
					// several patterns in one entry separated by semicolons.
					return  "Bitmap Files (*.bmp)|*.bmp|Graphics Interchange Format (*.gif)|*.gif|JPEG File Interchange Format (*.jpg;*.jpeg)|*.jpg;*.jpeg|Icon Files (*.ico)|*.ico|All Picture Files |*.bmp;*.gif;*.jpg;*.jpeg;*.ico;*.png;*.tif|All Files |*.*";
				case StringId.PictureEditSaveFileFilter:
					// The save dialog offers only bitmap, GIF and JPEG, fewer formats than the
					// open filter.
					return "Bitmap Files (*.bmp)|*.bmp|Graphics Interchange Format (*.gif)|*.gif|JPEG File Interchange Format (*.jpg)|*.jpg";
				case StringId.PictureEditOpenFileTitle:
					return "打开";
				case StringId.PictureEditSaveFileTitle:
					return "保存至";
				case StringId.PictureEditOpenFileError:
					return "错误的图片格式!";
				case StringId.PictureEditOpenFileErrorCaption:
					return "打开错误";
				case StringId.LookUpEditValueIsNull://[无数据]
					return "[无数据]";
				case StringId.LookUpInvalidEditValueType://非法数据类型.
					return "非法数据类型.";
				case StringId.MaskBoxValidateError://验证失败
					// The text names the Yes, No and Cancel outcomes, so it belongs to a
					// three-button prompt.
					return  "The entered value is incomplete.  Do you want to correct it?\r\n\r\nYes - return to the editor and correct the value.\r\nNo - leave the value as is.\r\nCancel - reset to the previous value.\r\n";
				case StringId.UnknownPictureFormat:
					return "未知图像格式!!";
				case StringId.DataEmpty:
					return "无图像";
				case StringId.NotValidArrayLength:
					return "Not valid array length.";

				// Placeholder captions for the image popup, one for when there is no image and one
				// for when an image is present.
				case StringId.ImagePopupEmpty:
					return	 "(空)";
				case StringId.ImagePopupPicture:
					return "(图像)";//image
				case StringId.ColorTabCustom:
					return "Custom";
				case StringId.ColorTabWeb:
					return "Web";
				case StringId.ColorTabSystem:
					return "System";

#region >>>>Calculator<<<<
				// Calculator button labels are kept as the usual short symbols.
				case StringId.CalcButtonMC:
					return "MC";
				case StringId.CalcButtonMR:
					return "MR";
				case StringId.CalcButtonMS:
					return "MS";
				case StringId.CalcButtonMx:
					return "M+";
				case StringId.CalcButtonSqrt:
					return "sqrt";
				case StringId.CalcButtonBack:
					return "Back";
				case StringId.CalcButtonCE:
					return "CE";
				case StringId.CalcButtonC:
					return "C";
				case StringId.CalcError:
					return "Calculation Error";
#endregion
				// Any id not listed above gets the base localizer's default text.
				default:
					return base.GetLocalizedString(id);
			}
		}
	}
}
