/*
 * Serves subject group data to callers. Read methods open a Database through
 * SubjectGroupDAL.CreateDB on each call and pass it to the matching DAL query. Write methods hand
 * a delegate to TransactionalAccessTemplateMethod, which supplies the database and transaction the
 * DAL calls run under. Two views of the groups are built from GetSubjectGroups and kept on first
 * access: one keyed by group code, one grouped by elective subject code. The readiness checks read
 * those kept views.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.Main;
using NORDENIX.MODEL.Main;

namespace NORDENIX.BLL.Main
{
    public class SubjectGroupBLL : BaseBLL
    {
        private SubjectGroupDAL _subjectGroupDAL;

        private SortedList<string, SubjectGroup> _sortedList;

        private Dictionary<string, List<SubjectGroup>> _dictionaryInSubjectCode;

        public SubjectGroupBLL()
        {
            _subjectGroupDAL = new SubjectGroupDAL();
        }

        public SortedList<string, SubjectGroup> SortedList
        {
            get
            {
                // The query runs only on the first read; later reads return the same collection
                // without querying again, and DictionaryInSubjectCode below follows the same rule.
                if (_sortedList == null)
                {
                    _sortedList = GetSortedList();
                }
                return _sortedList;
            }
        }

        public Dictionary<string, List<SubjectGroup>> DictionaryInSubjectCode
        {
            get
            {
                if (_dictionaryInSubjectCode == null)
                {
                    _dictionaryInSubjectCode = GetDictionaryInSubjectCode();
                }
                return _dictionaryInSubjectCode;
            }
        }

        protected override Database GetDataBase()
        {
            return _subjectGroupDAL.CreateDB();
        }

        /// <summary>
        /// Like the other reads that follow, this opens a fresh Database via GetDataBase for the
        /// single call and returns the DAL result unchanged.
        /// </summary>
        public DataTable GetSubjectGroups()
        {
            return _subjectGroupDAL.GetSubjectGroups(GetDataBase());
        }

        public DataTable GetSubjectGroupCrossTab()
        {
            return _subjectGroupDAL.GetSubjectGroupCrossTab(GetDataBase());
        }

        public DataTable GetSubjectGroupsForExport()
        {
            return _subjectGroupDAL.GetSubjectGroupsForExport(GetDataBase());
        }

        public DataTable GetSubjectGroupsForAllocationExport()
        {
            return _subjectGroupDAL.GetSubjectGroupsForAllocationExport(GetDataBase());
        }

        public DataTable GetStudentCountOfSubjectGroup()
        {
            return _subjectGroupDAL.GetStudentCountOfSubjectGroup(GetDataBase());
        }

        public SubjectGroup GetSubjectGroupBySubjectGroupCode(string subjectGroupCode)
        {
            return _subjectGroupDAL.GetSubjectGroupBySubjectGroupCode(subjectGroupCode, GetDataBase());
        }

        public DataTable GetSubjectGroupsByBlockCode(string blockCode)
        {
            return _subjectGroupDAL.GetSubjectGroupsByBlockCode(blockCode, GetDataBase());
        }

        public DataTable GetSubjectGroupsByElectiveSubjectCode(string electiveSubjectCode)
        {
            return _subjectGroupDAL.GetSubjectGroupsByElectiveSubjectCode(electiveSubjectCode, GetDataBase());
        }

        public DataTable GetSubjectGroupSetup()
        {
            return _subjectGroupDAL.GetSubjectGroupSetup(GetDataBase());
        }

        public int GetMaxPrioritize()
        {
            return _subjectGroupDAL.GetMaxPrioritize(GetDataBase());
        }

        public DataTable GetSumOfPrioritizes()
        {
            return _subjectGroupDAL.GetSumOfPrioritizes(GetDataBase());
        }

        public DataTable GetNOR()
        {
            return _subjectGroupDAL.GetNOR(GetDataBase());
        }

        public int GetMaxSubjectGroupSize()
        {
            // Builds a fresh grouping from the database rather than using the cached
            // DictionaryInSubjectCode property.
            Dictionary<string, List<SubjectGroup>> dictionaryInSubjectCode = GetDictionaryInSubjectCode();
            // Starting at 1 makes the result 1 even when there are no groups; three HIS groups and
            // two MAT groups give 3.
            int maxSize = 1;
            foreach (string electiveSubjectCode in dictionaryInSubjectCode.Keys)
            {
                maxSize = System.Math.Max(maxSize, dictionaryInSubjectCode[electiveSubjectCode].Count);
            }
            return maxSize;
        }

        public int GetDefaultClassSize()
        {
            // A fixed value; nothing is read from the database.
            return 40;
        }

        public SortedList<string, SubjectGroup> GetSortedList()
        {
            SortedList<string, SubjectGroup> sortedList = new SortedList<string, SubjectGroup>();
            foreach (DataRow row in GetSubjectGroups().Rows)
            {
                SubjectGroup subjectGroup = new SubjectGroup(row);
                // Keys are group codes, so entries come out ordered by code; a code repeated in
                // the rows makes Add throw ArgumentException.
                sortedList.Add(subjectGroup.SubjectGroupCode, subjectGroup);
            }
            return sortedList;
        }

        /*
         * Therea are a large amount of subject groups, which SubjectCode is the same.
         * Actually, we can set over 20 subject groups with "HIS" SubjectCode.
         * This dictionary collection is to store all these values.
         */
        public Dictionary<string, List<SubjectGroup>> GetDictionaryInSubjectCode()
        {
            Dictionary<string, List<SubjectGroup>> dictionaryInSubjectCode = new Dictionary<string, List<SubjectGroup>>();
            foreach (DataRow row in GetSubjectGroups().Rows)
            {
                SubjectGroup subjectGroup = new SubjectGroup(row);
                // The first group seen for an elective subject code creates its list, and later
                // groups with that code are appended in row order; a null code would make the
                // dictionary throw.
                if (!dictionaryInSubjectCode.ContainsKey(subjectGroup.ElectiveSubjectCode))
                {
                    dictionaryInSubjectCode[subjectGroup.ElectiveSubjectCode] = new List<SubjectGroup>();
                }
                dictionaryInSubjectCode[subjectGroup.ElectiveSubjectCode].Add(subjectGroup);
            }
            return dictionaryInSubjectCode;
        }

        public bool InsertSubjectGroup(SubjectGroup subjectGroup)
        {
            // The delegate's bool becomes this method's result, with the database and transaction
            // supplied by TransactionalAccessTemplateMethod.
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _subjectGroupDAL.InsertSubjectGroup(subjectGroup, database, dbTransaction);
            });
        }

        public bool UpdateSubjectGroup(string subjectGroupCode, string blockCode)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _subjectGroupDAL.UpdateSubjectGroup(subjectGroupCode, blockCode, database, dbTransaction);
            });
        }

        public bool UpdateSubjectGroups(Dictionary<string, string> subjectGroupCode2BlockCode)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (string subjectGroupCode in subjectGroupCode2BlockCode.Keys)
                {
                    string blockCode = subjectGroupCode2BlockCode[subjectGroupCode];
                    // The first update the DAL reports as failed ends the loop with false, so the
                    // remaining codes are not attempted; an empty dictionary yields true.
                    if (!_subjectGroupDAL.UpdateSubjectGroup(subjectGroupCode, blockCode, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            });
        }

        public bool UpdateSubjectGroupCapacities(Dictionary<string, int> subjectGroupCode2Capacity)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (string subjectGroupCode in subjectGroupCode2Capacity.Keys)
                {
                    // Same stop-at-first-failure rule as UpdateSubjectGroups, applied to
                    // capacities; an empty dictionary yields true.
                    if (!_subjectGroupDAL.UpdateSubjectGroupCapacity(subjectGroupCode, subjectGroupCode2Capacity[subjectGroupCode], database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            });
        }

        public bool DeleteAllSubjectGroups()
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _subjectGroupDAL.DeleteAllSubjectGroups(database, dbTransaction);
            });
        }

        public bool UpdateAllSubjectGroupResetBlockCode()
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _subjectGroupDAL.UpdateSubjectGroupResetBlockCode(database, dbTransaction);
            });
        }

        public bool IsSubjectGroupReady()
        {
            // True when the cached view holds at least one group.
            return SortedList.Values.Count > 0;
        }

        public bool IsTimeBlockReady()
        {
            // With no groups there is nothing placed, so this reports not ready instead of
            // counting zero of zero as complete.
            if (SortedList.Values.Count == 0)
            {
                return false;
            }
            int count = 0;
            foreach (SubjectGroup sg in SortedList.Values)
            {
                // A group counts as placed only with a non-null, non-empty block code; five groups
                // with four placed give 4 against 5, so the result is false.
                if (sg.BlockCode != null && sg.BlockCode.Length > 0)
                {
                    count++;
                }
            }
            return count == SortedList.Values.Count;
        }

        public bool ExistSubjectsWithMultiGroup()
        {
            bool existOneOrMore = false;
            foreach (List<SubjectGroup> subjectGroupList in DictionaryInSubjectCode.Values)
            {
                // One elective subject code mapped to two or more groups is enough to return true.
                if (subjectGroupList.Count > 1)
                {
                    existOneOrMore = true;
                    break;
                }
            }
            return existOneOrMore;
        }
    }
}
