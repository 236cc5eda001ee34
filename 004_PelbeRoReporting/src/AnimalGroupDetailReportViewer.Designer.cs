namespace PelbeRo.Reporting
{
    partial class AnimalGroupDetailReportViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnimalGroupDetailReportViewer));
            this.reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.AnimalGroupDetailBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.GroupDetailDataSet = new PelbeRo.Reporting.GroupDetailDataSet();
            ((System.ComponentModel.ISupportInitialize)(this.AnimalGroupDetailBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupDetailDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer
            // 
            this.reportViewer.LocalReport.ReportEmbeddedResource = "PelbeRo.Reporting.AnimalGroupDetailReport.rdlc";
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Name = "ReportViewer";
            this.reportViewer.Size = new System.Drawing.Size(400, 250);
            this.reportViewer.TabIndex = 0;
            // 
            // AnimalGroupDetailBindingSource
            // 
            this.AnimalGroupDetailBindingSource.DataMember = "GroupDetailDataTable";
            this.AnimalGroupDetailBindingSource.DataSource = this.GroupDetailDataSet;
            // 
            // GroupDetailDataSet
            // 
            this.GroupDetailDataSet.DataSetName = "GroupDetailDataSet";
            this.GroupDetailDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // AnimalGroupDetailReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AnimalGroupDetailReportViewer";
            this.Text = "AnimalGroupDetailReportViewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.AnimalGroupDetailReportViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.AnimalGroupDetailBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupDetailDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer;
        private System.Windows.Forms.BindingSource AnimalGroupDetailBindingSource;
        private GroupDetailDataSet GroupDetailDataSet;

    }
}
