/*
 * Runs MedicineRepo's bulk saves of treatment types and medicines twice on the same ID. The first
 * call inserts and the second updates, and the stored columns are read back through
 * DbObject.ExecuteSQLString. It also reads the sync dates that GetTreatmentTypeSyncs and
 * GetMedicineSyncs report. These tests need an open database but no signed-in owner.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PelbeRo.Common.CustomTypes;
using PelbeRo.Common.Repos;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// MedicineRepo's medicines and treatment types through Entity Framework, each on IDs of the test's own.
    /// </summary>
    [Collection("DbObject")]
    public class MedicineRepoTests
    {
        private readonly string m_Id = TestDatabase.NewId();
        private readonly MedicineRepo m_Repo = new MedicineRepo();

        public MedicineRepoTests()
        {
            // Opens the test database without signing in, since medicines and treatment types
            // belong to no owner.
            TestDatabase.Open();
        }

        /// <summary>
        /// Returns the values of the one row the query yields. Single throws if the query yields no
        /// row or several.
        /// </summary>
        private static object[] Row(string p_Sql)
        {
            return PelbeRo.Common.DbObject.ExecuteSQLString(p_Sql, "Row").Rows.Cast<DataRow>().Single().ItemArray;
        }

        [Fact]
        public void SaveTreatmentTypes_AddsANewType_AndUpdatesItTheSecondTime()
        {
            m_Repo.SaveTreatmentTypes(new List<TreatmentType> { new TreatmentType { TreatmentType_ID = m_Id, Description = "Dip", IsActive = true,
                                                                                    UpdateDate = new DateTime(2024, 1, 1) } });
            m_Repo.SaveTreatmentTypes(new List<TreatmentType> { new TreatmentType { TreatmentType_ID = m_Id, Description = "Spray", IsActive = false,
                                                                                    UpdateDate = new DateTime(2024, 2, 1) } });

            // The second save overwrote the first: Description is stored in the Type column, and
            // IsActive went from true to false.
            Assert.Equal(new object[] { "Spray", false }, Row("SELECT Type, IsActive FROM TreatmentType WHERE TreatmentType_ID = '" + m_Id + "'"));
            // The sync record reports the second UpdateDate, 2024-02-01, not the first.
            Assert.Equal(new DateTime(2024, 2, 1), m_Repo.GetTreatmentTypeSyncs().Single(l_Sync => l_Sync.TreatmentTypeID == m_Id).UpdateDate);
        }

        [Fact]
        public void SaveMedicines_AddsANewMedicine_AndUpdatesItTheSecondTime()
        {
            // The treatment type row is inserted directly so that the first medicine's
            // TreatmentType_ID refers to something stored.
            TestDatabase.Insert("TreatmentType", "TreatmentType_ID, Type, IsActive", m_Id, "Injection", true);
            Func<string, DateTime, string, Medicine> l_Medicine = (p_Name, p_Date, p_TypeId) => new Medicine
            {
                Medicine_ID = m_Id, ProductName = p_Name, Description = "For ticks", TreatmentType_ID = p_TypeId, Brand = "Acme", IsActive = true,
                UpdateDate = p_Date, MeatWithdrawal = 7.5m, MilkWithdrawal = 3m, ProductImage = new byte[] { 1, 2, 3 }
            };
            m_Repo.SaveMedicines(new List<Medicine> { l_Medicine("Tickgone", new DateTime(2024, 1, 1), m_Id) });
            // The decimal withdrawal and the image bytes round-trip unchanged.
            Assert.Equal(new object[] { "Tickgone", m_Id, 7.5m, new byte[] { 1, 2, 3 } },
                         Row("SELECT ProductName, TreatmentType_ID, MeatWithdrawal, ProductImage FROM Medicine WHERE Medicine_ID = '" + m_Id + "'"));

            // The second save names a treatment type that does not exist.
            m_Repo.SaveMedicines(new List<Medicine> { l_Medicine("Tickgone Plus", new DateTime(2024, 3, 1), "unknown") });

            // The name is updated, and the unknown treatment type is stored as NULL rather than
            // rejected.
            Assert.Equal(new object[] { "Tickgone Plus", DBNull.Value }, Row("SELECT ProductName, TreatmentType_ID FROM Medicine WHERE Medicine_ID = '" + m_Id + "'"));
            Assert.Equal(new DateTime(2024, 3, 1), m_Repo.GetMedicineSyncs().Single(l_Sync => l_Sync.MedicineID == m_Id).UpdateDate);
        }
    }
}
