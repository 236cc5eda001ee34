using System;
using System.Data;

namespace PelbeRo.Common
{
    /// <summary>
    /// What is known of the signed-in session. The host program sets these after login; the data
    /// layer only reads them.
    /// </summary>
    public static class SessionObject
    {
        /// <summary>
        /// The signed-in user's row, with at least a Username column.
        /// </summary>
        public static DataTable currentUser;

        public static string OwnerID;

        /// <summary>
        /// Null when the session has no licence type; callers then fall back to Livestock.
        /// </summary>
        public static string LicenceTypeID;

        public static string defaultLocationID;

        public static DateTime currentAnimalDispatchDate;
    }
}
