/*
 * Manages per-option student allocation orders: reading them, checking they are complete,
 * replacing them and importing them from a table. Reads group the data layer's rows by option
 * code. Writes run through TransactionalAccessTemplateMethod with the database and transaction it
 * supplies, and stop at the first row that fails. The import builds every row in memory first,
 * then deletes the old orders of each option it touches and inserts the new ones in one
 * transactional call. It reports progress as a percentage along the way. The allocation method is
 * read once, when the object is built.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.COMMON;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.Preparation;
using NORDENIX.DAL.SubjectAllocation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Preparation;

namespace NORDENIX.BLL.SubjectAllocation
{
    public class StudentAllocationOrderBLL : BaseBLL
    {
        private StudentAllocationOrderDAL studentAllocationOrderDAL;
        private ApplicationSettingBLL applicationSettingBLL;
        private OfferOptionBLL offerOptionBLL;
        /// <summary>
        /// Read only in the constructor, so a later change to the setting is not seen by this
        /// instance.
        /// </summary>
        private ApplicationSettingBLL.AllocationMethodType allocationType;

        public StudentAllocationOrderBLL()
        {
            studentAllocationOrderDAL = new StudentAllocationOrderDAL();
            offerOptionBLL = new OfferOptionBLL();
            applicationSettingBLL = new ApplicationSettingBLL();
            allocationType = applicationSettingBLL.GetAllocationMethod();
        }

        /// <summary>
        /// Each call asks the data layer for a database object; nothing is cached here.
        /// </summary>
        protected override Database GetDataBase()
        {
            return studentAllocationOrderDAL.CreateDB();
        }

        /// <summary>
        /// Check whether an allocation order is available for every student (block method)
        /// or for every offered option (otherwise).
        /// </summary>
        public bool IsStudentAllocationOrderReady(StudentParticularBLL studentParticularBLL)
        {
            // Under overall ranking, readiness depends only on student particulars, not on this
            // table.
            if(this.allocationType == ApplicationSettingBLL.AllocationMethodType.ByOverallRanking)
            {
                return !studentParticularBLL.IsAnyNullValueInAllocationOrder();
            }
            else
            {
                // Every offered option needs at least one order row; options that are not offered
                // are ignored.
                var studentAllocationOrderByOption = GetStudentAllocationOrderDictionaryByOption();
                var offerOptions = this.offerOptionBLL.GetSortedListInOptionCode();
                bool isReady = true;
                int cnt = 0;
                foreach(string optionCode in offerOptions.Keys)
                {
                    if(offerOptions[optionCode].Offer)
                    {
                        cnt++;
                        if (!studentAllocationOrderByOption.ContainsKey(optionCode) ||
                            studentAllocationOrderByOption[optionCode].Count == 0)
                        {
                            isReady = false;
                            break;
                        }
                    }
                }
                // cnt makes the result false when no option is offered at all, even though the
                // loop found nothing missing.
                return cnt > 0 && isReady;
            }
        }

        public DataTable GetStudentAllocationOrderByOption() 
        {
            return this.studentAllocationOrderDAL.GetStudentAllocationOrderByOption(GetDataBase());
        }

        /// <summary>
        /// Groups rows by Option_Code text; each list keeps the row order the data layer returned.
        /// </summary>
        public Dictionary<string, List<StudentAllocationOrderByOption>> GetStudentAllocationOrderDictionaryByOption()
        {
            var dataTable = this.studentAllocationOrderDAL.GetStudentAllocationOrderByOption(GetDataBase());
            var result = new Dictionary<string, List<StudentAllocationOrderByOption>>();
            foreach (DataRow row in dataTable.Rows)
            {
                string optionCode = row["Option_Code"].ToString();
                if(!result.ContainsKey(optionCode))
                {
                    result[optionCode] = new List<StudentAllocationOrderByOption>();
                }
                result[optionCode].Add(new StudentAllocationOrderByOption(row));
            }
            return result;
        }

        /// <summary>
        /// Insert student allocation order by option to database.
        /// </summary>
        public bool InsertStudentAllocationOrder(IEnumerable<StudentAllocationOrderByOption> allocationOrderByOption)
        {
            // A no-op progress callback for callers that do not track progress.
            Action<double> incrementProgress = (double pcnt) => { return; };
            return InsertStudentAllocationOrder(allocationOrderByOption, incrementProgress);
        }

        public bool InsertStudentAllocationOrder(IEnumerable<StudentAllocationOrderByOption> allocationOrderByOption, Action<double> incrementProgress)
        {
            return TransactionalAccessTemplateMethod((Database database, DbTransaction dbTransaction) =>
            {
                return BatchInsertStudentAllocationOrderByOption(allocationOrderByOption, database, dbTransaction, incrementProgress);
            });
        }

        /// <summary>
        /// Inserts the items in enumeration order. The first insert that returns false stops the
        /// loop and makes the result false. Each successful row passes 1 to the callback, a row
        /// count that the callback's owner converts to a percentage.
        /// </summary>
        private bool BatchInsertStudentAllocationOrderByOption(IEnumerable<StudentAllocationOrderByOption> allocationOrderByOption,
            Database database, DbTransaction dbTransaction, Action<double> incrementProgress)
        {
            bool success = true;

            foreach (var item in allocationOrderByOption)
            {
                if (!this.studentAllocationOrderDAL.Insert(item, database, dbTransaction))
                {
                    success = false;
                    break;
                }
                incrementProgress(1);
            }
            return success;
        }

        public bool DeleteAll()
        {
            return TransactionalAccessTemplateMethod((Database database, DbTransaction dbTransaction) =>
            {
                return this.studentAllocationOrderDAL.DeleteAllOptionAllocationOrder(database, dbTransaction);
            });
        }

        public bool DeleteByOptionCodes(List<string> optionCodes)
        {
            return TransactionalAccessTemplateMethod((Database database, DbTransaction dbTransaction) => 
            {
                return DeleteByOptionCodes(optionCodes, database, dbTransaction);
            });
        }

        /// <summary>
        /// Stops at the first option whose delete returns false; later codes are not attempted.
        /// </summary>
        private bool DeleteByOptionCodes(IEnumerable<string> optionCodes, Database database, DbTransaction dbTransaction)
        {
            foreach(var optionCode in optionCodes)
            {
                if(!this.studentAllocationOrderDAL.DeleteAllocationOrderByOption(optionCode, database, dbTransaction))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Expects a "Student No." column and an optional "&lt;key&gt; Order" column per offered
        /// option, where key is the option code or, when the code is empty, its description. For
        /// example, code "ABC" is read from "ABC Order".
        /// </summary>
        public void ImportAllocationOrder(DataTable dataTable, Action<double> reportProgressPcnt)
        {
            string studentNoColumnName = "Student No.";
            var requiredColumn = new string[] { studentNoColumnName };
            var columnName = new List<string>();
            foreach(DataColumn column in dataTable.Columns)
            {
                columnName.Add(column.ColumnName);
            }
            foreach(var column in requiredColumn)
            {
                if(!columnName.Contains(column))
                {
                    throw new Exception("Column: " + column + " is not found.");
                }
            }
            // Only rows with Offer true are used. If two options end up with the same key, the
            // later row replaces the earlier one in the map.
            var offerOptionDataRow = this.offerOptionBLL.GetOfferOptionsAndShortName().Select("Offer = True");
            var optionCodeMap = new Dictionary<string, DataRow>();
            foreach(var row in offerOptionDataRow)
            {
                string optionCode = row["Option_Code"].ToString();
                if(optionCode.Length == 0)
                {
                    optionCode = row["Description"].ToString();
                }
                optionCodeMap[optionCode] = row;
            }
            var affectedOption = new HashSet<string>();
            var modelToInsert = new List<StudentAllocationOrderByOption>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                string studentNo = dataRow[studentNoColumnName].ToString();
                foreach (var optionCode in optionCodeMap.Keys)
                {
                    string columnNameToCheck = optionCode + " Order";
                    if (dataTable.Columns.Contains(columnNameToCheck))
                    {
                        // A blank or "NA" cell means no order for that option. Any other text goes
                        // to int.Parse, which throws on a non-integer before any database work
                        // starts.
                        if (dataRow[columnNameToCheck].ToString() == "" ||
                            dataRow[columnNameToCheck].ToString() == "NA")
                        {
                            continue;
                        }
                        // The stored code comes from the option row itself, not from the column
                        // key.
                        string code = optionCodeMap[optionCode]["Option_Code"].ToString();
                        // Only options with at least one value in the file are cleared and
                        // refilled; options that are absent or all blank keep their existing
                        // orders.
                        affectedOption.Add(code);
                        modelToInsert.Add(new StudentAllocationOrderByOption(
                            studentNo, 
                            code,
                            int.Parse(dataRow[columnNameToCheck].ToString())
                        ));
                    }
                }
            }
            // With 200 rows each insert adds 1, so after 150 inserts the report is 150/200*100 =
            // 75. The cap at 99 holds 100 back until the import succeeds. With no rows, no insert
            // runs and the division is never reached.
            int total = modelToInsert.Count;
            double progress = 0.0;
            Action<double> incrementProgress = (double pcnt) =>
            {
                progress += pcnt;
                reportProgressPcnt(Math.Min(99.0, progress * 1.0 / total * 100));
            };
            // Delete and insert run in one transaction, and a failure of either throws.
            bool success = TransactionalAccessTemplateMethod((Database database, DbTransaction dbTransaction) =>
            {
                // && short-circuits, so if any delete fails, no insert runs.
                return DeleteByOptionCodes(affectedOption, database, dbTransaction)
                    && BatchInsertStudentAllocationOrderByOption(modelToInsert, database, dbTransaction, incrementProgress);
            });
            if (!success)
            {
                throw new Exception("Allocation order import failed.");
            }
            // 100 is reported only after the transactional call has succeeded.
            reportProgressPcnt(100.0);
        }
    }
}
