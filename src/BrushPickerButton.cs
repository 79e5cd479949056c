/*
 * Split button that pairs a caption area with a brush chosen from a FillPaletteControl that it
 * creates and owns. Either the palette's selection or the result of FillPaletteDialog becomes
 * SelectedBrush. The drop-down then closes and OnClick runs, so a choice also acts as a press of
 * the button. OnApplyTemplate replaces Content with a stack of the user's ButtonContent above a
 * thin strip filled with SelectedBrush, attaches the palette as drop-down content and copies the
 * current brush into it. DefaultBrush is forwarded one way into the palette's default fill.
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
    /// XAML child content is routed to ButtonContent because OnApplyTemplate overwrites Content
    /// with its own panel, which shows ButtonContent inside it.
    /// </summary>
    [ContentProperty("ButtonContent")]
    public class BrushPickerButton : SplitButton
    {
        public BrushPickerButton()
        {
            _fillPalette = new FillPaletteControl();
            _fillPalette.SelectionChanged += new EventHandler(_fillPalette_SelectionChanged);
            _fillPalette.MoreColoursClick += new RoutedEventHandler(_fillPalette_MoreColoursClick);
        }

        private void _fillPalette_MoreColoursClick(object sender, RoutedEventArgs e)
        {
            SetSelectedBrush(FillPaletteDialog.ShowDialog(Window.GetWindow(this),
                _fillPalette.SelectedFill, _fillPalette.DefaultFill, true));
        }

        private void _fillPalette_SelectionChanged(object sender, EventArgs e)
        {
            SetSelectedBrush(_fillPalette.SelectedFill);
        }

        /// <summary>
        /// The brush is stored first, so its callback has already updated the palette, and any
        /// handler reached through OnClick reads the new SelectedBrush.
        /// </summary>
        private void SetSelectedBrush(Brush brush)
        {
            SelectedBrush = brush;
            CloseDropDown();
            OnClick();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Binding myBinding;

            myBinding = new Binding("DefaultFill")
            {
                Source = _fillPalette,
                Mode = BindingMode.OneWayToSource
            };
            SetBinding(DefaultBrushProperty, myBinding);

            _content = new StackPanel();

            // A NaN width and height leave the border sized by its content; it sits centred at the
            // top of the stack.
            Border border = new Border()
            {
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Center,
                Height = Double.NaN,
                Width = Double.NaN,
                BorderThickness = new Thickness(0.0),
                Child = new ContentPresenter()
            };
            // The presenter stays bound to ButtonContent through ObjectUIElementConverter, so
            // content changed after the template is applied still shows.
            myBinding = new Binding("ButtonContent")
            {
                Source = this,
                Mode = BindingMode.OneWay,
                Converter = new ObjectUIElementConverter()
            };
            (border.Child as ContentPresenter).SetBinding(ContentPresenter.ContentProperty, myBinding);
            _content.Children.Add(border);
            // This is the strip under the caption: 4 high, stretched to the panel's width but
            // never under 15, with a gap of 1 above and below.
            Rectangle colourLine = new Rectangle()
            {
                Height = 4.0,
                Width = Double.NaN,
                MinWidth = 15.0,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0.0, 1, 0.0, 1)
            };
            myBinding = new Binding("SelectedBrush")
            {
                Mode = BindingMode.OneWay,
                Source = this,
            };
            colourLine.SetBinding(Shape.FillProperty, myBinding);
            _content.Children.Add(colourLine);

            DropDownContent = _fillPalette;
            Content = _content;

            // A SelectedBrush still at its default Black has never passed through the property
            // callback, so the palette is brought in line with it here.
            _fillPalette.CurrentFill = SelectedBrush;
            _fillPalette.SetSelectedFill(SelectedBrush);
        }

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        /// <summary>
        /// Every new value is handed to the palette as both its current fill and its selected fill.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(BrushPickerButton),
            new PropertyMetadata(Brushes.Black, new PropertyChangedCallback(
                    (dependencyClass, e) =>
                    {
                        BrushPickerButton brushPickerButton = dependencyClass as BrushPickerButton;
                        if (brushPickerButton != null)
                        {
                            brushPickerButton._fillPalette.CurrentFill = (Brush)e.NewValue;
                            brushPickerButton._fillPalette.SetSelectedFill((Brush)e.NewValue);
                        }
                    }
                )
            )
        );

        public Brush DefaultBrush
        {
            get { return (Brush)GetValue(DefaultBrushProperty); }
            set { SetValue(DefaultBrushProperty, value); }
        }

        public static readonly DependencyProperty DefaultBrushProperty =
            DependencyProperty.Register("DefaultBrush", typeof(Brush), typeof(BrushPickerButton), null);

        public object ButtonContent
        {
            get { return GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }

        public static DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(object), typeof(BrushPickerButton), null);

        private StackPanel _content;
        private FillPaletteControl _fillPalette;
    }
}
