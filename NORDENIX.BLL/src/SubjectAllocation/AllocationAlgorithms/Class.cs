/*
 * Models one class of a subject placed in a block, with a capacity and the student allocations
 * made to it. Each constructor gives the class a streaming order one step after the subject's
 * current last class, or the minimum when there is none. Allocation constructors check
 * ReachCapacity and then call AddAllocation. RemoveAllocation drops matching entries and has each
 * student flush its record for the subject. FlushUnusedAllocation drops this class's entry only
 * once the student holds no allocation for the subject.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public class Class : IComparable<Class>
    {
        /// <summary>
        /// When true, ReachCapacity reports false whatever the number of allocations.
        /// </summary>
        bool ignoreCapacityConstraint;
        string code;
        int capacity;
        Block block;
        Subject subject;
        /// <summary>
        /// Keyed by student, so entries are ordered by Student's default comparer and a student
        /// appears at most once.
        /// </summary>
        SortedList<Student, Allocation> allocations = new SortedList<Student, Allocation>();
        StreamingOrder streamingOrder;

        public Class(string code, int capacity, Block block, Subject subject)
        {
            this.code = code;
            this.capacity = capacity;
            this.block = block;
            this.subject = subject;

            // Reads this.Subject, so the subject field must already be set above.
            Class lastCLass = this.Subject.LastClassInStreamingOrder;
            if (lastCLass == null)
            {
                this.streamingOrder = StreamingOrder.MinValue;
            }
            else
            {
                this.streamingOrder = lastCLass.StreamingOrder.GetNext();
            }
        }

        public Class(string code, int capacity, Subject subject)
        {
            this.code = code;
            this.capacity = capacity;
            // Classes made without a block have a null Block, so
            // IsOtherClassAvailableInOtherBlock throws a NullReferenceException for them.
            this.block = null;
            this.subject = subject;

            Class lastCLass = this.Subject.LastClassInStreamingOrder;
            if (lastCLass == null)
            {
                this.streamingOrder = StreamingOrder.MinValue;
            }
            else
            {
                this.streamingOrder = lastCLass.StreamingOrder.GetNext();
            }
        }

        public int CompareTo(Class other)
        {
            // Classes order by their Code text, e.g. SCE4-1 before SCE4-2.
            return ((IComparable)this.Code).CompareTo(other.Code);
        }

        public bool IgnoreCapacityConstraint
        {
            get { return ignoreCapacityConstraint; }
            set { ignoreCapacityConstraint = value; }
        }

        /// <summary>
        /// e.g., SCE4-1
        /// Hard Constraint
        ///     Same Subject, different block
        /// </summary>
        public string Code
        {
            get
            {
                return this.code;
            }
        }
        /// <summary>
        /// Hard Constraint
        /// </summary>
        public int Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }
        /// <summary>
        /// block of the class
        /// </summary>
        public Block Block
        {
            get
            {
                return this.block;
            }
        }

        /// <summary>
        /// Subject of the class
        /// </summary>
        public Subject Subject
        {
            get
            {
                return this.subject;
            }
        }
        /// <summary>
        /// streaming order of the class
        /// </summary>
        public StreamingOrder StreamingOrder
        {
            get { return streamingOrder; }
        }
        /// <summary>
        /// The number of allocations to be allocated in this class.
        /// </summary>
        public int DividedNumberOfRequest
        {
            get
            {
                // Passes the subject's class count, its request count and this class's order
                // value; the split itself is worked out by StreamingOrder.
                return StreamingOrder.GetDividedNumRequest(
                    this.Subject.Classes.Count,
                    this.Subject.NumberOfRequest,
                    this.StreamingOrder.Value);
            }
        }
        /// <summary>
        /// is the division of number of request to this class is total allocated?
        /// </summary>
        public bool ReachDividedNumberOfRequest
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Is the other class avaliable in other block?
        /// </summary>
        public bool IsOtherClassAvailableInOtherBlock()
        {
            foreach (Class otherClass in this.Subject.Classes)
            {
                // A candidate must be a different class, not at capacity, and in a block with
                // another code. E.g. with A full in block X, B open in X and C open in Y, asking
                // from A skips B and returns true at C.
                if (!this.Equals(otherClass)
                    && !otherClass.ReachCapacity
                    && !otherClass.block.Code.Equals(this.block.Code)
                    )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// get the allocation by student
        /// </summary>
        public Allocation GetAllocation(Student student)
        {
            // IndexOfKey is negative for an absent key, so a missing student gives null instead of
            // the indexer's KeyNotFoundException.
            return (allocations.IndexOfKey(student) < 0) ? null : allocations[student];
        }
        /// <summary>
        /// The allocations
        /// </summary>
        public ICollection<Allocation> Allocations
        {
            get
            {
                return this.allocations.Values;
            }
        }
        /// <summary>
        /// Sorted by StudentId
        /// </summary>
        public IEnumerable<Student> AllocatedStudents
        {
            get
            {
                foreach (Allocation a in this.Allocations)
                {
                    yield return a.Student;
                }
            }
        }

        /// <summary>
        /// Sorted by SubjectOrder
        /// </summary>
        public IEnumerable<Student> AllocatedStudentsInSubjectOrder
        {
            get
            {
                // Order follows the subject's StudentsInAllocationOrder list, keeping only
                // students for whom IsClassAllocated(this) holds.
                foreach (System.ValueTuple<Student, Choice> c in subject.StudentsInAllocationOrder.Values)
                {
                    if (c.Item1.IsClassAllocated(this))
                    {
                        yield return c.Item1;
                    }
                }
            }
        }
        public void AddAllocation(Allocation allocation)
        {
            // The allocation must point to this class, and its student must not already be listed
            // here.
            Trace.Assert(object.Equals(allocation.Class, this));
            foreach (Student s in AllocatedStudents)
            {
                Trace.Assert(!object.Equals(allocation.Student, s));
            }
            // SortedList.Add throws on a duplicate key, so this check keeps a second allocation
            // for the same student from throwing; the first one stays.
            if (!allocations.ContainsKey(allocation.Student))
            {
                allocations.Add(allocation.Student, allocation);
            }

        }
        public void FlushUnusedAllocation(Student sutdent)
        {
            Allocation alo = GetAllocation(sutdent);
            if (alo != null)
            {
                // A student still holding an allocation for this subject keeps this entry.
                if (alo.Student.GetAllocation(this.Subject) == null)
                {
                    allocations.Remove(sutdent);
                }
            }
        }
        /// <summary>
        /// Remove the allocations
        /// </summary>
        public void RemoveAllocation(Predicate<Allocation> predicate)
        {
            // Walks from the end so RemoveAt(i) shifts only entries already visited.
            for (int i = allocations.Count - 1; i >= 0; i--)
            {
                Allocation alo = allocations.Values[i];
                if (predicate(alo))
                {
                    allocations.RemoveAt(i);
                    // Runs after removal, letting the student clear its own record for the
                    // subject.
                    alo.Student.FlushUnusedAllocation(this.Subject);
                }
            }
        }
        /// <summary>
        /// Hard Constraint
        /// </summary>
        public bool ReachCapacity
        {
            get
            {
                // E.g. capacity 25 with 25 allocations gives true and 24 gives false; a capacity
                // of 0 is reached at once unless the constraint is ignored.
                return !ignoreCapacityConstraint
                           && Allocations.Count >= this.Capacity;
            }
        }
        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }
        public override string ToString()
        {
            // A class without a block prints the subject followed by an empty block part.
            return this.Subject.ToString() + " : " + (this.Block == null ? "" : this.Block.ToString());
        }
    }
}
