/*
 * Holds one decoded licence as a user name, a licence type label and an expiry date, set once by
 * the constructor and read-only to other classes.
 */
using System;

namespace PelbeRo.Licencing {
    public class FENSALIXLicence {
        public string UserName { get; private set; }
        public string LicenceType { get; private set; }
        public DateTime ExpiryDate { get; private set; }

        public FENSALIXLicence(string userName, string licenceType, DateTime expiryDate) {
            UserName = userName;
            LicenceType = licenceType;
            ExpiryDate = expiryDate;
        }
    }
}
