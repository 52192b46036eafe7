using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using NORDENIX.MODEL.Main;

namespace NORDENIX.DAL.Main
{
    /// <summary>
    /// Does not derive from BaseDAL, so it reaches the shared database and common fields through
    /// BaseDAL's static members.
    /// </summary>
    public class ApplicationSettingDAL
    {
        #region Private Constant
        private const string _SPGetApplicationSettings = "AccessControl_GetApplicationSettings";
		private const string _SPGetApplicationSettingBySettingKey = "AccessControl_GetApplicationSettingBySettingKey";
		private const string _SPInsertApplicationSetting = "AccessControl_InsertApplicationSetting";
		private const string _SPUpdateApplicationSetting = "AccessControl_UpdateApplicationSetting";
		private const string _SPDeleteApplicationSetting = "AccessControl_DeleteApplicationSetting";
        #endregion Private Constant
        #region Public Function
        /// <summary>
		/// Create a blank database object with the main database
		/// </summary>
		/// <returns>The database object</returns>
		public Database CreateDB()
		{
			return BaseDAL.CreateMainDB();
		}
		#endregion Public Function
        #region Public Constructor
        /// <summary>
		/// Default constructor
		/// </summary>
		public ApplicationSettingDAL()
		{
		}
		#endregion Public Constructor
        #region Public static method
        /// <summary>
		/// CreateSettingKeyDbParameter
		/// </summary>
		/// <param name="settingKey">The setting key</param>
		/// <returns>The Db parameter for use</returns>
		public static OleDbParameter CreateSettingKeyDbParameter(string settingKey)
		{
            // The key is neither trimmed nor null-guarded, unlike student numbers. It is sent as
            // given with length 10.
            return new OleDbParameter("@Setting_Key", OleDbType.WChar, 10) { Value = settingKey };
		}
		/// <summary>
		/// CreateSettingKeyDbParameter
		/// </summary>
		/// <param name="applicationSetting">The application setting</param>
		/// <returns>The Db parameter for use</returns>
		public static OleDbParameter CreateSettingKeyDbParameter(ApplicationSetting applicationSetting)
		{
			return CreateSettingKeyDbParameter(applicationSetting.SettingKey);
		}
		/// <summary>
		/// CreateValueDbParameter
		/// </summary>
		/// <param name="applicationSetting">The application setting</param>
		/// <returns>The Db parameter for use</returns>
		public static OleDbParameter CreateValueDbParameter(ApplicationSetting applicationSetting)
		{
			// Length 10000 allows long setting values.
			OleDbParameter p = new OleDbParameter("@Val", OleDbType.WChar, 10000);
            // A null value is sent as DBNull so the column can hold no value. Description gets the
            // same mapping.
            p.Value = applicationSetting.Value == null ? (object)DBNull.Value : applicationSetting.Value;
			return p;
		}
		/// <summary>
		/// CreateDescriptionDbParameter
		/// </summary>
		/// <param name="applicationSetting">The application setting</param>
		/// <returns>The Db parameter for use</returns>
		public static OleDbParameter CreateDescriptionDbParameter(ApplicationSetting applicationSetting)
		{
            return new OleDbParameter("@Description", OleDbType.WChar, 255) { Value = applicationSetting.Description == null ? (object)DBNull.Value : applicationSetting.Description };
		}
        #endregion Public static method
        #region Public Database Access Method
        /// <summary>
		/// Gets all application settings
		/// </summary>
		/// <param name="database">The Database Object</param>
		/// <returns>The application settings data table</returns>
		public DataTable GetApplicationSettings(Database database)
		{
			DbCommand dbCommand = database.GetStoredProcCommand(_SPGetApplicationSettings);
            return (database.ExecuteDataSet(dbCommand).Tables[0]);
		}
		/// <summary>
		/// Gets an application setting by setting key
		/// </summary>
		/// <param name="settingKey">The setting Key</param>
		/// <param name="database">The Database Object</param>
		/// <returns>The application setting</returns>
		public ApplicationSetting GetApplicationSettingBySettingKey(string settingKey, Database database)
		{
			// Returns null when no row has the key. Only the first matching row is used.
			DbCommand dbCommand = database.GetStoredProcCommand(_SPGetApplicationSettingBySettingKey);
			dbCommand.Parameters.Add(CreateSettingKeyDbParameter(settingKey));
			DataTable dt = database.ExecuteDataSet(dbCommand).Tables[0];
			if (dt.Rows.Count > 0)
			{
				return new ApplicationSetting(dt.Rows[0]);
			}
			return null;
		}
		/// <summary>
		/// Insert an application setting using the given transaction
		/// </summary>
		/// <param name="applicationSetting">The application setting</param>
		/// <param name="database">The Database Object</param>
		/// <param name="dbTransaction">The database transaction</param>
		/// <returns>True if success</returns>
		public bool Insert(ApplicationSetting applicationSetting, Database database, DbTransaction dbTransaction)
		{
			DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertApplicationSetting);
			dbCommand.Parameters.Add(CreateSettingKeyDbParameter(applicationSetting));
			dbCommand.Parameters.Add(CreateValueDbParameter(applicationSetting));
			dbCommand.Parameters.Add(CreateDescriptionDbParameter(applicationSetting));
			BaseDAL.AddCommonField(dbCommand);
			// True only when exactly one row is inserted.
			return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
		}

        /// <summary>
        /// Same parameter order as the insert. Parameters bind by position under OLE DB.
        /// </summary>
        public bool Update(ApplicationSetting applicationSetting, Database database, DbTransaction dbTransaction)
		{
			DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateApplicationSetting);
			dbCommand.Parameters.Add(CreateSettingKeyDbParameter(applicationSetting));
			dbCommand.Parameters.Add(CreateValueDbParameter(applicationSetting));
			dbCommand.Parameters.Add(CreateDescriptionDbParameter(applicationSetting));
			BaseDAL.AddCommonField(dbCommand);
			return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
		}

        /// <summary>
        /// Runs as its own command with no transaction, so it commits independently of any batch.
        /// </summary>
        public bool Insert(ApplicationSetting applicationSetting, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertApplicationSetting);
            dbCommand.Parameters.Add(CreateSettingKeyDbParameter(applicationSetting));
            dbCommand.Parameters.Add(CreateValueDbParameter(applicationSetting));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(applicationSetting));
            BaseDAL.AddCommonField(dbCommand);
            return (database.ExecuteNonQuery(dbCommand) == 1);
        }

        /// <summary>
        /// Runs without a transaction. Returns true only when exactly one row is updated, so an
        /// unknown key gives false.
        /// </summary>
        public bool Update(ApplicationSetting applicationSetting, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateApplicationSetting);
            dbCommand.Parameters.Add(CreateSettingKeyDbParameter(applicationSetting));
            dbCommand.Parameters.Add(CreateValueDbParameter(applicationSetting));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(applicationSetting));
            BaseDAL.AddCommonField(dbCommand);
            return (database.ExecuteNonQuery(dbCommand) == 1);
        }

        /// <summary>
		/// Deletes an application setting
		/// </summary>
		/// <param name="settingKey">The setting key</param>
		/// <param name="database">The Database Object</param>
		/// <param name="dbTransaction">The database transaction</param>
		/// <returns>True if success</returns>
		public bool Delete(string settingKey, Database database, DbTransaction dbTransaction)
		{
			DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteApplicationSetting);
            dbCommand.Parameters.Add(CreateSettingKeyDbParameter(settingKey));
			// True only when exactly one row is deleted.
			return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
		}

        #endregion Public Database Access Method
    }
}
