/*
 * Draws FooterPrintBlock and HeaderPrintBlock onto plain bitmaps and inspects pixels to check
 * where each block puts its ink. The footer is given page-number codes, and the header's splash
 * image is located by sampling points inside and around where it should land.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PelbeRo.Controls.Print;
using Printing.DataGridViewPrint;
using Xunit;

namespace PelbeRo.Tests
{
    public class PrintBlockTests
    {
        [Fact]
        public void FooterPrintBlock_DrawsPageNumbersRightAligned()
        {
            var l_Page = new Bitmap(400, 30);
            var l_Footer = new FooterPrintBlock { Rectangle = new RectangleF(0, 0, 400, 30) };
            using (Graphics l_Graphics = Graphics.FromImage(l_Page))
            {
                l_Graphics.Clear(Color.White);
                // GetSize must report a positive width before drawing.
                Assert.True(l_Footer.GetSize(l_Graphics, new DocumentMetrics()).Width > 0);
                l_Footer.Draw(l_Graphics, new Dictionary<CodeEnum, string> { { CodeEnum.PAGENUMBER, "2" }, { CodeEnum.TOTALPAGES, "5" } });
            }

            // Columns that hold at least one dark pixel (red under 128) on the white page, which
            // are the columns with drawn text.
            var l_Inked = Enumerable.Range(0, 400).Where(x => Enumerable.Range(0, 30).Any(y => l_Page.GetPixel(x, y).R < 128)).ToList();
            Assert.NotEmpty(l_Inked);
            // All ink lies between x 200 and 400, in the right half of the 400-wide block, so the
            // text is right-aligned.
            Assert.True(l_Inked.Min() > 200 && l_Inked.Max() < 400);
        }

        [Fact]
        public void HeaderPrintBlock_DrawsSplashImage75High()
        {
            var l_Page = new Bitmap(300, 100);
            var l_Header = new HeaderPrintBlock { Rectangle = new RectangleF(10, 5, 280, 77) };
            using (Graphics l_Graphics = Graphics.FromImage(l_Page))
            {
                l_Graphics.Clear(Color.Black);
                // GetSize reports the block's own 280 x 77 rectangle.
                Assert.Equal(new SizeF(280, 77), l_Header.GetSize(l_Graphics, new DocumentMetrics { PrintAbleWidth = 280 }));
                l_Header.Draw(l_Graphics, new Dictionary<CodeEnum, string>());
            }

            // The placeholder splash image is white, 200 x 100, so it lands 150 x 75 at (10, 5).
            Assert.Equal(new[] { 255, 255, 0, 0, 0 }, new[] { l_Page.GetPixel(12, 7).R, l_Page.GetPixel(157, 78).R,
                l_Page.GetPixel(163, 40).R, l_Page.GetPixel(50, 83).R, l_Page.GetPixel(7, 40).R }.Select(r => (int)r));
        }
    }
}
