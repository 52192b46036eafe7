using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Preparation;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace NORDENIX.DAL.Preparation
{
    /// <summary>
    /// Data access for the lower-form subject list, including a bulk delete.
    /// </summary>
    public class Form3SubjectDAL : BaseDAL
    {
        private const string _SPGetForm3Subject = "AccessControl_GetForm3Subjects";
        private const string _SPInsertForm3Subject = "AccessControl_InsertForm3Subject";
        private const string _SPDeleteForm3Subject = "AccessControl_DeleteForm3Subject";
        private const string _SPDeleteAllForm3Subject = "AccessControl_DeleteAllForm3Subject";

        public Database CreateDB()
        {
            return CreateMainDB();
        }

        public static OleDbParameter CreateForm3SubjectCodeDbParameter(string form3SubjectCode)
        {
            // The code is trimmed, so a null code throws; codes longer than 10 characters do not
            // fit the parameter.
            return new OleDbParameter("@Form3_Subject_Code", OleDbType.WChar, 10)
            {
                Value = form3SubjectCode.Trim()
            };
        }

        public static OleDbParameter CreateForm3SubjectCodeDbParameter(Form3Subject form3Subject)
        {
            return CreateForm3SubjectCodeDbParameter(form3Subject.Form3SubjectCode.Trim());
        }
        /// <summary>
        /// Null is assigned as is rather than converted to DBNull.
        /// </summary>
        public static OleDbParameter CreateDescriptionDbParameter(string description)
        {
            return new OleDbParameter("@Description", OleDbType.WChar, 255)
            {
                Value = description
            };
        }

        public static OleDbParameter CreateDescriptionDbParameter(Form3Subject form3Subject)
        {
            return CreateDescriptionDbParameter(form3Subject.Description);
        }

        public static OleDbParameter CreateOrderSeqDbParameter(Form3Subject form3Subject)
        {
            return CreateOrderSeqDbParameter(form3Subject.OrderSeq);
        }

        public static OleDbParameter CreateOrderSeqDbParameter(int orderSeq)
        {
            // Sent as a 16-bit SmallInt, so orders above 32767 do not fit.
            return new OleDbParameter("@OrderSeq", OleDbType.SmallInt)
            {
                Value = orderSeq
            };
        }


        /// <summary>
        /// Get form3 subject.
        /// </summary>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>A DataTable containing all form3 subject in database.</returns>
        public DataTable GetForm3Subjects(Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetForm3Subject);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Insert a new form3 subject in the database.
        /// </summary>
        /// <param name="form3Subject">Contains the information of form3 subject which needs to insert.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool Insert(Form3Subject form3Subject, Database database, DbTransaction dbTransaction)
        {
            var dbCommand = database.GetStoredProcCommand(_SPInsertForm3Subject);
            // Code, description and order come first; the audit fields added afterward must come
            // last for the procedure.
            dbCommand.Parameters.Add(CreateForm3SubjectCodeDbParameter(form3Subject));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(form3Subject));
            dbCommand.Parameters.Add(CreateOrderSeqDbParameter(form3Subject));
            AddCommonField(dbCommand);

            // if the data inserted into database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }

        /// <summary>
        /// Delete a specified form3 subject in the database.
        /// </summary>
        /// <param name="form3SubjectCode">Contains the Form3 subject code.</param>        
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool Delete(string form3SubjectCode, Database database, DbTransaction dbTransaction)
        {
            var dbCommand = database.GetStoredProcCommand(_SPDeleteForm3Subject);
            dbCommand.Parameters.Add(CreateForm3SubjectCodeDbParameter(form3SubjectCode.Trim()));

            // if the data deleted to database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }

        /// <summary>
        /// Delete all form3 subject in the database.
        /// </summary>          
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            var dbCommand = database.GetStoredProcCommand(_SPDeleteAllForm3Subject);         

            // if the data deleted to database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1;
        }
    }
}
