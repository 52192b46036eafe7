/*
 * Reads and writes the rows linking combine options to elective subjects and turns the full table
 * into two opposite lookups. DictionaryInSubject maps each elective subject code to the combine
 * options that contain it. DictionaryInCombineOption maps each combine option code to its
 * subjects, and CombineOptionBLL uses it to rank combinations by size. Each lookup is built on its
 * first read from a fresh full-table query and then kept for the life of the instance, so later
 * inserts, updates or deletes through this object leave it unchanged.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Preparation
{
    /// <summary>
    /// 组合课程结构BLL
    /// </summary>
    public class CombineOptionTreeBLL : BaseBLL
    {
        /// <summary>
        /// Data access object created once in the constructor and used by every query and write
        /// here.
        /// </summary>
        private NORDENIX.DAL.Preparation.CombineOptionTreeDAL _combineOptionTreeDAL;

        /// <summary>
        /// Cache for GetCombineOptionListDictionary, mapping a subject code to combine option
        /// codes.
        /// </summary>
        private Dictionary<string, List<string>> _dictionaryInSubject;

        /// <summary>
        /// Cache for GetElectiveSubjectListDictionary, mapping a combine option code to subject
        /// codes.
        /// </summary>
        private Dictionary<string, List<string>> _dictionaryInCombineOption;

        /// <summary>
        /// Built once on first read. The two properties query separately, so reading both runs the
        /// table query twice.
        /// </summary>
        public Dictionary<string, List<string>> DictionaryInSubject
        {
            get 
            {
                if (_dictionaryInSubject == null)
                {
                    _dictionaryInSubject = GetCombineOptionListDictionary();
                }
                return _dictionaryInSubject;
            }
        }

        public Dictionary<string, List<string>> DictionaryInCombineOption
        {
            get
            {
                if (_dictionaryInCombineOption == null)
                {
                    _dictionaryInCombineOption = GetElectiveSubjectListDictionary();
                }
                return _dictionaryInCombineOption;
            }
        }

        public CombineOptionTreeBLL()
        {
            _combineOptionTreeDAL = new NORDENIX.DAL.Preparation.CombineOptionTreeDAL();
        }

        /// <summary>
        /// Every read calls this, so each query here gets a database from the DAL anew.
        /// </summary>
        protected override Database GetDataBase()
        {
            return _combineOptionTreeDAL.CreateDB();
        }

        /// <summary>
        /// 获取CombineOptionTree
        /// </summary>
        /// <returns>包含所有CombineOptionTree数据的DataTable</returns>
        public DataTable GetCombineOptionTrees()
        {
            return _combineOptionTreeDAL.GetCombineOptionTrees(GetDataBase());
        }

        /// <summary>
        /// Returns every row for one code as a table, whereas
        /// GetCombineOptionTreeByCombineOptionCode returns a single model object.
        /// </summary>
        public DataTable GetCombineOptionTreesByCombineOptionCode(string combineOptionCode)
        {
            return _combineOptionTreeDAL.GetCombineOptionTreesByCombineOptionCode(combineOptionCode, GetDataBase());
        }

        /// <summary>
        /// 根据组合课程编码查找组合课程树的记录
        /// </summary>
        /// <param name="combineOptionCode">组合课程编码</param>
        /// <returns></returns>
        public NORDENIX.MODEL.Preparation.CombineOptionTree GetCombineOptionTreeByCombineOptionCode(string combineOptionCode)
        {
            return _combineOptionTreeDAL.GetCombineOptionTreeByCombineOptionCode(combineOptionCode,GetDataBase());
        }

        /// <summary>
        /// 插入CombineOptionTree
        /// </summary>
        /// <param name="combineOptionTree"></param>
        /// <returns></returns>
        public bool InsertCombineOptionTree(NORDENIX.MODEL.Preparation.CombineOptionTree combineOptionTree)
        {
            // TransactionalAccessTemplateMethod supplies the database and transaction that each
            // write's lambda passes to the DAL.
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineOptionTreeDAL.InsertCombineOptionTree(combineOptionTree,database, dbTransaction);
                    }
                );
        }

        /// <summary>
        /// 更新CombineOptionTree
        /// </summary>
        /// <param name="combineOptionTree"></param>
        /// <returns></returns>
        public bool UpdateCombineOptionTree(NORDENIX.MODEL.Preparation.CombineOptionTree combineOptionTree)
        {
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) =>
                    {
                        return _combineOptionTreeDAL.UpdateCombineOptionTree(combineOptionTree, database, dbTransaction);
                    }
                );
        }

        /// <summary>
        /// 删除CombineOptionTree
        /// </summary>
        /// <param name="combineOptionCode"></param>
        /// <returns></returns>
        public bool DeleteCombineOptionTree(string combineOptionCode)
        {
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineOptionTreeDAL.DeleteCombineOptionTree(combineOptionCode, database, dbTransaction);
                    }
                );
        }

        /// <summary>
        /// Groups tree rows by subject. Example: rows (C1,S1), (C2,S1) and (C1,S2) give S1 →
        /// [C1,C2] and S2 → [C1]. Lists keep row order and keep duplicates if a row repeats, and
        /// subjects absent from the tree get no key.
        /// </summary>
        public Dictionary<string, List<string>> GetCombineOptionListDictionary()
        {
            Dictionary<string, List<string>> dictList = new Dictionary<string, List<string>>();
            foreach (DataRow row in GetCombineOptionTrees().Rows)
            {
                var cot = new NORDENIX.MODEL.Preparation.CombineOptionTree(row);
                if (!dictList.ContainsKey(cot.ElectiveSubjectCode))
                {
                    dictList[cot.ElectiveSubjectCode] = new List<string>();
                }
                dictList[cot.ElectiveSubjectCode].Add(cot.CombineOptionCode);
            }
            return dictList;
        }

        /// <summary>
        /// Inverse grouping of the same rows: with the rows above, C1 → [S1,S2] and C2 → [S1]. The
        /// list length is the subject count that CombineOptionBLL uses for ranking, and
        /// combinations with no tree rows get no key.
        /// </summary>
        public Dictionary<string, List<string>> GetElectiveSubjectListDictionary()
        {
            Dictionary<string, List<string>> dictList = new Dictionary<string, List<string>>();
            foreach (DataRow row in GetCombineOptionTrees().Rows)
            {
                var cot = new NORDENIX.MODEL.Preparation.CombineOptionTree(row);
                if (!dictList.ContainsKey(cot.CombineOptionCode))
                {
                    dictList[cot.CombineOptionCode] = new List<string>();
                }
                dictList[cot.CombineOptionCode].Add(cot.ElectiveSubjectCode);
            }
            return dictList;
        }
    }
}
