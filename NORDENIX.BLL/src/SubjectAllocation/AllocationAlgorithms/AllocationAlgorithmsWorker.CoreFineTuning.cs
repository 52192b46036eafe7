/*
 * Four fine-tuning strategies try to place a student's choice when the class it needs is blocked,
 * either by a class the student already holds in that time block or because the class is full.
 * Each one walks nested loops over the student's allocated classes, the choice's subject classes
 * and, for three of them, the other students yielded by generateStudentClassByAllocationOrder. It
 * stops at the first arrangement that checkClassMovable or isCompulsoryBecomeEmpty allows. The
 * affected choices are withdrawn and then re-allocated under their old SubjectSeq, and the target
 * choice is allocated under a newly incremented shared _subjectSeq. Those three other-student
 * strategies run only with the RoundRobin option. Each method returns true after one success,
 * which it may log and pause on, and false when nothing fits or an exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using NORDENIX.BLL.Common;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.SubjectAllocation;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{

    public partial class AllocationAlgorithmsWorker
    {
        /// <summary>
        /// This algorithm swap class in the student selection itself. The idea is to get the full quantity class in the student selection, and look up the empty spareClass found student (S) other subject if he can swap the matching time block class with full quantity class.
        /// Conditions:
        ///     1. The class is not full quantity (N)
        ///     2. The class time block is assigned to one full quantity class (CF) of same subject in student selection
        ///     3. The full quantity class time block (BF) is assigned to other student (T) in another subject (N')
        ///     4. The student (S) has spare class in that same subject (N) at the same time block (SG1BF)
        /// Procedure:
        ///     1. Release the matching time block class of the full quantity class in the student selection (C11)
        ///     2. Move the SG1 block class of student (S) to the the full quantity class time block (SG1BF)
        ///     3. Move back the full quantity class to the time block that (S) got from previous step (SG1BN) 
        ///     4. Move the matching time block that got from step (1) to student (S) in subject (N)
        /// </summary>
        private bool FineTuneSelfSwap2(
            Student student, Choice choice,
            BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog,string assignedBlockCode,
            Class preAssignedClass = null, Choice orgChoice = null)
        {
            // Any exception thrown during the search or the moves is caught below and reported as
            // false, which is the same result as finding no swap at all.
            try
            {
                // Set by checkClassMovable for the current altClass candidate. A null value means
                // that class has nowhere to go, so the next altClass is tried.
                Class movedClass;

                // One record per call is enough, because the method returns right after the only
                // success that fills it.
                var systemLogModel = new SystemLog();

                // sc is a class the student already holds. The outer loop order decides that the
                // first allocated class admitting a swap is the one that gets moved.
                foreach (var sc in student.AllocatedClasses)
                {
                    foreach (var s in choice.Subjects)
                    {
                        // The flag passed is whether the student's NumberOfUnit is below the
                        // number of entries in blockCollection. The order it selects comes from
                        // ClassesByOrder and decides which spare class is tried first.
                        foreach (var spareClass in s.ClassesByOrder(student.NumberOfUnit < blockCollection.Count))
                        {
                            // spareClass must have a block, respect the student's compulsory-only
                            // restriction, still have room and sit in exactly sc's block. That
                            // makes sc the class keeping the student out of it.
                            if (spareClass.Block != null && (!student.RestrictToCompulsory || spareClass.Block.IsCompulsory) && 
                                spareClass.Block.Code == sc.Block.Code && !spareClass.ReachCapacity)
                            {
                                // fsClass ranges over every class of sc's own subject, looking for
                                // another block that sc could move to.
                                foreach (var fsClass in sc.Subject.Classes)
                                {
                                    // fsClass must be in a different block from sc, have room and
                                    // be compulsory if the student is restricted, and sc must not
                                    // be fixed. The student must already use fsClass's block,
                                    // which is why a second class (altClass) has to move as well.
                                    if ((!student.RestrictToCompulsory || fsClass.Block.IsCompulsory) && 
                                        sc.Block.Code != fsClass.Block.Code && !sc.GetAllocation(student).isFixed &&
                                        !fsClass.ReachCapacity && student.IsBlockAllocated(fsClass.Block) )
                                    {
                                        // Example: sc is subject M in block A, spareClass is the
                                        // choice's subject in A, fsClass is M in block B, and
                                        // altClass is the student's subject P in B. P moves to
                                        // movedClass, M moves from A to B, and A is left free for
                                        // spareClass.
                                        foreach (var altClass in student.AllocatedClasses)
                                        {
                                            // When sc is in a compulsory block, the swap is only
                                            // tried if altClass or spareClass is also in a
                                            // compulsory block.
                                            if (sc.Block.IsCompulsory && !altClass.Block.IsCompulsory && !spareClass.Block.IsCompulsory)
                                                continue;

                                            // altClass must be the student's class in fsClass's
                                            // block. It must not be fixed and must not belong to
                                            // fsClass's subject.
                                            if (altClass.Block.Code != fsClass.Block.Code || altClass.GetAllocation(student).isFixed ||
                                                (altClass.Subject.Code == fsClass.Subject.Code))
                                                continue;

                                            // assignedBlockCode is passed through here. The other
                                            // calls to checkClassMovable in this file pass an
                                            // empty string instead.
                                            movedClass = checkClassMovable(student, altClass, false, assignedBlockCode);
                                            if (movedClass != null)
                                            {
                                                // Both choices are looked up before anything is
                                                // withdrawn, while sc and altClass are still
                                                // allocated to the student.
                                                var scChoice = student.GetChoiceUsingAllocationByClass(sc);
                                                var altChoice = student.GetChoiceUsingAllocationByClass(altClass);
                                                // The allocation objects are kept so that both
                                                // choices can be re-allocated under their original
                                                // SubjectSeq values.
                                                var scAlloc = sc.GetAllocation(student);
                                                var altAlloc = altClass.GetAllocation(student);
                                                var updatedClassList = new List<Class>();

                                                // When sc and altClass belong to the same choice,
                                                // one Withdraw clears it. The choice is then
                                                // allocated again with a list holding only fsClass
                                                // and movedClass.
                                                if (isChoiceEqual(scChoice, altChoice))
                                                {
                                                    student.Withdraw(scChoice);
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Withdrawn" , "" , scChoice.ToString());
                                                    updatedClassList.Add(fsClass);
                                                    updatedClassList.Add(movedClass);
                                                    student.Allocate(scChoice, updatedClassList, scAlloc.SubjectSeq);                                                                    
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Allocate", fsClass.ToString() + " " + movedClass.ToString(), "");
                                                }
                                                else
                                                {
                                                    // Each choice's class list is read with
                                                    // getClassListByChoice just before that choice is
                                                    // withdrawn. The list is then extended with its
                                                    // replacement: fsClass for sc's choice and
                                                    // movedClass for altClass's choice.
                                                    updatedClassList = getClassListByChoice(student, scChoice, sc);
                                                    student.Withdraw(scChoice);
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Withdrawing", "", sc.ToString());
                                                    var updatedClassList2 = getClassListByChoice(student, altChoice, altClass);
                                                    student.Withdraw(altChoice);
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Withdrawing", "", altClass.ToString());
                                                    updatedClassList.Add(fsClass);
                                                    // sc's choice is rebuilt first and altClass's
                                                    // second. Both keep their earlier SubjectSeq, so
                                                    // their place in the sequence does not change.
                                                    student.Allocate(scChoice, updatedClassList, scAlloc.SubjectSeq);                                                                    
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Allocating", fsClass.ToString(), "");
                                                    updatedClassList2.Add(movedClass);
                                                    student.Allocate(altChoice, updatedClassList2, altAlloc.SubjectSeq);                                      
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Allocating", movedClass.ToString(), "");
                                                }

                                                // The list is reused for the target choice.
                                                // spareClass's block is now free, so spareClass is
                                                // allocated, together with preAssignedClass when one
                                                // was given.
                                                updatedClassList.Clear();
                                                updatedClassList.Add(spareClass);

                                                if (preAssignedClass != null)
                                                    updatedClassList.Add(preAssignedClass);

                                                // _subjectSeq is a counter shared across the worker,
                                                // so the new allocation gets a number after every
                                                // earlier one.
                                                _subjectSeq++;
                                                // When orgChoice is supplied, the classes are
                                                // recorded under it instead of choice. The subjects
                                                // that were searched still come from choice.
                                                if (orgChoice == null)
                                                {
                                                    student.Allocate(choice, updatedClassList, _subjectSeq);
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Success", choice.ToString(), "");
                                                }
                                                else
                                                {
                                                    student.Allocate(orgChoice, updatedClassList, _subjectSeq);
                                                    LogFineTuningResults(student, "FineTuneSelfSwap2 Successfully", orgChoice.ToString(), "");
                                                }

                                                // The record is filled when either debug or file
                                                // logging is on. Its result names both moved classes
                                                // with their subjects and blocks.
                                                if (debugLog || fileLog)
                                                {
                                                    systemLogModel.StepName = "Fine-tune 2 Success";
                                                    systemLogModel.Parameter = "";
                                                    systemLogModel.LogTime = DateTime.Now;
                                                    systemLogModel.AllocationCycle = _cycleCount;
                                                    systemLogModel.StudentNumber = student.Number;
                                                    if (orgChoice == null)
                                                        systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                                    else
                                                        systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                                    // SubjectOption is always read from choice.Priority,
                                                    // including when orgChoice received the allocation.
                                                    systemLogModel.SubjectOption = choice.Priority!.Value;
                                                    systemLogModel.SubjectSeq = _subjectSeq;
                                                    // The time block part lists the target choice's new
                                                    // classes, that is spareClass and any
                                                    // preAssignedClass.
                                                    systemLogModel.Result = "Time Block=" + getBlockCodeFromClasses(updatedClassList, " : ")
                                                        + ", Target Student=" + student.Number
                                                        + ", Target Subject 1=" + fsClass.Subject.Code + ", Target Block 1=" + fsClass.Block.Code
                                                        + ", Target Subject 2=" + movedClass.Subject.Code + ", Target Block 2=" + movedClass.Block.Code;
                                                    systemLogBLL.InsertSystemLog(systemLogModel);
                                                }

                                                if (debugLog)
                                                {
                                                    // In debug mode the worker reports 0 percent
                                                    // progress and then blocks on the AutoResetEvent
                                                    // until another thread sets it. The event resets
                                                    // itself once it releases the wait, so each success
                                                    // pauses exactly once.
                                                    backWorker.ReportProgress(0);
                                                    allocationPauseEvent.WaitOne();
                                                }

                                                if (fileLog)
                                                {
                                                    // For file logging, the static LogStatus flag is set
                                                    // and then the latest system log entry, joined with
                                                    // ", ", is passed to ErrorRoutine.
                                                    FileLoggerBLL.LogStatus = true;
                                                    FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                                }

                                            // Only the first successful swap is applied, and the
                                            // remaining candidates are never examined.
                                            return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when no combination of sc, spareClass, fsClass and altClass gave a
                // movable class. In that case no allocation has been changed.
                return false;
            }
            catch (Exception)
            {
                // Exceptions from any of the helper calls end the attempt here with the same false
                // result as a failed search.
                return false;
            }
        }

        /// <summary>
        /// This algorithm perform class swap in other students selection but in the same subject. The idea is to get the full quantity class time block and look up the other student (S) who have spare class in the same subject. Swap the spare class of student (S) to other student (T) matching time block full quantity class.
        /// Conditions:
        ///     1. Spare class time block (SBF') is assigned to full quantity class (CF)
        ///     2. Full quantity class time block (BF) is assigned to other student (T) in different subject (N') and is not same as assigned block)
        ///     3. Student (S) have spare class in the same subject (N) which not same as time block of full quantity class (!SBN')
        /// Procedure
        ///     1. Move the matching spare class (SBF') from student (S) selection to matching other student (T) full quantity class (C2)
        ///     2. Move spare class (SBF') to class in subject (N) in student (S) selection
        /// </summary>
        private bool FineTuneSwapOther10(
            Student student, Choice choice, 
            BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode,
            Class preAssignedClass = null, Choice orgChoice = null, AllocationDistributionOption distributionOption = AllocationDistributionOption.BalancedClassSize)
        {
            // With the default BalancedClassSize option, or any option other than RoundRobin, the
            // method returns false immediately without searching.
            if (distributionOption != AllocationDistributionOption.RoundRobin)
                return false;

            try
            {

                // The record is filled only on the single success path, just before the method
                // returns.
                var systemLogModel = new SystemLog();

                // Every subject of the choice is searched, and within each subject the classes are
                // taken in ClassesByOrder order.
                foreach (var s in choice.Subjects)
                {
                    foreach (var cn in s.ClassesByOrder(student.NumberOfUnit<blockCollection.Count))
                    {
                        // cn must be full, in a block the student has not yet used and not in
                        // assignedBlockCode's block, and compulsory when the student is
                        // restricted. A seat is opened by moving one of its current members
                        // elsewhere.
                        if(cn.Block != null && (!student.RestrictToCompulsory || cn.Block.IsCompulsory) && cn.ReachCapacity && !isBlockAssigned(student,cn.Block) && cn.Block.Code!=assignedBlockCode)
                        {
                            // Only RoundRobin gets past the guard above, so sort is -1 here. The
                            // value is the ordering argument passed to
                            // generateStudentClassByAllocationOrder.
                            int sort;
                            if (distributionOption == AllocationDistributionOption.RoundRobin)
                                sort = -1;
                            else
                                sort = 1;
                            // generateStudentClassByAllocationOrder yields each other student
                            // together with a list of that student's classes.
                            foreach ((var at, var acList) in generateStudentClassByAllocationOrder(student, cn, sort))
                            {
                                foreach (var ac in acList)
                                {
                                    // ac must be the other student's place in cn itself, matching
                                    // both subject and class code. It must not be fixed, and its
                                    // block must be compulsory when that student is restricted.
                                    if (ac.Subject.Code != s.Code || ac.GetAllocation(at).isFixed || ac.Code != cn.Code || (at.RestrictToCompulsory && !ac.Block.IsCompulsory))
                                        continue;
                                    Class checkedClass = null; ;
                                    // An empty string replaces assignedBlockCode when the other
                                    // student's class is checked. A null result moves on to that
                                    // student's next class.
                                    checkedClass = checkClassMovable(at, ac, false, "");
                                    if(checkedClass != null)
                                    {
                                        var updatedClassList = new List<Class>();
                                        var classForwithdraw = new List<Class>();
                                        // The other student's choice and allocation are read while
                                        // ac is still allocated, so the choice can return under
                                        // its old SubjectSeq.
                                        var atChoice = at.GetChoiceUsingAllocationByClass(ac);
                                        var atAlloc = ac.GetAllocation(at);
                                        var atList = getClassListByChoice(at, atChoice, ac);

                                        // The check compares the other student's proposed classes,
                                        // checkedClass plus the rest of the choice, against ac as
                                        // the class to withdraw. If isCompulsoryBecomeEmpty
                                        // reports true, the candidate is skipped before anything
                                        // changes.
                                        classForwithdraw.Add(ac);
                                        updatedClassList.Add(checkedClass);
                                        updatedClassList.AddRange(atList);

                                        if (isCompulsoryBecomeEmpty(updatedClassList, classForwithdraw)) continue;

                                        // Withdraw happens before Allocate, and the rebuilt choice
                                        // holds atList plus checkedClass with its earlier
                                        // SubjectSeq.
                                        at.Withdraw(atChoice);
                                        LogFineTuningResults(at, "FineTuneSwapOther10 Withdraw", "", ac.ToString());
                                            
                                        atList.Add(checkedClass);
                                        at.Allocate(atChoice, atList, atAlloc.SubjectSeq);
                                        LogFineTuningResults(at, "FineTuneSwapOther10 Allocate", checkedClass.ToString(), "");

                                        // Example: cn holds 30 of 30 places and the other student
                                        // is one of them. Once that student moves to checkedClass,
                                        // cn has a free place, which the Allocate below gives to
                                        // the searching student together with any
                                        // preAssignedClass.
                                        updatedClassList.Clear();
                                        updatedClassList.Add(cn);
                                            
                                        if (preAssignedClass != null)
                                            updatedClassList.Add(preAssignedClass);
                                            
                                        // A fresh sequence number comes from the shared
                                        // _subjectSeq counter, so this allocation is ordered after
                                        // the other student's re-allocation.
                                        _subjectSeq++;
                                        if (orgChoice == null)
                                        {
                                            student.Allocate(choice, updatedClassList, _subjectSeq);
                                            LogFineTuningResults(student, "FineTuneSwapOther10 Success", choice.ToString(), "");
                                        }
                                        else
                                        {
                                            student.Allocate(orgChoice, updatedClassList, _subjectSeq);
                                            LogFineTuningResults(student, "FineTuneSwapOther10 Successfully", orgChoice.ToString(), "");
                                        }

                                        // Logged as step 3.1. The result names the other student
                                        // and the class they were moved into.
                                        if (debugLog || fileLog)
                                        {
                                            systemLogModel.StepName = "Fine-tune 3.1 Success";
                                            systemLogModel.Parameter = "";
                                            systemLogModel.LogTime = DateTime.Now;
                                            systemLogModel.AllocationCycle = _cycleCount;
                                            systemLogModel.StudentNumber = student.Number;
                                            if (orgChoice == null)
                                                systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                            else
                                                systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                            systemLogModel.SubjectOption = choice.Priority!.Value;
                                            systemLogModel.SubjectSeq = _subjectSeq;
                                            systemLogModel.Result = "Time Block=" + getBlockCodeFromClasses(updatedClassList, " : ")
                                                + ", Target Student=" + at.Number
                                                + ", Target Subject 1=" + checkedClass.Subject.Code + ", Target Block 1=" + checkedClass.Block.Code;
                                            systemLogBLL.InsertSystemLog(systemLogModel);
                                        }

                                        // The debug pause works the same way as in the other
                                        // strategies: it reports progress, then waits for the
                                        // pause event to be set.
                                        if (debugLog)
                                        {
                                            backWorker.ReportProgress(0);
                                            allocationPauseEvent.WaitOne();
                                        }

                                        // File logging forwards the record just inserted to
                                        // FileLoggerBLL.
                                        if (fileLog)
                                        {
                                            FileLoggerBLL.LogStatus = true;
                                            FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                        }

                                        // The method returns after the first student has been
                                        // moved, and no further entries are drawn from the
                                        // generator.
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                // No member of any full class of the choice could be moved, so nothing was
                // changed.
                return false;
            }
            catch (Exception)
            {
                // Any exception is reported as false, the same as no result.
                return false;
            }
        }

        /// <summary>
        /// This algorithm perform class swap in the student selection itself. The idea is to swap the empty spareClass class move to other students assigned time block class in the full quantity class and empty spareClass class will bring the assigned in to the selection
        /// Conditions:
        ///     1. The class is not full quantity (N)
        ///     2. Student (S) has spare class in the same subject (N) and is not in the same time block (!SBN)
        ///     3. Other student (T) has spare class also in the same subject (N)
        ///     4. The full quantity class in student (T) selection is not in the same time block (!TB)
        ///     5. From conditions 4, student (T) class can move to new time block (check via time block conflict)
        /// Procedure
        ///     1. Move one of the spare class in student (T) selection to other time block (TB)
        ///     2. Move student (S) spare class to the time block the spare class of student (T) (TB)
        ///     2. Fill back the spare class time block of student (S) with time block the the class of student (T) (TB)
        /// </summary>
        private bool FineTuneSwapOther20(
           Student student, Choice choice,
           BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog,string assignedBlockCode,
           Class preAssignedClass = null, Choice orgChoice = null, AllocationDistributionOption distributionOption = AllocationDistributionOption.BalancedClassSize)
        {
            // Like FineTuneSwapOther10, this returns false at once unless the distribution option
            // is RoundRobin.
            if (distributionOption != AllocationDistributionOption.RoundRobin)
                return false;

            try
            {
                var systemLogModel = new SystemLog();

                // sc is the student's class that occupies the block of an open class in the
                // choice.
                foreach (var sc in student.AllocatedClasses)
                {
                    foreach (var s in choice.Subjects)
                    {
                        foreach (var spareClass in s.ClassesByOrder(student.NumberOfUnit<blockCollection.Count))
                        {
                            // spareClass must have room, share sc's block and be compulsory when
                            // the student is restricted, and sc must not be fixed.
                            if(spareClass.Block != null && (!student.RestrictToCompulsory || spareClass.Block.IsCompulsory) && 
                                !spareClass.ReachCapacity && sc.Block.Code == spareClass.Block.Code && !sc.GetAllocation(student).isFixed)
                            {
                                // RoundRobin, the only option reaching this point, gives -1 as the
                                // order passed to the generator.
                                int sort;
                                if (distributionOption == AllocationDistributionOption.RoundRobin)
                                    sort = -1;
                                else
                                    sort = 1;
                                // Other students are drawn in the order the generator gives for
                                // spareClass, and each comes with their classes in acList.
                                foreach ((var at,var acList) in generateStudentClassByAllocationOrder(student, spareClass, sort))
                                {
                                    foreach (var ac in acList)
                                    {
                                        // ac must be a non-fixed class of sc's subject and must
                                        // lie outside assignedBlockCode's block. The student must
                                        // have ac's block free and the other student must have
                                        // sc's block free. Compulsory restrictions are checked
                                        // crosswise, since each student ends up in the other's
                                        // block.
                                        if ((at.RestrictToCompulsory && !sc.Block.IsCompulsory) || (student.RestrictToCompulsory && !ac.Block.IsCompulsory) || ac.Subject.Code != sc.Subject.Code ||
                                            ac.GetAllocation(at).isFixed || isBlockAssigned(at, sc.Block) || isBlockAssigned(student, ac.Block) || ac.Block.Code==assignedBlockCode)
                                            continue;

                                        // Example: the student holds sc (subject M) in block A and
                                        // wants spareClass in A, while the other student holds ac
                                        // (also M) in block B. They swap, so the other student
                                        // takes sc in A and the student takes ac in B, which frees
                                        // A for spareClass. sc and ac each lose one member and
                                        // gain one, which is why no capacity check is made on
                                        // them.
                                        var updatedClassList = new List<Class>();
                                        var classForwithdraw = new List<Class>();
                                        // get alternative class from allocated class of other student
                                        var atAlloc = ac.GetAllocation(at);
                                        var atChoice = at.GetChoiceUsingAllocationByClass(ac);
                                        var atList = getClassListByChoice(at, atChoice, ac);

                                        // First check: the other student's choice, after giving up
                                        // ac and gaining sc, must not leave a compulsory
                                        // requirement empty.
                                        classForwithdraw.Add(ac);
                                        updatedClassList.Add(sc);
                                        updatedClassList.AddRange(atList);
                                        
                                        if (isCompulsoryBecomeEmpty(updatedClassList, classForwithdraw)) continue;

                                        // The student's own choice and allocation for sc are read
                                        // while sc is still allocated.
                                        var scAlloc = sc.GetAllocation(student);
                                        var scChoice = student.GetChoiceUsingAllocationByClass(sc);
                                        var scList = getClassListByChoice(student, scChoice, sc);

                                        // The same lists are refilled for the second check. The
                                        // student gives up sc and holds ac, spareClass, the rest
                                        // of sc's choice and any preAssignedClass.
                                        classForwithdraw.Clear();
                                        updatedClassList.Clear();
                                        classForwithdraw.Add(sc);
                                        updatedClassList.Add(ac);
                                        updatedClassList.Add(spareClass);
                                        updatedClassList.AddRange(scList);

                                        if (preAssignedClass != null)
                                            updatedClassList.Add(preAssignedClass);
                                            
                                        // Nothing is withdrawn unless this second check also
                                        // passes. Otherwise the next ac is tried with every
                                        // allocation left as it was.
                                        if (!isCompulsoryBecomeEmpty(updatedClassList, classForwithdraw))
                                        {
                                            // Both choices are withdrawn before either is
                                            // allocated, so sc and ac are released before each is
                                            // handed to the other student.
                                            at.Withdraw(atChoice);
                                            student.Withdraw(scChoice);

                                            atList.Add(sc);
                                            // The other student's choice is rebuilt with sc added
                                            // and keeps its earlier SubjectSeq.
                                            at.Allocate(atChoice, atList, atAlloc.SubjectSeq);

                                            scList.Add(ac);
                                            // The student's choice for sc is rebuilt with ac
                                            // added, again under its earlier SubjectSeq.
                                            student.Allocate(scChoice, scList, scAlloc.SubjectSeq);

                                            // scList is reused for the target choice and now holds
                                            // spareClass plus any preAssignedClass.
                                            scList.Clear();
                                            scList.Add(spareClass);

                                            if (preAssignedClass != null)
                                                scList.Add(preAssignedClass);

                                            // The target choice gets the next value of the shared
                                            // sequence counter.
                                            _subjectSeq++;
                                            if (orgChoice == null)
                                                student.Allocate(choice, scList, _subjectSeq);
                                            else
                                                student.Allocate(orgChoice, scList, _subjectSeq);

                                            // Logged as step 3.2. Neither this method nor
                                            // FineTuneSwapOther30 calls LogFineTuningResults.
                                            if (debugLog || fileLog)
                                            {
                                                systemLogModel.StepName = "Fine-tune 3.2 Success";
                                                systemLogModel.Parameter = "";
                                                systemLogModel.LogTime = DateTime.Now;
                                                systemLogModel.AllocationCycle = _cycleCount;
                                                systemLogModel.StudentNumber = student.Number;
                                                if (orgChoice == null)
                                                    systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                                else
                                                    systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                                systemLogModel.SubjectOption = choice.Priority!.Value;
                                                systemLogModel.SubjectSeq = _subjectSeq;
                                                // The result lists the blocks of the target choice
                                                // and names the class sc, which the other student
                                                // now holds.
                                                systemLogModel.Result = "Time Block=" + getBlockCodeFromClasses(scList, " : ")
                                                    + ", Target Student=" + at.Number
                                                    + ", Target Subject 1=" + sc.Subject.Code + ", Target Block 1=" + sc.Block.Code;
                                                systemLogBLL.InsertSystemLog(systemLogModel);
                                            }

                                            if (debugLog)
                                            {
                                                backWorker.ReportProgress(0);
                                                allocationPauseEvent.WaitOne();
                                            }

                                            if (fileLog)
                                            {
                                                FileLoggerBLL.LogStatus = true;
                                                FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                            }

                                            // Only one exchange is made per call.
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // No exchange passed both compulsory checks, and no allocation was changed.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This algorithm perform class swap in other students selection in the subject, the subject is not same as subject of full quantity class. The idea is to get the full quantity class time block
        /// and look up the other student (T) whom in the same subject. Print in the spare class to subject of full quantity class.
        /// Conditions
        ///     1. Class time block is not the same time block of full quantity class (C2) of other student (T) in other subject
        ///     2. Other student (T) is not in the same subject (N) 
        ///     3. Other student (T) have the matching time block spare class (TTB) in his selection
        ///     4. The selected student (S) is not already in the subject (N)
        ///     5. Student (S) is not in the same time block of time spare class time block (SBF')
        /// Procedure
        ///     1. Move the time block class in the subject (N) that found from the other student (T) to other time block (T1)
        ///     2. Perform class swap and move other other student (T) matching time block spare class (TTB) to the class original time block (T2)
        ///     3. Back fill the spare class time block  (TTB) from other student back with other student class in step 1 (T1)
        /// </summary>
        private bool FineTuneSwapOther30(
            Student student, Choice choice,
            BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode,
            Class preAssignedClass = null, Choice orgChoice = null, AllocationDistributionOption distributionOption = AllocationDistributionOption.BalancedClassSize)
        {
            // Returns false straight away unless the option is RoundRobin.
            if (distributionOption != AllocationDistributionOption.RoundRobin)
                return false;
            try
            {
                var systemLogModel = new SystemLog();

                foreach (var s in choice.Subjects)
                {
                    foreach (var cn in s.ClassesByOrder(student.NumberOfUnit< blockCollection.Count))
                    {
                        // The entry test is the same as in FineTuneSwapOther10: a full class cn,
                        // in a block the student has free, outside assignedBlockCode's block.
                        if(cn.Block != null && (!student.RestrictToCompulsory || cn.Block.IsCompulsory) && cn.ReachCapacity && !isBlockAssigned(student, cn.Block) && cn.Block.Code != assignedBlockCode)
                        {
                            int sort;
                            if (distributionOption == AllocationDistributionOption.RoundRobin)
                                sort = -1;
                            else
                                sort = 1;
                            // Each other student comes paired with their classes. The aim is to
                            // get that student out of cn by moving their class ac into another
                            // block.
                            foreach ((var at, var atClassList) in generateStudentClassByAllocationOrder(student, cn, sort))
                            {
                                foreach (var ac in atClassList)
                                {
                                    // ac must be the other student's own non-fixed place in cn,
                                    // and compulsory when they are restricted.
                                    if ((at.RestrictToCompulsory && !ac.Block.IsCompulsory) || ac.Subject.Code != s.Code || ac.GetAllocation(at).isFixed || ac.Code != cn.Code)
                                        continue;

                                    // tc is any other non-fixed class of the other student in a
                                    // different block. Its block is where ac's subject could move.
                                    foreach (var tc in at.AllocatedClasses)
                                    {
                                        if (tc.Block.Code != ac.Block.Code && !tc.GetAllocation(at).isFixed)
                                        {
                                            // get alternative class from allocated class of other student
                                            foreach (var subCn in ac.Subject.Classes)
                                            {
                                                // These lists are new for each subCn, and the
                                                // fallback path below reuses them when
                                                // checkClassMovable gives no class.
                                                var updatedClassList = new List<Class>();
                                                var classForwithdraw = new List<Class>();

                                                // subCn is a class of cn's subject in tc's block
                                                // that still has room, so it can take the other
                                                // student once tc is out of the way.
                                                if ((at.RestrictToCompulsory && !subCn.Block.IsCompulsory) ||
                                                    subCn.Block.Code != tc.Block.Code || subCn.ReachCapacity)
                                                    continue;

                                                // move the matching time block class in the subject that found from the other student selection
                                                Class fc = null;
                                                // First option: move tc elsewhere with
                                                // checkClassMovable. On success the other student
                                                // ends up with subCn in tc's old block and fc in
                                                // place of tc.
                                                fc = checkClassMovable(at, tc, false, "");
                                                if (fc != null)
                                                {
                                                    var updatedClassList2 = new List<Class>();

                                                    // Allocations and choices for ac and tc are read
                                                    // before any withdrawal, so the rebuilt choices keep
                                                    // their SubjectSeq.
                                                    var acAlloc = ac.GetAllocation(at);
                                                    var acChoice = at.GetChoiceUsingAllocationByClass(ac);
                                                    var tcAlloc = tc.GetAllocation(at);
                                                    var tcChoice = at.GetChoiceUsingAllocationByClass(tc);

                                                    // When ac and tc belong to different choices, tc's
                                                    // class list is collected as well and both choices
                                                    // are rebuilt. With one shared choice, a single
                                                    // withdrawal covers both classes.
                                                    var acList = getClassListByChoice(at, acChoice, ac);
                                                    updatedClassList.Add(ac);
                                                    if (!isChoiceEqual(acChoice, tcChoice))
                                                    {
                                                        updatedClassList2 = getClassListByChoice(at, tcChoice, tc);
                                                        updatedClassList.AddRange(updatedClassList2);
                                                    }

                                                    classForwithdraw.Add(subCn);
                                                    classForwithdraw.Add(fc);

                                                    // A true result skips to the next subCn, and the
                                                    // block-exchange fallback below is not tried for
                                                    // that subCn.
                                                    if (isCompulsoryBecomeEmpty(classForwithdraw, updatedClassList)) continue;

                                                    at.Withdraw(acChoice);
                                                    if (!isChoiceEqual(acChoice, tcChoice))
                                                    {
                                                        at.Withdraw(tcChoice);
                                                    }

                                                    // With one shared choice, the list is replaced by
                                                    // just subCn and fc. Otherwise ac's choice gains
                                                    // subCn and tc's choice gains fc.
                                                    if (isChoiceEqual(acChoice, tcChoice))
                                                    {
                                                        acList.Clear();
                                                        acList.Add(subCn);
                                                        acList.Add(fc);
                                                        at.Allocate(acChoice, acList, acAlloc.SubjectSeq);
                                                    }
                                                    else
                                                    {
                                                        acList.Add(subCn);
                                                        at.Allocate(acChoice, acList, acAlloc.SubjectSeq);
                                                        updatedClassList2.Add(fc);
                                                        at.Allocate(tcChoice, updatedClassList2, tcAlloc.SubjectSeq);
                                                    }

                                                    // acList is reused for the target choice: cn, with
                                                    // the other student's place released, plus any
                                                    // preAssignedClass.
                                                    acList.Clear();
                                                    acList.Add(cn);

                                                    if (preAssignedClass != null)
                                                        acList.Add(preAssignedClass);

                                                    // The target choice is numbered after every earlier
                                                    // allocation through the shared counter.
                                                    _subjectSeq++;
                                                    if (orgChoice == null)
                                                    {
                                                        student.Allocate(choice, acList, _subjectSeq);
                                                    }
                                                    else
                                                    {
                                                        student.Allocate(orgChoice, acList, _subjectSeq);
                                                    }

                                                    if (debugLog || fileLog)
                                                    {
                                                        // Logged as step 3.3.1. The result names subCn and
                                                        // fc, the two classes the other student now holds.
                                                        systemLogModel.StepName = "Fine-tune 3.3.1 Success";
                                                        systemLogModel.Parameter = "";
                                                        systemLogModel.LogTime = DateTime.Now;
                                                        systemLogModel.AllocationCycle = _cycleCount;
                                                        systemLogModel.StudentNumber = student.Number;
                                                        if (orgChoice == null)
                                                            systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                                        else
                                                            systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                                        systemLogModel.SubjectOption = choice.Priority!.Value;
                                                        systemLogModel.SubjectSeq = _subjectSeq;
                                                        systemLogModel.Result = "Time Block=" + getBlockCodeFromClasses(acList, " : ")
                                                            + ", Target Student=" + at.Number
                                                            + ", Target Subject 1=" + subCn.Subject.Code + ", Target Block 1=" + subCn.Block.Code
                                                            + ", Target Subject 2=" + fc.Subject.Code + ", Target Block 2=" + fc.Block.Code;
                                                        systemLogBLL.InsertSystemLog(systemLogModel);
                                                    }

                                                    if (debugLog)
                                                    {
                                                        backWorker.ReportProgress(0);
                                                        allocationPauseEvent.WaitOne();
                                                    }

                                                    if (fileLog)
                                                    {
                                                        FileLoggerBLL.LogStatus = true;
                                                        FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                                    }

                                                    return true;
                                                }

                                                // Fallback when tc cannot be moved: the blocks are
                                                // exchanged inside the other student's timetable. tc
                                                // goes to its subject's class in ac's block, and
                                                // ac's subject goes to subCn in tc's block.
                                                foreach (var uaClass in tc.Subject.Classes)
                                                {
                                                    // Example: the other student has ac (subject N, in
                                                    // full class cn) in block A and tc (subject M) in
                                                    // block B. subCn is N in B with room and uaClass is
                                                    // M in A with room. After the exchange that student
                                                    // holds subCn in B and uaClass in A, and cn has a
                                                    // seat for the searching student.
                                                    if (uaClass.Block.Code == ac.Block.Code && !uaClass.ReachCapacity)
                                                    {
                                                        var updatedClassList2 = new List<Class>();

                                                        var acAlloc = ac.GetAllocation(at);
                                                        var acChoice = at.GetChoiceUsingAllocationByClass(ac);
                                                        var tcAlloc = tc.GetAllocation(at);
                                                        var tcChoice = at.GetChoiceUsingAllocationByClass(tc);

                                                        var acList = getClassListByChoice(at, acChoice, ac);
                                                        // These go into the lists created for this subCn,
                                                        // which the first option left empty because fc was
                                                        // null.
                                                        updatedClassList.Add(ac);
                                                        if (!isChoiceEqual(acChoice, tcChoice))
                                                        {
                                                            
                                                            updatedClassList2 = getClassListByChoice(at, tcChoice, tc);
                                                            updatedClassList.AddRange(updatedClassList2);
                                                        }

                                                        classForwithdraw.Add(subCn);
                                                        classForwithdraw.Add(uaClass);
                                                        // A failed compulsory check moves on to the next
                                                        // uaClass without changing any allocation.
                                                        if (isCompulsoryBecomeEmpty(classForwithdraw, updatedClassList))
                                                        {
                                                            continue;
                                                        }

                                                        at.Withdraw(acChoice);
                                                        if (!isChoiceEqual(acChoice, tcChoice))
                                                        {
                                                            // tc's choice list is read again after ac's choice
                                                            // has been withdrawn and just before tc's own choice
                                                            // is withdrawn.
                                                            updatedClassList2 = getClassListByChoice(at, tcChoice, tc);
                                                            at.Withdraw(tcChoice);
                                                        }

                                                        // Rebuilt the same way as in the first option, with
                                                        // uaClass taking the place of fc.
                                                        if (isChoiceEqual(acChoice, tcChoice))
                                                        {
                                                            acList.Clear();
                                                            acList.Add(subCn);
                                                            acList.Add(uaClass);
                                                            at.Allocate(acChoice, acList, acAlloc.SubjectSeq);
                                                        }
                                                        else
                                                        {
                                                            acList.Add(subCn);
                                                            at.Allocate(acChoice, acList, acAlloc.SubjectSeq);
                                                            updatedClassList2.Add(uaClass);
                                                            at.Allocate(tcChoice, updatedClassList2, tcAlloc.SubjectSeq);
                                                        }

                                                        acList.Clear();
                                                        acList.Add(cn);

                                                        if (preAssignedClass != null)
                                                            acList.Add(preAssignedClass);

                                                        // The target choice again takes the next shared
                                                        // sequence number.
                                                        _subjectSeq++;
                                                        if (orgChoice == null)
                                                        {
                                                            student.Allocate(choice, acList, _subjectSeq);
                                                        }
                                                        else
                                                        {
                                                            student.Allocate(orgChoice, acList, _subjectSeq);
                                                        }

                                                        if (debugLog || fileLog)
                                                        {
                                                            // Logged as step 3.3.2. The result names subCn and
                                                            // uaClass as the other student's new classes.
                                                            systemLogModel.StepName = "Fine-tune 3.3.2 Success";
                                                            systemLogModel.Parameter = "";
                                                            systemLogModel.LogTime = DateTime.Now;
                                                            systemLogModel.AllocationCycle = _cycleCount;
                                                            systemLogModel.StudentNumber = student.Number;
                                                            if (orgChoice == null)
                                                                systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                                            else
                                                                systemLogModel.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : ");
                                                            systemLogModel.SubjectOption = choice.Priority!.Value;
                                                            systemLogModel.SubjectSeq = _subjectSeq;
                                                            systemLogModel.Result = "Time Block=" + getBlockCodeFromClasses(acList, " : ")
                                                                + ", Target Student=" + at.Number
                                                                + ", Target Subject 1=" + subCn.Subject.Code + ", Target Block 1=" + subCn.Block.Code
                                                                + ", Target Subject 2=" + uaClass.Subject.Code + ", Target Block 2=" + uaClass.Block.Code;
                                                            systemLogBLL.InsertSystemLog(systemLogModel);
                                                        }

                                                        if (debugLog)
                                                        {
                                                            backWorker.ReportProgress(0);
                                                            allocationPauseEvent.WaitOne();
                                                        }

                                                        if (fileLog)
                                                        {
                                                            FileLoggerBLL.LogStatus = true;
                                                            FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                                        }

                                                        // Returns after the first block exchange, so later
                                                        // uaClass and subCn candidates are left untouched.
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
                // No full class of the choice could be emptied by a movable tc or by a block
                // exchange.
                return false;
            }
            catch (Exception)
            {
                // Exceptions end the attempt with false, just as in the other strategies.
                return false;
            }
        }
    }
}
