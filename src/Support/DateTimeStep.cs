namespace BelneLia.Visualisation.Controls.Support
{
	using System;

	using BelneLia.Visualisation.Controls.Dialogs;

	/// <summary>
	/// A step along a date/time axis: a number of one time unit.
	/// </summary>
	public class DateTimeStep
	{
		private DateTimeStepElements _unit;
		private int _size;

		public DateTimeStep(DateTimeStepElements unit, int size)
		{
			_unit = unit;
			_size = size;
		}

		/// <summary>
		/// The sizes worth trying for a unit, ascending; each lines up well when a time is rounded
		/// down to a multiple of it.
		/// </summary>
		public static int[] StepSizes(DateTimeStepElements unit)
		{
			switch (unit)
			{
				case DateTimeStepElements.Milliseconds:
					return new[] { 1, 2, 5, 10, 20, 25, 50, 100, 200, 250, 500 };
				case DateTimeStepElements.Seconds:
				case DateTimeStepElements.Minutes:
					return new[] { 1, 2, 5, 10, 15, 30 };
				case DateTimeStepElements.Hours:
					return new[] { 1, 2, 3, 6, 12 };
				case DateTimeStepElements.Days:
					return new[] { 1, 2, 7, 14 };
				case DateTimeStepElements.Months:
					return new[] { 1, 2, 3, 6 };
				case DateTimeStepElements.Years:
				case DateTimeStepElements.Centuries:
					return new[] { 1, 2, 5, 10, 20, 50 };
				default:
					return new int[0];
			}
		}

		/// <summary>
		/// The length of the step, taking a month as 30 days and a year as 365 days.
		/// </summary>
		public TimeSpan ApproximateDuration
		{
			get
			{
				switch (_unit)
				{
					case DateTimeStepElements.Milliseconds:
						return TimeSpan.FromMilliseconds(_size);
					case DateTimeStepElements.Seconds:
						return TimeSpan.FromSeconds(_size);
					case DateTimeStepElements.Minutes:
						return TimeSpan.FromMinutes(_size);
					case DateTimeStepElements.Hours:
						return TimeSpan.FromHours(_size);
					case DateTimeStepElements.Days:
						return TimeSpan.FromDays(_size);
					case DateTimeStepElements.Months:
						return TimeSpan.FromDays(30.0 * _size);
					case DateTimeStepElements.Years:
						return TimeSpan.FromDays(365.0 * _size);
					case DateTimeStepElements.Centuries:
						return TimeSpan.FromDays(36500.0 * _size);
					default:
						return TimeSpan.Zero;
				}
			}
		}

		public void Double()
		{
			_size *= 2;
		}

		/// <summary>
		/// Halves the size; a step of one unit becomes half of it in the next finer unit, and one
		/// millisecond stays as it is.
		/// </summary>
		public void Halve()
		{
			if (_size != 1)
			{
				_size /= 2;
			}
			else if (_unit > DateTimeStepElements.Milliseconds)
			{
				// The next finer unit is the next lower bit; half of one unit in it gives, for
				// instance, 50 years for a century and 6 months for a year.
				var finer = new DateTimeStep((DateTimeStepElements)((int)_unit / 2), 1);
				_size = (int)(ApproximateDuration.Ticks / 2 / finer.ApproximateDuration.Ticks);
				_unit = finer._unit;
			}
		}
	}
}
