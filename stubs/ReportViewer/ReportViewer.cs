// Stand-in for the WinForms report viewer Microsoft.Reporting.WinForms (ReportViewer, LocalReport, ReportDataSource),
// which has no build for Mono: only the members that PelbeRo.Reporting calls. RefreshReport reads the embedded .rdlc
// layout named by ReportEmbeddedResource and shows the rows of each data set the layout declares in a grid, one column
// per field it lists. A missing layout or a declared data set with no data source shows an error text in the control
// instead, as the real viewer does.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// The control that shows a local report.
    /// </summary>
    public class ReportViewer : Control
    {
        public ReportViewer()
        {
            LocalReport = new LocalReport();
        }

        public LocalReport LocalReport { get; private set; }

        public int DocumentMapWidth { get; set; }

        /// <summary>
        /// Builds the report again from the layout and the data sources added so far.
        /// </summary>
        public void RefreshReport()
        {
            Control l_Content;
            try
            {
                XElement[] l_DataSets = LocalReport.LoadDefinition().Descendants().Where(x => x.Name.LocalName == "DataSet").ToArray();
                TableLayoutPanel l_Panel = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = l_DataSets.Length };
                foreach (XElement l_DataSet in l_DataSets)
                {
                    string l_Name = (string)l_DataSet.Attribute("Name");
                    ReportDataSource l_Source = LocalReport.DataSources[l_Name];
                    if (l_Source == null)
                    {
                        throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + l_Name + "'.");
                    }
                    l_Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / l_DataSets.Length));
                    l_Panel.Controls.Add(CreateGrid(l_DataSet, l_Source.Value));
                }
                l_Content = l_Panel;
            }
            catch (InvalidOperationException ex)
            {
                l_Content = new Label() { Dock = DockStyle.Fill, Text = "An error occurred during local report processing." + Environment.NewLine + ex.Message };
            }

            Controls.Clear();
            Controls.Add(l_Content);
        }

        /// <summary>
        /// A grid bound to the data source with a column for each field of the layout's data set.
        /// </summary>
        private static DataGridView CreateGrid(XElement p_DataSet, object p_Value)
        {
            DataGridView l_Grid = new DataGridView() { Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false };
            // The default handler of a bad cell value is a modal message box.
            l_Grid.DataError += (s, e) => e.ThrowException = false;
            // A missing picture is DBNull, which Mono's image cell cannot convert (and null paints its missing-image
            // icon): it paints as an empty cell, a blank image.
            System.Drawing.Bitmap l_NoPicture = new System.Drawing.Bitmap(1, 1);
            l_Grid.CellFormatting += (s, e) =>
            {
                if (e.Value is DBNull && l_Grid.Columns[e.ColumnIndex] is DataGridViewImageColumn)
                {
                    e.Value = l_NoPicture;
                    e.FormattingApplied = true;
                }
            };
            foreach (XElement l_Field in p_DataSet.Descendants().Where(x => x.Name.LocalName == "Field"))
            {
                string l_Type = l_Field.Elements().Where(x => x.Name.LocalName == "TypeName").Select(x => x.Value).FirstOrDefault();
                DataGridViewColumn l_Column = l_Type == "System.Byte[]" ? (DataGridViewColumn)new DataGridViewImageColumn() : new DataGridViewTextBoxColumn();
                l_Column.HeaderText = (string)l_Field.Attribute("Name");
                l_Column.DataPropertyName = l_Field.Elements().Where(x => x.Name.LocalName == "DataField").Select(x => x.Value).FirstOrDefault();
                l_Grid.Columns.Add(l_Column);
            }
            l_Grid.DataSource = p_Value;
            return l_Grid;
        }
    }

    /// <summary>
    /// The report processed on this machine: its layout and its data.
    /// </summary>
    public class LocalReport
    {
        private string m_ReportEmbeddedResource;
        private Assembly m_ResourceAssembly;

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public ReportDataSourceCollection DataSources { get; private set; }

        /// <summary>
        /// The manifest resource name of the layout, read from the assembly that sets it.
        /// </summary>
        public string ReportEmbeddedResource
        {
            get { return m_ReportEmbeddedResource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_ReportEmbeddedResource = value;
                m_ResourceAssembly = Assembly.GetCallingAssembly();
            }
        }

        internal XElement LoadDefinition()
        {
            Stream l_Stream = m_ReportEmbeddedResource == null ? null : m_ResourceAssembly.GetManifestResourceStream(m_ReportEmbeddedResource);
            if (l_Stream == null)
            {
                throw new InvalidOperationException("The report definition for report '" + m_ReportEmbeddedResource + "' has not been specified.");
            }
            using (l_Stream)
            {
                return XElement.Load(l_Stream);
            }
        }
    }

    /// <summary>
    /// The data for one data set of the layout, matched by name.
    /// </summary>
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        /// <summary>
        /// A DataTable or a BindingSource.
        /// </summary>
        public object Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        /// <summary>
        /// The data source of that name, or null.
        /// </summary>
        public ReportDataSource this[string name]
        {
            get { return this.FirstOrDefault(s => s.Name == name); }
        }
    }
}
