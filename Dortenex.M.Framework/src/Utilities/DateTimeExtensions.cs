/*
 * Converts UTC DateTime values to and from numeric timestamps, and tests whether a moment is older
 * than a given span. A timestamp is either .NET ticks since year one scaled by a precision, or an
 * offset from the Unix epoch. ToTicks gives the number of 100-nanosecond ticks in one precision
 * unit. Encoding divides by that factor, and decoding multiplies by it under checked arithmetic.
 * Unix conversions refuse TimePrecission.Max, while .NET timestamps use it by default.
 */
namespace Dortenex.M.Framework.Utilities
{
    using System;
    using System.Globalization;
    using System.Linq;

    public static class DateTimeExtensions
    {
        /// <summary>
        /// Unix epoch as a UTC DateTime; ToUnixTime subtracts it, and the FromUnixTime overloads
        /// add decoded ticks back onto it.
        /// </summary>
        private static readonly DateTime unixEpochTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// A tick is 100 ns, so one microsecond holds 10 ticks.
        /// </summary>
        private const long TicksPerMicrosecond = 10;

        public static bool OlderThen(this DateTimeOffset date, TimeSpan timePeriod)
        {
            Guard.StrictlyPositive(nameof(timePeriod), timePeriod);

            // Elapsed time is compared with a strict greater-than, so an age exactly equal to
            // timePeriod returns false.
            return DateTimeOffset.UtcNow.Subtract(date) > timePeriod;
        }

        /// <summary>
        /// Checks if a given UTC timestamp is older than the given time span, from current UTC time.
        /// </summary>
        /// <param name="dateTime">The UTC timestamp to check.</param>
        /// <param name="timePeriod">The time period to check against.</param>
        /// <returns><c>true</c> if the given timestamp is older than the given time period; otherwise <c>false</c>.</returns>
        public static bool OlderThen(this DateTime dateTime, TimeSpan timePeriod)
        {
            Guard.IsUTC(nameof(dateTime), dateTime);
            Guard.StrictlyPositive(nameof(timePeriod), timePeriod);

            // A DateTime of Utc kind converts implicitly to a DateTimeOffset with zero offset, so
            // the subtraction measures elapsed time directly.
            return DateTimeOffset.UtcNow.Subtract(dateTime) > timePeriod;
        }

        public static string ToDotNetTimestamp(this DateTime dateTime, TimePrecission precision = TimePrecission.Max)
        {
            Guard.IsUTC(nameof(dateTime), dateTime);
            // Integer division drops the sub-unit remainder: with ms precision, 12,345,678 ticks
            // become "1234". The invariant culture keeps the digits free of locale formatting.
            return (dateTime.Ticks / ToTicks(precision)).ToString(CultureInfo.InvariantCulture);
        }

        public static DateTime FromDotNetTimestamp(this string input, TimePrecission precision = TimePrecission.Max)
        {
            long ticks = long.Parse(input);
            try
            {
                // checked turns a product beyond long range into an OverflowException, which is
                // rethrown below as ArgumentOutOfRangeException. A product inside long range but
                // past DateTime.MaxValue ticks still fails in the DateTime constructor.
                ticks = checked(ticks * ToTicks(precision));
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException("Parameter input is too large for precision in " + precision.ToString(), ex);
            }

            return new DateTime(ticks, DateTimeKind.Utc);
        }

        /// <summary>
        /// Converts a given UTC time without time zone to a unix timestamp
        /// </summary>
        public static string ToUnixTimestamp(this DateTime dateTime, TimePrecission precision = TimePrecission.s)
        {
            return ToUnixTime(dateTime, precision).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a given UTC time without time zone to a unix time
        /// </summary>
        public static long ToUnixTime(this DateTime dateTime, TimePrecission precision = TimePrecission.s)
        {
            Guard.IsUTC(nameof(dateTime), dateTime);

            if (precision == TimePrecission.Max)
            {
                throw new ArgumentException("Argument precision can not have value " + precision.ToString() + ", it will be too ambiguous and error prone");
            }

            // Example at s precision: 2000-01-01T00:00:00Z minus the epoch is 10,957 days, giving
            // 946,684,800. Before the epoch the tick difference is negative, and division
            // truncates toward zero.
            return dateTime.Subtract(unixEpochTime).Ticks / ToTicks(precision);
        }

        /// <summary>
        /// Converts a given unix timestamp to a UTC DateTime
        /// </summary>
        public static DateTime FromUnixTimestamp(this string input, TimePrecission precision = TimePrecission.s)
        {
            return FromUnixTime(long.Parse(input), precision);
        }

        public static DateTime FromUnixTime(this long input, TimePrecission precision = TimePrecission.s)
        {
            if (precision == TimePrecission.Max)
            {
                throw new ArgumentException("Argument precision can not have value " + precision.ToString() + ", it will be too ambiguous and error prone");
            }

            long ticks;
            try
            {
                // Example: 1,500 with ms precision gives 15,000,000 ticks, which is 1.5 s after
                // the epoch.
                ticks = checked(input * ToTicks(precision));
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException("Parameter input is too large for precision in " + precision.ToString(), ex);
            }

            // The addition can still throw if the result falls outside the DateTime range; that
            // exception is not rewrapped.
            return unixEpochTime + new TimeSpan(ticks);
        }

        public static DateTime FromUnixTime(this double input, TimePrecission precision = TimePrecission.s)
        {
            if (precision == TimePrecission.Max)
            {
                throw new ArgumentException("Argument precision can not have value " + precision.ToString() + ", it will be too ambiguous and error prone");
            }
            long ticks;
            try
            {
                // The cast truncates the fractional product: 1.23456789 s gives 12,345,678 ticks.
                // In a checked context, a product outside long range, or NaN, throws
                // OverflowException.
                ticks = checked((long)(input * ToTicks(precision)));
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException("Parameter input is too large for precision in " + precision.ToString(), ex);
            }

            return unixEpochTime + new TimeSpan(ticks);
        }

        /// <summary>
        /// Maps a precision to the ticks in one unit; Max maps to 1, so .NET timestamps keep full
        /// tick resolution.
        /// </summary>
        private static long ToTicks(this TimePrecission precission)
        {
            switch (precission)
            {
                case TimePrecission.Max:
                    return 1;
                case TimePrecission.ms:
                    return TimeSpan.TicksPerMillisecond;
                case TimePrecission.micros:
                    return DateTimeExtensions.TicksPerMicrosecond;
                case TimePrecission.s:
                    return TimeSpan.TicksPerSecond;
                case TimePrecission.min:
                    return TimeSpan.TicksPerMinute;
                case TimePrecission.h:
                    return TimeSpan.TicksPerHour;
                case TimePrecission.d:
                    return TimeSpan.TicksPerDay;
            }

            // Reached for any precision value not matched by a case above, such as an integer cast
            // to the enum.
            throw new ArgumentException("The given precision '" + precission.ToString() + "' is not supported. This may be a bug");
        }
    }
}
