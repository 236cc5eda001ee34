/*
 * Integration tests of AnimalRepo that save, import, update and count animals, then read them back
 * with GetAnimal or with raw SQL through DbObject.ExecuteSQLString. The "DbObject" collection
 * keeps xUnit from running them in parallel with the other classes of that collection. Each
 * instance gets its own ID and inserts an active breed under it, and every animal the tests create
 * points at that breed.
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
    /// AnimalRepo's animals through Entity Framework, for a signed-in owner of the test's own with a breed of its own.
    /// </summary>
    [Collection("DbObject")]
    public class AnimalRepoTests
    {
        /// <summary>
        /// SaveAnimal is expected to stamp this owner over the animal's own Owner_ID. ImportAnimal
        /// is expected to keep the row's owner.
        /// </summary>
        private readonly string m_OwnerId = TestDatabase.SignIn();
        private readonly string m_Id = TestDatabase.NewId();
        private readonly AnimalRepo m_Repo = new AnimalRepo();

        public AnimalRepoTests()
        {
            TestDatabase.Insert("AnimalType", "AnimalType_ID, Description, IsActive, AnimalGroup_ID", m_Id, "Bonsmara", true, "1");
        }

        [Fact]
        public void SaveAnimal_InsertsANewAnimalWithANewId_ThenUpdatesIt()
        {
            // Animal_ID is set only to show that a new animal gets another ID. The zero weight is
            // expected to be stored as null.
            var l_Animal = new Animal { Animal_ID = m_Id, AnimalType = new AnimalType { AnimalType_ID = m_Id }, AnimalStatus = "Open",
                                        CapturedDateTime = new DateTime(2024, 1, 2), HRTagNumber = "HR" + m_Id, Weight = 0m, Owner_ID = "someone" };

            string l_AnimalId = m_Repo.SaveAnimal(l_Animal);

            Assert.NotEqual(m_Id, l_AnimalId);
            Animal l_Stored = m_Repo.GetAnimal(l_AnimalId);
            // The owner comes from the sign-in, the paddock defaults to
            // SessionObject.defaultLocationID, and Standing_Days and Replicated start at 0.
            Assert.Equal(new object[] { "HR" + m_Id, m_OwnerId, SessionObject.defaultLocationID, null, 0, 0 },
                         new object[] { l_Stored.HRTagNumber, l_Stored.Owner_ID, l_Stored.Paddock_ID, l_Stored.Weight, l_Stored.Standing_Days, l_Stored.Replicated });

            l_Stored.AnimalType = new AnimalType { AnimalType_ID = m_Id };
            l_Stored.Note = "Changed";
            l_Stored.Weight = 300m;
            // The second save carries the stored ID, so it updates that animal and returns the
            // same ID.
            Assert.Equal(l_AnimalId, m_Repo.SaveAnimal(l_Stored));

            Animal l_Changed = m_Repo.GetAnimal(l_AnimalId);
            Assert.Equal(new object[] { "Changed", 300m, "HR" + m_Id }, new object[] { l_Changed.Note, l_Changed.Weight, l_Changed.HRTagNumber });
            // Exactly one animal has this breed, so the update added no row.
            Assert.Equal(1, DbObject.ExecuteSQLString("SELECT Animal_ID FROM Animal WHERE AnimalType_ID = '" + m_Id + "'", "Animal").Rows.Count);
        }

        [Fact]
        public void ImportAnimal_KeepsTheRowsIdAndOwner_AndUpdatesWhenImportedAgain()
        {
            var l_Table = new DataTable("animal");
            l_Table.Columns.Add("Animal_ID");
            l_Table.Columns.Add("CapturedDateTime", typeof(DateTime));
            foreach (string l_Column in new[] { "Owner_ID", "AnimalType_ID", "Classification", "AnimalStatus", "Paddock_ID", "HRTagNumber" })
                l_Table.Columns.Add(l_Column);
            l_Table.Columns.Add("Weight", typeof(decimal));
            l_Table.Columns.Add("PregnancyPercentage");
            // PregnancyPercentage is given as the text "12.5" and is expected back as the decimal
            // 12.5.
            DataRow l_Row = l_Table.Rows.Add(m_Id, new DateTime(2020, 1, 1), "central owner", m_Id, "Cow", "Open", SessionObject.defaultLocationID, "HR" + m_Id, 410.5m, "12.5");

            m_Repo.ImportAnimal(l_Row);

            Animal l_Stored = m_Repo.GetAnimal(m_Id);
            // Unlike SaveAnimal, the import keeps the row's ID and owner. Standing_Days is
            // expected to be 1.
            Assert.Equal(new object[] { "central owner", "HR" + m_Id, 410.5m, 12.5m, 1, 0 },
                         new object[] { l_Stored.Owner_ID, l_Stored.HRTagNumber, l_Stored.Weight, l_Stored.PregnancyPercentage, l_Stored.Standing_Days, l_Stored.Replicated });
            // AnimalType_ID is read straight from the table to show that the row's type column was
            // stored.
            Assert.Equal(m_Id, DbObject.ExecuteSQLString("SELECT AnimalType_ID FROM Animal WHERE Animal_ID = '" + m_Id + "'", "Animal").Rows[0][0]);

            l_Row["AnimalStatus"] = "Sold";
            // Importing the same ID again updates the existing animal instead of adding another.
            m_Repo.ImportAnimal(l_Row);
            Assert.Equal("Sold", m_Repo.GetAnimal(m_Id).AnimalStatus);

            // A partial table without the animal type column, imported new and then again.
            var l_Partial = new DataTable("animal");
            l_Partial.Columns.Add("Animal_ID");
            l_Partial.Columns.Add("AnimalStatus");
            DataRow l_PartialRow = l_Partial.Rows.Add("P" + m_Id, "Open");
            m_Repo.ImportAnimal(l_PartialRow);
            l_PartialRow["AnimalStatus"] = "Sold";
            m_Repo.ImportAnimal(l_PartialRow);
            Assert.Equal("Sold", m_Repo.GetAnimal("P" + m_Id).AnimalStatus);
        }

        [Fact]
        public void UpdateAnimal_ChangesTheListedFields_AndRefusesAnUnknownAnimalTypeOrBirth()
        {
            // The note "Kept" shows afterwards that the refused updates below changed nothing.
            string l_AnimalId = m_Repo.SaveAnimal(new Animal { AnimalType = new AnimalType { AnimalType_ID = m_Id }, AnimalStatus = "Open",
                                                                CapturedDateTime = DateTime.Now, Note = "Kept" });
            // Only the animal, type and birth IDs vary between calls. The other arguments fix the
            // values the last assert reads back, and the zero weight is expected to leave Weight
            // null.
            Action<string, string, string> l_Update = (p_AnimalId, p_TypeId, p_BirthId) =>
                m_Repo.UpdateAnimal(p_AnimalId, p_TypeId, "Heifer", "L" + m_Id, "", "Female", "", "", "", "", "", "", 0m, "", "Updated", p_BirthId, "",
                                    "RF" + m_Id, "", "", new DateTime(2024, 2, 3), "", "", "", "", "", 3, "NCD", "", "", "", "", 2, "", "");

            // Each refusal throws a plain Exception with the message shown: unknown animal, then
            // unknown type, then unknown birth.
            Assert.Equal("Animal x does not exist and cannot be updated.", Assert.Throws<Exception>(() => l_Update("x", m_Id, null)).Message);
            Assert.Equal("Animal type x not found", Assert.Throws<Exception>(() => l_Update(l_AnimalId, "x", null)).Message);
            Assert.Equal("Birth x not found", Assert.Throws<Exception>(() => l_Update(l_AnimalId, m_Id, "x")).Message);
            Assert.Equal("Kept", m_Repo.GetAnimal(l_AnimalId).Note);

            l_Update(l_AnimalId, m_Id, null);
            Animal l_Stored = m_Repo.GetAnimal(l_AnimalId);
            Assert.Equal(new object[] { "Heifer", "L" + m_Id, "Updated", "RF" + m_Id, 3, "NCD", 2, null, "Open" },
                         new object[] { l_Stored.Classification, l_Stored.Location_ID, l_Stored.Note, l_Stored.RFIDNo, l_Stored.BirdAge, l_Stored.NCDCertNo,
                                        l_Stored.Birth_of, l_Stored.Weight, l_Stored.AnimalStatus });
        }

        [Fact]
        public void UpdateBirthCount_CountsTheBirthsAnimals_RaisesAnticipate_AndNumbersThemByCapture()
        {
            // A birth that anticipates one animal and has no recorded births yet.
            TestDatabase.Insert("Birth", "Birth_ID, Anticipate, Births", m_Id, 1, 0);
            // With no animal tied to it yet, the birth is refused, just as a birth ID that does
            // not exist is.
            Assert.Throws<InvalidBirthException>(() => m_Repo.UpdateBirthCount(null, m_Id));
            Assert.Throws<InvalidBirthException>(() => m_Repo.UpdateBirthCount(null, "x"));
            // m_Id serves here as both the breed and the birth. Each call inserts another animal
            // tied to that birth and returns its new ID.
            Func<string> l_Insert = () => m_Repo.InsertAnimal(m_Id, "", "Open", SessionObject.defaultLocationID, null, new DateTime(2024, 3, 4), "Male", "", "", "", "",
                                                              "", "", "", null, "", "", "", "", DateTime.Today, "", "", 0, "", m_Id, 9, "", "", "", "", "", "");
            string l_First = l_Insert();
            string l_Second = l_Insert();

            // Two animals against an anticipation of one: Anticipate and Births are both expected
            // to become 2, and the animals are numbered 1 and 2 in the order they were inserted.
            m_Repo.UpdateBirthCount(null, m_Id);

            Assert.Equal(new object[] { 2, 2 }, DbObject.ExecuteSQLString("SELECT Anticipate, Births FROM Birth WHERE Birth_ID = '" + m_Id + "'", "Birth").Rows[0].ItemArray);
            Assert.Equal(new int?[] { 1, 2 }, new[] { m_Repo.GetAnimal(l_First).Birth_of, m_Repo.GetAnimal(l_Second).Birth_of });
        }

        [Fact]
        public void DeleteLocation_HandsOnToTheLocationRepository()
        {
            // The call is expected to reach the location repository, whose ArgumentException names
            // the parameter locationID.
            Assert.Equal("locationID", Assert.Throws<ArgumentException>(() => m_Repo.DeleteLocation(m_Id)).ParamName);
        }
    }
}
