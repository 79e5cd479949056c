/*
 * xUnit tests of DateTimeAxis.RecommendAxis, each building a DateTimeRange from invariant-culture
 * text plus a pixel width. Major ticks must number 2 to 9, be sorted and distinct, and lie within
 * the range. Minor ticks must lie strictly inside it and never on a major tick. The common title
 * must be the shared part of the start. The drag step must span one to three pixels, and a
 * zero-length range must give the start as its only tick.
 */
using System;
using System.Globalization;
using System.Linq;
using BelneLia.Visualisation.Controls.Dialogs;
using BelneLia.Visualisation.Controls.Support;
using Xunit;

namespace Dialogs.Tests
{
    public class DateTimeAxisTests
    {
        /// <summary>
        /// Input parses with the invariant culture on any machine, while expected labels are
        /// formatted with CurrentCulture for comparison with the axis output.
        /// </summary>
        private static DateTime Parse(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void RecommendsOrderedTicksAndADateTitleForHoursWithinOneDay()
        {
            var start = Parse("2026-12-14 09:20");
            var end = Parse("2026-12-14 15:40");

            var axis = DateTimeAxis.RecommendAxis(new DateTimeRange(start, end), 600);

            Assert.InRange(axis.Major.Length, 2, 9);
            // Comparing with a sorted, distinct copy asserts both order and the absence of
            // duplicates at once.
            Assert.Equal(axis.Major.OrderBy(tick => tick).Distinct(), axis.Major);
            Assert.All(axis.Major, tick => Assert.InRange(tick, start, end));
            Assert.NotEmpty(axis.Minor);
            Assert.Equal(axis.Minor.OrderBy(tick => tick).Distinct(), axis.Minor);
            Assert.All(axis.Minor, tick => Assert.True(tick > start && tick < end && !axis.Major.Contains(tick)));
            // Only the first annotation must begin with the short date of its tick.
            Assert.StartsWith(axis.Major[0].ToString("d", CultureInfo.CurrentCulture), axis.Annotation[0]);
            Assert.Equal(start.ToString("d", CultureInfo.CurrentCulture), axis.CommonTitle);
        }

        /// <summary>
        /// One range for each branch of the common part: the title is the start truncated to that
        /// part, or empty across a century.
        /// </summary>
        [Theory]
        [InlineData("2026-12-14 10:15:10", "2026-12-14 10:15:50", "2026-12-14 10:15", "g")]
        [InlineData("2026-12-14 10:15", "2026-12-14 10:45", "2026-12-14 10:00", "g")]
        [InlineData("2026-12-03 09:20", "2026-12-20 15:40", "2026-12-01", "d")]
        [InlineData("2026-02-03 09:20", "2026-11-20 15:40", "2026-01-01", "yyyy")]
        [InlineData("2003-02-03 09:20", "2026-11-20 15:40", "2000-01-01", "yyyy")]
        [InlineData("1950-02-03 09:20", "2026-11-20 15:40", null, null)]
        public void TitlesTheCommonPartOfTheRange(string start, string end, string common, string format)
        {
            var axis = DateTimeAxis.RecommendAxis(new DateTimeRange(Parse(start), Parse(end)), 600);

            var title = common == null ? string.Empty : Parse(common).ToString(format, CultureInfo.CurrentCulture);
            Assert.Equal(title, axis.CommonTitle);
            Assert.InRange(axis.Major.Length, 2, 9);
        }

        /// <summary>
        /// The minor step is halved (10 to 1 minute), doubled, and halved into a finer unit (1 second
        /// to 125 milliseconds).
        /// </summary>
        [Theory]
        [InlineData("2026-12-14 09:20", "2026-12-14 15:40", 600)]
        [InlineData("2026-12-14 09:20", "2026-12-14 15:40", 10)]
        [InlineData("2026-12-14 10:15:10", "2026-12-14 10:15:50", 600)]
        public void FitsTheDragStepToOneToThreePixels(string start, string end, int pixelWidth)
        {
            var range = new DateTimeRange(Parse(start), Parse(end));

            var axis = DateTimeAxis.RecommendAxis(range, pixelWidth);

            // Pixels per millisecond times the step in milliseconds gives the step's width in
            // pixels. For example, 600 pixels over 6 h 20 min (22,800,000 ms) is about 0.0000263
            // px/ms, so a 1-minute step of 60,000 ms spans about 1.58 px.
            Assert.InRange(pixelWidth / range.Milliseconds * axis.DragStep.ApproximateDuration.TotalMilliseconds, 1.0, 3.0);
        }

        [Fact]
        public void LeavesTheDragStepAsTheMinorStepWithoutAPixelWidth()
        {
            var range = new DateTimeRange(Parse("2026-12-14 09:20"), Parse("2026-12-14 15:40"));

            // A width of 0 gives zero pixels per millisecond, so no step could reach one pixel;
            // the drag step is expected to stay the minor step.
            var axis = DateTimeAxis.RecommendAxis(range, 0);

            Assert.Equal(axis.MinorTimeStep.ApproximateDuration, axis.DragStep.ApproximateDuration);
        }

        [Fact]
        public void GivesTheStartAsTheOnlyTickOfAZeroLengthRange()
        {
            // The start has a fractional millisecond part, so the single tick must be the exact
            // start, not a value rounded to a step.
            var start = Parse("2026-12-14 10:15:00.123");

            var axis = DateTimeAxis.RecommendAxis(new DateTimeRange(start, start), 600);

            Assert.Equal(new[] { start }, axis.Major);
            Assert.Equal(new[] { start }, axis.Minor);
        }
    }
}
