/*
 * Keeps a most-recently-opened list of data files. The list is read once from RecentFileDAL and
 * cached. It is returned as a display table sorted newest first, grows with each newly opened path
 * up to twenty entries, and is written back through the same DAL. File locking goes straight to
 * the DAL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.FileOperation;
using NORDENIX.MODEL.Main;

namespace NORDENIX.BLL.FileOperation
{
    public class RecentFileBLL : BaseBLL
    {
        private RecentFileDAL _recentFileDAL;

        private List<RecentFile> _recentFileList;

        /// <summary>
        /// No Database is supplied here; every member of this class reaches storage through
        /// _recentFileDAL instead.
        /// </summary>
        protected override Database GetDataBase()
        {
            return null;
        }

        public RecentFileBLL()
        {
            _recentFileDAL = new RecentFileDAL();
            _recentFileList = null;
        }

        public DataTable GetRecentDataFile()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Name");
            dataTable.Columns.Add("Date Modified");
            dataTable.Columns.Add("Date_Modified_Obj");
            // The stored list is loaded on the first call only; later calls, and
            // AddRecentOpenedDataBase, work on the same cached list.
            if (_recentFileList == null)
            {
                _recentFileList = _recentFileDAL.GetRecentFile();
            }

            foreach (RecentFile recentFile in _recentFileList)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Name"] = recentFile.File;
                // The hidden year-first text sorts in time order as a plain string, which the
                // day-first display text would not, so the view below sorts on this column and
                // then drops it.
                dataRow["Date_Modified_Obj"] = recentFile.Last_Modified.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                dataRow["Date Modified"] = recentFile.Last_Modified.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
                dataTable.Rows.Add(dataRow);
            }

            DataTable sortedDataTable = new DataView(dataTable) { Sort = "Date_Modified_Obj DESC" }.ToTable();
            sortedDataTable.Columns.Remove("Date_Modified_Obj");

            return sortedDataTable;
        }

        public void AddRecentOpenedDataBase(string path)
        {
            if (_recentFileList == null)
            {
                _recentFileList = _recentFileDAL.GetRecentFile();
            }

            bool hasPath = false;
            foreach (RecentFile recentFile in _recentFileList)
            {
                if (recentFile.File == path)
                {
                    hasPath = true;
                    break;
                }
            }
            // A path already in the list leaves both the list and the saved data untouched; the
            // match is an exact, case-sensitive string comparison.
            if (hasPath)
            {
                return;
            }

            // Sorting oldest first puts the entry to evict at index 0; with 20 entries, adding one
            // makes 21, and the loop below removes the oldest to get back to 20.
            _recentFileList.Sort(delegate (RecentFile r1, RecentFile r2) { return r1.Last_Modified.CompareTo(r2.Last_Modified); });

            _recentFileList.Add(new RecentFile(path));

            while (_recentFileList.Count > _maxNumOfEntries)
            {
                _recentFileList.RemoveAt(0);
            }
            _recentFileDAL.SaveRecentFile(_recentFileList);
        }

        public bool LockFileInUse(string path)
        {
            return _recentFileDAL.LockDataFile(path);
        }

        public void ReleaseFileInUse(string path)
        {
            _recentFileDAL.ReleaseDataFile(path);
        }

        private static int _maxNumOfEntries = 20;
    }
}
