/*
 * Keeps the result of the stored procedure GetNewAnimalReport, run for a date range, an owner and
 * an animal group, in a single table. The constructor builds the table with eight text columns,
 * the birth and capture dates, a decimal Weight, and Location last. The adapter runs the procedure
 * on DbObject's shared connection and appends its rows to the table passed in.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using PelbeRo.Common;

namespace PelbeRo.Reporting
{
    /// <summary>
    /// Typed DataSet of the new animal report: the result of the procedure GetNewAnimalReport.
    /// </summary>
    public partial class NewAnimalDataSet : DataSet
    {
        private GetNewAnimalReportDataTable tableGetNewAnimalReport;

        public NewAnimalDataSet()
        {
            this.DataSetName = "NewAnimalDataSet";
            this.tableGetNewAnimalReport = new GetNewAnimalReportDataTable();
            this.Tables.Add(this.tableGetNewAnimalReport);
        }

        public GetNewAnimalReportDataTable GetNewAnimalReport
        {
            get { return this.tableGetNewAnimalReport; }
        }

        public partial class GetNewAnimalReportDataTable : DataTable
        {
            public GetNewAnimalReportDataTable() : base("GetNewAnimalReport")
            {
                foreach (string l_Column in new string[] { "Animal_ID", "HRTagNumber", "SecondaryTag", "RFIDNo", "AnimalType", "AnimalGender",
                                                            "Classification", "AnimalStatus" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
                this.Columns.Add("BirthDate", typeof(DateTime));
                this.Columns.Add("CapturedDateTime", typeof(DateTime));
                // Weight is the only numeric column. A missing weight is DBNull rather than 0, so
                // readers must test for it before converting.
                this.Columns.Add("Weight", typeof(decimal));
                this.Columns.Add("Location", typeof(string));
            }
        }
    }
}

namespace PelbeRo.Reporting.NewAnimalDataSetTableAdapters
{
    /// <summary>
    /// Fills GetNewAnimalReport from the procedure of that name on DbObject's connection.
    /// </summary>
    public partial class GetNewAnimalReportTableAdapter : Component
    {
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// Unlike the other report adapters, this one puts the dates first. That order does not
        /// reach the server, because a stored procedure call sends its parameters by name, so only
        /// the names have to match the procedure's.
        /// </summary>
        public virtual int Fill(NewAnimalDataSet.GetNewAnimalReportDataTable dataTable, DateTime FromDate, DateTime ToDate, string Owner_ID, string AnimalGroup_ID)
        {
            SqlDataAdapter l_Adapter = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = DbObject.sqlConnection, CommandText = "GetNewAnimalReport",
                                                                             Parameters = { new SqlParameter("@FromDate", FromDate),
                                                                                            new SqlParameter("@ToDate", ToDate),
                                                                                            new SqlParameter("@Owner_ID", Owner_ID),
                                                                                            new SqlParameter("@AnimalGroup_ID", AnimalGroup_ID) } });
            // A caller that reuses one table for a new date range must set ClearBeforeFill, or the
            // rows from the earlier range remain.
            if (this.ClearBeforeFill)
            {
                dataTable.Clear();
            }
            // Fill opens the closed shared connection for the call and closes it again, and
            // returns the number of rows it added.
            return l_Adapter.Fill(dataTable);
        }
    }
}
