/*
 * Represents one candidate move of a student from one set of classes to another, applied with
 * Commit and undone with Rollback, both through the student's SwapClasses. The static helpers
 * build the inputs: GetAllocatedClassSets lists ordered groups of one to three classes the student
 * now holds, and GetOtherPossibleClassSet lists same-subject replacements for such a group that
 * are not full and avoid block clashes. The student's compulsory-block state is recorded when the
 * case is built, before any Commit.
 */
namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    using System.Collections.Generic;
    using System.Text;

    public class FineTuningCase
    {
        #region Fields

        private ClassSet swapFrom;

        private ClassSet swapTo;

        private Student student;

        private bool compulsoryBlockAllocatedBefore;

        #endregion Fields

        #region Constructors

        public FineTuningCase(Student student, ClassSet swapFrom, ClassSet swapTo)
        {
            this.Student = student;
            // Read here, before Commit can change the student's classes, so the property keeps the
            // pre-swap state.
            this.compulsoryBlockAllocatedBefore = this.Student.CompulsoryBlockAllocated;
            this.swapFrom = swapFrom;
            this.swapTo = swapTo;
        }

        #endregion Constructors

        #region Properties

        public Student Student
        {
            get { return this.student; }
            protected set { this.student = value; }
        }

        public bool CompulsoryBlockAllocatedBefore
        {
            get { return this.compulsoryBlockAllocatedBefore; }
        }

        #endregion Properties

        #region Methods

        public static IEnumerable<ClassSet> GetAllocatedClassSets(Student student)
        {
            // A student with no dynamically allocated classes gets no sets.
            if (student.DynamicAllocatedClassesCount == 0)
            {
                yield break;//2017年修改
            }

            int firstO;
            int secondO;
            int thirdO;
            // Copied into a list so the loops can index it and run over a snapshot taken when
            // enumeration starts.
            List<Class> allocatedClasses = new List<Class>(student.DynamicAllocatedClasses);// if last approve student is the same as fine tuning student?

          
            #region O n + O n^2 + O n^3
            {
                // O(n)
                for (firstO = 0; firstO < allocatedClasses.Count; firstO++)
                {
                    yield return new ClassSet(allocatedClasses[firstO]);
                }

                // O(n^2)
                for (firstO = 0; firstO < allocatedClasses.Count; firstO++)
                {
                    // Pairs are ordered, so (A, B) and (B, A) are both produced; three classes
                    // give 6 pairs.
                    for (secondO = 0; secondO < allocatedClasses.Count; secondO++)
                    {
                        if (firstO != secondO)
                        {
                            yield return new ClassSet(allocatedClasses[firstO], allocatedClasses[secondO]);
                        }
                    }
                }

                // O(n^3) max 3 combination
                for (firstO = 0; firstO < allocatedClasses.Count; firstO++)
                {
                    for (secondO = 0; secondO < allocatedClasses.Count; secondO++)
                    {
                        if (firstO != secondO)
                        {
                            // Triples use three distinct indices in every order; with 3 classes
                            // that is 6 triples, so 3 + 6 + 6 = 15 sets in all. Groups stop at
                            // three classes.
                            for (thirdO = 0; thirdO < allocatedClasses.Count; thirdO++)
                            {
                                if (firstO != thirdO && secondO != thirdO)
                                {
                                    yield return new ClassSet(allocatedClasses[firstO], allocatedClasses[secondO], allocatedClasses[thirdO]);
                                }
                            }
                        }
                    }
                }
            }
            #endregion Supported 3 subject only?
        }

        /// <summary>
        /// Need to remove the review student allocated class
        /// To get the class sets which can be swap in any allocated class
        /// In allocated class, it is with limit subject color.
        /// </summary>
        /// <param name="student"></param>
        /// <param name="classSet"></param>
        /// <returns></returns>
        public static IEnumerable<ClassSet> GetOtherPossibleClassSet(Student student, ClassSet classSet)
        {
            // With no first class there is nothing to replace, and a single default(ClassSet) is
            // yielded.
            if (classSet.X == null)
            {
                yield return default(ClassSet);
                yield break;
            }
            foreach (Class xClass in classSet.X.Subject.Classes)
            {
                // Skips the class already held and any that has reached capacity; e.g. classes A
                // (held), B and C (full) of X's subject leave only B.
                if (xClass == classSet.X || xClass.ReachCapacity == true)
                    continue;// will be not to procees if xClass.OccupiedSeat > xClass.Capacity return true;
                if (classSet.Y == null)
                {
                    yield return new ClassSet(xClass);
                    continue;
                }
                foreach (Class yClass in classSet.Y.Subject.Classes)
                {
                    // A replacement for Y must also not share a block with the chosen X
                    // replacement, keeping the new classes in separate blocks.
                    if (yClass == classSet.Y || yClass.ReachCapacity == true || yClass.Block == xClass.Block)
                        continue;
                    if (classSet.Z == null)
                    {
                        yield return new ClassSet(xClass, yClass);
                        continue;
                    }
                    foreach (Class zClass in classSet.Z.Subject.Classes)
                    {
                        // The Z replacement must avoid the blocks of both the X and Y
                        // replacements.
                        if (zClass == classSet.Z || zClass.ReachCapacity == true || zClass.Block == yClass.Block || zClass.Block == xClass.Block)
                            continue;
                        if (xClass == classSet.X && yClass == classSet.Y && zClass == classSet.Z)
                            continue;
                        yield return new ClassSet(xClass, yClass, zClass);
                    }
                }
            }

        }

        /// <summary>
        /// Swaps the student's classes from the original class set to the new one.
        /// </summary>
        public void Commit()
        {
            this.Student.SwapClasses(swapFrom.Values, swapTo.Values);
        }

        /// <summary>
        /// Swaps the student's classes back from the new class set to the original one.
        /// </summary>
        public void Rollback()
        {
            // Passes the same two sets as Commit, in reverse order.
            this.Student.SwapClasses(swapTo.Values, swapFrom.Values);
        }

        public override string ToString()
        {
            // Builds "student::x1->x2:y1->y2:z1->z2"; a slot is written only when both sets have
            // it, so a one-class swap reads like "S::A->B::".
            StringBuilder builder = new StringBuilder();
            builder.Append(this.Student.ToString());
            builder.Append("::");
            if (this.swapFrom.X != null && this.swapTo.X != null)
            {
                builder.Append(this.swapFrom.X.ToString());
                builder.Append("->");
                builder.Append(this.swapTo.X.ToString());
            }
            builder.Append(":");
            if (this.swapFrom.Y != null && this.swapTo.Y != null)
            {
                builder.Append(this.swapFrom.Y.ToString());
                builder.Append("->");
                builder.Append(this.swapTo.Y.ToString());
            }
            builder.Append(":");
            if (this.swapFrom.Z != null && this.swapTo.Z != null)
            {
                builder.Append(this.swapFrom.Z.ToString());
                builder.Append("->");
                builder.Append(this.swapTo.Z.ToString());
            }
            return builder.ToString();
        }

        #endregion Methods
    }
}
