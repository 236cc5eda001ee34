/*
 * Integration tests of AnimalControl's animal queries. Each test inserts its own rows through
 * TestDatabase.Insert, keyed by a random ID, then checks the rows or tag the control returns.
 * xUnit builds a new instance for each test and calls Dispose after it, so each test gets and
 * releases its own control.
 */
using System;
using System.Linq;
using PelbeRo.Repository;
using Xunit;
using static PelbeRo.Tests.TestDatabase;

namespace PelbeRo.Tests
{
    public class AnimalControlTests : IDisposable
    {
        // Opens the "FENSALIXConn" connection of App.config, as DbObject does; every row below has IDs of its own.
        private readonly AnimalControl m_Control = new AnimalControl();
        /// <summary>
        /// Twelve hex digits of a new GUID (format "N" has no dashes). Every inserted ID is built
        /// from it.
        /// </summary>
        private readonly string m_Id = Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Inserts an Open animal with ID m_Id + suffix, HR tag "HR{m_Id},{suffix}" and a fixed
        /// birth date, which the first test reads back.
        /// </summary>
        private void InsertAnimal(string p_Suffix, string p_Owner, string p_Paddock, string p_Type, string p_Gender, string p_Secondary)
        {
            Insert("Animal", "Animal_ID, Owner_ID, Paddock_ID, AnimalType_ID, AnimalStatus, AnimalGender, HRTagNumber, SecondaryTag, BirthDate",
                   m_Id + p_Suffix, p_Owner, p_Paddock, p_Type, "Open", p_Gender, "HR" + m_Id + "," + p_Suffix, p_Secondary,
                   new DateTime(2020, 3, 4));
        }

        [Fact]
        public void GetAnimalsInPaddock_ReturnsTheOwnersAnimalsOfTheGroupInThePaddock()
        {
            // Cattle is the group-1 parent and Bonsmara its breed. Kudu belongs to group 2.
            Insert("AnimalType", "AnimalType_ID, Description, AnimalGroup_ID", m_Id + "C", "Cattle", "1");
            Insert("AnimalType", "AnimalType_ID, Parent_ID, Description, AnimalGroup_ID", m_Id + "B", m_Id + "C", "Bonsmara", "1");
            Insert("AnimalType", "AnimalType_ID, Description, AnimalGroup_ID", m_Id + "W", "Kudu", "2");
            // Only animal 1 passes every filter: 2 is in another paddock, 3 has another owner and
            // 4 is a group-2 type.
            InsertAnimal("1", "O" + m_Id, "P" + m_Id, m_Id + "B", "Female", null);
            InsertAnimal("2", "O" + m_Id, "Q" + m_Id, m_Id + "B", "Female", null);
            InsertAnimal("3", "X" + m_Id, "P" + m_Id, m_Id + "B", "Female", null);
            InsertAnimal("4", "O" + m_Id, "P" + m_Id, m_Id + "W", "Male", null);

            var l_Rows = m_Control.GetAnimalsInPaddock("O" + m_Id, "P" + m_Id, "1").Rows;

            Assert.Equal(1, l_Rows.Count);
            // AnimalType is expected to hold the parent's description, Cattle, not the breed's.
            Assert.Equal(new object[] { m_Id + "1", "Cattle", "Female", new DateTime(2020, 3, 4) },
                         new[] { l_Rows[0]["Animal_ID"], l_Rows[0]["AnimalType"], l_Rows[0]["AnimalGender"], l_Rows[0]["BirthDate"] });
        }

        [Fact]
        public void GetHrTagBySecondary_ReturnsTheTagOrElseTheSecondaryTag()
        {
            // A gender of its own keeps other tests' animals (with '' secondary tags) out of the null case.
            InsertAnimal("1", "O" + m_Id, "P" + m_Id, null, "M" + m_Id, "S" + m_Id);

            // A lowercase s still finds the tag, so the secondary tag is expected to match
            // regardless of case.
            Assert.Equal("HR" + m_Id + ",1", m_Control.GetHrTagBySecondary("s" + m_Id, "M" + m_Id));
            // No animal has this gender, so the secondary tag passed in comes back unchanged.
            Assert.Equal("S" + m_Id, m_Control.GetHrTagBySecondary("S" + m_Id, "F" + m_Id));
            Assert.Null(m_Control.GetHrTagBySecondary(null, "M" + m_Id));
        }

        public void Dispose()
        {
            m_Control.Dispose();
        }
    }
}
