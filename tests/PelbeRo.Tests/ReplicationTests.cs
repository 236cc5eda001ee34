/*
 * Covers both directions of replication with the central database.
 * UploadRepo.CreateReplicationFile gathers a signed-in owner's not-yet-uploaded rows into a
 * DataSet, and its Mark…AsSynchronised calls exclude marked rows from the next package.
 * SyncRepo.SaveDataFromCentral and SaveDispatchInformation store such a DataSet, inserting rows
 * and updating those whose key already exists. Packages come either from CreateReplicationFile,
 * with DeleteNewRows emptying the tables so that storing them starts from scratch, or from
 * AddTable, one table per entity. Every test checks the stored values with Stored, which reads one
 * column of one keyed row.
 */
using System;
using System.Data;
using System.Linq;
using PelbeRo.Common;
using PelbeRo.Common.Repos;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// The replication with the central database: UploadRepo's package of a signed-in owner's new rows, and packages stored
    /// through SyncRepo (CentralRepo's Insert…/Update… procedures). Every row has IDs of the test's own.
    /// </summary>
    [Collection("DbObject")]
    public class ReplicationTests
    {
        /// <summary>
        /// A new owner is signed in for each test instance. Its ID fills Owner_ID, and the
        /// session's default location becomes the farm in packages.
        /// </summary>
        private readonly string m_OwnerId = TestDatabase.SignIn();
        private readonly string m_Id = TestDatabase.NewId();

        /// <summary>
        /// The owner's cow with a birth, a weighing, a treatment, a dispatch (and its message), a disease test and a new tag, none
        /// uploaded yet.
        /// </summary>
        private void InsertNewRows()
        {
            // The animal type goes in first, so that the cow's AnimalType_ID refers to a stored
            // type.
            TestDatabase.Insert("AnimalType", "AnimalType_ID, Description, AnimalGroup_ID", m_Id, "Nguni", "1");
            // The tag ends in ",1". The replacement tag below uses it as OldHRTag and moves to
            // ",2".
            TestDatabase.Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, Classification, AnimalStatus, HRTagNumber, AnimalGender, BirthDate, Weight",
                                m_Id, m_OwnerId, m_Id, "Cow", "Open", "HR" + m_Id + ",1", "Female", new DateTime(2020, 3, 4), 310m);
            TestDatabase.Insert("Birth", "Birth_ID, Dam_ID, ServingDate, PDResult", m_Id, m_Id, new DateTime(2023, 5, 1), true);
            TestDatabase.Insert("Weighing", "Weighing_ID, Animal_ID, WeighingDate, Weight", m_Id, m_Id, new DateTime(2024, 2, 1), 320m);
            TestDatabase.Insert("AnimalTreatment", "Treatment_ID, Animal_ID, Medicine, TreatmentDate, MeatWithdrawal", m_Id, m_Id, "Ivomec", new DateTime(2024, 2, 2), 35m);
            TestDatabase.Insert("DispatchHistory", "DispatchHistory_ID, Owner_ID, DispatchDate, Animal_ID, ReferenceNo, ADG", m_Id, m_OwnerId, new DateTime(2024, 2, 3),
                                m_Id, "REF1", 0.85m);
            TestDatabase.Insert("DispatchHistoryMessage", "DispatchHistoryMessage_ID, Owner_ID, Message", m_Id, m_OwnerId, "Dispatched");
            TestDatabase.Insert("AnimalDiseaseHistory", "AnimalDisease_ID, Animal_ID, TestDate, TestResult", m_Id, m_Id, new DateTime(2024, 1, 5), "Negative");
            TestDatabase.Insert("ReplacementTag", "ReplacementTag_ID, Animal_ID, OldHRTag, NewHRTag, ReplacementDate", m_Id, m_Id, "HR" + m_Id + ",1", "HR" + m_Id + ",2",
                                new DateTime(2024, 4, 2));
        }

        /// <summary>
        /// Takes the rows of InsertNewRows (and the owner) out again, as if the package went to another database.
        /// </summary>
        private void DeleteNewRows()
        {
            // Each entry is "Table.KeyColumn". Replacing "." with " WHERE " turns "Birth.Birth_ID"
            // into "DELETE FROM Birth WHERE Birth_ID = '<id>'".
            foreach (var l_Key in new[] { "Animal.Animal_ID", "Birth.Birth_ID", "Weighing.Weighing_ID", "AnimalTreatment.Treatment_ID",
                                          "DispatchHistory.DispatchHistory_ID", "AnimalDiseaseHistory.AnimalDisease_ID", "ReplacementTag.ReplacementTag_ID" })
                DbObject.ExecuteSQLStringNonSP("DELETE FROM " + l_Key.Replace(".", " WHERE ") + " = '" + m_Id + "'");
            // The owner is removed too, so that storing a package inserts it again. AnimalType,
            // DispatchHistoryMessage and the farm location are left in place.
            DbObject.ExecuteSQLStringNonSP("DELETE FROM Owner WHERE Owner_ID = '" + m_OwnerId + "'");
        }

        private static object Stored(string p_Table, string p_Key, string p_Id, string p_Column)
        {
            // Reads p_Column of the single row whose p_Key equals p_Id. Single throws if the row
            // is missing or matched more than once.
            return DbObject.ExecuteSQLString("SELECT " + p_Column + " FROM " + p_Table + " WHERE " + p_Key + " = '" + p_Id + "'", p_Table).Rows.Cast<DataRow>().Single()[0];
        }

        private static object[] Ids(DataSet p_Package, string p_Table, string p_Key)
        {
            // The key values of a package table in row order, for comparison as an object array.
            return p_Package.Tables[p_Table].Rows.Cast<DataRow>().Select(l_Row => l_Row[p_Key]).ToArray();
        }

        /// <summary>
        /// A package table whose column types are those of the first row's values.
        /// </summary>
        private static DataTable AddTable(DataSet p_Package, string p_Name, string p_Columns, params object[][] p_Rows)
        {
            // The new table is added to the package under p_Name, which is the name SyncRepo looks
            // it up by.
            var l_Table = p_Package.Tables.Add(p_Name);
            var l_Names = p_Columns.Split(',').Select(l_Name => l_Name.Trim()).ToArray();
            for (var l_I = 0; l_I < l_Names.Length; l_I++)
                l_Table.Columns.Add(l_Names[l_I], p_Rows[0][l_I].GetType());
            foreach (var l_Row in p_Rows)
                l_Table.Rows.Add(l_Row);
            return l_Table;
        }

        [Fact]
        public void CreateReplicationFile_HoldsTheOwnersNewRows_AndMarkingThemLeavesNoneForTheNextPackage()
        {
            InsertNewRows();
            // The only Location row expected in the package is the session's default farm.
            string l_FarmId = SessionObject.defaultLocationID;

            DataSet l_Package = UploadRepo.CreateReplicationFile(m_OwnerId);

            Assert.Equal(new object[] { m_OwnerId }, Ids(l_Package, "Owner", "Owner_ID"));
            Assert.Equal(new object[] { l_FarmId }, Ids(l_Package, "Location", "Location_ID"));
            // These tables are keyed by their own name plus "_ID". AnimalTreatment and
            // AnimalDiseaseHistory use other key names and are checked separately.
            foreach (var l_Table in new[] { "Animal", "Birth", "Weighing", "DispatchHistory", "DispatchHistoryMessage" })
                Assert.Equal(new object[] { m_Id }, Ids(l_Package, l_Table, l_Table + "_ID"));
            Assert.Equal(new object[] { m_Id }, Ids(l_Package, "AnimalTreatment", "Treatment_ID"));
            Assert.Equal(new object[] { m_Id }, Ids(l_Package, "AnimalDiseaseHistory", "AnimalDisease_ID"));

            // An animal added after the package was built.
            TestDatabase.Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, AnimalStatus", "N" + m_Id, m_OwnerId, m_Id, "Open");
            // Owners, locations and dispatch messages are marked without a table. The other calls
            // mark only the rows of the package table they are given, so the animal inserted after
            // the package was built stays unmarked.
            UploadRepo.MarkOwnersAsSynchronised();
            UploadRepo.MarkLocationsAsSynchronised();
            UploadRepo.MarkAnimalsAsSynchronised(l_Package.Tables["Animal"]);
            UploadRepo.MarkBirthsAsSynchronised(l_Package.Tables["Birth"]);
            UploadRepo.MarkWeighingsAsSynchronised(l_Package.Tables["Weighing"]);
            UploadRepo.MarkAnimalTreatmentsAsSynchronised(l_Package.Tables["AnimalTreatment"]);
            UploadRepo.MarkDispatchHistoriesAsSynchronised(l_Package.Tables["DispatchHistory"]);
            UploadRepo.MarkDispatchHistoryMessagesAsSynchronised();
            UploadRepo.MarkAnimalDiseaseHistoriesAsSynchronised(l_Package.Tables["AnimalDiseaseHistory"]);

            DataSet l_Next = UploadRepo.CreateReplicationFile(m_OwnerId);
            // The next package holds only the later animal. Every marked table comes back empty.
            Assert.Equal(new object[] { "N" + m_Id }, Ids(l_Next, "Animal", "Animal_ID"));
            foreach (var l_Table in new[] { "Owner", "Location", "Birth", "Weighing", "AnimalTreatment", "DispatchHistory", "DispatchHistoryMessage",
                                            "AnimalDiseaseHistory" })
                Assert.Empty(l_Next.Tables[l_Table].Rows);
        }

        [Fact]
        public void SaveDataFromCentral_InsertsAPackagesRows_AndUpdatesThemTheSecondTime()
        {
            InsertNewRows();
            // The farm gets a city and a CRP address before the package is built, so those values
            // travel with it.
            DbObject.ExecuteSQLStringNonSP("UPDATE Location SET City = 'Bethlehem', Address1_CRP = 'PO Box 1' WHERE Location_ID = '" + SessionObject.defaultLocationID + "'");
            DataSet l_Package = UploadRepo.CreateReplicationFile(m_OwnerId);
            DeleteNewRows();
            // A disease test recorded without its date.
            l_Package.Tables["AnimalDiseaseHistory"].Rows[0]["TestDate"] = DBNull.Value;
            var l_Sync = new SyncRepo();

            // The first store inserts every row, since DeleteNewRows removed them. The farm was
            // never deleted, so it is updated instead.
            l_Sync.SaveDataFromCentral(l_Package, m_OwnerId);

            // The owner row deleted earlier is back with its name from the package.
            Assert.Equal("Test owner", Stored("Owner", "Owner_ID", m_OwnerId, "OwnerName"));
            // The farm, already stored here, keeps the City and the CRP address of the package.
            Assert.Equal("Bethlehem", Stored("Location", "Location_ID", SessionObject.defaultLocationID, "City"));
            Assert.Equal("PO Box 1", Stored("Location", "Location_ID", SessionObject.defaultLocationID, "Address1_CRP"));
            Assert.Equal("HR" + m_Id + ",1", Stored("Animal", "Animal_ID", m_Id, "HRTagNumber"));
            Assert.Equal(m_Id, Stored("Birth", "Birth_ID", m_Id, "Dam_ID"));
            Assert.Equal(320m, Stored("Weighing", "Weighing_ID", m_Id, "Weight"));
            Assert.Equal("Ivomec", Stored("AnimalTreatment", "Treatment_ID", m_Id, "Medicine"));
            Assert.Equal("REF1", Stored("DispatchHistory", "DispatchHistory_ID", m_Id, "ReferenceNo"));
            Assert.Equal("Negative", Stored("AnimalDiseaseHistory", "AnimalDisease_ID", m_Id, "TestResult"));

            // The package is changed in place and stored again. The rows now exist, so each change
            // must arrive through an update.
            l_Package.Tables["Owner"].Rows[0]["OwnerName"] = "Renamed owner";
            l_Package.Tables["Animal"].Rows[0]["Classification"] = "Heifer";
            l_Package.Tables["Birth"].Rows[0]["CancelReason"] = "Aborted";
            l_Package.Tables["Weighing"].Rows[0]["Weight"] = 330m;
            l_Package.Tables["AnimalTreatment"].Rows[0]["Medicine"] = "Dectomax";
            l_Package.Tables["DispatchHistory"].Rows[0]["ReferenceNo"] = "REF2";
            l_Sync.SaveDataFromCentral(l_Package, m_OwnerId);

            Assert.Equal("Renamed owner", Stored("Owner", "Owner_ID", m_OwnerId, "OwnerName"));
            Assert.Equal("Heifer", Stored("Animal", "Animal_ID", m_Id, "Classification"));
            Assert.Equal("Aborted", Stored("Birth", "Birth_ID", m_Id, "CancelReason"));
            Assert.Equal(330m, Stored("Weighing", "Weighing_ID", m_Id, "Weight"));
            Assert.Equal("Dectomax", Stored("AnimalTreatment", "Treatment_ID", m_Id, "Medicine"));
            Assert.Equal("REF2", Stored("DispatchHistory", "DispatchHistory_ID", m_Id, "ReferenceNo"));
        }

        [Fact]
        public void SaveDataFromCentral_StoresReferenceTables_AndUpdatesThemTheSecondTime()
        {
            var l_Package = new DataSet();
            // The empty Parent_ID is read back below as NULL.
            AddTable(l_Package, "AnimalType", "AnimalType_ID, Parent_ID, Description, IsActive, AnimalGroup_ID", new object[] { m_Id, "", "Boer goat", true, "1" });
            AddTable(l_Package, "AnimalStatus", "AnimalStatus_ID, Type, IsActive", new object[] { m_Id, "Sold", true });
            // Cities, countries, provinces and districts are updated first and inserted when the update finds no row.
            AddTable(l_Package, "Cities", "UCID, City, Country, Province, District, IsActive", new object[] { m_Id, "Bela-Bela", "ZA", "Limpopo", "Waterberg", true });
            AddTable(l_Package, "Countries", "URID, Country, PhoneCode, IsActive", new object[] { m_Id, "Namibia", "264", true });
            AddTable(l_Package, "Provinces", "Province_ID, Province, Country, IsActive", new object[] { m_Id, "Limpopo", "ZA", true });
            AddTable(l_Package, "Districts", "URID, Districts, PhoneCode, Country, Country_ID, Province_ID, IsActive",
                     new object[] { m_Id, "Waterberg", "014", "ZA", "ZA", m_Id, true });
            AddTable(l_Package, "TreatmentType", "TreatmentType_ID, Type, IsActive", new object[] { m_Id, "Dewormer", true });
            AddTable(l_Package, "Medicine", "Medicine_ID, ProductName, Description, TreatmentType_ID, Brand, IsActive, MeatWithdrawal",
                     new object[] { m_Id, "Valbazen", "Drench", m_Id, "Zoetis", true, 10m });
            var l_Sync = new SyncRepo();

            l_Sync.SaveDataFromCentral(l_Package, m_OwnerId);

            Assert.Equal("Boer goat", Stored("AnimalType", "AnimalType_ID", m_Id, "Description"));
            Assert.Equal(DBNull.Value, Stored("AnimalType", "AnimalType_ID", m_Id, "Parent_ID"));
            Assert.Equal("Sold", Stored("AnimalStatus", "AnimalStatus_ID", m_Id, "Type"));
            Assert.Equal("Bela-Bela", Stored("Cities", "UCID", m_Id, "City"));
            Assert.Equal("Namibia", Stored("Countries", "URID", m_Id, "Country"));
            Assert.Equal("Limpopo", Stored("Provinces", "Province_ID", m_Id, "Province"));
            Assert.Equal("Waterberg", Stored("Districts", "URID", m_Id, "Districts"));
            Assert.Equal("Dewormer", Stored("TreatmentType", "TreatmentType_ID", m_Id, "Type"));
            Assert.Equal(10m, Stored("Medicine", "Medicine_ID", m_Id, "MeatWithdrawal"));

            // Sets the name-like column of each reference table to "New " plus the table name, for
            // example Cities.City becomes "New Cities".
            foreach (var l_Change in new[] { new[] { "AnimalType", "Description" }, new[] { "AnimalStatus", "Type" }, new[] { "Cities", "City" },
                                            new[] { "Countries", "Country" }, new[] { "Provinces", "Province" }, new[] { "Districts", "Districts" },
                                            new[] { "TreatmentType", "Type" }, new[] { "Medicine", "ProductName" } })
                l_Package.Tables[l_Change[0]].Rows[0][l_Change[1]] = "New " + l_Change[0];
            // The second store finds each row already present and updates it.
            l_Sync.SaveDataFromCentral(l_Package, m_OwnerId);

            Assert.Equal("New AnimalType", Stored("AnimalType", "AnimalType_ID", m_Id, "Description"));
            Assert.Equal("New AnimalStatus", Stored("AnimalStatus", "AnimalStatus_ID", m_Id, "Type"));
            Assert.Equal("New Cities", Stored("Cities", "UCID", m_Id, "City"));
            Assert.Equal("New Countries", Stored("Countries", "URID", m_Id, "Country"));
            Assert.Equal("New Provinces", Stored("Provinces", "Province_ID", m_Id, "Province"));
            Assert.Equal("New Districts", Stored("Districts", "URID", m_Id, "Districts"));
            Assert.Equal("New TreatmentType", Stored("TreatmentType", "TreatmentType_ID", m_Id, "Type"));
            Assert.Equal("New Medicine", Stored("Medicine", "Medicine_ID", m_Id, "ProductName"));
        }

        [Fact]
        public void SaveDispatchInformation_StoresADispatchPackage()
        {
            InsertNewRows();
            DataSet l_Package = UploadRepo.CreateReplicationFile(m_OwnerId);
            // The dispatch package carries a Supplier table of the seller's personal details.
            AddTable(l_Package, "Supplier", "OwnerName, IDNumber, MobilePhone", new object[] { "Seller " + m_Id, "7001015800085", "0821234567" });
            DeleteNewRows();

            // Before this call, every row of the package has been deleted from the database.
            new SyncRepo().SaveDispatchInformation(l_Package);

            Assert.Equal("Open", Stored("Animal", "Animal_ID", m_Id, "AnimalStatus"));
            Assert.Equal("Negative", Stored("AnimalDiseaseHistory", "AnimalDisease_ID", m_Id, "TestResult"));
            Assert.Equal("Ivomec", Stored("AnimalTreatment", "Treatment_ID", m_Id, "Medicine"));
            // The seller arrives as a Location whose Description is the seller's name and whose
            // IsSupplier is true.
            Assert.Equal(true, Stored("Location", "Description", "Seller " + m_Id, "IsSupplier"));
            Assert.Equal(true, Stored("Birth", "Birth_ID", m_Id, "PDResult"));
            Assert.Equal(0.85m, Stored("DispatchHistory", "DispatchHistory_ID", m_Id, "ADG"));
            Assert.Equal(new DateTime(2024, 2, 1), Stored("Weighing", "Weighing_ID", m_Id, "WeighingDate"));
            // The replacement date travels as text.
            Assert.Equal(new DateTime(2024, 4, 2), Stored("ReplacementTag", "ReplacementTag_ID", m_Id, "ReplacementDate"));
        }

        [Fact]
        public void SaveDataFromCentral_RecordsThePackagesBackups_AndRefusesTheSamePackageAgain()
        {
            var l_Package = new DataSet();
            // One backup record with BackupNumber 3 for the owner.
            AddTable(l_Package, "Backups", "Backup_ID, Owner_ID, BackupNumber, UpdateDate", new object[] { m_Id, m_OwnerId, 3, new DateTime(2024, 5, 1) });
            var l_Sync = new SyncRepo();

            l_Sync.SaveDataFromCentral(l_Package, m_OwnerId);

            // The backup is stored, and the owner's backup list holds exactly that row.
            Assert.Equal(3, DbObject.GetAllBackupsForOwner(m_OwnerId).Rows.Cast<DataRow>().Single()["BackupNumber"]);
            // Storing the same Backups row again throws a plain Exception with the message
            // "Already exist", instead of updating it.
            Assert.Equal("Already exist", Assert.Throws<Exception>(() => l_Sync.SaveDataFromCentral(l_Package, m_OwnerId)).Message);
        }

        [Fact]
        public void SaveDataFromCentral_UpdatesABreedingWithSeasonAndAnimalDates()
        {
            var l_Package = new DataSet();
            var l_Breeding = AddTable(l_Package, "Breeding", "Breeding_ID, Dam_ID, Location_ID, BreedingType_ID, SeasonStartDate, AnimalStartDate, AnimalEndDate",
                                      new object[] { m_Id, m_Id, SessionObject.defaultLocationID, "1", new DateTime(2024, 1, 1), new DateTime(2024, 1, 10),
                                                     new DateTime(2024, 3, 1) });
            var l_Sync = new SyncRepo();
            // The first store inserts the breeding row with all three dates.
            l_Sync.SaveDataFromCentral(l_Package, m_OwnerId);

            // Stored again, the insert fails on the key and UpdateBreeding gets both the season and the animal dates.
            l_Breeding.Rows[0]["SeasonStartDate"] = new DateTime(2024, 1, 2);
            l_Breeding.Rows[0]["AnimalEndDate"] = new DateTime(2024, 3, 15);
            l_Sync.SaveDataFromCentral(l_Package, m_OwnerId);

            var l_Stored = DbObject.ExecuteSQLString("SELECT SeasonStartDate, AnimalStartDate, AnimalEndDate FROM Breeding WHERE Breeding_ID = '" + m_Id + "'", "Breeding");
            // SeasonStartDate and AnimalEndDate take their new values (2024-01-02 and 2024-03-15),
            // and AnimalStartDate keeps 2024-01-10.
            Assert.Equal(new object[] { new DateTime(2024, 1, 2), new DateTime(2024, 1, 10), new DateTime(2024, 3, 15) }, l_Stored.Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void SaveDataFromCentral_ConvertsTextAndBinaryValues()
        {
            var l_Package = new DataSet();
            // Ear tag capture dates travel as text; a blank one is stored as NULL.
            var l_Tags = AddTable(l_Package, "EarTags", "EarTag_ID, HRTagNumber, TagSize_ID, Owner_ID, CapturedDate",
                                  new object[] { m_Id, "HR" + m_Id + ",1", "1", m_OwnerId, new DateTime(2024, 6, 7, 8, 9, 10) });
            // The second tag's capture date is DBNull. Its column is DateTime, typed from the
            // first row.
            l_Tags.Rows.Add("X" + m_Id, "HR" + m_Id + ",2", "1", m_OwnerId, DBNull.Value);
            // An owner whose encrypted fields are binary is kept with those fields as '0x' hex text.
            var l_Owners = UploadRepo.GetAllOwnersForUpload(m_OwnerId).Clone();
            var l_Binary = new[] { "OwnerName", "IDNumber", "EmailAddress", "Address1", "Address2", "Address3", "Username", "Password" };
            foreach (var l_Name in l_Binary)
                l_Owners.Columns[l_Name].DataType = typeof(byte[]);
            var l_Owner = l_Owners.NewRow();
            l_Owner["Owner_ID"] = m_Id;
            // The four bytes 01 AB 00 FF are stored below as the text "0x01AB00FF": upper-case hex
            // with "0x" in front, the zero byte included.
            l_Owner["OwnerName"] = new byte[] { 0x01, 0xAB, 0x00, 0xFF };
            l_Owners.Rows.Add(l_Owner);
            l_Package.Tables.Add(l_Owners);

            new SyncRepo().SaveDataFromCentral(l_Package, m_OwnerId);
            Assert.Equal("0x01AB00FF", Stored("Owner", "Owner_ID", m_Id, "OwnerName"));
            // The binary Password column was left unset, so it stays NULL instead of becoming hex
            // text.
            Assert.Equal(DBNull.Value, Stored("Owner", "Owner_ID", m_Id, "Password"));
            // Stored again, the insert fails on the key and the update keeps the binary fields as the same hex text.
            l_Owner["OwnerName"] = new byte[] { 0x02, 0xCD };
            new SyncRepo().SaveDataFromCentral(l_Package, m_OwnerId);

            Assert.Equal(new DateTime(2024, 6, 7, 8, 9, 10), Stored("EarTags", "EarTag_ID", m_Id, "CapturedDate"));
            Assert.Equal(DBNull.Value, Stored("EarTags", "EarTag_ID", "X" + m_Id, "CapturedDate"));
            // The update rewrites OwnerName from the new two bytes, 02 CD, as "0x02CD".
            Assert.Equal("0x02CD", Stored("Owner", "Owner_ID", m_Id, "OwnerName"));
        }
    }
}
