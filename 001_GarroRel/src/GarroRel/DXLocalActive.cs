using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraLayout.Localization;

namespace GarroRel {
    public class DXLocalActive {
        /// <summary>
        /// Each line replaces a process-wide localizer. The accessibility one is the library's base
        /// class, not a Chinese subclass.
        /// </summary>
        public static void Initialize() {
            DevExpress.Accessibility.AccLocalizer.Active = new DevExpress.Accessibility.AccLocalizer();
            Localizer.Active = new XtraEditorsLocalization();
            GridLocalizer.Active = new XtraGridLocalization();
            LayoutLocalizer.Active = new XtraLayoutLocalization();
            BarLocalizer.Active = new XtraBarsLocalization();
        }
    }
}
