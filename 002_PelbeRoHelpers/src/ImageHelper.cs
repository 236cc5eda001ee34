/*
 * Decodes an image or a PDF, given as a file path or a byte array, and makes a larger picture and
 * a smaller thumbnail from it. Both constructors hand off to ProcessData, which sets FileExt and
 * IsPdf, decodes a Bitmap, passes it to ResizeImage, disposes it and then fills Bytes. A PDF's
 * first page is first rendered to PNG bytes.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using TallComponents.PDF.Rasterizer;
using PelbeRo.Common;

namespace PelbeRo.Helpers
{
    public class ImageHelper
    {
        public bool IsPdf { get; private set; }
        public Image Picture { get; private set; }
        public Image Thumbnail { get; private set; }
        public byte[] Bytes
        {
            get;
            set;
        }
        public string FileExt { get; private set; }

        public ImageHelper(string filename, string ext)
        {
            byte[] bytes = System.IO.File.ReadAllBytes(filename);
            this.ProcessData(bytes, ext);
        }

        public ImageHelper(byte[] data, string ext)
        {
            this.ProcessData(data, ext);
        }

        private void ProcessData(byte[] data, string ext)
        {
            this.FileExt = ext;
            // Only the exact string "pdf" counts, so "PDF" or ".pdf" go down the bitmap path.
            this.IsPdf = ext == "pdf";

            // A PDF is first rendered to PNG bytes of its first page, so both branches decode
            // through the same Bitmap path.
            Bitmap bmp = this.IsPdf ? new Bitmap(new System.IO.MemoryStream(this.GetData(data))) : new Bitmap(new System.IO.MemoryStream(data));
            this.ResizeImage(bmp);
            bmp.Dispose();
            // Bytes keeps the input for a PDF but is built from Picture otherwise.
            this.Bytes = this.IsPdf ? data : Compression.ImageToByteArray(this.Picture);
        }

        private byte[] GetData(byte[] data)
        {
            var doc = new Document(new System.IO.MemoryStream(data));
            // Only the first page is rendered, at its Width and Height cut down to whole pixels.
            Page oPage = doc.Pages[0];
            using (var img = new Bitmap((int)oPage.Width, (int)oPage.Height))
            {
                Graphics gfx = Graphics.FromImage(img);
                gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                oPage.Draw(gfx);
                gfx.Dispose();
                using (var ms = new System.IO.MemoryStream())
                {
                    img.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        private void ResizeImage(Image bitmap)
        {
            // Both percentages come from the longer side, or the width on a tie. For a 3000x2000
            // image, 60000/3000 gives 20, and 14000/3000 ≈ 4.67 rounds to 5.
            decimal scale = Math.Round(bitmap.Height > bitmap.Width ? decimal.Divide(60000, bitmap.Height) : decimal.Divide(60000, bitmap.Width), 0);
            decimal scale2 = Math.Round(bitmap.Height > bitmap.Width ? decimal.Divide(14000, bitmap.Height) : decimal.Divide(14000, bitmap.Width), 0);
            this.Picture = Compression.ScaleImageByPercent(bitmap, (int)scale);
            this.Thumbnail = Compression.ScaleImageByPercent(bitmap, (int)scale2);
        }
    }
}
