/*
 * Builds the data for an allocation result report and shows it in the embedded report viewer when
 * the form loads. GetCells takes the elective subject report table, fills in each row's class
 * number from the student particulars table by matching student numbers, sorts the rows, and
 * yields one flat cell per row. The load handler hands those cells to the viewer as its only data
 * source. Exports go through the viewer's own export dialog, and closing the form first asks the
 * viewer to stop rendering.
 */
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.UI.Common.Control;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace NORDENIX.UI.Report
{
    public partial class AllocationResultReportPrintPreview : BaseForm
    {
        private StudentParticularBLL _studentParticularBLL;
        private StudentAllocationResultBLL _studentAllocationResultBLL;
        private ElectiveSubjectBLL _electiveSubjectBLL;

        public AllocationResultReportPrintPreview()
        {
            InitializeComponent();
            nordenixReportViewer.ReportExport += ReportViewer_ReportExport;

            _studentParticularBLL = new StudentParticularBLL();
            _studentAllocationResultBLL = new StudentAllocationResultBLL();
            _electiveSubjectBLL = new ElectiveSubjectBLL();
        }

        /// <summary>
        /// Because this is an iterator, neither table is read until the sequence is enumerated,
        /// which happens when the report consumes the data source rather than when this method is
        /// called.
        /// </summary>
        public IEnumerable<ListingOfStudentSelectedOptionsCell> GetCells()
        {
            DataTable studentAllocationResultList = _electiveSubjectBLL.GetStudentElectiveSubjectReport();
            // An Int32 column makes the later sort by Class_Number numeric, so class number 2
            // sorts before 10 instead of after it as text would.
            studentAllocationResultList.Columns.Add(new DataColumn("Class_Number", Type.GetType("System.Int32")));

            DataTable studentList = _studentParticularBLL.GetStudentParticulars();
            foreach (DataRow drAllocation in studentAllocationResultList.Rows)
            {
                // Linear scan of every student row for each allocation row; the first student with
                // the same number wins because both branches break.
                foreach (DataRow drStudent in studentList.Rows)
                {
                    if (drStudent["Student_Number"].ToString() == drAllocation["Student_Number"].ToString())
                    {
                        try
                        {
                            // A class number that is not an integer falls into the catch and
                            // leaves the cell as DBNull rather than stopping the report.
                            drAllocation["Class_Number"] = Convert.ToInt32(drStudent["Class_Number"].ToString());
                            break;
                        }
                        catch
                        {
                            drAllocation["Class_Number"] = DBNull.Value;
                            break;
                        }                        
                    }                    
                }
                // Commits the edited Class_Number so the row's state reads as unchanged.
                drAllocation.AcceptChanges();
            }
            studentAllocationResultList.DefaultView.Sort = "Class asc, Class_Number asc, Block_Code asc";

            // Position of the current row within its run of consecutive rows that share a student
            // number in the sorted view, for example students A, A, B give 1, 2, 1.
            int currentMax = 1;

            for (int i = 0; i < studentAllocationResultList.DefaultView.Count; i++)
            {
                if (i > 0)
                {
                    // Only adjacent rows are compared, so the count depends on the sort placing a
                    // student's rows together.
                    if (studentAllocationResultList.DefaultView[i]["Student_Number"].ToString() == studentAllocationResultList.DefaultView[i - 1]["Student_Number"].ToString())
                    {
                        currentMax++;
                    }
                    else
                    {
                        currentMax = 1;
                    }
                }

                var blockCode = studentAllocationResultList.DefaultView[i]["Block_Code"].ToString();
                var blockNo = "";
                // The block number is the last character of the block code, so a code ending in 3
                // gives "3", while an empty code gives an empty block and a subject like "Name()".
                if (blockCode.Length > 0)
                {
                    blockNo = blockCode.Substring(blockCode.Length - 1, 1);
                }

                yield return new ListingOfStudentSelectedOptionsCell(
                    new Student(studentAllocationResultList.DefaultView[i]["Student_Number"].ToString()
                    ,           studentAllocationResultList.DefaultView[i]["Student_Name"].ToString()
                    ,           studentAllocationResultList.DefaultView[i]["Class"].ToString()
                    ,           studentAllocationResultList.DefaultView[i]["Class_Number"].ToString()
                    ),
                    currentMax.ToString(), 
                    studentAllocationResultList.DefaultView[i]["Short_Name"].ToString() + "(" + blockNo + ")");
            }
        }

        private void AllocationResultReportPrintPreview_Load(object sender, EventArgs e)
        {
            try
            {
                LocalReport report = nordenixReportViewer.LocalReport;
                report.ReportPath = NORDENIXReportViewer.GetReportPath("AllocationResultReportPreview");
                // The data source name has to match the dataset name expected by the report
                // definition, or the report cannot bind the cells.
                report.DataSources.Add(new ReportDataSource("NORDENIX_UI_Report_ListingOfStudentSelectedOptionsCell", GetCells()));
                
                nordenixReportViewer.RefreshReport();

            }
            catch (Exception ex)
            {
                // Any failure while setting the path or building the data is reported in a message
                // box instead of closing the form.
                ShowMessageBox(ex);
            }
        }

        private void ReportViewer_ReportExport(object sender, ReportExportEventArgs e)
        {
            // Cancelling stops the viewer's built-in export so the custom dialog below does the
            // export instead.
            e.Cancel = true;

            nordenixReportViewer.ExportDialog(e.Extension, e.DeviceInfo);

            ShowMessageBox("Sys0004");
        }

        private void AllocationResultReportPrintPreview_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If rendering does not cancel within the viewer's timeout, the close is refused and
            // the form stays open.
            if (!nordenixReportViewer.CancelRendering(NORDENIXReportViewer.MillisecondsTimeout))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Read-only holder for one student's number, name, class and class number, all kept as
        /// strings.
        /// </summary>
        public class Student
        {
            private string studentNumber;
            private string studentName;
            private string studentClass;
            private string studentClassNumber;

            public Student(string studentNumber, string studentName, string studentClass, string studentClassNumber)
            {
                this.studentNumber = studentNumber;
                this.studentName = studentName;
                this.studentClass = studentClass;
                this.studentClassNumber = studentClassNumber;
            }

            public string StudentNumber
            {
                get { return studentNumber; }
            }

            public string StudentName
            {
                get { return studentName; }
            }

            public string StudentClass
            {
                get { return studentClass; }
            }

            public string StudentClassNumber
            {
                get { return studentClassNumber; }
            }
        }

        /// <summary>
        /// One report row pairing a student with a column position and a subject label; the
        /// student's fields are exposed directly so the report can bind flat properties.
        /// </summary>
        public class ListingOfStudentSelectedOptionsCell
        {
            private Student student;
            private string column;
            private string subject;

            public ListingOfStudentSelectedOptionsCell(Student student, string column, string subject)
            {
                this.student = student;
                this.column = column;
                this.subject = subject;
            }

            public string StudentNumber
            {
                get { return student.StudentNumber; }
            }

            public string StudentName
            {
                get { return student.StudentName; }
            }

            public string StudentClass
            {
                get { return student.StudentClass; }
            }

            public string StudentClassNumber
            {
                get { return student.StudentClassNumber; }
            }

            public string Column
            {
                get { return column; }
            }

            public string Subject
            {
                get { return subject; }
            }
        }

    }
}
