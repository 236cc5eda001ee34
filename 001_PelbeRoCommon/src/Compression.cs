/*
 * Converts objects and images to byte arrays, rebuilds objects from bytes, gzip-compresses and
 * decompresses files and byte arrays, builds a dashed code from a short text, and scales images.
 * The methods share no state, and each can be called on its own. Both decompress methods read the
 * gzip data twice: the first pass only counts the decompressed bytes in 100-byte chunks, and the
 * second fills an array of exactly that size. The file methods write their result beside the
 * source file, with ".gz" added to the name or removed from it.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.IO.Compression;

namespace PelbeRo.Common
{
    public static class Compression
    {
        /// <summary>
        /// Returns null for null input; otherwise the object graph must be serializable, or
        /// Serialize throws.
        /// </summary>
        public static byte[] ObjectToByteArray(Object obj)
        {
            if (obj == null)
                return null;
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }

        /// <summary>
        /// Always re-encodes as JPEG, whatever the source format was, so the bytes are lossy and
        /// carry no transparency.
        /// </summary>
        public static byte[] ImageToByteArray(Image image)
        {
            byte[] mybyte;
            MemoryStream _memorystream = new MemoryStream();
            image.Save(_memorystream, System.Drawing.Imaging.ImageFormat.Jpeg);
            mybyte = _memorystream.ToArray();
            _memorystream.Close();
            return mybyte;
        }

        /// <summary>
        /// Reverses ObjectToByteArray; the caller casts the result to the expected type.
        /// </summary>
        public static Object ByteArrayToObject(byte[] arrBytes)
        {
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binForm = new BinaryFormatter();
            memStream.Write(arrBytes, 0, arrBytes.Length);
            // Write leaves the position at the end, so without this rewind Deserialize would start
            // reading at the end of the stream.
            memStream.Seek(0, SeekOrigin.Begin);
            Object obj = (Object)binForm.Deserialize(memStream);
            return obj;
        }

        /// <summary>
        /// Reads the whole file into memory and writes the compressed copy to filename + ".gz",
        /// overwriting any existing file of that name.
        /// </summary>
        public static void Compress(string filename)
        {
            FileStream sourceFile = null;
            GZipStream compressionStream = null;

            try
            {
                sourceFile = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] sourceBytes = new byte[sourceFile.Length];
                sourceFile.Read(sourceBytes, 0, sourceBytes.Length);
                sourceFile.Close();

                MemoryStream memoryStream = new MemoryStream();
                // leaveOpen is true so that closing the gzip stream, which flushes its final block
                // and footer, does not also close memoryStream before it is written out.
                compressionStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
                compressionStream.Write(sourceBytes, 0, sourceBytes.Length);
                compressionStream.Close();

                FileStream compressionFile = new FileStream(filename + ".gz", FileMode.Create);
                // GetBuffer may return an array longer than the data, so Length limits the write
                // to the real compressed bytes.
                compressionFile.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                compressionFile.Close();
            }
            finally
            {
                // Close on a stream that is already closed does nothing, so these calls only
                // matter when an exception skipped the earlier ones.
                if (sourceFile != null)
                    sourceFile.Close();
                if (compressionStream != null)
                    compressionStream.Close();
            }
        }

        /// <summary>
        /// Restores "name.ext.gz" to "name.ext"; Replace removes every ".gz" in the path, not just
        /// the last one.
        /// </summary>
        public static void Decompress(string filename)
        {
            FileStream sourceFile = null;
            GZipStream decompressionStream = null;
            try
            {
                sourceFile = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                decompressionStream = new GZipStream(sourceFile, CompressionMode.Decompress);
                int size = 0;
                int n = 0;
                byte[] tmpBytes = new byte[100];
                while (true)
                {
                    n = decompressionStream.Read(tmpBytes, 0, 100);
                    if (n == 0)
                        break;
                    size += n;
                }
                decompressionStream.Close();

                // A gzip stream cannot be rewound, and closing it also closed sourceFile, so the
                // file is opened again for the second pass.
                sourceFile = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                decompressionStream = new GZipStream(sourceFile, CompressionMode.Decompress);
                byte[] sourceBytes = new byte[size];
                // One Read may return less than asked for, so it is repeated until all counted bytes are in.
                int offset = 0;
                while (offset < size && (n = decompressionStream.Read(sourceBytes, offset, size - offset)) > 0)
                {
                    offset += n;
                }
                decompressionStream.Close();

                FileStream decompressedFile = new FileStream(filename.Replace(".gz", ""), FileMode.Create);
                decompressedFile.Write(sourceBytes, 0, sourceBytes.Length);
                decompressedFile.Close();
            }
            finally
            {
                if (sourceFile != null)
                    sourceFile.Close();
                if (decompressionStream != null)
                    decompressionStream.Close();
            }
        }

        /// <summary>
        /// Compresses in memory; empty input still yields a valid gzip header and footer, and a
        /// null buffer throws.
        /// </summary>
        public static byte[] CompressBytes(byte[] buffer)
        {
            GZipStream compressionStream = null;
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                compressionStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
                compressionStream.Write(buffer, 0, buffer.Length);
                compressionStream.Close();
                // The return value is computed before the finally block runs its second, harmless
                // Close.
                return memoryStream.ToArray();
            }
            finally
            {
                if (compressionStream != null)
                    compressionStream.Close();
            }
        }

        public static byte[] DecompressBytes(byte[] inBuffer)
        {
            GZipStream decompressionStream = null;
            try
            {
                MemoryStream inStream = new MemoryStream(inBuffer);
                // A second stream over the same bytes is needed because the first pass consumes
                // and closes inStream.
                MemoryStream unCompressStream = new MemoryStream(inBuffer);
                decompressionStream = new GZipStream(inStream, CompressionMode.Decompress);
                int size = 0;
                int n = 0;
                byte[] tmpBytes = new byte[100];
                while (true)
                {
                    n = decompressionStream.Read(tmpBytes, 0, 100);
                    if (n == 0)
                        break;
                    size += n;
                }
                decompressionStream.Close();

                decompressionStream = new GZipStream(unCompressStream, CompressionMode.Decompress);
                byte[] outBytes = new byte[size];
                // One Read may return less than asked for, so it is repeated until all counted bytes are in.
                int offset = 0;
                while (offset < size && (n = decompressionStream.Read(outBytes, offset, size - offset)) > 0)
                {
                    offset += n;
                }
                decompressionStream.Close();

                return outBytes;
            }
            finally
            {
                if (decompressionStream != null)
                    decompressionStream.Close();
            }
        }
        
        /// <summary>
        /// Builds a 16-character code in four dash-separated groups from the text and a date six
        /// months ahead. For example, "AB" is padded with 5 random digits, and the month, the digit
        /// 2 and the year's last two digits are added around it, for 2 + 1 + 7 + 2 = 12 characters.
        /// Twelve ASCII bytes give exactly 16 Base64 characters. Null text throws at Trim.
        /// </summary>
        public static string EncryptString(string text)
        {
            DateTime dtTimeNow = DateTime.Now.AddMonths(6);
            Random random = null;
            int iStart = 1000000;
            int iEnd = 9999999;
            int iRandomNmbr = 0;
            string strCode = "";
            string strYear = "";
            string strReturn = text;

            strCode = dtTimeNow.Month.ToString();
            strYear = dtTimeNow.Year.ToString();

            // A two-digit month keeps the assembled text at 12 characters.
            if (strCode.Length == 1)
                strCode = "0" + strCode;

            // Longer text is cut to 7 characters and iRandomNmbr stays 0, so the length digit
            // added later is 7.
            if (text.Trim().Length > 7)
                text = text.Substring(0, 7);

            else if (text.Trim().Length < 7)
            {
                iRandomNmbr = 7 - text.Trim().Length;
                random = new Random();
                // Substring picks range bounds with as many digits as are missing; for 5 missing
                // digits that is 10000 to 99999. Next excludes the upper bound.
                text = text + random.Next(int.Parse(iStart.ToString().Substring(0, iRandomNmbr)), int.Parse(iEnd.ToString().Substring(0, iRandomNmbr))).ToString();
            }

            text = strCode + (7 - iRandomNmbr).ToString() + text + strYear.Substring(2, 2);

            // Non-ASCII characters encode to more than one UTF-8 byte, which changes the Base64
            // length. In that case the original, untouched input is returned.
            string strHashData = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));

            //Generate the license format for PelbeRo 
            //If the encoded text is not 16 characters long, return it as is.
            if (strHashData.Length == 16)
            {
                strReturn = strHashData.Substring(0, 4) + "-";
                strReturn = strReturn + strHashData.Substring(4, 4) + "-";
                strReturn = strReturn + strHashData.Substring(8, 4) + "-";
                strReturn = strReturn + strHashData.Substring(12, 4);
            }

            return strReturn;
        }

        /// <summary>
        /// Scales both sides by Percent/100 with truncation; 50 on 640x480 gives 320x240. A result
        /// of 0 pixels makes the Bitmap constructor throw. The source image is left for the caller
        /// to dispose.
        /// </summary>
        public static Image ScaleImageByPercent(Image imgPhoto, int Percent)
        {
            float nPercent = ((float)Percent / 100);

            // First Scaled to percent
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            // The output is always 24-bit RGB, so any alpha channel in the source is dropped.
            Bitmap bmPhotoFree = new Bitmap(destWidth, destHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);             
            // Copying the source DPI keeps resolution metadata consistent with the original.
            bmPhotoFree.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhotoFree);
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // The whole source rectangle is mapped onto the whole destination rectangle, so the
            // aspect ratio is kept as far as truncation allows.
            grPhoto.DrawImage(imgPhoto, new Rectangle(destX, destY, destWidth, destHeight),
                new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), System.Drawing.GraphicsUnit.Pixel);

            // The Tag is copied so data attached to the original travels with the scaled copy.
            bmPhotoFree.Tag = imgPhoto.Tag;

            grPhoto.Dispose();
            return bmPhotoFree;        
        }
    }
}
