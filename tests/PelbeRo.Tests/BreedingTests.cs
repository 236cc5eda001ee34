/*
 * Integration tests of DbObject's breeding-group calls, in the "DbObject" collection. Each
 * instance signs in an owner and creates a cattle type and a sheep type, each with one breed. It
 * also creates a breeding-group location under the default location and fixes the session's
 * dispatch date. Animals are inserted straight into that group. The tests then add them as dams,
 * read back the breeding rows and counts, end the season and compute pregnancy and birth
 * percentages.
 */
using System;
using System.Data;
using System.Linq;
using PelbeRo.Common;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// Breeding groups of a signed-in owner of the test's own: a breeding-group location on the farm, with cattle and sheep
    /// breeds (animal group Livestock, the default).
    /// </summary>
    [Collection("DbObject")]
    public class BreedingTests
    {
        private readonly string m_OwnerId = TestDatabase.SignIn();
        private readonly string m_Id = TestDatabase.NewId();

        public BreedingTests()
        {
            foreach (string l_Species in new[] { "Cattle", "Sheep" })
            {
                TestDatabase.Insert("AnimalType", "AnimalType_ID, Description, AnimalGroup_ID", l_Species + m_Id, l_Species, "1");
                TestDatabase.Insert("AnimalType", "AnimalType_ID, Parent_ID, Description, AnimalGroup_ID", "Breed" + l_Species + m_Id, l_Species + m_Id,
                                    "Breed of " + l_Species, "1");
            }
            TestDatabase.Insert("Location", "Location_ID, ParentLocation_ID, Owner_ID, Description, IsBreedingGroup", "G" + m_Id,
                                SessionObject.defaultLocationID, m_OwnerId, "Bulls and cows", true);
            // Breeding rows that AddAllDamsToBreedingGroup creates are expected to start on this
            // date. It becomes SeasonStartDate when the group has no open season and
            // AnimalStartDate when it has one.
            SessionObject.currentAnimalDispatchDate = new DateTime(2024, 9, 1);
        }

        /// <summary>
        /// An open animal of the species' breed in the breeding group, tagged "HR{id},{p_No}"; returns its ID.
        /// </summary>
        private string InsertAnimal(string p_No, string p_Species, string p_Gender, DateTime p_BirthDate)
        {
            TestDatabase.Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, AnimalStatus, Paddock_ID, HRTagNumber, AnimalGender, BirthDate",
                                m_Id + p_No, m_OwnerId, "Breed" + p_Species + m_Id, "Open", "G" + m_Id, "HR" + m_Id + "," + p_No, p_Gender, p_BirthDate);
            return m_Id + p_No;
        }

        [Fact]
        public void AddAllDamsToBreedingGroup_AddsTheAnimalsOldEnoughForTheirSpecies_AndTheSeasonEnds()
        {
            // Ages: the cow is two years, the heifer five months, the ewe seven months and the
            // bull three years.
            string l_Cow = InsertAnimal("1", "Cattle", "Female", DateTime.Today.AddYears(-2));
            InsertAnimal("2", "Cattle", "Female", DateTime.Today.AddMonths(-5));
            string l_Ewe = InsertAnimal("3", "Sheep", "Female", DateTime.Today.AddMonths(-7));
            string l_Bull = InsertAnimal("4", "Cattle", "Male", DateTime.Today.AddYears(-3));

            // Every animal of the group counts, the five months old heifer too.
            Assert.Equal(4, DbObject.AddAllDamsToBreedingGroup(m_OwnerId, "G" + m_Id));

            // Only three rows come back: the seven-month ewe is in but the five-month heifer is
            // not, so the age limit is expected to depend on the species.
            var l_Group = DbObject.GetBreedingByLocation("G" + m_Id).Rows.Cast<DataRow>().OrderBy(l_Row => l_Row["Animal_ID"]).ToList();
            Assert.Equal(new[] { l_Cow, l_Ewe, l_Bull }, l_Group.Select(l_Row => l_Row["Animal_ID"]));
            // Every row is expected with breeding type "1", the dispatch date as its start and no
            // end.
            Assert.All(l_Group, l_Row => Assert.Equal(new object[] { "1", new DateTime(2024, 9, 1), DBNull.Value },
                                                      new[] { l_Row["BreedingType_ID"], l_Row["SeasonStartDate"], l_Row["SeasonEndDate"] }));
            Assert.Equal(1, DbObject.GetSireCountInGroup(m_OwnerId, "G" + m_Id));
            Assert.Equal(3, DbObject.GetDamCountInGroup(m_OwnerId, "G" + m_Id));

            // Ending the season for each animal is expected to change exactly one row.
            foreach (string l_Animal in new[] { l_Cow, l_Ewe, l_Bull })
                Assert.Equal(1, DbObject.UpdateBreedingSeasonEndDate(l_Animal, new DateTime(2024, 12, 1), "G" + m_Id));
            var l_Season = DbObject.GetBreedingSeasonsForDam(m_OwnerId, l_Cow).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "G" + m_Id, new DateTime(2024, 9, 1), new DateTime(2024, 12, 1) },
                         new[] { l_Season["Location_ID"], l_Season["SeasonStartDate"], l_Season["SeasonEndDate"] });
            // Only the bull is returned as a possible sire for the cow.
            Assert.Equal(l_Bull, DbObject.GetPossibleSiresForDam(m_OwnerId, l_Cow).Rows.Cast<DataRow>().Single()["Animal_ID"]);
        }

        [Fact]
        public void AddAllDamsToBreedingGroup_JoinsTheGroupsOpenSeason()
        {
            // The bull opens the group's season first, through a breeding row that has only a
            // season start date.
            string l_Bull = InsertAnimal("1", "Cattle", "Male", DateTime.Today.AddYears(-3));
            // Empty IDs and MinValue dates are left out of the call.
            Assert.Equal(1, DbObject.InsertBreeding(TestDatabase.NewId(), l_Bull, "", "", "", "G" + m_Id, "1", DateTime.MinValue,
                                                    new DateTime(2024, 8, 1), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue));
            // The cow is inserted after the season is open.
            string l_Cow = InsertAnimal("2", "Cattle", "Female", DateTime.Today.AddYears(-2));

            DbObject.AddAllDamsToBreedingGroup(m_OwnerId, "G" + m_Id);

            var l_Row = DbObject.GetBreedingForDam(m_OwnerId, l_Cow).Rows.Cast<DataRow>().Single();
            // The cow takes the open season's start as her season start, while her own start is
            // the session's dispatch date.
            Assert.Equal(new object[] { new DateTime(2024, 8, 1), new DateTime(2024, 9, 1) }, new[] { l_Row["SeasonStartDate"], l_Row["AnimalStartDate"] });
        }

        [Fact]
        public void SetPregnancyAndBirthPercentages_CountsPregnanciesAndBirthsPerBreeding()
        {
            string l_Cow = InsertAnimal("1", "Cattle", "Female", DateTime.Today.AddYears(-4));
            // Calling twice gives the cow the breeding rows that the percentages below are counted
            // against.
            DbObject.AddAllDamsToBreedingGroup(m_OwnerId, "G" + m_Id);
            DbObject.AddAllDamsToBreedingGroup(m_OwnerId, "G" + m_Id);
            // Two birth records, both with a positive pregnancy result; the second one is
            // cancelled.
            TestDatabase.Insert("Birth", "Birth_ID, Dam_ID, PDResult, Births", "1" + m_Id, l_Cow, true, 2);
            TestDatabase.Insert("Birth", "Birth_ID, Dam_ID, PDResult, Births, CancelBirth", "2" + m_Id, l_Cow, true, 1, true);

            DbObject.SetPregnancyAndBirthPercentages(m_OwnerId);

            var l_Animal = DbObject.ExecuteSQLString("SELECT PregnancyPercentage, BirthPercentage FROM Animal WHERE Animal_ID = '" + l_Cow + "'", "Animal");
            // The test expects 100 percent pregnancy and 50 percent births for the cow.
            Assert.Equal(new object[] { 100m, 50m }, l_Animal.Rows[0].ItemArray);
        }
    }
}
