/*
 * Maps one animal record from a DataTable into public fields, reading every value from the first
 * row by column name. Text columns are copied with ToString, while CapturedDateTime, BirthDate,
 * PurchaseDate and Weight are parsed into typed values, the last two only when non-empty. Most
 * columns must exist in the table. WeightVariance, SecondaryTag, AnimalImage and AnimalCertificate
 * are first checked with Columns.Contains and left null when absent. CreateAnimalDataTable builds
 * a table with one blank row whose columns are a subset of the names the constructor reads, most
 * of them typed as string.
 */
using System;
using System.Data;

namespace PelbeRo.Data
{
    public class AnimalObj
    {
        public string Animal_ID;
        public DateTime CapturedDateTime;
        public string AnimalType_ID;
        public string Classification;
        public string AnimalStatus;
        public string StatusDescription;
        public string Location_ID;
        public string Paddock_ID;
        public DateTime BirthDate;
        public string AnimalGender;
        public string OtherTag_ID;
        public string BrandingNumber;
        public string EarTattoo;
        public string HRTagNumber;
        public string IFSCode;
        public string UAID;
        public string AnimalRegNo;
        public string DNANumber;
        public decimal Weight;
        public string DispatchReferenceNo;
        public string Note;
        public string Birth_ID;
        public string SupplierOrigin;
        public string RFIDNo;
        public string LIDCATLibraryNo;
        public string LIDCATAdministrator;
        public DateTime PurchaseDate;
        /// <summary>
        /// Kept as text even though CreateAnimalDataTable types this column as DateTime; ToString
        /// formats such a value using the current culture.
        /// </summary>
        public string InactiveDate;
        public string Standing_Days;

        public string Birth_of;
        public string Colour;
        public string WoolFibreThickness;
        public string AuthorizationNo;
        public string OriginExportRegNo;
        public string DestExportRegNo;
        public string BirdAge;
        public string NCDCertNo;

        public string Microchip;
        public string BreedersCertificate;

        public string PolicySupplier;
        public string PolicyNumber;

        public string WeightVariance;
        public string SecondaryTag;
        /// <summary>
        /// Holds the row's own array, since the cast does not copy it; null when the column is
        /// absent or DBNull.
        /// </summary>
        public byte[] AnimalImage;
        public byte[] AnimalCertificate;
        public string CertificateType;
        public string TaggerName;

        public string CaseNumber;

        /// <summary>
        /// Reads only the first row. An empty table throws IndexOutOfRangeException, and any
        /// unconditionally read column missing from the table throws ArgumentException.
        /// </summary>
        public AnimalObj(DataTable dt)
        {
            // ToString turns DBNull into an empty string, so null database values arrive as "" in
            // the string fields.
            Animal_ID = dt.Rows[0]["Animal_ID"].ToString();
            // DateTime.Parse uses the current culture and throws FormatException on an empty
            // value, which is what a DBNull cell becomes through ToString.
            CapturedDateTime = DateTime.Parse(dt.Rows[0]["CapturedDateTime"].ToString());
            InactiveDate = dt.Rows[0]["InactiveDate"].ToString();
            Standing_Days = dt.Rows[0]["Standing_Days"].ToString();
            Birth_of = dt.Rows[0]["Birth_of"].ToString();
            AnimalType_ID = dt.Rows[0]["AnimalType_ID"].ToString();
            Classification = dt.Rows[0]["Classification"].ToString();
            AnimalStatus = dt.Rows[0]["AnimalStatus"].ToString();
            StatusDescription = dt.Rows[0]["StatusDescription"].ToString();
            Location_ID = dt.Rows[0]["Location_ID"].ToString();
            Paddock_ID = dt.Rows[0]["Paddock_ID"].ToString();
            BirthDate = DateTime.Parse(dt.Rows[0]["BirthDate"].ToString());
            AnimalGender = dt.Rows[0]["AnimalGender"].ToString();
            OtherTag_ID = dt.Rows[0]["OtherTag_ID"].ToString();
            BrandingNumber = dt.Rows[0]["BrandingNumber"].ToString();
            EarTattoo = dt.Rows[0]["EarTattoo"].ToString();
            HRTagNumber = dt.Rows[0]["HRTagNumber"].ToString();
            IFSCode = dt.Rows[0]["IFSCode"].ToString();
            UAID = dt.Rows[0]["UAID"].ToString();
            AnimalRegNo = dt.Rows[0]["AnimalRegNo"].ToString();
            DNANumber = dt.Rows[0]["DNANumber"].ToString();
            // A DBNull weight becomes "" through ToString, so this test leaves Weight at its
            // default of 0; non-numeric text still makes decimal.Parse throw.
            if (dt.Rows[0]["Weight"] != null &&
                !dt.Rows[0]["Weight"].ToString().Equals(""))
            {
                Weight = decimal.Parse(dt.Rows[0]["Weight"].ToString());
            }
            DispatchReferenceNo = dt.Rows[0]["DispatchReferenceNo"].ToString();
            Note = dt.Rows[0]["Note"].ToString();
            Birth_ID = dt.Rows[0]["Birth_ID"].ToString();
            SupplierOrigin = dt.Rows[0]["SupplierOrigin"].ToString();
            RFIDNo = dt.Rows[0]["RFIDNo"].ToString();
            LIDCATLibraryNo = dt.Rows[0]["LIDCATLibraryNo"].ToString();
            LIDCATAdministrator = dt.Rows[0]["LIDCATAdministrator"].ToString();
            // Trim also skips whitespace-only text. When skipped, PurchaseDate stays at
            // DateTime.MinValue, whereas BirthDate has no such guard and must always parse.
            if (dt.Rows[0]["PurchaseDate"] != null &&
                !dt.Rows[0]["PurchaseDate"].ToString().Trim().Equals(""))
            {
                PurchaseDate = DateTime.Parse(dt.Rows[0]["PurchaseDate"].ToString());
            }
            Colour = dt.Rows[0]["Colour"].ToString();
            WoolFibreThickness = dt.Rows[0]["WoolFibreThickness"].ToString();
            AuthorizationNo = dt.Rows[0]["AuthorizationNo"].ToString();
            OriginExportRegNo = dt.Rows[0]["OriginExportRegNo"].ToString();
            DestExportRegNo = dt.Rows[0]["DestExportRegNo"].ToString();
            BirdAge = dt.Rows[0]["BirdAge"].ToString();
            NCDCertNo = dt.Rows[0]["NCDCertNo"].ToString();
            Microchip = dt.Rows[0]["Microchip"].ToString();
            BreedersCertificate = dt.Rows[0]["BreedersCertificate"].ToString();
            PolicySupplier = dt.Rows[0]["PolicySupplier"].ToString();
            PolicyNumber = dt.Rows[0]["PolicyNumber"].ToString();
            // These columns are optional: when one is missing, its field stays null instead of
            // throwing the way the unguarded reads do.
            if(dt.Columns.Contains("WeightVariance") && dt.Rows[0]["WeightVariance"] != null)
            {
                WeightVariance = dt.Rows[0]["WeightVariance"].ToString();
            }
            if(dt.Columns.Contains("SecondaryTag") && dt.Rows[0]["SecondaryTag"] != null)
            {
                SecondaryTag = dt.Rows[0]["SecondaryTag"].ToString();
            }
            // The DBNull test avoids an InvalidCastException from casting DBNull to byte[]; any
            // other stored value must already be a byte array.
            if (dt.Columns.Contains("AnimalImage") && dt.Rows[0]["AnimalImage"] != null && dt.Rows[0]["AnimalImage"] != DBNull.Value)
            {
                AnimalImage = (byte[])dt.Rows[0]["AnimalImage"];
            }

            if (dt.Columns.Contains("AnimalCertificate") && dt.Rows[0]["AnimalCertificate"] != null && dt.Rows[0]["AnimalCertificate"] != DBNull.Value)
            {
                AnimalCertificate = (byte[])dt.Rows[0]["AnimalCertificate"];
            }
            // Read without a column check, so these three columns must be present in the table.
            CertificateType = dt.Rows[0]["CertificateType"].ToString();
            TaggerName = dt.Rows[0]["TaggerName"].ToString();
            CaseNumber = dt.Rows[0]["CaseNumber"].ToString();
        }

