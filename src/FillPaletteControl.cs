/*
 * Builds a palette of toggle swatches in four titled categories, Default, Standard, Custom and
 * Current, each a wrap panel kept in _categories; Standard is filled once with twenty solid
 * colours. SelectedFill is the single selection state. A swatch click sets it and raises
 * SelectionChanged, while SetSelectedFill sets it silently. After either, MarkSelected checks
 * every swatch whose fill matches, so one fill can be checked in several categories. Setting
 * DefaultFill or CurrentFill replaces that category's lone swatch. The "More colours…" button only
 * forwards its click as MoreColoursClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    /// <summary>
    /// Swatches of fills grouped by PaletteCategory, above a "More colours…" button. Clicking a
    /// swatch selects its fill and raises SelectionChanged.
    /// </summary>
    public class FillPaletteControl : UserControl
    {
        /// <summary>
        /// Twenty colours, which fill two rows of ten at the panel width.
        /// </summary>
        private static readonly Color[] StandardColours =
        {
            Colors.Black, Colors.DimGray, Colors.Gray, Colors.Silver, Colors.White,
            Colors.Maroon, Colors.Red, Colors.Orange, Colors.Yellow, Colors.Lime,
            Colors.Green, Colors.Teal, Colors.Cyan, Colors.Blue, Colors.Navy,
            Colors.Purple, Colors.Magenta, Colors.Pink, Colors.Brown, Colors.Olive
        };

        public FillPaletteControl()
        {
            StackPanel panel = new StackPanel() { Margin = new Thickness(2.0) };
            // The array fixes the top-to-bottom order and is the whole key set of _categories,
            // which ShowOnly and AddSwatch index without checking; each title is the enum name.
            foreach (PaletteCategory category in new[] { PaletteCategory.Default, PaletteCategory.Standard, PaletteCategory.Custom, PaletteCategory.Current })
            {
                // Ten swatches of 16 (12 and a margin and border of 1 on each side) to a row.
                WrapPanel swatches = new WrapPanel() { Width = 160.0 };
                _categories.Add(category, swatches);
                panel.Children.Add(new TextBlock() { Text = category.ToString(), Margin = new Thickness(0.0, 2.0, 0.0, 0.0) });
                panel.Children.Add(swatches);
            }
            foreach (Color colour in StandardColours)
            {
                AddSwatch(PaletteCategory.Standard, new SolidColorBrush(colour));
            }

            Button moreColours = new Button() { Content = "More colours…", Margin = new Thickness(0.0, 4.0, 0.0, 0.0) };
            // The button's routed event args are passed on, which is why MoreColoursClick is a
            // RoutedEventHandler.
            moreColours.Click += (sender, e) =>
            {
                if (MoreColoursClick != null)
                {
                    MoreColoursClick(this, e);
                }
            };
            panel.Children.Add(moreColours);
            Content = panel;
        }

        public event EventHandler SelectionChanged;

        public event RoutedEventHandler MoreColoursClick;

        /// <summary>
        /// Change it only through SetSelectedFill or a swatch click, since both follow up with
        /// MarkSelected to keep the checks in step.
        /// </summary>
        public Brush SelectedFill { get; private set; }

        public Brush CurrentFill
        {
            get { return _currentFill; }
            set
            {
                _currentFill = value;
                // ShowOnly ends with MarkSelected, so the new Current swatch is checked at once if
                // it matches SelectedFill.
                ShowOnly(PaletteCategory.Current, value);
            }
        }

        public Brush DefaultFill
        {
            get { return _defaultFill; }
            set
            {
                _defaultFill = value;
                ShowOnly(PaletteCategory.Default, value);
            }
        }

        /// <summary>
        /// Marks the swatches holding fill as selected, first adding it to Custom when no Default,
        /// Standard or Custom swatch holds it. Raises nothing; a null fill marks no swatch.
        /// </summary>
        public void SetSelectedFill(Brush fill)
        {
            SelectedFill = fill;
            // Current is left out, so a fill shown only as Current still gets a Custom swatch. For
            // example, a new brush of Colors.Red matches the Standard red by colour and adds
            // nothing, while an unlisted colour adds one Custom swatch per first use. A null fill
            // matches nothing, because every Tag is non-null.
            bool held = _categories.Where(category => category.Key != PaletteCategory.Current)
                .SelectMany(category => category.Value.Children.Cast<ToggleButton>())
                .Any(swatch => SameFill((Brush)swatch.Tag, fill));
            if (fill != null && !held)
            {
                AddSwatch(PaletteCategory.Custom, fill);
            }
            MarkSelected();
        }

        /// <summary>
        /// The colour of a solid fill; any other fill, or none, gives Transparent.
        /// </summary>
        internal static Color ColourOf(Brush fill)
        {
            SolidColorBrush solid = fill as SolidColorBrush;
            // A gradient or image brush, like null, gives Transparent.
            return solid != null ? solid.Color : Colors.Transparent;
        }

        /// <summary>
        /// Solid fills match by colour, so a brush made anew matches the swatch of its colour.
        /// </summary>
        private static bool SameFill(Brush left, Brush right)
        {
            SolidColorBrush leftSolid = left as SolidColorBrush;
            SolidColorBrush rightSolid = right as SolidColorBrush;
            // Reference equality comes first, so non-solid brushes match only as the same object;
            // two gradient brushes with equal stops do not match.
            return left == right || (leftSolid != null && rightSolid != null && leftSolid.Color == rightSolid.Color);
        }

        private void ShowOnly(PaletteCategory category, Brush fill)
        {
            // Clearing before adding keeps the category at no more than one swatch; a null fill
            // leaves it empty.
            _categories[category].Children.Clear();
            if (fill != null)
            {
                AddSwatch(category, fill);
            }
            MarkSelected();
        }

        private void AddSwatch(PaletteCategory category, Brush fill)
        {
            // Tag keeps the fill for SameFill lookups. ToolTip calls fill.ToString(), so fill must
            // not be null here.
            ToggleButton swatch = new ToggleButton()
            {
                Tag = fill,
                ToolTip = fill.ToString(),
                Margin = new Thickness(1.0),
                Padding = new Thickness(0.0),
                Content = new Rectangle() { Width = 12.0, Height = 12.0, Fill = fill }
            };
            // The captured fill is the same object as Tag, so SelectedFill becomes that exact
            // brush. MarkSelected runs before the event, so handlers see updated checks. It also
            // undoes the ToggleButton's own toggle, so a second click leaves a selected swatch
            // checked.
            swatch.Click += (sender, e) =>
            {
                SelectedFill = fill;
                MarkSelected();
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, EventArgs.Empty);
                }
            };
            _categories[category].Children.Add(swatch);
        }

        private void MarkSelected()
        {
            // Every category is walked, so a colour in both Standard and Current is checked in
            // both.
            foreach (WrapPanel swatches in _categories.Values)
            {
                foreach (ToggleButton swatch in swatches.Children)
                {
                    swatch.IsChecked = SameFill((Brush)swatch.Tag, SelectedFill);
                }
            }
        }

        private readonly Dictionary<PaletteCategory, WrapPanel> _categories = new Dictionary<PaletteCategory, WrapPanel>();
        private Brush _currentFill;
        private Brush _defaultFill;
    }
}
