/*
 * Data access for constraints between pairs of subject groups and for the lookups that feed them.
 * Each method runs one stored procedure on the caller's Database. Readers return the first table
 * of ExecuteDataSet, GetOfferByOptionCode reduces its result to a single bool, and the two writes
 * run inside the caller's transaction. Insert sends both group codes and the action, then
 * AddCommonField; the delete-all call sends no parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Timeblock;

namespace NORDENIX.DAL.Timeblock
{
    public class SubjectGroupConstraintDAL : BaseDAL
    {
        #region Stored Procedure

        private const string _SPGetElectiveSubjectsForSubjectGroupConstraint = "AccessControl_GetElectiveSubjectsForSubjectGroupConstraint";
        private const string _SPGetCombineSubjectElectiveSubjectCodes = "AccessControl_GetCombineSubjectElectiveSubjectCodes";
        private const string _SPGetOfferByOptionCode = "AccessControl_GetOfferByOptionCode";
        private const string _SPGetSubjectGroupConstraints = "AccessControl_GetSubjectGroupConstraints";
        private const string _SPInsertSubjectGroupConstraint = "AccessControl_InsertSubjectGroupConstraint";
        private const string _SPDeleteAllSubjectGroupConstraints = "AccessControl_DeleteAllSubjectGroupConstraints";

        #endregion

        /// <summary>
        /// Hides the inherited CreateDB with new; a BaseDAL-typed reference still reaches the base
        /// member.
        /// </summary>
        public new Database CreateDB()
        {
            return BaseDAL.CreateMainDB();
        }

        #region "OleDbParameter"
        /// <summary>
        /// Trims the code and sends at most 10 characters; null throws at Trim. The entity overload
        /// below trims once more, which has no further effect.
        /// </summary>
        public static OleDbParameter CreateSubjectGroupCode1DbParameter(string SubjectGroupCode1)
        {
            return new OleDbParameter("@Subject_Group_Code_1", OleDbType.WChar, 10)
            {
                Value = SubjectGroupCode1.Trim()
            };
        }
        public static OleDbParameter CreateSubjectGroupCode1DbParameter(SubjectGroupConstraint subjectGroupConstraint)
        {
            return CreateSubjectGroupCode1DbParameter(subjectGroupConstraint.SubjectGroupCode1.Trim());
        }
        /// <summary>
        /// Second group code, trimmed the same way; a null SubjectGroupCode2 throws.
        /// </summary>
        private OleDbParameter CreateSubjectGroupCode2DbParameter(SubjectGroupConstraint subjectGroupConstraint)
        {
            return new OleDbParameter("@Subject_Group_Code_2", OleDbType.WChar, 10)
            {
                Value = subjectGroupConstraint.SubjectGroupCode2.Trim()
            };
        }
        /// <summary>
        /// Action goes untrimmed in a one-character WChar, so only its first character is sent.
        /// </summary>
        private OleDbParameter CreateActionDbParameter(SubjectGroupConstraint subjectGroupConstraint)
        {
            return new OleDbParameter("@Action", OleDbType.WChar, 1)
            {
                Value = subjectGroupConstraint.Action
            };
        }
        /// <summary>
        /// Public static elective-code factory used by GetCombineSubjectElectiveSubjectCodes; it
        /// trims, and null throws.
        /// </summary>
        public static OleDbParameter CreateElectiveSubjectCodeDbParameter(string electiveSubjectCode)
        {
            return new OleDbParameter("@Elective_Subject_Code", OleDbType.WChar, 10)
            {
                Value = electiveSubjectCode.Trim()
            };
        }
        /// <summary>
        /// Public static option-code factory; trims, and null throws.
        /// </summary>
        public static OleDbParameter CreateOptionCodeDbParameter(string optionCode)
        {
            return new OleDbParameter("@Option_Code", OleDbType.WChar, 10)
            {
                Value = optionCode.Trim()
            };
        }

        #endregion

        /// <summary>
        /// Return the data table of SubjectGroupConstraints from SubjectGroupConstraint table
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetSubjectGroupConstraints(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSubjectGroupConstraints);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Return the data table of elective subjects for SubjectGroupConstraint
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetElectiveSubjectsForSubjectGroupConstraint(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetElectiveSubjectsForSubjectGroupConstraint);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Return the data table of CombineSubjectElectiveSubject from CombineSubjectElectiveSubject table
        /// </summary>
        /// <param name="electiveSubjectCode"></param>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetCombineSubjectElectiveSubjectCodes(string electiveSubjectCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetCombineSubjectElectiveSubjectCodes);
            // Trimming happens inside the factory, so the caller may pass padded codes.
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubjectCode));

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public bool GetOfferByOptionCode(string optionCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOfferByOptionCode);
            dbCommand.Parameters.Add(CreateOptionCodeDbParameter(optionCode));

            // Only the first row's Offer column decides the result, and no rows means false.
            // Convert.ToBoolean accepts a bool, a number (nonzero is true) or the text
            // "True"/"False", and it throws on DBNull.
            DataTable dt = database.ExecuteDataSet(dbCommand).Tables[0];
            if (dt.Rows.Count > 0)
            {
                return Convert.ToBoolean(dt.Rows[0]["Offer"]);
            }
            else
            {
                return false;
            }
        }

        public bool InsertSubjectGroupConstraint(SubjectGroupConstraint subjectGroupConstraint, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertSubjectGroupConstraint);
            // Group code 1, group code 2 and action are added in that order, followed by
            // AddCommonField's fields.
            dbCommand.Parameters.Add(CreateSubjectGroupCode1DbParameter(subjectGroupConstraint));
            dbCommand.Parameters.Add(CreateSubjectGroupCode2DbParameter(subjectGroupConstraint));
            dbCommand.Parameters.Add(CreateActionDbParameter(subjectGroupConstraint));
            AddCommonField(dbCommand);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // Exactly one inserted row is success.
            return (result == 1);
        }

        /// <summary>
        /// Returns true when the delete completes with a row count reported, whether the table held
        /// several constraints, one, or none.
        /// </summary>
        public bool DeleteAllSubjectGroupConstraints(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllSubjectGroupConstraints);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // A count of -1, which a procedure that suppresses row counts reports, gives false.
            return (result >= 0);
        }
    }
}
