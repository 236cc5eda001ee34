/*
 * Keeps the male animals of one breeding season in a single table and fills that table from a
 * stored procedure. The constructor builds the table with four text columns, three date columns
 * and the integer BreedingDays, and registers it in Tables. The table adapter runs
 * GetBreedingReportMales with the owner, the location and the season dates on DbObject's shared
 * connection. It appends the returned rows to whatever table it is given, normally this DataSet's
 * GetBreedingReportMales.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using PelbeRo.Common;

namespace PelbeRo.Reporting
{
    /// <summary>
    /// Typed DataSet of the males of a breeding group's season, from the procedure GetBreedingReportMales.
    /// </summary>
    public partial class BreeadingMalesDataSet : DataSet
    {
        /// <summary>
        /// Created once in the constructor and also held in Tables, so the property and
        /// Tables["GetBreedingReportMales"] return the same object.
        /// </summary>
        private GetBreedingReportMalesDataTable tableGetBreedingReportMales;

        public BreeadingMalesDataSet()
        {
            this.DataSetName = "BreeadingMalesDataSet";
            this.tableGetBreedingReportMales = new GetBreedingReportMalesDataTable();
            this.Tables.Add(this.tableGetBreedingReportMales);
        }

        public GetBreedingReportMalesDataTable GetBreedingReportMales
        {
            get { return this.tableGetBreedingReportMales; }
        }

        public partial class GetBreedingReportMalesDataTable : DataTable
        {
            public GetBreedingReportMalesDataTable() : base("GetBreedingReportMales")
            {
                // Fill matches result columns to these columns by name. With SqlDataAdapter's
                // default schema action, a result column not listed here is added as a new column,
                // and a listed column that the result lacks stays DBNull.
                foreach (string l_Column in new string[] { "Animal_ID", "HRTagNumber", "SecondaryTag", "AnimalType" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
                foreach (string l_Column in new string[] { "BirthDate", "AnimalStartDate", "AnimalEndDate" })
                {
                    this.Columns.Add(l_Column, typeof(DateTime));
                }
                this.Columns.Add("BreedingDays", typeof(int));
            }
        }
    }
}

namespace PelbeRo.Reporting.BreeadingMalesDataSetTableAdapters
{
    /// <summary>
    /// Fills GetBreedingReportMales from the procedure of that name on DbObject's connection.
    /// </summary>
    public partial class GetBreedingReportMalesTableAdapter : Component
    {
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// A null Owner_ID or Location_ID gives a parameter whose Value is null. SqlClient does not
        /// send such a parameter, so the procedure uses its default for it, or fails if it has
        /// none.
        /// </summary>
        public virtual int Fill(BreeadingMalesDataSet.GetBreedingReportMalesDataTable dataTable, string Owner_ID, DateTime SeasonStartDate, string Location_ID, DateTime SeasonEndDate)
        {
            SqlDataAdapter l_Adapter = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = DbObject.sqlConnection, CommandText = "GetBreedingReportMales",
                                                                             Parameters = { new SqlParameter("@Owner_ID", Owner_ID),
                                                                                            new SqlParameter("@SeasonStartDate", SeasonStartDate),
                                                                                            new SqlParameter("@Location_ID", Location_ID),
                                                                                            new SqlParameter("@SeasonEndDate", SeasonEndDate) } });
            // ClearBeforeFill is false unless it is set. The table has no primary key, so a second
            // Fill appends every row again instead of merging.
            if (this.ClearBeforeFill)
            {
                dataTable.Clear();
            }
            return l_Adapter.Fill(dataTable);
        }
    }
}
