using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using System.Data;
using System.Text;

namespace NORDENIX.BLL.Report
{
    /// <summary>
    /// Generates report List Of Student Options In Priority Order.
    /// </summary>
    public class ListOfStudentOptionsInPriorityOrderReportGenerator
        : IReportGenerator
    {
        /// <summary>
        /// the business logic object for the list of student particulars object
        /// </summary>
        private StudentParticularBLL _studentParticularBLL;

        /// <summary>
        /// the business logic object for the list of student selected options object
        /// </summary>
        private StudentSelectedOptionBLL _studentSelectedOptionBLL;

        /// <summary>
        /// the business logic object for the list of elective subjects object
        /// </summary>
        private ElectiveSubjectBLL _electiveSubjectBLL;

        /// <summary>
        /// the business logic object for the list of offer options object
        /// </summary>
        private OfferOptionBLL _offerOptionBLL;

        /// <summary>
        /// the 2 Science elective options
        /// </summary>
        DataTable twoScienceList;

        /// <summary>
        /// the selected student list
        /// </summary>
        private DataTable studentSelectedList;


        /// <summary>
        /// the student particulars list
        /// </summary>
        private DataTable studentParticulars;

        /// <summary>
        /// data view where option code not qual Science Option
        /// </summary>
        DataView dvStudentSelectedNon2Sci;

        /// <summary>
        /// data view where option code qual Science Option
        /// </summary>
        DataView dvStudentSelected2Sci;
        /// <summary>
        /// data view for student particulars
        /// </summary>
        DataView dvStudentParticulars;
        /// <summary>
        /// 2 science option code
        /// </summary>
        string twoScienceOptionCode;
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
                return "List of Student Options in Priority Order & Elective Subject Allocation";
            }
        }

        /// <summary>
        /// Gets the path of the report.
        /// </summary>
        public string ReportPath
        {
            get
            {
                return "ListOfStudentPrioritySubjects";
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
        /// <see cref="ListOfStudentOptionsInPriorityOrderReportGenerator" /> class.
        /// </summary>
        public ListOfStudentOptionsInPriorityOrderReportGenerator()
        {
            _studentParticularBLL = new StudentParticularBLL();
            _studentSelectedOptionBLL = new StudentSelectedOptionBLL();
            _electiveSubjectBLL = new ElectiveSubjectBLL();
            _offerOptionBLL = new OfferOptionBLL();
            studentParticulars = _studentParticularBLL.GetStudentParticulars();
            twoScienceList = _offerOptionBLL.GetOfferOptionsByType("C");
            studentSelectedList = _studentSelectedOptionBLL.
                GetStudentSelectedOptionsAndCombinesAndShortName();

            // At least one offer option of type "C" is required. Only the first row's code is
            // treated as the 2 science option, and every filter below depends on it.
            twoScienceOptionCode = twoScienceList.Rows[0]["Option_Code"].ToString();

            dvStudentSelectedNon2Sci = new(studentSelectedList);
            // The two views split every selection into 2 science rows and all other rows. The
            // option code is pasted into the filter text as it stands.
            dvStudentSelectedNon2Sci.RowFilter = "Option_Code <> '" +
                twoScienceOptionCode + "'";

            dvStudentSelected2Sci = new(studentSelectedList);
            dvStudentSelected2Sci.RowFilter = "Option_Code = '" +
                twoScienceOptionCode + "'";

            // The view is sorted on Student_Number so that Find can look students up by number.
            // Find returns -1 when the student is absent.
            dvStudentParticulars = new(studentParticulars, "",
                "Student_Number", DataViewRowState.CurrentRows);
            _reportDataSource = null;
        }

        /// <summary>
        /// Generate the report parameters.
        /// </summary>
        /// <returns> the list of report parameters</returns>
        private IEnumerable<ReportParameter> GenerateReportParameters()
        {
            yield return new ReportParameter("DataFileName",
                Path.GetFileName(BaseBLL.CurrentMainDataBasePath));
        }

        /// <summary>
        /// Generate the report data sources.
        /// </summary>
        /// <returns> the list of data sources for the report</returns>
        private IEnumerable<ReportDataSource> GenerateDataSource()
        {
            _reportDataSource ??= new(
                    "NORDENIX_UI_Report_SubjectOption", GetSubjectOption());
            yield return _reportDataSource;
        }

        /// <summary>
        /// Gets an IEnumerable object containing the list of subject options of the
        /// student.
        /// This method yield returns an object of type IEnumeraor.
        /// </summary>
        /// <returns>an IEnumerable object containing the list of subject options of the
        /// student</returns>
        public IEnumerable<SubjectOption> GetSubjectOption()
        {
            // This local takes the same code as the field set in the constructor. Its description
            // becomes the short name shown on the 2 science header row.
            string twoScienceOptionCode = twoScienceList.Rows[0]["Option_Code"].ToString();
            string twoScienceSubjectShortName =
                _offerOptionBLL.SortedListInOptionCode[twoScienceOptionCode].Description;
            List<SubjectOption> subjectOptionList = new();

            // Sorting by student keeps each student's rows together. The change of student number
            // below then marks the first row of a new student, so each student is processed only
            // once.
            dvStudentSelectedNon2Sci.Sort = " Student_Number ASC, Prioritize ASC, " +
                "Option_Code ASC";
            string currentStudentNumber = "";
            foreach (var item in dvStudentSelectedNon2Sci)
            {
                DataRowView row = (DataRowView)item;
                string studentNumber = row["Student_Number"].ToString();
                if (!currentStudentNumber.Equals(studentNumber))
                {
                    currentStudentNumber = studentNumber;
                    int index = dvStudentParticulars.Find(studentNumber);
                    // Students with selections but no particulars row are skipped. Because the
                    // loop is driven by the non-2 science view, a student who chose only the 2
                    // science option never appears.
                    if (index != -1)
                    {
                        string studentName = dvStudentParticulars[index]["Student_Name"].ToString();
                        string studentClass = dvStudentParticulars[index]["Class"].ToString();
                        string classNumber = dvStudentParticulars[index]["Class_Number"].ToString();
                        string rank = dvStudentParticulars[index]["Rank"].ToString();
                        DataView dv = new DataView(studentSelectedList,
                            "Option_Code <> '" + twoScienceOptionCode +
                            "' AND Student_Number = '" + studentNumber + "'" ,
                            "Prioritize ASC, Option_Code ASC",
                            DataViewRowState.CurrentRows);
                        DataView dvForReorder = new DataView(studentSelectedList,
                            "Option_Code = '" + twoScienceOptionCode + "' AND " +
                            "Student_Number = '" + studentNumber + "'",
                            "Prioritize ASC, Option_Code ASC",
                            DataViewRowState.CurrentRows);

                        // Keys encode a slot and a rank within it. An ordinary option uses
                        // priority * 10, for example option 3 gives key 30. A 2 science
                        // combination uses the 2 science priority * 10 + the combination number,
                        // for example priority 2 with combination 4 gives key 24. SortedDictionary
                        // walks the keys in ascending order, and key / 10 recovers the priority
                        // slot.
                        SortedDictionary<int, (SubjectOption, List<string>)> reorderSubject =
                            new();

                        HashSet<string> isSubjectTaken = new();
                        foreach (DataRow dr in studentSelectedList.Rows)
                        {
                            if (dr["Allocated_Elective_Subject_Code"].ToString() != "")
                            {
                                isSubjectTaken.Add(dr["Allocated_Elective_Subject_Code"].ToString());
                            }
                        }

                        List<SubjectOption> listPhaseOne = new();

                        // process the other options other than the 2 science. But the 2
                        // science will form part of list of all subject options for a
                        // student
                        foreach (DataRowView rowView in dv)
                        {
                            string priority = "";
                            // Single-digit priorities are zero padded, for example "Option 05" and
                            // "Option 12", so the labels line up and compare as text.
                            if (rowView["Prioritize"].ToString().Length == 1)
                            {
                                priority = "Option 0" + rowView["Prioritize"].ToString();
                            }
                            else
                            {
                                priority = "Option " + rowView["Prioritize"].ToString();
                            }
                            string shortName = rowView["Short_Name"].ToString();
                            // Every option starts as not allocated. Only the reorder pass below
                            // sets Allocated to true.
                            SubjectOption currentOption =
                                new SubjectOption(studentNumber, studentName,
                                studentClass, classNumber, rank, priority,
                            shortName, false);
                            // A non-empty allocated code only makes the option a candidate. The
                            // reorder pass decides whether it is finally marked.
                            if (rowView["Allocated_Elective_Subject_Code"].ToString() != "")
                            {
                                //Allocated
                                reorderSubject[int.Parse(rowView["Prioritize"].ToString()) * 10]
                                    = (currentOption, new()
                                    {
                                        rowView["Elective_Subject_Code"].ToString()
                                    });
                            }

                            listPhaseOne.Add(currentOption);
                        }

                        List<SubjectOption> listPhaseTwo = new();
                        // The index stays at -1 when the student has no 2 science selection. In
                        // that case listPhaseTwo stays empty and the whole 2 science block is
                        // skipped.
                        int scienceIndex = -1;
                        // Handling of the 2 science option.
                        foreach (NORDENIX.MODEL.Preference.StudentSelectedOption studentSelectedOption
                            in _studentSelectedOptionBLL.DictionaryInStudentOrderByPriority[studentNumber])
                        {
                            if (studentSelectedOption.OptionCode == twoScienceOptionCode)
                            {
                                string priorityName = "";
                                if (studentSelectedOption.Prioritize.ToString().Length == 1)
                                {
                                    priorityName = "Option 0" +
                                        studentSelectedOption.Prioritize.ToString();
                                }
                                else
                                {
                                    priorityName = "Option " +
                                        studentSelectedOption.Prioritize.ToString();
                                }
                                // get the Option order
                                scienceIndex = studentSelectedOption.Prioritize;

                                // only one 2 science option, hence have to break here
                                listPhaseTwo.Add(new(
                                    studentNumber, studentName, studentClass, classNumber,
                                    rank, priorityName, twoScienceSubjectShortName));
                                break;
                            }
                        }
                       
                        // lets set the 2 science options into proper order
                        if (listPhaseTwo.Count > 0)
                        {
                            listPhaseTwo.Sort((x, y) =>
                            {
                                int x1, y1;
                                if (int.TryParse(x.Priority, out x1) &&
                                int.TryParse(y.Priority, out y1))
                                {
                                    return x1.CompareTo(y1);
                                }
                                else
                                {
                                    return x.StudentNumber.CompareTo(y.StudentNumber);
                                }
                            });

                            // handles the 2 science options here
                            foreach (SubjectOptionTwoScience subjectOption
                                in GetTwoScienceSubjectOption(studentNumber))
                            {
                                SubjectOption tempOption = new SubjectOption(
                                    subjectOption, studentName, studentClass,
                                    classNumber);
                                // just to remove unnecessary sorting, the 2 science is
                                // ignored for sorting purposes
                                tempOption.Allocated = false;
                                listPhaseTwo.Add(tempOption);

                                // get the 2 science allocated options to reassign proper
                                // the priority.
                                if (subjectOption.Allocated)
                                {
                                    // The combination priority looks like "2 Sci 03", so removing
                                    // "2 Sci" and trimming leaves 3 as the rank within the 2
                                    // science slot.
                                    int swapIndex = int.Parse(subjectOption.Priority.Replace(
                                        "2 Sci", "").Trim());
                                    List<string> subjectCodes = subjectOption.Subjects;

                                    reorderSubject[scienceIndex * 10 + swapIndex] =
                                        (tempOption, subjectCodes);
                                }
                            }
                        }

                        HashSet<string> isSubjectReorderContained = new();
                        HashSet<int> isPriorityReorderTypeContained = new();

                        // Phase two reorder improvement process here (if needed)
                        foreach (int key in reorderSubject.Keys)
                        {
                            // Each priority slot (key / 10) gets at most one allocated entry. The
                            // lowest key in a slot that passes the subject check wins, and later
                            // keys in that slot are skipped.
                            if (isPriorityReorderTypeContained.Contains(key / 10))
                            {
                                // skip processing already establish slot
                                continue;
                            }
                            // An entry is marked only if none of its subject codes was already
                            // claimed by an earlier key. For example, if key 10 claimed a subject
                            // and combination 21 also contains it, then 21 is not marked.
                            bool taken = true;
                            foreach (string subjectCode in reorderSubject[key].Item2)
                            {
                                if (isSubjectReorderContained.Contains(subjectCode))
                                {
                                    taken = false;
                                    break;
                                }
                            }
                            if (taken)
                            {
                                reorderSubject[key].Item1.Allocated = true;
                                isPriorityReorderTypeContained.Add(key / 10);
                                foreach (string subjectCode in reorderSubject[key].Item2)
                                {
                                    isSubjectReorderContained.Add(subjectCode);
                                }

                                // Combination rows built from SubjectOptionTwoScience have their
                                // priority cut to "Sci NN", so this prefix identifies a chosen 2
                                // science combination.
                                if (reorderSubject[key].Item1.Priority.StartsWith("Sci"))
                                {
                                    // the 2 science is just to force the ordering as Option
                                    // 01 the 2 science will be allocated last if  allocated.
                                    listPhaseTwo[0].Allocated = true;
                                }

                                // other than the 2 science, all allocated subject slot in
                                // the "allocated" is automatically set to true (initial
                                // foreach block), hence not changed here also
                            }
                        }

                        // Each student's ordinary options come first, followed by the 2 science
                        // header and then its combinations.
                        subjectOptionList.AddRange(listPhaseOne);
                        subjectOptionList.AddRange(listPhaseTwo);
                    }
                }
            }

            // Index records the generation order. The final sort falls back on it, so each
            // student's rows keep this order; List.Sort alone does not preserve the order of equal
            // elements.
            int sortIndex = 0;
            foreach (SubjectOption subjectOption in subjectOptionList)
            {
                subjectOption.Index = sortIndex++;
            }

            // Rows are sorted by class, then by class number padded to five digits, so "7" sorts
            // before "12" ("00007" < "00012"). Ties keep the generation order.
            subjectOptionList.Sort((x,y) => { return x.Class != y.Class ? x.Class.CompareTo(y.Class) :
                       x.ClassNumber != y.ClassNumber ? x.ClassNumber.PadLeft(5, '0').CompareTo(y.ClassNumber.PadLeft(5, '0')):
                       x.Index - y.Index; } );

            return subjectOptionList;
        }

        /// <summary>
        /// This is an immutable pair used to hold a short name together with its allocated flag.
        /// </summary>
        private struct GenericDuo<TypeFirst, TypeSecond>
        {
            private TypeFirst _first;
            private TypeSecond _second;

            public GenericDuo(TypeFirst first, TypeSecond second)
            {
                _first = first;
                _second = second;
            }

            public TypeFirst First
            {
                get
                {
                    return _first;
                }
            }
            public TypeSecond Second
            {
                get
                {
                    return _second;
                }
            }
        }

        /// <summary>
        /// Gets an IEnumerable object containing the list of subject options of the
        /// student for the options belonging to the 2 Science option. Note the 2 Science
        /// is counted as only one subject option.
        /// This method yield returns an object of type SubjectOptionTwoScience.
        /// </summary>
        /// <param name="studentNumber"> the student number</param>
        /// <returns>an IEnumerable object containing the list of subject options of the
        /// student. Note the 2 Science is counted as only one subject option</returns>
        private IEnumerable<SubjectOptionTwoScience> GetTwoScienceSubjectOption(string studentNumber)
        {
            // key = priority, value = List of Duo, with first being ShortName and second
            // being whether it was allocated
            Dictionary<int, List<GenericDuo<string,bool>>>
                combinationOfPriorityShortName = new();
            
            // The sort is set again on each call. It keeps the rows in priority order within the
            // student, which fixes the order of short names in each combination.
            dvStudentSelected2Sci.Sort = " Student_Number ASC, Prioritize ASC, " +
                "Option_Code ASC";
            // key is priority, and value is the set containing the subject codes
            Dictionary<int, HashSet<string>> subjectContained = new();
            foreach (var item in dvStudentSelected2Sci)
            {
                DataRowView row = (DataRowView)item;
                // Every call scans the whole 2 science view and keeps only the rows of the given
                // student.
                if (row["Student_Number"].ToString() != studentNumber)
                {
                    continue;
                }
                int priority;
                bool allocated = false;
                // Rows whose Prioritize is not an integer are ignored.
                if (int.TryParse(row["Prioritize"].ToString(), out priority))
                {
                    if (!combinationOfPriorityShortName.ContainsKey(priority))
                    {
                        combinationOfPriorityShortName.Add(priority,
                            new());
                        subjectContained.Add(priority, new());
                    }
                    // A row counts as allocated when it has any non-empty allocated subject code.
                    if (row["Allocated_Elective_Subject_Code"].ToString().Length > 0)
                    {
                        allocated = true;
                    }
                    subjectContained[priority].Add(row["Elective_Subject_Code"].ToString());
                    // note that the GenericDuo has to be set once.
                    combinationOfPriorityShortName[priority].Add(new(
                        row["Short_Name"].ToString(), allocated));
                }
            }
            foreach (var item in combinationOfPriorityShortName)
            {
                StringBuilder sb = new StringBuilder();
                // A combination is allocated only when every one of its subjects is allocated. A
                // priority always has at least one subject, because its entry is created together
                // with its first row.
                bool allAllocated = true;
                foreach (var subject in item.Value)
                {                    
                    if (sb.Length != 0)
                    {
                        sb.Append(", ");
                    }
                    // the short-name ideally is the short subject name
                    sb.Append(subject.First);
                    if (!subject.Second)
                    {
                        allAllocated = false;
                    }
                }
                // prefix 0 if the priority is a single digit
                string priority;
                // Single-digit priorities are padded, giving labels such as "2 Sci 03". The "2
                // Sci" prefix is later stripped and the number parsed.
                if (item.Key.ToString().Length == 1)
                {
                    priority = "0" + item.Key.ToString();
                }
                else
                {
                    priority = item.Key.ToString();
                }
                SubjectOptionTwoScience subjectOption =
                    new SubjectOptionTwoScience(studentNumber, "2 Sci " +
                    priority,
                    sb.ToString(), allAllocated);
                // The subject codes travel with the combination so that the reorder pass can check
                // them against subjects already claimed.
                foreach(string subjectCode in subjectContained[item.Key])
                {
                    subjectOption.Subjects.Add(subjectCode);
                }

                yield return subjectOption;
            }
        }

        /// <summary>
        /// Store the information of one Subject Option.
        /// </summary>
        public class SubjectOption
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
            /// student class name
            /// </summary>
            private string _class;
            /// <summary>
            /// student rannk
            /// </summary>
            private string _rank;
            /// <summary>
            /// student class number
            /// </summary>
            private string _classNumber;
            /// <summary>
            /// priority of the subject option selected by the student
            /// </summary>
            private string _priority;
            /// <summary>
            /// subject short name for the subject option
            /// </summary>
            private string _subjectShortName;
            /// <summary>
            /// Whether an elective subject is allocated for this subject option
            /// </summary>
            private bool _allocated;
            /// <summary>
            /// number index used for sorting all data first, then class number
            /// </summary>
            private int _index;


            /// <summary>
            /// Initialize a new instance of the SubjectOption.
            /// Create short hand call of its overload.
            /// </summary>
            /// <param name="studentNumber">the student number</param>
            /// <param name="studentName"> the student name </param>
            /// <param name="studentClass"> the student class name</param>
            /// <param name="classNumber"> the student class number</param>
            /// <param name="rank"> the student rank</param>
            /// <param name="priority"> the potion priority</param>
            /// <param name="subjectShortName">the subject short name</param>
            public SubjectOption(string studentNumber, string studentName,
                string studentClass, string classNumber, string rank, string priority,
                string subjectShortName) :
                this(studentNumber, studentName, studentClass, classNumber, rank,
                    priority,
                    subjectShortName, false)
            { }
           
            /// <summary>
            /// Initialize a new instance of the SubjectOption.
            /// </summary>
            /// <param name="studentNumber"> the student number</param>
            /// <param name="studentName"> the student name </param>
            /// <param name="studentClass"> the student class name</param>
            /// <param name="classNumber"> the student class number</param>
            /// <param name="rank"> the rank of the student</param>
            /// <param name="priority"> the priority of the subject option</param>
            /// <param name="subjectShortName"> the subject short name of the subject option
            /// </param>
            /// <param name="allocated"> whether an elective subject is allocated for this
            /// subject option</param>
            public SubjectOption(string studentNumber, string studentName,
                string studentClass, string classNumber, string rank, string priority,
                string subjectShortName, bool allocated)
            {
                _studentNumber = studentNumber;
                _studentName = studentName;
                _class = studentClass;
                _classNumber = classNumber;
                _priority = priority;
                _subjectShortName = subjectShortName;
                _allocated = allocated;
                _rank = rank;
                // Index is assigned just before the final sort; zero here is only the starting
                // value.
                _index = 0;
            }

            /// <summary>
            /// Initialize a new instance of the SubjectOption which is a 2 science option.
            /// Create a short hand call of its overload.
            /// </summary>
            /// <param name="sub2Sci">the 2 science option</param>
            /// <param name="studentName"> the student name </param>
            /// <param name="studentClass"> the student class name</param>
            /// <param name="classNumber"> the student class number</param>
            public SubjectOption(SubjectOptionTwoScience sub2Sci, string studentName,
                string studentClass, string classNumber)
            {
                _studentNumber = sub2Sci.StudentNumber;
                _studentName = studentName;
                _class = studentClass;
                _classNumber = classNumber;
                // Removing the first two characters turns "2 Sci 03" into "Sci 03". The reorder
                // pass relies on that "Sci" prefix. Rank is not copied, so it stays null for these
                // rows.
                _priority = sub2Sci.Priority.Remove(0, 2);
                _subjectShortName = sub2Sci.SubjectShortName;
                _allocated = sub2Sci.Allocated;
                _index = 0;
            }

            /// <summary>
            /// Gets a string that represents the subject option.
            /// </summary>
            public override string ToString()
            {
                return _studentNumber +" "+ _class +" "+ _classNumber +" "+ _priority +" "+ _subjectShortName +" "+ _allocated.ToString();
            }

            /// <summary>
            /// Gets the student number.
            /// </summary>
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
            public string StudentName
            {
                get
                {
                    return _studentName;
                }
            }

            /// <summary>
            /// Gets the student class name.
            /// </summary>
            public string Class
            {
                get
                {
                    return _class;
                }
            }

            /// <summary>
            /// Gets the student rank.
            /// </summary>
            public string Rank
            {
                get
                {
                    return _rank;
                }
            }

            /// <summary>
            /// Gets the student class number.
            /// </summary>
            public string ClassNumber
            {
                get
                {
                    return _classNumber;
                }
            }
            /// <summary>
            /// Gets the priority of the subject option.
            /// </summary>
            public string Priority
            {
                get
                {
                    return _priority;
                }
            }

            /// <summary>
            /// Gets the subject short name of the subject option.
            /// </summary>
            public string SubjectShortName
            {
                get
                {
                    return _subjectShortName;
                }
            }

            /// <summary>
            /// Gets or sets whether an elective subject is allocated for the subject
            /// option.
            /// </summary>
            public bool Allocated
            {
                get
                {
                    return _allocated;
                }
                set
                {
                    _allocated = value;
                }
            }

            /// <summary>
            /// Gets or sets ID of the data used to sort after class
            /// </summary>
            public int Index
            {
                get
                {
                    return _index;
                }
                set
                {
                    _index = value;
                }
            }
        }

        /// <summary>
        /// Store ther information of a 2 science elective subject option.
        /// </summary>
        public class SubjectOptionTwoScience
        {
            /// <summary>
            /// student number
            /// </summary>
            private string _studentNumber;
            /// <summary>
            /// priority of the subject option selected by the student
            /// </summary>
            private string _priority;
            /// <summary>
            /// subject short name for the subject option
            /// </summary>
            private string _subjectShortName;
            /// <summary>
            /// subject codes for the subject option
            /// </summary>
            private List<string> _subjects;
            /// <summary>
            /// Whether an elective subject is allocated for this subject option
            /// </summary>
            private bool _allocated;

            /// <summary>
            /// Initialize a new instance of the 2 science subject option with the
            /// provided details.
            /// </summary>
            /// <param name="studentNumber">the student number</param>
            /// <param name="priority"> the potion priority</param>
            /// <param name="subjectShortName">the subject short name</param>
            /// <param name="allocated"> whether an elective subject is allocated for this
            /// subject option</param>
            public SubjectOptionTwoScience(string studentNumber, string priority,
                string subjectShortName, bool allocated)
            {
                _studentNumber = studentNumber;
                _priority = priority;
                _subjectShortName = subjectShortName;
                _allocated = allocated;
                // Subjects starts empty and is filled by the caller after construction.
                _subjects = new();
            }

            /// <summary>
            /// Gets the student number.
            /// </summary>
            public string StudentNumber
            {
                get
                {
                    return _studentNumber;
                }
            }

            /// <summary>
            /// Gets the priority of the 2 science subject option.
            /// </summary>
            public string Priority
            {
                get
                {
                    return _priority;
                }
            }

            /// <summary>
            /// Gets whether an elective subject is allocated for the 2 science subject
            /// option.
            /// </summary>
            public bool Allocated
            {
                get
                {
                    return _allocated;
                }
            }

            /// <summary>
            /// Gets the subject short name of the 2 science subject option.
            /// </summary>
            public string SubjectShortName
            {
                get
                {
                    return _subjectShortName;
                }
            }

            /// <summary>
            /// Gets or sets the subject codes for the 2 science subject
            /// option.
            /// </summary>
            public List<string> Subjects
            {
                get
                {
                    return _subjects;
                }
                set
                {
                    _subjects = value;
                }
            }
        }
    }
}
