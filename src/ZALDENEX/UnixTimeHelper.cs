using System;

namespace ZALDENEX
{
	/// <summary>
	/// Server times. The server counts unix seconds and shows times in Japan time (UTC+9); master
	/// tables may instead hold a date as the decimal digits yyyyMMddHHmmss in a BIGINT(20) column.
	/// </summary>
	public static class UnixTimeHelper
	{
		private static readonly DateTime UNIX_EPOCH = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified );
		private const double JST_OFFSET_HOURS = 9.0;

		/// <summary>
		/// Japan wall-clock time of a unix time, whatever the device's time zone.
		/// </summary>
		public static DateTime GetDateTimeJST( ulong unixTime )
		{
			return UNIX_EPOCH.AddSeconds( unixTime ).AddHours( JST_OFFSET_HOURS );
		}

		/// <summary>
		/// Example: 20140301120000 gives 2014-03-01 12:00:00.
		/// </summary>
		public static DateTime GetDateTimeBigInt20Decimal( ulong value )
		{
			return new DateTime( (int)( value / 10000000000UL ), (int)( value / 100000000UL % 100 ), (int)( value / 1000000UL % 100 ),
				(int)( value / 10000UL % 100 ), (int)( value / 100UL % 100 ), (int)( value % 100 ) );
		}
	}
}
