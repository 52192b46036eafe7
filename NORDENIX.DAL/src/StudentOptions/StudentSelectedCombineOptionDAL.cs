/*
 * Reads and writes the combined options each student has selected, with one stored procedure per
 * method. Parameter builders turn model fields or raw values into OleDb parameters and trim the
 * string keys. The static builders can be called from other classes; the private ones serve only
 * this class. Reads run without a transaction and return the first result table. Insert and the
 * deletes run inside the caller's DbTransaction and report success from the affected-row count.
 */
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace NORDENIX.DAL.StudentOptions;

public class StudentSelectedCombineOptionDAL : BaseDAL
{
    private const string _SPGetStudentSelectedCombineOptions = "AccessControl_GetStudentSelectedCombineOptions";
    private const string _SPGetStudentSelectedCombineOptionsByStudentNumber = "AccessControl_GetStudentSelectedCombineOptionsByStudentNumber";
    private const string _SPGetStudentSelectedCombineOptionsBySelectedOptionID = "AccessControl_GetStudentSelectedCombineOptionsBySelectedOptionID";
    private const string _SPGetStudentSelectedCombineOptionsByElectiveSubjectCode = "AccessControl_GetStudentSelectedCombineOptionsByElectiveSubCode";
    private const string _SPInsertStudentSelectedCombineOptionsByStudentNumber = "AccessControl_InsertStudentSelectedCombineOptionsByStudentNumber";
    private const string _SPDeleteStudentSelectedCombineOptionsByStudentNumber = "AccessControl_DeleteStudentSelectedCombineOptionsByStudentNumber";
    private const string _SPDeleteAllStudentSelectedCombineOption = "AccessControl_DeleteAllStudentSelectedCombineOption";

    private const string _SPGetStudentSelectedCombineOptionsWithElectiveSubjectCode = "AccessControl_GetStudentSelectedCombineOptionsWElectiveSubCode";


    public Database CreateDB()
    {
        return CreateMainDB();
    }

    /// <summary>
    /// Passes the int with no explicit type. The OleDbParameter(name, value) constructor infers the
    /// OleDb type from the value, which is Integer here.
    /// </summary>
    public static OleDbParameter CreateSelectedOptionIDDbParameter(int selectedOptionID)
    {
        return new OleDbParameter("@Selected_Option_ID", selectedOptionID);
    }

    public static OleDbParameter CreateSelectedOptionIDDbParameter(NORDENIX.MODEL.Preference.StudentSelectedCombineOption studentSelectedCombineOption)
    {
        return CreateSelectedOptionIDDbParameter(studentSelectedCombineOption.SelectedOptionID);
    }

    private OleDbParameter CreateStudentNumberDbParameter(string studentNumber)
    {
        // Fixes the parameter to a 10-character Unicode string and trims it. A null studentNumber
        // throws at Trim. The model overload also trims first, which leaves the value unchanged.
        return new OleDbParameter("@Student_Number", OleDbType.WChar, 10) { Value = studentNumber.Trim() };
    }

    private OleDbParameter CreateStudentNumberDbParameter(NORDENIX.MODEL.Preference.StudentSelectedCombineOption studentSelectedCombineOption)
    {
        return CreateStudentNumberDbParameter(studentSelectedCombineOption.StudentNumber.Trim());
    }

    /// <summary>
    /// Allows 20 characters, twice the student-number length, and trims. This builder is public
    /// static, unlike its model overload below.
    /// </summary>
    public static OleDbParameter CreateCombineOptionCodeDbParameter(string optionCode)
    {
        return new OleDbParameter("@Combine_Option_Code", OleDbType.WChar, 20) { Value = optionCode.Trim() };
    }

    private OleDbParameter CreateCombineOptionCodeDbParameter(NORDENIX.MODEL.Preference.StudentSelectedCombineOption studentSelectedCombineOption)
    {
        return CreateCombineOptionCodeDbParameter(studentSelectedCombineOption.CombineOptionCode.Trim());
    }

