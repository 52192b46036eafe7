/*
 * Implements balance-enrolment fine-tune steps that free the time block of a wanted class by
 * moving the student's other classes along a short chain of blocks. GenerateAllSwapChain lists
 * candidate move chains for the student. FineTuneSwapOther71 and FineTuneSwapOther72 apply a
 * two-move chain at once when both of its destination classes have room. When one destination is
 * full, they look through other students, in the order generateStudentClassByAllocationOrder
 * returns, for one sitting in that class whom FindSwapChain can move elsewhere, using an offset
 * map for seats the pending moves will change. All changes go through Student.Withdraw and
 * Student.Allocate, with getClassListByChoice carrying over the other classes of each withdrawn
 * choice, and isCompulsoryBecomeEmpty turns down any set of moves that takes a class out of a
 * compulsory block without putting one back.
 */
using System;
using System.Linq;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using NORDENIX.BLL.Common;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Common;
using NORDENIX.BLL.Main;
using static NORDENIX.BLL.Main.ApplicationSettingBLL;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public partial class AllocationAlgorithmsWorker
    {
        //fine tune 11: swap subject 
        private bool FineTuneSwapOther71(Student student, Choice choice, System.ComponentModel.BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption)
        {
            // Only the balance-enrolment distribution uses this swap; any other option returns
            // false at once, so the caller moves on to its next step.
            if (distributionOption != AllocationDistributionOption.BalanceEnrolment)
                return false;

            // Any exception thrown while searching or moving ends the step with false.
            try
            {
                // One log record is filled in and inserted only on the path that also frees a seat
                // through another student.
                var systemLog = new SystemLog();

                //iterate all classes from the choice
                foreach (var subject in choice.Subjects)
                {
                    //iterate all classes from the subject by priority
                    foreach (Class cls in subject.ClassesByOrder(student.NumberOfUnit < blockCollection.Count))
                    {
                        // Every later test compares blocks, so classes without a block are
                        // skipped.
                        if (cls.Block == null)
                            continue;

                        // A student restricted to compulsory blocks may only be placed in a class
                        // whose block is compulsory.
                        if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                            continue;

                        //find if the block is not empty and it is not the class being checked
                        if (cls.ReachCapacity || !isBlockAssigned(student, cls.Block) || cls.Block.Code == assignedBlockCode)
                            continue;

                        // The test above leaves only blocks the student already holds, so the
                        // student's own non-fixed class in cls's block is the one that must leave
                        // it for cls to fit; fixed allocations are never moved.
                        Class stdCls = null;
                        foreach (Allocation org in student.Allocations)
                        {
                            if (org.isFixed)
                                continue;

                            if (org.Class.Block.Code == cls.Block.Code)
                            {
                                stdCls = org.Class;
                                break;
                            }
                        }

                        // The only class in this block is fixed, so the block cannot be freed and
                        // the next candidate class is tried.
                        if (stdCls == null)
                            continue;

                        {
                            // curChain is the scratch path that the recursion extends and
                            // restores; chains receives a copy of every finished chain.
                            List<(Class, Class)> curChain = new List<(Class, Class)>();
                            List<List<(Class, Class)>> chains = new List<List<(Class, Class)>>();
                            // Seeding visited with the block being freed keeps every move in the
                            // chain out of that block.
                            HashSet<Block> visited = new HashSet<Block> { stdCls.Block };
                            // With maxDepth 2, stdCls moves to another class of its subject in
                            // another block. If the student holds class X there, X must move on to
                            // a block the student does not hold. Example: stdCls in B1 to A in B2
                            // where X sits, then X to C in free B3, gives [(stdCls, A), (X, C)].
                            GenerateAllSwapChain(student, stdCls, visited, 0, ref curChain, ref chains, 2);

                            // Subject-to-choice map built before any change, so each withdrawal
                            // and allocation uses the choice the class belonged to; for a subject
                            // not in it, GetChoiceByClass supplies the choice.
                            Dictionary<Subject, Choice> choices = new Dictionary<Subject, Choice>();
                            foreach (Allocation alloc in student.Allocations)
                            {
                                choices[alloc.Class.Subject] = alloc.Choice;
                            }

                            // The other students and their classes, built once per target class
                            // and reused for every chain tried below.
                            var studentsClassesList = generateStudentClassByAllocationOrder(student, cls, -1, false);

                            foreach (List<(Class, Class)> singleChain in chains)
                            {
                                // One-move chains are skipped, so every chain used here is exactly
                                // two moves: firstSwap moves stdCls, lastSwap moves the displaced
                                // class into a free block.
                                if (singleChain.Count < 2)
                                {
                                    continue;
                                }

                                var firstSwap = singleChain[0];
                                var lastSwap = singleChain.Last();

                                // In this variant no other student is moved out of the last
                                // destination, so it must have a free seat.
                                if (lastSwap.Item2.ReachCapacity)
                                {
                                    continue;
                                }

                                // Both destinations have seats, so the whole chain and cls are
                                // applied without touching any other student.
                                if (!firstSwap.Item2.ReachCapacity)
                                {
                                    // Classes arriving (chain destinations plus cls) are checked
                                    // against classes leaving (chain sources).
                                    if (isCompulsoryBecomeEmpty(singleChain.Select(m => m.Item2).Concat(new[] { cls }).ToList(), singleChain.Select(m => m.Item1).ToList()))
                                        continue;

                                    //swap directly without conflicts (single step)
                                    Dictionary<Class, List<Class>> keptClassLists = new Dictionary<Class, List<Class>>();
                                    // Every source choice is withdrawn before any destination is
                                    // allocated; each kept list leaves out all chain source
                                    // classes, so a moving class is not put back under its old
                                    // choice.
                                    foreach (var move in singleChain)
                                    {
                                        Choice withdrawChoice = choices.GetValueOrDefault(move.Item1.Subject, student.GetChoiceByClass(move.Item1));
                                        keptClassLists[move.Item2] = getClassListByChoice(student, withdrawChoice, move.Item1, singleChain);
                                        student.Withdraw(withdrawChoice);
                                    }

                                    foreach (var move in singleChain)
                                    {
                                        Choice affectedChoice = choices.GetValueOrDefault(move.Item2.Subject, student.GetChoiceByClass(move.Item2));
                                        // Each destination is allocated together with the kept
                                        // classes of its choice.
                                        student.Allocate(affectedChoice, new List<Class>(keptClassLists[move.Item2]) { move.Item2 });
                                    }

                                    Choice directChoice = choices.GetValueOrDefault(cls.Subject, student.GetChoiceByClass(cls));
                                    // The block stdCls left is now empty, so cls can be taken.
                                    student.Allocate(directChoice, new List<Class> { cls });

                                    // This direct path returns without writing a log record.
                                    return true;
                                }

                                // The first destination is full from here on; the same compulsory
                                // check is made over both moves plus cls.
                                List<Class> allocatedClass = new List<Class>();
                                List<Class> removedClass = new List<Class>();

                                foreach (var moves in singleChain)
                                {
                                    removedClass.Add(moves.Item1);
                                    allocatedClass.Add(moves.Item2);
                                }
                                allocatedClass.Add(cls);

                                if (isCompulsoryBecomeEmpty(allocatedClass, removedClass))
                                {
                                    continue;
                                }

                                        // Only the last move is made now, which frees the block
                                        // where firstSwap.Item2 sits; the first move must wait
                                        // until another student leaves that full class.
                                        Choice withdrawLast = choices.GetValueOrDefault(lastSwap.Item1.Subject, student.GetChoiceByClass(lastSwap.Item1));
                                        List<Class> keptLastClasses = getClassListByChoice(student, withdrawLast, lastSwap.Item1);
                                        student.Withdraw(withdrawLast);

                                        Choice allocateLast = choices.GetValueOrDefault(lastSwap.Item2.Subject, student.GetChoiceByClass(lastSwap.Item2));
                                        student.Allocate(allocateLast, new List<Class>(keptLastClasses) { lastSwap.Item2 });

                                        // These offsets count seats the real allocation counts do
                                        // not show yet: the student will leave stdCls (-1) and
                                        // enter firstSwap.Item2 and cls (+1 each). Example: stdCls
                                        // at 30 of 30 shows 30 - 1 = 29 to FindSwapChain, so the
                                        // other student may take the seat the student is about to
                                        // vacate.
                                        Dictionary<Class, int> offset = new Dictionary<Class, int>();
                                        offset[firstSwap.Item1] = -1;
                                        offset[firstSwap.Item2] = 1;
                                        offset[cls] = 1;


                                        // The other student must sit in firstSwap.Item2 itself:
                                        // same subject code and same class code.
                                        Subject swap = firstSwap.Item2.Subject;
                                        Class swapTo = firstSwap.Item2;
                                        foreach (var studentsClasses in studentsClassesList)
                                        {
                                            Student currentStudent = studentsClasses.Item1;
                                            List<Class> currentClasses = studentsClasses.Item2;

                                            Class selected = null;

                                            // When several of the student's classes match, the
                                            // last match is kept in selected.
                                            foreach (Class current in currentClasses)
                                            {//two class of the NEW student(i.e. the one with new time-block) has been successful in hand-shaking with the OLD ONE

                                                //filter the act compulsory needed for doing fine-tune
                                                if (currentStudent.RestrictToCompulsory && !current.Block.IsCompulsory)
                                                {
                                                    continue;
                                                }

                                                // A fixed allocation of the other student in that
                                                // class is never moved.
                                                if (current.Subject.Code == swap.Code && !current.GetAllocation(currentStudent).isFixed)
                                                {
                                                    if (current.Code == swapTo.Code)
                                                    {
                                                        selected = current;
                                                    }
                                                }                                                                                           
                                            }

                                            if (selected != null)
                                            {                                                
                                                // Each other student gets a fresh visited set, since
                                                // FindSwapChain relies on it starting empty.
                                                visited = new HashSet<Block>();
                                                // maxDepth 1 allows the other student at most two
                                                // moves, the last one landing back in selected's
                                                // block.
                                                var innerChain = FindSwapChain(currentStudent, selected, selected.Block, offset, visited, 0, 1);

                                                // An empty list means no chain was found for this
                                                // student, and the next student is tried.
                                                if (innerChain.Count != 0)
                                                {
                                                    List<Class> allocatedClass2 = new List<Class>();
                                                    List<Class> removedClass2 = new List<Class>();

                                                    foreach (var moves in innerChain)
                                                    {
                                                        removedClass2.Add(moves.Item1);
                                                        allocatedClass2.Add(moves.Item2);
                                                    }

                                                    // Turned down, so the next student is tried; nothing
                                                    // has been changed for this one.
                                                    if (isCompulsoryBecomeEmpty(allocatedClass2, removedClass2))
                                                    {
                                                        continue;
                                                    }

                                                    // The other student can leave, so the student's own
                                                    // first move is made: stdCls's choice is withdrawn,
                                                    // keeping its other classes.
                                                    Choice withdrawFirst = choices.GetValueOrDefault(firstSwap.Item1.Subject, student.GetChoiceByClass(firstSwap.Item1));
                                                    List<Class> keptFirstClasses = getClassListByChoice(student, withdrawFirst, firstSwap.Item1);
                                                    student.Withdraw(withdrawFirst);

                                                    // The other student's choice map is taken before its
                                                    // chain is applied, like the student's own map
                                                    // above.
                                                    Dictionary<Subject, Choice> currentChoices = new Dictionary<Subject, Choice>();
                                                    foreach (Allocation currentAlloc in currentStudent.Allocations)
                                                    {
                                                        currentChoices[currentAlloc.Class.Subject] = currentAlloc.Choice;
                                                    }

                                                    Dictionary<Class, List<Class>> currentKeptClassLists = new Dictionary<Class, List<Class>>();
                                                    // Same withdraw-all-then-allocate-all order as the
                                                    // direct path, now for the other student.
                                                    foreach (var move in innerChain)
                                                    {
                                                        Choice withdrawChoice = currentChoices.GetValueOrDefault(move.Item1.Subject, currentStudent.GetChoiceByClass(move.Item1));
                                                        currentKeptClassLists[move.Item2] = getClassListByChoice(currentStudent, withdrawChoice, move.Item1, innerChain);
                                                        currentStudent.Withdraw(withdrawChoice);
                                                    }

                                                    foreach (var move in innerChain)
                                                    {
                                                        Choice affectedChoice = currentChoices.GetValueOrDefault(move.Item2.Subject, currentStudent.GetChoiceByClass(move.Item2));
                                                        currentStudent.Allocate(affectedChoice, new List<Class>(currentKeptClassLists[move.Item2]) { move.Item2 });
                                                    }

                                                    // The seat in firstSwap.Item2 left by the other
                                                    // student goes to the student, with the kept classes
                                                    // of that choice.
                                                    Choice alterSwap = choices.GetValueOrDefault(firstSwap.Item2.Subject, student.GetChoiceByClass(firstSwap.Item2));
                                                    student.Allocate(alterSwap, new List<Class>(keptFirstClasses) { firstSwap.Item2 });

                                                    // The block stdCls occupied is now empty, so cls is
                                                    // allocated last.
                                                    Choice alterChoice = choices.GetValueOrDefault(cls.Subject, student.GetChoiceByClass(cls));
                                                    student.Allocate(alterChoice, new List<Class> { cls });

                                                    if (debugLog || fileLog)
                                                    {
                                                        systemLog.StepName = "Fine-tune 4.1 Success";
                                                        systemLog.Parameter = "";
                                                        systemLog.LogTime = DateTime.Now;
                                                        systemLog.AllocationCycle = _cycleCount;
                                                        systemLog.StudentNumber = student.Number;
                                                        // The subject group recorded is orgChoice's when one
                                                        // was passed, otherwise the current choice's.
                                                        if (orgChoice == null)
                                                        { systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : "); }
                                                        else
                                                        { systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : "); }
                                                        systemLog.SubjectOption = choice.Priority.Value;
                                                        systemLog.SubjectSeq = _subjectSeq;
                                                        // Result names the freed block, the other student,
                                                        // cls with its block, and the class that other
                                                        // student left with its block.
                                                        systemLog.Result = "Time Block=" + getBlockCodeFromClasses(new List<Class> { cls }, " : ") + ", Target Student=" + currentStudent.Number + ", Target Subject 1=" + cls.Subject.Code + ", Target Block 1=" + cls.Block.Code + ", Target Subject 2=" + selected.Subject.Code + ", Target Block 2=" + selected.Block.Code;
                                                        systemLogBLL.InsertSystemLog(systemLog);
                                                    }

                                                    // In debug mode the worker reports progress and then
                                                    // blocks on the AutoResetEvent until it is
                                                    // signalled.
                                                    if (debugLog)
                                                    {
                                                        backWorker.ReportProgress(0);
                                                        allocationPauseEvent.WaitOne();
                                                    }

                                                    if (fileLog)
                                                    {
                                                        // The file log gets the latest system log line
                                                        // formatted by systemLogBLL.
                                                        FileLoggerBLL.LogStatus = true;
                                                        FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
                                                    }

                                                    return true;

                                                }
                                            }                                            
                                        }

                                        // No other student could be moved out of firstSwap.Item2,
                                        // so the last move is undone: its destination's choice is
                                        // withdrawn and lastSwap.Item1 is restored with the kept
                                        // classes before the next chain is tried.
                                        Choice revokeLast = choices.GetValueOrDefault(lastSwap.Item2.Subject, student.GetChoiceByClass(lastSwap.Item2));
                                        student.Withdraw(revokeLast);

                                        Choice revokeLastToFirst = choices.GetValueOrDefault(lastSwap.Item1.Subject, student.GetChoiceByClass(lastSwap.Item1));
                                        student.Allocate(revokeLastToFirst, new List<Class>(keptLastClasses) { lastSwap.Item1 });
                                     continue;
                            }
                        }
                    }
                }

                // No class of the choice could be reached by any chain.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //fine tune 12: swap subject 
        private bool FineTuneSwapOther72(Student student, Choice choice, System.ComponentModel.BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice, AllocationDistributionOption distributionOption)
        {
            // Same gate as FineTuneSwapOther71: only balance enrolment uses this swap.
            if (distributionOption != AllocationDistributionOption.BalanceEnrolment)
                return false;

            // Any exception thrown during the search or the moves ends the step with false.
            try
            {
                // Filled and inserted only when another student is moved to make room.
                var systemLog = new SystemLog();

                //iterate all classes from the choice
                foreach (var subject in choice.Subjects)
                {
                    //iterate all classes from the subject by priority
                    foreach (Class cls in subject.ClassesByOrder(student.NumberOfUnit < blockCollection.Count))
                    {
                        // Classes without a block cannot be compared and are skipped.
                        if (cls.Block == null)
                            continue;

                        // Restricted students only take classes in compulsory blocks.
                        if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                            continue;

                        //find if the block is not empty and it is not the class being checked
                        if (cls.ReachCapacity || !isBlockAssigned(student, cls.Block) || cls.Block.Code == assignedBlockCode)
                            continue;

                        // The test above leaves only blocks the student holds; here the non-fixed
                        // class there is found, which must move out for cls.
                        Class stdCls = null;
                        foreach (Allocation org in student.Allocations)
                        {
                            if (org.isFixed)
                                continue;

                            if (org.Class.Block.Code == cls.Block.Code)
                            {
                                stdCls = org.Class;
                                break;
                            }
                        }

                        // The block holds only a fixed class, so it cannot be freed.
                        if (stdCls == null)
                            continue;

                        {
                            List<(Class, Class)> curChain = new List<(Class, Class)>();
                            List<List<(Class, Class)>> chains = new List<List<(Class, Class)>>();
                            // Same two-move chain search as in FineTuneSwapOther71; the starting
                            // block is seeded as visited so no move returns to it.
                            HashSet<Block> visited = new HashSet<Block> { stdCls.Block };
                            GenerateAllSwapChain(student, stdCls, visited, 0, ref curChain, ref chains, 2);

                            // Choices are looked up per subject from the allocations as they are
                            // before any move.
                            Dictionary<Subject, Choice> choices = new Dictionary<Subject, Choice>();
                            foreach (Allocation alloc in student.Allocations)
                            {
                                choices[alloc.Class.Subject] = alloc.Choice;
                            }

                            // Other students in allocation order, reused for every chain below.
                            var studentsClassesList = generateStudentClassByAllocationOrder(student, cls, -1, false);

                            foreach (List<(Class, Class)> singleChain in chains)
                            {
                                // Only two-move chains are used, as in FineTuneSwapOther71.
                                if (singleChain.Count < 2)
                                {
                                    continue;
                                }

                                var firstSwap = singleChain[0];
                                var lastSwap = singleChain.Last();

                                // This variant mirrors FineTuneSwapOther71: the first destination
                                // must have room, and the last one may be full.
                                if (firstSwap.Item2.ReachCapacity)
                                {
                                    continue;
                                }

                                // Both destinations have room, so the chain and cls are applied
                                // directly.
                                if (!lastSwap.Item2.ReachCapacity)
                                {
                                    // The classes the chain and cls bring in are checked against
                                    // those it takes out.
                                    if (isCompulsoryBecomeEmpty(singleChain.Select(m => m.Item2).Concat(new[] { cls }).ToList(), singleChain.Select(m => m.Item1).ToList()))
                                        continue;

                                    //swap directly without conflicts (single step)
                                    Dictionary<Class, List<Class>> keptClassLists = new Dictionary<Class, List<Class>>();
                                    // All source choices are withdrawn first, with kept lists that
                                    // leave out every chain source class, then every destination
                                    // is allocated.
                                    foreach (var move in singleChain)
                                    {
                                        Choice withdrawChoice = choices.GetValueOrDefault(move.Item1.Subject, student.GetChoiceByClass(move.Item1));
                                        keptClassLists[move.Item2] = getClassListByChoice(student, withdrawChoice, move.Item1, singleChain);
                                        student.Withdraw(withdrawChoice);
                                    }

                                    foreach (var move in singleChain)
                                    {
                                        Choice affectedChoice = choices.GetValueOrDefault(move.Item2.Subject, student.GetChoiceByClass(move.Item2));
                                        student.Allocate(affectedChoice, new List<Class>(keptClassLists[move.Item2]) { move.Item2 });
                                    }

                                    Choice directChoice = choices.GetValueOrDefault(cls.Subject, student.GetChoiceByClass(cls));
                                    // cls fills the block stdCls left.
                                    student.Allocate(directChoice, new List<Class> { cls });

                                    // The direct path returns without logging.
                                    return true;
                                }

                                // The last destination is full here; the compulsory check covers
                                // both moves plus cls.
                                List<Class> allocatedClass = new List<Class>();
                                List<Class> removedClass = new List<Class>();

                                foreach (var moves in singleChain)
                                {
                                    removedClass.Add(moves.Item1);
                                    allocatedClass.Add(moves.Item2);
                                }
                                allocatedClass.Add(cls);

                                // A compulsory block would be left empty, so the next chain is
                                // tried.
                                if (isCompulsoryBecomeEmpty(allocatedClass, removedClass))
                                {
                                    continue;
                                }

                                        // The first destination has room, so the first move is
                                        // made now; the kept list leaves out both chain source
                                        // classes.
                                        Choice withdrawFirst = choices.GetValueOrDefault(firstSwap.Item1.Subject, student.GetChoiceByClass(firstSwap.Item1));
                                        List<Class> keptFirstClasses = getClassListByChoice(student, withdrawFirst, firstSwap.Item1, singleChain);
                                        student.Withdraw(withdrawFirst);

                                        // The displaced class's choice is withdrawn too, since its
                                        // block now holds firstSwap.Item2.
                                        Choice withdrawLast = choices.GetValueOrDefault(lastSwap.Item1.Subject, student.GetChoiceByClass(lastSwap.Item1));
                                        List<Class> keptLastClasses = getClassListByChoice(student, withdrawLast, lastSwap.Item1);
                                        student.Withdraw(withdrawLast);

                                        // stdCls's choice is allocated to firstSwap.Item2, and the
                                        // displaced class's choice is allocated again with only
                                        // its kept classes, until a seat in lastSwap.Item2 is
                                        // freed.
                                        Choice allocateFirst = choices.GetValueOrDefault(firstSwap.Item2.Subject, student.GetChoiceByClass(firstSwap.Item2));
                                        student.Allocate(allocateFirst, new List<Class>(keptFirstClasses) { firstSwap.Item2 });
                                        student.Allocate(withdrawLast, keptLastClasses);

                                        // The student's first move is already in the real counts,
                                        // so only the two classes the student has still to enter
                                        // get +1: lastSwap.Item2 and cls.
                                        Dictionary<Class, int> offset = new Dictionary<Class, int>();
                                        offset[lastSwap.Item2] = 1;
                                        offset[cls] = 1;


                                        // The other student must sit in lastSwap.Item2 itself,
                                        // matched by subject code and class code.
                                        Subject swap = lastSwap.Item2.Subject;
                                        Class swapTo = lastSwap.Item2;
                                        foreach (var studentsClasses in studentsClassesList)
                                        {
                                            Student currentStudent = studentsClasses.Item1;
                                            List<Class> currentClasses = studentsClasses.Item2;

                                            Class selected = null;

                                            // A later matching class overwrites an earlier one, so
                                            // the last match is used.
                                            foreach (Class current in currentClasses)
                                            {//two class of the NEW student(i.e. the one with new time-block) has been successful in hand-shaking with the OLD ONE

                                                //filter the act compulsory needed for doing fine-tune
                                                if (currentStudent.RestrictToCompulsory && !current.Block.IsCompulsory)
                                                {
                                                    continue;
                                                }

                                                if (current.Subject.Code == swap.Code && !current.GetAllocation(currentStudent).isFixed)
                                                {
                                                    if (current.Code == swapTo.Code)
                                                    {
                                                        selected = current;
                                                    }
                                                }
                                            }

                                            if (selected != null)
                                            {
                                                visited = new HashSet<Block>();
                                                // maxDepth 2 allows the other student up to three
                                                // moves, the last landing back in selected's block.
                                                var innerChain = FindSwapChain(currentStudent, selected, selected.Block, offset, visited, 0, 2);

                                                if (innerChain.Count != 0)
                                                {
                                                    List<Class> allocatedClass2 = new List<Class>();
                                                    List<Class> removedClass2 = new List<Class>();

                                                    foreach (var moves in innerChain)
                                                    {
                                                        removedClass2.Add(moves.Item1);
                                                        allocatedClass2.Add(moves.Item2);
                                                    }

                                                    // Turned down, so the next student is tried; no
                                                    // change has been made to this one.
                                                    if (isCompulsoryBecomeEmpty(allocatedClass2, removedClass2))
                                                    {
                                                        continue;
                                                    }

                                                    // The other student's choices are mapped before its
                                                    // chain changes them.
                                                    Dictionary<Subject, Choice> currentChoices = new Dictionary<Subject, Choice>();
                                                    foreach (Allocation currentAlloc in currentStudent.Allocations)
                                                    {
                                                        currentChoices[currentAlloc.Class.Subject] = currentAlloc.Choice;
                                                    }

                                                    Dictionary<Class, List<Class>> currentKeptClassLists = new Dictionary<Class, List<Class>>();
                                                    // Withdraw every source choice first, then allocate
                                                    // every destination with its kept classes.
                                                    foreach (var move in innerChain)
                                                    {
                                                        Choice withdrawChoice = currentChoices.GetValueOrDefault(move.Item1.Subject, currentStudent.GetChoiceByClass(move.Item1));
                                                        currentKeptClassLists[move.Item2] = getClassListByChoice(currentStudent, withdrawChoice, move.Item1, innerChain);
                                                        currentStudent.Withdraw(withdrawChoice);
                                                    }

                                                    foreach (var move in innerChain)
                                                    {
                                                        Choice affectedChoice = currentChoices.GetValueOrDefault(move.Item2.Subject, currentStudent.GetChoiceByClass(move.Item2));
                                                        currentStudent.Allocate(affectedChoice, new List<Class>(currentKeptClassLists[move.Item2]) { move.Item2 });
                                                    }

                                                    // The student takes the seat freed in
                                                    // lastSwap.Item2; the list holds only that class,
                                                    // because that choice's kept classes were allocated
                                                    // before the search.
                                                    Choice alterSwap = choices.GetValueOrDefault(lastSwap.Item2.Subject, student.GetChoiceByClass(lastSwap.Item2));
                                                    student.Allocate(alterSwap, new List<Class> { lastSwap.Item2 });

                                                    Choice alterChoice = choices.GetValueOrDefault(cls.Subject, student.GetChoiceByClass(cls));
                                                    // cls goes into the block stdCls left empty.
                                                    student.Allocate(alterChoice, new List<Class> { cls });

                                                    if (debugLog || fileLog)
                                                    {
                                                        systemLog.StepName = "Fine-tune 4.1 Success";
                                                        systemLog.Parameter = "";
                                                        systemLog.LogTime = DateTime.Now;
                                                        systemLog.AllocationCycle = _cycleCount;
                                                        systemLog.StudentNumber = student.Number;
                                                        // The subject group recorded is orgChoice's when
                                                        // given, otherwise the current choice's.
                                                        if (orgChoice == null)
                                                        { systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : "); }
                                                        else
                                                        { systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(orgChoice.Subjects, " : "); }
                                                        systemLog.SubjectOption = choice.Priority.Value;
                                                        systemLog.SubjectSeq = _subjectSeq;
                                                        systemLog.Result = "Time Block=" + getBlockCodeFromClasses(new List<Class> { cls }, " : ") + ", Target Student=" + currentStudent.Number + ", Target Subject 1=" + cls.Subject.Code + ", Target Block 1=" + cls.Block.Code + ", Target Subject 2=" + selected.Subject.Code + ", Target Block 2=" + selected.Block.Code;
                                                        systemLogBLL.InsertSystemLog(systemLog);
                                                    }

                                                    // In debug mode, progress is reported and the worker
                                                    // waits on the pause event.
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
                                            }
                                        }

                                        // No other student could be moved, so the first move is
                                        // undone: firstSwap.Item2's choice is withdrawn and stdCls
                                        // is restored with its kept classes.
                                        Choice revokeFirst = choices.GetValueOrDefault(firstSwap.Item2.Subject, student.GetChoiceByClass(firstSwap.Item2));
                                        student.Withdraw(revokeFirst);

                                        revokeFirst = choices.GetValueOrDefault(firstSwap.Item1.Subject, student.GetChoiceByClass(firstSwap.Item1));
                                        student.Allocate(revokeFirst, new List<Class>(keptFirstClasses) { firstSwap.Item1 });

                                        // The displaced class is allocated again under its own
                                        // choice.
                                        Choice revokeLastToFirst = choices.GetValueOrDefault(lastSwap.Item1.Subject, student.GetChoiceByClass(lastSwap.Item1));
                                        student.Allocate(revokeLastToFirst, new List<Class> { lastSwap.Item1 });
                                    continue;
                            }
                        }
                    }
                }

                // No class of the choice could be reached by any chain.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Depth-first search for a cycle of moves for student2. swapClass leaves its place, each
        /// move into another block displaces the class student2 holds there, and the search ends
        /// when a move lands in startingBlk, whose seat the first move emptied. The first chain
        /// found is returned with the deepest move first and the move of the starting class last;
        /// an empty list means none.
        /// </summary>
        private List<(Class, Class)> FindSwapChain(Student student2, Class swapClass, Block startingBlk, Dictionary<Class,int> offset, HashSet<Block> visited, int curDepth, int maxDepth = 2)
        {
            // When student2's allocation in swapClass's block is fixed, nothing can move out of
            // that block.
            Allocation alloc = student2.GetAllocation(swapClass.Block);
            if (alloc != null && alloc.isFixed)
                return new List<(Class, Class)>();

            foreach (Class cls in swapClass.Subject.Classes)
            {
                // A class cannot be swapped with itself.
                if (cls.Code == swapClass.Code)
                    continue;

                //find the block according to the stop block(2 step), the block chosen and its classes are not visited
                if ((cls.Block != startingBlk) && ((visited.Contains(cls.Block))))
                    continue;

                // A restricted student only moves between compulsory blocks, both from and to.
                if (student2.RestrictToCompulsory && (!swapClass.Block.IsCompulsory || !cls.Block.IsCompulsory))
                    continue;

                //for single step, the destination is under capacity
                if (cls.Allocations.Count + offset.GetValueOrDefault(cls, 0) >= cls.Capacity) //that swap destination does not reach capcity
                    continue;

                //for multiple steps, the swap destination is any block
                if (curDepth == maxDepth && cls.Block != startingBlk)
                    continue;

                // The capacity test above adds offset to the real count, so a class with 29 of 30
                // seats and offset +1 counts as full. At maxDepth only moves landing in
                // startingBlk pass.
                if (cls.Block != startingBlk)
                {
                    Class ncm = null;
                    // The class student2 holds in the destination block is the one displaced; the
                    // first match is used.
                    foreach (Class curClass in student2.AllocatedClasses)
                    {
                        if (cls.Block != curClass.Block)
                            continue;

                        Allocation nca = student2.GetAllocation(curClass);
                        bool isFixed = nca.isFixed;
                        ncm = curClass;
                        break;
                    }


                    // Student2 holds nothing in that block. This search only closes at
                    // startingBlk, so a free block is not used as an end point.
                    if (ncm == null)
                        continue;


                    // The block is marked for the duration of the recursive call and unmarked
                    // afterwards, so other branches can still pass through it.
                    visited.Add(cls.Block);
                    List<(Class, Class)> newChain = FindSwapChain(student2, ncm, startingBlk, offset, visited, curDepth + 1, maxDepth);

                    visited.Remove(cls.Block);
                    if (newChain.Count <= 0)
                        continue;


                    // The current move is appended after the deeper moves it depends on.
                    newChain.Add((swapClass, cls));
                    return newChain;
                }
                else
                {//the cls and swapClass is under the same block                    
                    // cls lies in startingBlk, so this move ends the chain. At the top call this
                    // is a different class of the same subject in the same block, a one-move
                    // chain.
                    return new List<(Class, Class)> { (swapClass, cls) };
                }
            }

            // No class of the subject leads to a valid chain.
            return new List<(Class, Class)>();
        }

        /// <summary>
        /// Lists every chain of moves for student2 that starts from swapClass and ends when a move
        /// lands in a block student2 does not hold. Each move goes to another class of the same
        /// subject in an unvisited block, and a move into an occupied block recurses with the
        /// displaced class. curChain is shared and restored after each branch; chains collects
        /// copies.
        /// </summary>
        private void GenerateAllSwapChain(Student student2, Class swapClass, HashSet<Block> visited, int curDepth, ref List<(Class, Class)> curChain, 
            ref List<List<(Class, Class)>> chains, int maxDepth = 2)
        {            
            // At the depth cap the current path is recorded as it stands.
            if (curDepth == maxDepth)
            {
                // A copy is stored because curChain keeps changing as the search backtracks.
                chains.Add(curChain.ToList());
                return;
            }
            // A fixed allocation in swapClass's block stops this branch, which is how a fixed
            // class in a destination block is rejected.
            Allocation alloc = student2.GetAllocation(swapClass.Block);
            if (alloc != null && alloc.isFixed)
                return;

            foreach (Class cls in swapClass.Subject.Classes)
            {
                // A class cannot move to itself.
                if (cls.Code == swapClass.Code)
                    continue;

                //find the block according to the stop block(2 step), the block chosen and its classes are not visited
                if (visited.Contains(cls.Block))
                    continue;

                // Restricted students only move between compulsory blocks.
                if (student2.RestrictToCompulsory && (!swapClass.Block.IsCompulsory || !cls.Block.IsCompulsory))
                    continue;

                //for multiple steps, the swap destination is any block
                if (curDepth == maxDepth-1 && student2.IsBlockAllocated(cls.Block))
                    continue;

                // The skip above means a move at the last level only lands in a block student2
                // does not hold. isFixed starts true so that a block with no class of student2
                // (ncm stays null) counts as an end point.
                Class ncm = null;
                bool isFixed = true;
                foreach (Class curClass in student2.AllocatedClasses)
                {
                    if (cls.Block != curClass.Block)
                        continue;

                    Allocation nca = student2.GetAllocation(curClass);
                    isFixed = nca.isFixed;
                    ncm = curClass;
                    break;  
                }


                // Free block: the chain ends here, and a copy with this move is recorded. The loop
                // then goes on, so with maxDepth 2 one-move chains are also recorded at depth 0.
                if (ncm == null && isFixed)
                {
                    List<(Class, Class)> newChain = curChain.ToList();
                    newChain.Add((swapClass, cls));
                    chains.Add(newChain);
                }
                else
                {
                    // Occupied block: the move is added to the path and the search continues with
                    // the class it displaces.
                    visited.Add(cls.Block);
                    curChain.Add((swapClass, cls));
                    GenerateAllSwapChain(student2, ncm, visited, curDepth + 1, ref curChain, ref chains, maxDepth);

                    // Backtracking removes the block mark and the move so the next candidate
                    // starts from the same path.
                    visited.Remove(cls.Block);
                    curChain.Remove((swapClass, cls));
                }
                   
            }          

            return;
        }

        /// <summary>
        /// Joins the short names with the separator. Example: "MAT" and "PHY" with " : " give "MAT
        /// : PHY"; an empty collection gives "".
        /// </summary>
        private string getSubjectCodeFromSubjects(ICollection<Subject> subjects, string separator)
        {
            string retval = "";
            foreach (Subject subject in subjects)
            {
                retval += subject.ShortName + separator;
            }
            // The separator added after the last name is cut off; a non-empty result always ends
            // with one.
            if (retval != "")
                retval = retval.Substring(0, retval.Length - separator.Length);

            return retval;
        }

        /// <summary>
        /// Same join as getSubjectCodeFromSubjects, over each class's block code.
        /// </summary>
        private string getBlockCodeFromClasses(List<Class> classes, string separator)
        {
            string retval = "";

            foreach (Class prevClass in classes)
            {
                retval += prevClass.Block.Code + separator;
            }
            if (retval != "")
                retval = retval.Substring(0, retval.Length - separator.Length);

            return retval;
        }

        /// <summary>
        /// Classes the student holds under the given choice, compared by reference, with
        /// excludeClass left out.
        /// </summary>
        private List<Class> getClassListByChoice(Student student, Choice choice, Class excludeClass)
        {
            List<Class> prevClasses = new List<Class>();

            foreach (Allocation allocation in student.Allocations)
            {
                if (allocation.Choice == choice && allocation.Class != excludeClass)
                {
                    prevClasses.Add(allocation.Class);
                }
            }

            return prevClasses;
        }

        /// <summary>
        /// The classes that stay with the choice when the chain moves: those the chain takes away
        /// (the first class of any of its moves) are left out.
        /// </summary>
        private List<Class> getClassListByChoice(Student student, Choice choice, Class excludeClass, List<(Class, Class)> chain)
        {
            // Example: a choice holds P, Q and R, excludeClass is P, and the chain has a move (Q,
            // S); the result is [R].
            return getClassListByChoice(student, choice, excludeClass).Where(c => !chain.Exists(m => m.Item1 == c)).ToList();
        }

        /// <summary>
        /// Returns the first class of the same subject, in Subject.Classes order, that lies in
        /// another block, not in the block with assignedBlockCode, has ReachCapacity equal to the
        /// flag, and sits in a block the student does not hold. Restricted students only get
        /// compulsory blocks, and null means none passed.
        /// </summary>
        private Class checkClassMovable(Student student, Class allocatedClass, bool reachCapacity, string assignedBlockCode)
        {
            foreach (Class cls in allocatedClass.Subject.Classes)
            {
                if (student.RestrictToCompulsory && !cls.Block.IsCompulsory)
                {
                    continue;
                }

                if (allocatedClass.Block.Code != cls.Block.Code && cls.Block.Code != assignedBlockCode
                    && cls.ReachCapacity == reachCapacity && !student.IsBlockAllocated(cls.Block))
                {
                    return cls;
                }
            }
            return null;
        }

        //some block become empty without any class after change
        private bool isCompulsoryBecomeEmpty(List<Class> allocatedClass, List<Class> removedClass)
        {  
            // Compulsory blocks that lose a class are collected, then any block that receives a
            // class is struck off. Example: a class leaves compulsory B1 and classes arrive in B2
            // and B3, so B1 stays and the result is true. Only the two lists are checked, not the
            // student's other allocations.
            HashSet<Block> possiblyEmpty = new HashSet<Block>();
            foreach (Class cls in removedClass)
            {
                if (cls.Block.IsCompulsory == true)
                    possiblyEmpty.Add(cls.Block);
            }

            foreach (Class cls in allocatedClass)
            {
                possiblyEmpty.Remove(cls.Block);
            }

            // True means at least one compulsory block would be left with no class.
            return possiblyEmpty.Count > 0;
        }

        private List<(Student, List<Class>)> generateStudentClassByAllocationOrder(Student curStudent, Class cls, int dir, bool capByCurStudent = true)
        {
            // The ranking method picks the ordering; the overall-ranking path does not use cls.
            if (_allocationMethod == AllocationMethodType.ByOverallRanking)
            {
                return generateStudentClassByAllocationOrderInOverallRanking(curStudent, dir, capByCurStudent);
            }
            else
            {
                return generateStudentClassByAllocationOrderSubjectRanking(curStudent, cls, dir, capByCurStudent);
            }
        }
    }
}
