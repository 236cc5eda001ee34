// Stand-in for the commercial PDF renderer TallComponents.PDF.Rasterizer (not served by any registry): only the
// members that PelbeRo.Helpers' ImageHelper uses. It reads each page's box from the PDF and draws pages blank.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace TallComponents.PDF.Rasterizer
{
    /// <summary>
    /// A PDF document read from a stream: its pages in file order, each with the /MediaBox of its page
    /// object, or of its /Pages parent when the page inherits it.
    /// </summary>
    public class Document
    {
        private static readonly Regex s_Object = new Regex(@"\d+\s+\d+\s+obj\b(.*?)\bendobj", RegexOptions.Singleline);
        private static readonly Regex s_Type = new Regex(@"/Type\s*/(Pages?)\b");
        private static readonly Regex s_MediaBox = new Regex(@"/MediaBox\s*\[\s*([-+.\d]+)\s+([-+.\d]+)\s+([-+.\d]+)\s+([-+.\d]+)\s*\]");

        public List<Page> Pages { get; private set; }

        public Document(Stream p_Stream)
        {
            var l_Bytes = new MemoryStream();
            p_Stream.CopyTo(l_Bytes);
            string l_Text = Encoding.GetEncoding("ISO-8859-1").GetString(l_Bytes.ToArray());
            if (!l_Text.StartsWith("%PDF-"))
            {
                throw new InvalidDataException("The stream does not hold a PDF document.");
            }

            Match l_ParentBox = null;
            var l_PageBoxes = new List<Match>();
            foreach (Match l_Object in s_Object.Matches(l_Text))
            {
                Match l_Type = s_Type.Match(l_Object.Groups[1].Value);
                Match l_Box = s_MediaBox.Match(l_Object.Groups[1].Value);
                if (l_Type.Success && l_Type.Groups[1].Value == "Page")
                {
                    l_PageBoxes.Add(l_Box);
                }
                else if (l_Type.Success && l_Box.Success && l_ParentBox == null)
                {
                    l_ParentBox = l_Box;
                }
            }

            this.Pages = new List<Page>();
            foreach (Match l_Box in l_PageBoxes)
            {
                Match l_Use = l_Box.Success ? l_Box : l_ParentBox;
                if (l_Use == null)
                {
                    throw new InvalidDataException("A page of the PDF document has no /MediaBox.");
                }
                this.Pages.Add(new Page(Number(l_Use, 3) - Number(l_Use, 1), Number(l_Use, 4) - Number(l_Use, 2)));
            }
        }

        private static double Number(Match p_Box, int p_Group)
        {
            return double.Parse(p_Box.Groups[p_Group].Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
