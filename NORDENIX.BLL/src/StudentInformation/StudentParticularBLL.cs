/*
 * Manages student particular records: reads them through the data-access object as tables, model
 * objects or sorted lookups, writes single and batch changes in transactions, imports students and
 * allocation orders from tables, and assigns or clears allocation orders. SortedList and
 * SortedListInAllocationOrder are built on first access and then reused by later calls on the same
 * instance; ImportAllocationOrder and IsAnyNullValueInAllocationOrder read that cache. Write
 * overloads without a database argument run through TransactionalAccessTemplateMethod. Overloads
 * that take a database and transaction let the import and delete steps share one transaction,
 * which is committed only after every step has run and is rolled back on any exception.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.BLL.Main;
using NORDENIX.DAL;
using NORDENIX.DAL.StudentInformation;
using NORDENIX.DAL.StudentOptions;
using NORDENIX.DAL.SubjectAllocation;
using NORDENIX.MODEL.Preparation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using NORDENIX.BLL.SubjectAllocation;

namespace NORDENIX.BLL.StudentInformation {
    public class StudentParticularBLL : BaseBLL {
        private StudentParticularDAL _studentParticularDAL;

        ApplicationSettingBLL _applicationSettingBLL;
        /// <summary>
        /// Maps student number to record and is filled lazily by the SortedList property.
        /// </summary>
        private SortedList<string, MODEL.Preparation.StudentParticular> _sortedList;

        public SortedList<string, MODEL.Preparation.StudentParticular> SortedList {
            get {
                if (_sortedList == null) {
                    _sortedList = GetSortedList();
                }
                return _sortedList;
            }
        }

        /// <summary>
        /// Maps allocation order to record and is filled lazily; students with no allocation order
        /// are left out.
        /// </summary>
        private SortedList<int, MODEL.Preparation.StudentParticular> _sortedListInAllocationOrder;

        public SortedList<int, MODEL.Preparation.StudentParticular> SortedListInAllocationOrder {
            get {
                if (_sortedListInAllocationOrder == null) {
                    _sortedListInAllocationOrder = GetSortedListInAllocationOrder();
                }
                return _sortedListInAllocationOrder;
            }
        }

        public StudentParticularBLL() {
            _studentParticularDAL = new StudentParticularDAL();
            _applicationSettingBLL = new ApplicationSettingBLL();
        }

        override protected Database GetDataBase() {
            return _studentParticularDAL.CreateDB();
        }

        /// <summary>
        /// In subject-queue allocation, allocation orders are blanked in the returned table. Every
        /// consumer built on this method, including both sorted lists and
        /// GetStudentParticularsAsEnum, therefore sees no allocation order in that mode.
        /// </summary>
        public System.Data.DataTable GetStudentParticulars() {
            var dataTable = _studentParticularDAL.GetStudentParticulars(GetDataBase());
            var allocationMethodType = _applicationSettingBLL.GetAllocationMethod();

            if (allocationMethodType == ApplicationSettingBLL.AllocationMethodType.BySubjectQueue) {
                foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                    dataRow["Allocation_Order"] = DBNull.Value;
                }
            }

            return dataTable;
        }
        
        public System.Data.DataTable GetStudentParticularsOrderByRank() {
            return _studentParticularDAL.GetStudentParticularsOrderByRank(GetDataBase());
        }

        public IEnumerable<MODEL.Preparation.StudentParticular> GetStudentParticularsOrderByRankEnum() {
            var dataTable = GetStudentParticularsOrderByRank();
            // A null table yields an empty sequence instead of throwing.
            if (dataTable == null) yield break;
            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                yield return new MODEL.Preparation.StudentParticular(dataRow);
            }
        }
        public MODEL.Preparation.StudentParticular GetStudentParticularByStudentNumber(string studentNumber) {
            return _studentParticularDAL.GetStudentParticularByStudentNumber(studentNumber, GetDataBase());
        }

        public IEnumerable<MODEL.Preparation.StudentParticular> GetStudentParticularsAsEnum() {
            var dataTable = GetStudentParticulars();
            if (dataTable == null) yield break;
            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                yield return new MODEL.Preparation.StudentParticular(dataRow);
            }
        }
        public IEnumerable<MODEL.Preparation.StudentParticular> GetStudentParticularsOrderByRankAsEnum() {
            var dataTable = GetStudentParticularsOrderByRank();
            if (dataTable == null) yield break;
            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                yield return new MODEL.Preparation.StudentParticular(dataRow);
            }
        }

        public System.Data.DataTable GetStudentsAllocationResultCount() {
            return _studentParticularDAL.GetStudentsAllocationResultCount(GetDataBase());
        }

        public System.Data.DataTable GetStudentOrderByAllocationOrder() {
            return _studentParticularDAL.GetStudentOrderByAllocationOrder(GetDataBase());
        }

        /// <summary>
        /// This reads GetStudentOrderByAllocationOrder, so rows arrive in allocation order.
        /// </summary>
        public IEnumerable<MODEL.Preparation.StudentParticular> GetStudentOrderByAllocationOrderEnum() {
            var dataTable = GetStudentOrderByAllocationOrder();
            if (dataTable == null) yield break;
            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                yield return new MODEL.Preparation.StudentParticular(dataRow);
            }
        }
        /// <summary>
        /// Keyed by student number; SortedList.Add throws ArgumentException if two rows share a
        /// number.
        /// </summary>
        public SortedList<string, MODEL.Preparation.StudentParticular> GetSortedList() {
            SortedList<string, MODEL.Preparation.StudentParticular> sortedList = new SortedList<string, MODEL.Preparation.StudentParticular>();

            var dataTable = GetStudentParticulars();
            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                var student = new MODEL.Preparation.StudentParticular(dataRow);
                sortedList.Add(student.StudentNumber, student);
            }

            return sortedList;
        }

        /// <summary>
        /// Keyed by allocation order, so enumeration runs in ascending order. Students without an
        /// order are skipped, and two students with the same order make Add throw. In subject-queue
        /// mode every order is blanked, so the result is empty.
        /// </summary>
        public SortedList<int, MODEL.Preparation.StudentParticular> GetSortedListInAllocationOrder() {
            SortedList<int, MODEL.Preparation.StudentParticular> sortedList = new SortedList<int, MODEL.Preparation.StudentParticular>();

            var dataTable = GetStudentParticulars();
            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                var student = new MODEL.Preparation.StudentParticular(dataRow);
                if (student.AllocationOrder != null) {
                    sortedList.Add(student.AllocationOrder.Value, student);
                }
            }

            return sortedList;
        }
        public bool InsertStudentParticular(MODEL.Preparation.StudentParticular studentParticular) {
            // Runs the insert through TransactionalAccessTemplateMethod, using the database and
            // transaction it passes in, and returns the delegate's result.
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction) {
                return _studentParticularDAL.InsertStudentParticular(studentParticular, database, dbTransaction);
            });
        }

        /// <summary>
        /// Uses the caller's transaction, so commit and rollback remain the caller's
        /// responsibility.
        /// </summary>
        public bool InsertStudentParticular(MODEL.Preparation.StudentParticular studentParticular, Database database, DbTransaction dbTransaction) {
            return _studentParticularDAL.InsertStudentParticular(studentParticular, database, dbTransaction);
        }

        public bool UpdateStudentParticular(MODEL.Preparation.StudentParticular studentParticular) {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction) {
                return _studentParticularDAL.UpdateStudentParticular(studentParticular, database, dbTransaction);
            });
        }

        public bool UpdateStudentParticular(MODEL.Preparation.StudentParticular studentParticular, Database database, DbTransaction dbTransaction) {
            return _studentParticularDAL.UpdateStudentParticular(studentParticular, database, dbTransaction);
        }

        /// <summary>
        /// All rows are updated in one transactional call; the delegate returns false at the first
        /// row the data layer reports as not updated and leaves the remaining rows untouched.
        /// </summary>
        public bool UpdateStudentParticulars(System.Data.DataTable studentParticulars) {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction) {
                foreach (DataRow dataRow in studentParticulars.Rows) {
                    var studentParticular = new MODEL.Preparation.StudentParticular(dataRow);
                    if (!_studentParticularDAL.UpdateStudentParticular(studentParticular, database, dbTransaction)) {
                        return false;
                    }
                }
                return true;
            });
        }

        public bool DeleteStudentParticular(string studentNumber) {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction) {
                return DeleteStudentParticular(studentNumber, database, dbTransaction);
            });
        }

        /// <summary>
        /// Removes the student's academic results, combined and single option selections and
        /// allocation results before the student row itself, all in the caller's transaction. Only
        /// the result of the final delete is returned.
        /// </summary>
        public bool DeleteStudentParticular(string studentNumber, Database database, DbTransaction dbTransaction) {
            // clear all associated tables entries
            var studentForm3SubjectAcademicResultDAL = new StudentForm3SubjectAcademicResultDAL();
            var studentSelectedCombineOptionDAL = new StudentSelectedCombineOptionDAL();
            var studentSelectedOptionDAL = new StudentSelectedOptionDAL();
            var studentAllocationResultDAL = new StudentAllocationResultDAL();

            studentForm3SubjectAcademicResultDAL.Delete(studentNumber, database, dbTransaction);
            studentSelectedCombineOptionDAL.DeleteStudentSelectedCombineOptionsByStudentNumber(studentNumber, database, dbTransaction);
            studentSelectedOptionDAL.DeleteStudentSelectedOptionsByStudentNumber(studentNumber, database, dbTransaction);
            studentAllocationResultDAL.Delete(studentNumber, database, dbTransaction);

            return _studentParticularDAL.DeleteStudentParticular(studentNumber, database, dbTransaction);
        }

        public bool DeleteAll(Database database, DbTransaction dbTransaction) {
            return _studentParticularDAL.DeleteAll(database, dbTransaction);
        }

        public bool BatchInsertStudentParticular(System.Data.DataTable studentParticulars) {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction) {
                return _studentParticularDAL.BatchInsertStudentParticular(studentParticulars, database, dbTransaction);
            });
        }

        public bool BatchUpdateAllocationOrder(System.Data.DataTable allocationOrders) {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction) {
                return _studentParticularDAL.BatchUpdateAllocationOrder(allocationOrders, database, dbTransaction);
            });
        }

        /// <summary>
        /// Checks every row before writing anything, so the first invalid row throws with nothing
        /// written; the valid orders are then applied in one transaction.
        /// </summary>
        public void ImportAllocationOrder(System.Data.DataTable dataTable, Action<double> reportProgressPcnt) {
            var STUDENT_NO = "Student No.";
            var ALLOCATION_ORDER = "Allocation Order";

            var requiredColumns = new string[] { STUDENT_NO, ALLOCATION_ORDER };

            List<string> columns = new List<string>();

            foreach (DataColumn column in dataTable.Columns) {
                columns.Add(column.ColumnName);
            }
            foreach (var requiredColumn in requiredColumns) {
                if (!columns.Contains(requiredColumn)) {
                    throw new Exception("Column: " + requiredColumn + " is not found.");
                }
            }

            // Keyed by allocation order, which both detects duplicate orders and makes the later
            // writes run in ascending order.
            var sortedList = new SortedList<int, string>();

            foreach (DataRow dataRow in dataTable.Rows) {
                var studentNumber = dataRow[STUDENT_NO].ToString().Trim();
                // Rows with a missing or blank student number are skipped, not rejected.
                if (dataRow[STUDENT_NO] == DBNull.Value || studentNumber.Length == 0) {
                    continue;
                }

                // Checked against the cached student list, so each listed student must already
                // exist.
                if (!this.SortedList.ContainsKey(studentNumber)) {
                    throw new Exception("Student number not found: " + studentNumber);
                }

                // The trimmed text must parse as an int: " 7 " gives 7, "7.5" raises the
                // not-an-integer error, and an empty cell raises the undefined error.
                var reported = int.TryParse(dataRow[ALLOCATION_ORDER].ToString().Trim(), out var value);
                if (!reported) {
                    if (dataRow[ALLOCATION_ORDER] != DBNull.Value && dataRow[ALLOCATION_ORDER].ToString().Length != 0) {
                        throw new Exception("Allocation Order is not an integer for student: " + studentNumber);
                    }
                    else {
                        throw new Exception("Allocation Order is undefined for student: " + studentNumber);
                    }
                }

                // Negative orders are rejected, while zero passes this check.
                if (value < 0) {
                    throw new Exception("Allocation Order is not a positive integer for student: " + studentNumber);
                }

                if (sortedList.ContainsKey(value)) {
                    throw new Exception("Duplicated Allocation Order: " + value);
                }

                sortedList.Add(value, studentNumber);
            }

            int total = sortedList.Count;
            int progress = 0;

            var database = GetDataBase();
            using (DbConnection dbConnection = database.CreateConnection()) {
                dbConnection.Open();
                using (DbTransaction dbTransaction = dbConnection.BeginTransaction()) {
                    try {
                        foreach (var pair in sortedList) {
                            // The order is set on the cached record object and that same object is
                            // written, so the cache holds the imported value afterwards.
                            var studentParticular = SortedList[pair.Value];
                            studentParticular.AllocationOrder = pair.Key;
                            UpdateStudentParticular(studentParticular, database, dbTransaction);

                            progress++;
                            // Progress is capped at 99 until the commit succeeds; for example, 3
                            // of 4 students done reports 75, and 100 is sent only after the
                            // transaction completes.
                            reportProgressPcnt(Math.Min(99, (progress * 1.0 / total) * 100));
                        }
                        dbTransaction.Commit();
                    }
                    catch (Exception) {
                        dbTransaction.Rollback();
                        throw;
                    }
                }
            }
            reportProgressPcnt(100);
        }

        /// <summary>
        /// Converts an import table into student records and passes them to the list overload,
        /// using the number of kept rows as the progress total.
        /// </summary>
        public void ImportStudentParticular(System.Data.DataTable dataTable, Action<double> reportProgressPcnt) {
            var STUDENT_NO = "Student No.";
            var STUDENT_NAME = "Student Name";
            var GENDER = "Gender";
            var CLASS = "Class";
            var CLASS_NO = "Class No.";
            var NEXT_YEAR_CLASS = "Next Year Class";
            var RANK = "Rank";
            var NUM_OF_ELECTIVE_SUBJECTS = "No. of Elective Subjects";

            var requiredColumns = new string[] { STUDENT_NO, STUDENT_NAME, GENDER, CLASS, CLASS_NO, NEXT_YEAR_CLASS, RANK, NUM_OF_ELECTIVE_SUBJECTS };

            List<string> columns = new List<string>();
            foreach (System.Data.DataColumn column in dataTable.Columns) {
                columns.Add(column.ColumnName);
            }
            foreach (var requiredColumn in requiredColumns) {
                if (!columns.Contains(requiredColumn)) {
                    // A missing required column stops the import before any row is read.
                    throw new NORDENIXExclamationException("Err0029", new object[] { "Column", requiredColumn, "the import file" });
                }
            }

            var studentParticulars = new List<MODEL.Preparation.StudentParticular>();

            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                var studentNumber = dataRow[STUDENT_NO].ToString().Trim();
                // Rows with a blank student number are skipped.
                if (studentNumber == null || studentNumber.Length == 0) {
                    continue;
                }
                var studentName = dataRow[STUDENT_NAME].ToString().Trim();
                // Gender is trimmed and upper-cased, so "m " is stored as "M".
                var gender = dataRow[GENDER].ToString().Trim().ToUpper();
                var classEntry = dataRow[CLASS].ToString().Trim();
                var classNoEntry = dataRow[CLASS_NO].ToString().Trim();
                var nextYearClass = dataRow[NEXT_YEAR_CLASS].ToString().Trim();
                int rank;
                // A rank or elective subject count that is not an integer, including an empty
                // cell, is stored as 0.
                if (!int.TryParse(dataRow[RANK].ToString().Trim(), out rank)) {
                    rank = 0;
                }
                int numOfElectiveSubject;
                if (!int.TryParse(dataRow[NUM_OF_ELECTIVE_SUBJECTS].ToString().Trim(), out numOfElectiveSubject)) {
                    numOfElectiveSubject = 0;
                }
                studentParticulars.Add(new MODEL.Preparation.StudentParticular(studentNumber, studentName, gender, classEntry, classNoEntry, nextYearClass, rank, null, numOfElectiveSubject));
            }

            ImportStudentParticular(studentParticulars, studentParticulars.Count, reportProgressPcnt);
        }

        /// <summary>
        /// Brings the stored students in line with the import: imported numbers that already exist
        /// are updated, new numbers are inserted, and stored students missing from the import are
        /// deleted along with their dependent rows. The sequence is enumerated twice, once to find
        /// duplicates and once to sort the students, so it must yield the same items both times.
        /// </summary>
        public void ImportStudentParticular(IEnumerable<MODEL.Preparation.StudentParticular> studentParticulars, int totalRow, Action<double> reportProgressPcnt) {
            // Check duplicated student
            HashSet<string> studentNumbers = new HashSet<string>();
            // The duplicate check covers the whole import before any database work, so one
            // repeated number stops the import with nothing changed.
            foreach (var studentParticular in studentParticulars) {
                if (studentNumbers.Contains(studentParticular.StudentNumber)) {
                    throw new NORDENIXExclamationException("Err0028", new object[] { "Reg_Number", "#" + studentParticular.StudentNumber, "import file" });
                }
                else {
                    studentNumbers.Add(studentParticular.StudentNumber);
                }
            }

            // Retrieve existing students in the database
            var studentAllocationResultBLL = new StudentAllocationResultBLL();

            // Read fresh rather than taken from the cache, because it is consumed below: each
            // matched student is removed, leaving only stored students that are absent from the
            // import.
            SortedList<string, MODEL.Preparation.StudentParticular> originalSortedList = GetSortedList();

            // Organize into three categories
            var addStudents = new Dictionary<string, MODEL.Preparation.StudentParticular>();
            var modifyStudents = new Dictionary<string, MODEL.Preparation.StudentParticular>();

            var subjectCounts = new Dictionary<string, int>();
            foreach (System.Data.DataRow dataRow in studentAllocationResultBLL.GetSubjectCountGroupByStudent().Rows) {
                var studentNumber = dataRow["Student_Number"].ToString();
                var subjectCount = (int)dataRow["Subject_Count"];
                subjectCounts[studentNumber] = subjectCount;
            }

            int progress = 0;
            foreach (var studentParticular in studentParticulars) {
                MODEL.Preparation.StudentParticular originalValue = null;
                if (originalSortedList.ContainsKey(studentParticular.StudentNumber)) {
                    originalValue = originalSortedList[studentParticular.StudentNumber];
                }

                if (originalValue != null) {
                    var numChosenSubject = subjectCounts.GetValueOrDefault(studentParticular.StudentNumber, 0);

                    // Existing students keep their stored allocation order, even though the
                    // imported record is the one written.
                    studentParticular.AllocationOrder = originalValue.AllocationOrder;
                    modifyStudents[studentParticular.StudentNumber] = studentParticular;
                    originalSortedList.Remove(studentParticular.StudentNumber);
                }
                else {
                    // Example: with stored A, B, C and imported B, C, D, B and C are updated, D is
                    // inserted, and A stays in the original list for deletion.
                    addStudents[studentParticular.StudentNumber] = studentParticular;
                }

                progress++;
                // Progress here covers only the sorting pass, measured against totalRow and capped
                // at 99; the database writes report nothing until 100 is sent after commit.
                reportProgressPcnt(Math.Min(99, (progress * 1.0 / totalRow) * 100));
            }

            var database = GetDataBase();
            using (DbConnection dbConnection = database.CreateConnection()) {
                dbConnection.Open();
                using (DbTransaction dbTransaction = dbConnection.BeginTransaction()) {
                    try {

                        // Deletes run first, then updates, then inserts, all in one transaction;
                        // any exception rolls back every step and is rethrown.
                        foreach (var key in originalSortedList.Keys) {
                            DeleteStudentParticular(key, database, dbTransaction);
                        }

                        foreach (var value in modifyStudents.Values) {
                            UpdateStudentParticular(value, database, dbTransaction);
                        }

                        foreach (var value in addStudents.Values) {
                            InsertStudentParticular(value, database, dbTransaction);
                        }

                        dbTransaction.Commit();
                    }
                    catch (Exception) {
                        dbTransaction.Rollback();
                        throw;
                    }
                }
            }

            reportProgressPcnt(100);
        }

        /// <summary>
        /// Walks the students in the order the rank query returns them, comparing each rank with
        /// the previous student's. A student whose rank differs from the one before gets the next
        /// order number, and one whose rank is equal gets null. For example, ranks 1, 2, 2, 5 give
        /// orders 1, 2, null, 3. Each student is saved in its own transaction, so a failure part
        /// way through leaves the earlier updates in place.
        /// </summary>
        public void GenerateAllocationOrder() {
            int? preRank = null;
            int allocationOrder = 1;
            foreach (var studentParticular in GetStudentParticularsOrderByRankAsEnum()) {
                if (!preRank.HasValue || studentParticular.Rank != preRank.Value) {
                    studentParticular.AllocationOrder = allocationOrder++;
                }
                else {
                    studentParticular.AllocationOrder = null;
                }
                UpdateStudentParticular(studentParticular);
                preRank = studentParticular.Rank;
            }
        }

        /// <summary>
        /// Sets every student's allocation order to null, saving each student in its own
        /// transaction.
        /// </summary>
        public void ClearAllocationOrder() {
            foreach (var studentParticular in GetStudentParticularsAsEnum()) {
                studentParticular.AllocationOrder = null;
                UpdateStudentParticular(studentParticular);
            }
        }

        /// <summary>
        /// Uses the cached list, so the answer reflects the students as read when the cache was
        /// first filled.
        /// </summary>
        public bool IsStudentParticularReady() {
            return SortedList.Count > 0;
        }

        /// <summary>
        /// Returns true if any student lacks an allocation order, and also when there are no
        /// students at all.
        /// </summary>
        public bool IsAnyNullValueInAllocationOrder() {
            if (_sortedList == null) {
                _sortedList = GetSortedList();
            }
            foreach (MODEL.Preparation.StudentParticular studentParticular in _sortedList.Values) {
                if (studentParticular.AllocationOrder == null) {
                    return true;
                }
            }
            return _sortedList.Count == 0;
        }

        /// <summary>
        /// Pairs a student number with a decimal allocation order so the two can be sorted
        /// together.
        /// </summary>
        public class StudentAllocationOrder {
            public readonly string StudentNumber;
            public readonly decimal AllocationOrder;
            public StudentAllocationOrder(string studentNumber, decimal allocationOrder) { 
                this.StudentNumber = studentNumber;
                this.AllocationOrder = allocationOrder;
            }

            public static StudentAllocationOrderComparer Comparer = new StudentAllocationOrderComparer();
            public class StudentAllocationOrderComparer : IComparer<StudentAllocationOrder> {
                /// <summary>
                /// Sorts by allocation order and breaks ties with the student number, so two
                /// students with order 3 are ordered by their numbers.
                /// </summary>
                public int Compare(StudentAllocationOrder x, StudentAllocationOrder y) {
                    if (x.AllocationOrder != y.AllocationOrder) {
                        return x.AllocationOrder.CompareTo(y.AllocationOrder);
                    } else {
                        return x.StudentNumber.CompareTo(y.StudentNumber);
                    }
                }
            }
        }
    }
}
