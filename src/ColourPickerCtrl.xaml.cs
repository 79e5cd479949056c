using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    /// <summary>
    /// Interaction logic for ColourPickerCtrl.xaml
    /// </summary>
    public partial class ColourPickerCtrl : UserControl
    {
        /// <summary>
        /// Wraps the ColorPicker declared in the XAML as cPicker.
        /// </summary>
        public ColourPickerCtrl()
        {
            InitializeComponent();
        }

        #region publics
        /// <summary>
        /// Get or set old color
        /// </summary>
        public System.Windows.Media.Color OldColour
        { 
            // Forwards to the picker without storing anything here, so reads always reflect the
            // picker's current state.
            get { return cPicker.OldColor; } 
            set { cPicker.OldColor = value; } 
        }

        /// <summary>
        /// Get or set current color
        /// </summary>        
        public System.Windows.Media.Color SelectedColour 
        {  
            get { return cPicker.SelectedColor; } 
            set { cPicker.SelectedColor = value; } 
        }
        #endregion publics
    }
}
