using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Preparation;

namespace NORDENIX.DAL.Preparation
{
    /// <summary>
    /// Data access for elective subjects; every parameter is a named OleDb parameter sized to its
    /// column.
    /// </summary>
    public class ElectiveSubjectDAL : BaseDAL
    {
        private const string _SPGetElectiveSubjects = "AccessControl_GetElectiveSubjects";
        private const string _SPGetShortNames = "AccessControl_GetShortNames";
        private const string _SPGetElectiveSubjectByShortName = "AccessControl_GetElectiveSubjectByShortName";
        private const string _SPGetElectiveSubjectByElectiveSubjectCode = "AccessControl_GetElectiveSubjectByElectiveSubjectCode";
        private const string _SPGetOfferedElectiveSubjects = "AccessControl_GetOfferedElectiveSubjects";
        private const string _SPGetStudentElectiveSubjectReport = "AccessControl_GetStudentElectiveSubjectReport";
        private const string _SPInsertElectiveSubject = "AccessControl_InsertElectiveSubject";
        private const string _SPUpdateElectiveSubject = "AccessControl_UpdateElectiveSubject";
        private const string _SPUpdateElectiveSubjectByElectiveSubjectCode = "AccessControl_UpdateElectiveSubjectByElectiveSubjectCode";
        private const string _SPDeleteElectiveSubject = "AccessControl_DeleteElectiveSubject";

        public Database CreateDB()
        {
            return CreateMainDB();
        }

        /// <summary>
        /// The code is trimmed here, so a null code throws NullReferenceException.
        /// </summary>
        public static OleDbParameter CreateElectiveSubjectCodeDbParameter(string electiveSubjectCode)
        {
            return new OleDbParameter("@Elective_Subject_Code", OleDbType.WChar, 10)
            {
                Value = electiveSubjectCode.Trim()
            };
        }

        public static OleDbParameter CreateElectiveSubjectCodeDbParameter(ElectiveSubject electiveSubject)
        {
            // The code is trimmed twice on this path, which gives the same result as trimming
            // once.
            return CreateElectiveSubjectCodeDbParameter(electiveSubject.ElectiveSubjectCode.Trim());
        }

        /// <summary>
        /// A null short name is sent as an empty string, while other optional fields are sent as
        /// DBNull; lookups by short name therefore never pass a database null.
        /// </summary>
        public static OleDbParameter CreateShortNameDbParameter(string shortName)
        {
            var sqlParameter = new OleDbParameter("@Short_Name", OleDbType.WChar, 5);

            if (shortName != null)
            {
                sqlParameter.Value = shortName;
            }
            else
            {
                sqlParameter.Value = string.Empty;
            }

            return sqlParameter;
        }

        public static OleDbParameter CreateShortNameDbParameter(ElectiveSubject electiveSubject)
        {
            return CreateShortNameDbParameter(electiveSubject.ShortName);
        }

        public static OleDbParameter CreateDescriptionDbParameter(ElectiveSubject electiveSubject)
        {
            var sqlParameter = new OleDbParameter("@Description", OleDbType.WChar, 255);

            if (electiveSubject.Description != null)
            {
                sqlParameter.Value = electiveSubject.Description;
            }
            else
            {
                // A missing description is stored as a database null rather than as an empty
                // string.
                sqlParameter.Value = DBNull.Value;
            }
            return sqlParameter;
        }

        public static OleDbParameter CreateTypeDbParameter(ElectiveSubject electiveSubject)
        {
            // Type is sent as its string form into a one-character parameter, so only a
            // single-character value fits.
            return new OleDbParameter("@Type", OleDbType.WChar, 1)
            {
                Value = electiveSubject.Type.ToString()
            };
        }

        public static OleDbParameter CreateMOIDbParameter(ElectiveSubject electiveSubject)
        {
            // MOI follows the same one-character rule as Type.
            return new OleDbParameter("@MOI", OleDbType.WChar, 1)
            {
                Value = electiveSubject.MOI.ToString()
            };
        }

        public static OleDbParameter CreateSeqDbParameter(int seq)
        {
            // Seq is a 32-bit integer, unlike the form 3 OrderSeq, which is a SmallInt.
            return new OleDbParameter("@Seq", OleDbType.Integer)
            {
                Value = seq
            };
        }

        public static OleDbParameter CreateSeqDbParameter(ElectiveSubject electiveSubject)
        {
            return CreateSeqDbParameter(electiveSubject.Seq);
        }

        public static OleDbParameter CreateWebSAMSCodeDbParameter(string websamsCode)
        {
            var sqlParameter = new OleDbParameter("@WebSAMS_Code", OleDbType.WChar, 10);

            if (websamsCode != null)
            {
                sqlParameter.Value = websamsCode;
            }
            else
            {
                // A missing WebSAMS code is stored as a database null.
                sqlParameter.Value = DBNull.Value;
            }

            return sqlParameter;
        }

        public static OleDbParameter CreateWebSAMSCodeDbParameter(ElectiveSubject electiveSubject)
        {
            return CreateWebSAMSCodeDbParameter(electiveSubject.WebSAMSCode);
        }
        public static OleDbParameter CreateEnableDbParameter(ElectiveSubject electiveSubject)
        {
            return new OleDbParameter("@Enable", OleDbType.Boolean)
            {
                Value = electiveSubject.Enable
            };
        }

