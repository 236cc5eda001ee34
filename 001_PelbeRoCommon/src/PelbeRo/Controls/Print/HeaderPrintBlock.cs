/*
 * Print block that draws the application's logo scaled to a fixed height of 75 at the block's
 * top-left corner. It reserves the full printable width plus 2 units of height.
 */
using System.Collections.Generic;
using System.Drawing;
using PelbeRo.Common;
using PelbeRo.Common.Properties;
using Printing.DataGridViewPrint;

namespace PelbeRo.Controls.Print
{
    public class HeaderPrintBlock : PrintBlock
    {
        private float imgHeight = 75;

        public override SizeF GetSize(Graphics g, DocumentMetrics metrics)
        {
            return new SizeF(metrics.PrintAbleWidth, imgHeight + 2);
        }

        public override void Draw(Graphics g, Dictionary<CodeEnum, string> codes)
        {
            GraphicsUnit units = GraphicsUnit.Pixel;
            // The resource getter returns a new bitmap on each access, so one is taken and disposed.
            Image logo = Resources.SplashScreenSmall;
            RectangleF rectangle = logo.GetBounds(ref units);

            // The width is scaled by the same factor as the height, so the aspect ratio is kept: a
            // 300×150 image gives 0.5 and is drawn 150 wide and 75 high.
            float imgScale = imgHeight/rectangle.Height;

            g.DrawImage(logo, new RectangleF(Rectangle.X, Rectangle.Y, rectangle.Width*imgScale, imgHeight));
            logo.Dispose();
        }
    }
}
