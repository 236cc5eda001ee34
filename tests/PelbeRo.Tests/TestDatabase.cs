using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PelbeRo.Common;
using Xunit;

// DbObject shares one static connection, and the WinForms tests close Form.ActiveForm: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelbeRo.Tests
{
    /// <summary>
    /// The database as the host program sets it up: DbObject's connection to the SQL Server stand-in that tests/run.sh
    /// starts, and a signed-in owner of the test's own.
    /// </summary>
    public static class TestDatabase
    {
        public static string NewId()
        {
            return Guid.NewGuid().ToString();
        }

        public static void Open()
        {
            if (DbObject.sqlConnection == null || DbObject.sqlConnection.State != ConnectionState.Open)
                DbObject.StartConnection(ConfigurationManager.ConnectionStrings["DbObject"].ConnectionString);
        }

        /// <summary>
        /// Inserts one row with plain SQL, for rows whose own procedures are not what the test is about.
        /// </summary>
        public static void Insert(string p_Table, string p_Columns, params object[] p_Values)
        {
            Open();
            var l_Names = Enumerable.Range(0, p_Values.Length).Select(l_I => "@p" + l_I).ToArray();
            using (var l_Cmd = new SqlCommand("INSERT INTO " + p_Table + " (" + p_Columns + ") VALUES (" + string.Join(", ", l_Names) + ")",
                                              DbObject.sqlConnection))
            {
                for (var l_I = 0; l_I < p_Values.Length; l_I++)
                    l_Cmd.Parameters.AddWithValue(l_Names[l_I], p_Values[l_I] ?? DBNull.Value);
                l_Cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A new owner with a farm, signed in: SessionObject holds the owner, the user row and the default location.
        /// Returns the owner's ID.
        /// </summary>
        public static string SignIn()
        {
            string l_OwnerId = NewId();
            string l_FarmId = NewId();
            Insert("Owner", "Owner_ID, OwnerName, Username, Password", l_OwnerId, "Test owner", "user" + l_OwnerId, "secret");
            Insert("Location", "Location_ID, ParentLocation_ID, Owner_ID, Description", l_FarmId, "", l_OwnerId, "Farm " + l_OwnerId);
            var l_User = new DataTable("Owner");
            l_User.Columns.Add("Owner_ID");
            l_User.Columns.Add("Username");
            l_User.Rows.Add(l_OwnerId, "user" + l_OwnerId);
            SessionObject.currentUser = l_User;
            SessionObject.OwnerID = l_OwnerId;
            SessionObject.LicenceTypeID = null;
            SessionObject.defaultLocationID = l_FarmId;
            return l_OwnerId;
        }
    }
}
