/*
 * Builds an animal-and-owner detail report: it runs the GetAnimalsWithWeights stored procedure,
 * optionally keeps only animals at or above, or below, a required weight, copies each row into the
 * typed GroupDetailDataSet table, and hands that table to the embedded local report. The
 * constructor only stores the location and filter settings. Everything else happens in the Load
 * handler, which picks a query, fills the typed table and then binds and refreshes the viewer, in
 * that order. Any exception along the way is shown to the user, and the form's DialogResult is set
 * to Cancel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using PelbeRo.Common;

namespace PelbeRo.Reporting
{
    public partial class AnimalGroupDetailReportViewer : Form
    {
        #region Declarations

        private String LocationID;
        /// <summary>
        /// When both this and showBelowWeight are false, every animal returned by the procedure is
        /// reported.
        /// </summary>
        private Boolean showAboveWeight;
        private Boolean showBelowWeight;
        /// <summary>
        /// Threshold compared with each animal's CurrentWeight. Above means greater than or equal,
        /// below means strictly less.
        /// </summary>
        private Decimal RequiredWeight;

        #endregion

        #region Constructor

        public AnimalGroupDetailReportViewer(String p_LocationID,
                                             Boolean p_Above,
                                             Boolean p_Below,
                                             Decimal p_RequiredWeight)
        {
            LocationID = p_LocationID;
            showAboveWeight = p_Above;
            showBelowWeight = p_Below;
            RequiredWeight = p_RequiredWeight;

            // The fields are assigned before the designer code runs; Load reads them later.
            InitializeComponent();
        }
        #endregion


        private void AnimalGroupDetailReportViewer_Load(object sender, EventArgs e)
        {
            try
            {
                // The viewer is docked to fill the form so the maximized window shows the whole
                // report.
                reportViewer.Dock = DockStyle.Fill;
                this.Controls.Add(reportViewer);

                DataTable dt;

                if (showAboveWeight == false &&
                    showBelowWeight == false)
                {
                    dt = CreateTotalAnimalsQuery();
                }
                else if (showBelowWeight == true)
                {
                    // The below check comes first, so if both flags are true, the below-weight
                    // list is the one shown.
                    dt = CreateBelowWeightAnimalsQuery();
                }
                else
                {
                    dt = CreateAboveWeightAnimalsQuery();
                }

                // The typed table must be filled before PopulateReport binds it.
                PopulateDataTable(dt);
                PopulateReport();
            }
            catch (Exception exc)
            {
                DetailedErrorMessageBox.Show("An exception occurred generating report", "Animal Group Detail", exc);
                // If the form was opened modally, setting DialogResult closes it and reports
                // Cancel to the caller.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }


        private void PopulateReport()
        {
            // The data source name is how the local report finds its dataset, so it must match the
            // name used in the embedded report definition.
            Microsoft.Reporting.WinForms.ReportDataSource rds = new Microsoft.Reporting.WinForms.ReportDataSource("GroupDetailDataSet_GroupDetailDataTable", (DataTable)GroupDetailDataSet.GroupDetailDataTable);

            this.reportViewer.LocalReport.DataSources.Add(rds);

            // RefreshReport renders the report using the data source added just above.
            this.reportViewer.RefreshReport();
            this.reportViewer.DocumentMapWidth = 150;
        }


        private void PopulateDataTable(DataTable dt)
        {
            // A null table comes from a weight filter that matched no rows. The typed table then
            // stays empty and the report renders with no detail rows.
            if (dt == null) return;

            for (Int32 loop = 0; loop < dt.Rows.Count; loop++)
            {
                // Each source row becomes one typed row, with every column turned into its string
                // form. A missing column name throws here and ends up in Load's catch.
                this.GroupDetailDataSet.GroupDetailDataTable.AddGroupDetailDataTableRow(dt.Rows[loop]["Animal_ID"].ToString(),
                                                                                        dt.Rows[loop]["Owner_ID"].ToString(),
                                                                                        dt.Rows[loop]["AnimalType"].ToString(),
                                                                                        dt.Rows[loop]["AnimalType_ID"].ToString(),
                                                                                        dt.Rows[loop]["HRTagNumber"].ToString(),
                                                                                        dt.Rows[loop]["SecondaryTag"] != null ? dt.Rows[loop]["SecondaryTag"].ToString() : "",
                                                                                        dt.Rows[loop]["RequiredWeight"] != null ? dt.Rows[loop]["RequiredWeight"].ToString() : "",
                                                                                        dt.Rows[loop]["CurrentWeight"] != null ? dt.Rows[loop]["CurrentWeight"].ToString() : "",
                                                                                        "",
                                                                                        dt.Rows[loop]["OwnerName"].ToString(),
                                                                                        dt.Rows[loop]["Address"].ToString(),
                                                                                        dt.Rows[loop]["MobilePhone"].ToString(),
                                                                                        dt.Rows[loop]["EmailAddress"].ToString(),
                                                                                        dt.Rows[loop]["WorkPhone"].ToString(),
                                                                                        dt.Rows[loop]["AnimalGender"].ToString(),
                                                                                        dt.Rows[loop]["City"].ToString(),
                                                                                        dt.Rows[loop]["AreaCode"].ToString(),
                                                                                        dt.Rows[loop]["Location"].ToString(),
                                                                                        dt.Rows[loop]["Paddock"].ToString());
            }
        }


        private DataTable CreateAboveWeightAnimalsQuery()
        {
            DataTable dt = CreateTotalAnimalsQuery();

            // A DBNull weight counts as 0. With RequiredWeight 250, an animal at 250 is kept, and
            // one at 240 or with no weight is left out. The unboxing cast assumes the column holds
            // decimal values.
            var query = dt.AsEnumerable()
                          .Where(dr => (dr["CurrentWeight"] != DBNull.Value ? (decimal)dr["CurrentWeight"] : 0.00M) >= RequiredWeight);

            if (query.Any())
            {
                dt = query.CopyToDataTable();
            }
            else
            {
                // CopyToDataTable cannot be called on an empty sequence, so the empty case returns
                // null instead.
                dt = null;
            }

            return dt;
        }


        private DataTable CreateBelowWeightAnimalsQuery()
        {
            DataTable dt = CreateTotalAnimalsQuery();

            // Mirror of the above filter using a strict less-than. With RequiredWeight 250,
            // animals at 240 and animals with no recorded weight (treated as 0) are kept, and one
            // at 250 is left out.
            var query = dt.AsEnumerable()
                          .Where(dr => (dr["CurrentWeight"] != DBNull.Value ? (decimal)dr["CurrentWeight"] : 0.00M) < RequiredWeight);

            if (query.Any())
            {
                dt = query.CopyToDataTable();
            }
            else
            {
                dt = null;
            }

            return dt;
        }


        private DataTable CreateTotalAnimalsQuery()
        {
            DataTable dt = new DataTable();

            // The owner and licence type come from the session, and the location comes from the
            // constructor. The adapter uses the shared connection held by DbObject.
            SqlDataAdapter cmd = new SqlDataAdapter(new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                Connection = DbObject.sqlConnection,
                CommandText = "GetAnimalsWithWeights",
                Parameters =
                {
                    new SqlParameter("@Owner_ID", SessionObject.OwnerID),
                    new SqlParameter("@Location_ID", LocationID),
                    new SqlParameter("@LicenceTypeID", SessionObject.LicenceTypeID)
                }
            });

            // Fill opens the connection if it is closed and puts it back to its previous state
            // afterwards, which leaves the shared connection as it was.
            cmd.Fill(dt);

            return dt;
        }
    }
}
