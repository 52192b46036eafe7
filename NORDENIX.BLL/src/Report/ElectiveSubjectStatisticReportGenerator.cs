/*
 * Builds the rows of the elective subject statistics report as a flat sequence of cells, each
 * holding a subject name, a column and a value. These cells go to the report viewer as one data
 * source, along with a parameter carrying the current data file name. GetCells totals the stored
 * allocation results per elective subject, then yields, for each offered subject, one cell per
 * priority value followed by four fixed-column cells taken from the allocation runner. The data
 * source is created on first access and reused afterwards.
 */
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Preparation;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace NORDENIX.BLL.Report {
    public class ElectiveSubjectStatisticReportGenerator : IReportGenerator {
        /// <summary>
        /// The numeric value of each member indexes columnTitle and becomes the fixed cell's
        /// ColumnOrder, so this order must match the title array.
        /// </summary>
        public enum Column {
            NumClassesOffered,
            AllocatedSeatCapacity, // Allocated / Quota
            NumWithinNthChoice,
            TotalNumChoice
        }

        /// <summary>
        /// One value in the report grid: fixed columns are identified by the Column enum, while
        /// per-priority columns carry free text under a named column group.
        /// </summary>
        public class Cell {
            static string[] columnTitle = new string[4] { "Number of Elective Subject Groups Offered",
                "Allocated / Quota",
                "Number of Options in Top Priorities",
                "Total Number of Options"
            };
            string subject;
            string columnGroup;
            int columnOrder;
            string column;
            object content;

            /// <summary>
            /// Fixed-column cell with an empty group; for example Column.AllocatedSeatCapacity
            /// gives order 1 and the title "Allocated / Quota".
            /// </summary>
            public Cell(string subject, Column column, object content) {
                this.subject = subject;
                this.columnGroup = "";
                this.columnOrder = (int)column;
                this.column = columnTitle[this.columnOrder];
                this.content = content;
            }

            public Cell(string subject, string columnGroup, string column, object content) {
                this.subject = subject;
                this.columnGroup = columnGroup;
                // Free-text cells all get order 4, one past the last fixed index, so their order
                // value never equals that of a fixed column.
                this.columnOrder = columnTitle.Length;
                this.column = column;
                this.content = content;
            }

            public string Subject {
                get {
                    return subject;
                }
            }
            public string ColumnGroup {
                get { 
                    return columnGroup;
                }
            }
            public int ColumnOrder {
                get {
                    return columnOrder;
                }
            }
            public string Column { 
                get { 
                    return column;
                }
            }
            public object Content {
                get { 
                    return content;
                }
            }
        }

        OfferOptionBLL _offerOptionBLL;
        ElectiveSubjectBLL _electiveSubjectBLL;
        SubjectGroupBLL _subjectGroupBLL;
        StudentAllocationResultBLL _studentAllocationResultBLL;

        public ElectiveSubjectStatisticReportGenerator() {
            _offerOptionBLL = new OfferOptionBLL();
            _electiveSubjectBLL = new ElectiveSubjectBLL();
            _subjectGroupBLL = new SubjectGroupBLL();
            _studentAllocationResultBLL = new StudentAllocationResultBLL();
            _reportDataSource = null;
        }

        public string ReportName { 
            get { 
                return "Elective Subject Statistics";
            }
        }

        public string ReportPath { 
            get {
                return "StatisticsOfElectiveSubjectsReport";
            }
        }
        public bool RequiredFiltering => false;
        public void SetFilter(IDictionary<string, string> filters) { }

        /// <summary>
        /// Null until DataSources is first enumerated, then kept for the life of this generator.
        /// </summary>
        private ReportDataSource _reportDataSource;

        public IEnumerable<ReportDataSource> DataSources {
            get {
                return GenerateDataSources();
            }
        }

        /// <summary>
        /// GetCells is itself an iterator, so caching the data source runs no queries; the queries
        /// run each time the cell sequence is enumerated.
        /// </summary>
        private IEnumerable<ReportDataSource> GenerateDataSources() {
            if (_reportDataSource == null) {
                _reportDataSource = new ReportDataSource("NORDENIX_UI_Report_Cell", GetCells());
            }
            yield return _reportDataSource;
        }

        public IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> ReportParameters {
            get {
                return GenerateReportParameters();
            }
        }

        private IEnumerable<ReportParameter> GenerateReportParameters() {
            yield return new ReportParameter("DataFileName", Path.GetFileName(BaseBLL.CurrentMainDataBasePath));
        }

        public IEnumerable<Cell> GetCells() {
            AllocationAlgorithmRunner allocationAlgorithmRunner = _studentAllocationResultBLL.GetAllocationAlgorithmRunner();

            // Only subjects the runner returns as chosen are counted, and each starts at zero, so
            // a chosen subject with no allocated student reports 0.
            Dictionary<string, int> allocatedCounts = new Dictionary<string, int>();
            foreach (ElectiveSubject electiveSubject in allocationAlgorithmRunner.GetChosenSubjects()) {
                allocatedCounts[electiveSubject.ElectiveSubjectCode] = 0;
            }
            // Result rows are counted per subject group, and each group is mapped to its elective
            // subject and summed; two groups of one subject with 12 and 14 students give 26. The
            // SortedList indexer throws if a group code is unknown.
            foreach (System.Data.DataRow dataRow in _studentAllocationResultBLL.GetStudentCountGroupBySubject().Rows) {
                string subjectGroupCode = dataRow["Subject_Group_Code"] as string;
                string electvieSubjectCode = _subjectGroupBLL.SortedList[subjectGroupCode].ElectiveSubjectCode;
                if (allocatedCounts.ContainsKey(electvieSubjectCode)) {
                    allocatedCounts[electvieSubjectCode] += System.Convert.ToInt32(dataRow["Student_Count"]);
                }
            }

            // DataTable.Select keeps only rows whose Offer column equals 'true', so subjects that
            // are not offered produce no cells.
            DataRow[] dataRows = _offerOptionBLL.GetUnsortedElectiveSubjectCodes().Select("Offer = 'true'");

            foreach (DataRow row in dataRows) {
                var subjectCode = row["Elective_Subject.Elective_Subject_Code"].ToString();
                var subjectName = row["Short_Name"].ToString();

                foreach (int priority in allocationAlgorithmRunner.GetPriorityValues()) {
                    int quantity = allocationAlgorithmRunner.GetNumberOfPreference(subjectCode, priority);
                    string column = "";
                    // Single-digit priorities are padded to two characters so text order follows
                    // numeric order: 3 becomes "03" and sorts before "12".
                    if (priority.ToString().Length == 1) {
                        column = "0" + priority.ToString();
                    } else {
                        column = priority.ToString();
                    }
                    yield return new Cell(subjectName, "Student Options in Order of Priority", column, quantity);
                }
                int totalChoice = allocationAlgorithmRunner.GetChoosingStudentCount(subjectCode);
                yield return new Cell(subjectName, Column.TotalNumChoice, totalChoice);

                int noOfPreference = allocationAlgorithmRunner.GetNumberOfRequest(subjectCode);
                yield return new Cell(subjectName, Column.NumWithinNthChoice, noOfPreference);

                int numClasses = allocationAlgorithmRunner.GetClassCount(subjectCode);
                yield return new Cell(subjectName, Column.NumClassesOffered, numClasses);

                // An offered subject that the runner does not return as chosen has no entry in the
                // counts and shows 0 allocated.
                var allocatedCount = "0";
                if (allocatedCounts.ContainsKey(subjectCode)) {
                    allocatedCount = allocatedCounts[subjectCode].ToString();
                }
                var allocatedSeatCapacity = allocationAlgorithmRunner.GetClassCapacity(subjectCode).ToString();
                // The content is text such as "26/30": the number of allocated students over the
                // total class capacity reported by the runner.
                yield return new Cell(subjectName, Column.AllocatedSeatCapacity, allocatedCount + "/" + allocatedSeatCapacity);
            }
        }
    }
}
