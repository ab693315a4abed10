/*
 * Checks two static helpers of ZALNORIAUtilities: a value stored with SetFunctionCommand under a
 * function number comes back from GetFunctionCommand, a number never set reads as 0, and
 * StringFormatToCSharp turns each %s, in order, into {0}, {1} and so on.
 */
using TorneMex;
using Xunit;

namespace RalvoNia.Tests
{
    public class AssistantPipeTests
    {
        [Fact]
        public void FunctionValuesRoundTripThroughTheAssistant()
        {
            ZALNORIAUtilities.SetFunctionCommand(12, 345);
            ZALNORIAUtilities.SetFunctionCommand(13, -7);
            Assert.Equal(345, ZALNORIAUtilities.GetFunctionCommand(12));
            Assert.Equal(-7, ZALNORIAUtilities.GetFunctionCommand(13));
            Assert.Equal(0, ZALNORIAUtilities.GetFunctionCommand(99));
        }

        [Fact]
        public void CFormatBecomesNumberedPlaceholders()
        {
            Assert.Equal("Gain {0} dB on {1}.", ZALNORIAUtilities.StringFormatToCSharp("Gain %s dB on %s."));
            Assert.Equal("no placeholder", ZALNORIAUtilities.StringFormatToCSharp("no placeholder"));
        }
    }
}
