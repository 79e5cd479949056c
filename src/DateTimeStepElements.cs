/*
 * Date and time units as bit flags that combine with OR: Hours | Minutes gives 0x000C, and None
 * means no unit.
 */
using System;
using System.Resources;
using System.Windows.Controls;

using BelneLia.Visualisation.Controls.Support;


namespace BelneLia.Visualisation.Controls.Dialogs
{
    [Flags]
    public enum DateTimeStepElements
    {
        None = 0x0000,
        Milliseconds = 0x0001,
        Seconds = 0x0002,
        Minutes = 0x0004,
        Hours = 0x0008,
        Days = 0x0010,
        Months = 0x0020,
        Years = 0x0040,
        Centuries = 0x0080
    }
}
