/*
 * Scores how well a student's choice subjects can be fitted into the timetable blocks, and orders
 * candidate classes by that score. Both public methods first collect the subjects of the student's
 * existing allocations and load the student's choices into a priority map. They then split the
 * blocks into those with a fixed subject and those still open, and hand both to a recursive
 * search. The search tries choice subjects on each open block in turn, undoing each trial. It
 * returns a digit string in which a smaller value means higher-priority choices are met.
 * CalculatePrediction caches its strings in a map that lives as long as the calculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORDENIX.BLL.SubjectAllocation
{
    using AllocationAlgorithms;

    internal class HeuristicCalculator
    {
        /// <summary>
        /// Walked in its own enumeration order, which sets the order in which the search fills the
        /// open blocks.
        /// </summary>
        private BlockCollection blockCollection;
        /// <summary>
        /// Kept sorted by Priority, so scoring checks priorities in that order. SetupPriority
        /// overwrites entries per priority and never removes them between calls.
        /// </summary>
        private SortedDictionary<Priority, HashSet<Subject>> priorityMap;
        /// <summary>
        /// Prediction strings keyed by the concatenated ToString of a class list.
        /// </summary>
        private Dictionary<string, string> memory;

        public HeuristicCalculator(BlockCollection blockCollection)
        {
            this.blockCollection = blockCollection;
            this.priorityMap = new SortedDictionary<Priority, HashSet<Subject>>();
            this.memory = new Dictionary<string, string>();
        }

        public string CalculatePrediction(
            List<Class> classList, 
            Student student, 
            Dictionary<Block, Allocation> blkAllocation)
        {
            // The key joins each class's ToString in list order, so the same classes in another
            // order get their own entry. The student and the existing allocations do not form part
            // of the key.
            string memoryKey = "";
            foreach(var cls in classList)
            {
                memoryKey += cls.ToString();
            }
            if(this.memory.ContainsKey(memoryKey))
            {
                return this.memory[memoryKey];
            }
            // Subjects already held by the student's allocations; the search tries these before
            // any others.
            List<Subject> assigned = new List<Subject>();
            foreach(var allocation in blkAllocation.Values)
            {
                assigned.Add(allocation.Class.Subject);
            }
            SetupPriority(student);
            List<Block> unallocatedBlocks = new List<Block>();
            Dictionary<Block, Subject> option = new Dictionary<Block, Subject>();
            // A block held by another class of the list is left to that class, and each free
            // block is listed once.
            foreach (var cls in classList)
            {
                foreach(var blk in this.blockCollection)
                {
                    if(blk == cls.Block) // equality by reference
                    {
                        option[blk] = cls.Subject;
                    }
                    else if(classList.Exists(c => c.Block == blk))
                    {
                        continue;
                    }
                    else if(blkAllocation.ContainsKey(blk))
                    {
                        option[blk] = blkAllocation[blk].Class.Subject;
                    }
                    else if(!unallocatedBlocks.Contains(blk))
                    {
                        unallocatedBlocks.Add(blk);
                    }
                }
            }
            // The search starts at the first open block, with the fixed subjects already in
            // option, and its result is cached before it is returned.
            this.memory[memoryKey] = predictAllocation(option, unallocatedBlocks, 0, student, assigned);
            return this.memory[memoryKey];
        }

        /// <summary>
        /// For each class, predicts the outcome of taking it and reorders classList in place by
        /// that prediction. With flag 0 the existing allocations stay fixed; with any other flag
        /// every block except the class's own is open to the search.
        /// </summary>
        public List<Class> sortedByAllocationPrediction(
            List<Class> classList,
            Student student,
            Dictionary<Block, Allocation> blkAllocation,
            int flag)
        {
            List<Subject> assigned = new List<Subject>();
            foreach (var allocation in blkAllocation.Values)
            {
                assigned.Add(allocation.Class.Subject);
            }
            SetupPriority(student);
            // Keys sort by a compulsory-block rank (0 before 1), then by prediction string, then
            // by input position cnt. The position keeps keys unique and keeps ties in input order.
            var newClassList = new SortedList<(int, string, int), Class>();
            int cnt = 0;
            foreach (var cls in classList)
            {
                List<Block> unallocatedBlocks = new List<Block>();
                Dictionary<Block, Subject> option = new Dictionary<Block, Subject>();
                foreach (var blk in this.blockCollection)
                {
                    if (blk == cls.Block)
                    {
                        option[blk] = cls.Subject;
                    }
                    else if (flag == 0 && blkAllocation.ContainsKey(blk))
                    {
                        option[blk] = blkAllocation[blk].Class.Subject;
                    }
                    else
                    {
                        unallocatedBlocks.Add(blk);
                    }
                }
                string predict = predictAllocation(option, unallocatedBlocks, 0, student, assigned);
                // When the student takes as many units as there are blocks, every class gets rank
                // 0, so only the prediction and the input order decide.
                if(student.NumberOfUnit == this.blockCollection.Count)
                {
                    newClassList[(0, predict, cnt)] = cls;
                }
                else
                {
                    newClassList[(cls.Block.IsCompulsory ? 0 : 1, predict, cnt)] = cls;
                }
                cnt++;
            }
            // The caller's list is emptied and refilled, so the list returned is the same object
            // that was passed in.
            classList.Clear();
            classList.AddRange(newClassList.Values);
            return classList;
        }

        /// <summary>
        /// Each choice replaces the subject set for its priority; priorities left by an earlier
        /// student stay in the map.
        /// </summary>
        private void SetupPriority(Student student)
        {
            foreach (var choice in student.Choices)
            {
                this.priorityMap[choice.Priority] = new HashSet<Subject>(choice.Subjects);
            }
        }

        /// <summary>
        /// Depth-first search over the open blocks from index idx, returning the smallest score
        /// string found. It scores once the allocation holds as many subjects as the student's
        /// units, or once every open block has been visited.
        /// </summary>
        private string predictAllocation(
            Dictionary<Block, Subject> future_allocation,
            List<Block> unallocatedBlock,
            int idx,
            Student student,
            List<Subject> assigned)
        {
            if(future_allocation.Count == student.NumberOfUnit || idx == unallocatedBlock.Count)
            {
                HashSet<Subject> currentAllocationSet = new HashSet<Subject>(future_allocation.Values);
                List<string> result = new List<string>();
                // A priority counts only when all of its subjects are present. Those subjects are
                // then removed, so a later priority cannot reuse them.
                foreach(var priority in this.priorityMap.Keys)
                {
                    var subjectSet = this.priorityMap[priority];
                    if(subjectSet.IsSubsetOf(currentAllocationSet))
                    {
                        currentAllocationSet = new HashSet<Subject>(currentAllocationSet.Except(subjectSet));
                        // Each subject of a met priority adds a three-digit code. For example,
                        // Value 2 and SubValue 1 give 21, written "021"; with codes 010 and 030
                        // both met the score is "010030999", while only the first gives "010999",
                        // which is larger at the fourth character.
                        int num = priority.Value * 10 + priority.SubValue.GetValueOrDefault(0);
                        foreach(var subject in subjectSet)
                        {
                            result.Add(num.ToString("D3"));
                        }
                    }
                    if(currentAllocationSet.Count == 0)
                    {
                        break;
                    }
                }
                // A closing "999" sorts after every met priority's code, so an outcome that meets
                // more priorities ranks before one that meets only some of them.
                return String.Join("", result) + "999";
            }
            else
            {
                // A block that no choice subject fits keeps the worst score, as if no priority
                // were met.
                string best_prediction = "999";
                // Round 0 tries only subjects that are already assigned and round 1 only the rest,
                // so each qualifying subject is tried once, with assigned ones first.
                for(int round = 0; round < 2; round++)
                {
                    foreach (var choice in student.Choices)
                    {
                        // Only the first subject of each choice is tried. It must not be placed
                        // already and must not conflict with any subject that is placed.
                        var subject = choice.Subjects.First();
                        if(!future_allocation.ContainsValue(subject) &&
                           !subject.IsAnyConflictedWith(future_allocation.Values))
                        {
                            if(round == 0 && !assigned.Contains(subject))
                            {
                                continue;
                            }
                            if(round == 1 && assigned.Contains(subject))
                            {
                                continue;
                            }
                            Class theOnlyOption = null;
                            // The subject fits when one of its classes sits on the current open
                            // block; if several do, the last one is kept.
                            foreach (var cls in subject.Classes)
                            {
                                if (cls.Block == unallocatedBlock[idx])
                                {
                                    theOnlyOption = cls;
                                }
                            }
                            if (theOnlyOption != null)
                            {
                                // The subject is placed, scored by recursing on the next block,
                                // then removed, so the caller's dictionary is unchanged on return.
                                // A smaller string replaces the best score.
                                future_allocation[unallocatedBlock[idx]] = subject;
                                string predict = predictAllocation(future_allocation, unallocatedBlock, idx + 1, student, assigned);
                                if (best_prediction.CompareTo(predict) > 0)
                                {
                                    best_prediction = predict;
                                }
                                future_allocation.Remove(unallocatedBlock[idx]);
                            }
                        }
                    }
                }
                return best_prediction;
            }
        }
    }
}
