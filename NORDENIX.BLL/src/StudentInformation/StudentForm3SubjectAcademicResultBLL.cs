/*
 * Replaces the stored Form 3 subject list and every student's Form 3 subject scores in one
 * database transaction, taking them either from a spreadsheet-like DataTable or from ready-made
 * model objects. It also offers plain reads and single-row insert, update and delete. Each Import
 * checks all input in memory first, so bad input throws before any write. Writes then follow a
 * fixed order: delete all subjects, insert the new subjects, delete all results, insert the new
 * results, commit. Progress is reported as a percentage held at 99 or below until the commit
 * succeeds, then 100 is reported once.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.BLL.Preparation;
using NORDENIX.DAL.StudentInformation;
using NORDENIX.MODEL.Preparation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace NORDENIX.BLL.StudentInformation
{
    public class StudentForm3SubjectAcademicResultBLL : BaseBLL
    {
        /// <summary>
        /// All reads and writes go through this DAL instance, and GetDataBase also takes its
        /// Database from it.
        /// </summary>
        private StudentForm3SubjectAcademicResultDAL _studentForm3SubjectAcademicResultDAL;

        public StudentForm3SubjectAcademicResultBLL()
        {
            _studentForm3SubjectAcademicResultDAL = new StudentForm3SubjectAcademicResultDAL();
        }

        #region Database
        protected override Database GetDataBase()
        {
            return _studentForm3SubjectAcademicResultDAL.CreateDB();
        }
        #endregion

        public DataTable GetStudentForm3SubjectAcademicResults()
        {
            return _studentForm3SubjectAcademicResultDAL.GetStudentForm3SubjectAcademicResults(GetDataBase());
        }

        /// <summary>
        /// Deferred: the query runs when enumeration starts, not when this method is called. A null
        /// table yields an empty sequence.
        /// </summary>
        public IEnumerable<StudentForm3SubjectAcademicResult> GetStudentForm3SubjectAcademicResultsEnum()
        {
            DataTable studentForm3SubjectAcademicResults = GetStudentForm3SubjectAcademicResults();
            if (studentForm3SubjectAcademicResults != null)
            {
                foreach (DataRow row in studentForm3SubjectAcademicResults.Rows)
                {
                    yield return new StudentForm3SubjectAcademicResult(row);
                }
            }
        }

        #region Database transaction
        /// <summary>
        /// Standalone insert. The base class's TransactionalAccessTemplateMethod supplies the
        /// Database and transaction that the DAL call runs in.
        /// </summary>
        public bool Insert(StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentForm3SubjectAcademicResultDAL.Insert(studentForm3SubjectAcademicResult, database, dbTransaction);
            });
        }

        /// <summary>
        /// Joins a transaction owned by the caller instead of opening one. The model-based Import
        /// uses this overload so that all of its rows share one transaction.
        /// </summary>
        public bool Insert(StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult, Database database, DbTransaction dbTransaction)
        {
            return _studentForm3SubjectAcademicResultDAL.Insert(studentForm3SubjectAcademicResult, database, dbTransaction);
        }

        /// <summary>
        /// Builds the model from raw strings. The score may be null, which is how the DataTable
        /// import stores an empty cell.
        /// </summary>
        public bool Insert(string studentNumber, string form3SubjectCode, string score, Database database, DbTransaction dbTransaction)
        {
            StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult = new StudentForm3SubjectAcademicResult(studentNumber, form3SubjectCode, score);
            return _studentForm3SubjectAcademicResultDAL.Insert(studentForm3SubjectAcademicResult, database, dbTransaction);
        }

        public bool Update(StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentForm3SubjectAcademicResultDAL.Update(studentForm3SubjectAcademicResult, database, dbTransaction);
            });
        }

        public bool Delete(StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _studentForm3SubjectAcademicResultDAL.Delete(studentForm3SubjectAcademicResult, database, dbTransaction);
            });
        }

        /// <summary>
        /// Removes every result row inside the caller's transaction. Both Import methods call it
        /// after the subject list has been rebuilt and before the new results are inserted.
        /// </summary>
        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            return _studentForm3SubjectAcademicResultDAL.DeleteAll(database, dbTransaction);
        }

        #endregion
        /// <summary>
        /// Expects one row per student, with a "Student No." column and one column per subject code
        /// whose cells hold scores. For example, columns Student No., Class, ENG, MATH and a row
        /// S001, 3A, 75, blank produce subjects ENG and MATH with column positions 3 and 4. The
        /// results are S001/ENG = "75" and S001/MATH = null.
        /// </summary>
        public void Import(DataTable dataTable, Action<double> reportProgressPcnt)
        {
            string dName_StudentForm3SubjectAcademicResult_StudentNumber = "Student No.";

            string[] requiredHeader = new string[] { dName_StudentForm3SubjectAcademicResult_StudentNumber };
            List<string> columnNames = new List<string>();
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                columnNames.Add(dataColumn.ColumnName);
            }
            // Only the student number column is required. Header names are matched exactly as
            // written, and a missing header throws Err0029 before any row is read.
            foreach (string header in requiredHeader)
            {
                if (!columnNames.Contains(header))
                {
                    throw new NORDENIXExclamationException("Err0029", "Column", header, "the import file");
                }
            }

            Form3SubjectBLL form3SubjectBLL = new Form3SubjectBLL();
            StudentParticularBLL studentParticularBLL = new StudentParticularBLL();

            // Maps each student number to a map of subject code to score. The first pass adds only
            // the keys, so the second pass can fill in scores under them.
            SortedList<string, Dictionary<string, string>> dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore = new SortedList<string, Dictionary<string, string>>();

            foreach (DataRow row in dataTable.Rows)
            {
                string studentNumber = row[dName_StudentForm3SubjectAcademicResult_StudentNumber].ToString().Trim();
                // A DBNull cell turns into an empty string through ToString, so rows with a blank
                // or missing student number are skipped in both passes and contribute nothing.
                if (row[dName_StudentForm3SubjectAcademicResult_StudentNumber] != DBNull.Value && studentNumber != null && studentNumber.Length > 0)
                {
                    // Each student must already exist in the student particulars, and a number may
                    // appear on only one row. Either failure aborts the whole import.
                    if (!studentParticularBLL.SortedList.ContainsKey(studentNumber))
                    {
                        throw new NORDENIXExclamationException("Err0029", "Student", $"#{studentNumber}", "Student Particulars");
                    }

                    if (dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore.ContainsKey(studentNumber))
                    {
                        throw new NORDENIXExclamationException("Err0028", "Reg_Number", $"#{studentNumber}", "The Academic Result file");
                    }
                    else
                    {
                        dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore.Add(studentNumber, new Dictionary<string, string>());
                    }
                }
            }

            // Holds the subject codes and their one-based column positions. Only the keys of the
            // first dictionary are used, as a set.
            Dictionary<string, DBNull> dictionaryInForm3SubjectCode = new Dictionary<string, DBNull>();
            Dictionary<string, int> dictionaryInForm3SubjectCodeColumnOrdinal = new Dictionary<string, int>();
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                string form3SubjectCode = dataColumn.ColumnName.Trim();
                // A column counts as a subject when its trimmed name is not one of the four
                // descriptive headers and is 1 to 10 characters long; other names are skipped
                // without error. Two columns whose names trim to the same code make Add throw.
                if (
                    (form3SubjectCode != dName_StudentForm3SubjectAcademicResult_StudentNumber)
                    && (form3SubjectCode != "Class")
                    && (form3SubjectCode != "Student Name")
                    && (form3SubjectCode != "Class No.")
                    && (0 < form3SubjectCode.Length && form3SubjectCode.Length <= 10)
                )
                {
                    dictionaryInForm3SubjectCode.Add(form3SubjectCode, DBNull.Value);
                    // Ordinal is zero-based, so the first column in the table gives position 1.
                    dictionaryInForm3SubjectCodeColumnOrdinal.Add(form3SubjectCode, dataColumn.Ordinal + 1);
                }
            }

            // Every kept student gets an entry for every subject column, so blank cells become
            // null scores rather than missing rows.
            foreach (DataRow row in dataTable.Rows)
            {
                string studentNumber = row[dName_StudentForm3SubjectAcademicResult_StudentNumber].ToString().Trim();
                if (row[dName_StudentForm3SubjectAcademicResult_StudentNumber] != DBNull.Value && studentNumber != null && studentNumber.Length > 0)
                {
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        string form3SubjectCode = dataColumn.ColumnName.Trim();
                        if (dictionaryInForm3SubjectCode.ContainsKey(form3SubjectCode) && dictionaryInForm3SubjectCode.ContainsKey(form3SubjectCode))
                        {
                            object objectValue = row[dataColumn];
                            if (objectValue != null && objectValue != DBNull.Value)
                            {
                                dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore[studentNumber].Add(form3SubjectCode, objectValue.ToString());
                            }
                            else
                            {
                                dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore[studentNumber].Add(form3SubjectCode, null);
                            }
                        }
                    }
                }
            }

            // Checking is complete. From here on, all writes share one connection and one
            // transaction.
            Database database = GetDataBase();
            using (DbConnection dbConnection = database.CreateConnection())
            {
                dbConnection.Open();

                // Counts one step per subject insert, one per student, and one for each of the two
                // DeleteAll calls. With 5 subjects and 40 students that is 47 steps, so the first
                // step reports about 2.1%.
                int firstProgress = dictionaryInForm3SubjectCode.Keys.Count + dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore.Keys.Count + 2;
                int currentProgress = 0;

                using (DbTransaction dbTransaction = dbConnection.BeginTransaction())
                {
                    try
                    {
                        // Subjects are replaced before results, so the new subject codes already
                        // exist in this transaction when the results that use them are inserted.
                        form3SubjectBLL.DeleteAll(database, dbTransaction);
                        currentProgress++;
                        reportProgressPcnt(Math.Min(99, (currentProgress * 100d) / firstProgress));

                        foreach (string form3SubjectCode in dictionaryInForm3SubjectCode.Keys)
                        {
                            form3SubjectBLL.Insert(new Form3Subject(form3SubjectCode, form3SubjectCode, dictionaryInForm3SubjectCodeColumnOrdinal[form3SubjectCode]), database, dbTransaction);
                            currentProgress++;
                            reportProgressPcnt(Math.Min(99, (currentProgress * 100d) / firstProgress));
                        }

                        DeleteAll(database, dbTransaction);
                        currentProgress++;
                        reportProgressPcnt(Math.Min(99, (currentProgress * 100d) / firstProgress));

                        foreach (string studentNumber in dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore.Keys)
                        {
                            foreach (string form3SubjectCode in dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore[studentNumber].Keys)
                            {
                                string score = dictionaryInStudentNumberToDictionaryInForm3SubjectCodeToScore[studentNumber][form3SubjectCode];
                                // Inserts one row per student and subject, null scores included.
                                // Progress advances once per student, not once per insert.
                                Insert(studentNumber, form3SubjectCode, score, database, dbTransaction);
                            }
                            currentProgress++;
                            reportProgressPcnt(Math.Min(99, (currentProgress * 100d) / firstProgress));
                        }

                        dbTransaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Any failure undoes every delete and insert of this import, so the
                        // previous subjects and results stay in place; the exception is then
                        // rethrown to the caller.
                        dbTransaction.Rollback();
                        throw;
                    }
                }
            }

            // Reached only after a successful commit. An exception skips this line, so the caller
            // never sees 100 for a failed import.
            reportProgressPcnt(100);
        }

        /// <summary>
        /// Runs the same delete-and-reinsert sequence from model objects. Both sequences are
        /// enumerated twice, once to check and once to write, so they must yield the same items
        /// each time.
        /// </summary>
        public void Import(IEnumerable<Form3Subject> subjects, IEnumerable<StudentForm3SubjectAcademicResult> results, Action<double> reportProgress)
        {
            Form3SubjectBLL form3SubjectBLL = new Form3SubjectBLL();
            StudentParticularBLL studentParticularBLL = new StudentParticularBLL();

            int firstProgress = 0;

            // Subject codes must be unique across the subject list; a repeated code throws
            // Err0028.
            List<string> subjectUniqueId = new List<string>();
            foreach (Form3Subject subject in subjects)
            {
                if (subjectUniqueId.Contains(subject.Form3SubjectCode))
                {
                    throw new NORDENIXExclamationException("Err0028", "Subject_Code", subject.Form3SubjectCode, "Academic Subject file");
                }
                else
                {
                    subjectUniqueId.Add(subject.Form3SubjectCode);
                    firstProgress++;
                }
            }

            List<string> resultUniqueId = new List<string>();
            // Each result must name a subject from the list above and an existing student, and
            // each pair of student number and subject code may appear only once. Any violation
            // throws before the database is touched.
            foreach (StudentForm3SubjectAcademicResult result in results)
            {
                if (!subjectUniqueId.Contains(result.Form3SubjectCode))
                {
                    throw new NORDENIXExclamationException("Err1002", result.Form3SubjectCode);
                }
                if (!studentParticularBLL.SortedList.ContainsKey(result.StudentNumber))
                {
                    throw new NORDENIXExclamationException("Err0029", "Student", $"#{result.StudentNumber}", "Student Particulars");
                }
                if (resultUniqueId.Contains(result.StudentNumber.Trim() + result.Form3SubjectCode.Trim()))
                {
                    throw new NORDENIXExclamationException("Err1001", $"#{result.StudentNumber.Trim()}", result.Form3SubjectCode.Trim());
                }
                else
                { 
                    resultUniqueId.Add(result.StudentNumber.Trim() + result.Form3SubjectCode.Trim());
                    firstProgress++;
                }
            }

            Database database = GetDataBase();



            // Counts one step per subject and one per result, plus the two DeleteAll calls. For
            // example, 4 subjects and 20 results give 26 steps, so each step adds about 3.8%.
            int totalProgress = firstProgress + 2;
            int currentProgress = 0;
            using (DbConnection dbConnection = database.CreateConnection())
            {
                dbConnection.Open();
                using (DbTransaction dbTransaction = dbConnection.BeginTransaction())
                {
                    try
                    {
                        form3SubjectBLL.DeleteAll(database, dbTransaction);
                        currentProgress++;
                        reportProgress(Math.Min(99, (currentProgress * 100d) / totalProgress));

                        foreach (Form3Subject subject in subjects)
                        {
                            form3SubjectBLL.Insert(subject, database, dbTransaction);
                            currentProgress++;
                            reportProgress(Math.Min(99, (currentProgress * 100d) / totalProgress));
                        }

                        DeleteAll(database, dbTransaction);
                        currentProgress++;
                        reportProgress(Math.Min(99, (currentProgress * 100d) / totalProgress));

                        foreach (StudentForm3SubjectAcademicResult result in results)
                        {
                            Insert(result, database, dbTransaction);
                            currentProgress++;
                            reportProgress(Math.Min(99, (currentProgress * 100d) / totalProgress));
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

            reportProgress(100);

        }
    }

}
