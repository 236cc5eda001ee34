/*
 * Exercises ImageHelper on a JPEG file, on PNG bytes and on a minimal one-page PDF. It checks the
 * picture, thumbnail and byte sizes the helper produces, and that PDFs keep their bytes. Encode
 * builds each test image in memory, and AssertJpeg decodes the helper's output to confirm it is
 * JPEG and of the expected size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using PelbeRo.Helpers;
using Xunit;

namespace PelbeRo.Tests
{
    public class ImageHelperTests
    {
        /// <summary>
        /// Saves a blank bitmap of the given size in the given format and returns the encoded
        /// bytes. JPEGs are patched so that they carry a resolution.
        /// </summary>
        private static byte[] Encode(int p_Width, int p_Height, ImageFormat p_Format)
        {
            var l_Stream = new MemoryStream();
            new Bitmap(p_Width, p_Height).Save(l_Stream, p_Format);
            byte[] l_Bytes = l_Stream.ToArray();
            if (p_Format == ImageFormat.Jpeg)
            {
                // A photo states its resolution in the JFIF header (96 dots per inch here). Mono's encoder writes
                // none, and Mono decodes such a JPEG with resolution 0, which ScaleImageByPercent cannot copy.
                Assert.Equal("JFIF", Encoding.ASCII.GetString(l_Bytes, 6, 4));
                // In a JFIF header, offset 13 is the density-units byte (1 means dots per inch),
                // and offsets 15 and 17 are the low bytes of the big-endian X and Y densities.
                // Only the low bytes are written.
                l_Bytes[13] = 1;
                l_Bytes[15] = 96;
                l_Bytes[17] = 96;
            }
            return l_Bytes;
        }

        private static void AssertJpeg(byte[] p_Bytes, Size p_Size)
        {
            // Decoding from a stream rather than trusting the helper's Picture shows that the
            // Bytes themselves are a valid JPEG of the given size.
            using (var l_Image = Image.FromStream(new MemoryStream(p_Bytes)))
            {
                Assert.Equal(ImageFormat.Jpeg, l_Image.RawFormat);
                Assert.Equal(p_Size, l_Image.Size);
            }
        }

        [Fact]
        public void JpegFile_IsShrunkToAbout600()
        {
            string l_File = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            File.WriteAllBytes(l_File, Encode(1200, 800, ImageFormat.Jpeg));
            try
            {
                var l_Helper = new ImageHelper(l_File, "jpg");

                Assert.False(l_Helper.IsPdf);
                Assert.Equal("jpg", l_Helper.FileExt);
                // 1200 x 800 halves to 600 x 400, keeping the 3:2 shape. The thumbnail is 144 x
                // 96, the same shape again.
                Assert.Equal(new Size(600, 400), l_Helper.Picture.Size);
                Assert.Equal(new Size(144, 96), l_Helper.Thumbnail.Size);
                AssertJpeg(l_Helper.Bytes, new Size(600, 400));
            }
            finally
            {
                File.Delete(l_File);
            }
        }

        [Fact]
        public void PngBytes_AreEnlargedByTheLongerSide()
        {
            var l_Helper = new ImageHelper(Encode(300, 450, ImageFormat.Png), "png");

            Assert.False(l_Helper.IsPdf);
            // The 300 x 450 source grows to 399 x 598: its longer side goes from 450 to 598 and
            // the width follows. The output stays JPEG even though the input was PNG.
            Assert.Equal(new Size(399, 598), l_Helper.Picture.Size);
            Assert.Equal(new Size(93, 139), l_Helper.Thumbnail.Size);
            AssertJpeg(l_Helper.Bytes, new Size(399, 598));
        }

        [Fact]
        public void Pdf_GivesItsPageAndKeepsItsBytes()
        {
            byte[] l_Pdf = Encoding.ASCII.GetBytes(
                "%PDF-1.4\n" +
                "1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n" +
                "2 0 obj << /Type /Pages /Kids [3 0 R] /Count 1 >> endobj\n" +
                "3 0 obj << /Type /Page /Parent 2 0 R /MediaBox [10 20 310 620] >> endobj\n" +
                "trailer << /Root 1 0 R >>\n%%EOF\n");

            var l_Helper = new ImageHelper(l_Pdf, "pdf");

            Assert.True(l_Helper.IsPdf);
            // Assert.Same shows that the helper hands back the very PDF array it was given, not a
            // re-encoded copy.
            Assert.Same(l_Pdf, l_Helper.Bytes);
            // The picture takes the MediaBox size: 310 − 10 = 300 wide and 620 − 20 = 600 high.
            Assert.Equal(new Size(300, 600), l_Helper.Picture.Size);
            Assert.Equal(new Size(69, 138), l_Helper.Thumbnail.Size);
            // The page has no content stream, so its rendered centre at (150, 300) is plain white.
            Assert.Equal(Color.FromArgb(255, 255, 255), ((Bitmap)l_Helper.Picture).GetPixel(150, 300));
        }
    }
}
