using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Preparation;
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace NORDENIX.DAL.StudentInformation
{
    /// <summary>
    /// Reads and writes student particulars through stored procedures. Write methods take the
    /// caller's transaction, so the caller owns commit and rollback.
    /// </summary>
    public class StudentParticularDAL : BaseDAL
    {
        #region Private Constant
        private const string _SPGetStudentParticulars = "AccessControl_GetStudentParticulars";
        private const string _SPGetStudentParticularByStudentNumber = "AccessControl_GetStudentParticularByStudentNumber";
        private const string _SPGetStudentParticularOrderByRank = "AccessControl_GetStudentParticularsOrderByRank";
        private const string _SPGetStudentsAllocationResultCount = "AccessControl_GetStudentsAllocationResultCount";
        private const string _SPGetStudentOrderByAlllocationOrder = "AccessControl_GetStudentOrderByAllocationOrder";
        private const string _SPInsertStudentParticular = "AccessControl_InsertStudentParticular";
        private const string _SPUpdateStudentParticular = "AccessControl_UpdateStudentParticular";
        private const string _SPDeleteStudentParticular = "AccessControl_DeleteStudentParticular";
        private const string _SPDeleteAllStudentParticular = "AccessControl_DeleteAllStudentParticular";
        #endregion Private Constant
        #region Public Function
        /// <summary>
        /// Create a blank database object with the main database
        /// </summary>
        /// <returns>The database object</returns>
        public Database CreateDB()
        {
            return CreateMainDB();
        }
        /// <summary>
        /// Create the Student Number Parameter for database access	
        /// </summary>
        /// <param name="parameterName">The parameter name</param>
        /// <param name="studentNumber">The student number</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateStudentNumberDbParameter(string parameterName, string studentNumber)
        {
            // Fixed WChar length 10. A null number is sent as an empty string, never as DBNull, so
            // the procedure always receives a value.
            OleDbParameter parameter = new OleDbParameter(parameterName, OleDbType.WChar, 10);
            if (studentNumber == null) studentNumber = "";
            parameter.Value = studentNumber;
            return parameter;
        }
        /// <summary>
        /// Create the Student Number Parameter for database access
        /// </summary>
        /// <param name="studentNumber">The student number</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateStudentNumberDbParameter(string studentNumber)
        {
            // Trim runs before the null guard in the overload it calls, so studentNumber must not
            // be null here.
            return CreateStudentNumberDbParameter("@Student_Number", studentNumber.Trim());
        }
        /// <summary>
        /// Create the Student Number Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateStudentNumberDbParameter(StudentParticular studentParticular)
        {
            // StudentNumber must not be null; it is trimmed again in the next overload, which does
            // no harm.
            return CreateStudentNumberDbParameter(studentParticular.StudentNumber.Trim());
        }
        /// <summary>
        /// Create the Student Name Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateStudentNameDbParameter(StudentParticular studentParticular)
        {
            return new OleDbParameter("@Student_Name", OleDbType.WChar, 255) { Value = studentParticular.StudentName };
        }
        /// <summary>
        /// Create the Class Parameter for database access	
        /// </summary>
        /// <param name="parameterName">The parameter name</param>
        /// <param name="cLass">The class</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateClassDbParameter(string parameterName, string cLass)
        {
            // Null becomes an empty string and the value is trimmed, so "1A " and "1A" are sent
            // the same way.
            OleDbParameter parameter = new OleDbParameter(parameterName, OleDbType.WChar, 10);
            if (cLass == null) cLass = "";
            parameter.Value = cLass.Trim();
            return parameter;
        }
        /// <summary>
        /// Create the Class Parameter for database access	
        /// </summary>
        /// <param name="cLass">The class</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateClassDbParameter(string cLass)
        {
            // The caller's Trim runs first, so a null class throws here instead of reaching the
            // empty-string default.
            return CreateClassDbParameter("@Class", cLass.Trim());
        }
        /// <summary>
        /// Create the Class Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateClassDbParameter(StudentParticular studentParticular)
        {
            // Class must not be null on the model.
            return CreateClassDbParameter(studentParticular.Class.Trim());
        }
        /// <summary>
        /// Create the Class Number Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateClassNumberDbParameter(StudentParticular studentParticular)
        {
            OleDbParameter parameter = new OleDbParameter("@Class_Number", OleDbType.WChar, 255);
            // A null ClassNumber is replaced with "" on the passed model itself, not only in the
            // parameter. The caller's object changes as a side effect.
            if (studentParticular.ClassNumber == null) studentParticular.ClassNumber = "";
            parameter.Value = studentParticular.ClassNumber.Trim();
            return parameter;
        }
        /// <summary>
        /// Create the Next Year Class Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateNextYearClassDbParameter(StudentParticular studentParticular)
        {
            OleDbParameter parameter = new OleDbParameter("@Next_Year_Class", OleDbType.WChar, 255);
            // Like ClassNumber, a null NextYearClass is written back to the model as "".
            if (studentParticular.NextYearClass == null) studentParticular.NextYearClass = "";
            parameter.Value = studentParticular.NextYearClass.Trim();
            return parameter;
        }
        /// <summary>
        /// Create the Gender Parameter for database access	
        /// </summary>
        /// <param name="parameterName">The parameter name</param>
        /// <param name="gender">The gender ("M" or "F")</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateGenderDbParameter(string parameterName, string gender)
        {
            // Length 1 holds a single gender letter. A null gender defaults to "M".
            OleDbParameter parameter = new OleDbParameter(parameterName, OleDbType.WChar, 1);
            if (gender == null) gender = "M";
            parameter.Value = gender.Trim();
            return parameter;
        }
        /// <summary>
        /// Create the Gender Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateGenderDbParameter(StudentParticular studentParticular)
        {
            // The enum name is sent as text, so Gender.M becomes "M". Any enum member with a
            // longer name would not fit the length-1 parameter.
            return CreateGenderDbParameter("@Gender", studentParticular.Gender.ToString());
        }
        /// <summary>
        /// Create the Rank Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateRankDbParameter(StudentParticular studentParticular)
        {
            return new OleDbParameter("@Rank", OleDbType.Integer) { Value = studentParticular.Rank };
        }
        /// <summary>
        /// Create the AllocationOrder Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateAllocationOrderDbParameter(StudentParticular studentParticular)
        {
            // A missing allocation order is sent as DBNull, so a student can be stored before the
            // allocation order is known.
            OleDbParameter parameter = new OleDbParameter("@Allocation_Order", OleDbType.Integer);
            parameter.IsNullable = true;
            if (studentParticular.AllocationOrder.HasValue)
            {
                parameter.Value = studentParticular.AllocationOrder.Value;
            }
            else
            {
                parameter.Value = DBNull.Value;
            }
            return parameter;
        }
        /// <summary>
        /// Create the Number Of Unit Parameter for database access	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateNumberOfUnitDbParameter(StudentParticular studentParticular)
        {
            return new OleDbParameter("@Number_Of_Unit", OleDbType.Integer) { Value = studentParticular.NumberOfUnit };
        }
        /// <summary>
        /// Inserts a student particular	
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <param name="database">The Database Object</param>
        /// <param name="dbTransaction">The Database Transaction</param>
        /// <returns>True if succeed</returns>
        public bool InsertStudentParticular(StudentParticular studentParticular, Database database, DbTransaction dbTransaction)
        {
            // OLE DB binds stored-procedure parameters by position, not name. The Add order below
            // must match the procedure's parameter list.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertStudentParticular);
            dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateStudentNameDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateGenderDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateClassDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateClassNumberDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateNextYearClassDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateRankDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateAllocationOrderDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateNumberOfUnitDbParameter(studentParticular));
            // The shared fields are appended last, so they bind to the procedure's trailing
            // parameters.
            AddCommonField(dbCommand);
            // Returns true only when exactly one row is affected. Zero rows, such as a duplicate
            // key the procedure ignores, gives false.
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }
        /// <summary>
        /// Updates a Student Particular
        /// </summary>
        /// <param name="studentParticular">The Student Particular</param>
        /// <param name="database">The Database Object</param>
        /// <param name="dbTransaction">The Database Transaction</param>
        /// <returns>True if succeed</returns>
        public bool UpdateStudentParticular(StudentParticular studentParticular, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateStudentParticular);
            // Same parameter order as the insert, so both procedures must declare their parameters
            // identically.
            dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateStudentNameDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateGenderDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateClassDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateClassNumberDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateNextYearClassDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateRankDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateAllocationOrderDbParameter(studentParticular));
            dbCommand.Parameters.Add(CreateNumberOfUnitDbParameter(studentParticular));
            AddCommonField(dbCommand);
            // A student number that matches no row affects 0 rows and returns false.
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }
        /// <summary>
        /// Delete a student particular
        /// </summary>
        /// <param name="studentNumber">The Student Number</param>
        /// <param name="database">The Database Object</param>
        /// <param name="dbTransaction">The Database Transaction</param>
        /// <returns>True if succeed</returns>
        public bool DeleteStudentParticular(string studentNumber, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteStudentParticular);
            dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentNumber));
            // True only when exactly one row is removed. An unknown number gives false.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// Delete all student particulars
        /// </summary>
        /// <param name="database">The Database Object</param>
        /// <param name="dbTransaction">The Database Transaction</param>
        /// <returns>True if succeed</returns>
        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllStudentParticular);
            // Any positive row count counts as success. Deleting from an already empty table
            // returns false.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1);
        }

        /// <summary>
        /// Gets all student particulars
        /// </summary>
        /// <param name="database">The Database Object</param>
        /// <returns>The student particulars data table</returns>
        public DataTable GetStudentParticulars(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentParticulars);
            // Assumes the procedure returns at least one result set. Tables[0] throws otherwise.
            return (database.ExecuteDataSet(dbCommand).Tables[0]);
        }
        /// <summary>
        /// Gets all student particulars order by rank
        /// </summary>
        /// <param name="database">The Database Object</param>
        /// <returns>The student particulars data table</returns>
        public DataTable GetStudentParticularsOrderByRank(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentParticularOrderByRank);
            return (database.ExecuteDataSet(dbCommand).Tables[0]);
        }
        /// <summary>
        /// Gets a student particular by student number
        /// </summary>
        /// <param name="studentNumber">The Student Number</param>
        /// <param name="database">The Database Object</param>
        /// <returns>The student particular, or null if not found</returns>
        public StudentParticular GetStudentParticularByStudentNumber(string studentNumber, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentParticularByStudentNumber);
            dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentNumber));
            // This read runs without the caller's transaction. It sees only what that connection
            // can see.
            var dt = database.ExecuteDataSet(dbCommand).Tables[0];
            // Only the first row is used. An empty result gives null rather than an exception.
            if (dt.Rows.Count > 0)
            {
                return new StudentParticular(dt.Rows[0]);
            }
            return null;
        }
        /// <summary>
        /// Gets student allocation result count
        /// </summary>
        /// <param name="database">The Database Object</param>
        /// <returns>The student particulars data table</returns>
        public DataTable GetStudentsAllocationResultCount(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentsAllocationResultCount);
            return (database.ExecuteDataSet(dbCommand).Tables[0]);
        }
        /// <summary>
        /// Gets all student particulars order by allocation order
        /// </summary>
        /// <param name="database">The Database Object</param>
        /// <returns>The student particulars data table</returns>
        public DataTable GetStudentOrderByAllocationOrder(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentOrderByAlllocationOrder);
            return (database.ExecuteDataSet(dbCommand).Tables[0]);
        }
        #endregion Public Function
        /// <summary>
        /// Batch insert student particulars object
        /// </summary>
        /// <param name="dtToDB">Data to database</param>
        /// <param name="database">The database object</param>
        /// <param name="dbTransaction">The database transaction</param>
        /// <returns>True if succeed</returns>
        public bool BatchInsertStudentParticular(DataTable dtToDB, Database database,
            DbTransaction dbTransaction)
        {
            // Column layout by position: 0 number, 1 name, 2 gender, 3 class, 4 rank, 5 allocation
            // order, 6 units. An extra "Action" column is read by name.
            bool isAllSuccess = true;
            bool hasError = false;
            for (int i = 0; i < dtToDB.Rows.Count; i++)
            {
                // "O" deletes the existing student and then falls through to insert a replacement.
                // "I" skips the row entirely. Any other action inserts without deleting first.
                switch (dtToDB.Rows[i]["Action"].ToString())
                {
                    case "O":
                        // The delete must remove exactly one row. A student missing from the
                        // database marks the batch as failed.
                        if (!DeleteStudentParticular(dtToDB.Rows[i][0].ToString().Trim(), database, dbTransaction))
                        {
                            isAllSuccess = false;
                        }
                        break;
                    case "I":
                        continue;
                }
                // Processing stops at the first failure. Rows already written stay in the
                // transaction, so the caller must roll back to undo them.
                if (!isAllSuccess) break;
                StudentParticular studentParticular = new StudentParticular();
                // The number is trimmed later by the parameter builder. The name is passed exactly
                // as read.
                studentParticular.StudentNumber = dtToDB.Rows[i][0].ToString();
                studentParticular.StudentName = dtToDB.Rows[i][1].ToString();
                // Only an exact "M" maps to male. Anything else, including "m" or an empty cell,
                // becomes F.
                if (dtToDB.Rows[i][2].ToString() == "M")
                {
                    studentParticular.Gender = Gender.M;
                }
                else
                {
                    studentParticular.Gender = Gender.F;
                }
                studentParticular.Class = dtToDB.Rows[i][3].ToString();
                // Rank, allocation order and units must all parse as integers. An empty cell fails
                // the parse and ends the batch.
                int number = 0;
                if (int.TryParse(dtToDB.Rows[i][4].ToString(), out number))
                {
                    studentParticular.Rank = number;
                }
                else
                {
                    hasError = true;
                }
                if (int.TryParse(dtToDB.Rows[i][5].ToString(), out number))
                {
                    studentParticular.AllocationOrder = number;
                }
                else
                {
                    hasError = true;
                }
                if (int.TryParse(dtToDB.Rows[i][6].ToString(), out number))
                {
                    studentParticular.NumberOfUnit = number;
                }
                else
                {
                    hasError = true;
                }
                // ClassNumber and NextYearClass are never set from the import row.
                if (hasError || !InsertStudentParticular(studentParticular, database, dbTransaction))
                {
                    isAllSuccess = false;
                    break;
                }
            }
            return isAllSuccess;
        }

        /// <summary>
        /// Batch update allocation order
        /// </summary>
        /// <param name="dtToDB">Data to database</param>
        /// <param name="database">The database object</param>
        /// <param name="dbTransaction">The database transaction</param>
        /// <returns>True if succeed</returns>
        public bool BatchUpdateAllocationOrder(DataTable dtToDB, Database database,
            DbTransaction dbTransaction)
        {
            // Column layout by position: 0 number, 1 name, 2 rank, 3 allocation order. Only the
            // allocation order is changed; every other field is written back exactly as stored.
            bool isAllSuccess = true;
            bool hasError = false;
            for (int i = 0; i < dtToDB.Rows.Count; i++)
            {
                var studentNumber = dtToDB.Rows[i][0].ToString().Trim();
                var studentName = dtToDB.Rows[i][1].ToString();
                var rank = dtToDB.Rows[i][2].ToString();
                var allocationOrder = dtToDB.Rows[i][3].ToString();
                // The lookup does not use dbTransaction. Rows changed earlier in the same
                // transaction may not be visible here, depending on the connection.
                StudentParticular studentParticular = GetStudentParticularByStudentNumber(studentNumber, database);
                if (studentParticular == null)
                {
                    hasError = true;
                }
                if (!hasError)
                {
                    // The name must match the stored name exactly, with no trimming and
                    // case-sensitive, to confirm that the row refers to the same student.
                    if (studentParticular.StudentName != studentName)
                    {
                        hasError = true;
                    }
                }
                if (!hasError)
                {
                    int rankCompare;
                    if (!int.TryParse(rank, out rankCompare))
                    {
                        hasError = true;
                    }
                    else if (rankCompare != studentParticular.Rank)
                    {
                        hasError = true;
                    }
                }
                int number = 0;
                if (!hasError)
                {
                    // The new allocation order must be an integer. An empty cell fails the parse
                    // rather than clearing the value.
                    if (int.TryParse(allocationOrder, out number))
                    {
                        studentParticular.AllocationOrder = number;
                    }
                    else
                    {
                        hasError = true;
                    }
                }
                // The first mismatch, parse failure or update that does not affect exactly one row
                // stops the batch. The caller must roll back.
                if (hasError || !UpdateStudentParticular(studentParticular, database, dbTransaction))
                {
                    isAllSuccess = false;
                    break;
                }
            }
            return isAllSuccess;
        }

    }
}
