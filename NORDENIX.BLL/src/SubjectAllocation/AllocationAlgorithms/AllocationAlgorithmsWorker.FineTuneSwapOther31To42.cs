/*
 * Fine-tuning moves for the allocation worker that try to seat a student in a class of the current
 * choice by rearranging another student's allocations, plus two entry points that hand off to
 * shared single-shift swap routines. FineTuneSwapOther31 and FineTuneSwapOther40 return false at
 * once unless the option is DistributeByLogic. They take candidate target students from
 * generateStudentClassByAllocationOrder and screen each planned move with isCompulsoryBecomeEmpty
 * before they withdraw and re-allocate any choice. On the first move they apply, they log it when
 * debug or file logging is on, may pause on the AutoResetEvent, and return true; otherwise, or on
 * any exception, they return false. Both read the worker's _cycleCount and blockCollection, and
 * FineTuneSwapOther40 also advances the shared _subjectSeq counter.
 */
using NORDENIX.BLL.Common;
using NORDENIX.DAL;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.RESOURCE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    /// <summary>
    /// The AllocationAlgorithmsWorker
    /// </summary>
    public partial class AllocationAlgorithmsWorker
    {
        /// <summary>
        /// Swap other further – C
        /// </summary>
        /// <param name="distributionOption"></param>
        /// <returns></returns>
        private bool FineTuneSwapOther31(Student student, Choice choice, System.ComponentModel.BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption)
        {
            // Only logic-based distribution uses this move; for any other option the method
            // reports no change without touching any allocation.
            if (distributionOption != AllocationDistributionOption.DistributeByLogic) { return false; }
            try
            {
                // One log object serves the whole call; its fields are filled only when a swap has
                // been applied.
                SystemLog systemLog = new SystemLog();
                foreach (Subject subject in choice.Subjects)
                {
                    // ClassesByOrder gets true when the student's NumberOfUnit is below the number
                    // of blocks in blockCollection, e.g. 3 units with 5 blocks passes true, and 5
                    // or more units passes false; classes are tried in the order it returns, so
                    // the first one that leads to a valid swap wins.
                    foreach (Class cp in subject.ClassesByOrder((student.NumberOfUnit  < blockCollection.Count)))
                    {
                        if (cp.Block != null)
                        {
                            // A student restricted to compulsory blocks only considers classes in
                            // compulsory blocks; an unrestricted student considers every block.
                            if (!student.RestrictToCompulsory || cp.Block.IsCompulsory)
                            {
                                // Only a full class is a candidate here, because the move frees a
                                // seat in it by shifting another student out; the student must not
                                // already hold its block, and the block must differ from the code
                                // the caller passed as already assigned.
                                if (cp.ReachCapacity && !isBlockAssigned(student, cp.Block) && cp.Block.Code != assignedBlockCode)
                                {
                                    // Seed map for FindSwapChain that holds the full class with
                                    // the value 1; it is built again for each candidate class.
                                    Dictionary<Class, int> r = new Dictionary<Class, int>();
                                    r[cp] = 1;

                                    // Maps each subject the student already holds to the choice it
                                    // was allocated under; if two allocations share a subject, the
                                    // later one in student.Allocations wins. It decides below
                                    // which choice cp is added under.
                                    Dictionary<Subject, Choice> customedChoiceBySubject = new Dictionary<Subject, Choice>();
                                    foreach (Allocation allocation in student.Allocations)
                                    {
                                        customedChoiceBySubject[allocation.Class.Subject] = allocation.Choice;
                                    }

                                    // Target students for the full class come paired with the
                                    // classes each holds now; they are tried in the order yielded,
                                    // and the first whose swap passes every check ends the search.
                                    foreach ((Student tgtStd, List<Class> tgtStd_currentAllocatedClasses) in generateStudentClassByAllocationOrder(student, cp, -1, false))
                                    {
                                        Class t2_cp = null;
                                        // Looks for the target's own seat that matches cp by
                                        // subject code and class code and whose allocation is not
                                        // fixed; if several match, the last one in the list is
                                        // kept.
                                        foreach (Class cp2 in tgtStd_currentAllocatedClasses)
                                        {
                                            // A target restricted to compulsory blocks can only
                                            // give up a class in a compulsory block.
                                            if (!tgtStd.RestrictToCompulsory || cp2.Block.IsCompulsory)
                                            {
                                                if (cp2.Subject.Code == subject.Code && !cp2.GetAllocation(tgtStd).isFixed && cp2.Code == cp.Code)
                                                {
                                                    t2_cp = cp2;
                                                }
                                            }
                                        }

                                        // Without a matching unfixed seat the target cannot free a
                                        // place in cp, so the next target is tried.
                                        if (t2_cp != null)
                                        {
                                            HashSet<Block> diffBlockInRecursion = new HashSet<Block>();
                                            // FindSwapChain is asked for the moves that let the
                                            // target leave t2_cp; in each pair the first class is
                                            // given up and the second taken, as the withdraw and
                                            // allocate loops below show. Each target gets a new
                                            // empty block set and the values 0 and 2, and an empty
                                            // result sends the search on to the next target.
                                            List<(Class, Class)> tempMovedClass_forTgtStd = FindSwapChain(tgtStd, t2_cp, t2_cp.Block, r, diffBlockInRecursion, 0, 2);
                                            if (tempMovedClass_forTgtStd.Count > 0)
                                            {
                                                List<Class> withdrawnClassList_forTgtStd = new List<Class>();
                                                List<Class> extraClassList_forTgtStd = new List<Class>();
                                                // Splits the pairs into the classes the target gives
                                                // up (Item1) and the classes it takes (Item2).
                                                foreach ((Class, Class) ic in tempMovedClass_forTgtStd)
                                                {
                                                    extraClassList_forTgtStd.Add(ic.Item1);
                                                    withdrawnClassList_forTgtStd.Add(ic.Item2);
                                                }

                                                // The chain is applied only when
                                                // isCompulsoryBecomeEmpty returns false; its first
                                                // argument holds the classes being taken and its
                                                // second those given up, the same order the checks
                                                // in FineTuneSwapOther40 use.
                                                if (!isCompulsoryBecomeEmpty(withdrawnClassList_forTgtStd, extraClassList_forTgtStd))
                                                {
                                                    // Built before any withdrawal, so the second loop
                                                    // still finds each subject's original choice after
                                                    // the first loop has withdrawn it.
                                                    Dictionary<Subject, Choice> customedChoiceBySubject_forTgtStd = new Dictionary<Subject, Choice>();
                                                    foreach (Allocation allocation in tgtStd.Allocations)
                                                    {
                                                        customedChoiceBySubject_forTgtStd[allocation.Class.Subject] = allocation.Choice;
                                                    }

                                                    
                                                    // For each class to be taken, this stores the other
                                                    // classes that belong with the given-up class's
                                                    // choice. They are read while that choice is still
                                                    // allocated, because after Withdraw they could no
                                                    // longer be read from the target.
                                                    Dictionary<Class, List<Class>> keptClassLists_forTgtStd = new Dictionary<Class, List<Class>>();
                                                    foreach ((Class, Class) ic in tempMovedClass_forTgtStd)
                                                    {
                                                        // GetValueOrDefault evaluates its fallback argument
                                                        // eagerly, so GetChoiceByClass runs for every pair
                                                        // even when the subject is already in the map; the
                                                        // map entry takes precedence.
                                                        Choice withdrawnChoice_forTgtStd = customedChoiceBySubject_forTgtStd.GetValueOrDefault(ic.Item1.Subject, tgtStd.GetChoiceByClass(ic.Item1));
                                                        keptClassLists_forTgtStd[ic.Item2] = getClassListByChoice(tgtStd, withdrawnChoice_forTgtStd, ic.Item1, tempMovedClass_forTgtStd);
                                                        // Every given-up choice is withdrawn before any new
                                                        // allocation is made, so seats released by one pair
                                                        // are already free when the second loop allocates.
                                                        tgtStd.Withdraw(withdrawnChoice_forTgtStd);
                                                        LogFineTuningResults(tgtStd, "FineTuneSwapOther31 Withdrawn", "", ic.Item1.ToString());
                                                    }

                                                    List<Class> withdrawnClassList_forStd = new List<Class>();                                                    
                                                    foreach ((Class, Class) ic in tempMovedClass_forTgtStd)
                                                    {
                                                        // The new class's subject resolves its choice the
                                                        // same way: map entry first, GetChoiceByClass as
                                                        // fallback.
                                                        Choice addChoiceByClass_forTgtStd = customedChoiceBySubject_forTgtStd.GetValueOrDefault(ic.Item2.Subject, tgtStd.GetChoiceByClass(ic.Item2));
                                                        // The choice is re-allocated with its kept classes
                                                        // plus the new class, so the rest of the choice
                                                        // stays in place; e.g. kept [A, B] and taken C
                                                        // allocate [A, B, C].
                                                        List<Class> addClasses_forTgtStd = new List<Class>(keptClassLists_forTgtStd[ic.Item2]) { ic.Item2 };
                                                        tgtStd.Allocate(addChoiceByClass_forTgtStd, addClasses_forTgtStd);
                                                        LogFineTuningResults(tgtStd, "FineTuneSwapOther31 Successfully", ic.Item2.ToString(), "");
                                                    }

                                                    List<Class> extraClassList_forStd = new List<Class> { cp };

                                                    // With the target moved off its matching seat, the
                                                    // student gets cp under the choice recorded for cp's
                                                    // subject, or under GetChoiceByClass(cp) when the
                                                    // student holds nothing in that subject yet.
                                                    Choice addChoiceByClass_forStd = customedChoiceBySubject.GetValueOrDefault(cp.Subject, student.GetChoiceByClass(cp));
                                                    student.Allocate(addChoiceByClass_forStd, extraClassList_forStd);
                                                    LogFineTuningResults(student, "FineTuneSwapOther31 Successfully", cp.ToString(), "");

                                                    // The entry is written to the system log only when
                                                    // debug or file logging is on; cycle and sequence
                                                    // come from the worker's shared fields.
                                                    if (debugLog || fileLog)
                                                    {
                                                        systemLog.StepName = "Fine-tune 3.3.3 Success";
                                                        systemLog.Parameter = "";
                                                        systemLog.LogTime = DateTime.Now;
                                                        systemLog.AllocationCycle = _cycleCount;
                                                        systemLog.StudentNumber = student.Number;
                                                        // When the caller passed an original choice, its
                                                        // subjects label the entry instead of the working
                                                        // choice's subjects.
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

                                                        // The result text records cp's block, the target
                                                        // student, and the subject and block of both cp and
                                                        // the target's matched class t2_cp.
                                                        systemLog.Result = "Time Block=" + getBlockCodeFromClasses(extraClassList_forStd, " : ") + ", Target Student=" + tgtStd.Number + ", Target Subject 1=" + cp.Subject.Code + ", Target Block 1=" + cp.Block.Code + ", Target Subject 2=" + t2_cp.Subject.Code + ", Target Block 2=" + t2_cp.Block.Code;
                                                        systemLogBLL.InsertSystemLog(systemLog);
                                                    }
                                                    if (debugLog)
                                                    {
                                                        // In debug mode the UI is told through
                                                        // ReportProgress(0), and the thread then blocks on
                                                        // the pause event until another thread sets it, so
                                                        // the run advances one applied move at a time.
                                                        backWorker.ReportProgress(0);
                                                        allocationPauseEvent.WaitOne();
                                                    }
                                                    if (fileLog)
                                                    {
                                                        // The file logger flag is set before the newest
                                                        // system log entry, joined with comma separators, is
                                                        // written through FileLoggerBLL.ErrorRoutine.
                                                        FileLoggerBLL.LogStatus = true;
                                                        FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                                    }

                                                    // Returns right after the first applied chain, so
                                                    // none of the enclosing loops resumes over
                                                    // allocations this method has just changed.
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
                // Reached when no full class, target or chain passed every check; in that case no
                // withdraw or allocate call has been made.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is caught and reported as false; it is neither logged nor rethrown
                // here.
                return false;
            }
        }

        /// <summary>
        /// Swap other further – D
        /// </summary>
        /// <param name="distributionOption"></param>
        /// <returns></returns>
        private bool FineTuneSwapOther40(Student student, Choice choice, System.ComponentModel.BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption)
        {
            // Same guard as FineTuneSwapOther31: only DistributeByLogic goes on.
            if (distributionOption != AllocationDistributionOption.DistributeByLogic) { return false; }
            try
            {
                SystemLog systemLog = new SystemLog();
                // cp is a class the student already holds and might give up to free its block for
                // a wanted class of the current choice.
                foreach (Class cp in student.AllocatedClasses)
                {
                    foreach (Subject subject in choice.Subjects)
                    {
                        // Wanted classes come only from subjects of the current choice, in
                        // ClassesByOrder order with the same units-versus-blocks flag as
                        // FineTuneSwapOther31.
                        foreach (Class cp2 in subject.ClassesByOrder((student.NumberOfUnit < blockCollection.Count)))
                        {
                            if (cp2.Block != null)
                            {
                                if (!student.RestrictToCompulsory || cp2.Block.IsCompulsory)
                                {
                                    // A wanted class cp2 qualifies when it still has space and
                                    // sits in cp's block, and the student's seat in cp is not
                                    // fixed. The plan is to trade cp to a target for a
                                    // same-subject class in another block, then place the student
                                    // in cp2.
                                    if (!cp2.ReachCapacity && cp.Block.Code == cp2.Block.Code && !cp.GetAllocation(student).isFixed)
                                    {
                                        // The method has already returned for every other option,
                                        // so this is always -1 here; it is passed as the priority
                                        // argument when targets are generated.
                                        int tempDistributionPriority = (distributionOption == AllocationDistributionOption.DistributeByLogic) ? -1 : 1;

                                        // Unlike FineTuneSwapOther31, targets are generated for
                                        // the wanted class cp2, with true as the last argument.
                                        foreach ((Student tgtStd, List<Class> tgtStd_currentAllocatedClasses) in generateStudentClassByAllocationOrder(student, cp2, tempDistributionPriority, true))
                                        {
                                            foreach (Class cp3 in tgtStd_currentAllocatedClasses)
                                            {
                                                // The student would receive cp3, so a restricted
                                                // student needs cp3 in a compulsory block; likewise
                                                // a restricted target needs cp's block to be
                                                // compulsory, since it would receive cp.
                                                if (!student.RestrictToCompulsory || cp3.Block.IsCompulsory)
                                                {
                                                    if (!tgtStd.RestrictToCompulsory || cp.Block.IsCompulsory)
                                                    {
                                                        // cp3 is the target's class in cp's subject that the
                                                        // student would take in exchange. It must not be
                                                        // fixed, the target must already hold cp's block,
                                                        // the student must not hold cp3's block, and that
                                                        // block must differ from the caller's assigned block
                                                        // code.
                                                        if (cp3.Subject.Code == cp.Subject.Code && !cp3.GetAllocation(tgtStd).isFixed && isBlockAssigned(tgtStd, cp.Block) && !isBlockAssigned(student, cp3.Block) && cp3.Block.Code != assignedBlockCode)
                                                        {
                                                            foreach (Class cp4 in tgtStd.AllocatedClasses) 
                                                            {
                                                                if (!tgtStd.RestrictToCompulsory || cp4.Block.IsCompulsory)
                                                                {
                                                                    // cp4 is the target's unfixed class in cp's block;
                                                                    // it must move out so the target can take cp in that
                                                                    // block.
                                                                    if (cp4.Block.Code == cp.Block.Code && !cp4.GetAllocation(tgtStd).isFixed)
                                                                    {
                                                                        Class addClass = null;
                                                                        List<Class> withdrawCheck_forTgtStd = new List<Class>();
                                                                        List<Class> extraCheck_forTgtStd = new List<Class>();
                                                                        List<Class> withdrawCheck_forStd = new List<Class>();
                                                                        List<Class> extraCheck_forStd = new List<Class>();

                                                                        // checkClassMovable is asked for another class for
                                                                        // cp4; a non-null result takes the path logged as
                                                                        // 3.4.1, otherwise the else branch searches cp4's
                                                                        // subject for a class in cp3's block.
                                                                        addClass = checkClassMovable(tgtStd, cp4, false, "");
                                                                        if (addClass != null)
                                                                        {
                                                                            List<Class> withdrawnClassList_forTgtStd = new List<Class>();
                                                                            List<Class> extraClassList_forTgtStd = new List<Class>();
                                                                            List<Class> extraClassList_forStd = new List<Class>();

                                                                            // Allocations and choices are captured before
                                                                            // anything changes, so that their SubjectSeq values
                                                                            // can be reused on re-allocation; the cp3 and cp4
                                                                            // entries belong to the target and the cp entry to
                                                                            // the student.
                                                                            Allocation alc_4 = cp3.GetAllocation(tgtStd);
                                                                            Choice withdrawnChoiceByClass_4 = tgtStd.GetChoiceUsingAllocationByClass(cp3);
                                                                            Allocation alc_1 = cp4.GetAllocation(tgtStd);
                                                                            Choice withdrawnChoiceByClass_1 = tgtStd.GetChoiceUsingAllocationByClass(cp4);
                                                                            Allocation alc_101 = cp.GetAllocation(student);
                                                                            Choice addChoiceByClass_101 = student.GetChoiceUsingAllocationByClass(cp);

                                                                            // Lists the classes allocated with the target's cp3
                                                                            // choice while it is still allocated; in the
                                                                            // separate-choice case below it becomes the base of
                                                                            // the rebuilt choice.
                                                                            withdrawnClassList_forTgtStd = getClassListByChoice(tgtStd, withdrawnChoiceByClass_4, cp3);
                                                                            
                                                                            withdrawCheck_forTgtStd.Add(cp3);


                                                                            // When cp3 and cp4 come from different choices of
                                                                            // the target, the classes of cp4's choice are also
                                                                            // counted as given up, since that choice is
                                                                            // withdrawn too.
                                                                            if (!isChoiceEqual(withdrawnChoiceByClass_4, withdrawnChoiceByClass_1))
                                                                            {
                                                                                extraClassList_forTgtStd = getClassListByChoice(tgtStd, withdrawnChoiceByClass_1, cp4);
                                                                                withdrawCheck_forTgtStd.AddRange(extraClassList_forTgtStd);
                                                                            }

                                                                            // For the target, the classes taken are cp and the
                                                                            // new class for cp4's subject.
                                                                            extraCheck_forTgtStd.Add(cp);
                                                                            extraCheck_forTgtStd.Add(addClass);

                                                                            // A rejected move is skipped with continue, and the
                                                                            // next cp4 is tried; nothing has been changed at
                                                                            // this point.
                                                                            if (isCompulsoryBecomeEmpty(extraCheck_forTgtStd, withdrawCheck_forTgtStd)) { continue; }

                                                                            // For the student, the classes taken are cp3, cp2,
                                                                            // the optional pre-assigned class and the classes
                                                                            // kept with the cp choice, weighed against cp given
                                                                            // up.
                                                                            extraCheck_forStd.Add(cp);
                                                                            withdrawCheck_forStd.Add(cp3);
                                                                            withdrawCheck_forStd.Add(cp2);
                                                                            if (preAssignedClass != null)
                                                                            {
                                                                                withdrawCheck_forStd.Add(preAssignedClass);
                                                                            }

                                                                            // Classes that stay with the student's cp choice
                                                                            // count as taken again, since that choice is
                                                                            // withdrawn and re-allocated.
                                                                            extraClassList_forStd = getClassListByChoice(student, addChoiceByClass_101, cp);
                                                                            withdrawCheck_forStd.AddRange(extraClassList_forStd);

                                                                            // As for the target, a rejected move leaves all
                                                                            // allocations untouched and moves on to the next
                                                                            // cp4.
                                                                            if (isCompulsoryBecomeEmpty(withdrawCheck_forStd, extraCheck_forStd)) { continue; }


                                                                            // ok to change back the time block
                                                                            tgtStd.Withdraw(withdrawnChoiceByClass_4);

                                                                            // After the target's cp3 choice is withdrawn, its
                                                                            // cp4 choice is withdrawn only when it is a
                                                                            // different choice; that choice's companion classes
                                                                            // are read just before it goes.
                                                                            if (!isChoiceEqual(withdrawnChoiceByClass_4, withdrawnChoiceByClass_1))
                                                                            {
                                                                                extraClassList_forTgtStd = getClassListByChoice(tgtStd, withdrawnChoiceByClass_1, cp4);
                                                                                tgtStd.Withdraw(withdrawnChoiceByClass_1);
                                                                            }

                                                                            // The student's companion classes for cp are read
                                                                            // again just before the withdraw, which must come
                                                                            // after this read.
                                                                            extraClassList_forStd = getClassListByChoice(student, addChoiceByClass_101, cp);

                                                                            // Withdrawing the student's cp choice frees cp's
                                                                            // seat for the target and frees the student's cp
                                                                            // block for cp2.
                                                                            student.Withdraw(addChoiceByClass_101);


                                                                            // Shared choice: a single allocation replaces it,
                                                                            // holding exactly cp and the new class under the
                                                                            // original alc_4.SubjectSeq; the companion list read
                                                                            // earlier is cleared first.
                                                                            if (isChoiceEqual(withdrawnChoiceByClass_4, withdrawnChoiceByClass_1))
                                                                            {
                                                                                withdrawnClassList_forTgtStd.Clear();
                                                                                withdrawnClassList_forTgtStd.Add(cp);
                                                                                withdrawnClassList_forTgtStd.Add(addClass);
                                                                                tgtStd.Allocate(withdrawnChoiceByClass_4, withdrawnClassList_forTgtStd, alc_4.SubjectSeq);
                                                                            }
                                                                            else
                                                                            {
                                                                                // Separate choices: the cp3 choice is rebuilt from
                                                                                // its remaining classes plus cp, and the cp4 choice
                                                                                // from its remaining classes plus the new class.
                                                                                withdrawnClassList_forTgtStd.Add(cp);
                                                                                tgtStd.Allocate(withdrawnChoiceByClass_4, withdrawnClassList_forTgtStd, alc_4.SubjectSeq);

                                                                                extraClassList_forTgtStd.Add(addClass);
                                                                                // Each rebuilt choice keeps its own original
                                                                                // sequence number, so only the student's new
                                                                                // placement changes the allocation order.
                                                                                tgtStd.Allocate(withdrawnChoiceByClass_1, extraClassList_forTgtStd, alc_1.SubjectSeq);
                                                                            }

                                                                            // The student's cp choice is rebuilt with cp3 in
                                                                            // place of cp, under its original sequence number
                                                                            // alc_101.SubjectSeq.
                                                                            extraClassList_forStd.Add(cp3);
                                                                            student.Allocate(addChoiceByClass_101, extraClassList_forStd, alc_101.SubjectSeq);


                                                                            //record subject sequence
                                                                            withdrawnClassList_forTgtStd.Clear();
                                                                            // The list is reused to hold the student's new
                                                                            // placement: cp2, plus the pre-assigned class when
                                                                            // one was given.
                                                                            withdrawnClassList_forTgtStd.Add(cp2);
                                                                            if (preAssignedClass != null)
                                                                            {
                                                                                withdrawnClassList_forTgtStd.Add(preAssignedClass);
                                                                            }
                                                                            // The shared counter is incremented first and that
                                                                            // value is used, e.g. 7 becomes 8 and the placement
                                                                            // is recorded with 8.
                                                                            _subjectSeq = _subjectSeq + 1;
                                                                            // The placement is recorded under the caller's
                                                                            // original choice when one was passed, otherwise
                                                                            // under the working choice.
                                                                            if (orgChoice == null)
                                                                            {
                                                                                student.Allocate(choice, withdrawnClassList_forTgtStd, _subjectSeq);
                                                                            }
                                                                            else
                                                                            {
                                                                                student.Allocate(orgChoice, withdrawnClassList_forTgtStd, _subjectSeq);
                                                                            }

                                                                            if (debugLog || fileLog)
                                                                            {
                                                                                // Logged as step 3.4.1; the entry, pause and file
                                                                                // output follow the same sequence as in
                                                                                // FineTuneSwapOther31.
                                                                                systemLog.StepName = "Fine-tune 3.4.1 Success";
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

                                                                                // The list now holds cp2 and any pre-assigned class,
                                                                                // so Time Block shows the student's new blocks;
                                                                                // Target Subject 2 and Block 2 describe where the
                                                                                // target's cp4 subject moved.
                                                                                systemLog.Result = "Time Block=" + getBlockCodeFromClasses(withdrawnClassList_forTgtStd, " : ") + ", Target Student=" + tgtStd.Number + ", Target Subject 1=" + cp.Subject.Code + ", Target Block 1=" + cp.Block.Code + ", Target Subject 2=" + addClass.Subject.Code + ", Target Block 2=" + addClass.Block.Code;
                                                                                systemLogBLL.InsertSystemLog(systemLog);
                                                                            }
                                                                            // Debug mode reports progress and then waits on the
                                                                            // pause event before the method returns.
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

                                                                            // Returns straight after the first applied swap, so
                                                                            // the enclosing loops never advance over the changed
                                                                            // allocations.
                                                                            return true;
                                                                        }
                                                                        else
                                                                        {
                                                                            // Fallback when checkClassMovable finds nothing: any
                                                                            // class of cp4's subject in cp3's block that still
                                                                            // has space is tried, since the target leaves cp3's
                                                                            // block in this swap. Each candidate repeats the
                                                                            // checks and steps of the 3.4.1 path with
                                                                            // addClasstemp in place of addClass.
                                                                            foreach (Class addClasstemp in cp4.Subject.Classes) 
                                                                            {
                                                                                if (!tgtStd.RestrictToCompulsory || addClasstemp.Block.IsCompulsory)
                                                                                {
                                                                                    // A restricted target can only take a candidate in a
                                                                                    // compulsory block.
                                                                                    if (addClasstemp.Block.Code == cp3.Block.Code && !addClasstemp.ReachCapacity)
                                                                                    {
                                                                                        List<Class> withdrawnClassList_forTgtStd = new List<Class>();
                                                                                        List<Class> extraClassList_forTgtStd = new List<Class>();
                                                                                        List<Class> extraClassList_forStd = new List<Class>();

                                                                                        // The same captures as in the first path, taken
                                                                                        // again for each candidate class and before any
                                                                                        // change.
                                                                                        Allocation alc_4 = cp3.GetAllocation(tgtStd);
                                                                                        Choice withdrawnChoiceByClass_4 = tgtStd.GetChoiceUsingAllocationByClass(cp3);
                                                                                        Allocation alc_1 = cp4.GetAllocation(tgtStd);
                                                                                        Choice withdrawnChoiceByClass_1 = tgtStd.GetChoiceUsingAllocationByClass(cp4);
                                                                                        Allocation alc_101 = cp.GetAllocation(student);
                                                                                        Choice addChoiceByClass_101 = student.GetChoiceUsingAllocationByClass(cp);
                                                                                        withdrawnClassList_forTgtStd = getClassListByChoice(tgtStd, withdrawnChoiceByClass_4, cp3);

                                                                                        withdrawCheck_forTgtStd.Add(cp3);


                                                                                        if (!isChoiceEqual(withdrawnChoiceByClass_4, withdrawnChoiceByClass_1))
                                                                                        {
                                                                                            extraClassList_forTgtStd = getClassListByChoice(tgtStd, withdrawnChoiceByClass_1, cp4);
                                                                                            withdrawCheck_forTgtStd.AddRange(extraClassList_forTgtStd);
                                                                                        }

                                                                                        extraCheck_forTgtStd.Add(cp);
                                                                                        extraCheck_forTgtStd.Add(addClasstemp);

                                                                                        // A rejected candidate moves on to the next class of
                                                                                        // cp4's subject, with no allocation touched.
                                                                                        if (isCompulsoryBecomeEmpty(extraCheck_forTgtStd, withdrawCheck_forTgtStd)) { continue; }

                                                                                        extraCheck_forStd.Add(cp);
                                                                                        withdrawCheck_forStd.Add(cp3);
                                                                                        withdrawCheck_forStd.Add(cp2);
                                                                                        if (preAssignedClass != null)
                                                                                        {
                                                                                            withdrawCheck_forStd.Add(preAssignedClass);
                                                                                        }
                                                                                        extraClassList_forStd = getClassListByChoice(student, addChoiceByClass_101, cp);
                                                                                        withdrawCheck_forStd.AddRange(extraClassList_forStd);

                                                                                        // The student-side check rejects in the same way and
                                                                                        // tries the next candidate.
                                                                                        if (isCompulsoryBecomeEmpty(withdrawCheck_forStd, extraCheck_forStd)) { continue; }


                                                                                        // ok to change back the time block
                                                                                        tgtStd.Withdraw(withdrawnChoiceByClass_4);

                                                                                        if (!isChoiceEqual(withdrawnChoiceByClass_4, withdrawnChoiceByClass_1))
                                                                                        {
                                                                                            extraClassList_forTgtStd = getClassListByChoice(tgtStd, withdrawnChoiceByClass_1, cp4);
                                                                                            tgtStd.Withdraw(withdrawnChoiceByClass_1);
                                                                                        }

                                                                                        extraClassList_forStd = getClassListByChoice(student, addChoiceByClass_101, cp);

                                                                                        student.Withdraw(addChoiceByClass_101);

                                                                                        // Same shared-or-separate choice handling as the
                                                                                        // first path, with addClasstemp as the target's new
                                                                                        // class for cp4's subject.
                                                                                        if (isChoiceEqual(withdrawnChoiceByClass_4, withdrawnChoiceByClass_1))
                                                                                        {
                                                                                            withdrawnClassList_forTgtStd.Clear();
                                                                                            withdrawnClassList_forTgtStd.Add(cp);
                                                                                            withdrawnClassList_forTgtStd.Add(addClasstemp);
                                                                                            tgtStd.Allocate(withdrawnChoiceByClass_4, withdrawnClassList_forTgtStd, alc_4.SubjectSeq);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            withdrawnClassList_forTgtStd.Add(cp);
                                                                                            tgtStd.Allocate(withdrawnChoiceByClass_4, withdrawnClassList_forTgtStd, alc_4.SubjectSeq);

                                                                                            extraClassList_forTgtStd.Add(addClasstemp);
                                                                                            tgtStd.Allocate(withdrawnChoiceByClass_1, extraClassList_forTgtStd, alc_1.SubjectSeq);
                                                                                        }

                                                                                        // The student again takes cp3 in place of cp under
                                                                                        // the original sequence number.
                                                                                        extraClassList_forStd.Add(cp3);
                                                                                        student.Allocate(addChoiceByClass_101, extraClassList_forStd, alc_101.SubjectSeq);


                                                                                        //record subject sequence
                                                                                        withdrawnClassList_forTgtStd.Clear();
                                                                                        withdrawnClassList_forTgtStd.Add(cp2);
                                                                                        if (preAssignedClass != null)
                                                                                        {
                                                                                            withdrawnClassList_forTgtStd.Add(preAssignedClass);
                                                                                        }
                                                                                        // The fresh sequence number is taken only after
                                                                                        // every check has passed and the swap is in place.
                                                                                        _subjectSeq = _subjectSeq + 1;
                                                                                        if (orgChoice == null)
                                                                                        {
                                                                                            student.Allocate(choice, withdrawnClassList_forTgtStd, _subjectSeq);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            student.Allocate(orgChoice, withdrawnClassList_forTgtStd, _subjectSeq);
                                                                                        }

                                                                                        if (debugLog || fileLog)
                                                                                        {
                                                                                            // Logged as step 3.4.2, which marks the fallback
                                                                                            // path apart from 3.4.1.
                                                                                            systemLog.StepName = "Fine-tune 3.4.2 Success";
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

                                                                                            // Target Subject 2 and Block 2 name the fallback
                                                                                            // class addClasstemp.
                                                                                            systemLog.Result = "Time Block=" + getBlockCodeFromClasses(withdrawnClassList_forTgtStd, " : ") + ", Target Student=" + tgtStd.Number + ", Target Subject 1=" + cp.Subject.Code + ", Target Block 1=" + cp.Block.Code + ", Target Subject 2=" + addClasstemp.Subject.Code + ", Target Block 2=" + addClasstemp.Block.Code;
                                                                                            systemLogBLL.InsertSystemLog(systemLog);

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
                                                                                        // The first successful fallback swap ends the
                                                                                        // method.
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
                // No pairing of student class, wanted class, target and new class passed every
                // check.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is swallowed and reported as false, as in FineTuneSwapOther31.
                return false;
            }
        }
        /// <summary>
        /// Swap other further – E1
        /// </summary>
        /// <param name="distributionOption"></param>
        /// <returns></returns>
        private bool FineTuneSwapOther41(Student student, Choice choice, System.ComponentModel.BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption)
        {
            // Tries case A of the shared single-shift routine, labelled with this method's name
            // and passing 1 as the last argument; case B runs only when case A returns false.
            if (SingleShiftMultiSwapCaseA("FineTuneSwapOther41", student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, assignedBlockCode, preAssignedClass, orgChoice, distributionOption, 1)) { return true; }

            // Case B's result is returned as it is.
            return SingleShiftMultiSwapCaseB("FineTuneSwapOther41", student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, assignedBlockCode, preAssignedClass, orgChoice, distributionOption, 1);

        }
        /// <summary>
        /// Swap other further – E2
        /// </summary>
        /// <param name="distributionOption"></param>
        /// <returns></returns>
        private bool FineTuneSwapOther42(Student student, Choice choice, System.ComponentModel.BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption)
        {
            // The same A-then-B sequence as FineTuneSwapOther41, but with 2 as the last argument
            // and this method's name as the label.
            if (SingleShiftMultiSwapCaseA("FineTuneSwapOther42", student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, assignedBlockCode, preAssignedClass, orgChoice, distributionOption, 2)) { return true; }

            // Reached only when case A returned false; case B decides the result.
            return SingleShiftMultiSwapCaseB("FineTuneSwapOther42", student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, assignedBlockCode, preAssignedClass, orgChoice, distributionOption, 2);
        }
    }
}
