namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections;
    using System;
    using System.Runtime.CompilerServices;
    using NORDENIX.BLL.Main;
    using NORDENIX.MODEL.Preparation;

    /// <summary>
    /// Summary description for StudentCollection
    /// Note: Order of student at particular allocation order must be consistent in every 
    /// enumeration of studentsInAllocationOrder (At least while enumeration) because
    /// the algorithm assume they are the same. Otherwise the enumeration will be messed up.
    /// </summary>
    public class StudentCollection : IEnumerable<Student>
    {
        #region Fields

        /// <summary>
        /// Order by Student Number
        /// </summary>
        private SortedList<string, Student> studentListOrderByNumber;

        /// <summary>
        /// Order by Allocation order
        /// </summary>
        private SortedList<AllocationOrder, Student> studentsInAllocationOrder;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Construct a list of students
        /// </summary>
        public StudentCollection(IEnumerable<StudentParticular> models, ApplicationSettingBLL.AllocationMethodType allocationMethod)
        {
            studentListOrderByNumber = new SortedList<string, Student>();
            studentsInAllocationOrder = new SortedList<AllocationOrder, Student>();

            // Under overall-ranking allocation, students with no positive order are placed one after the
            // highest given order. Otherwise they all share order 1. For example, orders 3, 7,
            // null and 0 give 3, 7, 8, 8.
            int maxOrder = 0;//2017年修改
            if(allocationMethod == ApplicationSettingBLL.AllocationMethodType.ByOverallRanking)//2017年修改
            {
                foreach (StudentParticular model in models)
                {
                    if (model.AllocationOrder.HasValue)
                    {
                        if (model.AllocationOrder.Value > 0)
                            maxOrder = Math.Max(maxOrder, model.AllocationOrder.Value);//2017年修改
                    }
                }
            }
            maxOrder++;//2017年修改


            // models is enumerated twice, so it must give the same items both times.
            foreach (StudentParticular model in models)
            {// Thins model should be the iterator from datatable
                Student student = null;

                if(model.AllocationOrder.HasValue)//2017年修改
                {
                    if (model.AllocationOrder.Value > 0)
                    {
                        student = new Student(model, model.AllocationOrder.Value);
                    }
                    else
                        student = new Student(model, maxOrder);
                }
                else
                    student = new Student(model, maxOrder);

                    
                // Duplicate student numbers, or a duplicate (order, number) pair, throw here and
                // abort construction.
                studentListOrderByNumber.Add(student.Number, student);
                studentsInAllocationOrder.Add(student.AllocationOrder, student);
                
            }

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Get all the studens that ordered by allocation order enumerably.
        /// Note: Order of student at particular allocation order must be consistent in every 
        /// enumeration of studentsInAllocationOrder (At least while enumeration) because
        /// the algorithm assume they are the same. Otherwise the enumeration will be messed up.
        /// </summary>
        public IEnumerable<Student> OrderByAllocationOrder
        {
            get { return studentsInAllocationOrder.Values;}
        }

        /// <summary>
        /// Indexes Values from the end instead of reversing, so there is no extra copy.
        /// </summary>
        public IEnumerable<Student> OrderByReverseAllocationOrder
        {
            get
            {
                for (int i = studentsInAllocationOrder.Values.Count - 1; i >= 0; i--)
                    yield return studentsInAllocationOrder.Values[i];
            }
        }

        public int Count 
        {
            get { return studentsInAllocationOrder.Count; }
        }


        // In the worst case of plus all subjects to the student:
        // The SeqNo will be equals to Count of student * (numberofMaxUnitAllow + 1)
        // so the DS can plus it from 1
        public int GetMaxSeqNo
        { 
            get
            {
                int maxSeqNo = 0;
                // Enumerates in student-number order through GetEnumerator.
                foreach (var student in this)
                {
                    foreach (Allocation allocation in student.Allocations)
                    {
                        if (allocation.SubjectSeq > maxSeqNo)
                            maxSeqNo = allocation.SubjectSeq;
                    }
                }
                return maxSeqNo;
            }
        }

        public int GetTotalAllocSubject
        {
            get
            {
                int total = 0;
                foreach (Student student in this)
                {
                    if (student.OnAllocationList)
                        total += student.NumberOfUnit;
                }
                return total;
            }
        }

        public Student this[string studentNumber]
        {
            get { return this.studentListOrderByNumber[studentNumber]; }
        }

        public Student this[AllocationOrder allocationOrder]
        {
            get { return this.studentsInAllocationOrder[allocationOrder]; }
        }

        /// <summary>
        /// Get all the studens enumerably.
        /// </summary>
        public IEnumerable<Student> StudentsOrderByNumber
        {
            get { return studentListOrderByNumber.Values; }
        }

        /// <summary>
        /// Get all the studens enumerably.
        /// </summary>
        public IEnumerable<Student> StudentsOrderByAllocationOrder
        {
            get { return studentsInAllocationOrder.Values; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Default enumeration is by student number, not allocation order.
        /// </summary>
        public IEnumerator<Student> GetEnumerator()
        {
            return studentListOrderByNumber.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<Subject> ChosenSubjects
        {
            get
            {
                // Keyed by code so each subject appears once, sorted by code. The assert expects
                // the same code always maps to the same instance.
                SortedDictionary<string, Subject> subjects = new SortedDictionary<string, Subject>();//2017年修改

                foreach (Student student in this)
                {
                    foreach(Choice choice in student.Choices)
                    {
                        foreach (Subject subject in choice.Subjects)
                        {

                            Debug.Assert (subjects.ContainsKey(subject.Code) == false || subject == subjects[subject.Code]);
                            subjects[subject.Code] = subject;
                        }

                    }
                }

                return subjects.Values;
            }
        }

        public IEnumerable<FineTuningCase> GetFineTuningCases(Student fineTuningStudent)
        {
            // Later-allocated students are visited first. Only the given fine-tuning student is
            // flagged true.
            foreach (Student student in this.OrderByReverseAllocationOrder)
            {
                foreach (FineTuningCase fine in student.GetFineTuningCases(student == fineTuningStudent))
                {
                    yield return fine;
                }
            }
        }

        public int GetMaxPrioiryValue()
        {
            // On an empty collection, or when no student has choices, the result stays at
            // int.MinValue in the max case and int.MaxValue in the min case.
            Trace.Assert(Count != 0);
            int t_max = int.MinValue;

            foreach (Student student in this)
            {
                foreach (Choice choice in student.Choices)
                {
                    t_max = Math.Max(t_max, choice.Priority.Value);
                }
            }
            return t_max;

        }

        public int GetMinPrioiryValue()
        {
            Trace.Assert(Count != 0);
            int t_min = int.MaxValue;

            foreach (Student student in this)
            {
                foreach (Choice choice in student.Choices)
                {
                    t_min = Math.Min(t_min, choice.Priority.Value);
                }
            }
            return t_min;

        }

        //The 2023 new requirement about approval list
        //To check wether the student number is already in the student list
        public bool isStudentExisted(string studentNumber)
        {
            return this.studentListOrderByNumber.ContainsKey(studentNumber);
        }

        #endregion Methods
    }
}
