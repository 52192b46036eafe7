/*
 * Places a student's subject choice into one of the subject's classes and repairs the clashes this
 * causes. TryAllocateSubjectGroup and TryReplaceConflictingSubjects rank candidate classes with
 * SortSubjectClass and split them by whether the student already uses the class's time block. They
 * then allocate directly, displace another allocation or swap students. A displaced subject goes
 * through ReplaceAllocation, RestoreSubject and FindGroupToRestore to find a new class; if that
 * fails, it is pushed onto the shared subject queue for a later pass. The _subjectSeq counter
 * stamps successful allocations, and each method builds a block-to-allocation map that is not
 * refreshed after later changes to the student. Several steps change the student, a class's
 * capacity or the unit count for a trial and then undo it, so their order matters.
 */
using NORDENIX.BLL.Common;
using NORDENIX.MODEL.SubjectAllocation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public partial class AllocationAlgorithmsWorker
    {
        /// <summary>
        /// Places the choice into a class of curSubj and returns true on success. Classes on free
        /// blocks come first: the first one with room is allocated directly, and a full one is
        /// handed to FineTuneX with the choice held for that class. Only when none of them succeeds
        /// are classes on blocks the student already uses tried, again through FineTuneX. With
        /// allocateCompulsoryOnly set, classes outside compulsory blocks are dropped before the
        /// split.
        /// </summary>
        private bool TryAllocateSubjectGroup(Student student, Subject curSubj, Choice choice, Queue<Subject> subjQueue, LogArgs lg, bool allocateCompulsoryOnly = false) 
        {
            bool hasSubjectAllocated = false;
            // Snapshot of the student's current allocations keyed by time block. It is built once
            // and not refreshed by the calls below, and a later allocation on the same block
            // overwrites an earlier one.
            Dictionary<Block, Allocation> blkAllocation = new();
            foreach (var allocation in student.Allocations)
            {
                blkAllocation[allocation.Class.Block] = allocation;
            }
            // Ranking works on a copy, so the subject's own class list keeps its order.
            // SortSubjectClass also drops classes on a fixed block and, for students restricted to
            // compulsory blocks, classes outside them.
            var availableClass = new List<Class>(curSubj.Classes);
            availableClass = SortSubjectClass(availableClass, student, curSubj, choice, blkAllocation, lg);
            // Compulsory-only mode keeps the ranked order and only removes classes outside
            // compulsory blocks.
            if (allocateCompulsoryOnly)
            {
                var temp = new List<Class>();
                foreach (var cls in availableClass)
                {
                    if (cls.Block.IsCompulsory)
                    {
                        temp.Add(cls);
                    }
                }
                availableClass = temp;
            }
            // The first list holds classes whose block is still free for this student, the second
            // holds classes whose block is taken, ordered as SplitSubjectClassNew arranges them.
            var (clsToAllocate, lowerPriority) = SplitSubjectClassNew(availableClass, student, curSubj, choice, blkAllocation, lg);
            if (clsToAllocate.Count > 0)
            {
                foreach (var cls in clsToAllocate)
                {
                    // A full class is not allocated directly. FineTuneX gets a chance to make
                    // room, and if it fails the loop moves on to the next free-block class.
                    if (cls.ReachCapacity)
                    {
                        if (FineTuneX(student, student.GetChoiceByClass(cls), lg.backWorker, lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, true, lg.distributionOption))
                        {
                            hasSubjectAllocated = true;
                            break;
                        }
                    }
                    else
                    {
                        // Stamps the allocation with the current sequence number, then advances it
                        // so the next successful allocation gets the following number.
                        student.Allocate(choice, new List<Class>() {cls }, _subjectSeq);
                        LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Allocation Success", lg.nIteration,student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block = "+getBlockCodeFromClasses(new List<Class>(){ cls }, " : "));
                        ++_subjectSeq;
                        hasSubjectAllocated = true;
                        break;
                    }
                }
            }
            if (hasSubjectAllocated)
            {
                return hasSubjectAllocated;
            }
            // Fallback over taken blocks. The sequence is advanced before each FineTuneX attempt
            // and stepped back when the attempt fails, so failed tries leave _subjectSeq as it
            // was.
            foreach (var cls in lowerPriority)
            {
                ++_subjectSeq;
                if (FineTuneX(student, student.GetChoiceByClass(cls), lg.backWorker, lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, true, lg.distributionOption))
                {
                    hasSubjectAllocated = true;
                    break;
                }
                --_subjectSeq;
            }
            return hasSubjectAllocated;
        }

        /// <summary>
        /// Returns false when the subject has no room to be placed and true otherwise. A student
        /// using every block is blocked when each class of the subject sits on a block holding a
        /// fixed allocation whose Priority is not greater than the choice's; a subject with no
        /// classes also counts as blocked there. A student with spare blocks whose units are all
        /// used is blocked when no non-fixed allocation has a greater Priority than the choice.
        /// RestoreSubject negates the result to decide whether to queue the subject instead.
        /// </summary>
        private bool ShouldAcceptSubject(Student student, Subject curSubj, Choice choice, Dictionary<Block, Allocation> blkAllocation)
        {
            bool shouldAccept = false;
            if (!shouldAccept && student.NumberOfUnit == BlockCollection.Count && student.Allocations.Count > 0)
            {
                bool has = false;
                foreach (var cls in curSubj.Classes)
                {
                    // Any class on a free block, on a non-fixed allocation, or on an allocation
                    // with a greater Priority leaves a way in, so that subject is not blocked.
                    if (!blkAllocation.ContainsKey(cls.Block) || !blkAllocation[cls.Block].isFixed || blkAllocation[cls.Block].Choice.Priority > choice.Priority)
                    {
                        has = true;
                        break;
                    }
                }
                if (!has)
                {
                    shouldAccept = true;
                }
            }
            if (!shouldAccept && student.NumberOfUnit < BlockCollection.Count && student.Allocations.Count == student.NumberOfUnit)
            {
                bool has = true;
                foreach (var alloc in student.Allocations)
                {
                    if (!alloc.isFixed)
                    {
                        // The comparison is the same for every class; when the subject has no
                        // classes, has stays true.
                        foreach (var cls in curSubj.Classes)
                        {
                            if (alloc.Choice.Priority > choice.Priority)
                            {
                                has = false;
                                break;
                            }
                        }
                        if (!has)
                        {
                            break;
                        }
                    }
                }
                if (has)
                {
                    shouldAccept = true;
                }
            }
            // Inverted on return: true means neither blocking case applied.
            return !shouldAccept;
        }

        /// <summary>
        /// Tries to give the choice a class of curSubj when conflictAlloc stands in its way, in
        /// four escalating steps. First, a class on the conflict's own block replaces it. Next, a
        /// class on a free block takes the choice while the conflict is re-placed. Then a class on
        /// a block held by an allocation with greater Priority evicts both. Last, an occupant whose
        /// subject has other classes is moved away by SwapAllocationToFreeUp. Each successful step
        /// queues the conflict's subject unless it is already queued.
        /// </summary>
        private void TryReplaceConflictingSubjects(Student student, Subject curSubj, Choice choice, Allocation conflictAlloc, Dictionary<Block, Allocation> blkAllocation, Queue<Subject> subjQueue, LogArgs lg)
        {
            // Fixed allocations are never displaced, and neither is one whose Priority is smaller
            // than the incoming choice's.
            if (conflictAlloc.isFixed)
            {
                return;
            }
            if (conflictAlloc.Choice.Priority < choice.Priority)
            {
                return;
            }
            bool hasResolve = false;
            // Classes with room that are not on the conflict's block. Because the loop stops at a
            // same-block match, this list is only used when no such match exists.
            List<Class> freePeriodCls = new();
            foreach (var cls in curSubj.Classes)
            {
                if (cls.ReachCapacity)
                {
                    continue;
                }
                if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }
                // Same block: the choice takes the conflict's slot, and RestoreSubject looks for a
                // new class for the displaced subject.
                if (cls.Block == conflictAlloc.Class.Block)
                {
                    ReplaceAllocation(student, conflictAlloc, cls, choice, subjQueue, lg);
                    LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Replace from the same time block Success", lg.nIteration,student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block=" + getBlockCodeFromClasses(new List<Class>(){cls}, " : ") + 
                        ", Source Subject 1="+conflictAlloc.Class.Subject.Code+", Target Subject 1="+cls.Subject.Code);
                    ++_subjectSeq;
                    hasResolve = true;
                    break;
                }
                freePeriodCls.Add(cls);
            }
            if (hasResolve)
            {
                // The displaced subject is queued for a later pass, and the Contains check keeps
                // it from appearing twice.
                if (!subjQueue.Contains(conflictAlloc.Class.Subject))
                {
                    subjQueue.Enqueue(conflictAlloc.Class.Subject);
                }
                return;
            }
            // With no other class to try, the conflict is kept as it is.
            if (freePeriodCls.Count == 0)
            {
                return;
            }
            // The conflict is lifted only while the candidate classes are ranked, so the scores
            // see the student without it. It is then put back without a sequence stamp, and
            // ReplaceAllocation below withdraws it again if a class is taken.
            student.Withdraw(conflictAlloc.Choice);
            freePeriodCls = SortSubjectClass(freePeriodCls, student, curSubj, choice, blkAllocation, lg);
            student.Allocate(conflictAlloc.Choice, new List<Class>() { conflictAlloc.Class });
            foreach (var cls in freePeriodCls)
            {
                if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }
                // This step uses only blocks the student has not used; taken blocks are handled in
                // the next step.
                if (blkAllocation.ContainsKey(cls.Block))
                {
                    continue;
                }
                // When the student has spare blocks and every unit is used, a conflict on a
                // compulsory block is not traded for a class outside compulsory blocks.
                if (student.NumberOfUnit < BlockCollection.Count && blkAllocation.Count == student.NumberOfUnit && conflictAlloc.Class.Block.IsCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }
                ReplaceAllocation(student, conflictAlloc, cls, choice, subjQueue, lg);
                LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Replace from the different time block Success", lg.nIteration,student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block=" + getBlockCodeFromClasses(new List<Class>(){cls}, " : ") +
                        ", Source Subject 1=" + conflictAlloc.Class.Subject.Code + ", Target Subject 1=" + cls.Subject.Code);
                ++_subjectSeq;
                hasResolve = true;
                break;
            }
            if (hasResolve)
            {
                if (!subjQueue.Contains(conflictAlloc.Class.Subject))
                {
                    subjQueue.Enqueue(conflictAlloc.Class.Subject);
                }
                return;
            }
            // Classes on taken blocks whose occupant cannot be evicted outright but belongs to a
            // subject with more than one class. For these, the occupant may be moved elsewhere
            // instead.
            List<Class> lowerPriority = new();
            foreach (var cls in freePeriodCls)
            {
                if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }
                if (!blkAllocation.ContainsKey(cls.Block))
                {
                    continue;
                }
                if (student.NumberOfUnit < BlockCollection.Count && blkAllocation.Count == student.NumberOfUnit && conflictAlloc.Class.Block.IsCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }
                // An occupant with greater Priority is evicted. The conflict is withdrawn and
                // queued, and ReplaceAllocation puts the choice into the occupant's class and
                // tries to restore the occupant's subject.
                if (blkAllocation[cls.Block].Choice.Priority > choice.Priority)
                {
                    student.Withdraw(conflictAlloc.Choice);
                    if (!subjQueue.Contains(conflictAlloc.Class.Subject))
                    {
                        subjQueue.Enqueue(conflictAlloc.Class.Subject);
                    }
                    ReplaceAllocation(student, blkAllocation[cls.Block], cls, choice, subjQueue, lg);
                    LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Remove conflict and replace lower priority success", lg.nIteration,student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block=" + getBlockCodeFromClasses(new List<Class>() { cls }, " : ") +
                        ", Source Subject 1=" + conflictAlloc.Class.Subject.Code + ",, Source Subject 2="+ blkAllocation[cls.Block].Class.Subject.Code + ",, Target Subject 1=" + cls.Subject.Code);
                    ++_subjectSeq;
                    hasResolve = true;
                    break;
                }
                else if (blkAllocation[cls.Block].Class.Subject.Classes.Count > 1)
                {
                    lowerPriority.Add(cls);
                }
            }
            if (hasResolve)
            {
                if (!subjQueue.Contains(conflictAlloc.Class.Subject))
                {
                    subjQueue.Enqueue(conflictAlloc.Class.Subject);
                }
                return;
            }
            // Nothing movable, so the call returns with the conflict still in place, since it was
            // re-allocated earlier.
            if (lowerPriority.Count == 0)
            {
                return;
            }
            // The conflict stays withdrawn for the whole swap search, so its block looks free when
            // the occupant is relocated. It is put back at the end if nothing succeeds.
            student.Withdraw(conflictAlloc.Choice);
            foreach (var cls in lowerPriority)
            {
                // Students restricted to compulsory blocks only attempt this when both the target
                // class and the conflict are on compulsory blocks.
                if (student.RestrictToCompulsory && !(cls.Block.IsCompulsory && conflictAlloc.Class.Block.IsCompulsory))
                {
                    continue;
                }
                // The occupant may move only where the allocations it displaces have a Priority of
                // at least the conflict's. On success its block is free for the choice.
                if (SwapAllocationToFreeUp(student, blkAllocation[cls.Block], conflictAlloc.Choice.Priority, subjQueue, lg))
                {
                    student.Allocate(choice, new List<Class>() { cls }, _subjectSeq);
                    LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Remove conflict and swap higher priority success", lg.nIteration,student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block=" + getBlockCodeFromClasses(new List<Class>() { cls }, " : ") +
                        ", Source Subject 1=" + conflictAlloc.Class.Subject.Code + ",, Source Subject 2="+blkAllocation[cls.Block].Class.Subject.Code + ",, Target Subject 1=" + cls.Subject.Code);
                    ++_subjectSeq;
                    hasResolve = true;
                    break;
                }
            }
            if (hasResolve)
            {
                if (!subjQueue.Contains(conflictAlloc.Class.Subject))
                {
                    subjQueue.Enqueue(conflictAlloc.Class.Subject);
                }
            }
            else
            {
                // No step worked, so the conflict returns to its original class without a sequence
                // stamp.
                student.Allocate(conflictAlloc.Choice, new List<Class>() { conflictAlloc.Class });
            }
        }

        /// <summary>
        /// Picks the allocation to drop so that clsToBe can be added. Among non-fixed allocations
        /// whose Priority is at least both threshold and choiceToBe's, it takes the one with the
        /// greatest Priority and keeps the first seen on ties. For example, with threshold 2,
        /// choiceToBe Priority 3 and non-fixed allocations of Priority 1, 3 and 5, the one with 5
        /// is chosen. Returns (null, null) when nothing qualifies, and the student is not changed.
        /// </summary>
        private (Choice, Block) FindSubjectsToRemove(Student student, Dictionary<Block, Allocation> blkAllocation, Priority threshold, Choice choiceToBe, Class clsToBe)
        {
            // Compulsory protection applies only when compulsory blocks exist and the student has
            // spare blocks but no spare units. In that case an allocation on a compulsory block
            // cannot give way to a class outside compulsory blocks.
            bool hasCompulsory = BlockCollection.CompulsoryBlocks.Count > 0 && BlockCollection.Count > student.NumberOfUnit && blkAllocation.Count == student.NumberOfUnit;
            var result = ((Choice)null, (Block)null);
            foreach (var block in blkAllocation.Keys)
            {
                if (blkAllocation[block].Choice == null)
                {
                    continue;
                }
                if (blkAllocation[block].isFixed)
                {
                    continue;
                }
                if (hasCompulsory && block.IsCompulsory && !clsToBe.Block.IsCompulsory)
                {
                    continue;
                }
                if (blkAllocation[block].Choice.Priority < threshold)
                {
                    continue;
                }
                if (blkAllocation[block].Choice.Priority < choiceToBe.Priority)
                {
                    continue;
                }
                if (result.Item1 == null || result.Item1.Priority < blkAllocation[block].Choice.Priority)
                {
                    result = (blkAllocation[block].Choice, block);
                }
            }
            return result;
        }

        /// <summary>
        /// Withdraws the allocation chosen by FindSubjectsToRemove, logs it and deletes its block
        /// from the caller's map, so later checks on that map see the freed unit. Returns the
        /// removed allocation, or null when nothing qualified, in which case nothing changes.
        /// </summary>
        private Allocation RemoveExcessAllocation(Student student, Dictionary<Block, Allocation> blkAllocation, Priority threshold, Choice choiceToBe, Class clsToBe, LogArgs lg)
        {
            var (choice, block) = FindSubjectsToRemove(student, blkAllocation, threshold, choiceToBe, clsToBe);
            Allocation removedAlloc = null;
            if (choice != null)
            {
                student.Withdraw(choice);
                LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Remove Exceed Subject Allocation", lg.nIteration, student.Number, blkAllocation[block].Class.Subject.Code, 
                    choice.Priority.Value, _subjectSeq, "Time Block="+block?.ToString()+", Source Subject 1="+blkAllocation[block].Class.Subject.Code);
                removedAlloc = blkAllocation[block];
                // The map entry is read for the log and the return value before it is removed.
                blkAllocation.Remove(block);
            }
            return removedAlloc;
        }

        /// <summary>
        /// Filters and orders candidate classes through a SortedList keyed by (1, score, load,
        /// class), so the order depends on the later items. In score mode the score is the negated
        /// outcome of a trial allocation, so better outcomes come first, and the load is the
        /// class's allocation count, favouring emptier classes. With by_capacity_desc the load is
        /// the negated capacity, so a class of 30 comes before one of 25. The input list is
        /// cleared, refilled and returned.
        /// </summary>
        private List<Class> SortSubjectClass(List<Class> subjectClass, Student student, Subject curSubj, Choice choice, Dictionary<Block, Allocation> blkAllocation, LogArgs lg)
        {
            var sec = new SortedList<(int, long, int, Class), Class>();
            foreach (var cls in subjectClass)
            {
                if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }
                if (blkAllocation.ContainsKey(cls.Block) && blkAllocation[cls.Block].isFixed)
                {
                    continue;
                }
                // score1 is the same for every class, so it never changes the order.
                int score1 = 1;
                long score2 = 0;
                if (lg.distributionOption == AllocationDistributionOption.by_student_distribution_score)
                {
                    (Choice previousChoice, Class previousCls) = (null, null);
                    // Trial allocation: the block's current occupant is lifted, a full class gets
                    // one temporary seat, and the choice is placed so the resulting score can be
                    // read.
                    if (blkAllocation.ContainsKey(cls.Block))
                    {
                        (previousChoice, previousCls) = (blkAllocation[cls.Block].Choice, blkAllocation[cls.Block].Class);
                    }
                    if (previousChoice != null)
                    {
                        student.Withdraw(previousChoice);
                    }

                    bool isPlus = false;
                    if (cls.ReachCapacity)
                    {
                        ++cls.Capacity;
                        isPlus = true;
                    }
                    student.Allocate(choice, new List<Class>() { cls });
                    // The score comes from the next choice after this Priority when there is one,
                    // otherwise from the student's overall allocation score.
                    Choice nextChoice = student.GetNextChoice(choice.Priority);
                    AllocationScore score;
                    if (nextChoice == null)
                    {
                        score = student.AllocationScore;
                    }
                    else
                    {
                        score = nextChoice.GetMaxAllocationScore(lg.distributionOption);
                    }
                    // Undone in reverse order: the trial choice is dropped, the extra seat is
                    // returned, and the occupant is put back without a sequence stamp, so the
                    // student and class end as they started.
                    student.Withdraw(choice);
                    if (isPlus)
                    {
                        --cls.Capacity;
                    }
                    if (previousChoice != null)
                    {
                        student.Allocate(previousChoice, new List<Class>() { previousCls });
                    }
                    score2 = -1 * score.ToInt64();
                }
                int score3 = 0;
                switch (lg.distributionOption)
                {
                    case AllocationDistributionOption.by_capacity_desc:
                        score3 = -1 * cls.Capacity;
                        break;
                    case AllocationDistributionOption.by_student_distribution_score:
                        score3 = cls.Allocations.Count;
                        break;
                    default:
                        break;
                }
                // Indexing by the full tuple means a class listed twice keeps a single entry.
                sec[(score1, score2, score3, cls)] = cls;
            }
            subjectClass.Clear();
            subjectClass.AddRange(sec.Values);
            return subjectClass;
        }

        /// <summary>
        /// Splits candidates into classes on free blocks and classes on taken blocks. Taken ones
        /// are keyed by the occupant's Priority, so only the last class seen per Priority survives,
        /// and the reversed list starts from the greatest. For example, occupants with Priority 2,
        /// 4 and 4 leave two classes, ordered 4 then 2. In score mode HeuristicCalculator reorders
        /// both lists. Otherwise only the taken list is re-sorted by allocation count, highest
        /// first, and because List.Sort is unstable, equal counts may lose the Priority order.
        /// </summary>
        private (List<Class>, List<Class>) SplitSubjectClassNew(List<Class> availableClass, Student student, Subject curSubj, Choice choice, Dictionary<Block, Allocation> blkAllocation, LogArgs lg)
        {
            List<Class> isFreePeriod = new();
            SortedList<Priority, Class> occupiedByOtherStudent = new();
            foreach (var cls in availableClass)
            {
                if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }
                if (!blkAllocation.ContainsKey(cls.Block))
                {
                    isFreePeriod.Add(cls);
                    continue;
                }
                occupiedByOtherStudent[blkAllocation[cls.Block].Choice.Priority] = cls;
            }
            var occupiedByOtherStudentList = new List<Class>(occupiedByOtherStudent.Values);
            occupiedByOtherStudentList.Reverse();
            if (lg.distributionOption == AllocationDistributionOption.by_student_distribution_score)
            {
                var hCalculator = new HeuristicCalculator(BlockCollection);
                isFreePeriod = hCalculator.sortedByAllocationPrediction(isFreePeriod, student, blkAllocation, (int)SubjectHeuristic.FreePeriodSubject);
                occupiedByOtherStudentList = hCalculator.sortedByAllocationPrediction(occupiedByOtherStudentList, student, blkAllocation, (int)SubjectHeuristic.OtherSubject);
            }
            else
            {
                occupiedByOtherStudentList.Sort(
                    delegate (Class x, Class y)
                    {
                        return -1 * (x.Allocations.Count() - y.Allocations.Count());
                    }
                );
            }
            
            return (isFreePeriod, occupiedByOtherStudentList);
        }

        /// <summary>
        /// Three-way split used by FindGroupToRestore. The lists are classes on free blocks,
        /// classes on blocks whose occupant has a greater Priority than the choice, and classes on
        /// other taken blocks, kept only when the occupant's subject has more than one class. Both
        /// occupied lists keep one class per Priority and start from the greatest. Only score mode
        /// reorders the lists through HeuristicCalculator.
        /// </summary>
        private (List<Class>, List<Class>, List<Class>) SplitSubjectClass(List<Class> availableClass, Student student, Subject curSubj, Choice choice, Dictionary<Block, Allocation> blkAllocation, LogArgs lg)
        {
            List<Class> isFreePeriod = new();
            SortedList<Priority, Class> lowerPriority = new();
            SortedList<Priority, Class> samePriority = new();
            foreach (var cls in availableClass)
            {
                if (!blkAllocation.ContainsKey(cls.Block))
                {
                    isFreePeriod.Add(cls);
                    continue;
                }
                if (blkAllocation[cls.Block].Choice.Priority > choice.Priority)
                {
                    lowerPriority[blkAllocation[cls.Block].Choice.Priority] = cls;
                    continue;
                }
                if (blkAllocation[cls.Block].Class.Subject.Classes.Count > 1)
                {
                    samePriority[blkAllocation[cls.Block].Choice.Priority] = cls;
                    continue;
                }
            }
            var lowerPriorityList = new List<Class>(lowerPriority.Values);
            lowerPriorityList.Reverse();
            var samePriorityList = new List<Class>(samePriority.Values);
            samePriorityList.Reverse();
            if (lg.distributionOption == AllocationDistributionOption.by_student_distribution_score)
            {
                var hCalculator = new HeuristicCalculator(BlockCollection);
                isFreePeriod = hCalculator.sortedByAllocationPrediction(isFreePeriod, student, blkAllocation, (int)SubjectHeuristic.FreePeriodSubject);
                lowerPriorityList = hCalculator.sortedByAllocationPrediction(lowerPriorityList, student, blkAllocation, (int)SubjectHeuristic.OtherSubject);
                samePriorityList = hCalculator.sortedByAllocationPrediction(samePriorityList, student, blkAllocation, (int)SubjectHeuristic.OtherSubject);
            }
            return (isFreePeriod, lowerPriorityList, samePriorityList);
        }

        /// <summary>
        /// Tries to move curAllocation to another class of its subject so that its block is freed.
        /// The allocation is withdrawn, and FindGroupToRestore searches the subject's classes on
        /// other blocks, displacing only allocations whose Priority is at least threshold. On
        /// failure the allocation is put back without a stamp and false is returned; on success the
        /// block is left free for the caller.
        /// </summary>
        private bool SwapAllocationToFreeUp(Student student, Allocation curAllocation, Priority threshold, Queue<Subject> subjQueue, LogArgs lg)
        {
            // A student with a single unit has no room to shuffle, so nothing is tried.
            if (student.NumberOfUnit == 1)
            {
                return false;
            }
            student.Withdraw(curAllocation.Choice);
            var subj = curAllocation.Class.Subject;
            var curSubjChoice = curAllocation.Choice;
            Dictionary<Block, Allocation> blkAllocation = new();
            foreach (var allocation in student.Allocations)
            {
                blkAllocation[allocation.Class.Block] = allocation;
            }
            var allSubjectClass = new List<Class>();
            foreach (var cls in subj.Classes)
            {
                if (cls.Block == curAllocation.Class.Block)
                {
                    continue;
                }
                allSubjectClass.Add(cls);
            }
            // The subject has no class on another block, so the allocation is restored unchanged.
            if (allSubjectClass.Count == 0)
            {
                student.Allocate(curAllocation.Choice, new List<Class>() { curAllocation.Class });
                return false;
            }
            // During the search the student counts as having one unit fewer, so the full-units
            // checks in FindGroupToRestore keep room for the allocation the caller adds
            // afterwards. The count is restored whatever the result.
            student.NumberOfUnit = student.NumberOfUnit - 1;
            var result = FindGroupToRestore(student, subj, curSubjChoice, curAllocation, allSubjectClass, blkAllocation, threshold, subjQueue, lg);
            student.NumberOfUnit = student.NumberOfUnit + 1;
            if (!result)
            {
                student.Allocate(curAllocation.Choice, new List<Class>() { curAllocation.Class });
            }
            return result;
        }

        /// <summary>
        /// Moves choiceToReplace into classToReplace in place of curAllocation, stamped with the
        /// current sequence, then tries to find a new class for the displaced subject.
        /// </summary>
        private void ReplaceAllocation(Student student, Allocation curAllocation, Class classToReplace, Choice choiceToReplace, Queue<Subject> subjQueue, LogArgs lg)
        {
            student.Withdraw(curAllocation.Choice);
            student.Allocate(choiceToReplace, new List<Class>() { classToReplace }, _subjectSeq);
            RestoreSubject(student, curAllocation, subjQueue, lg);
        }

        /// <summary>
        /// Tries to find a new class for a subject that lost its allocation, or else queues it. It
        /// gives up at once when the subject has one class, when a conflicting subject is held by a
        /// fixed allocation or one with smaller Priority, or when ShouldAcceptSubject reports no
        /// room. Otherwise FindGroupToRestore searches all the subject's classes, displacing only
        /// allocations whose Priority is at least the displaced choice's. A failed search also
        /// queues the subject.
        /// </summary>
        private void RestoreSubject(Student student, Allocation curAllocation, Queue<Subject> subjQueue, LogArgs lg)
        {
            var hasNoResolve = false;
            var subj = curAllocation.Class.Subject;
            var curSubjChoice = curAllocation.Choice;
            Dictionary<Block, Allocation> blkAllocation = new();
            // A single-class subject has nowhere else to go, so the map stays empty and the
            // subject is queued.
            if (curAllocation.Class.Subject.Classes.Count == 1)
            {
                hasNoResolve = true;
            }
            else
            {
                foreach (var allocation in student.Allocations)
                {
                    blkAllocation[allocation.Class.Block] = allocation;
                    if (subj.IsConflictedWith(allocation.Class.Subject))
                    {
                        if (allocation.Choice.Priority < curSubjChoice.Priority || allocation.isFixed)
                        {
                            hasNoResolve = true;
                        }
                    }
                }
                // ShouldAcceptSubject is only consulted when no conflict has already ruled the
                // subject out.
                hasNoResolve = hasNoResolve ? hasNoResolve : !ShouldAcceptSubject(student, subj, curSubjChoice, blkAllocation);
            }
            if (hasNoResolve)
            {
                if (!subjQueue.Contains(curAllocation.Class.Subject))
                {
                    subjQueue.Enqueue(curAllocation.Class.Subject);
                }
            }
            else
            {
                var allSubjectClass = new List<Class>(subj.Classes);
                if (!FindGroupToRestore(student, subj, curSubjChoice, curAllocation, allSubjectClass, blkAllocation, curSubjChoice.Priority, subjQueue, lg))
                {
                    if (!subjQueue.Contains(subj))
                    {
                        subjQueue.Enqueue(subj);
                    }
                }
            }
        }

        /// <summary>
        /// Places the choice in a class of curSubj, trying costlier moves in turn and returning
        /// true at the first success. Free blocks come first: a class with room is taken directly,
        /// after removing a surplus allocation when all units are used. Next, in score mode,
        /// another student in the class can be moved into curAllocation's class to open a seat.
        /// Blocks held by allocations with greater Priority follow, and their occupant is evicted
        /// directly or after such a swap. Fixed allocations and those below threshold are never
        /// evicted, and each evicted subject is queued.
        /// </summary>
        private bool FindGroupToRestore(Student student, Subject curSubj, Choice choice, Allocation curAllocation, List<Class> allSubjectClass, Dictionary<Block, Allocation> blkAllocation, Priority threshold, Queue<Subject> subjQueue, LogArgs lg)
        {
            allSubjectClass = SortSubjectClass(allSubjectClass, student, curSubj, choice, blkAllocation, lg);
            var (isFreePeriod, lowerPriority, otherSameChoice) = SplitSubjectClass(allSubjectClass, student, curSubj, choice, blkAllocation, lg);
            bool hasAllocated = false;
            if (isFreePeriod.Count > 0)
            {
                foreach (var cls in isFreePeriod)
                {
                    if (cls.ReachCapacity)
                    {
                        continue;
                    }
                    Allocation removedAlloc = null;
                    bool hasException = false;
                    // The student has spare blocks but every unit is used, so a class on a free
                    // block needs another allocation removed first. If none qualifies, the class
                    // is skipped.
                    if (BlockCollection.Count > student.NumberOfUnit && blkAllocation.Count == student.NumberOfUnit)
                    {
                        hasException = true;
                        removedAlloc = RemoveExcessAllocation(student, blkAllocation, threshold, choice, cls, lg);
                    }
                    if (!hasException || removedAlloc != null)
                    {
                        if (removedAlloc != null && !subjQueue.Contains(removedAlloc.Class.Subject))
                        {
                            subjQueue.Enqueue(removedAlloc.Class.Subject);
                        }
                        student.Allocate(choice, new List<Class>() { cls }, _subjectSeq);
                        LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Swap Success", lg.nIteration, student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block = "+ getBlockCodeFromClasses(new List<Class>(){ cls }, " : "));
                        hasAllocated = true;
                        break;
                    }
                }
                if (!hasAllocated)
                {
                    // Second pass over free-block classes, full ones included. The allocation to
                    // remove is withdrawn only tentatively and returned to its class if the
                    // student swap fails.
                    foreach (var cls in isFreePeriod)
                    {
                        (Choice, Block) result = (null, null);
                        bool hasException = false;
                        if (BlockCollection.Count > student.NumberOfUnit && blkAllocation.Count == student.NumberOfUnit)
                        {
                            hasException = true;
                            result = FindSubjectsToRemove(student, blkAllocation, threshold, choice, cls);
                        }
                        if (!hasException || result.Item1 != null)
                        {
                            if (result.Item1 != null)
                            {
                                student.Withdraw(result.Item1);
                            }
                            // HasStudentSwapped moves another student out of cls into
                            // curAllocation's class, which opens a seat in cls for this student.
                            if (HasStudentSwapped(student, choice, curAllocation.Class, cls, lg))
                            {
                                // The map still holds the withdrawn allocation, so its subject can
                                // be read for queuing.
                                if (result.Item1 != null && !subjQueue.Contains(blkAllocation[result.Item2].Class.Subject))
                                {
                                    subjQueue.Enqueue(blkAllocation[result.Item2].Class.Subject);
                                }
                                student.Allocate(choice, new List<Class>() { cls }, _subjectSeq);
                                LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Exchange Success", lg.nIteration, student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block = " + getBlockCodeFromClasses(new List<Class>(){ cls }, " : "));
                                hasAllocated = true;
                                break;
                            }
                            else if (result.Item1 != null)
                            {
                                student.Allocate(result.Item1, new List<Class>() { blkAllocation[result.Item2].Class });
                            }
                        }
                    }
                }
            }
            // Taken blocks whose occupant has a greater Priority than the choice are only
            // considered when no free-block option worked.
            if (!hasAllocated && lowerPriority.Count > 0)
            {
                foreach (var cls in lowerPriority)
                {
                    if (cls.ReachCapacity || blkAllocation[cls.Block].isFixed)
                    {
                        continue;
                    }
                    if (blkAllocation[cls.Block].Choice.Priority < threshold)
                    {
                        continue;
                    }
                    student.Withdraw(blkAllocation[cls.Block].Choice);
                    student.Allocate(choice, new List<Class> { cls }, _subjectSeq);
                    // The map was not updated by the allocation above, so this entry still names
                    // the evicted allocation.
                    if (!subjQueue.Contains(blkAllocation[cls.Block].Class.Subject))
                    {
                        subjQueue.Enqueue(blkAllocation[cls.Block].Class.Subject);
                    }
                    LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Swap and Replace Success", lg.nIteration, student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block = " + getBlockCodeFromClasses(new List<Class>() { cls }, " : "));
                    hasAllocated = true;
                    break;
                }
                // Every class on those blocks, full ones included, is retried by first moving
                // another student out. The occupant is evicted only after that swap succeeds.
                if (!hasAllocated)
                {
                    foreach (var cls in lowerPriority)
                    {
                        if (blkAllocation[cls.Block].isFixed)
                        {
                            continue;
                        }
                        if (blkAllocation[cls.Block].Choice.Priority < threshold)
                        {
                            continue;
                        }
                        if (HasStudentSwapped(student, choice, curAllocation.Class, cls, lg))
                        {
                            student.Withdraw(blkAllocation[cls.Block].Choice);
                            student.Allocate(choice, new List<Class>() { cls }, _subjectSeq);
                            if (!subjQueue.Contains(blkAllocation[cls.Block].Class.Subject))
                            {
                                subjQueue.Enqueue(blkAllocation[cls.Block].Class.Subject);
                            }
                            LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Exchange and Replace Success", lg.nIteration, student.Number, curSubj.Code, choice.Priority.Value, _subjectSeq, "Time Block = " + getBlockCodeFromClasses(new List<Class>() { cls }, " : "));
                            hasAllocated = true;
                            break;
                        }
                    }
                }
            }
            return hasAllocated;
        }

        /// <summary>
        /// Opens a seat in cls2 by moving another student there into cls1, and returns true once
        /// one such swap happens. It only acts in score mode. It skips students whose allocation in
        /// cls2 is missing or fixed, students with spare blocks when cls2 is on a compulsory block,
        /// and students already using cls1's block. Before the swap, studA's choice is withdrawn
        /// when studA has any allocations.
        /// </summary>
        private bool HasStudentSwapped(Student studA, Choice choice, Class cls1, Class cls2, LogArgs lg)
        {
            if (lg.distributionOption != AllocationDistributionOption.by_student_distribution_score)
            {
                return false;
            }
            var allocatedStudentsList = new List<Student>(cls2.AllocatedStudentsInSubjectOrder);
            var tempStudent = new List<Student>();
            foreach (var studB in allocatedStudentsList)
            {
                var alloc = studB.GetAllocation(cls2);
                if (alloc == null || alloc.isFixed)
                {
                    continue;
                }
                tempStudent.Add(studB);
            }
            allocatedStudentsList = tempStudent;
            // Only score mode reaches this point, so the list is reversed and students later in
            // subject order are tried first.
            if (lg.distributionOption == AllocationDistributionOption.by_student_distribution_score
                || (lg.distributionOption == AllocationDistributionOption.by_capacity_desc
                    && cls2.Capacity > cls1.Capacity))
            {
                allocatedStudentsList.Reverse();
            }
            var hasSwap = false;
            foreach (var studB in allocatedStudentsList)
            {
                if (studB.NumberOfUnit < BlockCollection.Count && cls2.Block.IsCompulsory)
                {
                    continue;
                }
                if (studB.IsBlockAllocated(cls1.Block))
                {
                    continue;
                }
                if (studA.Allocations.Count > 0)
                {
                    studA.Withdraw(choice);
                }
                // SwapClasses exchanges cls2 for cls1 on the other student, which leaves the seat
                // in cls2 for the caller to fill.
                studB.SwapClasses(new List<Class> { cls2 }, new List<Class> { cls1 });
                LogMsg(lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, "Re-allocation Success", lg.nIteration, studB.Number, cls1.Subject.Code, choice.Priority.Value, _subjectSeq, "Time Block = " + getBlockCodeFromClasses(new List<Class>(){ cls1 }, " : "));
                hasSwap = true;
                break;
            }
            return hasSwap;
        }
    }
}
