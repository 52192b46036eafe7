/*
 * Two fine-tuning passes of the subject allocation worker try to fit a class from a student's
 * choice by rearranging that student's timetable together with one partner student. Each pass
 * returns true after the first rearrangement it commits, and false when none fits or an exception
 * occurs. Both passes run only under the FairFirstChoiceFirst distribution option. Each looks for
 * a candidate class whose block clashes with a movable class the student already holds, then
 * searches studentCollection in reverse allocation order for a partner whose non-fixed classes
 * make room. FineTuneSwapOther60 frees a seat in a full class by moving the partner elsewhere,
 * while FineTuneSwapOther70 trades two of the partner's classes with the student's. A candidate is
 * checked twice with isCompulsoryBecomeEmpty before any choice is withdrawn and allocated again,
 * and the new choice takes the next value of the shared _subjectSeq counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NORDENIX.BLL.Common;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.SubjectAllocation;
using System.Threading;

using NORDENIX.RESOURCE;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    /// <summary>
    /// Allocation algorithms worker.
    /// </summary>
    public partial class AllocationAlgorithmsWorker
    {
        /// <summary>
        /// Fines the tune Swap Other 60 percent
        /// </summary>
        /// <returns>The tune swap other60.</returns>
        /// <param name="student">Student.</param>
        /// <param name="choice">Choice.</param>
        /// <param name="backWorker">Back worker.</param>
        /// <param name="allocationPauseEvent">Allocation pause event.</param>
        /// <param name="systemLogBLL">System log BL.</param>
        /// <param name="debugLog">If set to <c>true</c> debug log.</param>
        /// <param name="fileLog">If set to <c>true</c> file log.</param>
        /// <param name="preAssignedClass">Pre assigned class.</param>
        /// <param name="orgChoice">Org choice.</param>
        /// <param name="assignedBlockCode">Assigned block code.</param>
        /// <param name="distributionOption">Distribution option</param>
        private bool FineTuneSwapOther60(
            Student student,
            Choice choice,
            BackgroundWorker backWorker,
            AutoResetEvent allocationPauseEvent,
            SystemLogBLL systemLogBLL,
            bool debugLog,
            bool fileLog,
            string assignedBlockCode,
            Class preAssignedClass,
            Choice orgChoice,
            AllocationDistributionOption distributionOption)
        {
            // can be applicable to Fair First Choice First algorithm only
            if (distributionOption != AllocationDistributionOption.FairFirstChoiceFirst)
            {
                // Every other distribution option gets false at once, before any timetable is
                // read, so the caller sees the same result as when no swap exists.
                return false;
            }

            // A chain of moves is tried for a student who wants class X1 of the choice in a block
            // where they already hold a movable class O1. O1's subject also runs as a full class
            // X2 in another block, where the student holds a movable class O2. O2 moves to a class
            // found by checkClassMovable, and a partner sitting in X2 moves out to another class
            // or into O1. The student then takes X2, which leaves X1's block free for X1. The
            // first chain that passes every check is committed.
            try
            {
                // Original Student Variable
                Class checkClassSwapOtherResult1 = null,
                    checkClassSwapOtherResult2 = null;
                // checkClassSwapOtherResult1 becomes the new place for the student's O2,
                // checkClassSwapOtherResult2 the partner's new class, and fetchClassResultO1 the
                // partner's current seat in X2; all three start null and are set inside the loops.
                Class fetchClassResultO1 = null;
                // One SystemLog instance serves the whole call and is filled only after a swap has
                // been committed, and only when debug or file logging is on.
                SystemLog systemLog = new SystemLog();

                // Checking all the movable class in the student timetable
                foreach (Class classO1 in student.AllocatedClasses) // check original student's movable class O1
                {
                    // Each held class O1 is paired with each candidate class of each subject in
                    // the requested choice, and every pair runs the inner loops over X2, O2,
                    // partners and their classes. The work grows with the product of all these
                    // counts.
                    foreach (Subject subject in choice.Subjects)    // loop qualifed subject of student
                    {
                        // ClassesByOrder receives true when the student's NumberOfUnit is below
                        // the number of entries in the worker's blockCollection field. The order
                        // it returns is the order in which candidates X1 are tried, so the first
                        // candidate that fits wins.
                        foreach (Class classX1 in subject.ClassesByOrder(
                            student.NumberOfUnit < blockCollection.Count)) // loop qualifed classes of student
                        {
                            // Candidates without a block are skipped, because every later test
                            // compares block codes and reads Block.IsCompulsory.
                            if (classX1.Block != null)
                            {
                                // A student with RestrictToCompulsory set may only be given
                                // candidates in compulsory blocks; for other students the block's
                                // flag does not matter.
                                if (!student.RestrictToCompulsory || classX1.Block.IsCompulsory)        // check student is compulsory block
                                {
                                    // X1 must share O1's block, so taking X1 means giving up O1.
                                    // O1's allocation must not be fixed. X1 must still have room,
                                    // because the student is added to it without anyone leaving.
                                    if (classX1.Block.Code == classO1.Block.Code &&        // check TBD block must be conflict with the student timetable
                                        !classO1.GetAllocation(student).isFixed &&  // check student class O1 is not moved before
                                        !classX1.ReachCapacity)     // chekc exist enough vacancy(X1) to move
                                    {
                                        // X2 runs over every class of O1's subject, O1 itself
                                        // included; the block test below leaves out O1 and any
                                        // other class in O1's block. Moving the student into X2
                                        // keeps the subject but vacates O1's block.
                                        foreach (Class classX2 in classO1.Subject.Classes)
                                        {
                                            // The student's own RestrictToCompulsory flag also
                                            // limits which X2 the student may move into.
                                            if (!student.RestrictToCompulsory || classX2.Block.IsCompulsory)    // classX2 must be Compulsory
                                            {
                                                // X2 must sit in a different block that the student
                                                // already occupies, and it must be full. Because X2
                                                // is full, the student can enter it only by taking a
                                                // partner's seat, which is what the partner search
                                                // below provides.
                                                if (classO1.Block.Code != classX2.Block.Code &&
                                                student.IsBlockAllocated(classX2.Block) &&  // check allocated class X2 also conflict with other classes in the student timetable
                                                classX2.ReachCapacity)  // check no vacancy(X2) for allocation
                                                {
                                                    // Example: the student holds Math in block A (O1)
                                                    // and wants Art in block A (X1), which has room.
                                                    // Math also runs full in block B (X2), where the
                                                    // student holds History (O2). If History can go to
                                                    // block C, and a partner in Math B can move to
                                                    // another Math class or into Math A, the student
                                                    // ends with Math B, History C and Art A.
                                                    foreach (Class classO2 in student.AllocatedClasses) // classO1 && classO2 must be movable
                                                    {
                                                        // O2 is the student's own non-fixed class in X2's
                                                        // block, which has to move before the student can
                                                        // take X2. O2's subject code must differ from X2's.
                                                        if (classO2.Block.Code == classX2.Block.Code &&
                                                            !classO2.GetAllocation(student).isFixed &&
                                                            classO2.Subject.Code != classX2.Subject.Code)
                                                        {
                                                            // Movable for classO1
                                                            checkClassSwapOtherResult1 = checkClassMovable(student, classO2, false, assignedBlockCode);   // check classO2 timeblock is movable for destion student

                                                            // checkClassMovable was asked, with false and the
                                                            // given assignedBlockCode, for a place to move O2. A
                                                            // null result drops this O2, and the next held class
                                                            // in X2's block is tried.
                                                            if (checkClassSwapOtherResult1 != null)
                                                            {
                                                                // search destination student
                                                                // Destination Student Variable

                                                                IEnumerable<Student> targetStudentCollection;
                                                                // The guard at the top admits only
                                                                // FairFirstChoiceFirst, so partners are visited in
                                                                // studentCollection's reverse allocation order here.
                                                                if (distributionOption == AllocationDistributionOption.FairFirstChoiceFirst)
                                                                {
                                                                    targetStudentCollection = studentCollection.OrderByReverseAllocationOrder;
                                                                }
                                                                else
                                                                {
                                                                    targetStudentCollection = studentCollection.OrderByAllocationOrder;
                                                                }

                                                                // Partners are tried one by one. A failed check
                                                                // moves on to the next partner, and the first commit
                                                                // leaves the method.
                                                                foreach (Student targetStudent in targetStudentCollection)
                                                                {
                                                                    // This is reset for each partner, so a seat found in
                                                                    // an earlier partner's timetable is never used for
                                                                    // this one.
                                                                    fetchClassResultO1 = null;
                                                                    // The partner's seat in X2 is searched for: a class
                                                                    // in O2's block with X2's class code whose
                                                                    // allocation is not fixed. The first match ends the
                                                                    // search.
                                                                    foreach (Class classO3 in targetStudent.AllocatedClasses) // check movable class O3
                                                                    {
                                                                        if (classO3.Block.Code == classO2.Block.Code &&
                                                                            !classO3.GetAllocation(targetStudent).isFixed &&
                                                                            classO3.Code == classX2.Code)
                                                                        {
                                                                            fetchClassResultO1 = classO3;
                                                                            break;
                                                                        }
                                                                    }

                                                                    // Partners without a movable seat in X2 are passed
                                                                    // over. For the rest, checkClassMovable is called
                                                                    // with false and an empty block code to find another
                                                                    // class for the partner, and the result goes into
                                                                    // checkClassSwapOtherResult2.
                                                                    if (fetchClassResultO1 != null)
                                                                    {
                                                                        // Movable for classO1 to student
                                                                        checkClassSwapOtherResult2 = checkClassMovable(targetStudent, fetchClassResultO1, false, "");

                                                                        // swap
                                                                        if (checkClassSwapOtherResult2 != null ||
                                                                           !targetStudent.IsBlockAllocated(classO1.Block))
                                                                        {
                                                                            // When no other class was found, the partner can
                                                                            // still go ahead if they hold nothing in O1's block:
                                                                            // they then take O1, the seat the student gives up.
                                                                            // Example: a partner in Math B with no class in
                                                                            // block A receives Math A.
                                                                            if (checkClassSwapOtherResult2 == null)
                                                                            {
                                                                                checkClassSwapOtherResult2 = classO1;
                                                                                // O1 is used for the partner only when its block
                                                                                // meets the partner's own RestrictToCompulsory rule.
                                                                                // The continue belongs to the partner loop, so the
                                                                                // next partner is tried rather than the next class.
                                                                                if (targetStudent.RestrictToCompulsory && 
                                                                                    !classO1.Block.IsCompulsory)
                                                                                {
                                                                                    continue;
                                                                                }
                                                                            }

                                                                            // The partner's current allocation is read before
                                                                            // anything is withdrawn, so its SubjectSeq can be
                                                                            // given again when the partner's choice is allocated
                                                                            // anew.
                                                                            Allocation fetchClassO1Allocation = fetchClassResultO1.GetAllocation(targetStudent);
                                                                            // The whole choice that the partner's X2 seat
                                                                            // belongs to is withdrawn and allocated again later,
                                                                            // not just that one class.
                                                                            Choice tagetChoice = targetStudent.GetChoiceUsingAllocationByClass(fetchClassResultO1);

                                                                            List<Class> targetClassOList = new List<Class>();
                                                                            // The empty list made on the line before is replaced
                                                                            // at once. This list, for the partner's choice
                                                                            // relative to the seat in X2, feeds the partner-side
                                                                            // check and later receives the partner's new class
                                                                            // before being allocated under the same choice.
                                                                            targetClassOList = getClassListByChoice(targetStudent, tagetChoice, fetchClassResultO1);

                                                                            // Original Student Variable

                                                                            Allocation classSourceAllocation = classO1.GetAllocation(student);
                                                                            // O1's choice is read now; after the Withdraw calls
                                                                            // it could not be looked up from the class any more
                                                                            // through this allocation.
                                                                            Choice sourceStudentCurrentChoice = student.GetChoiceUsingAllocationByClass(classO1);

                                                                            // O2's allocation is kept so that its SubjectSeq can
                                                                            // be given again when O2's choice is allocated anew.
                                                                            Allocation classTargetAllocation = classO2.GetAllocation(student);
                                                                            // O1 and O2 may belong to one choice. isChoiceEqual
                                                                            // on the two results below decides whether one or
                                                                            // two of the student's choices are withdrawn and how
                                                                            // the lists are rebuilt.
                                                                            Choice targetStudentCurrentChoice = student.GetChoiceUsingAllocationByClass(classO2);

                                                                            // studentXList is built for O1's choice and
                                                                            // targetStudentXList for O2's choice; both belong to
                                                                            // the student, not to the partner.
                                                                            List<Class> studentXList = new List<Class>();
                                                                            List<Class> targetStudentXList = new List<Class>();

                                                                            // The conflict list holds the classes being given up
                                                                            // and the all-classes list the classes that would be
                                                                            // held, in the form isCompulsoryBecomeEmpty takes
                                                                            // them.
                                                                            List<Class> conflictClassList = new List<Class>();
                                                                            List<Class> allClassList = new List<Class>();

                                                                            // On the partner's side, only the seat in X2 is
                                                                            // given up.
                                                                            conflictClassList.Add(fetchClassResultO1);

                                                                            // The partner's gains are the new class, which may
                                                                            // be O1, plus the rest of the partner's choice.
                                                                            allClassList.Add(checkClassSwapOtherResult2);
                                                                            allClassList.AddRange(targetClassOList);
                                                                            // This is the partner-side check; the swap goes on
                                                                            // only when isCompulsoryBecomeEmpty returns false
                                                                            // for these two lists.
                                                                            if (!isCompulsoryBecomeEmpty(allClassList, conflictClassList))
                                                                            {
                                                                                List<Class> selectedClassList = new List<Class>();
                                                                                List<Class> allSelectedClassList = new List<Class>();

                                                                                // On the student's side, O1 is always given up.
                                                                                allSelectedClassList.Add(classO1);
                                                                                // O2 is listed as a separate loss only when it lies
                                                                                // in a different choice from O1.
                                                                                if (!isChoiceEqual(sourceStudentCurrentChoice, targetStudentCurrentChoice))
                                                                                {
                                                                                    allSelectedClassList.Add(classO2);
                                                                                }

                                                                                // The student's gains start with X2, the new place
                                                                                // for O2 and the wanted X1.
                                                                                selectedClassList.Add(classX2);
                                                                                selectedClassList.Add(checkClassSwapOtherResult1);
                                                                                selectedClassList.Add(classX1);

                                                                                // With one shared choice, only the list taken
                                                                                // relative to O2 is added. With two choices, the
                                                                                // lists for both choices are added.
                                                                                if (isChoiceEqual(sourceStudentCurrentChoice, targetStudentCurrentChoice))
                                                                                {
                                                                                    targetStudentXList = getClassListByChoice(student, targetStudentCurrentChoice, classO2);
                                                                                    selectedClassList.AddRange(targetStudentXList);
                                                                                }
                                                                                else
                                                                                {
                                                                                    studentXList = getClassListByChoice(student, sourceStudentCurrentChoice, classO1);
                                                                                    targetStudentXList = getClassListByChoice(student, targetStudentCurrentChoice, classO2);
                                                                                    selectedClassList.AddRange(studentXList);
                                                                                    selectedClassList.AddRange(targetStudentXList);
                                                                                }
                                                                                // A pre-assigned class, when given, counts among the
                                                                                // student's gains here and is allocated together
                                                                                // with X1 at the end.
                                                                                if (preAssignedClass != null)
                                                                                {
                                                                                    selectedClassList.Add(preAssignedClass);
                                                                                }

                                                                                // Nothing has been changed before this test. Past it
                                                                                // the swap is committed with no further checks, so
                                                                                // every condition must already hold here.
                                                                                if (!isCompulsoryBecomeEmpty(selectedClassList, allSelectedClassList))
                                                                                {
                                                                                    // The partner's choice is withdrawn first. It is
                                                                                    // allocated again only after the student's choices
                                                                                    // are withdrawn, which matters when the partner's
                                                                                    // new class is O1.
                                                                                    targetStudent.Withdraw(tagetChoice);
                                                                                    LogFineTuningResults(targetStudent, "FineTuneSwapOther60 Withdraw", "", fetchClassResultO1.ToString());
                                                                             
                                                                                    // studentXList is taken again right before O1's
                                                                                    // choice is withdrawn, while that choice is still
                                                                                    // allocated.
                                                                                    studentXList = getClassListByChoice(student, sourceStudentCurrentChoice, classO1);
                                                                                    student.Withdraw(sourceStudentCurrentChoice);
                                                                                    LogFineTuningResults(student, "FineTuneSwapOther60 Withdraw", "", classO1.ToString());
                                                                                    // The choice itself is also logged, so the log shows
                                                                                    // which of the student's choices was removed.
                                                                                    LogFineTuningResults(student, "FineTuneSwapOther60 Withdraw Choice", "", sourceStudentCurrentChoice.ToString());

                                                                                    // A separate choice for O2 is withdrawn only when it
                                                                                    // differs from O1's, so a shared choice is never
                                                                                    // withdrawn twice.
                                                                                    if (!isChoiceEqual(sourceStudentCurrentChoice, targetStudentCurrentChoice))
                                                                                    {
                                                                                        targetStudentXList = getClassListByChoice(student, targetStudentCurrentChoice, classO2);
                                                                                        student.Withdraw(targetStudentCurrentChoice);
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther60 Withdraw Choice", "", targetStudentCurrentChoice.ToString());
                                                                                    }

                                                                                    // The partner's list gets the new class and is
                                                                                    // allocated under the same choice and former
                                                                                    // SubjectSeq. By now the student has left O1, so O1
                                                                                    // can be handed to the partner.
                                                                                    targetClassOList.Add(checkClassSwapOtherResult2);
                                                                                    targetStudent.Allocate(tagetChoice, targetClassOList, fetchClassO1Allocation.SubjectSeq);
                                                                                    LogFineTuningResults(targetStudent, "FineTuneSwapOther60 Successfully", checkClassSwapOtherResult2.ToString(), "");

                                                                                    // With a shared choice, the student's list is
                                                                                    // rebuilt as exactly X2 and the new place for O2,
                                                                                    // allocated under O1's former SubjectSeq.
                                                                                    if (isChoiceEqual(sourceStudentCurrentChoice, targetStudentCurrentChoice))
                                                                                    {
                                                                                        studentXList.Clear();
                                                                                        studentXList.Add(classX2);
                                                                                        studentXList.Add(checkClassSwapOtherResult1);
                                                                                        student.Allocate(sourceStudentCurrentChoice, studentXList, classSourceAllocation.SubjectSeq);
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther60 Successfully", classX2.ToString(), "");
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther60 Successfully", checkClassSwapOtherResult1.ToString(), "");
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // With two choices, X2 joins the rest of O1's choice
                                                                                        // and the new place for O2 joins the rest of O2's
                                                                                        // choice, each under its own former SubjectSeq.
                                                                                        studentXList.Add(classX2);
                                                                                        student.Allocate(sourceStudentCurrentChoice, studentXList, classSourceAllocation.SubjectSeq);

                                                                                        targetStudentXList.Add(checkClassSwapOtherResult1);
                                                                                        student.Allocate(targetStudentCurrentChoice, targetStudentXList, classTargetAllocation.SubjectSeq);

                                                                                        LogFineTuningResults(student, "FineTuneSwapOther60 Successfully", classX2.ToString(), "");
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther60 Successfully", checkClassSwapOtherResult1.ToString(), "");
                                                                                    }

                                                                                    // targetClassOList is reused for the student's new
                                                                                    // choice: X1, plus the pre-assigned class when one
                                                                                    // is given.
                                                                                    targetClassOList.Clear();
                                                                                    targetClassOList.Add(classX1);

                                                                                    if (preAssignedClass != null)
                                                                                    {
                                                                                        targetClassOList.Add(preAssignedClass);
                                                                                    }

                                                                                    // _subjectSeq is a worker field shared across calls
                                                                                    // and is raised before use. For example, 12 becomes
                                                                                    // 13, and 13 is stored with this allocation and
                                                                                    // written to the log.
                                                                                    _subjectSeq++;
                                                                                    // When orgChoice is given, X1 is allocated under it
                                                                                    // instead of choice, and the log takes its subject
                                                                                    // codes from it too.
                                                                                    if (orgChoice == null)
                                                                                    {
                                                                                        student.Allocate(choice, targetClassOList, _subjectSeq);
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther60 Successfully", classX1.ToString(), "");
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        student.Allocate(orgChoice, targetClassOList, _subjectSeq);
                                                                                        LogFineTuningResults(student, "FineTuneSwapOther60 Successfully", classX1.ToString(), "");
                                                                                    }

                                                                                    // The single | evaluates both flags and gives the
                                                                                    // same result as || here. The log row is built when
                                                                                    // either kind of logging is on.
                                                                                    if (debugLog | fileLog)
                                                                                    {
                                                                                        // This step name tells this swap apart in the log
                                                                                        // from the "Fine-tune 4 Success" rows written by
                                                                                        // FineTuneSwapOther70.
                                                                                        systemLog.StepName = "Fine-tune 3.6 Success";
                                                                                        systemLog.Parameter = "";
                                                                                        // The time is local, and the cycle number comes from
                                                                                        // the worker's _cycleCount field.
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
                                                                                        // SubjectOption is always taken from choice's
                                                                                        // Priority, even when orgChoice supplied the subject
                                                                                        // codes above.
                                                                                        systemLog.SubjectOption = choice.Priority.Value;
                                                                                        systemLog.SubjectSeq = _subjectSeq;

                                                                                        // Result gives the block codes of X1 and any
                                                                                        // pre-assigned class, the student's two moved
                                                                                        // classes, the partner's number and the partner's
                                                                                        // new class. The labels Target Subject 1 and Target
                                                                                        // Block 1 appear twice, first for X2 and then for
                                                                                        // the partner's class.
                                                                                        systemLog.Result = "Time Block=" + getBlockCodeFromClasses(targetClassOList, " : ") +
                                                                                            ", Target Subject 1=" + classX2.Subject.Code +
                                                                                            ", Target Block 1=" + classX2.Block.Code +
                                                                                            ", Target Subject 2=" + checkClassSwapOtherResult1.Subject.Code +
                                                                                            ", Target Block 2=" + checkClassSwapOtherResult1.Block.Code +
                                                                                            ", Target Student=" + targetStudent.Number +
                                                                                            ", Target Subject 1=" + checkClassSwapOtherResult2.Subject.Code +
                                                                                            ", Target Block 1=" + checkClassSwapOtherResult2.Block.Code;

                                                                                        systemLogBLL.InsertSystemLog(systemLog);
                                                                                    }

                                                                                    if (debugLog)
                                                                                    {
                                                                                        // In debug mode, progress is reported with 0 so the
                                                                                        // UI can show the latest step.
                                                                                        backWorker.ReportProgress(0);

                                                                                        // The allocation thread then blocks until
                                                                                        // allocationPauseEvent is set elsewhere. Being an
                                                                                        // AutoResetEvent, one Set releases one wait and
                                                                                        // resets the event, so each debug step needs its own
                                                                                        // Set.
                                                                                        allocationPauseEvent.WaitOne();
                                                                                    }
                                                                                    if (fileLog)
                                                                                    {
                                                                                        // LogStatus is set before ErrorRoutine is called
                                                                                        // with the latest log row, formatted with ", "
                                                                                        // separators.
                                                                                        FileLoggerBLL.LogStatus = true;
                                                                                        FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                                                                    }

                                                                                    // Only one swap is committed per call: the caller
                                                                                    // gets true and the loops are not resumed.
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
                // This is reached when every combination failed; in that case nothing was
                // withdrawn or allocated, since all changes come after the second check.
                return false;
            }
            catch (Exception)
            {
                // Any exception is caught and reported as false, the same result as when no swap
                // was found.
                return false;
            }
        }

        /// <summary>
        /// Swap Other block for 70 percent
        /// </summary>
        /// <returns>The tune swap other70.</returns>
        /// <param name="student">Student.</param>
        /// <param name="choice">Choice.</param>
        /// <param name="backWorker">Back worker.</param>
        /// <param name="allocationPauseEvent">Allocation pause event.</param>
        /// <param name="systemLogBLL">System log BL.</param>
        /// <param name="debugLog">If set to <c>true</c> debug log.</param>
        /// <param name="fileLog">If set to <c>true</c> file log.</param>
        /// <param name="preAssignedClass">Pre assigned class.</param>
        /// <param name="orgChoice">Org choice.</param>
        /// <param name="assignedBlockCode">Assigned block code.</param>
        /// <param name="distributionOption">Distribution option</param>
        private bool FineTuneSwapOther70(
            Student student,
            Choice choice,
            BackgroundWorker backWorker,
            AutoResetEvent allocationPauseEvent,
            SystemLogBLL systemLogBLL,
            bool debugLog,
            bool fileLog,
            string assignedBlockCode,
            Class preAssignedClass,
            Choice orgChoice,
            AllocationDistributionOption distributionOption)
        {
            // can be applicable to Fair First Choice First algorithm only
            if (distributionOption != AllocationDistributionOption.FairFirstChoiceFirst)
            {
                // Under any other distribution option this pass is skipped and returns false
                // without touching a timetable.
                return false;
            }

            // A trade between the student and one partner is tried. The student moves a held class
            // X1 into X2 of the same subject in a block where they hold a movable O2, and moves O2
            // to movableClassO1. The partner moves into X1 and O2. Example: the student has Math A
            // and History B and wants Art A, and History can go to C. A partner with Math B and
            // History C ends with Math A and History B, while the student ends with Math B,
            // History C and Art A.
            try
            {
                // Original Student Variable
                Class movableClassO1 = null;
                // targetClassX1 and targetClassO2 are the classes the partner would move into,
                // while fetchClassS1 and fetchClassS2 are the partner's current seats they would
                // leave.
                Class targetClassX1 = null, targetClassO2 = null;
                Class fetchClassS1 = null, fetchClassS2 = null;
                // As in FineTuneSwapOther60, the log row is filled only after a commit, when
                // logging is on.
                SystemLog systemLog = new SystemLog();

                // Checking all the movable class in the student timetable
                foreach (Class classX1 in student.AllocatedClasses) // check original student's movable class O1
                {
                    // The roles are named the other way round here: classX1 is the student's held
                    // class, and classO1block is the wanted candidate from the choice.
                    foreach (Subject subject in choice.Subjects)    // loop qualifed subject of student
                    {
                        // The flag works as in FineTuneSwapOther60: it is true when the student's
                        // NumberOfUnit is below the number of blocks in blockCollection.
                        foreach (Class classO1block in subject.ClassesByOrder(
                            student.NumberOfUnit < blockCollection.Count)) // loop qualifed classes of student
                        {
                            if (classO1block.Block != null)
                            {
                                // A compulsory-only student may only take a wanted class in a
                                // compulsory block.
                                if (!student.RestrictToCompulsory || classO1block.Block.IsCompulsory)        // check student is compulsory block
                                {
                                    // The wanted class must share the held class's block and still
                                    // have room, and the held class must not be fixed.
                                    if (classO1block.Block.Code == classX1.Block.Code &&        // check TBD block must be conflict with the student timetable
                                        !classX1.GetAllocation(student).isFixed &&  // check student class O1 is not moved before
                                        !classO1block.ReachCapacity)     // chekc exist enough vacancy(X1) to move
                                    {
                                        // X2 runs over every class of the held class's subject;
                                        // those in the held class's own block are left out by the
                                        // test below.
                                        foreach (Class classX2 in classX1.Subject.Classes)
                                        {
                                            if (!student.RestrictToCompulsory || classX2.Block.IsCompulsory)    // classX2 must be Compulsory
                                            {
                                                // Unlike FineTuneSwapOther60, X2 is not required to
                                                // be full here, and its capacity is not checked.
                                                if (classX1.Block.Code != classX2.Block.Code &&
                                                student.IsBlockAllocated(classX2.Block))  // check allocated class X2 also conflict with other classes in the student timetable
                                                {
                                                    foreach (Class classO2 in student.AllocatedClasses) // classO1 && classO2 must be movable
                                                    {
                                                        // O2 is the student's non-fixed class in X2's block,
                                                        // with a subject code different from X2's.
                                                        if (classO2.Block.Code == classX2.Block.Code &&
                                                            !classO2.GetAllocation(student).isFixed &&
                                                            classO2.Subject.Code != classX2.Subject.Code)
                                                        {
                                                            // Movable for split classO1
                                                            movableClassO1 = checkClassMovable(student, classO2, true, assignedBlockCode);

                                                            // checkClassMovable is called with true here, where
                                                            // FineTuneSwapOther60 passes false. A null result
                                                            // drops this O2.
                                                            if (movableClassO1 != null)
                                                            {
                                                                // search destination student

                                                                IEnumerable<Student> targetStudentCollection;
                                                                // Only FairFirstChoiceFirst gets past the guard, so
                                                                // partners come in reverse allocation order.
                                                                if (distributionOption == AllocationDistributionOption.FairFirstChoiceFirst)
                                                                {
                                                                    targetStudentCollection = studentCollection.OrderByReverseAllocationOrder;
                                                                }
                                                                else
                                                                {
                                                                    targetStudentCollection = studentCollection.OrderByAllocationOrder;
                                                                }

                                                                // Destination Student Variable
                                                                foreach (Student targetStudent in targetStudentCollection)
                                                                {
                                                                    // Both move targets are reset for each partner, and
                                                                    // each is set only in the branch that also sets
                                                                    // fetchClassS1 or fetchClassS2. So when both are
                                                                    // non-null below, both seats belong to this partner.
                                                                    targetClassX1 = null;
                                                                    targetClassO2 = null;
                                                                    // Every class of the partner is tested against both
                                                                    // branches below, and the loop does not stop early.
                                                                    foreach (Class classO3 in targetStudent.AllocatedClasses) // check movable class O3
                                                                    {
                                                                        // First seat: a non-fixed partner class in O2's
                                                                        // block with the held class's subject. The partner
                                                                        // gives it up so that the student can bring that
                                                                        // subject into this block.
                                                                        if (classO3.Block.Code == classO2.Block.Code &&
                                                                            !classO3.GetAllocation(targetStudent).isFixed &&
                                                                            classO3.Subject.Code == classX1.Subject.Code)
                                                                        {
                                                                            fetchClassS1 = classO3;
                                                                            // Among that subject's classes, the one with the
                                                                            // held class's code and block is picked. The loop
                                                                            // does not stop at a match, so the last matching
                                                                            // class is kept.
                                                                            foreach (Class classO3block in classO3.Subject.Classes)
                                                                            {
                                                                                // The partner's own RestrictToCompulsory flag limits
                                                                                // the classes the partner may move into.
                                                                                if (!targetStudent.RestrictToCompulsory || classO3block.Block.IsCompulsory)
                                                                                {
                                                                                    // The partner must have no class already assigned in
                                                                                    // that block, as reported by isBlockAssigned.
                                                                                    if (classO3block.Code == classX1.Code &&
                                                                                    classO3block.Block.Code == classX1.Block.Code &&
                                                                                        !isBlockAssigned(targetStudent, classO3block.Block))
                                                                                    {
                                                                                        targetClassX1 = classO3block;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                        // Second seat: a non-fixed partner class with
                                                                        // movableClassO1's block and code, the place the
                                                                        // student's O2 is moving to. It is tested
                                                                        // independently of the first branch.
                                                                        if (classO3.Block.Code == movableClassO1.Block.Code &&
                                                                            !classO3.GetAllocation(targetStudent).isFixed &&
                                                                            classO3.Code == movableClassO1.Code)
                                                                        {
                                                                            fetchClassS2 = classO3;
                                                                            foreach (Class classO3block in classO3.Subject.Classes)
                                                                            {
                                                                                if (!targetStudent.RestrictToCompulsory || classO3block.Block.IsCompulsory)
                                                                                {
                                                                                    // From there the partner would move into the class
                                                                                    // with O2's code and block, the seat the student
                                                                                    // leaves. No isBlockAssigned test is made for this
                                                                                    // move.
                                                                                    if (classO3block.Code == classO2.Code &&
                                                                                    classO3block.Block.Code == classO2.Block.Code)
                                                                                    {
                                                                                        targetClassO2 = classO3block;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                    // The trade needs both of the partner's moves; if
                                                                    // either is missing, the next partner is tried.
                                                                    if (targetClassX1 != null && targetClassO2 != null)
                                                                    {
                                                                        // search destination student
                                                                        Allocation targetO2Allocation = fetchClassS1.GetAllocation(targetStudent);
                                                                        // The choices and allocations behind both partner
                                                                        // seats are read before any Withdraw, and their
                                                                        // SubjectSeq values are given again at
                                                                        // re-allocation.
                                                                        Choice targetO2Choice = targetStudent.GetChoiceUsingAllocationByClass(fetchClassS1);

                                                                        Allocation targetO3Allocation = fetchClassS2.GetAllocation(targetStudent);
                                                                        Choice targetO3Choice = targetStudent.GetChoiceUsingAllocationByClass(fetchClassS2);

                                                                        List<Class> targetStudentO1List = new List<Class>();
                                                                        // This list for the partner's first seat later
                                                                        // receives targetClassX1 and is allocated under the
                                                                        // same choice.
                                                                        targetStudentO1List = getClassListByChoice(targetStudent, targetO2Choice, fetchClassS1);

                                                                        List<Class> targetStudentO3List = new List<Class>();

                                                                        // Original Student Variable
                                                                        Allocation sourceO1Allocation = classX1.GetAllocation(student);
                                                                        // The student's choices for the held class and for
                                                                        // O2 are read now, while those allocations still
                                                                        // exist.
                                                                        Choice sourceO1Choice = student.GetChoiceUsingAllocationByClass(classX1);

                                                                        Allocation sourceO2Allocation = classO2.GetAllocation(student);
                                                                        Choice sourceO2Choice = student.GetChoiceUsingAllocationByClass(classO2);

                                                                        List<Class> studentO3List = new List<Class>();
                                                                        // This list, for the held class's choice, is used in
                                                                        // the check when that choice differs from O2's, and
                                                                        // it is rebuilt at allocation time.
                                                                        studentO3List = getClassListByChoice(student, sourceO1Choice, classX1);

                                                                        List<Class> sourceStudentO1List = new List<Class>();

                                                                        List<Class> targetSelectedClassList = new List<Class>();
                                                                        List<Class> targetConflictClassList = new List<Class>();
                                                                        // Partner check: both seats the partner leaves are
                                                                        // losses. The gains are targetClassX1, targetClassO2
                                                                        // and the partner's choice lists.
                                                                        targetConflictClassList.Add(fetchClassS1);
                                                                        // With one shared partner choice, only the list
                                                                        // relative to fetchClassS2 is added. With two
                                                                        // choices, the list relative to fetchClassS1 is
                                                                        // added as well.
                                                                        if (isChoiceEqual(targetO2Choice, targetO3Choice))
                                                                        {
                                                                            targetConflictClassList.Add(fetchClassS2);
                                                                            targetStudentO3List = getClassListByChoice(targetStudent, targetO3Choice, fetchClassS2);
                                                                            targetSelectedClassList.AddRange(targetStudentO3List);
                                                                        }
                                                                        else
                                                                        {
                                                                            targetConflictClassList.Add(fetchClassS2);
                                                                            targetStudentO3List = getClassListByChoice(targetStudent, targetO3Choice, fetchClassS2);
                                                                            targetSelectedClassList.AddRange(targetStudentO3List);
                                                                            targetSelectedClassList.AddRange(targetStudentO1List);
                                                                        }
                                                                        targetSelectedClassList.Add(targetClassX1);
                                                                        targetSelectedClassList.Add(targetClassO2);

                                                                        // The student's side is checked only when
                                                                        // isCompulsoryBecomeEmpty returns false for the
                                                                        // partner's side.
                                                                        if (!isCompulsoryBecomeEmpty(targetSelectedClassList, targetConflictClassList))
                                                                        {
                                                                            List<Class> selectedClassList = new List<Class>();
                                                                            List<Class> allSelectedClassList = new List<Class>();
                                                                            // Student check: the held class and O2 are both
                                                                            // losses in either branch below, and only the choice
                                                                            // lists added differ.
                                                                            allSelectedClassList.Add(classX1);
                                                                            if (isChoiceEqual(sourceO1Choice, sourceO2Choice))
                                                                            {
                                                                                sourceStudentO1List = getClassListByChoice(student, sourceO2Choice, classO2);
                                                                                allSelectedClassList.Add(classO2);
                                                                                selectedClassList.AddRange(sourceStudentO1List);
                                                                            }
                                                                            else
                                                                            {
                                                                                sourceStudentO1List = getClassListByChoice(student, sourceO2Choice, classO2);
                                                                                allSelectedClassList.Add(classO2);
                                                                                selectedClassList.AddRange(sourceStudentO1List);
                                                                                // The list for the held class's choice is added only
                                                                                // when that choice differs from O2's.
                                                                                selectedClassList.AddRange(studentO3List);
                                                                            }
                                                                            // The student's gains are X2, movableClassO1, the
                                                                            // wanted class and any pre-assigned class.
                                                                            selectedClassList.Add(classX2);
                                                                            selectedClassList.Add(movableClassO1);
                                                                            selectedClassList.Add(classO1block);
                                                                            if (preAssignedClass != null)
                                                                            {
                                                                                selectedClassList.Add(preAssignedClass);
                                                                            }

                                                                            // Past this test the trade is committed; nothing was
                                                                            // changed before it.
                                                                            if (!isCompulsoryBecomeEmpty(selectedClassList, allSelectedClassList))
                                                                            {
                                                                                // All affected choices are withdrawn before any
                                                                                // Allocate, each shared choice only once, so each
                                                                                // side can take the seats the other leaves.
                                                                                targetStudent.Withdraw(targetO2Choice);
                                                                                if (!isChoiceEqual(targetO2Choice, targetO3Choice))
                                                                                {
                                                                                    // The list for the second partner choice is taken
                                                                                    // again right before it is withdrawn; the list for
                                                                                    // the first choice was taken before any change.
                                                                                    targetStudentO3List = getClassListByChoice(targetStudent, targetO3Choice, fetchClassS2);
                                                                                    targetStudent.Withdraw(targetO3Choice);
                                                                                }

                                                                                // The held class's choice is withdrawn, and O2's
                                                                                // choice is withdrawn as well when it is a different
                                                                                // one.
                                                                                student.Withdraw(sourceO1Choice);
                                                                                if (!isChoiceEqual(sourceO1Choice, sourceO2Choice))
                                                                                {
                                                                                    sourceStudentO1List = getClassListByChoice(student, sourceO2Choice, classO2);
                                                                                    student.Withdraw(sourceO2Choice);
                                                                                }

                                                                                // With one shared partner choice, its list becomes
                                                                                // exactly targetClassX1 and targetClassO2, allocated
                                                                                // under fetchClassS1's former SubjectSeq.
                                                                                if (isChoiceEqual(targetO2Choice, targetO3Choice))
                                                                                {
                                                                                    targetStudentO1List.Clear();
                                                                                    targetStudentO1List.Add(targetClassX1);
                                                                                    targetStudentO1List.Add(targetClassO2);
                                                                                    targetStudent.Allocate(targetO2Choice, targetStudentO1List, targetO2Allocation.SubjectSeq);
                                                                                }
                                                                                else
                                                                                {
                                                                                    // With two partner choices, each list gets its own
                                                                                    // new class and keeps its own former SubjectSeq.
                                                                                    targetStudentO1List.Add(targetClassX1);
                                                                                    targetStudent.Allocate(targetO2Choice, targetStudentO1List, targetO2Allocation.SubjectSeq);

                                                                                    targetStudentO3List.Add(targetClassO2);
                                                                                    targetStudent.Allocate(targetO3Choice, targetStudentO3List, targetO3Allocation.SubjectSeq);
                                                                                }

                                                                                // With one shared student choice, its list becomes
                                                                                // exactly X2 and movableClassO1 under the held
                                                                                // class's former SubjectSeq.
                                                                                if (isChoiceEqual(sourceO1Choice, sourceO2Choice))
                                                                                {
                                                                                    studentO3List.Clear();
                                                                                    studentO3List.Add(classX2);
                                                                                    studentO3List.Add(movableClassO1);

                                                                                    student.Allocate(sourceO1Choice, studentO3List, sourceO1Allocation.SubjectSeq);
                                                                                }
                                                                                else
                                                                                {
                                                                                    // With two student choices, X2 joins the held
                                                                                    // class's choice and movableClassO1 joins O2's
                                                                                    // choice, each under its former SubjectSeq.
                                                                                    studentO3List.Add(classX2);
                                                                                    student.Allocate(sourceO1Choice, studentO3List, sourceO1Allocation.SubjectSeq);

                                                                                    sourceStudentO1List.Add(movableClassO1);
                                                                                    student.Allocate(sourceO2Choice, sourceStudentO1List, sourceO2Allocation.SubjectSeq);
                                                                                }

                                                                                // The partner's list is reused for the student's new
                                                                                // choice: the wanted class, plus any pre-assigned
                                                                                // class.
                                                                                targetStudentO1List.Clear();
                                                                                targetStudentO1List.Add(classO1block);
                                                                                if (preAssignedClass != null)
                                                                                {
                                                                                    targetStudentO1List.Add(preAssignedClass);
                                                                                }

                                                                                // The shared counter is raised first, so the new
                                                                                // choice gets the next SubjectSeq value, which is
                                                                                // also logged below.
                                                                                _subjectSeq++;
                                                                                // orgChoice, when given, takes the new classes
                                                                                // instead of choice.
                                                                                if (orgChoice == null)
                                                                                {
                                                                                    student.Allocate(choice, targetStudentO1List, _subjectSeq);
                                                                                }
                                                                                else
                                                                                {
                                                                                    student.Allocate(orgChoice, targetStudentO1List, _subjectSeq);
                                                                                }

                                                                                // Either flag turns on the log row; both flags are
                                                                                // evaluated.
                                                                                if (debugLog | fileLog)
                                                                                {
                                                                                    // This step name marks this trade in the log.
                                                                                    systemLog.StepName = "Fine-tune 4 Success";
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
                                                                                    // As in FineTuneSwapOther60, SubjectOption comes
                                                                                    // from choice even when orgChoice supplied the
                                                                                    // subject codes.
                                                                                    systemLog.SubjectOption = choice.Priority.Value;
                                                                                    systemLog.SubjectSeq = _subjectSeq;

                                                                                    // Result gives the block codes of the new choice,
                                                                                    // the partner's number and the partner's two new
                                                                                    // classes; the student's own moves are not listed.
                                                                                    systemLog.Result = "Time Block=" + getBlockCodeFromClasses(targetStudentO1List, " : ") +
                                                                                        ", Target Student=" + targetStudent.Number +
                                                                                        ", Target Subject 1=" + targetClassX1.Subject.Code +
                                                                                        ", Target Block 1=" + targetClassX1.Block.Code +
                                                                                        ", Target Subject 2=" + targetClassO2.Subject.Code +
                                                                                        ", Target Block 2=" + targetClassO2.Block.Code;
                                                                                    systemLogBLL.InsertSystemLog(systemLog);
                                                                                }

                                                                                if (debugLog)
                                                                                {
                                                                                    // Debug mode reports progress with 0 and then blocks
                                                                                    // on allocationPauseEvent until it is set again.
                                                                                    backWorker.ReportProgress(0);

                                                                                    allocationPauseEvent.WaitOne();
                                                                                }
                                                                                if (fileLog)
                                                                                {
                                                                                    // The latest log row is passed to
                                                                                    // FileLoggerBLL.ErrorRoutine after LogStatus is set
                                                                                    // to true.
                                                                                    FileLoggerBLL.LogStatus = true;
                                                                                    FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                                                                }

                                                                                // One trade per call; true stops all the loops.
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

                // No candidate, O2 or partner passed every check, so no timetable was changed.
                return false;
            }
            catch (Exception)
            {
                // Exceptions are caught and reported as false, like a failed search.
                return false;
            }
        }
    }
}
