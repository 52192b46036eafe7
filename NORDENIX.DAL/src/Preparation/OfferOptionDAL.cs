/*
 * Reads and writes offer option records through stored procedures, using the Enterprise Library
 * Database that callers get from CreateDB. Parameter builders turn an OfferOption or a plain
 * string into OleDb parameters, trimming the code fields. Command methods add these parameters in
 * the order each procedure expects, because OleDb binds stored procedure parameters by position.
 * Reads run without a transaction and return either the first result table or one OfferOption
 * built from its first row. Writes take the caller's DbTransaction and succeed only when exactly
 * one row changed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Preparation;

namespace NORDENIX.DAL.Preparation
{
    /// <summary>
    /// This class contains all the methods for data layer operations related
    /// to OfferOption. (AC_OFFER_OPTIONS)
    /// </summary>
    public class OfferOptionDAL : BaseDAL
    {
        #region StoredProcedure names

        /// <summary>
        /// Each constant is a stored procedure name handed to GetStoredProcCommand, so it must
        /// match a procedure in the database exactly or that call fails at run time.
        /// </summary>
        private const string _SPGetOfferOptions = "AccessControl_GetOfferOptions";
        private const string _SPGetOfferOptionsAndShortName = "AccessControl_GetOfferOptionsAndShortName";
        private const string _SPGetOfferOptionByOptionCode = "AccessControl_GetOfferOptionByOptionCode";
        private const string _SPGetOfferOptionAndElectiveSubjects = "AccessControl_GetOfferOptionAndElectiveSubjects";
        private const string _SPGetOfferOptionsByType = "AccessControl_GetOfferOptionsByType";
        private const string _SPGetOfferOptionByElectiveSubjectCode = "AccessControl_GetOfferOptionByElectiveSubjectCode";
        private const string _SPGetUnsortedElectiveSubjectCodes = "AccessControl_GetUnsortedElectiveSubjectCodes";
        private const string _SPGetSortedElectiveSubjectCodes = "AccessControl_GetSortedElectiveSubjectCodes";
        private const string _SPInsertOfferOption = "AccessControl_InsertOfferOption";
        private const string _SPUpdateOfferOption = "AccessControl_UpdateOfferOption";
        private const string _SPUpdateOfferOptionByOptionCode = "AccessControl_UpdateOfferOptionByOptionCode";
        private const string _SPDeleteOfferOption = "AccessControl_DeleteOfferOption";

        #endregion

        #region CreateDB_InsertDbParameters_UpdateDbParameters_DeleteDbParameters

        /// <summary>
        /// This method creates a Database instance.
        /// </summary>
        public Database CreateDB()
        {
            // Returns BaseDAL's main database; callers keep this instance and pass it to the query
            // and write methods below, together with any DbTransaction they open on it.
            return CreateMainDB();
        }

        /// <summary>
        /// This method creates insert Option_Code parameter.
        /// </summary>
        /// <param name="optionCode">Option_Code</param>
        /// <returns>OleDbParameter: stored in Database</returns>
        public static OleDbParameter CreateOptionCodeDbParameter(string optionCode)
        {
            // Option codes are sent as a Unicode text parameter sized 10. The value is trimmed, so
            // "AB  " and "AB" go out as the same value, and a null code throws before any command
            // runs.
            OleDbParameter optionCodeDbParameter = new OleDbParameter("@Option_Code", OleDbType.WChar, 10);
            optionCodeDbParameter.Value = optionCode.Trim();
            return optionCodeDbParameter;
        }

        /// <summary>
        /// This method creates insert Option_Code parameter.
        /// </summary>
        /// <param name="offerOption">OfferOption: stored in Database</param>
        /// <returns>OleDbParameter: stored in Database</returns>
        private OleDbParameter CreateOptionCodeDbParameter(OfferOption offerOption)
        {
            // The code is trimmed here and again in the string overload; a null OptionCode throws
            // a NullReferenceException.
            return CreateOptionCodeDbParameter(offerOption.OptionCode.Trim());
        }

        /// <summary>
        /// This method creates Description parameter.
        /// </summary>
        public static OleDbParameter CreateDescriptionDbParameter(OfferOption offerOption)
        {
            // Description is sent untrimmed as Unicode text sized 255, unlike the code fields.
            OleDbParameter DescriptionDbParameter = new OleDbParameter("@Description", OleDbType.WChar, 255);
            DescriptionDbParameter.Value = offerOption.Description;
            return DescriptionDbParameter;
        }

        /// <summary>
        /// Builds the elective subject code parameter, trimmed and sized 10 like the option code;
        /// it is private, so only this class uses it.
        /// </summary>
        private OleDbParameter CreateElectiveSubjectCodeDbParameter(string electiveSubjectCode)
        {
            OleDbParameter electiveSubjectCodeDbParameter
                          = new OleDbParameter("@Elective_Subject_Code", OleDbType.WChar, 10);
            electiveSubjectCodeDbParameter.Value = electiveSubjectCode.Trim();
            return electiveSubjectCodeDbParameter;
        }

        /// <summary>
        /// Wraps the string overload so the offer option's elective subject code is trimmed as
        /// well; a null code throws.
        /// </summary>
        private OleDbParameter CreateElectiveSubjectCodeDbParameter(OfferOption offerOption)
        {
            OleDbParameter electiveSubjectCodeDbParameter
                          = CreateElectiveSubjectCodeDbParameter(offerOption.ElectiveSubjectCode);
            return electiveSubjectCodeDbParameter;
        }
        /// <summary>
        /// This method creates a db parameter of type param.
        /// </summary>
        public static OleDbParameter CreateTypeDbParameter(string type)
        {
            // The type is sent as a single Unicode character, which matches the char that
            // GetOfferOptionByOptionCode reads back with Convert.ToChar.
            OleDbParameter TypeDbParameter = new OleDbParameter("@Type", OleDbType.WChar, 1);
            TypeDbParameter.Value = type;
            return TypeDbParameter;
        }

        /// <summary>
        /// This method creates a db parameter of type.
        /// </summary>
        public static OleDbParameter CreateTypeDbParameter(OfferOption offerOption)
        {
            // Type is turned into its string form before it goes into the one-character parameter.
            return CreateTypeDbParameter(offerOption.Type.ToString());
        }

        /// <summary>
        /// This method creates a db parameter of offer.
        /// </summary>
        public static OleDbParameter CreateOfferDbParameter(OfferOption offerOption)
        {
            OleDbParameter OfferDbParameter = new OleDbParameter("@Offer", OleDbType.Boolean);
            OfferDbParameter.Value = offerOption.Offer;
            return OfferDbParameter;
        }

        /// <summary>
        /// This method creates a db parameter of RankBy.
        /// </summary>
        public static OleDbParameter CreateRankByDbParameter(OfferOption offerOption)
        {
            // RankBy is cast to its enum number and sent as text; for example, a member with value
            // 2 is sent as "2". GetOfferOptionByOptionCode reverses this with Int16.Parse and
            // OrderAllocationAssignmentMethodHelper.GetEnumByInt.
            OleDbParameter RankByDbParameter = new OleDbParameter("@RankBy", OleDbType.SmallInt);
            RankByDbParameter.Value = ((int) offerOption.RankBy).ToString();
            return RankByDbParameter;
        }

        /// <summary>
        /// This method gets data from the database.
        /// </summary>
        public DataTable GetOfferOptions(Database database)
        {
            // Runs the procedure with no transaction and returns only the first table of the data
            // set; if the procedure returns no result set, Tables[0] throws.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOfferOptions);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method gets data from the database.
        /// </summary>
        public DataTable GetOfferOptionsAndShortName(Database database)
        {
            // Same first-table read as GetOfferOptions, against its own procedure.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOfferOptionsAndShortName);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method gets an offer option by option code.
        /// </summary>
        /// <param name="optionCode">Option_Code</param>
        /// <param name="database">Database</param>
        /// <returns>OfferOption</returns>
        public OfferOption GetOfferOptionByOptionCode(string optionCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOfferOptionByOptionCode);
            // The code is trimmed here and again inside the parameter builder; a null optionCode
            // throws before the command runs.
            dbCommand.Parameters.Add(CreateOptionCodeDbParameter(optionCode.Trim()));
            DataTable dataSet = database.ExecuteDataSet(dbCommand).Tables[0];
            // When no row comes back, the method returns null instead of throwing, so callers must
            // check for null.
            if (dataSet.Rows.Count > 0)
            {
                // Only the first row is used, so any further rows are ignored. Convert.ToChar
                // needs Type to hold exactly one character. Int16.Parse turns the RankBy text back
                // into a number and throws on an empty or DBNull value, and GetEnumByInt then maps
                // that number to the enum.
                return new OfferOption(
                 dataSet.Rows[0]["Option_Code"].ToString(),
                 dataSet.Rows[0]["Description"].ToString(),
                 dataSet.Rows[0]["Elective_Subject_Code"].ToString(),
                 Convert.ToChar(dataSet.Rows[0]["Type"]),
                 Convert.ToBoolean(dataSet.Rows[0]["Offer"]),
                 OrderAllocationAssignmentMethodHelper.GetEnumByInt(Int16.Parse(dataSet.Rows[0]["RankBy"].ToString())));

            }
            else
            {
                return (OfferOption)null;
            }
        }

        public DataTable GetOfferOptionAndElectiveSubjects(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOfferOptionAndElectiveSubjects);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method gets offer options by type.
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="database">Database</param>
        /// <returns>DataTable</returns>
        public DataTable GetOfferOptionsByType(string type, Database database)
        {
            // The type string is passed as given, without trimming, through the one-character
            // @Type parameter.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOfferOptionsByType);
            dbCommand.Parameters.Add(CreateTypeDbParameter(type));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Both elective subject code reads run their own procedure and return its first table; any
        /// ordering of the codes is decided inside the procedures.
        /// </summary>
        public DataTable GetUnsortedElectiveSubjectCodes(Database database)
        {

            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetUnsortedElectiveSubjectCodes);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetSortedElectiveSubjectCodes(Database database)
        {

            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSortedElectiveSubjectCodes);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetOfferOptionByElectiveSubjectCode(string electiveSubjectCode,
                              Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOfferOptionByElectiveSubjectCode);
            // The elective subject code is trimmed. The result is a table rather than an
            // OfferOption, so every row the procedure returns reaches the caller.
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubjectCode.Trim()));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method inserts a new record to database.
        /// </summary>
        public bool InsertOfferOption(OfferOption offerOption, Database database,
                                            DbTransaction dbTransaction)
        {
            // Parameters are added in the order the insert procedure declares them, because OleDb
            // binds stored procedure parameters by position; adding one out of place shifts every
            // later value.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertOfferOption);
            dbCommand.Parameters.Add(CreateOptionCodeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateTypeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateOfferDbParameter(offerOption));
            // BaseDAL's common fields go after the entity fields. The insert sends no RankBy
            // parameter.
            AddCommonField(dbCommand);
            // Success means exactly one affected row. Zero rows, or any other count the procedure
            // reports, returns false rather than throwing, so callers decide whether to roll back.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// This method updates a record to database.
        /// </summary>
        public bool UpdateOfferOption(OfferOption offerOption, Database database,
                                            DbTransaction dbTransaction)
        {
            // Sends the same procedure and parameters as UpdateOfferOptionByOptionCode, so the two
            // methods produce the same result.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateOfferOptionByOptionCode);
            dbCommand.Parameters.Add(CreateOptionCodeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateTypeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateOfferDbParameter(offerOption));
            // RankBy is sent after the offer flag and before the common fields, in the position
            // the procedure expects.
            dbCommand.Parameters.Add(CreateRankByDbParameter(offerOption));
            AddCommonField(dbCommand);
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// This method updates a record to database.
        /// </summary>
        public bool UpdateOfferOptionByOptionCode(OfferOption offerOption, Database database,
                                            DbTransaction dbTransaction)
        {
            // Builds the full field list: trimmed codes first, then RankBy last before the common
            // fields. This order must stay in step with the procedure because OleDb binds by
            // position.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateOfferOptionByOptionCode);
            dbCommand.Parameters.Add(CreateOptionCodeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateTypeDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateOfferDbParameter(offerOption));
            dbCommand.Parameters.Add(CreateRankByDbParameter(offerOption));
            AddCommonField(dbCommand);
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// This method delete a record to database.
        /// </summary>
        public bool DeleteOfferOption(string optionCode, Database database,
                                            DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteOfferOption);
            // Only the trimmed option code is sent, with no common fields; a delete that matches
            // no row returns false.
            dbCommand.Parameters.Add(CreateOptionCodeDbParameter(optionCode.Trim()));
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        #endregion
    }
}
