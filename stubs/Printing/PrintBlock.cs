// Stand-in for the print library Printing.DataGridViewPrint (not served by any registry): only the
// members that PelbeRo.Common's HeaderPrintBlock and FooterPrintBlock use.
using System.Collections.Generic;
using System.Drawing;

namespace Printing.DataGridViewPrint
{
    /// <summary>
    /// A block of a printed page: the printer asks for its size, places it in Rectangle, then has it
    /// draw itself there.
    /// </summary>
    public abstract class PrintBlock
    {
        public RectangleF Rectangle { get; set; }

        public abstract SizeF GetSize(Graphics g, DocumentMetrics metrics);

        public abstract void Draw(Graphics g, Dictionary<CodeEnum, string> codes);
    }

    /// <summary>
    /// The measures of the page being printed.
    /// </summary>
    public class DocumentMetrics
    {
        public int PrintAbleWidth { get; set; }
    }

    /// <summary>
    /// The codes whose values the printer hands to each block when it draws.
    /// </summary>
    public enum CodeEnum
    {
        PAGENUMBER,
        TOTALPAGES
    }
}
