/*
 * Turns dash-separated Base64 licence keys into FENSALIXLicence values and keeps accepted keys,
 * with their expiry dates, in the application settings. SaveActivationKey decodes a key through
 * DecryptLicence. It rejects the key if it is undecodable, expired or matches no Owner row;
 * otherwise it writes the key into the setting pair for its licence type and saves. GetLicenceList
 * and GetLicences read those key settings back, the latter decoding each one again, while
 * HasValidLicence looks only at the stored expiry dates. Rejections in SaveActivationKey are
 * reported through warning message boxes and a false result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PelbeRo.Common;

namespace PelbeRo.Licencing {
    public class LicenceManager {
        /// <summary>
        /// Decrypt licence key and return FENSALIX Licence object.
        /// </summary>
        public FENSALIXLicence DecryptLicence(string enteredKey) {
            string licenceKey = "";
            string month = "";
            string year = "";
            string user = "";
            string type = "";
            int userLength = 0;

            // Dashes are removed before decoding, so a key may be entered with or without them;
            // FromBase64String throws FormatException if what remains is not valid Base64.
            byte[] encBytes = Convert.FromBase64String(enteredKey.Replace("-",""));
            // ASCII decoding gives one character per byte, so the character positions used below
            // equal byte offsets; bytes above 127 become '?'.
            licenceKey = new ASCIIEncoding().GetString(encBytes);

            month = licenceKey.Substring(0, 2);
            // The year is always read as 20xx, so "25" becomes 2025.
            year = licenceKey.Substring(10, 2);
            year = "20" + year;

            string value = licenceKey.Substring(2, 1);
            int sp = 0;

            // A digit at position 2 marks Livestock, and that same digit is the user-name length
            // read further down.
            if (int.TryParse(value, out sp)) {
                type = "Livestock";
            } else {
                // Most types match on the first letter of this two-character code alone, but
                // Abattoir needs exactly "AT", so any other code starting with A falls through to
                // null.
                value = licenceKey.Substring(2, 2);
                if (value.StartsWith("C")) {
                    type = "Companion";
                } else if (value.StartsWith("E")) {
                    type = "Birds & Exotic";
                } else if (value.StartsWith("G")) {
                    type = "Wildlife";
                } else if (value.StartsWith("M")) {
                    type = "Microchip";
                } else if (value == "AT") {
                    type = "Abattoir";
                } else if (value.StartsWith("O")) {
                    type = "Ostrich";
                } else {
                    return null;
                }
            }

            //now we've found the licence we need to locate the user name
            if (type == "Abattoir") {
                if (!int.TryParse(licenceKey.Substring(4, 1), out userLength)) {
                    return null;
                } else {
                    // Substring throws ArgumentOutOfRangeException if the text is shorter than
                    // start plus length; for example, length 9 from position 5 needs 14
                    // characters.
                    user = licenceKey.Substring(5, userLength);
                }
            } else if (type == "Livestock") {
                if (!int.TryParse(licenceKey.Substring(2, 1), out userLength)) {
                    return null;
                } else {
                    user = licenceKey.Substring(3, userLength);
                }
            } else {
                if (!int.TryParse(licenceKey.Substring(3, 1), out userLength)) {
                    return null;
                } else {
                    user = licenceKey.Substring(4, userLength);
                }
            }

            // int.Parse throws FormatException for non-digit month or year text, and DateTime
            // throws ArgumentOutOfRangeException for a month outside 1-12, so these cases raise
            // instead of returning null.
            return new FENSALIXLicence(user, type, new DateTime(int.Parse(year), int.Parse(month), 1)); ;
        }

        /// <summary>
        /// Returns true only after the key is stored and the settings saved; every rejection shows
        /// a warning and returns false with the settings unchanged.
        /// </summary>
        public bool SaveActivationKey(string licenceKey) {
            FENSALIXLicence licence = DecryptLicence(licenceKey);

            if (licence == null) {
                // Reached when DecryptLicence returns null; keys that make it throw never get
                // here.
                MessageBox.Show("This licence entered is not valid and cannot be processed.", "Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //check the expiry date
            if (licence.ExpiryDate < DateTime.Now) {
                MessageBox.Show(String.Format("Licence for user {0} expires on {1}.\nThis licence has already expired and cannot be used.\nPlease use a different licence.", licence.UserName, licence.ExpiryDate.ToString("dd/MM/yyyy")), "Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //now check to see if user exists
            System.Data.DataTable dt = DbObject.ExecuteSQLString("SELECT * FROM Owner WHERE CONVERT(varchar, Username) like '" + licence.UserName.Replace("'", "''") + "%'", "Owner");
            if (dt != null && dt.Rows.Count > 0) {
                // The key is stored exactly as entered, dashes included, which DecryptLicence
                // accepts again when GetLicences reads it back.
                switch (licence.LicenceType) {
                    case "Abattoir":
                        Properties.Settings.Default.AbattoirLicenceKey = licenceKey;
                        Properties.Settings.Default.AbattoirExpiryDate = licence.ExpiryDate;
                        break;
                    case "Birds & Exotic":
                        Properties.Settings.Default.BirdsLicenceKey = licenceKey;
                        Properties.Settings.Default.BirdsExpiryDate = licence.ExpiryDate;
                        break;
                    case "Companion":
                        Properties.Settings.Default.CompanionLicenceKey = licenceKey;
                        Properties.Settings.Default.CompanionExpiryDate = licence.ExpiryDate;
                        break;
                    case "Livestock":
                        Properties.Settings.Default.LivestockLicenceKey = licenceKey;
                        Properties.Settings.Default.LivestockExpiryDate = licence.ExpiryDate;
                        break;
                    case "Ostrich":
                        Properties.Settings.Default.OstrichLicenceKey = licenceKey;
                        Properties.Settings.Default.OstrichExpiryDate = licence.ExpiryDate;
                        break;
                    case "Wildlife":
                        Properties.Settings.Default.WildlifeLicenceKey = licenceKey;
                        Properties.Settings.Default.WildlifeExpiryDate = licence.ExpiryDate;
                        break;
                    case "Microchip":
                        Properties.Settings.Default.MicrochipLicenceKey = licenceKey;
                        Properties.Settings.Default.MicrochipExpiryDate = licence.ExpiryDate;
                        //microchip licence allows user to get onto bird companion and wildlife aswell
                        Properties.Settings.Default.BirdsLicenceKey = licenceKey;
                        Properties.Settings.Default.BirdsExpiryDate = licence.ExpiryDate;
                        Properties.Settings.Default.CompanionLicenceKey = licenceKey;
                        Properties.Settings.Default.CompanionExpiryDate = licence.ExpiryDate;
                        Properties.Settings.Default.WildlifeLicenceKey = licenceKey;
                        Properties.Settings.Default.WildlifeExpiryDate = licence.ExpiryDate;
                        break;
                    default:
                        MessageBox.Show(String.Format("Licence for user {0} expires on {1}.\nThis licence type is not valid and cannot be used.\nPlease use a different licence", licence.UserName, licence.ExpiryDate.ToString("dd/MM/yyyy")), "Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                }
                // The assignments above change only the in-memory settings until Save persists
                // them.
                Properties.Settings.Default.Save();
                return true;
            } else {
                // Shown when the query returns a null table or no rows.
                MessageBox.Show(String.Format("Licence for user {0} expires on {1}.\nThe user does not exist in the database and cannot be used.\nPlease load the restore the user before trying again or use a different licence", licence.UserName, licence.ExpiryDate.ToString("dd/MM/yyyy")), "Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }  
        }

        /// <summary>
        /// Maps each non-empty key setting to its type label. A Microchip key can appear under up
        /// to four labels, Birds &amp; Exotic, Companion, Wildlife and Microchip, because
        /// SaveActivationKey copies it into those slots. Each label is added at most once, so Add
        /// never meets a duplicate.
        /// </summary>
        public Dictionary<string, string> GetLicenceList() {
            Dictionary<string, string> licences = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(Properties.Settings.Default.LivestockLicenceKey)) {
               licences.Add("Livestock",Properties.Settings.Default.LivestockLicenceKey);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.AbattoirLicenceKey)) {
               licences.Add("Abattoir", Properties.Settings.Default.AbattoirLicenceKey);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.BirdsLicenceKey)) {
               licences.Add("Birds & Exotic", Properties.Settings.Default.BirdsLicenceKey);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.CompanionLicenceKey)) {
               licences.Add("Companion", Properties.Settings.Default.CompanionLicenceKey);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.OstrichLicenceKey)) {
               licences.Add("Ostrich", Properties.Settings.Default.OstrichLicenceKey);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.WildlifeLicenceKey)) {
               licences.Add("Wildlife", Properties.Settings.Default.WildlifeLicenceKey);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.MicrochipLicenceKey)) {
               licences.Add("Microchip", Properties.Settings.Default.MicrochipLicenceKey);
            }
            return licences;
        }

        /// <summary>
        /// Decodes each stored key again, in the order Livestock, Abattoir, Birds, Companion,
        /// Ostrich, Wildlife, Microchip. The type comes from the key, not the slot, so a saved
        /// Microchip key yields up to four entries, all of type Microchip. A stored key that no
        /// longer decodes to a licence adds null.
        /// </summary>
        public List<FENSALIXLicence> GetLicences() {
            List<FENSALIXLicence> licences = new List<FENSALIXLicence>();
            if (!string.IsNullOrEmpty(Properties.Settings.Default.LivestockLicenceKey)) {
                FENSALIXLicence fensalix = DecryptLicence(Properties.Settings.Default.LivestockLicenceKey);
                licences.Add(fensalix);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.AbattoirLicenceKey)) {
                FENSALIXLicence fensalix = DecryptLicence(Properties.Settings.Default.AbattoirLicenceKey);
                licences.Add(fensalix);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.BirdsLicenceKey)) {
                FENSALIXLicence fensalix = DecryptLicence(Properties.Settings.Default.BirdsLicenceKey);
                licences.Add(fensalix);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.CompanionLicenceKey)) {
                FENSALIXLicence fensalix = DecryptLicence(Properties.Settings.Default.CompanionLicenceKey);
                licences.Add(fensalix);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.OstrichLicenceKey)) {
                FENSALIXLicence fensalix = DecryptLicence(Properties.Settings.Default.OstrichLicenceKey);
                licences.Add(fensalix);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.WildlifeLicenceKey)) {
                FENSALIXLicence fensalix = DecryptLicence(Properties.Settings.Default.WildlifeLicenceKey);
                licences.Add(fensalix);
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.MicrochipLicenceKey)) {
                FENSALIXLicence fensalix = DecryptLicence(Properties.Settings.Default.MicrochipLicenceKey);
                licences.Add(fensalix);
            }
            return licences;

        }

        /// <summary>
        /// Returns true if any of six stored expiry dates is later than the current local time.
        /// MicrochipExpiryDate is not read, so a Microchip licence counts only through the Birds,
        /// Companion and Wildlife dates it also sets.
        /// </summary>
        public bool HasValidLicence() {
            if (Properties.Settings.Default.AbattoirExpiryDate > DateTime.Now){
                return true;
            }
            if (Properties.Settings.Default.BirdsExpiryDate > DateTime.Now){
                return true;
            }
            if (Properties.Settings.Default.CompanionExpiryDate > DateTime.Now){
                return true;
            }
            if (Properties.Settings.Default.LivestockExpiryDate > DateTime.Now){
                return true;
            }
            if (Properties.Settings.Default.OstrichExpiryDate > DateTime.Now){
                return true;
            }
            if (Properties.Settings.Default.WildlifeExpiryDate > DateTime.Now){
                return true;
            }
            return false;
        }

    }
}
