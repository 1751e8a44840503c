/*
 * Pins the strings that StringFormatter and UniqueTextManager produce for prices, reductions,
 * rounded prices and durations. Each case is a worked value, such as seconds split into days,
 * hours, minutes and seconds.
 */
using System.Globalization;
using Xunit;

namespace UIManager.Tests
{
    public class FormatterTests
    {
        [Fact]
        public void PricesGroupThousandsAndRoundUpToTheStep()
        {
            // Fixes the culture so that decimal points and separators do not depend on the
            // machine's culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal("1\u00a0234\u00a0567", StringFormatter.FormatPrice(1234567));
            Assert.Equal("1\u00a0234\u00a0567", StringFormatter.FormatPrice("1234567"));
            Assert.Equal("-5%", StringFormatter.FormatReduction(5));
            // 1.01 goes up to the next multiple of the default step, 1.05.
            Assert.Equal("1.05", StringFormatter.GetFormatedRoundPrice(1.01f));
            Assert.Equal("1.50", StringFormatter.GetFormatedRoundPrice(1.01f, 0.5f));
            // A value already on the step stays where it is and does not go up to 0.10.
            Assert.Equal("0.09", StringFormatter.GetFormatedRoundPrice(0.09f, 0.01f));
        }

        [Fact]
        public void TimesShowTheirLargestUnits()
        {
            // 125500 ms is 2 min 5.5 s.
            Assert.Equal("02:05.500", StringFormatter.GetFormatedMillisecondTime(125500));
            // 61234 ms is 1 min 1.234 s; the centiseconds are cut to .23, not rounded.
            Assert.Equal("01:01.23", StringFormatter.GetFormatedCentisecondTime(61234));
            // Below a minute the minutes field is dropped unless the flag in the next call forces
            // it.
            Assert.Equal("05.67", StringFormatter.GetFormatedCentisecondTime(5678));
            Assert.Equal("00:05.67", StringFormatter.GetFormatedCentisecondTime(5678, true));

            Assert.Equal("01:02:05", StringFormatter.GetFormatedTime(3725));
            Assert.Equal("02:05", StringFormatter.GetFormatedTime(125));
            Assert.Equal("05s", StringFormatter.GetFormatedTime(5));
            Assert.Equal("00:05", StringFormatter.GetFormatedTime(5, true));
            Assert.Equal("00:00:05", StringFormatter.GetFormatedTime(5, false, true));

            // 93784 s is 1 day (86400) plus 7384 s, which is 2 h, 3 min and 4 s.
            Assert.Equal("01d02h03m04s", StringFormatter.GetHMSFormatedTime(93784));
            Assert.Equal("02h04m46s", StringFormatter.GetHMSFormatedTime(7486));
            // The leading unit is not zero-padded; later units are.
            Assert.Equal("3m05s", StringFormatter.GetHMSFormatedTime(185));
            Assert.Equal("7s", StringFormatter.GetHMSFormatedTime(7));

            // 90061 s is 1 d 1 h 1 min 1 s; the short form keeps only the two largest units.
            Assert.Equal("1d 1h", StringFormatter.GetShortFormatedTime(90061));
            Assert.Equal("1h 2m", StringFormatter.GetShortFormatedTime(3720));
            Assert.Equal("3m 05s", StringFormatter.GetShortFormatedTime(185));
            Assert.Equal("7s", StringFormatter.GetShortFormatedTime(7));

            // 90000 s is 25 h; hours are not folded into days here.
            Assert.Equal("25h00m", StringFormatter.GetHMFormatedTime(90000));
        }

        [Fact]
        public void UniqueTextManagerRoundsSecondsToEvenAndFormatsMilliseconds()
        {
            UniqueTextManager manager = UniqueTextManager.instance;

            // 2.5 rounds down to 2 and 3.5 rounds up to 4: halves round to the even number.
            Assert.Equal("02s", manager.GetFormatedTime(2.5f));
            Assert.Equal("04s", manager.GetFormatedTime(3.5f));
            Assert.Equal("01:02:05", manager.GetFormatedTime(3725f));
            Assert.Equal("00:05", manager.GetFormatedTime(5f, true));
            Assert.Equal("02:05.500", manager.GetFormatedMillisecondTime(125500));
        }
    }
}
