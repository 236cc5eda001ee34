/*
 * Keeps the rows of the animal group detail report in one table of nineteen text columns, and has
 * no adapter; rows go in only through AddGroupDetailDataTableRow. Weights and IDs are stored as
 * strings like every other value, so a DataView sort on CurrentWeight compares text. For example,
 * "95" sorts after "320".
 */
using System;
using System.Data;

namespace PelbeRo.Reporting
{
    /// <summary>
    /// Typed DataSet of the animal group detail report. AnimalGroupDetailReportViewer fills its one table by hand
    /// from GetAnimalsWithWeights, every value as text.
    /// </summary>
    public partial class GroupDetailDataSet : DataSet
    {
        private GroupDetailDataTableDataTable tableGroupDetailDataTable;

        public GroupDetailDataSet()
        {
            this.DataSetName = "GroupDetailDataSet";
            this.tableGroupDetailDataTable = new GroupDetailDataTableDataTable();
            this.Tables.Add(this.tableGroupDetailDataTable);
        }

        public GroupDetailDataTableDataTable GroupDetailDataTable
        {
            get { return this.tableGroupDetailDataTable; }
        }

        public partial class GroupDetailDataTableDataTable : DataTable
        {
            public GroupDetailDataTableDataTable() : base("GroupDetailDataTable")
            {
                // This order is the order of the values in AddGroupDetailDataTableRow. Rows.Add
                // assigns values by position, so adding, removing or moving a column here means
                // changing that method to match.
                foreach (string l_Column in new string[] { "Animal_ID", "Owner_ID", "AnimalType", "AnimalType_ID", "HRTagNumber", "SecondaryTag",
                                                            "RequiredWeight", "CurrentWeight", "WeightDifference", "OwnerName", "Address", "MobilePhone",
                                                            "EmailAddress", "WorkPhone", "AnimalGender", "City", "AreaCode", "Location", "Paddock" })
                {
                    this.Columns.Add(l_Column, typeof(string));
                }
            }

            public DataRow AddGroupDetailDataTableRow(string Animal_ID, string Owner_ID, string AnimalType, string AnimalType_ID, string HRTagNumber,
                                                      string SecondaryTag, string RequiredWeight, string CurrentWeight, string WeightDifference,
                                                      string OwnerName, string Address, string MobilePhone, string EmailAddress, string WorkPhone,
                                                      string AnimalGender, string City, string AreaCode, string Location, string Paddock)
            {
                // A null argument becomes DBNull in the row, which is the column's default. The
                // new row is already in the table when it is returned.
                return this.Rows.Add(Animal_ID, Owner_ID, AnimalType, AnimalType_ID, HRTagNumber, SecondaryTag, RequiredWeight, CurrentWeight,
                                     WeightDifference, OwnerName, Address, MobilePhone, EmailAddress, WorkPhone, AnimalGender, City, AreaCode,
                                     Location, Paddock);
            }
        }
    }
}
