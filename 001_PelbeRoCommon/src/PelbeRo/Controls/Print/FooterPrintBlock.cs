/*
 * Print block that draws a right-aligned "Page X Of Y" footer in 9-point Tahoma. It reserves space
 * by measuring a fixed sample string, then fills in the real page numbers from the codes
 * dictionary when drawn.
 */
using System.Collections.Generic;
using System.Drawing;
using Printing.DataGridViewPrint;

namespace PelbeRo.Controls.Print
{
   public class FooterPrintBlock : PrintBlock
    {
        private Font font = new Font("Tahoma", 9, GraphicsUnit.Point);

        public override SizeF GetSize(Graphics g, DocumentMetrics metrics)
        {
            // Width and height come from measuring the fixed sample text, not the actual page
            // numbers.
            return g.MeasureString("Page X Of Y", font);
        }

        /// <summary>
        /// Draws a "Page X Of Y" string
        /// </summary>
        public override void Draw(Graphics g, Dictionary<CodeEnum, string> codes)
        {
            StringFormat footFormat = new StringFormat();
            footFormat.Trimming = StringTrimming.Word;
            footFormat.FormatFlags = StringFormatFlags.NoWrap;
            footFormat.Alignment = StringAlignment.Far;

            // Both page entries must be present in codes, or the dictionary lookup throws
            // KeyNotFoundException.
            string footer = string.Format("Page {0} Of {1}", codes[CodeEnum.PAGENUMBER],
              codes[CodeEnum.TOTALPAGES]);

            g.DrawString(footer, font,
              Brushes.Black, Rectangle,
              footFormat);
            footFormat.Dispose();
        }
    }
}
