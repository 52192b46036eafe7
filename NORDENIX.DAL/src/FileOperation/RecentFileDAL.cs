/*
 * Keeps two lists in the current user's registry: recently used files and data files locked by
 * running instances of this program. Both lists are stored as values named "0", "1", … under their
 * own subkey, and each write clears the subkey and rewrites it in full. Locking and releasing load
 * the lock map, change it and write it back inside a named mutex, so processes that open the same
 * mutex update the list one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Win32;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Main;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using System.Transactions;
using System.Threading;

namespace NORDENIX.DAL.FileOperation
{
    /// <summary>
    /// Represents NORDENIX.DAL.FileOperation
    /// </summary>
    public class RecentFileDAL : BaseDAL
    {
        /// <summary>
        /// Each recent-file value holds a path, optionally followed by "|" and a file time.
        /// </summary>
        private static string Recent_Subkey = @"SOFTWARE\NORDENIX\Recents";
        private static string Lock_Subkey= @"SOFTWARE\NORDENIX\Lock";
        private static string Mutex_Lock_Name = @"NORDENIX_LOCK";
        /// <summary>
        /// The process name is kept so that IsProcessAlive only counts lock holders that are
        /// instances of the same executable.
        /// </summary>
        private string curProcessName;
        public RecentFileDAL()
        {
            Process proc = Process.GetCurrentProcess();
            curProcessName = proc.ProcessName;
        }
        /// <summary>
        /// Retrieve recent File from registry.
        /// </summary>
        /// <returns>List found.</returns>
        public List<RecentFile> GetRecentFile()
        {
            RegistryKeyView rRegKey = BaseDAL.GetRegistryKeyView(Registry.CurrentUser, RecentFileDAL.Recent_Subkey); // for 64 bit machine, do not use OpenSubKey(,true)
            int iCount = rRegKey.ValueCount();
            List<RecentFile> recentFiles = new List<RecentFile>();
            for (int i = 0; i < iCount; i++)
            {
                string[] items = rRegKey.Read(i.ToString()).Split('|');
                string fpath = items[0];
                string lastModifiedTime=items.Length>1?items[1]:"";
                long lModified = 0;
                // A stored time that is not a number becomes 0. For example, "C:\x.mdb|abc" gives
                // 0 unless the file exists.
                if (lastModifiedTime != "" && !long.TryParse(lastModifiedTime, out lModified))
                    lModified = 0;
                // For a file that still exists, the time on disk overrides the stored value.
                if (File.Exists(fpath))
                    lModified = File.GetLastWriteTime(fpath).ToFileTime();
                recentFiles.Add(new RecentFile(fpath, lModified));
            }
            // Writes the refreshed times back, so each read also updates the registry.
            this.SaveRecentFile(recentFiles);
            return recentFiles;
        }
        public void SaveRecentFile(List<RecentFile> recentFiles)
        {
            RegistryKeyView rRegKey = BaseDAL.GetRegistryKeyView(Registry.CurrentUser, RecentFileDAL.Recent_Subkey); // for 64 bit machine, do not use OpenSubKey(,true)
            // Clears the old entries first, so a shorter list leaves no leftover values.
            rRegKey.DeleteSubKeyTree();
            for (int i = 0; i < recentFiles.Count; i++)
            {

                rRegKey.Write(i.ToString(), recentFiles[i].ToString());
            }
        }
        public bool LockDataFile(string filepath)
        {
            Mutex mutex = new Mutex(false, RecentFileDAL.Mutex_Lock_Name);
            try
            {
                mutex.WaitOne();
                RegistryKeyView rRegKey = BaseDAL.GetRegistryKeyView(Registry.CurrentUser, RecentFileDAL.Lock_Subkey);
                Dictionary<string, int> lFileDict = LoadLockedFileList(rRegKey);
                Process curProc = Process.GetCurrentProcess();
                // Another live process with the same name owns the path. The finally block still
                // releases the mutex before false is returned.
                if (lFileDict.ContainsKey(filepath) && lFileDict[filepath] != curProc.Id)
                    return false;
                // Re-locking a path this process already holds succeeds and just rewrites the
                // list.
                lFileDict[filepath] = curProc.Id;
                UpdateLockedFileList(rRegKey, lFileDict);
            }
            catch (Exception ex)
            {
                throw ex;
            } finally
            {
                try
                {
                    mutex.ReleaseMutex();
                }catch (Exception ex){ }
            }
            return true;
        }
        public void ReleaseDataFile(string filepath)
        {
            Mutex mutex = new Mutex(false, RecentFileDAL.Mutex_Lock_Name);
            try
            {
                mutex.WaitOne();
                RegistryKeyView rRegKey = BaseDAL.GetRegistryKeyView(Registry.CurrentUser, RecentFileDAL.Lock_Subkey);
                Dictionary<string, int> lFileDict = LoadLockedFileList(rRegKey);
                Process curProc = Process.GetCurrentProcess();
                // Removes the entry whichever process holds it; a path not in the list changes
                // nothing.
                lFileDict.Remove(filepath);
                UpdateLockedFileList(rRegKey, lFileDict);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                try
                {
                    mutex.ReleaseMutex();
                }
                catch (Exception ex) { }
            }
        }
        private Dictionary<string,int> LoadLockedFileList(RegistryKeyView lKey)
        {
            int iCount = lKey.ValueCount();
            Dictionary<string, int> fileDict= new Dictionary<string,int>();
            for (int i = 0; i < iCount; i++)
            {
                // The split stops after the first "|", so a path that contains "|" stays whole. A
                // malformed pid makes int.Parse throw, and LockDataFile or ReleaseDataFile passes
                // that on.
                string[] items = lKey.Read(i.ToString()).Split(new[] { '|' }, 2);
                int pid=int.Parse(items[0]);
                string fpath = items[1];

                // Entries whose process has exited are dropped here, so stale locks vanish on the
                // next write.
                if(IsProcessAlive(pid))
                    fileDict[fpath]=pid;
            }
            return fileDict;
        }
        private void UpdateLockedFileList(RegistryKeyView lKey, Dictionary<string,int> newList)
        {
            // Values are rewritten with fresh indices from 0, which the loaders need because they
            // read "0" up to count-1.
            lKey.DeleteSubKeyTree();
            int i = 0;
            foreach (string fp in newList.Keys)
            {
                lKey.Write(i.ToString(), newList[fp]+"|"+fp.ToString());
                i++;
            }
        }
        private bool IsProcessAlive(int pid)
        {
            bool bRet = false;
            try
            {
                Process process = Process.GetProcessById(pid);
                // Checking the name as well means a reused pid that now belongs to another program
                // does not keep a lock alive.
                if (!process.HasExited && process.ProcessName==curProcessName) // Process is running
                    bRet = true;
                return bRet;
            }catch (ArgumentException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
