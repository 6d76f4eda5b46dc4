/*
 * Checks LocalString lookup: a known key gives its English text and an unknown key gives an empty
 * string.
 */
using LanbeLio.Client.Regional;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class StringsTests
    {
        [Fact]
        public void AKnownKeyGivesItsString()
        {
            Assert.Equal("You have been logged out.", LocalString.Get("General_Logout_Success"));
        }

        [Fact]
        public void AnUnknownKeyGivesEmpty()
        {
            Assert.Equal(string.Empty, LocalString.Get("No_Such_String_Key"));
        }
    }
}
