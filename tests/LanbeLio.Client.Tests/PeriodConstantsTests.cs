/*
 * Checks that PeriodConstants.TryParse turns a Periods XML document into items with name, id,
 * visibility and a formula, and that one malformed period fails the whole parse.
 */
using System.Xml;
using LanbeLio.Client.RefData;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class PeriodConstantsTests
    {
        [Fact]
        public void NumericAndTextValuesGiveTheirFormulas()
        {
            var xdoc = new XmlDocument();
            xdoc.LoadXml("<Periods>"
                + "<Period name=\"FY 2020\" value=\"2020\" pid=\"1\" isVisible=\"1\" />"
                + "<Period name=\"Last twelve months\" value=\"LTM\" pid=\"2\" isVisible=\"0\" />"
                + "<Period name=\"Quoted\" value=\"FY &quot;A&quot;\" pid=\"3\" isVisible=\"1\" />"
                + "</Periods>");

            Assert.True(PeriodConstants.TryParse(xdoc, out PeriodConstants periods));

            Assert.Equal(3, periods.Items.Count);
            Assert.Equal("FY 2020", periods.Items[0].Name);
            Assert.Equal(1, periods.Items[0].Id);
            Assert.True(periods.Items[0].IsVisible);
            // A numeric value becomes a bare formula (2020 gives =2020), while text is wrapped in
            // quotes with inner quotes doubled, so FY "A" gives ="FY ""A""".
            Assert.Equal("=2020", periods.Items[0].Formula);
            Assert.False(periods.Items[1].IsVisible);
            Assert.Equal("=\"LTM\"", periods.Items[1].Formula);
            Assert.Equal("=\"FY \"\"A\"\"\"", periods.Items[2].Formula);
        }

        [Fact]
        public void ABadPeriodFailsTheParse()
        {
            var xdoc = new XmlDocument();
            // The pid value "first" is not a number, so TryParse returns false and sets the out
            // value to null.
            xdoc.LoadXml("<Periods><Period name=\"FY\" value=\"2020\" pid=\"first\" isVisible=\"1\" /></Periods>");

            Assert.False(PeriodConstants.TryParse(xdoc, out PeriodConstants periods));
            Assert.Null(periods);
        }
    }
}
