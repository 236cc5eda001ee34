/*
 * Defines a typed DataSet that holds one table of outstanding-animal rows for reports.
 * Constructing the set builds the table, whose constructor lays down the columns in a fixed order.
 * The table is exposed through OutstandingCountDataTable, and rows are added with one method that
 * passes its values by position.
 */
using System;
using System.Data;

namespace PelbeRo.Reporting
{
    /// <summary>
    /// Typed DataSet of the outstanding animals reports. AnimalOutstandingReportViewer fills its one table by hand
    /// from its own query.
    /// </summary>
    public partial class AnimalOutstandingCountDataSet : DataSet
    {
        private OutstandingCountDataTableDataTable tableOutstandingCountDataTable;

        public AnimalOutstandingCountDataSet()
        {
            this.DataSetName = "AnimalOutstandingCountDataSet";
            // The table is created once per set and added to Tables, so the property below always
            // returns the instance that holds the rows.
            this.tableOutstandingCountDataTable = new OutstandingCountDataTableDataTable();
            this.Tables.Add(this.tableOutstandingCountDataTable);
        }

        public OutstandingCountDataTableDataTable OutstandingCountDataTable
        {
            get { return this.tableOutstandingCountDataTable; }
        }

        public partial class OutstandingCountDataTableDataTable : DataTable
        {
            public OutstandingCountDataTableDataTable() : base("OutstandingCountDataTable")
            {
                // Columns are added in the order of AddOutstandingCountDataTableRow's parameters:
                // 12 strings, Weight, RFIDNo, SecondaryTag, AnimalImage, then 5 strings, 21 in
                // all. Inserting or moving a column here shifts every later value into the wrong
                // column.
                foreach (string l_Column in new string[] { "Animal_ID", "OwnerName", "Address", "MobilePhone", "EmailAddress", "WorkPhone",
                                                            "Classification", "AnimalStatus", "StatusDescription", "AnimalGender", "HRTagNumber", "IFSCode" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
                this.Columns.Add("Weight", typeof(decimal));
                this.Columns.Add("RFIDNo", typeof(string));
                this.Columns.Add("SecondaryTag", typeof(string));
                this.Columns.Add("AnimalImage", typeof(byte[]));
                foreach (string l_Column in new string[] { "Location", "Breed", "Description", "City", "AreaCode" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
            }

            /// <summary>
            /// A null Weight or AnimalImage is stored as DBNull.
            /// </summary>
            public DataRow AddOutstandingCountDataTableRow(string Animal_ID, string OwnerName, string Address, string MobilePhone, string EmailAddress,
                                                           string WorkPhone, string Classification, string AnimalStatus, string StatusDescription,
                                                           string AnimalGender, string HRTagNumber, string IFSCode, decimal? Weight, string RFIDNo,
                                                           string SecondaryTag, byte[] AnimalImage, string Location, string Breed, string Description,
                                                           string City, string AreaCode)
            {
                // Rows.Add assigns values by position. The casts to object let ?? combine a
                // nullable value with DBNull: a Weight of null becomes DBNull, while 12.5 is
                // stored as the decimal 12.5.
                return this.Rows.Add(Animal_ID, OwnerName, Address, MobilePhone, EmailAddress, WorkPhone, Classification, AnimalStatus,
                                     StatusDescription, AnimalGender, HRTagNumber, IFSCode, (object)Weight ?? DBNull.Value, RFIDNo, SecondaryTag,
                                     (object)AnimalImage ?? DBNull.Value, Location, Breed, Description, City, AreaCode);
            }
        }
    }
}
