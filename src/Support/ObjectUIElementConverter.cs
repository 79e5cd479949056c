using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace BelneLia.Visualisation.Controls.Support
{
    /// <summary>
    /// Turns any content into something a presenter shows: a UIElement as it is, an ImageSource as
    /// an Image and anything else as a TextBlock of its text; null stays null.
    /// </summary>
    public class ObjectUIElementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value is UIElement)
            {
                return value;
            }

            ImageSource image = value as ImageSource;
            if (image != null)
            {
                return new Image() { Source = image, Stretch = Stretch.None };
            }

            return new TextBlock() { Text = System.Convert.ToString(value, culture) };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
