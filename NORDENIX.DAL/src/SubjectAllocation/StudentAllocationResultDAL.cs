/*
 * Reads and writes student allocation result rows through stored procedures; each row ties a
 * student number to a subject group code and carries manual assignment, subject sequence and fixed
 * flags. Builders for student numbers, subject group codes and classes come from
 * StudentParticularDAL and SubjectGroupDAL, while the flag and sequence builders live here, so one
 * row's parameters come from three classes. Queries return the first result table, or for counts a
 * scalar converted to int, and run without a transaction. Writes take the caller's transaction.
 * Insert, UpdateFix and the pair Delete succeed only on exactly one affected row, while the other
 * deletes succeed on any positive count.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.StudentInformation;
using NORDENIX.DAL.Main;
using NORDENIX.MODEL.SubjectAllocation;

namespace NORDENIX.DAL.SubjectAllocation
{
    /// <summary>
    /// This class contains all the methods for data layer operations related
    /// to AC_STU_ALLOCATION_RESULT.
    /// </summary>
    public class StudentAllocationResultDAL : BaseDAL
    {
        #region StoredProcedure names

        /// <summary>
        /// Stored procedure names used by the methods below; each must match a procedure in the
        /// database by exact name.
        /// </summary>
        private const string _SPGetStudentAllocationResults = "AccessControl_GetStudentAllocationResults";
        private const string _SPGetStudentAllocationResultsByManualAssignment = "AccessControl_GetStudentAllocationResultsByManualAssignment";
        private const string _SPGetSubjectCountGroupByStudent = "AccessControl_GetSubjectCountGroupByStudent";
        private const string _SPGetStudentCountGroupBySubject = "AccessControl_GetStudentCountGroupBySubject";
        private const string _SPGetStudentNumbersBySubjectGroupCode = "AccessControl_GetStudentNumbersBySubjectGroupCode";
        private const string _SPGetStudentNumbersByElectiveSubjectCode = "AccessControl_GetStudentNumbersByElectiveSubjectCode";
        private const string _SPGetSubjectGroupCodesByStudent = "AccessControl_GetSubjectGroupCodesByStudent";
        private const string _SPGetStudentCountBySubjectGroupCode = "AccessControl_GetStudentCountBySubjectGroupCode";
        private const string _SPGetSubjectCountByStudentNumber = "AccessControl_GetSubjectCountByStudentNumber";
        private const string _SPGetAllocationResultsForTimetableReport = "AccessControl_GetAllocationResultsForTimetableReport";
        private const string _SPInsertStudentAllocationResult = "AccessControl_InsertStudentAllocationResult";
        private const string _SPDeleteStudentAllocationResult = "AccessControl_DeleteStudentAllocationResult";
        private const string _SPFixStudentAllocationResults = "AccessControl_UpdateStudentAllocationResults";
        private const string _SPDeleteAllStudentAllocationResult = "AccessControl_DeleteAllStudentAllocationResult";
        private const string _SPDeleteAllStudentAllocationResultExceptFixed = "AccessControl_DeleteAllStudentAllocationResultExceptFixed";
        private const string _SPDeleteStudentAllocationResultByStudentNumber = "AccessControl_DeleteStudentAllocationResultByStudentNumber";
        private const string _SPGetStudentAllocationWithBlock = "AccessControl_GetStudentAllocationWithBlock";
        
        #endregion

        #region CreateDB_InsertDbParameters_UpdateDbParameters_DeleteDbParameters

        /// <summary>
        /// This method creates a Database instance.
        /// </summary>
        public Database CreateDB()
        {
            // Returns BaseDAL's main database, which callers pass to each method here, along with
            // their transaction for writes.
            return CreateMainDB();
        }

        /// <summary>
        /// This method create manual assignment db parameter.
        /// </summary>
        public static OleDbParameter CreateManualAssignmentDbParameter(StudentAllocationResult studentAllocResult)
        {
            // Manual assignment is sent as an OleDb Boolean. This overload reads the flag from a
            // result row for Insert, and the bool overload below serves the filter query.
            OleDbParameter ManualAssignmentDbParameter = new OleDbParameter("@Manual_Assignment", OleDbType.Boolean);
            ManualAssignmentDbParameter.Value = studentAllocResult.ManualAssignment;
            return ManualAssignmentDbParameter;
        }

        /// <summary>
        /// This method create manual assignment db parameter.
        /// </summary>
        public static OleDbParameter CreateManualAssignmentDbParameter(bool ManualAssignment)
        {
            // Used by GetStudentAllocationResultsByManualAssignment, where only the flag itself is
            // known.
            OleDbParameter ManualAssignmentDbParameter = new OleDbParameter("@Manual_Assignment", OleDbType.Boolean);
            ManualAssignmentDbParameter.Value = ManualAssignment;
            return ManualAssignmentDbParameter;
        }

        public static OleDbParameter CreateSubjectSeqDbParameter(StudentAllocationResult studentAllocResult)
        {
            // The subject sequence is sent as a 32-bit integer, taken as is from the result row.
            OleDbParameter SubjectSeqDbParameter = new OleDbParameter("@Subject_Seq", OleDbType.Integer);
            SubjectSeqDbParameter.Value = studentAllocResult.SubjectSeq;
            return SubjectSeqDbParameter;
        }

        public static OleDbParameter CreateFixedDbParameter(StudentAllocationResult studentAllocResult)
        {
            // The @Fixed parameter is filled from the Pinned property, so the two names refer to
            // the same flag; UpdateFix sends it as its only non-key field apart from the common
            // fields.
            OleDbParameter FixedDbParameter = new OleDbParameter("@Fixed", OleDbType.Boolean);
            FixedDbParameter.Value = studentAllocResult.Pinned;
            return FixedDbParameter;
        }

        /// <summary>
        /// This method gets count of subjects groups by student that have overlapping.
        /// </summary>
        public DataTable GetSubjectCountGroupByStudent(Database database)
        {
            // Reads the first result table of the per-student subject count procedure, with no
            // parameters.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSubjectCountGroupByStudent);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method gets count of students by subject groups that have overlapping.
        /// </summary>
        public DataTable GetStudentCountGroupBySubject(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentCountGroupBySubject);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetStudentNumbersBySubjectGroupCode(string subjectGroupCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentNumbersBySubjectGroupCode);
            // The group code is trimmed and then built with SubjectGroupDAL's parameter builder,
            // which sets its type and size.
            dbCommand.Parameters.Add(SubjectGroupDAL.CreateSubjectGroupCodeDbParameter(subjectGroupCode.Trim()));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetStudentNumbersByElectiveSubjectCode(string electiveSubjectCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentNumbersByElectiveSubjectCode);
            // Uses SubjectGroupDAL's elective subject code builder, not OfferOptionDAL's private
            // one, after trimming the code.
            dbCommand.Parameters.Add(SubjectGroupDAL.CreateElectiveSubjectCodeDbParameter(electiveSubjectCode.Trim()));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetSubjectGroupCodesByStudent(string studentNubmer, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSubjectGroupCodesByStudent);
            // A null student number throws on Trim before the command is built.
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentNubmer.Trim()));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method gets the count of students in a subject group.
        /// </summary>
        public int GetStudentCountBySubjectGroupCode(string subjectGroupCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentCountBySubjectGroupCode);
            dbCommand.Parameters.Add(SubjectGroupDAL.CreateSubjectGroupCodeDbParameter(subjectGroupCode.Trim()));
            // ExecuteScalar returns the first column of the first row as the count. A null result,
            // as when no row comes back, converts to 0, while a DBNull value makes Convert.ToInt32
            // throw InvalidCastException.
            return Convert.ToInt32(database.ExecuteScalar(dbCommand));            
        }

        public int GetSubjectCountByStudentNumber(string studentNumber, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSubjectCountByStudentNumber);
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentNumber.Trim()));
            // Same scalar handling as the group count: a null result gives 0, and DBNull throws.
            return Convert.ToInt32(database.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// This method gets allocation results to be generated in timetable report.
        /// </summary>
        public DataTable GetAllocationResultsForTimetableReport(string fromClass, string toClass, 
                         string fromStudent, string toStudent, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetAllocationResultsForTimetableReport);
            // The report range is sent as four parameters, class bounds first and student bounds
            // second. The parameter names are passed into StudentParticularDAL's builders, so one
            // builder serves both ends of each range. Student numbers are trimmed here, while
            // class values are passed as given.
            dbCommand.Parameters.Add(StudentParticularDAL.CreateClassDbParameter("@From_Class", fromClass));
            dbCommand.Parameters.Add(StudentParticularDAL.CreateClassDbParameter("@To_Class", toClass));
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter("@From_Student", fromStudent.Trim()));
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter("@To_Student", toStudent.Trim()));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method gets a student allocation results.
        /// </summary>
        public DataTable GetStudentAllocationResults(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentAllocationResults);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetStudentAllocationResultsByManualAssignment(bool ManualAssignment, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentAllocationResultsByManualAssignment);
            // Only the flag is sent, built with the bool overload.
            dbCommand.Parameters.Add(CreateManualAssignmentDbParameter(ManualAssignment));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Gets a student allocation results join SS table, for the cross block report.
        /// </summary>
        public DataTable GetStudentAllocationWithBlock(Database database)
        {
            // Returns the first table of the block join procedure, with no transaction.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentAllocationWithBlock);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method inserts a new record to database.
        /// </summary>
        public bool Insert(StudentAllocationResult studentAllocationResult, Database database,
                                            DbTransaction dbTransaction)
        {
            // Parameter order is student number, subject group code, BaseDAL's common fields, then
            // manual assignment, subject sequence and fixed flag. OleDb binds stored procedure
            // parameters by position, so this order must match the procedure's declaration.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertStudentAllocationResult);
            // Both key values are trimmed, so a null StudentNumber or SubjectGroupCode throws
            // before anything is sent.
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentAllocationResult.StudentNumber.Trim()));
            dbCommand.Parameters.Add(SubjectGroupDAL.CreateSubjectGroupCodeDbParameter(studentAllocationResult.SubjectGroupCode.Trim()));
            AddCommonField(dbCommand);
            dbCommand.Parameters.Add(CreateManualAssignmentDbParameter(studentAllocationResult));
            dbCommand.Parameters.Add(CreateSubjectSeqDbParameter(studentAllocationResult));
            dbCommand.Parameters.Add(CreateFixedDbParameter(studentAllocationResult));
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// This method updates the fixed flag of a studentAllocationResult.
        /// </summary>
        public bool UpdateFix(StudentAllocationResult studentAllocationResult, Database database,
                                            DbTransaction dbTransaction)
        {
            // Sends only the trimmed key pair, the common fields and the fixed flag. Exactly one
            // affected row means success, so a pair with no result row returns false.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPFixStudentAllocationResults);
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentAllocationResult.StudentNumber.Trim()));
            dbCommand.Parameters.Add(SubjectGroupDAL.CreateSubjectGroupCodeDbParameter(studentAllocationResult.SubjectGroupCode.Trim()));
            AddCommonField(dbCommand);
            dbCommand.Parameters.Add(CreateFixedDbParameter(studentAllocationResult));
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// This method delete a record to database.
        /// </summary>
        public bool Delete(StudentAllocationResult studentAllocationResult, Database database,
                                            DbTransaction dbTransaction)
        {
            // Deletes by the trimmed student and subject group pair, without common fields;
            // exactly one affected row counts as success.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteStudentAllocationResult);
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentAllocationResult.StudentNumber.Trim()));
            dbCommand.Parameters.Add(SubjectGroupDAL.CreateSubjectGroupCodeDbParameter(studentAllocationResult.SubjectGroupCode.Trim()));
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// This method delete a record to database.
        /// </summary>
        public bool Delete(string studentNumber, Database database,
                                            DbTransaction dbTransaction)
        {
            // Unlike the pair delete, this one sends only the student number.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteStudentAllocationResultByStudentNumber);
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentNumber.Trim()));
            // A delete by student number returns true when at least one result row of that
            // student was removed. A student with several subject groups has all of them removed.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) > 0);
        }

        /// <summary>
        /// This method deletes all student allocation results.
        /// </summary>
        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllStudentAllocationResult);
            // Any positive row count is success, so calling this on an already empty result table
            // returns false even though nothing failed.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) > 0);
        }

        /// <summary>
        /// This method deletes all student allocation results except fixed.
        /// </summary>
        public bool DeleteAllExceptFixed(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllStudentAllocationResultExceptFixed);
            // Returns false whenever nothing was deleted, for example on an empty table.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) > 0);
        }

        #endregion
    }
}
