// Stand-in for DevExpress: the rich edit ribbon localizer base and the ids that 001 uses.
namespace DevExpress.XtraRichEdit.Localization {
    public enum RichEditExtensionsStringId {
        Caption_PageInsert,
        Caption_PageMailings,
        Caption_GroupEditing,
        Caption_GroupPages,
        Caption_GroupIllustrations,
        Caption_GroupZoom,
        Caption_GroupFont,
        Caption_PageHome,
        Caption_GroupParagraph,
        Caption_GroupStyles,
        Caption_GroupCommon,
        Caption_GroupMailMerge,
        Caption_GroupClipboard,
        Caption_GroupFormat,
        Caption_GroupDocumentViews,
        Caption_GroupLinks,
        Caption_GroupSymbols,
        Caption_PageView,
        Caption_GroupHeaderFooter,
        Caption_GroupHeaderFooterToolsDesignClose,
        Caption_GroupHeaderFooterToolsDesignNavigation,
        Caption_GroupHeaderFooterToolsDesignOptions,
        Caption_GroupPageSetup,
        Caption_GroupTables,
        Caption_PageCategoryHeaderFooterTools,
        Caption_PageFile,
        Caption_PageHeaderFooterToolsDesign,
        Caption_PageLayout,
        Caption_PagePageLayout,
        Caption_PageReview,
        Caption_GroupDocumentProtection,
        Caption_GroupShow,
        Caption_PageCategoryTableTools,
        Caption_GroupTableToolsDesignTableStyles,
        Caption_GroupTableToolsDesignDrawBorders,
        Caption_PageTableToolsDesign,
        Caption_PageTableToolsLayout,
        Caption_GroupTableToolsLayoutTable,
        Caption_GroupTableToolsLayoutRowsAndColumns,
        Caption_GroupTableToolsLayoutMerge,
        Caption_GroupTableToolsLayoutAlignment,
        Caption_GroupDocumentProofing,
    }

    public class RichEditExtensionsLocalizer {
        public static RichEditExtensionsLocalizer Active { get; set; } = new RichEditExtensionsLocalizer();

        public virtual string GetLocalizedString(RichEditExtensionsStringId id) {
            // Returns the member name, such as Caption_PageHome, unlike DevExpress, whose default
            // localizer returns the English caption text.
            return id.ToString();
        }
    }
}