        /// <summary>
        /// Get elective subject.
        /// </summary>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>A DataTable containing all elective subject in database.</returns>
        public DataTable GetElectiveSubjects(Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetElectiveSubjects);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Get short name.
        /// </summary>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>A DataTable containing all short name in database.</returns>
        public DataTable GetShortNames(Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetShortNames);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Get elective subject by short name.
        /// </summary>
        /// <param name="shortName">Contains the elective subject short name.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>An ElectiveSubject whose short name is the same as parameter shortName, or null if none is found.</returns>
        public ElectiveSubject GetElectiveSubjectByShortName(string shortName, Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetElectiveSubjectByShortName);
            dbCommand.Parameters.Add(CreateShortNameDbParameter(shortName));

            var dt = database.ExecuteDataSet(dbCommand).Tables[0];

            // With several matches, only the first row becomes the result.
            if (dt.Rows.Count > 0)
            {
                // assign the found ElectiveSubject information to the return object.
                return new ElectiveSubject(dt.Rows[0]);
            }
            else
            {
                // the specified ElectiveSubject is not found then return null object.
                return null;
            }

        }

        /// <summary>
        /// Get electiveSubject by elective subject code.
        /// </summary>
        /// <param name="electiveSubjectCode">Contains the elective subject code.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>An ElectiveSubject containing the data from database whose code is the same as parameter electiveSubjectCode.</returns>
        public ElectiveSubject GetElectiveSubjectByElectiveSubjectCode(string electiveSubjectCode, Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetElectiveSubjectByElectiveSubjectCode);
            // The code is trimmed again inside the parameter helper; a null code throws.
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubjectCode.Trim()));

            var dt = database.ExecuteDataSet(dbCommand).Tables[0];

            if (dt.Rows.Count > 0)
            {
                // assign the found ElectiveSubject information to the return object.
                return new ElectiveSubject(dt.Rows[0]);
            }
            else
            {
                // the specified ElectiveSubject is not found then return null object.
                return null;
            }
        }

        /// <summary>
        /// Get offered elective subject.
        /// </summary>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>A DataTable containing all offered elective subject in database.</returns>
        public DataTable GetOfferedElectiveSubjects(Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetOfferedElectiveSubjects);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Get student elective subject report.
        /// </summary>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>A DataTable containing the student elective subject report.</returns>
        public DataTable GetStudentElectiveSubjectReport(Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetStudentElectiveSubjectReport);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Insert a new electiveSubject in the database.
        /// </summary>
        /// <param name="electiveSubject">Contains the information of electiveSubject which needs to insert.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool InsertElectiveSubject(ElectiveSubject electiveSubject, Database database, DbTransaction dbTransaction)
        {
            var dbCommand = database.GetStoredProcCommand(_SPInsertElectiveSubject);
            // The parameter order must match the procedure's parameter list: code, short name,
            // description, type, MOI, seq, WebSAMS code, enable, and then the audit fields.
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateShortNameDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateTypeDbParameter(electiveSubject)); 
            dbCommand.Parameters.Add(CreateMOIDbParameter(electiveSubject));           
            dbCommand.Parameters.Add(CreateSeqDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateWebSAMSCodeDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateEnableDbParameter(electiveSubject));
            AddCommonField(dbCommand);

            // if the data inserted into database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }
        /// <summary>
        /// Update a specified electiveSubject in the database.
        /// </summary>
        /// <param name="electiveSubject">Contains the information of electiveSubject which needs to update.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool UpdateElectiveSubject(ElectiveSubject electiveSubject, Database database, DbTransaction dbTransaction)
        {
            // This update sends no Enable parameter, so the enabled state cannot be changed
            // through this path.
            var dbCommand = database.GetStoredProcCommand(_SPUpdateElectiveSubject);
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateShortNameDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(electiveSubject));           
            dbCommand.Parameters.Add(CreateTypeDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateMOIDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateSeqDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateWebSAMSCodeDbParameter(electiveSubject));
            AddCommonField(dbCommand);

            // if the data updated to database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }

        /// <summary>
        /// Update a specified electiveSubject in the database.
        /// </summary>
        /// <param name="electiveSubject">Contains the information of electiveSubject which needs to update.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool UpdateElectiveSubjectByElectiveSubjectCode(ElectiveSubject electiveSubject, Database database, DbTransaction dbTransaction)
        {
            // Unlike UpdateElectiveSubject, this procedure also receives Enable.
            var dbCommand = database.GetStoredProcCommand(_SPUpdateElectiveSubjectByElectiveSubjectCode);
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateShortNameDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateTypeDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateMOIDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateSeqDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateWebSAMSCodeDbParameter(electiveSubject));
            dbCommand.Parameters.Add(CreateEnableDbParameter(electiveSubject));
            AddCommonField(dbCommand);

            // if the data updated to database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }

        /// <summary>
        /// delete a specified electiveSubject in the database.
        /// </summary>
        /// <param name="electiveSubjectCode">Contains the ElectiveSubject code.</param>     
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool DeleteElectiveSubject(string electiveSubjectCode, Database database, DbTransaction dbTransaction)
        {
            var dbCommand = database.GetStoredProcCommand(_SPDeleteElectiveSubject);
            // Exactly one deleted row means success; zero or several rows return false.
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubjectCode.Trim()));

            // if the data deleted to database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }
    }
}
