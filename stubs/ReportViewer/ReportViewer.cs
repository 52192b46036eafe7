// Stand-in for the ReportViewer control. There is no report renderer: RefreshReport shows the report's
// name and, under it, the rows of each data source in a grid (a DataTable as it is, other rows by their
// public properties).
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly Label lblReport = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly Panel pnlData = new Panel { Dock = DockStyle.Fill, AutoScroll = true };

        public ReportViewer()
        {
            Controls.Add(pnlData);
            Controls.Add(lblReport);
        }

        public LocalReport LocalReport { get; } = new LocalReport();

        public ServerReport ServerReport { get; } = new ServerReport();

        public bool ShowRefreshButton { get; set; }

        public bool DocumentMapCollapsed { get; set; }

        public int DocumentMapWidth { get; set; }

        public event ExportEventHandler ReportExport;

        public event RenderingCompleteEventHandler RenderingComplete;

        public void RefreshReport()
        {
            lblReport.Text = "Report \"" + Path.GetFileNameWithoutExtension(LocalReport.ReportPath) + "\" (no report renderer here: its data follows)";
            pnlData.Controls.Clear();
            foreach (ReportDataSource dataSource in LocalReport.DataSources.Reverse())
            {
                pnlData.Controls.Add(new DataGridView { DataSource = ToTable(dataSource.Value), Dock = DockStyle.Top, Height = 300, ReadOnly = true, AllowUserToAddRows = false });
                pnlData.Controls.Add(new Label { Text = dataSource.Name, Dock = DockStyle.Top });
            }
            RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs());
        }

        private static DataTable ToTable(object value)
        {
            if (value is DataTable dataTable)
                return dataTable;
            DataTable table = new DataTable();
            foreach (object row in value as IEnumerable ?? new object[0])
            {
                PropertyInfo[] properties = row.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToArray();
                if (table.Columns.Count == 0)
                    foreach (PropertyInfo property in properties)
                        table.Columns.Add(property.Name);
                table.Rows.Add(properties.Take(table.Columns.Count).Select(p => p.GetValue(row)?.ToString()).ToArray());
            }
            return table;
        }

        public void Clear()
        {
            LocalReport.DataSources.Clear();
            lblReport.Text = "";
            pnlData.Controls.Clear();
        }

        /// <summary>
        /// Nothing renders in the background, so there is never anything to cancel.
        /// </summary>
        public bool CancelRendering(int millisecondsTimeout)
        {
            return true;
        }

        public DialogResult ExportDialog(RenderingExtension format, string deviceInfo)
        {
            MessageBox.Show(this, "The " + format.Name + " format cannot be rendered here (no report renderer).", Text);
            return DialogResult.Cancel;
        }
    }
}
