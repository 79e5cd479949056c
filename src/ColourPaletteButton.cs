/*
 * Drop-down button for choosing a Color from a ColourPaletteControl that it creates and owns. A
 * palette pick, or the result of ColourPaletteDialog, sets SelectedColour and closes the
 * drop-down. Each change of SelectedColour is passed back to the palette as its current and
 * selected colour. OnApplyTemplate hooks up the palette and forwards DefaultColour into it. It
 * also gives an empty button a swatch showing SelectedColour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows.Markup;

using BelneLia.Visualisation.Controls.Support;


namespace BelneLia.Visualisation.Controls.Dialogs
{
    public class ColourPaletteButton : DropDownButton
    {
        public ColourPaletteButton()
        {
            _colourPalette = new ColourPaletteControl();
            _colourPalette.SelectionChanged += new EventHandler(_colourPalette_SelectionChanged);
            _colourPalette.MoreColoursClick += new RoutedEventHandler(_colourPalette_MoreColoursClick);
        }

        public Color SelectedColour
        {
            get { return (Color)GetValue(SelectedColourProperty); }
            set { SetValue(SelectedColourProperty, value); }
        }

        /// <summary>
        /// Black until set; the callback keeps the palette's current and selected colour equal to
        /// each new value.
        /// </summary>
        public static readonly DependencyProperty SelectedColourProperty =
            DependencyProperty.Register("SelectedColour", typeof(Color), typeof(ColourPaletteButton),
            new PropertyMetadata(Colors.Black, new PropertyChangedCallback(
                    (dependencyClass, e) =>
                    {
                        ColourPaletteButton colourPaletteButton = dependencyClass as ColourPaletteButton;
                        if (colourPaletteButton != null)
                        {
                            colourPaletteButton._colourPalette.CurrentColour = (Color)e.NewValue;
                            colourPaletteButton._colourPalette.SetSelectedColour((Color)e.NewValue);
                        }
                    }
                )
            )
        );

        public Color DefaultColour
        {
            get { return (Color)GetValue(DefaultColourProperty); }
            set { SetValue(DefaultColourProperty, value); }
        }

        /// <summary>
        /// Transparent is the default; the binding made in OnApplyTemplate carries this value into
        /// the palette's DefaultColour.
        /// </summary>
        public static readonly DependencyProperty DefaultColourProperty =
            DependencyProperty.Register("DefaultColour", typeof(Color), typeof(ColourPaletteButton),
            new PropertyMetadata(Colors.Transparent));

        /// <summary>
        /// Opens the modal colour dialog starting from the palette's selected and default colours,
        /// and adopts the Color it returns.
        /// </summary>
        private void _colourPalette_MoreColoursClick(object sender, RoutedEventArgs e)
        {
            SetSelectedColour(ColourPaletteDialog.ShowDialog(Window.GetWindow(this),
                _colourPalette.SelectedColour, _colourPalette.DefaultColour, true));
        }

        private void _colourPalette_SelectionChanged(object sender, EventArgs e)
        {
            SetSelectedColour(_colourPalette.SelectedColour);
        }

        /// <summary>
        /// Setting the property runs its callback, so the palette is re-synced before the drop-down
        /// closes.
        /// </summary>
        private void SetSelectedColour(Color colour)
        {
            SelectedColour = colour;
            CloseDropDown();
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            MinHeight = 0.0;

            Binding myBinding;

            myBinding = new Binding("DefaultColour")
            {
                Source = _colourPalette,
                Mode = BindingMode.OneWayToSource
            };
            // Because the binding runs one way to the source, DefaultColour on the button drives
            // the palette's DefaultColour, and the palette cannot change the button's value
            // through it.
            SetBinding(ColourPaletteButton.DefaultColourProperty, myBinding);

            // Only a button without user Content gets the default 20 by 10 swatch.
            if (Content == null)
            {
                Rectangle colourRectangle = new Rectangle()
                {
                    Height = 10.0,
                    Width = 20.0
                };
                // Fill takes a Brush, so BrushColourConverter bridges the bound Color to it; the
                // swatch then follows every later change of colour.
                myBinding = new Binding("SelectedColour")
                {
                    Source = this,
                    Converter = new BrushColourConverter()
                };
                colourRectangle.SetBinding(Shape.FillProperty, myBinding);
                Content = new Border()
                {
                    BorderBrush = Brushes.White,
                    BorderThickness = new Thickness(1.0),
                    CornerRadius = new CornerRadius(2.0),
                    Background = Brushes.Transparent,
                    Child = colourRectangle,
                    Margin = new Thickness(1.0)
                };
            }

            DropDownContent = _colourPalette;
        }

        private ColourPaletteControl _colourPalette;
    }
}
