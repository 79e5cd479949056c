/*
 * Lists the seven weekdays with localized names and a workday flag, and answers whether a date
 * falls on a workday. Create builds Sunday through Saturday, with Saturday and Sunday as
 * non-workdays. Days caches the first list it builds, using the culture current at that first
 * access. IsDateWorkday looks up the date's weekday in the list.
 */
namespace BelneLia.Visualisation.Controls.Dialogs
{
	using System;
	using System.Collections.ObjectModel;
	using System.Globalization;

	public class DayOfTheWeek
	{
		private readonly CultureInfo _cultureInfo;
		private readonly DateTime _baseDate;

		public DayOfWeek DayOfWeek { get; private set; }

		public bool IsWorkday { get; set; }

		private DayOfTheWeek()
		{
		}

		public DayOfTheWeek(DayOfWeek dayOfWeek, CultureInfo cultureInfo, bool isWorkday)
		{
			DayOfWeek = dayOfWeek;
			_cultureInfo = cultureInfo;
			_baseDate = DateTime.Today;
			// Walks forward from today, at most six days, to a date with the wanted weekday.
			// ToString can then format that date with "dddd" in the given culture.
			while (_baseDate.DayOfWeek != DayOfWeek)
			{
				_baseDate = _baseDate.AddDays(1);
			}
			IsWorkday = isWorkday;
		}

		public string Name
		{
			get { return ToString(); }
		}

		public override string ToString()
		{
			return _baseDate.ToString("dddd", _cultureInfo);
		}
	}

	public class DaysOfTheWeek : ObservableCollection<DayOfTheWeek>
	{
		static DaysOfTheWeek _daysOfTheWeek;

		private DaysOfTheWeek()
		{
		}

		public static DaysOfTheWeek Create(CultureInfo cultureInfo)
		{
			var weekDayList = new DaysOfTheWeek
				{
					new DayOfTheWeek(DayOfWeek.Sunday, cultureInfo, false),
					new DayOfTheWeek(DayOfWeek.Monday, cultureInfo, true),
					new DayOfTheWeek(DayOfWeek.Tuesday, cultureInfo, true),
					new DayOfTheWeek(DayOfWeek.Wednesday, cultureInfo, true),
					new DayOfTheWeek(DayOfWeek.Thursday, cultureInfo, true),
					new DayOfTheWeek(DayOfWeek.Friday, cultureInfo, true),
					new DayOfTheWeek(DayOfWeek.Saturday, cultureInfo, false)
				};
			return weekDayList;
		}

		public static DaysOfTheWeek Create()
		{
			return Create(CultureInfo.CurrentCulture);
		}

		public new void Add(DayOfTheWeek item)
		{
			base.Add(item);
		}

		public bool IsDateWorkday(DateTime date)
		{
			foreach (var dayOfTheWeek in this)
			{
				if (dayOfTheWeek.DayOfWeek == date.DayOfWeek)
				{
					return dayOfTheWeek.IsWorkday;
				}
			}
			// Reached only when no item has the date's weekday.
			throw new ArgumentException("Invalid date.", "date");
		}

		public static DaysOfTheWeek Days
		{
			get { return _daysOfTheWeek ?? (_daysOfTheWeek = Create(CultureInfo.CurrentCulture)); }
		}
	}
}
