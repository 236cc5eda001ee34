namespace PelbeRo.Reporting
{
    partial class AnimalOutstandingReportViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.animalOutstandingCountDataSet = new PelbeRo.Reporting.AnimalOutstandingCountDataSet();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.animalOutstandingCountDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();            
            // ReportViewer
            // 
            this.reportViewer.LocalReport.ReportEmbeddedResource = "PelbeRo.Reporting.AnimalOutstandingReport.rdlc";
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Name = "ReportViewer";
            this.reportViewer.Size = new System.Drawing.Size(400, 250);
            this.reportViewer.TabIndex = 0;
            // 
            // animalOutstandingCountDataSet
            // 
            this.animalOutstandingCountDataSet.DataSetName = "AnimalOutstandingCountDataSet";
            this.animalOutstandingCountDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // bindingSource
            // 
            this.bindingSource.DataMember = "OutstandingCountDataTable";
            this.bindingSource.DataSource = this.animalOutstandingCountDataSet;
            // 
            // AnimalOutstandingReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "AnimalOutstandingReportViewer";
            this.Text = "AnimalOutstandingReportViewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.AnimalOutstandingReportViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.animalOutstandingCountDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
           
        }

        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer;
        private AnimalOutstandingCountDataSet animalOutstandingCountDataSet;
        private System.Windows.Forms.BindingSource bindingSource;
    }
}
