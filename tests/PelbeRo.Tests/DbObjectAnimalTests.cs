/*
 * Exercises DbObject's animal, treatment, birth and weighing calls against the test database,
 * writing through DbObject or AnimalRepo and then reading the rows back through DbObject's
 * getters. xUnit builds a new instance for each test, so every test signs in its own owner and
 * gets its own m_Id. The field initialisers run before the constructor, so both values exist when
 * it inserts the breed and the paddock that the animals point at. Every key and tag is derived
 * from m_Id, which keeps one test's rows apart from the rows of the others that share the
 * "DbObject" collection.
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
    /// DbObject's animals, treatments, births and weighings for a signed-in owner of the test's own, with a breed (animal
    /// group Livestock) and a paddock on the owner's farm.
    /// </summary>
    [Collection("DbObject")]
    public class DbObjectAnimalTests
    {
        private readonly string m_OwnerId = TestDatabase.SignIn();
        /// <summary>
        /// m_Id is the breed's ID, the prefix of every animal ID (m_Id + number) and, with "P" in
        /// front, the paddock's ID.
        /// </summary>
        private readonly string m_Id = TestDatabase.NewId();

        public DbObjectAnimalTests()
        {
            TestDatabase.Insert("AnimalType", "AnimalType_ID, Description, IsActive, AnimalGroup_ID", m_Id, "Bonsmara", true, "1");
            // The paddock sits under SessionObject.defaultLocationID, the same location
            // InsertAnimal puts animals on, and its Description "Camp" is what an animal's Paddock
            // column is later expected to show.
            TestDatabase.Insert("Location", "Location_ID, ParentLocation_ID, Owner_ID, Description", "P" + m_Id, SessionObject.defaultLocationID, m_OwnerId, "Camp");
        }

        /// <summary>
        /// An open animal of the test's breed on the farm, tagged "HR{id},{p_No}"; returns its ID.
        /// </summary>
        private string InsertAnimal(string p_No, string p_Gender, decimal? p_Weight = null)
        {
            // The ID and the tag are built from m_Id and p_No, so p_No must differ between animals
            // in one test. For example, p_No "2" gives ID m_Id + "2" and tag "HR{m_Id},2", the
            // SireTag the birth test expects. p_Weight stays null unless a weight is given.
            TestDatabase.Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, AnimalStatus, Location_ID, Paddock_ID, HRTagNumber, AnimalGender, Weight",
                                m_Id + p_No, m_OwnerId, m_Id, "Open", SessionObject.defaultLocationID, "P" + m_Id, "HR" + m_Id + "," + p_No, p_Gender, p_Weight);
            return m_Id + p_No;
        }

        [Fact]
        public void Animal_IsFoundByTagAndRfid_AndItsStatusWeightAndPaddockChange()
        {
            string l_Tag = "HR" + m_Id + ",1";
            // Of the positional arguments, the test relies on the tag l_Tag and the RFID "RF" +
            // m_Id, because it looks the animal up by both, and on the returned ID being the one
            // those lookups give back.
            string l_AnimalId = new AnimalRepo().InsertAnimal(m_Id, "", "Open", SessionObject.defaultLocationID, null, new DateTime(2023, 1, 2), "Female", "", "", "",
                                                              l_Tag, "", "", "", 250m, "", "RF" + m_Id, "", "", DateTime.Today, "", "", 0, "", null, 0,
                                                              "", "", "", "", "", "");

            Assert.Equal(l_AnimalId, DbObject.GetAnimalByAnimalTag(l_Tag, m_OwnerId).Rows[0]["Animal_ID"]);
            // The tag lookup is scoped to the owner: the same tag under any other owner ID gives
            // no rows, not an error.
            Assert.Equal(0, DbObject.GetAnimalByAnimalTag(l_Tag, "another owner").Rows.Count);
            Assert.Equal(l_AnimalId, DbObject.GetAnimalByRFIDNo("RF" + m_Id, m_OwnerId, true).Rows[0]["Animal_ID"]);
            Assert.Equal("Bonsmara", DbObject.GetNewAnimalDisplayByAnimalID(l_AnimalId).Rows[0]["Breed"]);

            // Each update is expected to touch exactly one row. The status update also carries a
            // description, a date and a case number, which the read-back checks together with the
            // weight and the paddock.
            Assert.Equal(1, DbObject.UpdateAnimalStatus(l_AnimalId, "Sold", "Auction", new DateTime(2024, 5, 6), "C1"));
            Assert.Equal(1, DbObject.UpdateAnimalWeight(l_AnimalId, 310.5m));
            Assert.Equal(1, DbObject.UpdateAnimalPaddock(l_AnimalId, "P" + m_Id));

            var l_Animal = DbObject.GetAnimalByAnimalID(l_AnimalId).Rows[0];
            // Paddock is expected to hold the paddock location's Description ("Camp"), while
            // Paddock_ID holds its key.
            Assert.Equal(new object[] { "Sold", "Auction", new DateTime(2024, 5, 6), "C1", 310.5m, "P" + m_Id, "Camp" },
                         new[] { l_Animal["AnimalStatus"], l_Animal["StatusDescription"], l_Animal["StatusChangeDate"], l_Animal["CaseNumber"],
                                 l_Animal["Weight"], l_Animal["Paddock_ID"], l_Animal["Paddock"] });
            // The animal is now listed under the paddock it was moved to. The log count that
            // follows is exactly 1, so neither the insert, the status change nor the paddock
            // change is expected to add a log row.
            Assert.Equal(l_AnimalId, DbObject.GetAllAnimalsByLocation(m_OwnerId, "P" + m_Id, "1").Rows[0]["Animal_ID"]);
            // The weight change is audited.
            Assert.Equal(1, DbObject.GetTransactionLogByID(l_AnimalId).Rows.Count);
        }

        [Fact]
        public void InsertAnimalTreatment_StoresTheRows()
        {
            string l_AnimalId = InsertAnimal("1", "Male");
            // The procedure row gives GetAllAnimalTreatmentsByProcedure a key to filter on and
            // supplies the "Dosing" text that comes back as TreatmentProcedure.
            TestDatabase.Insert("TreatmentProcedure", "Procedure_ID, Type, IsActive", m_Id, "Dosing", true);
            // The table has only these four untyped columns, and InsertAnimalTreatment is expected
            // to store its single row from them.
            var l_Treatments = new DataTable();
            foreach (string l_Column in new[] { "Treatment_ID", "Animal_ID", "Medicine", "Procedure_ID" })
                l_Treatments.Columns.Add(l_Column);
            l_Treatments.Rows.Add(TestDatabase.NewId(), l_AnimalId, "Ivomec", m_Id);

            DbObject.InsertAnimalTreatment(l_Treatments);

            // Single() fails the test if the filter returns no rows or more than one.
            var l_Row = DbObject.GetAllAnimalTreatmentsByProcedure(l_AnimalId, m_Id).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Ivomec", "Dosing" }, new[] { l_Row["Medicine"], l_Row["TreatmentProcedure"] });
        }

        [Fact]
        public void InsertBirth_IsReadBackForItsDam()
        {
            string l_DamId = InsertAnimal("1", "Female"), l_SireId = InsertAnimal("2", "Male");
            string l_BirthId = TestDatabase.NewId();

            // The last two counts are passed as text ("2", "1") and are expected back as the
            // integers Anticipate 2 and Births 1.
            Assert.Equal(1, DbObject.InsertBirth(l_BirthId, l_DamId, l_SireId, new DateTime(2024, 1, 1), new DateTime(2024, 3, 1), true, "Dr Vet", "Vet",
                                                 new DateTime(2024, 10, 8), "2", "1"));

            var l_Birth = DbObject.GetBirthInfoByDamID(l_DamId).Rows.Cast<DataRow>().Single();
            // SireTag comes back as the sire's HR tag, although the insert passed the sire's ID. A
            // new birth reads CancelBirth false.
            Assert.Equal(new object[] { l_BirthId, "HR" + m_Id + ",2", true, new DateTime(2024, 10, 8), 2, 1, false },
                         new[] { l_Birth["Birth_ID"], l_Birth["SireTag"], l_Birth["PDResult"], l_Birth["ExpectedBirthDate"], l_Birth["Anticipate"],
                                 l_Birth["Births"], l_Birth["CancelBirth"] });
        }

        [Fact]
        public void Weighings_GiveTheLastAdg_AndTheLatestWeightIsPushedOntoTheAnimal()
        {
            string l_AnimalId = InsertAnimal("1", "Male", 200m);

            // The February weighing is inserted before the January one, so the ADG read below goes
            // by date, not by insertion order: it is 1.05 from 1 February, not 0.5 from the row
            // inserted last.
            Assert.Equal(1, DbObject.InsertWeighing(TestDatabase.NewId(), l_AnimalId, new DateTime(2024, 2, 1), 241m, 1.05m, "2", false, false));
            Assert.Equal(1, DbObject.InsertWeighing(TestDatabase.NewId(), l_AnimalId, new DateTime(2024, 1, 1), 210m, 0.5m, "", false, false));

            // GetLastADGForAnimal gives text, hence the decimal.Parse.
            Assert.Equal(1.05m, decimal.Parse(DbObject.GetLastADGForAnimal(l_AnimalId)));
            Assert.Equal(2, DbObject.GetAllWeightInfoForAnimal(l_AnimalId, m_OwnerId).Rows.Count);
            // This call is made for its side effect. It moves the animal's stored 200 kg to the
            // latest weighing's 241 kg and writes one log row, and the next two lines check both.
            DbObject.GetAllWeightDifferences(m_OwnerId);
            Assert.Equal(241m, DbObject.GetAnimalByAnimalID(l_AnimalId).Rows[0]["Weight"]);
            Assert.Equal(1, DbObject.GetTransactionLogByID(l_AnimalId).Rows.Count);
            // Weights already equal to the latest weighing are left alone.
            DbObject.GetAllWeightDifferences(m_OwnerId);
            Assert.Equal(1, DbObject.GetTransactionLogByID(l_AnimalId).Rows.Count);

            // A famacha reading is a weighing row without an ADG: the last ADG stays that of the last weight.
            Assert.Equal(1, DbObject.InsertFamacha(l_AnimalId, "3", new DateTime(2024, 3, 1)));
            // The famacha row is dated 1 March, later than both weighings, yet the ADG read still
            // gives 1.05.
            Assert.Equal(1.05m, decimal.Parse(DbObject.GetLastADGForAnimal(l_AnimalId)));
        }

        [Fact]
        public void BirthCounts_SentAsTextOrNumbers_AndCancellingKeepsThem()
        {
            string l_DamId = InsertAnimal("1", "Female");
            string l_BirthId = TestDatabase.NewId();
            // A birth with no sire (empty string) and counts "2" and "1".
            DbObject.InsertBirth(l_BirthId, l_DamId, "", DateTime.Today, DateTime.Today, true, "", "", DateTime.Today, "2", "1");
            // The Func re-reads the row on every call, so each assertion sees the state after the
            // latest update. Rows[0] relies on the dam having only this one birth.
            Func<DataRow> l_Birth = () => DbObject.GetBirthInfoByDamID(l_DamId).Rows[0];

            // A count left out of the call keeps its value.
            Assert.Equal(1, DbObject.UpdateBirthAnticipation(l_BirthId, "3", ""));
            // This overload reads the counts back by column position (13 and 14) and sends them as numbers.
            Assert.Equal(1, DbObject.UpdateBirthCancel(l_BirthId, "Aborted", l_DamId));
            // The anticipation update set Anticipate to 3 and left Births at 1, because it passed
            // "". The cancel keeps both counts, so the row reads 3 and 1.
            Assert.Equal(new object[] { true, "Aborted", 3, 1 },
                         new[] { l_Birth()["CancelBirth"], l_Birth()["CancelReason"], l_Birth()["Anticipate"], l_Birth()["Births"] });
            // A cancelled birth drops out of the owner's dam/sire records.
            Assert.Equal(0, DbObject.GetAllDamSireRecords(m_OwnerId, "1").Rows.Count);

            // This one sends everything as text.
            Assert.Equal(1, DbObject.UpdateBirthCancel(l_BirthId, "0", "", l_DamId, "2", "2"));
            // The cancel flag "0" reads back as false, and the two "2" counts replace 3 and 1.
            Assert.Equal(new object[] { false, 2, 2 }, new[] { l_Birth()["CancelBirth"], l_Birth()["Anticipate"], l_Birth()["Births"] });
            // Once it is no longer cancelled, the birth appears again among the dam/sire records.
            Assert.Equal(l_BirthId, DbObject.GetAllDamSireRecords(m_OwnerId, "1").Rows[0]["Birth_ID"]);
        }
    }
}
