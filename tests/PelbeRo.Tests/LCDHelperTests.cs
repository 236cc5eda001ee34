/*
 * Pins the static helpers of LCDHelper: pulling the weight out of raw scale text, the IsInteger
 * and TryToParseDecimal checks, and the table of digit bitmaps that SetPictureBox shows in a
 * PictureBox.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using PelbeRo.Common;
using Xunit;

namespace PelbeRo.Tests
{
    public class LCDHelperTests
    {
        [Theory]
        [InlineData("Gross Wt 1,250.5 kg\nNet 900", "1,250.5")]
        [InlineData("Tare 3.0\r\nGross Wt  7.5 kg", "7.5")]
        [InlineData("ST 12.5kg", "12.5")]
        public void CleanupRawString_KeepsNumbersFromGrossWt(string p_Raw, string p_Expected)
        {
            Assert.Equal(p_Expected, LCDHelper.CleanupRawString(p_Raw));
        }

        [Fact]
        public void IsInteger_And_TryToParseDecimal()
        {
            // With the invariant culture, the comma in "1,250.5" is read as a group separator and
            // the value parses. The trailing " kg" in the other case makes parsing fail.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.True(LCDHelper.IsInteger("45"));
            Assert.True(LCDHelper.IsInteger("k"));
            Assert.False(LCDHelper.IsInteger("31"));
            Assert.False(LCDHelper.IsInteger("x"));
            Assert.True(LCDHelper.TryToParseDecimal("1,250.5"));
            Assert.False(LCDHelper.TryToParseDecimal("12.5 kg"));
        }

        [Fact]
        public void Bitmaps_And_SetPictureBox()
        {
            Assert.Equal("0123456789bdk", string.Concat(LCDHelper.Bitmaps.Keys));
            var l_Box = new PictureBox();

            // A character with no bitmap leaves the box without an image, while a known digit puts
            // in the very bitmap held by the table (Assert.Same).
            LCDHelper.SetPictureBox(l_Box, "x");
            Assert.Null(l_Box.Image);
            LCDHelper.SetPictureBox(l_Box, "7");
            Assert.Same(LCDHelper.Bitmaps['7'], l_Box.Image);
        }
    }
}
