/*
 * Reads and records driver history rows through stored procedures on the shared
 * DbObject.sqlConnection. Both readers pass the given driver ID as @DriverInfo_ID and return a
 * filled DataTable, differing only in the procedure they call. The insert writes one history row
 * for a vehicle and an animal, optionally tied to an animal part. It skips the database entirely
 * when no vehicle is given.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PelbeRo.Common
{
    public class DriverHistory
    {
        public static DataTable GetDriverHistoryByID(string p_DriverID)
        {
            DataTable l_Return = new DataTable();

            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ("GetDriverHistoryByID");
            l_SQLCommand.Parameters.Add(new SqlParameter("@DriverInfo_ID", p_DriverID));

            SqlDataAdapter l_Adapter = new SqlDataAdapter(l_SQLCommand);
            l_Adapter.Fill(l_Return);

            return l_Return;
        }

        public static DataTable GetDriverInfoForDelivery(string p_DriverID)
        {
            DataTable l_Return = new DataTable();

            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ("GetDriverHistoryForDelivery");
            l_SQLCommand.Parameters.Add(new SqlParameter("@DriverInfo_ID", p_DriverID));

            SqlDataAdapter l_Adapter = new SqlDataAdapter(l_SQLCommand);
            l_Adapter.Fill(l_Return);

            return l_Return;
        }

        public static int InsertDriverHistory(string p_VehicleID, string p_AnimalID, string p_AnimalPartID, bool p_IsDispatch, string p_ReferenceNumber)
        {
            // Only null is caught, so an empty vehicle ID still reaches the procedure; a return of
            // 0 can mean the call was skipped or that no rows changed.
            if (p_VehicleID == null)
            {
                return 0;
            }
            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ("InsertDriverHistory");
            // Each call makes its own GUID key for the new history row.
            l_SQLCommand.Parameters.Add(new SqlParameter("@DriverHistory_ID", System.Guid.NewGuid().ToString()));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Vehicle_ID", p_VehicleID));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Animal_ID", p_AnimalID));
            // A null or empty part ID becomes DBNull, since a plain null value would drop the
            // parameter from the call.
            if (!string.IsNullOrEmpty(p_AnimalPartID))
            {
                l_SQLCommand.Parameters.Add(new SqlParameter("@AnimalPart_ID", p_AnimalPartID));
            }
            else
            {
                l_SQLCommand.Parameters.Add(new SqlParameter("@AnimalPart_ID", DBNull.Value));
            }
            // The bool is sent as a SQL bit.
            l_SQLCommand.Parameters.Add(new SqlParameter("@IsDispatch", p_IsDispatch));
            l_SQLCommand.Parameters.Add(new SqlParameter("@ReferenceNo", p_ReferenceNumber));

            // The connection must already be open; the result is the server's rows-affected count.
            return l_SQLCommand.ExecuteNonQuery();
        }
    }
}
