/*
 * Improves an existing student-to-class allocation through repeated backtracking passes.
 * RunFullBacktracking measures the average satisfaction rate of the allocation-list students and
 * calls RunBacktracking until that average stops changing. It then alternates
 * RunBacktrackingRefined and RunBacktracking until the average has stayed flat for several checks.
 * Each pass walks the students in the order SelectedStudents returns and hands each one to a
 * BacktrackingAlgorithmModel that works on this worker's student, subject and block collections.
 * The private helpers build ordered lists of other students' non-fixed allocated classes relative
 * to a given student, and test block use and choice equality.
 */
using NORDENIX.DAL.Common;
using NORDENIX.DAL.SubjectAllocation;
using NORDENIX.MODEL;
using NORDENIX.MODEL.SubjectAllocation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public partial class AllocationAlgorithmsWorker
    {
        // Begin Struct Definition

        private struct LogArgs
        {
            public NORDENIX.MODEL.SubjectAllocation.AllocationDistributionOption distributionOption;
            /// <summary>
            /// Same stop-callback type that the passes below poll between students: it is called
            /// with no arguments and returns true to stop.
            /// </summary>
            public IsStopping isStopping;
            public AutoResetEvent allocationPauseEvent;
            public int nIteration;
            public NORDENIX.BLL.Common.SystemLogBLL systemLogBLL;
            public bool debugLog;
            public bool fileLog;
            public BackgroundWorker backWorker;
        }

        // End Struct Definition

        private List<(Student student, List<Class> classes)> generateStudentClassByAllocationOrderInOverallRanking(Student curStudent, int dir, bool capByCurStudent = true)
        {
            // load Student?Class?(AllocationOrderNumber, SubjectSeq)
            var ordering = new List<(int order1, int order2, Student student, List<Class> classes)>();
            foreach (Student student in studentCollection.OrderByAllocationOrder)
            {
                // With capByCurStudent, an under-allocated student is taken only when it comes
                // strictly after curStudent in allocation order. Fully allocated students, and
                // every student when the cap is off, are taken unless they are curStudent itself,
                // matched by Number.
                if (capByCurStudent && student.Allocations.Count < student.NumberOfUnit)
                {
                    if (student.AllocationOrder <= curStudent.AllocationOrder)
                    {
                        continue;
                    }
                }
                else if (student.Number == curStudent.Number)
                {
                    continue;
                }

                // Groups the student's non-fixed allocations by SubjectSeq, so each result entry
                // is one student with all of their movable classes for one subject sequence. Fixed
                // allocations never become candidates.
                var studentClassOrder = new Dictionary<int, List<Class>>();
                foreach (Allocation a in student.Allocations)
                {
                    if (a.isFixed)
                        continue;

                    if (!studentClassOrder.ContainsKey(a.SubjectSeq))
                        studentClassOrder[a.SubjectSeq] = new List<Class>();
                    studentClassOrder[a.SubjectSeq].Add(a.Class);
                }
                // A student whose allocations are all fixed contributes nothing.
                if (studentClassOrder.Count == 0)
                    continue;

                // First sort key is -1 for students with at least NumberOfUnit allocations and 0
                // for under-allocated ones, so after the ascending sort fully allocated students
                // come first.
                var underDone = student.Allocations.Count >= student.NumberOfUnit ? -1 : 0;

                foreach (int subjSeq in studentClassOrder.Keys)
                {
                    // SubjectSeq -1 marks an allocation without a sequence. Its key of 9999 puts
                    // it after the sequenced groups in either direction while sequences stay below
                    // 9999. Example with dir = -1 and sequences 1 and 3: keys -1, -3 and 9999 give
                    // the order 3, then 1, then the unsequenced group.
                    if (subjSeq == -1)
                        ordering.Add(new(underDone, 9999, student, studentClassOrder[subjSeq]));
                    else
                        //This 2nd Order is based on SubjectOrder within Student, not the Subject Rank in Overall Ranking
                        ordering.Add(new(underDone, dir * subjSeq, student, studentClassOrder[subjSeq]));
                }
            }


            // Tuples sort by underDone first, then by the second key; only the student and the
            // class list are kept afterwards.
            ordering.Sort();

            var studentClasses = new List<(Student student, List<Class> classes)>();
            foreach (var order in ordering)
            {
                studentClasses.Add(new(order.student, order.classes));
            }
            return studentClasses;
        }

       
        /// <summary>
        /// Collects into classList the non-fixed classes held under subjectSeq by every student
        /// later than curStudent in allocation order. studentMat ends as the last student that
        /// contributed. classList is never cleared, so anything the caller passed in is kept and
        /// counts toward the result. Returns whether classList ends non-empty.
        /// </summary>
        private bool getStudentClassByAllocationOrder(int subjectSeq, Student curStudent, ref Student studentMat, ref List<Class> classList)
        {
            //This one takes into account both AllocationOrder and SubjectSeq
            foreach (Student student in studentCollection.StudentsOrderByAllocationOrder)
            {
                // Students at or before curStudent are skipped. The loop does not stop at the
                // first match, so every later student is scanned.
                if (student.AllocationOrder <= curStudent.AllocationOrder)
                    continue;
                foreach (Allocation a in student.Allocations)
                {
                    if (a.isFixed)
                        continue;
                    if (a.SubjectSeq != subjectSeq)
                        continue;
                    studentMat = student;
                    classList.Add(a.Class);
                }

                //First round was not found
                if (classList.Count == 0)
                {
                    //If it reaches here, the SubjectSeq is not found
                    foreach (Allocation a in student.Allocations)
                    {
                        if (a.isFixed)
                            continue;
                        // This fallback to unsequenced (-1) allocations runs only while classList
                        // is still empty across all students scanned so far, including what the
                        // caller supplied. Once any class is found, later students are searched
                        // only for subjectSeq.
                        if (a.SubjectSeq != -1)
                            continue;
                        studentMat = student;
                        classList.Add(a.Class);
                    }
                }

            }


            if (classList.Count == 0)
                return false;
            return true;
        }



        /// <summary>
        /// Candidates are the other students already allocated to cls, compared by their
        /// SubjectOrder within cls.Subject instead of by overall allocation order.
        /// </summary>
        private List<(Student student, List<Class> classes)> generateStudentClassByAllocationOrderSubjectRanking(Student curStudent, Class cls, int dir, bool capByCurStudent)
        {
            //Using AllocationOrder
            var ordering = new List<(int noOfAllocation, AllocationOrder order, Student student, List<Class> classes)>();
            // ToList copies the class's allocated students before iterating them.
            foreach (Student student in cls.AllocatedStudentsInSubjectOrder.ToList())
            {
                // Same cap rule as the overall-ranking version, but the position compared is the
                // SubjectOrder of each student in cls.Subject.
                if (capByCurStudent && student.Allocations.Count < student.NumberOfUnit)
                {
                    if (cls.Subject.SubjectOrder(student) <= cls.Subject.SubjectOrder(curStudent))
                    {
                        continue;
                    }
                }
                else if (student.Number == curStudent.Number)
                {
                    continue;
                }

                // Unlike the overall-ranking version, every non-fixed allocation of the student
                // goes into a single list, whatever its subject.
                var studentClassOrder = new List<Class>();
                foreach (Allocation a in student.Allocations)
                {
                    if (a.isFixed)
                        continue;
                    studentClassOrder.Add(a.Class);
                }

                if (studentClassOrder.Count == 0)
                    continue;

                // -1 for fully allocated, 0 for under-allocated, so the ascending sort lists fully
                // allocated students first.
                var underDone = student.Allocations.Count >= student.NumberOfUnit ? -1 : 0;
                // The second key is the student's SubjectOrder in cls.Subject, so within each
                // underDone group the sort follows that order.
                ordering.Add(new(underDone, cls.Subject.SubjectOrder(student), student, studentClassOrder));
            }

            ordering.Sort();

            // Reverse flips the whole sorted list on both keys together. With dir = -1,
            // under-allocated students (key 0) come before fully allocated ones (key -1), and
            // SubjectOrder descends within each group.
            if (dir == -1) // For ReverseRun, the underdone student ordering  does not change
                ordering.Reverse();

            var studentClasses = new List<(Student student, List<Class> classes)>();
            foreach (var order in ordering)
            {
                studentClasses.Add(new(order.student, order.classes));
            }
            return studentClasses;
        }



        #region Layer2
        /// <summary>
        /// Blocks are matched by Code, not by reference. The method returns true as soon as any
        /// allocated class of the student sits in that block.
        /// </summary>
        private bool isBlockAssigned(Student student, Block block)
        {
            foreach (Class cls in student.AllocatedClasses)
            {
                if (cls.Block.Code == block.Code)
                    return true;
            }
            return false;
        }

        
        private bool isChoiceEqual(Choice choice1, Choice choice2)
        {
            // Choices match when they have the same Priority, the same subject count, the same
            // student Number, and every subject of choice1 has a Code found in choice2. Subject
            // order does not matter.
            if (choice1.Priority == choice2.Priority && choice1.Subjects.Count == choice2.Subjects.Count && choice1.Student.Number == choice2.Student.Number)
            {
                bool allContains;
                foreach (Subject s1 in choice1.Subjects)
                {
                    allContains = false;
                    foreach (Subject s2 in choice2.Subjects)
                    {
                        if (s1.Code == s2.Code)
                        {
                            allContains = true;
                        }
                    }

                    if (!allContains)
                    {
                        return false;
                    }

                }
            }
            else
            {
                return false;
            }
            return true;
        }

        #endregion
        #region Layer3 overall procedures

        /// <summary>
        /// Everything from here are separated into RunBacktracking and RunBacktrackingRefined
        /// </summary>
        public void RunFullBacktracking(IsStopping isStopping, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, NORDENIX.BLL.Common.SystemLogBLL systemLogBLL, bool debugLog, bool fileLog)
        {
            // Phase 1 repeats RunBacktracking while the average satisfaction rate keeps changing.
            // Phase 2 then alternates the refined and plain passes until the average has been
            // unchanged for five consecutive checks.
            LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Backtracking Algorithm Phase 1 Begins", -1, "", "", -1, -1, "");
            // Starts at 0, so if the first average is also 0, phase 1 ends without running a pass.
            // The last value carries over into phase 2.
            decimal prevAverageStatisfactionRate = 0;
            IsStopping localIsStopping = isStopping;
            // Iteration numbers keep counting across both phases in the log messages.
            int numberOfIteration = 0;
            while (true)
            {
                decimal totalSatRate = 0;
                int stud_no = 0;
                foreach (Student student in this.StudentCollection)
                {
                    // Only students on the allocation list that have a satisfaction rate count.
                    // Others add neither to the total nor to stud_no.
                    if (student.OnAllocationList && student.SatisfactionRate != null)
                    {
                        stud_no++;
                        totalSatRate += (decimal)student.SatisfactionRate;
                    }
                }
                // Example: rates 80, 90 and null give stud_no 2 and an average of 85.
                decimal averageStatisfactionRate = stud_no == 0 ? 0 : totalSatRate / stud_no;

                // No rated students, or a perfect average of 100, ends phase 1 at once.
                if (stud_no == 0 || averageStatisfactionRate == 100)
                    break;

                // This is exact decimal equality, so any change, including a drop, triggers
                // another pass.
                if (prevAverageStatisfactionRate == averageStatisfactionRate)
                    break;
                else
                {
                    LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Iteration " + Convert.ToString(numberOfIteration) + " Begins", numberOfIteration, "", "", -1, -1, "");
                    prevAverageStatisfactionRate = averageStatisfactionRate;
                    // backWorker is passed as null, so the inner pass reports no progress.
                    this.RunBacktracking(isStopping, null, systemLogBLL, debugLog, fileLog);
                    LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Iteration " + Convert.ToString(numberOfIteration) + " Ends", numberOfIteration, "", "", -1, -1, "");
                    numberOfIteration++;
                }
            }

            LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Backtracking Algorithm Phase 1 Ends", -1, "", "", -1, -1, "");
            LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Backtracking Algorithm Phase 2 Begins", -1, "", "", -1, -1, "");
            // Counts consecutive checks with an unchanged average; any change resets it to 0.
            int noOfSameSatisfactions = 0;
            while (true)
            {
                decimal totalSatRate = 0;
                int stud_no = 0;
                foreach (Student student in this.StudentCollection)
                {
                    if (student.OnAllocationList && student.SatisfactionRate != null)
                    {
                        stud_no++;
                        totalSatRate += (decimal)student.SatisfactionRate;
                    }
                }
                decimal averageStatisfactionRate = stud_no == 0 ? 0 : totalSatRate / stud_no;

                // Phase 2 also stops when only one student is rated.
                if (stud_no <= 1 || averageStatisfactionRate == 100)
                    break;

                // Phase 1 normally ends on an equal average, so the first phase-2 check already
                // counts 1. With no further change, rounds run after counts 1 to 4 and the loop
                // breaks on the fifth check, so four rounds run.
                if (prevAverageStatisfactionRate == averageStatisfactionRate)
                {
                    noOfSameSatisfactions++;
                    if (noOfSameSatisfactions == 5)
                        break;
                }
                else
                {
                    noOfSameSatisfactions = 0;
                }
                LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Iteration " + Convert.ToString(numberOfIteration) + " Begins", numberOfIteration, "", "", -1, -1, "");
                prevAverageStatisfactionRate = averageStatisfactionRate;
                // Each round runs the refined pass first, then a plain backtracking pass over the
                // same student order.
                this.RunBacktrackingRefined(isStopping, null, systemLogBLL, debugLog, fileLog);
                //run backtracking again to check other students
                this.RunBacktracking(isStopping, null, systemLogBLL, debugLog, fileLog);
                LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Iteration " + Convert.ToString(numberOfIteration) + " Ends", numberOfIteration, "", "", -1, -1, "");
                numberOfIteration++;
            }
            LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Backtracking Algorithm Phase 2 Ends", -1, "", "", -1, -1, "");
        }


        public void RunBacktracking(IsStopping isStopping, BackgroundWorker backWorker, NORDENIX.BLL.Common.SystemLogBLL systemLogBLL, bool debugLog, bool fileLog)
        {
            //Allocation Algorithm Definitions
            #region Allocation Algorithm Definition
            /*
             * 1. Definition
             * 1.1. The satisfaction rate of a student
             *      is measured by whether he can select as many first priority subject as possible,
             *      whether he can avoid to receive the lowest priority subject.
             * 2. Algorithm
             * 2.1. To calculate satisfaction rate
             *      2.1.1. The formula is depends on UDF (user define formula)
             * 2.2. To increase the total satisfaction rate value, do the following:
             *      2.2.1. Perform optimization starting from the student with lowest satisfaction rate.
             *      2.2.2. Find out the possible class allocation replacement of that student.
             *      2.2.3. Replacement is available only if after its replacement,
             *             his satisfaction rate will be improved.
             */
            #endregion

            int noHitSatisfactionRate = 100;
            // Every student is visited in SelectedStudents order, including students not on the
            // allocation list.
            var studentOrder = SelectedStudents();

            // The model is given the worker's student, subject and block collections before any
            // student is processed.
            var algModel = new BacktrackingAlgorithmModel();
            algModel.StudentCollection = StudentCollection;
            algModel.SubjectCollection = this.SubjectCollection;
            algModel.BlockCollection = this.BlockCollection;

            double nRemaining = 0.0;
            foreach (var tup in studentOrder)
            {
                if (isStopping())
                    return;
                var student = tup.student;
                // Progress is the share of students visited: with 4 students it reports 25, 50, 75
                // and 100.
                nRemaining+=1.0;
                if (backWorker != null)
                    backWorker.ReportProgress((int)(nRemaining * 100 / studentOrder.Count));


                // A student already at a rate of 100 is left as it is.
                if (student.SatisfactionRate == noHitSatisfactionRate)
                    continue;
                //if student already obtain all priority 1,
                //it can select other subject>>
                if (student.Allocations.Count == student.NumberOfUnit)
                {
                    // For a fully allocated student, maxPriority becomes the largest Priority
                    // among the allocated choices. An allocation with no Choice sets it to one
                    // more than the number of subjects and ends the scan.
                    Priority maxPriority = Priority.MinValue;
                    foreach (Allocation a in student.Allocations)
                    {
                        //avoid null exception
                        if (a.Choice == null)
                        {
                            maxPriority = new Priority(this.SubjectCollection.Count() + 1);
                            break;
                        }
                        if (a.Choice != null && a.Choice.Priority > maxPriority)
                            maxPriority = a.Choice.Priority;
                    }

                    // The student goes on only if some choice with Priority no greater than
                    // maxPriority has a subject with at least one class. The check does not
                    // exclude subjects the student already holds.
                    var hasAvailbleClass = false;
                    foreach (Choice ch in student.Choices) {
                        if (ch.Priority > maxPriority)
                            continue;
                        foreach (var subj in ch.Subjects)
                        {
                            if (subj.Classes.Count <= 0)
                                continue;
                            hasAvailbleClass = true;
                            break;
                        }
                        if (hasAvailbleClass)
                        {
                            break;
                        }
                    }

                    // Skips the student when no such class exists. Students with fewer allocations
                    // than NumberOfUnit never reach this check and always go to the model.
                    if (!hasAvailbleClass)
                        continue;
                }

                // isStopping is checked before and after the model call, so a stop request takes
                // effect between students without starting another.
                if (isStopping())
                    return;
                algModel.GenerateBetterAllocation(student);
                if (isStopping())
                    return;

            }
            // when reach here: 1) Some student don't reach the 100% age satisfaction rate
            //                  2) All are update to the best

        }

        public void RunBacktrackingRefined(IsStopping isStopping, BackgroundWorker backWorker, NORDENIX.BLL.Common.SystemLogBLL systemLogBLL, bool debugLog, bool fileLog)
        {

            // Uses the same student order and skip rules as RunBacktracking, except that students
            // already at a rate of 100 are not skipped.
            var studentOrder = SelectedStudents();

            BacktrackingAlgorithmModel algModel = new BacktrackingAlgorithmModel();
            algModel.StudentCollection = StudentCollection;
            algModel.SubjectCollection = this.SubjectCollection;
            algModel.BlockCollection = this.BlockCollection;

            // Records each class's allocated-student count once, before the loop. The same
            // dictionary is handed to every GenerateAnotherAllocation call in this pass.
            Dictionary<Class, int> classAllocatedDict = new Dictionary<Class, int>();
            foreach (Subject subject in this.SubjectCollection.OrderBySubjectSeq)
            {
                foreach (Class cls in subject.Classes)
                {
                    classAllocatedDict[cls] = cls.AllocatedStudents.Count();
                }
            }

            double nRemaining = 0.0;
            foreach (var tup in studentOrder)
            {
                if (isStopping())
                    return;
                var student = tup.student;
                nRemaining += 1.0;
                if (backWorker != null)
                    backWorker.ReportProgress((int)(nRemaining * 100 / studentOrder.Count));


                //if student already obtain all priority 1,
                //it can select other subject>>
                if (student.Allocations.Count == student.NumberOfUnit)
                {
                    Priority maxPriority = Priority.MinValue;
                    foreach (Allocation a in student.Allocations)
                    {
                        //avoid null exception
                        if (a.Choice == null)
                        {
                            maxPriority = new Priority(this.SubjectCollection.Count() + 1);
                            break;
                        }
                        if (a.Choice != null && a.Choice.Priority > maxPriority)
                            maxPriority = a.Choice.Priority;
                    }

                    var hasAvailbleClass = false;
                    foreach (Choice ch in student.Choices)
                    {
                        if (ch.Priority > maxPriority)
                            continue;
                        foreach (var subj in ch.Subjects)
                        {
                            if (subj.Classes.Count <= 0)
                                continue;
                            hasAvailbleClass = true;
                            break;
                        }
                        if (hasAvailbleClass)
                        {
                            break;
                        }
                    }

                    if (!hasAvailbleClass)
                        continue;
                }

                if (isStopping())
                    return;
                // The refined model call receives the class-count dictionary built above; the rest
                // of the loop matches the plain pass.
                algModel.GenerateAnotherAllocation(student, classAllocatedDict);

                if (isStopping())
                    return;

               
            }
            // when reach here: 1) Some student don't reach the 100% age satisfaction rate
            //                  2) All are update to the best

        }

        #endregion

        /// <summary>
        /// Sort based on the priority of ASO or Rank
        /// </summary>
        /// <returns></returns>
        public List<(double key, string number, Student student)> SelectedStudents()
        {
            var result = new List<(double key, string number, Student student)>();
            var hasAllocationOrder = true;
            var hasRanking = true;
            //Take AllocationOrder Only if every student has
            foreach (Student student in studentCollection)
            {
                if (!student.OnAllocationList)
                    continue;
                if (student.HasAllocationOrder == false)
                    hasAllocationOrder = false;
                if (student.Ranking == 0)
                    hasRanking = false;
            }

            // 0 sorts by AllocationOrder, 1 by Ranking, and 2 by student Number.
            var sortingMethod = 2;
            if (hasAllocationOrder)
                sortingMethod = 0;
            else if (hasRanking)
                sortingMethod = 1;
            //Ranking is worse then order, some ranking has no order inside
            //Order is preferable - because the operator set order

            foreach (Student student in studentCollection)
            {
                // Every student is added, whether on the list or not, with a key from the one
                // method chosen above.
                switch (sortingMethod)
                {
                    case 0:
                        // The number field stays empty here, so the sort is driven by the
                        // allocation-order value.
                        result.Add(new(student.AllocationOrder.Value, "", student));
                        break;
                    case 1:
                        result.Add(new(student.Ranking, "", student));
                        break;
                    default:
                        // With every key at 0, the sort falls back to the Number string, compared
                        // as text, so "10" sorts before "9".
                        result.Add(new(0, student.Number, student));
                        break;
                }
            }
            // Sorts ascending, so the lowest AllocationOrder or Ranking comes first.
            result.Sort();
            return result;
        }
    }
}
