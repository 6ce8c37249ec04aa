/*
 * Supplies Simplified Chinese text for DevExpress accessibility strings by overriding the single
 * lookup method of AccLocalizer. The class keeps no state. Each call maps an AccStringId to a
 * fixed string literal through one switch, and ids without a case fall through to a shared
 * placeholder. The result depends only on the id passed in.
 */
using System.Windows.Forms;

namespace EvDXLocalizationSource {
	using DevExpress.Accessibility;
	
	/// <summary>
	/// Sealed and internal, so only code in this assembly can create it and no subclass can change
	/// the mapping. It declares no fields or constructors, so the parameterless default constructor
	/// is the only way to make one.
	/// </summary>
	internal sealed class zh_UtilsLocalization : AccLocalizer {
		/// <summary>
		/// Resolves the string by exact match on id in a single switch, and never calls the base
		/// implementation, so every answer comes from the literals below. C# forbids two case
		/// labels with the same constant value, so each listed id is a distinct enum value and
		/// adding a second case for an id already listed fails to compile. Several ids share one
		/// text. For example, the scrollbar page-up, page-up, page-down and up-button ids all
		/// return the same one-character string.
		/// </summary>
		public override string GetLocalizedString(AccStringId id) {
			switch(id) {
				case AccStringId.AccScrollbarPageUpStringId:
					return "压";
				case AccStringId.AccScrollbarStringId:
					return "滚动条";
				case AccStringId.AccScrollbarThumbStringId:
					return "位置";
				case AccStringId.AccScrollbarUpStringId:
					return "线上";
				case AccStringId.AccScrollbarDownStringId:
					return "线下";
				case AccStringId.AccScrollbarPageLeftStringId:
					return "列左移";
				case AccStringId.AccScrollbarPageRightStringId:
					return "列右移";
				case AccStringId.AccScrollbarPageUpHelpId:
					return "上一页";
				case AccStringId.AccScrollbarPageDownHelpId:
					return "下一页";
				case AccStringId.AccScrollbarPageLeftHelpId:
					return "页左边";
				case AccStringId.AccScrollbarPageRightHelpId:
					return "页右边";
				case AccStringId.AccScrollbarUpHelpId:
					return "垂直方向移动一行";
				case AccStringId.AccScrollbarDownHelpId:
					return "垂直方向向下移动一行";
				case AccStringId.AccScrollbarPageUpDescriptionId:
					return "垂直方向移动多行";
				case AccStringId.AccScrollbarPageDownDescriptionId:
					return "垂直方向向下移动多行";
				case AccStringId.AccScrollbarThumbHelpId:
					return "指示当前垂直位置，并可以直接拖动改变它";
				case AccStringId.AccScrollbarLeftHelpId:
					return "水平方向向左移动一列";
				case AccStringId.AccScrollbarRightHelpId:
					return "水平方向向右移动一列";
				case AccStringId.AccScrollbarPageLeftDescriptionId:
					return "水平方向向左移动多列";
				case AccStringId.AccScrollbarPageRightDescriptionId:
					return "水平方向向右移动多列";
				case AccStringId.AccScrollbarThumbDescriptionId:
					return "指示当前水平位置，并可以直接拖动改变它";
				case AccStringId.AccPageUpStringId:
					return "压";
				case AccStringId.AccOpenStringId:
					return "打开";
				case AccStringId.AccCloseStringId:
					return "关闭";
				case AccStringId.AccDefaultActionStringId:
					return "双击";
				case AccStringId.AccShowDropDownKeyDescriptionId:
					// Returned as a key-combination name rather than as translated text, so this
					// description reads the same in every culture.
					return "Alt+Down";
				case AccStringId.AccCheckButtonCheckSateStringId:
					return "检查";
				case AccStringId.AccCheckButtonUncheckSateStringId:
					return "未检查";
				case AccStringId.AccTransitionDefaultAction:
					return "转换";
				case AccStringId.AccSpinButtonSateStringId:
					return "Spinner";
				case AccStringId.AccNavigateSchedulerUpStringId:
					return "上";
				case AccStringId.AccNavigateSchedulerDownStringId:
					return "下";
				case AccStringId.AccNavigateSchedulerLeftStringId:
					return "左";
				case AccStringId.AccNavigateSchedulerRightStringId:
					return "右";
				case AccStringId.AccNavigateNewItemStringId:
					return "新建项行";
				case AccStringId.AccNavigateFilterStringId:
					return "过滤行";
				case AccStringId.AccGridHeaderStringId:
					return "表头";
				case AccStringId.AccGridStringId:
					return "数据栏";
				case AccStringId.AccGridCellStringId:
					return "单元格";
				case AccStringId.AccRowIndicatorIdentifierStringId:
					// {0} is a composite-format placeholder, so the row text is only complete once
					// a caller formats it with an argument. Keep the braces and the index when
					// editing the Chinese around them.
					return "行 {0}";
				case AccStringId.AccGridGroupRowCollapsedDefaultActionStringId:
					return "展开";
				case AccStringId.AccGridGroupRowExpandedDefaultActionStringId:
					return "收缩";
				case AccStringId.AccFilterExpressionExpandedDefaultActionStringId:
					return "展开";
				case AccStringId.AccFilterExpressionCollapsedDefaultActionStringId:
					return "收缩";
				case AccStringId.AccEditorActivateDefaultActionStringId:
					return "激活";
				case AccStringId.AccEditorEditDefaultActionStringId:
					return "编辑";
				case AccStringId.AccGridSetFocusStringId:
					return "焦点";
				case AccStringId.AccExpandDetailDefaultActionStringId:
					return "展开细节";
				case AccStringId.AccCollapseDetailDefaultActionStringId:
					return "合拢细节";
				case AccStringId.AccGridColumnSortAscendingDefaultActionId:
					return "升序";
				case AccStringId.AccGridColumnSortDescendingDefaultActionId:
					return "降序";
				case AccStringId.AccGridColumnSetNoneSortDefaultActionId:
					return "移除排序";
				case AccStringId.AccIdentifierItemStringId:
					return "项";
				case AccStringId.AccPageDownStringId:
					return "压";
				case AccStringId.AccDropdownStringId:
					return "打开";
				case AccStringId.AccPopupStringId:
					return "关闭";
				case AccStringId.AccStaticStringId:
					return "静态";
				case AccStringId.AccEditStringId:
					return "编辑";
				case AccStringId.AccDockTopActionStringId:
					return "上部停靠";
				case AccStringId.AccDockRightActionStringId:
					return "下部停靠";
				case AccStringId.AccDockBottomActionStringId:
					return "底部停靠";
				case AccStringId.AccDockLeftActionStringId:
					return "右停靠";
				case AccStringId.AccExpandDetailDefaultAction:
					return "展开";
				case AccStringId.AccCollapseDetailDefaultAction:
					return "合拢";
				case AccStringId.AccUpButtonStringId:
					return "压";
				case AccStringId.AccScrollUpStringId:
					return "向上滚动";
				case AccStringId.AccScrollDownStringId:
					return "向下滚动";
				case AccStringId.AccGridGroupRowCollapsedDefaultActionId:
					return "展开";
				case AccStringId.AccGridGroupRowExpandedDefaultActionId:
					return "合拢";
				case AccStringId.AccGridRowNodeStringId:
					return "节点";
				case AccStringId.AccGridCellStateStringId:
					return "单元格";
				case AccStringId.AccGridColumnSortAscendingDefaultActionStringId:
					return "升序";
				case AccStringId.AccGridColumnSortDescendingDefaultActionStringId:
					return "降序";
				case AccStringId.AccGridColumnSetNoneSortDefaultAction:
					return "移除排序";
				case AccStringId.AccGridColumnHeaderStringId:
					return "表头";
				case AccStringId.AccGriddDataStringId:
					return "数据";
				case AccStringId.AccEdditorEditStringId:
					return "编辑";
				case AccStringId.AccEdditorSetFocusStringId:
					return "激活";
				case AccStringId.AccScrollControlStringId:
					return "滚动控制";
				case AccStringId.AccGridCellDefaultActionStringId:
					return "默认动作";
				// Any AccStringId without a case yields "---", including integer values cast to
				// the enum that name no member. The base class text is never consulted, so a
				// missing case shows three dashes instead of falling back to other text.
				default:
					return "---";
			}
		}
	}
}
