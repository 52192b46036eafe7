/*
 * Previews a CSV file and passes its rows to a single business-layer import, picked by the data
 * type given at construction. OpenFile, called by the Open button or directly by a caller, reads
 * the file into _dataTable, binds it to the preview grid and enables Import. The Import button
 * resets the progress bar and runs Import with a callback that moves the bar. When Import returns
 * true, the dialog closes with OK. _dataTable is the state both steps share, so a file has to be
 * opened before anything can be imported.
 */
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.BLL.Timeblock;
using NORDENIX.BLL.Timetable;
using NORDENIX.LIB.CsvHelperCustomization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace NORDENIX.UI.Common
{
    /// <summary>
    /// Imports a CSV file through the BLL's Import call of the chosen data type.
    /// </summary>
    public partial class FrmImportWizard : BaseForm
    {
        /// <summary>
        /// Each value selects one branch of Import's switch, and so one business-layer import.
        /// </summary>
        public enum ImportDataType
        {
            StudentParticular,
            S3AcademicResult,
            ElectiveSubject,
            StudentSelectedOption,
            AllocationOrder,
            TimeBlock,
            AllocationResult,
            Timetable,
        }

        /// <summary>
        /// Fixed for the dialog's life, so one wizard instance imports one kind of data.
        /// </summary>
        private readonly ImportDataType _importDataType;

        /// <summary>
        /// Holds the rows read by OpenFile; the preview grid is bound to it and Import hands it on,
        /// so a second OpenFile replaces what will be imported.
        /// </summary>
        private DataTable _dataTable;

        public FrmImportWizard(ImportDataType importDataType)
        {
            InitializeComponent();
            _importDataType = importDataType;
        }

        /// <summary>
        /// Reads the file as the CloudSAMS imports read one and shows its rows.
        /// </summary>
        public void OpenFile(string fileName)
        {
            try
            {
                // The label is set before reading, so when Read throws it already names the new
                // file while the table, grid and Import button keep their earlier state.
                lblFileName.Text = fileName;
                _dataTable = CsvDataTableReader.Read(fileName);
                dgvPreview.DataSource = _dataTable;
                btnImport.Enabled = true;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        /// <summary>
        /// Runs the BLL's import for the data type; false when the time-block check finds row errors,
        /// which are then shown on their rows and nothing is imported.
        /// </summary>
        private bool Import(Action<double> progress)
        {
            switch (_importDataType)
            {
                case ImportDataType.StudentParticular:
                    new StudentParticularBLL().ImportStudentParticular(_dataTable, progress);
                    break;
                case ImportDataType.S3AcademicResult:
                    new StudentForm3SubjectAcademicResultBLL().Import(_dataTable, progress);
                    break;
                case ImportDataType.ElectiveSubject:
                    new ElectiveSubjectBLL().Import(_dataTable, progress);
                    break;
                case ImportDataType.StudentSelectedOption:
                    new StudentSelectedOptionBLL().Import(_dataTable, progress);
                    break;
                case ImportDataType.AllocationOrder:
                    // The stored allocation method decides which class receives the same rows; the
                    // overall-ranking method sends them to the student particulars import.
                    if (new ApplicationSettingBLL().GetAllocationMethod() == ApplicationSettingBLL.AllocationMethodType.ByOverallRanking)
                        new StudentParticularBLL().ImportAllocationOrder(_dataTable, progress);
                    else
                        new StudentAllocationOrderBLL().ImportAllocationOrder(_dataTable, progress);
                    break;
                case ImportDataType.TimeBlock:
                    GenerateTimeBlockBLL generateTimeBlockBLL = new GenerateTimeBlockBLL();
                    // Errors are keyed by zero-based row index, matching the preview grid's row
                    // indexes, and are shown one-based in the message below.
                    Dictionary<int, string> errors = generateTimeBlockBLL.CheckImportError(_dataTable);
                    if (errors.Count > 0)
                    {
                        foreach (KeyValuePair<int, string> error in errors)
                        {
                            dgvPreview.Rows[error.Key].ErrorText = error.Value;
                        }
                        // Example: errors keyed 4 and 1 are listed as "Row 2: ..." then "Row 5:
                        // ...", sorted by key whatever the dictionary order.
                        ShowSimpleMessageBox(string.Join(Environment.NewLine, errors.OrderBy(error => error.Key).Select(error => "Row " + (error.Key + 1) + ": " + error.Value)), NORDENIXExceptionType.Exclamation);
                        // Returning false skips SetLastModifiedBy and leaves DialogResult unset,
                        // so the wizard stays open showing the marked rows.
                        return false;
                    }
                    generateTimeBlockBLL.Import(_dataTable, progress);
                    break;
                case ImportDataType.AllocationResult:
                    new StudentAllocationResultBLL().Import(_dataTable, progress);
                    break;
                case ImportDataType.Timetable:
                    new TimetableDetailBLL().Import(_dataTable, progress);
                    break;
            }
            return true;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "CSV files (*.csv)|*.csv" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenFile(dialog.FileName);
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Reset on each attempt, so a retry after a failed or refused import starts the
                // bar at zero.
                pgbProgress.Value = 0;
                // The callback clamps the percent into the bar's range, e.g. 104.7 becomes 100 and
                // -2 becomes 0. It repaints at once because the import runs synchronously inside
                // this UI handler.
                if (Import(percent => { pgbProgress.Value = Math.Max(0, Math.Min(100, (int)percent)); pgbProgress.Refresh(); }))
                {
                    SetLastModifiedBy();
                    // Setting DialogResult closes the modal wizard with OK, which callers test
                    // before reloading their data.
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // A failing import is reported and the dialog stays open for a retry or cancel.
                ShowMessageBox(ex);
            }
        }
    }
}
