/*
 * Enumerates four palette categories, numbered 0 to 3 in declaration order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace BelneLia.Visualisation.Controls.Dialogs
{
    public enum PaletteCategory
    {
        Standard,
        Custom,
        Current,
        Default
    }
}
