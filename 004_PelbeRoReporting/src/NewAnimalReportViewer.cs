/*
 * Shows a report of new animals in a maximized WinForms window. On load, the table adapter fills
 * the GetNewAnimalReport table for the session's owner ID and the given animal IDs, over either a
 * caller-supplied date range or the span from the start of this year to the end of today. The
 * report viewer then re-renders. InitializeComponent binds that table, through a binding source,
 * to the data source name used by the embedded report definition.
 */
using System;
using System.Windows.Forms;

using PelbeRo.Common;
using PelbeRo.Reporting.NewAnimalDataSetTableAdapters;
using System.Data.SqlClient;
using Microsoft.Reporting.WinForms;

namespace PelbeRo.Reporting
{
    public class NewAnimalReportViewer : Form
    {
        /// <summary>
        /// Chooses the date range used in Load; the single-argument constructor leaves it false, so
        /// FromDate and ToDate go unused there.
        /// </summary>
        private Boolean isFromLog = false;
        private DateTime FromDate;
        private DateTime ToDate;
        string defaultAnimalsID;

        private System.ComponentModel.IContainer components;
        private ReportViewer reportViewer1;
        private BindingSource NewAnimalDataTableBindingSource;
        private NewAnimalDataSet NewAnimalDataSet;
        private GetNewAnimalReportTableAdapter NewAnimalTableAdapter;

        public NewAnimalReportViewer
        (
            Boolean p_IsFromLog
            , DateTime p_FromDate
            , DateTime p_ToDate
            , string defaultAnimalsID
        )
        {
            InitializeComponent();
            isFromLog = p_IsFromLog;
            this.FromDate = p_FromDate;
            this.ToDate = p_ToDate;
            this.defaultAnimalsID = defaultAnimalsID;
        }

        public NewAnimalReportViewer(string defaultAnimalsID)
        {
            InitializeComponent();
            this.defaultAnimalsID = defaultAnimalsID;
        }

        private void NewAnimalReportViewer_Load(object sender, EventArgs e)
        {
            if (this.isFromLog)
            {
                // Fill empties the table first, because ClearBeforeFill is set in
                // InitializeComponent.
                NewAnimalTableAdapter.Fill(this.NewAnimalDataSet.GetNewAnimalReport, FromDate, ToDate, SessionObject.OwnerID, defaultAnimalsID);
            }
            else
            {
                // The range runs from the first of January this year; the end time of 23:59:59
                // today makes rows from the whole current day fall inside it.
                NewAnimalTableAdapter.Fill(this.NewAnimalDataSet.GetNewAnimalReport, new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59), SessionObject.OwnerID, defaultAnimalsID);
            }

            // Runs after Fill so the report renders the rows just loaded.
            this.reportViewer1.RefreshReport();
            this.reportViewer1.DocumentMapWidth = 150;
        }

        /// <summary>
        /// Only the binding source was created with the components container, so only it is
        /// disposed here.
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
            ReportDataSource reportDataSource1 = new ReportDataSource();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewAnimalReportViewer));
            this.NewAnimalDataTableBindingSource = new BindingSource(this.components);
            this.NewAnimalDataSet = new NewAnimalDataSet();
            this.reportViewer1 = new ReportViewer();
            this.NewAnimalTableAdapter = new GetNewAnimalReportTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.NewAnimalDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NewAnimalDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // NewAnimalDataTableBindingSource
            // 
            this.NewAnimalDataTableBindingSource.DataMember = "GetNewAnimalReport";
            this.NewAnimalDataTableBindingSource.DataSource = this.NewAnimalDataSet;
            // 
            // NewAnimalDataSet
            // 
            this.NewAnimalDataSet.DataSetName = "NewAnimalDataSet";
            this.NewAnimalDataSet.EnforceConstraints = false;
            this.NewAnimalDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = DockStyle.Fill;
            reportDataSource1.Name = "NewAnimalDataSet_NewAnimalDataTable";
            reportDataSource1.Value = this.NewAnimalDataTableBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "PelbeRo.Reporting.NewAnimalReport.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(292, 266);
            this.reportViewer1.TabIndex = 0;
            // 
            // NewAnimalTableAdapter
            // 
            this.NewAnimalTableAdapter.ClearBeforeFill = true;
            // 
            // NewAnimalReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.reportViewer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NewAnimalReportViewer";
            this.Text = "New Animal Report";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.NewAnimalReportViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.NewAnimalDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NewAnimalDataSet)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
