/*
 * Supplies the grid control's display strings: this override of the grid localizer's lookup
 * returns a fixed text for a set of grid string ids and passes every other id back to the base
 * localizer. Some of the returned texts are Chinese and others stay in English. The grid reads
 * them through GetLocalizedString, so this class changes only what is shown, not how the grid
 * behaves.
 */
namespace Pelbevex.DE.Components
{
    using DevExpress.XtraGrid.Localization;

    public class Gridzhcn : GridLocalizer
    {
        public override string GetLocalizedString(GridStringId id)
        {
            // Each case returns a literal and nothing is cached or built, so adding an id only
            // needs a new case before the default branch; listing an id twice would not compile.
            switch (id)
            { 
                // {0} is a composite-format placeholder that the caller fills in, so it must be
                // kept in any changed text.
                case GridStringId.FileIsNotFoundError:
                    return "File {0} is not found";
                // The leading space and the trailing question mark are part of the returned text
                // and are shown exactly as written.
                case GridStringId.ColumnViewExceptionMessage:
                    return " 请改正错误数据 ?";
                case GridStringId.CustomizationCaption:
                    return "字段隐藏窗口";
                // Columns, Bands and the dialog buttons below are returned in English, exactly as
                // written here.
                case GridStringId.CustomizationColumns:
                    return "Columns";
                case GridStringId.CustomizationBands:
                    return "Bands";
                case GridStringId.PopupFilterAll:
                    return "(所有)";
                case GridStringId.PopupFilterCustom:
                    return "(自定义)";
                case GridStringId.PopupFilterBlanks:
                    return "(空值)";
                case GridStringId.PopupFilterNonBlanks:
                    return "(非空值)";
                case GridStringId.CustomFilterDialogFormCaption:
                    return "自定义筛选条件";
                case GridStringId.CustomFilterDialogCaption:
                    return "条件为:";
                // In these labels the ampersand marks the next letter as the keyboard mnemonic, so
                // "&And" shows as And with the A underlined.
                case GridStringId.CustomFilterDialogRadioAnd:
                    return "&And";
                case GridStringId.CustomFilterDialogRadioOr:
                    return "&Or";
                case GridStringId.CustomFilterDialogOkButton:
                    return "&Ok";
                case GridStringId.CustomFilterDialog2FieldCheck:
                    return "Field";
                case GridStringId.CustomFilterDialogCancelButton:
                    return "&Cancel";
                   
                // Each condition label pairs a word with its operator symbol: the one for EQU ends
                // in "=" and the one for NEQ ends in "<>".
                case GridStringId.CustomFilterDialogConditionEQU:
                    return "等于=";
                case GridStringId.CustomFilterDialogConditionNEQ:
                    return "不等于<>";
                case GridStringId.CustomFilterDialogConditionGT:
                    return "大于>";
                case GridStringId.CustomFilterDialogConditionGTE:
                    return "大于或等于>=";
                case GridStringId.CustomFilterDialogConditionLT:
                    return "小于<";
                case GridStringId.CustomFilterDialogConditionLTE:
                    return "小于或等于<=";
                   
                case GridStringId.CustomFilterDialogConditionBlanks:
                    return "空值";
                case GridStringId.CustomFilterDialogConditionNonBlanks:
                    return "非空值";
                case GridStringId.CustomFilterDialogConditionLike:
                    return "包含";
                case GridStringId.CustomFilterDialogConditionNotLike:
                    return "不包含";
                case GridStringId.MenuFooterSum:
                    return "Sum";
                case GridStringId.MenuFooterMin:
                    return "Min";
                case GridStringId.MenuFooterMax:
                    return "Max";
                case GridStringId.MenuFooterCount:
                    return "Count";
                case GridStringId.MenuFooterAverage:
                    return "Average";
                case GridStringId.MenuFooterNone:
                    return "None";
                // The custom format #.## keeps at most two decimals and drops a leading zero and
                // trailing zeros, so 2.5 gives "SUM=2.5", 10 gives "SUM=10" and 0.5 gives
                // "SUM=.5".
                case GridStringId.MenuFooterSumFormat:
                    return "SUM={0:#.##}";
                // Min and max use no format string, so the value appears as its default text.
                case GridStringId.MenuFooterMinFormat:
                    return "MIN={0}";
                case GridStringId.MenuFooterMaxFormat:
                    return "MAX={0}";
                // Count uses a bare {0}, so the footer shows only the number, for example "42".
                case GridStringId.MenuFooterCountFormat:
                    return "{0}";
                // The same #.## rule as the sum applies here: an average of 2.5 shows as
                // "AVR=2.5".
                case GridStringId.MenuFooterAverageFormat:
                    return "AVR={0:#.##}";
                case GridStringId.MenuColumnSortAscending:
                    return "升序排序";
                case GridStringId.MenuColumnSortDescending:
                    return "降序排序";
                case GridStringId.MenuColumnGroup:
                    return "进行分组";
                case GridStringId.MenuColumnUnGroup:
                    return "取消分组";
                case GridStringId.MenuColumnColumnCustomization:
                    return "显示/隐藏字段";
                case GridStringId.MenuColumnBestFit:
                    return "自动宽度";
                case GridStringId.MenuColumnFilter:
                    return "筛选";
                case GridStringId.MenuColumnClearFilter:
                    return "清除筛选条件";
                case GridStringId.MenuColumnBestFitAllColumns:
                    return "自动宽度 (所有)";
                case GridStringId.MenuGroupPanelFullExpand:
                    return "展开全部分组";
                case GridStringId.MenuGroupPanelFullCollapse:
                    return "收缩全部分组";
                case GridStringId.MenuGroupPanelClearGrouping:
                    return "清除所有分组";
                case GridStringId.PrintDesignerGridView:
                    return "Report Designer (Grid View)";
                case GridStringId.PrintDesignerCardView:
                    return "Report Designer (Card View)";
                case GridStringId.PrintDesignerBandedView:
                    return "Report Designer (Banded View)";
                case GridStringId.PrintDesignerBandHeader:
                    return "BandHeader";
                case GridStringId.GridGroupPanelText:

                    return "分组区";
                // Any id without its own case falls through to the base localizer, so unlisted
                // strings keep its default text.
                default:
                    return base.GetLocalizedString(id);
            }
        }
    }
}
