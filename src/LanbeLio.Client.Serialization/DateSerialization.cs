using System;
using System.Collections.Generic;

namespace LanbeLio.Client.Serialization
{
	/// <summary>
	/// Extra serialization methods for Dates
	/// </summary>
	public static class DateSerialization
	{
		/// <summary>
		/// Formats a date plus time in a way that can be converted are parsed effectively in Excel
		/// </summary>
		/// <param name="dt">Date representation</param>
		/// <returns>Date string</returns>
		public static string DateTimeString(DateTime dt)
		{
			// Only the exact culture name en-US gets the fixed pattern: short month name,
			// two-digit day, four-digit year, 12-hour time with AM/PM directly after the minutes.
			if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("en-US"))
			{
				return dt.ToString("MMM-dd-yyyy h:mmtt");
			}
			// Other cultures use the culture's default date and time format.
			return dt.ToString();
		}

		/// <summary>
		/// Formats a date in a way that can be converted are parsed effectively in Excel
		/// </summary>
		/// <param name="dt">Date representation</param>
		/// <returns>Date string</returns>
		public static string DateString(DateTime dt)
		{
			if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("en-US"))
			{
				return dt.ToString("MMM-dd-yyyy");
			}
			return dt.ToShortDateString();
		}

		/// <summary>
		/// Formats a time in a way that can be converted are parsed effectively in Excel
		/// </summary>
		/// <param name="dt">Date representation</param>
		/// <returns>Time string</returns>
		public static string TimeString(DateTime dt)
		{
			if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("en-US"))
			{
				return dt.ToString("h:mmtt");
			}
			return dt.ToShortTimeString();
		}

		private static object _lock = new object();

		private static List<DayOfWeek> _weekdays;

		/// <summary>
		/// Gets the week days in an order appropriate for the current regional settings.
		/// </summary>
		public static List<DayOfWeek> WeekDays
		{
			get
			{
				// Built once from the culture of the first calling thread and reused afterwards,
				// even if the culture changes.
				if (_weekdays == null)
				{
					lock (_lock)
					{
						if (_weekdays == null)
						{
							System.Globalization.DateTimeFormatInfo info = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat;
							List<DayOfWeek> weekdays = new List<DayOfWeek>() { info.FirstDayOfWeek };
							int firstDayNum = (int)info.FirstDayOfWeek;
							// Steps forward modulo 7 from the first day. Monday (1) yields 1
							// through 6, then 0, so Sunday comes last.
							for (int nextDayNum = (firstDayNum + 1) % 7; nextDayNum != firstDayNum; nextDayNum = (nextDayNum + 1) % 7)
							{
								weekdays.Add((DayOfWeek)nextDayNum);
							}
							// The barrier ensures the list is complete before other threads can
							// see it through _weekdays.
							System.Threading.Thread.MemoryBarrier();
							_weekdays = weekdays;
						}
					}
				}
				return _weekdays;
			}
		}
	}
}
