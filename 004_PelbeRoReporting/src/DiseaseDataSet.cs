/*
 * Keeps one animal's disease tests in a single table and fills that table from the stored
 * procedure GetAnimalDiseaseReport, which takes only the animal's ID. The constructor builds the
 * table with TestDate as the only date column, placed fifth, between the text columns. The adapter
 * adds the procedure's rows to whichever table it is given.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using PelbeRo.Common;

namespace PelbeRo.Reporting
{
    /// <summary>
    /// Typed DataSet of the disease report: an animal's disease history from the procedure GetAnimalDiseaseReport.
    /// </summary>
    public partial class DiseaseDataSet : DataSet
    {
        private DiseaseDataTableDataTable tableDiseaseDataTable;

        public DiseaseDataSet()
        {
            this.DataSetName = "DiseaseDataSet";
            this.tableDiseaseDataTable = new DiseaseDataTableDataTable();
            this.Tables.Add(this.tableDiseaseDataTable);
        }

        public DiseaseDataTableDataTable DiseaseDataTable
        {
            get { return this.tableDiseaseDataTable; }
        }

        public partial class DiseaseDataTableDataTable : DataTable
        {
            /// <summary>
            /// The table's name differs from the procedure's. The adapter fills the table object it
            /// is handed, so this name matters only to code that looks the table up by name in
            /// Tables.
            /// </summary>
            public DiseaseDataTableDataTable() : base("DiseaseDataTable")
            {
                foreach (string l_Column in new string[] { "AnimalDisease_ID", "Animal_ID", "HRTagNumber", "Disease" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
                this.Columns.Add("TestDate", typeof(DateTime));
                foreach (string l_Column in new string[] { "TestLaboratory", "TestReportReferenceNo", "TestPerson", "VetName", "TestResult",
                                                            "DiseaseTest", "DiseaseTitre", "DiseaseTestDescription", "Unit" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
            }
        }
    }
}

namespace PelbeRo.Reporting.DiseaseDataSetTableAdapters
{
    /// <summary>
    /// Fills DiseaseDataTable from the procedure GetAnimalDiseaseReport on DbObject's connection.
    /// </summary>
    public partial class DiseaseTableAdapter : Component
    {
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// One call reads one animal. Collecting several animals in one table takes one Fill per ID
        /// with ClearBeforeFill left false, because each call only appends.
        /// </summary>
        public virtual int Fill(DiseaseDataSet.DiseaseDataTableDataTable dataTable, string Animal_ID)
        {
            SqlDataAdapter l_Adapter = new SqlDataAdapter(new SqlCommand() { CommandType = CommandType.StoredProcedure, Connection = DbObject.sqlConnection, CommandText = "GetAnimalDiseaseReport",
                                                                             Parameters = { new SqlParameter("@Animal_ID", Animal_ID) } });
            if (this.ClearBeforeFill)
            {
                dataTable.Clear();
            }
            // Returns the number of rows added. Zero means the procedure returned no rows for that
            // ID.
            return l_Adapter.Fill(dataTable);
        }
    }
}
