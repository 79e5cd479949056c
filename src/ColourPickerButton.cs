/*
 * Split button that pairs a caption area with a Color chosen from a ColourPaletteControl that it
 * creates and owns. A palette pick, or the colour returned by ColourPaletteDialog, becomes
 * SelectedColour. The drop-down then closes and OnClick runs, so choosing a colour also counts as
 * pressing the button. OnApplyTemplate swaps Content for a stack of ButtonContent over a thin
 * strip painted in SelectedColour, sets the palette as drop-down content and copies the current
 * colour into it. DefaultColour is pushed one way into the palette's default colour.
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
    /// <summary>
    /// Child content written in XAML lands in ButtonContent, since OnApplyTemplate replaces Content
    /// with a panel that presents ButtonContent.
    /// </summary>
    [ContentProperty("ButtonContent")]
    public class ColourPickerButton : SplitButton
    {
        public ColourPickerButton()
        {
            _colourPalette = new ColourPaletteControl();
            _colourPalette.SelectionChanged += new EventHandler(_colourPalette_SelectionChanged);
            _colourPalette.MoreColoursClick += new RoutedEventHandler(_colourPalette_MoreColoursClick);
        }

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
        /// The colour is stored before OnClick, so the palette is already re-synced and click
        /// handlers see the new SelectedColour.
        /// </summary>
        private void SetSelectedColour(Color colour)
        {
            SelectedColour = colour;
            CloseDropDown();
            OnClick();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Binding myBinding;

            myBinding = new Binding("DefaultColour")
            {
                Source = _colourPalette,
                Mode = BindingMode.OneWayToSource
            };
            SetBinding(DefaultColourProperty, myBinding);

            _content = new StackPanel();

            // NaN height and width let the border take its content's size, centred at the top of
            // the stack.
            Border border = new Border()
            {
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Center,
                Height = Double.NaN,
                Width = Double.NaN,
                BorderThickness = new Thickness(0.0),
                Child = new ContentPresenter()
            };
            // Binding through ObjectUIElementConverter keeps the presenter in step with
            // ButtonContent after the template is applied.
            myBinding = new Binding("ButtonContent")
            {
                Source = this,
                Mode = BindingMode.OneWay,
                Converter = new ObjectUIElementConverter()
            };
            (border.Child as ContentPresenter).SetBinding(ContentPresenter.ContentProperty, myBinding);
            _content.Children.Add(border);
            // Colour strip below the caption: 4 high, as wide as the panel with a floor of 15, and
            // 1 of space above and below.
            Rectangle colourLine = new Rectangle()
            {
                Height = 4.0,
                Width = Double.NaN,
                MinWidth = 15.0,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0.0, 1, 0.0, 1)
            };
            // BrushColourConverter bridges the Color value to the Brush-typed Fill.
            myBinding = new Binding("SelectedColour")
            {
                Mode = BindingMode.OneWay,
                Source = this,
                Converter = new BrushColourConverter()
            };
            colourLine.SetBinding(Shape.FillProperty, myBinding);
            _content.Children.Add(colourLine);

            DropDownContent = _colourPalette;
            Content = _content;

            // A SelectedColour never changed from its default Black has not run the property
            // callback, so the palette is synced here.
            _colourPalette.CurrentColour = SelectedColour;
            _colourPalette.SetSelectedColour(SelectedColour);
        }

        public Color SelectedColour
        {
            get { return (Color)GetValue(SelectedColourProperty); }
            set { SetValue(SelectedColourProperty, value); }
        }

        public static readonly DependencyProperty SelectedColourProperty =
            DependencyProperty.Register("SelectedColour", typeof(Color), typeof(ColourPickerButton),
            new PropertyMetadata(Colors.Black, new PropertyChangedCallback(
                    (dependencyClass, e) =>
                    {
                        ColourPickerButton colourPickerButton = dependencyClass as ColourPickerButton;
                        if (colourPickerButton != null)
                        {
                            colourPickerButton._colourPalette.CurrentColour = (Color)e.NewValue;
                            colourPickerButton._colourPalette.SetSelectedColour((Color)e.NewValue);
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

        public static readonly DependencyProperty DefaultColourProperty =
            DependencyProperty.Register("DefaultColour", typeof(Color), typeof(ColourPickerButton),
            new PropertyMetadata(Colors.Transparent));

        public object ButtonContent
        {
            get { return GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }

        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(object), typeof(ColourPickerButton), null);

        private StackPanel _content;
        private ColourPaletteControl _colourPalette;
    }
}
