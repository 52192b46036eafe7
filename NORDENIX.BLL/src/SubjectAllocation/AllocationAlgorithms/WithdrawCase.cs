/*
 * Records some of a student's allocated classes, each mapped to the choice it came from, so they
 * can be taken away from the student and put back. The constructors gather allocations from no
 * choice, one choice, or two distinct allocated choices of the same student. Commit removes every
 * recorded class from the student and then runs checks. If a check fails, Commit calls Rollback,
 * which re-adds the classes before false is returned. Two cases are equal when they have the same
 * student and the same set of classes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public class WithdrawCase
    {
        readonly Student student;
        /// <summary>
        /// Keyed by class. The stored choice is what Rollback uses to rebuild each allocation.
        /// </summary>
        Dictionary<Class, Choice> classes = new();

        /// <summary>
        /// With only a student the class map stays empty, so Commit removes nothing and only runs
        /// its checks.
        /// </summary>
        public WithdrawCase(Student student)
        {
            this.student = student;
        }
        public WithdrawCase(Student student, Choice choice)
        {
            System.Diagnostics.Trace.Assert(choice.Allocated);
            System.Diagnostics.Trace.Assert(choice.Student == student);
            this.student = student;
            foreach (Allocation allocation in choice.Allocations)
                AddAllocation(allocation);
        }

        public WithdrawCase(Student student, Choice x, Choice y)
        {
            System.Diagnostics.Trace.Assert(x != null && y != null && x != y);
            System.Diagnostics.Trace.Assert(x.Student == y.Student);
            System.Diagnostics.Trace.Assert(x.Allocated && y.Allocated);
            System.Diagnostics.Trace.Assert(x.Student == student);
            System.Diagnostics.Trace.Assert(y.Student == student);
            this.student = student;
            foreach (Allocation allocation in x.Allocations)
                AddAllocation(allocation);
            foreach (Allocation allocation in y.Allocations)
                AddAllocation(allocation);
        }
        private void AddAllocation(Allocation allocation)
        {
            // Allocations with no choice are not recorded, so Rollback never restores them.
            if (allocation.Choice == null)
                return;
            if (allocation.Choice != null && classes.ContainsKey(allocation.Class))
            {
                Choice firstChoice = classes[allocation.Class];
                // The lower priority value wins. If priority 1 is stored and priority 2 arrives, 1
                // is kept. On a tie the later allocation overwrites the earlier one.
                if (firstChoice != null && firstChoice.Priority < allocation.Choice.Priority)
                    return;
            }
            classes[allocation.Class] = allocation.Choice;
        }
        public bool ContainsCompulsoryBlock
        {
            get
            {
                foreach (Class c in classes.Keys)
                {
                    if (c.Block.IsCompulsory)
                        return true;
                }
                return false;
            }
        }
        public int ClassCount
        {
            get { return classes.Count; }
        }
        /// <summary>
        /// Return False if Rollback() is called.
        /// </summary>
        public bool Commit(IEnumerable<Block> requiredBlocks, int priorityValue)
        {
            if (student != null)
            {
                // This check runs before anything is removed, so a compulsory class leaves the
                // student untouched.
                foreach (Class _class in classes.Keys)
                {
                    if (_class.Block.IsCompulsory)
                        return false;
                }

                // All classes are removed first, so every check below sees the student without any
                // of them.
                foreach (KeyValuePair<Class, Choice> pair in classes)
                    student.RemoveAllocation(pair.Key);

                // Each failing check rolls back before returning false, so the removed classes are
                // re-added as new Allocation objects.
                if (!student.ValidAllocation)
                {
                    Rollback();
                    return false;
                }

                if (student.IsAnyBlockAllocated(requiredBlocks))
                {
                    Rollback();
                    return false;
                }

                if (student.IsAllChoiceConflictedWithAllocated(priorityValue))
                {
                    Rollback();
                    return false;
                }
            }
            // A null student skips all work and counts as committed.
            return true;
        }
        public void Rollback()
        {
            if (student != null)
            {
                foreach (KeyValuePair<Class, Choice> pair in classes)
                    student.AddAllocation(new Allocation(student, pair.Key, pair.Value));
                // Restoring the removed classes must bring the student back to a valid allocation.
                System.Diagnostics.Trace.Assert(student.ValidAllocation);
            }
        }
        public static bool operator ==(WithdrawCase x, WithdrawCase y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x is null || y is null)
                return false;
            if (x.student != y.student)
                return false;

            // The stored choices are ignored. Equal counts plus each of x's classes being found in
            // y means the key sets match.
            if (x.classes.Count != y.classes.Count)
                return false;

            foreach (Class _class in x.classes.Keys)
            {
                if (!y.classes.ContainsKey(_class))
                    return false;
            }
            return true;
        }
        public static bool operator !=(WithdrawCase x, WithdrawCase y)
        {
            return !(x == y);
        }
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            // The result is the student text followed by one colon, then ":" before each class,
            // giving "S::A:B" for classes A and B.
            buffer.Append(student.ToString());
            buffer.Append(":");
            foreach (Class c in classes.Keys)
            {
                buffer.Append(":");
                buffer.Append(c.ToString());
            }
            return buffer.ToString();
        }
    }
}
