/*
 * Static helpers that turn numbers into display strings: whole-number prices grouped by the et-EE
 * culture, a percentage reduction, durations split from milliseconds or seconds into days, hours,
 * minutes and seconds, and a price rounded up to a step. Each method works only on its arguments,
 * and the only shared state is the read-only culture used by both price overloads. The duration
 * methods use integer division and remainders, so smaller parts are cut off, not rounded.
 */
using System;
using System.Globalization;
using System.Text;

namespace UIManager
{
    public static class StringFormatter
    {
        /// <summary>
        /// Built once and shared by both FormatPrice overloads, so grouping follows et-EE rules
        /// rather than the device culture.
        /// </summary>
        static readonly CultureInfo esthonianCultureInfo = new CultureInfo("et-EE");

        /// <summary>
        /// The invariant culture makes a dot the decimal separator. N0 rounds any fraction to a
        /// whole number, and text that cannot be parsed makes decimal.Parse throw.
        /// </summary>
        public static string FormatPrice(string priceStr)
        {
            // Reads the price text as a number and groups it like the int overload.
            return String.Format(esthonianCultureInfo, "{0:N0}", decimal.Parse(priceStr, CultureInfo.InvariantCulture));
        }

        public static string FormatPrice(int price)
        {
            return price.ToString("N0", esthonianCultureInfo);
        }

        /// <summary>
        /// Writes a minus sign, the number and a percent sign, so 20 gives "-20%".
        /// </summary>
        public static string FormatReduction(int reduction)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("-");
            builder.Append(reduction);
            builder.Append("%");



            return builder.ToString();
        }

        public static string GetFormatedMillisecondTime(int time)
        {
            int t_totalSeconds = time / 1000;
            // 125500 ms gives "02:05.500".
            int t_second = t_totalSeconds % 60;
            // Minutes are not wrapped at 60, so 3725000 ms gives "62:05.000".
            int t_minute = t_totalSeconds / 60;
            int t_millisecond = time - (t_totalSeconds * 1000);

            return string.Format("{0}:{1}.{2}", t_minute.ToString("00"), t_second.ToString("00"), t_millisecond.ToString("000"));
        }

        /// <summary>
        /// Drops the last millisecond digit instead of rounding it. 65437 ms gives "01:05.43", and
        /// 5437 ms gives "05.43" unless alwaysDisplayMinutes is set.
        /// </summary>
        public static string GetFormatedCentisecondTime(int time, bool alwaysDisplayMinutes = false)
        {
            int t_totalSeconds = time / 1000;
            int t_second = t_totalSeconds % 60;
            int t_minute = t_totalSeconds / 60;
            int t_centisecond = (time - (t_totalSeconds * 1000)) / 10;

            if (t_minute == 0 && (alwaysDisplayMinutes == false))
            {
                return string.Format("{0}.{1}", t_second.ToString("00"), t_centisecond.ToString("00"));
            }
            else
                return string.Format("{0}:{1}.{2}", t_minute.ToString("00"), t_second.ToString("00"), t_centisecond.ToString("00"));
        }

        /// <summary>
        /// Takes whole seconds. For 3725, the divisions give 62 minutes and 1 hour, then the
        /// subtractions leave 2 minutes and 5 seconds, so the result is "01:02:05". 65 gives
        /// "01:05" and 7 gives "07s".
        /// </summary>
        public static string GetFormatedTime(int time, bool alwaysDisplayMinutes = false, bool alwaysDisplayHours = false)
        {
            string seconds = string.Empty;
            string minutes = string.Empty;
            string hours = string.Empty;

            int t_time = time;

            int t_minute = t_time / 60;
            int t_hour = t_minute / 60;

            t_time = t_time - (t_minute * 60);
            t_minute = t_minute - (t_hour * 60);

            // Padding is done by hand, so only values under 10 get a leading zero, and hours above
            // 99 print in full.
            if (t_hour < 10)
                hours = "0" + t_hour;
            else
                hours = t_hour.ToString();
            if (t_minute < 10)
                minutes = "0" + t_minute;
            else
                minutes = t_minute.ToString();
            if (t_time < 10)
                seconds = "0" + t_time;
            else
                seconds = t_time.ToString();

            // The largest non-zero unit, or a forcing flag, picks the form, with hours checked
            // before minutes. Only the seconds-only form carries a unit suffix.
            if (alwaysDisplayHours || t_hour != 0)
            {
                return hours + ":" + minutes + ":" + seconds;
            }
            else if (alwaysDisplayMinutes || t_minute != 0)
            {
                return minutes + ":" + seconds;
            }
            else
            {
                return (seconds + "s");
            }
        }

