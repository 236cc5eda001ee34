/*
 * Checks that InsertAnimalDispatchHistory copies each row of a DataTable into DispatchHistory
 * unchanged, and that InsertDispatchHistoryMessage stores a row under the signed-in owner until
 * TruncateDispatchHistoryMessage empties the table. Both dispatch rows carry m_Id as ReferenceNo,
 * which is how the read-back picks out this test's rows.
 */
using System;
using System.Data;
using System.Linq;
using PelbeRo.Common;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// Dispatches of a signed-in owner of the test's own: the history rows DbObject bulk-copies and the messages it stores
    /// through Entity Framework.
    /// </summary>
    [Collection("DbObject")]
    public class DispatchTests
    {
        private readonly string m_OwnerId = TestDatabase.SignIn();
        private readonly string m_Id = TestDatabase.NewId();

        [Fact]
        public void Dispatch_StoresARowForEachAnimal_AndItsMessageUntilTruncated()
        {
            // DispatchHistory's columns in the table's order: the bulk copy maps them by position.
            var l_Dispatch = new DataTable();
            l_Dispatch.Columns.Add("DispatchHistory_ID");
            l_Dispatch.Columns.Add("Owner_ID");
            // The typed columns let ItemArray compare equal to the read-back, for example int 40
            // and decimal 0.75m; an untyped column would hold strings.
            l_Dispatch.Columns.Add("DispatchDate", typeof(DateTime));
            foreach (string l_Column in new[] { "DispatchLocation_ID", "ReferenceNo", "Animal_ID", "OriginLocation_ID", "DispatchLocation" })
                l_Dispatch.Columns.Add(l_Column);
            l_Dispatch.Columns.Add("Replicated", typeof(int));
            l_Dispatch.Columns.Add("VehicleRegNumber");
            l_Dispatch.Columns.Add("StandingDays", typeof(int));
            l_Dispatch.Columns.Add("ADG", typeof(decimal));
            // ORDER BY Animal_ID in the read-back returns A1 before A2, matching the order in
            // which these rows are added.
            l_Dispatch.Rows.Add("1" + m_Id, m_OwnerId, new DateTime(2024, 5, 6, 7, 8, 9), "D" + m_Id, m_Id, "A1", SessionObject.defaultLocationID,
                                "Abattoir", 0, "CA 123", 40, 0.75m);
            l_Dispatch.Rows.Add("2" + m_Id, m_OwnerId, new DateTime(2024, 5, 6, 7, 8, 9), "D" + m_Id, m_Id, "A2", SessionObject.defaultLocationID,
                                "Abattoir", 0, "CA 123", 12, 1.2m);

            DbObject.InsertAnimalDispatchHistory(l_Dispatch);
            // No owner is passed, yet the message is read back under the signed-in owner's ID,
            // with Replicated 0.
            DbObject.InsertDispatchHistoryMessage("SMS", "0821234567", "Two animals dispatched");

            var l_Stored = DbObject.ExecuteSQLString("SELECT * FROM DispatchHistory WHERE ReferenceNo = '" + m_Id + "' ORDER BY Animal_ID", "DispatchHistory");
            Assert.Equal(l_Dispatch.Rows.Cast<DataRow>().Select(l_Row => l_Row.ItemArray), l_Stored.Rows.Cast<DataRow>().Select(l_Row => l_Row.ItemArray));
            string l_Messages = "SELECT MessageType, MessageTo, Message, Replicated FROM DispatchHistoryMessage WHERE Owner_ID = '" + m_OwnerId + "'";
            Assert.Equal(new object[] { "SMS", "0821234567", "Two animals dispatched", 0 },
                         DbObject.ExecuteSQLString(l_Messages, "DispatchHistoryMessage").Rows.Cast<DataRow>().Single().ItemArray);

            DbObject.TruncateDispatchHistoryMessage();
            // After the truncate, no message rows remain for the owner.
            Assert.Equal(0, DbObject.ExecuteSQLString(l_Messages, "DispatchHistoryMessage").Rows.Count);
        }
    }
}
