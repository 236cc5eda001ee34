/*
 * Runs two animal queries on the connection that the base class opens. One passes owner, paddock
 * and group IDs to the GetAnimalsInPaddock stored procedure and returns its whole result table.
 * The other looks up an hrtagnumber by secondary tag and gender.
 */
using System.Data;
using System.Data.SqlClient;

namespace PelbeRo.Repository
{
    public class AnimalControl : FensalixDb
    {
        public AnimalControl()
            : base()
        { }

        public AnimalControl(string sqlConnection)
            : base(sqlConnection)
        { }

        public DataTable GetAnimalsInPaddock(string ownerID, string paddockID, string animalGroupID)
        {
            return Execute("GetAnimalsInPaddock", CommandType.StoredProcedure, 
                new SqlParameter("@Owner_ID", ownerID),
                new SqlParameter("@Paddock_ID", paddockID),
                new SqlParameter("@AnimalGroup_ID", animalGroupID));
        }

        /// <summary>
        /// A null secondary or gender is sent as an empty string, not SQL NULL, so it matches only
        /// rows holding empty text.
        /// </summary>
        public string GetHrTagBySecondary(string secondary, string gender)
        {
            DataTable dt = Execute("select hrtagnumber from animal where SecondaryTag=@SecondaryTag and animalgender=@AnimalGender",
                CommandType.Text,
                new SqlParameter("@SecondaryTag", (object)secondary ?? string.Empty),
                new SqlParameter("@AnimalGender", (object)gender ?? string.Empty));


            // If several rows match, only the first row's value is used. With no match, the input
            // secondary comes back unchanged, so callers can't tell a found tag from a missed
            // lookup.
            if(dt.Rows.Count > 0)
                return dt.Rows[0]["hrtagnumber"].ToString();
            else
                return secondary;
        }
    }
}
