/*
 * Reads and writes the single options students have selected, with each method wrapping one stored
 * procedure on a Database from CreateDB. Parameter builders trim string keys and fix their OleDb
 * type and length. Static builders can be called without an instance; private ones are used only
 * here. List reads return the first result table of a call made without a transaction, and one
 * lookup maps its row into a StudentSelectedOption model. Inserts and deletes take the caller's
 * DbTransaction, so the caller decides whether to commit or roll back.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace NORDENIX.DAL.StudentOptions;

public class StudentSelectedOptionDAL : BaseDAL
{
    private const string _SPGetStudentSelectedOptions = "AccessControl_GetStudentSelectedOptions";
    private const string _SPGetStudentSelectedOptionAndOfferOptionsByTrueOffer = "AccessControl_GetStudentSelectedOptionAndOfferOptionsByTrueOffer";
    private const string _SPGetStudentSelectedOptionsByStudentNumber = "AccessControl_GetStudentSelectedOptionsByStudentNumber";
    private const string _SPGetStudentSelectedOptionByStudentNumberAndOptionCode = "AccessControl_GetStudentSelectedOptionByStudentNumberOptionCode";

    private const string _SPGetStudentSelectedOptionsAndOfferOptions = "AccessControl_GetStudentSelectedOptionsAndOfferOptions";

    private const string _SPGetStudentSelectedOptionsAndCombines = "AccessControl_GetStudentSelectedOptionsAndCombines";

    private const string _SPGetStudentSelectedOptionsAndCombinesAndShortName = "AccessControl_GetStudentSelectedOptionsAndCombinesAndShortName";

    private const string _SPInsertStudentSelectedOption = "AccessControl_InsertStudentSelectedOption";

    private const string _SPDeleteStudentSelectedOptionsByStudentNumber = "AccessControl_DeleteStudentSelectedOptionsByStudentNumber";
    private const string _SPDeleteAllStudentSelectedOption = "AccessControl_DeleteAllStudentSelectedOption";
    private const string _SPGetStudentSelectedOptionsByOptionCode = "AccessControl_GetStudentSelectedOptionsByOptionCode";

    public Database CreateDB()
    {
        return CreateMainDB();
    }

    /// <summary>
    /// The int value makes the inferred OleDb type Integer. This public static builder is also
    /// called by StudentSelectedCombineOptionDAL.
    /// </summary>
    public static OleDbParameter CreateSelectedOptionIDDbParameter(int selectedOptionID)
    {
        return new OleDbParameter("@Selected_Option_ID", selectedOptionID);
    }

    public static OleDbParameter CreateSelectedOptionIDDbParameter(NORDENIX.MODEL.Preference.StudentSelectedOption studentSelectedOption)
    {
        return CreateSelectedOptionIDDbParameter(studentSelectedOption.SelectedOptionID);
    }

    /// <summary>
    /// Makes the student number a 10-character Unicode string and trims it. A null value throws
    /// NullReferenceException at Trim.
    /// </summary>
    private OleDbParameter CreateStudentNumberDbParameter(string studentNumber)
    {
        return new OleDbParameter("@Student_Number", OleDbType.WChar, 10) { Value = studentNumber.Trim() };
    }

    private OleDbParameter CreateStudentNumberDbParameter(NORDENIX.MODEL.Preference.StudentSelectedOption studentSelectedOption)
    {
        return CreateStudentNumberDbParameter(studentSelectedOption.StudentNumber.Trim());
    }

    /// <summary>
    /// Also caps at 10 characters, unlike the 20-character combine option code, and trims its
    /// input.
    /// </summary>
    public static OleDbParameter CreateOptionCodeDbParameter(string optionCode)
    {
        return new OleDbParameter("@Option_Code", OleDbType.WChar, 10) { Value = optionCode.Trim() };
    }

    private OleDbParameter CreateOptionCodeDbParameter(NORDENIX.MODEL.Preference.StudentSelectedOption studentSelectedOption)
    {
        return CreateOptionCodeDbParameter(studentSelectedOption.OptionCode.Trim());
    }

    /// <summary>
    /// The short value gives an inferred SmallInt parameter.
    /// </summary>
    private OleDbParameter CreatePrioritizeDbParameter(short prioritize)
    {
        return new OleDbParameter("@Prioritize", prioritize);
    }

    private OleDbParameter CreatePrioritizeDbParameter(NORDENIX.MODEL.Preference.StudentSelectedOption studentSelectedOption)
    {
        return CreatePrioritizeDbParameter(studentSelectedOption.Prioritize);
    }

    /// <summary>
    /// Each list read in this class runs without a transaction and returns only the first table of
    /// the procedure's result set.
    /// </summary>
    public DataTable GetStudentSelectedOptions(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptions);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }


    public DataTable GetStudentSelectedOptionAndOfferOptionsByTrueOffer(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptionAndOfferOptionsByTrueOffer);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    public DataTable GetStudentSelectedOptionsByStudentNumber(string studentNumber, Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptionsByStudentNumber);
        // Goes through StudentParticularDAL's public builder, not the private one here, to make
        // the student-number parameter.
        dbCommand.Parameters.Add(NORDENIX.DAL.StudentInformation.StudentParticularDAL.CreateStudentNumberDbParameter(studentNumber.Trim()));

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    /// <summary>
    /// Looks up one selection by student and option code and maps it to a model. Returns null when
    /// no row matches, so callers must check the result before using it.
    /// </summary>
    public NORDENIX.MODEL.Preference.StudentSelectedOption GetStudentSelectedOptionByStudentNumberAndOptionCode(string studentNumber, string optionCode, Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptionByStudentNumberAndOptionCode);
        dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentNumber.Trim()));
        dbCommand.Parameters.Add(CreateOptionCodeDbParameter(optionCode));

        DataTable dataTable = database.ExecuteDataSet(dbCommand).Tables[0];

        //最多只有一行數據
        if (dataTable.Rows.Count > 0)
        {
            // Builds the model from the first row by column name: the ID is converted to int, the
            // priority to short, and the number and code are read as strings. A DBNull in the ID
            // or priority column makes Convert throw InvalidCastException.
            return new NORDENIX.MODEL.Preference.StudentSelectedOption(
                Convert.ToInt32(dataTable.Rows[0]["Selected_Option_ID"]),
                dataTable.Rows[0]["Student_Number"].ToString(),
                dataTable.Rows[0]["Option_Code"].ToString(),
                Convert.ToInt16(dataTable.Rows[0]["Prioritize"])
                );
        }

        return null;

    }

    public DataTable GetStudentSelectedOptionsByOptionCode(string optionCode, Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptionsByOptionCode);
        // optionCode is trimmed here and again inside the builder; the second trim changes
        // nothing.
        dbCommand.Parameters.Add(CreateOptionCodeDbParameter(optionCode.Trim()));

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    public DataTable GetStudentSelectedOptionsAndOfferOptions(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptionsAndOfferOptions);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    public DataTable GetStudentSelectedOptionsAndCombines(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptionsAndCombines);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }

    public DataTable GetStudentSelectedOptionsAndCombinesAndShortName(Database database)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPGetStudentSelectedOptionsAndCombinesAndShortName);

        return database.ExecuteDataSet(dbCommand).Tables[0];
    }
    /// <summary>
    /// Sends student number, option code and priority, then the common fields. Unlike the combine
    /// insert, no Selected_Option_ID is passed. The builders trim the model's string fields, so a
    /// null StudentNumber or OptionCode throws before execution. Returns true only when exactly one
    /// row is reported affected.
    /// </summary>
    public bool InsertStudentSelectedOption(NORDENIX.MODEL.Preference.StudentSelectedOption studentSelectedOption, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertStudentSelectedOption);
       
        dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentSelectedOption));
        dbCommand.Parameters.Add(CreateOptionCodeDbParameter(studentSelectedOption));
        dbCommand.Parameters.Add(CreatePrioritizeDbParameter(studentSelectedOption));

        AddCommonField(dbCommand);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
    }

    /// <summary>
    /// Uses the same procedure and parameter order as the model overload, built from raw values.
    /// The two must stay in step, because OleDb matches parameters by position.
    /// </summary>
    public bool InsertStudentSelectedOption(string studentNumber, string optionCode, short prioritize, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertStudentSelectedOption);
        dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentNumber.Trim()));
        dbCommand.Parameters.Add(CreateOptionCodeDbParameter(optionCode.Trim()));
        dbCommand.Parameters.Add(CreatePrioritizeDbParameter(prioritize));

        AddCommonField(dbCommand);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
    }

    /// <summary>
    /// The trim here runs before the builder trims again, so a null studentNumber throws at this
    /// line.
    /// </summary>
    public bool DeleteStudentSelectedOptionsByStudentNumber(string studentNumber, Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteStudentSelectedOptionsByStudentNumber);
        dbCommand.Parameters.Add(CreateStudentNumberDbParameter(studentNumber.Trim()));

        // True when at least one row was reported affected. A student with no selected options
        // therefore gives false.
        return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1);
    }

    /// <summary>
    /// Removes every selection at once. False means no row was reported affected, which includes
    /// the case of an already empty table.
    /// </summary>
    public bool DeleteAllStudentSelectedOption(Database database, DbTransaction dbTransaction)
    {
        DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllStudentSelectedOption);

        return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1);
    }
}
