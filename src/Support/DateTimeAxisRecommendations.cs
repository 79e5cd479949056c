namespace BelneLia.Visualisation.Controls.Support
{
	using System;

	/// <summary>
	/// The ticks, labels and steps that DateTimeAxis.RecommendAxis recommends for a range.
	/// </summary>
	public struct DateTimeAxisRecommendations
	{
		public DateTime[] Major { get; set; }

		public DateTime[] Minor { get; set; }

		/// <summary>
		/// One label for each major tick.
		/// </summary>
		public string[] Annotation { get; set; }

		/// <summary>
		/// The format of a full date and time on this axis.
		/// </summary>
		public string Format { get; set; }

		/// <summary>
		/// The part of the date that every tick shares, shown once for the whole axis.
		/// </summary>
		public string CommonTitle { get; set; }

		public DateTimeStep MajorTimeStep { get; set; }

		public DateTimeStep MinorTimeStep { get; set; }

		/// <summary>
		/// The step a drag on the axis moves by.
		/// </summary>
		public DateTimeStep DragStep { get; set; }
	}
}