        /// <summary>
        /// Builds an animal table with one blank row, so callers can set values through Rows[0] by
        /// column name. Every column is string except InactiveDate, which is DateTime.
        /// </summary>
        public static DataTable CreateAnimalDataTable()
        {
            DataTable animalDt = new DataTable
            {
                Columns =
                {
                    {"Animal_ID", typeof (string)},
                    {"CapturedDateTime", typeof (string)},
                    {"AnimalType_ID", typeof (string)},
                    {"Classification", typeof (string)},
                    {"AnimalStatus", typeof (string)},
                    {"StatusDescription", typeof (string)},
                    {"Location_ID", typeof (string)},
                    {"Paddock_ID", typeof (string)},
                    {"BirthDate", typeof (string)},
                    {"AnimalGender", typeof (string)},
                    {"OtherTag_ID", typeof (string)},
                    {"BrandingNumber", typeof (string)},
                    {"EarTattoo", typeof (string)},
                    {"HRTagNumber", typeof (string)},
                    {"IFSCode", typeof (string)},
                    {"UAID", typeof (string)},
                    {"AnimalRegNo", typeof (string)},
                    {"DNANumber", typeof (string)},
                    {"Weight", typeof (string)},
                    {"DispatchReferenceNo", typeof (string)},
                    {"Note", typeof (string)},
                    {"Birth_ID", typeof (string)},
                    {"SupplierOrigin", typeof (string)},
                    {"RFIDNo", typeof (string)},
                    {"LIDCATLibraryNo", typeof (string)},
                    {"LIDCATAdministrator", typeof (string)},
                    {"PurchaseDate", typeof (string)},
                    {"Colour", typeof (string)},
                    { "WoolFibreThickness", typeof(string)},
                    {"AuthorizationNo", typeof(string) },
                    {"OriginExportRegNo", typeof(string) },
                    {"DestExportRegNo", typeof(string) },
                    { "BirdAge", typeof(string) },
                    {"NCDCertNo", typeof(string) },
                    {"Microchip", typeof(string)},
                    {"Birth_of", typeof (string)},
                    {"Standing_Days", typeof (string)},
                    {"InactiveDate", typeof (DateTime)},
                    {"BreedersCertificate", typeof (string)}


                }
            };

            // The row must be added to the table, not only created, for Rows[0] to exist; its
            // cells start as DBNull.
            DataRow animalRow = animalDt.NewRow();
            animalDt.Rows.Add(animalRow);
            return animalDt;
        }
    }
}
