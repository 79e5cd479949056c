namespace BelneLia.Visualisation.Controls.Support
{
	using System;

	/// <summary>
	/// The span of a date/time axis, from Start to End.
	/// </summary>
	public class DateTimeRange
	{
		public DateTimeRange(DateTime start, DateTime end)
		{
			Start = start;
			End = end;
		}

		public DateTime Start { get; private set; }

		public DateTime End { get; private set; }

		/// <summary>
		/// The length of the range in milliseconds; zero when Start equals End.
		/// </summary>
		public double Milliseconds
		{
			get { return (End - Start).TotalMilliseconds; }
		}
	}
}
