/*
 * Appends error messages to a text log file, with the folder, file name and on/off switch held in
 * static settings shared by every caller. ErrorRoutine is the entry point. When LogStatus is off
 * it returns true without writing. Otherwise it works out the log path, creates the folder and an
 * empty file if they are missing, then appends the message as one line. The path is LogFilePath
 * plus LogFilename when a folder is set, or the application's base directory with a default file
 * name when it is not. Failures come back as a false return instead of an exception.
 */
using System;
using System.IO;

namespace NORDENIX.BLL.Common
{
    public class FileLoggerBLL
    {
        /// <summary>
        /// Empty means no folder has been configured, and CustomErrorRoutine then falls back to
        /// GetLogFilePath for both folder and file name.
        /// </summary>
        private static string _LogFilePath = string.Empty;
        public static string LogFilePath
        {
            get { return FileLoggerBLL._LogFilePath; }
            set { FileLoggerBLL._LogFilePath = value; }
        }

        private static string _LogFilename = string.Empty;
        public static string LogFilename
        {
            get { return FileLoggerBLL._LogFilename; }
            set { FileLoggerBLL._LogFilename = value; }
        }

        private static bool _LogStatus = false;
        public static bool LogStatus
        {
            get { return FileLoggerBLL._LogStatus; }
            set { FileLoggerBLL._LogStatus = value; }
        }

        private static StreamWriter sw = null;

        public static bool ErrorRoutine(string errMsg)
        {
            return ErrorRoutine(false, errMsg);
        }

        /// <summary>
        /// eventLog true also returns true without writing, but the public overload always passes
        /// false. The try turns any exception from resolving the path or creating the file into a
        /// false result.
        /// </summary>
        private static bool ErrorRoutine(bool eventLog, string errMsg)
        {
            try
            {
                if (_LogStatus == false)
                {
                    return true;
                }

                if (eventLog == true)
                {
                    return true;
                }

                return CustomErrorRoutine(errMsg);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool CustomErrorRoutine(string errMsg)
        {
            string logPath = string.Empty;
            if (_LogFilePath.Equals(string.Empty))
            {
                logPath = GetLogFilePath();
            }
            else
            {
                // Used as given with a backslash separator; on this branch an empty LogFilename is
                // not replaced by the default name.
                logPath = _LogFilePath + @"\" + _LogFilename;

                if (!File.Exists(logPath))
                {
                    if (!CheckDir(logPath))
                    {
                        return false;
                    }

                    // OpenOrCreate followed at once by Close just creates an empty file, so the
                    // path exists before WriteErrorLog appends to it.
                    FileStream objFileStream = new FileStream(logPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    objFileStream.Close();
                }
            }

            return WriteErrorLog(logPath, errMsg);
        }

        private static bool WriteErrorLog(string logPath, string errMsg)
        {
            try
            {
                // The true argument opens the file in append mode, so earlier entries are kept;
                // each call opens and closes the file anew.
                sw = new StreamWriter(logPath, true);
                sw.WriteLine(errMsg);
                sw.Flush();
                sw.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string GetLogFilePath()
        {
            try
            {
                string logPath = string.Empty;
                string logFile = string.Empty;

                if (_LogFilePath.Equals(string.Empty))
                {
                    // RelativeSearchPath may be null, and concatenating null adds nothing, leaving
                    // just the base directory.
                    logPath = AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.RelativeSearchPath;
                }
                else
                {
                    logPath = _LogFilePath;
                }

                if (_LogFilename.Equals(string.Empty))
                {
                    logFile = @"SystemLog.txt";
                }
                else
                {
                    logFile = _LogFilename;
                }

                string fullPath = logPath + @"\" + logFile;

                //Make sure it exists; otherwise will be created

                if (File.Exists(fullPath))
                {
                    return fullPath;
                }

                if (!CheckDir(logPath))
                {
                    return string.Empty;
                }

                FileStream objFileStream = new FileStream(fullPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                objFileStream.Close();

                return fullPath;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static bool CheckDir(string LogPath)
        {
            try
            {
                int position = LogPath.Trim().LastIndexOf(@"\");

                string dir = LogPath.Trim().Substring(0, position);

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
