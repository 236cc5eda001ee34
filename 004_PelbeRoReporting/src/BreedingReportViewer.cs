/*
 * Shows a report from the embedded BreedingReport.rdlc definition in a maximized window. The
 * constructor stores an owner, a location and a season date range. On Load, two table adapters
 * fill their typed tables with those same four values. Each table is then registered with the
 * viewer under a fixed data source name, and the report is refreshed. InitializeComponent has to
 * run first, because it creates the viewer, the datasets and the adapters that Load uses.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeRo.Reporting
{
    public class BreedingReportViewer : Form
    {
        private DateTime SeasonStartDate;
        private DateTime SeasonEndDate;
        private string OwnerID;
        private string LocationID;

        private System.ComponentModel.IContainer components;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer;
        private BreedingReport BreedingDataSet;
        private System.Windows.Forms.BindingSource BreedingDataTableBindingSource;
        private PelbeRo.Reporting.BreedingReportTableAdapters.GetBreedingSeasonHistoryTableAdapter BreedingTableAdapter;
        private BreeadingMalesDataSet BreeadingMalesDataSet;
        private System.Windows.Forms.BindingSource BreedingMalesBindingSource;
        private PelbeRo.Reporting.BreeadingMalesDataSetTableAdapters.GetBreedingReportMalesTableAdapter BreedingMalesTableAdapter;

        /// <summary>
        /// With this constructor the four filter fields keep their defaults (null strings,
        /// DateTime.MinValue), and Load passes them to both Fill calls as they are.
        /// </summary>
        public BreedingReportViewer()
        {
            InitializeComponent();
        }

        public BreedingReportViewer(string p_OwnerID, DateTime p_SeasonStartDate, string p_LocationID, DateTime p_SeasonEndDate)
        {
            InitializeComponent();
            OwnerID = p_OwnerID;
            SeasonStartDate = p_SeasonStartDate;
            LocationID = p_LocationID;
            // An end date whose date part equals DateTime.MinValue's becomes 1 January 1799; for
            // example, default(DateTime) maps to 1799-01-01. Any other value is kept unchanged,
            // including its time.
            SeasonEndDate = p_SeasonEndDate.Date.CompareTo(DateTime.MinValue.Date) == 0 ? new DateTime(1799, 1, 1) : p_SeasonEndDate;
        }

        private void BreedingReportViewer_Load(object sender, EventArgs e)
        {
            reportViewer.Dock = DockStyle.Fill;
            this.Controls.Add(reportViewer);

            // Both tables are filled before the data sources are added and the report is
            // refreshed. ClearBeforeFill empties each table first.
            this.BreedingTableAdapter.Fill(this.BreedingDataSet.GetBreedingSeasonHistory, this.OwnerID, this.SeasonStartDate, this.LocationID, this.SeasonEndDate);
            this.BreedingMalesTableAdapter.Fill(this.BreeadingMalesDataSet.GetBreedingReportMales, this.OwnerID, this.SeasonStartDate, this.LocationID, this.SeasonEndDate); 
            
            // These data source names must match the dataset names declared inside the RDLC.
            var DataSet1 = new Microsoft.Reporting.WinForms.ReportDataSource("BreedingReport_GetBreedingSeasonHistory", (DataTable)BreedingDataSet.GetBreedingSeasonHistory);
            reportViewer.LocalReport.DataSources.Add(DataSet1);

            DataSet1 = new Microsoft.Reporting.WinForms.ReportDataSource("BreeadingMalesDataSet_GetBreedingReportMales", (DataTable)this.BreeadingMalesDataSet.GetBreedingReportMales);
            reportViewer.LocalReport.DataSources.Add(DataSet1);
            
            this.reportViewer.RefreshReport();
            this.reportViewer.DocumentMapWidth = 150;
        }

        /// <summary>
        /// Only the components container is disposed here; it owns the two binding sources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BreedingReportViewer));
            this.reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.BreedingDataSet = new PelbeRo.Reporting.BreedingReport();
            this.BreedingDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.BreedingTableAdapter = new PelbeRo.Reporting.BreedingReportTableAdapters.GetBreedingSeasonHistoryTableAdapter();
            this.BreeadingMalesDataSet = new PelbeRo.Reporting.BreeadingMalesDataSet();
            this.BreedingMalesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.BreedingMalesTableAdapter = new PelbeRo.Reporting.BreeadingMalesDataSetTableAdapters.GetBreedingReportMalesTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.BreedingDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreedingDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreeadingMalesDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreedingMalesBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer
            // 
            this.reportViewer.LocalReport.ReportEmbeddedResource = "PelbeRo.Reporting.BreedingReport.rdlc";
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Name = "ReportViewer";
            this.reportViewer.Size = new System.Drawing.Size(400, 250);
            this.reportViewer.TabIndex = 0;
            // 
            // BreedingDataSet
            // 
            this.BreedingDataSet.DataSetName = "BreedingReport";
            this.BreedingDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // BreedingDataTableBindingSource
            // 
            this.BreedingDataTableBindingSource.DataMember = "GetBreedingSeasonHistory";
            this.BreedingDataTableBindingSource.DataSource = this.BreedingDataSet;
            // 
            // BreedingTableAdapter
            // 
            this.BreedingTableAdapter.ClearBeforeFill = true;
            // 
            // BreeadingMalesDataSet
            // 
            this.BreeadingMalesDataSet.DataSetName = "BreeadingMalesDataSet";
            this.BreeadingMalesDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // BreedingMalesBindingSource
            // 
            this.BreedingMalesBindingSource.DataMember = "GetBreedingReportMales";
            this.BreedingMalesBindingSource.DataSource = this.BreeadingMalesDataSet;
            // 
            // BreedingMalesTableAdapter
            // 
            this.BreedingMalesTableAdapter.ClearBeforeFill = true;
            // 
            // BreedingReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BreedingReportViewer";
            this.Text = "Breeding Season Report";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.BreedingReportViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BreedingDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreedingDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreeadingMalesDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreedingMalesBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
