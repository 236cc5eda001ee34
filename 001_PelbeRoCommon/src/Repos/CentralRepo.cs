/*
 * Copies records held in DataRows into a central SQL Server database by calling stored procedures,
 * mostly one insert method and one update method per kind of record. Most methods build a new
 * SqlCommand on the shared DbObject.sqlConnection and return what ExecuteNonQuery reports, so that
 * connection must already be open; the write methods neither open nor close it. Required columns
 * are read directly from the row and either converted to text or parsed. Optional columns are sent
 * only when the row's table has the column and the cell's text is not blank; otherwise the
 * parameter is left out. A few methods do more: the animal insert rejects a tag and owner pair
 * that is already stored, the disease history insert skips an identical record, the owner methods
 * choose between two procedures, and the breeding update drops unset values.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace PelbeRo.Common.Repos
{
    /// <summary>
    /// Central Database or BackUp Repository
    /// </summary>
    public static class CentralRepo
    {
        // Insert Ear Tag for Central Repository
        #region InsertEarTagForReplication(DataRow p_DR)
        public static int InsertEarTagForReplication(DataRow p_DR)
        {
            // Sends one ear tag row to the InsertEarTagForReplication procedure. EarTag_ID,
            // HRTagNumber, TagSize_ID, Owner_ID and CapturedDate are read without a guard, so the
            // row's table must have those five columns; the DataRow indexer throws
            // ArgumentException for an unknown column name. IFSCode, RFIDNo, ValidTag, Scanned and
            // IsDispatched may be absent or blank, and in that case their parameters are not added
            // at all.
            int result;
            try
            {

                // Each call builds its own command on the shared DbObject.sqlConnection.
                // ExecuteNonQuery throws InvalidOperationException unless that connection is
                // already open, and this method never opens or closes it, so the caller owns the
                // connection's lifetime.
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = DbObject.sqlConnection;
                command.CommandText = "InsertEarTagForReplication";

                // ToString turns every required value into text. A DBNull cell therefore reaches
                // the procedure as an empty string, not as SQL NULL, and the server converts each
                // string to the type the procedure declares.
                command.Parameters.Add(new SqlParameter("@EarTag_ID", p_DR["EarTag_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@HRTagNumber", p_DR["HRTagNumber"].ToString()));
                command.Parameters.Add(new SqlParameter("@TagSize_ID", p_DR["TagSize_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
                // CapturedDate is sent as the text a DateTime produces under the current culture,
                // not as a date parameter, so turning it back into a date is left to the server.
                command.Parameters.Add(new SqlParameter("@CapturedDate", p_DR["CapturedDate"].ToString()));
                // The indexer returns DBNull, never null, for an empty cell, and DBNull's text is
                // empty, so the string test is what skips a blank IFSCode. A value made only of
                // spaces passes this test because it is not trimmed, and it is sent as spaces.
                if (p_DR.Table.Columns.Contains("IFSCode") && p_DR["IFSCode"] != null && !string.IsNullOrEmpty(p_DR["IFSCode"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@IFSCode", p_DR["IFSCode"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("RFIDNo") && p_DR["RFIDNo"] != null && !string.IsNullOrEmpty(p_DR["RFIDNo"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@RFIDNo", p_DR["RFIDNo"].ToString()));
                }
                // For each flag, bool.Parse accepts only True or False, in any letter case and
                // with surrounding spaces ignored. Anything else, such as 1 or Yes, throws
                // FormatException before the procedure is called. A bool column gives exactly True
                // or False from ToString, so typed flag columns always parse.
                if (p_DR.Table.Columns.Contains("ValidTag") && p_DR["ValidTag"] != null && !(p_DR["ValidTag"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@ValidTag", bool.Parse(p_DR["ValidTag"].ToString())));
                }
                if (p_DR.Table.Columns.Contains("Scanned") && p_DR["Scanned"] != null && !(p_DR["Scanned"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@Scanned", bool.Parse(p_DR["Scanned"].ToString())));
                }
                if (p_DR.Table.Columns.Contains("IsDispatched") && p_DR["IsDispatched"] != null && !(p_DR["IsDispatched"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@IsDispatched", bool.Parse(p_DR["IsDispatched"].ToString())));
                }

                // Returns the number of rows the procedure reports as affected. When the procedure
                // turns row counting off, SqlClient returns -1 instead, so the meaning of the
                // value depends on how the procedure is written.
                result = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure is passed on to the caller, whether it is a missing column, an
                // unparsable flag or an error raised by the database. Nothing is returned for a
                // row that did not go through.
                throw ex;
            }
            return result;
        }
        #endregion

        // Update Ear Tag for Central Repository
        #region UpdateEarTagForReplication(DataRow p_DR)
        public static int UpdateEarTagForReplication(DataRow p_DR)
        {
            // Update counterpart of the ear tag insert. It uses the same ten parameters, the same
            // guards and the same parse rules, and calls UpdateEarTagForReplication. Because the
            // two methods build identical parameter lists, a column added to one must also be
            // added to the other.
            int result;
            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = DbObject.sqlConnection;
                command.CommandText = "UpdateEarTagForReplication";

                // EarTag_ID is sent as text like the other required values, so an empty id goes
                // out as an empty string instead of failing here.
                command.Parameters.Add(new SqlParameter("@EarTag_ID", p_DR["EarTag_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@HRTagNumber", p_DR["HRTagNumber"].ToString()));
                command.Parameters.Add(new SqlParameter("@TagSize_ID", p_DR["TagSize_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@CapturedDate", p_DR["CapturedDate"].ToString()));
                if (p_DR.Table.Columns.Contains("IFSCode") && p_DR["IFSCode"] != null && !string.IsNullOrEmpty(p_DR["IFSCode"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@IFSCode", p_DR["IFSCode"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("RFIDNo") && p_DR["RFIDNo"] != null && !string.IsNullOrEmpty(p_DR["RFIDNo"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@RFIDNo", p_DR["RFIDNo"].ToString()));
                }
                // Trim is applied to the flag text before the blank test, so a flag cell of spaces
                // counts as absent. The IFSCode and RFIDNo tests above do not trim, and would send
                // spaces.
                if (p_DR.Table.Columns.Contains("ValidTag") && p_DR["ValidTag"] != null && !(p_DR["ValidTag"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@ValidTag", bool.Parse(p_DR["ValidTag"].ToString())));
                }
                if (p_DR.Table.Columns.Contains("Scanned") && p_DR["Scanned"] != null && !(p_DR["Scanned"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@Scanned", bool.Parse(p_DR["Scanned"].ToString())));
                }
                if (p_DR.Table.Columns.Contains("IsDispatched") && p_DR["IsDispatched"] != null && !(p_DR["IsDispatched"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@IsDispatched", bool.Parse(p_DR["IsDispatched"].ToString())));
                }

                // A count of zero is returned unchanged; this method raises nothing when the
                // update touched no row.
                result = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion

        // Insert Status for Central Repository
        #region InsertEarTagStatusForReplication(DataRow p_DR)
        public static int InsertEarTagStatusForReplication(DataRow p_DR)
        {
            // Writes one status row through the InsertEarTagStatus procedure. EarTagStatus_ID and
            // Status are required columns. IsActive is optional; when it is present and not blank
            // it must read True or False.
            int result;
            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = DbObject.sqlConnection;
                command.CommandText = "InsertEarTagStatus";
                // Both required values are sent as text, so a DBNull id or status becomes an empty
                // string.
                command.Parameters.Add(new SqlParameter("@EarTagStatus_ID", p_DR["EarTagStatus_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@Status", p_DR["Status"].ToString()));
                if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
                {
                    // A missing or blank IsActive adds no @IsActive parameter, so the flag is left
                    // to whatever the procedure does without it.
                    command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
                }

                result = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion

        // Update Status for Central Repository
        #region UpdateEarTagStatusForReplication(DataRow p_DR)
        public static int UpdateEarTagStatusForReplication(DataRow p_DR)
        {
            int result;
            try
            {
                // Same three parameters and rules as the status insert, sent to the procedure
                // named UpdateEarTagsStatus.
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = DbObject.sqlConnection;
                command.CommandText = "UpdateEarTagsStatus";

                command.Parameters.Add(new SqlParameter("@EarTagStatus_ID", p_DR["EarTagStatus_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@Status", p_DR["Status"].ToString()));
                if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
                }

                result = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion

        // Insert Owner for Central Repository
        #region InsertOwnerForReplication(DataRow p_DR)
        public static int InsertOwnerForReplication(DataRow p_DR)
        {
            // Writes one owner row. The form of OwnerName decides both which procedure runs and
            // how eight personal fields are sent. Fifteen more fields always go as text, and
            // eleven optional columns follow. result starts at 0, but ExecuteNonQuery overwrites
            // it whenever execution reaches that call; an exception skips the return entirely.
            int result = 0;
            bool newImage = false;
            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = DbObject.sqlConnection;

                // Only OwnerName is tested. IDNumber, EmailAddress, the three address lines,
                // Username and Password all follow whichever branch OwnerName selects. Because of
                // Trim, leading spaces may come before 0x. Example: a byte array cell yields
                // System.Byte[] from ToString and selects InsertOwnerForNewReplication, while an
                // ordinary text name selects InsertOwnerForReplication.
                if (p_DR["OwnerName"].ToString().Trim().StartsWith("0x") || p_DR["OwnerName"].ToString().Trim().Equals("System.Byte[]"))
                {
                    command.CommandText = "InsertOwnerForNewReplication";
                    newImage = true;
                }
                else
                {
                    command.CommandText = "InsertOwnerForReplication";
                }

                // In the new branch the cell objects are passed unconverted, so a byte array
                // becomes a binary parameter and DBNull becomes SQL NULL. In the other branch
                // every value is text, and DBNull becomes an empty string.
                if (newImage)
                {
                    command.Parameters.Add(new SqlParameter("@OwnerName", p_DR["OwnerName"]));
                    command.Parameters.Add(new SqlParameter("@IDNumber", p_DR["IDNumber"]));
                    command.Parameters.Add(new SqlParameter("@EmailAddress", p_DR["EmailAddress"]));
                    command.Parameters.Add(new SqlParameter("@Address1", p_DR["Address1"]));
                    command.Parameters.Add(new SqlParameter("@Address2", p_DR["Address2"]));
                    command.Parameters.Add(new SqlParameter("@Address3", p_DR["Address3"]));
                    command.Parameters.Add(new SqlParameter("@Username", p_DR["Username"]));
                    command.Parameters.Add(new SqlParameter("@Password", p_DR["Password"]));
                }
                else
                {
                    command.Parameters.Add(new SqlParameter("@OwnerName", p_DR["OwnerName"].ToString()));
                    command.Parameters.Add(new SqlParameter("@IDNumber", p_DR["IDNumber"].ToString()));
                    command.Parameters.Add(new SqlParameter("@EmailAddress", p_DR["EmailAddress"].ToString()));
                    command.Parameters.Add(new SqlParameter("@Address1", p_DR["Address1"].ToString()));
                    command.Parameters.Add(new SqlParameter("@Address2", p_DR["Address2"].ToString()));
                    command.Parameters.Add(new SqlParameter("@Address3", p_DR["Address3"].ToString()));
                    command.Parameters.Add(new SqlParameter("@Username", p_DR["Username"].ToString()));
                    command.Parameters.Add(new SqlParameter("@Password", p_DR["Password"].ToString()));
                }
                // These fifteen fields are text in both branches, so a DBNull cell among them
                // always becomes an empty string.
                command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@OwnerType", p_DR["OwnerType"].ToString()));
                command.Parameters.Add(new SqlParameter("@ContactPerson", p_DR["ContactPerson"].ToString()));
                command.Parameters.Add(new SqlParameter("@WorkPhone", p_DR["WorkPhone"].ToString()));
                command.Parameters.Add(new SqlParameter("@HomePhone", p_DR["HomePhone"].ToString()));
                command.Parameters.Add(new SqlParameter("@FaxNumber", p_DR["FaxNumber"].ToString()));
                command.Parameters.Add(new SqlParameter("@MobilePhone", p_DR["MobilePhone"].ToString()));
                command.Parameters.Add(new SqlParameter("@CompanyRegNo", p_DR["CompanyRegNo"].ToString()));
                command.Parameters.Add(new SqlParameter("@VatNumber", p_DR["VatNumber"].ToString()));
                command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
                command.Parameters.Add(new SqlParameter("@AreaCode", p_DR["AreaCode"].ToString()));
                command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
                command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
                command.Parameters.Add(new SqlParameter("@VetDistrict", p_DR["VetDistrict"].ToString()));
                command.Parameters.Add(new SqlParameter("@IPAddress", p_DR["IPAddress"].ToString()));
                // New Columns used fot the online backup
                if (p_DR.Table.Columns.Contains("RegisteredOnline") && p_DR["RegisteredOnline"] != null && !(p_DR["RegisteredOnline"].ToString().Trim().Equals(string.Empty)))
                {
                    // Each optional column from here on is sent only when the row's table has it
                    // and its value is not blank, so rows from tables without these columns can
                    // still be written. RegisteredOnline must read True or False when present.
                    command.Parameters.Add(new SqlParameter("@RegisteredOnline", bool.Parse(p_DR["RegisteredOnline"].ToString())));
                }
                if (p_DR.Table.Columns.Contains("ForgotQuestion") && p_DR["ForgotQuestion"] != null && !string.IsNullOrEmpty(p_DR["ForgotQuestion"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@ForgotQuestion", p_DR["ForgotQuestion"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("ForgotAnswer") && p_DR["ForgotAnswer"] != null && !string.IsNullOrEmpty(p_DR["ForgotAnswer"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@ForgotAnswer", p_DR["ForgotAnswer"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
                {
                    // Replicated must be a whole number written as text. 1 parses, while 1.0 or
                    // True throws FormatException.
                    command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
                }
                // AssociationId, AssociationNumber, BreedersCertificate, DispatchLocation_ID,
                // FirstName and LastName are sent as text. Only their emptiness is tested, without
                // Trim.
                if (p_DR.Table.Columns.Contains("AssociationId") && p_DR["AssociationId"] != null && !string.IsNullOrEmpty(p_DR["AssociationId"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@AssociationId", p_DR["AssociationId"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("AssociationNumber") && p_DR["AssociationNumber"] != null && !string.IsNullOrEmpty(p_DR["AssociationNumber"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@AssociationNumber", p_DR["AssociationNumber"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("BreedersCertificate") && p_DR["BreedersCertificate"] != null && !string.IsNullOrEmpty(p_DR["BreedersCertificate"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@BreedersCertificate", p_DR["BreedersCertificate"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("DispatchLocation_ID") && p_DR["DispatchLocation_ID"] != null && !string.IsNullOrEmpty(p_DR["DispatchLocation_ID"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_DR["DispatchLocation_ID"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("FirstName") && p_DR["FirstName"] != null && !string.IsNullOrEmpty(p_DR["FirstName"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@FirstName", p_DR["FirstName"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("LastName") && p_DR["LastName"] != null && !string.IsNullOrEmpty(p_DR["LastName"].ToString()))
                {
                    command.Parameters.Add(new SqlParameter("@LastName", p_DR["LastName"].ToString()));
                }

                // Runs whichever procedure was chosen above, with every parameter added so far.
                result = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// A byte[] value as its '0x' hex text, the form InsertOwnerForNewReplication stores;
        /// any other value as its text.
        /// </summary>
        private static string ToReplicationText(object p_Value)
        {
            // The as-cast yields null for anything that is not a byte array, including DBNull.
            // Such values fall back to ToString, which gives an empty string for DBNull.
            byte[] bytes = p_Value as byte[];
            // BitConverter writes each byte as two upper-case hex digits joined by dashes;
            // removing the dashes and adding the 0x prefix gives a hex literal. Example: the bytes
            // 0A and FF become 0A-FF, then 0x0AFF. An empty array becomes just 0x.
            return bytes == null ? p_Value.ToString() : "0x" + BitConverter.ToString(bytes).Replace("-", "");
        }

        // Update Owner for Central Repository
        #region UpdateOwnerForReplication(DataRow p_DR)
        public static int UpdateOwnerForReplication(DataRow p_DR)
        {
            // Sends one owner row to one of two update procedures, chosen by the same OwnerName
            // test as the insert. The eight personal fields pass through ToReplicationText and the
            // others through ToString, so DBNull becomes an empty string in every field. There is
            // no try block, so every exception reaches the caller directly.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            // A byte[] column yields "System.Byte[]" from ToString, and a hex literal starts with
            // "0x". Either form selects the binary procedure; every value is still sent as a
            // string, a byte[] as the '0x' hex text that the insert stores for it.
            if (p_DR["OwnerName"].ToString().Trim().StartsWith("0x") || p_DR["OwnerName"].ToString().Trim().Equals("System.Byte[]"))
            {
                command.CommandText = "UpdateOwnerForNewReplication";
            }
            else
            {
                command.CommandText = "UpdateOwnerForReplication";
            }
            // The parameters are added in a different order from the insert. For a stored
            // procedure call SqlClient sends parameters by name, so the order does not change the
            // result.
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@OwnerType", p_DR["OwnerType"].ToString()));
            // The procedure choice depends on OwnerName alone. Example: a text OwnerName with a
            // byte array IDNumber selects UpdateOwnerForReplication, and IDNumber still arrives
            // there as 0x hex text.
            command.Parameters.Add(new SqlParameter("@OwnerName", ToReplicationText(p_DR["OwnerName"])));
            command.Parameters.Add(new SqlParameter("@ContactPerson", p_DR["ContactPerson"].ToString()));
            command.Parameters.Add(new SqlParameter("@IDNumber", ToReplicationText(p_DR["IDNumber"])));
            command.Parameters.Add(new SqlParameter("@WorkPhone", p_DR["WorkPhone"].ToString()));
            command.Parameters.Add(new SqlParameter("@HomePhone", p_DR["HomePhone"].ToString()));
            command.Parameters.Add(new SqlParameter("@FaxNumber", p_DR["FaxNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@MobilePhone", p_DR["MobilePhone"].ToString()));
            command.Parameters.Add(new SqlParameter("@EmailAddress", ToReplicationText(p_DR["EmailAddress"])));
            command.Parameters.Add(new SqlParameter("@CompanyRegNo", p_DR["CompanyRegNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@VatNumber", p_DR["VatNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@Address1", ToReplicationText(p_DR["Address1"])));
            command.Parameters.Add(new SqlParameter("@Address2", ToReplicationText(p_DR["Address2"])));
            command.Parameters.Add(new SqlParameter("@Address3", ToReplicationText(p_DR["Address3"])));
            command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
            command.Parameters.Add(new SqlParameter("@AreaCode", p_DR["AreaCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
            command.Parameters.Add(new SqlParameter("@VetDistrict", p_DR["VetDistrict"].ToString()));
            command.Parameters.Add(new SqlParameter("@Username", ToReplicationText(p_DR["Username"])));
            command.Parameters.Add(new SqlParameter("@Password", ToReplicationText(p_DR["Password"])));
            command.Parameters.Add(new SqlParameter("@IPAddress", p_DR["IPAddress"].ToString()));
            // New Columns used fot the online backup
            if (p_DR.Table.Columns.Contains("RegisteredOnline") && p_DR["RegisteredOnline"] != null && !(p_DR["RegisteredOnline"].ToString().Trim().Equals(string.Empty)))
            {
                // The optional columns and their guards match the owner insert, so an insert and a
                // later update of the same owner send the same set of optional values.
                command.Parameters.Add(new SqlParameter("@RegisteredOnline", bool.Parse(p_DR["RegisteredOnline"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("ForgotQuestion") && p_DR["ForgotQuestion"] != null && !string.IsNullOrEmpty(p_DR["ForgotQuestion"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@ForgotQuestion", p_DR["ForgotQuestion"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("ForgotAnswer") && p_DR["ForgotAnswer"] != null && !string.IsNullOrEmpty(p_DR["ForgotAnswer"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@ForgotAnswer", p_DR["ForgotAnswer"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("AssociationId") && p_DR["AssociationId"] != null && !string.IsNullOrEmpty(p_DR["AssociationId"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@AssociationId", p_DR["AssociationId"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("AssociationNumber") && p_DR["AssociationNumber"] != null && !string.IsNullOrEmpty(p_DR["AssociationNumber"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@AssociationNumber", p_DR["AssociationNumber"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("BreedersCertificate") && p_DR["BreedersCertificate"] != null && !string.IsNullOrEmpty(p_DR["BreedersCertificate"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@BreedersCertificate", p_DR["BreedersCertificate"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("DispatchLocation_ID") && p_DR["DispatchLocation_ID"] != null && !string.IsNullOrEmpty(p_DR["DispatchLocation_ID"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_DR["DispatchLocation_ID"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("FirstName") && p_DR["FirstName"] != null && !string.IsNullOrEmpty(p_DR["FirstName"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@FirstName", p_DR["FirstName"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("LastName") && p_DR["LastName"] != null && !string.IsNullOrEmpty(p_DR["LastName"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@LastName", p_DR["LastName"].ToString()));
            }

            // Returns the rows affected by the chosen update procedure.
            return command.ExecuteNonQuery();
        }
        #endregion

        // Select Animals by tag number and owner
        private static DataTable GetAnimalByTagAndOwner(string p_HRTagNumber, string p_OwnerID)
        {
            // Returns every Animal row whose HRTagNumber and Owner_ID equal the given strings,
            // using a parameterised text query. SqlDataAdapter.Fill opens the shared connection if
            // it is closed and restores its earlier state afterwards. When nothing matches, the
            // table is empty, not null.
            DataTable dataTable = new DataTable("Animal");
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(new SqlCommand()
            {
                CommandType = CommandType.Text,
                Connection = DbObject.sqlConnection,
                CommandText = "SELECT * FROM Animal WHERE HRTagNumber = @HRTagNumber AND Owner_ID = @Owner_ID",
                Parameters =
                {
                new SqlParameter("@HRTagNumber", p_HRTagNumber),
                new SqlParameter("@Owner_ID", p_OwnerID)
                }
            });
            sqlDataAdapter.Fill(dataTable);

            // Because of SELECT *, the table has one column for each column of Animal, with the
            // same names. The callers here use at most its row count.
            return dataTable;
        }

        // Insert Animals for Central Repository
        #region InsertAnimalForBackup(DataRow p_DR, string p_SupplierID, DateTime p_DispatchDate)
        public static int InsertAnimalForBackup(DataRow p_DR, string p_SupplierID, DateTime p_DispatchDate)
        {
            // Inserts one animal row through InsertAnimalForReplication after checking that no
            // Animal row already has this row's HRTagNumber and Owner_ID; a match throws before
            // anything is written. A non-blank p_SupplierID replaces the row's Location_ID, and a
            // p_DispatchDate later than the minimum date replaces its PurchaseDate. More than
            // thirty columns are read without a guard and must exist in the row's table. Unlike
            // the methods above, no catch block wraps the work.
            string animalID = string.Empty;

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalForReplication";

            // The lookup uses the row's own tag and owner, so sending the same animal twice fails
            // on the second call. The using block disposes the lookup table once the decision is
            // made.
            using (DataTable dataTable = GetAnimalByTagAndOwner(p_DR["HRTagNumber"].ToString(), p_DR["Owner_ID"].ToString()))
            {
                // No matching row means the pair is free, and the row's own Animal_ID becomes the
                // id to insert. One or more rows means an animal with that tag already exists for
                // that owner.
                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    animalID = p_DR["Animal_ID"].ToString();
                }
                else
                {
                    // A plain Exception with the message Animal already exists is thrown, so a
                    // caller can tell this case from others only by its message text.
                    throw new Exception("Animal already exists");
                }
            }

            command.Parameters.Add(new SqlParameter("@Animal_ID", animalID));
            // CapturedDateTime is a required date. The cell's text is parsed with DateTime.Parse
            // under the current culture, and blank or unreadable text throws FormatException. A
            // DateTime cell round-trips through its default text form, which keeps whole seconds
            // but drops fractions of a second.
            command.Parameters.Add(new SqlParameter("@CapturedDateTime", DateTime.Parse(p_DR["CapturedDateTime"].ToString())));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Classification", p_DR["Classification"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalStatus", p_DR["AnimalStatus"].ToString()));
            command.Parameters.Add(new SqlParameter("@StatusDescription", p_DR["StatusDescription"].ToString()));

            if (p_DR.Table.Columns.Contains("StatusChangeDate") && p_DR["StatusChangeDate"] != null && !(p_DR["StatusChangeDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@StatusChangeDate", DateTime.Parse(p_DR["StatusChangeDate"].ToString())));
            }
            // p_SupplierID must not be null, since Trim is called on it; pass an empty string to
            // keep the row's value. Example: "" or "  " sends the row's Location_ID, while "S1"
            // sends S1.
            if (!p_SupplierID.Trim().Equals(string.Empty))
            {
                command.Parameters.Add(new SqlParameter("@Location_ID", p_SupplierID));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@Location_ID", p_DR["Location_ID"].ToString()));
            }

            command.Parameters.Add(new SqlParameter("@Paddock_ID", p_DR["Paddock_ID"].ToString()));
            // BirthDate has no guard, so a row without a birth date cannot be inserted through
            // this method; blank text throws FormatException.
            command.Parameters.Add(new SqlParameter("@BirthDate", DateTime.Parse(p_DR["BirthDate"].ToString())));
            command.Parameters.Add(new SqlParameter("@AnimalGender", p_DR["AnimalGender"].ToString()));
            command.Parameters.Add(new SqlParameter("@OtherTag_ID", p_DR["OtherTag_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@BrandingNumber", p_DR["BrandingNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@EarTattoo", p_DR["EarTattoo"].ToString()));
            command.Parameters.Add(new SqlParameter("@HRTagNumber", p_DR["HRTagNumber"].ToString()));
            // IFSCode and RFIDNo are required here, unlike the ear tag methods where both are
            // optional.
            command.Parameters.Add(new SqlParameter("@IFSCode", p_DR["IFSCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@UAID", p_DR["UAID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalRegNo", p_DR["AnimalRegNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@DNANumber", p_DR["DNANumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@Weight", p_DR["Weight"].ToString()));
            command.Parameters.Add(new SqlParameter("@DispatchReferenceNo", p_DR["DispatchReferenceNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@Note", p_DR["Note"].ToString()));
            command.Parameters.Add(new SqlParameter("@SupplierOrigin", p_DR["SupplierOrigin"].ToString()));
            command.Parameters.Add(new SqlParameter("@RFIDNo", p_DR["RFIDNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@LIDCATLibraryNo", p_DR["LIDCATLibraryNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@LIDCATAdministrator", p_DR["LIDCATAdministrator"].ToString()));
            // Only the day part is compared with DateTime.MinValue. Any p_DispatchDate on the
            // first day of year 1, including default(DateTime), counts as no dispatch date, and
            // the row's PurchaseDate is then used.
            if (p_DispatchDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                command.Parameters.Add(new SqlParameter("@PurchaseDate", p_DispatchDate));
            }
            else
            {
                // This parse runs only when no dispatch date was given. A blank PurchaseDate is
                // therefore acceptable as long as p_DispatchDate is set.
                command.Parameters.Add(new SqlParameter("@PurchaseDate", DateTime.Parse(p_DR["PurchaseDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@Colour", p_DR["Colour"].ToString()));
            command.Parameters.Add(new SqlParameter("@WoolFibreThickness", p_DR["WoolFibreThickness"].ToString()));
            command.Parameters.Add(new SqlParameter("@AuthorizationNo", p_DR["AuthorizationNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@OriginExportRegNo", p_DR["OriginExportRegNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@DestExportRegNo", p_DR["DestExportRegNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@BirdAge", p_DR["BirdAge"].ToString()));
            command.Parameters.Add(new SqlParameter("@Microchip", p_DR["Microchip"].ToString()));
            command.Parameters.Add(new SqlParameter("@Birth_ID", p_DR["Birth_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@NCDCertNo", p_DR["NCDCertNo"].ToString()));
            // Replicated, Birth_of and Standing_Days are sent as text here. The owner and history
            // methods parse Replicated as a number, but for these three any numeric conversion
            // happens on the server.
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", p_DR["Replicated"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Birth_of") && p_DR["Birth_of"] != null && !(p_DR["Birth_of"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Birth_of", p_DR["Birth_of"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Standing_Days") && p_DR["Standing_Days"] != null && !(p_DR["Standing_Days"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Standing_Days", p_DR["Standing_Days"].ToString()));
            }
            // InactiveDate and StatusChangeDate are the optional dates of this row. Each is parsed
            // only when its cell is not blank, and otherwise its parameter is left out.
            if (p_DR.Table.Columns.Contains("InactiveDate") && p_DR["InactiveDate"] != null && !(p_DR["InactiveDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@InactiveDate", DateTime.Parse(p_DR["InactiveDate"].ToString())));
            }
            // BreedersCertificate and both policy columns are trimmed before the emptiness test,
            // so cells of spaces count as blank. The untrimmed text is what gets sent.
            if (p_DR.Table.Columns.Contains("BreedersCertificate") && p_DR["BreedersCertificate"] != null && !string.IsNullOrEmpty(p_DR["BreedersCertificate"].ToString().Trim()))
            {
                command.Parameters.Add(new SqlParameter("@BreedersCertificate", p_DR["BreedersCertificate"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("PolicySupplier") && p_DR["PolicySupplier"] != null && !string.IsNullOrEmpty(p_DR["PolicySupplier"].ToString().Trim()))
            {
                command.Parameters.Add(new SqlParameter("@PolicySupplier", p_DR["PolicySupplier"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("PolicyNumber") && p_DR["PolicyNumber"] != null && !string.IsNullOrEmpty(p_DR["PolicyNumber"].ToString().Trim()))
            {
                command.Parameters.Add(new SqlParameter("@PolicyNumber", p_DR["PolicyNumber"].ToString()));
            }
            // The two percentages are parsed with decimal.Parse under the current culture, so
            // their text must use that culture's decimal separator.
            if (p_DR.Table.Columns.Contains("PregnancyPercentage") && p_DR["PregnancyPercentage"] != null && !(p_DR["PregnancyPercentage"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@PregnancyPercentage", decimal.Parse(p_DR["PregnancyPercentage"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("BirthPercentage") && p_DR["BirthPercentage"] != null && !(p_DR["BirthPercentage"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@BirthPercentage", decimal.Parse(p_DR["BirthPercentage"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("SecondaryTag") && p_DR["SecondaryTag"] != null && !(p_DR["SecondaryTag"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@SecondaryTag", p_DR["SecondaryTag"].ToString()));
            }

            //new columns added for animal image(For the new version)
            if (p_DR.Table.Columns.Contains("AnimalImage") && p_DR["AnimalImage"] != null && !(p_DR["AnimalImage"].ToString().Trim().Equals(string.Empty)))
            {
                // A byte array cell has the non-blank text System.Byte[], so it passes the test
                // above, while DBNull does not. The cast then requires the cell to actually hold a
                // byte array; a non-blank string cell in this column would throw
                // InvalidCastException.
                command.Parameters.Add(new SqlParameter("@AnimalImage", (Byte[])p_DR["AnimalImage"]));
            }
            if (p_DR.Table.Columns.Contains("AnimalCertificate") && p_DR["AnimalCertificate"] != null && !(p_DR["AnimalCertificate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@AnimalCertificate", (Byte[])p_DR["AnimalCertificate"]));
            }
            // CertificateType, TaggerName and CaseNumber use trimmed text only for the blank test
            // and send the untrimmed value.
            if (p_DR.Table.Columns.Contains("CertificateType") && p_DR["CertificateType"] != null && !(p_DR["CertificateType"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@CertificateType", p_DR["CertificateType"].ToString()));
            }
            ////new column for Tagger Name (For the new version)
            if (p_DR.Table.Columns.Contains("TaggerName") && p_DR["TaggerName"] != null && !(p_DR["TaggerName"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@TaggerName", p_DR["TaggerName"].ToString()));
            }
            //new column for CaseNumber
            if (p_DR.Table.Columns.Contains("CaseNumber") && p_DR["CaseNumber"] != null && !(p_DR["CaseNumber"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@CaseNumber", p_DR["CaseNumber"].ToString()));
            }

            // Returns the rows affected by the insert.
            return command.ExecuteNonQuery();
        }
        #endregion

        // Update Animals for Central Repository
        #region UpdateAnimalForReplication(DataRow p_DR)
        public static int UpdateAnimalForReplication(DataRow p_DR, string p_SupplierID, DateTime p_DispatchDate)
        {
            // Updates one animal row through UpdateAnimalForReplication, using the same parameter
            // set, guards and overrides as InsertAnimalForBackup. Unlike the insert, it does not
            // reject a tag and owner pair that already exists.
            string animalID = string.Empty;

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalForReplication";

            using (DataTable dataTable = GetAnimalByTagAndOwner(p_DR["HRTagNumber"].ToString(), p_DR["Owner_ID"].ToString()))
            {
                animalID = p_DR["Animal_ID"].ToString();
            }
            command.Parameters.Add(new SqlParameter("@Animal_ID", animalID));
            command.Parameters.Add(new SqlParameter("@CapturedDateTime", DateTime.Parse(p_DR["CapturedDateTime"].ToString())));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Classification", p_DR["Classification"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalStatus", p_DR["AnimalStatus"].ToString()));
            command.Parameters.Add(new SqlParameter("@StatusDescription", p_DR["StatusDescription"].ToString()));
            if (p_DR.Table.Columns.Contains("StatusChangeDate") && p_DR["StatusChangeDate"] != null && !(p_DR["StatusChangeDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@StatusChangeDate", DateTime.Parse(p_DR["StatusChangeDate"].ToString())));
            }
            // As in the insert, p_SupplierID must not be null; a blank value keeps the row's
            // Location_ID.
            if (!p_SupplierID.Trim().Equals(string.Empty))
            {
                command.Parameters.Add(new SqlParameter("@Location_ID", p_SupplierID));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@Location_ID", p_DR["Location_ID"].ToString()));
            }

            command.Parameters.Add(new SqlParameter("@Paddock_ID", p_DR["Paddock_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@BirthDate", DateTime.Parse(p_DR["BirthDate"].ToString())));
            command.Parameters.Add(new SqlParameter("@AnimalGender", p_DR["AnimalGender"].ToString()));
            command.Parameters.Add(new SqlParameter("@OtherTag_ID", p_DR["OtherTag_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@BrandingNumber", p_DR["BrandingNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@EarTattoo", p_DR["EarTattoo"].ToString()));
            command.Parameters.Add(new SqlParameter("@HRTagNumber", p_DR["HRTagNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@IFSCode", p_DR["IFSCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@UAID", p_DR["UAID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalRegNo", p_DR["AnimalRegNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@DNANumber", p_DR["DNANumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@Weight", p_DR["Weight"].ToString()));
            command.Parameters.Add(new SqlParameter("@DispatchReferenceNo", p_DR["DispatchReferenceNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@Note", p_DR["Note"].ToString()));
            command.Parameters.Add(new SqlParameter("@SupplierOrigin", p_DR["SupplierOrigin"].ToString()));
            command.Parameters.Add(new SqlParameter("@RFIDNo", p_DR["RFIDNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@LIDCATLibraryNo", p_DR["LIDCATLibraryNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@LIDCATAdministrator", p_DR["LIDCATAdministrator"].ToString()));
            // A minimum-date p_DispatchDate leaves PurchaseDate to the row, which must then hold a
            // date that DateTime.Parse can read.
            if (p_DispatchDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                command.Parameters.Add(new SqlParameter("@PurchaseDate", p_DispatchDate));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@PurchaseDate", DateTime.Parse(p_DR["PurchaseDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@Colour", p_DR["Colour"].ToString()));
            command.Parameters.Add(new SqlParameter("@WoolFibreThickness", p_DR["WoolFibreThickness"].ToString()));
            command.Parameters.Add(new SqlParameter("@AuthorizationNo", p_DR["AuthorizationNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@OriginExportRegNo", p_DR["OriginExportRegNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@DestExportRegNo", p_DR["DestExportRegNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@BirdAge", p_DR["BirdAge"].ToString()));
            command.Parameters.Add(new SqlParameter("@Microchip", p_DR["Microchip"].ToString()));
            command.Parameters.Add(new SqlParameter("@Birth_ID", p_DR["Birth_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@NCDCertNo", p_DR["NCDCertNo"].ToString()));
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", p_DR["Replicated"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Birth_of") && p_DR["Birth_of"] != null && !(p_DR["Birth_of"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Birth_of", p_DR["Birth_of"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Standing_Days") && p_DR["Standing_Days"] != null && !(p_DR["Standing_Days"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Standing_Days", p_DR["Standing_Days"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("InactiveDate") && p_DR["InactiveDate"] != null && !(p_DR["InactiveDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@InactiveDate", DateTime.Parse(p_DR["InactiveDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("BreedersCertificate") && p_DR["BreedersCertificate"] != null && !string.IsNullOrEmpty(p_DR["BreedersCertificate"].ToString().Trim()))
            {
                command.Parameters.Add(new SqlParameter("@BreedersCertificate", p_DR["BreedersCertificate"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("PolicySupplier") && p_DR["PolicySupplier"] != null && !string.IsNullOrEmpty(p_DR["PolicySupplier"].ToString().Trim()))
            {
                command.Parameters.Add(new SqlParameter("@PolicySupplier", p_DR["PolicySupplier"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("PolicyNumber") && p_DR["PolicyNumber"] != null && !string.IsNullOrEmpty(p_DR["PolicyNumber"].ToString().Trim()))
            {
                command.Parameters.Add(new SqlParameter("@PolicyNumber", p_DR["PolicyNumber"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("PregnancyPercentage") && p_DR["PregnancyPercentage"] != null && !(p_DR["PregnancyPercentage"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@PregnancyPercentage", decimal.Parse(p_DR["PregnancyPercentage"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("BirthPercentage") && p_DR["BirthPercentage"] != null && !(p_DR["BirthPercentage"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@BirthPercentage", decimal.Parse(p_DR["BirthPercentage"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("SecondaryTag") && p_DR["SecondaryTag"] != null && !(p_DR["SecondaryTag"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@SecondaryTag", p_DR["SecondaryTag"].ToString()));
            }

            //new columns added for animal image(For the new version)
            if (p_DR.Table.Columns.Contains("AnimalImage") && p_DR["AnimalImage"] != null && !(p_DR["AnimalImage"].ToString().Trim().Equals(string.Empty)))
            {
                // When the row has no image or certificate column, or the cell is blank, the
                // matching parameter is not sent, so this update passes no value for it.
                command.Parameters.Add(new SqlParameter("@AnimalImage", (Byte[])p_DR["AnimalImage"]));
            }
            if (p_DR.Table.Columns.Contains("AnimalCertificate") && p_DR["AnimalCertificate"] != null && !(p_DR["AnimalCertificate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@AnimalCertificate", (Byte[])p_DR["AnimalCertificate"]));
            }
            if (p_DR.Table.Columns.Contains("CertificateType") && p_DR["CertificateType"] != null && !(p_DR["CertificateType"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@CertificateType", p_DR["CertificateType"].ToString()));
            }
            ////new column for Tagger Name (For the new version)
            if (p_DR.Table.Columns.Contains("TaggerName") && p_DR["TaggerName"] != null && !(p_DR["TaggerName"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@TaggerName", p_DR["TaggerName"].ToString()));
            }
            //new column for CaseNumber
            if (p_DR.Table.Columns.Contains("CaseNumber") && p_DR["CaseNumber"] != null && !(p_DR["CaseNumber"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@CaseNumber", p_DR["CaseNumber"].ToString()));
            }
            // Returns the rows affected by the update.
            return command.ExecuteNonQuery();
        }
        #endregion

        // Insert OwnerSettings
        #region InsertOwnerSettings(string p_OwnerID, decimal p_RequiredWeight)
        public static int InsertOwnerSettings(string p_OwnerID, decimal p_RequiredWeight)
        {
            // Creates one settings row for an owner. The id is generated here with Guid.NewGuid,
            // so each call produces a new id and the caller never supplies one. The weight is sent
            // as a typed decimal parameter.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertOwnerSettings";

            // The Guid is sent in its default text form: 32 hex digits in five groups separated by
            // hyphens.
            command.Parameters.Add(new SqlParameter("@OwnerSetting_ID", Guid.NewGuid().ToString()));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            command.Parameters.Add(new SqlParameter("@RequiredWeight", p_RequiredWeight));

            return command.ExecuteNonQuery();
        }
        #endregion

        // Update OwnerSettings
        #region UpdateOwnerSettings(string p_OwnerSettingID, decimal p_RequiredWeight)
        public static int UpdateOwnerSettings(string p_OwnerSettingID, decimal p_RequiredWeight)
        {
            // Changes the required weight of the settings row with the given id. Only the settings
            // id and the weight are sent; the owner id is not used here.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateOwnerSettings";

            command.Parameters.Add(new SqlParameter("@OwnerSetting_ID", p_OwnerSettingID));
            command.Parameters.Add(new SqlParameter("@RequiredWeight", p_RequiredWeight));

            return command.ExecuteNonQuery();
        }
        #endregion

        // Get OwnerSettings
        #region GetOwnerSetting(string p_OwnerID)
        public static DataTable GetOwnerSetting(string p_OwnerID)
        {
            // Runs GetOwnerSetting for one owner and returns the rows it yields. Fill opens the
            // shared connection if needed. When the owner has no settings, the result is an empty
            // table, not null.
            DataTable dataTable = new DataTable();
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                Connection = DbObject.sqlConnection,
                CommandText = "GetOwnerSetting",
                Parameters =
                {
                new SqlParameter("@Owner_ID", p_OwnerID)
                }
            });
            sqlDataAdapter.Fill(dataTable);

            return dataTable;
        }
        #endregion

        // Insert Dispatch History for Central Repository
        #region InsertDispatchHistoryForReplication(DataRow p_DR)
        public static int InsertDispatchHistoryForReplication(DataRow p_DR)
        {
            // Writes one dispatch history row. DispatchHistory_ID, Owner_ID, DispatchLocation_ID,
            // ReferenceNo and Animal_ID are required text. The date, origin location, location
            // name, vehicle registration, Replicated, StandingDays and ADG are optional.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertDispatchHistoryForReplication";

            command.Parameters.Add(new SqlParameter("@DispatchHistory_ID", p_DR["DispatchHistory_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
            // A blank DispatchDate leaves @DispatchDate out instead of failing, while non-blank
            // text that is not a date in the current culture throws FormatException.
            if (p_DR.Table.Columns.Contains("DispatchDate") && p_DR["DispatchDate"] != null && !(p_DR["DispatchDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@DispatchDate", DateTime.Parse(p_DR["DispatchDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_DR["DispatchLocation_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@ReferenceNo", p_DR["ReferenceNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            // Here Trim runs before the emptiness test, so a cell of only spaces counts as blank.
            // The untrimmed text is what gets sent.
            if (p_DR.Table.Columns.Contains("OriginLocation_ID") && p_DR["OriginLocation_ID"] != null && !(string.IsNullOrEmpty(p_DR["OriginLocation_ID"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@OriginLocation_ID", p_DR["OriginLocation_ID"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("DispatchLocation") && p_DR["DispatchLocation"] != null && !(string.IsNullOrEmpty(p_DR["DispatchLocation"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@DispatchLocation", p_DR["DispatchLocation"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                // Replicated and StandingDays must be whole numbers, and ADG a decimal in the
                // current culture's format. Each is parsed before the call, so one bad value stops
                // the whole row.
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("VehicleRegNumber") && p_DR["VehicleRegNumber"] != null && !(p_DR["VehicleRegNumber"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@VehicleRegNumber", p_DR["VehicleRegNumber"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("StandingDays") && p_DR["StandingDays"] != null && !(p_DR["StandingDays"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@StandingDays", int.Parse(p_DR["StandingDays"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("ADG") && p_DR["ADG"] != null && !(p_DR["ADG"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ADG", decimal.Parse(p_DR["ADG"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Update Dispatch History for Central Repository
        #region UpdateDispatchHistoryForReplication(DataRow p_DR)
        public static int UpdateDispatchHistoryForReplication(DataRow p_DR)
        {
            // Same columns, guards and parse rules as the dispatch history insert, sent to
            // UpdateDispatchHistoryForReplication. A column added to one list must also be added
            // to the other.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateDispatchHistoryForReplication";

            command.Parameters.Add(new SqlParameter("@DispatchHistory_ID", p_DR["DispatchHistory_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
            if (p_DR.Table.Columns.Contains("DispatchDate") && p_DR["DispatchDate"] != null && !(p_DR["DispatchDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@DispatchDate", DateTime.Parse(p_DR["DispatchDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_DR["DispatchLocation_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@ReferenceNo", p_DR["ReferenceNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            if (p_DR.Table.Columns.Contains("OriginLocation_ID") && p_DR["OriginLocation_ID"] != null && !(string.IsNullOrEmpty(p_DR["OriginLocation_ID"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@OriginLocation_ID", p_DR["OriginLocation_ID"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("DispatchLocation") && p_DR["DispatchLocation"] != null && !(string.IsNullOrEmpty(p_DR["DispatchLocation"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@DispatchLocation", p_DR["DispatchLocation"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("VehicleRegNumber") && p_DR["VehicleRegNumber"] != null && !(p_DR["VehicleRegNumber"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@VehicleRegNumber", p_DR["VehicleRegNumber"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("StandingDays") && p_DR["StandingDays"] != null && !(p_DR["StandingDays"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@StandingDays", int.Parse(p_DR["StandingDays"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("ADG") && p_DR["ADG"] != null && !(p_DR["ADG"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ADG", decimal.Parse(p_DR["ADG"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Insert Animal Treatment for Central Repository
        #region InsertAnimalTreatmentForReplication(DataRow p_DR)
        public static int InsertAnimalTreatmentForReplication(DataRow p_DR)
        {
            // Writes one treatment row. Seventeen text columns are read without a guard and must
            // exist. TreatmentDate, ExpiryDate, MeatWithdrawal, MilkWithdrawal and Replicated are
            // optional and parsed on the client.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalTreatmentForReplication";

            command.Parameters.Add(new SqlParameter("@Treatment_ID", p_DR["Treatment_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Medicine", p_DR["Medicine"].ToString()));
            command.Parameters.Add(new SqlParameter("@Procedure_ID", p_DR["Procedure_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Admin_ID", p_DR["Admin_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
            // Both dates are optional. Blank text skips the parameter; any other text must parse
            // as a date in the current culture.
            if (p_DR.Table.Columns.Contains("TreatmentDate") && p_DR["TreatmentDate"] != null && !(p_DR["TreatmentDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@TreatmentDate", DateTime.Parse(p_DR["TreatmentDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@UniqueBarCode", p_DR["UniqueBarCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@BatchNumber", p_DR["BatchNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@MedicalReason", p_DR["MedicalReason"].ToString()));
            command.Parameters.Add(new SqlParameter("@DosageApplication", p_DR["DosageApplication"].ToString()));
            // DosagePerAnimal is sent as text even though the withdrawal amounts are parsed as
            // decimals, so any conversion of it happens on the server.
            command.Parameters.Add(new SqlParameter("@DosagePerAnimal", p_DR["DosagePerAnimal"].ToString()));
            if (p_DR.Table.Columns.Contains("ExpiryDate") && p_DR["ExpiryDate"] != null && !(p_DR["ExpiryDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ExpiryDate", DateTime.Parse(p_DR["ExpiryDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@UOM", p_DR["UOM"].ToString()));
            command.Parameters.Add(new SqlParameter("@MedicalHistoryNote", p_DR["MedicalHistoryNote"].ToString()));
            // A withdrawal of 0 is sent as 0. Only blank text is skipped, so blank means no value
            // rather than zero.
            if (p_DR.Table.Columns.Contains("MeatWithdrawal") && p_DR["MeatWithdrawal"] != null && !(p_DR["MeatWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MeatWithdrawal", decimal.Parse(p_DR["MeatWithdrawal"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("MilkWithdrawal") && p_DR["MilkWithdrawal"] != null && !(p_DR["MilkWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MilkWithdrawal", decimal.Parse(p_DR["MilkWithdrawal"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@AdministratorName", p_DR["AdministratorName"].ToString()));
            command.Parameters.Add(new SqlParameter("@RegistrationNo", p_DR["RegistrationNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@AdminContactNo", p_DR["AdminContactNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@AdminRegion", p_DR["AdminRegion"].ToString()));
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Update Animal Treatment for Central Repository
        #region UpdateAnimalTreatmentForReplication(DataRow p_DR)
        public static int UpdateAnimalTreatmentForReplication(DataRow p_DR)
        {
            // Mirror of the treatment insert, sent to UpdateAnimalTreatmentForReplication, with
            // the same required columns, optional columns and parse rules.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalTreatmentForReplication";

            command.Parameters.Add(new SqlParameter("@Treatment_ID", p_DR["Treatment_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Medicine", p_DR["Medicine"].ToString()));
            command.Parameters.Add(new SqlParameter("@Procedure_ID", p_DR["Procedure_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Admin_ID", p_DR["Admin_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
            // A blank TreatmentDate in an update row means the call carries no @TreatmentDate
            // parameter.
            if (p_DR.Table.Columns.Contains("TreatmentDate") && p_DR["TreatmentDate"] != null && !(p_DR["TreatmentDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@TreatmentDate", DateTime.Parse(p_DR["TreatmentDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@UniqueBarCode", p_DR["UniqueBarCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@BatchNumber", p_DR["BatchNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@MedicalReason", p_DR["MedicalReason"].ToString()));
            command.Parameters.Add(new SqlParameter("@DosageApplication", p_DR["DosageApplication"].ToString()));
            command.Parameters.Add(new SqlParameter("@DosagePerAnimal", p_DR["DosagePerAnimal"].ToString()));
            if (p_DR.Table.Columns.Contains("ExpiryDate") && p_DR["ExpiryDate"] != null && !(p_DR["ExpiryDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ExpiryDate", DateTime.Parse(p_DR["ExpiryDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@UOM", p_DR["UOM"].ToString()));
            command.Parameters.Add(new SqlParameter("@MedicalHistoryNote", p_DR["MedicalHistoryNote"].ToString()));
            if (p_DR.Table.Columns.Contains("MeatWithdrawal") && p_DR["MeatWithdrawal"] != null && !(p_DR["MeatWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MeatWithdrawal", decimal.Parse(p_DR["MeatWithdrawal"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("MilkWithdrawal") && p_DR["MilkWithdrawal"] != null && !(p_DR["MilkWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MilkWithdrawal", decimal.Parse(p_DR["MilkWithdrawal"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@AdministratorName", p_DR["AdministratorName"].ToString()));
            command.Parameters.Add(new SqlParameter("@RegistrationNo", p_DR["RegistrationNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@AdminContactNo", p_DR["AdminContactNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@AdminRegion", p_DR["AdminRegion"].ToString()));
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Insert Birth Records for Central Repository
        #region InsertBirthForReplication(DataRow p_DR)
        public static int InsertBirthForReplication(DataRow p_DR)
        {
            // Writes one birth record. Birth_ID, Dam_ID, PDAdminName, PDAdministrator and
            // CancelReason are required text. Sire_ID, the three dates, the PDResult and
            // CancelBirth flags and the four counters are optional.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertBirthForReplication";

            command.Parameters.Add(new SqlParameter("@Birth_ID", p_DR["Birth_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Dam_ID", p_DR["Dam_ID"].ToString()));
            // Sire_ID is optional, so a birth can be recorded with only the dam known.
            if (p_DR.Table.Columns.Contains("Sire_ID") && p_DR["Sire_ID"] != null && !(p_DR["Sire_ID"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Sire_ID", p_DR["Sire_ID"].ToString()));
            }
            // ServingDate, PDConfirmationDate and ExpectedBirthDate are each parsed only when
            // their text is not blank.
            if (p_DR.Table.Columns.Contains("ServingDate") && p_DR["ServingDate"] != null && !(p_DR["ServingDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ServingDate", DateTime.Parse(p_DR["ServingDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("PDConfirmationDate") && p_DR["PDConfirmationDate"] != null && !(p_DR["PDConfirmationDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@PDConfirmationDate", DateTime.Parse(p_DR["PDConfirmationDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("PDResult") && p_DR["PDResult"] != null && !(p_DR["PDResult"].ToString().Trim().Equals(string.Empty)))
            {
                // PDResult and CancelBirth must read True or False when present.
                command.Parameters.Add(new SqlParameter("@PDResult", bool.Parse(p_DR["PDResult"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@PDAdminName", p_DR["PDAdminName"].ToString()));
            command.Parameters.Add(new SqlParameter("@PDAdministrator", p_DR["PDAdministrator"].ToString()));
            if (p_DR.Table.Columns.Contains("ExpectedBirthDate") && p_DR["ExpectedBirthDate"] != null && !(p_DR["ExpectedBirthDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ExpectedBirthDate", DateTime.Parse(p_DR["ExpectedBirthDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("CancelBirth") && p_DR["CancelBirth"] != null && !(p_DR["CancelBirth"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@CancelBirth", bool.Parse(p_DR["CancelBirth"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@CancelReason", p_DR["CancelReason"].ToString()));
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }
            // Anticipate, Births and BirthCount are whole numbers; text such as 2.0 throws
            // FormatException instead of being rounded.
            if (p_DR.Table.Columns.Contains("Anticipate") && p_DR["Anticipate"] != null && !(p_DR["Anticipate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Anticipate", int.Parse(p_DR["Anticipate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Births") && p_DR["Births"] != null && !(p_DR["Births"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Births", int.Parse(p_DR["Births"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("BirthCount") && p_DR["BirthCount"] != null && !(p_DR["BirthCount"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@BirthCount", int.Parse(p_DR["BirthCount"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Update Birth Records for Central Repository
        #region UpdateBirthForReplication(DataRow p_DR)
        public static int UpdateBirthForReplication(DataRow p_DR)
        {
            // Same parameter set and rules as the birth insert, sent to UpdateBirthForReplication.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateBirthForReplication";

            command.Parameters.Add(new SqlParameter("@Birth_ID", p_DR["Birth_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Dam_ID", p_DR["Dam_ID"].ToString()));
            if (p_DR.Table.Columns.Contains("Sire_ID") && p_DR["Sire_ID"] != null && !(p_DR["Sire_ID"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Sire_ID", p_DR["Sire_ID"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("ServingDate") && p_DR["ServingDate"] != null && !(p_DR["ServingDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ServingDate", DateTime.Parse(p_DR["ServingDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("PDConfirmationDate") && p_DR["PDConfirmationDate"] != null && !(p_DR["PDConfirmationDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@PDConfirmationDate", DateTime.Parse(p_DR["PDConfirmationDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("PDResult") && p_DR["PDResult"] != null && !(p_DR["PDResult"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@PDResult", bool.Parse(p_DR["PDResult"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@PDAdminName", p_DR["PDAdminName"].ToString()));
            command.Parameters.Add(new SqlParameter("@PDAdministrator", p_DR["PDAdministrator"].ToString()));
            if (p_DR.Table.Columns.Contains("ExpectedBirthDate") && p_DR["ExpectedBirthDate"] != null && !(p_DR["ExpectedBirthDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ExpectedBirthDate", DateTime.Parse(p_DR["ExpectedBirthDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("CancelBirth") && p_DR["CancelBirth"] != null && !(p_DR["CancelBirth"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@CancelBirth", bool.Parse(p_DR["CancelBirth"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@CancelReason", p_DR["CancelReason"].ToString()));
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Anticipate") && p_DR["Anticipate"] != null && !(p_DR["Anticipate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Anticipate", int.Parse(p_DR["Anticipate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Births") && p_DR["Births"] != null && !(p_DR["Births"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Births", int.Parse(p_DR["Births"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("BirthCount") && p_DR["BirthCount"] != null && !(p_DR["BirthCount"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@BirthCount", int.Parse(p_DR["BirthCount"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Check AnimalDisease History
        #region CheckAnimalDiseaseHistoryExists(string p_AnimalID)
        public static bool CheckAnimalDiseaseHistoryExists(string p_AnimalID, DateTime p_TestDate, string p_TestResult, string p_DiseaseDescription, string p_ReportReferenceNo, string p_TestLaboratory)
        {
            // Reports whether the CheckAnimalDiseaseHistoryExists procedure returns any row for
            // this animal, test date, laboratory, report number, result and description. The six
            // values are sent exactly as given, without trimming. They are added in a different
            // order from the signature, which does not matter because stored procedure parameters
            // are sent by name. Fill opens the shared connection if it is closed.
            DataTable dataTable = new DataTable();
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                Connection = DbObject.sqlConnection,
                CommandText = "CheckAnimalDiseaseHistoryExists",
                Parameters =
                {
                new SqlParameter("@Animal_ID", p_AnimalID),
                new SqlParameter("@TestDate", p_TestDate),
                new SqlParameter("@TestLaboratory", p_TestLaboratory),
                new SqlParameter("@TestReportReferenceNo", p_ReportReferenceNo),
                new SqlParameter("@TestResult", p_TestResult),
                new SqlParameter("@DiseaseTestDescription", p_DiseaseDescription)
                }
            });
            sqlDataAdapter.Fill(dataTable);

            // Any returned row counts as a match; the contents of the rows are not inspected.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                return true;
            }

            return false;
        }
        #endregion

        // Insert AnimalDisease History
        #region InsertAnimalDiseaseHistoryForReplication(DataRow p_DR)
        public static int InsertAnimalDiseaseHistoryForReplication(DataRow p_DR)
        {
            // Inserts one disease test record unless an identical one already exists. When the
            // duplicate check finds a match, nothing is sent and result stays 0, the same value an
            // insert that affected no row would return.
            int result = 0;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalDiseaseHistoryForReplication";

            // A record without a TestDate, which the insert below treats as optional, skips the
            // duplicate check: it matches on the date, so it could not find such a record.
            if (p_DR["TestDate"].ToString().Trim().Equals(string.Empty) ||
                !CheckAnimalDiseaseHistoryExists(p_DR["Animal_ID"].ToString(), DateTime.Parse(p_DR["TestDate"].ToString()), p_DR["TestResult"].ToString()
                                                                                , p_DR["DiseaseTestDescription"].ToString(), p_DR["TestReportReferenceNo"].ToString(), p_DR["TestLaboratory"].ToString()))
            {
                // Reached either for a blank TestDate or when no identical record was found. The
                // required columns below are read only now, so a missing column throws after the
                // check has already run.
                command.Parameters.Add(new SqlParameter("@AnimalDisease_ID", p_DR["AnimalDisease_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
                command.Parameters.Add(new SqlParameter("@Disease_ID", p_DR["Disease_ID"].ToString()));
                // This guard repeats the blank test made above, so a record that skipped the check
                // also sends no @TestDate.
                if (p_DR.Table.Columns.Contains("TestDate") && p_DR["TestDate"] != null && !(p_DR["TestDate"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@TestDate", DateTime.Parse(p_DR["TestDate"].ToString())));
                }
                command.Parameters.Add(new SqlParameter("@TestLaboratory", p_DR["TestLaboratory"].ToString()));
                command.Parameters.Add(new SqlParameter("@TestReportReferenceNo", p_DR["TestReportReferenceNo"].ToString()));
                command.Parameters.Add(new SqlParameter("@TestPerson", p_DR["TestPerson"].ToString()));
                command.Parameters.Add(new SqlParameter("@VetName", p_DR["VetName"].ToString()));
                command.Parameters.Add(new SqlParameter("@VetRegistrationNo", p_DR["VetRegistrationNo"].ToString()));
                command.Parameters.Add(new SqlParameter("@TestResult", p_DR["TestResult"].ToString()));
                command.Parameters.Add(new SqlParameter("@PhoneNumber", p_DR["PhoneNumber"].ToString()));
                command.Parameters.Add(new SqlParameter("@Fax", p_DR["Fax"].ToString()));
                command.Parameters.Add(new SqlParameter("@Email", p_DR["Email"].ToString()));
                command.Parameters.Add(new SqlParameter("@LIDCATLibNo", p_DR["LIDCATLibNo"].ToString()));
                command.Parameters.Add(new SqlParameter("@VetPractice", p_DR["VetPractice"].ToString()));
                command.Parameters.Add(new SqlParameter("@PhysicalAddress1", p_DR["PhysicalAddress1"].ToString()));
                command.Parameters.Add(new SqlParameter("@PhysicalAddress2", p_DR["PhysicalAddress2"].ToString()));
                command.Parameters.Add(new SqlParameter("@PhysicalAddress3", p_DR["PhysicalAddress3"].ToString()));
                command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
                command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
                command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
                command.Parameters.Add(new SqlParameter("@PhysicalVetDistrict", p_DR["PhysicalVetDistrict"].ToString()));
                command.Parameters.Add(new SqlParameter("@PostalAddress1", p_DR["PostalAddress1"].ToString()));
                command.Parameters.Add(new SqlParameter("@PostalAddress2", p_DR["PostalAddress2"].ToString()));
                command.Parameters.Add(new SqlParameter("@PostalAddress3", p_DR["PostalAddress3"].ToString()));
                command.Parameters.Add(new SqlParameter("@PostalCity", p_DR["PostalCity"].ToString()));
                command.Parameters.Add(new SqlParameter("@PostalCode", p_DR["PostalCode"].ToString()));
                // DiseaseTest, DiseaseTitre, DiseaseTestDescription and Unit are tested without
                // Trim, so a value of spaces is sent unchanged.
                if (p_DR.Table.Columns.Contains("DiseaseTest") && p_DR["DiseaseTest"] != null && !(string.IsNullOrEmpty(p_DR["DiseaseTest"].ToString())))
                {
                    command.Parameters.Add(new SqlParameter("@DiseaseTest", p_DR["DiseaseTest"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("DiseaseTitre") && p_DR["DiseaseTitre"] != null && !(string.IsNullOrEmpty(p_DR["DiseaseTitre"].ToString())))
                {
                    command.Parameters.Add(new SqlParameter("@DiseaseTitre", p_DR["DiseaseTitre"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("DiseaseTestDescription") && p_DR["DiseaseTestDescription"] != null && !(string.IsNullOrEmpty(p_DR["DiseaseTestDescription"].ToString())))
                {
                    command.Parameters.Add(new SqlParameter("@DiseaseTestDescription", p_DR["DiseaseTestDescription"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("Unit") && p_DR["Unit"] != null && !(string.IsNullOrEmpty(p_DR["Unit"].ToString())))
                {
                    command.Parameters.Add(new SqlParameter("@Unit", p_DR["Unit"].ToString()));
                }
                if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
                {
                    command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
                }

                // Set only on the insert path; the duplicate path keeps 0.
                result = command.ExecuteNonQuery();
            }

            return result;
        }
        #endregion

        // Update AnimalDisease History
        #region UpdateAnimalDiseaseHistoryForReplication(DataRow p_DR)
        public static int UpdateAnimalDiseaseHistoryForReplication(DataRow p_DR)
        {
            // Sends the full disease history row to UpdateAnimalDiseaseHistoryForReplication
            // without a duplicate check. The same columns are required as for the insert, and
            // TestDate is optional.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalDiseaseHistoryForReplication";

            command.Parameters.Add(new SqlParameter("@AnimalDisease_ID", p_DR["AnimalDisease_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Disease_ID", p_DR["Disease_ID"].ToString()));
            if (p_DR.Table.Columns.Contains("TestDate") && p_DR["TestDate"] != null && !(p_DR["TestDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@TestDate", DateTime.Parse(p_DR["TestDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@TestLaboratory", p_DR["TestLaboratory"].ToString()));
            command.Parameters.Add(new SqlParameter("@TestReportReferenceNo", p_DR["TestReportReferenceNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@TestPerson", p_DR["TestPerson"].ToString()));
            command.Parameters.Add(new SqlParameter("@VetName", p_DR["VetName"].ToString()));
            command.Parameters.Add(new SqlParameter("@VetRegistrationNo", p_DR["VetRegistrationNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@TestResult", p_DR["TestResult"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhoneNumber", p_DR["PhoneNumber"].ToString()));
            command.Parameters.Add(new SqlParameter("@Fax", p_DR["Fax"].ToString()));
            command.Parameters.Add(new SqlParameter("@Email", p_DR["Email"].ToString()));
            command.Parameters.Add(new SqlParameter("@LIDCATLibNo", p_DR["LIDCATLibNo"].ToString()));
            command.Parameters.Add(new SqlParameter("@VetPractice", p_DR["VetPractice"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhysicalAddress1", p_DR["PhysicalAddress1"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhysicalAddress2", p_DR["PhysicalAddress2"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhysicalAddress3", p_DR["PhysicalAddress3"].ToString()));
            command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhysicalVetDistrict", p_DR["PhysicalVetDistrict"].ToString()));
            command.Parameters.Add(new SqlParameter("@PostalAddress1", p_DR["PostalAddress1"].ToString()));
            command.Parameters.Add(new SqlParameter("@PostalAddress2", p_DR["PostalAddress2"].ToString()));
            command.Parameters.Add(new SqlParameter("@PostalAddress3", p_DR["PostalAddress3"].ToString()));
            command.Parameters.Add(new SqlParameter("@PostalCity", p_DR["PostalCity"].ToString()));
            command.Parameters.Add(new SqlParameter("@PostalCode", p_DR["PostalCode"].ToString()));
            if (p_DR.Table.Columns.Contains("DiseaseTest") && p_DR["DiseaseTest"] != null && !(string.IsNullOrEmpty(p_DR["DiseaseTest"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@DiseaseTest", p_DR["DiseaseTest"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("DiseaseTitre") && p_DR["DiseaseTitre"] != null && !(string.IsNullOrEmpty(p_DR["DiseaseTitre"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@DiseaseTitre", p_DR["DiseaseTitre"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("DiseaseTestDescription") && p_DR["DiseaseTestDescription"] != null && !(string.IsNullOrEmpty(p_DR["DiseaseTestDescription"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@DiseaseTestDescription", p_DR["DiseaseTestDescription"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Unit") && p_DR["Unit"] != null && !(string.IsNullOrEmpty(p_DR["Unit"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@Unit", p_DR["Unit"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Insert Weighing Records for Central Repository
        #region InsertWeighingForReplication(DataRow p_DR)
        public static int InsertWeighingForReplication(DataRow p_DR)
        {
            // Writes one weighing row. Weighing_ID, Animal_ID and Famacha are required.
            // WeighingDate, Weight, ADG, WeaningWeight, ADGWeaning, Shaved, Lambed, WeaningDate,
            // Replicated and the two variance values are sent only when present and not blank.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertWeighingForReplication";

            command.Parameters.Add(new SqlParameter("@Weighing_ID", p_DR["Weighing_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            // WeighingDate and WeaningDate are optional; blank text sends no date, and other text
            // must parse in the current culture.
            if (p_DR.Table.Columns.Contains("WeighingDate") && p_DR["WeighingDate"] != null && !(p_DR["WeighingDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeighingDate", DateTime.Parse(p_DR["WeighingDate"].ToString())));
            }
            // Weight, ADG, WeaningWeight, ADGWeaning and both variance values are parsed as
            // decimals under the current culture. One unreadable value throws FormatException, and
            // nothing is sent.
            if (p_DR.Table.Columns.Contains("Weight") && p_DR["Weight"] != null && !(p_DR["Weight"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Weight", decimal.Parse(p_DR["Weight"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("ADG") && p_DR["ADG"] != null && !(p_DR["ADG"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ADG", decimal.Parse(p_DR["ADG"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("WeaningWeight") && p_DR["WeaningWeight"] != null && !(p_DR["WeaningWeight"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeaningWeight", decimal.Parse(p_DR["WeaningWeight"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("ADGWeaning") && p_DR["ADGWeaning"] != null && !(p_DR["ADGWeaning"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ADGWeaning", decimal.Parse(p_DR["ADGWeaning"].ToString())));
            }
            // Shaved and Lambed must read True or False when present.
            if (p_DR.Table.Columns.Contains("Shaved") && p_DR["Shaved"] != null && !(p_DR["Shaved"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Shaved", bool.Parse(p_DR["Shaved"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Lambed") && p_DR["Lambed"] != null && !(p_DR["Lambed"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Lambed", bool.Parse(p_DR["Lambed"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("WeaningDate") && p_DR["WeaningDate"] != null && !(p_DR["WeaningDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeaningDate", DateTime.Parse(p_DR["WeaningDate"].ToString())));
            }
            // Famacha is read without a guard, so the row's table must have that column even
            // though the columns around it are optional.
            command.Parameters.Add(new SqlParameter("@Famacha", p_DR["Famacha"].ToString()));
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }

            if (p_DR.Table.Columns.Contains("WeightVariance") && p_DR["WeightVariance"] != null && !(p_DR["WeightVariance"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeightVariance", decimal.Parse(p_DR["WeightVariance"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("WeightVariancePerc") && p_DR["WeightVariancePerc"] != null && !(p_DR["WeightVariancePerc"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeightVariancePerc", decimal.Parse(p_DR["WeightVariancePerc"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // Update Weighing Records for Central Repository
        #region UpdateWeighingForReplication(DataRow p_DR)
        public static int UpdateWeighingForReplication(DataRow p_DR)
        {
            // Mirror of the weighing insert, sent to UpdateWeighingForReplication, with the same
            // required and optional columns and the same parse rules.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateWeighingForReplication";

            command.Parameters.Add(new SqlParameter("@Weighing_ID", p_DR["Weighing_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            if (p_DR.Table.Columns.Contains("WeighingDate") && p_DR["WeighingDate"] != null && !(p_DR["WeighingDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeighingDate", DateTime.Parse(p_DR["WeighingDate"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Weight") && p_DR["Weight"] != null && !(p_DR["Weight"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Weight", decimal.Parse(p_DR["Weight"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("ADG") && p_DR["ADG"] != null && !(p_DR["ADG"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ADG", decimal.Parse(p_DR["ADG"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("WeaningWeight") && p_DR["WeaningWeight"] != null && !(p_DR["WeaningWeight"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeaningWeight", decimal.Parse(p_DR["WeaningWeight"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("ADGWeaning") && p_DR["ADGWeaning"] != null && !(p_DR["ADGWeaning"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ADGWeaning", decimal.Parse(p_DR["ADGWeaning"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Shaved") && p_DR["Shaved"] != null && !(p_DR["Shaved"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Shaved", bool.Parse(p_DR["Shaved"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Lambed") && p_DR["Lambed"] != null && !(p_DR["Lambed"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Lambed", bool.Parse(p_DR["Lambed"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("WeaningDate") && p_DR["WeaningDate"] != null && !(p_DR["WeaningDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeaningDate", DateTime.Parse(p_DR["WeaningDate"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@Famacha", p_DR["Famacha"].ToString()));
            if (p_DR.Table.Columns.Contains("Replicated") && p_DR["Replicated"] != null && !(p_DR["Replicated"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@Replicated", int.Parse(p_DR["Replicated"].ToString())));
            }

            if (p_DR.Table.Columns.Contains("WeightVariance") && p_DR["WeightVariance"] != null && !(p_DR["WeightVariance"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeightVariance", decimal.Parse(p_DR["WeightVariance"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("WeightVariancePerc") && p_DR["WeightVariancePerc"] != null && !(p_DR["WeightVariancePerc"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@WeightVariancePerc", decimal.Parse(p_DR["WeightVariancePerc"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        // InsertReminders for Central Repository
        #region InsertRemindersForReplication(DataRow p_DR)
        public static int InsertRemindersForReplication(DataRow p_DR)
        {
            // Writes one reminder through the InsertReminder procedure. The cells are passed as
            // objects, not as text: DBNull becomes SQL NULL and a typed date stays a date
            // parameter, so no parsing happens on the client.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertReminder";

            command.Parameters.Add(new SqlParameter("@Reminder_ID", p_DR["Reminder_ID"]));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"]));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"]));
            // ReminderDate keeps the cell's own type; if the column holds text, the server
            // converts it.
            command.Parameters.Add(new SqlParameter("@ReminderDate", p_DR["ReminderDate"]));
            command.Parameters.Add(new SqlParameter("@Note", p_DR["Note"]));

            return command.ExecuteNonQuery();
        }
        #endregion

        // UpdateReminder for Central Repository
        #region UpdateRemindersForReplication(DataRow p_DR)
        public static int UpdateRemindersForReplication(DataRow p_DR)
        {
            // Same five values, passed as cell objects, sent to UpdateReminderForReplication.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateReminderForReplication";

            command.Parameters.Add(new SqlParameter("@Reminder_ID", p_DR["Reminder_ID"]));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"]));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"]));
            command.Parameters.Add(new SqlParameter("@ReminderDate", p_DR["ReminderDate"]));
            command.Parameters.Add(new SqlParameter("@Note", p_DR["Note"]));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region Animal Colour Mapping
        // InsertAnimalColourMappingForReplication for Central Repository
        public static int InsertAnimalColourMappingForReplication(DataRow p_DR)
        {
            // Writes one mapping from a colour to an animal type. Every column is required, and
            // IsActive has no guard, so a blank cell throws FormatException instead of being
            // skipped.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalColourMapping";

            command.Parameters.Add(new SqlParameter("@AnimalColourMapping_ID", p_DR["AnimalColourMapping_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Colour_ID", p_DR["Colour_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        // UpdateAnimalColourMappingForReplication(DataRow p_DR)
        public static int UpdateAnimalColourMappingForReplication(DataRow p_DR)
        {
            // Sends the colour, the animal type and the flag to UpdateAnimalColourMapping, with
            // the same strict IsActive parse as the insert.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalColourMapping";

            command.Parameters.Add(new SqlParameter("@Colour_ID", p_DR["Colour_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region Animal Count
        // InsertAnimalCountForReplication for Central Repository
        public static int InsertAnimalCountForReplication(DataRow p_DR)
        {
            // Writes one count record. OutstandingCount must be a whole number and CapturedDate a
            // date in the current culture. Both are required, and if either fails to parse the
            // call stops.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalCountForReplication";

            command.Parameters.Add(new SqlParameter("@AnimalCount_ID", p_DR["AnimalCount_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@SessionID", p_DR["SessionID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Location_ID", p_DR["Location_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@OutstandingCount", int.Parse(p_DR["OutstandingCount"].ToString())));
            command.Parameters.Add(new SqlParameter("@CapturedDate", DateTime.Parse(p_DR["CapturedDate"].ToString())));

            return command.ExecuteNonQuery();
        }

        // UpdateAnimalCountForReplication(DataRow p_DR)
        public static int UpdateAnimalCountForReplication(DataRow p_DR)
        {
            // Same six values and parse rules as the count insert, sent to
            // UpdateAnimalCountForReplication.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalCountForReplication";

            command.Parameters.Add(new SqlParameter("@AnimalCount_ID", p_DR["AnimalCount_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@SessionID", p_DR["SessionID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Location_ID", p_DR["Location_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@OutstandingCount", int.Parse(p_DR["OutstandingCount"].ToString())));
            command.Parameters.Add(new SqlParameter("@CapturedDate", DateTime.Parse(p_DR["CapturedDate"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region Treatment Administrator
        // InsertTreatmentAdministratorForReplication for Central Repository
        public static int InsertTreatmentAdministratorForReplication(DataRow p_DR)
        {
            // Writes one administrator type; Admin_ID, Type and a True or False IsActive are all
            // required.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertTreatmentAdministratorForReplication";

            command.Parameters.Add(new SqlParameter("@Admin_ID", p_DR["Admin_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        // UpdateTreatmentAdministratorForReplication(DataRow p_DR)
        public static int UpdateTreatmentAdministratorForReplication(DataRow p_DR)
        {
            // Same three values and rules, sent to UpdateTreatmentAdministratorForReplication.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateTreatmentAdministratorForReplication";

            command.Parameters.Add(new SqlParameter("@Admin_ID", p_DR["Admin_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region Last Central Update
        // InsertLastCentralUpdateForReplication for Central Repository
        public static int InsertLastCentralUpdateForReplication(string p_OwnerID, DateTime p_UpdateDate)
        {
            // Records an update date for an owner through InsertLastCentralUpdate. Unlike the
            // row-based methods, both values arrive already typed and are sent without conversion.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertLastCentralUpdate";

            command.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            command.Parameters.Add(new SqlParameter("@UpdateDate", p_UpdateDate));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region Breeding
        // InsertBreedingForReplication for Central Repository
        public static int InsertBreedingForReplication(DataRow p_DR)
        {
            // Collects one breeding row into locals, using an empty string, DateTime.MinValue or 0
            // for any column that is missing or blank, and then passes them to
            // DbObject.InsertBreeding. Only Breeding_ID, Location_ID and BreedingType_ID are read
            // without a guard.
            int duration = 0;
            string animalID = string.Empty;
            string damID = string.Empty;
            string sireID = string.Empty;
            string insaminationID = string.Empty;
            // DateTime.MinValue marks an unset date and 0 an unset day count; these are the values
            // passed on for blank cells.
            DateTime breedingDate = DateTime.MinValue;
            DateTime p_SeasonStart = DateTime.MinValue;
            DateTime p_SeasonEnd = DateTime.MinValue;
            DateTime animalEnd = DateTime.MinValue;
            DateTime animalStart = DateTime.MinValue;

            if (p_DR.Table.Columns.Contains("Animal_ID") && p_DR["Animal_ID"] != null && !string.IsNullOrEmpty(p_DR["Animal_ID"].ToString()))
            {
                // Ids are trimmed before use. A cell of only spaces passes the IsNullOrEmpty
                // guard, becomes an empty string after Trim, and ends up the same as a missing
                // value.
                animalID = p_DR["Animal_ID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("Dam_ID") && p_DR["Dam_ID"] != null && !string.IsNullOrEmpty(p_DR["Dam_ID"].ToString()))
            {
                damID = p_DR["Dam_ID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("Sire_ID") && p_DR["Sire_ID"] != null && !string.IsNullOrEmpty(p_DR["Sire_ID"].ToString()))
            {
                sireID = p_DR["Sire_ID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("InsaminationID") && p_DR["InsaminationID"] != null && !string.IsNullOrEmpty(p_DR["InsaminationID"].ToString()))
            {
                insaminationID = p_DR["InsaminationID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("BreedingDate") && p_DR["BreedingDate"] != null && !(p_DR["BreedingDate"].ToString().Trim().Equals(string.Empty)))
            {
                // Each date is parsed only when its text is not blank; any other text must be a
                // date readable in the current culture.
                breedingDate = DateTime.Parse(p_DR["BreedingDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("SeasonStartDate") && p_DR["SeasonStartDate"] != null && !(p_DR["SeasonStartDate"].ToString().Trim().Equals(string.Empty)))
            {
                p_SeasonStart = DateTime.Parse(p_DR["SeasonStartDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("SeasonEndDate") && p_DR["SeasonEndDate"] != null && !(p_DR["SeasonEndDate"].ToString().Trim().Equals(string.Empty)))
            {
                p_SeasonEnd = DateTime.Parse(p_DR["SeasonEndDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("BreedingDays") && p_DR["BreedingDays"] != null && !(p_DR["BreedingDays"].ToString().Trim().Equals(string.Empty)))
            {
                // BreedingDays is trimmed and parsed as a whole number; a blank cell leaves
                // duration at 0.
                duration = int.Parse(p_DR["BreedingDays"].ToString().Trim());
            }
            if (p_DR.Table.Columns.Contains("AnimalEndDate") && p_DR["AnimalEndDate"] != null && !(p_DR["AnimalEndDate"].ToString().Trim().Equals(string.Empty)))
            {
                animalEnd = DateTime.Parse(p_DR["AnimalEndDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("AnimalStartDate") && p_DR["AnimalStartDate"] != null && !(p_DR["AnimalStartDate"].ToString().Trim().Equals(string.Empty)))
            {
                animalStart = DateTime.Parse(p_DR["AnimalStartDate"].ToString());
            }

            // The values are passed in this order: id, animal, dam, sire, insemination id,
            // location, type, breeding date, season start, season end, days, animal start and
            // animal end. animalStart goes before animalEnd, the reverse of the order in which
            // they were read.
            return DbObject.InsertBreeding(p_DR["Breeding_ID"].ToString(), animalID,
                                                                        damID,
                                                                        sireID, insaminationID, p_DR["Location_ID"].ToString(), p_DR["BreedingType_ID"].ToString(),
                                                                        breedingDate, p_SeasonStart,
                                                                        p_SeasonEnd, duration, animalStart, animalEnd);
        }

        // UpdateBreedingForReplication(DataRow p_DR)
        public static int UpdateBreedingForReplication(DataRow p_DR)
        {
            // Prepares the same arguments as the breeding insert and passes them to UpdateBreeding
            // in this class, which leaves out every empty id, zero day count and minimum date.
            int duration = 0;
            string animalID = string.Empty;
            string damID = string.Empty;
            string sireID = string.Empty;
            string insaminationID = string.Empty;
            DateTime breedingDate = DateTime.MinValue;
            DateTime p_SeasonStart = DateTime.MinValue;
            DateTime p_SeasonEnd = DateTime.MinValue;
            DateTime animalEnd = DateTime.MinValue;
            DateTime animalStart = DateTime.MinValue;

            if (p_DR.Table.Columns.Contains("Animal_ID") && p_DR["Animal_ID"] != null && !string.IsNullOrEmpty(p_DR["Animal_ID"].ToString()))
            {
                animalID = p_DR["Animal_ID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("Dam_ID") && p_DR["Dam_ID"] != null && !string.IsNullOrEmpty(p_DR["Dam_ID"].ToString()))
            {
                damID = p_DR["Dam_ID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("Sire_ID") && p_DR["Sire_ID"] != null && !string.IsNullOrEmpty(p_DR["Sire_ID"].ToString()))
            {
                sireID = p_DR["Sire_ID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("InsaminationID") && p_DR["InsaminationID"] != null && !string.IsNullOrEmpty(p_DR["InsaminationID"].ToString()))
            {
                insaminationID = p_DR["InsaminationID"].ToString().Trim();
            }
            if (p_DR.Table.Columns.Contains("BreedingDate") && p_DR["BreedingDate"] != null && !(p_DR["BreedingDate"].ToString().Trim().Equals(string.Empty)))
            {
                breedingDate = DateTime.Parse(p_DR["BreedingDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("SeasonStartDate") && p_DR["SeasonStartDate"] != null && !(p_DR["SeasonStartDate"].ToString().Trim().Equals(string.Empty)))
            {
                p_SeasonStart = DateTime.Parse(p_DR["SeasonStartDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("SeasonEndDate") && p_DR["SeasonEndDate"] != null && !(p_DR["SeasonEndDate"].ToString().Trim().Equals(string.Empty)))
            {
                p_SeasonEnd = DateTime.Parse(p_DR["SeasonEndDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("BreedingDays") && p_DR["BreedingDays"] != null && !(p_DR["BreedingDays"].ToString().Trim().Equals(string.Empty)))
            {
                duration = int.Parse(p_DR["BreedingDays"].ToString().Trim());
            }
            if (p_DR.Table.Columns.Contains("AnimalEndDate") && p_DR["AnimalEndDate"] != null && !(p_DR["AnimalEndDate"].ToString().Trim().Equals(string.Empty)))
            {
                animalEnd = DateTime.Parse(p_DR["AnimalEndDate"].ToString());
            }
            if (p_DR.Table.Columns.Contains("AnimalStartDate") && p_DR["AnimalStartDate"] != null && !(p_DR["AnimalStartDate"].ToString().Trim().Equals(string.Empty)))
            {
                animalStart = DateTime.Parse(p_DR["AnimalStartDate"].ToString());
            }

            return UpdateBreeding(p_DR["Breeding_ID"].ToString(), animalID,
                                                                        damID,
                                                                        sireID, insaminationID, p_DR["Location_ID"].ToString(), p_DR["BreedingType_ID"].ToString(),
                                                                        breedingDate, p_SeasonStart,
                                                                        p_SeasonEnd, duration, animalStart, animalEnd);
        }

        // Update Data
        public static int UpdateBreeding(string p_BreedingID, string p_AnimalID, string p_DamID, string p_SireID, string p_InsaminationID, string p_LocationID, string p_BreedingTypeID, DateTime p_BreedingDate, DateTime p_SeasonStartDate, DateTime p_SeasonEndDate, int p_BreedingDays, DateTime p_AnimalStartDate, DateTime p_AnimalEndDate)
        {
            // Calls the UpdateBreeding procedure. The breeding id, location and type are always
            // sent; every other value is sent only when it is set, meaning a non-empty id, a
            // non-zero day count, or a date whose day part differs from that of DateTime.MinValue.
            // Example: a p_BreedingDays of 0 and an empty p_SireID add neither @BreedingDays nor
            // @Sire_ID, so a real duration of 0 cannot be sent this way.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateBreeding";
            command.Parameters.Add(new SqlParameter("@Breeding_ID", p_BreedingID));
            if (!string.IsNullOrEmpty(p_AnimalID))
            {
                command.Parameters.Add(new SqlParameter("@Animal_ID", p_AnimalID));
            }
            if (!string.IsNullOrEmpty(p_DamID))
            {
                command.Parameters.Add(new SqlParameter("@Dam_ID", p_DamID));
            }
            if (!string.IsNullOrEmpty(p_SireID))
            {
                command.Parameters.Add(new SqlParameter("@Sire_ID", p_SireID));
            }
            if (!string.IsNullOrEmpty(p_InsaminationID))
            {
                command.Parameters.Add(new SqlParameter("@InsaminationID", p_InsaminationID));
            }
            // Location and type are always sent, even as empty strings, because both breeding
            // wrappers read them without a guard.
            command.Parameters.Add(new SqlParameter("@Location_ID", p_LocationID));
            command.Parameters.Add(new SqlParameter("@BreedingType_ID", p_BreedingTypeID));
            // Comparing day parts means a minimum date with any time of day is still treated as
            // unset.
            if (p_BreedingDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                command.Parameters.Add(new SqlParameter("@BreedingDate", p_BreedingDate));
            }
            if (p_SeasonStartDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                command.Parameters.Add(new SqlParameter("@SeasonStartDate", p_SeasonStartDate));
            }
            if (p_SeasonEndDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                command.Parameters.Add(new SqlParameter("@SeasonEndDate", p_SeasonEndDate));
            }
            // Only exactly 0 is left out; any other count, including a negative one, is sent.
            if (p_BreedingDays != 0)
            {
                command.Parameters.Add(new SqlParameter("@BreedingDays", p_BreedingDays));
            }
            if (p_AnimalStartDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                command.Parameters.Add(new SqlParameter("@AnimalStartDate", p_AnimalStartDate));
            }
            if (p_AnimalEndDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                command.Parameters.Add(new SqlParameter("@AnimalEndDate", p_AnimalEndDate));
            }

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// BreedingType Insert
        /// </summary>
        public static int InsertBreedingTypeForReplication(DataRow p_DR)
        {
            // IsActive defaults to true, so a row without the column, or with a blank cell,
            // creates an active breeding type.
            bool isActive = true;
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
            {
                isActive = bool.Parse(p_DR["IsActive"].ToString());
            }

            // BreedingType_ID and BreedType are required columns, read without a guard.
            return InsertBreedingType(p_DR["BreedingType_ID"].ToString(),
                                        p_DR["BreedType"].ToString(),
                                        isActive);
        }

        /// <summary>
        /// BreedingType Update
        /// </summary>
        public static int UpdateBreedingTypeForReplication(DataRow p_DR)
        {
            // Same default as the insert: a missing or blank IsActive sends true, so the update
            // makes the type active instead of leaving the flag out.
            bool isActive = true;
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
            {
                isActive = bool.Parse(p_DR["IsActive"].ToString());
            }

            return UpdateBreedingType(p_DR["BreedingType_ID"].ToString(),
                                        p_DR["BreedType"].ToString(),
                                        isActive);
        }

        /// <summary>
        /// InsertBreedingType
        /// </summary>
        /// <param name="p_BreedingTypeID"></param>
        /// <param name="p_BreedType"></param>
        /// <param name="p_IsActive"></param>
        /// <returns></returns>
        public static int InsertBreedingType(string p_BreedingTypeID, string p_BreedType, bool p_IsActive)
        {
            // Sends the three values as typed parameters; a bool value becomes a bit parameter.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertBreedingType";
            command.Parameters.Add(new SqlParameter("@BreedingType_ID", p_BreedingTypeID));
            command.Parameters.Add(new SqlParameter("@BreedType", p_BreedType));
            command.Parameters.Add(new SqlParameter("@IsActive", p_IsActive));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// UpdateBreedingType
        /// </summary>
        /// <param name="p_BreedingTypeID"></param>
        /// <param name="p_BreedType"></param>
        /// <param name="p_IsActive"></param>
        /// <returns></returns>
        public static int UpdateBreedingType(string p_BreedingTypeID, string p_BreedType, bool p_IsActive)
        {
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
            // Same three typed values, sent to the UpdateBreedingType procedure.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateBreedingType";
            command.Parameters.Add(new SqlParameter("@BreedingType_ID", p_BreedingTypeID));
            command.Parameters.Add(new SqlParameter("@BreedType", p_BreedType));
            command.Parameters.Add(new SqlParameter("@IsActive", p_IsActive));

            return command.ExecuteNonQuery();
        }

        #endregion

        #region CalendarReminder(Calendar)
		/// <summary>
		/// Insert for CalendarReminder
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
		public static int InsertCalendarReminderForReplication(DataRow p_DR)
		{
			// Writes one calendar reminder type. The id, the reminder text and a True or False
			// IsActive are required.
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.Connection = DbObject.sqlConnection;
			command.CommandText = "InsertCalendarReminderForReplication";

			command.Parameters.Add(new SqlParameter("@CalendarReminder_ID", p_DR["CalendarReminder_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@CalendarReminder", p_DR["CalendarReminder"].ToString()));
			command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

			return command.ExecuteNonQuery();
		}

		/// <summary>
		/// Update for CalendarReminder
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
		public static int UpdateCalendarReminderForReplication(DataRow p_DR)
		{
			// Same three values and rules, sent to UpdateCalendarReminderForReplication.
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.Connection = DbObject.sqlConnection;
			command.CommandText = "UpdateCalendarReminderForReplication";

			command.Parameters.Add(new SqlParameter("@CalendarReminder_ID", p_DR["CalendarReminder_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@CalendarReminder", p_DR["CalendarReminder"].ToString()));
			command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

			return command.ExecuteNonQuery();
		}

		/// <summary>
		/// Insert For Calendar
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
		public static int InsertCalendarForReplication(DataRow p_DR)
		{
			// Writes one calendar entry. Calendar_ID, Owner_ID, CalendarReminder_ID and
			// CalendarDate are required and sent as text, so the date's conversion happens on the
			// server. Comments, TreatmentType_ID, Medicine, IsActive, Consultant_ID and
			// ConsultantCC are optional.
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.Connection = DbObject.sqlConnection;
			command.CommandText = "InsertCalendarForReplication";

			command.Parameters.Add(new SqlParameter("@Calendar_ID", p_DR["Calendar_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@CalendarReminder_ID", p_DR["CalendarReminder_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@CalendarDate", p_DR["CalendarDate"].ToString()));
            if (p_DR.Table.Columns.Contains("Comments") && p_DR["Comments"] != null && !(string.IsNullOrEmpty(p_DR["Comments"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@Comments", p_DR["Comments"].ToString()));
            }
			if (p_DR.Table.Columns.Contains("TreatmentType_ID") && p_DR["TreatmentType_ID"] != null && !(string.IsNullOrEmpty(p_DR["TreatmentType_ID"].ToString())))
			{
                command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
			}
			if(p_DR.Table.Columns.Contains("Medicine") && p_DR["Medicine"] != null && !(string.IsNullOrEmpty(p_DR["Medicine"].ToString())))
			{
                command.Parameters.Add(new SqlParameter("@Medicine", p_DR["Medicine"].ToString()));
			}
            // IsActive is trimmed for its blank test, and when not blank it must read True or
            // False.
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Consultant_ID") && p_DR["Consultant_ID"] != null && !(string.IsNullOrEmpty(p_DR["Consultant_ID"].ToString())))
			{
                command.Parameters.Add(new SqlParameter("@Consultant_ID", p_DR["Consultant_ID"].ToString()));
			}
			// ConsultantCC is trimmed before its emptiness test, unlike Comments,
			// TreatmentType_ID, Medicine and Consultant_ID. Only here and for IsActive does a cell
			// of spaces count as blank.
			if(p_DR.Table.Columns.Contains("ConsultantCC") && p_DR["ConsultantCC"] != null && !(string.IsNullOrEmpty(p_DR["ConsultantCC"].ToString().Trim())))
			{
                command.Parameters.Add(new SqlParameter("@ConsultantCC", p_DR["ConsultantCC"].ToString()));
			}

			return command.ExecuteNonQuery();
		}

		/// <summary>
		/// Update for Calendar
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
		public static int UpdateCalendarForReplication(DataRow p_DR)
		{
			// Same required and optional columns as the calendar insert, sent to
			// UpdateCalendarForReplication.
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.Connection = DbObject.sqlConnection;
			command.CommandText = "UpdateCalendarForReplication";

			command.Parameters.Add(new SqlParameter("@Calendar_ID", p_DR["Calendar_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@CalendarReminder_ID", p_DR["CalendarReminder_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@CalendarDate", p_DR["CalendarDate"].ToString()));
            if (p_DR.Table.Columns.Contains("Comments") && p_DR["Comments"] != null && !(string.IsNullOrEmpty(p_DR["Comments"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@Comments", p_DR["Comments"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("TreatmentType_ID") && p_DR["TreatmentType_ID"] != null && !(string.IsNullOrEmpty(p_DR["TreatmentType_ID"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Medicine") && p_DR["Medicine"] != null && !(string.IsNullOrEmpty(p_DR["Medicine"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@Medicine", p_DR["Medicine"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("Consultant_ID") && p_DR["Consultant_ID"] != null && !(string.IsNullOrEmpty(p_DR["Consultant_ID"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@Consultant_ID", p_DR["Consultant_ID"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("ConsultantCC") && p_DR["ConsultantCC"] != null && !(string.IsNullOrEmpty(p_DR["ConsultantCC"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@ConsultantCC", p_DR["ConsultantCC"].ToString()));
            }

			return command.ExecuteNonQuery();
		}

		/// <summary>
		/// Insert For CalendarAnimals
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
        public static int InsertCalendarAnimalsForReplication(DataRow p_DR)
		{
			// Passes the calendar animal id, calendar id, animal id and location id, all as text,
			// to DbObject.InsertCalendarAnimals and keeps its result.
			int result = DbObject.InsertCalendarAnimals(p_DR["CalendarAnimals_ID"].ToString(),p_DR["Calendar_ID"].ToString(),p_DR["Calendar_ID"]!=null?p_DR["Animal_ID"].ToString():string.Empty,p_DR["Calendar_ID"]!=null?p_DR["Location_ID"].ToString():string.Empty);
			// A result of 0 becomes an exception whose message is PRIMARY KEY, so this method
			// never returns 0; callers get a non-zero result or an exception.
			if (result == 0)
			{
				throw new Exception("PRIMARY KEY");
			}
			return result;
		}

		/// <summary>
		/// Update For CalendarAnimals
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
		public static int UpdateCalendarAnimalsForReplication(DataRow p_DR)
		{
			// Updates one link between a calendar entry and an animal or location. Animal_ID and
			// Location_ID are each optional, so a row may carry either, both or neither.
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.Connection = DbObject.sqlConnection;
			command.CommandText = "UpdateCalendarAnimals";

			command.Parameters.Add(new SqlParameter("@CalendarAnimals_ID", p_DR["CalendarAnimals_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@Calendar_ID", p_DR["Calendar_ID"].ToString()));
            if (p_DR.Table.Columns.Contains("Animal_ID") && p_DR["Animal_ID"] != null && !(string.IsNullOrEmpty(p_DR["Animal_ID"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("Location_ID") && p_DR["Location_ID"] != null && !(string.IsNullOrEmpty(p_DR["Location_ID"].ToString())))
            {
                command.Parameters.Add(new SqlParameter("@Location_ID", p_DR["Location_ID"].ToString()));
            }

			return command.ExecuteNonQuery();
		}
		/// <summary>
		/// Insert for Consultant
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
		public static int InsertConsultantsForReplication(DataRow p_DR)
		{
			// Writes one consultant. All twenty-one columns are required: twenty go as text, and
			// UpdateDate is parsed as a date in the current culture, so a blank UpdateDate throws
			// FormatException.
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.Connection = DbObject.sqlConnection;
			command.CommandText = "InsertConsultantsForReplication";

			command.Parameters.Add(new SqlParameter("@Consultant_ID", p_DR["Consultant_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@Admin_ID", p_DR["Admin_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@VetID", p_DR["VetID"].ToString()));
			command.Parameters.Add(new SqlParameter("@VetPractise", p_DR["VetPractise"].ToString()));
			command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
			command.Parameters.Add(new SqlParameter("@Address1", p_DR["Address1"].ToString()));
			command.Parameters.Add(new SqlParameter("@Address2", p_DR["Address2"].ToString()));
			command.Parameters.Add(new SqlParameter("@Address3", p_DR["Address3"].ToString()));
			command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
			command.Parameters.Add(new SqlParameter("@AreaCode", p_DR["AreaCode"].ToString()));
			command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
			command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
			command.Parameters.Add(new SqlParameter("@VetDistrict", p_DR["VetDistrict"].ToString()));
			command.Parameters.Add(new SqlParameter("@IDNo", p_DR["IDNo"].ToString()));
			command.Parameters.Add(new SqlParameter("@PhoneWork", p_DR["PhoneWork"].ToString()));
			command.Parameters.Add(new SqlParameter("@Fax", p_DR["Fax"].ToString()));
			command.Parameters.Add(new SqlParameter("@PhoneHome", p_DR["PhoneHome"].ToString()));
			command.Parameters.Add(new SqlParameter("@PhoneMobile", p_DR["PhoneMobile"].ToString()));
			command.Parameters.Add(new SqlParameter("@Email", p_DR["Email"].ToString()));
			command.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Parse(p_DR["UpdateDate"].ToString())));

			return command.ExecuteNonQuery();
		}
		/// <summary>
		/// Update for Consultant
		/// </summary>
		/// <param name="p_DR"></param>
		/// <returns></returns>
		public static int UpdateConsultantsForReplication(DataRow p_DR)
		{
			// Same twenty-one columns and rules, sent to UpdateConsultantsForReplication.
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.Connection = DbObject.sqlConnection;
			command.CommandText = "UpdateConsultantsForReplication";

			command.Parameters.Add(new SqlParameter("@Consultant_ID", p_DR["Consultant_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@Admin_ID", p_DR["Admin_ID"].ToString()));
			command.Parameters.Add(new SqlParameter("@VetID", p_DR["VetID"].ToString()));
			command.Parameters.Add(new SqlParameter("@VetPractise", p_DR["VetPractise"].ToString()));
			command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
			command.Parameters.Add(new SqlParameter("@Address1", p_DR["Address1"].ToString()));
			command.Parameters.Add(new SqlParameter("@Address2", p_DR["Address2"].ToString()));
			command.Parameters.Add(new SqlParameter("@Address3", p_DR["Address3"].ToString()));
			command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
			command.Parameters.Add(new SqlParameter("@AreaCode", p_DR["AreaCode"].ToString()));
			command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
			command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
			command.Parameters.Add(new SqlParameter("@VetDistrict", p_DR["VetDistrict"].ToString()));
			command.Parameters.Add(new SqlParameter("@IDNo", p_DR["IDNo"].ToString()));
			command.Parameters.Add(new SqlParameter("@PhoneWork", p_DR["PhoneWork"].ToString()));
			command.Parameters.Add(new SqlParameter("@Fax", p_DR["Fax"].ToString()));
			command.Parameters.Add(new SqlParameter("@PhoneHome", p_DR["PhoneHome"].ToString()));
			command.Parameters.Add(new SqlParameter("@PhoneMobile", p_DR["PhoneMobile"].ToString()));
			command.Parameters.Add(new SqlParameter("@Email", p_DR["Email"].ToString()));
			command.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Parse(p_DR["UpdateDate"].ToString())));

			return command.ExecuteNonQuery();
		}
        #endregion


        #region AnimalColour
        /// <summary>
        /// Writes one colour. Colour_ID, Type and a True or False IsActive are required, and none
        /// of them has a guard.
        /// </summary>
        public static int InsertAnimalColourForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalColourForReplication";

            command.Parameters.Add(new SqlParameter("@Colour_ID", p_DR["Colour_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same three values and rules, sent to UpdateAnimalColourForReplication.
        /// </summary>
        public static int UpdateAnimalColourForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalColourForReplication";

            command.Parameters.Add(new SqlParameter("@Colour_ID", p_DR["Colour_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region Classification

        /// <summary>
        /// Writes one classification; the id, Type and a True or False IsActive are required.
        /// </summary>
        public static int InsertClassificationForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertClassificationForReplication";

            command.Parameters.Add(new SqlParameter("@Classification_ID", p_DR["Classification_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Update counterpart of the classification insert, with the same three values and the same
        /// strict IsActive parse.
        /// </summary>
        public static int UpdateClassificationForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateClassificationForReplication";

            command.Parameters.Add(new SqlParameter("@Classification_ID", p_DR["Classification_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region AnimalExtra

        /// <summary>
        /// Writes one extra animal field definition. All six columns are required, and IsActive
        /// must read True or False.
        /// </summary>
        public static int InsertAnimalExtraForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalExtraForReplication";

            command.Parameters.Add(new SqlParameter("@Specific_ID", p_DR["Specific_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@ValidationType", p_DR["ValidationType"].ToString()));
            command.Parameters.Add(new SqlParameter("@Topic_ID", p_DR["Topic_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same six values and rules as the insert, sent to UpdateAnimalExtraForReplication.
        /// </summary>
        public static int UpdateAnimalExtraForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalExtraForReplication";

            command.Parameters.Add(new SqlParameter("@Specific_ID", p_DR["Specific_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@ValidationType", p_DR["ValidationType"].ToString()));
            command.Parameters.Add(new SqlParameter("@Topic_ID", p_DR["Topic_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));


            return command.ExecuteNonQuery();
        }
        #endregion

        #region AnimalStatus

        /// <summary>
        /// Writes one animal status; the id, Type and a True or False IsActive are required.
        /// </summary>
        public static int InsertAnimalStatusForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalStatusForReplication";

            command.Parameters.Add(new SqlParameter("@AnimalStatus_ID", p_DR["AnimalStatus_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same three values and rules, sent to UpdateAnimalStatusForReplication.
        /// </summary>
        public static int UpdateAnimalStatusForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalStatusForReplication";

            command.Parameters.Add(new SqlParameter("@AnimalStatus_ID", p_DR["AnimalStatus_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region AnimalType

        /// <summary>
        /// Writes one animal type, including its parent type and group ids. All five columns are
        /// required, and an empty Parent_ID cell is sent as an empty string, not NULL.
        /// </summary>
        public static int InsertAnimalTypeForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertAnimalTypeForReplication";

            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Parent_ID", p_DR["Parent_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
            command.Parameters.Add(new SqlParameter("@AnimalGroup_ID", p_DR["AnimalGroup_ID"].ToString()));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same five values and rules, sent to UpdateAnimalTypeForReplication.
        /// </summary>
        public static int UpdateAnimalTypeForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateAnimalTypeForReplication";

            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Parent_ID", p_DR["Parent_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
            command.Parameters.Add(new SqlParameter("@AnimalGroup_ID", p_DR["AnimalGroup_ID"].ToString()));

            return command.ExecuteNonQuery();
        }

        #endregion

        #region City
        /// <summary>
        /// Writes one city. All six columns are required, and unlike the city update, a blank
        /// IsActive here throws FormatException instead of defaulting to true.
        /// </summary>
        public static int InsertCityForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertCityForReplication";

            command.Parameters.Add(new SqlParameter("@UCID", p_DR["UCID"].ToString()));
            command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
            command.Parameters.Add(new SqlParameter("@District", p_DR["District"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates one city with the same six columns as the insert, but it first fills in a blank
        /// IsActive.
        /// </summary>
        public static int UpdateCityForReplication(DataRow p_DR)
        {
            // A blank IsActive, including DBNull, is replaced with true in the caller's own row
            // before the parse. This writes into the DataRow, so the change remains after the
            // call, and a row that was unchanged becomes modified.
            if (p_DR["IsActive"].ToString() == string.Empty)
            {
                p_DR["IsActive"] = true;
            }
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateCityForReplication";

            command.Parameters.Add(new SqlParameter("@UCID", p_DR["UCID"].ToString()));
            command.Parameters.Add(new SqlParameter("@City", p_DR["City"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
            command.Parameters.Add(new SqlParameter("@District", p_DR["District"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();

        }

        #endregion

        #region Country

        /// <summary>
        /// Writes one country with its phone code. All four columns are required, and IsActive must
        /// read True or False.
        /// </summary>
        public static int InsertCountryForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertCountryForReplication";

            command.Parameters.Add(new SqlParameter("@URID", p_DR["URID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhoneCode", p_DR["PhoneCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same four values and rules, sent to UpdateCountryForReplication.
        /// </summary>
        public static int UpdateCountryForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateCountryForReplication";

            command.Parameters.Add(new SqlParameter("@URID", p_DR["URID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhoneCode", p_DR["PhoneCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();

        }
        #endregion

        #region Disease

        /// <summary>
        /// Writes one disease with its disease type. All four columns are required, and IsActive
        /// must read True or False.
        /// </summary>
        public static int InsertDiseaseForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertDiseaseForReplication";

            command.Parameters.Add(new SqlParameter("@Disease_ID", p_DR["Disease_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@DiseaseType_ID", p_DR["DiseaseType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same four values and rules, sent to UpdateDiseaseForReplication.
        /// </summary>
        public static int UpdateDiseaseForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateDiseaseForReplication";

            command.Parameters.Add(new SqlParameter("@Disease_ID", p_DR["Disease_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@DiseaseType_ID", p_DR["DiseaseType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();

        }
        #endregion

        #region DiseaseType

        /// <summary>
        /// Writes one disease type; the id, Type and a True or False IsActive are required.
        /// </summary>
        public static int InsertDiseaseTypeForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertDiseaseTypeForReplication";

            command.Parameters.Add(new SqlParameter("@DiseaseType_ID", p_DR["DiseaseType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same three values and rules, sent to UpdateDiseaseTypeForReplication.
        /// </summary>
        public static int UpdateDiseaseTypeForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateDiseaseTypeForReplication";

            command.Parameters.Add(new SqlParameter("@DiseaseType_ID", p_DR["DiseaseType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();

        }
        #endregion

        #region District

        /// <summary>
        /// Writes one district with its country and province ids. All seven columns are required,
        /// and IsActive must read True or False.
        /// </summary>
        public static int InsertDistrictForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertDistrictForReplication";

            command.Parameters.Add(new SqlParameter("@URID", p_DR["URID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Districts", p_DR["Districts"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhoneCode", p_DR["PhoneCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country_ID", p_DR["Country_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province_ID", p_DR["Province_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        public static int UpdateDistrictForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateDistrictForReplication";

            command.Parameters.Add(new SqlParameter("@URID", p_DR["URID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Districts", p_DR["Districts"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@PhoneCode", p_DR["PhoneCode"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country_ID", p_DR["Country_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province_ID", p_DR["Province_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();

        }
        #endregion

        #region Medicine

        /// <summary>
        /// Writes one medicine. The id, name, description, treatment type, brand and IsActive are
        /// required. MeatWithdrawal and MilkWithdrawal are optional decimals. ProductImage is
        /// optional in the row but is always sent.
        /// </summary>
        public static int InsertMedicineForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertMedicineForReplication";

            command.Parameters.Add(new SqlParameter("@Medicine_ID", p_DR["Medicine_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@ProductName", p_DR["ProductName"].ToString()));
            // isImageEmpty is set to true when the cell does hold an image: the table has the
            // column, the cell is not DBNull, and its text is not blank.
            bool isImageEmpty = false;
            if (p_DR.Table.Columns.Contains("ProductImage") && p_DR["ProductImage"] != System.DBNull.Value && !p_DR["ProductImage"].ToString().Trim().Equals(string.Empty))
            {
                isImageEmpty = true;
            }
            if (isImageEmpty)
            {
                // The cast requires the cell to hold a byte array; a non-blank string cell here
                // throws InvalidCastException.
                byte[] productImage = (byte[])p_DR["ProductImage"];
                command.Parameters.Add(new SqlParameter("@ProductImage", productImage));
            }
            else
            {
                // Without an image, an empty byte array is sent instead of NULL, so the procedure
                // always receives an @ProductImage value.
                command.Parameters.Add(new SqlParameter("@ProductImage", new byte[0]));
            }
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Brand", p_DR["Brand"].ToString()));
            if (p_DR.Table.Columns.Contains("MeatWithdrawal") && p_DR["MeatWithdrawal"] != null && !(p_DR["MeatWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MeatWithdrawal", decimal.Parse(p_DR["MeatWithdrawal"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("MilkWithdrawal") && p_DR["MilkWithdrawal"] != null && !(p_DR["MilkWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MilkWithdrawal", decimal.Parse(p_DR["MilkWithdrawal"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same columns, image handling and parse rules as the medicine insert, sent to
        /// UpdateMedicineForReplication.
        /// </summary>
        public static int UpdateMedicineForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateMedicineForReplication";

            command.Parameters.Add(new SqlParameter("@Medicine_ID", p_DR["Medicine_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@ProductName", p_DR["ProductName"].ToString()));
            bool isImageEmpty = false;
            if (p_DR.Table.Columns.Contains("ProductImage") && p_DR["ProductImage"] != System.DBNull.Value && !p_DR["ProductImage"].ToString().Trim().Equals(string.Empty))
            {
                isImageEmpty = true;
            }
            if (isImageEmpty)
            {
                byte[] productImage = (byte[])p_DR["ProductImage"];
                command.Parameters.Add(new SqlParameter("@ProductImage", productImage));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@ProductImage", new byte[0]));
            }
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Brand", p_DR["Brand"].ToString()));
            if (p_DR.Table.Columns.Contains("MeatWithdrawal") && p_DR["MeatWithdrawal"] != null && !(p_DR["MeatWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MeatWithdrawal", decimal.Parse(p_DR["MeatWithdrawal"].ToString())));
            }
            if (p_DR.Table.Columns.Contains("MilkWithdrawal") && p_DR["MilkWithdrawal"] != null && !(p_DR["MilkWithdrawal"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@MilkWithdrawal", decimal.Parse(p_DR["MilkWithdrawal"].ToString())));
            }
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();

        }

        #endregion

        #region Association
        /// <summary>
        /// IsActive defaults to true when the column is missing or blank. AssociationId and
        /// Association are required and are passed with the flag to DbObject.InsertAssociation.
        /// </summary>
        public static int InsertAssociationForReplication(DataRow p_DR)
        {
            bool isActive = true;
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
            {
                isActive = bool.Parse(p_DR["IsActive"].ToString());
            }

            return DbObject.InsertAssociation(p_DR["AssociationId"].ToString(),
                                            p_DR["Association"].ToString(), isActive);
        }

        /// <summary>
        /// Same default, passing the values to DbObject.UpdateAssociation, so a blank IsActive
        /// updates the association as active.
        /// </summary>
        public static int UpdateAssociationForReplication(DataRow p_DR)
        {
            bool isActive = true;
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !(p_DR["IsActive"].ToString().Trim().Equals(string.Empty)))
            {
                isActive = bool.Parse(p_DR["IsActive"].ToString());
            }

            return DbObject.UpdateAssociation(p_DR["AssociationId"].ToString(),
                                            p_DR["Association"].ToString(), isActive);
        }
        #endregion

        #region DiseaseTest
        /// <summary>
        /// Writes one disease test. The three cells are passed as objects, so DBNull becomes SQL
        /// NULL and each value keeps its column type.
        /// </summary>
        public static int InsertDiseaseTestForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertDiseaseTestForReplication";
            command.Parameters.Add(new SqlParameter("@DiseaseTest_ID", p_DR["DiseaseTest_ID"]));
            command.Parameters.Add(new SqlParameter("@DiseaseCode", p_DR["DiseaseCode"]));
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"]));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same three cell objects, sent to UpdateDiseaseTestForReplication.
        /// </summary>
        public static int UpdateDiseaseTestForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateDiseaseTestForReplication";

            command.Parameters.Add(new SqlParameter("@DiseaseTest_ID", p_DR["DiseaseTest_ID"]));
            command.Parameters.Add(new SqlParameter("@DiseaseCode", p_DR["DiseaseCode"]));
            command.Parameters.Add(new SqlParameter("@Description", p_DR["Description"]));

            return command.ExecuteNonQuery();

        }
        #endregion

        #region PregnancyDays

        /// <summary>
        /// Writes the pregnancy length for one animal type. PregnancyDays is required and must be a
        /// whole number, so a blank cell throws FormatException.
        /// </summary>
        public static int InsertPregnancyDaysForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertPregnancyDays";

            command.Parameters.Add(new SqlParameter("@PregnancyDays_ID", p_DR["PregnancyDays_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@PregnancyDays", int.Parse(p_DR["PregnancyDays"].ToString())));

            return command.ExecuteNonQuery();

        }

        /// <summary>
        /// Same three values and rules, sent to UpdatePregnancyDays.
        /// </summary>
        public static int UpdatePregnancyDaysForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdatePregnancyDays";

            command.Parameters.Add(new SqlParameter("@PregnancyDays_ID", p_DR["PregnancyDays_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@AnimalType_ID", p_DR["AnimalType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@PregnancyDays", int.Parse(p_DR["PregnancyDays"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region Province

        /// <summary>
        /// Writes one province with its country. All four columns are required, and IsActive must
        /// read True or False.
        /// </summary>
        public static int InsertProvinceForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertProvinceForReplication";

            command.Parameters.Add(new SqlParameter("@Province_ID", p_DR["Province_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same four values and rules, sent to UpdateProvinceForReplication.
        /// </summary>
        public static int UpdateProvinceForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateProvinceForReplication";

            command.Parameters.Add(new SqlParameter("@Province_ID", p_DR["Province_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Province", p_DR["Province"].ToString()));
            command.Parameters.Add(new SqlParameter("@Country", p_DR["Country"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();

        }
        #endregion

        #region ReplacementTag
        /// <summary>
        /// Insert for ReplacementTag
        /// </summary>
        /// <param name="p_DR"></param>
        /// <returns></returns>
        public static int InsertReplacementTagForReplication(DataRow p_DR)
        {
            // Writes one tag replacement record. The id, animal, old and new tag numbers and notes
            // are required. The old and new IF codes, the old and new RFID numbers and the
            // replacement date are optional, and each is trimmed for its blank test.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertReplacementTagForReplication";

            command.Parameters.Add(new SqlParameter("@ReplacementTag_ID", p_DR["ReplacementTag_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@OldHRTag", p_DR["OldHRTag"].ToString()));
            command.Parameters.Add(new SqlParameter("@NewHRTag", p_DR["NewHRTag"].ToString()));
            command.Parameters.Add(new SqlParameter("@Notes", p_DR["Notes"].ToString()));
            if (p_DR.Table.Columns.Contains("OldIFCode") && p_DR["OldIFCode"] != null && !(string.IsNullOrEmpty(p_DR["OldIFCode"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@OldIFCode", p_DR["OldIFCode"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("NewIFCode") && p_DR["NewIFCode"] != null && !(string.IsNullOrEmpty(p_DR["NewIFCode"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@NewIFCode", p_DR["NewIFCode"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("OldRFIDNo") && p_DR["OldRFIDNo"] != null && !(string.IsNullOrEmpty(p_DR["OldRFIDNo"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@OldRFIDNo", p_DR["OldRFIDNo"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("NewRFIDNo") && p_DR["NewRFIDNo"] != null && !(string.IsNullOrEmpty(p_DR["NewRFIDNo"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@NewRFIDNo", p_DR["NewRFIDNo"].ToString()));
            }
            // ReplacementDate is sent as text instead of being parsed on the client, so its
            // conversion to a date happens on the server.
            if (p_DR.Table.Columns.Contains("ReplacementDate") && p_DR["ReplacementDate"] != null && !(string.IsNullOrEmpty(p_DR["ReplacementDate"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@ReplacementDate", p_DR["ReplacementDate"].ToString()));
            }

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Update for ReplacementTag
        /// </summary>
        /// <param name="p_DR"></param>
        /// <returns></returns>
        public static int UpdateReplacementTagForReplication(DataRow p_DR)
        {
            // Same columns as the replacement insert, sent to UpdateReplacementTagForReplication.
            // Its date guard is written differently but, like the insert's, treats a cell of
            // spaces as blank.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateReplacementTagForReplication";

            command.Parameters.Add(new SqlParameter("@ReplacementTag_ID", p_DR["ReplacementTag_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Animal_ID", p_DR["Animal_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@OldHRTag", p_DR["OldHRTag"].ToString()));
            command.Parameters.Add(new SqlParameter("@NewHRTag", p_DR["NewHRTag"].ToString()));
            command.Parameters.Add(new SqlParameter("@Notes", p_DR["Notes"].ToString()));
            if (p_DR.Table.Columns.Contains("OldIFCode") && p_DR["OldIFCode"] != null && !(string.IsNullOrEmpty(p_DR["OldIFCode"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@OldIFCode", p_DR["OldIFCode"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("NewIFCode") && p_DR["NewIFCode"] != null && !(string.IsNullOrEmpty(p_DR["NewIFCode"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@NewIFCode", p_DR["NewIFCode"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("OldRFIDNo") && p_DR["OldRFIDNo"] != null && !(string.IsNullOrEmpty(p_DR["OldRFIDNo"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@OldRFIDNo", p_DR["OldRFIDNo"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("NewRFIDNo") && p_DR["NewRFIDNo"] != null && !(string.IsNullOrEmpty(p_DR["NewRFIDNo"].ToString().Trim())))
            {
                command.Parameters.Add(new SqlParameter("@NewRFIDNo", p_DR["NewRFIDNo"].ToString()));
            }
            if (p_DR.Table.Columns.Contains("ReplacementDate") && p_DR["ReplacementDate"] != null && !(p_DR["ReplacementDate"].ToString().Trim().Equals(string.Empty)))
            {
                command.Parameters.Add(new SqlParameter("@ReplacementDate", p_DR["ReplacementDate"].ToString()));
            }

            return command.ExecuteNonQuery();
        }
        #endregion

        #region TreatmentProcedure

        /// <summary>
        /// Writes one treatment procedure; the id, Type and a True or False IsActive are required.
        /// </summary>
        public static int InsertTreatmentProcedureForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertTreatmentProcedureForReplication";

            command.Parameters.Add(new SqlParameter("@Procedure_ID", p_DR["Procedure_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same three values and rules, sent to UpdateTreatmentProcedureForReplication.
        /// </summary>
        public static int UpdateTreatmentProcedureForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateTreatmentProcedureForReplication";

            command.Parameters.Add(new SqlParameter("@Procedure_ID", p_DR["Procedure_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        #endregion

        #region TreatmentProduct

        /// <summary>
        /// Writes one link between a medical treatment type and a medicine. All four columns are
        /// required, and IsActive must read True or False.
        /// </summary>
        public static int InsertTreatmentProductForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertTreatmentProductForReplication";

            command.Parameters.Add(new SqlParameter("@TreatmentProduct_ID", p_DR["TreatmentProduct_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@MedicalTreatmentType_ID", p_DR["MedicalTreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Medicine_ID", p_DR["Medicine_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same four values and rules, sent to UpdateTreatmentProductForReplication.
        /// </summary>
        public static int UpdateTreatmentProductForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateTreatmentProductForReplication";

            command.Parameters.Add(new SqlParameter("@TreatmentProduct_ID", p_DR["TreatmentProduct_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@MedicalTreatmentType_ID", p_DR["MedicalTreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Medicine_ID", p_DR["Medicine_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region TreatmentType

        /// <summary>
        /// Writes one treatment type; the id, Type and a True or False IsActive are required.
        /// </summary>
        public static int InsertTreatmentTypeForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertTreatmentTypeForReplication";

            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same three values and rules, sent to UpdateTreatmentTypeForReplication.
        /// </summary>
        public static int UpdateTreatmentTypeForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateTreatmentTypeForReplication";

            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_DR["TreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Type", p_DR["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region WeightGroup

        /// <summary>
        /// Writes one weight band for an owner. WeightFrom and WeightTo are required decimals
        /// parsed under the current culture, and the id and owner go as text.
        /// </summary>
        public static int InsertWeightGroupForReplication(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertWeightGroup";

            command.Parameters.Add(new SqlParameter("@WeightGroup_ID", p_DR["WeightGroup_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@WeightFrom", decimal.Parse(p_DR["WeightFrom"].ToString())));
            command.Parameters.Add(new SqlParameter("@WeightTo", decimal.Parse(p_DR["WeightTo"].ToString())));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same four values and parse rules, sent to UpdateWeightGroup.
        /// </summary>
        public static int UpdateWeightGroupForReplication(DataRow p_DR)
        {

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateWeightGroup";

            command.Parameters.Add(new SqlParameter("@WeightGroup_ID", p_DR["WeightGroup_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@WeightFrom", decimal.Parse(p_DR["WeightFrom"].ToString())));
            command.Parameters.Add(new SqlParameter("@WeightTo", decimal.Parse(p_DR["WeightTo"].ToString())));
            command.Parameters.Add(new SqlParameter("@Owner_ID", p_DR["Owner_ID"].ToString()));

            return command.ExecuteNonQuery();

        }
        #endregion

        #region MedicalTreatmentType

        /// <summary>
        /// Writes one medical treatment type. All seven columns are required and all are sent as
        /// text. IsNotifiable and IsActive are not parsed here, so a blank cell arrives as an empty
        /// string and any conversion to a flag happens on the server.
        /// </summary>
        public static int InsertMedicalTreatmentTypeForReplication(DataRow p_Row)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertMedicalTreatmentTypeForReplication";

            command.Parameters.Add(new SqlParameter("@MedicalTreatmentType_ID", p_Row["MedicalTreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentName", p_Row["TreatmentName"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_Row["TreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Description", p_Row["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@SpecialNotes", p_Row["SpecialNotes"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsNotifiable", p_Row["IsNotifiable"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", p_Row["IsActive"].ToString()));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same seven text values, sent to UpdateMedicalTreatmentTypeForReplication.
        /// </summary>
        public static int UpdateMedicalTreatmentTypeForReplication(DataRow p_Row)
        {

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateMedicalTreatmentTypeForReplication";

            command.Parameters.Add(new SqlParameter("@MedicalTreatmentType_ID", p_Row["MedicalTreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentName", p_Row["TreatmentName"].ToString()));
            command.Parameters.Add(new SqlParameter("@TreatmentType_ID", p_Row["TreatmentType_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@Description", p_Row["Description"].ToString()));
            command.Parameters.Add(new SqlParameter("@SpecialNotes", p_Row["SpecialNotes"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsNotifiable", p_Row["IsNotifiable"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", p_Row["IsActive"].ToString()));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region LocationTypes

        public static int InsertLocationTypesForReplication(DataRow p_Row, bool online)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertLocationTypesForReplication";

            if (online)
            {
                command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_Row["DispatchLocation_ID"].ToString()));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_Row["LocationType_ID"].ToString()));
            }

            command.Parameters.Add(new SqlParameter("@Type", p_Row["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", p_Row["IsActive"].ToString()));

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same column choice on online and the same text values, sent to
        /// UpdateLocationTypesForReplication.
        /// </summary>
        public static int UpdateLocationTypesForReplication(DataRow p_Row, bool online)
        {

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdateLocationTypesForReplication";

            if (online)
            {
                command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_Row["DispatchLocation_ID"].ToString()));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_Row["LocationType_ID"].ToString()));
            }

            command.Parameters.Add(new SqlParameter("@Type", p_Row["Type"].ToString()));
            command.Parameters.Add(new SqlParameter("@IsActive", p_Row["IsActive"].ToString()));

            return command.ExecuteNonQuery();
        }
        #endregion

        #region PolicySupplier
        /// <summary>
        /// Writes one policy supplier. The id and name are required; IsActive is optional, and its
        /// blank test does not use Trim.
        /// </summary>
        public static int InsertPolicySupplier(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "InsertPolicySupplier";

            command.Parameters.Add(new SqlParameter("@PolicySupplier_ID", p_DR["PolicySupplier_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@PolicySupplier", p_DR["PolicySupplier"].ToString()));
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !string.IsNullOrEmpty(p_DR["IsActive"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
            }

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Same values and IsActive rule as the supplier insert, sent to UpdatePolicySupplier.
        /// </summary>
        public static int UpdatePolicySupplier(DataRow p_DR)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = DbObject.sqlConnection;
            command.CommandText = "UpdatePolicySupplier";

            command.Parameters.Add(new SqlParameter("@PolicySupplier_ID", p_DR["PolicySupplier_ID"].ToString()));
            command.Parameters.Add(new SqlParameter("@PolicySupplier", p_DR["PolicySupplier"].ToString()));
            if (p_DR.Table.Columns.Contains("IsActive") && p_DR["IsActive"] != null && !string.IsNullOrEmpty(p_DR["IsActive"].ToString()))
            {
                command.Parameters.Add(new SqlParameter("@IsActive", bool.Parse(p_DR["IsActive"].ToString())));
            }

            return command.ExecuteNonQuery();
        }
        #endregion
    }
}
