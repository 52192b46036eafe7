/*
 * Lists every report generator from ReportItemBLL in a grid and renders the one the user picks
 * into the embedded report viewer. Each row keeps its generator in the name cell's Tag, and a
 * click copies it into _curGenerator, the state shared by the handlers below. A generator that
 * requires filtering shows the class/number filter bar and waits for OK, which passes the trimmed
 * box values through SetFilter. Other generators render at once. generateReport loads the
 * generator's report path, data sources and parameters into the LocalReport and refreshes the
 * viewer.
 */
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Report;
using NORDENIX.UI.Common.Control;
using NORDENIX.UI.Common.Control.Breadcrumbs;
using NORDENIX.UI.Common.Control.DataGridViews;
using NORDENIX.UI.Common.Control.TextBoxes;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORDENIX.UI.Report
{
    /// <summary>
    /// 報表清單
    /// </summary>
    public partial class FrmReportListing : BaseForm
    {
        #region Instance Variables

        /// <summary>
        /// Report Item
        /// </summary>
        private readonly ReportItemBLL _reportItemBLL;

        /// <summary>
        /// Current Generator
        /// </summary>
        private IReportGenerator _curGenerator;

        #endregion

        /// <summary>
        /// Is In Edit Mode
        /// </summary>
        protected override bool IsInEditMode => false;

        /// <summary>
        /// 初始化一個新的實體
        /// </summary>
        public FrmReportListing()
        {
            this.InitializeComponent();

            #region ReportViewer

            reportViewer.InitializeReportViewer(DockStyle.Fill, null, reportViewer.Name);
            #endregion

            #region Double Buffering

            this.SetDoubleBuffering();

            #endregion

            #region Report Items

            _reportItemBLL = new ReportItemBLL();
            _curGenerator = null;

            #endregion

            #region User Interface

            // Report Viewer
            borderReportViewer.Controls.Add(reportViewer);
            // The designer leaves reportViewer outside any container at a fixed 396x246, so after
            // it is added to borderReportViewer it is docked to fill the space below the filter
            // bar.
            reportViewer.Dock = DockStyle.Fill;
            reportViewer.BorderStyle = BorderStyle.None;
            reportViewer.ReportExport += ReportViewer_ReportExport;

            // Report Listing
            foreach (IReportGenerator itemGenerator in _reportItemBLL.Generators)
            {
                foreach (ReportDataSource itemDataSource in itemGenerator.DataSources)
                {
                }

                // Rows.Add returns the new row's index, so rows follow the order of Generators.
                // The icon cell keeps the column's default image, and only the name cell is
                // filled.
                int index = dgvReportListing.Rows.Add();
                DataGridViewRow row = dgvReportListing.Rows[index];
                row.Cells[dgvcReportName.Name].Value = itemGenerator.ReportName;
                // The generator stored in this Tag is what dgvReportListing_CellClick reads back.
                row.Cells[dgvcReportName.Name].Tag = itemGenerator;
            }

            #endregion

            nordenixBreadcrumb1.ParentBaseForm = this;
        }

        #region Events Handling

        /// <summary>
        /// Clears the grid's initial selection so that no row looks chosen while _curGenerator is
        /// still null.
        /// </summary>
        private void FrmReportListing_Shown(object sender, System.EventArgs e) => dgvReportListing.ClearSelection();

        private void FrmReportListing_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If rendering does not stop within NORDENIXReportViewer.MillisecondsTimeout, closing is
            // cancelled, so the form stays open while a report is still rendering.
            if (!reportViewer.CancelRendering(NORDENIX.UI.Common.Control.NORDENIXReportViewer.MillisecondsTimeout))
            {
                // close the form only when canceling
                e.Cancel = true;
            }
        }

        private void dgvReportListing_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Rows with a negative index are header clicks and carry no generator.
            if (e.RowIndex < 0)
                return;

            DataGridViewRow row = dgvReportListing.Rows[e.RowIndex];
            _curGenerator = row.Cells[dgvcReportName.Name].Tag as IReportGenerator;

            if (_curGenerator.RequiredFiltering) {
                // Both the filter table and its bordered panel start hidden, so both must be
                // shown. The viewer is cleared so that the previous report does not remain beside
                // the new choice.
                pnlReportFilter.Visible = true;
                borderReportFilter.Visible = true;
                reportViewer.Clear();
            } else {
                pnlReportFilter.Visible = false;
                borderReportFilter.Visible = false;
                generateReport();
            }
        }

        /// <summary>
        /// Okay Button Pressed
        /// </summary>
        private void btnOkay_Click(object sender, System.EventArgs e)
        {
            // The keys are the text box names, and every value is trimmed, so a blank box is sent
            // as an empty string.
            Dictionary<string, string> filters = new Dictionary<string, string>
            {
                ["txtFromClass"] = txtFromClass.Text.Trim(),
                ["txtToClass"] = txtToClass.Text.Trim(),
                ["txtFromNumber"] = txtFromNumber.Text.Trim(),
                ["txtToNumber"] = txtToNumber.Text.Trim()
            };

            _curGenerator.SetFilter(filters);
            this.generateReport();
        }

        private void ReportViewer_ReportExport(object sender, ReportExportEventArgs e)
        {
            // Cancels the viewer's own export and runs ExportDialog with the same format and
            // device info, then shows message Sys0004.
            e.Cancel = true;

            reportViewer.ExportDialog(e.Extension, e.DeviceInfo);

            this.ShowMessageBox("Sys0004");
        }

        #endregion

        private void generateReport()
        {
            // Does nothing until a row has been clicked.
            if (_curGenerator == null)
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Display corresponding Control
                LocalReport report = reportViewer.LocalReport;

                // Report
                report.ReportPath = NORDENIX.UI.Common.Control.NORDENIXReportViewer.GetReportPath(_curGenerator.ReportPath);

                // Report Detail
                report.DataSources.Clear();
                // DataSources is cleared first so that data from an earlier report does not stay
                // attached.
                foreach (ReportDataSource dataSource in _curGenerator.DataSources)
                {
                    report.DataSources.Add(dataSource);
                }

                // Parameters
                report.SetParameters(_curGenerator.ReportParameters);

                reportViewer.RefreshReport();
            }
            catch (NORDENIXException ex)
            {
                // Only NORDENIXException is reported to the user. Other exceptions propagate, but
                // the finally block still restores the cursor.
                this.ShowMessageBox(ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
