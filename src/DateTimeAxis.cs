/*
 * Chooses tick positions, labels and step sizes for a date/time axis over a range. RecommendAxis
 * drives the work. IdentifyCommonInformation finds the coarsest unit where the range ends differ,
 * a title for what they share, and a base date for labelling. TryStep lays out aligned ticks for a
 * unit and size, and BuildRecommendationAnnotations labels major ticks by what changed since the
 * previous one. Compare and Match supply the field-by-field equality flags that these choices rest
 * on. All results go into one DateTimeAxisRecommendations object.
 */
namespace BelneLia.Visualisation.Controls.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	using BelneLia.Visualisation.Controls.Support;

	public static class DateTimeAxis
	{
		/// <summary>
		/// Sets one flag for each field that is equal in both values, and compares each field on
		/// its own. For example, 2019-05-01 and 2020-05-03 get Centuries and Months even though the
		/// years differ. Centuries compares Year / 100, so 1999 and 2000 differ.
		/// </summary>
		private static DateTimeStepElements Compare(DateTime left, DateTime right)
		{
			var result = DateTimeStepElements.None;

			if (left.Year / 100 == right.Year / 100)
			{
				result |= DateTimeStepElements.Centuries;
			}

			if (left.Year == right.Year)
			{
				result |= DateTimeStepElements.Years;
			}

			if (left.Month == right.Month)
			{
				result |= DateTimeStepElements.Months;
			}

			if (left.Day == right.Day)
			{
				result |= DateTimeStepElements.Days;
			}

			if (left.Hour == right.Hour)
			{
				result |= DateTimeStepElements.Hours;
			}

			if (left.Minute == right.Minute)
			{
				result |= DateTimeStepElements.Minutes;
			}

			if (left.Second == right.Second)
			{
				result |= DateTimeStepElements.Seconds;
			}

			if (left.Millisecond == right.Millisecond)
			{
				result |= DateTimeStepElements.Milliseconds;
			}

			return result;
		}

		/// <summary>
		/// True only when every flag in test is also set in value. Extra flags in value don't
		/// matter.
		/// </summary>
		private static bool Match(DateTimeStepElements value, DateTimeStepElements test)
		{
			return (value & test) == test;
		}

		/// <param name="range">The provided range to work with.</param>
		/// <param name="pixelWidth">For providing on-screen pixel width.</param>
		/// <summary>
		/// DateTime axis recommendation algorithm.
		/// </summary>
		/// <returns>A recommendation for a date/time axis labelling, in this instance.</returns>
		public static DateTimeAxisRecommendations RecommendAxis(DateTimeRange range, int pixelWidth)
		{
			var recommendation = new DateTimeAxisRecommendations();
			var start = range.Start;
			var end = range.End;
			var steps = DateTimeStepElements.None;
			var minorSteps = DateTimeStepElements.None;
			// Minor step size, where 0 means not chosen yet. The minor search below runs only
			// while it is 0.
			var stepSize = 0;

			// To start with, find the mandatory steps
			DateTime last;
			// Example: 2020-03-05 10:15 to 14:40 share day, month, year and century but not hour.
			// So steps starts as Hours and minorSteps as Minutes.
			IdentifyCommonInformation(ref recommendation, start, end, out last, ref steps, ref minorSteps);

			var possibilities = new List<DateTime>();
			// While one step of the current unit puts at most two ticks in the range, this halves
			// the numeric value of both step kinds, stopping at Milliseconds. For 10:15 to 11:40
			// at Hours, only 11:00 lies inside, so the unit changes.
			while ((TryStep(null, start, end, steps, 1) <= 2) && (steps > DateTimeStepElements.Milliseconds))
			{
				steps = (DateTimeStepElements)((int)steps / 2);
				minorSteps = (DateTimeStepElements)((int)minorSteps / 2);
			}

			var stepSizes = DateTimeStep.StepSizes(steps);
			const double MaxSteps = 10.0;

			// Keeps the first size from StepSizes that puts 2 to 9 ticks in the range, and
			// possibilities then holds those ticks. If no size qualifies, possibilities keeps the
			// ticks of the last size tried.
			foreach (var size in stepSizes)
			{
				TryStep(possibilities, start, end, steps, size);

				// Once a size above 2 is tried, the minor unit becomes the major unit.
				if (size > 2)
				{
					minorSteps = steps;
				}

				if ((possibilities.Count < MaxSteps) && (possibilities.Count > 1))
				{
					// This one will suffice.
					recommendation.MajorTimeStep = new DateTimeStep(steps, size);
					break;
				}
			}

			if (recommendation.MajorTimeStep == null)
			{
				// If we couldn't find any solution (very large range), pick the last step.
				recommendation.MajorTimeStep = new DateTimeStep(steps, 1);
			}

			// The minor unit is never coarser than the major one.
			if (minorSteps > steps)
			{
				minorSteps = steps;
			}

			// No major tick fell inside the range, so the start alone is both the major and the
			// minor tick.
			if (possibilities.Count == 0)
			{
				recommendation.Major = new DateTime[1];
				recommendation.Major[0] = start;
				recommendation.Minor = new DateTime[1];
				recommendation.Minor[0] = start;
			}
			else
			{
				recommendation.Major = possibilities.ToArray();

				var allMinors = new List<DateTime>();
				var minors = new List<DateTime>();

				for (var i = 1; i < possibilities.Count; i++)
				{
					var first = possibilities[i - 1];
					var second = possibilities[i];

					// The minor unit and size are searched only for the first pair of neighbouring
					// majors and reused for later pairs. If no size gives fewer than 10 ticks,
					// stepSize stays 0 and the next pair searches again.
					if (stepSize == 0)
					{
						while ((TryStep(null, first, second, minorSteps, 1) <= 2) && (minorSteps > DateTimeStepElements.Milliseconds))
						{
							minorSteps = (DateTimeStepElements)((int)minorSteps / 2);
						}

						stepSizes = DateTimeStep.StepSizes(minorSteps);
						foreach (var size in stepSizes)
						{
							// TryStep clears allMinors on each call. After this loop it holds the
							// ticks of the chosen size, or of the last size tried.
							if (TryStep(allMinors, first, second, minorSteps, size) < MaxSteps)
							{
								stepSize = size;
								break;
							}
						}
					}
					else
					{
						TryStep(allMinors, first, second, minorSteps, stepSize);
					}

					foreach (var minor in allMinors)
					{
						// Strict bounds leave out the major ticks themselves.
						if ((minor > first) && (minor < second))
						{
							minors.Add(minor);
						}
					}
				}

				// Minor ticks before the first major go in front, and index keeps them in time
				// order.
				if (possibilities[0] > start)
				{
					TryStep(allMinors, start, possibilities[0], minorSteps, stepSize);
					var index = 0;
					foreach (var minor in allMinors)
					{
						if ((minor > start) && (minor < possibilities[0]))
						{
							minors.Insert(index, minor);
							++index;
						}
					}
				}

				if (possibilities[possibilities.Count - 1] < end)
				{
					TryStep(allMinors, possibilities[possibilities.Count - 1], end, minorSteps, stepSize);
					foreach (var minor in allMinors)
					{
						if ((minor > possibilities[possibilities.Count - 1]) && (minor < end))
						{
							minors.Add(minor);
						}
					}
				}

				recommendation.Minor = minors.ToArray();
			}

			// Recommend minor steps
			recommendation.MinorTimeStep = new DateTimeStep(minorSteps, stepSize);

			// Build annotations
			recommendation.Format = BuildRecommendationAnnotations(ref recommendation, last);

			// Recommend drag step
			recommendation.DragStep = new DateTimeStep(minorSteps, stepSize);

			// Only with a known width, the drag step is changed through Double and Halve until, by
			// this estimate, one step spans 1 to 3 pixels, or its duration is 10 ms or less.
			if (pixelWidth > 0)
			{
				while (recommendation.DragStep.ApproximateDuration.TotalMilliseconds > 10)
				{
					// A zero-length range never gets here: it has no pair of major ticks, so its
					// drag step has size 0 and a zero duration.
					var density = pixelWidth / range.Milliseconds * recommendation.DragStep.ApproximateDuration.TotalMilliseconds;
					if (density < 1)
					{
						recommendation.DragStep.Double();
					}
					else if (density > 3)
					{
						recommendation.DragStep.Halve();
					}
					else
					{
						break;
					}
				}
			}

			return recommendation;
		}

		/// <summary>
		/// Labels each major tick by comparing it with the previous label date, starting from last.
		/// It returns a legend format that gains seconds and milliseconds once any tick needs them.
		/// Example: ticks 09:00 and 10:00 on one day, with last at that midnight, give the date
		/// with 09:00 on a second line, then just 10:00, and a legend of the short date pattern
		/// plus HH:mm.
		/// </summary>
		private static string BuildRecommendationAnnotations(ref DateTimeAxisRecommendations recommendation, DateTime last)
		{
			var secondFormat = string.Empty;
			var milliFormat = string.Empty;
			// Build labels for major steps
			recommendation.Annotation = new string[recommendation.Major.Length];
			for (int i = 0; i < recommendation.Major.Length; i++)
			{
				var date = recommendation.Major[i];
				var compare = Compare(last, date);
				// A tick equal to the previous label date leaves last unchanged.
				if (last == date)
				{
					// Don't output anything, this step isn't relevant.
					recommendation.Annotation[i] = string.Empty;
				}
				else
				{
					last = date;
					string formatString;

					// Each of these branches needs all coarser fields equal to the previous
					// tick's. The index check sends the first tick to the date format.
					if ((i > 0) && Match(compare, DateTimeStepElements.Seconds | DateTimeStepElements.Minutes | DateTimeStepElements.Hours
					                                         | DateTimeStepElements.Days | DateTimeStepElements.Months
					                                         | DateTimeStepElements.Years | DateTimeStepElements.Centuries))
					{
						// Display time, exact minutes and milliseconds as HH:mm:ss.fff
						formatString = "{0:HH:mm:ss.fff}";
						milliFormat = ".fff";
						secondFormat = ":ss";
					}
					else if ((i > 0) && Match(compare, DateTimeStepElements.Minutes | DateTimeStepElements.Hours | DateTimeStepElements.Days
					                                         | DateTimeStepElements.Months | DateTimeStepElements.Years
					                                         | DateTimeStepElements.Centuries))
					{
						// Display time, exact hours an minutes as HH:mm:ss
						formatString = "{0:HH:mm:ss}";
						milliFormat = ".fff";
						secondFormat = ":ss";
					}
					else if ((i > 0) && Match(compare, DateTimeStepElements.Hours | DateTimeStepElements.Days | DateTimeStepElements.Months
					                                         | DateTimeStepElements.Years | DateTimeStepElements.Centuries))
					{
						// Display time, exact days and hours as HH:mm
						formatString = "{0:HH:mm}";
						secondFormat = ":ss";
					}
					else if ((i > 0) && Match(compare, DateTimeStepElements.Days | DateTimeStepElements.Months | DateTimeStepElements.Years | DateTimeStepElements.Centuries))
					{
						// Display time, exact days and hours as HH:mm
						formatString = "{0:HH:mm}";
					}
					else
					{
						// Show shortdate hh:mm
						formatString = "{0:d}";
						// The time line is added when the tick isn't at midnight, or, from the
						// third tick on, when its minute or hour differs from the previous one.
						if (((i > 1) && (!Match(compare, DateTimeStepElements.Minutes | DateTimeStepElements.Hours))) || ((date.Hour != 0) || (date.Minute != 0)))
						{ 
							// Add hh:mm
							formatString += "\n{0:HH:mm}";
						}
					}

					recommendation.Annotation[i] = string.Format(CultureInfo.CurrentCulture, formatString, date);
				}
			}

			// Build legend format string
			return DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " HH:mm" + secondFormat + milliFormat;
		}

		/// <summary>
		/// Checks shared fields from finest to coarsest to find the coarsest unit where left and
		/// right differ. The major step becomes that unit and the minor step the next finer one.
		/// last is left truncated to the shared period, which CommonTitle shows as a date and time,
		/// a date, or a year. When even the centuries differ, the title is empty.
		/// </summary>
		private static void IdentifyCommonInformation(ref DateTimeAxisRecommendations recommendation, DateTime left, DateTime right, out DateTime last, ref DateTimeStepElements majorStep, ref DateTimeStepElements minorStep)
		{
			var compare = Compare(left, right);
			if (Match(compare, DateTimeStepElements.Minutes | DateTimeStepElements.Hours | DateTimeStepElements.Days | DateTimeStepElements.Months | DateTimeStepElements.Years | DateTimeStepElements.Centuries))
			{
				last = new DateTime(left.Year, left.Month, left.Day, left.Hour, left.Minute, 0);
				majorStep = DateTimeStepElements.Seconds;
				minorStep = DateTimeStepElements.Milliseconds;
				recommendation.CommonTitle = last.ToString("g", CultureInfo.CurrentCulture);
			}
			else if (Match(compare, DateTimeStepElements.Hours | DateTimeStepElements.Days | DateTimeStepElements.Months | DateTimeStepElements.Years | DateTimeStepElements.Centuries))
			{
				last = new DateTime(left.Year, left.Month, left.Day, left.Hour, 0, 0);
				majorStep = DateTimeStepElements.Minutes;
				minorStep = DateTimeStepElements.Seconds;
				recommendation.CommonTitle = last.ToString("g", CultureInfo.CurrentCulture);
			}
			else if (Match(compare, DateTimeStepElements.Days | DateTimeStepElements.Months | DateTimeStepElements.Years | DateTimeStepElements.Centuries))
			{
				last = new DateTime(left.Year, left.Month, left.Day, 0, 0, 0);
				majorStep = DateTimeStepElements.Hours;
				minorStep = DateTimeStepElements.Minutes;
				recommendation.CommonTitle = last.ToString("d", CultureInfo.CurrentCulture);
			}
			else if (Match(compare, DateTimeStepElements.Months | DateTimeStepElements.Years | DateTimeStepElements.Centuries))
			{
				last = new DateTime(left.Year, left.Month, 1, 0, 0, 0);
				majorStep = DateTimeStepElements.Days;
				minorStep = DateTimeStepElements.Hours;
				recommendation.CommonTitle = last.ToString("d", CultureInfo.CurrentCulture);
			}
			else if (Match(compare, DateTimeStepElements.Years | DateTimeStepElements.Centuries))
			{
				last = new DateTime(left.Year, 1, 1, 0, 0, 0);
				majorStep = DateTimeStepElements.Months;
				minorStep = DateTimeStepElements.Days;
				recommendation.CommonTitle = last.ToString("yyyy", CultureInfo.CurrentCulture);
			}
			else if (Match(compare, DateTimeStepElements.Centuries))
			{
				last = new DateTime(100 * (left.Year / 100), 1, 1, 0, 0, 0);
				majorStep = DateTimeStepElements.Years;
				minorStep = DateTimeStepElements.Months;
				recommendation.CommonTitle = last.ToString("yyyy", CultureInfo.CurrentCulture);
			}
			else
			{
				last = new DateTime(left.Year, left.Month, left.Day, left.Hour, 0, 0);
				majorStep = DateTimeStepElements.Centuries;
				minorStep = DateTimeStepElements.Years;
				recommendation.CommonTitle = string.Empty;
			}
		}

		/// <summary>
		/// Clears steps when it isn't null, then counts the ticks in [start, end] and adds them to
		/// it. The first candidate is start rounded down to a multiple of amount, with finer fields
		/// zeroed. Months and days are 1-based, so month 8 with amount 3 gives ((8 - 1) / 3) * 3 +
		/// 1 = 7. Candidates before start are skipped. With position None, 0 is returned.
		/// </summary>
		private static int TryStep(List<DateTime> steps, DateTime start, DateTime end, DateTimeStepElements position, int amount)
		{
			var year = start.Year;
			var month = start.Month;
			var day = start.Day;
			var hour = start.Hour;
			var minute = start.Minute;
			var second = start.Second;
			var milli = start.Millisecond;
			var n = 0;

			if (steps != null)
			{
				steps.Clear();
			}

			switch (position)
			{
				case DateTimeStepElements.Centuries:
				case DateTimeStepElements.Years:
					if (position == DateTimeStepElements.Centuries)
					{
						// A century is a 100-year step, so 2020 aligns to 2000. Math.Max keeps the
						// year at least 1, the smallest DateTime year.
						amount *= 100;
					}

					year = Math.Max(1, (year / amount) * amount);
					month = day = 1;
					hour = minute = second = milli = 0;
					break;

				case DateTimeStepElements.Months:
					month = ((month - 1) / amount) * amount + 1;
					day = 1;
					hour = minute = second = milli = 0;
					break;

				case DateTimeStepElements.Days:
					day = ((day - 1) / amount) * amount + 1;
					hour = minute = second = milli = 0;
					break;

				case DateTimeStepElements.Hours:
					hour = (hour / amount) * amount;
					minute = second = milli = 0;
					break;

				case DateTimeStepElements.Minutes:
					minute = (minute / amount) * amount;
					second = milli = 0;
					break;

				case DateTimeStepElements.Seconds:
					second = (second / amount) * amount;
					milli = 0;
					break;

				case DateTimeStepElements.Milliseconds:
					// An amount of 0 is treated as 1, so neither the division nor the stepping
					// uses a zero step.
					if (amount == 0)
					{
						amount = 1;
					}

					milli = (milli / amount) * amount;
					break;
			}

			var next = new DateTime(year, month, day, hour, minute, second, milli);
			while (position != DateTimeStepElements.None)
			{
				if (next > end)
				{
					break;
				}

				if (next >= start)
				{
					++n;

					if (steps != null)
					{
						steps.Add(next);
					}
				}

				switch (position)
				{
					case DateTimeStepElements.Years:
					case DateTimeStepElements.Centuries:
						next = next.AddYears(amount);
						break;
					case DateTimeStepElements.Months:
						next = next.AddMonths(amount);
						break;
					case DateTimeStepElements.Days:
						next = next.AddDays(amount);
						break;
					case DateTimeStepElements.Hours:
						next = next.AddHours(amount);
						break;
					case DateTimeStepElements.Minutes:
						next = next.AddMinutes(amount);
						break;
					case DateTimeStepElements.Seconds:
						next = next.AddSeconds(amount);
						break;
					case DateTimeStepElements.Milliseconds:
						next = next.AddMilliseconds(amount);
						break;
				}
			}

			return n;
		}
	}
}
