// Stand-in for the ReportViewer control. It renders no report layout (.rdlc): RefreshReport shows the
// report's name and, under it, the rows of each of its data sources in a grid (a DataTable as it is,
// other rows by their public properties). Selecting (or clicking) a row of the first (main) data source raises
// LocalReport.SubreportProcessing with that row's values as parameters by column name and shows the
// data sources the handler adds under the main grid. The Export list holds the formats LocalReport
// renders and leaves visible (Excel .xls and .xlsx); ExportDialog asks for a file name and writes it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly ToolStripDropDownButton btnExport = new ToolStripDropDownButton("Export") { Enabled = false };
        private readonly Label lblReport = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly Panel pnlData = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly List<Control> subreportControls = new List<Control>();
        private DataGridView mainGrid;
        private DataRowView subreportRow;

        public ReportViewer()
        {
            Controls.Add(pnlData);
            Controls.Add(lblReport);
            ToolStrip tsReport = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            tsReport.Items.Add(btnExport);
            Controls.Add(tsReport);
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
            lblReport.Text = "Report \"" + Path.GetFileNameWithoutExtension(LocalReport.ReportPath) + "\" (no report layout here: its data follows)";
            pnlData.Controls.Clear();
            subreportControls.Clear();
            mainGrid = null;
            foreach (ReportDataSource dataSource in LocalReport.ReportDataSources())
            {
                DataGridView grid = (DataGridView)AddDataSource(dataSource, 0)[1];
                mainGrid = mainGrid ?? grid;
            }
            subreportRow = null;
            if (mainGrid != null && LocalReport.HasSubreport)
            {
                mainGrid.SelectionChanged += (sender, e) => ShowSubreport();
                mainGrid.CellClick += (sender, e) => ShowSubreport();
            }
            btnExport.DropDownItems.Clear();
            foreach (RenderingExtension extension in LocalReport.ListRenderingExtensions().Where(format => format.Visible))
                btnExport.DropDownItems.Add("Excel (." + LocalReport.FileNameExtension(extension.Name) + ")", null, (sender, e) => Export(extension));
            btnExport.Enabled = btnExport.DropDownItems.Count > 0;
            RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs());
        }

        /// <summary>
        /// Places the data source's name and grid at the index, above (later in the panel than) what
        /// stands there, so controls added at one index read top to bottom in the order they came.
        /// </summary>
        private Control[] AddDataSource(ReportDataSource dataSource, int index)
        {
            Control[] controls = { new Label { Text = dataSource.Name, Dock = DockStyle.Top }, new DataGridView { DataSource = dataSource.ToTable(), Dock = DockStyle.Top, Height = 300, ReadOnly = true, AllowUserToAddRows = false } };
            foreach (Control control in controls)
            {
                pnlData.Controls.Add(control);
                pnlData.Controls.SetChildIndex(control, index);
            }
            return controls;
        }

        private void ShowSubreport()
        {
            if (!(mainGrid.CurrentRow?.DataBoundItem is DataRowView rowView) || rowView == subreportRow)
                return;
            subreportRow = rowView;
            foreach (Control control in subreportControls)
            {
                pnlData.Controls.Remove(control);
                control.Dispose();
            }
            subreportControls.Clear();
            List<ReportParameterInfo> parameters = rowView.Row.Table.Columns.Cast<DataColumn>().Select(column => new ReportParameterInfo { Name = column.ColumnName, Values = { rowView[column.ColumnName].ToString() } }).ToList();
            SubreportProcessingEventArgs e = new SubreportProcessingEventArgs(new ReportParameterInfoCollection(parameters));
            int index = pnlData.Controls.GetChildIndex(mainGrid);
            try
            {
                LocalReport.OnSubreportProcessing(e);
                foreach (ReportDataSource dataSource in e.DataSources)
                    subreportControls.AddRange(AddDataSource(dataSource, index));
            }
            catch (Exception exception)
            {
                Label lblError = new Label { Text = "The subreport could not be shown: " + exception.Message, Dock = DockStyle.Top, AutoSize = false, Height = 40 };
                pnlData.Controls.Add(lblError);
                pnlData.Controls.SetChildIndex(lblError, index);
                subreportControls.Add(lblError);
            }
        }

        private void Export(RenderingExtension extension)
        {
            ReportExportEventArgs e = new ReportExportEventArgs(extension);
            ReportExport?.Invoke(this, e);
            if (!e.Cancel)
                ExportDialog(extension, e.DeviceInfo);
        }

        public void Clear()
        {
            LocalReport.DataSources.Clear();
            lblReport.Text = "";
            pnlData.Controls.Clear();
            subreportControls.Clear();
            mainGrid = null;
            btnExport.Enabled = false;
        }

        /// <summary>
        /// Nothing renders in the background, so there is never anything to cancel.
        /// </summary>
        public bool CancelRendering(int millisecondsTimeout)
        {
            return true;
        }

        /// <summary>
        /// Asks for a file name and writes the report there in the format (LocalReport.Render).
        /// </summary>
        public DialogResult ExportDialog(RenderingExtension format, string deviceInfo)
        {
            string extension = LocalReport.FileNameExtension(format.Name);
            using (SaveFileDialog saveFileDialog = new SaveFileDialog { FileName = Path.GetFileNameWithoutExtension(LocalReport.ReportPath), DefaultExt = extension, Filter = "Excel (*." + extension + ")|*." + extension })
            {
                DialogResult result = saveFileDialog.ShowDialog(this);
                try
                {
                    if (result == DialogResult.OK)
                        File.WriteAllBytes(saveFileDialog.FileName, LocalReport.Render(format.Name, deviceInfo, out _, out _, out _, out _, out _));
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, exception.Message, Text);
                    result = DialogResult.Abort;
                }
                return result;
            }
        }
    }
}
