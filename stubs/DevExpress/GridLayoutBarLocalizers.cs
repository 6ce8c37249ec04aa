// Stand-in for DevExpress: the grid, layout and bar localizer bases, of which 001 only sets Active.
namespace DevExpress.XtraGrid.Localization {
    public class GridLocalizer {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();
    }
}

namespace DevExpress.XtraLayout.Localization {
    public class LayoutLocalizer {
        public static LayoutLocalizer Active { get; set; } = new LayoutLocalizer();
    }
}

namespace DevExpress.XtraBars.Localization {
    public class BarLocalizer {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();
    }
}
