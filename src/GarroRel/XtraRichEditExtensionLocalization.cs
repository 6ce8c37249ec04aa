/*
 * Supplies Chinese captions for the ribbon pages, page categories and groups of the rich edit
 * control's extensions by overriding the localizer's string lookup. One method maps each string id
 * to a fixed caption through a switch. Every id it does not list falls through to a placeholder
 * rather than to the base class text. The class keeps no state, so the same id always yields the
 * same caption.
 */
using System.Windows.Forms;
using DevExpress.XtraRichEdit.Localization;

namespace GarroRel {
    #region #PredefinedStringsLocalizer
    /// <summary>
    /// Derives from the extensions localizer so that only the lookup method changes; the class has
    /// no fields or constructor of its own.
    /// </summary>
    class XtraRichEditExtensionLocalization : RichEditExtensionsLocalizer {
        /// <summary>
        /// Returns a constant for each id and never calls the base implementation, so an id with no
        /// case here shows the placeholder until a case is written for it.
        /// </summary>
        public override string GetLocalizedString(RichEditExtensionsStringId id) {
            switch(id) {
                // Page ids (Caption_Page...) name ribbon tabs, group ids name the blocks within a
                // tab, and category ids name sets of contextual tabs.
                case RichEditExtensionsStringId.Caption_PageInsert: return "插入";
                case RichEditExtensionsStringId.Caption_PageMailings: return "邮件";
                case RichEditExtensionsStringId.Caption_GroupEditing: return "编辑";
                case RichEditExtensionsStringId.Caption_GroupPages: return "页";
                case RichEditExtensionsStringId.Caption_GroupIllustrations: return "图例";
                case RichEditExtensionsStringId.Caption_GroupZoom: return "缩放";
                case RichEditExtensionsStringId.Caption_GroupFont: return "字体";
                case RichEditExtensionsStringId.Caption_PageHome: return "主页";
                case RichEditExtensionsStringId.Caption_GroupParagraph: return "段落";
                case RichEditExtensionsStringId.Caption_GroupStyles: return "样式";
                case RichEditExtensionsStringId.Caption_GroupCommon: return "常用";
                case RichEditExtensionsStringId.Caption_GroupMailMerge: return "邮件合并";
                case RichEditExtensionsStringId.Caption_GroupClipboard: return "剪贴板";
                case RichEditExtensionsStringId.Caption_GroupFormat: return "格式";
                case RichEditExtensionsStringId.Caption_GroupDocumentViews: return "文档视图";
                case RichEditExtensionsStringId.Caption_GroupLinks: return "链接";
                case RichEditExtensionsStringId.Caption_GroupSymbols: return "符号";
                case RichEditExtensionsStringId.Caption_PageView: return "视图";
                // The doubled ampersand displays as one ampersand, since a single one would be
                // taken as an access-key marker.
                case RichEditExtensionsStringId.Caption_GroupHeaderFooter: return "页眉&&页脚";
                case RichEditExtensionsStringId.Caption_GroupHeaderFooterToolsDesignClose: return "关闭";
                case RichEditExtensionsStringId.Caption_GroupHeaderFooterToolsDesignNavigation: return "布局";
                case RichEditExtensionsStringId.Caption_GroupHeaderFooterToolsDesignOptions: return "选项";
                case RichEditExtensionsStringId.Caption_GroupPageSetup: return "页面设置";
                case RichEditExtensionsStringId.Caption_GroupTables: return "表格";
                case RichEditExtensionsStringId.Caption_PageCategoryHeaderFooterTools: return "页眉页脚分类工具";
                case RichEditExtensionsStringId.Caption_PageFile: return "文件";
                case RichEditExtensionsStringId.Caption_PageHeaderFooterToolsDesign: return "页眉&&页脚工具";
                // This caption is shared with the header and footer navigation group and the table
                // layout page, so the text alone does not show which id produced it.
                case RichEditExtensionsStringId.Caption_PageLayout: return "布局";
                case RichEditExtensionsStringId.Caption_PagePageLayout: return "页面布局";
                case RichEditExtensionsStringId.Caption_PageReview: return "审阅";
                case RichEditExtensionsStringId.Caption_GroupDocumentProtection: return "保护";
                case RichEditExtensionsStringId.Caption_GroupShow: return "显示";
                case RichEditExtensionsStringId.Caption_PageCategoryTableTools: return "表格工具";
                case RichEditExtensionsStringId.Caption_GroupTableToolsDesignTableStyles: return "表格样式";
                case RichEditExtensionsStringId.Caption_GroupTableToolsDesignDrawBorders: return "画边框";
                case RichEditExtensionsStringId.Caption_PageTableToolsDesign: return "设计";
                case RichEditExtensionsStringId.Caption_PageTableToolsLayout: return "布局";
                case RichEditExtensionsStringId.Caption_GroupTableToolsLayoutTable: return "表格";
                case RichEditExtensionsStringId.Caption_GroupTableToolsLayoutRowsAndColumns: return "行&列";
                case RichEditExtensionsStringId.Caption_GroupTableToolsLayoutMerge: return "合并";
                case RichEditExtensionsStringId.Caption_GroupTableToolsLayoutAlignment: return "对齐方式";
                case RichEditExtensionsStringId.Caption_GroupDocumentProofing: return "校对";
                // Any id not matched above gets "---", so this method never returns null or an
                // empty string.
                default: return "---";
            }
        }
    }
    #endregion
}
