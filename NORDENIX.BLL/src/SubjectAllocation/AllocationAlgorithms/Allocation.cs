using System;
using System.Diagnostics;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    /// <summary>
    /// Allocation assigns a student to a class of a subject 
    /// </summary>
    public class Allocation
    {
        /// <summary>
        /// A student can be assigned to a class fixedly or be flexible in assignment. On the other word, 
        /// fixed allocation can't be interchanged with other students of the same subject
        /// while unfixed allocatio can be interchanged with other students of the same subject
        /// </summary>
        bool _isFixed;
        /// <summary>
        /// Students cannot be assigned to a class in allocation step.
        /// Therefore, the usage of fixed parmeter of constructors 
        /// can be as following
        ///     new Allocation(student,class, true)     // Permanent fix allocation
        ///     new Allocation(student,class, false)    // Permanent unfix allocation
        /// </summary>
        bool _isPinned;

        /// <summary>
        /// Back-references to the student and class are set once in the constructors and never
        /// changed afterwards.
        /// </summary>
        Student student;
        /// <summary>
        /// A student allocates to a Class
        /// </summary>
        Class cLass;
        Choice choice;

        /// <summary>
        /// Return "isFixed" always when isPinned returns true. It is fixed AT ALL TIME.
        /// </summary>
        public bool isFixed
        {
            // Reads as fixed whenever the allocation is pinned, even if _isFixed is false, so
            // setting isFixed to false cannot unfix a pinned allocation.
            get { return _isFixed || _isPinned; }
            set { _isFixed = value; }
        }

        /// <summary>
        /// Is this allocation permanent or temporary?
        /// For temprary one, the algorithm may change 
        /// </summary>
        public bool isPinned
        {
            get { return _isPinned; }
            set { _isPinned = value; }
        }

        /// <summary>
        /// The SubjectSeqeunce is used by sorting and some algorithm
        /// </summary>
        int _subjectSeq = -1;
        public int SubjectSeq
        {
            get { return _subjectSeq; }
            set { _subjectSeq = value; }
        }
        /// <summary>
        /// Create an allocation
        /// </summary>
        /// <param name="isFix">Is it a fixed allocation?</param>
        public Allocation(Student student, Class cLass, bool isFix)
            : this(student, cLass, (Choice)null, isFix)
        {
        }
        /// <summary>
        /// Create an allocation with subject sequence
        /// </summary>
        /// <param name="isFix">Is it a fixed allocation?</param>
        /// <param name="subSeq">The subject sequence</param>
        public Allocation(Student student, Class cLass, bool isFix, int subSeq)
            : this(student, cLass, (Choice)null, isFix, subSeq)
        {
        }
        /// <summary>
        /// create allocation
        /// </summary>
        /// <param name="isFix">Is it a fixed allocation?</param>
        public Allocation(Student student, Class cLass, Choice choice
                , bool isFix)
        {
            // Asserts that the student is not already in this class. Trace.Assert also runs in
            // release builds and shows a failure dialog or raises an error rather than throwing an
            // exception.
            foreach (Class c in student.AllocatedClasses)
            {
                Trace.Assert(!Object.Equals(c, cLass));
            }
            //-----------------------------------------------------------------
            // Hard Constraint
            Trace.Assert(!cLass.ReachCapacity);
            // One class per block per student, because a student sits in only one class at a time
            // within a block.
            Trace.Assert(!student.IsBlockAllocated(cLass.Block));

            // The fields must be set before the AddAllocation calls, because Class.AddAllocation
            // reads allocation.Class and allocation.Student.
            this.student = student;
            this.cLass = cLass;
            this.choice = choice;

            /// these two methods can results in failure on addAllocation
            this.student.AddAllocation(this);
            // Class.AddAllocation keys by student and silently ignores a second allocation for the
            // same student, so the student side and the class side can disagree if a duplicate
            // gets through.
            this.cLass.AddAllocation(this);
            // The isFix argument sets _isPinned, not _isFixed, so these constructors create pinned
            // allocations, which are fixed at all times.
            this._isPinned = isFix;
        }
        /// <summary>
        /// create allocation with subject sequence
        /// </summary>
        /// <param name="isFix">Is it a fixed allocation?</param>
        /// <param name="subSeq">The subject sequence</param>
        public Allocation(Student student, Class cLass, Choice choice
                , bool isFix, int subSeq)
        {
            foreach (Class c in student.AllocatedClasses)
            {
                Trace.Assert(!Object.Equals(c, cLass));
            }
            //-----------------------------------------------------------------
            // Hard Constraint
            Trace.Assert(!cLass.ReachCapacity);
            Trace.Assert(!student.IsBlockAllocated(cLass.Block));
            
            this.student = student;
            this.cLass = cLass;
            this.choice = choice;
            // SubjectSeq is set before registration, so sorting inside AddAllocation sees the
            // sequence rather than -1.
            this.SubjectSeq = subSeq;

            /// these two methods can results in failure on addAllocation
            this.student.AddAllocation(this);
            this.cLass.AddAllocation(this);
            this._isPinned = isFix;
        }
        /// <summary>
        /// create allocation
        /// </summary>
        public Allocation(Student student, Class cLass, Choice choice)
        {
            // Allocations built by this constructor are neither pinned nor fixed.
            foreach (Class c in student.AllocatedClasses)
            {
                Trace.Assert(!Object.Equals(c, cLass));
            }
            //-----------------------------------------------------------------
            // Hard Constraint
            Trace.Assert(!cLass.ReachCapacity);
            Trace.Assert(!student.IsBlockAllocated(cLass.Block));

            this.student = student;
            this.cLass = cLass;
            this.choice = choice;

            /// these two methods can results in failure on addAllocation
            this.student.AddAllocation(this);
            this.cLass.AddAllocation(this);
        }
        /// <summary>
        /// create allocation with subject sequence
        /// </summary>
        public Allocation(Student student, Class cLass, Choice choice
                , int subjectSeq)
        {
            foreach (Class c in student.AllocatedClasses)
            {
                Trace.Assert(!Object.Equals(c, cLass));
            }
            //-----------------------------------------------------------------
            // Hard Constraint
            Trace.Assert(!cLass.ReachCapacity);
            Trace.Assert(!student.IsBlockAllocated(cLass.Block));

            this.student = student;
            this.cLass = cLass;
            this.choice = choice;
            _subjectSeq = subjectSeq;

            /// these two methods can results in failure on addAllocation
            this.student.AddAllocation(this);
            this.cLass.AddAllocation(this);
        }

        public Student Student
        {
            get { return student; }
        }
        public Class Class
        {
            get { return cLass; }
        }
        public Choice Choice
        {
            get
            {
                // When no choice is stored, the first of the student's choices that contains this
                // class's subject is returned. This result is not cached, so the search runs again
                // on every read.
                if (choice != null)
                {
                    return choice;
                }
                else if (student != null)
                {
                    foreach (Choice c in student.Choices)
                    {
                        // Dereferences Class, so a non-null student implies a non-null class here.
                        if (c.Subjects.Contains(this.Class.Subject))
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
            set
            {
                this.choice = value;
            }

        }
        public override string ToString()
        {
            if (this.Choice == null)
            {
                return "<null>:" + this.Class.ToString();
            }
            else
            {
                return this.Choice.ToString() + ":" + this.Class.ToString();
            }
        }
    }
}
