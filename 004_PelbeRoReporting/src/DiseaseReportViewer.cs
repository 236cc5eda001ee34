/*
 * Shows one animal's disease records in a maximized report window. The constructor stores the
 * animal ID. On Load, the table adapter fills the dataset's disease table for that ID, and the
 * binding source passes those rows to the embedded local report, which is then refreshed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace PelbeRo.Reporting
{
    public class DiseaseReportViewer : Form
    {
        private string animalID;

        private System.ComponentModel.IContainer components;
        private ReportViewer reportViewer1;
        private BindingSource DiseaseDataTableBindingSource;
        private DiseaseDataSet DiseaseDataSet;
        private PelbeRo.Reporting.DiseaseDataSetTableAdapters.DiseaseTableAdapter DiseaseTableAdapter;

        public DiseaseReportViewer(string p_AnimalID)
        {
            InitializeComponent();
            animalID = p_AnimalID;
        }

        private void DiseaseReportViewer_Load(object sender, EventArgs e)
        {
            // Load runs after the constructor has set animalID. Because ClearBeforeFill is true,
            // each fill replaces any earlier rows.
            DiseaseTableAdapter.Fill(this.DiseaseDataSet.DiseaseDataTable, animalID);
            this.reportViewer1.RefreshReport();
            reportViewer1.DocumentMapWidth = 150;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The report data source name must match the dataset name in the embedded report
        /// definition, or the report finds no rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ReportDataSource reportDataSource1 = new ReportDataSource();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiseaseReportViewer));
            this.DiseaseDataTableBindingSource = new BindingSource(this.components);
            this.DiseaseDataSet = new DiseaseDataSet();
            this.reportViewer1 = new ReportViewer();
            this.DiseaseTableAdapter = new PelbeRo.Reporting.DiseaseDataSetTableAdapters.DiseaseTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.DiseaseDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiseaseDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // DiseaseDataTableBindingSource
            // 
            this.DiseaseDataTableBindingSource.DataMember = "DiseaseDataTable";
            this.DiseaseDataTableBindingSource.DataSource = this.DiseaseDataSet;
            // 
            // DiseaseDataSet
            // 
            this.DiseaseDataSet.DataSetName = "DiseaseDataSet";
            this.DiseaseDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = DockStyle.Fill;
            reportDataSource1.Name = "DiseaseDataSet_DiseaseDataTable";
            reportDataSource1.Value = this.DiseaseDataTableBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "PelbeRo.Reporting.DiseaseReport.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(292, 266);
            this.reportViewer1.TabIndex = 0;
            // 
            // DiseaseTableAdapter
            // 
            this.DiseaseTableAdapter.ClearBeforeFill = true;
            // 
            // DiseaseReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.reportViewer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DiseaseReportViewer";
            this.Text = "Disease Report";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.DiseaseReportViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DiseaseDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiseaseDataSet)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
