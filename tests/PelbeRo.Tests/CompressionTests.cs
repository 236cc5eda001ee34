/*
 * Round-trip tests of the Compression helpers. A DataSet goes through serialization and gzip and
 * back, a file is packed to a ".gz" beside it and unpacked again, and a bitmap is re-encoded as
 * JPEG bytes and scaled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PelbeRo.Common;
using Xunit;

namespace PelbeRo.Tests
{
    public class CompressionTests
    {
        [Fact]
        public void ObjectToByteArray_CompressBytes_RoundTrip()
        {
            var l_Package = new DataSet();
            l_Package.Tables.Add("Animal").Columns.Add("Animal_ID");
            l_Package.Tables[0].Rows.Add("A1");
            // Many rows, so that the packed data fills only part of the stream's buffer.
            for (int l_I = 2; l_I <= 2000; l_I++)
                l_Package.Tables[0].Rows.Add("A" + l_I);

            byte[] l_Bytes = Compression.ObjectToByteArray(l_Package);
            // The data is packed twice over: first serialized to bytes, then gzipped.
            byte[] l_Packed = Compression.CompressBytes(l_Bytes);
            var l_Back = (DataSet)Compression.ByteArrayToObject(Compression.DecompressBytes(l_Packed));

            Assert.Equal("A1", l_Back.Tables["Animal"].Rows[0]["Animal_ID"]);
            // The gzip data ends with the unpacked length, with nothing after it.
            Assert.Equal(l_Bytes.Length, BitConverter.ToInt32(l_Packed, l_Packed.Length - 4));
            // A null object gives null bytes instead of an exception.
            Assert.Null(Compression.ObjectToByteArray(null));
        }

        [Fact]
        public void CompressAndDecompress_File()
        {
            string l_File = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(l_File, new string('x', 1000) + "end");
            try
            {
                // Compress is expected to write l_File + ".gz". The source is then deleted, so
                // Decompress has to recreate it.
                Compression.Compress(l_File);
                File.Delete(l_File);
                // A thousand repeated characters are expected to pack well below their size.
                Assert.True(new FileInfo(l_File + ".gz").Length < 1000);

                Compression.Decompress(l_File + ".gz");
                Assert.Equal(new string('x', 1000) + "end", File.ReadAllText(l_File));
            }
            finally
            {
                // File.Delete does not throw for a missing file, so both paths are removed
                // whichever step failed.
                File.Delete(l_File);
                File.Delete(l_File + ".gz");
            }
        }

        [Fact]
        public void ImageToByteArray_And_ScaleImageByPercent()
        {
            // A picture as the program gets it: decoded from uploaded PNG bytes.
            var l_Upload = new MemoryStream();
            new Bitmap(40, 20).Save(l_Upload, ImageFormat.Png);
            // Decoded from a stream, the bitmap carries a PNG RawFormat, so the JPEG assert shows
            // that the bytes are re-encoded.
            var l_Picture = new Bitmap(new MemoryStream(l_Upload.ToArray()));
            l_Picture.Tag = "tag";

            using (var l_Jpeg = Image.FromStream(new MemoryStream(Compression.ImageToByteArray(l_Picture))))
            {
                Assert.Equal(ImageFormat.Jpeg, l_Jpeg.RawFormat);
                Assert.Equal(new Size(40, 20), l_Jpeg.Size);
            }
            // Fifty percent halves each side, from 40×20 to 20×10, and the Tag carries over to the
            // scaled copy.
            Image l_Half = Compression.ScaleImageByPercent(l_Picture, 50);
            Assert.Equal(new Size(20, 10), l_Half.Size);
            Assert.Equal("tag", l_Half.Tag);
        }
    }
}
