/*
 * Builds the upload package for one owner, then flags uploaded rows as sent. CreateReplicationFile
 * fills one DataTable per kind of record, mostly through stored procedures that take the owner ID
 * and run on the shared DbObject.sqlConnection. It names each table so the receiving side can tell
 * them apart. Several queries also take the date from GetLastUpdateDate, which each call reads
 * afresh for the session owner. The Mark...AsSynchronised methods run after packaging and set
 * Replicated to 1, either on every unflagged row of the session owner or on the rows whose IDs
 * appear in an uploaded table.
 */
namespace PelbeRo.Common.Repos
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    public static class UploadRepo
    {
        
        /// <summary>
        /// Takes the first row of GetLastCentralUpdate for the session owner, not for any owner
        /// passed elsewhere. It falls back to a fixed early date when there is no row or its
        /// UpdateDate is null, so a first upload includes everything dated after that fallback.
        /// </summary>
        public static DateTime GetLastUpdateDate()
        {
            DataTable dt = DbObject.GetLastCentralUpdate(SessionObject.OwnerID);
            //Start from a very old date
            DateTime dtStart = new DateTime(2007, 3, 9);

            // Both checks are needed: an empty table has no row 0, and casting DBNull.Value to
            // DateTime would throw.
            if (dt.Rows.Count > 0)
				if (dt.Rows[0]["UpdateDate"] != DBNull.Value)
					dtStart = (DateTime)dt.Rows[0]["UpdateDate"];
			return dtStart;
		}

        /// <summary>
        /// Adds the tables in a fixed order, each under its own name. DataSet.Tables.Add throws if
        /// two tables share a name, so any new table needs a distinct TableName. The given owner ID
        /// goes to the queries, while the date filter always comes from the session owner through
        /// GetLastUpdateDate.
        /// </summary>
        public static DataSet CreateReplicationFile(string p_OwnerID)
        {
			DataSet ds = new DataSet();

            // Animal
            DataTable dt = GetAllAnimalsForUpload(p_OwnerID);
            ds.Tables.Add(dt);

            //Animal Brand Mark
            DateTime lastUpdateDate = GetLastUpdateDate();

            // Brand marks are the one table queried inline instead of through a stored procedure.
            // ISNULL treats a mark with no UpdateDate as updated now, so such a mark is sent in
            // every package.
            SqlCommand brandMarkCmd = new SqlCommand("SELECT b.* FROM dbo.AnimalBrandMarks b INNER JOIN Animal a ON b.Animal_ID = a.Animal_ID " +
                "WHERE a.Owner_ID = @Owner_ID AND ISNULL(b.UpdateDate, GETDATE()) >= @LastUpdateDate ", DbObject.sqlConnection);
            // A null owner ID becomes DBNull.Value so the parameter carries SQL NULL. Under
            // default ANSI_NULLS, a.Owner_ID = NULL matches no row, so the table then comes back
            // empty.
            brandMarkCmd.Parameters.Add(new SqlParameter("@Owner_ID", (object)p_OwnerID ?? DBNull.Value));
            // Only the day part of the last update is used, which widens the window to the start
            // of that day. For example, a last update at 14:30 includes marks changed from 00:00
            // that day.
            brandMarkCmd.Parameters.Add(new SqlParameter("@LastUpdateDate", lastUpdateDate.Date));
            dt = new DataTable();
            SqlDataAdapter brandMarkAdapter = new SqlDataAdapter(brandMarkCmd);
            brandMarkAdapter.Fill(dt);
            // Named after the source table so the receiver can match it with the other tables.
            dt.TableName = "AnimalBrandMarks";

            ds.Tables.Add(dt);

			dt = GetAllAnimalDiseaseHistoryForUpload(p_OwnerID);
			ds.Tables.Add(dt);

            // Animal Treatment
            dt = GetAllAnimalTreatmentsForUpload(p_OwnerID);
            ds.Tables.Add(dt);

            // Backup
            dt = DbObject.GetAllBackupsForOwner(p_OwnerID);
            // This table comes from DbObject with no date filter applied here. It is renamed so it
            // has a distinct name in the package.
            dt.TableName = "Backups";
			ds.Tables.Add(dt);

			// Birth
            dt = GetAllBirthForUpload(p_OwnerID);
            ds.Tables.Add(dt);

            // Breeding
            dt = GetAllBreedingForUpload(p_OwnerID);
            ds.Tables.Add(dt);
            
            // Calender
            dt = GetAllCalendarForUpload(p_OwnerID);
            ds.Tables.Add(dt);

            // CalendarAnimals
            dt = GetAllCalendarAnimalsForUpload(p_OwnerID);
            ds.Tables.Add(dt);

            // Consultants
            dt = GetAllConsultantsForUpload(p_OwnerID);
            ds.Tables.Add(dt);

           // DispatchHistory
            dt = GetAllDispatchHistoryForUpload(p_OwnerID);
            ds.Tables.Add(dt);

            // DispatchHistoryMsg
            dt = GetAllDispatchHistoryMessage(p_OwnerID);
            ds.Tables.Add(dt);

            // Locations
            dt = GetAllLocationsForUpload(p_OwnerID);
            ds.Tables.Add(dt);

			// Owners
			dt = GetAllOwnersForUpload(p_OwnerID);
			ds.Tables.Add(dt);

			// Replacement Tags
			dt = GetAllReplacementTagsForUpload(p_OwnerID);
			ds.Tables.Add(dt);

            // Weighing
            dt = GetAllWeighingForUpload(p_OwnerID);
            ds.Tables.Add(dt);

            return ds;
		}

        /// <summary>
        /// Uses the pattern shared by the stored-procedure readers. Fill opens the shared
        /// connection if it is closed and returns it to that state afterwards. The result is
        /// renamed so it can be found in the package.
        /// </summary>
        public static DataTable GetAllOwnersForUpload(string p_OwnerID)
        {
			//Call the Stored Proc with the parameter
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllOwnersForUpload";
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "Owner";
			return dt;
		}

        /// <summary>
        /// Takes no table: it flags every owner row of the session owner whose Replicated is null
        /// or 0 at the moment it runs. Call it only once the package has been sent. All flags are
        /// written by one SaveChanges.
        /// </summary>
        public static void MarkOwnersAsSynchronised()
        {
            using (var db = new PelbeRoContext())
            {
                var owners = db.Owners.Where(o => o.Owner_ID == SessionObject.OwnerID && (o.Replicated == null || o.Replicated == 0));
                foreach (var owner in owners)
                {
                    owner.Replicated = 1;
                }
                db.SaveChanges();
            }
        }

        public static DataTable GetAllLocationsForUpload(string p_OwnerID)
        {
            //Call the Stored Proc with the parameter
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DbObject.sqlConnection;
            cmd.CommandText = "GetAllLocationsForUpload";
            cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            dt.TableName = "Location";
            return dt;
        }

        /// <summary>
        /// Follows the same rule as MarkOwnersAsSynchronised, keyed on each location's Owner_ID
        /// column.
        /// </summary>
        public static void MarkLocationsAsSynchronised()
        {
            using (var db = new PelbeRoContext())
            {
                var locations = db.Locations.Where(l => l.Owner_ID == SessionObject.OwnerID && (l.Replicated == null || l.Replicated == 0));
                foreach (var location in locations)
                {
                    location.Replicated = 1;
                }
                db.SaveChanges();
            }
        }

        public static DataTable GetAllBirthForUpload(string p_OwnerID)
        {
            //Call the Stored Proc with the parameter
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DbObject.sqlConnection;
            cmd.CommandText = "GetAllBirthForUpload";
            cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            dt.TableName = "Birth";
            return dt;
        }

        /// <summary>
        /// Flags only births whose Birth_ID appears in the uploaded table, with one database lookup
        /// per row. Each row's Birth_ID must be a non-null string or the cast throws. IDs no longer
        /// in the database are skipped.
        /// </summary>
        public static void MarkBirthsAsSynchronised(DataTable dataTable)
        {
            using (var db = new PelbeRoContext())
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var birthID = (string)row["Birth_ID"];

                    var birth = db.Births.FirstOrDefault(b => b.Birth_ID == birthID);
                    if (birth != null)
                    {
                        birth.Replicated = 1;
                    }
                }
                db.SaveChanges();
            }
        }

        public static DataTable GetAllAnimalsForUpload(string p_OwnerID)
        {
            //Call the Stored Proc with the parameter
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DbObject.sqlConnection;
            cmd.CommandText = "GetAllAnimalsForUpload";
            cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            dt.TableName = "Animal";
            return dt;
        }

        /// <summary>
        /// Flags the session owner's unflagged animals that are in the uploaded table; one added or
        /// changed since the package was built stays unflagged for the next package.
        /// </summary>
        public static void MarkAnimalsAsSynchronised(DataTable dataTable)
        {
            // Collects the IDs into a list first so the whole table can be checked in one query
            // instead of one lookup per row.
            var animalIDs = dataTable.Rows.Cast<DataRow>().Select(r => (string)r["Animal_ID"]).ToList();
            using (var db = new PelbeRoContext())
            {
                // The owner filter keeps another owner's rows unflagged even when their IDs appear
                // in the table.
                var animals = db.Animals.Where(a => animalIDs.Contains(a.Animal_ID) && a.Owner_ID == SessionObject.OwnerID && (a.Replicated == null || a.Replicated == 0));
                foreach (var animal in animals)
                {
                    animal.Replicated = 1;
                }
                db.SaveChanges();
            }
        }

        public static DataTable GetAllDispatchHistoryForUpload(string p_OwnerID)
        {
            //Call the Stored Proc with the parameter
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DbObject.sqlConnection;
            cmd.CommandText = "GetAllDispatchHistoryForUpload";
            cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            dt.TableName = "DispatchHistory";
            return dt;
        }

        /// <summary>
        /// Flags dispatch histories by the IDs in the uploaded table, one lookup per row. IDs not
        /// found are skipped, and one SaveChanges writes all flags.
        /// </summary>
        public static void MarkDispatchHistoriesAsSynchronised(DataTable table)
        {
            using (var db = new PelbeRoContext())
            {
                foreach (DataRow row in table.Rows)
                {
                    var dhId = (string)row["DispatchHistory_ID"];
                    var dh = db.DispatchHistories.FirstOrDefault(dh1 => dh1.DispatchHistory_ID == dhId);
                    if (dh != null)
                    {
                        dh.Replicated = 1;
                    }
                }
                db.SaveChanges();
            }
        }

        public static DataTable GetAllDispatchHistoryMessage(string ownerID)
        {
            //Call the Stored Proc with the parameter
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DbObject.sqlConnection;
            cmd.CommandText = "GetAllDispatchHistoryMessage";
            cmd.Parameters.Add(new SqlParameter("@Owner_ID", ownerID));
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            dt.TableName = "DispatchHistoryMessage";
            return dt;
        }

        public static void MarkDispatchHistoryMessagesAsSynchronised()
        {
            using (var db = new PelbeRoContext())
            {
                // Reaches the owner through the Owner navigation property. Like owners and
                // locations, every unflagged message of the session owner is flagged, whether or
                // not it was in the package.
                var dhMsgs = db.DispatchHistoryMessages.Where(d => d.Owner.Owner_ID == SessionObject.OwnerID && 
                    (d.Replicated == null || d.Replicated == 0));
                foreach (var dhMsg in dhMsgs)
                {
                    dhMsg.Replicated = 1;
                }
                db.SaveChanges();
            }
        }

        public static DataTable GetAllAnimalTreatmentsForUpload(string p_OwnerID)
        {
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllAnimalTreatmentsForUpload";
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "AnimalTreatment";
			return dt;
		}

        /// <summary>
        /// Reads Treatment_ID from each row, so the table passed in must be the AnimalTreatment
        /// table from the package or another table with that column.
        /// </summary>
        public static void MarkAnimalTreatmentsAsSynchronised(DataTable dataTable)
        {
            using (var db = new PelbeRoContext())
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var treatmentId = (string)row["Treatment_ID"];
                    var treatment = db.AnimalTreatments.FirstOrDefault(t => t.Treatment_ID == treatmentId);
                    if (treatment != null)
                    {
                        treatment.Replicated = 1;
                    }
                }
                db.SaveChanges();
            }
        }

		public static DataTable GetAllAnimalDiseaseHistoryForUpload(string p_OwnerID)
		{

			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllAnimalDiseaseHistoryForUpload";
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "AnimalDiseaseHistory";
			return dt;
		}

        /// <summary>
        /// Follows the same per-row pattern, keyed on AnimalDisease_ID, which must be a non-null
        /// string in every row.
        /// </summary>
        public static void MarkAnimalDiseaseHistoriesAsSynchronised(DataTable dataTable)
        {
            using (var db = new PelbeRoContext())
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var animalDiseaseId = (string)row["AnimalDisease_ID"];
                    var animalDisease = db.AnimalDiseaseHistories.FirstOrDefault(ad => ad.AnimalDisease_ID == animalDiseaseId);
                    if (animalDisease != null)
                    {
                        animalDisease.Replicated = 1;
                    }
                }
                db.SaveChanges();
            }
        }

        public static DataTable GetAllWeighingForUpload(string p_OwnerID)
        {

            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DbObject.sqlConnection;
            cmd.CommandText = "GetAllWeighingForUpload";
            cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            dt.TableName = "Weighing";
            return dt;
        }

        /// <summary>
        /// Follows the same per-row pattern, keyed on Weighing_ID. Rows whose ID is missing from
        /// the database are left alone.
        /// </summary>
        public static void MarkWeighingsAsSynchronised(DataTable dataTable)
        {
            using (var db = new PelbeRoContext())
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var weightingId = (string)row["Weighing_ID"];
                    var weighting = db.Weighings.FirstOrDefault(w => w.Weighing_ID == weightingId);
                    if (weighting != null)
                    {
                        weighting.Replicated = 1;
                    }
                }
                db.SaveChanges();
            }
        }

		/// <summary>
		/// Unlike the brand-mark query, this passes the full date and time of the last update, not
		/// just the day. Each of these readers calls GetLastUpdateDate again, so building one
		/// package runs that lookup several times.
		/// </summary>
		public static DataTable GetAllBreedingForUpload(string p_OwnerID)
		{
			DateTime lastUpdateDate = GetLastUpdateDate();


			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllBreedingForUpload";
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
			cmd.Parameters.Add(new SqlParameter("@LastUpdateDate", lastUpdateDate));

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "Breeding";
			return dt;
		}

		/// <summary>
		/// Stored-procedure parameters are matched by name, so the order here, which differs from
		/// the breeding reader, has no effect.
		/// </summary>
		public static DataTable GetAllReplacementTagsForUpload(string owner_ID)
		{
			DateTime lastUpdateDate = GetLastUpdateDate();

			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllReplacementTagsForUpload";
			cmd.Parameters.Add(new SqlParameter("@LastUpdateDate", lastUpdateDate));
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", owner_ID));

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "ReplacementTag";
			return dt;
		}

		/// <summary>
		/// Follows the same dated pattern as the breeding reader. The procedure receives both the
		/// owner and the exact last update time.
		/// </summary>
		public static DataTable GetAllCalendarForUpload(string p_OwnerID)
		{
			DateTime lastUpdateDate = GetLastUpdateDate();

			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllCalendarForUpload";
			cmd.Parameters.Add(new SqlParameter("@LastUpdateDate", lastUpdateDate));
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "Calendar";
			return dt;
		}

		/// <summary>
		/// Follows the same dated pattern, filling the table the package carries as
		/// CalendarAnimals.
		/// </summary>
		public static DataTable GetAllCalendarAnimalsForUpload(string p_OwnerID)
		{
			DateTime lastUpdateDate = GetLastUpdateDate();

			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllCalendarAnimalsForUpload";
			cmd.Parameters.Add(new SqlParameter("@LastUpdateDate", lastUpdateDate));
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "CalendarAnimals";
			return dt;
		}

		/// <summary>
		/// Follows the same dated pattern, filling the table the package carries as Consultants.
		/// </summary>
		public static DataTable GetAllConsultantsForUpload(string p_OwnerID)
		{
			DateTime lastUpdateDate = GetLastUpdateDate();

			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = DbObject.sqlConnection;
			cmd.CommandText = "GetAllConsultantsForUpload";
			cmd.Parameters.Add(new SqlParameter("@LastUpdateDate", lastUpdateDate));
			cmd.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			dt.TableName = "Consultants";
			return dt;
		}
    }
}
