/*
 * Copies rows from a server DataSet into the local store, table by table, through the repository
 * call each kind of record needs. The dispatch path saves a fixed set of tables by name. The
 * online path first maps trimmed, lower-cased table names to their indexes and checks a backups
 * table against a backup number kept in a local text file. It then saves owners, suppliers and
 * locations, and walks every table in data set order, raising Progress before each one. Most
 * savers try an insert and fall back to an update when it throws, a few update first and insert on
 * a zero result, and the treatment savers compare against the database before writing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using System.IO;
using System.Linq;
using PelbeRo.Repository;
using PelbeRo.Common.CustomEventArgs;

namespace PelbeRo.Common.Repos
{
    /// <summary>
    /// Holds no state besides the Progress subscribers. Each save call reads straight from the
    /// DataSet it is given and writes row by row. This class opens no transaction, so a failure
    /// part way through leaves the rows written so far in place.
    /// </summary>
    public class SyncRepo
    {
        #region These are the methods that are used for Dispatch Synchronization
        /// <summary>
        /// Saves the eight tables of a dispatch in a fixed order, each looked up by its table name
        /// rather than by index. Every one of them must be present; for dispatch histories either
        /// DispatchHistory or DispatchHistory2 will do. A missing name yields a null table, and the
        /// saver then fails on its Rows.
        /// </summary>
        public void SaveDispatchInformation(DataSet serverDataSet)
        {
            // An exception from any step propagates out and the later steps do not run. For
            // example, a failed supplier save leaves animals, disease histories and treatments
            // already written, but births, dispatch histories, weighings and replacement tags
            // unsaved.
            SaveAnimals(serverDataSet);
            SaveAnimalDiseaseHistories(serverDataSet);
            SaveAnimalTreatments(serverDataSet);
            SaveSuppliers(serverDataSet);
            SaveBirths(serverDataSet);
            SaveDispatchHistories(serverDataSet);
            SaveWeighings(serverDataSet);
            SaveReplacementTags(serverDataSet);
        }
        #endregion

        #region These are the methods that are used in Online Synchronization
        /// <summary>
        /// Raised from SaveDataFromCentral for every table the loop visits, with the table name
        /// passed through SplitCamelCase. That includes the owner, supplier and location tables
        /// already saved before the loop, and tables that have no saver at all.
        /// </summary>
        public event EventHandler<MessageEventArgs> Progress;
        /// <summary>
        /// currentOwnerId is read only by the backups check, where a blank value lets the first
        /// Owner row supply the owner. Exceptions that a saver does not catch end the sync at that
        /// point, and the tables before it stay written.
        /// </summary>
        public void SaveDataFromCentral(DataSet serverDataSet, string currentOwnerId)
        {
            Dictionary<string, int> tableNames;

            #region Fetching table names and getting index of each
            // Built before anything is saved, so a data set whose names collide after trimming and
            // lower-casing fails here with no rows written.
            tableNames = GetTableNames(serverDataSet);
            #endregion

            #region Owners has to be hit first, and once hit we dont have to save it.
            // Runs ahead of every save. If it rejects the backup as older, or recording a backups
            // row returns 0, its exception stops the sync before owners or any other table are
            // touched.
            NoIdeaWhatThisDoes(serverDataSet, currentOwnerId);
            #region Owners (Users)
            // Owner rows are written ahead of the other tables. The name-map check lets a data set
            // without an owner table skip this step instead of failing.
            if (tableNames.ContainsKey("owner"))
            {
                SaveOwners(serverDataSet, tableNames);
            }
            #endregion
            #endregion

            #region Supplier is required by the Deceased and the Medical Treatment documents to reference their names
            if (tableNames.ContainsKey("supplier"))
            {
                // The map only decides whether this runs; SaveSuppliers itself fetches the table
                // by the name "Supplier", not by the mapped index.
                SaveSuppliers(serverDataSet);
            }
            #endregion

            #region Locations is required by Dipping, to know number of animals per location
            if (tableNames.ContainsKey("location"))
            {
                // Locations are read through the mapped index, so a table named " Location" or
                // "LOCATION" still matches.
                SaveLocations(serverDataSet, tableNames);
            }
            #endregion

            #region Now we can loop through each table one by one
            // Tables are visited in the order the data set holds them, so any dependency among the
            // tables saved in this loop rests on the order the server sent them in. The owner,
            // supplier, location and backups tables have no branch below, so they are not saved a
            // second time here, and any other unmatched name is passed over.
            for (int i = 0; i < serverDataSet.Tables.Count; i++)
            {
                // The trimmed but not yet lower-cased name is what the Progress message is built
                // from.
                string tableName = serverDataSet.Tables[i].TableName.Trim();

                #region Call the progress method with an event delegate
                // Subscribers hear of each table before its rows are saved. A handler that throws
                // ends the sync, since the call is not guarded.
                if (Progress != null)
                {
                    // Invoke the event
                    Progress(this, new MessageEventArgs(tableName.SplitCamelCase()));
                }
                #endregion

                #region The names are capitilized, so we need to get them to lower case and continue with the if statement
                tableName = tableName.ToLower();
                #endregion

                #region Animals
                // Branches that pass i read the table at that index. The animal, old disease
                // history, animal treatment, birth, dispatch history, replacement tag and weighing
                // branches instead call the by-name savers shared with the dispatch path, which
                // fetch their table again by a fixed name.
                if (tableName.Equals("animal"))
                {
                    SaveAnimals(serverDataSet);
                }
                #endregion

                #region Animal Brand Marks
                else if (tableName.Equals("animalbrandmarks"))
                {
                    SaveAnimalBrandMarks(serverDataSet, i);
                }
                #endregion

                #region Animal Classification
                else if (tableName.Equals("animalclassification"))
                {
                    SaveAnimalClassifications(serverDataSet, i);
                }
                #endregion

                #region Animal Colours
                else if (tableName.Equals("animalcolour"))
                {
                    SaveAnimalColours(serverDataSet, i);
                }
                #endregion

                #region Animal Colour Mappings
                else if (tableName.Equals("animalcolourmapping"))
                {
                    SaveAnimalColourMappings(serverDataSet, i);
                }
                #endregion

                #region Animal Counts
                else if (tableName.Equals("animalcount"))
                {
                    SaveAnimalCounts(serverDataSet, i);
                }
                #endregion

                #region Animal Disease Histories (OLD)
                else if (tableName.Equals("animaldiseasehistory"))
                {
                    SaveAnimalDiseaseHistories(serverDataSet);
                }
                #endregion

                #region Animal Disease Histories (NEW)
                else if (tableName.Equals("animaldiseasehistory2"))
                {
                    // The second disease history table is saved by index through SaveEmailHistory,
                    // which makes the same insert and update calls as the by-name disease history
                    // saver.
                    SaveEmailHistory(serverDataSet, i);
                }
                #endregion

                #region Animal Extras
                else if (tableName.Equals("animalextra"))
                {
                    SaveAnimalExtras(serverDataSet, i);
                }
                #endregion

                #region Animal Images (dipping certifications)
                else if (tableName.Equals("animalimages"))
                {
                    SaveAnimalImages(serverDataSet, i);
                }
                #endregion

                #region Animal Statuses
                else if (tableName.Equals("animalstatus"))
                {
                    SaveAnimalStatuses(serverDataSet, i);
                }
                #endregion

                #region Animal Treatments
                else if (tableName.Equals("animaltreatment"))
                {
                    SaveAnimalTreatments(serverDataSet);
                }
                #endregion

                #region Animal Types
                else if (tableName.Equals("animaltype"))
                {
                    SaveAnimalTypes(serverDataSet, i);
                }
                #endregion

                #region Associations
                else if (tableName.Equals("association"))
                {
                    SaveAssocations(serverDataSet, i);
                }
                #endregion

                #region Births
                else if (tableName.Equals("birth"))
                {
                    SaveBirths(serverDataSet);
                }
                #endregion

                #region Breeding
                else if (tableName.Equals("breeding"))
                {
                    SaveBreeding(serverDataSet, i);
                }
                #endregion

                #region Breeding Types
                else if (tableName.Equals("breedingtype"))
                {
                    SaveBreedingTypes(serverDataSet, i);
                }
                #endregion

                #region Calendar
                else if (tableName.Equals("calendar"))
                {
                    SaveCalendars(serverDataSet, i);
                }
                #endregion

                #region Calendar Animals
                else if (tableName.Equals("calendaranimals"))
                {
                    SaveCalendarAnimals(serverDataSet, i);
                }
                #endregion

                #region Calendar Reminders
                else if (tableName.Equals("calendarreminder"))
                {
                    SaveCalendarReminders(serverDataSet, i);
                }
                #endregion

                #region Cities
                else if (tableName.Equals("cities"))
                {
                    // Cities, like countries, districts and provinces below, go through a saver
                    // that updates first and inserts only on a zero result, instead of the
                    // insert-then-update rule.
                    SaveCities(serverDataSet, i);
                }
                #endregion

                #region Consultants
                else if (tableName.Equals("consultants"))
                {
                    SaveConsultants(serverDataSet, i);
                }
                #endregion

                #region Countries
                else if (tableName.Equals("countries"))
                {
                    SaveCountries(serverDataSet, i);
                }
                #endregion

                #region Diseases
                else if (tableName.Equals("disease"))
                {
                    SaveDiseases(serverDataSet, i);
                }
                #endregion

                #region Disease Tests
                else if (tableName.Equals("diseasetest"))
                {
                    SaveDiseaseTests(serverDataSet, i);
                }
                #endregion

                #region Disease Types
                else if (tableName.Equals("diseasetype"))
                {
                    SaveDiseaseTypes(serverDataSet, i);
                }
                #endregion

                #region Dispatch Histories
                else if (tableName.Equals("dispatchhistory"))
                {
                    // This branch matches only "dispatchhistory", so when it runs the
                    // DispatchHistory table exists and the saver's fallback to DispatchHistory2 is
                    // not reached from here. A table named DispatchHistory2 on its own has no
                    // branch in this loop.
                    SaveDispatchHistories(serverDataSet);
                }
                #endregion

                #region Districts
                else if (tableName.Equals("districts"))
                {
                    SaveDistricts(serverDataSet, i);
                }
                #endregion

                #region Ear Tags
                else if (tableName.Equals("eartags"))
                {
                    SaveEarTags(serverDataSet, i);
                }
                #endregion

                #region Ear Tag Statuses
                else if (tableName.Equals("eartagstatus"))
                {
                    SaveEarTagStatuses(serverDataSet, i);
                }
                #endregion

                #region Medical Treatment Types
                else if (tableName.Equals("medicaltreatmenttype"))
                {
                    SaveMedicalTreatmentTypes(serverDataSet, i);
                }
                #endregion

                #region Medicines
                else if (tableName.Equals("medicine"))
                {
                    SaveMedicines(serverDataSet, i);
                }
                #endregion

                #region Policy Suppliers
                else if (tableName.Equals("policysuppliers"))
                {
                    SavePolicySuppliers(serverDataSet, i);
                }
                #endregion

                #region Pregnancy Days
                else if (tableName.Equals("pregnancydays"))
                {
                    SavePregnancyDays(serverDataSet, i);
                }
                #endregion

                #region Provinces
                else if (tableName.Equals("provinces"))
                {
                    SaveProvinces(serverDataSet, i);
                }
                #endregion

                #region Reminders
                else if (tableName.Equals("reminders"))
                {
                    SaveReminders(serverDataSet, i);
                }
                #endregion

                #region Replacement tags
                else if (tableName.Equals("replacementtag"))
                {
                    SaveReplacementTags(serverDataSet);
                }
                #endregion

                #region Treatment Administrator
                else if (tableName.Equals("treatmentadministrator"))
                {
                    SaveTreatmentAdministrators(serverDataSet, i);
                }
                #endregion

                #region Treatment Procedures
                else if (tableName.Equals("treatmentprocedure"))
                {
                    SaveTreatmentProcedures(serverDataSet, i);
                }
                #endregion

                #region Treatment Products
                else if (tableName.Equals("treatmentproduct"))
                {
                    SaveTreatmentProducts(serverDataSet, i);
                }
                #endregion

                #region Treatment Types
                else if (tableName.Equals("treatmenttype"))
                {
                    SaveTreatmentTypes(serverDataSet, i);
                }
                #endregion

                #region Weighings
                else if (tableName.Equals("weighing"))
                {
                    SaveWeighings(serverDataSet);
                }
                #endregion

                #region Weight Groups
                else if (tableName.Equals("weightgroups"))
                {
                    SaveWeightGroups(serverDataSet, i);
                }
                #endregion

                #region Location types
                else if (tableName.Equals("locationtypes"))
                {
                    // Location types and dispatch locations go through the same CentralRepo calls;
                    // only the final flag differs, false here and true for dispatchlocation.
                    SaveLocationType(serverDataSet, i);
                }
                #endregion 

                else if(tableName.Equals("dispatchlocation"))
                {
                    SaveDispatchLocation(serverDataSet, i);
                }

            }
            #endregion
        }

        #region Get all the table names from serverdataset and add it to a generic dictionary containing index run by string key
        /// <summary>
        /// Maps each table's trimmed, lower-cased name to its index, so callers can test for a
        /// table and fetch it regardless of case or padding. For example, tables " Owner" and
        /// "Supplier" at indexes 0 and 1 give owner→0 and supplier→1.
        /// </summary>
        private Dictionary<string, int> GetTableNames(DataSet serverDataSet)
        {
            Dictionary<string, int> tableNames = new Dictionary<string, int>();
            for (int j = 0; j < serverDataSet.Tables.Count; j++)
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so tables named
                // "Animal" and "animal " in one data set make this throw.
                tableNames.Add(serverDataSet.Tables[j].TableName.Trim().ToLower(), j);
            }

            return tableNames;
        }
        #endregion

        #region This only works for replication server sync, doesn't affect the other local sync processes
        /// <summary>
        /// Checks each table named backups, after trimming and lower-casing, against a per-owner
        /// backup number read from a fixed local text file, then records every backups row through
        /// DbObject. It throws when the incoming backups hold no row for the owner at or above the
        /// stored number, and when recording a row returns 0. Either case ends the calling sync
        /// before anything else is saved.
        /// </summary>
        private void NoIdeaWhatThisDoes(DataSet serverDataSet, string p_CurrentOwnerID)
        {
            for (int i = 0; i < serverDataSet.Tables.Count; i++)
            {
                // Trim and bring to lower case to pick up table correctly irrespective of camel case in 
                // case that there is an override on the central database
                if (serverDataSet.Tables[i].TableName.Trim().ToLower().Equals("backups"))
                {
                    // "0" switches off the rejection below, so with no file or no matching line
                    // every backups row is simply recorded.
                    string backupNumber = "0";
                    string allBackupNumbers = string.Empty;
                    string ownerID = p_CurrentOwnerID;
                    if (File.Exists(@"C:\Program Files\System2.txt"))
                    {
                        using (StreamReader sr = new StreamReader(@"C:\Program Files\System2.txt"))
                        {
                            // Reads the file to its end one line at a time; Peek returns -1 once
                            // no characters remain.
                            while (sr.Peek() >= 0)
                            {
                                allBackupNumbers = sr.ReadLine();
                                // This owner fallback sits inside the line loop, so it only
                                // happens when the file exists and has at least one line. With no
                                // file, a blank current owner ID stays blank for the filter below.
                                // The Trim call needs p_CurrentOwnerID to be non-null.
                                if (p_CurrentOwnerID.Trim().Equals(string.Empty) &&
                                    serverDataSet.Tables.Contains(@"Owner") &&
                                    serverDataSet.Tables[@"Owner"] != null &&
                                    serverDataSet.Tables[@"Owner"].Rows.Count > 0 &&
                                    serverDataSet.Tables[@"Owner"].Rows[0][@"Owner_ID"] != null)
                                {
                                    ownerID = serverDataSet.Tables[@"Owner"].Rows[0][@"Owner_ID"].ToString();
                                }
                                // A later matching line overwrites an earlier one, so the last
                                // line in the file that starts with the owner ID and a colon
                                // decides backupNumber. Each line is expected as "ownerID:number".
                                if (allBackupNumbers.StartsWith(ownerID + ":"))
                                {
                                    // Takes the text after the first colon, up to any second
                                    // colon, and trims it. For owner X and the line "X: 12",
                                    // backupNumber becomes "12".
                                    backupNumber = (allBackupNumbers.Split(':'))[1].Trim();

                                }
                            }
                        }
                    }
                    // Single quotes are doubled so the owner ID fits inside the quoted string
                    // literal of the DataTable.Select filter; an ID ab'c becomes ab''c.
                    string filterOwnerID = (ownerID ?? string.Empty).Replace("'", "''");
                    // backupNumber goes into the expression unquoted, so the text after the colon
                    // must be a number for the filter to parse. With owner X and backupNumber "12"
                    // the expression is BackupNumber >= 12 AND Owner_ID = 'X'.
                    DataRow[] excludeRule = serverDataSet.Tables[i].Select("BackupNumber >= " + backupNumber + @" AND Owner_ID = '" + filterOwnerID + "'");
                    // Rejection needs both an empty match and a non-zero stored number. With a
                    // stored 12, incoming rows for X numbered 10 and 11 give no match and throw. A
                    // row numbered 12 or 13 lets the import go on.
                    if ((excludeRule == null) || (excludeRule.Length == 0))
                    {
                        if (!backupNumber.Trim().Equals(@"0"))
                        {
                            throw new Exception(@"The file you are trying to backup is not the latest backup file. The system can't accept an older backup file previously created or restored.");
                        }
                    }
                    // Every row of the backups table is recorded, not only the matched ones.
                    // Backup_ID, Owner_ID, BackupNumber and UpdateDate must all be present, and
                    // the last two must parse as int and DateTime or the parse throws. A 0 result
                    // from the insert becomes the "Already exist" exception, which stops at that
                    // row.
                    for (int k = 0; k < serverDataSet.Tables[i].Rows.Count; k++)
                    {
                        if (DbObject.InsertBackupsForOwner(serverDataSet.Tables[i].Rows[k][@"Backup_ID"].ToString(),
                                                           serverDataSet.Tables[i].Rows[k][@"Owner_ID"].ToString(),
                                                           int.Parse(serverDataSet.Tables[i].Rows[k][@"BackupNumber"].ToString()),
                                                           DateTime.Parse(serverDataSet.Tables[i].Rows[k][@"UpdateDate"].ToString())) == 0)
                        {
                            throw new Exception(@"Already exist");
                        }
                    }
                }
            }
        }
        #endregion

        #region Save Owners
        /// <summary>
        /// Writes each owner row with the insert-then-update rule that most savers below share. The
        /// insert is tried first, and any exception from it, whatever its cause, is taken to mean
        /// the row must be updated instead.
        /// </summary>
        private void SaveOwners(DataSet serverDataSet, Dictionary<string, int> tableNames)
        {
            for (int j = 0; j < serverDataSet.Tables[tableNames["owner"]].Rows.Count; j++)
            {
                DataRow rCentralOwner = serverDataSet.Tables[tableNames["owner"]].Rows[j];
                try
                {
                    CentralRepo.InsertOwnerForReplication(rCentralOwner);
                }
                catch
                {
                    // The catch has no filter and the update sits outside any try, so an owner row
                    // that can be neither inserted nor updated throws out of the sync.
                    CentralRepo.UpdateOwnerForReplication(rCentralOwner);
                }
            }
        }
        #endregion // Save Owners

        #region Save Suppliers
        /// <summary>
        /// Upserts supplier rows into the location store, matching an existing supplier by its
        /// OwnerName and copying only the columns the table carries. Any failure, including a
        /// missing Supplier table, is rethrown as one exception naming the supplier step, and the
        /// loop ends at that row.
        /// </summary>
        private void SaveSuppliers(DataSet serverDataSet)
        {
            try
            {
                // Looked up by name; with no such table this is null, and reading Rows throws
                // inside the try.
                DataTable rsSupplier = serverDataSet.Tables["Supplier"];
                LocationRepo repo = new LocationRepo();
                for (int j = 0; j < rsSupplier.Rows.Count; j++)
                {
                    DataRow row = rsSupplier.Rows[j];
                    Location item = null;
                    // Without an OwnerName column there is no name to match on, so every row then
                    // becomes a new Location.
                    if (row.Table.Columns.Contains(@"OwnerName"))
                    {
                        // The direct string casts need string values. A DBNull in any copied
                        // column throws InvalidCastException, which the catch below wraps.
                        string supplierName = (string)row[@"OwnerName"];
                        item = repo.GetSupplierByName(supplierName);
                    }
                    if (item == null)
                        item = new Location();

                    // A property whose column is absent keeps the value of the matched supplier,
                    // or the Location default for a new one.
                    if (row.Table.Columns.Contains(@"OwnerName"))
                        item.Description = (string)row[@"OwnerName"];
                    if (row.Table.Columns.Contains(@"IDNumber"))
                        item.IDNo = (string)row[@"IDNumber"];
                    if (row.Table.Columns.Contains(@"WorkPhone"))
                        item.PhoneWork = (string)row[@"WorkPhone"];
                    if (row.Table.Columns.Contains(@"HomePhone"))
                        item.PhoneHome = (string)row[@"HomePhone"];
                    if (row.Table.Columns.Contains(@"FaxNumber"))
                        item.Fax = (string)row[@"FaxNumber"];
                    if (row.Table.Columns.Contains(@"MobilePhone"))
                        item.PhoneMobile = (string)row[@"MobilePhone"];
                    if (row.Table.Columns.Contains(@"EmailAddress"))
                        item.Email = (string)row[@"EmailAddress"];
                    if (row.Table.Columns.Contains(@"Address1"))
                        item.Address1 = (string)row[@"Address1"];
                    if (row.Table.Columns.Contains(@"Address2"))
                        item.Address2 = (string)row[@"Address2"];
                    if (row.Table.Columns.Contains(@"Address3"))
                        item.Address3 = (string)row[@"Address3"];
                    if (row.Table.Columns.Contains(@"City"))
                        item.City = (string)row[@"City"];
                    if (row.Table.Columns.Contains(@"AreaCode"))
                        item.AreaCode = (string)row[@"AreaCode"];
                    if (row.Table.Columns.Contains(@"Country"))
                        item.Country = (string)row[@"Country"];
                    if (row.Table.Columns.Contains(@"Province"))
                        item.Province = (string)row[@"Province"];
                    if (row.Table.Columns.Contains(@"VetDistrict"))
                        item.VetDistrict = (string)row[@"VetDistrict"];
                    if (row.Table.Columns.Contains(@"DispatchLocation_ID"))
                        item.DispatchLocation_ID = (string)row[@"DispatchLocation_ID"];

                    // Every synchronized supplier is marked active, whatever its state before.
                    item.IsActive = true;
                    repo.SaveSupplier(item);
                }
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept; its type and stack trace are
                // not passed on as an inner exception.
                throw new Exception("Unable to save supplier synchronized from server.\n" + ex.Message);
            }
        }
        #endregion // Save Suppliers

        #region Save Locations
        /// <summary>
        /// Passes each location row unchanged to LocationRepo.SaveLocation without exception
        /// handling, so a failing row ends the sync.
        /// </summary>
        private void SaveLocations(DataSet serverDataSet, Dictionary<string, int> tableNames)
        {
            LocationRepo repo = new LocationRepo();
            for (int j = 0; j < serverDataSet.Tables[tableNames["location"]].Rows.Count; j++)
            {
                repo.SaveLocation(serverDataSet.Tables[tableNames["location"]].Rows[j]);
            }
        }
        #endregion // Save Locations

        #region Save Animals
        /// <summary>
        /// Imports each animal row through AnimalRepo after overwriting its paddock with the
        /// session's default location. The table is fetched by the name "animal" and must exist and
        /// have a Paddock_ID column.
        /// </summary>
        private void SaveAnimals(DataSet serverDataSet)
        {
            AnimalRepo repo = new AnimalRepo();
            foreach (DataRow rLocalAnimal in serverDataSet.Tables["animal"].Rows)
            {
                // This writes into the incoming DataSet itself, so the caller's row also holds the
                // default location afterwards, whatever paddock the server sent.
                rLocalAnimal["Paddock_ID"] = SessionObject.defaultLocationID;
                repo.ImportAnimal(rLocalAnimal);
            }
        }
        #endregion // Save Animals

        #region Save Animal Brand Marks
        /// <summary>
        /// Inserts each brand mark with its three brand IDs parsed as integers. There is no update
        /// path, so a row that fails to parse or insert is skipped without notice and the loop
        /// carries on.
        /// </summary>
        private void SaveAnimalBrandMarks(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rLocalAnimalBrandMarks = serverDataSet.Tables[i].Rows[j];
                try
                {
                    // Each of Brand_ID1 to Brand_ID3 must hold text that int.Parse accepts. A
                    // DBNull turns into an empty string, fails the parse and lands in the empty
                    // catch.
                    BrandMarks.InsertAnimalBrandMark(rLocalAnimalBrandMarks["Animal_ID"].ToString(),
                                                     int.Parse(rLocalAnimalBrandMarks["Brand_ID1"].ToString()),
                                                     int.Parse(rLocalAnimalBrandMarks["Brand_ID2"].ToString()),
                                                     int.Parse(rLocalAnimalBrandMarks["Brand_ID3"].ToString()));
                }
                catch
                {
                }
            }
        }
        #endregion // Save Animal Brand Marks

        #region Save Animal Classifications
        /// <summary>
        /// Classification rows are read by table index and saved with insert first, update when the
        /// insert throws.
        /// </summary>
        private void SaveAnimalClassifications(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalClassification = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertClassificationForReplication(rCentralAnimalClassification);
                }
                catch
                {
                    CentralRepo.UpdateClassificationForReplication(rCentralAnimalClassification);
                }
            }
        }
        #endregion // Save Animal Classifications

        #region Save Animal Colours
        /// <summary>
        /// Colour rows follow the same insert-then-update rule; a failing update is not caught and
        /// ends the sync.
        /// </summary>
        private void SaveAnimalColours(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalColour = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAnimalColourForReplication(rCentralAnimalColour);
                }
                catch
                {
                    CentralRepo.UpdateAnimalColourForReplication(rCentralAnimalColour);
                }
            }
        }
        #endregion // Save Animal Colours

        #region Save Animal Colour Mappings
        /// <summary>
        /// Colour mappings are inserted first and updated when the insert throws.
        /// </summary>
        private void SaveAnimalColourMappings(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalColourMapping = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAnimalColourMappingForReplication(rCentralAnimalColourMapping);
                }
                catch
                {
                    CentralRepo.UpdateAnimalColourMappingForReplication(rCentralAnimalColourMapping);
                }
            }
        }
        #endregion // Save Animal Colour Mappings

        #region Save Animal Counts
        /// <summary>
        /// Animal counts are saved the same way, one row at a time, through CentralRepo.
        /// </summary>
        private void SaveAnimalCounts(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalCount = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAnimalCountForReplication(rCentralAnimalCount);
                }
                catch
                {
                    CentralRepo.UpdateAnimalCountForReplication(rCentralAnimalCount);
                }
            }
        }
        #endregion // Save Animal Counts

        #region Save Animal Disease Histories (OLD)
        /// <summary>
        /// Shared by the dispatch and online paths. It fetches the table by the name
        /// "AnimalDiseaseHistory", so that table must exist even when called from the loop, and the
        /// loop's index is not used.
        /// </summary>
        private void SaveAnimalDiseaseHistories(DataSet serverDataSet)
        {
            DataTable rsLocalAnimalDiseaseHistory = serverDataSet.Tables["AnimalDiseaseHistory"];
            for (int j = 0; j < rsLocalAnimalDiseaseHistory.Rows.Count; j++)
            {
                DataRow rCentralAnimalDiseaseHistory = rsLocalAnimalDiseaseHistory.Rows[j];
                try
                {

                    CentralRepo.InsertAnimalDiseaseHistoryForReplication(rCentralAnimalDiseaseHistory);
                }
                catch
                {
                    CentralRepo.UpdateAnimalDiseaseHistoryForReplication(rCentralAnimalDiseaseHistory);
                }
            }
        }
        #endregion // Save Animal Disease Histories (OLD)

        #region Save Animal Disease Histories (NEW)
        /// <summary>
        /// Handles the animaldiseasehistory2 table by index, writing each row through the same
        /// disease history insert and update calls as SaveAnimalDiseaseHistories.
        /// </summary>
        private void SaveEmailHistory(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalDiseaseHistory = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAnimalDiseaseHistoryForReplication(rCentralAnimalDiseaseHistory);
                }
                catch
                {
                    CentralRepo.UpdateAnimalDiseaseHistoryForReplication(rCentralAnimalDiseaseHistory);
                }
            }
        }
        #endregion // Save Animal Disease Histories (NEW)

        #region Save Animal Extras
        /// <summary>
        /// Animal extras are inserted, falling back to an update on any insert exception.
        /// </summary>
        private void SaveAnimalExtras(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalExtra = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAnimalExtraForReplication(rCentralAnimalExtra);
                }
                catch
                {
                    CentralRepo.UpdateAnimalExtraForReplication(rCentralAnimalExtra);
                }
            }
        }
        #endregion // Save Animal Extras

        #region Save Animal Images (dipping certificates)
        /// <summary>
        /// Writes image rows through DbObject, giving the insert the animal ID, image bytes,
        /// certificate flag and image type.
        /// </summary>
        private void SaveAnimalImages(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalImages = serverDataSet.Tables[i].Rows[j];
                try
                {
                    // The byte[] cast needs a binary value. A DBNull throws InvalidCastException
                    // here, which sends the row to the update, where the same cast throws again,
                    // uncaught.
                    DbObject.InsertAnimalImage(rCentralAnimalImages[@"Animal_ID"].ToString(),
                                                         (byte[])rCentralAnimalImages[@"AnimalImage"],
                                                         bool.Parse(rCentralAnimalImages[@"IsCertificate"].ToString()),
                                                         rCentralAnimalImages[@"ImageType"].ToString());
                }
                catch
                {
                    // The update is keyed by AnimalImages_ID and carries only the bytes and type,
                    // so the IsCertificate value of a row that ends up here is not passed to it.
                    DbObject.UpdateAnimalImages(rCentralAnimalImages[@"AnimalImages_ID"].ToString(),
                                                          (byte[])rCentralAnimalImages[@"AnimalImage"],
                                                           rCentralAnimalImages[@"ImageType"].ToString());
                }
            }
        }
        #endregion // Save Animal Images

        #region Save Animal Statuses
        /// <summary>
        /// Animal statuses use the insert-then-update rule, by table index.
        /// </summary>
        private void SaveAnimalStatuses(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalStatus = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAnimalStatusForReplication(rCentralAnimalStatus);
                }
                catch
                {
                    CentralRepo.UpdateAnimalStatusForReplication(rCentralAnimalStatus);
                }
            }
        }
        #endregion // Save Animal Statuses

        #region Save Animal Treatments
        /// <summary>
        /// Used by both sync paths; it reads the AnimalTreatment table by name, so that table must
        /// be present.
        /// </summary>
        private void SaveAnimalTreatments(DataSet serverDataSet)
        {
            DataTable rsLocalAnimalTreatment = serverDataSet.Tables["AnimalTreatment"];
            for (int j = 0; j < rsLocalAnimalTreatment.Rows.Count; j++)
            {
                DataRow rCentralAnimalTreatment = rsLocalAnimalTreatment.Rows[j];
                try
                {
                    CentralRepo.InsertAnimalTreatmentForReplication(rCentralAnimalTreatment);
                }
                catch
                {
                    CentralRepo.UpdateAnimalTreatmentForReplication(rCentralAnimalTreatment);
                }
            }
        }
        #endregion // Save Animal Treatments

        #region Save Animal Types
        /// <summary>
        /// Animal types are inserted, or updated when the insert throws.
        /// </summary>
        private void SaveAnimalTypes(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAnimalType = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAnimalTypeForReplication(rCentralAnimalType);
                }
                catch
                {
                    CentralRepo.UpdateAnimalTypeForReplication(rCentralAnimalType);
                }
            }
        }
        #endregion // Save Animal Types

        #region Save Associations
        /// <summary>
        /// Associations are saved by index with insert first and update as the fallback.
        /// </summary>
        private void SaveAssocations(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralAssociation = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertAssociationForReplication(rCentralAssociation);
                }
                catch
                {
                    CentralRepo.UpdateAssociationForReplication(rCentralAssociation);
                }
            }
        }
        #endregion // Save Associations

        #region Save Births
        /// <summary>
        /// Births are read by the name "Birth" and shared with the dispatch path. An absent table
        /// is null and throws on Rows.
        /// </summary>
        private void SaveBirths(DataSet serverDataSet)
        {
            DataTable rsReplacementLocalAnimalBirths = serverDataSet.Tables["Birth"];
            for (int j = 0; j < rsReplacementLocalAnimalBirths.Rows.Count; j++)
            {
                DataRow rCentralBirth = rsReplacementLocalAnimalBirths.Rows[j];
                try
                {
                    CentralRepo.InsertBirthForReplication(rCentralBirth);
                }
                catch
                {
                    CentralRepo.UpdateBirthForReplication(rCentralBirth);
                }
            }
        }
        #endregion // Save Births

        #region Save Breeding
        /// <summary>
        /// Breeding rows are inserted, falling back to an update.
        /// </summary>
        private void SaveBreeding(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralBreeding = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertBreedingForReplication(rCentralBreeding);
                }
                catch
                {
                    CentralRepo.UpdateBreedingForReplication(rCentralBreeding);
                }
            }
        }
        #endregion // Save Breeding

        #region Save Breeding Types
        /// <summary>
        /// Breeding types follow the same insert-then-update rule.
        /// </summary>
        private void SaveBreedingTypes(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rLocalBreedingType = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertBreedingTypeForReplication(rLocalBreedingType);
                }
                catch
                {
                    CentralRepo.UpdateBreedingTypeForReplication(rLocalBreedingType);
                }
            }
        }
        #endregion // Save Breeding Types

        #region Save Calendars
        /// <summary>
        /// Calendar rows are inserted, or updated when the insert throws.
        /// </summary>
        private void SaveCalendars(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralCalendar = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertCalendarForReplication(rCentralCalendar);
                }
                catch
                {
                    CentralRepo.UpdateCalendarForReplication(rCentralCalendar);
                }
            }
        }
        #endregion // Save Calendars

        #region Save Calendar Animals
        /// <summary>
        /// Calendar animal rows are saved with insert first, update on failure.
        /// </summary>
        private void SaveCalendarAnimals(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralCalendarAnimals = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertCalendarAnimalsForReplication(rCentralCalendarAnimals);
                }
                catch
                {
                    CentralRepo.UpdateCalendarAnimalsForReplication(rCentralCalendarAnimals);
                }
            }
        }
        #endregion // Save Calendar Animals

        #region Save Calendar Reminders
        /// <summary>
        /// Calendar reminders use the same insert-then-update rule.
        /// </summary>
        private void SaveCalendarReminders(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralCalendarReminder = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertCalendarReminderForReplication(rCentralCalendarReminder);
                }
                catch
                {
                    CentralRepo.UpdateCalendarReminderForReplication(rCentralCalendarReminder);
                }
            }
        }
        #endregion // Save Calendar Reminders

        #region Save Cities
        /// <summary>
        /// Reverses the usual order: the update runs first and the insert only when the update
        /// returns 0. Neither call is in a try, so an error from either propagates. A row whose
        /// update returns 1 is done; one whose update returns 0 is inserted.
        /// </summary>
        private void SaveCities(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralCity = serverDataSet.Tables[i].Rows[j];
                if (CentralRepo.UpdateCityForReplication(rCentralCity) == 0)
                {
                    CentralRepo.InsertCityForReplication(rCentralCity);
                }
            }
        }
        #endregion // Save Cities

        #region Save Consultants
        private void SaveConsultants(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralConsultant = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertConsultantsForReplication(rCentralConsultant);
                }
                catch
                {
                    CentralRepo.UpdateConsultantsForReplication(rCentralConsultant);
                }
            }
        }
        #endregion // Save Consultants

        #region Save Countries
        /// <summary>
        /// Countries use the update-first rule of SaveCities.
        /// </summary>
        private void SaveCountries(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralCountry = serverDataSet.Tables[i].Rows[j];
                if (CentralRepo.UpdateCountryForReplication(rCentralCountry) == 0)
                {
                    CentralRepo.InsertCountryForReplication(rCentralCountry);
                }
            }
        }
        #endregion // Save Countries

        #region Save Diseases
        /// <summary>
        /// Diseases are inserted, falling back to an update on any insert exception.
        /// </summary>
        private void SaveDiseases(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralDiseases = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertDiseaseForReplication(rCentralDiseases);
                }
                catch
                {
                    CentralRepo.UpdateDiseaseForReplication(rCentralDiseases);
                }
            }
        }
        #endregion // Save Diseases

        #region Save Disease Tests
        /// <summary>
        /// Disease tests are saved with insert first, then update.
        /// </summary>
        private void SaveDiseaseTests(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralDiseaseTests = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertDiseaseTestForReplication(rCentralDiseaseTests);
                }
                catch
                {
                    CentralRepo.UpdateDiseaseTestForReplication(rCentralDiseaseTests);
                }
            }
        }
        #endregion // Save Disease Tests

        #region Save Disease Types
        /// <summary>
        /// Disease types follow the same insert-then-update rule.
        /// </summary>
        private void SaveDiseaseTypes(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralDiseaseTypes = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertDiseaseTypeForReplication(rCentralDiseaseTypes);
                }
                catch
                {
                    CentralRepo.UpdateDiseaseTypeForReplication(rCentralDiseaseTypes);
                }
            }
        }
        #endregion // Save Disease Types

        #region Save Dispatch Histories
        /// <summary>
        /// Shared by both paths. It looks up DispatchHistory and, if that is absent,
        /// DispatchHistory2, so the dispatch data set may carry either one. With neither present
        /// the table is null and the loop throws.
        /// </summary>
        private void SaveDispatchHistories(DataSet serverDataSet)
        {
            DataTable rsLocalDispatchHistory = serverDataSet.Tables["DispatchHistory"];
            if (rsLocalDispatchHistory == null)
                rsLocalDispatchHistory = serverDataSet.Tables["DispatchHistory2"];
            for (int j = 0; j < rsLocalDispatchHistory.Rows.Count; j++)
            {
                DataRow rCentralDispatchHistory = rsLocalDispatchHistory.Rows[j];
                try
                {
                    CentralRepo.InsertDispatchHistoryForReplication(rCentralDispatchHistory);
                }
                catch
                {
                    CentralRepo.UpdateDispatchHistoryForReplication(rCentralDispatchHistory);
                }
            }
        }
        #endregion // Save Dispatch Histories

        #region Save Districts
        /// <summary>
        /// Districts are updated first and inserted when the update returns 0, with no exception
        /// handling.
        /// </summary>
        private void SaveDistricts(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralDistrict = serverDataSet.Tables[i].Rows[j];
                if (CentralRepo.UpdateDistrictForReplication(rCentralDistrict) == 0)
                {
                    CentralRepo.InsertDistrictForReplication(rCentralDistrict);
                }
            }
        }
        #endregion // Save Districts

        #region Save Ear Tags
        /// <summary>
        /// Ear tags are inserted, or updated when the insert throws.
        /// </summary>
        private void SaveEarTags(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralEarTag = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertEarTagForReplication(rCentralEarTag);
                }
                catch
                {
                    CentralRepo.UpdateEarTagForReplication(rCentralEarTag);
                }
            }
        }
        #endregion // Save Ear Tags

        #region Save Ear Tag Statuses
        /// <summary>
        /// Ear tag statuses use the insert-then-update rule.
        /// </summary>
        private void SaveEarTagStatuses(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {

                DataRow rCentralEarTagStatus = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertEarTagStatusForReplication(rCentralEarTagStatus);
                }
                catch
                {
                    CentralRepo.UpdateEarTagStatusForReplication(rCentralEarTagStatus);
                }
            }
        }
        #endregion // Save Ear Tag Statuses

        #region Save Medical Treatment Types
        /// <summary>
        /// Medical treatment types are saved by index, insert first, then update.
        /// </summary>
        private void SaveMedicalTreatmentTypes(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralMedicalTreatmentTypes = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertMedicalTreatmentTypeForReplication(rCentralMedicalTreatmentTypes);
                }
                catch
                {
                    CentralRepo.UpdateMedicalTreatmentTypeForReplication(rCentralMedicalTreatmentTypes);
                }
            }
        }
        #endregion // Save Medical Treatment Types

        #region Save Medicines
        /// <summary>
        /// rsLocalMedicines and Tables[i] are the same table: the row count comes from one and the
        /// rows from the other.
        /// </summary>
        private void SaveMedicines(DataSet serverDataSet, int i)
        {
            DataTable rsLocalMedicines = serverDataSet.Tables[i];
            for (int j = 0; j < rsLocalMedicines.Rows.Count; j++)
            {
                DataRow rCentralMedicine = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertMedicineForReplication(rCentralMedicine);
                }
                catch
                {
                    CentralRepo.UpdateMedicineForReplication(rCentralMedicine);
                }
            }
        }
        #endregion // Save Medicines

        #region Save Policy Suppliers
        /// <summary>
        /// Policy suppliers use InsertPolicySupplier and UpdatePolicySupplier under the same
        /// insert-first, then-update rule.
        /// </summary>
        private void SavePolicySuppliers(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralPolicySupplier = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertPolicySupplier(rCentralPolicySupplier);
                }
                catch
                {
                    CentralRepo.UpdatePolicySupplier(rCentralPolicySupplier);
                }
            }
        }
        #endregion // Save Policy Suppliers

        #region Save Pregnancy Days
        /// <summary>
        /// Pregnancy day rows are inserted, falling back to an update.
        /// </summary>
        private void SavePregnancyDays(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralPregnancyDays = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertPregnancyDaysForReplication(rCentralPregnancyDays);
                }
                catch
                {
                    CentralRepo.UpdatePregnancyDaysForReplication(rCentralPregnancyDays);
                }
            }
        }
        #endregion // Save Pregnancy Days

        #region Save Provinces
        /// <summary>
        /// Provinces use the update-first rule of SaveCities.
        /// </summary>
        private void SaveProvinces(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralProvince = serverDataSet.Tables[i].Rows[j];
                if (CentralRepo.UpdateProvinceForReplication(rCentralProvince) == 0)
                {
                    CentralRepo.InsertProvinceForReplication(rCentralProvince);
                }
            }
        }
        #endregion // Save Provinces

        #region Save Reminders
        /// <summary>
        /// Reminders are saved with insert first, update on failure.
        /// </summary>
        private void SaveReminders(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralReminders = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertRemindersForReplication(rCentralReminders);
                }
                catch
                {
                    CentralRepo.UpdateRemindersForReplication(rCentralReminders);
                }
            }
        }
        #endregion // Save Reminders

        #region Save Replacement Tags
        /// <summary>
        /// Read by the name "ReplacementTag" and shared with the dispatch path, so the table must
        /// be present.
        /// </summary>
        private void SaveReplacementTags(DataSet serverDataSet)
        {
            DataTable rsLocalReplacementTags = serverDataSet.Tables["ReplacementTag"];
            for (int j = 0; j < rsLocalReplacementTags.Rows.Count; j++)
            {
                DataRow rCentralReplacementTag = rsLocalReplacementTags.Rows[j];
                try
                {
                    CentralRepo.InsertReplacementTagForReplication(rCentralReplacementTag);
                }
                catch
                {
                    CentralRepo.UpdateReplacementTagForReplication(rCentralReplacementTag);
                }
            }
        }
        #endregion Save Replacement Tags

        #region Save Treatment Administrators
        /// <summary>
        /// Compares each administrator row with the stored record through the context before
        /// writing, so unchanged rows cause no write. A missing ID is inserted, and a stored one is
        /// updated only when Type or IsActive differs.
        /// </summary>
        private void SaveTreatmentAdministrators(DataSet serverDataSet, int i)
        {
            DataTable rsTreatmentAdministrators = serverDataSet.Tables[i];
            // One context serves every lookup in this table and is disposed after the loop; the
            // writes themselves go through CentralRepo.
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                foreach (DataRow rTreatmentAdministrator in rsTreatmentAdministrators.Rows)
                {
                    // The direct casts need Admin_ID and Type as strings and IsActive as a bool. A
                    // DBNull in any of them throws InvalidCastException, and nothing here catches
                    // it.
                    string id = (string)rTreatmentAdministrator["Admin_ID"];
                    string type = (string)rTreatmentAdministrator["Type"];
                    bool isactive = (bool)rTreatmentAdministrator["IsActive"];
                    var item = ctx.TreatmentAdministrators.FirstOrDefault(t => t.Admin_ID == id);
                    if (item == null)
                    {
                        CentralRepo.InsertTreatmentAdministratorForReplication(rTreatmentAdministrator);
                    }
                    else
                    {
                        // With a stored Type "A" and IsActive true, an incoming "A", true is
                        // skipped, while "A", false is updated. The string comparison is exact, so
                        // a difference in case counts as a change.
                        if ((item.Type == type) && (item.IsActive == isactive))
                            continue;
                        else
                            CentralRepo.UpdateTreatmentAdministratorForReplication(rTreatmentAdministrator);
                    }
                }
            }
        }
        #endregion // Save Treatment Administrators

        #region Save Treatment Procedures
        /// <summary>
        /// Same lookup-then-write rule as the administrators, keyed by Procedure_ID and comparing
        /// Type and IsActive.
        /// </summary>
        private void SaveTreatmentProcedures(DataSet serverDataSet, int i)
        {
            DataTable rsTreatmentProcedures = serverDataSet.Tables[i];
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                foreach (DataRow rTreatmentProcedure in rsTreatmentProcedures.Rows)
                {
                    string id = (string)rTreatmentProcedure["Procedure_ID"];
                    string type = (string)rTreatmentProcedure["Type"];
                    bool isactive = (bool)rTreatmentProcedure["IsActive"];
                    var item = ctx.TreatmentProcedures.FirstOrDefault(t => t.Procedure_ID == id);
                    if (item == null)
                    {
                        CentralRepo.InsertTreatmentProcedureForReplication(rTreatmentProcedure);
                    }
                    else
                    {
                        if ((item.Type == type) && (item.IsActive == isactive))
                            continue;
                        else
                            CentralRepo.UpdateTreatmentProcedureForReplication(rTreatmentProcedure);
                    }
                }
            }
        }
        #endregion // Save Treatment Procedures

        #region Save Treatment Products
        /// <summary>
        /// Treatment products are matched by TreatmentProduct_ID and compared on treatment type,
        /// medicine and IsActive before any write.
        /// </summary>
        private void SaveTreatmentProducts(DataSet serverDataSet, int i)
        {
            DataTable rsTreatmentProducts = serverDataSet.Tables[i];
            using (PelbeRoContext ctx = new PelbeRoContext())
            {

                foreach (DataRow rTreatmentProduct in rsTreatmentProducts.Rows)
                {
                    string id = (string)rTreatmentProduct["TreatmentProduct_ID"];
                    string typeID = (string)rTreatmentProduct["MedicalTreatmentType_ID"];
                    string medicineID = (string)rTreatmentProduct["Medicine_ID"];
                    var medicine = ctx.Medicines.FirstOrDefault(m => m.Medicine_ID == medicineID);
                    bool isactive = (bool)rTreatmentProduct["IsActive"];
                    var item = ctx.TreatmentProducts.FirstOrDefault(t => t.TreatmentProduct_ID == id);
                    if (item == null)
                    {
                        CentralRepo.InsertTreatmentProductForReplication(rTreatmentProduct);
                    }
                    else
                    {
                        // The stored medicine is read through the product's Medicine navigation
                        // property, so the stored product needs a medicine attached for this
                        // comparison. A difference in any of the three values sends the row to the
                        // update.
                        if ((item.MedicalTreatmentType_ID == typeID) && (item.Medicine.Medicine_ID == medicineID) && (isactive == item.IsActive))
                            continue;
                        else
                            CentralRepo.UpdateTreatmentProductForReplication(rTreatmentProduct);
                    }
                }
            }
        }
        #endregion // Save Treatment Products

        #region Save Treatment Types
        /// <summary>
        /// Treatment types are matched on TreatmentType_ID, and Type and IsActive decide whether an
        /// update is needed.
        /// </summary>
        private void SaveTreatmentTypes(DataSet serverDataSet, int i)
        {
            DataTable rsTreatmentTypes = serverDataSet.Tables[i];
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                foreach (DataRow rTreatmentType in rsTreatmentTypes.Rows)
                {
                    string id = (string)rTreatmentType["TreatmentType_ID"];
                    string type = (string)rTreatmentType["Type"];
                    bool isactive = (bool)rTreatmentType["IsActive"];
                    var item = ctx.TreatmentTypes.FirstOrDefault(t => t.TreatmentType_ID == id);
                    if (item == null)
                    {
                        CentralRepo.InsertTreatmentTypeForReplication(rTreatmentType);
                    }
                    else
                    {
                        if ((item.Type == type) && (item.IsActive == isactive))
                            continue;
                        else
                            CentralRepo.UpdateTreatmentTypeForReplication(rTreatmentType);
                    }
                }
            }
        }
        #endregion // Save Treatment Types

        #region Save Weighings
        /// <summary>
        /// Weighings are read by the table name "Weighing" and shared with the dispatch path.
        /// </summary>
        private void SaveWeighings(DataSet serverDataSet)
        {
            DataTable rsLocalAnimalWeighing = serverDataSet.Tables["Weighing"];
            for (int j = 0; j < rsLocalAnimalWeighing.Rows.Count; j++)
            {
                DataRow rCentralWeighing = rsLocalAnimalWeighing.Rows[j];
                try
                {
                    CentralRepo.InsertWeighingForReplication(rCentralWeighing);
                }
                catch
                {
                    CentralRepo.UpdateWeighingForReplication(rCentralWeighing);
                }
            }
        }
        #endregion // Save Weighings

        #region Save Weight Groups
        /// <summary>
        /// Weight groups are inserted, or updated when the insert throws.
        /// </summary>
        private void SaveWeightGroups(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralWeightGroupsRow = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertWeightGroupForReplication(rCentralWeightGroupsRow);
                }
                catch
                {
                    CentralRepo.UpdateWeightGroupForReplication(rCentralWeightGroupsRow);
                }
            }
        }
        #endregion // Save Weight Groups

        #region Save Location Types
        /// <summary>
        /// Location type rows go to InsertLocationTypesForReplication and
        /// UpdateLocationTypesForReplication with false as the flag.
        /// </summary>
        private void SaveLocationType(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralLocationType = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertLocationTypesForReplication(rCentralLocationType, false);
                }
                catch
                {
                    CentralRepo.UpdateLocationTypesForReplication(rCentralLocationType, false);
                }
            }
        }
        #endregion // Save Location Types

        #region Save Dispatch Location
        /// <summary>
        /// Dispatch location rows use the same two calls as SaveLocationType but pass true, so one
        /// pair of repository methods serves both tables.
        /// </summary>
        private void SaveDispatchLocation(DataSet serverDataSet, int i)
        {
            for (int j = 0; j < serverDataSet.Tables[i].Rows.Count; j++)
            {
                DataRow rCentralLocationType = serverDataSet.Tables[i].Rows[j];
                try
                {
                    CentralRepo.InsertLocationTypesForReplication(rCentralLocationType, true);
                }
                catch
                {
                    CentralRepo.UpdateLocationTypesForReplication(rCentralLocationType, true);
                }
            }
        }
        #endregion // Save Dispatch Location
        #endregion
    }
}
