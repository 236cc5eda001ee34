/*
 * Holds one imported ear tag's number, code, size ID and certificate.
 */
namespace PelbeRo.Common.CustomTypes
{
    public class ImportedEarTag
    {
        public string HRTagNumber { get; set; }
        public string UniqueCode { get; set; }
        public string TagSizeID { get; set; }
        public string CertificateNo { get; set; }
    }
}
