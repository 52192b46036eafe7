/*
 * Builds the single data source for the student subject and block allocation report as a flat list
 * of cells, each tagged with a column label and a display order. GetCells first emits three cells
 * per student from the student particulars, sorted by class and numeric class number. These give
 * the class, class number and next year class, with display orders 1 to 3. It then emits one cell
 * per allocation row, whose column is the block code and whose value is the subject short name,
 * with order 4. The data source is created on the first DataSources read and reused after that,
 * and the report takes no filters.
 */
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace NORDENIX.BLL.Report
{
    public class ListOfStudentsWithSubjectAllocationReportGenerator : IReportGenerator
    {
        StudentAllocationResultBLL _studentAllocationResultBLL;
        StudentParticularBLL _studentParticularBLL;
        BlockBLL _blockBLL;

        /// <summary>
        /// Null until the first DataSources read, then returned by every later read.
        /// </summary>
        ReportDataSource _reportDataSource;

        public string ReportName => "List of Students with Subject Allocation and Block Allocation Results";
        public string ReportPath => @"StudentAllocationWithBlock";
        public bool RequiredFiltering => false;
        public void SetFilter(IDictionary<string, string> filters) { }
        public IEnumerable<ReportDataSource> DataSources => GenerateDataSource();
        public IEnumerable<ReportParameter> ReportParameters => GenerateReportParameters();

        public ListOfStudentsWithSubjectAllocationReportGenerator()
        {
            _studentAllocationResultBLL = new StudentAllocationResultBLL();
            _studentParticularBLL = new StudentParticularBLL();
            _blockBLL = new BlockBLL();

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
                _reportDataSource = new ReportDataSource($"NORDENIX_UI_Report_StudentBlockAllocationCells", GetCells());
            }
            yield return _reportDataSource;

        }

        public IEnumerable<StudentBlockAllocationCells> GetCells()
        {
            StudentParticularBLL studentParticularBLL = new StudentParticularBLL();
            DataTable studentParticularList = studentParticularBLL.GetStudentParticulars();

            // Converted_Class_Number holds the class number as Int32 only for sorting; the cells
            // still show the original Class_Number text.
            studentParticularList.Columns.Add(new DataColumn("Converted_Class_Number", System.Type.GetType("System.Int32")));

            foreach (DataRow row in studentParticularList.Rows)
            {
                try
                {
                    // Values that Convert.ToInt32 cannot turn into an int, such as empty or
                    // non-numeric text, throw and are stored as DBNull.
                    row["Converted_Class_Number"] = Convert.ToInt32(row["Class_Number"]);
                }
                catch
                {
                    row["Converted_Class_Number"] = DBNull.Value;
                }
            }

            // The expression builds the sort string "Class asc, Converted_Class_Number asc"; if
            // either column were missing, Columns[...] would return null and reading ColumnName
            // would throw.
            studentParticularList.DefaultView.Sort = studentParticularList.Columns["Class"].ColumnName + " asc" + ", " + studentParticularList.Columns["Converted_Class_Number"].ColumnName + " asc";


            foreach (DataRowView row in studentParticularList.DefaultView)
            {
                // The constructor takes the value before the label, so here the class text goes
                // into Subject and "Class" into Column. Orders 1 to 3 fix the order of the three
                // student columns, and each cell gets its own new StudentDetails.
                yield return new StudentBlockAllocationCells(new StudentDetails(row["Student_Number"].ToString(), row["Student_Name"].ToString(), row["Class"].ToString(), row["Class_Number"].ToString(), row["Next_Year_Class"].ToString()), row["Class"].ToString(), "Class", 1);
                yield return new StudentBlockAllocationCells(new StudentDetails(row["Student_Number"].ToString(), row["Student_Name"].ToString(), row["Class"].ToString(), row["Class_Number"].ToString(), row["Next_Year_Class"].ToString()), row["Class_Number"].ToString(), "Class Number", 2);
                yield return new StudentBlockAllocationCells(new StudentDetails(row["Student_Number"].ToString(), row["Student_Name"].ToString(), row["Class"].ToString(), row["Class_Number"].ToString(), row["Next_Year_Class"].ToString()), row["Next_Year_Class"].ToString(), "Next Year Class", 3);
            }

            // Allocation rows come after all particulars cells, in the order
            // GetStudentAllocationWithBlock returns them. Each becomes one order-4 cell with
            // Block_Code as its column and Short_Name as its value, so a student with two blocks
            // gets two such cells.
            DataTable dtStudentBlock = _studentAllocationResultBLL.GetStudentAllocationWithBlock();
            for (int i = 0; i < dtStudentBlock.Rows.Count; i++)
            {
                yield return new StudentBlockAllocationCells(new StudentDetails(dtStudentBlock.Rows[i]["Student_Number"].ToString(),
                                                                                 dtStudentBlock.Rows[i]["Student_Name"].ToString(),
                                                                                 dtStudentBlock.Rows[i]["Class"].ToString(),
                                                                                 dtStudentBlock.Rows[i]["Class_Number"].ToString(),
                                                                                 dtStudentBlock.Rows[i]["Next_Year_Class"].ToString()),
                                                            dtStudentBlock.Rows[i]["Short_Name"].ToString(),
                                                            dtStudentBlock.Rows[i]["Block_Code"].ToString(),
                                                            4);
            }
        }

        /// <summary>
        /// Student values copied as strings into each cell; StudentClassNumber keeps the
        /// unconverted text.
        /// </summary>
        public class StudentDetails
        {
            string _studentNumber;
            string _studentName;
            string _studentClass;
            string _studentClassNumber;
            string _studentNextYearClass;

            public StudentDetails(string studentNumber, string studentName, string studentClass, string studentClassNumber, string studentNextYearClass)
            {
                _studentNumber = studentNumber;
                _studentName = studentName;
                _studentClass = studentClass;
                _studentClassNumber = studentClassNumber;
                _studentNextYearClass = studentNextYearClass;
            }
            public string StudentNumber => _studentNumber;
            public string StudentName => _studentName;
            public string StudentClass => _studentClass;
            public string StudentClassNumber => _studentClassNumber;
            public string StudentNextYearClass => _studentNextYearClass;
        }

        /// <summary>
        /// Row bound to the NORDENIX_UI_Report_StudentBlockAllocationCells dataset; DisplayOrder 1
        /// to 3 marks the fixed student columns and 4 marks the block columns.
        /// </summary>
        public class StudentBlockAllocationCells
        {
            StudentDetails _studentDetails;
            string _column;
            string _subject;
            int _displayOrder;


            public string StudentNumber => _studentDetails.StudentNumber;
            public string StudentName => _studentDetails.StudentName;
            public string StudentClass => _studentDetails.StudentClass;
            public string StudentClassNumber => _studentDetails.StudentClassNumber;
            public string StudentNextYearClass => _studentDetails.StudentNextYearClass;
            public string Column => _column;
            public string Subject => _subject;
            public int DisplayOrder => _displayOrder;

            public StudentBlockAllocationCells(StudentDetails studentDetails, string subject, string column, int order)
            {
                _studentDetails = studentDetails;
                _column = column;
                _subject = subject;
                _displayOrder = order;
            }
        }
    }
}
