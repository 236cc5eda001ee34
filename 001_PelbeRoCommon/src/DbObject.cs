/*
 * Wraps ADO.NET SqlClient access to the application's SQL Server database in one static class.
 * Most methods run a stored procedure, usually named after the method, on the shared sqlConnection
 * field and return either a DataTable filled by SqlDataAdapter or the count from ExecuteNonQuery.
 * StartConnection must run first: Fill opens a closed connection on its own for the length of a
 * read, but ExecuteNonQuery needs the connection already open, and EndConnection closes it without
 * clearing the field. The dam queries and SetAll_Animal_StandingDays open a private connection
 * from the same connection string, and InsertDispatchHistoryMessage goes through PelbeRoContext
 * instead. Some methods build on others: UpdateOwner and UpdateAnimalWeight write an audit row
 * through AddTransactionLog for the session user, InsertWeighingFromScale takes its ADG from
 * CalculateADG, and the breeding and percentage routines loop over query results and call the
 * insert and update wrappers for each row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;

using System.Net.Sockets;


using System.Runtime.Serialization.Json;

using System.Windows.Forms;

using PelbeRo.Repository;
using PelbeRo.Common.Properties;

namespace PelbeRo.Common
{
	/// <summary>
	/// Declarative code access security demand: a caller of any member must hold view-and-modify
	/// file I/O permission on the data folder given in the attribute. The demand takes effect only
	/// where the runtime enforces code access security.
	/// </summary>
	[System.Security.Permissions.FileIOPermission(System.Security.Permissions.SecurityAction.Demand, ViewAndModify = @"C:\Data\PelbeRo")]
    public static class DbObject
    {
        #region Connection Objects
		
		/// <summary>
		/// The one connection that most methods bind their commands to. StartConnection sets and
		/// opens it; EndConnection closes it but leaves it assigned. Until StartConnection runs it
		/// is null, and a command or adapter built on it throws InvalidOperationException when
		/// executed. Because the field is public, any outside assignment redirects every later call
		/// in this class.
		/// </summary>
		public static SqlConnection sqlConnection;

        /// <summary>
        /// Single AnimalControl instance, created when the type initialises and shared by
        /// GetSireCountInGroup, GetDamCountInGroup and AddAllDamsToBreedingGroup, which all ask it
        /// for the animals in a paddock.
        /// </summary>
        private static AnimalControl _animalControl = new AnimalControl();
		
		/// <summary>
		/// Runs the given SQL text on the shared connection and returns the CS column of the first
		/// result row as a string. The query must expose a column named CS, otherwise the row
		/// indexer throws ArgumentException. A DBNull in that column comes back as an empty string,
		/// which is the same answer as having no rows, so callers cannot tell the two cases apart.
		/// </summary>
		public static string GetValadationCode(string p_SQL)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter oSqlAdapter = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.Text, Connection = sqlConnection, CommandText = p_SQL });
            oSqlAdapter.Fill(dt);

            // An empty result set is answered with string.Empty rather than null, so callers can
            // compare the result without a null check.
            if (dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return dt.Rows[0]["CS"].ToString();
            }
        }

        /// <summary>
        /// Writes one audit row to TransactionLog for the record whose key column is the table name
        /// followed by _ID, and returns true when the insert reports at least one affected row. It
        /// first takes a BINARY_CHECKSUM over all columns of that record, so the log holds a
        /// fingerprint of the row as it stands when the log is written. UpdateOwner and
        /// UpdateAnimalWeight call it straight after their updates, so the checksum reflects the
        /// new values. Exceptions from either query propagate to the caller.
        /// </summary>
        public static bool AddTransactionLog(string table, string indexId, string updatedData)
        {
            bool ret = false;
            // Precondition: SessionObject.currentUser must be a table with at least one row and a
            // Username column. With an empty table, Rows[0] throws IndexOutOfRangeException before
            // anything is written.
            string username = SessionObject.currentUser.Rows[0]["Username"].ToString();
            DateTime dtNow = DateTime.Now;

            if (updatedData.Length > 250)
            {
                updatedData = updatedData.Remove(250, updatedData.Length - 250);
            }

            string validateCode = string.Empty;
            DataTable dtCode = new DataTable();
            // The key column name is derived from the table argument, so table "Animal" yields
            // SELECT BINARY_CHECKSUM(*) AS CS FROM Animal Where Animal_ID = @Index_ID. A null
            // indexId is replaced by an empty string because SqlClient does not send a parameter
            // whose value is null, which would leave @Index_ID unsupplied and make the query fail.
            SqlDataAdapter oSqlAdapter = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.Text, Connection = sqlConnection,
                                                                               CommandText = "SELECT BINARY_CHECKSUM(*) AS CS FROM " + table + " Where " + table + "_ID = @Index_ID",
                                                                               Parameters = { new SqlParameter("@Index_ID", (object)indexId ?? string.Empty) } });
            oSqlAdapter.Fill(dtCode);
            // When no record matches, validateCode stays empty and the log row is still written,
            // with an empty checksum.
            if (dtCode.Rows.Count > 0)
            {
                validateCode = dtCode.Rows[0]["CS"].ToString();
            }

            int result;
            // The same key text goes into Table_ID, with null again mapped to an empty string. The
            // user comes from the session and the timestamp from the local clock, formatted as
            // text to whole seconds.
            using (SqlCommand command = new SqlCommand() { CommandType = CommandType.Text, Connection = sqlConnection,
                                                           CommandText = "INSERT INTO [TransactionLog] ([Table_ID], [UserID], [Validate_Code], [TRX_Date])" +
                                                                         "VALUES(@Table_ID, @UserID, @Validate_Code, @TRX_Date)",
                                                           Parameters = { new SqlParameter("@Table_ID", (object)indexId ?? string.Empty),
                                                                          new SqlParameter("@UserID", username),
                                                                          new SqlParameter("@Validate_Code", validateCode),
                                                                          new SqlParameter("@TRX_Date", dtNow.ToString("yyyy-MM-dd HH:mm:ss")) } })
            {
                result = command.ExecuteNonQuery();
            }
            // A plain single-row INSERT reports 1, which becomes true; a count of 0 leaves the
            // result false.
            if (result > 0)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// StartConnection opens a SQL Conenction
        /// </summary>
        public static void StartConnection(SqlConnection connection)
        {
            // The field is assigned before Open, so if Open throws, sqlConnection still refers to
            // the unopened object. Calling this on a connection that is already open throws
            // InvalidOperationException.
            sqlConnection = connection;
            sqlConnection.Open();
        }

        /// <summary>
        /// StartConnection creates and opens a SQL Conenction
        /// </summary>
        public static void StartConnection(string connectionString)
        {
            // Replaces the shared connection with a new one built from the string, then defers to
            // the other overload to open it. Any connection stored before is not closed or
            // disposed here.
            sqlConnection = new SqlConnection(connectionString);
            StartConnection(sqlConnection);
        }

        /// <summary>
        /// EndConnection closes a SQL Conenction
        /// </summary>
        public static void EndConnection()
        {
            // Guards the case where StartConnection never ran. The field is not cleared after
            // Close, so passing the same object to StartConnection(SqlConnection) later can reopen
            // it.
            if (sqlConnection != null)
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Runs arbitrary SQL text on the shared connection and returns the result in a new
        /// DataTable whose TableName is returnTableName; both arguments are required. When the
        /// batch returns several result sets, Fill into a single DataTable keeps only the first
        /// one.
        /// </summary>
        public static DataTable ExecuteSQLString(string sqlString, string returnTableName)
        {
            // string.IsNullOrEmpty means an empty string also throws ArgumentNullException, not
            // ArgumentException.
            if (string.IsNullOrEmpty(sqlString))
            {
                throw new ArgumentNullException("sqlString");
            }

            if (string.IsNullOrEmpty(returnTableName))
            {
                throw new ArgumentNullException("returnTableName");
            }

            // The command and adapter are disposed when the method returns, but the filled
            // DataTable stays usable because it holds its own rows.
            using (SqlCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.Text;
                command.Connection = sqlConnection;
                command.CommandText = sqlString;

                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(command))
                {
                    DataTable dataTable = new DataTable(returnTableName);
                    dataAdapter.Fill(dataTable);

                    return dataTable;
                }
            }
        }

        /// <summary>
        /// Executes arbitrary non-query SQL text on the shared connection. The connection must
        /// already be open, because ExecuteNonQuery does not open it the way Fill does.
        /// </summary>
        public static int ExecuteSQLStringNonSP(string commandText)
        {
            using (SqlCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.Text;
                command.Connection = sqlConnection;
                command.CommandText = commandText;

                // Returns the number of rows affected by INSERT, UPDATE and DELETE statements. For
                // other statements, such as DDL, ExecuteNonQuery returns -1.
                return command.ExecuteNonQuery();
            }
        }

        #endregion

		#region Transaction Log Methods

        /// <summary>
        /// Reads audit rows for one record key through the GetTransactionLogByID procedure. The
        /// argument is the same key text that AddTransactionLog stores in Table_ID.
        /// </summary>
        public static DataTable GetTransactionLogByID(string p_Table_ID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetTransactionLogByID",
                                                                      Parameters = { new SqlParameter("@Table_ID", p_Table_ID)
                                                                          }
            });
            ad.Fill(dt);

            return dt;
        }

		#endregion

		#region Animal Classifications

        /// <summary>
        /// Pattern shared by the parameterless readers: each call builds a new command and adapter
        /// and returns a fresh DataTable the caller owns. Fill opens the shared connection when it
        /// is closed and closes it again afterwards, so these reads also run after EndConnection.
        /// With sqlConnection still null, Fill throws InvalidOperationException.
        /// </summary>
        public static DataTable GetAllAnimalClassifications()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllAnimalClassifications" });
            ad.Fill(dt);
            return dt;
        }

        public static DataTable GetAllMainAnimalBreeds(string  p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllMainAnimalBreeds", 
                                                                  Parameters = {new SqlParameter("@AnimalGroup_ID",p_AnimalGroupID)}});
            ad.Fill(dt);

            return dt;
        }

		public static DataTable GetAllAnimalTypesForBreed(string p_ParentID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllAnimalTypesForBreed", 
                                                                   Parameters = {new SqlParameter("@Parent_ID", p_ParentID)}});
            ad.Fill(dt);

            return dt;
        }

		public static DataTable GetAllPedigree(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllPedigree", 
                                                                   Parameters = {new SqlParameter("@Owner_ID", p_OwnerID)}});
            ad.Fill(dt);
            return dt;
        }

		/// <summary>
		/// Narrows the pedigree lookup to one animal of one owner. Both keys are added on every
		/// call, and a null key leaves its parameter unsupplied, because SqlClient does not send
		/// null-valued parameters.
		/// </summary>
		public static DataTable GetOnePedigree(string p_OwnerID, string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetOnePedigree", 
                                                                   Parameters = {new SqlParameter("@Owner_ID", p_OwnerID), new SqlParameter("@Animal_ID", p_AnimalID)}});
            ad.Fill(dt);
            return dt;
        }

        public static DataTable GetAnimalTypeInfoForBreedID(string p_AnimalTypeID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalTypeInfoForBreedID",
                                                                      Parameters = { new SqlParameter("@AnimalType_ID", p_AnimalTypeID)}});
            ad.Fill(dt);

            return dt;
        }

		#endregion

        #region Treatment Procedures
        /// <summary>
        /// Returns the full result of GetAllTreatmentProcedures with no filter. The table is new on
        /// each call, so callers can change it without affecting other readers.
        /// </summary>
        public static DataTable GetAllTreatmentProcedures()
        {
			DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllTreatmentProcedures" });
            ad.Fill(dt);
            return dt;
        }
		
        /// <summary>
        /// Parameterless lookup of treatment administrators; each call goes back to the database,
        /// and nothing is cached.
        /// </summary>
        public static DataTable GetAllTreatmentAdministrators()
        {
			DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllTreatmentAdministrators" });
            ad.Fill(dt);
            return dt;
        }
		
		 /// <summary>
		 /// Parameterless lookup of treatment types, built the same way as the two readers above.
		 /// </summary>
		 public static DataTable GetAllTreatmentTypes()
        {
			DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllTreatmentTypes" });
            ad.Fill(dt);
            return dt;
        }
        #endregion	
		
		#region Animal Status
        /// <summary>
        /// Reads every animal status row with no filter.
        /// </summary>
        public static DataTable GetAllAnimalStatus()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllAnimalStatus" });
            ad.Fill(dt);

            return dt;
        }
        #endregion
		
		#region Owners
        /// <summary>
        /// Returns every owner row; it is not narrowed to the session owner held in SessionObject.
        /// </summary>
        public static DataTable GetAllOwners()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllOwners"});
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Creates an owner through InsertOwner with 33 caller values plus a fixed RegisteredOnline
        /// of false. The first 25 values are sent on every call, even when empty, and a null among
        /// them leaves that parameter unsupplied. The last eight are sent only when non-empty, so
        /// the procedure must declare defaults for them or the call fails. Returns the procedure's
        /// affected-row count, which is -1 when the procedure runs with NOCOUNT on.
        /// </summary>
        public static int InsertOwner(string p_OwnerID, string p_OwnerType, string p_OwnerName, string p_ContactPerson, string p_IDNo, string p_WorkNo, string p_HomeNo,     
                                                                string p_Fax, string p_Mobile, string p_Email, string p_CompRegNo, string p_VatNo, string p_Addr1, string p_Addr2, string p_Addr3,     
                                                                string p_City, string p_AreaCode, string p_Country, string p_Province, string p_VetDistrict,    
                                                                string p_Username, string p_Password, string p_IPAddress, string p_ForgotQuestion, string p_ForgotAnswer, 
                                                                string p_BreedersCertificate, string p_AssociationNumber, string p_AssociationId, string p_DispatchLocationID, string p_FinancialInstitutionID, string p_FinancialNumber,
                                                                string p_FirstName, string p_LastName)
        {
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "InsertOwner";
            oSqlCmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            oSqlCmd.Parameters.Add(new SqlParameter("@OwnerType", p_OwnerType));
            oSqlCmd.Parameters.Add(new SqlParameter("@OwnerName", p_OwnerName));
            oSqlCmd.Parameters.Add(new SqlParameter("@ContactPerson", p_ContactPerson));
            oSqlCmd.Parameters.Add(new SqlParameter("@IDNumber", p_IDNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@WorkPhone", p_WorkNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@HomePhone", p_HomeNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@FaxNumber", p_Fax));
            oSqlCmd.Parameters.Add(new SqlParameter("@MobilePhone", p_Mobile));            
            oSqlCmd.Parameters.Add(new SqlParameter("@EmailAddress", p_Email));
            oSqlCmd.Parameters.Add(new SqlParameter("@CompanyRegNo", p_CompRegNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@VatNumber", p_VatNo));      
            oSqlCmd.Parameters.Add(new SqlParameter("@Address1", p_Addr1));
            oSqlCmd.Parameters.Add(new SqlParameter("@Address2", p_Addr2));
            oSqlCmd.Parameters.Add(new SqlParameter("@Address3", p_Addr3));
            oSqlCmd.Parameters.Add(new SqlParameter("@City", p_City));
            oSqlCmd.Parameters.Add(new SqlParameter("@AreaCode", p_AreaCode));
            oSqlCmd.Parameters.Add(new SqlParameter("@Country", p_Country));
            oSqlCmd.Parameters.Add(new SqlParameter("@Province", p_Province));  
            oSqlCmd.Parameters.Add(new SqlParameter("@VetDistrict", p_VetDistrict));
            oSqlCmd.Parameters.Add(new SqlParameter("@Username", p_Username));
            oSqlCmd.Parameters.Add(new SqlParameter("@Password", p_Password));
            oSqlCmd.Parameters.Add(new SqlParameter("@IPAddress", p_IPAddress));
            // No caller value reaches @RegisteredOnline; it is fixed to false for every insert
            // made here.
            oSqlCmd.Parameters.Add(new SqlParameter("@RegisteredOnline", false));
            oSqlCmd.Parameters.Add(new SqlParameter("@ForgotQuestion", p_ForgotQuestion));
            oSqlCmd.Parameters.Add(new SqlParameter("@ForgotAnswer", p_ForgotAnswer));  
            
            // From here on, each value is added only when it is neither null nor empty. An omitted
            // parameter takes the procedure's default, so an empty field is never sent as an empty
            // string.
            if(!string.IsNullOrEmpty(p_BreedersCertificate))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@BreedersCertificate", p_BreedersCertificate));
            }
            if (!string.IsNullOrEmpty(p_AssociationNumber))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AssociationNumber", p_AssociationNumber));
            }

            if(!string.IsNullOrEmpty(p_AssociationId))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AssociationId", p_AssociationId));
            }

			if (!string.IsNullOrEmpty(p_DispatchLocationID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_DispatchLocationID));
            }

			if (!string.IsNullOrEmpty(p_FinancialInstitutionID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@FinancialInstitution_ID", p_FinancialInstitutionID));
            }

			if (!string.IsNullOrEmpty(p_FinancialNumber))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@FinancialNumber", p_FinancialNumber));
            }

			if (!string.IsNullOrEmpty(p_FirstName))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@FirstName", p_FirstName));
            }

			if (!string.IsNullOrEmpty(p_LastName))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@LastName", p_LastName));
            }

            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends the username and password pair unchanged to GetOwnerForLogin. An empty table means
        /// the procedure matched no owner.
        /// </summary>
        public static DataTable GetOwnerForLogin(string p_Username, string p_Password)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetOwnerForLogin", 
                                                            Parameters = { new SqlParameter("@Username", p_Username), new SqlParameter("@Password", p_Password)}});
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Uses the same parameter layout as InsertOwner minus the login, recovery and
        /// RegisteredOnline fields: 21 values are sent on every call, and eight optional ones only
        /// when non-empty. An empty optional argument therefore leaves that column to the
        /// procedure's default handling instead of blanking it. After the update it writes an audit
        /// row for the owner. The count it returns comes from the update, not from the log.
        /// </summary>
        public static int UpdateOwner(string p_OwnerID, string p_OwnerType, string p_OwnerName, string p_ContactPerson, string p_IDNo, string p_WorkNo, string p_HomeNo,     
                                                                string p_Fax, string p_Mobile, string p_Email, string p_CompRegNo, string p_VatNo, string p_Addr1, string p_Addr2, string p_Addr3,     
                                                                string p_City, string p_AreaCode, string p_Country, string p_Province, string p_VetDistrict,        
                                                                string p_IPAddress, string p_BreedersCertificate, string p_AssociationNumber, string p_AssociationId, string p_DispatchLocationID, string p_FinancialInstitutionID, string p_FinancialNumber,               
                                                                string p_FirstName, string p_LastName)
        {
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "UpdateOwner";
            oSqlCmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            oSqlCmd.Parameters.Add(new SqlParameter("@OwnerType", p_OwnerType));
            oSqlCmd.Parameters.Add(new SqlParameter("@OwnerName", p_OwnerName));
            oSqlCmd.Parameters.Add(new SqlParameter("@ContactPerson", p_ContactPerson));
            oSqlCmd.Parameters.Add(new SqlParameter("@IDNumber", p_IDNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@WorkPhone", p_WorkNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@HomePhone", p_HomeNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@FaxNumber", p_Fax));
            oSqlCmd.Parameters.Add(new SqlParameter("@MobilePhone", p_Mobile));            
            oSqlCmd.Parameters.Add(new SqlParameter("@EmailAddress", p_Email));
            oSqlCmd.Parameters.Add(new SqlParameter("@CompanyRegNo", p_CompRegNo));
            oSqlCmd.Parameters.Add(new SqlParameter("@VatNumber", p_VatNo));      
            oSqlCmd.Parameters.Add(new SqlParameter("@Address1", p_Addr1));
            oSqlCmd.Parameters.Add(new SqlParameter("@Address2", p_Addr2));
            oSqlCmd.Parameters.Add(new SqlParameter("@Address3", p_Addr3));
            oSqlCmd.Parameters.Add(new SqlParameter("@City", p_City));
            oSqlCmd.Parameters.Add(new SqlParameter("@AreaCode", p_AreaCode));
            oSqlCmd.Parameters.Add(new SqlParameter("@Country", p_Country));
            oSqlCmd.Parameters.Add(new SqlParameter("@Province", p_Province));  
            oSqlCmd.Parameters.Add(new SqlParameter("@VetDistrict", p_VetDistrict));
            oSqlCmd.Parameters.Add(new SqlParameter("@IPAddress", p_IPAddress));

            if(!string.IsNullOrEmpty(p_BreedersCertificate))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@BreedersCertificate", p_BreedersCertificate));
            }
            if (!string.IsNullOrEmpty(p_AssociationNumber))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AssociationNumber", p_AssociationNumber));
            }

            if(!string.IsNullOrEmpty(p_AssociationId))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AssociationId", p_AssociationId));
            }

			if (!string.IsNullOrEmpty(p_DispatchLocationID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@DispatchLocation_ID", p_DispatchLocationID));
            }

			if (!string.IsNullOrEmpty(p_FinancialInstitutionID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@FinancialInstitution_ID", p_FinancialInstitutionID));
            }

			if (!string.IsNullOrEmpty(p_FinancialNumber))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@FinancialNumber", p_FinancialNumber));
            }

			if (!string.IsNullOrEmpty(p_FirstName))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@FirstName", p_FirstName));
            }

			if (!string.IsNullOrEmpty(p_LastName))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@LastName", p_LastName));
            }

			// Runs before logging, so the checksum taken by AddTransactionLog describes the
			// updated row.
			int ret = oSqlCmd.ExecuteNonQuery();
			
			// The log call needs SessionObject.currentUser and an open connection. If it throws,
			// the exception escapes after the update has already run and ret is not returned. Its
			// boolean result is not checked.
			AddTransactionLog("Owner", p_OwnerID, "Updated Owner Details");

			return ret;
        }

        /// <summary>
        /// Deletes by key through DeleteOwner. No audit row is written here, unlike in UpdateOwner.
        /// </summary>
        public static int DeleteOwner(string ownerId)
        {
            SqlCommand oSqlCmd = new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "DeleteOwner",
                                                  Parameters = { new SqlParameter("@Owner_ID",ownerId)}};
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Changes one owner's password through UpdateOwnerPassword, passing the value as received.
        /// Like the other writers, it needs the shared connection open.
        /// </summary>
        public static int UpdateOwnerPassword(string ownerId, string password)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "UpdateOwnerPassword", 
                                                    Parameters = { new SqlParameter("@Owner_ID", ownerId), new SqlParameter("@Password", password) }};
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs with no parameters, so the result is not narrowed to any owner.
        /// </summary>
        public static DataTable GetAllOwnerQuestionsAnswers()
        {
           DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllOwnerQuestionsAnswers"});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads dispatch data for one owner and one animal group; both keys are sent on every
        /// call.
        /// </summary>
        public static DataTable GetAllDispatchInfoByOwner(string ownerId, string animalGroupId)
        {
           DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllDispatchInfoByOwner",
                                                                                Parameters = {new SqlParameter("@Owner_ID", ownerId), new SqlParameter("@AnimalGroup_ID", animalGroupId)
                                                            }
            });
            ad.Fill(dt);
            return dt;
        }

        public static int UpdateOwnerRegisteredOnline(string ownerId)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "UpdateOwnerRegisteredOnline", 
                                                    Parameters = { new SqlParameter("@Owner_ID", ownerId)}};
            return oSqlCmd.ExecuteNonQuery();
        }
        #endregion      

        #region Location
        /// <summary>
        /// Reads every country row with no parameters. The adapter creates columns from the
        /// procedure's result, so column names come from the procedure, not from this code.
        /// </summary>
        public static DataTable GetAllCountries()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllCountries"});
            ad.Fill(dt);

            return dt;
        }

		public static DataTable GetAllDistrictsByProvince(string provinceId)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllDistrictsByProvince", Parameters = { new SqlParameter("@Province_ID", provinceId)}});
            ad.Fill(dt);

            return dt;
        }

        public static DataTable GetAllProvincesByCountry(string country)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllProvincesByCountry", Parameters = { new SqlParameter("@Country",country)}});
            ad.Fill(dt);

            return dt;
        }

		public static DataTable GetAllSupplierDispatchLocations(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllSupplierDispatchLocations", Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) }});
            ad.Fill(dt);

            return dt;
        }

        public static DataTable GetAllSuppliersForOwner(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllSuppliersForOwner", Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            return dt;
        }

        public static DataTable GetSupplier(string locationId)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetSupplier", Parameters = { new SqlParameter("@Location_ID", locationId) } });
            ad.Fill(dt);

            return dt;
        }

        public static DataTable GetAllDispatchDestinationsForOwner(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllDispatchDestinationsForOwner", Parameters = {new SqlParameter("@Owner_ID",p_OwnerID)}});
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads every location type, with no parameters.
        /// </summary>
        public static DataTable GetAllLocationTypes()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllLocationTypes" });
            ad.Fill(dt);
            return dt;
        }

        public static DataTable GetAllAnimalColours(string p_AnimalTypeID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllAnimalColours", Parameters = {new SqlParameter("@AnimalType_ID", p_AnimalTypeID)}});
            ad.Fill(dt);

            return dt;
        }
        #endregion	
		
		#region Animals

        /// <summary>
        /// Runs SPSET_All_Animal_StandingDays for one owner on a private connection built from the
        /// shared connection's string, so it neither needs nor changes the shared connection's open
        /// state. The connection and command are both disposed on exit, which closes the private
        /// connection even when the procedure throws.
        /// </summary>
        public static int SetAll_Animal_StandingDays(string p_OwnerID)
        {
            int recordsEffected = 0;
            using (SqlConnection connection = new SqlConnection(sqlConnection.ConnectionString))
            {
                using (SqlCommand command = new SqlCommand()) 
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Connection = connection;
                    command.CommandText = "SPSET_All_Animal_StandingDays";
                    command.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
                    // Opened only after the command is fully set up; the using block closes it
                    // again.
                    connection.Open();
                    recordsEffected = command.ExecuteNonQuery();
                }
            }
            return recordsEffected;
        }

        /// <summary>
        /// Reads a single animal by key. IsSireInBreedingGroup and IsDamInBreedingGroup read
        /// AnimalGender from row 0 of this result, so the procedure's column set matters to them.
        /// </summary>
        public static DataTable GetAnimalByAnimalID(string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalByAnimalID", Parameters = { new SqlParameter("@Animal_ID", p_AnimalID)  }});
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads one animal for display and appends a CaptureDate column filled with the current
        /// local time. The procedure must return at least one row: on an empty result, Rows[0]
        /// throws IndexOutOfRangeException after the column has been added.
        /// </summary>
        public static DataTable GetNewAnimalDisplayByAnimalID(string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetNewAnimalDisplayByAnimalID",
                                                                      Parameters = { new SqlParameter("@Animal_ID", p_AnimalID) }});
            ad.Fill(dt);
            dt.Columns.Add("CaptureDate", typeof(DateTime));
            // Only the first row receives the date; any further rows keep DBNull in CaptureDate.
            dt.Rows[0]["CaptureDate"] = DateTime.Now;
            
            return dt;
        }

		/// <summary>
		/// Reads the birth record for one birth key. UpdateBirthCancel reads columns 13 and 14 of
		/// row 0 by position, so the procedure's column order is part of that method's contract.
		/// </summary>
		public static DataTable GetBirthCount(string p_Birth_ID)
        {
            DataTable dt = new DataTable();

            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetBirthCount",
                                                                      Parameters = { new SqlParameter("@Birth_ID", p_Birth_ID) }});
            ad.Fill(dt);

            return dt;

        }

		/// <summary>
		/// Reads animals for one owner, paddock and group; all three keys are sent on every call.
		/// </summary>
		public static DataTable GetAllAnimalsByLocation(string p_OwnerID, string p_PaddockID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllAnimalsByLocation",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID), 
                                                                                     new SqlParameter("@Paddock_ID", p_PaddockID),
                                                                                     new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Sets an animal's weight and then writes an audit row for it. Any exception, from the
        /// update or from the log insert, is caught and turned into a return value of 0. So 0 means
        /// either a failure or no rows affected, and when only the log fails, the weight has
        /// already changed even though 0 is returned.
        /// </summary>
        public static int UpdateAnimalWeight(string p_AnimalID, decimal p_Weight)
        {
            try
            {
                SqlCommand oSqlCmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    Connection = sqlConnection,
                    CommandText = "UpdateAnimalWeight",
                    Parameters = {  new SqlParameter("@Animal_ID", p_AnimalID),
                                    new SqlParameter("@Weight", p_Weight)}
                };
				// The update runs first, so the audit checksum describes the new weight.
				int ret = oSqlCmd.ExecuteNonQuery();
				// The table name "Animal" makes AddTransactionLog look the row up by Animal_ID.
				AddTransactionLog("Animal", p_AnimalID, "New Weight = " + p_Weight.ToString());
				return ret;
            }
            catch (Exception)
            {
            }

            return 0;
        }

		/// <summary>
		/// Reads each animal's weight difference for an owner and applies each row's NewWeight
		/// through UpdateAnimalWeight, so every applied row also produces an audit entry. Nothing
		/// is returned. Failures inside UpdateAnimalWeight are swallowed there, but a NewWeight
		/// that cannot be parsed throws out of the loop and stops the remaining rows.
		/// </summary>
		public static void GetAllWeightDifferences(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllWeightDifferences",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // decimal.Parse uses the current culture, and a DBNull NewWeight becomes an
                    // empty string that throws FormatException. Example: a row with Animal_ID "A1"
                    // and NewWeight 41.5 results in UpdateAnimalWeight("A1", 41.5).
                    UpdateAnimalWeight(dt.Rows[i]["Animal_ID"].ToString(), decimal.Parse(dt.Rows[i]["NewWeight"].ToString()));
                }
            }

        }

        /// <summary>
        /// Reads animals of one type for one owner. Any row limit is applied inside the procedure;
        /// this code passes no count.
        /// </summary>
        public static DataTable GetTop200AnimalsForType(string p_AnimalTypeID, string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetTop200AnimalsForType",
                                                                      Parameters = { new SqlParameter("@AnimalType_ID", p_AnimalTypeID),
                                                                                     new SqlParameter("@Owner_ID", p_OwnerID)}});
            ad.Fill(dt);

            return dt;
        }

		/// <summary>
		/// Filters animals by type, owner, paddock and a start value. The start value is sent as
		/// text, without trimming or validation.
		/// </summary>
		public static DataTable GetAnimalsByFilterValue(string p_AnimalTypeID, string p_OwnerID, string p_StartValue, string p_PaddockID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalsByFilterValue",
                                                                      Parameters = { new SqlParameter("@AnimalType_ID", p_AnimalTypeID),
                                                                                     new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                     new SqlParameter("@StartValue", p_StartValue),
                                                                                     new SqlParameter("@Paddock_ID", p_PaddockID)  }});
            ad.Fill(dt);

            return dt;
        }

		/// <summary>
		/// Takes the same four inputs as GetAnimalsByFilterValue but calls the ParentLocation
		/// procedure, so that procedure decides how the paddock key is matched.
		/// </summary>
		public static DataTable GetAnimalsByFilterValueParentLocation(string p_AnimalTypeID, string p_OwnerID, string p_StartValue, string p_PaddockID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalsByFilterValueParentLocation", Parameters = { new SqlParameter("@AnimalType_ID", p_AnimalTypeID), new SqlParameter("@Owner_ID", p_OwnerID), new SqlParameter("@StartValue", p_StartValue), new SqlParameter("@Paddock_ID", p_PaddockID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads animals of one type for one owner in one paddock, all sent as separate parameters.
        /// </summary>
        public static DataTable GetAnimalsForTypeByLocation(string p_AnimalTypeID, string p_OwnerID, string p_PaddockID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalsForTypeByLocation", Parameters = { new SqlParameter("@AnimalType_ID", p_AnimalTypeID), new SqlParameter("@Owner_ID", p_OwnerID), new SqlParameter("@Paddock_ID", p_PaddockID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Same inputs as GetAnimalsForTypeByLocation, sent to the ParentLocation procedure.
        /// </summary>
        public static DataTable GetAnimalsForTypeByParentLocation(string p_AnimalTypeID, string p_OwnerID, string p_PaddockID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalsForTypeByParentLocation", Parameters = { new SqlParameter("@AnimalType_ID", p_AnimalTypeID), new SqlParameter("@Owner_ID", p_OwnerID), new SqlParameter("@Paddock_ID", p_PaddockID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Finds an animal by its HR tag among one owner's animals.
        /// </summary>
        public static DataTable GetAnimalByAnimalTag(string p_HRTagNumber, string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalByAnimalTag", Parameters = { new SqlParameter("@HRTagNumber", p_HRTagNumber), new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            return dt;
        }
		
		/// <summary>
		/// Same inputs as GetAnimalByAnimalTag, routed to a separate procedure.
		/// </summary>
		public static DataTable GetAnimalByAnimalTagForAbattoir(string p_HRTagNumber, string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalByAnimalTagForAbattoir", Parameters = { new SqlParameter("@HRTagNumber", p_HRTagNumber), 
                                                                                                                                                                                new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            return dt;
        }

		public static DataTable GetAnimalByRFIDNo(string p_RFIDNo, string p_OwnerID, bool p_Open)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAnimalByRFIDNo", 
                                                                      Parameters = { new SqlParameter("@RFIDNo", p_RFIDNo), 
                                                                                     new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            return dt;
        }

		/// <summary>
		/// Tag lookup with no owner key, unlike GetAnimalByAnimalTag, so this code does not narrow
		/// it to an owner.
		/// </summary>
		public static DataTable GetAnimalInReplicateByAnimalTag(string p_HRTagNumber)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAnimalInReplicateByAnimalTag", Parameters = { new SqlParameter("@HRTagNumber", p_HRTagNumber)}});
            ad.Fill(dt);

            return dt;
        }
         
        /// <summary>
        /// Records a status change with its description, change date and case number. The date goes
        /// out as a DateTime parameter, whose SQL datetime range starts in 1753, so
        /// DateTime.MinValue would overflow here. No audit row is written.
        /// </summary>
        public static int UpdateAnimalStatus(string p_AnimalID, string p_AnimalStatus, string p_StatusDescription, DateTime p_StatusChangeDate, string p_CaseNumber)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "UpdateAnimalStatus",
                                                    Parameters = { new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@AnimalStatus", p_AnimalStatus),
                                                                   new SqlParameter("@StatusDescription", p_StatusDescription),
                                                                   new SqlParameter("@StatusChangeDate", p_StatusChangeDate),
                                                                   new SqlParameter("@CaseNumber", p_CaseNumber)} };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads registration data for one owner and group within a date window. Both bounds are
        /// passed as full DateTime values, time of day included.
        /// </summary>
        public static DataTable GetAllAnimalRegistrationInfoByOwner(string ownerId, DateTime dateFrom, DateTime dateTo, string animalGroupId)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllAnimalRegistrationInfoByOwner",
                                                                      Parameters = { new SqlParameter("@Owner_ID", ownerId),
                                                                                     new SqlParameter("@DateFrom", dateFrom),
                                                                                     new SqlParameter("@DateTo", dateTo),
                                                                                     new SqlParameter("@AnimalGroup_ID", animalGroupId)}});
            ad.Fill(dt);
            return dt;
        }

		/// <summary>
		/// Takes the same window and keys as the registration report and returns count data.
		/// </summary>
		public static DataTable GetAllAnimalCountInfoByOwner(string p_OwnerID, DateTime p_DateFrom, DateTime p_DateTo, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, 
                                                                   Connection = sqlConnection, 
                                                                   CommandText = "GetAllAnimalCountInfoByOwner",
                                                                   Parameters = {new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                 new SqlParameter("@DateFrom", p_DateFrom),
                                                                                 new SqlParameter("@DateTo", p_DateTo),
                                                                                 new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID)}});
            ad.Fill(dt);
            return dt;
        }

		public static DataTable GetAnimalSummaryBylocation(string p_OwnerID, string locationId)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAnimalSummaryBylocation",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                     new SqlParameter("@Location_ID", locationId) }});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Stores an image byte array for an animal. A byte[] value makes SqlClient infer a
        /// VarBinary parameter sized to the array, and a null array leaves the parameter
        /// unsupplied.
        /// </summary>
        public static int UpdateAnimalImage(string p_AnimalID, byte[] p_AnimalImage)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                    Connection = sqlConnection,
                                                    CommandText = "UpdateAnimalImage",
                                                    Parameters = { new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@AnimalImage", p_AnimalImage) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        public static int UpdateAnimalCertificate(string p_AnimalID, byte[] p_AnimalCertificate, string p_CertificateType)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                    Connection = sqlConnection,
                                                    CommandText = "UpdateAnimalCertificate",
                                                    Parameters = { new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@AnimalCertificate", p_AnimalCertificate),
                                                                   new SqlParameter("@CertificateType", p_CertificateType) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes one image row by the image row's own key, not by animal.
        /// </summary>
        public static int DeleteAnimalImage(string p_AnimalImagesID)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                    Connection = sqlConnection,
                                                    CommandText = "DeleteAnimalImage",
                                                    Parameters = { new SqlParameter("@AnimalImages_ID", p_AnimalImagesID) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds an image row under a fresh GUID key created here in its string form. The return
        /// value is only the affected-row count, so callers cannot learn the new key from it.
        /// </summary>
        public static int InsertAnimalImage(string p_AnimalID, byte[] p_AnimalImage, bool p_IsCertificate, string p_ImageType)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                    Connection = sqlConnection,
                                                    CommandText = "InsertAnimalImage",
                                                    Parameters = { new SqlParameter("@AnimalImages_ID", Guid.NewGuid().ToString()),
                                                                   new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@AnimalImage", p_AnimalImage),
                                                                   new SqlParameter("@IsCertificate", p_IsCertificate),
                                                                   new SqlParameter("@ImageType", p_ImageType) } };

            return oSqlCmd.ExecuteNonQuery();
        }

        public static int UpdateAnimalImages(string p_AnimalImagesID, byte[] p_AnimalImage, string p_ImageType)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                    Connection = sqlConnection,
                                                    CommandText = "UpdateAnimalImages",
                                                    Parameters = { new SqlParameter("@AnimalImages_ID", p_AnimalImagesID),
                                                                   new SqlParameter("@AnimalImage", p_AnimalImage),
                                                                   new SqlParameter("@ImageType", p_ImageType) } };
            return oSqlCmd.ExecuteNonQuery();
        }
		#endregion

        #region Treatments
        /// <summary>
        /// Bulk-inserts every row of the given table into AnimalTreatment over the shared
        /// connection. No column mappings are set, so SqlBulkCopy matches source to destination
        /// columns by position, and the DataTable's column order must line up with the table's. The
        /// whole batch goes out in one WriteToServer call, and exceptions propagate.
        /// </summary>
        public static void InsertAnimalTreatment(DataTable treatmentsDataTable)
        {
            using (SqlBulkCopy s = new SqlBulkCopy(sqlConnection))
            {
                s.DestinationTableName = "AnimalTreatment";
                s.WriteToServer(treatmentsDataTable);
            }
        }

		/// <summary>
		/// Reads treatment history for one owner and group between two DateTime bounds.
		/// </summary>
		public static DataTable GetAllTreatmentHistory(DateTime p_FromDate, DateTime p_ToDate, string p_OwnerID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllTreatmentHistory",
                                                                      Parameters = {new SqlParameter("@FromDate", p_FromDate),
                                                                                    new SqlParameter("@ToDate", p_ToDate),
                                                                                    new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                    new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID)}});
            ad.Fill(dt);
            return dt;
        }

        public static DataTable GetAllAnimalTreatmentsByProcedure(string p_AnimalID, string p_ProcedureID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllAnimalTreatmentsByProcedure", 
                                                                      Parameters = {new SqlParameter("@Animal_ID",p_AnimalID), 
                                                                                    new SqlParameter("@Procedure_ID", p_ProcedureID)}});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads every treatment of one animal.
        /// </summary>
        public static DataTable GetAllAnimalTreatmentsForAnimal(string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllAnimalTreatmentsForAnimal",
                                                                      Parameters = { new SqlParameter("@Animal_ID",p_AnimalID) } });
            ad.Fill(dt);
            return dt;
        }
		
		 public static DataTable GetAnimalTreatmentDetail(string p_TreatmentID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAnimalTreatmentDetail", 
                                                                      Parameters = {new SqlParameter("@Treatment_ID",p_TreatmentID)}});
            ad.Fill(dt);
            return dt;
        }
        #endregion

        #region Birthings


        /// <summary>
        /// Creates a birth record; all eleven values are sent on every call. The dates go out as
        /// DateTime parameters, so an unset DateTime.MinValue would overflow SQL Server's datetime
        /// range, unlike in InsertBreeding, which drops such dates.
        /// </summary>
        public static int InsertBirth(string p_BirthID, string p_DamID, string p_SireID, DateTime p_ServingDate, DateTime p_PDConfirmationDate,
                                                        bool p_PDResult, string p_PDAdminName, string p_PDAdministrator, DateTime p_ExpectedBirthDate,
                                                        string p_Anticipate, string p_Births)
        {

            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertBirth",
                                                    Parameters = { new SqlParameter("@Birth_ID", p_BirthID),
                                                                   new SqlParameter("@Dam_ID", p_DamID),
                                                                   new SqlParameter("@Sire_ID", p_SireID),
                                                                   new SqlParameter("@ServingDate", p_ServingDate),
                                                                   new SqlParameter("@PDConfirmationDate", p_PDConfirmationDate),
                                                                   new SqlParameter("@PDResult", p_PDResult),
                                                                   new SqlParameter("@PDAdminName", p_PDAdminName),
                                                                   new SqlParameter("@PDAdministrator", p_PDAdministrator),
                                                                   new SqlParameter("@ExpectedBirthDate", p_ExpectedBirthDate),
                                                                   new SqlParameter("@Anticipate", p_Anticipate),
                                                                   new SqlParameter("@Births", p_Births) } };
            return oSqlCmd.ExecuteNonQuery();
        }

		/// <summary>
		/// Reads dam and sire records for one owner and animal group.
		/// </summary>
		public static DataTable GetAllDamSireRecords(string p_OwnerID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllDamSireRecords",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                     new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID)}});
            ad.Fill(dt);
            return dt;
        }

		public static DataTable GetAllDamSireRecordsByLocation(string p_PaddockID, string p_OwnerID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllDamSireRecordsByLocation",
                                                                      Parameters = { new SqlParameter("@Paddock_ID", p_PaddockID),
                                                                                     new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                     new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID) } });
            ad.Fill(dt);
            return dt;
        }

        public static DataTable GetAllDamSireRecordsByParentLocation(string p_PaddockID, string p_OwnerID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllDamSireRecordsByParentLocation", Parameters = { new SqlParameter("@ParentLocation_ID", p_PaddockID), new SqlParameter("@Owner_ID", p_OwnerID), new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID) } });
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Cancels a birth. It first reads the stored anticipate and birth counts through
        /// GetBirthCount, so the cancel call carries them back unchanged, and each count defaults
        /// to 1 when the stored value is empty. The record must exist: with no row, Rows[0] throws
        /// before anything is written.
        /// </summary>
        public static int UpdateBirthCancel(string p_BirthID, string p_CancelReason, string p_AnimalID)
        {
            // Defaults used when column 13 or 14 holds DBNull or an empty string.
            int anti = 1;
			int births = 1;
			
			DataTable dt = GetBirthCount(p_BirthID);

			// Columns 13 and 14 are read by position. DBNull.ToString() is an empty string, so the
			// empty check also covers database nulls. Example: a stored 2 in column 13 gives anti
			// = 2, and a null there leaves 1.
			if (dt.Rows[0][13] != null && dt.Rows[0][13].ToString() != string.Empty)
			{
				// int.Parse throws FormatException on text that is not a whole number, such as a
				// decimal value.
				anti = int.Parse(dt.Rows[0][13].ToString());
			}
			
			if (dt.Rows[0][14] != null && dt.Rows[0][14].ToString() != string.Empty)
			{
				births = int.Parse(dt.Rows[0][14].ToString());
			}
			
            // @CancelBirth is the integer 1 here, while the other overload passes the caller's
            // string.
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "UpdateBirthCancel",
                                                    Parameters = { new SqlParameter("@Birth_ID", p_BirthID) ,
																   new SqlParameter("@CancelBirth", 1),
                                                                   new SqlParameter("@CancelReason", p_CancelReason),
                                                                   new SqlParameter("@Animal_ID", p_AnimalID),
																   new SqlParameter("@Anticipate", anti),
																   new SqlParameter("@Births", births)
																   } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Overload that takes the cancel flag and both counts from the caller as strings and sends
        /// them unchanged, without the lookup.
        /// </summary>
        public static int UpdateBirthCancel(string p_BirthID, string p_CancelBirth, string p_CancelReason, string p_AnimalID, string p_Anticipate, string p_Births)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "UpdateBirthCancel",
                                                    Parameters = { new SqlParameter("@Birth_ID", p_BirthID) ,
                                                                   new SqlParameter("@CancelBirth", p_CancelBirth),
                                                                   new SqlParameter("@CancelReason", p_CancelReason),
                                                                   new SqlParameter("@Animal_ID", p_AnimalID),
																   new SqlParameter("@Anticipate", p_Anticipate),
																   new SqlParameter("@Births", p_Births)
																   } };
            return oSqlCmd.ExecuteNonQuery();
        }
	
		/// <summary>
		/// Only the birth key is sent on every call. Each count is omitted when empty, so the
		/// procedure's default applies to it.
		/// </summary>
		public static int UpdateBirthAnticipation(string p_BirthID, string p_Anticipate, string p_Births)
        {
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "UpdateBirthAnticipation";
            oSqlCmd.Parameters.Add(new SqlParameter("@Birth_ID", p_BirthID));
            if (!string.IsNullOrEmpty(p_Anticipate))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Anticipate", p_Anticipate));
            }
            if (!string.IsNullOrEmpty(p_Births))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Births", p_Births));
            }
            return oSqlCmd.ExecuteNonQuery();
        }
        public static DataTable GetBirthInfoByDamID(string p_AnimalID)
        {
            DataTable dt = new DataTable();

            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetBirthInfoByDamID",
                                                                      Parameters = {new SqlParameter("@Animal_ID", p_AnimalID)}});
            ad.Fill(dt);

            return dt;
        }
        #endregion

		#region Weight
		/// <summary>
		/// Inserts one weighing with a caller-supplied key and ADG. On error it shows a Windows
		/// Forms message box and returns 0, so it blocks until the box is closed and needs a thread
		/// that can show UI.
		/// </summary>
		public static int InsertWeighing(string weighingID, string animalID, DateTime weighingDate, decimal weight, decimal ADG, string famacha, bool shaved, bool lambed)
        {
            try
            {
                SqlCommand oSqlCmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    Connection = sqlConnection,
                    CommandText = "InsertWeighing",
                    Parameters = {  new SqlParameter("@Weighing_ID", weighingID),
                                new SqlParameter("@Animal_ID", animalID),
                                new SqlParameter("@WeighingDate", weighingDate),
                                new SqlParameter("@Weight", weight),
                                new SqlParameter("@ADG", ADG),
                                new SqlParameter("@Famacha", famacha),
                                new SqlParameter("@Shaved", shaved),
                                new SqlParameter("@Lambed", lambed)}
                };
                return oSqlCmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                MessageBox.Show("An error occured saving the weight. Please contact support: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return 0;
        }

		/// <summary>
		/// Reads the weighing history of one animal for one owner.
		/// </summary>
		public static DataTable GetAllWeightInfoForAnimal(string p_AnimalID, string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllWeightInfoForAnimal",
                                                                      Parameters = {new SqlParameter("@Animal_ID", p_AnimalID),
                                                                                    new SqlParameter("@Owner_ID", p_OwnerID)}});
            ad.Fill(dt);

            return dt;
        }
        #endregion

		public static DataTable GetWeightCountByHRTag(string p_HRTag)
        {
            DataTable dt = new DataTable();

            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetWeightCountByHRTag",
                                                                      Parameters = { new SqlParameter("@HRTagNumber", p_HRTag) } });
            ad.Fill(dt);

            return dt;

        }

        /// <summary>
        /// Returns the first column of the first row as text, or an empty string when there are no
        /// rows; a DBNull value also comes back empty. The text follows the current culture, so any
        /// code that parses it must use the same culture.
        /// </summary>
        public static string GetLastADGForAnimal(string p_AnimalID)
        {
            DataTable dt = new DataTable();

            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetLastADGForAnimal",
                                                                      Parameters = { new SqlParameter("@Animal_ID", p_AnimalID) } });
            ad.Fill(dt);

            if (dt != null && dt.Rows.Count > 0)
            {
                return dt.Rows[0][0].ToString();
            }
            return string.Empty;
        }

	    /// <summary>
	    /// Weight log search over owner, location, group and licence type, all four sent on every
	    /// call.
	    /// </summary>
	    public static DataTable GetWeightLogSearch(string ownerID, string locationID, string animalGroupID, string licenceTypeID)
        {
            DataTable dt = new DataTable();

            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetWeightLogSearch",
                                                                      Parameters = { new SqlParameter("@Owner_ID", ownerID),
                                                                                     new SqlParameter("@Location_ID", locationID),
                                                                                     new SqlParameter("@AnimalGroup_ID", animalGroupID),
                                                                                     new SqlParameter("@LicenceTypeID", licenceTypeID)}});
            ad.Fill(dt);

            return dt;
        }

		#region Dispatch

        /// <summary>
        /// Bulk-writes dispatch rows into DispatchHistory. As with InsertAnimalTreatment, the
        /// column order decides the mapping.
        /// </summary>
        public static void InsertAnimalDispatchHistory(DataTable p_DispatchInfo)
        {
            using (SqlBulkCopy s = new SqlBulkCopy(sqlConnection))
            {
                s.DestinationTableName = "DispatchHistory";
                s.WriteToServer(p_DispatchInfo);
            }
        }
        #endregion
		#region Medicine
		
		/// <summary>
		/// Reads every medicine name, with no filter.
		/// </summary>
		public static DataTable GetAllMedicineNames()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllMedicineNames"});
            ad.Fill(dt);
            return dt;
        }

		public static DataTable GetMedicineByName(string p_ProductName)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetMedicineByName",
                                                                      Parameters = {new SqlParameter("@ProductName", p_ProductName)}});
            ad.Fill(dt);
            return dt;
        }

        public static DataTable GetMedicineByID(string p_MedicineID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetMedicineByID",
                                                                      Parameters = {new SqlParameter("@Medicine_ID", p_MedicineID)}});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads every medical treatment name, with no filter.
        /// </summary>
        public static DataTable GetAllMedicalTreatmentNames()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllMedicalTreatmentNames"});
            ad.Fill(dt);
            return dt;
        }

		public static DataTable GetAllMedicalTreatmentNamesByMedicine(string p_Medicine)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllMedicalTreatmentNamesByMedicine",
                                                                      Parameters = {new SqlParameter("@ProductName", p_Medicine)}});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Looks up one medical treatment type by its key.
        /// </summary>
        public static DataTable GetMedicalTreatmentByID(string p_MedicalTreatmentTypeID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetMedicalTreatmentByID",
                                                                      Parameters = {new SqlParameter("MedicalTreatmentType_ID", p_MedicalTreatmentTypeID)}});
            ad.Fill(dt);
            return dt;
        }
		#endregion
		#region Disease HR Mandatory
		
		/// <summary>
		/// Reads every disease row, with no filter.
		/// </summary>
		public static DataTable GetAllDiseases()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllDiseases" });
            ad.Fill(dt);
            return dt;
        }

		/// <summary>
		/// Records one disease test for an animal, with laboratory, vet, contact, physical and
		/// postal address, and test result fields. All 32 values are sent on every call, so empty
		/// strings reach the database as empty strings, and the test date must lie inside SQL
		/// Server's datetime range.
		/// </summary>
		public static int InsertAnimalDiseaseHistory(string p_AnimalDiseaseID, string p_AnimalID, string p_DiseaseID, DateTime p_TestDate, string p_TestLaboratory, 
                                                                                    string p_TestReportReferenceNo, string p_TestPerson, string p_VetName, string p_VetRegistrationNo, string p_TestResult,
                                                                                    string p_PhoneNumber, string p_Fax, string p_MobileNo, string p_Email, string p_LIDCATLibNo, string p_VetPractice,
                                                                                    string p_PhysicalAddress1, string p_PhysicalAddress2, string p_PhysicalAddress3, string p_City, string p_Country,
                                                                                    string p_Province, string p_PhysicalVetDistrict,
                                                                                    string p_PostalAddress1, string p_PostalAddress2, string p_PostalAddress3, string p_PostalCity, string p_PostalCode,
                                                                                    string p_DiseaseTest, string p_DiseaseTitre, string p_DiseaseTestDescription, string p_Unit)
        {

            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertAnimalDiseaseHistory", 
                                                    Parameters = {  new SqlParameter("@AnimalDisease_ID", p_AnimalDiseaseID),
                                                                    new SqlParameter("@Animal_ID", p_AnimalID),
                                                                    new SqlParameter("@Disease_ID", p_DiseaseID),
                                                                    new SqlParameter("@TestDate", p_TestDate),
                                                                    new SqlParameter("@TestLaboratory", p_TestLaboratory),
                                                                    new SqlParameter("@TestReportReferenceNo", p_TestReportReferenceNo),
                                                                    new SqlParameter("@TestPerson", p_TestPerson), 
                                                                    new SqlParameter("@VetName", p_VetName),
                                                                    new SqlParameter("@VetRegistrationNo", p_VetRegistrationNo),
                                                                    new SqlParameter("@TestResult", p_TestResult),
                                                                    new SqlParameter("@PhoneNumber", p_PhoneNumber), 
                                                                    new SqlParameter("@Fax", p_Fax),
                                                                    new SqlParameter("@MobileNo", p_MobileNo), 
                                                                    new SqlParameter("@Email", p_Email), 
                                                                    new SqlParameter("@LIDCATLibNo", p_LIDCATLibNo), 
                                                                    new SqlParameter("@VetPractice", p_VetPractice), 
                                                                    new SqlParameter("@PhysicalAddress1", p_PhysicalAddress1), 
                                                                    new SqlParameter("@PhysicalAddress2", p_PhysicalAddress2), 
                                                                    new SqlParameter("@PhysicalAddress3", p_PhysicalAddress3), 
                                                                    new SqlParameter("@City", p_City), 
                                                                    new SqlParameter("@Country", p_Country), 
                                                                    new SqlParameter("@Province", p_Province),
                                                                    new SqlParameter("@PhysicalVetDistrict", p_PhysicalVetDistrict), 
                                                                    new SqlParameter("@PostalAddress1", p_PostalAddress1), 
                                                                    new SqlParameter("@PostalAddress2", p_PostalAddress2), 
                                                                    new SqlParameter("@PostalAddress3", p_PostalAddress3), 
                                                                    new SqlParameter("@PostalCity", p_PostalCity), 
                                                                    new SqlParameter("@PostalCode", p_PostalCode), 
                                                                    new SqlParameter("@DiseaseTest", p_DiseaseTest),
                                                                    new SqlParameter("@DiseaseTitre", p_DiseaseTitre),
                                                                    new SqlParameter("@DiseaseTestDescription", p_DiseaseTestDescription), 
                                                                    new SqlParameter("@Unit",p_Unit)} };
            return oSqlCmd.ExecuteNonQuery();
        }

		/// <summary>
		/// Reads every disease test row, with no filter.
		/// </summary>
		public static DataTable GetAllDiseaseTests()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllDiseaseTests" });
            ad.Fill(dt);

            return dt;
        }
		#endregion
		#region Replacment
		/// <summary>
		/// Records a tag replacement with the old and new HR tags, IF codes and RFID numbers; all
		/// ten values are sent even when empty.
		/// </summary>
		public static int InsertReplacementTag(string p_ReplacementTagID, string p_AnimalID, string p_OldHRTag, string p_OldIFCode, string p_NewHRTag, 
                                                                string p_NewIFCode, string p_Notes, DateTime p_ReplacementDate, string p_OldRFIDNo, string p_NewRFIDNo)
        {            
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertReplacementTag", 
                                                    Parameters = {  new SqlParameter("@ReplacementTag_ID", p_ReplacementTagID),
                                                                    new SqlParameter("@Animal_ID", p_AnimalID),
                                                                    new SqlParameter("@OldHRTag", p_OldHRTag),
                                                                    new SqlParameter("@OldIFCode", p_OldIFCode),
                                                                    new SqlParameter("@NewHRTag", p_NewHRTag),
                                                                    new SqlParameter("@NewIFCode", p_NewIFCode),
                                                                    new SqlParameter("@Notes", p_Notes),
                                                                    new SqlParameter("@ReplacementDate", p_ReplacementDate),
                                                                    new SqlParameter("@OldRFIDNo", p_OldRFIDNo),
                                                                    new SqlParameter("@NewRFIDNo", p_NewRFIDNo)}};
            
            return oSqlCmd.ExecuteNonQuery();
        }

		/// <summary>
		/// Reads the tag replacement history of one animal.
		/// </summary>
		public static DataTable GetAllReplacementTagInfoByAnimalID(string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllReplacementTagInfoByAnimalID",
                                                                      Parameters = { new SqlParameter("@Animal_ID", p_AnimalID) }});
            ad.Fill(dt);

            return dt;
        }
		#endregion
		#region Reminder
		/// <summary>
		/// Reads one owner's reminders for a date. The DateTime is sent as given, time of day
		/// included.
		/// </summary>
		public static DataTable GetAllRemindersByDate(DateTime p_ReminderDate, string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllRemindersByDate",
                                                                      Parameters = {new SqlParameter("@ReminderDate", p_ReminderDate),
                                                                                    new SqlParameter("@Owner_ID", p_OwnerID) }});

            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Inserts a reminder under a caller-supplied key, linked to an owner and an animal.
        /// </summary>
        public static int InsertReminder(string reminderId, string ownerId, string animalId, DateTime reminderDate, string note)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertReminder", 
                                                    Parameters = {  new SqlParameter("@Reminder_ID", reminderId),
                                                                    new SqlParameter("@Owner_ID", ownerId),
                                                                    new SqlParameter("@Animal_ID", animalId),
                                                                    new SqlParameter("@ReminderDate", reminderDate),
                                                                    new SqlParameter("@Note", note)}};
            return oSqlCmd.ExecuteNonQuery();
        }

		/// <summary>
		/// Reads reminders between two DateTime bounds for one owner and group.
		/// </summary>
		public static DataTable GetAllRemindersBetweenDates(DateTime p_DateFrom, DateTime p_DateTo, string p_OwnerID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllRemindersBetweenDates",
                                                                      Parameters = { new SqlParameter("@DateFrom", p_DateFrom),
                                                                                     new SqlParameter("@DateTo", p_DateTo),
                                                                                     new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                     new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID) }});

            ad.Fill(dt);
            return dt;
        }

		public static DataTable GetAllRemindersBetweenDatesByLocation(DateTime p_DateFrom, DateTime p_DateTo, string p_OwnerID, string p_PaddockID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllRemindersBetweenDatesByLocation",
                                                                      Parameters = { new SqlParameter("@DateFrom", p_DateFrom),
                                                                                     new SqlParameter("@DateTo", p_DateTo),
                                                                                     new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                     new SqlParameter("@Paddock_ID", p_PaddockID),
                                                                                     new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID)  }});

            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Same inputs as the location variant, sent to the ParentLocation procedure.
        /// </summary>
        public static DataTable GetAllRemindersBetweenDatesByParentLocation(DateTime p_DateFrom, DateTime p_DateTo, string p_OwnerID, string p_PaddockID, string p_AnimalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllRemindersBetweenDatesByParentLocation",
                                                                      Parameters = { new SqlParameter("@DateFrom", p_DateFrom),
                                                                                     new SqlParameter("@DateTo", p_DateTo),
                                                                                     new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                     new SqlParameter("@Paddock_ID", p_PaddockID),
                                                                                     new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID)  }});

            ad.Fill(dt);
            return dt;
        }

		#endregion
		#region Extra Value
        public static int InsertAnimalExtraValues(string p_ExtraValueID, string p_OwnerID, string p_AnimalID, string p_SpecificID, string p_Value)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertAnimalExtraValues",
                                                    Parameters =  {new SqlParameter("@ExtraValue_ID", p_ExtraValueID),
                                                                   new SqlParameter("@Owner_ID", p_OwnerID),
                                                                   new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@Specific_ID", p_SpecificID),
                                                                   new SqlParameter("@FieldValue", p_Value)}
            };
            return oSqlCmd.ExecuteNonQuery();
        }

        public static int UpdateAnimalExtraValues(string p_ExtraValueID, string p_Value)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                    Connection = sqlConnection, 
                                                    CommandText = "UpdateAnimalExtraValues",
                                                    Parameters = { new SqlParameter("@ExtraValue_ID", p_ExtraValueID),
                                                                   new SqlParameter("@FieldValue", p_Value)}
            };
            return oSqlCmd.ExecuteNonQuery();
        }
        #endregion
		#region DispatchHistoryMessage

        /// <summary>
        /// Adds a message row through the PelbeRoContext object model and does not touch
        /// sqlConnection. The owner is loaded by SessionObject.OwnerID with First(), which throws
        /// InvalidOperationException when no owner matches; nothing is saved in that case.
        /// </summary>
        public static void InsertDispatchHistoryMessage(string messageType, string messageTo, string message)
        {
            using (PelbeRoContext db = new PelbeRoContext())
            {
                // Each record gets a new GUID string key, Replicated starts at 0, and UpdateDate
                // is the local time.
                DispatchHistoryMessage newRecord = new DispatchHistoryMessage()
                {
                    DispatchHistoryMessage_ID = Guid.NewGuid().ToString(),
                    Owner = (from o in db.Owners where o.Owner_ID == SessionObject.OwnerID select o).First(),
                    MessageType = messageType,
                    MessageTo = messageTo,
                    Message = message,
                    Replicated = 0,
                    UpdateDate = DateTime.Now,
                };

                db.AddToDispatchHistoryMessages(newRecord);
                // SaveChanges writes the added record, and the using block then disposes the
                // context.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Executes the procedure in one statement; the throwaway command needs the shared
        /// connection open.
        /// </summary>
        public static void TruncateDispatchHistoryMessage()
        {
            new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "TruncateDispatchHistoryMessage" }.ExecuteNonQuery();
        }
		#endregion
		#region Association

        /// <summary>
        /// Reads every association, with no filter.
        /// </summary>
        public static DataTable GetAllAssociations()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllAssociations" });
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Records one counted animal within a counting session and location, with the outstanding
        /// count sent as an integer.
        /// </summary>
        public static int InsertAnimalCount(string p_AnimalCountID, string p_AnimalID, string p_SessionID, string p_locationID, int p_OutstandingCount)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "InsertAnimalCount",
                                                    Parameters = { new SqlParameter("@AnimalCount_ID", p_AnimalCountID),
                                                                   new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@SessionID", p_SessionID),
                                                                   new SqlParameter("@Location_ID", p_locationID),
                                                                   new SqlParameter("@OutstandingCount", p_OutstandingCount) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        public static DataTable GetAllAnimalsForPaddock(string ownerID, string locationID, string animalGroupID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllAnimalsForPaddock",
                                                                      Parameters = {new SqlParameter("@Owner_ID", ownerID),
                                                                                    new SqlParameter("@Location_ID", locationID),
                                                                                    new SqlParameter("@AnimalGroup_ID", animalGroupID)} });
            ad.Fill(dt);
            return dt;
        }

        public static int UpdateAnimalPaddock(string p_AnimalID, string p_PaddockID)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "UpdateAnimalPaddock",
                                                    Parameters = { new SqlParameter("@Animal_ID", p_AnimalID), 
                                                                   new SqlParameter("@Paddock_ID", p_PaddockID)} };
            return oSqlCmd.ExecuteNonQuery();
        }

		/// <summary>
		/// Creates an association under a caller-supplied key, with its name and active flag.
		/// </summary>
		public static int InsertAssociation(string p_AssociationId, string p_Association, bool p_IsActive)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection,
                                                    CommandText = "InsertAssociation", Parameters = { new SqlParameter("@AssociationId", p_AssociationId),
                                                                                                      new SqlParameter("@Association", p_Association),
                                                                                                      new SqlParameter("@IsActive", p_IsActive) } };
            return oSqlCmd.ExecuteNonQuery();                                               
        }

        public static int UpdateAssociation(string p_AssociationID, string p_Association, bool p_IsActive)
        {
            SqlDataAdapter ad = new SqlDataAdapter();
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection,
                                                    CommandText = "UpdateAssociation", Parameters = { new SqlParameter("@AssociationId", p_AssociationID),
                                                                                                      new SqlParameter("@Association", p_Association),
                                                                                                      new SqlParameter("@IsActive", p_IsActive) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the last central update record for one owner.
        /// </summary>
        public static DataTable GetLastCentralUpdate(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetLastCentralUpdate",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads one owner's upload history.
        /// </summary>
        public static DataTable GetUploadHistory(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetUploadHistory",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Records a central update time for one owner; the DateTime is sent as given.
        /// </summary>
        public static int InsertLastCentralUpdate(string ownerId, DateTime updateDate)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertLastCentralUpdate",
                                                    Parameters = { new SqlParameter("@Owner_ID", ownerId) ,
                                                                   new SqlParameter("@UpdateDate", updateDate)} };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds an upload history row under a new GUID key created here.
        /// </summary>
        public static int InsertUploadHistory(string p_OwnerID, DateTime p_UploadDate)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertUploadHistory",
                                                    Parameters = { new SqlParameter("@Upload_ID", Guid.NewGuid().ToString()), 
                                                                   new SqlParameter("@UploadDate", p_UploadDate),
                                                                   new SqlParameter("@Owner_ID", p_OwnerID)  } };
            return oSqlCmd.ExecuteNonQuery();
        }

        public static int DeleteUploadHistory(string p_OwnerID, DateTime p_UpdateDate)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "DeleteUploadHistory",
                                                    Parameters = { new SqlParameter("@Owner_ID", p_OwnerID), 
                                                                   new SqlParameter("@UploadDate", p_UpdateDate)} };
            return oSqlCmd.ExecuteNonQuery();
        }		

        /// <summary>
        /// Returns every row and column of the table whose name is passed in. The name becomes part
        /// of the SELECT text, so it must be a valid table name.
        /// </summary>
        public static DataTable GetAllRecordsForBackup(string p_Table)
        {
            DataTable dt = new DataTable();
            string sqlSt = "Select * From " + p_Table;

            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.Text, Connection = sqlConnection, CommandText = sqlSt });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads the database version from the DBVersion column of the first row returned by
        /// GetDBVersion.
        /// </summary>
        public static string GetDBVersion()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetDBVersion" });
            ad.Fill(dt);

            // No rows give an empty string; a DBNull version also becomes empty through ToString.
            if (dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return dt.Rows[0]["DBVersion"].ToString();
            }
        }

        /// <summary>
        /// Inserts a weighing that comes from a scale reading. It sends a new GUID key, the given
        /// weight and date, an ADG computed by CalculateADG from the tag's stored history, an empty
        /// Famacha, and false for Shaved and Lambed. Unlike InsertWeighing, it catches nothing, so
        /// failures reach the caller.
        /// </summary>
        public static int InsertWeighingFromScale(string p_AnimalID, string p_HRTagNumber, DateTime p_WeighingDate, decimal p_Weight)
        {
            // The ADG is computed before this weighing is inserted, from what GetWeightInfoForADG
            // returns at that moment.
            decimal ADG = CalculateADG(p_HRTagNumber);
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "InsertWeighing",
                                                    Parameters = { new SqlParameter("@Weighing_ID", Guid.NewGuid().ToString()), new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@WeighingDate", p_WeighingDate), new SqlParameter("@Weight", p_Weight),
                                                                   new SqlParameter("@ADG", ADG), new SqlParameter("@Famacha", string.Empty), 
                                                                   new SqlParameter("@Shaved", false), new SqlParameter("@Lambed", false)} };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Asks EntryExistForWeightDate whether a weighing with this tag, weight and date is
        /// already stored. It answers true when the first row's Counter is anything but "0", and
        /// false for an empty result.
        /// </summary>
        public static bool EntryExistForWeightDate(string p_HRTagNumber, decimal p_Weight, DateTime p_WeighingDate)
        {
            bool retValue = false;
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "EntryExistForWeightDate", Parameters = { new SqlParameter("@HRTagNumber", p_HRTagNumber), new SqlParameter("@Weight", p_Weight), new SqlParameter("@WeighingDate", p_WeighingDate) } });
            ad.Fill(dt);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Counter is compared as trimmed text: "0" means none, while "1" or "3" means
                // present. A DBNull Counter reads as an empty string, which is not "0", so it also
                // yields true.
                if (!dt.Rows[0]["Counter"].ToString().Trim().Equals("0"))
                {
                    retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Computes an average daily gain: the weight span divided by the whole days between the
        /// earliest and latest weighing dates. It reads four weights and four dates from the first
        /// row of GetWeightInfoForADG. The span runs from the smaller first weight to the larger
        /// last weight, each chosen between the normal and weaning series. Example: last weights
        /// 300 and 250, first weights 40 and 180, and a latest date 200 days after the earliest
        /// give (300 - 40) / 200 = 1.3.
        /// </summary>
        private static decimal CalculateADG(string p_HRTagNumber)
        {
            DataTable dt = GetWeightInfoForADG(p_HRTagNumber);

            // No history yields zero, which InsertWeighingFromScale then stores as the ADG.
            if (dt == null || dt.Rows.Count == 0)
            {
                return decimal.Zero;
            }

            decimal maxValue = 0;
            DateTime dtA = DateTime.MinValue;
            DateTime dtB = DateTime.MinValue;
            decimal lastWeight = 0;
            decimal lastWeaningWeight = 0;
            decimal firstWeight = 0;
            decimal firstWeaningWeight = 0;

            // A DBNull weight stays 0. Other values are parsed from their text form with the
            // current culture, which matches how ToString produced them.
            if (dt.Rows[0]["LastWeight"] != DBNull.Value)
            {
                lastWeight = decimal.Parse(dt.Rows[0]["LastWeight"].ToString());
            }
            if (dt.Rows[0]["LastWeaningWeight"] != DBNull.Value)
            {
                lastWeaningWeight = decimal.Parse(dt.Rows[0]["LastWeaningWeight"].ToString());
            }
            if (dt.Rows[0]["FirstWeight"] != DBNull.Value)
            {
                firstWeight = decimal.Parse(dt.Rows[0]["FirstWeight"].ToString());
            }
            if (dt.Rows[0]["FirstWeaningWeight"] != DBNull.Value)
            {
                firstWeaningWeight = decimal.Parse(dt.Rows[0]["FirstWeaningWeight"].ToString());
            }

            DateTime firstDate = DateTime.MinValue;
            DateTime firstWeaningDate = DateTime.MinValue;
            DateTime lastDate = DateTime.MinValue;
            DateTime lastWeaningDate = DateTime.MinValue;

            // Dates are tested through their text rather than against DBNull. A DBNull or blank
            // value leaves DateTime.MinValue, and DateTime.Parse uses the current culture.
            if (!dt.Rows[0]["FirstDate"].ToString().Trim().Equals(string.Empty))
            {
                firstDate = DateTime.Parse(dt.Rows[0]["FirstDate"].ToString());
            }
            if (!dt.Rows[0]["FirstWeaningDate"].ToString().Trim().Equals(string.Empty))
            {
                firstWeaningDate = DateTime.Parse(dt.Rows[0]["FirstWeaningDate"].ToString());
            }
            if (!dt.Rows[0]["LastDate"].ToString().Trim().Equals(string.Empty))
            {
                lastDate = DateTime.Parse(dt.Rows[0]["LastDate"].ToString());
            }
            if (!dt.Rows[0]["LastWeaningDate"].ToString().Trim().Equals(string.Empty))
            {
                lastWeaningDate = DateTime.Parse(dt.Rows[0]["LastWeaningDate"].ToString());
            }

            // Takes the larger of the two last weights; on a tie both values are equal, so the
            // else branch gives the same result.
            if (lastWeaningWeight > lastWeight)
            {
                maxValue = lastWeaningWeight;
            }
            else
            {
                maxValue = lastWeight;
            }

            decimal minWeight = 0;

            // Takes the smaller of the two first weights. A missing weight was left at 0 above, so
            // it wins this comparison.
            if (firstWeaningWeight > firstWeight)
            {
                minWeight = firstWeight;
            }
            else
            {
                minWeight = firstWeaningWeight;
            }

            // dtA becomes the later of the two last dates.
            if (lastWeaningDate.CompareTo(lastDate) > 0)
            {
                dtA = lastWeaningDate;
            }
            else
            {
                dtA = lastDate;
            }

            // dtB becomes the earlier of the two first dates. A missing date is DateTime.MinValue,
            // so it is the one taken.
            if (firstWeaningDate.CompareTo(firstDate) > 0)
            {
                dtB = firstDate;
            }
            else
            {
                dtB = firstWeaningDate;
            }

            // TimeSpan.Days counts whole days only and drops the remaining hours, so 36 hours
            // counts as 1 day.
            TimeSpan days = dtA.Subtract(dtB);
            decimal retValue = decimal.Subtract(maxValue, minWeight);

            // Zero whole days would divide by zero, so zero is returned instead. A dtA earlier
            // than dtB gives a negative day count and a negative gain.
            if (days.Days != 0)
            {
                retValue = decimal.Divide(retValue, days.Days);
            }
            else
            {
                return decimal.Zero;
            }

            return retValue;
        }

        /// <summary>
        /// Private source of CalculateADG's input. The result must contain LastWeight,
        /// LastWeaningWeight, FirstWeight, FirstWeaningWeight and the four matching date columns,
        /// or the indexers in CalculateADG throw ArgumentException.
        /// </summary>
        private static DataTable GetWeightInfoForADG(string p_HRTagNumber)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetWeightInfoForADG",
                                                                      Parameters = { new SqlParameter("@HRTagNumber", p_HRTagNumber)} });
            ad.Fill(dt);
            return dt;
        }

        public static int InsertFamacha(string p_AnimalID, string p_Famacha, DateTime p_FamachaDate)
        {
            SqlCommand oSqlCmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                Connection = sqlConnection,
                CommandText = "InsertFamacha",
                Parameters = {  new SqlParameter("@Weighing_ID", Guid.NewGuid().ToString()),
                                new SqlParameter("@Animal_ID", p_AnimalID),
                                new SqlParameter("@Famacha", p_Famacha),
                                new SqlParameter("@WeighingDate", p_FamachaDate)}
            };
            return oSqlCmd.ExecuteNonQuery();
        }
		
		/// <summary>
		/// Runs p_SQL only when INFORMATION_SCHEMA.COLUMNS has no column row for a dbo table of
		/// that name, then returns true for any nonzero count from ExecuteSQLStringNonSP. In T-SQL
		/// an IF without BEGIN and END guards a single statement, so p_SQL must be one statement,
		/// or only its first statement is conditional.
		/// </summary>
		public static bool AddTable(string p_Table, string p_SQL)
        {
            // Single quotes in the table name are doubled so the name stays inside the string
            // literal, so a'b becomes a''b; a null name becomes empty.
            int result = DbObject.ExecuteSQLStringNonSP("if not exists ( select * from INFORMATION_SCHEMA.COLUMNS where TABLE_SCHEMA = 'dbo' AND TABLE_NAME = '" + (p_Table ?? string.Empty).Replace("'", "''") + "')" + p_SQL);
            if(result != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads export history between two dates, optionally narrowed to one owner name.
        /// </summary>
        public static DataTable GetExportHistory(string p_OwnerName, DateTime p_DateFrom, DateTime p_DateTo)
        {
            DataTable dt = new DataTable();
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandText = "GetExportHistory";
            // Only the exact empty string drops @OwnerName and lets the procedure's default apply.
            // A null name is added too, but SqlClient does not send a null-valued parameter, so it
            // ends up omitted as well.
            if (p_OwnerName != string.Empty)
            {
                sqlCommand.Parameters.Add(new SqlParameter("@OwnerName", p_OwnerName));
            }
            sqlCommand.Parameters.Add(new SqlParameter("@DateFrom", p_DateFrom));
            sqlCommand.Parameters.Add(new SqlParameter("@DateTo", p_DateTo));

            SqlDataAdapter ad = new SqlDataAdapter(sqlCommand);
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads the owner names that appear in export history, with no filter.
        /// </summary>
        public static DataTable GetAllOwnerNamesExportHistory()
        {
            //for export
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllOwnerNamesExportHistory" });
            ad.Fill(dt);
            return dt;
        }

		
		public static int InsertExportHistory(string owner_ID, string p_ImpExpStatus, DateTime p_ExportDate, string p_FileName)
        {
            SqlCommand oSqlCmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                Connection = sqlConnection,
                CommandText = "InsertExportHistory",
                Parameters = { new SqlParameter("@OwnerName", owner_ID),
                               new SqlParameter("@ImpExpStatus", p_ImpExpStatus),
                               new SqlParameter("@ExportDate", p_ExportDate),
                               new SqlParameter("@FileName", p_FileName) }
            };

            return oSqlCmd.ExecuteNonQuery();
        }
		
		#endregion
		#region Breed

        /// <summary>
        /// Delegates to GetAllDamsNew with the same arguments; GetAllDamsOld, which calls the
        /// stored procedure, is not reached from here.
        /// </summary>
        public static DataTable GetAllDams(string paddockID, string year, bool showAllDams, string animalType)
        {
            return GetAllDamsNew(paddockID, year, showAllDams, animalType);
        }

        /// <summary>
        /// Lists the session owner's dams whose HR tag is among the semicolon-separated tags, with
        /// their location, parent type description and summed births. Only dams with a positive
        /// total are kept, ordered by the Pre and Post values. The query runs on a private
        /// connection built from the shared connection's string, opened just before the fill and
        /// closed by the using blocks.
        /// </summary>
        public static DataTable GetAllDamsByHRTagNumber(string tags)
        {
            // {tempTag} is a literal placeholder in this text, not a C# interpolation. It is
            // handed to AddArrayParameters below under the name tempTag.
            string sqlSt =  "select a.HRTagNumber as DamTag, a.SecondaryTag, a.Animal_ID, a.Animal_ID as Dam_ID, a.AnimalStatus, a.AnimalGender, a.Birth_of, pt.Description as AnimalType\n" +
                                            ",l.Description as Location\n" +
                                            ",dbo.TagPrefix(a.HRTagNumber) AS Pre\n" +
                                            ",dbo.HRLength(a.HRTagNumber) AS HRLen\n" +
                                            ",dbo.TagCounter(a.HRTagNumber) AS Post\n" +
                            ",sum(b.Births) as Children\n" +
                            "from birth b\n" +
                            "inner join animal a on b.Dam_ID = a.Animal_ID\n" +
                            "left outer join location l on a.Paddock_ID = l.Location_ID\n" +
                            "inner join animaltype at on a.AnimalType_ID = at.AnimalType_ID\n" +
                            "inner join animaltype pt on at.Parent_ID = pt.AnimalType_ID\n" +
                            "inner join animalgroups ag on at.AnimalGroup_ID = ag.AnimalGroup_ID\n" +
                            "where a.Owner_ID = @Owner_ID\n" +
                            "and a.HRTagNumber in ({tempTag})\n" +
                            "group by a.HRTagNumber, a.SecondaryTag, a.Animal_ID, a.AnimalStatus, a.AnimalGender, a.Birth_of, pt.Description, l.Description\n" +
                            "having sum(b.births) > 0\n" +
                            "order by Pre, Post;";

            using (SqlConnection cn = new SqlConnection(sqlConnection.ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Connection = cn;
                    cmd.CommandText = sqlSt;
                    // The owner comes from the session, not from an argument.
                    cmd.Parameters.Add("Owner_ID", System.Data.SqlDbType.VarChar).Value = SessionObject.OwnerID;
                    // Split on ';' keeps empty entries, so a trailing semicolon adds an empty tag
                    // value.
                    cmd.AddArrayParameters(tags.Split(';'), "tempTag");

                    using (SqlDataAdapter adp = new SqlDataAdapter())
                    {
                        adp.SelectCommand = cmd;
                        using (DataTable dt = new DataTable("Tables"))
                        {
                            // The connection opens after the command is complete, and the using
                            // blocks close it again once Fill returns.
                            cn.Open();
                            adp.Fill(dt);
                            return dt;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same dam listing as GetAllDamsByHRTagNumber, but selects by owner, the
        /// default animal group from Settings and a location filter instead of a tag list. It runs
        /// on its own private connection.
        /// </summary>
        public static DataTable GetAllDamsNew(string paddockID, string year, bool showAllDams, string animalType)
        {
            // Location filter in the SQL: an empty or null paddock turns both LIKE tests into '%',
            // which matches every animal whose Paddock_ID is not null. A given paddock matches
            // animals in it and animals in any location whose ParentLocation_ID equals it.
            // Example: paddock P with child location C matches animals in P and in C, but not
            // animals in a grandchild of P.
            string sqlSt = "select a.HRTagNumber as DamTag, a.SecondaryTag, a.Animal_ID, a.Animal_ID as Dam_ID, a.AnimalStatus, a.AnimalGender, a.Birth_of, pt.Description as AnimalType\n" +
                                            ",l.Description as Location\n" +
                                            ",dbo.TagPrefix(a.HRTagNumber) AS Pre\n" +
                                            ",dbo.HRLength(a.HRTagNumber) AS HRLen\n" +
                                            ",dbo.TagCounter(a.HRTagNumber) AS Post\n" +
                            ",sum(b.Births) as Children\n" +
                            "from birth b\n" +
                            "inner join animal a on b.Dam_ID = a.Animal_ID\n" +
                            "left outer join location l on a.Paddock_ID = l.Location_ID\n" +
                            "inner join animaltype at on a.AnimalType_ID = at.AnimalType_ID\n" +
                            "inner join animaltype pt on at.Parent_ID = pt.AnimalType_ID\n" +
                            "inner join animalgroups ag on at.AnimalGroup_ID = ag.AnimalGroup_ID\n" +
                            "where a.Owner_ID = @Owner_ID\n" +
                            "and ag.AnimalGroup_ID = @AnimalGroup_ID\n" +
                            "and (\n" +
                            "	a.Paddock_ID LIKE CASE \n" +
                            "		WHEN ISNULL(@Paddock_ID, '') = ''\n" +
                            "			THEN '%'\n" +
                            "		ELSE @Paddock_ID\n" +
                            "		END\n" +
                            "	OR a.Paddock_ID IN (\n" +
                            "		SELECT Location_ID\n" +
                            "		FROM Location\n" +
                            "		WHERE ParentLocation_ID LIKE CASE \n" +
                            "				WHEN ISNULL(@Paddock_ID, '') = ''\n" +
                            "					THEN '%'\n" +
                            "				ELSE @Paddock_ID\n" +
                            "				END\n" +
                            "		)\n" +
                            "	)\n" +
                            "group by a.HRTagNumber, a.SecondaryTag, a.Animal_ID, a.AnimalStatus, a.AnimalGender, a.Birth_of, pt.Description, l.Description\n" +
                            "having sum(b.births) > 0\n" +
                            "order by Pre, Post;";

            using (SqlConnection cn = new SqlConnection(sqlConnection.ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Connection = cn;
                    cmd.CommandText = sqlSt;
                    cmd.Parameters.Add("Owner_ID", System.Data.SqlDbType.VarChar).Value = SessionObject.OwnerID;
                    // The group is set on each call from Settings.Default.DefaultAnimalsID.
                    cmd.Parameters.Add("AnimalGroup_ID", System.Data.SqlDbType.VarChar).Value = Settings.Default.DefaultAnimalsID;
                    // The paddock text feeds both the direct match and the parent-location match
                    // in the query.
                    cmd.Parameters.Add("Paddock_ID", System.Data.SqlDbType.VarChar).Value = paddockID;

                    using (SqlDataAdapter adp = new SqlDataAdapter())
                    {
                        adp.SelectCommand = cmd;
                        using (DataTable dt = new DataTable("Tables"))
                        {
                            cn.Open();
                            adp.Fill(dt);
                            return dt;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the GetAllDams stored procedure on a private connection, with the same owner,
        /// default group and paddock values as GetAllDamsNew.
        /// </summary>
        public static DataTable GetAllDamsOld(string paddockID, string year, bool showAllDams, string animalType)
        {
            using (SqlConnection cn = new SqlConnection(sqlConnection.ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Connection = cn;
                    cmd.CommandText = "GetAllDams";
                    cmd.Parameters.Add("Owner_ID", System.Data.SqlDbType.VarChar).Value = SessionObject.OwnerID;
                    cmd.Parameters.Add("AnimalGroup_ID", System.Data.SqlDbType.VarChar).Value = Settings.Default.DefaultAnimalsID;
                    cmd.Parameters.Add("Paddock_ID", System.Data.SqlDbType.VarChar).Value = paddockID;

                    using (SqlDataAdapter adp = new SqlDataAdapter())
                    {
                        adp.SelectCommand = cmd;
                        using (DataTable dt = new DataTable("Tables"))
                        {
                            cn.Open();
                            adp.Fill(dt);
                            return dt;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a parameterized text query for the offspring of one dam: animals whose Birth_ID
        /// belongs to a Birth row with that Dam_ID. Each row carries the birth date rebuilt from
        /// its year, month and day parts without the time, the parent type description, and Pre,
        /// HRLen and Post values split from the HR tag at its first comma. Optional year and type
        /// filters are added as parameters. Runs on the shared connection.
        /// </summary>
        public static DataTable GetAllChildren(string p_DamID, string locationId, string p_Year, string p_AnimalType)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // A null dam key becomes an empty string so @Dam_ID is still sent.
            parameters.Add(new SqlParameter("@Dam_ID", (object)p_DamID ?? string.Empty));

            // Every HRTagNumber reached must contain a comma: otherwise CHARINDEX returns 0,
            // SUBSTRING receives length -1 and SQL Server rejects the query. Example: tag AB,0123
            // gives Pre AB, HRLen 4 and Post 0.0123, so ordering by length and then by Post puts
            // counters in numeric order within a prefix.
            string sqlSt =  "SELECT a.*, b.Dam_ID, " + 
                            " CAST((CAST(DATEPART(YEAR, a.BirthDate) AS varchar(50)) + '/' + " + 
							" CAST(DATEPART(MONTH, a.BirthDate) AS varchar(50)) + '/' + " + 
							" CAST(DATEPART(DAY, a.BirthDate) as varchar(50))) AS datetime) AS AnimalBirthDate, " + 
                            " (      SELECT     AnimalType_1.Description     " + 
							" FROM         AnimalType INNER JOIN     " + 
                            " AnimalType AS AnimalType_1 ON AnimalType.Parent_ID = AnimalType_1.AnimalType_ID     " + 
							" WHERE     (AnimalType.AnimalType_ID = a.AnimalType_ID) " + 
                            " ) AS AnimalType, " + 
                            " SUBSTRING(a.HRTagNumber,1,CHARINDEX(',', a.HRTagNumber) - 1) AS Pre, " + 
							" LEN(CAST(SUBSTRING(a.HRTagNumber,CHARINDEX(',', a.HRTagNumber)+1, LEN(a.HRTagNumber)) AS varchar(50))) AS HRLen, " + 
							" '0.' + CAST(SUBSTRING(a.HRTagNumber,CHARINDEX(',', a.HRTagNumber)+1, LEN(a.HRTagNumber)) AS varchar(50)) AS Post, " + 
							" l.Description AS Location" + 
							" FROM Birth b INNER JOIN Animal a ON b.Birth_ID = a.Birth_ID " + 
							" LEFT OUTER JOIN Location l ON a.Paddock_ID = l.Location_ID " + 
							" WHERE Dam_ID = @Dam_ID";

            // The year filter is skipped for an empty value or the exact text "- ALL -". Otherwise
            // each comma-separated entry becomes its own parameter. Example: "Y1,Y2" appends IN (
            // @Year0 , @Year1 ) with parameters holding "Y1" and "Y2".
            if (!string.IsNullOrEmpty(p_Year) && !p_Year.Trim().ToString().Equals("- ALL -") )
            {
                sqlSt = sqlSt + " AND (CAST(DATEPART(YEAR, a.BirthDate) AS varchar(50)) IN (";
                // Entries are not trimmed, and each is compared as text with the birth year, so a
                // space after a comma stops that entry from matching.
                string[] years = p_Year.Split(',');
                string year = string.Empty;
                for (int i = 0; i < years.Length; i++)
                {
                    if (!string.IsNullOrEmpty(year))
                    {
                        year = year + ",";
                    }
                    year = year + " @Year" + i + " ";
                    parameters.Add(new SqlParameter("@Year" + i, years[i]));
                }

                sqlSt = sqlSt + year + ")) ";
            }
			
			// The type filter uses the same "- ALL -" sentinel and compares the result of
			// dbo.GetAnimalTypeByID with @AnimalType.
			if (!string.IsNullOrEmpty(p_AnimalType) && !p_AnimalType.Trim().ToString().Equals("- ALL -"))
			{
				sqlSt = sqlSt + " AND dbo.GetAnimalTypeByID(a.AnimalType_ID) = @AnimalType ";
                parameters.Add(new SqlParameter("@AnimalType", p_AnimalType));
			}

            // Rows are ordered by birth date, then tag prefix, counter length and counter text, so
            // children with equal birth dates appear in numeric tag order.
            sqlSt = sqlSt + " ORDER BY a.BirthDate, SUBSTRING(a.HRTagNumber,1,CHARINDEX(',', a.HRTagNumber) - 1), " +
                            "LEN(CAST(SUBSTRING(a.HRTagNumber,CHARINDEX(',', a.HRTagNumber)+1, LEN(a.HRTagNumber)) AS varchar(50))), " +
                            "'0.' + CAST(SUBSTRING(a.HRTagNumber,CHARINDEX(',', a.HRTagNumber)+1, LEN(a.HRTagNumber)) AS varchar(50))";

            using (SqlCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.Text;
                command.Connection = sqlConnection;
                command.CommandText = sqlSt;
                command.Parameters.AddRange(parameters.ToArray());

                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(command))
                {
                    DataTable dataTable = new DataTable("Tables");
                    dataAdapter.Fill(dataTable);

                    return dataTable;
                }
            }
        }

		

		public static DataTable GetAllBirthDetails(string p_HRTags, string locationId, string p_YearFrom, string p_YearTo, string p_AnimalType)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllBirthDetails",
                                                                      Parameters = { new SqlParameter("@HRTags",p_HRTags),
                                                                                     new SqlParameter("@Owner_ID",SessionObject.OwnerID),
                                                                                     new SqlParameter("@Location_ID", locationId),
                                                                                     new SqlParameter("@YearFrom", p_YearFrom),
                                                                                     new SqlParameter("@YearTo", p_YearTo),
                                                                                     new SqlParameter("@AnimalTypeToSelect", p_AnimalType)
                                                                                     }
            });
            ad.Fill(dt);
            return dt;
        }

		/// <summary>
		/// Uses the session owner and licence type rather than arguments.
		/// </summary>
		public static DataTable GetAllLocationsForOwnerForDropDown()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllLocationsForOwnerForDropDown",
                                                                      Parameters = { new SqlParameter("@Owner_ID",SessionObject.OwnerID),
                                                                                     new SqlParameter("@LicenceTypeID",SessionObject.LicenceTypeID) }});
            ad.Fill(dt);

            return dt;
        }
        #endregion
		
		 /// <summary>
		 /// Stores an absolute variance and a percentage variance against one weighing row.
		 /// </summary>
		 public static int UpdateWeightVariance(string p_Weighing_ID, decimal p_WeightVariance, decimal p_WeightVariancePerc)
        {
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = System.Data.CommandType.StoredProcedure,
                Connection = sqlConnection,
                CommandText = "UpdateWeightVariance",
                Parameters = { new SqlParameter("@Weighing_ID", p_Weighing_ID),
                               new SqlParameter("@WeightVariance", p_WeightVariance),
                               new SqlParameter("@WeightVariancePerc", p_WeightVariancePerc)}
            };

            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads every breeding type, with no filter.
        /// </summary>
        public static DataTable GetAllBreedingTypes()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllBreedingTypes" });
            ad.Fill(dt);
            return dt;
        }

		/// <summary>
		/// Reads the breeding rows of one dam for one owner.
		/// </summary>
		public static DataTable GetBreedingForDam(string p_OwnerID, string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetBreedingForDam",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID), 
                                                                                     new SqlParameter("@Animal_ID", p_AnimalID) } });
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads the breeding seasons of one dam for one owner.
        /// </summary>
        public static DataTable GetBreedingSeasonsForDam(string p_OwnerID, string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetBreedingSeasonsForDam",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID), 
                                                                                     new SqlParameter("@Animal_ID", p_AnimalID) } });
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads one owner's breeding locations. IsSireInBreedingGroup and IsDamInBreedingGroup use
        /// only whether this returns any rows.
        /// </summary>
        public static DataTable GetAllBreedingLocations(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllBreedingLocations",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID)}});
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Creates a breeding record. The breeding key, location, breeding type and breeding-days
        /// count are sent on every call. The animal, dam, sire and insemination keys are sent only
        /// when non-empty, and each date only when its date part differs from that of
        /// DateTime.MinValue. AddAllDamsToBreedingGroup calls it with only the animal, location,
        /// type "1", season start and animal start set.
        /// </summary>
        public static int InsertBreeding(string p_BreedingID, string p_AnimalID, string p_DamID, string p_SireID, string p_InsaminationID, string locationId, string p_BreedingTypeID,
                                                        DateTime p_BreedingDate, DateTime p_SeasonStartDate, DateTime p_SeasonEndDate, int p_BreedingDays,
                                                        DateTime p_AnimalStartDate, DateTime p_AnimalEndDate)
        {
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "InsertBreeding";
            oSqlCmd.Parameters.Add(new SqlParameter("@Breeding_ID", p_BreedingID));
            if (!string.IsNullOrEmpty(p_AnimalID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Animal_ID", p_AnimalID));
            }
            if (!string.IsNullOrEmpty(p_DamID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Dam_ID", p_DamID));
            }
            if (!string.IsNullOrEmpty(p_SireID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Sire_ID", p_SireID));
            }
            if (!string.IsNullOrEmpty(p_InsaminationID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@InsaminationID", p_InsaminationID));
            }
            oSqlCmd.Parameters.Add(new SqlParameter("@Location_ID", locationId));

            oSqlCmd.Parameters.Add(new SqlParameter("@BreedingType_ID", p_BreedingTypeID));

            // if value is Minvalue of Datetime dont add it to parameters
            if(p_BreedingDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                // An inferred DateTime parameter uses SQL Server's datetime range, which starts in
                // 1753, so year 1 would raise an overflow rather than store a missing date.
                oSqlCmd.Parameters.Add(new SqlParameter("@BreedingDate", p_BreedingDate));
            }
            if(p_SeasonStartDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@SeasonStartDate", p_SeasonStartDate));
            }
            if(p_SeasonEndDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@SeasonEndDate", p_SeasonEndDate));
            }
            // Sent even when 0, which is the value AddAllDamsToBreedingGroup passes.
            oSqlCmd.Parameters.Add(new SqlParameter("@BreedingDays", p_BreedingDays));
            if(p_AnimalStartDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AnimalStartDate", p_AnimalStartDate));
            }
            if(p_AnimalEndDate.Date.CompareTo(DateTime.MinValue.Date) != 0)
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AnimalEndDate", p_AnimalEndDate));
            }

            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Closes a season for an animal at a location by setting its end date. The date is sent on
        /// every call; DateTime.MinValue is not filtered out here as it is in InsertBreeding.
        /// </summary>
        public static int UpdateBreedingSeasonEndDate(string p_AnimalID, DateTime p_SeasonEndDate, string locationId)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "UpdateBreedingSeasonEndDate",
                                                    Parameters = { new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@SeasonEndDate", p_SeasonEndDate),
                                                                   new SqlParameter("@Location_ID", locationId) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Counts the animals in the paddock whose AnimalGender, trimmed, is exactly "Male". The
        /// comparison is case-sensitive, and a DBNull gender reads as an empty string and is not
        /// counted. Uses the shared AnimalControl with the default animal group from Settings.
        /// </summary>
        public static int GetSireCountInGroup(string p_OwnerID, string locationId)
        {
            DataTable dt = null;
            int count = 0;
            dt = _animalControl.GetAnimalsInPaddock(p_OwnerID, locationId, Settings.Default.DefaultAnimalsID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["AnimalGender"] != null && dt.Rows[i]["AnimalGender"].ToString().Trim().Equals("Male"))
                {
                    count = count + 1;
                }
            }

            return count;
        }

        /// <summary>
        /// Same count as GetSireCountInGroup, with "Female" as the test value.
        /// </summary>
        public static int GetDamCountInGroup(string p_OwnerID, string locationId)
        {
            DataTable dt = null;
            int count = 0;
            dt = _animalControl.GetAnimalsInPaddock(p_OwnerID, locationId, Settings.Default.DefaultAnimalsID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["AnimalGender"] != null && dt.Rows[i]["AnimalGender"].ToString().Trim().Equals("Female"))
                {
                    count = count + 1;
                }
            }

            return count;
        }

        /// <summary>
        /// Returns false when the owner has no breeding locations. Otherwise the answer comes from
        /// the animal's own row from GetAnimalByAnimalID: true when its trimmed AnimalGender is
        /// exactly "Male". When breeding rows exist, that animal lookup must return a row, or
        /// Rows[0] throws.
        /// </summary>
        public static bool IsSireInBreedingGroup(string p_OwnerID, string p_AnimalID, string locationId)
        {
            DataTable dtSires = null;
            DataTable dtSire = null;
            bool retValue = false;

            dtSires = GetAllBreedingLocations(p_OwnerID);
            dtSire = GetAnimalByAnimalID(p_AnimalID);
            if (dtSires != null && dtSires.Rows.Count > 0)
            {
                for (int i = 0; i < dtSires.Rows.Count; i++)
                {
                    if (dtSire.Rows[0]["AnimalGender"].ToString().Trim().Equals("Male"))
                    {
                        retValue = true;
                        break;
                    }
                }
            }
            else
            {
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Same shape as IsSireInBreedingGroup, with "Female" as the test.
        /// </summary>
        public static bool IsDamInBreedingGroup(string p_OwnerID, string p_AnimalID, string locationId)
        {
            DataTable dtDams = null;
            DataTable dtDam = null;
            bool retValue = false;

            dtDams = GetAllBreedingLocations(p_OwnerID);
            dtDam = GetAnimalByAnimalID(p_AnimalID);
            if (dtDams != null && dtDams.Rows.Count > 0)
            {
                for (int i = 0; i < dtDams.Rows.Count; i++)
                {
                    if (dtDam.Rows[0]["AnimalGender"].ToString().Trim().Equals("Female"))
                    {
                        retValue = true;
                        break;
                    }
                }
            }
            else
            {
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Runs UpdateAnimalBreedingDays for one owner and returns its affected-row count.
        /// </summary>
        public static int UpdateAnimalBreedingDays(string p_OwnerID)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "UpdateAnimalBreedingDays",
                                                    Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        public static DataTable GetBreedingByLocation(string locationId)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetBreedingByLocation",
                                                                      Parameters = { new SqlParameter("@Location_ID", locationId) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads breeding season history for one owner and group between two dates, optionally
        /// narrowed to one animal type.
        /// </summary>
        public static DataTable GetBreedingSeasonHistory(string p_OwnerID, DateTime p_FromDate, DateTime p_ToDate, string p_AnimalGroupID, string p_AnimalType)
        {
            DataTable dt = new DataTable();
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "GetBreedingSeasonHistory";
            oSqlCmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            oSqlCmd.Parameters.Add(new SqlParameter("@StartDate", p_FromDate));
            oSqlCmd.Parameters.Add(new SqlParameter("@EndDate", p_ToDate));
            oSqlCmd.Parameters.Add(new SqlParameter("@AnimalGroup_ID", p_AnimalGroupID));

            // The exact text "- All -" sends SQL NULL for the type; its casing differs from the "-
            // ALL -" checked in GetAllChildren. p_AnimalType must not be null, because Trim is
            // called on it.
            if(p_AnimalType.Trim().Equals("- All -"))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AnimalType", DBNull.Value));
            }
            else
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@AnimalType", p_AnimalType));
            }

            SqlDataAdapter ad = new SqlDataAdapter(oSqlCmd);
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Adds a breeding row for each animal in the paddock that has reached the minimum age for
        /// its type. The season start is taken from the location's open season when one exists,
        /// otherwise from the session dispatch date. Returns how many rows were examined.
        /// </summary>
        public static int AddAllDamsToBreedingGroup(string p_OwnerID, string locationId)
        {
            DataTable dt = null;
            int count = 0;
            // Animals come from the shared AnimalControl for the default group in Settings. Each
            // row must provide BirthDate, AnimalType and Animal_ID.
            dt = _animalControl.GetAnimalsInPaddock(p_OwnerID, locationId, Settings.Default.DefaultAnimalsID);
			int numMonths = 0;
			if (SessionObject.currentAnimalDispatchDate.Date.CompareTo(DateTime.Now.Date) < 0)
			{
				numMonths = DateTime.Now.Subtract(SessionObject.currentAnimalDispatchDate).Days;
			}
			else
			{
				numMonths = SessionObject.currentAnimalDispatchDate.Subtract(DateTime.Now).Days;
			}
			
			if (numMonths == 0)
			{
				numMonths = 1;
			}
			
			int subM = 0;
			bool legalAge = false;
			DateTime dtBeirthDate = DateTime.MinValue;
			DateTime dtCheck = DateTime.MinValue;
			// Fallback season start, used when the location has no open season row.
			DateTime currentStartDate = SessionObject.currentAnimalDispatchDate;
			using (DataTable dtEntry = new DataTable("Breeding"))
			{
				// An open season is a Breeding row at this location with a start date and no end
				// date. A null location becomes an empty string so @Location_ID is still sent.
				SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.Text, Connection = sqlConnection,
				                                                          CommandText = "SELECT TOP 1 SeasonStartDate FROM dbo.Breeding " + 
				                                                                        "WHERE Location_ID = @Location_ID AND SeasonEndDate IS NULL AND SeasonStartDate IS NOT NULL",
				                                                          Parameters = { new SqlParameter("@Location_ID", (object)locationId ?? string.Empty) } });
				ad.Fill(dtEntry);
				if(dtEntry.Rows.Count > 0)
				{
					// The value round-trips through its text form with the current culture.
					currentStartDate = DateTime.Parse(dtEntry.Rows[0][0].ToString());
				}
			}
			
            for (int i = 0; i < dt.Rows.Count; i++)
            {
				legalAge = false;
				// BirthDate is required: DBNull reads as an empty string, and DateTime.Parse then
				// throws FormatException, which ends the loop.
				dtBeirthDate = DateTime.Parse(dt.Rows[i]["BirthDate"].ToString());
				// Age offsets in months: any type containing "Cattle" uses 9, exactly "Sheep" or
				// "Goats" uses 6, and exactly "Pigs" uses 3. All these tests are case-sensitive.
				if(dt.Rows[i]["AnimalType"].ToString().Trim().IndexOf("Cattle") > -1)
				{
					subM = -9;
				}
				else if(dt.Rows[i]["AnimalType"].ToString().Trim().Equals("Sheep") || dt.Rows[i]["AnimalType"].ToString().Trim().Equals("Goats"))
				{
					subM = -6;
				}
				else if(dt.Rows[i]["AnimalType"].ToString().Trim().Equals("Pigs"))
				{
					subM = -3;
				}
				
				// The cutoff is today minus the offset, taken at midnight.
				dtCheck = DateTime.Now;
				dtCheck = dtCheck.AddMonths(subM);
				dtCheck = dtCheck.Date;
				
				// legalAge is set when the birth date falls after the cutoff, that is, when the
				// animal is younger than the offset. Example for sheep: an animal born four months
				// ago is after the six-month cutoff, so legalAge is true and no row is added; one
				// born eight months ago leaves it false and gets a row.
				if(dtCheck.CompareTo(dtBeirthDate.Date) < 0)
				{
					legalAge = true;
				}
				
				if(!legalAge)
				{
	                // Inserts only for animals at least as old as the cutoff. It sends a new GUID
	                // key, breeding type "1", the season start found above and the session
	                // dispatch date as the animal start, and leaves out dam, sire, insemination
	                // and the other dates.
	                InsertBreeding(Guid.NewGuid().ToString(), dt.Rows[i]["Animal_ID"].ToString(), string.Empty, string.Empty, string.Empty, 
									locationId, "1", DateTime.MinValue, 
					                currentStartDate, DateTime.MinValue, 0, SessionObject.currentAnimalDispatchDate, DateTime.MinValue);
				}
                // Incremented for every row, whether inserted or skipped, so the return equals the
                // number of animals read.
                count = count + 1;
            }

            return count;
        }

         /// <summary>
         /// Reads candidate sires for one dam of one owner.
         /// </summary>
         public static DataTable GetPossibleSiresForDam(string p_OwnerID, string p_DamID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetPossibleSiresForDam",
                                                                      Parameters = {new SqlParameter("@Owner_ID", p_OwnerID),
                                                                                    new SqlParameter("@Dam_ID", p_DamID)}});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Source rows for SetPregnancyAndBirthPercentages; each row needs Animal_ID,
        /// BreedingCount, PregnancyCount and BirthCount.
        /// </summary>
        public static DataTable GetInfoForPregnancyAndBirthPercentages(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetInfoForPregnancyAndBirthPercentages",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Writes both percentages for one animal as decimal parameters.
        /// </summary>
        public static int UpdatePregnancyAndBirthPercentages(string p_AnimalID, decimal p_PregnancyPercentage, decimal p_BirthPercentage)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "UpdatePregnancyAndBirthPercentages",
                                                    Parameters = { new SqlParameter("@Animal_ID", p_AnimalID),
                                                                   new SqlParameter("@PregnancyPercentage", p_PregnancyPercentage),
                                                                   new SqlParameter("@BirthPercentage", p_BirthPercentage) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Recomputes each animal's pregnancy and birth percentages from the counts returned for
        /// the owner and writes them back one row at a time.
        /// </summary>
        public static void SetPregnancyAndBirthPercentages(string p_OwnerID)
        {
            decimal breedingCount = 0;
            decimal pregancyCount = 0;
            decimal birthingCount = 0;
            decimal pregancyPerc = 0;
            decimal birthPerc = 0;
            DataTable dt = null;
            dt = GetInfoForPregnancyAndBirthPercentages(p_OwnerID);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Counts are parsed with the current culture. A DBNull count reads as empty
                    // and throws FormatException, which stops the remaining rows.
                    breedingCount = decimal.Parse(dt.Rows[i]["BreedingCount"].ToString());
                    pregancyCount = decimal.Parse(dt.Rows[i]["PregnancyCount"].ToString());
                    birthingCount = decimal.Parse(dt.Rows[i]["BirthCount"].ToString());

                    // A breeding count of zero skips the division, which would otherwise throw, and
                    // stores zero percentages.
                    if (breedingCount != decimal.Zero)
                    {
                        // Example: 4 breedings, 3 pregnancies and 2 births give 75.00 and 50.00; 1
                        // pregnancy in 6 breedings gives 16.666..., rounded to 16.67.
                        // decimal.Round uses banker's rounding at exact midpoints.
                        pregancyPerc = decimal.Round(decimal.Divide(decimal.Multiply(pregancyCount, 100), breedingCount), 2);
                        birthPerc = decimal.Round(decimal.Divide(decimal.Multiply(birthingCount, 100), breedingCount), 2);
                    }
                    else
                    {
                        pregancyPerc = 0;
                        birthPerc = 0;
                    }

                    UpdatePregnancyAndBirthPercentages(dt.Rows[i]["Animal_ID"].ToString(), pregancyPerc, birthPerc);
                }
            }
        }

       /// <summary>
       /// Creates a calendar entry. The key, owner, reminder and date are sent on every call;
       /// comments, treatment type, medicine, consultant and consultant CC are sent only when
       /// non-empty.
       /// </summary>
       public static int InsertCalendar(string calendarId, string ownerId, string calendarReminderId, DateTime calendarDate, string comments, string treatmentTypeId, string medicine, string consultantId, string consultantCC)
        {
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "InsertCalendar";
            oSqlCmd.Parameters.Add(new SqlParameter("@Calendar_ID", calendarId));
            oSqlCmd.Parameters.Add(new SqlParameter("@Owner_ID", ownerId));
            oSqlCmd.Parameters.Add(new SqlParameter("@CalendarReminder_ID", calendarReminderId));
            oSqlCmd.Parameters.Add(new SqlParameter("@CalendarDate", calendarDate));
            if (!string.IsNullOrEmpty(comments))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Comments", comments));
            }
            if (!string.IsNullOrEmpty(treatmentTypeId))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@TreatmentType_ID", treatmentTypeId));
            }
            if (!string.IsNullOrEmpty(medicine))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Medicine", medicine));
            }
            if (!string.IsNullOrEmpty(consultantId))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Consultant_ID", consultantId));
            }
            if (!string.IsNullOrEmpty(consultantCC))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@ConsultantCC", consultantCC));
            }

            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Links a calendar entry to an animal or a location; each of those two is omitted when
        /// empty.
        /// </summary>
        public static int InsertCalendarAnimals(string calendarAnimalsId, string calendarId, string animalId, string locationId)
        {
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "InsertCalendarAnimals";
            oSqlCmd.Parameters.Add(new SqlParameter("@CalendarAnimals_ID", calendarAnimalsId));
            oSqlCmd.Parameters.Add(new SqlParameter("@Calendar_ID", calendarId));
            if (!string.IsNullOrEmpty(animalId))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Animal_ID", animalId));
            }
            if (!string.IsNullOrEmpty(locationId))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Location_ID", locationId));
            }

            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads every calendar reminder type, with no filter.
        /// </summary>
        public static DataTable GetAllCalendarReminders()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllCalendarReminders" });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads all of one owner's calendar events.
        /// </summary>
        public static DataTable GetAllCalendarEventsByOwner(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllCalendarEventsByOwner",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads one owner's calendar events between two DateTime bounds, passed as given.
        /// </summary>
        public static DataTable GetAllCalendarEventsByDateRange(string p_OwnerID, DateTime p_StartDate, DateTime p_EndDate)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllCalendarEventsByDateRange",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID), 
                                                                                     new SqlParameter("@StartDate", p_StartDate),
                                                                                     new SqlParameter("@EndDate", p_EndDate)  } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Turns the given date into a whole-day window from 00:00:00 to 23:59:59 of the same
        /// calendar day; the time of day passed in is ignored.
        /// </summary>
        public static DataTable GetCalendarEventByDate(string p_OwnerID, DateTime p_CalendarDate)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = System.Data.CommandType.StoredProcedure,
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetCalendarEventByDate",
                                                                      Parameters =  {new SqlParameter("@Owner_ID", p_OwnerID), 
                                                                                     new SqlParameter("@CalendarDateStart", new DateTime(p_CalendarDate.Year, p_CalendarDate.Month, p_CalendarDate.Day, 0,0,0)),
                                                                                     new SqlParameter("@CalendarDateEnd", new DateTime(p_CalendarDate.Year, p_CalendarDate.Month, p_CalendarDate.Day, 23,59,59))}
            });
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads the animals linked to one calendar entry.
        /// </summary>
        public static DataTable GetAllCalendarAnimalsByCalendarID(string p_CalendarID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetAllCalendarAnimalsByCalendarID",
                                                                      Parameters = { new SqlParameter("@Calendar_ID", p_CalendarID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Runs UpdateCalendarInactive for one calendar key.
        /// </summary>
        public static int UpdateCalendarInactive(string p_CalendarID)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "UpdateCalendarInactive",
                                                    Parameters = { new SqlParameter("@Calendar_ID", p_CalendarID) } };
            return oSqlCmd.ExecuteNonQuery();
        }




		
        /// <summary>
        /// Opens a TCP connection to a fixed public web host on port 80 and closes it at once. It
        /// returns true on success. When the host cannot be resolved or reached, the TcpClient
        /// constructor throws SocketException, which propagates to the caller instead of producing
        /// false.
        /// </summary>
        public static bool IsConnectedToInternet()
        {           
            TcpClient tcpClient = new TcpClient("www.google.com", 80);
            tcpClient.Close();
            return true;
        }

        /// <summary>
        /// Inserts a new first row into the table it receives and returns that same table. The
        /// first two columns receive empty strings, so they must accept a string value, and any
        /// further columns keep their defaults. A table with fewer than two columns makes the
        /// ItemArray assignment throw ArgumentException.
        /// </summary>
        public static DataTable AddBlankRowForDropDown(DataTable p_DT)
        {
            DataRow r = p_DT.NewRow();
            r.ItemArray = new object[] { string.Empty, string.Empty };
            
			// InsertAt with index 0 places the blank row before all existing rows, so lists bound
			// to the table show it first.
			p_DT.Rows.InsertAt(r, 0);

            return p_DT;
        }

        /// <summary>
        /// Reads a weight summary for one location and licence type against a required weight, sent
        /// as a decimal.
        /// </summary>
        public static DataTable GetGroupWeightSummary(string locationID, string licenceTypeID, decimal requiredWeight)
		{
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                                      Connection = sqlConnection, 
                                                                      CommandText = "GetGroupWeightSummary",
                                                                      Parameters = { new SqlParameter("@Location_ID", locationID),
                                                                                     new SqlParameter("@LicenceTypeID", licenceTypeID),
                                                                                     new SqlParameter("@RequiredWeight", requiredWeight)}});
            ad.Fill(dt);

            return dt;
        }
		
		/// <summary>
		/// Reads every policy supplier, with no filter.
		/// </summary>
		public static DataTable GetAllPolicySuppliers()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllPolicySuppliers"});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads every labour cost row, with no filter.
        /// </summary>
        public static DataTable GetAllLabourCosts()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllLabourCosts"});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Adds a labour cost under a new GUID key created here; the cost itself is sent as text.
        /// </summary>
        public static int InsertLabourCost(string p_LabourCost, bool p_IsActive)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertLabourCost",
                                                    Parameters = { new SqlParameter("@LabourCost_ID", Guid.NewGuid().ToString()),
                                                                   new SqlParameter("@LabourCost", p_LabourCost),
                                                                   new SqlParameter("@IsActive", p_IsActive) } };
            return oSqlCmd.ExecuteNonQuery();
        }
		
		/// <summary>
		/// Adds a weight range for an owner under a new GUID key. Nothing here checks that
		/// WeightFrom is below WeightTo.
		/// </summary>
		public static int InsertWeightGroup(decimal p_WeightFrom, decimal p_WeightTo, string p_OwnerID)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "InsertWeightGroup",
                                                    Parameters = { new SqlParameter("@WeightGroup_ID", Guid.NewGuid().ToString()),
                                                                   new SqlParameter("@WeightFrom", p_WeightFrom),
                                                                   new SqlParameter("@WeightTo", p_WeightTo),
                                                                   new SqlParameter("@Owner_ID", p_OwnerID) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes one weight group by its key.
        /// </summary>
        public static int DeleteWeightGroup(string p_WeightGroupID)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "DeleteWeightGroup",
                                                    Parameters = { new SqlParameter("@WeightGroup_ID", p_WeightGroupID) } };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads every weight group across owners; GetAllWeightGroupsForOwner below narrows by
        /// owner.
        /// </summary>
        public static DataTable GetAllWeightGroups()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllWeightGroups"});
            ad.Fill(dt);
            return dt;
        }
		
		public static DataTable GetAllWeightGroupsForOwner(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllWeightGroupsForOwner",
                                                                    Parameters = {new SqlParameter("@Owner_ID", p_OwnerID)}});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads every financial institution, with no filter.
        /// </summary>
        public static DataTable GetAllFinancialInstitutions()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllFinancialInstitutions"});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads the backup records of one owner.
        /// </summary>
        public static DataTable GetAllBackupsForOwner(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllBackupsForOwner",
                                                                    Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) }});
            ad.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Records a backup with a caller-supplied key, number and update time.
        /// </summary>
        public static int InsertBackupsForOwner(string p_BackupID, string p_OwnerID, int p_BackupNumber, DateTime p_UpdateDate)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "InsertBackupsForOwner",
                                                    Parameters = { new SqlParameter("@Backup_ID", p_BackupID),
                                                                   new SqlParameter("@Owner_ID", p_OwnerID),
                                                                   new SqlParameter("@BackupNumber", p_BackupNumber),
                                                                   new SqlParameter("@UpdateDate", p_UpdateDate)} };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the consultants linked to one owner.
        /// </summary>
        public static DataTable GetAllConsultantsForOwner(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(){CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllConsultantsForOwner",
                                                                    Parameters = {new SqlParameter("@Owner_ID", p_OwnerID)}});
            ad.Fill(dt);
            return dt;
        }

        public static int InsertConsultant(string p_ConsultantID, string p_OwnerID, string p_AdminID, string p_VetID, string p_VetPractise, string p_Description, string p_Addr1,
                                                            string p_Addr2, string p_Addr3, string p_City, string p_AreaCode, string p_CountryID,
                                                            string p_ProvinceID, string p_VetDistrictID,
                                                            string p_IDNo, string p_PhoneWork, string p_Fax, string p_PhoneHome, string p_Mobile, string p_Email)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection,
                                                    CommandText = "InsertConsultant",
                                                    Parameters =  {  new SqlParameter("@Consultant_ID", p_ConsultantID),
                                                                     new SqlParameter("@Owner_ID", p_OwnerID),
                                                                     new SqlParameter("@Admin_ID", p_AdminID),
                                                                     new SqlParameter("@VetID", p_VetID),
                                                                     new SqlParameter("@VetPractise", p_VetPractise),
                                                                     new SqlParameter("@Description", p_Description),
                                                                     new SqlParameter("@Address1", p_Addr1),
                                                                     new SqlParameter("@Address2", p_Addr2),
                                                                     new SqlParameter("@Address3", p_Addr3),
                                                                     new SqlParameter("@City", p_City),
                                                                     new SqlParameter("@AreaCode", p_AreaCode),
                                                                     new SqlParameter("@Country", p_CountryID),
                                                                     new SqlParameter("@Province", p_ProvinceID),
                                                                     new SqlParameter("@VetDistrict", p_VetDistrictID),
                                                                     new SqlParameter("@IDNo", p_IDNo),
                                                                     new SqlParameter("@PhoneWork", p_PhoneWork),
                                                                     new SqlParameter("@Fax", p_Fax),
                                                                     new SqlParameter("@PhoneHome", p_PhoneHome),
                                                                     new SqlParameter("@PhoneMobile", p_Mobile),
                                                                     new SqlParameter("@Email", p_Email)}};

            return oSqlCmd.ExecuteNonQuery();
        }

        public static int UpdateConsultant(string p_ConsultantID, string p_AdminID, string p_VetID, string p_VetPractise, string p_Description, string p_Addr1,         
                                                                string p_Addr2, string p_Addr3, string p_City, string p_AreaCode, string p_CountryID,
                                                                string p_ProvinceID, string p_VetDistrictID,
                                                                string p_IDNo, string p_PhoneWork, string p_Fax, string p_PhoneHome, string p_Mobile, string p_Email)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "UpdateConsultant",
                                                    Parameters =  { new SqlParameter("@Consultant_ID", p_ConsultantID),
                                                                    new SqlParameter("@Admin_ID", p_AdminID),
                                                                    new SqlParameter("@VetID", p_VetID),
                                                                    new SqlParameter("@VetPractise", p_VetPractise),
                                                                    new SqlParameter("@Description", p_Description),
                                                                    new SqlParameter("@Address1", p_Addr1),
                                                                    new SqlParameter("@Address2", p_Addr2),
                                                                    new SqlParameter("@Address3", p_Addr3),
                                                                    new SqlParameter("@City", p_City),
                                                                    new SqlParameter("@AreaCode", p_AreaCode),
                                                                    new SqlParameter("@Country", p_CountryID),
                                                                    new SqlParameter("@Province", p_ProvinceID),
                                                                    new SqlParameter("@VetDistrict", p_VetDistrictID),
                                                                    new SqlParameter("@IDNo", p_IDNo),
                                                                    new SqlParameter("@PhoneWork", p_PhoneWork),
                                                                    new SqlParameter("@Fax", p_Fax),
                                                                    new SqlParameter("@PhoneHome", p_PhoneHome),
                                                                    new SqlParameter("@PhoneMobile", p_Mobile),
                                                                    new SqlParameter("@Email", p_Email)}};

            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads one consultant by key.
        /// </summary>
        public static DataTable GetConsultant(string p_ConsultantID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetConsultant",
                                                                      Parameters = { new SqlParameter("@Consultant_ID", p_ConsultantID) } });
            ad.Fill(dt);

            return dt;
        }


        /// <summary>
        /// Records a microchip placement for an animal with manufacturer, date and consultant. The
        /// placement date must lie inside SQL Server's datetime range.
        /// </summary>
        public static int InsertAnimalMicrochips(string p_MicrochipID, string p_AnimalID, string p_Microchip, string p_Manufacturer,
                                                                    DateTime p_PlacementDate, string p_ConsultantID)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertAnimalMicrochips",
                                                    Parameters =  {  new SqlParameter("@Microchip_ID", p_MicrochipID),
                                                                     new SqlParameter("@Animal_ID", p_AnimalID),
                                                                     new SqlParameter("@Microchip", p_Microchip),
                                                                     new SqlParameter("@Manufacturer", p_Manufacturer),
                                                                     new SqlParameter("@PlacementDate", p_PlacementDate),
                                                                     new SqlParameter("@Consultant_ID", p_ConsultantID)}};

            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the microchips recorded for one animal.
        /// </summary>
        public static DataTable GetMicrochipsForAnimal(string p_AnimalID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetMicrochipsForAnimal",
                                                                      Parameters = { new SqlParameter("@Animal_ID", p_AnimalID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads regional settings for the session owner, not for an argument.
        /// </summary>
        public static DataTable GetRegionalSettings()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetRegionalSettings",
                                                                      Parameters = { new SqlParameter("@Owner_ID", SessionObject.OwnerID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Reads every currency symbol, with no filter.
        /// </summary>
        public static DataTable GetAllCurrencySymbols()
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetAllCurrencySymbols"});
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Creates a regional setting row for the session owner under a new GUID key. An empty
        /// currency or weight format, and a zero VAT, are sent as SQL NULL rather than omitted.
        /// </summary>
        public static int InsertRegionalSetting(string p_CurrencyID, string p_WeightFormat, decimal p_Vat)
        {
            SqlCommand oSqlCmd = new SqlCommand();
            oSqlCmd.CommandType = CommandType.StoredProcedure;
            oSqlCmd.Connection = sqlConnection;
            oSqlCmd.CommandText = "InsertRegionalSetting";
            oSqlCmd.Parameters.Add(new SqlParameter("@Region_ID", Guid.NewGuid().ToString()));
            oSqlCmd.Parameters.Add(new SqlParameter("@Owner_ID", SessionObject.OwnerID));
            if (!string.IsNullOrEmpty(p_CurrencyID))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Currency_ID", p_CurrencyID));
            }
            else
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Currency_ID", DBNull.Value));
            }
            if (!string.IsNullOrEmpty(p_WeightFormat))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Weight", p_WeightFormat));
            }
            else
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@Weight", DBNull.Value));
            }
            // VAT counts as zero when its text is exactly "0" or "0.00". The text keeps the
            // decimal's scale, so 0m and 0.00m become NULL, while 15 is sent as 15.
            if (!p_Vat.ToString().Trim().Equals( "0.00") && !p_Vat.ToString().Trim().Equals("0"))
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@VAT", p_Vat));
            }
            else
            {
                oSqlCmd.Parameters.Add(new SqlParameter("@VAT", DBNull.Value));
            }

            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates an owner setting holding the required weight, under a new GUID key.
        /// </summary>
        public static int InsertOwnerSettings(string p_OwnerID, decimal p_RequiredWeight)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "InsertOwnerSettings",
                                                    Parameters = { new SqlParameter("@OwnerSetting_ID", Guid.NewGuid().ToString()),
                                                                   new SqlParameter("@Owner_ID",p_OwnerID),
                                                                   new SqlParameter("@RequiredWeight", p_RequiredWeight)}
                                                  };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Changes the required weight of an existing owner setting, identified by its own key.
        /// </summary>
        public static int UpdateOwnerSettings(string p_OwnerSettingID, decimal p_RequiredWeight)
        {
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "UpdateOwnerSettings",
                                                    Parameters = {  new SqlParameter("@OwnerSetting_ID", p_OwnerSettingID),
                                                                    new SqlParameter("@RequiredWeight", p_RequiredWeight)}
                                                  };
            return oSqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the setting row of one owner.
        /// </summary>
        public static DataTable GetOwnerSetting(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = sqlConnection, CommandText = "GetOwnerSetting",
                                                                      Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) } });
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Runs UpdateAnimalsWithZeroWeight for one owner and discards the affected-row count.
        /// </summary>
        public static void UpdateAnimalsWithZeroWeight(string p_OwnerID)
        {
            DataTable dt = new DataTable();
            SqlCommand oSqlCmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, 
                                                    Connection = sqlConnection, 
                                                    CommandText = "UpdateAnimalsWithZeroWeight",
                                                    Parameters = { new SqlParameter("@Owner_ID", p_OwnerID) }
                                                  };
            oSqlCmd.ExecuteNonQuery();
        }
    }
}