    /// <summary>
    /// Because the value is a short, the inferred OleDb type is SmallInt.
    /// </summary>
    private OleDbParameter CreatePrioritizeDbParameter(short prioritize)
    {
        return new OleDbParameter("@Prioritize", prioritize);
    }

    private OleDbParameter CreatePrioritizeDbParameter(NORDENIX.MODEL.Preference.StudentSelectedCombineOption studentSelectedCombineOption)
    {
        return CreatePrioritizeDbParameter(studentSelectedCombineOption.Prioritize);
    }

    /// <summary>
    /// Unlike the other string builders, this one does not trim, so any surrounding spaces in
    /// electiveSubjectCode are sent as given.
    /// </summary>
    private OleDbParameter CreateElectiveSubjectCodeDbParameter(string electiveSubjectCode)
    {
        return new OleDbParameter("@Elective_Subject_Code", OleDbType.WChar, 10) { Value = electiveSubjectCode };
    }

    public DataTable GetStudentSelectedCombineOptions(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedCombineOptions);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    /// <summary>
    /// Uses StudentParticularDAL's public student-number builder rather than this class's private
    /// one. The argument is trimmed first, so a null studentNumber throws.
    /// </summary>
    public DataTable GetStudentSelectedCombineOptionsByStudentNumber(string studentNumber, Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedCombineOptionsByStudentNumber);
        dbCommand.Parameters.Add(NORDENIX.DAL.StudentInformation.StudentParticularDAL.CreateStudentNumberDbParameter(studentNumber.Trim()));

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }


    public DataTable GetStudentSelectedCombineOptionsBySelectedOptionID(int selectedOptionID, Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedCombineOptionsBySelectedOptionID);
        // Builds the ID parameter through StudentSelectedOptionDAL. Its builder makes the same
        // "@Selected_Option_ID" int parameter as this class's own.
        dbCommand.Parameters.Add(StudentSelectedOptionDAL.CreateSelectedOptionIDDbParameter(selectedOptionID));

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    public DataTable GetStudentSelectedCombineOptionsByElectiveSubjectCode(string electiveSubjectCode, Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedCombineOptionsByElectiveSubjectCode);
        dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubjectCode));

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    public DataTable GetStudentSelectedCombineOptionsWithElectiveSubjectCode(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedCombineOptionsWithElectiveSubjectCode);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    /// <summary>
    /// Adds selected option ID, student number, combine option code and priority, then the common
    /// fields. With OleDb, position decides which procedure parameter each value fills, so
    /// reordering these lines would shift values into the wrong parameters. Returns true only when
    /// exactly one row is reported affected. A null StudentNumber or CombineOptionCode on the model
    /// throws at Trim before anything runs.
    /// </summary>
    public bool Insert(NORDENIX.MODEL.Preference.StudentSelectedCombineOption studentSelectedCombineOption, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertStudentSelectedCombineOptionsByStudentNumber);
        dbCommand.Parameters.Add(CreateSelectedOptionIDDbParameter(studentSelectedCombineOption));
        dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentSelectedCombineOption));
        dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(studentSelectedCombineOption));
        dbCommand.Parameters.Add(CreatePrioritizeDbParameter(studentSelectedCombineOption));

        AddCommonField(dbCommand);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
    }

    public bool DeleteStudentSelectedCombineOptionsByStudentNumber(string studentNumber, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteStudentSelectedCombineOptionsByStudentNumber);
        dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentNumber.Trim()));

        // Returns true when at least one row is reported affected. A student with none gives
        // false.
        return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1);
    }

    /// <summary>
    /// Empties the table in one call. An already empty table gives false, because zero rows are
    /// reported affected.
    /// </summary>
    public bool DeleteAll(Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllStudentSelectedCombineOption);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1);

    }

}
