/*
 * Builds an in-memory allocation model from the data-access objects and runs the allocation
 * algorithms on it. The dependencies are injected through setters, and CreateCollection turns them
 * into linked students, offered subjects, classes and blocks. The three collections are cached
 * together and rebuilt lazily after ClearCache. Run, RunSimulation and RunBacktrackingAlgorithm
 * each rebuild the model, prepare classes and compulsory blocks, hand everything to an
 * AllocationAlgorithmsWorker, then replace the stored allocation results with the worker's output.
 * The remaining public methods read statistics from the cached model, so they reflect whichever
 * run or load happened last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using NORDENIX.BLL.Common;
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;

namespace NORDENIX.BLL.SubjectAllocation
{
    /// <summary>
    /// Every setter below must be assigned before any collection property, run or statistics method
    /// is used, because CreateCollection dereferences most of these objects without null checks.
    /// The allocation-order object is needed only when AllocationMethod is BySubjectQueue.
    /// </summary>
    public class AllocationAlgorithmRunner
    {
        private StudentAllocationResultBLL _studentAllocationResultBLL;
        private StudentInformation.StudentParticularBLL _studentParticularBLL;
        private StudentOptions.StudentSelectedOptionBLL _selectedOptionBLL;
        private StudentOptions.StudentSelectedCombineOptionBLL _selectedCombineOptionBLL;
        private StudentAllocationOrderBLL _studentAllocationOrderBLL;
        private Preparation.OfferOptionBLL _offerOptionBLL;
        private Preparation.CombineOptionBLL _combineOptionBLL;
        private Preparation.CombineOptionTreeBLL _combineOptionTreeBLL; // 2 level combine option only
        private Preparation.ElectiveSubjectBLL _subjectBLL;
        private Preparation.CombineElectiveSubjectTreeBLL _combineElectiveSubjectTreeBLL; // 2 level combine subject
        private SubjectGroupBLL _subjectGroupBLL;
        private BlockBLL _blockBLL;
        private ApplicationSettingBLL _applicationSettingBLL;
        private SystemLogBLL _systemLogBLL;
        private FileLoggerBLL _fileLoggerBLL;
        /// <summary>
        /// Chooses how students are queued. It is passed to the student collection, to each worker,
        /// and decides in CreateCollection whether per-subject allocation orders are set up.
        /// </summary>
        private ApplicationSettingBLL.AllocationMethodType _allocationMethod;
        /// <summary>
        /// Returns the folder part of the current main database path, keeping the trailing
        /// backslash, and is used as the default log-file folder. With no backslash, LastIndexOf
        /// gives -1 and Substring(0, 0) returns an empty string.
        /// </summary>
        public string DataBasePath()
        {
            int LastIndex = NORDENIX.BLL.BaseBLL.CurrentMainDataBasePath.LastIndexOf("\\");
            return NORDENIX.BLL.BaseBLL.CurrentMainDataBasePath.Substring(0, LastIndex + 1);
        }
        public AllocationAlgorithmRunner(StudentAllocationResultBLL studentAllocationResultBLL)
        {
            _studentAllocationResultBLL = studentAllocationResultBLL;
        }
        public StudentInformation.StudentParticularBLL StudentParticularBLL
        {
            set { _studentParticularBLL = value; }
        }
        public StudentOptions.StudentSelectedOptionBLL StudentSelectedOptionBLL
        {
            set { _selectedOptionBLL = value; }
        }
        public StudentOptions.StudentSelectedCombineOptionBLL StudentSelectedCombineOptionBLL{
            set { _selectedCombineOptionBLL = value; }
        }
        public StudentAllocationOrderBLL StudentAllocationOrderBLL
        {
            set { _studentAllocationOrderBLL = value; }
        }
        // preparation
        public Preparation.OfferOptionBLL OfferOptionBLL
        {
            set { _offerOptionBLL = value; }
        }
        public Preparation.CombineOptionBLL CombineOptionBLL
        {
            set { _combineOptionBLL = value; }
        }
        public Preparation.CombineOptionTreeBLL CombineOptionTreeBLL
        {
            set { _combineOptionTreeBLL = value; }
        }
        public Preparation.ElectiveSubjectBLL ElectiveSubjectBLL
        {
            set { _subjectBLL = value; }
        }
        public Preparation.CombineElectiveSubjectTreeBLL CombineElectiveSubjectTreeBLL
        {
            set { _combineElectiveSubjectTreeBLL = value; }
        }
        public SubjectGroupBLL SubjectGroupBLL
        {
            set { _subjectGroupBLL = value; }
        }
        public BlockBLL BlockBLL
        {
            set { _blockBLL = value; }
        }
        public ApplicationSettingBLL ApplicationSettingBLL
        {
            set { _applicationSettingBLL = value; }
        }
        // miscelleneous
        public SystemLogBLL systemLogBLL
        {
            set { _systemLogBLL = value; }
        }
        public FileLoggerBLL fileLoggerBLL
        {
            set { _fileLoggerBLL = value; }
        }
        public ApplicationSettingBLL.AllocationMethodType AllocationMethod
        {
            get { return _allocationMethod; }
            set { _allocationMethod = value; }
        }
        /// <summary>
        /// The three cached collections are always created together by one CreateCollection call,
        /// so they stay linked to each other; ClearCache drops all three at once.
        /// </summary>
        private AllocationAlgorithms.StudentCollection cacheStudentCollection;
        /// <summary>
        /// Lazy build with no students flagged and an empty subject list. An empty subject list
        /// puts every offered subject on the allocation list.
        /// </summary>
        private AllocationAlgorithms.StudentCollection StudentCollection{
            get {
                if (cacheStudentCollection == null) {
                    CreateCollection(new List<StudentParticular>(), new List<string>(), out cacheStudentCollection, out cacheSubjectCollection, out cacheBlockCollection);
                }
                return cacheStudentCollection;
            }
        }
        private AllocationAlgorithms.SubjectCollection cacheSubjectCollection;
        /// <summary>
        /// Reads through the same shared lazy build as StudentCollection, so the first access to
        /// any of the three properties fills all three caches.
        /// </summary>
        private AllocationAlgorithms.SubjectCollection SubjectCollection
        {
            get {
                if (cacheSubjectCollection == null) {
                    CreateCollection(new List<StudentParticular>(), new List<string>(), out cacheStudentCollection, out cacheSubjectCollection, out cacheBlockCollection);
                }
                return cacheSubjectCollection;
            }
        }
        private AllocationAlgorithms.BlockCollection cacheBlockCollection;
        /// <summary>
        /// Blocks come from the same lazy build, so their classes belong to the subjects held in
        /// SubjectCollection.
        /// </summary>
        private AllocationAlgorithms.BlockCollection BlockCollection{
            get {
                if (cacheBlockCollection == null) {
                    CreateCollection(new List<StudentParticular>(), new List<string>(), out cacheStudentCollection, out cacheSubjectCollection, out cacheBlockCollection);
                }
                return cacheBlockCollection;
            }
        }
        /// <summary>
        /// After this the next access to any collection property rebuilds the whole model from the
        /// data-access objects, discarding allocations and class changes held in memory.
        /// </summary>
        private void ClearCache()
        {
            cacheStudentCollection  = null;
            cacheSubjectCollection  = null;
            cacheBlockCollection    = null;
        }
        /// <summary>
        /// Builds the linked model in stages: students, offered subjects, choices linking them,
        /// optional per-subject allocation orders, subject conflicts, then blocks and classes.
        /// Later stages use lookups filled by earlier ones, so the order matters. A null from the
        /// subject indexer is treated as a subject that is not offered.
        /// </summary>
        private void CreateCollection(IEnumerable<StudentParticular> studentList, IEnumerable<string> subjectCodeList, 
            out AllocationAlgorithms.StudentCollection students, out AllocationAlgorithms.SubjectCollection subjects, out AllocationAlgorithms.BlockCollection blocks)
        {
            // The collection holds every student particular, not only studentList; studentList
            // only flags its members with OnAllocationList.
            students = new AllocationAlgorithms.StudentCollection(_studentParticularBLL.SortedList.Values, AllocationMethod);
            foreach (StudentParticular studentParticular in studentList) {
                AllocationAlgorithms.Student student = students[studentParticular.StudentNumber];
                student.OnAllocationList = true;
            }

            subjects = new AllocationAlgorithms.SubjectCollection();
            // Maps each offered subject to its option code, filled in the same loop that adds
            // subjects, so every subject in the collection has an entry when the allocation-order
            // step looks it up.
            Dictionary<String, String> subjectCode2OptionCode = new Dictionary<String, String>();
            foreach (ElectiveSubject electiveSubject in _subjectBLL.SortedList.Values)
            {
                OfferOption option = _offerOptionBLL.SortedListInSubjectCode[electiveSubject.ElectiveSubjectCode];
                // Subjects whose option is not offered never enter the collection, so later
                // lookups of their code yield null and are skipped.
                if (!option.Offer) continue; // skip this subject

                subjectCode2OptionCode[electiveSubject.ElectiveSubjectCode] = option.OptionCode;
                AllocationAlgorithms.Subject subject = new AllocationAlgorithms.Subject(electiveSubject);
                subject.OnAllocationList = subjectCodeList.Contains(electiveSubject.ElectiveSubjectCode);
                subjects.Add(subject);
            }
            // An empty code list means no restriction: every offered subject is put on the
            // allocation list. A list such as {"PHY"} leaves only that subject flagged.
            if( subjectCodeList.Count() == 0) {
                foreach( AllocationAlgorithms.Subject subject in subjects) {
                    subject.OnAllocationList = true;
                }
            }

            // Converts each student's selected options into Choice objects that are registered
            // both on the student and on every subject they name, so either side can walk to the
            // other.
            foreach (AllocationAlgorithms.Student student in students)
            {
                List<StudentSelectedOption> listSelectedOption = _selectedOptionBLL.DictionaryInStudentOrderByPriority[student.Number];
                foreach (StudentSelectedOption optionRecord in listSelectedOption) {
                    OfferOption offerOption = _offerOptionBLL.SortedListInOptionCode[optionRecord.OptionCode];
                    // A type S option maps to one elective subject and gets a one-level priority
                    // from the option's priority.
                    if (offerOption.Type == OfferOptionType.S) {
                        AllocationAlgorithms.Subject subject = subjects[offerOption.ElectiveSubjectCode];
                        if (subject != null) {
                            AllocationAlgorithms.Choice choice = new AllocationAlgorithms.Choice(new AllocationAlgorithms.Priority((int)optionRecord.Prioritize), student, subject);
                            subject.AddChoice(choice);
                            student.AddChoice(choice);
                        }
                    }
                    else if (offerOption.Type == OfferOptionType.C) {
                        // A type C option expands into its combinations, and each combination
                        // becomes one choice over several subjects with a two-level priority:
                        // option priority 2 with combination priority 1 gives Priority(2, 1).
                        List<StudentSelectedCombineOption> listSelectedCombineOption = _selectedCombineOptionBLL.DictionaryInSelectedOptionOrderByPriority[optionRecord.SelectedOptionID];
                        foreach (StudentSelectedCombineOption combineOption in listSelectedCombineOption) {
                            // look up the 2 tree table to save time
                            List<AllocationAlgorithms.Subject> multSubjects = new List<AllocationAlgorithms.Subject>();
                            foreach (string subjectCode in _combineOptionTreeBLL.DictionaryInCombineOption[combineOption.CombineOptionCode]) {
                                multSubjects.Add(subjects[subjectCode]);
                            }
                            // If any subject in the combination is not offered, only this
                            // combination is skipped. The remaining lower-priority combinations of
                            // the same option are still considered.
                            if (multSubjects.Exists(s => s == null)) {
                                continue; // cannot create this choice because one subject is missing
                            }
                            // The same choice object is shared by the student and every subject in
                            // the combination, so it counts once per student but appears in each
                            // subject's requests.
                            AllocationAlgorithms.Choice choice = new AllocationAlgorithms.Choice(new AllocationAlgorithms.Priority((int)optionRecord.Prioritize, (int)combineOption.Prioritize), student, multSubjects);
                            student.AddChoice(choice);
                            foreach (AllocationAlgorithms.Subject subject in multSubjects) {
                                subject.AddChoice(choice);
                            }
                        }
                    }
                }
            }

            // Only the subject-queue method needs per-subject orders; an option with no stored
            // order gets an empty list instead of failing the lookup.
            if (_allocationMethod == ApplicationSettingBLL.AllocationMethodType.BySubjectQueue) {
                Dictionary<string, List<StudentAllocationOrderByOption>> studentAllocationOrder = _studentAllocationOrderBLL.GetStudentAllocationOrderDictionaryByOption();
                foreach (AllocationAlgorithms.Subject subject in subjects) {
                    string optionCode = subjectCode2OptionCode[subject.Code];
                    List<StudentAllocationOrderByOption> byOptionOrder = studentAllocationOrder.GetValueOrDefault(optionCode, new List<StudentAllocationOrderByOption>());
                    subject.SetUpSubjectAllocationOrder(byOptionOrder, students);
                }
            }

            // read CombineSubjectTree Table and fill in AllocationAlgorithms.Subject.ConflictedSubjects
            foreach (var item in _combineElectiveSubjectTreeBLL.DictionaryInParentCode) {
                foreach (string childSubjectCode in item.Value) {
                    AllocationAlgorithms.Subject parentSubject = subjects[item.Key];
                    AllocationAlgorithms.Subject childSubject = subjects[childSubjectCode];
                    if ( parentSubject != null && childSubject != null ) {
                        parentSubject.AddConflictedSubject(childSubject);
                    }
                }
            }

            // Each subject group becomes a class. A group with a non-empty block code is attached
            // to that block and to its subject; a null or empty block code gives a class with no
            // block. Groups of subjects that are not offered are dropped.
            blocks = new AllocationAlgorithms.BlockCollection(_blockBLL.SortedList.Values);
            foreach (SubjectGroup subjectGroup in _subjectGroupBLL.SortedList.Values )
            {
                AllocationAlgorithms.Subject subject = subjects[subjectGroup.ElectiveSubjectCode];
                if( subject != null ) {
                    AllocationAlgorithms.Class c;
                    if (subjectGroup.BlockCode != null && subjectGroup.BlockCode.Length != 0)
                    {
                        AllocationAlgorithms.Block block = blocks[subjectGroup.BlockCode];
                        c = new AllocationAlgorithms.Class(subjectGroup.SubjectGroupCode, (int)subjectGroup.ClassCapacity, block, subject);
                        block.AddClass(c);
                    }
                    else
                    {
                        c = new AllocationAlgorithms.Class(subjectGroup.SubjectGroupCode, (int)subjectGroup.ClassCapacity, subject);
                    }
                    subject.AddClass(c);
                }
            }
        }
        /// <summary>
        /// Overload that stores the three built collections straight into the cache fields,
        /// replacing whatever was cached.
        /// </summary>
        private void CreateCollection(IEnumerable<StudentParticular> studentList, IEnumerable<string> subjectList) {
            AllocationAlgorithms.StudentCollection students = null;
            AllocationAlgorithms.SubjectCollection subjects = null;
            AllocationAlgorithms.BlockCollection blocks = null;
            CreateCollection(studentList, subjectList, out students, out subjects, out blocks);
            cacheStudentCollection = students;
            cacheSubjectCollection = subjects;
            cacheBlockCollection = blocks;
        }
        /// <summary>
        /// Loads stored results with the adjustment step enabled; ignoreCapacity lets classes
        /// accept students beyond their capacity while loading.
        /// </summary>
        public void LoadAllocationResults(bool ignoreCapacity = false)
        {
            LoadAllocationResultsByManualAssignment(ignoreCapacity, true);
        }
        public void LoadAllocationResultsByManualAssignmentAdjusted() {
            LoadAllocationResultsByManualAssignment(false, true);
        }
        /// <summary>
        ///  Load the allocation results, and run the Adjust() method for each student if the adjusted is true.
        /// </summary>
        public void LoadAllocationResultsByManualAssignment(bool ignoreCapacity = false, bool adjusted = false)
        {
            foreach (AllocationAlgorithms.Student student in StudentCollection)
            {
                // The predicate accepts every allocation, so each student starts with none before
                // the stored results are applied.
                student.RemoveAllocation(delegate (AllocationAlgorithms.Allocation a) { return true; });
            }
            // The flag is set on classes and not reset here, so it stays on those class objects
            // until the cache is rebuilt.
            if (ignoreCapacity) {
                foreach (var subject in SubjectCollection) {
                    foreach (var c in subject.Classes) {
                        c.IgnoreCapacityConstraint = true;
                    }
                }
            }
            List<StudentAllocationResult> lstStudentAllocationResult = _studentAllocationResultBLL.GetStudentAllocationResults().ToList();
            foreach (StudentAllocationResult s in lstStudentAllocationResult)
            {
                // Stored results for students outside the model are skipped.
                if (!StudentCollection.isStudentExisted(s.StudentNumber)) continue;

                SubjectGroup subjectGroup = _subjectGroupBLL.SortedList[s.SubjectGroupCode];
                AllocationAlgorithms.Subject subject = SubjectCollection[subjectGroup.ElectiveSubjectCode];
                if (subject == null)
                {
                    continue; // this subject is suspended
                }
                AllocationAlgorithms.Student student = StudentCollection[s.StudentNumber];
                AllocationAlgorithms.Class c = subject.GetClass(subjectGroup.SubjectGroupCode);
                // The allocation keeps the stored pinned flag and subject sequence, so both
                // survive a reload and a later save.
                StudentCollection[s.StudentNumber].AddAllocation(new AllocationAlgorithms.Allocation(student, c, s.Pinned, s.SubjectSeq));
                // A pinned allocation the student never chose gets a priority 0 choice, so the
                // allocation is still linked to a choice of that student.
                if (s.Pinned && StudentCollection[s.StudentNumber].GetChoiceByClass(c) == null)
                {
                    AllocationAlgorithms.Choice choice = new AllocationAlgorithms.Choice(new AllocationAlgorithms.Priority(0), StudentCollection[s.StudentNumber], c.Subject);
                    StudentCollection[s.StudentNumber].AddChoice(choice);
                }
            }
            // DefineAllocationChoice runs only when combined options are offered; adjusted is
            // passed through, so Run passes false and the backtracking path passes true.
            if (_offerOptionBLL.IsOfferingCombinedOptions()) {
                foreach (AllocationAlgorithms.Student student in StudentCollection) {
                    student.DefineAllocationChoice(adjusted);
                }
            }
        }
        /// <summary>
        /// This and the following subject queries return 0 for a code that is not in the model,
        /// such as a subject that is not offered.
        /// </summary>
        public int GetNumberOfRequest(string subjectCode)
        {
            AllocationAlgorithms.Subject subjectAllocation = SubjectCollection[subjectCode];
            if (subjectAllocation == null) return 0;
            return subjectAllocation.NumberOfRequest;
        }
        /// <summary>
        /// Averages only students with a rate: rates 0.8, none and 0.6 give (0.8 + 0.6) / 2 = 0.7.
        /// With no rated students it returns 0 instead of dividing by zero.
        /// </summary>
        public decimal GetOverallSatisfactionRate()
        {
            decimal totalSatisfactionRate = 0.0m;
            int count = 0;
            foreach(AllocationAlgorithms.Student student in StudentCollection)
            {
                decimal? satisfactionRate = student.SatisfactionRate;
                if (satisfactionRate != null)
                {
                    count++;
                    totalSatisfactionRate += satisfactionRate.Value;
                }
            }
            if (count == 0) return 0.0m;
            return (totalSatisfactionRate / count);
        }
        /// <summary>
        /// Same averaging as the satisfaction rate: unrated students are left out, and 0 is
        /// returned when nobody has a rating. The backtracking run compares this value before and
        /// after.
        /// </summary>
        public decimal GetOverallRating()
        {
            decimal totalRating = 0.0m;
            int count = 0;
            foreach (AllocationAlgorithms.Student student in StudentCollection)
            {
                decimal? studentRating = student.Rating;
                if (studentRating != null)
                {
                    totalRating += studentRating.Value;
                    count++;
                }
            }
            if (count == 0) return 0.0m;
            return (totalRating / count);
        }
        public int GetChoosingStudentCount(string subjectCode)
        {
            AllocationAlgorithms.Subject subjectAllocation = SubjectCollection[subjectCode];
            if (subjectAllocation == null) return 0;
            return subjectAllocation.ChoosingStudents.Count;
        }
        public int GetClassCount(string subjectCode)
        {
            AllocationAlgorithms.Subject subjectAllocation = SubjectCollection[subjectCode];
            if (subjectAllocation == null) return 0;
            return subjectAllocation.Classes.Count;
        }
        public int GetClassCapacity(string subjectCode)
        {
            AllocationAlgorithms.Subject subjectAllocation = SubjectCollection[subjectCode];
            if (subjectAllocation == null) return 0;
            return subjectAllocation.TotalCapacity;
        }
        public int GetNumberOfPreference(string subjectCode, int priorityValue)
        {
            AllocationAlgorithms.Subject subjectAllocation = SubjectCollection[subjectCode];
            if (subjectAllocation == null) return 0;
            return subjectAllocation.GetNumberOfPreference(priorityValue);
        }
        /// <summary>
        /// Delegates to the subject collection, so the table reflects the model last built or
        /// loaded.
        /// </summary>
        public System.Data.DataTable GetRepelIndexDataTable()
        {
            return SubjectCollection.GetRepelIndexDataTable();
        }
        /// <summary>
        /// Yields every integer from the smallest to the largest priority value, including values
        /// no one used: min 1 and max 3 give 1, 2, 3. With no students it yields nothing. As an
        /// iterator it reads the collection only when enumerated.
        /// </summary>
        public IEnumerable<int> GetPriorityValues()
        {
            if (StudentCollection.Count == 0) yield break;
            int min = StudentCollection.GetMinPrioiryValue();
            int max = StudentCollection.GetMaxPrioiryValue();
            for (int i = min; i <= max; i++)
            {
                yield return i;
            }
        }
        /// <summary>
        /// Subjects chosen in the model are mapped back to their elective-subject records; codes
        /// with no record are skipped.
        /// </summary>
        public IEnumerable<ElectiveSubject> GetChosenSubjects()
        {
            foreach (AllocationAlgorithms.Subject subject in StudentCollection.ChosenSubjects)
            {
                if (_subjectBLL.SortedList.ContainsKey(subject.Code))
                {
                    yield return _subjectBLL.SortedList[subject.Code];
                }
            }
        }
        /// <summary>
        /// 'Allocated Sub-Seq' are refined to subject
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, Dictionary<string, int>> GetStudentRefinedOrder()
        {
            Dictionary<string, Dictionary<string, int>> orderDictionary = new Dictionary<string, Dictionary<string, int>>();
            foreach (AllocationAlgorithms.Student student in StudentCollection)
            {
                Dictionary<AllocationAlgorithms.Choice, int> choiceOrder = student.RefinedChoiceOrder;
                Dictionary<string, int> subjectOrder = new Dictionary<string, int>();
                foreach (AllocationAlgorithms.Choice choice in choiceOrder.Keys) {
                    foreach (AllocationAlgorithms.Subject subject in choice.Subjects)
                    {
                        if (subjectOrder.ContainsKey(subject.Code)) {
                            subjectOrder[subject.Code] = Math.Min(subjectOrder[subject.Code], choiceOrder[choice]);
                        } else {
                            subjectOrder[subject.Code] = choiceOrder[choice];
                        }
                    }
                }
                orderDictionary[student.Number] = subjectOrder;
            }
            return orderDictionary;
        }
        /// <summary>
        /// Walks the student's choices of one priority in sub-priority order and returns the
        /// allocated subjects of the first choice that has any. For a combination only its
        /// allocated members are listed. Returns null, not an empty list, when none of those
        /// choices has an allocated subject.
        /// </summary>
        public List<string> GetAlllocatedSubjects(string studentNumber, int prioirtyValue)
        {
            List<string> allocatedSubjects = new List<string>();
            AllocationAlgorithms.Student student = StudentCollection[studentNumber];
            List<AllocationAlgorithms.Choice> choicesOrderedBySubPriority = student.GetChoicesOrderBySubPriority(prioirtyValue).ToList();

            foreach (AllocationAlgorithms.Choice choice in choicesOrderedBySubPriority)
            {
                foreach (AllocationAlgorithms.Subject subject in choice.Subjects)
                {
                    if(student.IsSubjectAllocated(subject))
                    {
                        allocatedSubjects.Add(subject.Code);
                    }
                }
                if (allocatedSubjects.Count > 0) {
                    return allocatedSubjects;
                }
            }
            return null;
        }
        /// <summary>
        /// Full allocation run. A non-null studentList rebuilds the model with those students
        /// flagged and the subjects restricted to subjectCodeList; with a null studentList,
        /// subjectCodeList is not used and the model is built lazily with every subject.
        /// </summary>
        public void Run(List<string> compulsoryBlockCodes, IsStopping isStopping, AllocationAlgorithmOption algorithmOption, AllocationDistributionOption distributionOption, bool doLogging,
            IEnumerable<StudentParticular> studentList, IEnumerable<string> subjectCodeList, bool fileLog, bool debugLog, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent)
        {
            ClearCache();
            if(studentList != null) {
                CreateCollection(studentList, subjectCodeList);
            }
            // Stored results are reloaded without adjustment, so pinned and earlier allocations
            // are in the model before the algorithm runs.
            LoadAllocationResultsByManualAssignment(false, false);
            // Classes with no block are removed before allocating. The assertion expects that no
            // stored result sits in such a class.
            foreach (AllocationAlgorithms.Subject s in SubjectCollection) {
                s.RemoveClasses(delegate(AllocationAlgorithms.Class c) {
                    if (c.Block == null) {
                        System.Diagnostics.Trace.Assert(c.Allocations.Count == 0);
                        return true;
                    }
                    return false;
                });
            }
            AllocationAlgorithms.AllocationAlgorithmsWorker algorithmsWorker = new AllocationAlgorithms.AllocationAlgorithmsWorker(AllocationMethod);
            algorithmsWorker.StudentCollection = StudentCollection;
            algorithmsWorker.SubjectCollection = SubjectCollection;
            algorithmsWorker.Logging = doLogging;
            // Each code is looked up in the cached block collection and added to its compulsory
            // set before the worker receives the collection.
            foreach(string compulsoryBlock in compulsoryBlockCodes)
            {
                BlockCollection.CompulsoryBlocks.Add(BlockCollection[compulsoryBlock]);
            }
            algorithmsWorker.BlockCollection = BlockCollection;

            // The system log is cleared on every run, so it holds only the current run's entries.
            _systemLogBLL.DeleteAllSystemLog();
            SystemLog systemLogEntry = new SystemLog();
            // Logging writes a start entry whose parameter names the algorithm and distribution
            // options, for example TwoPass with Evenly gives "Choice 2 + Evenly". Fields that do
            // not apply get -1 or empty strings.
            if (debugLog | fileLog) {
                systemLogEntry.StepName = "Start Subject Allocation";
                switch (algorithmOption) {
                    case AllocationAlgorithmOption.OnePass: systemLogEntry.Parameter = "Choice 1"; break;
                    case AllocationAlgorithmOption.TwoPass: systemLogEntry.Parameter = "Choice 2"; break;
                    case AllocationAlgorithmOption.AllocationOrder: systemLogEntry.Parameter = "Choice 3"; break;
                    case AllocationAlgorithmOption.ThreePass: systemLogEntry.Parameter = "Choice 4"; break;
                    default : systemLogEntry.Parameter = "No Choice"; break;
                }
                switch( distributionOption) {
                    case AllocationDistributionOption.ByResult: systemLogEntry.Parameter += " + Streamed"; break;
                    case AllocationDistributionOption.Evenly: systemLogEntry.Parameter += " + Evenly"; break;
                    default: systemLogEntry.Parameter += " + No distribution"; break;
                }
                systemLogEntry.LogTime = DateTime.Now;
                systemLogEntry.AllocationCycle = -1;
                systemLogEntry.StudentNumber = "";
                systemLogEntry.SubjectGroupCode = "";
                systemLogEntry.SubjectOption = -1;
                systemLogEntry.SubjectSeq = -1;
                systemLogEntry.Result = "";
                _systemLogBLL.InsertSystemLog(systemLogEntry);
            }

            // In debug mode progress is reported and the thread blocks until the pause event is
            // signalled, letting the caller step through the run.
            if (debugLog) {
                backWorker.ReportProgress(0);
                allocationPauseEvent.WaitOne();
            }
            // File logging starts a new log file named from the current time and falls back to the
            // database folder when no log path is set, then writes the newest system log entry to
            // it.
            if (fileLog) {
                FileLoggerBLL.LogFilename = @"SysLog" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".txt";
                FileLoggerBLL.LogStatus = true;
                if (FileLoggerBLL.LogFilePath == "" || FileLoggerBLL.LogFilePath == null) {
                    FileLoggerBLL.LogFilePath = DataBasePath();
                }
                FileLoggerBLL.ErrorRoutine(_systemLogBLL.GetLatestSystemLogToDisplay(", "));
            }
            
            // The true argument is the one difference from the simulation's call; the worker
            // changes the shared student and subject collections in place.
            algorithmsWorker.Run(isStopping, algorithmOption, distributionOption, backWorker, allocationPauseEvent, true, _systemLogBLL, debugLog, fileLog);
            List<StudentAllocationResult> listStudentAllocationResult = new List<StudentAllocationResult>();
            // Results are collected in allocation order, one row per allocation, keeping each
            // allocation's subject sequence and pinned flag.
            foreach (AllocationAlgorithms.Student student in algorithmsWorker.StudentCollection.OrderByAllocationOrder)
            {
                foreach (AllocationAlgorithms.Allocation allocation in student.Allocations)
                {
                    StudentAllocationResult result = new StudentAllocationResult(student.Number, allocation.Class.Code, false, allocation.SubjectSeq, allocation.isPinned);
                    listStudentAllocationResult.Add(result);
                }
            }
            // Stored results are deleted and replaced as a whole, so any stored allocation missing
            // from the model after the run is lost.
            _studentAllocationResultBLL.DeleteAll(false, false);
            _studentAllocationResultBLL.Allocate(listStudentAllocationResult);
            // The same log entry object is reused for the end entry, so every field is set again
            // before inserting.
            if (debugLog | fileLog) {
                systemLogEntry.StepName = "Subject Allocation Ends";
                systemLogEntry.Parameter = "";
                systemLogEntry.LogTime = DateTime.Now;
                systemLogEntry.AllocationCycle = -1;
                systemLogEntry.StudentNumber = "";
                systemLogEntry.SubjectGroupCode = "";
                systemLogEntry.SubjectOption = -1;
                systemLogEntry.SubjectSeq = -1;
                systemLogEntry.Result = "";
                _systemLogBLL.InsertSystemLog(systemLogEntry);
            }

            if (debugLog) {
                backWorker.ReportProgress(0);
                allocationPauseEvent.WaitOne();
            }
            if (fileLog) {
                FileLoggerBLL.LogStatus = true;
                FileLoggerBLL.ErrorRoutine(_systemLogBLL.GetLatestSystemLogToDisplay(", "));
            }
        }
        /// <summary>
        /// Runs the algorithm with classes placed into blocks by group2Block instead of stored
        /// block codes. No stored results are loaded, so the run starts with whatever allocations
        /// the new model has, and every offered subject is on the allocation list.
        /// </summary>
        public void RunSimulation(List<string> compulsoryBlockCodes, IsStopping isStopping, AllocationAlgorithmOption algorithmOption, AllocationDistributionOption distributionOption, bool doLogging,
           IEnumerable<StudentParticular> studentList, IDictionary<string,string> group2Block, bool fileLog, bool debugLog, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent)
        {
            ClearCache();
            if (studentList != null) {
                CreateCollection(studentList, new List<string>());
            }

            // All classes are dropped and rebuilt from the subject groups. A group listed in
            // group2Block goes into the mapped block; any other group gets a class without a
            // block.
            foreach (AllocationAlgorithms.Subject subject in SubjectCollection) {
                subject.RemoveClasses(c => true);
            }
            foreach (SubjectGroup subjectGroup in _subjectGroupBLL.SortedList.Values)
            {
                AllocationAlgorithms.Subject subject = SubjectCollection[subjectGroup.ElectiveSubjectCode];
                if (subject == null) {
                    continue;
                }
                AllocationAlgorithms.Class c;
                if (group2Block.ContainsKey(subjectGroup.SubjectGroupCode))
                {
                    string blockCode = group2Block[subjectGroup.SubjectGroupCode];
                    AllocationAlgorithms.Block block = BlockCollection[blockCode];
                    c = new AllocationAlgorithms.Class(subjectGroup.SubjectGroupCode, (int) subjectGroup.ClassCapacity, block, subject);
                    block.AddClass(c);
                }
                else
                {
                    c = new AllocationAlgorithms.Class(subjectGroup.SubjectGroupCode, (int) subjectGroup.ClassCapacity, subject);
                }
                subject.AddClass(c);
            }
            // Classes without a block are then removed, so only groups listed in group2Block take
            // part in the simulation.
            foreach( AllocationAlgorithms.Subject s in SubjectCollection) {
                s.RemoveClasses(delegate(AllocationAlgorithms.Class c) {
                    if( c.Block == null ) {
                        System.Diagnostics.Trace.Assert(c.Allocations.Count == 0);
                        return true;
                    }
                    return false;
                });
            }
            AllocationAlgorithms.AllocationAlgorithmsWorker algorithmsWorker = new AllocationAlgorithms.AllocationAlgorithmsWorker(AllocationMethod);
            algorithmsWorker.StudentCollection = StudentCollection;
            algorithmsWorker.SubjectCollection = SubjectCollection;
            algorithmsWorker.Logging = doLogging;
            foreach (string compulsoryBlock in compulsoryBlockCodes)
            {
                BlockCollection.CompulsoryBlocks.Add(BlockCollection[compulsoryBlock]);
            }
            algorithmsWorker.BlockCollection = BlockCollection;

            _systemLogBLL.DeleteAllSystemLog();
            SystemLog systemLogEntry = new SystemLog();
            if (debugLog | fileLog) {
                systemLogEntry.StepName = "Start Subject Allocation Simulation";
                switch (algorithmOption) {
                    case AllocationAlgorithmOption.OnePass: systemLogEntry.Parameter = "Choice 1"; break;
                    case AllocationAlgorithmOption.TwoPass: systemLogEntry.Parameter = "Choice 2"; break;
                    case AllocationAlgorithmOption.AllocationOrder: systemLogEntry.Parameter = "Choice 3"; break;
                    case AllocationAlgorithmOption.ThreePass: systemLogEntry.Parameter = "Choice 4"; break;
                    default: systemLogEntry.Parameter = "No Choice"; break;
                }
                switch (distributionOption) {
                    case AllocationDistributionOption.ByResult: systemLogEntry.Parameter += " + Streamed"; break;
                    case AllocationDistributionOption.Evenly: systemLogEntry.Parameter += " + Evenly"; break;
                    default: systemLogEntry.Parameter += " + No distribution"; break;
                }
                systemLogEntry.LogTime = DateTime.Now;
                systemLogEntry.AllocationCycle = -1;
                systemLogEntry.StudentNumber = "";
                systemLogEntry.SubjectGroupCode = "";
                systemLogEntry.SubjectOption = -1;
                systemLogEntry.SubjectSeq = -1;
                systemLogEntry.Result = "";
                _systemLogBLL.InsertSystemLog(systemLogEntry);
            }
            if (debugLog) {
                backWorker.ReportProgress(0);
                allocationPauseEvent.WaitOne();
            }
            if (fileLog) {
                FileLoggerBLL.LogFilename = @"SysLog" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".txt";
                FileLoggerBLL.LogStatus = true;
                if (FileLoggerBLL.LogFilePath == "" || FileLoggerBLL.LogFilePath == null) {
                    FileLoggerBLL.LogFilePath = DataBasePath();
                }
                FileLoggerBLL.ErrorRoutine(_systemLogBLL.GetLatestSystemLogToDisplay(", "));
            }
            // Unlike Run, false is passed as the sixth argument; the output is still saved over
            // the stored results below.
            algorithmsWorker.Run(isStopping, algorithmOption, distributionOption, backWorker, allocationPauseEvent, false, _systemLogBLL, debugLog, fileLog);
            List<StudentAllocationResult> listStudentAllocationResult = new List<StudentAllocationResult>();
            foreach( AllocationAlgorithms.Student student in algorithmsWorker.StudentCollection.OrderByAllocationOrder)
            {
                foreach( AllocationAlgorithms.Allocation allocation in student.Allocations)
                {
                    StudentAllocationResult result = new StudentAllocationResult(student.Number, allocation.Class.Code, false, allocation.SubjectSeq, allocation.isPinned);
                    listStudentAllocationResult.Add(result);
                }
            }
            _studentAllocationResultBLL.DeleteAll(false, false);
            _studentAllocationResultBLL.Allocate(listStudentAllocationResult);
            if (debugLog | fileLog) {
                systemLogEntry.StepName = "Subject Allocation Simulation Ends";
                systemLogEntry.Parameter = "";
                systemLogEntry.LogTime = DateTime.Now;
                systemLogEntry.AllocationCycle = -1;
                systemLogEntry.StudentNumber = "";
                systemLogEntry.SubjectGroupCode = "";
                systemLogEntry.SubjectOption = -1;
                systemLogEntry.SubjectSeq = -1;
                systemLogEntry.Result = "";
                _systemLogBLL.InsertSystemLog(systemLogEntry);
            }

            if (debugLog) {
                backWorker.ReportProgress(0);
                allocationPauseEvent.WaitOne();
            }
            if (fileLog) {
                FileLoggerBLL.LogStatus = true;
                FileLoggerBLL.ErrorRoutine(_systemLogBLL.GetLatestSystemLogToDisplay(", "));
            }
        }
        /// <summary>
        /// Improves stored results by full backtracking. It builds the complete model with all
        /// subjects, loads stored results with adjustment, and flags every student for allocation.
        /// </summary>
        public void RunBacktrackingAlgorithm(List<string> compulsoryBlockCodes, IsStopping isStopping, bool doLogging, bool fileLog, bool debugLog, BackgroundWorker backWorker)
        {
            ClearCache();
            CreateCollection(new List<StudentParticular>(), new List<string>());

            LoadAllocationResultsByManualAssignmentAdjusted();
            AllocationAlgorithms.AllocationAlgorithmsWorker algorithmsWorker = new AllocationAlgorithms.AllocationAlgorithmsWorker(AllocationMethod);
            algorithmsWorker.StudentCollection = StudentCollection;
            algorithmsWorker.SubjectCollection = SubjectCollection;
            algorithmsWorker.Logging = doLogging;
            foreach (string compulsoryBlock in compulsoryBlockCodes)
            {
                BlockCollection.CompulsoryBlocks.Add(BlockCollection[compulsoryBlock]);
            }
            algorithmsWorker.BlockCollection = BlockCollection;
            // Every student is flagged, so backtracking may reconsider all of them, not just a
            // subset.
            foreach (AllocationAlgorithms.Student student in algorithmsWorker.StudentCollection.OrderByAllocationOrder)
            {
                student.OnAllocationList = true;
            }
            // The overall rating is taken before and after backtracking so the stored status can
            // tell whether the result improved.
            decimal oldRating = GetOverallRating();
            algorithmsWorker.RunFullBacktracking(isStopping, backWorker, null, _systemLogBLL, debugLog, fileLog);
            decimal newRating = GetOverallRating();
            List<StudentAllocationResult> listStudentAllocationResult = new List<StudentAllocationResult>();
            foreach (AllocationAlgorithms.Student student in algorithmsWorker.StudentCollection.OrderByAllocationOrder)
            {
                foreach (AllocationAlgorithms.Allocation allocation in student.Allocations)
                {
                    StudentAllocationResult result = new StudentAllocationResult(student.Number, allocation.Class.Code, false, allocation.SubjectSeq, allocation.isPinned);
                    listStudentAllocationResult.Add(result);
                }
            }
            // The backtracked allocations replace all stored results, whether or not the rating
            // improved.
            _studentAllocationResultBLL.DeleteAll(false, false);
            _studentAllocationResultBLL.Allocate(listStudentAllocationResult);
            ApplicationSetting btSetting = _applicationSettingBLL.BacktrackingStatusSetting;
            // The status is Complete only when the rating strictly increased. An equal rating
            // stores CompleteNoImprovement.
            if (newRating > oldRating) btSetting.Value = ((int)BacktrackingStatus.Complete).ToString(); else btSetting.Value = ((int)BacktrackingStatus.CompleteNoImprovement).ToString();
            _applicationSettingBLL.Update(btSetting);
        }
    }
}
