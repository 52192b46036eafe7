/*
 * Holds process-wide database settings in static fields and turns them into Enterprise Library
 * Database objects for OLE DB files. CreateDB builds every connection. It takes the factory named
 * by DBProviderName, the processed connection string and an optional password from Config, then
 * points the data source at a given file. CreateSystemAdminDB and CreateMainDB choose the file
 * from the static paths, so those settings must be in place before either is called. NewDataBase
 * copies the template file and seeds it with settings and blocks through stored procedures.
 * AddCommonField appends the audit parameters that the insert and setting commands end with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using NORDENIX.COMMON;

namespace NORDENIX.DAL
{
    /// <summary>
    /// Every member is static, so subclasses such as the timetable DALs share one set of paths and
    /// one held file handle across the process.
    /// </summary>
    public class BaseDAL
    {
        private static string _systemAdminDataBasePath = "";
        private static string _templateMainDataBasePath = "";
        private static string _currentMainDataBasePath = "";
        /// <summary>
        /// Read handle held on the current main file; it is replaced each time
        /// CurrentMainDataBasePath is set.
        /// </summary>
        private static FileStream _currentFileHandle = null;
        private static string _dbProviderName;
        private static string _encryptedConnectionString;
        private static string _templateWordPath = "";
        private static bool compactComplete = false;

        public static string DBProviderName
        {
            get { return _dbProviderName; }
            set { _dbProviderName = value; }
        }
        public static string EncryptedConnectionString
        {
            get { return _encryptedConnectionString; }
            set { _encryptedConnectionString = value; }
        }
        public static string SystemAdminDataBasePath
        {
            get
            {
                return _systemAdminDataBasePath;
            }
            set
            {
                _systemAdminDataBasePath = value;
            }
        }
        public static string TemplateMainDataBasePath
        {
            get
            {
                return _templateMainDataBasePath;
            }
            set
            {
                _templateMainDataBasePath = value;
            }
        }
        public static string CurrentMainDataBasePath
        {
            get { return _currentMainDataBasePath; }
            // Stores the path first and then swaps the held handle. The old one is closed, and
            // errors while closing are ignored. If File.Open throws for the new value, the new
            // path has already been stored.
            set
            {
                _currentMainDataBasePath = value;
                
                // close the previously opened file handle
                if (_currentFileHandle != null)
                {
                    try
                    {
                        _currentFileHandle.Close();
                        _currentFileHandle = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                // An empty string only releases the handle. Any other value is opened for reading
                // with FileShare.ReadWrite, which still lets other opens, such as the provider's
                // connections, read and write the file.
                if (value != "")
                    _currentFileHandle = File.Open(value, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            }
        }
        public static string TemplateWordPath
        {
            get
            {
                return _templateWordPath;
            }
            set
            {
                _templateWordPath = value;
            }
        }

        #region database methods

        public static Database CreateSystemAdminDB()
        {
            return CreateDB(SystemAdminDataBasePath);
        }

        public static Database CreateMainDB()
        {
            // Fails with a plain Exception when no main file has been set, before any connection
            // string is built.
            if (CurrentMainDataBasePath == null || CurrentMainDataBasePath.Length == 0)
                throw new Exception("DataBase file not opened.");
            return CreateDB(CurrentMainDataBasePath);
        }

        /// <summary>
        /// Builds a Database object without opening a connection, so a bad path or password only
        /// surfaces when a connection is opened.
        /// </summary>
        public static Database CreateDB(string path)
        {
            // The provider comes from the program's configuration (DbProviderFactories section).
            DbProviderFactory factory = DbProviderFactories.GetFactory(_dbProviderName);
            // The stored string is passed through Cryptography.Decrypt, and any ACE 12.0 provider
            // name is rewritten to 16.0 before parsing. The data source it held is then replaced
            // by path.
            OleDbConnectionStringBuilder csb = new OleDbConnectionStringBuilder(new Cryptography().Decrypt(_encryptedConnectionString).Replace("Microsoft.ACE.OLEDB.12.0", "Microsoft.ACE.OLEDB.16.0"));
            csb.DataSource = path;

            String password = Config.GetPassword();
            // The Password key is set only when Config returns one; a null leaves whatever the
            // connection string already held.
            if (password != null)
                csb["Password"] = password;

            return new Microsoft.Practices.EnterpriseLibrary.Data.GenericDatabase(csb.ConnectionString, factory);
        }

        #endregion


        #region others

        /// <summary>
        /// Creates a main file at destPath from the template and seeds it in two transactions on
        /// one connection. The first writes every setting row and removes all blocks; the second
        /// adds one block row per count read from config. The first commit stands even if the
        /// second step fails, for example when config lacks key "1000000001" (KeyNotFoundException)
        /// or its value is not an integer (FormatException).
        /// </summary>
        public static void NewDataBase(string destPath, string userPassword, Dictionary<string, string> config)
        {
            // copy if from template
            CopyDataBase(TemplateMainDataBasePath, destPath);

            // open the destinsation file
            String commandSetConfig = "AccessControl_InitializeApplicationSetting";
            // Copies config so the added entries never change the caller's dictionary. The indexer
            // assignments below overwrite any entries of the same name the caller passed.
            Dictionary<string, string> dictPairs = new Dictionary<string, string>(config);
            dictPairs["UserPwd"] = new Cryptography().Encrypt(userPassword);
            dictPairs["LastModify"] = Environment.UserName;
            // Setting key "1000000014" is stored as the current year's text.
            dictPairs["1000000014"] = DateTime.Now.Year.ToString();

            Database database = CreateDB(destPath);
            using (DbConnection connection = database.CreateConnection())
            {
                connection.Open();
                using (DbTransaction dbTransaction = connection.BeginTransaction())
                {
                    // Runs the setting stored procedure once per pair. OLE DB binds parameters by
                    // position, so the key, the value and the four audit fields must stay in the
                    // order the procedure declares them. The keys added here are at most 10
                    // characters, the declared size of @Setting_Key.
                    foreach (KeyValuePair<string, string> pair in dictPairs)
                    {
                        DbCommand dbCommand = database.GetStoredProcCommand(commandSetConfig);
                        OleDbParameter parameterSettingKey = new OleDbParameter("@Setting_Key", OleDbType.WChar, 10);
                        parameterSettingKey.Value = pair.Key;
                        dbCommand.Parameters.Add(parameterSettingKey);
                        OleDbParameter parameterSettingValue = new OleDbParameter("@Val", OleDbType.WChar, 10000);
                        parameterSettingValue.Value = pair.Value;
                        dbCommand.Parameters.Add(parameterSettingValue);

                        AddCommonField(dbCommand);
                        dbCommand.Connection = connection;
                        dbCommand.Transaction = dbTransaction;
                        dbCommand.ExecuteNonQuery();
                    }

                    // Blocks are deleted in the same transaction as the settings, so the
                    // template's blocks are removed only if every setting was written.
                    DbCommand dbCommand2 = database.GetStoredProcCommand("AccessControl_DeleteAllBlocks");
                    dbCommand2.Connection = connection;
                    dbCommand2.Transaction = dbTransaction;
                    dbCommand2.ExecuteNonQuery();

                    dbTransaction.Commit();
                }
                using (DbTransaction dbTransaction = connection.BeginTransaction())
                {
                    int blockCount = int.Parse(config["1000000001"].ToString());
                    // A count of 3 inserts "Block 1", "Block 2" and "Block 3", each used as both
                    // code and description with zero classes. A count of 0 or less inserts
                    // nothing.
                    for (int i = 1; i <= blockCount; i++)
                    {
                        DbCommand dbCommand1 = database.GetStoredProcCommand("AccessControl_InsertBlock");
                        string blockCode = "Block " + i.ToString();
                        string blockDescription = "Block " + i.ToString();
                        OleDbParameter parameterBlockCode = new OleDbParameter("@BlockCode", OleDbType.WChar, 10);
                        parameterBlockCode.Value = blockCode;
                        OleDbParameter parameterDescription = new OleDbParameter("@Description", OleDbType.WChar, 255);
                        parameterDescription.Value = blockDescription;
                        OleDbParameter parameterNumberOfClass = new OleDbParameter("@Number_Of_Classes", OleDbType.Integer);
                        parameterNumberOfClass.Value = 0;
                        dbCommand1.Parameters.Add(parameterBlockCode);
                        dbCommand1.Parameters.Add(parameterDescription);
                        dbCommand1.Parameters.Add(parameterNumberOfClass);
                        AddCommonField(dbCommand1);
                        dbCommand1.Connection = connection;
                        dbCommand1.Transaction = dbTransaction;
                        dbCommand1.ExecuteNonQuery();
                    }

                    dbTransaction.Commit();
                }
                connection.Close();
            }

        }

        public static void CopyDataBase(string srcPath, string destPath)
        {
            // File.Copy without overwrite throws when the target exists, so an existing file is
            // deleted first.
            if (File.Exists(destPath))
                File.Delete(destPath);
            File.Copy(srcPath, destPath);
            // Stamps the copy with the current time as its last write time.
            File.SetLastWriteTime(destPath, DateTime.Now);
        }

        public static void DeleteDataBase(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// Reports whether a connection can be opened with the current provider, connection string
        /// and password. Any exception yields false, including one raised while building the
        /// connection string.
        /// </summary>
        public static bool IsFileValid(string destPath)
        {
            try
            {
                Database database = CreateDB(destPath);
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    connection.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Encrypts the given password and compares the text with the UserPwd setting, so a match
        /// requires Encrypt to give the same output for the same input. If there is no UserPwd row,
        /// the stored value stays empty and the comparison is made against an empty string.
        /// </summary>
        public static bool CheckUserPassword(string destPath, string usrPassword)
        {
            String passwordFromStringInput = new Cryptography().Encrypt(usrPassword);
            String storedpassword = "";
            
            Database database = CreateDB(destPath);
            using (DbConnection connection = database.CreateConnection())
            {
                connection.Open();
                using (DbTransaction dbTransaction = connection.BeginTransaction())
                {
                    using (DbCommand dbCommand = connection.CreateCommand())
                    {
                        // Access SQL accepts double quotes around string literals. Only the first
                        // row's value is read.
                        dbCommand.CommandText = string.Format("select Val from Application_Setting where Setting_Key = \"UserPwd\"");
                        // OLE DB will not run a command on a connection with a pending local
                        // transaction unless the command is enlisted in it. Nothing is written, so
                        // the transaction is disposed without a commit.
                        dbCommand.Transaction = dbTransaction;
                        using (DbDataReader idr = dbCommand.ExecuteReader())
                        {
                            while (idr.Read())
                            {
                                storedpassword = idr.GetValue(0).ToString();
                                break;
                            }
                        }
                    }
                }
                connection.Close();
            }
            return passwordFromStringInput == storedpassword;
        }

        public static void OpenPDF(string path)
        {
            // Returns as soon as the process is started; nothing waits for the program that opens
            // the file.
            Process.Start(path);
        }

        public static RegistryKeyView GetRegistryKeyView(RegistryKey baseKey, string subKey)
        {
            return new RegistryKeyView(baseKey, subKey);	
        }

        /// <summary>
        /// Hands the URL to explorer.exe through the shell and returns without waiting.
        /// </summary>
        public static void OpenBrowserWithURL(string url)
        {
            Process process = new Process();
            process.StartInfo.FileName = "explorer.exe";
            process.StartInfo.Arguments = url;
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }

        public static bool FileExists(string filePath)
        {
            // File.Exists returns false for a null, empty or inaccessible path instead of
            // throwing.
            return File.Exists(filePath) ? true : false;
        }

        #endregion

        #region common db paremter

        /// <summary>
        /// User columns in the audit parameters are 20 wide characters, and the dates use
        /// OleDbType.Date.
        /// </summary>
        public static OleDbParameter CreateCreatedByDbParameter(String userID)
        {
            OleDbParameter result = new OleDbParameter("@CreatedBy", OleDbType.WChar, 20);
            result.Value = userID;
            return result;
        }

        public static OleDbParameter CreateCreatedDateDbParameter(DateTime datetime)
        {
            OleDbParameter result = new OleDbParameter("@CreatedDate", OleDbType.Date);
            result.Value = datetime;
            return result;
        }

        public static OleDbParameter CreateLastUpdatedByDbParameter(String userID)
        {
            OleDbParameter result = new OleDbParameter("@LastUpdatedBy", OleDbType.WChar, 20);
            result.Value = userID;
            return result;
        }

        public static OleDbParameter CreateLastUpdatedDateDbParameter(DateTime datetime)
        {
            OleDbParameter result = new OleDbParameter("@LastUpdatedDate", OleDbType.Date);
            result.Value = datetime;
            return result;
        }

        /// <summary>
        /// Appends CreatedBy, CreatedDate, LastUpdatedBy and LastUpdatedDate in that order, from
        /// the current Windows user name and the local clock. Callers add these after their own
        /// parameters, so each stored procedure must take these four last. DateTime.Now is read
        /// twice, so the two dates can differ slightly.
        /// </summary>
        public static void AddCommonField(DbCommand dbCommand)
        {
            dbCommand.Parameters.Add(CreateCreatedByDbParameter(Environment.UserName));
            dbCommand.Parameters.Add(CreateCreatedDateDbParameter(DateTime.Now));
            dbCommand.Parameters.Add(CreateLastUpdatedByDbParameter(Environment.UserName));
            dbCommand.Parameters.Add(CreateLastUpdatedDateDbParameter(DateTime.Now));
        }

        #endregion
    }
}
