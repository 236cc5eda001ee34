/*
 * Covers DbObject's and BrandMarks' calls for brand marks, reminders, the calendar, disease
 * history, replacement tags, medicine and disease lookups, owner and regional settings, scale
 * weighings and duplicate keys. Each test instance signs in its own owner and builds every key
 * from m_Id. The constructor inserts the breed m_Id, the paddock "P" + m_Id and the cow "C" + m_Id
 * in that order, so the cow can refer to both. Several other rows (reminder, calendar event,
 * disease history, association, backup) reuse m_Id itself as their key, each in its own table.
 * Where no getter returns the columns checked, the test reads the raw table through
 * ExecuteSQLString.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PelbeRo.Common;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// DbObject's medicines, diseases, replacement tags, reminders, calendar, settings and BrandMarks, for a signed-in owner
    /// of the test's own with one cow (animal group Livestock) in a paddock of the farm.
    /// </summary>
    [Collection("DbObject")]
    public class DbObjectSecondHalfTests
    {
        private readonly string m_OwnerId = TestDatabase.SignIn();
        private readonly string m_Id = TestDatabase.NewId();
        /// <summary>
        /// Assigned in the constructor, because it is built from m_Id.
        /// </summary>
        private readonly string m_CowId;

        public DbObjectSecondHalfTests()
        {
            m_CowId = "C" + m_Id;
            TestDatabase.Insert("AnimalType", "AnimalType_ID, Description, AnimalGroup_ID", m_Id, "Nguni", "1");
            TestDatabase.Insert("Location", "Location_ID, ParentLocation_ID, Owner_ID, Description", "P" + m_Id, SessionObject.defaultLocationID, m_OwnerId, "Camp");
            // The cow has a paddock but no Location_ID. Its tag, "HR{m_Id},1", is what the
            // calendar, replacement-tag and scale tests expect or look it up by.
            TestDatabase.Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, AnimalStatus, Paddock_ID, HRTagNumber, AnimalGender",
                                m_CowId, m_OwnerId, m_Id, "Open", "P" + m_Id, "HR" + m_Id + ",1", "Female");
        }

        [Fact]
        public void BrandMarks_AreStoredForTheAnimal()
        {
            Assert.Equal(1, BrandMarks.InsertAnimalBrandMark(m_CowId, 1, 2, 3));
            // A second mark for the same animal, with zeros in the unused slots, is stored as a
            // separate row.
            Assert.Equal(1, BrandMarks.InsertAnimalBrandMark(m_CowId, 4, 0, 0));

            // Sorting by the first brand (1, then 4) makes the comparison independent of the order
            // in which the rows come back.
            Assert.Equal(new[] { new object[] { 1, 2, 3 }, new object[] { 4, 0, 0 } },
                         BrandMarks.GetBrandMarkByAnimalID(m_CowId).Rows.Cast<DataRow>().Select(l_Row => new[] { l_Row["Brand_ID1"], l_Row["Brand_ID2"], l_Row["Brand_ID3"] })
                                   .OrderBy(l_Marks => l_Marks[0]));
        }

        [Fact]
        public void ReminderAndCalendarEvent_AreFoundByTheirDates_AndTheEventMadeInactive()
        {
            // The times matter: 10:00 on 3 March and 09:30 on 5 March both fall after midnight of
            // the end dates passed below.
            Assert.Equal(1, DbObject.InsertReminder(m_Id, m_OwnerId, m_CowId, new DateTime(2024, 3, 3, 10, 0, 0), "Dip the cow"));
            Assert.Equal(1, DbObject.InsertCalendar(m_Id, m_OwnerId, "R" + m_Id, new DateTime(2024, 3, 5, 9, 30, 0), "Vaccinate", null, "", null, null));
            // The event is linked to the cow by ID and, in the next call, to the paddock by
            // location. That second link has no HRTagNumber, so the read-back shows its Location,
            // "Camp", instead.
            Assert.Equal(1, DbObject.InsertCalendarAnimals("1" + m_Id, m_Id, m_CowId, null));
            Assert.Equal(1, DbObject.InsertCalendarAnimals("2" + m_Id, m_Id, "", "P" + m_Id));

            // A range takes in the whole of its last day.
            Assert.Equal("Dip the cow", DbObject.GetAllRemindersBetweenDates(new DateTime(2024, 3, 1), new DateTime(2024, 3, 3), m_OwnerId, "1").Rows[0]["Note"]);
            Assert.Equal(m_Id, DbObject.GetAllRemindersBetweenDatesByLocation(new DateTime(2024, 3, 3), new DateTime(2024, 3, 3), m_OwnerId, "P" + m_Id, "1")
                                       .Rows[0]["Reminder_ID"]);
            // Single-date lookups also find rows whose time on that day is not midnight.
            Assert.Equal(m_Id, DbObject.GetAllRemindersByDate(new DateTime(2024, 3, 3), m_OwnerId).Rows[0]["Reminder_ID"]);
            Assert.Equal("Vaccinate", DbObject.GetAllCalendarEventsByDateRange(m_OwnerId, new DateTime(2024, 3, 1), new DateTime(2024, 3, 5)).Rows[0]["Comments"]);
            Assert.Equal(m_Id, DbObject.GetCalendarEventByDate(m_OwnerId, new DateTime(2024, 3, 5)).Rows[0]["Calendar_ID"]);
            Assert.Equal(new object[] { "HR" + m_Id + ",1", "Camp" },
                         DbObject.GetAllCalendarAnimalsByCalendarID(m_Id).Rows.Cast<DataRow>().Select(l_Row => l_Row["HRTagNumber"] is DBNull ? l_Row["Location"] : l_Row["HRTagNumber"]));

            // Marking the event inactive hides it from both the range lookup and the lookup for
            // the whole owner.
            Assert.Equal(1, DbObject.UpdateCalendarInactive(m_Id));
            Assert.Equal(0, DbObject.GetAllCalendarEventsByDateRange(m_OwnerId, new DateTime(2024, 3, 1), new DateTime(2024, 3, 5)).Rows.Count);
            Assert.Equal(0, DbObject.GetAllCalendarEventsByOwner(m_OwnerId).Rows.Count);
        }

        [Fact]
        public void DiseaseHistoryAndReplacementTag_AreStoredForTheAnimal()
        {
            // The read-back below checks only the disease ID, the test date, the result
            // "Negative", the mobile number "082", an empty PostalAddress3 and the titre "1:40".
            Assert.Equal(1, DbObject.InsertAnimalDiseaseHistory(m_Id, m_CowId, "D" + m_Id, new DateTime(2024, 4, 1), "Onderstepoort", "R1", "J Smit", "Dr Vet",
                                                                "V1", "Negative", "012", "013", "082", "vet@example.org", "L1", "Vet Practice", "1 Main St", "",
                                                                "", "Pretoria", "ZA", "Gauteng", "Tshwane", "PO Box 1", "", null, "Pretoria", "0001",
                                                                "ELISA", "1:40", "Brucellosis test", "IU"));
            // The old and new HR tags, the replacement date and the new RFID are what the getter
            // is expected to return.
            Assert.Equal(1, DbObject.InsertReplacementTag(m_Id, m_CowId, "HR" + m_Id + ",1", "", "HR" + m_Id + ",2", "", "Lost", new DateTime(2024, 4, 2), "", "RF2"));

            // The query selects exactly the six columns, in the order ItemArray is compared
            // against.
            var l_Test = DbObject.ExecuteSQLString("SELECT Disease_ID, TestDate, TestResult, MobileNo, PostalAddress3, DiseaseTitre FROM AnimalDiseaseHistory " +
                                                   "WHERE Animal_ID = '" + m_CowId + "'", "AnimalDiseaseHistory").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "D" + m_Id, new DateTime(2024, 4, 1), "Negative", "082", DBNull.Value, "1:40" }, l_Test.ItemArray);
            var l_Tag = DbObject.GetAllReplacementTagInfoByAnimalID(m_CowId).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "HR" + m_Id + ",1", "HR" + m_Id + ",2", new DateTime(2024, 4, 2), "RF2" },
                         new[] { l_Tag["OldHRTag"], l_Tag["NewHRTag"], l_Tag["ReplacementDate"], l_Tag["NewRFIDNo"] });
        }

        [Fact]
        public void MedicineAndDiseaseLookups_GiveTheActiveRows()
        {
            TestDatabase.Insert("Medicine", "Medicine_ID, ProductName, IsActive", m_Id, "Ivomec " + m_Id, true);
            // An inactive medicine with the same suffix. The Where below would find two IDs if the
            // lookup did not leave it out.
            TestDatabase.Insert("Medicine", "Medicine_ID, ProductName, IsActive", "X" + m_Id, "Old " + m_Id, false);
            TestDatabase.Insert("MedicalTreatmentType", "MedicalTreatmentType_ID, TreatmentName, IsActive", m_Id, "Worms " + m_Id, true);
            TestDatabase.Insert("TreatmentProduct", "TreatmentProduct_ID, MedicalTreatmentType_ID, Medicine_ID, IsActive", m_Id, m_Id, m_Id, true);
            TestDatabase.Insert("Disease", "Disease_ID, Type, IsActive", m_Id, "Anthrax " + m_Id, true);
            TestDatabase.Insert("DiseaseTest", "DiseaseTest_ID, DiseaseCode, Description", m_Id, "T" + m_Id, "Blood smear");

            var l_Medicines = DbObject.GetAllMedicineNames();
            // Drop-down lookups have an ID and a text column only.
            Assert.Equal(2, l_Medicines.Columns.Count);
            Assert.Equal(new object[] { m_Id }, l_Medicines.Rows.Cast<DataRow>().Where(l_Row => l_Row[1].ToString().EndsWith(m_Id)).Select(l_Row => l_Row[0]));
            // Looked up in lower case, so the name match is expected to ignore case.
            Assert.Equal(m_Id, DbObject.GetMedicineByName("ivomec " + m_Id).Rows[0]["Medicine_ID"]);
            Assert.Equal("Ivomec " + m_Id, DbObject.GetMedicineByID(m_Id).Rows[0]["ProductName"]);
            Assert.Equal(m_Id, DbObject.GetAllMedicalTreatmentNamesByMedicine("Ivomec " + m_Id).Rows.Cast<DataRow>().Single()[0]);
            Assert.Equal("Worms " + m_Id, DbObject.GetMedicalTreatmentByID(m_Id).Rows[0]["TreatmentName"]);
            Assert.Contains(DbObject.GetAllMedicalTreatmentNames().Rows.Cast<DataRow>(), l_Row => l_Row[0].Equals(m_Id));
            Assert.Contains(DbObject.GetAllDiseases().Rows.Cast<DataRow>(), l_Row => l_Row["Type"].Equals("Anthrax " + m_Id));
            Assert.Contains(DbObject.GetAllDiseaseTests().Rows.Cast<DataRow>(), l_Row => l_Row["Description"].Equals("Blood smear"));
        }

        [Fact]
        public void OwnerAndRegionalSettings_AreStoredAndChanged()
        {
            // The currency is keyed by m_Id, so the regional setting below can refer to it and the
            // symbol "R" can come back.
            TestDatabase.Insert("Currency", "Currency_ID, Currency, Symbol", m_Id, "Rand", "R");

            Assert.Equal(1, DbObject.InsertOwnerSettings(m_OwnerId, 300m));
            // The setting's ID is not given to the insert, so it is read back before the update.
            string l_SettingId = DbObject.GetOwnerSetting(m_OwnerId).Rows[0]["OwnerSetting_ID"].ToString();
            Assert.Equal(1, DbObject.UpdateOwnerSettings(l_SettingId, 350.5m));
            Assert.Equal(350.5m, DbObject.GetOwnerSetting(m_OwnerId).Rows.Cast<DataRow>().Single()["RequiredWeight"]);

            // m_Id is the currency ID here; it comes back as Symbol "R", alongside Weight "kg" and
            // VAT 15.
            Assert.Equal(1, DbObject.InsertRegionalSetting(m_Id, "kg", 15m));
            var l_Region = DbObject.GetRegionalSettings().Rows[0];
            Assert.Equal(new object[] { "R", "kg", 15m }, new[] { l_Region["Symbol"], l_Region["Weight"], l_Region["VAT"] });
            // Saving again replaces the owner's settings; blanks and a zero VAT are stored as NULL.
            Assert.Equal(1, DbObject.InsertRegionalSetting("", "", 0m));
            // Single() checks that the second save left one row rather than adding another.
            l_Region = DbObject.GetRegionalSettings().Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value, DBNull.Value }, new[] { l_Region["Currency_ID"], l_Region["Weight"], l_Region["VAT"] });
        }

        [Fact]
        public void InsertWeighingFromScale_StoresTheAverageDailyGainOfTheEarlierWeighings()
        {
            // Two weighings 100 days apart, 1 January to 10 April 2024 (31 + 29 + 31 + 9 days,
            // since 2024 is a leap year), rising from 20 to 60 kg.
            DbObject.InsertWeighing(TestDatabase.NewId(), m_CowId, new DateTime(2024, 1, 1), 20m, 0m, "", false, false);
            DbObject.InsertWeighing(TestDatabase.NewId(), m_CowId, new DateTime(2024, 4, 10), 60m, 0m, "", false, false);

            Assert.Equal(1, DbObject.InsertWeighingFromScale(m_CowId, "HR" + m_Id + ",1", new DateTime(2024, 5, 1), 70m));

            // A check at 16:00 on the same day matches, and one on the next day does not, so tag,
            // weight and calendar day must all agree.
            Assert.True(DbObject.EntryExistForWeightDate("HR" + m_Id + ",1", 70m, new DateTime(2024, 5, 1, 16, 0, 0)));
            Assert.False(DbObject.EntryExistForWeightDate("HR" + m_Id + ",1", 70m, new DateTime(2024, 5, 2)));
            // (60 - 20) kg over the 100 days between the first and the last weighing.
            Assert.Equal(0.4m, DbObject.ExecuteSQLString("SELECT ADG FROM Weighing WHERE Animal_ID = '" + m_CowId + "' AND Weight = 70", "Weighing").Rows[0][0]);
        }

        [Fact]
        public void InsertProcedures_RefuseADuplicateKey()
        {
            // SyncRepo inserts first and updates when the insert throws.
            DbObject.InsertAssociation(m_Id, "Nguni Society", true);
            DbObject.InsertCalendarAnimals(m_Id, m_Id, m_CowId, null);
            // The backup is recorded with number 1, and the identical call below hits the same
            // key.
            DbObject.InsertBackupsForOwner(m_Id, m_OwnerId, 1, DateTime.Now);

            Assert.Throws<SqlException>(() => DbObject.InsertAssociation(m_Id, "Nguni Society", true));
            Assert.Throws<SqlException>(() => DbObject.InsertCalendarAnimals(m_Id, m_Id, m_CowId, null));
            // A backup already recorded is reported by a count of 0, which SyncRepo turns into "Already exist".
            Assert.Equal(0, DbObject.InsertBackupsForOwner(m_Id, m_OwnerId, 1, DateTime.Now));
        }
    }
}
