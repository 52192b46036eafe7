/*
 * Allocates students' ranked subject choices to timetabled classes in one or more passes, taking
 * each student's choices from best to worst priority and falling back to class-swapping strategies
 * when no direct placement exists. OverallRankingAllocation sets up shared state and calls
 * AllocateSubjectGroupForAllStudent once or more, each time with a cap on how many subjects a
 * student may hold after that pass. When a choice finds no classes, FineTuneX runs a fixed chain
 * of swap strategies, starting with FineTuneSelfSwap1. The fields _subjectSeq, _cycleCount,
 * _currentAllocation and _totalAllocation, and the lastAllocations map, carry across passes, so a
 * later pass resumes after each student's last granted choice. In debug mode every logged step
 * blocks on an AutoResetEvent until it is signalled.
 */
using NORDENIX.BLL.Common;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.SubjectAllocation;

using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public partial class AllocationAlgorithmsWorker
    {
        /// <summary>
        /// Runs a whole allocation: it prepares counters and restrictions, snapshots the students'
        /// choices, runs the passes that algorithmOption selects, and then writes the
        /// after-snapshot and the log. The Cost distribution option makes the class search maximise
        /// its score. The debugLog and fileLog flags are passed down unchanged to every pass.
        /// </summary>
        public void OverallRankingAllocation(IsStopping isStopping, AllocationAlgorithmOption algorithmOption, AllocationDistributionOption distributionOption
            , BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog)
        {

            // New allocations are numbered after the highest sequence number already held, so
            // numbers from earlier data are not reused.
            _subjectSeq = studentCollection.GetMaxSeqNo;
            string localAppPath = "";
            if (Logging)
            {
                // The log folder sits beside the running assembly and is only created when Logging
                // is on. When Logging is off, localAppPath stays empty and the snapshot and log
                // file names below are combined with an empty folder.
                localAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // The timestamp goes down to seven fractional-second digits, so every run writes
                // into a fresh folder.
                localAppPath = Path.Combine(localAppPath, "Log" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff"));
                //create the folder
                System.IO.Directory.CreateDirectory(localAppPath);
            }

            // Only the Cost option searches for the maximum allocation score. Every other
            // distribution option passes false.
            bool isSearchMaxAllocationScore = (distributionOption == AllocationDistributionOption.Cost ? true : false);


            // Progress is reported as _currentAllocation against this total, and both are bumped
            // only by grants made in this file's passes.
            _totalAllocation = studentCollection.GetTotalAllocSubject;
            _currentAllocation = 0;

            foreach (Student student in this.StudentCollection)
            {
                // Example: with 3 compulsory blocks, a student taking 3 units is restricted here,
                // while one taking 4 is not. This runs once, before any pass.
                if (student.NumberOfUnit <= this.BlockCollection.CompulsoryBlocks.Count)
                {
                    student.RestrictAllocation();
                }
            }


            //initialize the allocation place holder
            var lastAllocations = new Dictionary<Student, Choice>();
            // Every student on the allocation list gets a key with a null value, meaning that no
            // choice has been granted yet. The passes read this map by indexer, so each student
            // they visit must have an entry here.
            foreach (Student student in this.StudentCollection)
            {
                if (student.OnAllocationList)
                {
                    lastAllocations.Add(student, null);
                }
            }
            //Log snapshot of students choice prior to allocation
            SaveFormattedSnapShot(Path.Combine(localAppPath, "BeforeAllocationSnapShot.csv"));

            // the number of subject allocated is too large
            // allocation normally fails ==> allocationScore is too high
            // follow by fine-tune the allocation
            // then only can retry to allocate to meet the number of subject allocated
            // hence
            // fine-tune has to be taken effect after the first failure

            if (algorithmOption == AllocationAlgorithmOption.OnePass)
            {

                // One pass per cap value. Example: with a threshold of 4 the caps are 1, 2 and 3,
                // so in each round every student may gain at most one more subject. Students at or
                // above the current cap are skipped in that pass.
                for (int numberSubjectToBeAllocated = 1; numberSubjectToBeAllocated < TwoPassAllocationLoopingThreshold; numberSubjectToBeAllocated++)
                {
                    AllocateSubjectGroupForAllStudent(lastAllocations, numberSubjectToBeAllocated, isSearchMaxAllocationScore, distributionOption
                        , backWorker
                        , allocationPauseEvent
                        , systemLogBLL
                        , debugLog
                        , fileLog
                        );
                }
            }
            else if (algorithmOption == AllocationAlgorithmOption.ThreePass)
            {
                // First, let each student reach two subjects. Then a pass with no cap lets
                // everyone continue from where the map says they stopped.
                AllocateSubjectGroupForAllStudent(lastAllocations, 2, isSearchMaxAllocationScore, distributionOption
                    , backWorker
                    , allocationPauseEvent
                    , systemLogBLL
                    , debugLog
                    , fileLog
                    );
                AllocateSubjectGroupForAllStudent(lastAllocations, int.MaxValue, isSearchMaxAllocationScore, distributionOption
                    , backWorker
                    , allocationPauseEvent
                    , systemLogBLL
                    , debugLog
                    , fileLog);
            }
            else if (algorithmOption == AllocationAlgorithmOption.TwoPass)
            {
                // First, give each student at most one subject, so all students get a turn at
                // their top choice. The uncapped pass then fills the remaining units.
                AllocateSubjectGroupForAllStudent(lastAllocations, 1, isSearchMaxAllocationScore, distributionOption
                    , backWorker
                    , allocationPauseEvent
                    , systemLogBLL
                    , debugLog
                    , fileLog);
                AllocateSubjectGroupForAllStudent(lastAllocations, int.MaxValue, isSearchMaxAllocationScore, distributionOption
                    , backWorker
                    , allocationPauseEvent
                    , systemLogBLL
                    , debugLog
                    , fileLog);
            }
            else
            {
                // Any other option runs a single uncapped pass.
                AllocateSubjectGroupForAllStudent(lastAllocations, int.MaxValue, isSearchMaxAllocationScore, distributionOption
                    , backWorker
                    , allocationPauseEvent
                    , systemLogBLL
                    , debugLog
                    , fileLog);
            }

            //Log snapshot of students choice after allocation
            SaveFormattedSnapShot(Path.Combine(localAppPath, "AfterAllocationSnapShot.csv"));
            //Save allocation Log
            SaveFormattedLog(Path.Combine(localAppPath, "Log.csv"));

        }



        /// <summary>
        /// Runs one pass over all students, in allocation order, trying each student's choices
        /// until they reach numSubjectToBeAllocated or run out of choices, and records each granted
        /// choice in lastAllocations. It returns true if at least one choice was granted, directly
        /// or through fine-tuning.
        /// </summary>
        private bool AllocateSubjectGroupForAllStudent(Dictionary<Student, Choice> lastAllocations, int numSubjectToBeAllocated, bool isSearchMaxAllocationScore
             , AllocationDistributionOption distributionOption, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL
            , bool debugLog, bool fileLog
            )
        {

            bool isAnyAllocation = false;
            bool needFineTuneBeforeGiveUp = false;
            // The cycle counter is shared with the fine-tune methods, which stamp it on their own
            // log records.
            _cycleCount++;
            SystemLog systemLog = new SystemLog();
            if (debugLog || fileLog)
            {
                // The same SystemLog instance is reused for every record in this pass. Its fields
                // are overwritten before each insert.
                systemLog.StepName = "Cycle " + Convert.ToString(_cycleCount) + " Begins";
                systemLog.Parameter = "";
                systemLog.LogTime = DateTime.Now;
                systemLog.AllocationCycle = _cycleCount;
                systemLog.StudentNumber = "";
                systemLog.SubjectGroupCode = "";
                systemLog.SubjectOption = -1;
                systemLog.SubjectSeq = -1;
                systemLog.Result = "";
                systemLogBLL.InsertSystemLog(systemLog);
            }



            if (debugLog)
            {
                // In debug mode the pass reports zero progress and then blocks until the pause
                // event is signalled. Because an AutoResetEvent resets after releasing one waiter,
                // each logged step needs its own signal.
                backWorker.ReportProgress(0);
                allocationPauseEvent.WaitOne();

            }
            if (fileLog)
            {
                // Writes the most recent log record, joined with ", ", through the file logger.
                FileLoggerBLL.LogStatus = true;
                FileLoggerBLL.ErrorRoutine(systemLogBLL.GetLatestSystemLogToDisplay(", "));
            }


            //Sort by Allocation Order -> gives priority to student with more Exam subject enlisted
            foreach (Student student in this.StudentCollection.OrderByAllocationOrder)
            {
                //if num subjects = 1, then a student who has been allocated with 1 subject
                //will not be processed
                if (student.OnAllocationList && student.Allocations.Count < numSubjectToBeAllocated)
                {
                    // rank choices by choice priority
                    IEnumerable<Choice> choices = student.ChoicesOrderByPrioriry;

                    //Solution 2: Allocate compulsory subjects first if possible
                    //If the number of remaining unique compulsory block of the student's choice == the number of subject left to allocate
                    //Allocate compulsory subjects first
                    if (student.RestrictToCompulsory == false)
                    {
                        // The compulsory-first ordering is only considered when the student takes
                        // fewer units than there are blocks, because only then can a block be left
                        // empty. The count covers compulsory blocks the student does not yet hold.
                        if (student.NumberOfUnit < this.BlockCollection.Count)
                        {
                            int cmpBlockCount = 0;
                            foreach (Block block in this.BlockCollection)
                            {
                                if (block.IsCompulsory && !student.IsBlockAllocated(block))
                                {
                                    cmpBlockCount++;
                                }
                            }
                            // Example: 4 units, 2 already allocated and 2 compulsory blocks still
                            // free gives 4 - 2 == 2, so compulsory subjects are tried first.
                            if (student.NumberOfUnit - student.Allocations.Count == cmpBlockCount)
                            {
                                choices = student.ChoicesOrderByCompulsoryFirst;
                            }
                        }
                    }


                    foreach (Choice choice in choices)
                    {
                        // Reset on each choice, so a fine-tune decision from the previous choice
                        // cannot carry over.
                        needFineTuneBeforeGiveUp = false;
                        // Choices are taken in increasing priority value across passes. Example:
                        // if priority 3 was granted last, choices 1 to 3 are skipped and the
                        // search resumes at 4, even in a later pass.
                        if (lastAllocations[student] != null)
                        {
                            if (choice.Priority.Value <= lastAllocations[student].Priority.Value)
                            {
                                continue;
                            }
                        }

                        // Stops once the student's units are filled, before any log entry is
                        // written for the choice.
                        if (student.Allocations.Count >= student.NumberOfUnit)
                        {
                            break;
                        }

                        string resultOfLog;
                        List<string> compulsoryBlockCodes;
                        List<Class> classes;

                        // A choice ranked ahead of the student's earmark choice is passed over
                        // silently, with no log entry and no fine-tune.
                        if (student.EarmarkChoice != null && choice.Priority < student.EarmarkChoice.Priority)
                        {
                        }
                        else
                        {

                            // Marks the start of a direct attempt for this student and choice.
                            if (debugLog || fileLog)
                            {
                                systemLog.StepName = "Direct Allocation Begins";
                                systemLog.Parameter = "";
                                systemLog.LogTime = DateTime.Now;
                                systemLog.AllocationCycle = _cycleCount;
                                systemLog.StudentNumber = student.Number;
                                systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                systemLog.SubjectOption = choice.Priority.Value;
                                systemLog.SubjectSeq = -1;
                                systemLog.Result = "";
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


                            // Each failure branch below sets its own reason, which is written by
                            // LogAllocationFailed at giveup.
                            resultOfLog = "";



                            // allocate classes
                            // the chance of no time block being allocable
                            // return NULL
                            // fine tunning is required
                            if (student.Allocations.Count + choice.Subjects.Count > student.NumberOfUnit)
                            {
                                //The number of Subject to be allocated is more than the number of un-allocated subjects.
                                resultOfLog = "Too much subject!";

                            }
                            else if (student.IsConflictedWithAllocatedSubject(choice.Subjects))
                            {
                                // The choice's subjects clash with subjects the student already
                                // holds. This reason, like the too-many-subjects and full-subject
                                // reasons, leaves needFineTuneBeforeGiveUp false, so no fine-tune
                                // follows.
                                resultOfLog = "Conflicted with allocated subject!";
                            }
                            else if (choice != student.EarmarkChoice && choice.AnySubjectFull)
                            {
                                // Fullness is not checked for the student's own earmark choice, so
                                // an earmarked choice is still tried when a subject reports full.
                                resultOfLog = "Subject is full(including earmark)!";
                            }
                            else
                            {
                                // An empty list lets the class search use any block.
                                compulsoryBlockCodes = new List<string>();

                                // The compulsory codes are passed only when this choice would fill
                                // the student's last units and a compulsory block is still
                                // missing. Example: 6 blocks, 5 units, 4 allocated and a
                                // one-subject choice gives 4 + 1 >= 5, so the last class must be
                                // sought in a compulsory block.
                                if (blockCollection.Count > student.NumberOfUnit && blockCollection.CompulsoryBlocks.Count > 0 && !student.CompulsoryBlockAllocated && student.Allocations.Count + choice.Subjects.Count >= student.NumberOfUnit)
                                {
                                    foreach (Block cmpBlock in blockCollection.CompulsoryBlocks)
                                    {
                                        compulsoryBlockCodes.Add(cmpBlock.Code);
                                    }
                                }


                                // The search returns the class combination for the choice under
                                // the given distribution option and block codes. A null or empty
                                // result means no combination was found.
                                classes = choice.GetBestClassAllocationCombination(isSearchMaxAllocationScore, distributionOption, compulsoryBlockCodes);
                                // With no class in a compulsory block, the choice is searched again without
                                // them, and the compulsory check below decides whether to take it.
                                if ((classes == null || classes.Count == 0) && compulsoryBlockCodes.Count > 0)
                                {
                                    // Second search with no block limit. Its result is then
                                    // checked by the compulsory rule below.
                                    classes = choice.GetBestClassAllocationCombination(isSearchMaxAllocationScore, distributionOption, new List<string>());
                                }

                                // No classes were found, even without the compulsory limit.
                                if (classes == null || classes.Count == 0)
                                {
                                    //Issue last 2 time block only allocatable in step1 but not step 2
                                    if (blockCollection.CompulsoryBlocks.Count > 0 && !student.CompulsoryBlockAllocated
                                        && blockCollection.Count > student.NumberOfUnit && student.Allocations.Count + 1 >= student.NumberOfUnit
                                        )
                                    {
                                        // On the student's final unit with a compulsory block
                                        // still missing, swapping is not attempted. Example: 5
                                        // units and 4 allocated gives 4 + 1 >= 5, so the flag
                                        // stays false.
                                        needFineTuneBeforeGiveUp = false;
                                    }
                                    else
                                    {
                                        // Otherwise the failure hands the choice to FineTuneX
                                        // after logging.
                                        needFineTuneBeforeGiveUp = true;
                                    }
                                    resultOfLog = "No available subject groups!";
                                }
                                else
                                {
                                    // The search may return more classes than there are subjects,
                                    // so the unit limit is checked again on the real class count.
                                    if (student.Allocations.Count + classes.Count > student.NumberOfUnit)
                                    {
                                        //The number of time block is more than the un-allocated subject.
                                        resultOfLog = "Too much subject!";
                                    }
                                    else
                                    {
                                        //solving the issue - stuck at the last compulsory block and two elective block (Subject A and Subject B).
                                        //BEST SOLUTION: try to eagerly allocate compulsory subject when the last choice is reached


                                        if (blockCollection.CompulsoryBlocks.Count > 0 && !student.CompulsoryBlockAllocated
                                            && blockCollection.Count > student.NumberOfUnit && student.Allocations.Count + classes.Count >= student.NumberOfUnit)
                                        {
                                            //allow toleration of all elective subject are allocated without compulsory subject
                                            if (!classes.Exists(c => c.Block.IsCompulsory) && student.HasCompulsoryBlock(choice.Priority))
                                            {
                                                // Filling the last units without a compulsory class
                                                // is refused while
                                                // HasCompulsoryBlock(choice.Priority) reports that
                                                // one remains available. The goto skips the
                                                // allocation and reaches the failure log with
                                                // fine-tuning off.
                                                resultOfLog = "Cannot allocate compulsory block in this step but it can be allocated in subsequent step!";
                                                needFineTuneBeforeGiveUp = false;
                                                goto giveup;
                                            }
                                        }

                                        // The sequence number is incremented before each grant, so
                                        // every granted choice in this run gets a new, increasing
                                        // number.
                                        _subjectSeq++;
                                        student.Allocate(choice, classes, _subjectSeq);

                                        // Trace.Assert raises an assertion failure if the
                                        // student's allocation is invalid after the grant.
                                        Trace.Assert(student.ValidAllocation);
                                        if (debugLog || fileLog)
                                        {
                                            systemLog.StepName = "Direct Allocation Success";
                                            systemLog.Parameter = "";
                                            systemLog.LogTime = DateTime.Now;
                                            systemLog.AllocationCycle = _cycleCount;
                                            systemLog.StudentNumber = student.Number;
                                            systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                            systemLog.SubjectOption = choice.Priority.Value;
                                            systemLog.SubjectSeq = _subjectSeq;
                                            systemLog.Result = "Time Block = " + getBlockCodeFromClasses(classes, " : ");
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


                                        // Progress is per mille of the total, raised to 1 whenever
                                        // it rounds to 0. Example: 3 of 4000 gives 0.75, which
                                        // rounds to 1; 1 of 4000 gives 0.25, which rounds to 0 and
                                        // is reported as 1.
                                        _currentAllocation += 1;
                                        backWorker.ReportProgress(Convert.ToInt32((Convert.ToDecimal(_currentAllocation) / Convert.ToDecimal(_totalAllocation) * 1000)) == 0 ? 1 : Convert.ToInt32(Convert.ToDecimal(_currentAllocation) / Convert.ToDecimal(_totalAllocation) * 1000));
                                        // Recording the granted choice makes later choices with a
                                        // lower or equal priority value skipped in this and later
                                        // passes.
                                        lastAllocations[student] = choice;
                                        isAnyAllocation = true;

                                        LogAllocationSuccess(student, choice);

                                        // Once the student is full, allocations in compulsory
                                        // blocks are marked fixed. FineTuneSelfSwap1 will not move
                                        // a class whose allocation is fixed.
                                        if (student.Allocations.Count >= student.NumberOfUnit && blockCollection.CompulsoryBlocks.Count > 0)
                                        {
                                            foreach (Allocation allocation in student.Allocations)
                                            {
                                                if (blockCollection.IsCompulsoryBlock(allocation.Class.Block))
                                                {
                                                    allocation.isFixed = true;
                                                }
                                            }
                                        }

                                        // Cap reached for this pass: the remaining choices wait
                                        // for a later pass.
                                        if (student.Allocations.Count >= numSubjectToBeAllocated)
                                        {
                                            break;
                                        }
                                        // Skips the failure logging below and moves on to the
                                        // student's next choice.
                                        continue;

                                    }
                                }
                            }

                            // Reached by falling through from every failed check above and by the
                            // goto, but not from the earmark skip or a successful grant.
                            giveup:

                            LogAllocationFailed(student, choice, resultOfLog);


                            // The failure record carries the current sequence number, not -1.
                            if (debugLog || fileLog)
                            {

                                systemLog.StepName = "Direct Allocation Not Success";
                                systemLog.Parameter = "";
                                systemLog.LogTime = DateTime.Now;
                                systemLog.AllocationCycle = _cycleCount;
                                systemLog.StudentNumber = student.Number;
                                systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                                systemLog.SubjectOption = choice.Priority.Value;
                                systemLog.SubjectSeq = _subjectSeq;
                                systemLog.Result = "";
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

                            //proceed fine tune
                            if (needFineTuneBeforeGiveUp && FineTuneX(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, isSearchMaxAllocationScore, distributionOption))
                            {
                                // FineTuneX has already placed the classes and advanced
                                // _subjectSeq itself, so only the bookkeeping of a direct grant is
                                // repeated here, without the Trace.Assert check.
                                lastAllocations[student] = choice;
                                isAnyAllocation = true;

                                LogAllocationSuccess(student, choice);

                                _currentAllocation += 1;
                                backWorker.ReportProgress(Convert.ToInt32((Convert.ToDecimal(_currentAllocation) / Convert.ToDecimal(_totalAllocation) * 1000)) == 0 ? 1 : Convert.ToInt32(Convert.ToDecimal(_currentAllocation) / Convert.ToDecimal(_totalAllocation) * 1000));

                                // Same fixing of compulsory-block allocations as after a direct
                                // grant.
                                if (student.Allocations.Count >= student.NumberOfUnit && blockCollection.CompulsoryBlocks.Count > 0)
                                {
                                    foreach (Allocation allocation in student.Allocations)
                                    {
                                        if (blockCollection.IsCompulsoryBlock(allocation.Class.Block))
                                        {
                                            allocation.isFixed = true;
                                        }
                                    }
                                }

                                // As with a direct grant, reaching the cap ends this student's
                                // turn in the pass. Otherwise the next choice is tried.
                                if (student.Allocations.Count >= numSubjectToBeAllocated)
                                {
                                    break;
                                }
                            }
                        }
                    }//student.ChoicesOrderByPrioriry
                }// if (student.OnAllocationList  && student.Allocations.Count < numSubjectToBeAllocated)
            }//foreach (Student student in this.StudentCollection.OrderByAllocationOrder)

            // Closes the cycle in the log with the same empty-field values as the opening record.
            if (debugLog || fileLog)
            {

                systemLog.StepName = "Cycle " + Convert.ToString(_cycleCount) + " Ends";
                systemLog.Parameter = "";
                systemLog.LogTime = DateTime.Now;
                systemLog.AllocationCycle = _cycleCount;
                systemLog.StudentNumber = "";
                systemLog.SubjectGroupCode = "";
                systemLog.SubjectOption = -1;
                systemLog.SubjectSeq = -1;
                systemLog.Result = "";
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
            // Neither caller in this file uses the result.
            return isAnyAllocation;
        }

        /// Return 
        /// - true : if any combination can make student get at least an allocation
        /// - false : nothing can do.

        private bool FineTuneX(Student student, Choice choice, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL
            , bool debugLog, bool fileLog, bool isSearchMaxAllocationScore, AllocationDistributionOption distributionOption
            )
        {
            // Tries to place a failed choice by rearranging classes, returning true at the first
            // strategy that succeeds. The strategies run in a fixed order, own-class swaps first,
            // so an earlier strategy can change the student's allocations before a later one would
            // be tried.
            SystemLog systemLog = new SystemLog();
            // Set to the first two subjects of a multi-subject choice and used to pair each
            // subject with a partner.
            Subject subjectA = null;
            Subject subjectB = null;

            //getting allocation failed does not mean the student cannot have allocation,
            //swapping student allocation is required.

            if (debugLog || fileLog)
            {
                systemLog.StepName = "Fine-tune Begins";
                systemLog.Parameter = "";
                systemLog.LogTime = DateTime.Now;
                systemLog.AllocationCycle = _cycleCount;
                systemLog.StudentNumber = student.Number;
                systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                systemLog.SubjectOption = choice.Priority.Value;
                systemLog.SubjectSeq = -1;
                systemLog.Result = "";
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

            //Step 2
            //Test each combination. Try to swap with other student.

            //Solution for swapping                
            if (choice.Subjects.Count > 1)
            {
                // Only the first two subjects of the choice are kept, and any further subjects are
                // ignored here.
                foreach (Subject subject in choice.Subjects)
                {
                    if (subjectA == null)
                    {
                        subjectA = subject;
                    }
                    else if (subjectB == null)
                    {
                        subjectB = subject;
                    }

                }
                // Each subject in the choice takes a turn as the one whose class is placed first,
                // while the strategies seek room for its partner.
                foreach (Subject subject in choice.Subjects)
                {
                    //Swap algorithm - try swap the same subject in choice with others
                    //each round only one class
                    Choice orgChoiceFirstSub = new Choice(choice.Priority, student, subject);
                    Choice targetChoiceFirstSub = null;
                    // The partner is subjectB for subjectA and subjectA for any other subject.
                    // Example: for a choice {P, Q, R}, P pairs with Q, Q with P and R with P.
                    if (subject.Code == subjectA.Code)
                    {
                        targetChoiceFirstSub = new Choice(choice.Priority, student, subjectB);
                    }
                    else
                    {
                        targetChoiceFirstSub = new Choice(choice.Priority, student, subjectA);
                    }

                    // Candidate classes for the current subject are those that are not at capacity
                    // and sit in a block the student does not yet hold. Restricted students are
                    // limited to compulsory blocks.
                    List<Class> movedClassList = new List<Class>();
                    foreach (Class targetClass in subject.Classes)
                    {
                        if (student.RestrictToCompulsory == false || targetClass.Block.IsCompulsory)
                        {
                            if (!targetClass.ReachCapacity && !student.IsBlockAllocated(targetClass.Block))
                            {
                                movedClassList.Add(targetClass);
                            }
                        }
                    }
                    if (movedClassList != null)
                    {
                        // Each candidate is tried with the full strategy chain. Each strategy
                        // receives the partner's one-subject choice, the candidate as pre-assigned
                        // class with its block code, and the original choice to record on success.
                        foreach (Class classToBeMoved in movedClassList)
                        {
                            //Step (i) self swap
                            if (FineTuneSelfSwap1(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice))
                            {
                                return true;
                            }
                            if (FineTuneSelfSwap2(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice))
                            {
                                return true;
                            }

                            //swap with other student
                            if (FineTuneSwapOther10(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther20(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther30(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            // FineTuneSwapOther31 is given no block code, pre-assigned class or
                            // original choice, so it works on the partner's one-subject choice
                            // alone.
                            if (FineTuneSwapOther31(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther40(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther41(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther42(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther50(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther60(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            if (FineTuneSwapOther70(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                            //Step (ii) - 2.7
                            if (FineTuneSwapOther71(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;

                            }
                            if (FineTuneSwapOther72(student, targetChoiceFirstSub, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, classToBeMoved.Block.Code, classToBeMoved, choice, distributionOption))
                            {
                                return true;
                            }
                        }
                    }//if (movedClassList != null)                                     
                }//Swap algorithm - try swap the same subject in choice with others                 
            }
            else
            {
                // For a one-subject choice the same chain runs once, with the choice itself and
                // with no pre-assigned class, block code or original choice.
                if (FineTuneSelfSwap1(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null))
                {
                    return true;
                }
                if (FineTuneSelfSwap2(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null))
                {
                    return true;
                }
                if (FineTuneSwapOther10(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther20(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther30(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther31(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther40(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther41(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther42(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther50(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther60(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther70(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther71(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
                if (FineTuneSwapOther72(student, choice, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog, "", null, null, distributionOption))
                {
                    return true;
                }
            }


            // Logged only after every strategy has returned false.
            if (debugLog || fileLog)
            {
                systemLog.StepName = "Fine-tune Not Success";
                systemLog.Parameter = "";
                systemLog.LogTime = DateTime.Now;
                systemLog.AllocationCycle = _cycleCount;
                systemLog.StudentNumber = student.Number;
                systemLog.SubjectGroupCode = getSubjectCodeFromSubjects(choice.Subjects, " : ");
                systemLog.SubjectOption = choice.Priority.Value;
                systemLog.SubjectSeq = _subjectSeq;
                systemLog.Result = "";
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

            // Strategies that returned false may still have touched state, and nothing here
            // reverses it.
            return false;
        }


        /// <summary>
        /// Frees a block for the failed choice by moving one of the student's own classes
        /// elsewhere. For a held class classX in the same block as a free class classY of the
        /// choice, classX's choice is re-placed using the class checkClassMovable returns, and the
        /// choice is then given classY plus any pre-assigned class. It returns true on the first
        /// such move.
        /// </summary>
        private bool FineTuneSelfSwap1(Student student, Choice choice, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent
            , SystemLogBLL systemLogBLL, bool debugLog, bool fileLog, string assignedBlockCode, Class preAssignedClass, Choice orgChoice
            )
        {
            try
            {

                // self reallocate self classes

                //steps
                //1) find the class
                //2) find the class it can be moved to
                //3) return true, false, if there are allocations 

                Class tempClass;
                // The log record is only filled and inserted on success.
                SystemLog systemLog = new SystemLog();
                // Tries every held class against every class of every subject in the choice, in
                // the order ClassesByOrder gives.
                foreach (Class classX in student.AllocatedClasses)
                {
                    // finding what classes can be moved

                    foreach (Subject subjectX in choice.Subjects)
                    {
                        // The argument is true when the student takes fewer units than there are
                        // blocks.
                        foreach (Class classY in subjectX.ClassesByOrder(student.NumberOfUnit < blockCollection.Count))
                        {
                            if (classY.Block != null)
                            {
                                if (student.RestrictToCompulsory == false || classY.Block.IsCompulsory)
                                {

                                    // A compulsory-block class may only be displaced by another
                                    // compulsory-block class.
                                    if (classX.Block.IsCompulsory == false || classY.Block.IsCompulsory)
                                    {
                                        // classY must sit in exactly the block classX occupies,
                                        // classX's allocation must not be fixed and classY must
                                        // have room. Example: if classX is in block B2 and classY
                                        // is also in B2 with a free seat, the move is attempted.
                                        if (classY.Block.Code == classX.Block.Code && !classX.GetAllocation(student).isFixed && !classY.ReachCapacity)
                                        {
                                            //Refactor - AllocationCommon method
                                            tempClass = checkClassMovable(student, classX, false, assignedBlockCode);
                                            // A non-null result is the class that classX's
                                            // allocation moves to. assignedBlockCode is passed so
                                            // the check can take the block already reserved for
                                            // the pre-assigned class into account.
                                            if (tempClass != null)
                                            {
                                                Choice choice1;
                                                List<Class> classList = new List<Class>();
                                                Allocation allocation = classX.GetAllocation(student);

                                                // The whole choice that owns classX is withdrawn and
                                                // allocated again, keeping its old SubjectSeq so its
                                                // place in the sequence is unchanged.
                                                choice1 = student.GetChoiceUsingAllocationByClass(classX);
                                                classList = getClassListByChoice(student, choice1, classX);
                                                student.Withdraw(choice1);
                                                LogFineTuningResults(student, "FineTuneSelfSwap1 Withdrawn", "", choice1.ToString());

                                                classList.Add(tempClass);
                                                // The re-placed choice gets the helper's class list
                                                // plus tempClass in place of classX.
                                                student.Allocate(choice1, classList, allocation.SubjectSeq);
                                                LogFineTuningResults(student, "FineTuneSelfSwap1 Allocation", tempClass.ToString(), "");

                                                // The list is reused for the new grant: classY in
                                                // the freed block, plus the pre-assigned class when
                                                // one was given.
                                                classList.Clear();
                                                classList.Add(classY);

                                                if (preAssignedClass != null)
                                                {
                                                    classList.Add(preAssignedClass);
                                                }

                                                _subjectSeq++;
                                                // With no original choice, the one-subject choice
                                                // passed in is recorded. Otherwise the original
                                                // multi-subject choice is recorded, so both subjects
                                                // are granted together under one new sequence
                                                // number.
                                                if (orgChoice == null)
                                                {
                                                    student.Allocate(choice, classList, _subjectSeq);
                                                    LogFineTuningResults(student, "FineTuneSelfSwap1 Success", choice.ToString(), "");
                                                }
                                                else
                                                {
                                                    student.Allocate(orgChoice, classList, _subjectSeq);
                                                    LogFineTuningResults(student, "FineTuneSelfSwap1 Successfully", orgChoice.ToString(), "");
                                                }
                                                if (debugLog || fileLog)
                                                {
                                                    systemLog.StepName = "Fine-tune 1 Success";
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
                                                    // choice.Priority is also the original choice's
                                                    // priority, since FineTuneX builds the partner
                                                    // choice with it.
                                                    systemLog.SubjectOption = choice.Priority.Value;
                                                    systemLog.SubjectSeq = _subjectSeq;
                                                    systemLog.Result = "Time Block=" + getBlockCodeFromClasses(classList, " : ")
                                                        + ", Target Student=" + student.Number
                                                        + ", Target Subject 1=" + classX.Subject.Code
                                                        + ", Target Block 1=" + tempClass.Block.Code;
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
                                                // One successful move ends the search. The caller
                                                // records the grant and updates progress.
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }//if (classY.Block != null)
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception is reported as false, so FineTuneX moves on to the next strategy.
                return false;
            }
        }
    }
}
