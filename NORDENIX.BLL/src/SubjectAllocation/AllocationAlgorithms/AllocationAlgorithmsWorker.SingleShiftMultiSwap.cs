/*
 * Tries fine-tuning moves, only under the Equalized distribution option, that place a student into
 * a class of the current choice by reshuffling the student's own timetable and freeing a seat
 * through another student. Each method walks the choice's subjects and their ordered classes and
 * looks for a block clash or a full class. It then looks for another student who can give up the
 * needed seat, through FindSwapChain in the two swap-chain cases and through checkClassMovable in
 * FineTuneSwapOther50. Changes are kept only when both isCompulsoryBecomeEmpty checks return
 * false. In the swap-chain cases, a failed candidate is undone by withdrawing and re-allocating
 * the original class under its earlier SubjectSeq. On success a method logs its moves, optionally
 * writes a SystemLog entry, pauses in debug mode and returns true; otherwise, or on an exception,
 * it returns false.
 */
using CsvHelper.Configuration.Attributes;
using NORDENIX.BLL.Common;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.SubjectAllocation;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public partial class AllocationAlgorithmsWorker
    {
        /// <summary>
        /// Handles a target class that is full while its block is already held by one of the
        /// student's own non-fixed classes. That blocking class is shifted to another open class of
        /// the same subject, and FindSwapChain moves a second student out of the target so the
        /// student can take the seat. Returns true once the full set of moves is applied, and false
        /// when no candidate or second student works.
        /// </summary>
        private bool SingleShiftMultiSwapCaseA(string callerName, Student student, Choice choice, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent,
             SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption, int maxDepth)
        {
            // Any other distribution option ends the search at once with false, before any state
            // is read or changed.
            if (distributionOption != AllocationDistributionOption.Equalized)
            {
                return false;
            }
            try
            {
                // Created once per call but only filled in and inserted when a swap succeeds.
                SystemLog systemLog = new SystemLog();

                foreach (Subject subject in choice.Subjects)
                {
                    // The flag passed to ClassesByOrder is true when the student's NumberOfUnit is
                    // below the number of blocks in blockCollection. Classes are tried in the
                    // order it returns, and the first one that completes a swap ends the method.
                    foreach (Class classToAllocated in subject.ClassesByOrder(student.NumberOfUnit < blockCollection.Count))
                    {
                        // A class with no block is skipped, because every later test reads its
                        // block.
                        if (classToAllocated.Block != null)
                        {
                            // A student restricted to compulsory blocks only considers classes
                            // whose block is compulsory; the same test is repeated for every
                            // candidate and second student below.
                            if (!student.RestrictToCompulsory || classToAllocated.Block.IsCompulsory)
                            {
                                // This case needs three things: the target is full, the student
                                // already holds its block, and that block is not
                                // assignedBlockCode. Example: the target sits in block B and is
                                // full, and the student has another subject in B; unless
                                // assignedBlockCode is B, a swap is attempted.
                                if (classToAllocated.ReachCapacity && isBlockAssigned(student, classToAllocated.Block) && classToAllocated.Block.Code != assignedBlockCode)
                                {
                                    // allocatedClass and allocation are set together; allocation
                                    // keeps the SubjectSeq used when the class is restored.
                                    Class allocatedClass = null;
                                    Allocation allocation = null;
                                    // Finds the first non-fixed allocation in the target's block
                                    // and stops there. If that block is held only by fixed
                                    // allocations, allocatedClass stays null and the target is
                                    // skipped.
                                    foreach (Allocation a in student.Allocations)
                                    {
                                        if (!a.isFixed && a.Class.Block.Code == classToAllocated.Block.Code)
                                        {
                                            allocatedClass = a.Class;
                                            allocation = a;
                                            break;
                                        }
                                    }

                                    if (allocatedClass != null)
                                    {
                                        List<Class> lstClassToSwap = new List<Class>();
                                        // Candidates are the other classes of the blocking class's
                                        // subject that still have room, pass the compulsory
                                        // restriction, and sit in a block that isBlockAssigned
                                        // reports as not assigned to the student.
                                        foreach (Class class2 in allocatedClass.Subject.Classes)
                                        {
                                            if (class2.Code != allocatedClass.Code && !class2.ReachCapacity)
                                            {
                                                if (!student.RestrictToCompulsory || class2.Block.IsCompulsory)
                                                {
                                                    if (!isBlockAssigned(student, class2.Block))
                                                    {
                                                        lstClassToSwap.Add(class2);
                                                    }

                                                }
                                            }
                                        }
                                        if (lstClassToSwap.Count() != 0)
                                        {
                                            // Snapshot of the choice each subject was allocated
                                            // under, taken before any tentative change.
                                            // Withdrawals and restores below look up this snapshot
                                            // rather than the live allocations; a later allocation
                                            // of the same subject overwrites an earlier entry.
                                            Dictionary<Subject, Choice> hashSubjectChoice = new Dictionary<Subject, Choice>();
                                            foreach (Allocation a in student.Allocations)
                                            {
                                                hashSubjectChoice[a.Class.Subject] = a.Choice;
                                            }

                                            // Candidate second students and their classes,
                                            // computed once because the target class stays the
                                            // same for every candidate in lstClassToSwap.
                                            var pairList = generateStudentClassByAllocationOrder(student, classToAllocated, -1);

                                            foreach (Class class3 in lstClassToSwap)
                                            {
                                                // GetValueOrDefault evaluates
                                                // student.GetChoiceByClass eagerly as its fallback
                                                // argument, but the snapshot value is used whenever
                                                // the subject is present.
                                                Choice chWithdraw = hashSubjectChoice.GetValueOrDefault(allocatedClass.Subject, student.GetChoiceByClass(allocatedClass));
                                                List<Class> lstKeptClass = getClassListByChoice(student, chWithdraw, allocatedClass);
                                                // Tentative move: the whole choice is withdrawn and
                                                // re-allocated with class3 in place of
                                                // allocatedClass. This must be undone at the bottom
                                                // of the loop if no second student can be moved.
                                                student.Withdraw(chWithdraw);

                                                Choice chAllocate = hashSubjectChoice.GetValueOrDefault(class3.Subject, student.GetChoiceByClass(class3));
                                                // The new list holds the kept classes plus class3,
                                                // so lstKeptClass itself is unchanged for the
                                                // restore step.
                                                student.Allocate(chAllocate, new List<Class>(lstKeptClass) { class3 });

                                                // Passed to FindSwapChain with the target class
                                                // mapped to 1. A fresh dictionary is built for every
                                                // candidate class3, so nothing carries over between
                                                // attempts.
                                                Dictionary<Class, int> blockCountingRule = new Dictionary<Class, int>();
                                                blockCountingRule[classToAllocated] = 1;

                                                // Each pair is a second student and a list of
                                                // classes, taken in the order
                                                // generateStudentClassByAllocationOrder produced for
                                                // the target.
                                                foreach (var pair in pairList)
                                                {
                                                    Student student2 = pair.Item1;
                                                    var lstClassToCheck = pair.Item2;

                                                    Class originalClass2 = null;
                                                    // Looks for the second student's non-fixed enrolment
                                                    // in the target class, matched on both subject code
                                                    // and class code. The loop does not break, so when
                                                    // several entries match, the last one is kept.
                                                    foreach (Class class2 in lstClassToCheck)
                                                    {
                                                        if (!student2.RestrictToCompulsory || class2.Block.IsCompulsory)
                                                        {
                                                            if (class2.Subject.Code == subject.Code && !class2.GetAllocation(student2).isFixed && class2.Code == classToAllocated.Code)
                                                            {
                                                                originalClass2 = class2;
                                                            }
                                                        }
                                                    }

                                                    if (originalClass2 != null)
                                                    {
                                                        // Each search starts from an empty visited-block set
                                                        // and depth 0, and maxDepth is passed through
                                                        // unchanged.
                                                        HashSet<Block> hashBlocks2 = new HashSet<Block>();
                                                        var lstClasses2 = FindSwapChain(student2, originalClass2, originalClass2.Block, blockCountingRule, hashBlocks2, 0, maxDepth);
                                                        // An empty chain means this second student cannot be
                                                        // moved, and the next pair is tried.
                                                        if (lstClasses2.Count != 0)
                                                        {

                                                            // The b lists hold classes being entered and the t
                                                            // lists classes being left, matching how they are
                                                            // passed first and second to
                                                            // isCompulsoryBecomeEmpty.
                                                            var lstClass2b = new List<Class>();
                                                            var lstClass2t = new List<Class>();
                                                            var lstClass1b = new List<Class>();
                                                            var lstClass1t = new List<Class>();

                                                            // Each chain entry pairs the class student2 leaves
                                                            // (Item1) with the class it moves into (Item2), as
                                                            // the withdraw and allocate loops below use them.
                                                            foreach (var pair2 in lstClasses2) { lstClass2t.Add(pair2.Item1); lstClass2b.Add(pair2.Item2); }

                                                            // Two guards must both return false. The first
                                                            // covers student2's chain; the second covers the
                                                            // student's own change: entering class3 and the
                                                            // target, and leaving allocatedClass.
                                                            if (!isCompulsoryBecomeEmpty(lstClass2b, lstClass2t))
                                                            {
                                                                lstClass1b.Add(class3);
                                                                lstClass1b.Add(classToAllocated);
                                                                lstClass1t.Add(allocatedClass);

                                                                if (!isCompulsoryBecomeEmpty(lstClass1b, lstClass1t))
                                                                {
                                                                    // Snapshot of student2's subject-to-choice map,
                                                                    // taken before its chain is applied, in the same way
                                                                    // as hashSubjectChoice.
                                                                    Dictionary<Subject, Choice> hashSubjectChoice2 = new Dictionary<Subject, Choice>();
                                                                    foreach (Allocation a in student2.Allocations)
                                                                    {
                                                                        hashSubjectChoice2[a.Class.Subject] = a.Choice;
                                                                    }

                                                                    // Every link is withdrawn before any link is
                                                                    // allocated, so the allocation pass starts from a
                                                                    // timetable with all left classes removed. Each
                                                                    // withdrawn choice's kept classes are stored under
                                                                    // the class its link moves into, and the whole chain
                                                                    // is passed to getClassListByChoice.
                                                                    Dictionary<Class, List<Class>> keptClassLists2 = new Dictionary<Class, List<Class>>();
                                                                    foreach (var pair2 in lstClasses2)
                                                                    {
                                                                        // Looked up by the subject of the class being left.
                                                                        Choice origChoice2 = hashSubjectChoice2.GetValueOrDefault(pair2.Item1.Subject, student2.GetChoiceByClass(pair2.Item1));
                                                                        keptClassLists2[pair2.Item2] = getClassListByChoice(student2, origChoice2, pair2.Item1, lstClasses2);
                                                                        student2.Withdraw(origChoice2);
                                                                        LogFineTuningResults(student2, callerName + " Successfully", pair2.Item1.ToString(), "");
                                                                    }

                                                                    foreach (var pair2 in lstClasses2)
                                                                    {
                                                                        // Looked up by the subject of the class being
                                                                        // entered. The stored kept list is copied, so the
                                                                        // dictionary entry is not changed by adding the
                                                                        // entered class.
                                                                        Choice origChoice2 = hashSubjectChoice2.GetValueOrDefault(pair2.Item2.Subject, student2.GetChoiceByClass(pair2.Item2));
                                                                        List<Class> lstClass2C = new List<Class>(keptClassLists2[pair2.Item2]);
                                                                        lstClass2C.Add(pair2.Item2);
                                                                        student2.Allocate(origChoice2, lstClass2C);
                                                                        LogFineTuningResults(student2, callerName + " Successfully", pair2.Item2.ToString(), "");
                                                                    }

                                                                    // The student's move from allocatedClass to class3
                                                                    // was already applied as the tentative step; these
                                                                    // entries only record it.
                                                                    LogFineTuningResults(student, callerName + " Withdraw", "", allocatedClass.ToString());
                                                                    LogFineTuningResults(student, callerName + " Successfully", class3.ToString(), "");

                                                                    // With student2 gone from the target, the student's
                                                                    // choice for the target subject is withdrawn and
                                                                    // re-allocated with the target class.
                                                                    Choice origChoice = hashSubjectChoice.GetValueOrDefault(originalClass2.Subject, student.GetChoiceByClass(originalClass2));
                                                                    // Classes of the target's subject are filtered out
                                                                    // of the kept list, so the target is the only class
                                                                    // of that subject re-allocated.
                                                                    List<Class> lstKeptClass1 = getClassListByChoice(student, origChoice, originalClass2).Where(c => c.Subject.Code != classToAllocated.Subject.Code).ToList();
                                                                    student.Withdraw(origChoice);
                                                                    List<Class> lstClass1 = new List<Class>();
                                                                    lstClass1.Add(classToAllocated);
                                                                    Choice chAllocate2 = hashSubjectChoice.GetValueOrDefault(classToAllocated.Subject, student.GetChoiceByClass(classToAllocated));
                                                                    // Concat yields the kept classes followed by the
                                                                    // target class.
                                                                    student.Allocate(chAllocate2, lstKeptClass1.Concat(lstClass1));

                                                                    LogFineTuningResults(student, callerName + " Withdraw", "", originalClass2.ToString());
                                                                    LogFineTuningResults(student, callerName + " Successfully", classToAllocated.ToString(), "");

                                                                    // The non-short-circuit | gives the same result as
                                                                    // || here; the entry is built when either debug or
                                                                    // file logging is on.
                                                                    if ((debugLog | fileLog))
                                                                    {
                                                                        systemLog.StepName = "Fine-tune 3.4.3 Success";
                                                                        systemLog.Parameter = "";
                                                                        systemLog.LogTime = DateTime.Now;
                                                                        systemLog.AllocationCycle = _cycleCount;
                                                                        systemLog.StudentNumber = student.Number;
                                                                        // The subject group is taken from orgChoice when one
                                                                        // was passed in, otherwise from the current choice.
                                                                        if (orgChoice == null)
                                                                        {
                                                                            systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                                                        }
                                                                        else
                                                                        {
                                                                            systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                                                        }
                                                                        systemLog.SubjectOption = choice.Priority.Value;
                                                                        systemLog.SubjectSeq = _subjectSeq;
                                                                        // Result names the block of the newly taken class,
                                                                        // the second student, and the target's subject and
                                                                        // block. Target Subject 2 and Block 2 describe
                                                                        // originalClass2, the class student2 left, which
                                                                        // shares the target's class code.
                                                                        systemLog.Result =
                                                                             "Time Block=" + getBlockCodeFromClasses(lstClass1, " : ") +
                                                                             ", Target Student=" + student2.Number +
                                                                             ", Target Subject 1=" + classToAllocated.Subject.Code +
                                                                             ", Target Block 1=" + classToAllocated.Block.Code +
                                                                             ", Target Subject 2=" + originalClass2.Subject.Code +
                                                                             ", Target Block 2=" + originalClass2.Block.Code;

                                                                        systemLogBLL.InsertSystemLog(systemLog);
                                                                    }

                                                                    // In debug mode the worker reports progress and then
                                                                    // blocks on the AutoResetEvent until another thread
                                                                    // signals it, so each successful swap can be
                                                                    // inspected before the run goes on.
                                                                    if (debugLog)
                                                                    {
                                                                        backWorker.ReportProgress(0);
                                                                        allocationPauseEvent.WaitOne();
                                                                    }

                                                                    // File logging sets LogStatus and passes the latest
                                                                    // system log, joined with ", ", to
                                                                    // FileLoggerBLL.ErrorRoutine.
                                                                    if (fileLog)
                                                                    {
                                                                        FileLoggerBLL.LogStatus = true;
                                                                        FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay((", ")));
                                                                    }


                                                                    // Returns as soon as one full swap is applied; later
                                                                    // classes, candidates and second students are not
                                                                    // tried.
                                                                    return true;
                                                                }

                                                            }

                                                        }
                                                    }
                                                }

                                                //=== Take back original class ================
                                                chWithdraw = hashSubjectChoice.GetValueOrDefault(class3.Subject, student.GetChoiceByClass(class3));
                                                // Restore: class3's choice is withdrawn and
                                                // re-allocated with the kept classes plus
                                                // allocatedClass under its original SubjectSeq,
                                                // putting the student back as before this candidate.
                                                // Example: with two candidates, a failed first
                                                // attempt is undone here before the second is tried.
                                                student.Withdraw(chWithdraw);

                                                chAllocate = hashSubjectChoice.GetValueOrDefault(allocatedClass.Subject, student.GetChoiceByClass(allocatedClass));
                                                student.Allocate(chAllocate, new List<Class>(lstKeptClass) { allocatedClass }, allocation.SubjectSeq);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Every class, candidate and second student was tried without a swap being
                // applied.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception ends the attempt with false; the exception is neither logged nor
                // rethrown.
                return false;
            }

        }

        /// <summary>
        /// Handles a target class that still has room but whose block is already held by one of the
        /// student's own non-fixed classes. That class is dropped from its choice and the student
        /// takes the target. The dropped subject is then moved into another, full class of the same
        /// subject after FindSwapChain moves a second student out of it.
        /// </summary>
        private bool SingleShiftMultiSwapCaseB(string callerName, Student student, Choice choice, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent,
            SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption, int maxDepth)
        {
            if (distributionOption != AllocationDistributionOption.Equalized)
            {
                return false;
            }
            try
            {
                SystemLog systemLog = new SystemLog();
                foreach (Subject subject in choice.Subjects)
                {
                    foreach (Class classToAllocated in subject.ClassesByOrder(student.NumberOfUnit < blockCollection.Count))
                    {
                        if (classToAllocated.Block != null)
                        {
                            if (!student.RestrictToCompulsory || classToAllocated.Block.IsCompulsory)
                            {
                                // Unlike case A, the target here must not be full; the seat that
                                // has to be freed is in the candidate class3 instead.
                                if (!classToAllocated.ReachCapacity && isBlockAssigned(student, classToAllocated.Block) && classToAllocated.Block.Code != assignedBlockCode)
                                {
                                    Class allocatedClass = null;
                                    Allocation allocation = null;
                                    // Only the first non-fixed allocation in the target's block is
                                    // taken; fixed allocations are never moved.
                                    foreach (Allocation a in student.Allocations)
                                    {
                                        if (!a.isFixed && a.Class.Block.Code == classToAllocated.Block.Code)
                                        {
                                            allocatedClass = a.Class;
                                            allocation= a;
                                            break;
                                        }
                                    }

                                    if (allocatedClass != null)
                                    {
                                        List<Class> lstClassToSwap = new List<Class>();
                                        // Candidates are the full classes of the blocking subject,
                                        // in ClassesByOrder(true) order, that pass the compulsory
                                        // restriction and whose blocks isBlockAssigned reports as
                                        // not assigned to the student.
                                        foreach (Class class2 in allocatedClass.Subject.ClassesByOrder(true))
                                        {
                                            if (class2.Code != allocatedClass.Code && class2.ReachCapacity)
                                            {
                                                if (!student.RestrictToCompulsory || class2.Block.IsCompulsory)
                                                {
                                                    if (!isBlockAssigned(student, class2.Block))
                                                    {
                                                        lstClassToSwap.Add(class2);
                                                    }

                                                }
                                            }
                                        }
                                        if (lstClassToSwap.Count() != 0)
                                        {
                                            // Snapshot of the student's subject-to-choice map
                                            // before any tentative change, used by the lookups and
                                            // the restore below.
                                            Dictionary<Subject, Choice> hashSubjectChoice = new Dictionary<Subject, Choice>();
                                            foreach (Allocation a in student.Allocations)
                                            {
                                                hashSubjectChoice[a.Class.Subject] = a.Choice;
                                            }

                                            foreach (Class class3 in lstClassToSwap)
                                            {
                                                // Tentative step: the blocking class's choice is
                                                // withdrawn and re-allocated with only its kept
                                                // classes, so allocatedClass is left out and the
                                                // target's block is freed.
                                                Choice chWithdraw = hashSubjectChoice.GetValueOrDefault(allocatedClass.Subject, student.GetChoiceByClass(allocatedClass));
                                                List<Class> lstKeptClass = getClassListByChoice(student, chWithdraw, allocatedClass);
                                                student.Withdraw(chWithdraw);
                                                student.Allocate(chWithdraw, lstKeptClass);

                                                // The target is then allocated on its own, under the
                                                // choice looked up for its subject.
                                                Choice chAllocate = hashSubjectChoice.GetValueOrDefault(classToAllocated.Subject, student.GetChoiceByClass(classToAllocated));
                                                student.Allocate(chAllocate, new List<Class>() { classToAllocated });

                                                Dictionary<Class, int> blockCountingRule = new Dictionary<Class, int>();
                                                // The seat to free is in class3, so class3 is the
                                                // class mapped to 1 for FindSwapChain.
                                                blockCountingRule[class3] = 1;

                                                // Second students are regenerated for each
                                                // candidate, since class3 changes between
                                                // iterations. Example: with candidates X and Y, the
                                                // pairs come first from the list built for X, then
                                                // from a new list built for Y.
                                                foreach (var pair in generateStudentClassByAllocationOrder(student, class3, -1))
                                                {
                                                    Student student2 = pair.Item1;
                                                    var lstClassToCheck = pair.Item2;

                                                    Class originalClass2 = null;
                                                    foreach (Class class2 in lstClassToCheck)
                                                    {
                                                        // The compulsory restriction is checked against each
                                                        // listed class's own block.
                                                        if (!student2.RestrictToCompulsory || class2.Block.IsCompulsory)
                                                        {
                                                            // Only a non-fixed enrolment matching class3's code
                                                            // can be moved; unlike case A, the subject code is
                                                            // not compared separately. The last match is kept
                                                            // because the loop does not break.
                                                            if (!class2.GetAllocation(student2).isFixed && class2.Code == class3.Code)
                                                            {
                                                                originalClass2 = class2;
                                                            }
                                                        }
                                                    }

                                                    if (originalClass2 != null)
                                                    {
                                                        HashSet<Block> hashBlocks2 = new HashSet<Block>();
                                                        // Same search as case A: an empty visited set, depth
                                                        // 0, and the caller's maxDepth.
                                                        var lstClasses2 = FindSwapChain(student2, originalClass2, originalClass2.Block, blockCountingRule, hashBlocks2, 0, maxDepth);
                                                        if (lstClasses2.Count != 0)
                                                        {
                                                            var lstClass2b = new List<Class>();
                                                            var lstClass2t = new List<Class>();
                                                            var lstClass1b = new List<Class>();
                                                            var lstClass1t = new List<Class>();

                                                            foreach (var pair2 in lstClasses2) { lstClass2t.Add(pair2.Item1); lstClass2b.Add(pair2.Item2); }

                                                            // Same two guards as case A: student2's chain first,
                                                            // then the student's change of entering class3 and
                                                            // the target while leaving allocatedClass.
                                                            if (!isCompulsoryBecomeEmpty(lstClass2b, lstClass2t))
                                                            {
                                                                lstClass1b.Add(class3);
                                                                lstClass1b.Add(classToAllocated);
                                                                lstClass1t.Add(allocatedClass);

                                                                if (!isCompulsoryBecomeEmpty(lstClass1b, lstClass1t))
                                                                {
                                                                    Dictionary<Subject, Choice> hashSubjectChoice2 = new Dictionary<Subject, Choice>();
                                                                    foreach (Allocation a in student2.Allocations)
                                                                    {
                                                                        hashSubjectChoice2[a.Class.Subject] = a.Choice;
                                                                    }

                                                                    // As in case A, every link of student2's chain is
                                                                    // withdrawn before any link is allocated, and each
                                                                    // kept list is stored under the class that link
                                                                    // moves into.
                                                                    Dictionary<Class, List<Class>> keptClassLists2 = new Dictionary<Class, List<Class>>();
                                                                    foreach (var pair2 in lstClasses2)
                                                                    {
                                                                        Choice origChoice2 = hashSubjectChoice2.GetValueOrDefault(pair2.Item1.Subject, student2.GetChoiceByClass(pair2.Item1));
                                                                        keptClassLists2[pair2.Item2] = getClassListByChoice(student2, origChoice2, pair2.Item1, lstClasses2);
                                                                        student2.Withdraw(origChoice2);
                                                                        LogFineTuningResults(student2, callerName + " Withdraw", "", pair2.Item1.ToString());
                                                                    }

                                                                    foreach (var pair2 in lstClasses2)
                                                                    {
                                                                        // The entered class's subject selects the choice,
                                                                        // and its stored kept list is copied before the
                                                                        // class is added.
                                                                        Choice origChoice2 = hashSubjectChoice2.GetValueOrDefault(pair2.Item2.Subject, student2.GetChoiceByClass(pair2.Item2));
                                                                        List<Class> lstClass2C = new List<Class>(keptClassLists2[pair2.Item2]);
                                                                        lstClass2C.Add(pair2.Item2);
                                                                        student2.Allocate(origChoice2, lstClass2C);
                                                                        LogFineTuningResults(student2, callerName + " Successfully", pair2.Item2.ToString(), "");
                                                                    }

                                                                    // class3 was taken from the classes of
                                                                    // allocatedClass's subject, so the lookup uses that
                                                                    // subject's snapshot entry. class3 is allocated
                                                                    // alone in the seat student2 just left.
                                                                    List<Class> lstClass1 = new List<Class>();
                                                                    lstClass1.Add(class3);
                                                                    Choice chAllocate2 = hashSubjectChoice.GetValueOrDefault(class3.Subject, student.GetChoiceByClass(class3));
                                                                    student.Allocate(chAllocate2, lstClass1);

                                                                    // The log records the student leaving allocatedClass
                                                                    // and then entering class3 and the target; the
                                                                    // allocations were made in a different order.
                                                                    LogFineTuningResults(student, callerName + " Withdraw", "", allocatedClass.ToString());
                                                                    LogFineTuningResults(student, callerName + " Successfully", class3.ToString(), "");
                                                                    LogFineTuningResults(student, callerName + " Successfully", classToAllocated.ToString(), "");

                                                                    if ((debugLog | fileLog))
                                                                    {
                                                                        // The entry is built the same way as in case A, but
                                                                        // the logged block is class3's, taken from
                                                                        // lstClass1.
                                                                        systemLog.StepName = "Fine-tune 3.4.3 Success";
                                                                        systemLog.Parameter = "";
                                                                        systemLog.LogTime = DateTime.Now;
                                                                        systemLog.AllocationCycle = _cycleCount;
                                                                        systemLog.StudentNumber = student.Number;
                                                                        if (orgChoice == null)
                                                                        {
                                                                            systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                                                        }
                                                                        else
                                                                        {
                                                                            systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                                                        }
                                                                        systemLog.SubjectOption = choice.Priority.Value;
                                                                        systemLog.SubjectSeq = _subjectSeq;
                                                                        // Target Subject 2 and Block 2 describe
                                                                        // originalClass2, the class student2 left, which
                                                                        // shares class3's class code.
                                                                        systemLog.Result =
                                                                             "Time Block=" + getBlockCodeFromClasses(lstClass1, " : ") +
                                                                             ", Target Student=" + student2.Number +
                                                                             ", Target Subject 1=" + classToAllocated.Subject.Code +
                                                                             ", Target Block 1=" + classToAllocated.Block.Code +
                                                                             ", Target Subject 2=" + originalClass2.Subject.Code +
                                                                             ", Target Block 2=" + originalClass2.Block.Code;

                                                                        systemLogBLL.InsertSystemLog(systemLog);
                                                                    }

                                                                    // In debug mode the worker reports progress and
                                                                    // waits on the AutoResetEvent until another thread
                                                                    // releases it.
                                                                    if (debugLog)
                                                                    {
                                                                        backWorker.ReportProgress(0);
                                                                        allocationPauseEvent.WaitOne();
                                                                    }

                                                                    // File logging writes the latest system log, joined
                                                                    // with ", ", through FileLoggerBLL.
                                                                    if (fileLog)
                                                                    {
                                                                        FileLoggerBLL.LogStatus = true;
                                                                        FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay((", ")));
                                                                    }


                                                                    return true;
                                                                }

                                                            }

                                                        }
                                                    }
                                                }

                                                //=== Take back original class ================
                                                chWithdraw = hashSubjectChoice.GetValueOrDefault(classToAllocated.Subject, student.GetChoiceByClass(classToAllocated));
                                                // Restore: the target's choice is withdrawn and
                                                // re-allocated with the classes getClassListByChoice
                                                // keeps for it. allocatedClass then goes back under
                                                // its original choice and SubjectSeq.
                                                lstKeptClass = getClassListByChoice(student, chWithdraw, classToAllocated);
                                                student.Withdraw(chWithdraw);
                                                student.Allocate(chWithdraw, lstKeptClass);

                                                chAllocate = hashSubjectChoice.GetValueOrDefault(allocatedClass.Subject, student.GetChoiceByClass(allocatedClass));
                                                student.Allocate(chAllocate, new List<Class>() { allocatedClass }, allocation.SubjectSeq);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // No candidate and no second student produced a swap that passed both guards.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception ends the attempt with false, without logging it.
                return false;
            }

        }

        /// <summary>
        /// Makes room for a new class that shares a block with one of the student's classes,
        /// through a three-way move. The clashing class1 moves to class2 of its subject, in a block
        /// the student already uses; the class4 occupying that block moves to origClass2, chosen by
        /// checkClassMovable; and a second student leaves origClass2 for classMovable1. Choices are
        /// withdrawn and re-allocated only after both compulsory checks pass, and the new class,
        /// plus preAssignedClass when given, is allocated under a fresh SubjectSeq.
        /// </summary>
        private bool FineTuneSwapOther50(Student student, Choice choice, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent,
                                                 SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption)
        {
            if (distributionOption != AllocationDistributionOption.Equalized)
            {
                return false;
            }
            try
            {
                // These are declared outside the loops and reassigned as the search goes on;
                // classMovable2 is cleared for each second student.
                Class origClass2 = null;
                Class classMovable1 = null;
                Class classMovable2 = null;
                SystemLog systemLog = new SystemLog();
                // The outer loop runs over the student's current classes, each a possible clash
                // with the new class.
                foreach (Class class1 in student.AllocatedClasses)
                {
                    foreach (Subject subject in choice.Subjects)
                    {
                        // The flag passed to ClassesByOrder is true when the student's
                        // NumberOfUnit is below the number of blocks in blockCollection.
                        foreach (Class classToMovable in subject.ClassesByOrder(student.NumberOfUnit < blockCollection.Count))
                        {
                            if (classToMovable.Block != null)
                            {
                                if (!student.RestrictToCompulsory || classToMovable.Block.IsCompulsory)
                                {
                                    // classToMovable must share class1's block and have room, and
                                    // class1 must not be fixed. Example: the student holds X1 in
                                    // block A, and the new subject's Z1 is also in A with a free
                                    // seat, so X1 is the class to move.
                                    if (classToMovable.Block.Code == class1.Block.Code && !class1.GetAllocation(student).isFixed && !classToMovable.ReachCapacity)
                                    {
                                        // Every class of class1's subject is tried as its new
                                        // place.
                                        foreach (Class class2 in class1.Subject.Classes)
                                        {
                                            if (!student.RestrictToCompulsory || class2.Block.IsCompulsory)
                                            {
                                                // class2 must be in a different block from class1,
                                                // in a block the student already holds, and have
                                                // room. Continuing the example, class2 is X2 in
                                                // block B, which the student uses for another
                                                // subject.
                                                if (class1.Block.Code != class2.Block.Code && student.IsBlockAllocated(class2.Block) && !class2.ReachCapacity)
                                                {
                                                    foreach (Class class4 in student.AllocatedClasses)
                                                    {
                                                        // class4 is the student's non-fixed class in
                                                        // class2's block from another subject, here Y1 in B,
                                                        // which must move for X2 to fit.
                                                        if (class4.Block.Code == class2.Block.Code && !class4.GetAllocation(student).isFixed && class4.Subject.Code != class2.Subject.Code)
                                                        {
                                                            // checkClassMovable is called with true and
                                                            // assignedBlockCode and returns a class for class4
                                                            // to move into, or null, which skips this class4.
                                                            origClass2 = checkClassMovable(student, class4, true, assignedBlockCode);
                                                            if (origClass2 != null)
                                                            {
                                                                // Because of the Equalized guard at the top, second
                                                                // students are taken in reverse allocation order.
                                                                foreach (Student student2 in distributionOption == AllocationDistributionOption.Equalized ? studentCollection.OrderByReverseAllocationOrder : studentCollection.OrderByAllocationOrder)
                                                                {
                                                                    // For the second student, the compulsory restriction
                                                                    // is checked against class4's block.
                                                                    if (!student2.RestrictToCompulsory || class4.Block.IsCompulsory)
                                                                    {
                                                                        classMovable2 = null;
                                                                        // Finds the second student's first non-fixed
                                                                        // enrolment in origClass2, matched by block code and
                                                                        // class code.
                                                                        foreach (Class class5 in student2.AllocatedClasses)
                                                                        {
                                                                            if (class5.Block.Code == origClass2.Block.Code && !class5.GetAllocation(student2).isFixed && class5.Code == origClass2.Code)
                                                                            {
                                                                                classMovable2 = class5;
                                                                                break;
                                                                            }
                                                                        }

                                                                        if (classMovable2 != null)
                                                                        {
                                                                            // The second student can leave origClass2 for the
                                                                            // class checkClassMovable returns for it. If none is
                                                                            // returned but the student does not hold class4's
                                                                            // block, it moves into class4 itself, the seat the
                                                                            // first student gives up.
                                                                            classMovable1 = checkClassMovable(student2, classMovable2, false, "");
                                                                            if (classMovable1 != null || !student2.IsBlockAllocated(class4.Block))
                                                                            {
                                                                                if (classMovable1 == null) classMovable1 = class4;
                                                                                // Allocations and choices are read before any
                                                                                // withdrawal, so their SubjectSeq values can be
                                                                                // reused when the choices are allocated again.
                                                                                Allocation alloc2 = classMovable2.GetAllocation(student2);
                                                                                Choice chc2 = student2.GetChoiceUsingAllocationByClass(classMovable2);
                                                                                Allocation alloc1 = class1.GetAllocation(student);
                                                                                Choice chc1 = student.GetChoiceUsingAllocationByClass(class1);
                                                                                Allocation alloc4 = class4.GetAllocation(student);
                                                                                Choice chc4 = student.GetChoiceUsingAllocationByClass(class4);

                                                                                var lstClass2 = new List<Class>();
                                                                                var lstClass1 = new List<Class>();
                                                                                var lstClass4 = new List<Class>();
                                                                                var lstClass2b = new List<Class>();
                                                                                var lstClass2t = new List<Class>();
                                                                                var lstClass1b = new List<Class>();
                                                                                var lstClass1t = new List<Class>();

                                                                                // Kept classes of each choice: lstClass2 is
                                                                                // re-allocated with classMovable1 for student2, and
                                                                                // lstClass1 with class2 for the student.
                                                                                lstClass2 = getClassListByChoice(student2, chc2, classMovable2);
                                                                                lstClass1 = getClassListByChoice(student, chc1, class1);

                                                                                // First guard: class2, classMovable1 and student2's
                                                                                // kept classes as the first list, against
                                                                                // classMovable2 as the second.
                                                                                lstClass2b.Add(classMovable2);

                                                                                lstClass1b.Add(class2);
                                                                                lstClass1b.Add(classMovable1);
                                                                                lstClass1b.AddRange(lstClass2);

                                                                                if (!isCompulsoryBecomeEmpty(lstClass1b, lstClass2b))
                                                                                {
                                                                                    // Second guard: class2, origClass2, the student's
                                                                                    // kept classes, the new class and any pre-assigned
                                                                                    // class as the first list, against class1 and
                                                                                    // class4; the move goes ahead only when both guards
                                                                                    // return false.
                                                                                    lstClass1t.Add(class1);
                                                                                    lstClass1t.Add(class4);
                                                                                    lstClass2t.Add(class2);
                                                                                    lstClass2t.Add(origClass2);
                                                                                    lstClass2t.AddRange(lstClass1);
                                                                                    lstClass2t.Add(classToMovable);
                                                                                    if (preAssignedClass != null)
                                                                                    {
                                                                                        lstClass2t.Add(preAssignedClass);
                                                                                    }

                                                                                    if (!isCompulsoryBecomeEmpty(lstClass2t, lstClass1t))
                                                                                    {
                                                                                        // Both students' choices are withdrawn before
                                                                                        // anything is allocated.
                                                                                        student2.Withdraw(chc2);
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther50 Withdraw", "", classMovable2.ToString());

                                                                                        student.Withdraw(chc1);
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther50 Withdraw", "", class1.ToString());

                                                                                        // chc4 is withdrawn separately, after its kept
                                                                                        // classes are saved in lstClass4, only when
                                                                                        // isChoiceEqual says it differs from chc1.
                                                                                        if (!isChoiceEqual(chc1, chc4))
                                                                                        {
                                                                                            lstClass4 = getClassListByChoice(student, chc4, class4);
                                                                                            student.Withdraw(chc4);
                                                                                            LogFineTuningResults(student, "FineTuneSwapOther50 Withdraw", "", class4.ToString());
                                                                                        }

                                                                                        // student2 gets its kept classes plus classMovable1
                                                                                        // under its original SubjectSeq.
                                                                                        lstClass2.Add(classMovable1);
                                                                                        student2.Allocate(chc2, lstClass2, alloc2.SubjectSeq);
                                                                                        LogFineTuningResults(student2, "FineTuneSwapOther50 Successfully", classMovable1.ToString(), "");

                                                                                        // When both classes came from one choice, it is
                                                                                        // re-allocated with exactly class2 and origClass2,
                                                                                        // replacing the kept list. Otherwise chc1 gets its
                                                                                        // kept classes plus class2, and chc4 its kept
                                                                                        // classes plus origClass2, each under its own
                                                                                        // earlier SubjectSeq.
                                                                                        if (isChoiceEqual(chc1, chc4))
                                                                                        {
                                                                                            lstClass1.Clear();
                                                                                            lstClass1.Add(class2);
                                                                                            lstClass1.Add(origClass2);
                                                                                            student.Allocate(chc1, lstClass1, alloc1.SubjectSeq);
                                                                                            LogFineTuningResults(student, "FineTuneSwapOther50 Successful", class2.ToString(), "");
                                                                                            LogFineTuningResults(student, "FineTuneSwapOther50 Successful", origClass2.ToString(), "");
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            lstClass1.Add(class2);
                                                                                            student.Allocate(chc1, lstClass1, alloc1.SubjectSeq);
                                                                                            lstClass4.Add(origClass2);
                                                                                            student.Allocate(chc4, lstClass4, alloc4.SubjectSeq);
                                                                                            LogFineTuningResults(student, "FineTuneSwapOther50 Successfully", class2.ToString(), "");
                                                                                            LogFineTuningResults(student, "FineTuneSwapOther50 Successfully", origClass2.ToString(), "");

                                                                                        }
                                                                                        // lstClass2 is reused to hold the new allocation:
                                                                                        // classToMovable and, when given, preAssignedClass.
                                                                                        lstClass2.Clear();
                                                                                        lstClass2.Add(classToMovable);
                                                                                        if (preAssignedClass != null)
                                                                                        {
                                                                                            lstClass2.Add(preAssignedClass);
                                                                                        }

                                                                                        // The shared _subjectSeq counter is advanced before
                                                                                        // use, so the new allocation takes the next number;
                                                                                        // for example, 7 becomes 8, and 8 is both stored and
                                                                                        // logged.
                                                                                        _subjectSeq++;

                                                                                        // The new classes are recorded under orgChoice when
                                                                                        // one was passed in, otherwise under choice.
                                                                                        if (orgChoice == null)
                                                                                        {
                                                                                            student.Allocate(choice, lstClass2, _subjectSeq);
                                                                                            LogFineTuningResults(student, "FineTuneSwapOther50 Successful", classToMovable.ToString(), "");
                                                                                            if (preAssignedClass != null)
                                                                                            {
                                                                                                LogFineTuningResults(student, "FineTuneSwapOther50 Successful", preAssignedClass.ToString(), "");
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            student.Allocate(orgChoice, lstClass2, _subjectSeq);
                                                                                            LogFineTuningResults(student, "FineTuneSwapOther50 Successfully", classToMovable.ToString(), "");
                                                                                            if (preAssignedClass != null)
                                                                                            {
                                                                                                LogFineTuningResults(student, "FineTuneSwapOther50 Successful", preAssignedClass.ToString(), "");
                                                                                            }
                                                                                        }

                                                                                        // Built when either debug or file logging is on; the
                                                                                        // step name differs from the swap-chain cases.
                                                                                        if ((debugLog | fileLog))
                                                                                        {
                                                                                            systemLog.StepName = "Fine-tune 3.5 Success";
                                                                                            systemLog.Parameter = "";
                                                                                            systemLog.LogTime = DateTime.Now;
                                                                                            systemLog.AllocationCycle = _cycleCount;
                                                                                            systemLog.StudentNumber = student.Number;
                                                                                            if (orgChoice == null)
                                                                                            {
                                                                                                systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                                                                            }
                                                                                            systemLog.SubjectOption = choice.Priority.Value;
                                                                                            systemLog.SubjectSeq = _subjectSeq;
                                                                                            // Result lists the new block, the two classes the
                                                                                            // student moved into, then the second student and
                                                                                            // the class it moved into.
                                                                                            systemLog.Result =
                                                                                                "Time Block=" + getBlockCodeFromClasses(lstClass2, " : ") +
                                                                                                ", Target Subject 1=" + class2.Subject.Code +
                                                                                                ", Target Block 1=" + class2.Block.Code +
                                                                                                ", Target Subject 2=" + origClass2.Subject.Code +
                                                                                                ", Target Block 2=" + origClass2.Block.Code +
                                                                                                ", Target Student=" + student2.Number +
                                                                                                ", Target Subject 1=" + classMovable1.Subject.Code +
                                                                                                ", Target Block 1=" + classMovable1.Block.Code;

                                                                                            systemLogBLL.InsertSystemLog(systemLog);
                                                                                        }

                                                                                        // In debug mode the worker reports progress and
                                                                                        // blocks until the AutoResetEvent is signalled.
                                                                                        if (debugLog)
                                                                                        {
                                                                                            backWorker.ReportProgress(0);
                                                                                            allocationPauseEvent.WaitOne();
                                                                                        }

                                                                                        // File logging passes the latest system log, joined
                                                                                        // with ", ", to FileLoggerBLL.ErrorRoutine.
                                                                                        if (fileLog)
                                                                                        {
                                                                                            FileLoggerBLL.LogStatus = true;
                                                                                            FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay((", ")));
                                                                                        }



                                                                                        // The first combination that passes both guards is
                                                                                        // applied and ends the search.
                                                                                        return true;
                                                                                    }

                                                                                }
                                                                            }

                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // No combination of clashing class, new class, second student and movable class
                // passed both guards.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception ends the attempt with false, without logging it.
                return false;
            }
        }
    }
}
