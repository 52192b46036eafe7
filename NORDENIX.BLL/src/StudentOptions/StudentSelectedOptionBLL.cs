/*
 * Stores each student's ranked option choices and, for students who chose a combined option, their
 * ranked subject combinations. Choices come in through a spreadsheet-like DataTable import and go
 * out as tables, model sequences and dictionaries. Import checks everything against student
 * particulars, offered options and enabled combinations in memory before any write. It then runs
 * two transactions on one connection. The first replaces all selected options; the rows it wrote
 * are then re-read so the combinations can be attached to them, and the second transaction
 * replaces all selected combinations. A dictionary keyed by student and sorted by priority is
 * built lazily and cached for the life of the instance, and IsStudentOptionsReady reads that
 * cache.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.DAL.StudentOptions;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace NORDENIX.BLL.StudentOptions
{
    public class StudentSelectedOptionBLL : BaseBLL
    {
        private StudentSelectedOptionDAL _studentSelectedOptionDAL;
        private StudentParticularBLL _studentParticularBLL;
        /// <summary>
        /// Holds the cache behind DictionaryInStudentOrderByPriority. It is null until first read
        /// and is never cleared afterwards, so an Import through this instance does not rebuild it.
        /// </summary>
        private Dictionary<string, List<StudentSelectedOption>> _dictionaryInStudentOrderByPriority;

        public StudentSelectedOptionBLL()
            : this(new StudentParticularBLL())
        { }
        /// <summary>
        /// Accepts a StudentParticularBLL so a caller can share one instance along with its student
        /// list. The parameterless constructor creates a new one instead.
        /// </summary>
        public StudentSelectedOptionBLL(StudentParticularBLL studentParticularBLL)
        {
            this._studentSelectedOptionDAL = new StudentSelectedOptionDAL();
            this._studentParticularBLL = studentParticularBLL;
        }

        /// <summary>
        /// The first access runs the query and builds the dictionary. Later accesses return the
        /// same object, so any change a caller makes to it persists.
        /// </summary>
        public Dictionary<string, List<StudentSelectedOption>> DictionaryInStudentOrderByPriority
        {
            get
            {
                if (_dictionaryInStudentOrderByPriority == null)
                {
                    _dictionaryInStudentOrderByPriority = GetDictionaryInStudentOrderByPriority();
                }
                return _dictionaryInStudentOrderByPriority;
            }
        }


        #region Database
        protected override Database GetDataBase()
        {
            return _studentSelectedOptionDAL.CreateDB();
        }
        #endregion
        public DataTable GetStudentSelectedOptions()
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptions(GetDataBase());
        }
        public DataTable GetStudentSelectedOptionAndOfferOptionsByTrueOffer()
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptionAndOfferOptionsByTrueOffer(GetDataBase());
        }
        public DataTable GetStudentSelectedOptionsByStudentNumber(string studentNumber)
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptionsByStudentNumber(studentNumber, GetDataBase());
        }
        /// <summary>
        /// Alias of GetStudentSelectedOptionsByStudentNumber; both names return the same table.
        /// </summary>
        public DataTable GetOptionsByStudent(string studentNumber)
        {
            return GetStudentSelectedOptionsByStudentNumber(studentNumber);
        }

        public StudentSelectedOption GetStudentSelectedOptionByStudentNumberAndOptionCode(string studentNumber, string optionCode)
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptionByStudentNumberAndOptionCode(studentNumber, optionCode, GetDataBase());
        }
        public DataTable GetStudentSelectedOptionsByOptionCode(string optionCode)
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptionsByOptionCode(optionCode, GetDataBase());
        }
        /// <summary>
        /// Deferred: the query runs when enumeration starts, and a null table gives an empty
        /// sequence.
        /// </summary>
        public IEnumerable<StudentSelectedOption> GetStudentSelectedOptionsByStudentEnum(string studentNumber)
        {
            DataTable studentSelectedOptions = GetStudentSelectedOptionsByStudentNumber(studentNumber);
            if (studentSelectedOptions != null)
            {
                foreach (DataRow row in studentSelectedOptions.Rows)
                {
                    yield return new StudentSelectedOption(row);
                }
            }
        }
        public IEnumerable<StudentSelectedOption> GetOptionsByStudentEnum(string studentNumber)
        {
            return GetStudentSelectedOptionsByStudentEnum(studentNumber);
        }
        public DataTable GetStudentSelectedOptionsAndOfferOptions()
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptionsAndOfferOptions(GetDataBase());
        }
        public DataTable GetStudentSelectedOptionsAndCombines()
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptionsAndCombines(GetDataBase());
        }
        public DataTable GetStudentSelectedOptionsAndCombinesAndShortName()
        {
            return _studentSelectedOptionDAL.GetStudentSelectedOptionsAndCombinesAndShortName(GetDataBase());
        }
        #region Dictionary
        /// <summary>
        /// Keyed by SelectedOptionID. Add throws if the table holds two rows with the same ID.
        /// </summary>
        public Dictionary<int, StudentSelectedOption> GetDictionaryInSelectedOptionIDByStudent(string studentNumber)
        {
            Dictionary<int, StudentSelectedOption> dictionaryStudentSelectedOption = new Dictionary<int, StudentSelectedOption>();
            foreach (DataRow row in GetStudentSelectedOptionsByStudentNumber(studentNumber).Rows)
            {
                StudentSelectedOption studentSelectedOption = new StudentSelectedOption(row);
                dictionaryStudentSelectedOption.Add(studentSelectedOption.SelectedOptionID, studentSelectedOption);
            }
            return dictionaryStudentSelectedOption;
        }
        /// <summary>
        /// Keyed by option code. If two rows share a code, the later row overwrites the earlier
        /// one.
        /// </summary>
        public Dictionary<string, StudentSelectedOption> GetDictionaryInOptionCodeByStudent(string studentNumber)
        {
            Dictionary<string, StudentSelectedOption> dictionaryStudentSelectedOption = new Dictionary<string, StudentSelectedOption>();
            foreach (DataRow row in GetStudentSelectedOptionsByStudentNumber(studentNumber).Rows)
            {
                StudentSelectedOption studentSelectedOption = new StudentSelectedOption(row);
                dictionaryStudentSelectedOption[studentSelectedOption.OptionCode] = studentSelectedOption;
            }
            return dictionaryStudentSelectedOption;
        }

        /// <summary>
        /// Key = OptionCode
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<StudentSelectedOption>> GetDictionaryInOptionCode()
        {
            // Groups every student's selected options by option code, keeping table row order
            // within each list.
            Dictionary<string, List<StudentSelectedOption>> dictionaryStudentSelectedOption = new Dictionary<string, List<StudentSelectedOption>>();

            foreach (DataRow row in GetStudentSelectedOptions().Rows)
            {
                StudentSelectedOption studentSelectedOption = new StudentSelectedOption(row);
                if (!dictionaryStudentSelectedOption.ContainsKey(studentSelectedOption.OptionCode))
                {
                    dictionaryStudentSelectedOption[studentSelectedOption.OptionCode] = new List<StudentSelectedOption>();
                }
                dictionaryStudentSelectedOption[studentSelectedOption.OptionCode].Add(studentSelectedOption);
            }
            return dictionaryStudentSelectedOption;
        }

        /// <summary>
        /// Key = Student Number
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<StudentSelectedOption>> GetDictionaryInStudentOrderByPriority()
        {
            // Every known student gets an empty list first, so students with no choices still
            // appear. A lookup by a known student number then returns an empty list instead of
            // throwing.
            Dictionary<string, List<StudentSelectedOption>> result = new Dictionary<string, List<StudentSelectedOption>>();

            foreach (StudentParticular studentParticular in _studentParticularBLL.GetStudentParticularsAsEnum())
            {
                result[studentParticular.StudentNumber] = new List<StudentSelectedOption>();
            }

            foreach (DataRow row in GetStudentSelectedOptions().Rows)
            {
                StudentSelectedOption item = new StudentSelectedOption(row);
                // A selected-option row whose student number is not among the particulars has no
                // list here, so the indexer throws KeyNotFoundException.
                result[item.StudentNumber].Add(item);
            }

            foreach (List<StudentSelectedOption> options in result.Values)
            {
                // Sorts each list by ascending priority; a list read in priorities 3, 1, 2 ends as
                // 1, 2, 3.
                options.Sort((x, y) => x.Priority - y.Priority);
            }
            return result;
        }

        #endregion


        #region Database transaction

        public bool InsertStudentSelectedOption(StudentSelectedOption studentSelectedOption)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentSelectedOptionDAL.InsertStudentSelectedOption(studentSelectedOption, database, dbTransaction);
            });
        }

        /// <summary>
        /// Joins the caller's transaction instead of opening one. Import uses this overload for
        /// every option row.
        /// </summary>
        internal bool InsertStudentSelectedOption(StudentSelectedOption studentSelectedOption, Database database, DbTransaction dbTransaction)
        {
            return _studentSelectedOptionDAL.InsertStudentSelectedOption(studentSelectedOption, database, dbTransaction);
        }

        public bool InsertStudentSelectedOption(string studentNumber, string optionCode, short prioritize)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentSelectedOptionDAL.InsertStudentSelectedOption(studentNumber, optionCode, prioritize, database, dbTransaction);
            });
        }


        public bool DeleteStudentSelectedOptionsByStudentNumber(string studentNumber)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentSelectedOptionDAL.DeleteStudentSelectedOptionsByStudentNumber(studentNumber, database, dbTransaction);
            });
        }

        /// <summary>
        /// Deletes every student's selected options inside the caller's transaction. Import calls
        /// it before reinserting.
        /// </summary>
        internal bool DeleteAllStudentSelectedOption(Database database, DbTransaction dbTransaction)
        {
            return _studentSelectedOptionDAL.DeleteAllStudentSelectedOption(database, dbTransaction);
        }
        #endregion

        /// <summary>
        /// Expects a "Student No." column plus columns named by option or combination codes, whose
        /// cells hold the student's priority numbers. Blank, zero or non-numeric cells mean the
        /// item was not chosen. Priorities only need to be distinct within a student, not
        /// consecutive: cells A=5, B=2, C=0.5 are sorted and renumbered from 1, becoming C=1, B=2,
        /// A=3.
        /// </summary>
        public void Import(DataTable dataTable, Action<double> reportProgressPcnt)
        {
            string dName_StudentSelectedOption_RegNumber = "Student No.";
            string[] requiredHeader = new string[] { dName_StudentSelectedOption_RegNumber };
            List<string> columnNames = new List<string>();
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                columnNames.Add(dataColumn.ColumnName);
            }
            // Header names are matched exactly as written. A missing student number column throws
            // before any row is read.
            foreach (string header in requiredHeader)
            {
                if (!columnNames.Contains(header))
                {
                    throw new Exception($"Column: {header} is not found.");
                }
            }

            OfferOptionBLL offerOptionBLL = new OfferOptionBLL();
            CombineOptionBLL combineOptionBLL = new CombineOptionBLL();
            CombineOptionTreeBLL combineOptionTreeBLL = new CombineOptionTreeBLL();
            StudentSelectedCombineOptionBLL studentSelectedCombineOptionBLL = new StudentSelectedCombineOptionBLL();
            CombineElectiveSubjectTreeBLL combineElectiveSubjectTreeBLL = new CombineElectiveSubjectTreeBLL();

            bool isInsertCombine = true;
            foreach (OfferOption offerOption in offerOptionBLL.SortedListInOptionCode.Values)
            {
                if (offerOption.Offer)
                {
                    if (offerOption.Type == OfferOptionType.C)
                    {
                        isInsertCombine = true;
                        break;
                    }
                }
            }

            // Only options marked as offered can be chosen. Columns naming any other code are
            // ignored.
            Dictionary<string, OfferOption> dictionaryOutInOptionCodeOfferOption = new Dictionary<string, OfferOption>();
            foreach (OfferOption offerOption in offerOptionBLL.SortedListInOptionCode.Values)
            {
                if (offerOption.Offer)
                {
                    dictionaryOutInOptionCodeOfferOption[offerOption.OptionCode] = offerOption;
                }
            }
            // A combination is enabled only when every subject in its tree maps to an offered
            // option. Both lookups here throw if their key is absent from the list they index.
            Dictionary<string, CombineOption> dictionaryOutInOptionCodeCombineOption = new Dictionary<string, CombineOption>();
            foreach (CombineOption combineOption in combineOptionBLL.SortedList.Values)
            {
                bool isEnable = true;
                foreach (string subjectCode in combineOptionTreeBLL.DictionaryInCombineOption[combineOption.CombineOptionCode])
                {
                    if (!offerOptionBLL.SortedListInSubjectCode[subjectCode].Offer)
                    {
                        isEnable = false;
                    }
                }
                if (isEnable)
                {
                    dictionaryOutInOptionCodeCombineOption[combineOption.CombineOptionCode] = combineOption;
                }
            }

            // Becomes true once the student picks an offered option of type C. Only those students
            // later get combination rows.
            Dictionary<string, bool> dictionaryStudentIsElective = new Dictionary<string, bool>();

            // Holds each student's chosen options and chosen combinations, keyed by the priority
            // value from the cell, so each SortedList iterates in ascending priority.
            Dictionary<string, SortedList<decimal, OfferOption>> dictionaryInStudentSelectedOptionSortedListOfferOption = new Dictionary<string, SortedList<decimal, OfferOption>>();
            Dictionary<string, SortedList<decimal, CombineOption>> dictionaryInStudentSelectedOptionSortedListCombineOption = new Dictionary<string, SortedList<decimal, CombineOption>>();
            foreach (DataRow row in dataTable.Rows)
            {
                string studentNumber = row[dName_StudentSelectedOption_RegNumber].ToString().Trim();
                if (row[0] != DBNull.Value && studentNumber.Length > 0)
                {
                    // Every student number must exist in the student particulars and appear on
                    // only one row. Otherwise the whole import stops before any write.
                    if (!_studentParticularBLL.SortedList.ContainsKey(studentNumber))
                    {
                        throw new Exception($"Student: {studentNumber} is not found.");
                    }

                    if (dictionaryInStudentSelectedOptionSortedListOfferOption.ContainsKey(studentNumber) || dictionaryInStudentSelectedOptionSortedListCombineOption.ContainsKey(studentNumber))
                    {
                        throw new Exception($"Duplicated Student: {studentNumber}.");
                    }
                    else
                    {
                        dictionaryStudentIsElective[studentNumber] = false;
                        dictionaryInStudentSelectedOptionSortedListOfferOption[studentNumber] = new SortedList<decimal, OfferOption>();
                        dictionaryInStudentSelectedOptionSortedListCombineOption[studentNumber] = new SortedList<decimal, CombineOption>();
                    }

                    // Every column is scanned, including the student number column. Its name is
                    // looked up like any other, so it is skipped unless some option or combination
                    // code equals that header.
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        string priorityText = row[dataColumn].ToString().Trim();
                        if (row[dataColumn] != DBNull.Value && priorityText.Length > 0 && decimal.TryParse(priorityText, out decimal priority) && priority != 0)
                        {
                            string optionCode = dataColumn.ColumnName.Trim();

                            OfferOption offerOption = null;
                            CombineOption combineOption = null;
                            // Offered options are checked before combinations, so a code present
                            // in both is treated as a single option.
                            if (dictionaryOutInOptionCodeOfferOption.TryGetValue(optionCode, out offerOption))
                            {
                                //single subject
                                if (dictionaryInStudentSelectedOptionSortedListOfferOption[studentNumber].ContainsKey(priority))
                                {
                                    throw new Exception($"Duplicated Offer Option Priority Value: {priority} for student: {studentNumber}");
                                }
                                dictionaryInStudentSelectedOptionSortedListOfferOption[studentNumber][priority] = offerOption;
                                if (offerOption.Type == OfferOptionType.C)
                                {
                                    dictionaryStudentIsElective[studentNumber] = true;
                                }
                            }
                            else if (dictionaryOutInOptionCodeCombineOption.TryGetValue(optionCode, out combineOption))
                            {
                                // combine
                                if (isInsertCombine)
                                {
                                    // Two cells with the same priority value in one student's row
                                    // throw, checked separately for options and for combinations.
                                    // Values that are equal after parsing, such as 1 and 1.0,
                                    // count as duplicates.
                                    if (dictionaryInStudentSelectedOptionSortedListCombineOption[studentNumber].ContainsKey(priority))
                                    {
                                        throw new Exception($"Duplicated Combine Option Priority Value: {priority} for student: {studentNumber}");
                                    }
                                    dictionaryInStudentSelectedOptionSortedListCombineOption[studentNumber][priority] = combineOption;
                                }
                            }
                        }
                    }
                }
            }

            // Counts one step for the first delete, one per student for the option inserts, one
            // per student for the combination pass, and one per combination choice. For example,
            // 30 students with 2 combinations each give 1 + 30 + 30 + 60 = 121.
            var firstProgress = 1 + dictionaryInStudentSelectedOptionSortedListOfferOption.Count + dictionaryInStudentSelectedOptionSortedListCombineOption.Count;
            foreach (KeyValuePair<string, SortedList<decimal, CombineOption>> item in dictionaryInStudentSelectedOptionSortedListCombineOption)
            {
                firstProgress += item.Value.Count;
            }
            var currentProgress = 0;


            Database database = GetDataBase();
            using (DbConnection dbConnection = database.CreateConnection())
            {
                dbConnection.Open();
                using (DbTransaction dbTransaction = dbConnection.BeginTransaction())
                {
                    try
                    {
                        // Delete All
                        DeleteAllStudentSelectedOption(database, dbTransaction);
                        currentProgress++;
                        reportProgressPcnt(Math.Min(99, currentProgress * 100d / firstProgress));

                        // Insert 
                        foreach (KeyValuePair<string, SortedList<decimal, OfferOption>> item in dictionaryInStudentSelectedOptionSortedListOfferOption)
                        {
                            // Rows are written with the student number held in the particulars,
                            // looked up by the trimmed text from the cell.
                            StudentParticular studentParticular = _studentParticularBLL.SortedList[item.Key];

                            // Priorities restart at 1 for each student and count up in sorted
                            // order, so gaps and fractional cell values disappear from the stored
                            // numbers.
                            short priority = 1;
                            foreach (KeyValuePair<decimal, OfferOption> priorityItem in item.Value)
                            {
                                StudentSelectedOption studentSelectedOption = new StudentSelectedOption()
                                {
                                    StudentNumber = studentParticular.StudentNumber,
                                    Priority = priority++,
                                    OptionCode = priorityItem.Value.OptionCode,
                                };

                                InsertStudentSelectedOption(studentSelectedOption, database, dbTransaction);
                            }

                            currentProgress++;
                            reportProgressPcnt(Math.Min(99, currentProgress * 100d / firstProgress));
                        }

                        // Committed before the combination pass, so the rows re-read below, with
                        // their SelectedOptionID values, are the ones just inserted.
                        dbTransaction.Commit();
                    }
                    catch (Exception)
                    {
                        dbTransaction.Rollback();
                        throw;
                    }
                }

                // Combination rows are built in memory between the two transactions, and the
                // second transaction writes all of them or none.
                List<StudentSelectedCombineOption> studentSelectedCombineOptions = new List<StudentSelectedCombineOption>();

                // Reads all selected options through the shared Database, outside any transaction,
                // to find each elective student's combined-option row.
                DataTable studentSelectedOptionDataTable = _studentSelectedOptionDAL.GetStudentSelectedOptions(database);
                foreach (KeyValuePair<string, SortedList<decimal, CombineOption>> item in dictionaryInStudentSelectedOptionSortedListCombineOption)
                {
                    // Combination choices are kept only for students who picked the combined
                    // option. Other students' combination columns are dropped and add no progress
                    // step.
                    if (dictionaryStudentIsElective[item.Key])
                    {
                        StudentSelectedOption studentSelectedOption = null;

                        // Filters by student number, doubling any single quote so the value stays
                        // a valid string literal in the Select expression.
                        foreach (DataRow row in studentSelectedOptionDataTable.Select("Student_Number = '" + item.Key.Replace("'", "''") + "'"))
                        {
                            StudentSelectedOption unit = new StudentSelectedOption(row);
                            // Combinations are attached to the first combined option row returned
                            // for the student.
                            if (offerOptionBLL.SortedListInOptionCode[unit.OptionCode].Type == OfferOptionType.C)
                            {
                                studentSelectedOption = unit;
                                break;
                            }
                        }

                        // If no type C row is found for the student, none of that student's
                        // combinations are kept, but the progress step below still counts.
                        if (studentSelectedOption != null)
                        {
                            // Combination priorities are renumbered from 1 in ascending cell-value
                            // order, the same way as options.
                            short prioritize = 1;
                            foreach (KeyValuePair<decimal, CombineOption> priorityItem in item.Value)
                            {
                                StudentSelectedCombineOption studentSelectedCombineOption = new StudentSelectedCombineOption()
                                {
                                    StudentNumber = item.Key,
                                    SelectedOptionID = studentSelectedOption.SelectedOptionID,
                                    CombineOptionCode = priorityItem.Value.CombineOptionCode,
                                    Prioritize = prioritize++,
                                };
                                studentSelectedCombineOptions.Add(studentSelectedCombineOption);
                            }
                        }
                        currentProgress++;
                        reportProgressPcnt(Math.Min(99, currentProgress * 100d / firstProgress));
                    }
                }

                // This is a separate transaction. If it rolls back, the selected options committed
                // above remain and the previous combination rows are kept.
                using (DbTransaction dbTransaction = dbConnection.BeginTransaction())
                {
                    try
                    {
                        // All existing combinations are removed even when the new list is empty.
                        studentSelectedCombineOptionBLL.DeleteAll(database, dbTransaction);
                        foreach (StudentSelectedCombineOption studentSelectedCombineOption in studentSelectedCombineOptions)
                        {
                            studentSelectedCombineOptionBLL.Insert(studentSelectedCombineOption, database, dbTransaction);
                            currentProgress++;
                            reportProgressPcnt(Math.Min(99, currentProgress * 100d / firstProgress));
                        }
                        dbTransaction.Commit();
                    }
                    catch (Exception)
                    {
                        dbTransaction.Rollback();
                        throw;
                    }
                }
            }

            // Reported only after both transactions have committed.
            reportProgressPcnt(100);
        }

        /// <summary>
        /// Returns false when there are no students; otherwise it returns true as soon as at least
        /// one student has one or more selected options. It reads the cached dictionary, so options
        /// written after that cache was first built are not seen.
        /// </summary>
        public bool IsStudentOptionsReady()
        {
            if(_studentParticularBLL.SortedList.Values.Count == 0)
            {
                return false;
            }

            int studentHaveOptions = 0;
            foreach(StudentParticular studentParticular in _studentParticularBLL.SortedList.Values)
            {
                if (DictionaryInStudentOrderByPriority[studentParticular.StudentNumber].Count > 0)
                {
                    studentHaveOptions++;
                }
            }
            return studentHaveOptions > 0;
        }
    }
}
