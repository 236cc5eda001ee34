/*
 * Runs stored procedures on the shared DbObject.sqlConnection to read one animal's brand marks
 * into a new DataTable, and to insert a row of three brand IDs for an animal under a newly
 * generated key.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PelbeRo.Common
{
    public static class BrandMarks
    {
        public static DataTable GetBrandMarkByAnimalID(string p_AnimalID)
        {
            DataTable l_Dt = new DataTable();

            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ("GetBrandMarkByAnimalID");
            l_SQLCommand.Parameters.Add(new SqlParameter("@Animal_ID", p_AnimalID));

            SqlDataAdapter l_Adapter = new SqlDataAdapter(l_SQLCommand);
            // Fill opens a closed connection itself and closes it afterwards; an animal with no
            // marks gives an empty table.
            l_Adapter.Fill(l_Dt);

            return l_Dt;
        }

        public static int InsertAnimalBrandMark(string p_AnimalID, int p_BrandID1, int p_BrandID2, int p_BrandID3)
        {
            SqlCommand l_SQLCommand = new SqlCommand();
            l_SQLCommand.CommandType = CommandType.StoredProcedure;
            l_SQLCommand.Connection = DbObject.sqlConnection;
            l_SQLCommand.CommandText = ("InsertAnimalBrandMark");
            // A fresh GUID string is made on every call, so repeated inserts for one animal never
            // share a key.
            l_SQLCommand.Parameters.Add(new SqlParameter("@AnimalBrand_ID", System.Guid.NewGuid().ToString()));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Animal_ID", p_AnimalID));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Brand_ID1", p_BrandID1));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Brand_ID2", p_BrandID2));
            l_SQLCommand.Parameters.Add(new SqlParameter("@Brand_ID3", p_BrandID3));           
           

            // ExecuteNonQuery needs the connection already open and returns the server's
            // rows-affected count.
            return l_SQLCommand.ExecuteNonQuery();
        }
    }
}
