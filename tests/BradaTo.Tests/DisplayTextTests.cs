/*
 * Checks the display texts built from dates, times and amounts, with the current culture fixed so
 * that the expected strings do not depend on the machine.
 */
using System;
using System.Globalization;
using BradaTo.DataClasses;
using Xunit;

namespace BradaTo.Tests
{
    public class DisplayTextTests
    {
        public DisplayTextTests()
        {
            // xUnit builds the class anew for each test, so this runs before every test; the
            // invariant short date pattern is MM/dd/yyyy, which gives 03/05/2024.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void CodecHelperDatesReadBackWhatTheyWrite()
        {
            DateTime day = new DateTime(2024, 3, 5);

            Assert.Equal(20240305, CodecHelper.DateToInt(day));
            Assert.Equal(day, CodecHelper.IntToDate(CodecHelper.DateToInt(day)));
            Assert.Equal("03/05/2024", CodecHelper.DateToString(day));
            // 143005 / 10000 = 14, 143005 / 100 % 100 = 30 and 143005 % 100 = 5; only the time of
            // day is compared.
            Assert.Equal(new TimeSpan(14, 30, 5), CodecHelper.IntToTime(143005).TimeOfDay);
        }

        [Fact]
        public void CountryStatRoundsTheAmount()
        {
            CountryStat stat = new CountryStat { Country = "DE", Count = 3, Amount = 19.987 };

            Assert.Equal("Count: 3 / Amount: 19.99", stat.CountForToolTip);
        }

        [Fact]
        public void DailyStatShowsDateOrdersAndAmount()
        {
            DailyStat day = new DailyStat { Date = 20240315, Count = 4, Amount = 1234.5 };

            Assert.Equal("03/15/2024", day.DateForUser);
            Assert.Equal("Orders: 4", day.CountForUser);
            // 1234.5 must appear with no thousands separator and without a second decimal place.
            Assert.Equal("$1234.5", day.AmountForUser);
        }

        [Fact]
        public void ImportSourceShowsItsUpdateAndType()
        {
            ImportSource source = new ImportSource { UpdateDate = 20240315 };

            // With UpdateTime still 0 the text is "-" even though a date is set; once a time is
            // set, it shows hours and minutes but no seconds.
            Assert.Equal("-", source.UpdateDateForUser);
            source.UpdateTime = 143005;
            Assert.Equal("03/15/2024 14:30", source.UpdateDateForUser);

            Assert.Equal("Web", source.TypeForUser);
            source.IsWeb = false;
            Assert.True(source.IsFile);
            Assert.Equal("File", source.TypeForUser);
            // A Type of 7 matches neither kind, and clearing IsFile then has to select Web.
            source.Type = 7;
            Assert.Equal("Unknown", source.TypeForUser);
            Assert.False(source.IsWeb || source.IsFile);
            source.IsFile = false;
            Assert.True(source.IsWeb);
        }
    }
}
