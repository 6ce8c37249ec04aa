/*
 * Swaps six DevExpress static localizers for custom subclasses, so strings those components look
 * up afterwards come from these classes rather than the defaults.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraLayout.Localization;

namespace GarroRel {
    /// <summary>
    /// Holds no state; its only job is the static Initialize call.
    /// </summary>
    public class DXLocalActive {
        /// <summary>
        /// Each line replaces a process-wide localizer with this library's subclass.
        /// </summary>
        public static void Initialize() {
            // Unlike the other five, this localizer comes from the EvDXLocalizationSource
            // namespace.
            DevExpress.Accessibility.AccLocalizer.Active = new EvDXLocalizationSource.zh_UtilsLocalization();
            DevExpress.XtraRichEdit.Localization.RichEditExtensionsLocalizer.Active = new XtraRichEditExtensionLocalization();
            Localizer.Active = new XtraEditorsLocalization();
            GridLocalizer.Active = new XtraGridLocalization();
            LayoutLocalizer.Active = new XtraLayoutLocalization();
            BarLocalizer.Active = new XtraBarsLocalization();
        }
    }
}
