using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.Timetable;
using System.Data;

namespace NORDENIX.UI.Timetable
{
    /// <summary>
    /// The timetable page: one tab each for managing the imported timetables, printing students'
    /// timetables, and exporting the time blocks and the allocation results for CloudSAMS. The
    /// panels read through the BLLs given here and call back for export, messages and masking.
    /// </summary>
    public partial class FrmStudentTimeTable : BaseForm
    {
        private readonly TimetableHeaderBLL _timetableHeaderBLL = new TimetableHeaderBLL();
        private readonly TimetableDetailBLL _timetableDetailBLL = new TimetableDetailBLL();
        private readonly SubjectGroupBLL _subjectGroupBLL = new SubjectGroupBLL();
        private readonly ElectiveSubjectBLL _electiveSubjectBLL = new ElectiveSubjectBLL();
        private readonly ApplicationSettingBLL _applicationSettingBLL = new ApplicationSettingBLL();

        protected override bool IsInEditMode => false;

        public FrmStudentTimeTable()
        {
            InitializeComponent();

            manageTimeTablePanel.TimetableHeaderBLL = _timetableHeaderBLL;
            manageTimeTablePanel.TimetableDetailBLL = _timetableDetailBLL;
            manageTimeTablePanel.TimetableImported = TimetableImported;

            printTimeTablePanel.TimetableHeaderBLL = _timetableHeaderBLL;
            printTimeTablePanel.TimetableDetailBLL = _timetableDetailBLL;
            printTimeTablePanel.SubjectGroupBLL = _subjectGroupBLL;
            printTimeTablePanel.ElectiveSubjectBLL = _electiveSubjectBLL;
            // The panel's designer reads this cache from a resource that holds nothing.
            printTimeTablePanel.MasterTimeTable = new Dictionary<string, DataTable>();

            foreach (ExportResultsToWebSAMSPanel panel in new[] { exportTimeBlockPanel, exportAllocationPanel })
            {
                panel.SubjectGroupBLL = _subjectGroupBLL;
                panel.ElectiveSubjectBLL = _electiveSubjectBLL;
                panel.ApplicationSettingBLL = _applicationSettingBLL;
            }

            SetDoubleBuffering();
            nordenixBreadcrumb1.ParentBaseForm = this;
        }

        /// <summary>
        /// After an import both timetable lists are read again.
        /// </summary>
        private void TimetableImported()
        {
            manageTimeTablePanel.ReloadTimeTableID();
            printTimeTablePanel.ReloadTimeTableID();
        }

        public void ShowErrorMessage(Exception ex)
        {
            ShowMessageBox(ex);
        }

        public void ExportTimeTableReport<TRow>(IEnumerable<string> headers, string reportName, string dataSourceName, IEnumerable<TRow> rows)
            where TRow : ExportReportRow
        {
            ExportTableReport(headers, reportName, dataSourceName, rows);
        }

        public void ExportTimeTableReport<TCell>(string reportName, string dataSourceName, GetCells<TCell> getCells)
        {
            ExportMatrixReport(reportName, dataSourceName, getCells);
        }
    }
}
