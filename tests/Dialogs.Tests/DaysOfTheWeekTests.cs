/*
 * Tests of DaysOfTheWeek.Create and IsDateWorkday. Monday to Friday are workdays by default,
 * entries are named in the culture given, and changing an entry's IsWorkday changes the answer for
 * dates on that day.
 */
using System;
using System.Globalization;
using System.Linq;
using BelneLia.Visualisation.Controls.Dialogs;
using Xunit;

namespace Dialogs.Tests
{
    public class DaysOfTheWeekTests
    {
        /// <summary>
        /// 14 December 2026 is a Monday, so AddDays(i) for i from 0 to 6 walks Monday to Sunday.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2026, 12, 14);

        [Fact]
        public void MondayToFridayAreWorkdays()
        {
            var days = DaysOfTheWeek.Create(CultureInfo.InvariantCulture);

            // i < 5 expects true for Monday to Friday only.
            for (var i = 0; i < 7; i++)
            {
                Assert.Equal(i < 5, days.IsDateWorkday(Monday.AddDays(i)));
            }
        }

        [Fact]
        public void NamesTheDaysInTheCultureGiven()
        {
            var days = DaysOfTheWeek.Create(new CultureInfo("fr-FR"));

            Assert.Equal("lundi", days.Single(day => day.DayOfWeek == DayOfWeek.Monday).Name);
        }

        [Fact]
        public void IsDateWorkdayFollowsAChangedEntry()
        {
            var days = DaysOfTheWeek.Create(CultureInfo.InvariantCulture);

            // Single throws unless exactly one entry is for Saturday.
            days.Single(day => day.DayOfWeek == DayOfWeek.Saturday).IsWorkday = true;

            Assert.True(days.IsDateWorkday(Monday.AddDays(5)));
        }
    }
}
