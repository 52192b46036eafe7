/*
 * Reads and writes the links between elective subjects and their parent subjects through the tree
 * DAL, and turns the full link table into a two-way lookup. Each query gets its own database
 * through GetDataBase. The Insert and Delete overloads take a Database and DbTransaction so
 * callers can put these writes inside a wider transaction. The
 * Insert/Update/DeleteCombineElectiveSubjectTree methods instead run the DAL call inside
 * TransactionalAccessTemplateMethod. DictionaryInParentCode builds the lookup on first access and
 * keeps it for the life of the instance, so writes made afterwards through this object do not
 * change it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Preparation
{
    public class CombineElectiveSubjectTreeBLL : BaseBLL
    {
        /// <summary>
        /// Data access object created once in the constructor and used by every method here.
        /// </summary>
        private NORDENIX.DAL.Preparation.CombineElectiveSubjectTreeDAL _combineElectiveSubjectTreeDAL;

        /// <summary>
        /// Cached result of GetDictionaryInParentCode; it stays null until the property is first
        /// read.
        /// </summary>
        private SortedList<string, List<string>> _dictionaryInParentCode;

        /// <summary>
        /// If GetDictionaryInParentCode returns null, nothing is cached, and the next read queries
        /// the database again.
        /// </summary>
        public SortedList<string, List<string>> DictionaryInParentCode
        {
            get 
            {
                if (_dictionaryInParentCode == null)
                {
                    _dictionaryInParentCode = GetDictionaryInParentCode();
                }
                return _dictionaryInParentCode;
            }
        }

        public CombineElectiveSubjectTreeBLL()
        {
            _combineElectiveSubjectTreeDAL = new NORDENIX.DAL.Preparation.CombineElectiveSubjectTreeDAL();
        }

        /// <summary>
        /// Supplies BaseBLL with a database from the DAL; every read in this class calls it anew
        /// rather than reusing one instance.
        /// </summary>
        protected override Database GetDataBase()
        {
            return _combineElectiveSubjectTreeDAL.CreateDB();
        }

        public DataTable GetCombineElectiveSubjectTrees()
        {
            return _combineElectiveSubjectTreeDAL.GetCombineElectiveSubjectTrees(GetDataBase());
        }

        public NORDENIX.MODEL.Preparation.CombineElectiveSubjectTree GetCombineElectiveSubjectTreeByElectiveSubjectCode(string electiveSubjectCode)
        {
            return _combineElectiveSubjectTreeDAL.GetCombineElectiveSubjectTreeByElectiveSubjectCode(electiveSubjectCode, GetDataBase());
        }

        /// <summary>
        /// Runs as an iterator, so the DAL query only happens when enumeration starts and is
        /// repeated on each new enumeration. A null table yields an empty sequence, and a DBNull
        /// code comes back as null through the as cast.
        /// </summary>
        public IEnumerable<string> GetSubjectTreeByParentCode(string parentCode)
        {
            var dt = _combineElectiveSubjectTreeDAL.GetSubjectTreeByParentCode(parentCode, GetDataBase());
            if (dt == null)
            {
                yield break;
            }
            foreach (DataRow row in dt.Rows)
            {
                yield return row["Elective_Subject_Code"] as string;
            }
        }

        /// <summary>
        /// Builds an undirected adjacency list in which each row links its parent code and subject
        /// code in both directions. Example: rows (P1,S2) and (P1,S1) give P1 → [S1,S2], S1 → [P1],
        /// S2 → [P1]. Duplicate rows add duplicate entries, and a null table returns null.
        /// </summary>
        public SortedList<string, List<string>> GetDictionaryInParentCode()
        {
            var dt = GetCombineElectiveSubjectTrees();
            if (dt == null)
            {
                return null;
            }
            var sl = new SortedList<string, List<string>>();
            foreach(DataRow row in dt.Rows)
            {
                var parentCode = row["Parent_Elective_Subject_Code"] as string;
                var electiveSubjectCode = row["Elective_Subject_Code"] as string;
                // Both ends get a list before either Add, since a code may appear first as a child
                // and later as a parent.
                if (!sl.ContainsKey(parentCode))
                {
                    sl[parentCode] = new List<string>();
                }
                if (!sl.ContainsKey(electiveSubjectCode))
                {
                    sl[electiveSubjectCode] = new List<string>();
                }
                sl[parentCode].Add(electiveSubjectCode);
                sl[electiveSubjectCode].Add(parentCode);
            }
            // Sorts each neighbour list so callers see codes in order whatever the row order was.
            foreach (var list in sl.Values)
            {
                list.Sort();
            }
            return sl;
        }

        /// <summary>
        /// Uses the caller's database and transaction, so the insert becomes part of whatever
        /// transaction the caller controls.
        /// </summary>
        public bool Insert(NORDENIX.MODEL.Preparation.CombineElectiveSubjectTree combineElectiveSubjectTree, Database database, DbTransaction dbTransaction)
        {
            return _combineElectiveSubjectTreeDAL.InsertCombineElectiveSubjectTree(combineElectiveSubjectTree, database, dbTransaction);
        }

        /// <summary>
        /// 插入数据到CombineElectiveSubjectTree
        /// </summary>
        /// <param name="combineElectiveSubjectTree"></param>
        /// <returns></returns>
        public bool InsertCombineElectiveSubjectTree(NORDENIX.MODEL.Preparation.CombineElectiveSubjectTree combineElectiveSubjectTree)
        {
            // TransactionalAccessTemplateMethod supplies the database and transaction that the
            // lambda passes on to the DAL.
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineElectiveSubjectTreeDAL.InsertCombineElectiveSubjectTree(combineElectiveSubjectTree, database, dbTransaction);
                    }
                );
        }

        /// <summary>
        /// 更新CombineElectiveSubjectTree
        /// </summary>
        /// <param name="combineElectiveSubjectTree"></param>
        /// <returns></returns>
        public bool UpdateCombineElectiveSubjectTree(NORDENIX.MODEL.Preparation.CombineElectiveSubjectTree combineElectiveSubjectTree)
        {
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineElectiveSubjectTreeDAL.UpdateCombineElectiveSubjectTree(combineElectiveSubjectTree, database, dbTransaction);
                    }
                );
        }

        /// <summary>
        /// The only key passed to the DAL is the parent code, and the call runs within the caller's
        /// transaction.
        /// </summary>
        public bool Delete(string parentElectiveSubjectCode, Database database, DbTransaction dbTransaction)
        {
            return _combineElectiveSubjectTreeDAL.DeleteCombineElectiveSubjectTree(parentElectiveSubjectCode, database, dbTransaction);
        }

        /// <summary>
        /// 删除CombineElectiveSubjectTree
        /// </summary>
        /// <param name="parentElectiveSubjectCode"></param>
        /// <returns></returns>
        public bool DeleteCombineElectiveSubjectTree(string parentElectiveSubjectCode)
        {
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineElectiveSubjectTreeDAL.DeleteCombineElectiveSubjectTree(parentElectiveSubjectCode, database, dbTransaction);
                    }
                );
        }
    }
}