        /// <summary>
        /// Returns a DHMS formated string from an amount of second, <br/>
        /// leading zero units are skipped ("2h04m46s", "3m05s")
        /// </summary>
        /// <param name="timeInSecond"></param>
        public static string GetHMSFormatedTime(int timeInSecond)
        {
            // 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second, so "01d01h01m01s". 7486
            // gives "02h04m46s".
            int t_time          = timeInSecond;
            int t_minute        = t_time / 60;
            int t_hour          = t_minute / 60;
            int t_day           = t_hour / 24;
            
            t_time              = t_time % 60;
            t_minute            = t_minute % 60;
            t_hour              = t_hour % 24;

            StringBuilder gen = new StringBuilder();

            if (t_day > 0) // day hour minute second
            {
                gen.AppendFormat("{0:00}d", t_day);
                gen.AppendFormat("{0:00}h", t_hour);
                gen.AppendFormat("{0:00}m", t_minute);
                gen.AppendFormat("{0:00}s", t_time);
            }
            else if (t_hour > 0) // hour minute second
            {
                gen.AppendFormat("{0:00}h", t_hour);
                gen.AppendFormat("{0:00}m", t_minute);
                gen.AppendFormat("{0:00}s", t_time);
            }
            else if (t_minute > 0) // minute second
            {
                // The minute-led and seconds-only forms leave their leading number unpadded.
                gen.AppendFormat("{0}m", t_minute);
                gen.AppendFormat("{0:00}s", t_time);
            }
            else
            {
                gen.AppendFormat("{0}s", t_time);
            }

            return gen.ToString();
        }


        /// <summary>
        /// Keeps only the two largest units, separated by a space, and drops the rest without
        /// rounding. 90061 gives "1d 1h", 3725 gives "1h 2m", 185 gives "3m 05s" and 42 gives
        /// "42s".
        /// </summary>
        public static string GetShortFormatedTime(int timeInSecond)
        {
            int t_time = timeInSecond;
            int t_minute = t_time / 60;
            int t_hour = t_minute / 60;
            int t_day = t_hour / 24;

            t_time = t_time % 60;
            t_minute = t_minute % 60;
            t_hour = t_hour % 24;

            StringBuilder gen = new StringBuilder();

            if (t_day > 0) // day hour
            {
                gen.AppendFormat("{0:0}d", t_day);
                gen.AppendFormat(" {0:0}h", t_hour);
            }
            else if (t_hour > 0) // hour minute
            {
                gen.AppendFormat("{0:0}h", t_hour);
                gen.AppendFormat(" {0:0}m", t_minute);
            }
            else if (t_minute > 0) // minute second
            {
                gen.AppendFormat("{0}m", t_minute);
                gen.AppendFormat(" {0:00}s", t_time);
            }
            else
            {
                gen.AppendFormat("{0}s", t_time);
            }

            return gen.ToString();
        }

        /// <summary>
        /// Hours are not wrapped into days. 90061 seconds gives 1501 minutes, so 25 hours with 1
        /// minute left, which prints as "25h01m". 59 seconds gives "0h00m".
        /// </summary>
        public static string GetHMFormatedTime(int timeInSecond)
        {
            int t_minute = timeInSecond / 60;
            int t_hour = t_minute / 60;

            t_minute %= 60;

            StringBuilder gen = new StringBuilder();
            gen.AppendFormat("{0}h", t_hour);
            gen.AppendFormat("{0:00}m", t_minute);

            return gen.ToString();
        }

        /// <summary>
        /// The "0.00" format uses the current culture, so the decimal separator follows the device
        /// settings, unlike the et-EE prices above.
        /// </summary>
        public static string GetFormatedRoundPrice(float price, float round = 0.05f)
        {
            // Rounds up to the next step, so 1.01 with the default 0.05 gives "1.05". Works in
            // decimal so that an exact multiple such as 0.09 with 0.01 stays where it is.
            return (Math.Ceiling((decimal)price / (decimal)round) * (decimal)round).ToString("0.00");
        }
    }
}
