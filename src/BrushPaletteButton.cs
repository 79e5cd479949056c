/*
 * Drop-down button for choosing a Brush from a FillPaletteControl that it creates and owns.
 * Picking a fill in the palette, or taking the result of the larger FillPaletteDialog, writes
 * SelectedBrush and closes the drop-down. Each change to SelectedBrush is passed back into the
 * palette, so the palette marks the current fill. OnApplyTemplate attaches the palette as the
 * drop-down content and forwards DefaultBrush into it. When no Content was given, it also builds a
 * small swatch bound to SelectedBrush as the button face.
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
    public class BrushPaletteButton : DropDownButton
    {
        /// <summary>
        /// The palette is built here rather than in OnApplyTemplate, so the SelectedBrush callback
        /// can reach it even when the property is set before any template is applied.
        /// </summary>
        public BrushPaletteButton()
        {
            _fillPalette = new FillPaletteControl();
            _fillPalette.SelectionChanged += new EventHandler(_fillPalette_SelectionChanged);
            _fillPalette.MoreColoursClick += new RoutedEventHandler(_fillPalette_MoreColoursClick);
        }

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set
            {
                try
                {
                    SetValue(SelectedBrushProperty, value);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Each change of value runs this callback, which gives the palette the new brush both as
        /// its current fill and as its selection.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(BrushPaletteButton),
            new PropertyMetadata(Brushes.Black, new PropertyChangedCallback(
                    (dependencyClass, e) =>
                    {
                        BrushPaletteButton brushPaletteButton = dependencyClass as BrushPaletteButton;
                        if (brushPaletteButton != null)
                        {
                            brushPaletteButton._fillPalette.CurrentFill = (Brush)e.NewValue;
                            brushPaletteButton._fillPalette.SetSelectedFill((Brush)e.NewValue);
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
            DependencyProperty.Register("DefaultBrush", typeof(Brush), typeof(BrushPaletteButton), null);

        /// <summary>
        /// Opens the modal dialog seeded with the palette's selected and default fills, and the
        /// brush it returns becomes SelectedBrush.
        /// </summary>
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
        /// Both palette paths end here: storing the brush runs the property callback, which updates
        /// the palette, and only then is the drop-down closed.
        /// </summary>
        private void SetSelectedBrush(Brush brush)
        {
            SelectedBrush = brush;
            CloseDropDown();
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            MinHeight = 0.0;

            Binding myBinding;

            myBinding = new Binding("DefaultFill")
            {
                Source = _fillPalette,
                Mode = BindingMode.OneWayToSource
            };
            // OneWayToSource makes the button the sender, so a value given to DefaultBrush flows
            // into the palette's DefaultFill and never the other way.
            SetBinding(BrushPaletteButton.DefaultBrushProperty, myBinding);

            // Content supplied by the user is kept; only an empty button gets the 20 by 10 swatch
            // whose Fill follows SelectedBrush.
            if (Content == null)
            {
                Rectangle colourRectangle = new Rectangle()
                {
                    Height = 10.0,
                    Width = 20.0
                };
                myBinding = new Binding("SelectedBrush")
                {
                    Source = this,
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

            DropDownContent = _fillPalette;
        }

        private FillPaletteControl _fillPalette;
    }
}
