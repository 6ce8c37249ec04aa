using DevExpress.XtraGrid.Localization;

namespace GarroRel {
    /// <summary>
    /// Installed by DXLocalActive.Initialize; no screen of this project shows these strings, so it
    /// keeps the library's own texts.
    /// </summary>
    internal sealed class XtraGridLocalization : GridLocalizer {
    }
}
