/*
 * Keeps the breeding rows of one breeding season in a single table and fills that table from a
 * stored procedure. The constructor builds the table, named after the procedure
 * GetBreedingSeasonHistory, with eight text columns, five date columns and the integer
 * BreedingDays. The adapter runs that procedure on DbObject's shared connection and adds its rows
 * to the table it is handed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using PelbeRo.Common;

namespace PelbeRo.Reporting
{
    /// <summary>
    /// Typed DataSet of the breeding season report: the breeding rows of a breeding group's season from the
    /// procedure GetBreedingSeasonHistory.
    /// </summary>
    public partial class BreedingReport : DataSet
    {
        private GetBreedingSeasonHistoryDataTable tableGetBreedingSeasonHistory;

        public BreedingReport()
        {
            this.DataSetName = "BreedingReport";
            this.tableGetBreedingSeasonHistory = new GetBreedingSeasonHistoryDataTable();
            this.Tables.Add(this.tableGetBreedingSeasonHistory);
        }

        public GetBreedingSeasonHistoryDataTable GetBreedingSeasonHistory
        {
            get { return this.tableGetBreedingSeasonHistory; }
        }

        public partial class GetBreedingSeasonHistoryDataTable : DataTable
        {
            public GetBreedingSeasonHistoryDataTable() : base("GetBreedingSeasonHistory")
            {
                foreach (string l_Column in new string[] { "Breeding_ID", "Animal_ID", "HRTagNumber", "AnimalGender", "AnimalType", "Location",
                                                            "BreedType", "SireTag" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
                // Null dates from the procedure arrive as DBNull, so a reader must test for that
                // before casting a value to DateTime.
                foreach (string l_Column in new string[] { "BreedingDate", "SeasonStartDate", "SeasonEndDate", "AnimalStartDate", "AnimalEndDate" })
                {
                    this.Columns.Add(l_Column, typeof(DateTime));
                }
                this.Columns.Add("BreedingDays", typeof(int));
            }
        }
    }
}

namespace PelbeRo.Reporting.BreedingReportTableAdapters
{
    /// <summary>
    /// Fills GetBreedingSeasonHistory from the procedure of that name on DbObject's connection: the rows of one
    /// location whose season started between the two dates (an end date before 1800 leaves the season open).
    /// </summary>
    public partial class GetBreedingSeasonHistoryTableAdapter : Component
    {
        public bool ClearBeforeFill { get; set; }

        public virtual int Fill(BreedingReport.GetBreedingSeasonHistoryDataTable dataTable, string Owner_ID, DateTime SeasonStartDate, string Location_ID, DateTime SeasonEndDate)
        {
            SqlDataAdapter l_Adapter = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = DbObject.sqlConnection, CommandText = "GetBreedingSeasonHistory",
                                                                             Parameters = { new SqlParameter("@Owner_ID", Owner_ID),
                                                                                            new SqlParameter("@StartDate", SeasonStartDate),
                                                                                            new SqlParameter("@Location_ID", Location_ID),
                                                                                            new SqlParameter("@EndDate", SeasonEndDate) } });
            // Without ClearBeforeFill, the rows of an earlier Fill stay, and the new rows are
            // added after them.
            if (this.ClearBeforeFill)
            {
                dataTable.Clear();
            }
            // SqlDataAdapter.Fill opens the shared connection when it is closed and closes it
            // again afterwards; it leaves an already open connection open. The result is the
            // number of rows added.
            return l_Adapter.Fill(dataTable);
        }
    }
}
