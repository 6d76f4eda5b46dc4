using System;
using System.Globalization;

namespace LanbeLio.Client.Regional
{
	/// <summary>
	/// Internationalization/localization related properties and settings
	/// </summary>
	public static class Cultures
	{
		/// <summary>
		/// Stays null until the setter runs, and the getter throws until then.
		/// </summary>
		private static CultureInfo _systemCulture = null;

		/// <summary>
		/// The default US Culture
		/// </summary>
		public static readonly CultureInfo EnUsCulture = new CultureInfo("en-US");
		/// <summary>
		/// The date/time formats of the US culture.
		/// </summary>
		public static string[] EnUsCultureDateTimeFormats = new string[] { EnUsCulture.DateTimeFormat.ShortDatePattern,
																EnUsCulture.DateTimeFormat.ShortTimePattern,
																EnUsCulture.DateTimeFormat.LongDatePattern,
																EnUsCulture.DateTimeFormat.LongTimePattern,
																EnUsCulture.DateTimeFormat.FullDateTimePattern
															  };
		/// <summary>
		/// The thread current culture to be used.
		/// </summary>
		public static CultureInfo SystemCulture
		{
			get
			{
				if (_systemCulture == null)
					throw new Exception("SystemCulture accessed before it is set.");
				return _systemCulture;
			}
			set
			{
				_systemCulture = value;
				// Rebuilt on every set in the same five-pattern order as the en-US list. It stays
				// null until the culture is first set.
				SystemCultureDateTimeFormats = new string[] { _systemCulture.DateTimeFormat.ShortDatePattern, 
																_systemCulture.DateTimeFormat.ShortTimePattern,
																_systemCulture.DateTimeFormat.LongDatePattern,
																_systemCulture.DateTimeFormat.LongTimePattern,
																_systemCulture.DateTimeFormat.FullDateTimePattern
															  };
			}
		}

		/// <summary>
		/// Date time formats of the current system culture.
		/// </summary>
		public static string[] SystemCultureDateTimeFormats;
	}
}
