/*
 * Keeps the stored student-to-subject-group allocation rows and the allocation settings that go
 * with them. Read methods query the data access layer and turn DataTable rows into strings,
 * tuples, count dictionaries or StudentAllocationResult objects. Write methods pass a database and
 * transaction to a delegate through TransactionalAccessTemplateMethod, while Import opens its own
 * transaction and rolls back on any exception. CanAllocate, HasVacancy and Import check block,
 * elective-subject, unit-count and class-capacity rules before rows are written. The algorithm
 * entry points build an AllocationAlgorithmRunner wired with this class's helper instances, then
 * reload results into a fresh runner to store the satisfaction rate and rating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using NORDENIX.DAL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using static NORDENIX.BLL.BaseBLL;

namespace NORDENIX.BLL.SubjectAllocation;

public class StudentAllocationResultBLL : BaseBLL
{
    /// <summary>
    /// Every database call in this class goes through this data access object, including
    /// GetDataBase, so it must exist before any other member is used.
    /// </summary>
    private StudentAllocationResultDAL _studentAllocationResultDAL;
    private StudentInformation.StudentParticularBLL _studentParticularBLL;
    private StudentOptions.StudentSelectedOptionBLL _selectedOptionBLL;
    private StudentOptions.StudentSelectedCombineOptionBLL _selectedCombineOptionBLL;
    private Preparation.OfferOptionBLL _offerOptionBLL;
    private Preparation.CombineOptionBLL _combineOptionBLL;
    private Preparation.CombineOptionTreeBLL _combineOptionTreeBLL;
    private Preparation.ElectiveSubjectBLL _subjectBLL;
    private Preparation.CombineElectiveSubjectTreeBLL _combineElectiveSubjectTreeBLL;
    private Main.SubjectGroupBLL _subjectGroupBLL;
    private Main.BlockBLL _blockBLL;
    /// <summary>
    /// Conflict lookup between elective subjects, used by CanAllocate; Import builds its own
    /// separate instance.
    /// </summary>
    private Preparation.CombineElectiveSubjectTreeCollection _combineElectiveSubjectTrees;
    private Main.ApplicationSettingBLL _applicationSettingBLL;
    private StudentAllocationOrderBLL _studentAllocationOrderBLL;
    private Common.SystemLogBLL _systemLogBLL;
    private Common.FileLoggerBLL _fileLoggerBLL;

    /// <summary>
    /// The data access object is created before LoadBLL so that GetDataBase works as soon as
    /// construction finishes.
    /// </summary>
    public StudentAllocationResultBLL()
    {
        _studentAllocationResultDAL = new StudentAllocationResultDAL();
        LoadBLL();
    }

    private void LoadBLL()
    {
        _studentParticularBLL = new StudentInformation.StudentParticularBLL();
        _selectedOptionBLL = new StudentOptions.StudentSelectedOptionBLL();
        _selectedCombineOptionBLL = new StudentOptions.StudentSelectedCombineOptionBLL();
        _offerOptionBLL = new Preparation.OfferOptionBLL();
        _combineOptionBLL = new Preparation.CombineOptionBLL();
        _combineOptionTreeBLL = new Preparation.CombineOptionTreeBLL();
        _subjectBLL = new Preparation.ElectiveSubjectBLL();
        _combineElectiveSubjectTreeBLL = new Preparation.CombineElectiveSubjectTreeBLL();
        _subjectGroupBLL = new Main.SubjectGroupBLL();
        _blockBLL = new Main.BlockBLL();
        _systemLogBLL = new Common.SystemLogBLL();
        _fileLoggerBLL = new Common.FileLoggerBLL();
        // Must come after _combineElectiveSubjectTreeBLL is assigned, because that instance is
        // handed to the collection; moving this line up would pass null.
        _combineElectiveSubjectTrees = new Preparation.CombineElectiveSubjectTreeCollection(_combineElectiveSubjectTreeBLL);
        _applicationSettingBLL = new Main.ApplicationSettingBLL();
        _studentAllocationOrderBLL = new StudentAllocationOrderBLL();
    }

    /// <summary>
    /// Used by every read method and by the transactional writes to obtain the database handle.
    /// </summary>
    protected override Microsoft.Practices.EnterpriseLibrary.Data.Database GetDataBase() => _studentAllocationResultDAL.CreateDB();

    /// <summary>
    /// Stores the enum as its integer text in the backtracking setting, so readers must parse the
    /// number back to BacktrackingStatus.
    /// </summary>
    public void SetBacktrackingStatus(BacktrackingStatus curStatus)
    {
        ApplicationSetting backtrackingStatusSetting = _applicationSettingBLL.BacktrackingStatusSetting;
        backtrackingStatusSetting.Value = ((int)curStatus).ToString();
        _applicationSettingBLL.Update(backtrackingStatusSetting);
    }

    /// <summary>
    /// Clears the algorithm option, distribution option, mandatory block code, satisfaction rate
    /// and rating settings; each setting is saved by its own Update call, not inside one
    /// transaction.
    /// </summary>
    public void ResetAllocationConfiguration()
    {
        var allocationConfig = new List<ApplicationSetting>()
            {
                _applicationSettingBLL.AlgorithmOptionApplicationSetting,
                _applicationSettingBLL.DistributionOptionApplicationSetting,
                _applicationSettingBLL.MandatoryBlockCodeApplicationSetting,
                _applicationSettingBLL.CurrentSatisfactionRate,
                _applicationSettingBLL.CurrentRating
            };
        // Values are assigned by list position, so positions 0 to 4 must keep the order of the
        // initializer above; reordering the list would write these values into the wrong settings.
        allocationConfig[0].Value = ((int)AllocationAlgorithmOption.None).ToString();
        allocationConfig[1].Value = ((int)AllocationDistributionOption.None).ToString();
        allocationConfig[2].Value = "";
        allocationConfig[3].Value = "";
        allocationConfig[4].Value = "";
        foreach (ApplicationSetting a in allocationConfig)
        {
            _applicationSettingBLL.Update(a);
        }
    }

    public bool IsAllocationOrderReady()
    {
        return _studentAllocationOrderBLL.IsStudentAllocationOrderReady(_studentParticularBLL);
    }

    /// <summary>
    /// The vacancy test is strict: with ClassCapacity 30, a group holding 29 rows returns true and
    /// one holding 30 returns false. The count is queried from the database each call, not taken
    /// from the cache.
    /// </summary>
    public bool HasVacancy(string studentNumber, string allocatingSubjectGroupCode)
    {
        SubjectGroup allocatingSubjectGroup = _subjectGroupBLL.SortedList[allocatingSubjectGroupCode];
        return GetStudentCountBySubjectGroupCode(allocatingSubjectGroupCode) < allocatingSubjectGroup.ClassCapacity;
    }

    /// <summary>
    /// Returns descriptions, not codes, of groups whose stored count is strictly above capacity;
    /// with capacity 30, a count of 31 is reported and 30 is not. Groups with no rows are missing
    /// from the count dictionary and are skipped.
    /// </summary>
    public List<string> AllocationExceedQuota()
    {
        Dictionary<string, int> allocationCount = GetStudentCountDictionaryInSubjectGroupCode();
        List<string> result = new List<string>();
        foreach (SubjectGroup subjectGroup in _subjectGroupBLL.SortedList.Values)
        {
            if (allocationCount.ContainsKey(subjectGroup.SubjectGroupCode))
            {
                if (allocationCount[subjectGroup.SubjectGroupCode] > subjectGroup.ClassCapacity)
                {
                    result.Add(subjectGroup.Description);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// The first pass finds an existing group in the same block as the target, which the new
    /// allocation would replace. The unit check then counts the target as an extra subject only
    /// when no such group exists. The second pass records same-subject or conflicting groups in
    /// other blocks through the out parameters. A true result may still come with those out values
    /// set, so callers must inspect them.
    /// </summary>
    public bool CanAllocate(string studentNumber,
        string allocatingSubjectGroupCode, bool throwException,
        out SubjectGroup allocatedSubjectGroup,
        out SubjectGroup allocatedSubjectDifferentMOI,
        out SubjectGroup allocatedSubjectDifferentGrp)
    {
        allocatedSubjectGroup = null;
        allocatedSubjectDifferentMOI = null;
        allocatedSubjectDifferentGrp = null;
        SubjectGroup allocatingSubjectGroup = _subjectGroupBLL.SortedList[allocatingSubjectGroupCode];
        // Copied into a list because GetSubjectGroupCodesByStudent is a lazy iterator that
        // re-queries the database on each enumeration, and the codes are read here twice plus once
        // more for Count.
        List<string> allocatedSubjectGroupCodes = new List<string>(GetSubjectGroupCodesByStudent(studentNumber));
        foreach (string subjectGroupCode in allocatedSubjectGroupCodes)
        {
            SubjectGroup subjectGroup = _subjectGroupBLL.SortedList[subjectGroupCode];
            if (subjectGroup.BlockCode == allocatingSubjectGroup.BlockCode)
            {
                // If several groups share the target block, the last one in the query order is
                // kept.
                allocatedSubjectGroup = subjectGroup;
            }
        }
        StudentParticular studentParticular = _studentParticularBLL.GetStudentParticularByStudentNumber(studentNumber);
        // Example: NumberOfUnit 3 with three groups held and none in the target block gives 3 + 1
        // > 3, so the call fails; if one of the three is in the target block, it gives 3 + 0,
        // which passes.
        if (allocatedSubjectGroupCodes.Count + (allocatedSubjectGroup == null ? 1 : 0) > studentParticular.NumberOfUnit)
        {
            if (throwException)
            {
                // Throwing is chosen by the caller through throwException; otherwise the same case
                // returns false with all out values still null.
                throw new NORDENIXExclamationException("Err0503");
            }
            return false;
        }
        else
        {
            // Same-block groups are skipped here, because they are already reported through
            // allocatedSubjectGroup.
            foreach (string subjectGroupCode in allocatedSubjectGroupCodes)
            {
                SubjectGroup subjectGroup = _subjectGroupBLL.SortedList[subjectGroupCode];
                if (subjectGroup.BlockCode == allocatingSubjectGroup.BlockCode)
                {
                    continue;
                }
                else if (subjectGroup.ElectiveSubjectCode == allocatingSubjectGroup.ElectiveSubjectCode)
                {
                    // The same elective subject held in another block is reported as a different
                    // group; the last such match wins.
                    allocatedSubjectDifferentGrp = subjectGroup;
                }
                else if (_combineElectiveSubjectTrees.IsConflicted(
                        subjectGroup.ElectiveSubjectCode, allocatingSubjectGroup.ElectiveSubjectCode))
                {
                    // Checked only when the elective subject differs, so a same-subject group is
                    // never reported as a conflict as well.
                    allocatedSubjectDifferentMOI = subjectGroup;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Removes the listed groups for the student, then inserts the target group with the manual
    /// flag set to true and the given pinned value, all through one delegate call.
    /// </summary>
    public bool Allocate(string studentNumber,
        string allocatingSubjectGroupCode,
        List<SubjectGroup> allocatedSubjectGroups,
        bool pinned
    )
    {
        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            bool isSuccess = true;
            // isSuccess is overwritten on each pass, so the insert below depends on the result of
            // the last Delete in the list; with an empty list the insert runs directly.
            foreach (SubjectGroup subjectGroup in allocatedSubjectGroups)
            {
                StudentAllocationResult allocatedSubjectGroupInWhichMOIisDiff = new StudentAllocationResult(studentNumber, subjectGroup.SubjectGroupCode, true, pinned);
                isSuccess = _studentAllocationResultDAL.Delete(allocatedSubjectGroupInWhichMOIisDiff,
                    database, dbTransaction);
            }
            if (isSuccess)
            {
                StudentAllocationResult newAllocation = new StudentAllocationResult(studentNumber, allocatingSubjectGroupCode, true, pinned);
                isSuccess = _studentAllocationResultDAL.Insert(newAllocation, database, dbTransaction);
            }
            return isSuccess;
        }
    );
    }

    /// <summary>
    /// Changes the fixed state of an existing row through UpdateFix rather than inserting a new
    /// row.
    /// </summary>
    public bool FixedAllocation(string studentNumber, string allocatedSubjectGroupCode, bool pinned)
    {
        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            StudentAllocationResult allocatedSubjectGroupInWhichMOIisDiff = new StudentAllocationResult(studentNumber, allocatedSubjectGroupCode, true, pinned);
            return _studentAllocationResultDAL.UpdateFix(allocatedSubjectGroupInWhichMOIisDiff, database, dbTransaction);
        }
    );
    }

    /// <summary>
    /// Each tuple is (student number, subject group code, pinned). Processing stops at the first
    /// UpdateFix that returns false, and false is returned; earlier updates were made with the same
    /// transaction.
    /// </summary>
    public bool FixedAllocations(List<(string, string, bool)> pinnedAllocations)

    {
        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            foreach ((string, string, bool) item in pinnedAllocations)

            {
                string studentNumber = item.Item1;
                string allocatedSubjectGroupCode = item.Item2;
                bool pinned = item.Item3;

                StudentAllocationResult allocatedSubjectGroupInWhichMOIisDiff = new StudentAllocationResult(studentNumber, allocatedSubjectGroupCode, true, pinned);
                if (!_studentAllocationResultDAL.UpdateFix(allocatedSubjectGroupInWhichMOIisDiff, database, dbTransaction))
                {
                    return false;
                }
            }

            return true;
        }
    );
    }

    /// <summary>
    /// Outer keys are student numbers and inner keys are subject group codes; each inner int goes
    /// to the StudentAllocationResult constructor as its fourth argument. Insert results are not
    /// checked, so the delegate always returns true unless an exception is thrown.
    /// </summary>
    public bool Allocate(Dictionary<string, Dictionary<string, int>> studentToSubjectGroupAllocation, bool manualAssign)
    {
        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            foreach (KeyValuePair<string, Dictionary<string, int>> studentToSubjectGroup in studentToSubjectGroupAllocation)
            {
                foreach (KeyValuePair<string, int> subjectGroup in studentToSubjectGroup.Value)
                {
                    StudentAllocationResult result = new StudentAllocationResult(studentToSubjectGroup.Key, subjectGroup.Key, manualAssign, subjectGroup.Value);
                    _studentAllocationResultDAL.Insert(result, database, dbTransaction);
                }
            }
            return true;
        }
    );
    }

    /// <summary>
    /// Inserts the given rows as they are; Insert results are not checked, so the delegate returns
    /// true unless an exception is thrown.
    /// </summary>
    public bool Allocate(List<StudentAllocationResult> allocations)
    {
        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            foreach (StudentAllocationResult allocation in allocations)
            {
                _studentAllocationResultDAL.Insert(allocation, database, dbTransaction);
            }
            return true;
        }
    );
    }

    public bool Withdraw(StudentParticular studentParticular, SubjectGroup allocatingSubjectGroup)
    {
        return Withdraw(studentParticular.StudentNumber, allocatingSubjectGroup.SubjectGroupCode);
    }

    /// <summary>
    /// Builds a row from the student number and subject group code only, and removes it through the
    /// transactional Delete.
    /// </summary>
    public bool Withdraw(string StudentNumber, string SubjectGroupCode)
    {
        return Delete(new StudentAllocationResult(StudentNumber, SubjectGroupCode));
    }

    /// <summary>
    /// Each call builds a new runner. It shares this instance's helper objects and reads
    /// AllocationMethod from the settings at creation time.
    /// </summary>
    public AllocationAlgorithmRunner GetAllocationAlgorithmRunner() => new AllocationAlgorithmRunner(this)
    {
        AllocationMethod = _applicationSettingBLL.GetAllocationMethod(),
        ApplicationSettingBLL = _applicationSettingBLL,
        CombineElectiveSubjectTreeBLL = _combineElectiveSubjectTreeBLL,
        CombineOptionBLL = _combineOptionBLL,
        CombineOptionTreeBLL = _combineOptionTreeBLL,
        ElectiveSubjectBLL = _subjectBLL,
        OfferOptionBLL = _offerOptionBLL,
        StudentParticularBLL = _studentParticularBLL,
        StudentSelectedCombineOptionBLL = _selectedCombineOptionBLL,
        StudentSelectedOptionBLL = _selectedOptionBLL,
        StudentAllocationOrderBLL = _studentAllocationOrderBLL,
        SubjectGroupBLL = _subjectGroupBLL,
        BlockBLL = _blockBLL,
        systemLogBLL = _systemLogBLL,
        fileLoggerBLL = _fileLoggerBLL
    };

    /// <summary>
    /// The status is NotReady while the algorithm runs and becomes Ready only after the results and
    /// rates are stored. If Run throws, the status stays NotReady.
    /// </summary>
    public void RunAllocationAlgorithm(List<string> compulsoryBlockCodes,
        IsStopping isStopping, AllocationAlgorithmOption algorithmOption,
        AllocationDistributionOption distributionOption,
        bool doLogging, IEnumerable<StudentParticular> studentList,
        IEnumerable<string> subjectCodeList,
        bool fileLog, bool debugLog,
        BackgroundWorker backWorker, System.Threading.AutoResetEvent allocationPauseEvent)
    {
        SetBacktrackingStatus(BacktrackingStatus.NotReady);
        AllocationAlgorithmRunner runner = GetAllocationAlgorithmRunner();
        runner.Run(compulsoryBlockCodes, isStopping, algorithmOption, distributionOption,
            doLogging, studentList, subjectCodeList, fileLog, debugLog,
            backWorker, allocationPauseEvent);
        // A second runner is built so that the stored results are loaded into one that was not
        // used by the run, and the rate and rating come from those loaded results.
        runner = GetAllocationAlgorithmRunner();
        runner.LoadAllocationResults(false);
        _applicationSettingBLL.UpdateSatisfactionRate(
            runner.GetOverallSatisfactionRate(),
            runner.GetOverallRating()
        );
        SetBacktrackingStatus(BacktrackingStatus.Ready);
    }

    /// <summary>
    /// Unlike RunAllocationAlgorithm, this method leaves the backtracking status setting untouched
    /// and only refreshes the stored satisfaction rate and rating afterwards.
    /// </summary>
    public void RunBacktrackingAlgorithm(List<string> compulsoryBlockCodes, IsStopping isStopping,
        bool doLogging, bool fileLog, bool debugLog,
        BackgroundWorker backWorker)
    {
        AllocationAlgorithmRunner runner = GetAllocationAlgorithmRunner();

        runner.RunBacktrackingAlgorithm(compulsoryBlockCodes, isStopping, doLogging, fileLog, debugLog, backWorker);
        runner = GetAllocationAlgorithmRunner();
        runner.LoadAllocationResults(false);
        _applicationSettingBLL.UpdateSatisfactionRate(
            runner.GetOverallSatisfactionRate(),
            runner.GetOverallRating()
        );
    }

    /// <summary>
    /// The maps go student → (subject group → pinned) and subject group → (student → pinned). Null
    /// means not built yet, and the next read through the properties builds them.
    /// </summary>
    private Dictionary<string, Dictionary<string, bool>> _cacheStudentToSubjectGroups;
    private Dictionary<string, Dictionary<string, bool>> _cacheSubjectGroupToStudents;
    /// <summary>
    /// Has the same effect as RefreshCache.
    /// </summary>
    private void RemoveCache()
    {
        _cacheStudentToSubjectGroups = null;
        _cacheSubjectGroupToStudents = null;
    }
    /// <summary>
    /// Builds the cache on first access; a built cache is never refreshed here.
    /// </summary>
    private Dictionary<string, Dictionary<string, bool>> StudentToSubjectGroups
    {
        get
        {
            if (_cacheStudentToSubjectGroups == null)
            {
                CreateCache();
            }
            return _cacheStudentToSubjectGroups;
        }
    }

    private Dictionary<string, Dictionary<string, bool>> SubjectGroupToStudents
    {
        get
        {
            if (_cacheSubjectGroupToStudents == null)
            {
                CreateCache();
            }
            return _cacheSubjectGroupToStudents;
        }
    }

    /// <summary>
    /// Clears both maps. None of the write methods in this class clears the cache, so callers must
    /// invoke this after writing, or cached lookups keep returning the old rows.
    /// </summary>
    public void RefreshCache()
    {
        _cacheStudentToSubjectGroups = null;
        _cacheSubjectGroupToStudents = null;
    }

    /// <summary>
    /// Both maps are rebuilt together from one database read whenever either is null, so they
    /// always describe the same rows. A repeated student and subject group pair in the data would
    /// make Add throw.
    /// </summary>
    private void CreateCache()
    {
        if (_cacheStudentToSubjectGroups == null || _cacheSubjectGroupToStudents == null)
        {
            _cacheStudentToSubjectGroups = new Dictionary<string, Dictionary<string, bool>>();
            _cacheSubjectGroupToStudents = new Dictionary<string, Dictionary<string, bool>>();
            foreach (StudentAllocationResult result in GetStudentAllocationResults())
            {
                if (!_cacheStudentToSubjectGroups.ContainsKey(result.StudentNumber))
                {
                    _cacheStudentToSubjectGroups.Add(result.StudentNumber, new Dictionary<string, bool>());
                }
                if (!_cacheSubjectGroupToStudents.ContainsKey(result.SubjectGroupCode))
                {
                    _cacheSubjectGroupToStudents.Add(result.SubjectGroupCode, new Dictionary<string, bool>());
                }
                _cacheStudentToSubjectGroups[result.StudentNumber].Add(result.SubjectGroupCode, result.Pinned);
                _cacheSubjectGroupToStudents[result.SubjectGroupCode].Add(result.StudentNumber, result.Pinned);
            }
        }
    }

    /// <summary>
    /// Returns a copied list of (subject group code, pinned) pairs, so callers can enumerate it
    /// while the cache is cleared; an unknown student gives an empty list.
    /// </summary>
    public IEnumerable<KeyValuePair<string, bool>> GetSubjectGroups(string studentNumber)
    {
        if (StudentToSubjectGroups.ContainsKey(studentNumber))
        {
            return StudentToSubjectGroups[studentNumber].ToList();
        }
        return new List<KeyValuePair<string, bool>>();
    }

    /// <summary>
    /// Answers from the cache, so it reflects the database only as of the last cache build.
    /// </summary>
    public bool IsAllocated(string studentNumber, string subjectGroup)
    {
        return StudentToSubjectGroups.ContainsKey(studentNumber) && StudentToSubjectGroups[studentNumber].ContainsKey(subjectGroup);
    }

    /// <summary>
    /// Returns the cached dictionary's live Keys collection when the group exists, otherwise an
    /// empty list.
    /// </summary>
    public IEnumerable<string> GetStudents(string subjectGroup)
    {
        if (SubjectGroupToStudents.ContainsKey(subjectGroup))
        {
            return SubjectGroupToStudents[subjectGroup].Keys;
        }
        return new List<string>();
    }

    public DataTable GetSubjectCountGroupByStudent() => _studentAllocationResultDAL.GetSubjectCountGroupByStudent(GetDataBase());

    public DataTable GetStudentCountGroupBySubject() => _studentAllocationResultDAL.GetStudentCountGroupBySubject(GetDataBase());

    /// <summary>
    /// Iterator method: the query runs when enumeration starts, not when this method is called, and
    /// again on each new enumeration. A null table yields nothing.
    /// </summary>
    public IEnumerable<string> GetStudentNumbersBySubjectGroupCode(string subjectGroupCode)
    {
        DataTable dataTable = _studentAllocationResultDAL.GetStudentNumbersBySubjectGroupCode(subjectGroupCode, GetDataBase());
        if (dataTable == null)
        {
            yield break;
        }

        foreach (DataRow row in dataTable.Rows)
        {
            yield return row["Student_Number"] as string;
        }
    }

    public IEnumerable<string> GetStudentNumbersByElectiveSubjectCode(string electiveSubjectCode)
    {
        DataTable dataTable = _studentAllocationResultDAL.GetStudentNumbersByElectiveSubjectCode(electiveSubjectCode, GetDataBase());
        if (dataTable == null)
        {
            yield break;
        }

        foreach (DataRow row in dataTable.Rows)
        {
            yield return row["Student_Number"] as string;
        }
    }

    public IEnumerable<string> GetSubjectGroupCodesByStudent(string studentNumber)
    {
        DataTable dataTable = _studentAllocationResultDAL.GetSubjectGroupCodesByStudent(studentNumber, GetDataBase());
        if (dataTable == null)
        {
            yield break;
        }

        foreach (DataRow row in dataTable.Rows)
        {
            yield return row["Subject_Group_Code"] as string;
        }
    }

    /// <summary>
    /// Same query as GetSubjectGroupCodesByStudent, but each code is paired with its Fixed column
    /// converted through Convert.ToBoolean.
    /// </summary>
    public IEnumerable<(string, bool)> GetSubjectGroupCodesByStudentWithFixed(string studentNumber)
    {
        DataTable dataTable = _studentAllocationResultDAL.GetSubjectGroupCodesByStudent(studentNumber, GetDataBase());
        if (dataTable == null)
        {
            yield break;
        }

        foreach (DataRow row in dataTable.Rows)
        {
            yield return (row["Subject_Group_Code"] as string, Convert.ToBoolean(row["Fixed"]));
        }
    }

    /// <summary>
    /// Counts come straight from the database on each call, unaffected by the cache.
    /// </summary>
    public int GetStudentCountBySubjectGroupCode(string subjectGroupCode) => _studentAllocationResultDAL.GetStudentCountBySubjectGroupCode(subjectGroupCode, GetDataBase());

    public int GetSubjectCountByStudentNumber(string studentNumber) => _studentAllocationResultDAL.GetSubjectCountByStudentNumber(studentNumber, GetDataBase());

    public DataTable GetAllocationResultsForTimetableReport(string fromClass, string toClass, string fromStudent, string toStudent) => _studentAllocationResultDAL.GetAllocationResultsForTimetableReport(fromClass, toClass, fromStudent, toStudent, GetDataBase());

    /// <summary>
    /// Lazy like the other iterators; each enumeration re-runs the query and builds one
    /// StudentAllocationResult per row.
    /// </summary>
    public IEnumerable<StudentAllocationResult> GetStudentAllocationResults()
    {
        DataTable dataTable = _studentAllocationResultDAL.GetStudentAllocationResults(GetDataBase());
        if (dataTable == null)
        {
            yield break;
        }

        foreach (DataRow row in dataTable.Rows)
        {
            yield return new StudentAllocationResult(row);
        }
    }

    public IEnumerable<StudentAllocationResult> GetStudentAllocationResultsByManualAssignment(bool ManualAssignment)
    {
        DataTable dataTable = _studentAllocationResultDAL.GetStudentAllocationResultsByManualAssignment(ManualAssignment, GetDataBase());
        if (dataTable == null)
        {
            yield break;
        }

        foreach (DataRow row in dataTable.Rows)
        {
            yield return new StudentAllocationResult(row);
        }
    }

    public DataTable GetStudentAllocationWithBlock() => _studentAllocationResultDAL.GetStudentAllocationWithBlock(GetDataBase());

    /// <summary>
    /// Maps student number to subject count from the grouped query; a repeated student number in
    /// that result would make Add throw.
    /// </summary>
    public Dictionary<string, int> GetSubjectCountDictionaryInStudentNumber()
    {
        Dictionary<string, int> result = new Dictionary<string, int>();
        foreach (DataRow row in GetSubjectCountGroupByStudent().Rows)
        {
            string studentNumber = row["Student_Number"] as string;
            int subjectCount = Convert.ToInt32(row["Subject_Count"]);
            result.Add(studentNumber, subjectCount);
        }
        return result;
    }

    /// <summary>
    /// Maps subject group code to student count; groups with no allocation rows do not appear as
    /// keys.
    /// </summary>
    public Dictionary<string, int> GetStudentCountDictionaryInSubjectGroupCode()
    {
        Dictionary<string, int> result = new Dictionary<string, int>();
        foreach (DataRow row in GetStudentCountGroupBySubject().Rows)
        {
            string subjectGroupCode = row["Subject_Group_Code"] as string;
            int studentCount = Convert.ToInt32(row["Student_Count"]);
            result.Add(subjectGroupCode, studentCount);
        }
        return result;
    }

    /// <summary>
    /// Loads only results selected by manual assignment into a fresh runner before asking it for
    /// the refined order.
    /// </summary>
    public Dictionary<string, Dictionary<string, int>> GetStudentRefinedOrder()
    {
        AllocationAlgorithmRunner runner = GetAllocationAlgorithmRunner();
        runner.LoadAllocationResultsByManualAssignment(true, false);
        return runner.GetStudentRefinedOrder();
    }

    /// <summary>
    /// Single-row insert in its own transactional call; the overload below reuses a caller's
    /// transaction instead, as Import does.
    /// </summary>
    public bool Insert(StudentAllocationResult studentAllocationResult)
    {
        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            return _studentAllocationResultDAL.Insert(studentAllocationResult, database, dbTransaction);
        }
    );
    }

    public bool Insert(StudentAllocationResult studentAllocationResult,
        Microsoft.Practices.EnterpriseLibrary.Data.Database database,
        System.Data.Common.DbTransaction dbTransaction) => _studentAllocationResultDAL.Insert(studentAllocationResult, database, dbTransaction);

    public bool Delete(StudentAllocationResult studentAllocationResult)
    {
        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            return _studentAllocationResultDAL.Delete(studentAllocationResult, database, dbTransaction);
        }
    );
    }

    /// <summary>
    /// Settings are reset before the delete and outside its transaction, so they stay reset even if
    /// the delete fails. keepFixed keeps pinned rows; by default every row is removed.
    /// </summary>
    public bool DeleteAll(bool resetConfig = true, bool keepFixed = false)
    {
        if (resetConfig)
        {
            SetBacktrackingStatus(BacktrackingStatus.NotReady);
            ResetAllocationConfiguration();
        }

        return TransactionalAccessTemplateMethod(delegate (
            Microsoft.Practices.EnterpriseLibrary.Data.Database database,
            System.Data.Common.DbTransaction dbTransaction)
        {
            if (keepFixed)
            {
                return _studentAllocationResultDAL.DeleteAllExceptFixed(database, dbTransaction);
            }
            else
            {
                return _studentAllocationResultDAL.DeleteAll(database, dbTransaction);
            }
        }
    );
    }

    /// <summary>
    /// Uses the caller's transaction and leaves the settings alone; Import relies on this to clear
    /// rows inside its own transaction.
    /// </summary>
    public bool DeleteAll(Microsoft.Practices.EnterpriseLibrary.Data.Database database,
        System.Data.Common.DbTransaction dbTransaction) => _studentAllocationResultDAL.DeleteAll(database, dbTransaction);

    /// <summary>
    /// Checks the whole table in memory first, and any rule break throws before the database is
    /// touched. It then replaces every stored result, pinned rows included, inside one transaction,
    /// reporting progress through the callback.
    /// </summary>
    public void Import(DataTable dataTable, Action<double> reportProgressPcnt)
    {
        string studentNum = "Student No.";
        string subjectCode = "Subject Group Code";
        string fixedStr = "Fixed";
        // All three headers must match exactly; extra columns are ignored.
        string[] colToCheck = { studentNum, subjectCode, fixedStr };
        List<string> actCols = new List<string>();
        foreach (DataColumn col in dataTable.Columns)
        {
            actCols.Add(col.ColumnName);
        }
        foreach (string col in colToCheck)
        {
            if (!actCols.Contains(col))
            {
                throw new Exception("Column: " + col + " is not found.");
            }
        }
        Preparation.CombineElectiveSubjectTreeCollection combineElectiveSubjectTrees =
                new Preparation.CombineElectiveSubjectTreeCollection(_combineElectiveSubjectTreeBLL);
        Dictionary<string, Dictionary<string, SubjectGroup>> studentToAllocations = new Dictionary<string, Dictionary<string, SubjectGroup>>();
        // Each group starts at its ClassCapacity and counts down per imported row, so a negative
        // value means the file overfills that group.
        Dictionary<string, int> studentCntBySubjectGroup = new Dictionary<string, int>();
        HashSet<(string, SubjectGroup)> pinnedAllocation = new HashSet<(string, SubjectGroup)>();
        foreach (SubjectGroup row in _subjectGroupBLL.SortedList.Values)
        {
            studentCntBySubjectGroup[row.SubjectGroupCode] = (int)(row.ClassCapacity);
        }
        foreach (DataRow dataRow in dataTable.Rows)
        {
            // ToString on DBNull gives an empty string, so the trimmed length check also covers
            // blank cells; rows without a student number are skipped.
            string stuNum = dataRow[studentNum].ToString().Trim();
            if (dataRow[studentNum] == DBNull.Value || stuNum.Length == 0)
            {
                continue;
            }
            if (!_studentParticularBLL.SortedList.ContainsKey(stuNum))
            {
                throw new Exception("Student: " + stuNum + " not found.");
            }
            // A student entry is created before the subject check, so a listed student whose
            // subject cell is blank still gets an empty entry.
            if (!studentToAllocations.ContainsKey(stuNum))
            {
                studentToAllocations[stuNum] = new Dictionary<string, SubjectGroup>();
            }
            string subjCode = dataRow[subjectCode].ToString().Trim();
            if (dataRow[subjectCode] == DBNull.Value || subjCode.Length == 0)
            {
                continue;
            }

            if (!_subjectGroupBLL.SortedList.ContainsKey(subjCode))
            {
                throw new Exception("Subject: " + subjCode + " is not found for student: " + stuNum);
            }
            SubjectGroup subjGrp = _subjectGroupBLL.SortedList[subjCode];
            // Only an exact, case-sensitive "Y" pins the row; any other value imports it unpinned.
            if (dataRow[fixedStr].ToString() == "Y")
            {
                pinnedAllocation.Add((stuNum, subjGrp));
            }

            // Compares the new group with the groups already taken for this student from earlier
            // rows. A repeated group for the same student shares its own block, so it throws here
            // before the Add below could meet a duplicate key.
            foreach (SubjectGroup s in studentToAllocations[stuNum].Values)
            {
                if (combineElectiveSubjectTrees.IsConflicted(s.ElectiveSubjectCode, subjGrp.ElectiveSubjectCode))
                {
                    throw new Exception("Subject: " + subjCode + " conflict with other allocated subjects for student: " + stuNum);
                }
                if (s.BlockCode == subjGrp.BlockCode)
                {
                    throw new Exception("Subject: " + subjCode + " conflicted with other allocated block for student: " + stuNum);
                }
            }
            studentToAllocations[stuNum].Add(subjGrp.SubjectGroupCode, subjGrp);
            // Example: with NumberOfUnit 2, a third valid row for that student gives a count of 3,
            // which is greater than 2, so the import stops.
            if (studentToAllocations[stuNum].Count > _studentParticularBLL.SortedList[stuNum].NumberOfUnit)
            {
                throw new Exception("Allocation failed because the number of subjects allocated exceeded for student: " + stuNum);
            }
            // Example: with capacity 30, the 31st row for the group takes the counter to -1 and
            // throws.
            studentCntBySubjectGroup[subjCode] -= 1;
            if (studentCntBySubjectGroup[subjCode] < 0)
            {
                throw new Exception("Class capacity reach limit for subject group: " + subjCode);
            }
        }
        // The status is reset before the transaction, so it stays at NotReady even if the import later
        // rolls back.
        SetBacktrackingStatus(BacktrackingStatus.NotReady);
        // Held as a double so the progress division below is not integer division.
        double count = 0;
        foreach (string stuNum in studentToAllocations.Keys)
        {
            count += studentToAllocations[stuNum].Values.Count();
        }
        Microsoft.Practices.EnterpriseLibrary.Data.Database database = GetDataBase();
        using (System.Data.Common.DbConnection connection = database.CreateConnection())
        {
            connection.Open();
            using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
            {
                try
                {
                    // Removes every existing row, pinned ones included, in the same transaction as
                    // the inserts, so a rollback restores them.
                    DeleteAll(database, transaction);
                    int idx = 1;
                    foreach (string stuNum in studentToAllocations.Keys)
                    {
                        foreach (SubjectGroup subjGrp in studentToAllocations[stuNum].Values)
                        {
                            StudentAllocationResult s = new StudentAllocationResult(stuNum, subjGrp.SubjectGroupCode, true,
                                pinnedAllocation.Contains((stuNum, subjGrp)));
                            Insert(s, database, transaction);
                            // Example: with 200 rows in total, the 50th insert reports 25. The
                            // value is capped at 99 until the commit succeeds; with no rows the
                            // loop body never runs, so there is no division by zero.
                            reportProgressPcnt(Math.Min(99, idx * 100 / count));
                            ++idx;
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception)
                {
                    // Any failed insert or commit undoes the delete as well, and the exception is
                    // rethrown to the caller.
                    transaction.Rollback();
                    throw;
                }
            }
        }
        // Reported only after a successful commit.
        reportProgressPcnt(100);
    }

    /// <summary>
    /// True only when every known student has exactly NumberOfUnit stored rows; with no students it
    /// returns false. Example: three students needing 4 units each, one of whom has 3 rows, gives
    /// false.
    /// </summary>
    public bool IsSubjecAllocationReady()
    {
        if (_studentParticularBLL.SortedList.Values.Count == 0)
        {
            return false;
        }
        Dictionary<string, int> numberOfUnit = new Dictionary<string, int>();
        foreach (StudentParticular s in _studentParticularBLL.SortedList.Values)
        {
            numberOfUnit.Add(s.StudentNumber, 0);
        }
        foreach (StudentAllocationResult subject in GetStudentAllocationResults())
        {
            // A stored row whose student number is not among the loaded students has no key here,
            // and the Dictionary indexer throws KeyNotFoundException.
            numberOfUnit[subject.StudentNumber]++;
        }
        int cnt = 0;
        foreach (StudentParticular student in _studentParticularBLL.SortedList.Values)
        {
            if (numberOfUnit[student.StudentNumber] == student.NumberOfUnit)
            {
                cnt++;
            }
        }
        return cnt == _studentParticularBLL.SortedList.Values.Count;
    }
}
