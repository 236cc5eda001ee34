/*
 * Checks the driver tables through the static calls of Driver and DriverHistory against the test
 * database. One test inserts a driver and one carried animal and reads them back through each
 * lookup; the other probes the name and cell-number filters of GetAllDrivers. Each test instance
 * signs in its own owner and takes a fresh ID, which serves as the driver ID and as the suffix of
 * names, animal IDs and references, so rows left by other tests never match.
 */
using System;
using System.Data;
using System.Linq;
using PelbeRo.Common;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// Drivers and the animals they carried (Driver, DriverHistory), with names of the test's own.
    /// </summary>
    [Collection("DbObject")]
    public class DriverTests
    {
        private readonly string m_OwnerId = TestDatabase.SignIn();
        private readonly string m_Id = TestDatabase.NewId();

        [Fact]
        public void Driver_IsFoundByNameAndID_WithTheAnimalsCarried()
        {
            // Each insert returns the count of rows it stored, so 1 means the driver row was
            // written. The null licence photo is read back as DBNull further down.
            Assert.Equal(1, Driver.InsertDriver(m_Id, m_OwnerId, "Sipho " + m_Id, "082 555", "8001015009087", new byte[] { 1, 2, 3 }, null));
            Assert.Equal(1, DriverHistory.InsertDriverHistory(m_Id, "A" + m_Id, null, true, "REF" + m_Id));
            // Without a vehicle nothing is stored.
            Assert.Equal(0, DriverHistory.InsertDriverHistory(null, "B" + m_Id, null, true, "REF" + m_Id));

            // Single fails if the name search finds no driver or more than one, so the search by
            // this test's full name must pin exactly the inserted row.
            Assert.Equal(m_Id, Driver.GetAllDrivers("Sipho " + m_Id, null).Rows.Cast<DataRow>().Single()["Driver_ID"]);
            var l_Driver = Driver.GetDriverByID(m_Id).Rows[0];
            Assert.Equal(new object[] { m_OwnerId, "Sipho " + m_Id, "082 555", "8001015009087", new byte[] { 1, 2, 3 }, DBNull.Value },
                         new[] { l_Driver["Owner_ID"], l_Driver["Name"], l_Driver["CellNo"], l_Driver["IDNo"], l_Driver["DriverPhoto"], l_Driver["LicensePhoto"] });
            var l_History = DriverHistory.GetDriverHistoryByID(m_Id).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "A" + m_Id, DBNull.Value, true, "REF" + m_Id },
                         new[] { l_History["Animal_ID"], l_History["AnimalPart_ID"], l_History["IsDispatch"], l_History["ReferenceNo"] });
            var l_Delivery = DriverHistory.GetDriverInfoForDelivery(m_Id).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Sipho " + m_Id, "A" + m_Id }, new[] { l_Delivery["Name"], l_Delivery["Animal_ID"] });
        }

        [Fact]
        public void GetAllDrivers_MatchesPartOfTheNameOrCellNumberInAnyCase_AndBlankFiltersNothing()
        {
            Driver.InsertDriver(m_Id, m_OwnerId, "Thabo " + m_Id, "083" + m_Id, "", null, null);
            // Counts only the rows that carry this test's driver ID, because the table also holds
            // drivers left by other tests.
            Func<string, string, int> l_Found = (p_Name, p_CellNo) =>
                Driver.GetAllDrivers(p_Name, p_CellNo).Rows.Cast<DataRow>().Count(l_Row => l_Row["Driver_ID"].Equals(m_Id));

            // The ID is upper-cased while the stored name keeps its own case, so a hit shows that
            // the name filter ignores case and matches part of the name.
            Assert.Equal(1, l_Found(m_Id.ToUpperInvariant(), null));
            Assert.Equal(1, l_Found("", m_Id));
            Assert.Equal(1, l_Found(null, null));
            // The name matches but the cell number does not, and nothing is found, so both filters
            // must match at once.
            Assert.Equal(0, l_Found("Thabo " + m_Id, "084"));
        }
    }
}
