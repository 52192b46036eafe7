/*
 * Builds the single data source for the "Vacancies of Elective Subjects" report: for each subject
 * group, its block, description and remaining seats. It also supplies a DataFileName parameter.
 * The rows come from an iterator, so seat counts are read from the allocation results only when
 * the report enumerates them.
 */
using NORDENIX.BLL.Main;
using NORDENIX.BLL.SubjectAllocation;
using Microsoft.Reporting.WinForms;
using System.Data;

namespace NORDENIX.BLL.Report
{
    public class VacanciesOfElectiveSubjectsReportGenerator : IReportGenerator
    {
        private StudentAllocationResultBLL _studentAllocationResultBLL;
        private SubjectGroupBLL _subjectGroupBLL;
        /// <summary>
        /// Null until the DataSources sequence is first enumerated, then reused.
        /// </summary>
        private ReportDataSource? _reportDataSource;

        //Section: Properties
        public string ReportName { get { return "Vacancies of Elective Subjects"; }  }
        public string ReportPath { get { return "UnallocatedSeatForSubjectClass"; } }
        public bool RequiredFiltering => false;
        public void SetFilter(IDictionary<string, string> filters) { }
        public IEnumerable<ReportDataSource> DataSources { get { return GenerateDataSource();  } }
        public IEnumerable<ReportParameter> ReportParameters { get { return GenerateReportParameters(); } }

        public VacanciesOfElectiveSubjectsReportGenerator()
        {
            _studentAllocationResultBLL = new StudentAllocationResultBLL();
            _subjectGroupBLL = new SubjectGroupBLL();
            _reportDataSource = null;
        }

        private IEnumerable<ReportParameter> GenerateReportParameters()
        {
            yield return new ReportParameter("DataFileName", Path.GetFileName(BaseBLL.CurrentMainDataBasePath));
        }

        /// <summary>
        /// This is an iterator, so the null check and creation run only when the caller enumerates
        /// the result, not when DataSources is read.
        /// </summary>
        private IEnumerable<ReportDataSource> GenerateDataSource()
        {
            if (_reportDataSource == null)
            {
                _reportDataSource = new ReportDataSource("NORDENIX_UI_Report_UnallocatedSeat", GetUnallocatedSeat());

            }
            // Only one source is ever yielded, and it is the cached one.
            yield return _reportDataSource;
        }


        public IEnumerable<UnallocatedSeat> GetUnallocatedSeat()
        {
            DataTable subjectGroupDataTable = _subjectGroupBLL.GetSubjectGroups();
            foreach (DataRow subjectGroupDataRow in subjectGroupDataTable.Rows)
            {
                // Remaining seats are capacity minus allocated students. Convert.ToInt16 throws
                // OverflowException for a capacity above 32767.
                int remainSeat = Convert.ToInt16(subjectGroupDataRow["Class_Capacity"]) - _studentAllocationResultBLL.GetStudentCountBySubjectGroupCode(subjectGroupDataRow["Subject_Group_Code"].ToString()!);
                // A negative remainder, such as capacity 30 with 32 allocated, is shown as "0".
                // The description fills the SubjectGroupCode slot.
                yield return new UnallocatedSeat(subjectGroupDataRow["Block_Code"].ToString()!, subjectGroupDataRow["Description"].ToString()!, remainSeat < 1 ? "0" : remainSeat.ToString());
            }
        }

        /// <summary>
        /// A read-only report row whose fields all hold display strings.
        /// </summary>
        public class UnallocatedSeat
        {
            private string _block;
            private string _subjectGroupCode;
            private string _allocation;

            public UnallocatedSeat(string block, string subjectGroupCode, string allocation)
            {
                _block = block;
                _subjectGroupCode = subjectGroupCode;
                _allocation = allocation;
            }
            public string Block
            {
                get
                {
                    return _block;
                }
            }

            public string SubjectGroupCode
            {
                get
                {
                    return _subjectGroupCode;
                }
            }

            public string Allocation
            {
                get
                {
                    return _allocation;
                }
            }
        }
    }
}
