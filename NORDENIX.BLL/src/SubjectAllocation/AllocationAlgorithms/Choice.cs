using NORDENIX.MODEL.SubjectAllocation;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using SystemMessages = NORDENIX.RESOURCE.SystemMessages;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms {
    /// <summary>
    /// Choice of the subjetc to select. 
    /// </summary>
    public class Choice {

        /// <summary>
        /// processing priority
        /// </summary>
        private Priority priority;

        /// <summary>
        /// student making the choice
        /// </summary>
        private Student student;
        /// <summary>
        /// Subjects are held as keys of a sorted dictionary, so they iterate in subject-code order
        /// (Subject.CompareTo) and a choice cannot hold the same subject twice. The DBNull value
        /// carries no data.
        /// </summary>
        private SortedDictionary<Subject, System.DBNull> subjects = new SortedDictionary<Subject, System.DBNull>();

        /// <summary>
        /// Builds a single-subject choice. The field initializer's dictionary is replaced here.
        /// </summary>
        public Choice(Priority priority, Student student, Subject subject) {
            this.priority = priority;
            this.student = student;
            subjects = new SortedDictionary<Subject, System.DBNull>();
            subjects.Add(subject, System.DBNull.Value);
        }
        /// <summary>
        /// Builds a multi-subject choice. A duplicate subject in the input makes
        /// SortedDictionary.Add throw ArgumentException. An empty input gives a choice with no
        /// subjects, which then counts as Allocated and Valid.
        /// </summary>
        public Choice(Priority priority, Student student, IEnumerable<Subject> subjects) {
            this.priority = priority;
            this.student = student;
            this.subjects = new SortedDictionary<Subject, System.DBNull>();
            foreach (Subject subject in subjects) {
                this.subjects.Add(subject, System.DBNull.Value);
            }
        }

        /// <summary>
        /// processing priority
        /// </summary>
        public Priority Priority {
            get => priority;
            set => priority = value;
        }

        /// <summary>
        /// Student make the choice
        /// </summary>
        public Student Student => student;


        /// <summary>
        /// if only one subject the student selected then return that subject object; 
        /// otherwise, reutrn null.
        /// </summary>
        public Subject GetChoiceOnlySubject() {
            // Returns the subject only when the choice holds exactly one. Both an empty choice and
            // a multi-subject choice give null.
            if (Subjects.Count == 1) {
                foreach (Subject subject in Subjects) {
                    return subject;
                }
            }

            return null;
        }

        /// <summary>
        /// Return subjects of this choice
        /// </summary>
        public ICollection<Subject> Subjects => subjects.Keys;

        /// <summary>
        /// This is the same key collection as Subjects. The subject-code order comes from the
        /// SortedDictionary, and the combination search relies on it for the position of each class
        /// in a result list.
        /// </summary>
        public IEnumerable<Subject> SubjectsOrderBySubjectCode => subjects.Keys;

        /// <summary>
        /// Returns whether this choice contains the specified subject
        /// </summary>
        /// <returns></returns>
        public bool Contains(Subject subject) => subjects.ContainsKey(subject);

        /// <summary>
        /// Returns whether this choice contains anyone of specified subject
        /// </summary>
        /// <returns></returns>
        public bool ContainsAny(IEnumerable<Subject> subjects) {
            foreach (Subject subject in subjects) {
                if (Contains(subject)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns whether any subject contains the compulsory block.
        /// When any element in the Subjects is unseated and the unseated block of the subject contains a compulsory block, then reuturn true; otherwise, return false.
        /// </summary>
        /// <returns></returns>
        public bool HasCompulsoryBlock() {
            // A subject counts only while it has spare total capacity and also owns a
            // compulsory-block class that is not yet full. A full subject is skipped even if it
            // has compulsory classes.
            foreach (Subject subject in Subjects) {
                if (subject.SeatedStudentCount < subject.TotalCapacity) {
                    foreach (Class aClass in subject.Classes) {
                        if (aClass.Block.IsCompulsory && !aClass.ReachCapacity) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determine whether selected choice is single choice (value is zero) or composite choice (value is greater than zero).
        /// </summary>
        /// <returns></returns>
        public bool IsCompositeChoices() {
            // A missing SubValue is treated as a single choice, the same as a SubValue of 0.
            if (priority.SubValue.HasValue) {
                return priority.SubValue.Value > 0;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Determine whether this choice has one subject on seat shortage
        /// </summary>
        public bool AnySubjectFull {
            get {
                foreach (Subject subject in Subjects) {
                    // Uses >= so that an over-seated subject also counts as full.
                    if (subject.SeatedStudentCount >= subject.TotalCapacity) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns whether this choice was earmarked. This choice can earmark only if all subjects of this choice are available.
        /// </summary>
        public bool Earmarked => Student.EarmarkChoice == this;

        /// <summary>
        /// Return subject's allocatio count
        /// </summary>
        private int AllocationCount {
            get {
                int cnt = 0;
                foreach (Subject subject in Subjects) {
                    // Counts only this choice's subjects that have an allocation on the student.
                    // Allocations the student holds for other subjects are ignored.
                    if (Student.GetAllocation(subject) != null) {
                        cnt++;
                    }
                }
                return cnt;
            }
        }

        /// <summary>
        /// Determine whether all subjects of this choice have been allocated.
        /// </summary>
        public bool Allocated {
            get {
                return AllocationCount == Subjects.Count;
            }
        }

        /// <summary>
        /// Determine whether all subjects of this choice have been allocated (ie allocation count is equal to subject count) or none of the subject has been allocated yet.
        /// </summary>
        /// <remarks>
        /// This excludes the situation that some of the subjects have allocated to the students, but some of the subjects haven't 'Fail to reach minimum size'.
        /// </remarks>
        public bool Valid {
            get {
                // A choice is valid when it is all-or-nothing. For example, with 3 subjects the
                // allocation count must be 0 or 3; a count of 1 or 2 is a partial allocation.
                return AllocationCount == 0 || AllocationCount == Subjects.Count;
            }
        }

        /// <summary>
        /// Return allocation of this choice
        /// </summary>
        public IEnumerable<Allocation> Allocations {
            get {
                foreach (Subject subject in Subjects) {
                    // Yields null for any subject of this choice that has no allocation yet.
                    yield return Student.GetAllocation(subject);
                }
            }
        }

        /// <summary>
        /// Find all possible class allocation to this choice
        /// and then return each class block combination to the iterator.
        /// </summary>
        /// <returns>A class list item in the iterator</returns>
        /// <remarks>
        /// Each subject of the choices order by subject code. For each subject:
        ///      If the student has been allocated to this subject then select next subject;
        ///      If this choice has conflicted class with already allocated subject, no need to search for combination;
        ///      If the subject has no available seat and the student not earmarked the choice, no need to search for combination;
        ///      If none of the classes of this subject has seat available, no need to search for combination;
        /// For each combination, need to convert List&lt;Class&gt; to a string key, containing the combination of class based on subject order, to check whether this combination has found before.
        /// </remarks>
        public IEnumerable<List<Class>> GetPossibleClassAllocationCombinations(AllocationDistributionOption distributionOption) {
            // Holds one list of open classes per still-unallocated subject, in subject-code order.
            // The Cartesian product below takes one class from each list.
            List<List<Class>> candidates = new List<List<Class>>();

            #region get possible class combinations for each subject
            foreach (Subject subject in SubjectsOrderBySubjectCode) {
                // Subjects already allocated add no candidate list, so result lists hold classes
                // for the unallocated subjects only.
                if (Student.IsSubjectAllocated(subject)) {
                    continue;
                }
                if (Student.IsConflictedWithAllocatedSubject(subject, null)) {
                    Debug.WriteLine(SystemMessages.CONFLICTED_WITH_ALLOCATED_SUBJECT.GetMessageParameters(subject.Code));
                    // Any single failing subject ends the whole enumeration with no results,
                    // because the choice must be seated all-or-nothing.
                    yield break;
                }
                // A full subject is still searched when this student's earmarked choice covers it,
                // because that seat is reserved.
                if (subject.SeatedStudentCount >= subject.TotalCapacity && !subject.IsEarmarked(student)) {
                    Debug.WriteLine(SystemMessages.SUBJECT_HAS_NO_SEAT_AVAIL.GetMessageParameters(subject.Code));
                    yield break;
                }
                List<Class> availClasses = new List<Class>();
                foreach (Class c in subject.Classes) {
                    if (!c.ReachCapacity) {
                        availClasses.Add(c);
                    }
                }
                if (availClasses.Count == 0) {
                    yield break;
                }
                // In evenly-distribute mode, classes are tried largest capacity first. Negating
                // the capacity makes the ascending SortedList descend. For example, capacities 30,
                // 25 and 20 become keys -30, -25 and -20. The class in the key breaks ties between
                // equal capacities.
                if (distributionOption == AllocationDistributionOption.Evenly) {
                    // sort available classes by capacity in decreasing order
                    SortedList<(int negatedCapacity, Class cls), Class> classesByCapacityDesc = new SortedList<(int negatedCapacity, Class cls), Class>();
                    foreach (Class c in availClasses) {
                        classesByCapacityDesc[(-1 * c.Capacity, c)] = c;
                    }
                    availClasses.Clear();
                    availClasses.AddRange(classesByCapacityDesc.Values);
                }
                candidates.Add(availClasses);
            }
            #endregion

            #region class lists based on subject order
            // Each product is kept only if every class passes the checks below. A break leaves the
            // list short, and the count test after the loop rejects it.
            foreach (IEnumerable<Class> cl in Combiner.CartesianProducts(candidates)) {
                List<Class> classListList = new List<Class>();
                foreach (Class cLass in cl) {
                    /* no two subjects are studied at the same time */
                    if (classListList.Exists(c => c.Block == cLass.Block)) {
                        Debug.WriteLine(SystemMessages.SUBJECT_WITH_SAME_BLOCK.GetMessageParameters(cLass.Subject.Code, student.Number));
                        break;
                    }
                    if (Student.IsBlockAllocated(cLass.Block)) {
                        Debug.WriteLine(SystemMessages.SUBJECT_WITH_SAME_BLOCK_WITH_ALLOCATED_SUBJECT.GetMessageParameters(cLass.Subject.Code, student.Number));
                        break;
                    }

                    // Students restricted to compulsory blocks may only receive classes in
                    // compulsory blocks.
                    if (Student.RestrictToCompulsory && !cLass.Block.IsCompulsory) {
                        break;
                    }

                    classListList.Add(cLass);
                }
                // When every subject was already allocated, candidates is empty. The product
                // presumably yields one empty list, and that passes this test with a count of 0.
                if (classListList.Count == candidates.Count) {
                    yield return classListList;
                }
            }
            #endregion
        }

        /// <summary>
        /// Find max allocation score given this choice
        /// </summary>
        /// <returns></returns>
        public AllocationScore GetMaxAllocationScore(AllocationDistributionOption distributionOption) {
            // Recursive search: each combination is allocated for real, the later choices are
            // scored, and the combination is then withdrawn. The student's state must be the same
            // after each iteration as before it.
            Choice nextChoice = Student.GetNextChoice(Priority);
            // Materialized before any Allocate call, because the enumerator reads live student and
            // class state.
            List<List<Class>> allPossibleCombinations = new List<List<Class>>(GetPossibleClassAllocationCombinations(distributionOption));

            // Once every unit is seated, the current score is final and no further search is
            // needed.
            if (Student.Allocations.Count == Student.NumberOfUnit) {
                return Student.AllocationScore;
            }
            if (allPossibleCombinations.Count == 0) {
                // When this choice cannot be seated, the search skips to the next choice, so a
                // lower-priority choice can still add to the score.
                return nextChoice == null ? Student.AllocationScore : nextChoice.GetMaxAllocationScore(distributionOption);
            }

            AllocationScore maxScore = AllocationScore.MinValue;
            foreach (List<Class> combination in allPossibleCombinations) {
                Student.Allocate(this, combination);
                Trace.Assert(Student.ValidAllocation);
                AllocationScore score = nextChoice == null ? Student.AllocationScore : nextChoice.GetMaxAllocationScore(distributionOption);
                if (score > maxScore) {
                    maxScore = score;
                }
                // Withdraw must remove exactly the classes just allocated. Otherwise the later
                // iterations would start from a dirty state.
                Trace.Assert(Student.Withdraw(this) == combination.Count);
                Trace.Assert(Student.ValidAllocation);
            }
            return maxScore;
        }

        /// <summary>
        /// Find good class allocation combination to this choice
        /// </summary>
        /// <returns></returns>
        public List<List<Class>> GetGoodClassAllocationCombinations(bool isSearchMaxAllocationScore, AllocationDistributionOption distributionOption) {
            Choice nextChoice = Student.GetNextChoice(Priority);
            // When this choice fills the last unit, later choices cannot change the score, so the
            // look-ahead is switched off.
            if (Student.Allocations.Count + 1 == Student.NumberOfUnit) {
                /*
                 * This choice is the last allocation of the student.
                 * No need to search the max allocation score of the next choices
                 */
                nextChoice = null;
            }
            List<List<Class>> allPossibleCombinations = new List<List<Class>>(GetPossibleClassAllocationCombinations(distributionOption));
            if (allPossibleCombinations == null || allPossibleCombinations.Count == 0) {
                return new List<List<Class>>();
            }
            // A single candidate is returned unscored, which avoids an allocate/withdraw cycle.
            if (allPossibleCombinations.Count == 1) {
                return allPossibleCombinations;
            }

            AllocationScore maxScore = AllocationScore.MinValue;
            // Pre-filled with MinValue so that scores[i] lines up by index with
            // allAllocationCombinations[i].
            List<AllocationScore> scores = new List<AllocationScore>(allPossibleCombinations.Count);
            for (int i = 0; i < allPossibleCombinations.Count; i++) {
                scores.Add(AllocationScore.MinValue);
            }
            for (int i = 0; i < allPossibleCombinations.Count; i++) {
                List<Class> combination = allPossibleCombinations[i];
                Student.Allocate(this, combination);
                Trace.Assert(Student.ValidAllocation);
                // When isSearchMaxAllocationScore is false, or there is no next choice, only the
                // immediate score is used. Otherwise each candidate is judged by the best outcome
                // reachable through the later choices.
                if (nextChoice == null || !isSearchMaxAllocationScore) {
                    scores[i] = Student.AllocationScore;
                } else {
                    scores[i] = nextChoice.GetMaxAllocationScore(distributionOption);
                }
                if (scores[i] > maxScore) {
                    maxScore = scores[i];
                }
                Trace.Assert(Student.Withdraw(this) == combination.Count);
                Trace.Assert(Student.ValidAllocation);
            }

            int cnt = 0;
            foreach (AllocationScore score in scores) {
                if (score == maxScore) {
                    cnt++;
                }
            }

            // Keeps only the candidates tied at the maximum score. Removal runs backwards so that
            // the remaining indices stay aligned with scores.
            if (cnt < allPossibleCombinations.Count) {
                for (int i = allPossibleCombinations.Count - 1; i >= 0; i--) {
                    if (scores[i] < maxScore) {
                        allPossibleCombinations.RemoveAt(i);
                    }
                }
            }

            return allPossibleCombinations;
        }

        /// <summary>
        /// Return a list of possible class allocation to this choice and return null if no combination found.
        /// </summary>
        /// <returns></returns>
        public List<Class> GetBestClassAllocationCombination(bool isSearchMaxAllocationScore, AllocationDistributionOption distributionOption, List<string> comBlockCodes) {
            // Picks one combination from the top-scored set, using block-use rules and the
            // distribution option.
            List<List<Class>> candidates = GetGoodClassAllocationCombinations(isSearchMaxAllocationScore, distributionOption);
            int bestValue = 0;
            bool isComFound = false;
            // Stays null when there are no candidates, or when every candidate is rejected as
            // non-compulsory.
            List<Class> bestCombination = null;
            foreach (List<Class> combination in candidates) {

                #region isCompulsoryOnly
                if (student.RestrictToCompulsory) {
                    bool isCompulsoryOnly = true;
                    foreach (Class c in combination) {
                        if (!c.Block.IsCompulsory) {
                            isCompulsoryOnly = false;
                            break;
                        }
                    }
                    if (!isCompulsoryOnly) {
                        Debug.WriteLine(SystemMessages.STUDENT_NEED_ONLY_COMPULSORY_BLOCK.GetMessageParameters(student.Number));
                        continue;
                    }
                }
                #endregion

                /* 
                 * Searching by the number of pox reachs the divideded number of request when evenly distriubted.
                 *      Need to find the subject candidate in the candidate pool first
                 */

                #region valueOfCurrent
                int valueOfCurrent = 0;
                foreach (Class cLass in combination) {
                    // The score is the total number of allocations already in the combination's
                    // classes. A lower total means emptier classes.
                    valueOfCurrent += cLass.Allocations.Count;

                    // isComFound is never reset between candidates. Once set, it also makes the
                    // current combination win and be returned.
                    if (comBlockCodes.Count > 0 && comBlockCodes.Find(x => x == cLass.Block.Code) != null) {
                        isComFound = true;
                    }
                }
                #endregion

                bool isBetter = false;

                // The first surviving candidate always becomes the initial best.
                if (bestCombination == null) {
                    isBetter = true;
                } else if (distributionOption == AllocationDistributionOption.None) {
                    // With no distribution option, the combination with the fewest existing
                    // allocations wins. Ties keep the earlier candidate.
                    if (valueOfCurrent < bestValue) {
                        isBetter = true;
                    }
                } else if (distributionOption == AllocationDistributionOption.Evenly) {
                    // In evenly-distribute mode, a combination with no class at its divided
                    // request count beats one that has such a class. When both are equal on that
                    // test, the higher allocation total wins.
                    bool isBestCombinationReachDivideNR = bestCombination.Exists(c => c.ReachDividedNumberOfRequest);
                    bool isCombinationReachDivideNR = combination.Exists(c => c.ReachDividedNumberOfRequest);

                    if (isBestCombinationReachDivideNR == isCombinationReachDivideNR) {
                        isBetter = valueOfCurrent > bestValue;
                    } else if (isBestCombinationReachDivideNR && !isCombinationReachDivideNR) {
                        isBetter = true;
                    }
                }

                #region compulsoryBlockFound
                if (comBlockCodes.Count > 0) {
                    /*
                     * Mandatory order
                     * 1) Search the most compulsory block and then minimize the attendance count
                     * 2) Search class willing them and then minimize the attendance count
                     */
                    if (isComFound) {
                        Debug.WriteLine(SystemMessages.COMPULSORY_BLOCK_FOUND.GetMessageParameters(student.Number));
                        // A candidate that uses a listed compulsory block wins over every other
                        // rule.
                        isBetter = true;
                    }
                }
                #endregion

                if (isBetter) {
                    bestCombination = combination;
                    bestValue = valueOfCurrent;
                }

                // Returns on the first candidate that matches a compulsory block. Later candidates
                // are not examined.
                if (isComFound) {
                    return bestCombination;
                }
            }

            // When compulsory block codes were given but none matched, the result is null even if
            // a best combination was found.
            if (comBlockCodes.Count > 0) {
                Debug.WriteLine(SystemMessages.COMPULSORY_BLOCK_NOT_AVAIL.GetMessageParameters(student.Number));
                return null;
            }

            return bestCombination;
        }

        /// <summary>
        /// Convert to human readable string
        /// </summary>
        /// <returns>A human readable string</returns>
        public override string ToString() {
            StringBuilder s = new StringBuilder();

            s.Append(Student.Number);
            s.Append(" : ");
            s.Append(Priority.ToString());

            foreach (Subject subject in Subjects) {
                s.Append(" : ");
                s.Append(subject.ToString());
            }

            return s.ToString();
        }
    }
}
