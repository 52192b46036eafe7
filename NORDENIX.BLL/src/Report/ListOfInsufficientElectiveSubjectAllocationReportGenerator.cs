using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Preparation;

namespace NORDENIX.BLL.Report
{
    /// <summary>
    /// Generates report list of students with insufficient elective subject allocation.
    /// </summary>
    public class ListOfInsufficientElectiveSubjectAllocationReportGenerator :
        IReportGenerator
    {
        /// <summary>
        /// the business logic object for the subject allocation result object
        /// </summary>
        private StudentAllocationResultBLL _studentAllocationResultBLL;

        /// <summary>
        /// the business logic object for the student particular object
        /// </summary>
        private StudentParticularBLL _studentParticularBLL;

        /// <summary>
        /// The report data source
        /// </summary>
        private ReportDataSource? _reportDataSource;

        /// <summary>
        /// Gets the name of the report.
        /// </summary>
        public string ReportName
        {
            get
            {
                return "List of Students with Insufficient Elective Subject Allocation";
            }
        }

        /// <summary>
        /// Gets the path of the report.
        /// </summary>
        public string ReportPath
        {
            get
            {
                return "ListOfInsufficientAllocation";
            }
        }
        public bool RequiredFiltering => false;
        public void SetFilter(IDictionary<string, string> filters) { }

        /// <summary>
        /// Gets the data sources.
        /// </summary>
        public IEnumerable<ReportDataSource> DataSources
        {
            get
            {
                return GenerateDataSource();
            }
        }

        /// <summary>
        /// Gets the report parameters.
        /// </summary>
        public IEnumerable<ReportParameter> ReportParameters
        {
            get
            {
                return GenerateReportParameters();
            }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ListOfInsufficientElectiveSubjectAllocationReportGenerator" /> class.
        /// </summary>
        public ListOfInsufficientElectiveSubjectAllocationReportGenerator()
        {
            // These business objects are created per generator instance and are used by
            // GetStudentInsufficients when the report reads its data source.
            _studentAllocationResultBLL = new StudentAllocationResultBLL();
            _studentParticularBLL = new StudentParticularBLL();
            _reportDataSource = null;
        }

        /// <summary>
        /// generate the report parameters.
        /// </summary>
        /// <returns> the list of report parameters</returns>
        private IEnumerable<ReportParameter> GenerateReportParameters()
        {
            // Only the file name of the current data file goes to the report, never its directory.
            yield return new ReportParameter("DataFileName",
                Path.GetFileName(BaseBLL.CurrentMainDataBasePath));
        }

        /// <summary>
        /// generate the report data sources.
        /// </summary>
        /// <returns> the list of data sources for the report</returns>
        private IEnumerable<ReportDataSource> GenerateDataSource()
        {
            // The data source is built once and reused, so repeated reads of DataSources return
            // the same object. GetStudentInsufficients is a lazy iterator, so the query runs only
            // when the report enumerates it. Each enumeration starts again with row number 1.
            _reportDataSource ??= new(
                    "NORDENIX_UI_Report_StudentInsufficient", GetStudentInsufficients());
            yield return _reportDataSource;
        }

        /// <summary>
        /// Gets an IEnumerable object containing the students with insufficient allocations.
        /// This method yield return an object of type IEnumerator.
        /// </summary>
        /// <returns>an IEmumerable object containing the objects of type
        /// StudentInsufficient</returns>
        public IEnumerable<StudentInsufficient> GetStudentInsufficients()
        {
            // Row numbers count only the students listed, so they run 1..n with no gaps even when
            // qualifying students are scattered through the list.
            int rowNumber = 1;
            // The report keeps the order of GetSortedList; nothing here sorts the result again.
            IList<StudentParticular> studentParticularList =
                _studentParticularBLL.GetSortedList().Values;
            // get the number of allocated subjects for each student and then compare to
            // the number of units required
            foreach (StudentParticular student in studentParticularList)
            {
                int numberOfEssentialSubjectPassed =
                    _studentAllocationResultBLL.GetSubjectCountByStudentNumber(
                    student.StudentNumber);
                // Only students with strictly fewer allocated subjects than required units are
                // listed. A student with exactly enough, or more, is left out. For example,
                // NumberOfUnit 3 with 2 allocated gives the text "2 out of 3 elective subjects".
                if (student.NumberOfUnit > numberOfEssentialSubjectPassed)
                {
                    string allocation = "";
                    allocation += $"{numberOfEssentialSubjectPassed} out of " +
                        $"{student.NumberOfUnit} elective subjects";
                    // StudentDetails copies the student's fields when the row is yielded, so the
                    // row keeps those values.
                    yield return new(rowNumber++,
                        new(student.StudentNumber, student.StudentName, student.Class,
                        student.Rank, student.AllocationOrder,
                        student.ClassNumber, student.NextYearClass), allocation);
                }
            }
        }

        /// <summary>
        /// Store the details of the student
        /// </summary>
        public class StudentDetails
        {
            /// <summary>
            /// student number
            /// </summary>
            private string _studentNumber;
            /// <summary>
            /// student name
            /// </summary>
            private string _studentName;
            /// <summary>
            /// student class
            /// </summary>
            private string _studentClass;
            /// <summary>
            /// student rank
            /// </summary>
            private int _studentRank;
            /// <summary>
            /// student allocation order
            /// </summary>
            private int? _studentAllocationOrder;
            /// <summary>
            /// student class number
            /// </summary>
            private string _studentClassNumber;
            /// <summary>
            /// student next year class
            /// </summary>
            private string _studentNextYearClass;

            /// <summary>
            /// Initialises a new instance of the student details object.
            /// </summary>
            /// <param name="studentNumber">value of the student number</param>
            /// <param name="studentName">value of the student name</param>
            /// <param name="studentClass">value of the student class</param>
            /// <param name="studentRank">value of the student rank</param>
            /// <param name="studentAllocationOrder">value of student allocation</param>
            /// <param name="studentClassNumber">student class number</param>
            /// <param name="studentNextYearClass">student class for next school year</param>
            public StudentDetails(string studentNumber ,string studentName, 
                string studentClass, int studentRank, int? studentAllocationOrder, 
                string studentClassNumber, string studentNextYearClass)
            {
                _studentNumber = studentNumber;
                _studentName = studentName;
                _studentClass = studentClass;
                _studentRank = studentRank; 
                _studentAllocationOrder = studentAllocationOrder;
                _studentClassNumber = studentClassNumber;
                _studentNextYearClass = studentNextYearClass;
            }

            /// <summary>
            /// Gets the student number.
            /// </summary>
            /// <value>the student number</value>
            public string StudentNumber
            {
                get
                {
                    return _studentNumber;
                }
            }

            /// <summary>
            /// Gets the student name.
            /// </summary>
            /// <value>the student name</value>
            public string StudentName
            {
                get
                {
                    return _studentName;
                }
            }

            /// <summary>
            /// Gets the class of the student.
            /// </summary>
            /// <value>the class of  the student</value>
            public string StudentClass
            {
                get
                {
                    return _studentClass;
                }
            }


            /// <summary>
            /// Gets the rank of the student.
            /// </summary>
            /// <value>the rank of the student</value>
            public int StudentRank
            {
                get
                {
                    return _studentRank;
                }
            }

            /// <summary>
            /// Gets the allocation order of the student.
            /// </summary>
            /// <value>the allocation order of the student</value>
            public int? StudentAllocationOrder
            {
                get
                {
                    return _studentAllocationOrder;
                }
            }

            /// <summary>
            /// Gets the class number of the student.
            /// </summary>
            /// <value>the class number of the student</value>
            public string StudentClassNumber
            {
                get
                {
                    return _studentClassNumber;
                }
            }

            /// <summary>
            /// Gets the class of the student for next school year.
            /// </summary>
            /// <value>the class of the student for next school year</value>
            public string StudentNextYearClass
            {
                get
                {
                    return _studentNextYearClass;
                }
            }
        }

        /// <summary>
        /// Stores the student with insufficient allocations
        /// </summary>
        public class StudentInsufficient
        {
            /// <summary>
            /// row number for the render
            /// </summary>
            private int _rowNumber;
            /// <summary>
            /// the student details
            /// </summary>
            private StudentDetails _studentDetails;
            /// <summary>
            /// the allocation for the student
            /// </summary>
            private string _allocation;

            /// <summary>
            /// Initialises a new instance of the student insufficient object.
            /// </summary>
            /// <param name="rowNumber">the value of the row number</param>
            /// <param name="studentDetails">the set of the student details</param>
            /// <param name="allocation">the number of subject the student had been allocated</param>
            public StudentInsufficient(int rowNumber, StudentDetails studentDetails, string allocation)
            {
                _rowNumber = rowNumber;
                _studentDetails = studentDetails;
                _allocation = allocation;
            }

            /// <summary>
            /// Gets the row number.
            /// </summary>
            /// <value>the row number</value>
            public int RowNumber
            {
                get
                {
                    return _rowNumber;
                }
            }

            /// <summary>
            /// Gets the student number.
            /// </summary>
            /// <value>the student number</value>
            public string StudentNumber
            {
                get
                {
                    return _studentDetails.StudentNumber;
                }
            }

            /// <summary>
            /// Gets the student name.
            /// </summary>
            /// <value>the student name</value>
            public string StudentName
            {
                get
                {
                    return _studentDetails.StudentName;
                }
            }

            /// <summary>
            /// Gets the class of the student.
            /// </summary>
            /// <value>the class of the student</value>
            public string StudentClass
            {
                get
                {
                    return _studentDetails.StudentClass;
                }
            }

            /// <summary>
            /// Gets the allocation the student has got.
            /// </summary>
            /// <value>the allocation the student has got</value>
            public string Allocation
            {
                get
                {
                    return _allocation;
                }
            }

            /// <summary>
            /// Gets the rank of the student.
            /// </summary>
            /// <value>the rank of the student</value>
            public int StudentRank
            {
                get
                {
                    return _studentDetails.StudentRank;
                }
            }

            /// <summary>
            /// Gets the allocation order of the student.
            /// </summary>
            /// <value>the student allocation order</value>
            public int? StudentAllocationOrder
            {
                get
                {
                    return _studentDetails.StudentAllocationOrder;
                }
            }
          
            /// <summary>
            /// Gets the class number of the student.
            /// </summary>
            /// <value>the class number of the student</value>
            public string StudentClassNumber
            {
                get
                {
                    return _studentDetails.StudentClassNumber;
                }
            }

            /// <summary>
            /// Gets the class of the student for next school year.
            /// </summary>
            /// <value>the class of the student for next school year</value>
            public string StudentNextYearClass
            {
                get
                {
                    return _studentDetails.StudentNextYearClass;
                }
            }
        }
    }
}
