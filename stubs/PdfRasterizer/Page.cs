// Stand-in for the commercial PDF renderer TallComponents.PDF.Rasterizer (not served by any registry): only the
// members that PelbeRo.Helpers' ImageHelper uses. It reads each page's box from the PDF and draws pages blank.
using System;
using System.Drawing;

namespace TallComponents.PDF.Rasterizer
{
    /// <summary>
    /// One page of a Document: its size in PDF units (1/72 inch) from its page box.
    /// </summary>
    public class Page
    {
        public double Width { get; private set; }

        public double Height { get; private set; }

        public Page(double p_Width, double p_Height)
        {
            this.Width = Math.Abs(p_Width);
            this.Height = Math.Abs(p_Height);
        }

        /// <summary>
        /// Draws the page at one pixel per PDF unit. The stand-in renders no content: the page comes out blank
        /// (white).
        /// </summary>
        public void Draw(Graphics p_Graphics)
        {
            p_Graphics.FillRectangle(Brushes.White, 0f, 0f, (float)this.Width, (float)this.Height);
        }
    }
}
