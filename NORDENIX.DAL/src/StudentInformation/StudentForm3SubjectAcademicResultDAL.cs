/*
 * Data-access methods for each student's Form 3 subject scores, with each method wrapping one
 * stored procedure. A caller gets a Database from CreateDB and reads rows without a transaction.
 * Every write takes the caller's own DbTransaction, so several calls can be committed or rolled
 * back together. Each write builds its command, adds parameters in a fixed order, and turns the
 * reported affected-row count into a bool. The score parameter builder is public static, so it can
 * be used without an instance.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace NORDENIX.DAL.StudentInformation;

public class StudentForm3SubjectAcademicResultDAL : BaseDAL
{
    private const string _SPGetStudentForm3SubjectAcademicResults = "AccessControl_GetStudentForm3SubjectAcademicResults";
    private const string _SPInsertStudentForm3SubjectAcademicResult = "AccessControl_InsertStudentForm3SubjectAcademicResult";
    private const string _SPUpdateStudentForm3SubjectAcademicResult = "AccessControl_UpdateStudentForm3SubjectAcademicResult";
    private const string _SPDeleteStudentForm3SubjectAcademicResult = "AccessControl_DeleteStudentForm3SubjectAcademicResult";
    private const string _SPDeleteAllStudentForm3SubjectAcademicResult = "AccessControl_DeleteAllStudentForm3SubjectAcademicResult";
    private const string _SPDeleteForm3AcademicResultByStudentNumber = "AccessControl_DeleteForm3AcademicResultByStudentNumber";

    public Database CreateDB()
    {
        return CreateMainDB();
    }

    /// <summary>
    /// Builds the score parameter as a Unicode string of up to 255 characters. A null score is
    /// given DBNull.Value, so the database receives NULL rather than a parameter with no value.
    /// </summary>
    public static OleDbParameter CreateScoreDbParameter(string score)
    {
        OleDbParameter oleDbParameter = new OleDbParameter("@Score", OleDbType.WChar, 255);

        if (score != null)
        {
            oleDbParameter.Value = score;
        }
        else
        {
            oleDbParameter.Value = DBNull.Value;
        }

        return oleDbParameter;
    }

    /// <summary>
    /// Overload that reads the score from the model. A null model throws NullReferenceException
    /// before any parameter is built.
    /// </summary>
    public static OleDbParameter CreateScoreDbParameter(MODEL.Preparation.StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult)
    {
        return CreateScoreDbParameter(studentForm3SubjectAcademicResult.Score);
    }

    /// <summary>
    /// Runs the list procedure outside any transaction and returns only the first result table; any
    /// further tables the procedure returns are dropped.
    /// </summary>
    public DataTable GetStudentForm3SubjectAcademicResults(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentForm3SubjectAcademicResults);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    /// <summary>
    /// Adds student number, subject code and score, then the base class's common fields. OleDb
    /// binds stored-procedure parameters by position, so this order has to match the procedure's
    /// parameter list. Returns true only when exactly one row is reported affected, so both 0 and 2
    /// give false.
    /// </summary>
    public bool Insert(NORDENIX.MODEL.Preparation.StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertStudentForm3SubjectAcademicResult);
        dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentForm3SubjectAcademicResult.StudentNumber));
        dbCommand.Parameters.Add(NORDENIX.DAL.Preparation.Form3SubjectDAL.CreateForm3SubjectCodeDbParameter(studentForm3SubjectAcademicResult.Form3SubjectCode));
        dbCommand.Parameters.Add(CreateScoreDbParameter(studentForm3SubjectAcademicResult.Score));

        AddCommonField(dbCommand);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
    }

    /// <summary>
    /// Builds the same parameters in the same order as Insert; only the procedure differs. Any
    /// affected-row count other than 1 gives false.
    /// </summary>
    public bool Update(NORDENIX.MODEL.Preparation.StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateStudentForm3SubjectAcademicResult);
        dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentForm3SubjectAcademicResult.StudentNumber));
        dbCommand.Parameters.Add(NORDENIX.DAL.Preparation.Form3SubjectDAL.CreateForm3SubjectCodeDbParameter(studentForm3SubjectAcademicResult.Form3SubjectCode));
        dbCommand.Parameters.Add(CreateScoreDbParameter(studentForm3SubjectAcademicResult.Score));

        AddCommonField(dbCommand);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
    }


    /// <summary>
    /// Sends only student number and subject code, with no score and no common fields. Returns true
    /// only when exactly one row is reported affected.
    /// </summary>
    public bool Delete(NORDENIX.MODEL.Preparation.StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteStudentForm3SubjectAcademicResult);
        dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentForm3SubjectAcademicResult.StudentNumber));
        dbCommand.Parameters.Add(NORDENIX.DAL.Preparation.Form3SubjectDAL.CreateForm3SubjectCodeDbParameter(studentForm3SubjectAcademicResult.Form3SubjectCode));

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
    }

    /// <summary>
    /// Removes every score for one student, and returns true when at least one row is reported
    /// affected.
    /// </summary>
    public bool Delete(string studentNumber, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteForm3AcademicResultByStudentNumber);
        // The trim runs before the parameter is built, so a null studentNumber throws
        // NullReferenceException and padded input such as " S001 " is sent as "S001".
        dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentNumber.Trim()));

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1);
    }

    /// <summary>
    /// Clears every score row in one call. An already empty table reports 0 rows and gives false,
    /// so false here does not by itself mean the call failed.
    /// </summary>
    public bool DeleteAll(Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllStudentForm3SubjectAcademicResult);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1);
    }
}
