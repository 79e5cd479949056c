using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace BelneLia.Visualisation.Controls.Support
{
    /// <summary>
    /// Turns a Color into a SolidColorBrush, and a solid brush back into its Color.
    /// </summary>
    public class BrushColourConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new SolidColorBrush((Color)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a solid brush has one colour to give back.
            SolidColorBrush brush = value as SolidColorBrush;
            return brush != null ? (object)brush.Color : DependencyProperty.UnsetValue;
        }
    }
}
