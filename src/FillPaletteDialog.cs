using System.Windows;
using System.Windows.Media;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    /// <summary>
    /// The fill counterpart of ColourPaletteDialog, shown in the same window with a
    /// FillPaletteControl.
    /// </summary>
    public static class FillPaletteDialog
    {
        /// <summary>
        /// Returns the fill picked on OK, and fill itself on Cancel or when the window is closed.
        /// The owner may be null.
        /// </summary>
        public static Brush ShowDialog(Window owner, Brush fill, Brush defaultFill, bool showPicker)
        {
            return ColourPaletteDialog.Pick(owner, new FillPaletteControl(), fill, defaultFill, showPicker) ?? fill;
        }
    }
}
