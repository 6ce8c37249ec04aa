/*
 * Serves Simplified Chinese captions, hints, menu entries, file-dialog filters and
 * filter-expression vocabulary for DevExpress editor controls through one overridden lookup on the
 * Localizer base class. The method keeps no state and reads no culture settings. Each StringId is
 * matched against a switch of string literals, and the literal is returned unchanged. Some entries
 * are plain text, some carry WinForms '&' access-key markers, and some are composite format
 * strings with {0}-style placeholders. Others are '|'-delimited lists whose segment count and
 * order are part of the value. Ids with no case get a fixed placeholder.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GarroRel {
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	
	/// <summary>
	/// Internal and sealed with no fields, so all instances behave the same and the whole behaviour
	/// lives in the single override below.
	/// </summary>
	internal sealed class XtraEditorsLocalization : Localizer {
		/// <summary>
		/// Looks up id by exact enum match and never calls the base implementation. The results are
		/// compile-time literals, which .NET interns, so repeated calls for one id return the same
		/// string instance. C# rejects duplicate case labels, so each id can appear only once. Many
		/// ids still share identical text, such as OK and XtraMessageBoxOkButtonText, so changing
		/// one entry leaves its twin as it was.
		/// </summary>
		public override string GetLocalizedString(StringId id) {
			switch(id) {
				case StringId.PictureEditOpenFileFilter:
					return ";*.ico;*.位图文件 (*.bmp)|*.bmp|GIF文件 (*.gif)|*.gif|JPEG文件 (*.jpg;*.jpeg)|*.jpg;*.jpeg|Icon 文件 (*.ico)|*.ico|所有图像文件 |*.bmp;*.gif;*.jpg;*.jpeg;*.ico;*.png;*.tif|所有文件 |*.*";
				case StringId.NavigatorNextButtonHint:
					return "下一个";
				case StringId.ImagePopupPicture:
					return "(图像)";
				case StringId.TabHeaderButtonNext:
					return "向右滚动";
				case StringId.TabHeaderButtonPrev:
					return "向左滚动";
				// In WinForms text the '&' before O marks an access key: the O is underlined and
				// Alt+O activates the control, while the bracketed letter stays visible after the
				// Chinese label. To show a literal ampersand in such text it must be written as
				// '&&'.
				case StringId.XtraMessageBoxOkButtonText:
					return "确定(&O)";
				case StringId.Cancel:
					return "取消";
				case StringId.DateEditToday:
					return "今天";
				case StringId.DateEditClear:
					return "清除";
				case StringId.PictureEditMenuCut:
					return "剪切";
				case StringId.NavigatorEditButtonHint:
					return "编辑";
				case StringId.TextEditMenuCut:
					// The marker here precedes a lower-case t, so the access-key letter is t,
					// whereas the other text-edit menu entries put '&' before an upper-case
					// letter.
					return "剪切(&t)";
				case StringId.ImagePopupEmpty:
					return "(空)";
				case StringId.NavigatorNextPageButtonHint:
					return "下一页";
				// A composite format string in which {0} and {1} are replaced by the first and
				// second format arguments. For example, String.Format with the arguments 3 and 10
				// puts 3 where {0} stands and 10 where {1} stands. Adding an index the caller does
				// not supply makes String.Format throw FormatException, and dropping one silently
				// hides that value.
				case StringId.NavigatorTextStringFormat:
					return "记录 {0} of {1}";
				case StringId.CaptionError:
					return "错误";
				case StringId.XtraMessageBoxNoButtonText:
					return "否(&N)";
				case StringId.PictureEditOpenFileTitle:
					return "打开";
				case StringId.PictureEditOpenFileError:
					return "图像格式错误";
				case StringId.XtraMessageBoxIgnoreButtonText:
					return "忽略(&I)";
				case StringId.NavigatorRemoveButtonHint:
					return "删除";
				case StringId.TabHeaderButtonClose:
					return "关闭";
				case StringId.CheckUnchecked:
					return "未选中";
				// Uses Windows file-dialog filter syntax, in which description and pattern
				// alternate and are separated by '|'. These six segments therefore form three
				// pairs, and a dialog would list three choices. If assigned to FileDialog.Filter,
				// an odd number of segments makes the setter throw ArgumentException.
				case StringId.PictureEditSaveFileFilter:
					return "位图文件 (*.bmp)|*.bmp|GIF文件 (*.gif)|*.gif|JPEG 文件 (*.jpg)|*.jpg";
				case StringId.TextEditMenuSelectAll:
					return "全选(&A)";
				case StringId.PictureEditSaveFileTitle:
					return "另存为";
				case StringId.DataEmpty:
					return "没有图像数据";
				case StringId.XtraMessageBoxAbortButtonText:
					return "中断(&A)";
				case StringId.CheckIndeterminate:
					return "不确定";
				case StringId.NavigatorLastButtonHint:
					return "最后一个";
				case StringId.TextEditMenuCopy:
					return "复制(&C)";
				case StringId.TextEditMenuUndo:
					return "撤销(&U)";
				case StringId.CalcError:
					return "计算错误";
				case StringId.CalcButtonBack:
					return "后退";
				case StringId.CalcButtonSqrt:
					return "平方根";
				case StringId.LookUpColumnDefaultName:
					return "名称";
				case StringId.NavigatorEndEditButtonHint:
					return "结束编辑";
				case StringId.NotValidArrayLength:
					return "无效的数组长度。";
				case StringId.ColorTabWeb:
					return "网页";
				case StringId.PictureEditMenuSave:
					return "保存";
				case StringId.PictureEditMenuCopy:
					return "复制";
				case StringId.PictureEditMenuLoad:
					return "打开";
				case StringId.NavigatorFirstButtonHint:
					return "第一个";
				case StringId.MaskBoxValidateError:
					// Held as one line with no \n escapes, so any line breaks in the displayed
					// message come only from wrapping. The '+' characters are literal text.
					return "输入值不完整,是否修正? 是 - 返回编辑器,修正该值. + 否 -保留该值.+取消 - 重设为原来的值.";
				case StringId.UnknownPictureFormat:
					return "未知的图形格式";
				case StringId.NavigatorPreviousPageButtonHint:
					return "前一页";
				case StringId.XtraMessageBoxRetryButtonText:
					return "重试(&R)";
				case StringId.LookUpEditValueIsNull:
					return "[编辑值为空]";
				// This and the other calculator key ids return the usual Latin key symbols
				// unchanged rather than Chinese words.
				case StringId.CalcButtonC:
					return "C";
				// Carries no '&' access-key marker, unlike the Yes, No, OK, Abort, Retry and
				// Ignore message-box button texts, so no letter of this caption is marked as its
				// access key.
				case StringId.XtraMessageBoxCancelButtonText:
					return "取消";
				case StringId.LookUpInvalidEditValueType:
					return "无效的LookUpEdit编辑值类型。";
				case StringId.NavigatorAppendButtonHint:
					return "添加";
				case StringId.CalcButtonMx:
					return "M+";
				case StringId.CalcButtonMC:
					return "MC";
				case StringId.CalcButtonMS:
					return "MS";
				case StringId.CalcButtonMR:
					return "MR";
				case StringId.CalcButtonCE:
					return "CE";
				case StringId.NavigatorCancelEditButtonHint:
					return "取消编辑";
				case StringId.PictureEditOpenFileErrorCaption:
					return "打开错误";
				case StringId.OK:
					return "确定(&O)";
				case StringId.CheckChecked:
					return "选中";
				case StringId.TextEditMenuPaste:
					return "粘贴(&P)";
				case StringId.TextEditMenuDelete:
					return "删除(&D)";
				case StringId.ColorTabSystem:
					return "系统";
				case StringId.PictureEditMenuPaste:
					return "粘贴";
				case StringId.XtraMessageBoxYesButtonText:
					return "是(&Y)";
				case StringId.InvalidValueText:
					return "无效值";
				case StringId.PictureEditMenuDelete:
					return "删除";
				case StringId.NavigatorPreviousButtonHint:
					return "前一个";
				case StringId.ColorTabCustom:
					return "自定义";
				case StringId.FilterToolTipNodeAction:
					return "动作";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeYesterday:
					return "昨天";
				// Criteria operator ids map to their ASCII symbols (=, <>, <, <=, >, >=, +, -, *,
				// /, %, &, |, ^, ~), so text built from them reads as an expression. The
				// word-based operators, such as like, between and in, are the ones given Chinese
				// text.
				case StringId.FilterCriteriaToStringBinaryOperatorEqual:
					return "=";
				case StringId.FilterMenuConditionAdd:
					return "添加条件";
				case StringId.FilterCriteriaToStringBinaryOperatorMinus:
					return "-";
				case StringId.FilterCriteriaToStringBinaryOperatorLike:
					return "类似";
				case StringId.FilterCriteriaToStringBinaryOperatorLess:
					return "<";
				case StringId.FilterCriteriaToStringBinaryOperatorPlus:
					return "+";
				case StringId.FilterClauseGreater:
					return "大于";
				case StringId.FilterClauseLessOrEqual:
					return "小于等于";
				case StringId.FilterClauseEndsWith:
					return "结束";
				case StringId.TransparentBackColorNotSupported:
					return "此控件不支持透明的背景色";
				case StringId.ContainerAccessibleEditName:
					return "编辑控制";
				case StringId.FilterToolTipNodeRemove:
					return "删除此条件";
				case StringId.FilterCriteriaToStringUnaryOperatorIsNull:
					return "空";
				case StringId.SkinPreviewCaption:
					return "预览:";
				case StringId.FilterClauseNoneOf:
					return "不是集合中的任何一个";
				case StringId.FilterClauseIsNull:
					return "空";
				case StringId.FilterCriteriaToStringFunctionLower:
					return "小写";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLastWeek:
					return "是否为上周";
				case StringId.FilterCriteriaToStringFunctionUpper:
					return "大写";
				case StringId.FilterCriteriaToStringUnaryOperatorMinus:
					return "-";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalToday:
					return "是否为今天";
				case StringId.FilterClauseNotLike:
					return "不类似";
				case StringId.FilterClauseEquals:
					return "等于";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalNextWeek:
					return "是否为下周";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeNextMonth:
					return "下月";
				case StringId.FilterToolTipKeysRemove:
					return "(使用删除或减号键)";
				case StringId.FilterCriteriaToStringBinaryOperatorNotEqual:
					return "<>";
				// Four group ids cover And, Or and their negations, and each returns its own
				// phrase. FilterCriteriaToStringGroupOperatorAnd further down returns the same
				// text as FilterGroupAnd.
				case StringId.FilterGroupNotAnd:
					return "或者不满足";
				case StringId.FilterGroupOr:
					return "或者满足";
				case StringId.FilterMenuClearAll:
					return "清除";
				case StringId.FilterCriteriaToStringGroupOperatorOr:
					return "或";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeThisMonth:
					return "本月";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisWeek:
					return "是否为本周初";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisYear:
					return "是否为本年初";
				case StringId.ApplyButtonText:
					return "Apply";
				case StringId.FilterDateTimeOperatorMenuCaption:
					return "日期操作符";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisMonth:
					return "是否为本月初";
				case StringId.FilterMenuRowRemove:
					return "删除组";
				case StringId.FilterCriteriaToStringBetween:
					return "在二者之间";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalTomorrow:
					return "是否为明天";
				case StringId.FilterGroupAnd:
					return "同时满足";
				case StringId.FilterClauseLess:
					return "小于";
				case StringId.FilterClauseLike:
					return "类似于";
				case StringId.FilterCriteriaToStringBinaryOperatorMultiply:
					return "*";
				case StringId.FilterMenuGroupAdd:
					return "添加组";
				case StringId.FilterCriteriaToStringFunctionNone:
					return "无";
				case StringId.FilterCriteriaToStringFunctionTrim:
					return "削减";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeTomorrow:
					return "明天";
				case StringId.FilterShowAll:
					return "(全选)";
				case StringId.FilterClauseDoesNotContain:
					return "不包含";
				case StringId.FilterToolTipElementAdd:
					return "在列表中添加新项";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeTwoWeeksAway:
					return "两周";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalBeyondThisYear:
					return "是否为明年";
				case StringId.FilterClauseBetweenAnd:
					return "与";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeThisWeek:
					return "本周";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeThisYear:
					return "今年";
				case StringId.FilterCriteriaToStringFunctionSubstring:
					return "子串";
				case StringId.FilterCriteriaToStringBinaryOperatorBitwiseXor:
					return "^";
				case StringId.FilterCriteriaToStringBinaryOperatorBitwiseAnd:
					return "&";
				case StringId.FilterCriteriaToStringUnaryOperatorPlus:
					return "+";
				case StringId.FilterCriteriaToStringFunctionLen:
					return "字符串长度";
				case StringId.FilterCriteriaToStringFunctionIif:
					return "Iif";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalPriorThisYear:
					return "是否为去年";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeNow:
					return "现在";
				case StringId.FilterClauseContains:
					return "包含";
				case StringId.FilterCriteriaToStringBinaryOperatorDivide:
					return "/";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeLastWeek:
					return "上周";
				case StringId.FilterClauseBetween:
					return "位于...之间";
				case StringId.FilterCriteriaToStringBinaryOperatorModulo:
					return "%";
				case StringId.FilterCriteriaToStringBinaryOperatorLessOrEqual:
					return "<=";
				case StringId.FilterDateTimeConstantMenuCaption:
					return "日期常数";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisYear:
					return "是否为本年末";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisWeek:
					return "是否为本周末";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeNextWeek:
					return "下周";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeNextYear:
					return "明年";
				case StringId.FilterClauseNotBetween:
					return "不包含两者之间的部分";
				case StringId.FilterEmptyEnter:
					return "<输入一个值>";
				case StringId.FilterEmptyValue:
					return "<空>";
				case StringId.FilterToolTipKeysAdd:
					return "(使用插入或添加键)";
				case StringId.FilterClauseGreaterOrEqual:
					return "大于等于";
				case StringId.FilterGroupNotOr:
					return "同时不满足";
				case StringId.FilterClauseDoesNotEqual:
					return "不等于";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisMonth:
					return "是否为本月末";
				case StringId.FilterOutlookDateText:
					// One string holding 16 segments separated by '|'. A '|' typed inside a
					// translated segment would split that segment in two and shift every later
					// segment by one position.
					return "显示所有|显示空|过滤器由一个特定的日期:|除此之外一|年末|月末|下周|本周末|明日|今日|昨天|本周初|上周|本月初|今年年初|去年";
				case StringId.FilterCriteriaToStringFunctionCustom:
					return "自定义";
				case StringId.FilterCriteriaToStringIn:
					return "在其中";
				case StringId.FilterClauseIsNotNull:
					return "不为空";
				case StringId.FilterClauseAnyOf:
					return "在集合中的任意一个";
				case StringId.FilterCriteriaToStringBinaryOperatorGreaterOrEqual:
					return ">=";
				case StringId.FilterCriteriaToStringIsNotNull:
					return "不为空";
				case StringId.FilterEmptyParameter:
					return "<输入一个参数>";
				case StringId.FilterCriteriaInvalidExpression:
					// A composite format with two indexes. The Chinese around them can be
					// reordered freely as long as {0} and {1} keep their numbers, because format
					// items are matched by index, not by where they appear.
					return "指定的表达式包含无效字符(行 {0}, 字符 {1}).";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeDayAfterTomorrow:
					return "后天";
				case StringId.FilterCriteriaToStringFunctionLocalDateTimeToday:
					return "今天";
				case StringId.FilterCriteriaInvalidExpressionEx:
					return "指定的表达式是无效的。.";
				case StringId.FilterMenuAddNewParameter:
					return "增加一个新参数 ...";
				case StringId.FilterDateTextAlt:
					// Twelve '|'-separated segments, of which the fifth and sixth are empty
					// because of the '|||' run. The last segment is a composite format whose
					// {0:yyyy} and {0:MMMM} apply .NET custom date formats to the same argument 0.
					// For a date in March, yyyy gives the four-digit year and MMMM gives the
					// current culture's full name for March, joined by a comma and a space.
					return "显示所有|显示空|按指定日期过滤:|超出|||下周|今天|本周|本月|早期|{0:yyyy}, {0:MMMM}";
				case StringId.FilterCriteriaToStringUnaryOperatorBitwiseNot:
					return "~";
				case StringId.FilterToolTipValueType:
					return "对比值 / 另一区域值";
				case StringId.FilterCriteriaToStringFunctionIsNull:
					return "非空";
				case StringId.FilterCriteriaToStringBinaryOperatorBitwiseOr:
					return "|";
				case StringId.FilterCriteriaToStringGroupOperatorAnd:
					return "同时满足";
				case StringId.FilterCriteriaToStringBinaryOperatorGreater:
					return ">";
				case StringId.FilterToolTipNodeAdd:
					return "在该分组中增加一个新条件";
				case StringId.PictureEditCopyImageError:
					return "无法复制图片";
				case StringId.FilterCriteriaToStringUnaryOperatorNot:
					return "非";
				case StringId.FilterCriteriaToStringNotLike:
					return "不像";
				case StringId.FilterClauseBeginsWith:
					return "以..开始";
				case StringId.FilterCriteriaToStringFunctionIsOutlookIntervalYesterday:
					return "昨天？";
				// Returns a single space character of length 1, not an empty string, so a caller
				// testing the result with String.IsNullOrEmpty gets false.
				case StringId.None:
					return " ";
				case StringId.Functions:
					return "函数";
				case StringId.DefaultBooleanTrue:
					return "真";
				case StringId.DefaultBooleanFalse:
					return "假";
				case StringId.DefaultBooleanDefault:
					// DefaultBoolean has three states, each with its own entry, so the default
					// state is shown by its own word rather than as true or false.
					return "默认";
				case StringId.FilterEditorTabText:
					return "文本设计";
				case StringId.FilterEditorTabVisual:
					return "可视设计";
				case StringId.FilterCriteriaToStringFunctionCustomNonDeterministic:
					return "自定义不确定型";
				case StringId.FilterCriteriaToStringFunctionIsNullOrEmpty:
					return "为null或者空";
				case StringId.FilterCriteriaToStringFunctionConcat:
					return "Concat";
				case StringId.FilterCriteriaToStringFunctionAscii:
					return "Ascii";
				case StringId.FilterCriteriaToStringFunctionChar:
					return "Char";
				case StringId.FilterCriteriaToStringFunctionToStr:
					return "转化成string类型";
				case StringId.FilterCriteriaToStringFunctionReplace:
					return "Replace";
				case StringId.FilterCriteriaToStringFunctionReverse:
					return "Reverse";
				case StringId.FilterCriteriaToStringFunctionInsert:
					return "Insert";
				case StringId.FilterCriteriaToStringFunctionCharIndex:
					return "字符索引";
				case StringId.FilterCriteriaToStringFunctionRemove:
					return "Remove";
				case StringId.FilterCriteriaToStringFunctionAbs:
					// The math functions and several string functions are returned with their
					// English function names. The date functions further down get Chinese
					// descriptions instead.
					return "Abs";
				case StringId.FilterCriteriaToStringFunctionSqr:
					return "Sqr";
				case StringId.FilterCriteriaToStringFunctionCos:
					return "Cos";
				case StringId.FilterCriteriaToStringFunctionSin:
					return "Sin";
				case StringId.FilterCriteriaToStringFunctionAtn:
					return "Atn";
				case StringId.FilterCriteriaToStringFunctionExp:
					return "Exp";
				case StringId.FilterCriteriaToStringFunctionLog:
					return "Log";
				case StringId.FilterCriteriaToStringFunctionRnd:
					return "Rnd";
				case StringId.FilterCriteriaToStringFunctionTan:
					return "Tan";
				case StringId.FilterCriteriaToStringFunctionPower:
					return "Power";
				case StringId.FilterCriteriaToStringFunctionSign:
					return "Sign";
				case StringId.FilterCriteriaToStringFunctionRound:
					return "Round";
				case StringId.FilterCriteriaToStringFunctionCeiling:
					return "Ceiling";
				case StringId.FilterCriteriaToStringFunctionFloor:
					return "Floor";
				case StringId.FilterCriteriaToStringFunctionMax:
					return "Max";
				case StringId.FilterCriteriaToStringFunctionMin:
					return "Min";
				case StringId.FilterCriteriaToStringFunctionAcos:
					return "Acos";
				case StringId.FilterCriteriaToStringFunctionAsin:
					return "Asin";
				case StringId.FilterCriteriaToStringFunctionAtn2:
					return "Atn2";
				case StringId.FilterCriteriaToStringFunctionBigMul:
					return "Big Mul";
				case StringId.FilterCriteriaToStringFunctionCosh:
					return "Cosh";
				case StringId.FilterCriteriaToStringFunctionLog10:
					return "Log10";
				case StringId.FilterCriteriaToStringFunctionSinh:
					return "Sinh";
				case StringId.FilterCriteriaToStringFunctionTanh:
					return "Tanh";
				case StringId.FilterCriteriaToStringFunctionPadLeft:
					return "填充左边";
				case StringId.FilterCriteriaToStringFunctionPadRight:
					return "填充右边";
				case StringId.FilterCriteriaToStringFunctionDateDiffTick:
					return "比较日期中的间隔";
				case StringId.FilterCriteriaToStringFunctionDateDiffSecond:
					return "比较日期中的秒数";
				case StringId.FilterCriteriaToStringFunctionDateDiffMilliSecond:
					return "比较日期中的微秒";
				case StringId.FilterCriteriaToStringFunctionDateDiffMinute:
					return "比较日期中的分钟数";
				case StringId.FilterCriteriaToStringFunctionDateDiffHour:
					return "比较日期中的小时";
				case StringId.FilterCriteriaToStringFunctionDateDiffDay:
					return "比较日期中的天";
				case StringId.FilterCriteriaToStringFunctionDateDiffMonth:
					return "比较日期中的月份";
				case StringId.FilterCriteriaToStringFunctionDateDiffYear:
					return "比较日期中的年份";
				case StringId.FilterCriteriaToStringFunctionGetDate:
					return "获得日期";
				case StringId.FilterCriteriaToStringFunctionGetMilliSecond:
					return "获得微秒";
				case StringId.FilterCriteriaToStringFunctionGetSecond:
					return "获得秒";
				case StringId.FilterCriteriaToStringFunctionGetMinute:
					return "获得分钟";
				case StringId.FilterCriteriaToStringFunctionGetHour:
					return "获得小时";
				case StringId.FilterCriteriaToStringFunctionGetDay:
					return "获得天";
				case StringId.FilterCriteriaToStringFunctionGetMonth:
					return "获得月份";
				case StringId.FilterCriteriaToStringFunctionGetYear:
					return "获得年";
				case StringId.FilterCriteriaToStringFunctionGetDayOfWeek:
					return "获得一周中的天";
				case StringId.FilterCriteriaToStringFunctionGetDayOfYear:
					return "获得一年中的天";
				case StringId.FilterCriteriaToStringFunctionGetTimeOfDay:
					return "获得田天中的时间";
				// FilterCriteriaToStringFunctionNow here and
				// FilterCriteriaToStringFunctionLocalDateTimeNow earlier are separate ids that
				// return the same word. The two Today ids are paired the same way, so each of
				// these entries must be edited on its own.
				case StringId.FilterCriteriaToStringFunctionNow:
					return "现在";
				case StringId.FilterCriteriaToStringFunctionUtcNow:
					return "现在的标准时间";
				case StringId.FilterCriteriaToStringFunctionToday:
					return "今天";
				case StringId.FilterCriteriaToStringFunctionAddTimeSpan:
					return "添加时间间隔";
				case StringId.FilterCriteriaToStringFunctionAddTicks:
					return "添加刻度";
				case StringId.FilterCriteriaToStringFunctionAddMilliSeconds:
					return "添加毫秒";
				case StringId.FilterCriteriaToStringFunctionAddSeconds:
					return "添加秒";
				case StringId.FilterCriteriaToStringFunctionAddMinutes:
					return "添加分钟";
				case StringId.FilterCriteriaToStringFunctionAddHours:
					return "添加小时";
				case StringId.FilterCriteriaToStringFunctionAddDays:
					return "添加天";
				case StringId.FilterCriteriaToStringFunctionAddMonths:
					return "添加月份";
				case StringId.FilterCriteriaToStringFunctionAddYears:
					return "添加年份";
				// Any StringId without a case yields "---", including integer values cast to
				// StringId that name no member. There is no fallback to base text, so an id
				// missing from this switch shows three dashes.
				default:
					return "---";
			}
		}
	}
}
