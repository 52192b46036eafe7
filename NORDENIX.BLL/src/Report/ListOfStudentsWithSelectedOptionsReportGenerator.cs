/*
 * Builds the single data source for the list of students with their offered subjects. GetCells
 * loads the student/elective-subject rows, adds a numeric class number from the student
 * particulars, and sorts the rows by class and class number. It turns each row into two cells, one
 * carrying the student number and one carrying the subject short name under an ordinal column. The
 * data source is created on the first DataSources read and reused afterwards, and because this
 * report takes no filters, SetFilter does nothing. GetCells is an iterator, so its queries run
 * only when the returned sequence is enumerated.
 */
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace NORDENIX.BLL.Report
{
    public class ListOfStudentsWithSelectedOptionsReportGenerator : IReportGenerator
    {
        StudentParticularBLL _studentParticularBLL;
        StudentAllocationResultBLL _studentAllocationResultBLL;
        ElectiveSubjectBLL _electiveSubjectBLL;

        /// <summary>
        /// Null until the first DataSources read, then reused for every later read.
        /// </summary>
        ReportDataSource _reportDataSource;

        public string ReportName => "List of Students with Offered Subjects / Modules";
        public string ReportPath => "ListingOfStudentSelectedOptions";
        public bool RequiredFiltering => false;
        public void SetFilter(IDictionary<string, string> filters) { }
        public IEnumerable<ReportDataSource> DataSources => GenerateDataSource();
        public IEnumerable<ReportParameter> ReportParameters => GenerateReportParameters();

        public ListOfStudentsWithSelectedOptionsReportGenerator()
        {
            _studentParticularBLL = new StudentParticularBLL();
            _studentAllocationResultBLL = new StudentAllocationResultBLL();
            _electiveSubjectBLL = new ElectiveSubjectBLL();

            _reportDataSource = null;
        }

        IEnumerable<ReportParameter> GenerateReportParameters()
        {
            yield return new ReportParameter("DataFileName", System.IO.Path.GetFileName(BaseBLL.CurrentMainDataBasePath));
        }

        IEnumerable<ReportDataSource> GenerateDataSource()
        {
            if (_reportDataSource == null)
            {
                _reportDataSource = new ReportDataSource($"NORDENIX_UI_Report_ListingOfStudentSelectedOptionsCell", GetCells());
            }
            yield return _reportDataSource;

        }

        public IEnumerable<ListingOfStudentSelectedOptionsCell> GetCells()
        {
            DataTable studentAllocationResultList = _electiveSubjectBLL.GetStudentElectiveSubjectReport();
            // An Int32 column lets the view below sort class numbers numerically.
            studentAllocationResultList.Columns.Add(new DataColumn("Class_Number", System.Type.GetType("System.Int32")));

            DataTable dtStudent = _studentParticularBLL.GetStudentParticulars();

            foreach (DataRow row in studentAllocationResultList.Rows)
            {
                foreach (DataRow rowStudent in dtStudent.Rows)
                {
                    // The first particulars row with the same student number supplies the class
                    // number. A non-integer value makes Convert.ToInt32 throw and is stored as
                    // DBNull, and rows with no match stay null.
                    if (rowStudent["Student_Number"].ToString() == row["Student_Number"].ToString())
                    {
                        try
                        {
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

            // The view orders rows by class, then by numeric class number; the loop reads the rows
            // through this view, not in table order.
            studentAllocationResultList.DefaultView.Sort = "Class asc, Class_Number asc";

            // currentMax numbers a student's subjects: it grows by one while consecutive view rows
            // share a student number and restarts at 1 for a new number, so rows for S1, S1, S2
            // get 1, 2, 1.
            int currentMax = 1;
            for (int i = 0; i < studentAllocationResultList.DefaultView.Count; i++)
            {
                if (i > 0)
                {
                    if (studentAllocationResultList.DefaultView[i]["Student_Number"].ToString() == studentAllocationResultList.DefaultView[i - 1]["Student_Number"].ToString())
                    {
                        currentMax++;
                    }
                    else
                    {
                        currentMax = 1;
                    }
                }

                // Number_Of_Unit is converted to Int16 and widened to int by the Student
                // constructor; a null or non-numeric value makes Convert.ToInt16 throw.
                Student student = new Student(studentAllocationResultList.DefaultView[i]["Student_Number"].ToString(), studentAllocationResultList.DefaultView[i]["Student_Name"].ToString(), studentAllocationResultList.DefaultView[i]["Class"].ToString(), studentAllocationResultList.DefaultView[i]["Class_Number"].ToString(), Convert.ToInt16(studentAllocationResultList.DefaultView[i]["Number_Of_Unit"]));
                // Each row yields two cells. This one, with an empty header and the column Student
                // Number, is repeated for every subject row of the same student.
                yield return new ListingOfStudentSelectedOptionsCell(student, "", "Student Number", student.StudentNumber);
                // The subject cell sits under the header Offered Subjects / Modules in column
                // currentMax, so a student's second subject goes in column 2.
                yield return new ListingOfStudentSelectedOptionsCell(student, "Offered Subjects / Modules", currentMax.ToString(), studentAllocationResultList.DefaultView[i]["Short_Name"].ToString());
            }
        }


        /// <summary>
        /// Per-row student values shared by both cells built from that row.
        /// </summary>
        public class Student
        {
            string studentNumber;
            string studentName;
            string studentClass;
            string studentClassNumber;
            int numberOfUnits;
            public string StudentNumber => studentNumber;
            public string StudentName => studentName;
            public string StudentClass => studentClass;
            public string StudentClassNumber => studentClassNumber;
            public int NumberOfUnits => numberOfUnits;

            public Student(string studentNumber, string studentName, string cls, string classNumber, int numUnits)
            {
                this.studentNumber = studentNumber;
                this.studentName = studentName;
                this.studentClass = cls;
                this.studentClassNumber = classNumber;
                this.numberOfUnits = numUnits;
            }
        }
        /// <summary>
        /// Row bound to the NORDENIX_UI_Report_ListingOfStudentSelectedOptionsCell dataset; Subject
        /// is typed object, though GetCells only stores strings in it.
        /// </summary>
        public class ListingOfStudentSelectedOptionsCell
        {
            Student student;
            string columnHeader;
            string column;
            object subject;



            public string StudentNumber => student.StudentNumber;
            public string StudentName => student.StudentName;
            public string Class => student.StudentClass;
            public string ClassNumber => student.StudentClassNumber;
            public int NumberOfUnit => student.NumberOfUnits;
            public string ColumnHeader => columnHeader;
            public string Column => column;
            public object Subject => subject;

            public ListingOfStudentSelectedOptionsCell(Student student, string columnHeader, string column, object subject)
            {
                this.student = student;
                this.columnHeader = columnHeader;
                this.column = column;
                this.subject = subject;
            }
        }
    }
}
