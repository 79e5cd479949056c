/*
 * Builds a colour picker entirely in code: an old and a new swatch side by side, then one labelled
 * row per channel with a slider and a right-aligned value. The four sliders are the only store of
 * the new colour. SelectedColor is read from them, and setting it moves them. Each slider change
 * refreshes the new swatch from SelectedColor. OldColor lives only in the old swatch's brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    /// <summary>
    /// Shows the old colour beside the new one, under a slider from 0 to 255 for each of the new
    /// colour's alpha, red, green and blue.
    /// </summary>
    public class ColorPicker : UserControl
    {
        /// <summary>
        /// The order matters: name i labels _channels[i], and SelectedColor maps indexes 0 to 3 to
        /// A, R, G and B.
        /// </summary>
        private static readonly string[] ChannelNames = { "Alpha", "Red", "Green", "Blue" };

        public ColorPicker()
        {
            StackPanel panel = new StackPanel();
            StackPanel swatches = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0.0, 0.0, 0.0, 4.0) };
            swatches.Children.Add(_oldSwatch);
            swatches.Children.Add(_newSwatch);
            panel.Children.Add(swatches);

            for (int i = 0; i < ChannelNames.Length; i++)
            {
                // Snapping to ticks of 1 between the default minimum of 0 and 255 keeps each value
                // a whole number that fits a byte, so the casts in SelectedColor lose nothing.
                _channels[i] = new Slider() { Maximum = 255.0, TickFrequency = 1.0, IsSnapToTickEnabled = true, Width = 150.0 };
                // The handler rebuilds from all four sliders, not just this one. Setting
                // SelectedColor fires up to four of these, each making a new brush.
                _channels[i].ValueChanged += (sender, e) => _newSwatch.Fill = new SolidColorBrush(SelectedColor);
                TextBlock value = new TextBlock() { Width = 30.0, TextAlignment = TextAlignment.Right };
                value.SetBinding(TextBlock.TextProperty, new Binding("Value") { Source = _channels[i] });

                StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal };
                row.Children.Add(new TextBlock() { Text = ChannelNames[i], Width = 40.0 });
                row.Children.Add(_channels[i]);
                row.Children.Add(value);
                panel.Children.Add(row);
            }
            Content = panel;
        }

        public Color OldColor
        {
            // The cast holds because the initializer and the setter only ever assign a
            // SolidColorBrush.
            get { return ((SolidColorBrush)_oldSwatch.Fill).Color; }
            set { _oldSwatch.Fill = new SolidColorBrush(value); }
        }

        /// <summary>
        /// Reads the four sliders; setting it moves them.
        /// </summary>
        public Color SelectedColor
        {
            get { return Color.FromArgb((byte)_channels[0].Value, (byte)_channels[1].Value, (byte)_channels[2].Value, (byte)_channels[3].Value); }
            set
            {
                _channels[0].Value = value.A;
                _channels[1].Value = value.R;
                _channels[2].Value = value.G;
                _channels[3].Value = value.B;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so both swatches and the slider
        /// array exist when the constructor adds them to panels.
        /// </summary>
        private readonly Rectangle _oldSwatch = new Rectangle() { Width = 40.0, Height = 30.0, Fill = Brushes.Transparent };
        private readonly Rectangle _newSwatch = new Rectangle() { Width = 40.0, Height = 30.0, Fill = Brushes.Transparent };
        private readonly Slider[] _channels = new Slider[ChannelNames.Length];
    }
}
