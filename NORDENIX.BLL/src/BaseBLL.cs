/*
 * Gives business classes a shared base. Its static members pass database settings and file
 * operations through to DAL.BaseDAL, so all callers share the same process-wide values. Each
 * subclass supplies its own Database, on which TransactionalAccessTemplateMethod runs a delegate
 * inside one transaction that is committed or rolled back. The main-database upgrade scans the
 * executable's folder for numbered patch executables and compares the highest number with the open
 * database's version. It then asks the caller to confirm and backs the file up to a temp copy,
 * which is restored if the upgrade step throws or reports failure.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Reflection;

namespace NORDENIX.BLL
{
    public abstract class BaseBLL
    {
        protected abstract Database GetDataBase();
        #region Data Base

        /// <summary>
        /// Lets the upgrade code re-read the version at each invocation instead of holding one
        /// value.
        /// </summary>
        private delegate int GetVersion();
        public static string FileSuffix => ".nordenix";
        /// <summary>
        /// Filters use the description|pattern form of file dialogs; this one also accepts .accde
        /// files, while NORDENIXFileFilter accepts .nordenix only.
        /// </summary>
        public static string FileFilter => "NORDENIX Data File (*.nordenix, *.accde)|*.nordenix;*.accde";
        public static string NORDENIXFileFilter => "NORDENIX Data File (*.nordenix)|*.nordenix";
        /// <summary>
        /// Like the properties below, this has no storage of its own: reads and writes go straight
        /// to the static value in DAL.BaseDAL.
        /// </summary>
        public static string DBProviderName
        {
            get
            {
                return DAL.BaseDAL.DBProviderName;
            }
            set
            {
                DAL.BaseDAL.DBProviderName = value;
            }
        }
        public static string EncryptedConnectionString
        {
            get
            {
                return DAL.BaseDAL.EncryptedConnectionString;
            }
            set
            {
                DAL.BaseDAL.EncryptedConnectionString = value;
            }
        }

        public static string TemplateMainDataBasePath
        {
            get
            {
                return DAL.BaseDAL.TemplateMainDataBasePath;
            }
            set
            {
                DAL.BaseDAL.TemplateMainDataBasePath = value;
            }
        }


        /// <summary>
        /// Raised by the CurrentMainDataBasePath setter with the path as read back from DAL.BaseDAL
        /// after the assignment.
        /// </summary>
        public static event Action<string> CurrentMainDataBasePathChanged;

        public static string CurrentMainDataBasePath
        {
            get
            {
                return DAL.BaseDAL.CurrentMainDataBasePath;
            }
            set
            {
                DAL.BaseDAL.CurrentMainDataBasePath = value;
                // 执行挂钩函数
                CurrentMainDataBasePathChanged(DAL.BaseDAL.CurrentMainDataBasePath);
            }
        }

        /// <summary>
        /// Each read constructs a new ApplicationSettingBLL and asks it for the version, so the
        /// value is fetched again every time.
        /// </summary>
        public static int CurrrentMainDataBaseVersion => new NORDENIX.BLL.Main.ApplicationSettingBLL().GetVersion();

        public static void NewDataBase(string destPath, string password, Dictionary<string, string> config)
        {
            DAL.BaseDAL.NewDataBase(destPath, password, config);
        }

        public static void CopyDataBase(string srcPath, string destPath)
        {
            DAL.BaseDAL.CopyDataBase(srcPath, destPath);
        }

        public static void DeleteDataBase(string path)
        {
            DAL.BaseDAL.DeleteDataBase(path);
        }

        public static bool IsFileValid(string destPath)
        {
            return DAL.BaseDAL.IsFileValid(destPath);
        }

        public static bool CheckUserPassword(string destPath, string usrPassword)
        {
            return DAL.BaseDAL.CheckUserPassword(destPath, usrPassword);
        }

        public static void OpenPDF(string path)
        {
            DAL.BaseDAL.OpenPDF(path);
        }

        public static void OpenBrowserWithURL(string url)
        {
            DAL.BaseDAL.OpenBrowserWithURL(url);
        }

        /// <summary>
        /// Returns false without running the action when GetDataBase gives null. Otherwise it
        /// commits whenever the action returns, even if it returns false, and passes the action's
        /// bool on as the result. An exception inside the try is swallowed after a rollback and
        /// yields false.
        /// </summary>
        public bool TransactionalAccessTemplateMethod(TransactionalAccessTemplateMethodAction action)
        {
            Database database = GetDataBase();
            if (database is null)
            {
                return false;
            }
            using (var connection = database.CreateConnection())
            {
                connection.Open();
                using (var trans = connection.BeginTransaction())
                {
                    try
                    {
                        var result = action.Invoke(database, trans);
                        trans.Commit();
                        return result;
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// The database and transaction handed in are the ones TransactionalAccessTemplateMethod
        /// opened; commands must use this transaction to be committed or rolled back with it.
        /// </summary>
        public delegate bool TransactionalAccessTemplateMethodAction(Database database, DbTransaction dbTransaction);

        /// <summary>
        /// 获得所有更新补丁
        /// </summary>
        /// <param name="upgradePatchFilename"></param>
        /// <returns>返回列表:(版本, 文件名)</returns>
        public static SortedList<int, string> GetAllUpgradePatch(string upgradePatchFilename)
        {
            SortedList<int, string> upgradePatchFilenames = new SortedList<int, string>();
            // Searches recursively under the folder holding the executing assembly, so patches in
            // subfolders count too.
            foreach (var filePath in Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*", SearchOption.AllDirectories))
            {
                if (Path.GetExtension(filePath) != ".exe") continue;
                var filename = Path.GetFileNameWithoutExtension(filePath);
                // Contains matches the base name anywhere in the file name, not only as a prefix.
                if (!filename.Contains(upgradePatchFilename)) continue;
                // Whatever remains after removing the base name and underscores must be an
                // integer, e.g. "NORDENIXDataFileUpgradePatch_12" gives version 12; other names are
                // ignored.
                filename = filename.Replace(upgradePatchFilename, "");
                // Underscores are removed everywhere, so a name ending in "_1_2" parses as version
                // 12.
                filename = filename.Replace("_", "");
                if (int.TryParse(filename, out var version))
                {
                    // The indexer, unlike Add, does not throw on a repeated version: a later file
                    // with the same number replaces the earlier path, and keys stay in ascending
                    // order.
                    upgradePatchFilenames[version] = filePath;
                }
            }
            return upgradePatchFilenames;
        }

        public static int GetMaxUpgradePatchVersion(string upgradePatchFileName)
        {
            var upgradePatchs = GetAllUpgradePatch(upgradePatchFileName);
            // -1 stands for no patches; otherwise the last key of the ascending SortedList is the
            // highest version.
            if (upgradePatchs is null || upgradePatchs.Count == 0) return -1;
            return upgradePatchs.Keys[upgradePatchs.Count - 1];
        }

        /// <summary>
        /// Upgrade the specific database.
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="getVersion">获得数据库版本</param>
        /// <returns>表示是否发生升级</returns>
        private static bool UpgradeDatabase(string dbPath, GetVersion getVersion, string upgradePatchFileName)
        {
            // A null or empty path means no database is open, and this is the only case returned
            // as false.
            if (dbPath is null || dbPath.Length == 0)
            {
                // 表示暂无数据库打开
                return false;
            }

            var upgradePatchs = GetAllUpgradePatch(upgradePatchFileName);
            if (upgradePatchs is null || upgradePatchs.Count == 0) return true;

            var lastUpgradePatchVersion = upgradePatchs.Keys[upgradePatchs.Count - 1];

            if (getVersion.Invoke() < lastUpgradePatchVersion)
            {
                foreach (var patch in upgradePatchs)
                {
                    getVersion.Invoke();
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when nothing needs doing (no patches, version already at or above the
        /// highest patch, or the caller declines) and when the upgrade succeeds. It returns false
        /// when the backup or upgrade throws. confirmUpgrade receives the highest patch version
        /// found.
        /// </summary>
        public static bool UpgradeMainDatabase(Predicate<int> confirmUpgrade)
        {
            #region 参数初始化区

            string upgradePatchFilename = "NORDENIXDataFileUpgradePatch";
            GetVersion getVersion = () => { return CurrrentMainDataBaseVersion; };

            #endregion

            var latestVersion = GetMaxUpgradePatchVersion(upgradePatchFilename);
            if (latestVersion == -1)
            {
                // 补丁目录下无补丁，无需升级
                return true;
            }

            if (getVersion.Invoke() >= latestVersion)
            {
                // 版本已经是最新版本 >= 补丁 无需升级
                return true;
            }

            // 请求用户决定是否升级
            if (!confirmUpgrade.Invoke(latestVersion))
            {
                // 无需升级
                return true;
            }

            // 先备份
            string? tempFile = null;
            try
            {
                tempFile = Path.GetTempFileName();
                // The copy is taken before UpgradeDatabase runs so the original file can be put
                // back; it overwrites the empty temp file GetTempFileName created.
                File.Copy(CurrentMainDataBasePath, tempFile, true);

                // 升级主库
                bool upgraded = UpgradeDatabase(CurrentMainDataBasePath, getVersion, upgradePatchFilename);

                // A false result is turned into an exception so the same catch block restores the
                // backup.
                if (!upgraded)
                {
                    // Not Upgraded, but failed.
                    throw new Exception();
                }
                return true;
            }
            catch (Exception)
            {
                if (tempFile is not null)
                {
                    // 恢复
                    File.Copy(tempFile, CurrentMainDataBasePath, true);
                }
                return false;
            }
            finally
            {
                // 清除
                if (tempFile is not null)
                {
                    // Runs on success and failure alike, so the temp copy is removed on both
                    // paths.
                    File.Delete(tempFile);
                    tempFile = null;
                }
            }
        }

        public static bool FileExists(string filePath)
        {
            return DAL.BaseDAL.FileExists(filePath);
        }
        #endregion
    }
}
