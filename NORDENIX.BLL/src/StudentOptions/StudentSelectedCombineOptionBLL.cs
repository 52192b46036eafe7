/*
 * Gives the business layer access to students' stored option combinations by passing each query
 * and change through to StudentSelectedCombineOptionDAL. Each read asks GetDataBase for a Database
 * and hands it to the matching DAL method. The Enum methods turn the returned rows into
 * StudentSelectedCombineOption objects. The Dictionary methods key or group those objects and sort
 * each group by Prioritize, and the grouping by SelectedOptionID is also cached behind a lazily
 * built property. Writes either run inside the base class's transactional template or join a
 * database and transaction that the caller already holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.StudentOptions;
using NORDENIX.MODEL.Preference;

namespace NORDENIX.BLL.StudentOptions
{
    /// <summary>
    /// 学生选择组合中选择科组合 
    /// 业务逻辑层
    /// </summary>
    public class StudentSelectedCombineOptionBLL : BaseBLL
    {
        #region 构造函数
        /// <summary>
        /// The data-layer object is created once here and shared by every call on this instance;
        /// GetDataBase depends on it, so it has to exist before any query runs.
        /// </summary>
        public StudentSelectedCombineOptionBLL()
        {
            _studentSelectedCombineOptionDAL = new StudentSelectedCombineOptionDAL();
        }
        #endregion

        #region 字段
        private StudentSelectedCombineOptionDAL _studentSelectedCombineOptionDAL;
        #endregion

        #region 属性
        /// <summary>
        /// Backing field for the lazy property below; it stays null until the first read, then
        /// holds the grouping built at that moment.
        /// </summary>
        private Dictionary<int,List<StudentSelectedCombineOption>> _dictionaryInSelectedOptionOrderByPriority;
        /// <summary>
        /// 哈希表中以StudentSelectedCombineOption ID为结搜索  Key为ID Value为StudentSelectedCombineOption
        /// </summary>
        public Dictionary<int, List<StudentSelectedCombineOption>> DictionaryInSelectedOptionOrderByPriority 
        {
            // The grouping is built on first access only, and later reads return the same
            // dictionary. Rows inserted or deleted afterwards through this instance therefore do
            // not show up in it.
            get
            {
                if (_dictionaryInSelectedOptionOrderByPriority == null)
                {
                    _dictionaryInSelectedOptionOrderByPriority = this.GetDictionaryInSelectedOptionOrderByPriority();
                }
                return _dictionaryInSelectedOptionOrderByPriority;
            }
        }
        #endregion

        #region 重写基类方法
        /// <summary>
        /// Supplies the Database through the data layer's CreateDB. Each query in this class calls
        /// it once and passes the result straight to its DAL method.
        /// </summary>
        protected override Database GetDataBase()
        {
            return _studentSelectedCombineOptionDAL.CreateDB();
        }
        #endregion

        #region 查询

        #region 查询学生所有的数据
        /// <summary>
        /// 查询学生所有的数据
        /// </summary>
        public DataTable GetStudentSelectedCombineOptions()
        {
            return _studentSelectedCombineOptionDAL.GetStudentSelectedCombineOptions(this.GetDataBase());
        }

        /// <summary>
        /// This is an iterator method, so the query runs only when enumeration starts and runs
        /// again every time the sequence is enumerated. A null table gives an empty sequence
        /// instead of an exception.
        /// </summary>
        public IEnumerable<StudentSelectedCombineOption> GetStudentSelectedCombineOptionsEnum()
        {
            DataTable dt = this.GetStudentSelectedCombineOptions();
            if (dt == null)
            {
                yield break;
            }

            else
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row is wrapped only when the caller reaches it, so a caller that stops
                    // early never builds the remaining objects.
                    yield return new StudentSelectedCombineOption(dr);
                }
            }
        }
        #endregion

        #region 查询学生填写的选择科组合
        /// <summary>
        /// 查询学生填写的选择科组合 
        /// </summary>
        /// <param name="studentNumber">学生学号</param>
        /// <returns>学生选择科组合表</returns>
        public DataTable GetStudentSelectedCombineOptionsByStudentNumber(string studentNumber)
        {
            return _studentSelectedCombineOptionDAL.GetStudentSelectedCombineOptionsByStudentNumber(studentNumber, this.GetDataBase());
        }

        /// <summary>
        /// 按选修科Code查询
        /// </summary>
        public DataTable GetStudentSelectedCombineOptionsByElectiveSubjectCode(string electiveSubjectCode)
        {
            return _studentSelectedCombineOptionDAL.GetStudentSelectedCombineOptionsByElectiveSubjectCode(electiveSubjectCode, this.GetDataBase());
        }

        /// <summary>
        /// 查询时带上关联的科目信息
        /// </summary>
        public DataTable GetStudentSelectedCombineOptionsWithElectiveSubjectCode()
        {
            return _studentSelectedCombineOptionDAL.GetStudentSelectedCombineOptionsWithElectiveSubjectCode(this.GetDataBase());
        }

        /// <summary>
        /// 学生选择组合中选择科组合(新的枚举方法) 
        /// </summary>
        /// <param name="studentNumber">学生学号</param>
        /// <returns>学生选择科组合表集合</returns>
        public IEnumerable<StudentSelectedCombineOption> GetStudentSelectedCombineOptionsByStudentEnum(string studentNumber)
        {
            // As with the other Enum methods, the lookup is deferred until enumeration begins, and
            // a null table ends the sequence with no items.
            DataTable dt = this.GetStudentSelectedCombineOptionsByStudentNumber(studentNumber);

            if (dt == null)
            {
                yield break;
            }
            else
            {
                foreach(DataRow dr in dt.Rows)
                {
                    yield return new StudentSelectedCombineOption(dr);  
                }
            }
        }
        #endregion

        #region 查询可选组合中的学生数据
        /// <summary>
        /// 查询可选组合中的学生数据
        /// </summary>
        public DataTable GetStudentSelectedCombineOptionsBySelectedOptionID(int selectedOptionID)
        {
            return _studentSelectedCombineOptionDAL.GetStudentSelectedCombineOptionsBySelectedOptionID(selectedOptionID, this.GetDataBase());
        }

        /// <summary>
        /// 查询可选组合中的学生数据(枚举)
        /// </summary>
        public IEnumerable<StudentSelectedCombineOption> GetStudentSelectedCombineOptionBySelectedOptionIDEnum(int selectedOptionID)
        {
            // The query by option ID runs at the first MoveNext, not when this method is called.
            DataTable dt = this.GetStudentSelectedCombineOptionsBySelectedOptionID(selectedOptionID);
            if (dt == null)
            {
                yield break;
            }
            else
            {
                foreach (DataRow dr in dt.Rows)
                {
                    yield return new StudentSelectedCombineOption(dr);
                }
            }
        }

        /// <summary>
        /// 查询可选组合中的学生数据枚举值 by OptionID
        /// </summary>
        /// <param name="selectedOptionID">可选组合ID</param>
        /// <returns>学生可选组合列表集合</returns>
        public IEnumerable<StudentSelectedCombineOption> GetSelectedCombineOptionByOptionIDEnum(int selectedOptionID)
        {
            // Alias of GetStudentSelectedCombineOptionBySelectedOptionIDEnum; the returned
            // sequence is still deferred.
            return this.GetStudentSelectedCombineOptionBySelectedOptionIDEnum(selectedOptionID);
        }
        #endregion

        #region 查询某个学生的填写的组合 以组合码码为Key
        /// <summary>
        /// 查询某个学生的填写的组合 以组合码码为Key
        /// </summary>
        /// <param name="studentNumber">学生总学号</param>
        /// <returns>学生期望值 键值为组合码 值为学生期望实体类</returns>
        public Dictionary<string, StudentSelectedCombineOption> GetDictionaryInCombineOptionCodeByStudent(string studentNumber)
        {
            // Keyed by CombineOptionCode. Dictionary.Add throws ArgumentException if the student
            // has two rows with the same code, so each code must appear only once per student.
            Dictionary<string, StudentSelectedCombineOption> result = new Dictionary<string, StudentSelectedCombineOption>();

            foreach (DataRow dr in this.GetStudentSelectedCombineOptionsByStudentNumber(studentNumber).Rows)
            {
                StudentSelectedCombineOption studentSelectedCombineOption = new StudentSelectedCombineOption(dr);
                result.Add(studentSelectedCombineOption.CombineOptionCode, studentSelectedCombineOption);
            }

            return result;
        }
        #endregion

        #region 以学生的学号为键值查询返回 认为有顺序
        /// <summary>
        /// 以学生的学号为键值查询返回 认为有顺序
        /// </summary>
        /// <returns>以学生的学号为键值查询返回的学生期望集合</returns>
        public Dictionary<string, List<StudentSelectedCombineOption>> GetDictionaryInStudentByPriority()
        {
            // Groups every stored row by StudentNumber, creating a student's list the first time
            // one of that student's rows appears.
            Dictionary<string, List<StudentSelectedCombineOption>> result = new Dictionary<string, List<StudentSelectedCombineOption>>();
            foreach (DataRow dr in this.GetStudentSelectedCombineOptions().Rows)
            {
                StudentSelectedCombineOption studentSelectedCombineOption = new StudentSelectedCombineOption(dr);
                if (!result.ContainsKey(studentSelectedCombineOption.StudentNumber))
                {
                    result[studentSelectedCombineOption.StudentNumber] = new List<StudentSelectedCombineOption>();
                }
                result[studentSelectedCombineOption.StudentNumber].Add(studentSelectedCombineOption);
            }
            
            // Sorting starts only after all rows are grouped. The comparison gives ascending
            // Prioritize: priorities 3, 1, 2 come out as 1, 2, 3, so index 0 holds the lowest
            // value. List.Sort is not stable, so rows with equal Prioritize have no guaranteed
            // order.
            foreach (List<StudentSelectedCombineOption> subList in result.Values)
            {
                subList.Sort(delegate(StudentSelectedCombineOption x, StudentSelectedCombineOption y) { return x.Prioritize - y.Prioritize; });
            }
            return result;
        }

        /// <summary>
        /// 以学生的 SelectedOptionID 为键值查询返回 认为有顺序
        /// </summary>
        /// <returns>以学生的 SelectedOptionID 为键值查询返回的学生期望集合</returns>
        public Dictionary<int, List<StudentSelectedCombineOption>> GetDictionaryInSelectedOptionOrderByPriority()
        {
            // Same grouping as GetDictionaryInStudentByPriority, but keyed by SelectedOptionID;
            // the cached property calls this on its first read.
            Dictionary<int, List<StudentSelectedCombineOption>> result = new Dictionary<int, List<StudentSelectedCombineOption>>();
            foreach (DataRow dr in this.GetStudentSelectedCombineOptions().Rows)
            {
                StudentSelectedCombineOption studentSelectedCombineOption = new StudentSelectedCombineOption(dr);
                if (!result.ContainsKey(studentSelectedCombineOption.SelectedOptionID))
                {
                    result[studentSelectedCombineOption.SelectedOptionID] = new List<StudentSelectedCombineOption>();
                }
                result[studentSelectedCombineOption.SelectedOptionID].Add(studentSelectedCombineOption);
            }

            foreach (List<StudentSelectedCombineOption> subList in result.Values)
            {
                // Ascending Prioritize within each option: for example, 2, 1 becomes 1, 2. Ties
                // have no fixed order.
                subList.Sort(delegate (StudentSelectedCombineOption x, StudentSelectedCombineOption y) { return x.Prioritize - y.Prioritize; });
            }
            return result;
        }
        #endregion

        #endregion

        #region 插入
        public bool Insert(StudentSelectedCombineOption studentSelectedCombineOption)
        {
            // The DAL insert runs inside base.TransactionalAccessTemplateMethod, which hands it
            // the database and transaction. Use this overload for a single stand-alone insert.
            return base.TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentSelectedCombineOptionDAL.Insert(studentSelectedCombineOption, database, dbTransaction);
            });
        }

        /// <summary>
        /// Overload for callers that are already inside a transaction. No transaction is opened
        /// here, so commit or rollback belongs to the caller.
        /// </summary>
        public bool Insert(StudentSelectedCombineOption studentSelectedCombineOption, Database database, DbTransaction dbTransaction)
        {
            return _studentSelectedCombineOptionDAL.Insert(studentSelectedCombineOption, database, dbTransaction);
        }
        #endregion

        #region 删除

        /// <summary>
        /// 根据学生的学号删除学生填写的选择科组合
        /// </summary>
        /// <param name="studentNumber">学生学号</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteStudentSelectedCombineOptionsByStudentNumber(string studentNumber)
        {
            // Deletes all of the student's rows through the same transactional template that
            // Insert uses.
            return base.TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentSelectedCombineOptionDAL.DeleteStudentSelectedCombineOptionsByStudentNumber(studentNumber, database, dbTransaction);
            });
        }

        /// <summary>
        /// Has no stand-alone form. It needs the caller's database and transaction, so clearing the
        /// table commits or rolls back together with the caller's other steps.
        /// </summary>
        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            return _studentSelectedCombineOptionDAL.DeleteAll(database, dbTransaction);
        }
        #endregion
    }
}
