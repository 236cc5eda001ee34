/*
 * Checks DbObject's connection handling, the owner's life cycle (insert, login, password change,
 * delete), the transaction log an owner update writes, and the reference lookups, all against the
 * test database. The class keeps no state. Each test signs in or inserts the owner it needs and
 * seeds its rows under a fresh ID. InsertOwner and UpdateOwner wrap DbObject's long positional
 * calls with fixed values, so a test varies only the ID, credentials or name it checks. Has scans
 * a whole lookup result, because the lookups return shared reference tables that other tests may
 * also have filled.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PelbeRo.Common;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// DbObject's connection, owners, their audit log and the lookups, each on rows of its own.
    /// </summary>
    [Collection("DbObject")]
    public class DbObjectOwnerTests
    {
        /// <summary>
        /// Only the ID, the username and the password vary; "Jan" near the end is what the login
        /// row later shows as FirstName. An ID that already exists makes the insert throw
        /// SqlException, as InsertProcedures_FailOnADuplicateKey checks.
        /// </summary>
        private static int InsertOwner(string p_OwnerId, string p_Username, string p_Password)
        {
            return DbObject.InsertOwner(p_OwnerId, "Farmer", "Owner " + p_OwnerId, "Contact", "7001015009087", "011", "012", "013", "082", "a@b.co.za",
                                        "Reg", "Vat", "1 Main Rd", "Farm", "", "Pretoria", "0001", "South Africa", "Gauteng", "Tshwane",
                                        p_Username, p_Password, "127.0.0.1", "Pet?", "Rex", "", "", "", "", "", "", "Jan", "");
        }

        /// <summary>
        /// Only the owner name varies. "BC1" and "Smith" come back as BreedersCertificate and
        /// LastName, and after an update FirstName reads back as DBNull. No credentials are passed,
        /// so the owner's login stays as it was.
        /// </summary>
        private static int UpdateOwner(string p_OwnerId, string p_OwnerName)
        {
            return DbObject.UpdateOwner(p_OwnerId, "Farmer", p_OwnerName, "Contact", "7001015009087", "011", "012", "013", "082", "a@b.co.za",
                                        "Reg", "Vat", "1 Main Rd", "Farm", "", "Pretoria", "0001", "South Africa", "Gauteng", "Tshwane",
                                        "127.0.0.1", "BC1", "", "", "", "", "", "", "Smith");
        }

        private static bool Has(DataTable p_Table, string p_Column, string p_Value)
        {
            // Each cell is compared through ToString(), so a non-string value still matches its
            // text form; an empty table gives false.
            return p_Table.Rows.Cast<DataRow>().Any(l_Row => l_Row[p_Column].ToString() == p_Value);
        }

        [Fact]
        public void StartConnection_UsesTheGivenConnection_AndRunsStatements()
        {
            TestDatabase.Open();
            // The connection is ended first so the test can check that StartConnection adopts and
            // opens the SqlConnection it is handed.
            DbObject.EndConnection();
            // Built from the "DbObject" connection string in the configuration file and left
            // unopened; the assertions expect StartConnection to open it.
            var l_Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["DbObject"].ConnectionString);
            string l_Id = TestDatabase.NewId();

            DbObject.StartConnection(l_Connection);

            Assert.Same(l_Connection, DbObject.sqlConnection);
            Assert.Equal(ConnectionState.Open, l_Connection.State);
            // ExecuteSQLStringNonSP runs the raw statement and returns the rows affected.
            // ExecuteSQLString returns a DataTable named by its second argument.
            Assert.Equal(1, DbObject.ExecuteSQLStringNonSP("INSERT INTO Backups (Backup_ID, BackupNumber) VALUES ('" + l_Id + "', 7)"));
            var l_Table = DbObject.ExecuteSQLString("SELECT BackupNumber FROM Backups WHERE Backup_ID = '" + l_Id + "'", "Backups");
            Assert.Equal("Backups", l_Table.TableName);
            Assert.Equal(7, l_Table.Rows[0]["BackupNumber"]);

            // AddTable finds a table of its name in any case and skips its SQL the second time.
            string l_Name = "WeighbridgeTicket" + l_Id.Replace("-", "");
            // Dashes are stripped from the ID so the name is a valid unquoted SQL identifier that
            // no other run uses.
            DbObject.AddTable(l_Name, "CREATE TABLE " + l_Name + " (Ticket_ID nvarchar(50) NOT NULL PRIMARY KEY)");
            // There is no assertion: the test passes as long as this repeated CREATE TABLE call
            // does not throw.
            DbObject.AddTable(l_Name, "CREATE TABLE " + l_Name + " (Ticket_ID nvarchar(50) NOT NULL PRIMARY KEY)");
        }

        [Fact]
        public void UpdateOwner_WritesATransactionLogRowWithTheRecordsChecksum()
        {
            // SignIn gives an owner whose login is "user" + ID with the password "secret", which
            // the lookup below relies on.
            string l_OwnerId = TestDatabase.SignIn();

            Assert.Equal(1, UpdateOwner(l_OwnerId, "First name"));
            // Two updates, so the log is expected to hold two rows whose checksums differ.
            Assert.Equal(1, UpdateOwner(l_OwnerId, "Second name"));

            var l_Owner = DbObject.GetOwnerForLogin("user" + l_OwnerId, "secret").Rows[0];
            Assert.Equal(new object[] { "Second name", "BC1", "Smith", DBNull.Value },
                         new[] { l_Owner["OwnerName"], l_Owner["BreedersCertificate"], l_Owner["LastName"], l_Owner["FirstName"] });
            var l_Log = DbObject.GetTransactionLogByID(l_OwnerId).Rows;
            Assert.Equal(2, l_Log.Count);
            // The log's UserID is the signed-in username, not the owner ID.
            Assert.Equal("user" + l_OwnerId, l_Log[0]["UserID"]);
            // The checksum follows the record's state, so each update logs another one.
            Assert.NotEqual("", l_Log[0]["Validate_Code"].ToString());
            Assert.NotEqual(l_Log[0]["Validate_Code"], l_Log[1]["Validate_Code"]);
        }

        [Fact]
        public void Owner_IsInserted_LogsInWithItsPasswordOnly_ChangesIt_AndIsDeleted()
        {
            TestDatabase.Open();
            string l_OwnerId = TestDatabase.NewId(), l_User = "u" + l_OwnerId;

            Assert.Equal(1, InsertOwner(l_OwnerId, l_User, "pw1"));
            var l_Owner = DbObject.GetOwnerForLogin(l_User, "pw1").Rows[0];
            // A newly inserted owner is not registered online.
            Assert.Equal(new object[] { l_OwnerId, "Jan", false }, new[] { l_Owner["Owner_ID"], l_Owner["FirstName"], l_Owner["RegisteredOnline"] });
            // A wrong password gives an empty table rather than an error.
            Assert.Equal(0, DbObject.GetOwnerForLogin(l_User, "wrong").Rows.Count);

            Assert.Equal(1, DbObject.UpdateOwnerPassword(l_OwnerId, "pw2"));
            Assert.Equal(1, DbObject.UpdateOwnerRegisteredOnline(l_OwnerId));
            // After the change, the old password no longer logs in, and the new one shows
            // RegisteredOnline set by the previous call.
            Assert.Equal(0, DbObject.GetOwnerForLogin(l_User, "pw1").Rows.Count);
            Assert.Equal(true, DbObject.GetOwnerForLogin(l_User, "pw2").Rows[0]["RegisteredOnline"]);

            Assert.Equal(1, DbObject.DeleteOwner(l_OwnerId));
            // Once deleted, the owner can't log in with any password.
            Assert.Equal(0, DbObject.GetOwnerForLogin(l_User, "pw2").Rows.Count);
        }

        [Fact]
        public void Lookups_ReturnTheirReferenceRows()
        {
            string l_OwnerId = TestDatabase.SignIn();
            string l_Id = TestDatabase.NewId();
            // Each reference row is keyed by l_Id, so Has can pick it out among the rows other
            // tests have added to the same table.
            TestDatabase.Insert("AnimalClassification", "Classification_ID, Type, IsActive", l_Id, "Stud", true);
            TestDatabase.Insert("TreatmentProcedure", "Procedure_ID, Type, IsActive", l_Id, "Dipping", true);
            TestDatabase.Insert("TreatmentAdministrator", "Admin_ID, Type, IsActive", l_Id, "Vet", true);
            TestDatabase.Insert("TreatmentType", "TreatmentType_ID, Type, IsActive", l_Id, "Dip", true);
            TestDatabase.Insert("LocationTypes", "LocationType_ID, Type, IsActive", l_Id, "Camp", true);
            TestDatabase.Insert("Countries", "URID, Country, IsActive", l_Id, "Country " + l_Id, true);
            // The chain of lookups: the province names its country by text, and the district below
            // points at the province by ID. These are the values the two filtered lookups take.
            TestDatabase.Insert("Provinces", "Province_ID, Province, Country, IsActive", l_Id, "Limpopo", "Country " + l_Id, true);
            TestDatabase.Insert("Districts", "URID, Districts, Province_ID, IsActive", l_Id, "Vhembe", l_Id, true);
            // The species "S" has an empty Parent_ID. The breed "B" names it as parent, and the
            // colour mapping ties Red to the breed.
            TestDatabase.Insert("AnimalType", "AnimalType_ID, Parent_ID, Description, IsActive, AnimalGroup_ID", "S" + l_Id, "", "Cattle", true, "1");
            TestDatabase.Insert("AnimalType", "AnimalType_ID, Parent_ID, Description, IsActive, AnimalGroup_ID", "B" + l_Id, "S" + l_Id, "Bonsmara", true, "1");
            TestDatabase.Insert("AnimalColour", "Colour_ID, Type, IsActive", l_Id, "Red", true);
            TestDatabase.Insert("AnimalColourMapping", "AnimalColourMapping_ID, Colour_ID, AnimalType_ID, IsActive", l_Id, l_Id, "B" + l_Id, true);
            // One supplier and one dispatch location for this owner, so each single-kind lookup
            // gives one row and the combined lookup gives two.
            TestDatabase.Insert("Location", "Location_ID, Owner_ID, Description, IsSupplier, IsDispatch", "S" + l_Id, l_OwnerId, "Supplier", true, false);
            TestDatabase.Insert("Location", "Location_ID, Owner_ID, Description, IsSupplier, IsDispatch", "D" + l_Id, l_OwnerId, "Abattoir", false, true);

            Assert.True(Has(DbObject.GetAllAnimalClassifications(), "Classification_ID", l_Id));
            Assert.True(Has(DbObject.GetAllTreatmentProcedures(), "Procedure_ID", l_Id));
            Assert.True(Has(DbObject.GetAllTreatmentAdministrators(), "Admin_ID", l_Id));
            Assert.True(Has(DbObject.GetAllTreatmentTypes(), "TreatmentType_ID", l_Id));
            Assert.True(Has(DbObject.GetAllLocationTypes(), "LocationType_ID", l_Id));
            // "Open" is not seeded here; it is expected to be among the statuses already.
            Assert.True(Has(DbObject.GetAllAnimalStatus(), "Type", "Open"));
            Assert.True(Has(DbObject.GetAllCountries(), "URID", l_Id));
            Assert.Equal("Limpopo", DbObject.GetAllProvincesByCountry("Country " + l_Id).Rows.Cast<DataRow>().Single()["Province"]);
            Assert.Equal("Vhembe", DbObject.GetAllDistrictsByProvince(l_Id).Rows.Cast<DataRow>().Single()["Districts"]);
            // Species are the top-level types, breeds their children.
            Assert.True(Has(DbObject.GetAllMainAnimalBreeds("1"), "AnimalType_ID", "S" + l_Id));
            Assert.False(Has(DbObject.GetAllMainAnimalBreeds("1"), "AnimalType_ID", "B" + l_Id));
            Assert.Equal("B" + l_Id, DbObject.GetAllAnimalTypesForBreed("S" + l_Id).Rows.Cast<DataRow>().Single()["AnimalType_ID"]);
            // Asked about the breed, the lookup gives its parent species' description, "Cattle",
            // as AnimalType.
            Assert.Equal("Cattle", DbObject.GetAnimalTypeInfoForBreedID("B" + l_Id).Rows[0]["AnimalType"]);
            Assert.Equal("Red", DbObject.GetAllAnimalColours("B" + l_Id).Rows.Cast<DataRow>().Single()["Type"]);
            Assert.Equal("S" + l_Id, DbObject.GetAllSuppliersForOwner(l_OwnerId).Rows.Cast<DataRow>().Single()["Location_ID"]);
            Assert.Equal("D" + l_Id, DbObject.GetAllDispatchDestinationsForOwner(l_OwnerId).Rows.Cast<DataRow>().Single()["Location_ID"]);
            Assert.Equal(2, DbObject.GetAllSupplierDispatchLocations(l_OwnerId).Rows.Count);
            Assert.Equal("Supplier", DbObject.GetSupplier("S" + l_Id).Rows[0]["Description"]);
        }

        [Fact]
        public void InsertProcedures_FailOnADuplicateKey()
        {
            string l_OwnerId = TestDatabase.SignIn();
            string l_BirthId = TestDatabase.NewId();
            // A birth with empty dam and sire IDs; only its ID matters for the duplicate check.
            DbObject.InsertBirth(l_BirthId, "", "", DateTime.Today, DateTime.Today, false, "", "", DateTime.Today, "1", "0");

            // The signed-in owner's ID already exists, so the insert throws even though the
            // username is new.
            Assert.Throws<SqlException>(() => InsertOwner(l_OwnerId, "other" + l_OwnerId, "pw"));
            Assert.Throws<SqlException>(() => DbObject.InsertBirth(l_BirthId, "", "", DateTime.Today, DateTime.Today, false, "", "", DateTime.Today, "1", "0"));
        }
    }
}
