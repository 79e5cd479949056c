using System.Windows;
using System.Windows.Media;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    /// <summary>
    /// Modal window with a palette beside a colour picker. It serves ColourPaletteDialog with a
    /// ColourPaletteControl and FillPaletteDialog with a FillPaletteControl.
    /// </summary>
    public partial class ColourPaletteDialog : Window
    {
        private ColourPaletteDialog(FillPaletteControl palette, Brush fill, Brush defaultFill, bool showPicker)
        {
            InitializeComponent();

            palette.DefaultFill = defaultFill;
            palette.CurrentFill = fill;
            palette.SetSelectedFill(fill);
            // A palette pick sets the picker's colour; the palette's own "More colours…" shows the
            // picker when it is not shown at once.
            palette.SelectionChanged += (sender, e) => cPicker.SelectedColour = FillPaletteControl.ColourOf(palette.SelectedFill);
            palette.MoreColoursClick += (sender, e) => cPicker.Visibility = Visibility.Visible;
            ccPalette.Content = palette;

            cPicker.OldColour = FillPaletteControl.ColourOf(fill);
            cPicker.SelectedColour = cPicker.OldColour;
            if (showPicker)
            {
                cPicker.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Returns the colour picked on OK, and colour itself on Cancel or when the window is
        /// closed. The owner may be null.
        /// </summary>
        public static Color ShowDialog(Window owner, Color colour, Color defaultColour, bool showPicker)
        {
            Brush picked = Pick(owner, new ColourPaletteControl(), new SolidColorBrush(colour), new SolidColorBrush(defaultColour), showPicker);
            return picked != null ? FillPaletteControl.ColourOf(picked) : colour;
        }

        /// <summary>
        /// On OK, the palette's selected fill while the picker shows its colour, else a solid brush
        /// of the picker's colour; null on Cancel or when the window is closed.
        /// </summary>
        internal static Brush Pick(Window owner, FillPaletteControl palette, Brush fill, Brush defaultFill, bool showPicker)
        {
            ColourPaletteDialog dialog = new ColourPaletteDialog(palette, fill, defaultFill, showPicker) { Owner = owner };
            if (dialog.ShowDialog() != true)
            {
                return null;
            }
            Color colour = dialog.cPicker.SelectedColour;
            return colour == FillPaletteControl.ColourOf(palette.SelectedFill) ? palette.SelectedFill : new SolidColorBrush(colour);
        }

        private void bOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
