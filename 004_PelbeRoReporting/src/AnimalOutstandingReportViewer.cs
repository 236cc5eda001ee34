/*
 * Builds a report of a location's outstanding animals for the current owner and shows it in an
 * embedded local report viewer. The caller sets the public fields, directly or through the
 * parameterised constructor, before the form loads, because the Load handler reads them. The
 * handler picks one of two SQL queries. If HRValues is set, it looks up those tag numbers.
 * Otherwise it finds animals captured by the latest count in the session and date window but
 * missing from that count. It copies the rows into the designer-bound typed table and then selects
 * the report layout from ShowImages.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using PelbeRo.Common;

namespace PelbeRo.Reporting
{
    public partial class AnimalOutstandingReportViewer : Form
    {
        public System.Collections.ArrayList HRValues;
        public string LocationID = "";
        public bool ShowImages = false;
        public string SessionID = "";
        public DateTime ReportDateTo;
        public DateTime ReportDateFrom;
        public string defaultAnimalsID;

        public AnimalOutstandingReportViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fields are assigned before InitializeComponent. HRValues is not set by either
        /// constructor, so the caller assigns it to use the tag-list query.
        /// </summary>
        public AnimalOutstandingReportViewer(string p_SessionID, string p_LocationID, bool p_ShowImage, DateTime p_ReportDateFrom, DateTime p_ReportDateTo,string defaultAnimalsID)
        {
            SessionID = p_SessionID;
            LocationID = p_LocationID;
            ShowImages = p_ShowImage;
            ReportDateTo = p_ReportDateTo;
            ReportDateFrom = p_ReportDateFrom;
            this.defaultAnimalsID = defaultAnimalsID;
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string SqlQuote(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        private void AnimalOutstandingReportViewer_Load(object sender, EventArgs e)
        {
            DataTable tbCapturedAnimals = null;
            string sql = "";
            // InitializeComponent configures the viewer but never adds it to Controls, so without
            // these two lines it would not appear.
            reportViewer.Dock = DockStyle.Fill;
            this.Controls.Add(reportViewer);
            
            if (HRValues != null)
            {
                // An empty but non-null list shows a note and closes the form before any query
                // runs. A null list instead falls through to the count-based query.
                if (HRValues.Count == 0)
                {
                    MessageBox.Show("There are no outstanding animals to view", "Note!",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    this.Close();
                    return;
                
                }


                // The inner DISTINCT query gathers owner and animal details, and the outer join
                // back to Animal adds AnimalImage. Location uses the paddock description when
                // Paddock_ID is non-empty and the location description otherwise.
                sql = "SELECT Q1.*, a.AnimalImage FROM "
                  + " (SELECT DISTINCT a.Animal_ID, o.OwnerName AS 'OwnerName', o.Address1 + ' ' + o.Address2 AS Address, o.MobilePhone, "
                  + " o.EmailAddress AS 'EmailAddress', o.WorkPhone, a.Classification, a.AnimalStatus, a.StatusDescription, a.AnimalGender, "
                  + " a.HRTagNumber, a.IFSCode, a.Weight, a.RFIDNo, a.SecondaryTag, o.City, o.AreaCode, "
                  + " CASE WHEN a.Paddock_ID IS NOT NULL AND a.Paddock_ID <> '' "
                  + " THEN dbo.GetPaddockDescription(a.Paddock_ID) "
                  + " ELSE dbo.GetPaddockDescription(a.Location_ID) "
                  + " END AS Location, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS Breed, t.Description "
                  + " FROM Animal a "
                  + " INNER JOIN Owner o ON a.Owner_ID = o.Owner_ID "
                  + " INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID "
                  + " WHERE a.Owner_ID = '" + SqlQuote(SessionObject.OwnerID) + "' AND " +
                  " a.AnimalStatus IN ('Open', 'Re-Open') AND dbo.GetGroupIDByAnimalType(a.AnimalType_ID) = '"+SqlQuote(defaultAnimalsID)+"' AND "+
                  " (Location_ID = '" + SqlQuote(LocationID) + "' OR Paddock_ID = '"+SqlQuote(LocationID)+"') AND HRTagNumber IN (";

                // Joins the tags into a quoted, comma-separated list. For tags A1 and B'2 the list
                // becomes 'A1','B''2'. Every item adds at least two quote characters, so the
                // emptiness check correctly skips the comma only before the first item.
                string hrValues = "";
                for (int i = 0; i < HRValues.Count; i++)
                {
                    if (!string.IsNullOrEmpty(hrValues))
                    {
                        hrValues += ",";
                    }

                    hrValues += "'" + SqlQuote(HRValues[i].ToString()) + "'";
                }
                sql += hrValues + ") ) Q1 "
                        + " INNER JOIN Animal a ON Q1.Animal_ID = a.Animal_ID ORDER BY Q1.HRTagNumber ";
            }
            else
            {
                // The TOP 1 subquery with descending order gives the latest count time for this
                // location and session inside the date range. Animals captured at or before that
                // time are kept unless they appear in that window's count. If there was no count
                // in the window, the subquery yields NULL and no rows match.
                sql = "SELECT Q1.*, a.AnimalImage FROM " +
                    " (  " +
                    " SELECT DISTINCT a.Animal_ID, o.OwnerName AS 'OwnerName', o.Address1 + ' ' + o.Address2 AS Address, o.MobilePhone, " +
                    " o.EmailAddress AS 'EmailAddress', o.WorkPhone, a.Classification, a.AnimalStatus, a.StatusDescription, a.AnimalGender, " +
                    " a.HRTagNumber, a.IFSCode, a.Weight, a.RFIDNo, a.SecondaryTag, o.City, o.AreaCode, " +
                    " CASE WHEN a.Paddock_ID IS NOT NULL AND a.Paddock_ID <> '' " +
                    " THEN dbo.GetPaddockDescription(a.Paddock_ID) " +
                    " ELSE dbo.GetPaddockDescription(a.Location_ID) " +
                    " END AS Location, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS Breed, t.Description " +
                    " FROM Animal a " + 
                    " INNER JOIN Owner o ON a.Owner_ID = o.Owner_ID " +
                    " INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID " +
                    " WHERE a.Owner_ID = '" + SqlQuote(SessionObject.OwnerID) + "' " +
                    " AND dbo.GetGroupIDByAnimalType(a.AnimalType_ID) = '"+SqlQuote(defaultAnimalsID)+"' " +
                    "    AND (a.Location_ID = '" + SqlQuote(LocationID) + "' OR a.Paddock_ID = '" + SqlQuote(LocationID) + "') " +
                    "    AND a.AnimalStatus IN ('Open', 'Re-Open') " +
                    "    AND a.CapturedDateTime <= " +
                    " ( SELECT TOP 1 CapturedDate FROM AnimalCount " +
                    " WHERE Location_ID = '" + SqlQuote(LocationID) + "' AND " +
                    " SessionID = '" + SqlQuote(SessionID) + "' " +
                    " AND CapturedDate BETWEEN '" + this.ReportDateFrom.ToString("yyyy-MM-ddTHH:mm:ss") + "' AND '" + this.ReportDateTo.ToString("yyyy-MM-ddTHH:mm:ss") + "' " +
                    " ORDER BY CapturedDate DESC ) " +
                    " AND a.Animal_ID NOT IN " +
                    " ( " +
                        " SELECT Animal_ID FROM dbo.AnimalCount " +
                        " WHERE Location_ID = '" + SqlQuote(LocationID) + "' " + 
                        " AND SessionID = '" + SqlQuote(SessionID) + "' " + 
                        " AND CapturedDate BETWEEN '" + this.ReportDateFrom.ToString("yyyy-MM-ddTHH:mm:ss") + "' AND '" + this.ReportDateTo.ToString("yyyy-MM-ddTHH:mm:ss") + "' " +
                    " )" +
                    " ) Q1 " +
                    " INNER JOIN Animal a ON Q1.Animal_ID = a.Animal_ID ORDER BY Q1.HRTagNumber ";
            }

            tbCapturedAnimals = DbObject.ExecuteSQLString(sql, "Outstanding");

            for (int i = 0; i < tbCapturedAnimals.Rows.Count; i++)
            {

                // Most columns go through ToString, so DBNull becomes an empty string. Weight and
                // AnimalImage are mapped to null on DBNull instead. Weight is otherwise parsed
                // from its text form, and the image is cast to a byte array.
                animalOutstandingCountDataSet.OutstandingCountDataTable.AddOutstandingCountDataTableRow(tbCapturedAnimals.Rows[i]["Animal_ID"].ToString(),
                    tbCapturedAnimals.Rows[i]["OwnerName"].ToString(), tbCapturedAnimals.Rows[i]["Address"].ToString(), tbCapturedAnimals.Rows[i]["MobilePhone"].ToString(),
                    tbCapturedAnimals.Rows[i]["EmailAddress"].ToString(), tbCapturedAnimals.Rows[i]["WorkPhone"].ToString(),
                    tbCapturedAnimals.Rows[i]["Classification"].ToString(), tbCapturedAnimals.Rows[i]["AnimalStatus"].ToString(),
                    tbCapturedAnimals.Rows[i]["StatusDescription"].ToString(), tbCapturedAnimals.Rows[i]["AnimalGender"].ToString(), tbCapturedAnimals.Rows[i]["HRTagNumber"].ToString(),
                    tbCapturedAnimals.Rows[i]["IFSCode"].ToString(),
                    System.DBNull.Value.Equals(tbCapturedAnimals.Rows[i]["Weight"]) ? (decimal?)null : decimal.Parse(tbCapturedAnimals.Rows[i]["Weight"].ToString()),
                    tbCapturedAnimals.Rows[i]["RFIDNo"].ToString(), tbCapturedAnimals.Rows[i]["SecondaryTag"].ToString(),
                    System.DBNull.Value.Equals(tbCapturedAnimals.Rows[i]["AnimalImage"]) ? null : (byte[])tbCapturedAnimals.Rows[i]["AnimalImage"],
                    tbCapturedAnimals.Rows[i]["Location"].ToString(), tbCapturedAnimals.Rows[i]["Breed"].ToString(),
                    tbCapturedAnimals.Rows[i]["Description"].ToString(), tbCapturedAnimals.Rows[i]["City"].ToString(), tbCapturedAnimals.Rows[i]["AreaCode"].ToString());
            }

            // The data source name has to match the dataset name declared inside the report
            // definition, or the report finds no data.
            ReportDataSource reportDataSource = new
              ReportDataSource("AnimalOutstandingCountDataSet_OutstandingCountDataTable", animalOutstandingCountDataSet.OutstandingCountDataTable);

            reportViewer.LocalReport.DataSources.Add(reportDataSource);

            // This overrides the layout set in InitializeComponent. Both layouts are fed the same
            // data source, and the choice has to be made before RefreshReport renders the report.
            if (ShowImages)
            {
                reportViewer.LocalReport.ReportEmbeddedResource = "PelbeRo.Reporting.AnimalOutstandingReport.rdlc";
            }
            else
            {
                reportViewer.LocalReport.ReportEmbeddedResource = "PelbeRo.Reporting.AnimalOutstandingNoImgReport.rdlc";
            }

            reportViewer.RefreshReport();
            reportViewer.DocumentMapWidth = 150;

        }
    }
}
