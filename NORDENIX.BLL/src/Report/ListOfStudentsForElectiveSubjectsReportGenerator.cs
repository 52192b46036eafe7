/*
 * Builds the data for the elective-subject student list report. GenerateDataSource loads the
 * student/elective-subject table once through GetStudentReport and keeps it in studentReportList.
 * It then wraps two lazy sequences built from that table: one row per student per subject, and the
 * criteria header lines. SetFilter stores the four range strings and empties the cached data
 * sources, so the next DataSources read rebuilds everything with the new ranges. GetStudentReport
 * joins each row to the student particulars to get a numeric class number, then removes rows
 * outside the class and student-number ranges, and an empty result stops the report with error
 * Err0041.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.COMMON;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace NORDENIX.BLL.Report
{
    public class ListOfStudentsForElectiveSubjectsReportGenerator : IReportGenerator
    {
        ElectiveSubjectBLL _electiveSubjectBLL;
        StudentParticularBLL _studentParticularBLL;

        /// <summary>
        /// Filtered report table from the last rebuild; GetSubjectClass and GetSubjectCriteria read
        /// this field when the viewer enumerates them, so it must be filled before those sequences
        /// run.
        /// </summary>
        DataTable studentReportList;

        /// <summary>
        /// Cache of the two data sources, emptied by SetUpFilter and refilled by GenerateDataSource
        /// when empty.
        /// </summary>
        List<ReportDataSource> _reportDataSources;


        /// <summary>
        /// Range bounds from the filter input; they are never null after construction or
        /// SetUpFilter, and an empty string means that bound is not set.
        /// </summary>
        string txtFromClass;
        string txtToClass;
        string txtFromNumber;
        string txtToNumber;


        public string ReportName => "List of Students for Elective Subjects";
        public string ReportPath => @"ListOfStudentForElectiveSubjectReport";
        public bool RequiredFiltering => true;
        public void SetFilter(IDictionary<string, string> filters)
        {
            SetUpFilter(filters);
        }


        public IEnumerable<ReportDataSource> DataSources => GenerateDataSource();

        public IEnumerable<ReportParameter> ReportParameters => GenerateReportParameters();

        public ListOfStudentsForElectiveSubjectsReportGenerator()
        {
            _studentParticularBLL = new StudentParticularBLL();
            _electiveSubjectBLL = new ElectiveSubjectBLL();

            studentReportList = new DataTable();

            _reportDataSources = new List<ReportDataSource>();

            txtFromClass = "";
            txtToClass = "";
            txtFromNumber = "";
            txtToNumber = "";
        }

        IEnumerable<ReportParameter> GenerateReportParameters()
        {
            yield return new ReportParameter("DataFileName", System.IO.Path.GetFileName(BaseBLL.CurrentMainDataBasePath));
        }


        void SetUpFilter(IDictionary<string, string> filters)
        {
            // TryGetValue sets the out field to null when a key is absent, so the next four lines
            // turn missing keys into empty strings, which later code reads through Length.
            filters.TryGetValue("txtFromClass", out txtFromClass);
            filters.TryGetValue("txtToClass", out txtToClass);
            filters.TryGetValue("txtFromNumber", out txtFromNumber);
            filters.TryGetValue("txtToNumber", out txtToNumber);

            txtFromClass = txtFromClass == null ? "" : txtFromClass;
            txtToClass = txtToClass == null ? "" : txtToClass;
            txtFromNumber = txtFromNumber == null ? "" : txtFromNumber;
            txtToNumber = txtToNumber == null ? "" : txtToNumber;

            // Dropping the cached sources makes GenerateDataSource query again with the new bounds
            // on the next DataSources read.
            _reportDataSources.Clear();
        }

        public IEnumerable<ReportDataSource> GenerateDataSource()
        {
            // Rebuilds only when the cache is empty, that is on first use or after SetFilter;
            // repeated reads return the same two sources.
            if (_reportDataSources.Count == 0)
            {
                // studentReportList must be assigned before the two sources are added, because
                // both iterator methods read this field when they are enumerated.
                studentReportList = GetStudentReport();

                if (studentReportList.Rows.Count == 0)
                {
                    // This check also ensures Rows[0] exists when GetSubjectCriteria reads the
                    // first and last rows.
                    throw new NORDENIXExclamationException("Err0041");
                }

                _reportDataSources.Add(new ReportDataSource($"NORDENIX_UI_Report_SubjectClass", GetSubjectClass()));
                _reportDataSources.Add(new ReportDataSource($"NORDENIX_UI_Report_SubjectCriteria", GetSubjectCriteria()));
            }
            return _reportDataSources;
        }

        private DataTable GetStudentReport()
        {
            DataTable dt = _electiveSubjectBLL.GetStudentElectiveSubjectReport();

            foreach (DataRow row in dt.Rows)
            {
                // Keys are upper-cased here to match the upper-cased bounds that the range filters
                // below compare against.
                row["Student_Number"] = row["Student_Number"].ToString().ToUpper();
                row["Class"] = row["Class"].ToString().ToUpper();
            }

            // An Int32 column lets GetSubjectClass sort class numbers numerically, so 2 comes
            // before 10 instead of the string order "10", "2".
            dt.Columns.Add(new DataColumn("Class_Number", System.Type.GetType("System.Int32")));

            DataTable dtStudent = _studentParticularBLL.GetStudentParticulars();

            foreach (DataRow row in dt.Rows)
            {
                foreach (DataRow rowStudent in dtStudent.Rows)
                {
                    // Scans the particulars for the first row with the same student number; a row
                    // with no match keeps Class_Number null.
                    if (rowStudent["Student_Number"].ToString() == row["Student_Number"].ToString())
                    {
                        try
                        {
                            // A class number that is empty or not an integer makes Convert.ToInt32
                            // throw and is stored as DBNull instead; break stops at the first
                            // match either way.
                            row["Class_Number"] = Convert.ToInt32(rowStudent["Class_Number"].ToString());
                            break;
                        }
                        catch
                        {
                            row["Class_Number"] = DBNull.Value;
                            break;
                        }
                    }
                }
                row.AcceptChanges();
            }


            // A range is applied only when both of its ends are given, so one end alone leaves
            // that column unfiltered. The upper limit passed is MaxString of the two inputs and
            // the lower limit is MinString.
            if ((txtFromClass.Length > 0) && (txtToClass.Length > 0))
            {
                dt = NORDENIXCommon.RemoveLargerRows(dt, "Class", NORDENIXCommon.MaxString(txtFromClass.ToUpper(), txtToClass.ToUpper()));
                dt = NORDENIXCommon.RemoveSmallerRows(dt, "Class", NORDENIXCommon.MinString(txtFromClass.ToUpper(), txtToClass.ToUpper()));
            }

            if ((txtFromNumber.Length > 0) && (txtToNumber.Length > 0))
            {
                dt = NORDENIXCommon.RemoveLargerRows(dt, "Student_Number", NORDENIXCommon.MaxString(txtFromNumber.ToUpper(), txtToNumber.ToUpper()));
                dt = NORDENIXCommon.RemoveSmallerRows(dt, "Student_Number", NORDENIXCommon.MinString(txtFromNumber.ToUpper(), txtToNumber.ToUpper()));
            }

            return dt;
        }

        public IEnumerable<SubjectClass> GetSubjectClass()
        {
            DataTable dt = _electiveSubjectBLL.GetElectiveSubjects();

            foreach (DataRow electiveSubjectRow in dt.Rows)
            {
                // Single quotes in the code are doubled to escape them inside the DataTable filter
                // literal, so code A'B becomes the filter Elective_Subject_Code = 'A''B'.
                DataRow[] studentRows = studentReportList.Select("Elective_Subject_Code = '" + electiveSubjectRow["Elective_Subject_Code"].ToString().Replace("'", "''") + "'");

                // Subjects with no matching student are skipped, which also keeps CopyToDataTable
                // away from an empty row array, on which it throws.
                if (studentRows.Length != 0)
                {
                    DataTable dataTable = studentRows.CopyToDataTable<DataRow>();
                    dataTable.DefaultView.Sort = "Class_Number ASC";

                    foreach (DataRowView rowView in dataTable.DefaultView)
                    {
                        // Each matching row yields one SubjectClass, so a student listed under
                        // three subjects appears in three rows.
                        yield return new SubjectClass(electiveSubjectRow["Short_Name"].ToString(), rowView["Class"].ToString(), new StudentList(rowView["Student_Number"].ToString(), rowView["Student_Name"].ToString(), rowView["Class_Number"].ToString()));
                    }
                }
            }
        }

        public IEnumerable<SubjectCriteria> GetSubjectCriteria()
        {
            // All four bounds empty means no filter, so both criteria read All.
            if ((txtFromClass.Length == 0 && txtFromNumber.Length == 0 && txtToClass.Length == 0 && txtToNumber.Length == 0))
            {
                yield return new SubjectCriteria("Student Class:", "All");
                yield return new SubjectCriteria("Student Number:", "All");
            }
            else
            {
                // Student numbers are read from the full table; the class de-duplication below
                // works on a copy that RemoveDuplicateRows makes, so studentReportList keeps every row.
                string firstStudentNumber = studentReportList.Rows[0]["Student_Number"].ToString();
                // The else branch runs when any bound is set, even one alone that filtered
                // nothing. The ranges shown then come from the first and last rows in table order,
                // not from the typed bounds.
                string lastStudentNumber = studentReportList.Rows[studentReportList.Rows.Count - 1]["Student_Number"].ToString();
                // The class range uses the first and last rows of the de-duplicated class list.
                DataTable classList = NORDENIXCommon.RemoveDuplicateRows(studentReportList, "Class");
                string firstClass = classList.Rows[0]["Class"].ToString();
                string lastClass = classList.Rows[classList.Rows.Count - 1]["Class"].ToString();

                yield return new SubjectCriteria("Student Class:", firstClass + " to " + lastClass);
                yield return new SubjectCriteria("Student Number:", firstStudentNumber + " to " + lastStudentNumber);
            }
        }


        /// <summary>
        /// Student fields for one report row, all as strings; ClassNumber is empty when the class
        /// number was DBNull, because DBNull converts to an empty string.
        /// </summary>
        public class StudentList
        {
            string _studentNumber;
            string _studentName;
            string _classNumber;
            public string StudentNumber => _studentNumber;
            public string StudentName => _studentName;
            public string ClassNumber => _classNumber;

            public StudentList(string studentNumber, string studentName, string classNumber)
            {
                _studentNumber = studentNumber;
                _studentName = studentName;
                _classNumber = classNumber;
            }
        }

        /// <summary>
        /// Flat row bound to the NORDENIX_UI_Report_SubjectClass dataset: the subject short name
        /// and class, plus the student fields read through the wrapped StudentList.
        /// </summary>
        public class SubjectClass
        {
            string _subject;
            string _class;
            StudentList _studentList;

            public string Subject => _subject;
            public string Clas => _class;
            public string StudentNumber => _studentList.StudentNumber;
            public string StudentName => _studentList.StudentName;

            public string ClassNumber => _studentList.ClassNumber;

            public SubjectClass(string subject, string clas, StudentList studentList)
            {
                _subject = subject;
                _class = clas;
                _studentList = studentList;
            }
        }

        /// <summary>
        /// One header/value pair for the criteria section, such as the header Student Class: with
        /// the value All.
        /// </summary>
        public class SubjectCriteria
        {
            string _criteriaHeader;
            string _criteria;

            public string CriteriaHeader => _criteriaHeader;
            public string Criteria => _criteria;

            public SubjectCriteria(string criteriaHeader, string criteria)
            {
                _criteriaHeader = criteriaHeader;
                _criteria = criteria;
            }
        }
    }
}
