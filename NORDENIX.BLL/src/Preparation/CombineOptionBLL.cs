/*
 * Manages combined courses (combine options), each a set of elective subjects held in a combine
 * option tree, and derives from them a validity check and a list of offerable combinations.
 * CheckCombineOptionValid compares a combination's subjects against the blocks of their subject
 * groups. GetOfferCombineOption orders all combinations by subject count, drops any that contain a
 * subject whose Offer flag is false, and labels the rest with joined short names. It relies on the
 * cached lookups of CombineOptionTreeBLL and ElectiveSubjectBLL, built once per instance of this
 * class, plus the offer table from OfferOptionBLL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Preparation
{
    /// <summary>
    /// 组合课程BLL
    /// </summary>
    public class CombineOptionBLL : BaseBLL
    {
        /// <summary>
        /// Data access object for combine options; each query pairs it with a database from
        /// GetDataBase.
        /// </summary>
        private NORDENIX.DAL.Preparation.CombineOptionDAL _combineOptionDAL;

        /// <summary>
        /// Source of DictionaryInCombineOption, used to rank combinations by how many subjects they
        /// hold.
        /// </summary>
        private CombineOptionTreeBLL _combineOptionTreeBLL;

        /// <summary>
        /// Supplies the offer table whose Offer flag decides whether a subject is available.
        /// </summary>
        private OfferOptionBLL _offerOptionBLL;

        /// <summary>
        /// Supplies short names, keyed by elective subject code, for the combination labels.
        /// </summary>
        private ElectiveSubjectBLL _electiveSubjectBLL;

        /// <summary>
        /// Cache behind SortedList, filled on first read and not refreshed by later writes through
        /// this instance.
        /// </summary>
        private SortedList<string, NORDENIX.MODEL.Preparation.CombineOption> _sortedList;

        public SortedList<string, NORDENIX.MODEL.Preparation.CombineOption> SortedList
        {
            get 
            {
                if (_sortedList == null)
                {
                    _sortedList = GetSortedList();
                }
                return _sortedList;
            }
        }

        public CombineOptionBLL()
        {
            _combineOptionDAL = new NORDENIX.DAL.Preparation.CombineOptionDAL();
            _combineOptionTreeBLL = new CombineOptionTreeBLL();
            _offerOptionBLL = new OfferOptionBLL();
            _electiveSubjectBLL = new ElectiveSubjectBLL();
        }

        protected override Database GetDataBase()
        {
            return _combineOptionDAL.CreateDB();
        }

        /// <summary>
        /// 获取CombineOption
        /// </summary>
        /// <returns>包含所有CombineOption数据的DataTable</returns>
        public DataTable GetCombineOptions()
        {
            return _combineOptionDAL.GetCombineOptions(GetDataBase());
        }

        /// <summary>
        /// 根据组合课程编码查找组合课程
        /// </summary>
        /// <param name="combineOptionCode">组合课程编码</param>
        /// <returns></returns>
        public NORDENIX.MODEL.Preparation.CombineOption GetCombineOptionByCombineOptionCode(string combineOptionCode)
        {
            return _combineOptionDAL.GetCombineOptionByCombineOptionCode(combineOptionCode, GetDataBase());
        }

        /// <summary>
        /// 根据组合课程编码查找组合课程结构
        /// </summary>
        /// <param name="combineOptionCode">组合课程编码</param>
        /// <returns></returns>
        public DataTable GetCombineOptionTreesByCombineOptionCode(string combineOptionCode)
        {
            return _combineOptionDAL.GetCombineOptionTreesByCombineOptionCode(combineOptionCode, GetDataBase());
        }

        /// <summary>
        /// 查找所有组合课程结构
        /// </summary>
        /// <returns></returns>
        public DataTable GetCombineOptionTreesByCombineOptionCodes()
        {
            return _combineOptionDAL.GetCombineOptionTreesByCombineOptionCodes(GetDataBase());
        }

        /// <summary>
        /// 检查某个组合课程是否存在组合冲突
        /// </summary>
        /// <param name="combineOptionCode">组合课程编码</param>
        /// <returns>组合是否有效</returns>
        public bool CheckCombineOptionValid(string combineOptionCode)
        {
            // A null table counts as invalid; an empty one passes, since elm then starts at zero.
            var ct = _combineOptionDAL.GetCombineOptionTreesByCombineOptionCode(combineOptionCode, GetDataBase());
            if (ct == null)
            {
                return false;
            }
            // Collects the distinct, non-blank block codes across every subject's subject groups.
            List<String> blockList = new List<string>();

            // elm ends as the number of subjects that have at least one subject group, because
            // each subject without groups decrements it.
            int elm = ct.Rows.Count;
            foreach (DataRow cotrow in ct.Rows)
            {
                // A new SubjectGroupDAL and database are obtained for each subject row.
                var sg = new NORDENIX.DAL.Main.SubjectGroupDAL().GetSubjectGroupsByElectiveSubjectCode(cotrow["Elective_Subject_Code"].ToString(), GetDataBase());
                if (sg != null && sg.Rows.Count != 0)
                    foreach (DataRow sgRow in sg.Rows)
                    {
                        if (sgRow["Block_code"] != null && !(sgRow["Block_code"].ToString().Trim() == string.Empty)
                                && !blockList.Contains(sgRow["Block_code"].ToString()))
                        {
                            blockList.Add(sgRow["Block_code"].ToString());
                        }
                    }
                else
                    elm--;
            }
            // Once subjects have groups, fewer distinct blocks than subjects means at least two
            // subjects would share a block. Example: 3 subjects over blocks {B1,B2} fails.
            if (elm != 0 && blockList.Count < ct.Rows.Count)
                return false;
            // Fails when only some subjects have groups. Example: 3 subjects with 2 having groups
            // gives elm 2, which is neither 3 nor 0, so the result is false. This check passes
            // only when no subject or every subject has groups.
            if (elm != 0 && elm != ct.Rows.Count)
                return false;
            return true;
        }

        /// <summary>
        /// Keys every combine option by its code; SortedList.Add throws if two rows share a code.
        /// </summary>
        public SortedList<string, NORDENIX.MODEL.Preparation.CombineOption> GetSortedList()
        {
            SortedList<string, NORDENIX.MODEL.Preparation.CombineOption> sl = new SortedList<string, NORDENIX.MODEL.Preparation.CombineOption>();
            foreach (DataRow row in GetCombineOptions().Rows)
            {
                var co = new NORDENIX.MODEL.Preparation.CombineOption(row);
                sl.Add(co.CombineOptionCode, co);
            }
            return sl;
        }

        /// <summary>
        /// The result has two columns: the code, and a name made of the subjects' short names
        /// joined with " + ".
        /// </summary>
        public DataTable GetOfferCombineOption()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Combine_Option_Code");
            dt.Columns.Add("Combine_Short_Name");

            var dtCombineOption = GetCombineOptions();

            //按照优先级排序
            List<string> list = new List<string>();
            foreach (DataRow row in dtCombineOption.Rows)
            {
                list.Add(row["Combine_Option_Code"].ToString());
            }
            // Orders by subject count descending, then by code ascending. Example: A with 3
            // subjects, B with 2 and C with 3 gives A, C, B. Each code must be a key in
            // DictionaryInCombineOption or the lookup throws.
            list.Sort((x, y) => {
                int x1 = _combineOptionTreeBLL.DictionaryInCombineOption[x].Count;
                int y1 = _combineOptionTreeBLL.DictionaryInCombineOption[y].Count;
                if (x1 == y1)
                {
                    return x.CompareTo(y);
                }
                return -x1.CompareTo(y1);
            });

            // Both tables are loaded once and then filtered in memory per combination with
            // DataTable.Select.
            DataTable dtCombineOptionTree = GetCombineOptionTreesByCombineOptionCodes();
            DataTable dtOfferOption = _offerOptionBLL.GetOfferOptions();

            foreach (var combineOptionCode in list)
            {
                int unavail = 0;
                string name = "";
                foreach(var row in dtCombineOptionTree.Select("Combine_Option_Code = '" + combineOptionCode + "'"))
                {
                    // Takes the first offer row for the subject. Each subject in a combination is
                    // expected to have one, and its Offer value must convert to bool.
                    bool flag = Convert.ToBoolean(dtOfferOption.Select("Elective_Subject_Code = '" +
                        row["Elective_Subject_Code"].ToString() + "'")[0]["Offer"]);
                    if (!flag)
                    {
                        unavail++;
                    }
                    // Labels follow the order of the tree rows; for example, short names X and Y
                    // become "X + Y".
                    var es = _electiveSubjectBLL.SortedList[row["Elective_Subject_Code"].ToString()];
                    name += (name != "" ? " + " : "") + es.ShortName;
                }
                // A single subject that is not offered excludes the whole combination.
                if(unavail<= 0)
                    dt.Rows.Add(new object[] { combineOptionCode, name });
            }
            return dt;
        }

        /// <summary>
        /// 插入组合课程
        /// </summary>
        /// <param name="combineOption">组合课程对象</param>
        /// <returns>操作结果</returns>
        public bool InsertCombineOption(NORDENIX.MODEL.Preparation.CombineOption combineOption)
        {
            // TransactionalAccessTemplateMethod supplies the database and transaction that the
            // lambda hands to the DAL; update and delete below follow the same pattern.
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineOptionDAL.InsertCombineOption(combineOption, database, dbTransaction);
                    }
                );
        }

        /// <summary>
        /// 更新组合课程
        /// </summary>
        /// <param name="combineOption">组合课程对象</param>
        /// <returns>操作结果</returns>
        public bool UpdateCombineOption(NORDENIX.MODEL.Preparation.CombineOption combineOption)
        {
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineOptionDAL.UpdateCombineOption(combineOption, database, dbTransaction);
                    }
                );
        }

        /// <summary>
        /// 根据组合课程编码删除组合课程
        /// </summary>
        /// <param name="combineOptionCode">组合课程编码</param>
        /// <returns>操作结果</returns>
        public bool DeleteCombineOption(string combineOptionCode)
        {
            return TransactionalAccessTemplateMethod(
                    (database, dbTransaction) => {
                        return _combineOptionDAL.DeleteCombineOption(combineOptionCode, database, dbTransaction);
                    }
                );
        }
    }
}
