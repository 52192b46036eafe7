/*
 * Before each test, creates a password-protected data file in its own temporary folder, and
 * deletes the folder afterwards. The tests then check the settings File > New wrote, what File >
 * Open accepts and does, and that Change Password replaces the old password. xUnit creates a new
 * instance for each test, so each test gets a fresh file. Dispose clears the static current path
 * so that no test leaves a file open for the next one.
 */
using System.Data;
using System.IO;
using NORDENIX.BLL;
using NORDENIX.BLL.DBUpgrade;
using NORDENIX.BLL.FileOperation;
using NORDENIX.BLL.Main;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The main window's file jobs through the BLL calls it makes: File > New (a file of 4 blocks,
    /// 3 electives, ranking method and a password), File > Open (password, lock, recent list) and
    /// File > Change Password.</summary>
    public class FileJobTests : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps runs from sharing a folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "nordenix-" + Guid.NewGuid().ToString("N"));
        private readonly string _path;

        public FileJobTests()
        {
            // As frmMain: the path-changed event is subscribed before any path is set.
            BaseBLL.CurrentMainDataBasePathChanged -= PathChanged;
            BaseBLL.CurrentMainDataBasePathChanged += PathChanged;
            // The provider, connection string and template path must be set before NewDataBase
            // runs.
            School.Configure();
            Directory.CreateDirectory(_folder);
            _path = Path.Combine(_folder, "school.nordenix");
            // The three keyed values are what the first test reads back as 4 blocks, 3 subjects
            // per student and overall ranking.
            BaseBLL.NewDataBase(_path, "Passw0rd!", new Dictionary<string, string> { ["1000000001"] = "4", ["1000000002"] = "3", ["1000000004"] = "0" });
        }

        public void Dispose()
        {
            // Resets the static path so that the next test starts with no file open.
            BaseBLL.CurrentMainDataBasePath = "";
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// An empty handler, so the event has a subscriber whenever the path is set.
        /// </summary>
        private static void PathChanged(string path)
        {
        }

        [Fact]
        public void NewFileHoldsTheChosenSettingsAndBlocks()
        {
            BaseBLL.CurrentMainDataBasePath = _path;
            ApplicationSettingBLL settings = new ApplicationSettingBLL();
            Assert.Equal("4", settings.NumTimeBlock.Value);
            Assert.Equal("3", settings.NumSubjectStudentTaken.Value);
            Assert.Equal(ApplicationSettingBLL.AllocationMethodType.ByOverallRanking, settings.GetAllocationMethod());
            // The new file holds one block row for each block in the setting, 4 here.
            Assert.Equal(4, new BlockBLL().GetBlocks().Rows.Count);
            // The new file also stores the current year as a setting.
            Assert.Equal(DateTime.Now.Year.ToString(), settings.GetApplicationSettingBySettingKey("1000000014").Value);
        }

        [Fact]
        public void OpenTakesOnlyTheRightPasswordThenLocksAndListsTheFile()
        {
            Assert.True(BaseBLL.IsFileValid(_path));
            string notes = Path.Combine(_folder, "notes.nordenix"), missing = Path.Combine(_folder, "missing.nordenix");
            File.WriteAllText(notes, "not a data file");
            // A text file and a missing path both fail validation, and the check does not create
            // the missing file.
            Assert.False(BaseBLL.IsFileValid(notes) || BaseBLL.IsFileValid(missing) || File.Exists(missing));
            // The password check is case sensitive.
            Assert.False(BaseBLL.CheckUserPassword(_path, "passw0rd!"));
            Assert.True(BaseBLL.CheckUserPassword(_path, "Passw0rd!"));
            Assert.False(new Database1_2BLL(_path).RequireUpgrade());
            RecentFileBLL recentFileBLL = new RecentFileBLL();
            // The lock, then the current path, then the recent-list entry follow the File > Open
            // order. Releasing the lock at the end leaves the file free for Dispose to delete.
            Assert.True(recentFileBLL.LockFileInUse(_path));
            BaseBLL.CurrentMainDataBasePath = _path;
            recentFileBLL.AddRecentOpenedDataBase(_path);
            Assert.Contains(_path, new RecentFileBLL().GetRecentDataFile().Rows.Cast<DataRow>().Select(row => row["Name"].ToString()));
            recentFileBLL.ReleaseFileInUse(_path);
        }

        [Fact]
        public void ChangePasswordReplacesTheOldOne()
        {
            BaseBLL.CurrentMainDataBasePath = _path;
            // UpdatePassword acts on the file at the current path, so the path is set first.
            Assert.True(new ApplicationSettingBLL().UpdatePassword("N3wPassw0rd!"));
            Assert.True(BaseBLL.CheckUserPassword(_path, "N3wPassw0rd!"));
            Assert.False(BaseBLL.CheckUserPassword(_path, "Passw0rd!"));
        }
    }
}
