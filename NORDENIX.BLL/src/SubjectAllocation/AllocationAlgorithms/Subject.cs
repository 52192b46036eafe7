using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using static NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms.Student;


namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms {
    /// <summary>
    /// To format subject information
    /// </summary>
    public class SubjectCollection : IEnumerable<Subject> {
        /// <summary>
        /// Keyed by subject code, so enumeration is in code order and a duplicate code makes Add
        /// throw.
        /// </summary>
        private SortedList<string, Subject> subjectsInSubjectCode;  // key is subject code

        /// <summary>
        /// Constructor
        /// </summary>
        public SubjectCollection() {
            subjectsInSubjectCode = new SortedList<string, Subject>();
        }

        public void Add(Subject subject) {
            subjectsInSubjectCode.Add(subject.Code, subject);
        }

        public Subject this[string subjectCode] {
            get {
                // Returns null for an unknown code instead of throwing.
                int key = subjectsInSubjectCode.IndexOfKey(subjectCode);
                if (key >= 0) {
                    return subjectsInSubjectCode.Values[key];
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Return elements of subjects in ascending order
        /// </summary>
        /// <returns>Elements of this subject collection in ascending order</returns>
        public IEnumerable<Subject> OrderBySubjectSeq {
            get {
                // Tuples sort by AllocationOrder. Equal orders fall back to comparing Subject,
                // which is by code, so the order is deterministic.
                List<(int seq, Subject subject)> subjects = new List<(int seq, Subject subject)>();
                foreach (Subject subject in subjectsInSubjectCode.Values) {
                    subjects.Add((subject.AllocationOrder, subject));
                }
                subjects.Sort();
                foreach ((int seq, Subject subject) pair in subjects) {
                    yield return pair.subject;
                }
            }
        }

        #region Implementation of IEnumerable

        /// <summary>
        /// Return enumerator of the subject collection
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Subject> GetEnumerator() {
            return subjectsInSubjectCode.Values.GetEnumerator();
        }

        /// <summary>
        /// Return enumerator of the subject collection
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }


        #endregion

        /// <summary>
        /// Create repel index table
        /// </summary>
        public DataTable GetRepelIndexDataTable() {
            // Builds a square table with one row and one int column per subject, in code order.
            // Each cell counts students whose best allocation holds both subjects. The diagonal
            // cells are DBNull.
            DataTable data = new DataTable();
            DataColumn dcCode = data.Columns.Add("Subject", typeof(string));
            dcCode.Caption = "Subject";
            foreach (Subject subject in this) {
                data.Columns.Add(subject.Code, typeof(int)).AllowDBNull = true;
            }
            foreach (Subject subject in this) {
                DataRow row = data.NewRow();
                row[dcCode] = subject.Code;
                foreach (Subject subject2 in this) {
                    if (subject == subject2) {
                        row[subject2.Code] = DBNull.Value;
                    } else {
                        int waitingCount = 0;
                        // Only students with a choice on the row subject are scanned, and a
                        // student is counted when both subjects appear in their best allocation.
                        // The two subjects can therefore give different counts.
                        foreach (Student student in subject.ChoosingStudents) {
                            List<Subject> subjects = student.BestAllocationSubjects;
                            if (subjects.Contains(subject) && subjects.Contains(subject2)) {
                                waitingCount++;
                            }
                        }
                        row[subject2.Code] = waitingCount;
                    }
                }
                data.Rows.Add(row);
            }
            return data;
        }
    }

    /// <summary>
    /// To format subject information
    /// </summary>
    public class Subject : IComparable<Subject> {
        /// <summary>
        /// Subject code
        /// </summary>
        private string code;

        /// <summary>
        /// Subject short name
        /// </summary>
        private string shortName;

        /// <summary>
        /// Subject description
        /// </summary>
        private string description;

        /// <summary>
        /// Subject type (0=compulorily; 1=elective)
        /// </summary>
        private char type;

        /// <summary>
        /// MOI (0=EMI; 1=CMI)
        /// </summary>
        private char moi;

        /// <summary>
        /// Allocation order  in subject sequence (adjseg)
        /// </summary>
        private int allocateOrder;

        /// <summary>
        /// Set only through OnAllocationList; nothing in this class reads it.
        /// </summary>
        private bool onAllocationList;

        /// <summary>
        /// Conflicted subjects, including add subjects
        /// </summary>
        private Dictionary<string, Subject> conflictedSubjects = new Dictionary<string, Subject>();

        /// <summary>
        /// Class collection in subject offering order
        /// </summary>
        /// <remarks>
        /// Key is the StreamOrder combining with class name (SubjectCode + "-" + ClassName)
        /// </remarks>
        private SortedList<StreamingOrder, Class> classes = new SortedList<StreamingOrder, Class>();

        /// <summary>
        /// Class collection by streaming order ![Compulsory, StreamingOrder]
        /// </summary>        
        private SortedList<(int compulsoryValue, StreamingOrder streamingOrder), Class> classesByCompulsory = new SortedList<(int compulsoryValue, StreamingOrder streamingOrder), Class>();

        /// <summary>
        /// Class collection in size descending order
        /// </summary>
        private SortedList<(int capacity, string code), Class> classesBySize = new SortedList<(int capacity, string code), Class>();

        /// <summary>
        /// Student choice collection by student order and choice priority
        /// </summary>
        /// <remarks>
        /// Key is student and value is ordered collection of class. Class order is master_adjseg
        /// </remarks>
        private SortedList<Student, SortedList<Priority, Choice>> choices = new SortedList<Student, SortedList<Priority, Choice>>();


        /// <summary>
        /// Constructor
        /// </summary>
        public Subject() {
            // lastAllocatOrder starts at MinValue and is set back to it by ResetLastAllocatOrder.
            studentsInAllocationOrder = new SortedList<AllocationOrder, (Student student, Choice selectedChoice)>();
            orderByStudents = new Dictionary<Student, AllocationOrder>();
            lastAllocatOrder = NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms.AllocationOrder.MinValue;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">elective subject model</param>
        public Subject(NORDENIX.MODEL.Preparation.ElectiveSubject model) : this() {
            code = model.ElectiveSubjectCode;
            shortName = model.ShortName;
            description = model.Description;
            type = model.TypeAsChar;
            moi = model.MOI;
            allocateOrder = model.Seq;
        }

        /// <summary>
        /// Set up subject allocation order and subject selected by student
        /// </summary>
        /// <param name="orders">Order list</param>
        /// <param name="students">Student collection</param>
        ///
        public void SetUpSubjectAllocationOrder(List<NORDENIX.MODEL.SubjectAllocation.StudentAllocationOrderByOption> orders, StudentCollection students) {
            // An empty order list is filled in place with the students' default allocation order,
            // numbered from 1. The caller's list is changed.
            if (orders.Count == 0) {
                int i = 1;
                foreach (Student student in students.OrderByAllocationOrder) {
                    orders.Add(new NORDENIX.MODEL.SubjectAllocation.StudentAllocationOrderByOption(student.Number, "", i));
                    i++;
                }
            }

            foreach (NORDENIX.MODEL.SubjectAllocation.StudentAllocationOrderByOption order in orders) {
                // Unknown student numbers and students with no selected choice for this subject
                // are skipped. A repeated allocation order or student overwrites the earlier
                // entry.
                if (students.isStudentExisted(order.StudentNumber)) {
                    Choice choice = students[order.StudentNumber].GetSelectedChoice(this);
                    if (choice != null) {
                        AllocationOrder allocationOrder = new AllocationOrder(order.AllocationOrder, order.StudentNumber);
                        Student student = students[order.StudentNumber];
                        studentsInAllocationOrder[allocationOrder] = (student, choice);
                        orderByStudents[student] = allocationOrder;
                    }
                }
            }
        }
        /// <summary>
        /// Compare by subject code ascending
        /// </summary>
        /// <param name="other">object to comapre</param>
        public int CompareTo(Subject other) {
            // Ordering and equality of subjects in sorted collections depend on Code only. A null
            // Code throws here.
            return Code.CompareTo(other.Code);
        }

        /// <summary>
        /// Subject code
        /// </summary>
        public string Code => code;

        /// <summary>
        /// Subject short name
        /// </summary>
        public string ShortName => shortName;

        /// <summary>
        /// Subject description
        /// </summary>
        public string Description => description;

        /// <summary>
        /// Subject type (C = compulorily; E = elective)
        /// </summary>
        public char Type => type;

        /// <summary>
        /// MOI (0=EMI; 1=CMI)
        /// </summary>
        public char MOI => moi;

        /// <summary>
        /// Allocation order  in subject sequence (adjseg)
        /// </summary>
        public int AllocationOrder => allocateOrder;

        /// <summary>
        /// Boolean: true = subject included in allocation list; false = not add in allocation list
        /// </summary>        
        public bool OnAllocationList {
            get { return onAllocationList; }
            set { onAllocationList = value; }
        }

        /// <summary>
        /// Student elective subject choice collection in allocation order
        /// </summary>
        /// <remarks>
        /// Key is Allocation Order (ascending), value is Student (student number)
        /// </remarks>
        private SortedList<AllocationOrder, (Student student, Choice selectedChoice)> studentsInAllocationOrder;

        /// <summary>
        /// Student elective subject choice collection in allocation order
        /// </summary>
        /// <remarks>
        /// Key is Allocation Order (ascending), value is Student ((student number)
        /// </remarks>
        public SortedList<AllocationOrder, (Student student, Choice selectedChoice)> StudentsInAllocationOrder => studentsInAllocationOrder;

        /// <summary>
        /// Hashset container student's allocation order
        /// </summary>
        private Dictionary<Student, AllocationOrder> orderByStudents;

        /// <summary>
        /// Return student's allocation order
        /// </summary>        
        /// <param name="stud">studnet</param>
        /// <returns>Student's allocation order (AllocationOrder.MaxValue if student not exist)</returns>
        public AllocationOrder SubjectOrder(Student stud) => orderByStudents.GetValueOrDefault(stud, new AllocationOrder(int.MaxValue, stud.Number));

        /// <summary>
        /// Last allocation order recorded before next run
        /// </summary>
        /// <remarks>
        /// It is used to reset allocation order in each run
        /// </remarks>
        private AllocationOrder lastAllocatOrder;

        /// <summary>
        /// Last allocation order recorded before next run
        /// </summary>
        /// <remarks>
        /// It is used to reset allocation order in each run
        /// </remarks>
        public AllocationOrder LastAllocatOrder {
            get { return lastAllocatOrder; }
            set { lastAllocatOrder = value; }
        }

        /// <summary>
        /// Reset allocation order in each run
        /// </summary>        
        public void ResetLastAllocatOrder() {
            lastAllocatOrder = NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms.AllocationOrder.MinValue;
        }

        /// <summary>
        /// Returns sum of the capacity of classes of this subject
        /// </summary>
        public int TotalCapacity {
            get {
                // A subject with no classes has a total capacity of 0, so it counts as full in
                // every seat check.
                int cnt = 0;
                foreach (Class cLass in Classes) {
                    cnt += cLass.Capacity;
                }
                return cnt;
            }
        }

        /// <summary>
        /// Returns total number of request (number of student whose preference contains this subject)
        /// </summary>
        public int NumberOfRequest {
            get {
                int requestCount = 0;
                foreach (Student student in ChoosingStudents) {
                    // Counts only students whose best allocation includes this subject, not every
                    // student who chose it.
                    if (student.BestAllocationSubjects.Contains(this)) {
                        requestCount++;
                    }
                }
                return requestCount;
            }
        }

        /// <summary>
        /// Returns the total number of request(i.e. student put the subject as his option) of the subject of specified priority
        /// </summary>
        public int GetNumberOfPreference(int priorityValue) {
            int cnt = 0;
            foreach (Student student in ChoosingStudents) {
                // Only the first choice in sub-priority order is examined. It counts if it holds
                // this subject; the loop breaks either way.
                foreach (Choice choice in student.GetChoicesOrderBySubPriority(priorityValue)) {
                    if (!choice.Subjects.Contains(this)) {
                        break;
                    } else {
                        cnt++;
                        break;
                    }
                }
            }
            return cnt;
        }
        /// <summary>
        /// Add conflicted subject (including add subject)
        /// </summary>
        /// <param name="subject">conflicted subject</param>
        public void AddConflictedSubject(Subject subject) {
            // The relation is made symmetric by a recursive call on the other subject. The
            // ContainsKey guard stops the recursion after one step.
            if (!conflictedSubjects.ContainsKey(subject.Code)) {
                conflictedSubjects.Add(subject.Code, subject);
                subject.AddConflictedSubject(this);
            }
        }

        /// <summary>
        /// Determine whether this subject conflited with specified subject
        /// </summary>
        /// <param name="subject">checking subject</param>
        /// True: the subejct is conflicted with another subject; False: otherwise
        public bool IsConflictedWith(Subject subject) {
            // A subject always conflicts with itself, so the same subject cannot be chosen twice.
            if (subject == this) {
                return true;
            }
            return conflictedSubjects.ContainsKey(subject.Code);
        }

        /// <summary>
        /// Determine whether this subject conflited with another subject in the specified subject collection 
        /// </summary>
        /// <param name="subjects">Subject collection</param>
        /// True: the subejct is conflicted with another subject in the specified subject collection; False: otherwise
        public bool IsAnyConflictedWith(IEnumerable<Subject> subjects) {
            foreach (Subject subject in subjects) {
                if (subject == this) {
                    return true;
                }
                if (conflictedSubjects.ContainsKey(subject.Code)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get class of this subject with seat available
        /// </summary>
        /// <returns></returns>
        public List<Class> GetClassWithSeatAvailable() {
            List<Class> classList = new List<Class>();
            foreach (Class cLass in Classes) {
                if (!cLass.ReachCapacity) {
                    classList.Add(cLass);
                }
            }
            return classList;
        }

        /// <summary>
        /// Return classes of this subject
        /// </summary>
        public ICollection<Class> Classes => classes.Values;

        /// <summary>
        /// Return classes of this subject
        /// </summary>
        public ICollection<Class> ClassesByOrder(bool compulsoryFirst) => compulsoryFirst ? classesByCompulsory.Values : Classes;

        /// <summary>
        /// Return class of this subject in size descending order
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Class> ClassesOrderBySize => classesBySize.Values;

        /// <summary>
        /// Return the class by class code. Otherwise, return null.
        /// </summary>
        /// <param name="classCode">Class code</param>
        /// <returns></returns>        
        public Class GetClass(string classCode) {
            foreach (Class cc in Classes) {
                if (cc.Code == classCode) {
                    return cc;
                }
            }
            return null;
        }

        /// <summary>
        /// Return the class by time block. Otherwise, return null.
        /// </summary>
        /// <param name="block">Time block</param>
        /// <returns>Class with the same time block; Null if no class found</returns>
        public Class GetClassByTimeBlock(Block block) {
            foreach (Class aClass in Classes) {
                if (aClass.Block == block) {
                    return aClass;
                }
            }
            return null;
        }

        /// <summary>
        /// Return class of this subject in streaming order ascending
        /// </summary>
        public IEnumerable<Class> ClassesOrderByStreamingOrder => classes.Values;

        /// <summary>
        /// Return latest class with max streaming order. Otherwise, return null.
        /// </summary>
        public Class LastClassInStreamingOrder => classes.Count > 0 ? classes.Values[classes.Count - 1] : null;

        /// <summary>
        /// Add class to this subject
        /// </summary>
        /// <param name="cLass">class to add</param>
        /// <remarks>ignore the class already added</remarks>
        public void AddClass(Class cLass) {
            Trace.Assert(cLass.Subject == this);

            // A class with a null block is ranked as non-compulsory.
            int compulsoryValue = cLass.Block != null && cLass.Block.IsCompulsory ? 0 : 1;

            // Each index is guarded separately, so a re-added class is ignored. Two classes can
            // clash on one key but not on another, which leaves the three indexes out of step.
            if (!classes.ContainsKey(cLass.StreamingOrder)) {
                classes.Add(cLass.StreamingOrder, cLass);
            }

            if (!classesByCompulsory.ContainsKey((compulsoryValue, cLass.StreamingOrder))) {
                classesByCompulsory.Add((compulsoryValue, cLass.StreamingOrder), cLass);
            }

            if (!classesBySize.ContainsKey((-1 * cLass.Capacity, cLass.Code))) {
                classesBySize.Add((-1 * cLass.Capacity, cLass.Code), cLass);
            }
        }

        /// <summary>
        /// Remove classes of this subject by the specified condition
        /// </summary>
        /// <param name="predicate">condition</param>
        public void RemoveClasses(Predicate<Class> predicate) {
            // Each index is scanned backwards so that RemoveAt does not shift the entries still to
            // be checked.
            for (int i = classes.Count - 1; i >= 0; i--) {
                if (predicate.Invoke(classes.Values[i])) {
                    classes.RemoveAt(i);
                }
            }
            for (int i = classesBySize.Count - 1; i >= 0; i--) {
                if (predicate.Invoke(classesBySize.Values[i])) {
                    classesBySize.RemoveAt(i);
                }
            }
            for (int i = classesByCompulsory.Count - 1; i >= 0; i--) {
                if (predicate.Invoke(classesByCompulsory.Values[i])) {
                    classesByCompulsory.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Return choice of this subject
        /// </summary>
        public IEnumerable<Choice> Choices {
            get {
                foreach (var choice in choices.Values) {
                    foreach (var item in choice.Values) {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Return choice collection of this subject orderby student number and priority
        /// </summary>
        public IEnumerable<Choice> ChoicesOrderByStudentNumberAndPriority {
            get {
                foreach (SortedList<Priority, Choice> choice in choices.Values) {
                    foreach (Choice item in choice.Values) {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Return choosing students
        /// </summary>
        public ICollection<Student> ChoosingStudents => choices.Keys;

        /// <summary>
        /// Return choice collection of this subject orderby student number
        /// </summary>
        public IEnumerable<Student> ChoosingStudentsOrderByStudentNumber => choices.Keys;

        /// <summary>
        /// Return the choice of the student
        /// </summary>
        /// <param name="student">Student</param>
        /// <returns>Student's selected choices of this subejct (no order)</returns>
        public IEnumerable<Choice> GetChoices(Student student) {
            // Throws KeyNotFoundException when the student made no choice on this subject.
            foreach (Choice choice in choices[student].Values) {
                yield return choice;
            }
        }

        /// <summary>
        /// Return the choice of the student by priority value ascending
        /// </summary>
        /// <param name="student">Student</param>
        /// <returns>Student's selected choices of this subejct in priority ascending order</returns>
        public IEnumerable<Choice> GetChoicesOrderByPriority(Student student) {
            foreach (Choice choice in choices[student].Values) {
                yield return choice;
            }
        }

        /// <summary>
        /// Return the priority values of the student
        /// </summary>
        /// <param name="student">Student</param>
        /// <returns>Student's selected choices' priorities of this subejct without duplicate in ascending order</returns>
        public IEnumerable<int> GetPriorityValuesOrderByPriority(Student student) {
            int? priority = null;
            foreach (Choice choice in GetChoicesOrderByPriority(student)) {
                // Relies on the SortedList order by priority, so equal priority values are next to
                // each other and each value is yielded once.
                if (priority != choice.Priority.Value) {
                    priority = choice.Priority.Value;
                    yield return choice.Priority.Value;
                }
            }
        }

        /// <summary>
        /// Add student choice to what subject
        /// </summary>
        /// <param name="choice">choice to student</param>
        /// <remarks>ignore the choice already added</remarks>
        public void AddChoice(Choice choice) {
            Trace.Assert(choice.Subjects.Contains(this));

            SortedList<Priority, Choice> studentChoiceList = null;
            if (!choices.TryGetValue(choice.Student, out studentChoiceList)) {
                studentChoiceList = new SortedList<Priority, Choice>();
                choices.Add(choice.Student, studentChoiceList);
            }
            // Only one choice per student and priority is kept. A later choice with the same
            // Priority key is dropped.
            if (!studentChoiceList.ContainsKey(choice.Priority)) {
                studentChoiceList.Add(choice.Priority, choice);
            }
        }

        /// <summary>
        /// Determine whether any student earmarked this subject
        /// </summary>
        public bool IsEarmarked(Student student) {
            foreach (Choice choice in GetChoices(student)) {
                if (choice.Earmarked) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Return number of student processed in the subject
        /// </summary>
        public int SeatedStudentCount {
            get {
                int cnt = 0;
                foreach (Student student in ChoosingStudents) {
                    foreach (Choice choice in GetChoices(student)) {
                        // A student counts once, as soon as any of their choices on this subject
                        // is earmarked or fully allocated. An earmark therefore holds a seat
                        // before allocation.
                        if (choice.Earmarked || choice.Allocated) {
                            cnt++;
                            break;
                        }
                    }
                }
                return cnt;
            }
        }

        /// <summary>
        /// Convert to human readable strong
        /// </summary>
        /// <returns>human readable strong</returns>
        public override string ToString() {
            return Code;
        }
    }
}
