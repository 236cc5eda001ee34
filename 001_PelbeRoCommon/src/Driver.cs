/*
 * Searches, looks up and inserts driver records through stored procedures on the shared
 * DbObject.sqlConnection. Each lookup builds a command, lets a SqlDataAdapter fill a new DataTable
 * and returns it. The insert sends every field, photos included, and returns the ExecuteNonQuery
 * result. The search takes two optional filters that are turned into SQL NULL when blank.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PelbeRo.Common
{
    public class Driver
    {
        public static DataTable GetAllDrivers(string p_Name, string p_CellNo)
        {
            DataTable l_Return = new DataTable();

            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ( "GetAllDrivers" );

            // Null and empty names are both sent as DBNull, so "" and null make the same call; a
            // parameter whose value is plain null would be left out of the call altogether.
            if (!string.IsNullOrEmpty(p_Name))
            {
                l_SQLCommand.Parameters.Add(new SqlParameter("@Name", p_Name));
            }
            else
            {
                l_SQLCommand.Parameters.Add(new SqlParameter("@Name", DBNull.Value));
            }
            // The cell number follows the same rule on its own, so either filter can be blank
            // without the other.
            if (!string.IsNullOrEmpty(p_CellNo))
            {
                l_SQLCommand.Parameters.Add(new SqlParameter("@CellNo", p_CellNo));
            }
            else
            {
                l_SQLCommand.Parameters.Add(new SqlParameter("@CellNo", DBNull.Value));
            }

            SqlDataAdapter l_Adapter = new SqlDataAdapter(l_SQLCommand);
            l_Adapter.Fill(l_Return);

            return l_Return;
        }

        public static DataTable GetDriverByID(string p_DriverID)
        {
            DataTable l_Return = new DataTable();

            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ("GetDriverByID");
            l_SQLCommand.Parameters.Add(new SqlParameter("@Driver_ID", p_DriverID));            

            SqlDataAdapter l_Adapter = new SqlDataAdapter(l_SQLCommand);
            // A driver ID with no matching row gives an empty table rather than null.
            l_Adapter.Fill(l_Return);

            return l_Return;
        }

        /// <summary>
        /// The caller supplies the driver ID here, unlike the brand-mark and history inserts, which
        /// make a GUID key themselves.
        /// </summary>
        public static int InsertDriver(
            string p_DriverID,
            string p_OwnerID,
            string p_Name,
            string p_CellNo,
            string p_IDNo,
            byte[] p_DriverPhoto,
            byte[] p_LicensePhoto)
        {
            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ("InsertDriver");
            l_SQLCommand.Parameters.Add(new SqlParameter("@Driver_ID", p_DriverID));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Owner_ID", p_OwnerID));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Name", p_Name));
            l_SQLCommand.Parameters.Add(new SqlParameter("@CellNo", p_CellNo)); 
            l_SQLCommand.Parameters.Add(new SqlParameter("@IDNo", p_IDNo));
            // The byte arrays go out as binary parameters, their type inferred from the array
            // values.
            l_SQLCommand.Parameters.Add(new SqlParameter("@DriverPhoto", p_DriverPhoto));
            l_SQLCommand.Parameters.Add(new SqlParameter("@LicensePhoto", p_LicensePhoto));

            // The connection must already be open; the result is the server's rows-affected count.
            return l_SQLCommand.ExecuteNonQuery();
        }
    }
}
