using System.Windows.Media;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    /// <summary>
    /// The palette of colours: a fill palette whose fills are solid brushes of those colours.
    /// </summary>
    public class ColourPaletteControl : FillPaletteControl
    {
        public Color CurrentColour
        {
            get { return ColourOf(CurrentFill); }
            set { CurrentFill = new SolidColorBrush(value); }
        }

        public Color SelectedColour
        {
            get { return ColourOf(SelectedFill); }
        }

        public Color DefaultColour
        {
            get { return ColourOf(DefaultFill); }
            set { DefaultFill = new SolidColorBrush(value); }
        }

        public void SetSelectedColour(Color colour)
        {
            SetSelectedFill(new SolidColorBrush(colour));
        }
    }
}
