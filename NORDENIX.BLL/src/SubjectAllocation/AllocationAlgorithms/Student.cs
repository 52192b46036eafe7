/*
 * Keeps one student's ranked subject choices and the class allocations made from them, and answers
 * the questions the allocation algorithms ask while they seat that student. Choices sit in a
 * SortedList keyed by Priority, and several choices can share one Priority.Value as
 * sub-priorities. Allocations sit in a SortedList keyed by Subject, so the student holds at most
 * one allocation per subject. Allocate, SwapClasses and the Remove methods change that list, and
 * each removal also calls back into the class. DefineAllocationChoice ties allocations back to the
 * choices they fulfil, and RefinedChoiceOrder renumbers the choices so that SatisfactionRate and
 * Rating can score the result against NumberOfUnit. GetFineTuningCases and GetWithdrawCases build
 * candidate move and withdrawal cases from the current allocations.
 */
using NORDENIX.MODEL.Preparation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using NORDENIX.COMMON;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
	public class Student: IComparable<Student>
	{
        private string number;
        private string name;
        private string cLass;
        /// <summary>
        /// Class number as an integer; the first constructor stores -1 for a blank class number.
        /// </summary>
        private int cLassNum;
        private AllocationOrder allocationOrder;
        private bool hasAllocationOrder;
        private int ranking;
        private int numberOfUnit;
        /// <summary>
        /// Only SetEarmark assigns this, and nothing in this class clears it again.
        /// </summary>
        private Choice earmarkChoice;
        /// <summary>
        /// Set to true by RestrictAllocation, and also writable through the RestrictToCompulsory
        /// property.
        /// </summary>
        private bool restrictToCompulsory = false;
        private bool onAllocationList;


        /// <summary>
        /// Builds the student from a preparation record and creates a new AllocationOrder from the
        /// given index and the student number. HasAllocationOrder only records whether the record's
        /// own AllocationOrder text is non-empty; that text is not used to build the new object.
        /// </summary>
        public Student(StudentParticular model, int index)
        {
            this.number = model.StudentNumber;
            this.name = model.StudentName;
            this.cLass = model.Class;
            // A blank ClassNumber becomes -1. Any other text goes through int.Parse, so
            // non-numeric text throws a FormatException here.
            this.cLassNum = model.ClassNumber != "" ? int.Parse(model.ClassNumber) : -1 ;
            this.hasAllocationOrder = model.AllocationOrder.ToString() != "";
            this.ranking = model.Rank;
            this.allocationOrder = new AllocationOrder(index, this.number);
            this.numberOfUnit = model.NumberOfUnit;
        }

        /// <summary>
        /// Same as the other constructor, except that the caller supplies the AllocationOrder
        /// object. ClassNum is not assigned here, so it keeps the int default of 0 rather than -1.
        /// </summary>
        public Student(StudentParticular model, AllocationOrder allocationOrder)
        {
            this.number = model.StudentNumber;
            this.name = model.StudentName;
            this.cLass = model.Class;
            this.hasAllocationOrder = model.AllocationOrder.ToString() != "";
            this.ranking = model.Rank;
            this.allocationOrder = allocationOrder;
            this.numberOfUnit = model.NumberOfUnit;
        }

        /// <summary>
        /// Orders students by a string comparison of their numbers. GetHashCode and ToString use
        /// the same key.
        /// </summary>
        public int CompareTo(Student other)
        {
            return this.Number.CompareTo(other.Number);
        }

        public string Number
        {
            get { return number; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Class
        {
            get { return cLass; }
        }

        public int ClassNum
        {
            get { return cLassNum; }
        }
        public AllocationOrder AllocationOrder
        {
            get { return allocationOrder; }
            set { allocationOrder = value; }
        }

        public bool HasAllocationOrder
        {
            get { return hasAllocationOrder; }
        }

        public int Ranking
        {
            get { return ranking; }
        }

        // Unit
        public int NumberOfUnit
        {
            // Number of subject units the student should receive. SatisfactionRate and Rating
            // return null when it is 0, and BestAllocationSubjects uses it as the cap on how many
            // subjects it picks.
            get { return numberOfUnit; }
            set { numberOfUnit = value; }
        }

        public Choice EarmarkChoice
        {
            get { return earmarkChoice; }
        }

        /// <summary>
        /// Accepts an earmark only when the choice is not yet allocated and every one of its
        /// subjects still has a free seat. On success it only remembers the choice; this method
        /// itself reserves no seat.
        /// </summary>
        public bool SetEarmark(Choice choice)
        {
            Trace.Assert(choice != null);
            Trace.Assert(choice.Student == this);
            if (choice.Allocated)
            {
                return false;
            }
            foreach (Subject subj in choice.Subjects)
            {
                // Seating one more student must not exceed the subject's total capacity. Example:
                // with capacity 30 and 29 seated, 30 > 30 is false and the check passes; with 30
                // seated, 31 > 30 rejects the earmark.
                if (subj.SeatedStudentCount + 1 > subj.TotalCapacity)
                {
                    return false;
                }
            }
            this.earmarkChoice = choice;
            return true;
        }

        public bool RestrictToCompulsory
        {
            get { return restrictToCompulsory; }
            set { restrictToCompulsory = value; }
        }

        /// <summary>
        /// Snapshot of the choice list that RestrictAllocation takes before it filters
        /// choicesInPriority.
        /// </summary>
        private SortedList<Priority, Choice> choicesInOriginalPriority = new SortedList<Priority, Choice>();
        /// <summary>
        /// Working choice list in Priority key order. A Priority key can be held only once, which
        /// is why AddChoice checks ContainsKey before adding.
        /// </summary>
        private SortedList<Priority, Choice> choicesInPriority = new SortedList<Priority, Choice>();

        /// <summary>
        /// Returns the live Values collection of the working list, so it reflects later AddChoice
        /// and RestrictAllocation calls.
        /// </summary>
        public ICollection<Choice> Choices
        {
            get { return choicesInPriority.Values; }
        }

        /// <summary>
        /// The same live sequence as Choices, typed as an enumerable. The sub-priority and
        /// refinement methods below iterate it.
        /// </summary>
        public IEnumerable<Choice> ChoicesOrderByPrioriry
        {
            get { return choicesInPriority.Values; }
        }

        /// <summary>
        /// Yields in two passes: first every choice that has a compulsory block, then every choice
        /// that does not. Each group keeps priority order, and HasCompulsoryBlock is evaluated
        /// twice per choice.
        /// </summary>
        public IEnumerable<Choice> ChoicesOrderByCompulsoryFirst
        {
            get
            {
                foreach (Choice choice in choicesInPriority.Values)
                {
                    if (choice.HasCompulsoryBlock())
                    {
                        yield return choice;
                    }
                }
                foreach (Choice choice in choicesInPriority.Values)
                {
                    if (!choice.HasCompulsoryBlock())
                    {
                        yield return choice;
                    }
                }
            }
        }

        /// <summary>
        /// Walks the Values list by index from last to first, so the lowest-ranked choice comes
        /// first.
        /// </summary>
        public IEnumerable<Choice> ChoicesOrderByReversePrioiry
        {
            get
            {
                for (int i = choicesInPriority.Values.Count - 1; i >= 0; i--)
                {
                    yield return (choicesInPriority.Values[i]);
                }
            }
        }

        /// <summary>
        /// Returns the highest-ranked choice, or null when the student has no choices.
        /// </summary>
        public Choice FirstChoice
        {
            get
            {
                if (choicesInPriority == null || choicesInPriority.Count == 0)
                {
                    return null;
                }

                return choicesInPriority.Values[0];
            }
        }


        /// <summary>
        /// Adds the choice under its Priority. A second choice with an equal Priority key is
        /// ignored without any error, because SortedList.Add would throw on a duplicate key.
        /// </summary>
        public void AddChoice(Choice choice)
        {
            Trace.Assert(choice.Student == this);
            // iterator in LinkedList is not thread-safe,
            // using SortedList instead.
            if (!choicesInPriority.ContainsKey(choice.Priority))
            {
                choicesInPriority.Add(choice.Priority, choice);
            }
        }

        /// <summary>
        /// Narrows the working list to the choices that can use a compulsory block and marks the
        /// student as restricted. A choice is kept when each of its subjects has at least one class
        /// in a compulsory block. A choice that fails this test is still kept if any of its
        /// subjects is already allocated to this student.
        /// </summary>
        public void RestrictAllocation()
        {
            // Each call snapshots whatever the working list holds at that moment. A second call
            // therefore filters the list that the first call already filtered.
            choicesInOriginalPriority.Clear();
            foreach (Priority p in choicesInPriority.Keys)
            {
                choicesInOriginalPriority.Add(p, choicesInPriority[p]);
            }
            choicesInPriority.Clear();
            foreach (Priority key in choicesInOriginalPriority.Keys)
            {
                bool validChoice = true;
                foreach (Subject subject in choicesInOriginalPriority[key].Subjects)
                {
                    // select if no classes with block in a subject
                    bool containsBlock = false;
                    // A subject with no classes, or whose classes have no block or only
                    // non-compulsory blocks, leaves containsBlock false. One such subject marks
                    // the whole choice invalid. A choice with no subjects stays valid.
                    foreach (Class cls in subject.Classes)
                    {
                        if (cls.Block != null && cls.Block.IsCompulsory)
                        {
                            containsBlock = true;
                            break;
                        }
                    }
                    if (!containsBlock)
                    {
                        validChoice = false;
                    }
                }

                // Rescue pass: an invalid choice survives if the student already holds an
                // allocation in any of its subjects, so an existing allocation keeps its choice.
                if (!validChoice)
                {
                    foreach (Subject subject in choicesInOriginalPriority[key].Subjects)
                    {
                        if (IsSubjectAllocated(subject))
                        {
                            validChoice = true;
                        }
                    }
                }

                if (validChoice)
                {
                    choicesInPriority.Add(key, choicesInOriginalPriority[key]);
                }
            }
            restrictToCompulsory = true;
        }

        /// <summary>
        /// Lazily yields every choice whose Priority.Value equals the given number, in priority
        /// order. It yields nothing when no choice has that value.
        /// </summary>
        public IEnumerable<Choice> GetChoicesOrderBySubPriority(int priority)
        {
            foreach (Choice choice in ChoicesOrderByPrioriry)
            {
                if (choice.Priority.Value == priority)
                {
                    yield return choice;
                }
            }
        }

        /// <summary>
        /// Yields each Priority.Value once, collapsing consecutive repeats only. For example,
        /// choice values 1,1,2,3,3 give 1,2,3.
        /// </summary>
        public IEnumerable<int> PriorityValuesOrderByPriority
        {
            get
            {
                int? lastPriorityValue = null;
                foreach (Choice choice in ChoicesOrderByPrioriry)
                {
                    if (lastPriorityValue == null || choice.Priority.Value != lastPriorityValue)
                    {
                        lastPriorityValue = choice.Priority.Value;
                        yield return lastPriorityValue.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first choice ranked strictly after the given Priority, or null when none
        /// follows.
        /// </summary>
        public Choice GetNextChoice(Priority priority)
        {
            foreach (Choice choice in ChoicesOrderByPrioriry)
            {
                if (choice.Priority > priority)
                {
                    return choice;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first allocated choice among those sharing the given Priority.Value, or null
        /// when none of them is allocated.
        /// </summary>
        public Choice GetChoiceAllocated(int priorityValue)
        {
            foreach (Choice choice in Choices)
            {
                if (choice.Priority.Value.Equals(priorityValue) && choice.Allocated)
                {
                    return choice;
                }
            }
            return null;
        }

        public bool IsChoiceAllocated(int priorityValue)
        {
            return GetChoiceAllocated(priorityValue) != null;
        }

        /// <summary>
        /// Returns true when no choice at this priority value can still be seated. A choice is
        /// blocked when any subject the student does not yet hold has every one of its classes at
        /// capacity. Subjects already held are ignored.
        /// </summary>
        public bool IsAllChoiceSubjectClassReachCapacity(int priorityValue)
        {
            bool skipCurrentPriority = true;
            foreach (Choice choice in GetChoicesOrderBySubPriority(priorityValue))
            {
                bool isClassCapacityOK = true;
                foreach (Subject subject in choice.Subjects)
                {
                    if (!IsSubjectAllocated(subject))
                    {
                        bool reachCapacity = true;
                        // reachCapacity starts true, so a subject with no classes counts as full
                        // and blocks its choice.
                        foreach (Class cls in subject.Classes)
                        {
                            if (!cls.ReachCapacity)
                            {
                                reachCapacity = false;
                            }
                        }
                        if (reachCapacity)
                        {
                            isClassCapacityOK = false;
                        }
                    }
                }

                if (isClassCapacityOK)
                {
                    skipCurrentPriority = false;
                }
            }
            // With no choices at this value, the loop never runs and the method returns true.
            return skipCurrentPriority;
        }

        /// <summary>
        /// Returns true when every choice at this priority value has a not-yet-held subject that
        /// conflicts with the subject of a class already allocated. It returns true as well when
        /// there are no choices at that value.
        /// </summary>
        public bool IsAllChoiceConflictedWithAllocatedSubject(int priorityValue)
        {
            bool skipCurrentPriority = true;
            foreach (Choice choice in GetChoicesOrderBySubPriority(priorityValue))
            {
                bool isClassConflictFound = false;
                foreach (Subject subject in choice.Subjects)
                {
                    if (!IsSubjectAllocated(subject))
                    {
                        foreach (Class cls in AllocatedClasses)
                        {
                            if (subject.IsConflictedWith(cls.Subject))
                            {
                                isClassConflictFound = true;
                            }
                        }
                    }
                }

                if (!isClassConflictFound)
                {
                    skipCurrentPriority = false;
                }
            }
            return skipCurrentPriority;
        }

        /// <summary>
        /// Each test must fail for all choices at the value by itself. If one choice is blocked
        /// only by a conflict and another only by capacity, both tests return false and so does
        /// this method.
        /// </summary>
        public bool IsAllChoiceConflictedWithAllocated(int priorityValue)
        {
            if (IsAllChoiceConflictedWithAllocatedSubject(priorityValue))
            {
                return true;
            }
            if (IsAllChoiceSubjectClassReachCapacity(priorityValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks only at choices ranked strictly after startFromPriority. It skips any choice whose
        /// subjects conflict with the current allocations, and reports whether one of the remaining
        /// choices has a compulsory block.
        /// </summary>
        public bool HasCompulsoryBlock(Priority startFromPriority)
        {
            foreach (Choice choice in ChoicesOrderByPrioriry)
            {
                if (choice.Priority <= startFromPriority)
                {
                    continue;
                }
                if (IsConflictedWithAllocatedSubject(choice.Subjects))
                {
                    continue;
                }
                if (choice.HasCompulsoryBlock())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Priority of the lowest-ranked allocated choice, found by scanning in reverse order. It
        /// returns Priority.MinValue when nothing is allocated.
        /// </summary>
        public Priority LowestAllocatedPriority
        {
            get
            {
                foreach (Choice choice in ChoicesOrderByReversePrioiry)
                {
                    if (choice.Allocated)
                    {
                        return choice.Priority;
                    }
                }
                return Priority.MinValue;
            }
        }

        // sorting score base on lowest priority, satisfication, rating
        public AllocationScore AllocationScore
        {
            // Builds a new AllocationScore from the student's current state on every read.
            get { return new AllocationScore(this); }
        }

        public AllocationScore GetMaxAllocationScore(bool compulsoryBlockExist)
        {
            return AllocationScore.GetMax(compulsoryBlockExist, this);
        }

        /// <summary>
        /// Compares the current score with the best score attainable for the given compulsory-block
        /// situation, using AllocationScore's == operator.
        /// </summary>
        public bool IsAllocationScoreReachMaximum(bool compulsoryBlockExist)
        {
            return this.AllocationScore == GetMaxAllocationScore(compulsoryBlockExist);
        }

        // 如果採納期望配配「n」個志願 CC 台的志願，該「n」個志願
        // 1 至 n 志一色學生滿意程度為： n/n = 100%
        // 但學生最多只會獲派 s<=n 個志願的科目
        // 因此學生滿意程度為: s/n
        public decimal? SatisfactionRate
        {
            get
            {
                /*
				 * Satisfaction Rate: 全部獲派科目比率
				 * P(i) = the priority of the particular subject / course
				 * Satisfaction rate of the stduent: (Number of P(i) which is allocated, satisfication) / Total number of P(i) (denominator)
				 * E.G. The student 1 choice in 1T1 1L1 2BC but only satisfied 1 subjects (1T1), 
				   but it has attended the desired level (since he has limit to do so), 
				   hence the satisfaction rate for this student is 100% 
				 * */
                if (NumberOfUnit == 0)
                {
                    return null;
                }
                // Counts the allocations whose choice has a refined order within the first
                // NumberOfUnit places. Allocations without a Choice, or whose choice has no
                // refined order, add nothing.
                Dictionary<Choice, int> refinedOrder = RefinedChoiceOrder;
                int count = 0;
                foreach (Allocation alloc in Allocations)
                {
                    if (alloc.Choice == null)
                    {
                        continue;
                    }
                    if (refinedOrder.ContainsKey(alloc.Choice) && refinedOrder[alloc.Choice] <= NumberOfUnit)
                    {
                        count++;
                    }
                }
                // Example: NumberOfUnit 3 and allocations with refined orders 1, 2 and 4 give a
                // count of 2, so the rate is 2/3, about 0.667.
                return (decimal)count / (decimal)NumberOfUnit;
            }
        }

        public decimal? Rating
        {
            get
            {
                if (NumberOfUnit == 0)
                {
                    return null;
                }
                Dictionary<Choice, int> refinedOrder = RefinedChoiceOrder;
                decimal rating = 0;
                foreach (Allocation alloc in Allocations)
                {
                    if (alloc.Choice == null)
                    {
                        continue;
                    }
                    if (refinedOrder.ContainsKey(alloc.Choice))
                    {
                        // Each allocation inside the first NumberOfUnit places earns
                        // 100/NumberOfUnit, and later ones earn 100/order. Example: NumberOfUnit 3
                        // with orders 1, 2 and 5 gives 33.33 + 33.33 + 20 = 86.67.
                        rating += 100m / Math.Max(refinedOrder[alloc.Choice], NumberOfUnit);
                    }
                }
                return rating;
            }
        }

        /*
		 * Count the Refined Choice Order 
		 * 
		 * Same as the one in XML file and Prelim stage:
		 * e.g. student has missing 	1T1(1) 1L2(2) 2AE(3) 2T1(4) 1AS(5) 
		 * 							<-> 1T1(1) 1L2(2) 2AE(3) 2T1(4) 1AS(5)
		 * 
		 * From CC_TO include missing: 	1T1(1) 1L2(2) 2AE(3) 2T1(4) 1AS(5) ...
		 * 								<-> 1T1(1) 1L2(2) 2AE(3) 2T1(4) 1AS(5) ...
		 
		 * The missing one:				1T1(1) 1L2(2) 2AE(3) 2T1(4)        ...
		 
		 * Convert back to 01 02 03 04 05
		 * Choice { 1T1(1) } = 001
		 * Choice { 2T1(4) } = 004 cos missing from 1L2(2) (not able to select)

		 * Complicated scenario:
		 * e.g. 1H1 5 1L2 1
		 *		2H2 3 1L1 2 
		 *		2T1 1 2S1 6 
		 *		1L4 2E5 1
		 * e.g. 1 missing 1L1 1L2 2S1(6) 2T1(1)		
		 * 	    XML: 2T1(1) 1L1 1L2 1L4 1H1 2H2 2E5 2S1(6)
		 * 		SortingChoice: 1L1{2S1(6)} 1L1{2H2} 1L1{2E5} 1L1{1L4} 1L2{1H1} 2S1{2T1}
		 */
        public Dictionary<Choice, int> RefinedChoiceOrder
        {
            // Maps choices to 1-based refined positions in two steps. Step 1 drops priority levels
            // that are both unallocated and fully conflicting. Step 2 numbers the surviving
            // levels, advancing the position by the number of subjects allocated at each level.
            // Choices that are dropped or skipped get no entry, and SatisfactionRate and Rating
            // then ignore their allocations.
            get
            {
                // Test existing XML with sub priority
                SortedList<int, List<Choice>> SEN = new SortedList<int, List<Choice>>();
                List<Subject> allocatedSubjects = new List<Subject>();
                HashSet<Choice> allocatedChoices = new HashSet<Choice>();
                // Allocations without a Choice add null to the set; no real choice matches it.
                foreach (Allocation allocation in Allocations)
                {
                    allocatedChoices.Add(allocation.Choice);
                }
                // Step 1. Arrange ALLOCATED number in the SortingChoice follow the original order of XML/ CC_TO
                foreach (int p in PriorityValuesOrderByPriority)
                {
                    List<Choice> choices = new List<Choice>(GetChoicesOrderBySubPriority(p));
                    // 处理 Missing+Conflict subject 的 priority，
                    // 把 conflict 的 subject 选出来填补 missing hole
                    bool equalRefinedPriorityExist = false;
                    // A level is kept when one of its choices is allocated, or when at least one
                    // choice does not conflict with any subject from an earlier kept level.
                    foreach (Choice subSortingChoice in choices)
                    {
                        // The First subject with same priority.
                        // OR has missing and different conflicted choice
                        if (allocatedChoices.Contains(subSortingChoice) || !allocatedSubjects.Exists(
                            new Predicate<Subject>(s => s.IsAnyConflictedWith(subSortingChoice.Subjects))))// We must check the choice not in XML
                        {
                            equalRefinedPriorityExist = true;
                            break;
                        }
                    }
                    // SortingChoice that in CC_TO but not in XML
                    if (equalRefinedPriorityExist)
                    {
                        // Every choice at a kept level goes in, and all of their subjects join the
                        // conflict set for later levels, whether or not they are allocated.
                        SEN.Add(p, choices);
                        // 把这些 SortingChoice 保存起来
                        foreach (Choice subSortingChoice in choices)
                        {
                            allocatedSubjects.AddRange(subSortingChoice.Subjects);
                        }
                    }
                }
                Dictionary<Choice, int> refinedSortingChoiceOrder = new Dictionary<Choice, int>();
                bool hasCompulsoryChoice = false;
                // Last refined position used so far; the next level starts one past it.
                int lastHoleNum = 0;
                // Step 2. Loop all the Sub-Sorting Choice Found in Step 1 
                allocatedSubjects.Clear();
                foreach (int sortingOrNordenixPriValue in SEN.Keys)
                {
                    HashSet<Subject> currAllocatedSubjects = new HashSet<Subject>();
                    int currMinStartAt = lastHoleNum + 1;
                    // still use priority 1-10 since checking is based on the actual student record
                    foreach (Choice subSortingChoice in SEN[sortingOrNordenixPriValue])
                    {
                        bool add = true;
                        foreach (Subject subSortingChoiceSubject in subSortingChoice.Subjects)
                        {
                            if (allocatedSubjects.Contains(subSortingChoiceSubject))
                            {
                                add = false;
                                break;
                            }
                        }
                        if (!add)
                        {
                            continue;
                        }

                        // Only the first composite choice across all levels gets a position. Every
                        // later composite choice is left out.
                        if (add && subSortingChoice.IsCompositeChoices())
                        {
                            if (hasCompulsoryChoice)
                            {
                                continue;
                            }
                            hasCompulsoryChoice = true;
                        }

                        // Only allocated choices reserve their subjects. An unallocated choice
                        // still gets a position but blocks nothing.
                        if (allocatedChoices.Contains(subSortingChoice))
                        {
                            foreach (Subject subject in subSortingChoice.Subjects)
                            {
                                currAllocatedSubjects.Add(subject);
                                allocatedSubjects.Add(subject);
                            }
                        }
                        // Every choice numbered at one level shares that level's starting
                        // position.
                        refinedSortingChoiceOrder[subSortingChoice] = currMinStartAt;
                    }
                    // Example: level 1 holds one allocated single-subject choice, so its position
                    // is 1 and lastHoleNum stays 1. Level 2 holds an allocated two-subject choice,
                    // so its position is 2 and lastHoleNum becomes 3. The next level then starts
                    // at 4.
                    lastHoleNum = currMinStartAt + Math.Max(0, currAllocatedSubjects.Count - 1);
                }
                return refinedSortingChoiceOrder;
            }
        }


        /// <summary>
        /// Returns the first single-subject choice, in priority order, that consists of exactly
        /// this subject. It returns null when the subject appears only inside multi-subject choices
        /// or not at all.
        /// </summary>
        public Choice GetSelectedChoice(Subject subject)
        {
            Choice selectedChoice = null;
            foreach (Choice choice in this.Choices)
            {
                if (choice.Subjects.Count == 1 && choice.Subjects.Contains(subject))
                {
                    selectedChoice = choice;
                    break;
                }
            }
            return selectedChoice;
        }

        /// <summary>
        /// Greedy ideal outcome that ignores class capacity. At each priority level it takes the
        /// first choice that still fits within NumberOfUnit and conflicts with nothing picked so
        /// far, so at most one choice per level. Example: with NumberOfUnit 3, a one-subject choice
        /// at level 1 and a two-subject choice at level 2 fill all three slots, and nothing after
        /// that fits.
        /// </summary>
        public List<Subject> BestAllocationSubjects
        {
            get
            {
                List<Subject> bestSubjects = new List<Subject>();
                foreach (int priorityValue in PriorityValuesOrderByPriority)
                {
                    foreach (Choice choice in GetChoicesOrderBySubPriority(priorityValue))
                    {
                        if ((bestSubjects.Count + choice.Subjects.Count <= NumberOfUnit)
                                && !bestSubjects.Exists(
                                        new Predicate<Subject>(s => s.IsAnyConflictedWith(choice.Subjects))))
                        {
                            bestSubjects.AddRange(choice.Subjects);
                            break;
                        }
                    }
                }
                return bestSubjects;
            }
        }


        /// <summary>
        /// One allocation per subject, ordered by Subject's comparer. AddAllocation keeps it that
        /// way by ignoring a second allocation for a subject already held.
        /// </summary>
        private SortedList<Subject, Allocation> allocations = new SortedList<Subject, Allocation>();

        /// <summary>
        /// True when each allocation that carries a Choice belongs to a subject of some allocated
        /// choice. Allocations without a Choice are not checked.
        /// </summary>
        public bool ValidAllocation
        {
            get
            {
                foreach (Class cls in DynamicAllocatedClasses)
                {
                    bool isFoundInSubjects = false;
                    foreach (Choice choice in Choices)
                    {
                        if (choice.Allocated && choice.Subjects.Contains(cls.Subject))
                        {
                            isFoundInSubjects = true;
                        }
                    }
                    if (!isFoundInSubjects)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Looks the subject up by key and returns null instead of throwing when it is absent.
        /// </summary>
        public Allocation GetAllocation(Subject subject)
        {
            int index = allocations.IndexOfKey(subject);
            if (index < 0)
            {
                return null;
            }
            else
            {
                return allocations.Values[index];
            }
        }

        /// <summary>
        /// First allocation whose class sits in the given block, or null.
        /// </summary>
        public Allocation GetAllocation(Block block)
        {
            Allocation allocation = null;
            foreach (Allocation alloc in Allocations)
            {
                if (alloc.Class.Block == block)
                {
                    allocation = alloc;
                    break;
                }
            }
            return allocation;
        }

        /// <summary>
        /// Positional access in subject order; an index outside 0..Count-1 throws.
        /// </summary>
        public Allocation GetAllocation(int index)
        {
            return allocations.Values[index];
        }

        public Allocation GetAllocation(Class cLass)
        {
            return GetAllocation(cLass.Subject);
        }

        public ICollection<Allocation> Allocations
        {
            get
            {
                return allocations.Values;
            }
        }

        public IEnumerable<Class> AllocatedClasses
        {
            get
            {
                foreach (Allocation alloc in Allocations)
                {
                    yield return alloc.Class;
                }
            }
        }

        public IEnumerable<Block> AllocatedBlock
        {
            get
            {
                foreach (Class cls in AllocatedClasses)
                {
                    yield return cls.Block;
                }
            }
        }

        /// <summary>
        /// True as soon as any allocated class sits in a compulsory block.
        /// </summary>
        public bool CompulsoryBlockAllocated
        {
            get
            {
                foreach (Block block in AllocatedBlock)
                {
                    if (block.IsCompulsory)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Classes of allocations that carry a Choice; allocations without a Choice are left out.
        /// </summary>
        public IEnumerable<Class> DynamicAllocatedClasses
        {
            get
            {
                foreach (Allocation alloc in Allocations)
                {
                    if (alloc.Choice != null)
                    {
                        yield return alloc.Class;
                    }
                }
            }
        }

        /// <summary>
        /// Counts by enumerating every time it is read, so the cost grows with the number of
        /// allocations.
        /// </summary>
        public int DynamicAllocatedClassesCount
        {
            get
            {
                int count = 0;
                foreach (Class cls in DynamicAllocatedClasses)
                {
                    count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Stores the allocation under its class's subject. When the subject is already held, the
        /// call does nothing and raises no error, so the existing allocation stays.
        /// </summary>
        public void AddAllocation(Allocation allocation)
        {
            Trace.Assert(allocation.Student == this);
            if (GetAllocation(allocation.Class.Subject) == null)
            {
                foreach (Class cls in AllocatedClasses)
                {
                    Trace.Assert(allocation.Class != cls);
                }
                allocations.Add(allocation.Class.Subject, allocation);
            }
        }

        /// <summary>
        /// Assigns each allocated subject to the highest-ranked choice whose subjects are all
        /// allocated and not yet claimed by another choice. It stops once every allocated subject
        /// is claimed. In adjusted mode, only one choice per Priority.Value may be accepted.
        /// </summary>
        public void DefineAllocationChoice(bool adjusted)
        {
            HashSet<Subject> allocatedSubjects = new HashSet<Subject>();
            HashSet<Subject> foundSubjects = new HashSet<Subject>();
            // Keyed by the subject's text rather than the Subject object; the final loop looks
            // allocations up by the same text.
            Dictionary<string, Choice> foundSubjectMap = new Dictionary<string, Choice>();
            foreach (Allocation allocation in Allocations)
            {
                allocatedSubjects.Add(allocation.Class.Subject);
            }
            if (adjusted)
            {
                // Example: allocated subjects X and Y, with choices 1a {X}, 1b {Y} and 2 {Y}.
                // Without adjustment, 1a claims X and 1b claims Y. With adjustment, value 1 is
                // used up by 1a, so 1b is skipped and choice 2 claims Y.
                HashSet<int> valueFoundSet = new HashSet<int>();
                foreach (Choice choice in ChoicesOrderByPrioriry)
                {
                    if (!valueFoundSet.Contains(choice.Priority.Value))
                    {
                        bool valid = true;
                        foreach (Subject subject in choice.Subjects)
                        {
                            if (foundSubjects.Contains(subject) || !allocatedSubjects.Contains(subject))
                            {
                                valid = false;
                                break;
                            }
                        }
                        if (valid)
                        {
                            foreach (Subject subject in choice.Subjects)
                            {
                                foundSubjects.Add(subject);
                                foundSubjectMap[subject.ToString()] = choice;
                                valueFoundSet.Add(choice.Priority.Value);
                            }
                        }
                        if (foundSubjects.Count == allocatedSubjects.Count)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (Choice choice in ChoicesOrderByPrioriry)
                {
                    bool valid = true;
                    foreach (Subject subject in choice.Subjects)
                    {
                        if (foundSubjects.Contains(subject) || !allocatedSubjects.Contains(subject))
                        {
                            valid = false;
                            break;
                        }
                    }
                    if (valid)
                    {
                        foreach (Subject subject in choice.Subjects)
                        {
                            foundSubjects.Add(subject);
                            foundSubjectMap[subject.ToString()] = choice;
                        }
                    }
                    if (foundSubjects.Count == allocatedSubjects.Count)
                    {
                        break;
                    }
                }
            }

            // Only claimed subjects get a new Choice; the other allocations keep whatever Choice
            // they already had.
            foreach (Allocation allocation in Allocations)
            {
                if (foundSubjectMap.ContainsKey(allocation.Class.Subject.ToString()))
                {
                    allocation.Choice = foundSubjectMap[allocation.Class.Subject.ToString()];
                }
            }
        }

        /// <summary>
        /// Drops this student's allocation for the subject only when the class no longer holds an
        /// allocation for this student, so that the two sides agree.
        /// </summary>
        public void FlushUnusedAllocation(Subject subject)
        {
            Allocation alloc = GetAllocation(subject);
            if (alloc != null && alloc.Class.GetAllocation(this) == null)
            {
                allocations.Remove(subject);
            }
        }

        /// <summary>
        /// Removes the student's record first and then calls the class's FlushUnusedAllocation, so
        /// that the class can drop its own record of this student.
        /// </summary>
        public void RemoveAllocation(Allocation allocation)
        {
            Trace.Assert(allocation.Student == this);
            allocations.Remove(allocation.Class.Subject);
            allocation.Class.FlushUnusedAllocation(this);
        }

        public void RemoveAllocations(IEnumerable<Allocation> allocations)
        {
            foreach (Allocation allocation in allocations)
            {
                RemoveAllocation(allocation);
            }
        }

        public void RemoveAllocation(Class cLass)
        {
            Allocation alloc = GetAllocation(cLass);
            Trace.Assert(alloc != null);
            RemoveAllocation(alloc);
        }

        public void RemoveAllocations(IEnumerable<Class> classes)
        {
            foreach (Class cLass in classes)
            {
                RemoveAllocation(cLass);
            }
        }

        /// <summary>
        /// Works on a copy because each RemoveAllocation call shrinks the live Values collection
        /// being enumerated.
        /// </summary>
        public void RemoveAllocations()
        {
            // collectiono has changed, use copied list instead.
            foreach (Allocation allocation in new List<Allocation>(Allocations))
            {
                RemoveAllocation(allocation);
            }
        }

        /// <summary>
        /// Walks from the end so that removing an item does not shift the indexes still to be
        /// visited. It returns how many allocations matched and were removed.
        /// </summary>
        public int RemoveAllocation(Predicate<Allocation> predicate)
        {
            int count = 0;
            for (int i = allocations.Count - 1; i >= 0; i--)
            {
                Allocation allocation = allocations.Values[i];
                if (predicate(allocation))
                {
                    RemoveAllocation(allocation);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Lazily yields the allocation of each class. The assertion expects the student to hold
        /// every listed class's subject.
        /// </summary>
        public IEnumerable<Allocation> GetAllocations(IEnumerable<Class> classes)
        {
            foreach (Class cLass in classes)
            {
                Allocation alloc = GetAllocation(cLass);
                Trace.Assert(alloc != null);
                yield return alloc;
            }
        }

        /// <summary>
        /// Seats the student in each class under the given choice after asserting the rules: a full
        /// subject must be earmarked for this student, the class has room, the subject belongs to
        /// the choice, and there is no shared block or subject conflict with classes already
        /// allocated.
        /// </summary>
        public void Allocate(Choice choice, IEnumerable<Class> classes)
        {
            Trace.Assert(choice != null);
            Trace.Assert(choice.Student == this);
            foreach (Class cls in classes)
            {
                if (cls.Subject.SeatedStudentCount >= cls.Subject.TotalCapacity)
                {
                    Trace.Assert(cls.Subject.IsEarmarked(this));
                }
                Trace.Assert(!cls.ReachCapacity);
                Trace.Assert(choice.Subjects.Contains(cls.Subject));
                // AllocatedClasses is read live, so classes added earlier in the same call are
                // also checked against the later ones.
                foreach (Class allocatedCls in AllocatedClasses)
                {
                    Trace.Assert(allocatedCls.Block != cls.Block);
                    Trace.Assert(!cls.Subject.IsConflictedWith(allocatedCls.Subject));
                }
                AddAllocation(new Allocation(this, cls, choice));
                Trace.Assert(cls.Subject.SeatedStudentCount <= cls.Subject.TotalCapacity);
            }
        }

        /// <summary>
        /// Same checks as the other Allocate overload, but it passes subjectSeq through to each new
        /// Allocation.
        /// </summary>
        public void Allocate(Choice choice, IEnumerable<Class> classes, int subjectSeq)
        {
            Trace.Assert(choice != null);
            Trace.Assert(choice.Student == this);
            foreach (Class cls in classes)
            {
                if (cls.Subject.SeatedStudentCount >= cls.Subject.TotalCapacity)
                {
                    Trace.Assert(cls.Subject.IsEarmarked(this));
                }
                Trace.Assert(!cls.ReachCapacity);
                Trace.Assert(choice.Subjects.Contains(cls.Subject));
                foreach (Class allocatedCls in AllocatedClasses)
                {
                    Trace.Assert(allocatedCls.Block != cls.Block);
                    Trace.Assert(!cls.Subject.IsConflictedWith(allocatedCls.Subject));
                }
                AddAllocation(new Allocation(this, cls, choice, subjectSeq));
                Trace.Assert(cls.Subject.SeatedStudentCount <= cls.Subject.TotalCapacity);
            }
        }

        /// <summary>
        /// Removes every allocation made under this choice and returns how many were removed; it
        /// expects the student to hold at least one allocation.
        /// </summary>
        public int Withdraw(Choice choice)
        {
            Trace.Assert(choice != null);
            Trace.Assert(Allocations.Count > 0);
            return RemoveAllocation(a => a.Choice == choice);
        }

        /// <summary>
        /// First choice in priority order that contains the class's subject, or null.
        /// </summary>
        public Choice GetChoiceByClass(Class cls)
        {
            foreach (Choice choice in Choices)
            {
                if (choice.Contains(cls.Subject))
                {
                    return choice;
                }
            }
            return null;
        }

        public Choice GetChoiceBySubject(Subject subj)
        {
            foreach (Choice choice in Choices)
            {
                if (choice.Contains(subj))
                {
                    return choice;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches by class Code rather than by object, and returns the stored Choice, which may be
        /// null.
        /// </summary>
        public Choice GetChoiceUsingAllocationByClass(Class cls)
        {
            foreach (Allocation allocation in Allocations)
            {
                if (allocation.Class.Code == cls.Code)
                {
                    return allocation.Choice;
                }
            }
            return null;
        }


        /// <summary>
        /// Adds 11 minus the priority value for each allocation, so priority 1 is worth 10 and
        /// priority 10 is worth 1. Every allocation is expected to carry a Choice.
        /// </summary>
        public int GetRefiningScore()
        {
            int CC_TO_ORDR = 11;
            int refiningScore = 0;
            foreach (Allocation alloc in Allocations)
            {
                refiningScore += (CC_TO_ORDR - alloc.Choice.Priority.Value);
            }
            return refiningScore;
        }

        public bool IsBlockAllocated(Block block)
        {
            foreach (Class cls in AllocatedClasses)
            {
                if (cls.Block == block)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsAnyBlockAllocated(IEnumerable<Block> blocks)
        {
            foreach (Block block in blocks)
            {
                if (IsBlockAllocated(block))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsClassAllocated(Class cLass)
        {
            foreach (Allocation alloc in Allocations)
            {
                if (alloc.Class == cLass)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsSubjectAllocated(Subject subject)
        {
            foreach (Class cls in AllocatedClasses)
            {
                if (cls.Subject == subject)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skips allocated classes listed in excludedClass, so a caller can test a subject as if
        /// those classes had already been given up.
        /// </summary>
        public bool IsConflictedWithAllocatedSubject(Subject subject, IEnumerable<Class> excludedClass = null)
        {
            foreach (Class cls in AllocatedClasses)
            {
                if (excludedClass == null || !excludedClass.Contains(cls))
                {
                    if (subject.IsConflictedWith(cls.Subject))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsConflictedWithAllocatedSubject(IEnumerable<Subject> subjects)
        {
            foreach (Subject subject in subjects)
            {
                foreach (Class cls in AllocatedClasses)
                {
                    if (subject.IsConflictedWith(cls.Subject))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves allocations from source to destination classes pair by pair, each pair having the
        /// same subject, and keeps the original choice. All sources are removed before any
        /// destination is added so that blocks freed by one pair are free when another pair is
        /// checked. Example: swapping two classes between blocks A and B passes the
        /// IsBlockAllocated assertion only this way.
        /// </summary>
        public void SwapClasses(IEnumerable<Class> srcClassEnumerable, IEnumerable<Class> destClassEnumerable)
        {
            List<Class> srcList = new List<Class>(srcClassEnumerable);
            List<Class> destList = new List<Class>(destClassEnumerable);

            List<Choice> srcChoiceList = new List<Choice>(srcList.Count);

            Trace.Assert(srcList.Count == destList.Count);
            //remove the one we are going to destroy from our book keeping
            for (int i = 0; i < srcList.Count; i++)
            {
                Class srcClass = srcList[i];
                Class destClass = destList[i];

                Allocation allocation = GetAllocation(srcClass.Subject);

                Trace.Assert(allocation != null);
                Trace.Assert(allocation.Choice != null);
                Trace.Assert(srcClass.Subject == destClass.Subject);
                // No other source class may share this subject, because each subject can hold only
                // one allocation.
                Trace.Assert(srcList.TrueForAll(c => c == srcClass || c.Subject != srcClass.Subject));

                RemoveAllocation(srcClass);

                srcChoiceList.Add(allocation.Choice);
            }

            for (int i = 0; i < destList.Count; i++)
            {
                Class destClass = destList[i];
                Choice choice = srcChoiceList[i];

                Trace.Assert(!destClass.ReachCapacity);
                Trace.Assert(!IsBlockAllocated(destClass.Block));
                AddAllocation(new Allocation(this, destClass, choice));
            }
        }

        /// <summary>
        /// Lazily pairs each allocated class set with every other possible set for it. It skips
        /// identical sets and sets that reuse a block held by the student's other allocations.
        /// Unless isFineTuningStudent is set, it also skips moves that leave a compulsory block,
        /// and moves from a set where no class is full.
        /// </summary>
        public IEnumerable<FineTuningCase> GetFineTuningCases(bool isFineTuningStudent)
        {
            foreach (ClassSet allocatedClassSet in FineTuningCase.GetAllocatedClassSets(this))
            {
                // Blocks held by allocations outside the set under consideration; a replacement
                // set may not use any of them.
                List<Block> allocatedBlocks = new List<Block>();
                foreach (Block block in AllocatedBlock)
                {
                    if (!allocatedClassSet.Contains(block))
                    {
                        allocatedBlocks.Add(block);
                    }
                }

                foreach (ClassSet possibleClassSet in FineTuningCase.GetOtherPossibleClassSet(this, allocatedClassSet))
                {
                    if (allocatedClassSet == possibleClassSet)
                    {
                        continue; // skip
                    }

                    // not allow fine tuning to compulsory block
                    // do not allocate to all but missing compulsory block set
                    if (!isFineTuningStudent)
                    {
                        if (allocatedClassSet.ContainsCompulsoryBlock && !possibleClassSet.ContainsCompulsoryBlock)
                        {
                            continue;
                        }
                    }

                    // can not have more 1 block from same choice
                    if (possibleClassSet.ContainsAny(allocatedBlocks))
                    {
                        continue;
                    }

                    // Example from the rule below: moving 2Bu4 to 2Bu2 is rejected when none of
                    // the currently allocated classes in the set has reached capacity.
                    if (!isFineTuningStudent)
                    {
                        bool hasClassReachCapacity = false;
                        foreach (Class cls in allocatedClassSet.Values)
                        {
                            if (cls.ReachCapacity)
                            {
                                hasClassReachCapacity = true;
                            }
                        }
                        if (!hasClassReachCapacity)
                        {
                            // Allocated class must be full (to prevent the case such as)
                            // 1T1A	1 2Bu4	3 -> 1T1B 1 2Bu2 3 // 2Bu4 -> 2Bu2 is not allow
                            continue;
                        }
                    }
                    yield return new FineTuningCase(this, allocatedClassSet, possibleClassSet);
                }
            }
        }

        /// <summary>
        /// Collects allocated choices ranked strictly after priorityLimit and builds withdrawal
        /// cases from them. Choices with a fixed allocation are excluded, and so are choices that
        /// share a subject with an earlier-ranked choice.
        /// </summary>
        public IEnumerable<WithdrawCase> GetWithdrawCases(int priorityLimit)
        {
            List<Choice> allocatedChoices = new List<Choice>();
            foreach (Choice choice in ChoicesOrderByReversePrioiry)
            {
                // Scanning runs from the lowest rank upward, so the first value at or below the
                // limit ends it. Example: with limit 3 and values 1 to 6, only values 6, 5 and 4
                // are considered.
                if (choice.Priority.Value <= priorityLimit)
                {
                    break;
                }
                if (choice.Allocated)
                {
                    if (choice.GetChoiceOnlySubject() != null
                            && GetAllocation(choice.GetChoiceOnlySubject()).isFixed)
                    {
                        continue;
                    }
                    bool fixedSubjectFound = false;
                    foreach (Subject subject in choice.Subjects)
                    {
                        if (subject != null)
                        {
                            if (GetAllocation(subject).isFixed)
                            {
                                fixedSubjectFound = true;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    if (fixedSubjectFound)
                    {
                        continue;
                    }

                    // The walk stops after reaching this choice's own Priority, so only
                    // earlier-ranked choices are compared.
                    bool sameConflictedChoiceFound = false;
                    foreach (Choice higherChoice in ChoicesOrderByPrioriry)
                    {
                        if (higherChoice.Priority > choice.Priority)
                        {
                            break;
                        }
                        if (higherChoice.Priority != choice.Priority && higherChoice.ContainsAny(choice.Subjects))
                        {
                            sameConflictedChoiceFound = true;
                        }
                    }
                    if (!sameConflictedChoiceFound)
                    {
                        allocatedChoices.Add(choice);
                    }
                }
            }

            // The first case withdraws nothing. Single and paired withdrawals follow, and any case
            // containing a compulsory block, or equal under == to one already listed, is left out.
            List<WithdrawCase> cases = new List<WithdrawCase>();
            cases.Add(new WithdrawCase(this));
            foreach (Choice allocatedChoice in allocatedChoices)
            {
                WithdrawCase case1 = new WithdrawCase(this, allocatedChoice);
                if (!case1.ContainsCompulsoryBlock && !cases.Exists(new Predicate<WithdrawCase>(w => w == case1)))
                {
                    cases.Add(case1);
                }
            }

            // Each ordered pair is tried in both orders, and the duplicate check decides whether
            // the reversed pair adds a new case.
            foreach (Choice allocatedChoice1 in allocatedChoices)
            {
                foreach (Choice allocatedChoice2 in allocatedChoices)
                {
                    if (allocatedChoice1 == allocatedChoice2)
                    {
                        continue;
                    }
                    WithdrawCase case1 = new WithdrawCase(this, allocatedChoice1, allocatedChoice2);
                    if (!case1.ContainsCompulsoryBlock && !cases.Exists(new Predicate<WithdrawCase>(w => w == case1)))
                    {
                        cases.Add(case1);
                    }
                }
            }

            return cases;
        }


        /// <summary>
        /// Hashes the student number, the same key CompareTo orders by.
        /// </summary>
        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }

        public override string ToString()
        {
            return Number;
        }

        public bool OnAllocationList { get { return onAllocationList; } set { onAllocationList = value; } }
    }
}
