/*
 * Tests three serializers. ClickThroughParameters must round-trip through its binary form, report
 * that form's length, emit XML, and limit its ids. DateSerialization must format dates according
 * to the current culture and list week days from the culture's first day. Soap must round-trip an
 * object and refuse bad input. Tests that change CultureInfo.CurrentCulture or the cached week-day
 * list restore them in finally blocks, so later tests on the same thread are unaffected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using LanbeLio.Client.Net;
using LanbeLio.Client.Serialization;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class SerializationTests
    {
        [Fact]
        public void ClickThroughParametersComeBackFromTheirBinaryForm()
        {
            var ctp = new ClickThroughParameters();
            ctp[1] = "alpha";
            ctp[16] = "beta";
            ctp.CompanyID = 4711;
            ctp.Result = "done";

            var ms = new MemoryStream();
            ctp.Serialize(ms);
            ms.Position = 0;
            var back = new ClickThroughParameters(ms);

            // Sorting both sides by key makes the comparison independent of enumeration order.
            Assert.Equal(ctp.OrderBy(kv => kv.Key), back.OrderBy(kv => kv.Key));
            Assert.Equal(4711, back.CompanyID);
            Assert.Equal("done", back.Result);
        }

        /// <summary>
        /// The cases vary the result length (5 and 200) and use non-ASCII characters, so Size must
        /// agree with the written stream for short and long results and for characters outside
        /// ASCII.
        /// </summary>
        [Theory]
        [InlineData(5, 'r', "yz")]
        [InlineData(200, 'r', "yz")]
        [InlineData(100, '\u00e9', "Gr\u00f6\u00dfe")]
        public void ClickThroughParametersSizeIsTheLengthOfTheirBinaryForm(int resultLength, char resultCharacter, string value)
        {
            var ctp = new ClickThroughParameters();
            ctp[2] = "x";
            ctp[3] = value;
            ctp.Result = new string(resultCharacter, resultLength);

            var ms = new MemoryStream();
            ctp.Serialize(ms);

            Assert.Equal(ms.Length, ctp.Size());
        }

        [Fact]
        public void ClickThroughParametersXmlCarriesCompanyAndResultAsIds17And18()
        {
            var ctp = new ClickThroughParameters();
            ctp[3] = "press";
            ctp.CompanyID = 42;
            ctp.Result = "ok";

            // The indexed parameter comes first, then CompanyID as id 17 and Result as id 18, just
            // above the highest id the indexer keeps.
            Assert.Equal(
                "<Param id=\"3\">press</Param><Param id=\"17\">42</Param><Param id=\"18\">ok</Param>",
                ctp.ToXMLString());
        }

        [Theory]
        [InlineData(16, true)]
        [InlineData(17, false)]
        public void ClickThroughParameterIdsOver16AreRefused(int id, bool kept)
        {
            var ctp = new ClickThroughParameters();
            // Setting id 17 does not throw; the next line shows the value is simply not kept.
            ctp[id] = "value";

            Assert.Equal(kept, ctp.Any(kv => kv.Key == id));
        }

        [Fact]
        public void DatesAreWrittenForExcelUnderEnUs()
        {
            // CurrentCulture is per thread, so it is saved and restored to keep this test's
            // culture out of others.
            var saved = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                var dt = new DateTime(2021, 3, 5, 14, 7, 0);

                // 14:07 on 5 March 2021 gives the month abbreviation, a zero-padded day, an hour
                // without a leading zero and "PM" with no space.
                Assert.Equal("Mar-05-2021 2:07PM", DateSerialization.DateTimeString(dt));
                Assert.Equal("Mar-05-2021", DateSerialization.DateString(dt));
                Assert.Equal("2:07PM", DateSerialization.TimeString(dt));
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void DatesFollowTheCultureOutsideEnUs()
        {
            var saved = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-GB");

                // en-GB puts the day first: 5 March 2021 becomes 05/03/2021.
                Assert.Equal("05/03/2021", DateSerialization.DateString(new DateTime(2021, 3, 5)));
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Theory]
        [InlineData(DayOfWeek.Monday)]
        [InlineData(DayOfWeek.Saturday)]
        public void WeekDaysStartOnTheCulturesFirstDayAndHoldEveryDay(DayOfWeek firstDay)
        {
            // WeekDays is computed once and cached: clear the cache so that it follows this test's culture
            var cache = typeof(DateSerialization).GetField("_weekdays", BindingFlags.NonPublic | BindingFlags.Static);
            var saved = CultureInfo.CurrentCulture;
            try
            {
                // A writable en-US copy whose FirstDayOfWeek is set to the case's day.
                var culture = (CultureInfo)new CultureInfo("en-US").Clone();
                culture.DateTimeFormat.FirstDayOfWeek = firstDay;
                CultureInfo.CurrentCulture = culture;
                // The cache is cleared after the culture change, so the next WeekDays read is
                // computed under this culture.
                cache.SetValue(null, null);

                // For Saturday (6) this yields 6, 0, 1, … 5, that is Saturday through Friday, with
                // each day once.
                var expected = Enumerable.Range(0, 7).Select(i => (DayOfWeek)(((int)firstDay + i) % 7));
                Assert.Equal(expected, DateSerialization.WeekDays);
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
                // The cache is cleared again so later readers do not get this test's order.
                cache.SetValue(null, null);
            }
        }

        [Fact]
        public void SoapGivesTheObjectBack()
        {
            var sample = new SoapSample { Name = "Acme", Count = 3 };

            string soap = Soap.Serialize(sample);
            var back = (SoapSample)Soap.Deserialize(typeof(SoapSample), soap);

            Assert.Equal("Acme", back.Name);
            Assert.Equal(3, back.Count);
        }

        [Fact]
        public void SoapRefusesAnEmptyString()
        {
            var e = Assert.Throws<ArgumentException>(() => Soap.Deserialize(typeof(SoapSample), ""));
            // The exact message is part of the expected behaviour.
            Assert.Equal("Cannot deserialize an empty string.", e.Message);
        }

        [Fact]
        public void SoapRefusesAnObjectThatIsNotSerializable()
        {
            // The class lacks [Serializable], and Serialize must reject it with ArgumentException.
            Assert.Throws<ArgumentException>(() => Soap.Serialize(new NotSerializableSample()));
        }

        /// <summary>
        /// Public fields on a [Serializable] class give Soap something to write and read back.
        /// </summary>
        [Serializable]
        public class SoapSample
        {
            public string Name;
            public int Count;
        }

        public class NotSerializableSample
        {
        }
    }
}
