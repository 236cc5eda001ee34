using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;

namespace PelbeRo.Common
{
    public static class LCDHelper
    {
        /// <summary>
        /// Filled once on first access to Bitmaps and kept for the life of the process.
        /// </summary>
        static Dictionary<char, Bitmap> _bitmaps;

        /// <summary>
        /// Gets bitmaps for all the legal characters in the 7 segment LCD display from resources.
        /// </summary>
        public static Dictionary<char, Bitmap> Bitmaps
        {
            get
            {
                // No locking, so two threads reading at first use could both build the dictionary.
                if (_bitmaps != null)
                {
                    return _bitmaps;
                }
                else //This is a bit of optimization magic.  Since it is static, we only want to run this once.
                {
                    _bitmaps = new Dictionary<char, Bitmap>();
                    // The images must exist as embedded resources for each of these characters; a
                    // missing one makes GetManifestFile return null and the Bitmap constructor
                    // throw.
                    string allowedChars = "0123456789bdk";
                    for (int i = 0; i < allowedChars.Length; i++)
                    {
                        char key = allowedChars[i];
                        _bitmaps.Add(key, new Bitmap(LCDHelper.GetManifestFile(key.ToString() + ".png")));
                    }
                    return _bitmaps;
                }
            }
        }

        /// <summary>
        /// The weighing scale output has several rows.  This method is designed
        /// to clip the amount of data so that we can use it for further processing later.  Otherwise we would get all 
        /// the data from the weighing scale.
        /// </summary>
        /// <param name="rawString"></param>
        /// <returns></returns>
        public static string CleanupRawString(string rawString)
        {
            //Get rid of everything that isn't a number being displayed
            string sanitizedString = rawString;
            string allowedChars = "1234567890,.";
            string result = "";
            // Only the row of the first "Gross Wt" is kept, so digits in earlier and later rows
            // are dropped. Without the label the whole string is filtered.
            if (rawString.IndexOf("Gross Wt") > -1)
            {
                sanitizedString = rawString.Substring(rawString.IndexOf("Gross Wt")).Split('\r', '\n')[0];
            }
            foreach (char c in sanitizedString)
            {
                // Digits, commas and points are joined, e.g. "Gross Wt 1,250.5 kg\nNet 900" gives
                // "1,250.5".
                if (allowedChars.IndexOf(c) > -1)
                {
                    result += c.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Tries to parse a string into a decimal.  This is used to find the real weight from the device input.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryToParseDecimal(string value)
        {
            decimal result;
            return Decimal.TryParse(value, out result);
        }

        /// <summary>
        /// Determines if the string given is a legal integer that can be displayed on the 7-segment LCD
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsInteger(string value)
        {
            // The value is escaped and searched for inside the allowed set, so this matches any
            // substring of it, e.g. "3", "45" or "bdk", but not "31"; an empty string never
            // matches.
            Regex regex = new Regex(Regex.Escape(value));
            return value.Length > 0 && regex.Match("0123456789bdk").Success;
        }
        
        /// <summary>
        /// Opens a bitmap file stored as an embedded resource inside the LCD Control
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static Stream GetManifestFile(string file)
        {
            Assembly _Assm;
            // The LCDResources assembly is loaded by name on every call; it must be resolvable
            // from the application folder.
            _Assm = Assembly.Load("LCDResources");

            return _Assm.GetManifestResourceStream("LCDResources.Images." + file);
        }

        /// <summary>
        /// Sets a picturebox to the bitmap for a number.
        /// </summary>
        /// <param name="pb"></param>
        /// <param name="numberToDisplay"></param>
        public static void SetPictureBox(PictureBox pb, string numberToDisplay)
        {
            // Only the first character is shown, so callers pass one character per picture box.
            if (LCDHelper.IsInteger(numberToDisplay))
            {
                pb.Image = (Image)LCDHelper.Bitmaps[numberToDisplay[0]];
            }
        }

        private static byte[] HexStringToByteArray(String s)
        {
            s = s.Replace(" ", "");
            // Spaces are removed first so "0A 1B" and "0A1B" both give two bytes. An odd length
            // leaves a lone final character that Substring cannot take, which throws.
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = (byte)Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        private static string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            return sb.ToString().ToUpper();
        }

        private static string ByteArrayToASCIIString(byte[] data)
        {
            // Bytes above 127 decode as '?'.
            System.Text.ASCIIEncoding ASCII = new System.Text.ASCIIEncoding();
            return ASCII.GetString(data);
        }
    }
}
