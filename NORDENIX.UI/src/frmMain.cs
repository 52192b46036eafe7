/*
 * Runs the application shell. It reads the database settings from the app config, builds the menu
 * and status bars, and shows pages as maximised MDI children. Every change of BaseBLL's current
 * data path comes back through CurrentMainDataBasePathChanged, which enables or disables the
 * file-bound menu items and refreshes the title and status labels. File jobs follow one order:
 * collect every dialog answer first, then close the pages and release the current file, then lock
 * and record the new one. Cancelling early therefore leaves the open file untouched.
 */
using System.Configuration;
using System.Data;
using System.IO;
using NORDENIX.BLL;
using NORDENIX.BLL.DBUpgrade;
using NORDENIX.BLL.FileOperation;
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.Main;
using NORDENIX.UI.Common.Control.ToolStripItems;
using NORDENIX.UI.FileOperation;

namespace NORDENIX.UI
{
    /// <summary>
    /// The main window: the MDI parent of every page (one page open at a time), the File menu's
    /// jobs on data files, and a menu item for each page and dialog.
    /// </summary>
    public class frmMain : BaseForm
    {
        private readonly MenuStrip mnuMain = new MenuStrip();
        private readonly ToolStripMenuItem mnuRecentFiles = new ToolStripMenuItem("Recent Files");
        /// <summary>
        /// These are exactly the menu items that CurrentMainDataBasePathChanged enables or
        /// disables.
        /// </summary>
        private readonly List<ToolStripItem> fileItems = new List<ToolStripItem>();
        private readonly StatusStrip stsMain = new StatusStrip();
        private readonly NORDENIXToolStripStatusLabel lblFile = new NORDENIXToolStripStatusLabel();
        private readonly NORDENIXToolStripStatusLabel lblLastModifiedBy = new NORDENIXToolStripStatusLabel();
        private readonly RecentFileBLL _recentFileBLL = new RecentFileBLL();

        protected override bool IsInEditMode => false;

        public frmMain()
        {
            // The path setter raises this event without a null check, so it is subscribed before
            // any path is set.
            BaseBLL.CurrentMainDataBasePathChanged += CurrentMainDataBasePathChanged;
            BaseBLL.DBProviderName = ConfigurationManager.AppSettings["DBProviderName"];
            BaseBLL.EncryptedConnectionString = ConfigurationManager.AppSettings["EncryptedConnectionString"];
            // A missing TemplateMainDataBasePath setting falls back to an empty string, and
            // Path.Combine then yields the startup folder itself.
            BaseBLL.TemplateMainDataBasePath = Path.Combine(Application.StartupPath, ConfigurationManager.AppSettings["TemplateMainDataBasePath"] ?? "");

            IsMdiContainer = true;
            MaximizeBox = true;
            MinimizeBox = true;
            ClientSize = new Size(1280, 800);
            StartPosition = FormStartPosition.CenterScreen;
            MainMenuStrip = mnuMain;

            ToolStripMenuItem mnuFile = AddMenu("File");
            AddItem(mnuFile, "New...", false, NewFile);
            AddItem(mnuFile, "Open...", false, () => OpenFile());
            mnuFile.DropDownItems.Add(mnuRecentFiles);
            // This is only a placeholder; FillRecentFiles replaces it whenever the File menu
            // opens.
            mnuRecentFiles.DropDownItems.Add("(none)");
            mnuFile.DropDownOpening += (s, e) => FillRecentFiles();
            AddItem(mnuFile, "Migrate an Old Data File...", false, () => MigrateOldDataFile());
            AddItem(mnuFile, "Change Password...", true, () => ChangePassword());
            AddItem(mnuFile, "Close", true, () => CloseFile());
            AddItem(mnuFile, "Exit", false, () => Close());

            ToolStripMenuItem mnuPreparation = AddMenu("Preparation");
            AddItem(mnuPreparation, "System Settings", true, () => ShowPage(new SubjectAllocation.FrmSystemSettings()));
            AddItem(mnuPreparation, "Student Particulars", true, () => ShowPage(new Preparation.frmStudentPaticular()));
            AddItem(mnuPreparation, "Subject Information", true, () => ShowPage(new Preparation.frmOfferSubject()));

            ToolStripMenuItem mnuOptions = AddMenu("Student Options");
            AddItem(mnuOptions, "Student Options", true, () => ShowPage(new Preference.frmStudentSelectedOptions()));
            AddItem(mnuOptions, "Print Student Option Form / Acknowledgement Receipt", true, () => ShowPage(new Preference.frmPrintStudentsOptionOrAckForm()));

            ToolStripMenuItem mnuTimeBlocks = AddMenu("Time Blocks");
            AddItem(mnuTimeBlocks, "Subject Groups", true, () => ShowPage(new Timeblock.frmSubjectGroupSetup()));
            AddItem(mnuTimeBlocks, "Subject Group Constraints", true, () => ShowPage(new Timeblock.frmSubjectGroupConstraint()));
            AddItem(mnuTimeBlocks, "Time Blocks", true, () => ShowPage(new Timeblock.FrmGenerateAndMaintainTimeBlock()));

            ToolStripMenuItem mnuAllocation = AddMenu("Allocation");
            AddItem(mnuAllocation, "Allocation Order", true, () => ShowPage(new SubjectAllocation.FrmMaintainStudentAllocationOrder()));
            AddItem(mnuAllocation, "Allocate Subjects to Students", true, () => ShowPage(new SubjectAllocation.FrmAllocateSubjectsToStudents()));

            ToolStripMenuItem mnuTimetable = AddMenu("Timetable");
            AddItem(mnuTimetable, "Timetable", true, () => ShowPage(new Timetable.FrmStudentTimeTable()));

            ToolStripMenuItem mnuReports = AddMenu("Reports");
            AddItem(mnuReports, "Reports", true, () => ShowPage(new Report.FrmReportListing()));

            stsMain.Items.Add(lblFile);
            stsMain.Items.Add(lblLastModifiedBy);
            Controls.Add(mnuMain);
            Controls.Add(stsMain);
            FormClosing += frmMain_FormClosing;
            // Setting an empty path raises the change event once at start. That disables every
            // file-bound item and puts the title and labels in the no-file state.
            BaseBLL.CurrentMainDataBasePath = "";
        }

        private ToolStripMenuItem AddMenu(string text)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            mnuMain.Items.Add(menu);
            return menu;
        }

        /// <summary>
        /// Items that need an open file are enabled only while one is open. A failing job shows
        /// its exception.
        /// </summary>
        private void AddItem(ToolStripMenuItem menu, string text, bool needsFile, Action action)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Click += (s, e) =>
            {
                try
                {
                    // Every click runs inside this try, so any thrown exception becomes a message
                    // box and the menu stays usable.
                    action();
                }
                catch (Exception ex)
                {
                    ShowMessageBox(ex);
                }
            };
            menu.DropDownItems.Add(item);
            // Recent-file entries are added with false, so clearing them in FillRecentFiles never
            // leaves stale items in fileItems.
            if (needsFile)
                fileItems.Add(item);
        }

        private void CurrentMainDataBasePathChanged(string path)
        {
            bool isOpen = !string.IsNullOrEmpty(path);
            foreach (ToolStripItem item in fileItems)
                item.Enabled = isOpen;
            // A path ending in plan.db gives the caption plus " - plan.db", while the status label
            // shows the full path.
            Text = isOpen ? MessageBoxCaption + " - " + Path.GetFileName(path) : MessageBoxCaption;
            lblFile.Text = isOpen ? path : "No data file is open.";
            // A new ApplicationSettingBLL reads the stored last-modified user each time the path
            // changes to an open file.
            lblLastModifiedBy.Text = isOpen ? "Last modified by: " + new ApplicationSettingBLL().LastModifiedUser.Value : "";
        }

        #region Pages

        /// <summary>
        /// Attaches the page as the one maximised MDI child and shows it.
        /// </summary>
        public void OpenForm(BaseForm form)
        {
            form.FrmMain = this;
            form.MdiParent = this;
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }

        public DialogResult OpenDialogForm(BaseForm form)
        {
            form.FrmMain = this;
            form.StartPosition = FormStartPosition.CenterParent;
            // The main window stays masked for as long as the modal dialog is up; ShowDialog
            // blocks until the dialog closes, and then the mask is removed.
            MaskForm();
            DialogResult result = form.ShowDialog(this);
            RevealForm();
            return result;
        }

        public void UpdateLastModifiedBy()
        {
            ApplicationSettingBLL applicationSettingBLL = new ApplicationSettingBLL();
            ApplicationSetting lastModifiedUserSetting = applicationSettingBLL.LastModifiedUser;
            lastModifiedUserSetting.Value = Environment.UserName;
            // Update saves the setting with the current OS user name, and the label shows that
            // same value without reading it again.
            applicationSettingBLL.Update(lastModifiedUserSetting);
            lblLastModifiedBy.Text = "Last modified by: " + lastModifiedUserSetting.Value;
        }

        private void ShowPage(BaseForm page)
        {
            // A page that stays open blocks the switch, and the new page, never shown, is
            // disposed.
            if (ClosePages())
                OpenForm(page);
            else
                page.Dispose();
        }

        /// <summary>
        /// Each open page first gets its save reminder; false when the user stays on a page.
        /// </summary>
        private bool ClosePages()
        {
            foreach (Form child in MdiChildren)
            {
                BaseForm page = child as BaseForm;
                if (page != null)
                {
                    // A false reminder result means the user chose to stay, so no later page is
                    // touched.
                    if (!page.TriggerRemindSave())
                        return false;
                    page.ForceFormClose = true;
                }
                child.Close();
                // Close disposes a modeless MDI child. A child still alive means its closing was
                // cancelled, so its save-and-exit state is reset and the loop stops, leaving later
                // pages open.
                if (!child.IsDisposed)
                {
                    page?.ResetSaveExitStatus();
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region File

        private void NewFile()
        {
            FrmCreateFileConfigSetup frmCreateFileConfigSetup = new FrmCreateFileConfigSetup();
            // All three dialogs come before CloseFile, so cancelling any of them keeps the current
            // file and pages open.
            if (OpenDialogForm(frmCreateFileConfigSetup) != DialogResult.OK)
                return;
            SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = BaseBLL.NORDENIXFileFilter, DefaultExt = BaseBLL.FileSuffix };
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                return;
            FrmPassword frmPassword = new FrmPassword("Set Password", true, false);
            if (OpenDialogForm(frmPassword) != DialogResult.OK)
                return;
            // CloseFile returns false when a page stays open, and the new file is then not
            // created.
            if (!CloseFile())
                return;
            // The setup dialog's three choices are handed over as strings under fixed setting ids.
            BaseBLL.NewDataBase(saveFileDialog.FileName, frmPassword.Password, new Dictionary<string, string>
            {
                { "1000000001", frmCreateFileConfigSetup.NumTimeBlock.ToString() },
                { "1000000002", frmCreateFileConfigSetup.NumSubjectStudentTaken.ToString() },
                { "1000000004", frmCreateFileConfigSetup.AllocationMethod.ToString() },
            });
            SetCurrentFile(saveFileDialog.FileName);
        }

        private void OpenFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Filter = BaseBLL.FileFilter };
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                OpenDataFile(openFileDialog.FileName);
        }

        private void FillRecentFiles()
        {
            mnuRecentFiles.DropDownItems.Clear();
            foreach (DataRow row in _recentFileBLL.GetRecentDataFile().Rows)
            {
                // path is declared inside the loop, so each item's lambda opens its own file. The
                // label is the path, four spaces and the modified date.
                string path = row["Name"].ToString();
                AddItem(mnuRecentFiles, path + "    " + row["Date Modified"], false, () => OpenDataFile(path));
            }
            // With no recent rows the submenu is empty and disabled.
            mnuRecentFiles.Enabled = mnuRecentFiles.DropDownItems.Count > 0;
        }

        /// <summary>
        /// An .accde file goes to the migration; a 1.41 file is upgraded into a new file first.
        /// </summary>
        public void OpenDataFile(string path)
        {
            // ToLower makes the check case-insensitive, so an .ACCDE file also goes to the
            // migration, which then reopens the converted file through this method.
            if (Path.GetExtension(path).ToLower() == ".accde")
            {
                MigrateOldDataFile(path);
                return;
            }
            if (!File.Exists(path))
                throw new NORDENIXExclamationException("Err0801");
            if (!BaseBLL.IsFileValid(path))
                throw new NORDENIXExclamationException("Err0805");
            // The password is confirmed before anything closes, and a cancel returns with the
            // current file still open.
            string password = AskPassword(path);
            if (password == null)
                return;
            if (new Database1_2BLL(path).RequireUpgrade())
            {
                // path now names the upgraded copy, which is what gets opened. Null means the
                // migration was cancelled or failed, and nothing changes.
                path = RunMigration(FrmMigrateOldDataFile.MigrateMode.NORDENIX, path, password);
                if (path == null)
                    return;
            }
            // Closing comes last so that every earlier step can back out without losing the open
            // file.
            if (!CloseFile())
                return;
            SetCurrentFile(path);
        }

        /// <summary>
        /// Asks until the password is right; null when the user cancels.
        /// </summary>
        private string AskPassword(string path)
        {
            while (true)
            {
                // A new dialog is made for each attempt; each wrong password shows Err0809 and
                // loops back.
                FrmPassword frmPassword = new FrmPassword("Password of " + Path.GetFileName(path), false, false);
                if (OpenDialogForm(frmPassword) != DialogResult.OK)
                    return null;
                if (BaseBLL.CheckUserPassword(path, frmPassword.Password))
                    return frmPassword.Password;
                ShowMessageBox(new NORDENIXExclamationException("Err0809"));
            }
        }

        private void SetCurrentFile(string path)
        {
            // The lock comes first: only a file that gets locked becomes current and is added to
            // the recent list.
            if (!_recentFileBLL.LockFileInUse(path))
                throw new NORDENIXExclamationException("Err0012", path);
            BaseBLL.CurrentMainDataBasePath = path;
            _recentFileBLL.AddRecentOpenedDataBase(path);
        }

        private bool CloseFile()
        {
            if (!ClosePages())
                return false;
            // Pages close before the file is let go, so no page keeps working on a released file.
            ReleaseFile();
            return true;
        }

        private void ReleaseFile()
        {
            string path = BaseBLL.CurrentMainDataBasePath;
            // Only a set path is released. Clearing it raises the change event, which disables the
            // file-bound items.
            if (!string.IsNullOrEmpty(path))
            {
                _recentFileBLL.ReleaseFileInUse(path);
                BaseBLL.CurrentMainDataBasePath = "";
            }
        }

        private void MigrateOldDataFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Filter = "Old NORDENIX Data File (*.accde)|*.accde" };
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                MigrateOldDataFile(openFileDialog.FileName);
        }

        private void MigrateOldDataFile(string path)
        {
            FrmPassword frmPassword = new FrmPassword("Password of " + Path.GetFileName(path), false, false);
            if (OpenDialogForm(frmPassword) != DialogResult.OK)
                return;
            // A converted file is opened like any other, including the password check and the
            // upgrade test.
            string newPath = RunMigration(FrmMigrateOldDataFile.MigrateMode.ACCDE, path, frmPassword.Password);
            if (newPath != null)
                OpenDataFile(newPath);
        }

        /// <summary>
        /// The form's protocol: confirm (it hides itself on Yes), then convert with progress;
        /// returns the new file, or null when cancelled or failed.
        /// </summary>
        private string RunMigration(FrmMigrateOldDataFile.MigrateMode mode, string path, string password)
        {
            using (FrmMigrateOldDataFile frmMigrate = new FrmMigrateOldDataFile())
            {
                frmMigrate.MigrationMode = mode;
                frmMigrate.OriginalDataFile = path;
                frmMigrate.Password = password;
                // Both showings use this one instance, so the mode, path and password set here
                // still hold for the conversion pass after StartMigrate.
                frmMigrate.InitStatus = 0;
                if (OpenDialogForm(frmMigrate) != DialogResult.OK)
                    return null;
                frmMigrate.InitStatus = 1;
                frmMigrate.StartMigrate();
                if (OpenDialogForm(frmMigrate) != DialogResult.OK)
                    return null;
                // NewDataFile is read while the form is still alive; the using block disposes the
                // form on every return path.
                return frmMigrate.NewDataFile;
            }
        }

        private void ChangePassword()
        {
            string path = BaseBLL.CurrentMainDataBasePath;
            FrmPassword frmCurrent = new FrmPassword("Current Password", false, false);
            if (OpenDialogForm(frmCurrent) != DialogResult.OK)
                return;
            // The current password is checked against the open file before a new one is asked for.
            // A wrong one raises the same Err0809 as at open.
            if (!BaseBLL.CheckUserPassword(path, frmCurrent.Password))
                throw new NORDENIXExclamationException("Err0809");
            FrmPassword frmNew = new FrmPassword("Change Password", true, true);
            if (OpenDialogForm(frmNew) != DialogResult.OK)
                return;
            // Err0011 is raised when the stored password could not be updated.
            if (!new ApplicationSettingBLL().UpdatePassword(frmNew.Password))
                throw new NORDENIXExclamationException("Err0011");
            // A successful change counts as a modification and records the current user.
            UpdateLastModifiedBy();
        }

        /// <summary>
        /// The pages have had their own save reminders by now (a page that stays open cancels);
        /// only the file is let go.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // When the close is already cancelled, the window stays open, so the file lock is
                // kept.
                if (!e.Cancel)
                    ReleaseFile();
            }
            catch (Exception ex)
            {
                // A failure while releasing is shown here instead of escaping the closing handler.
                ShowMessageBox(ex);
            }
        }

        #endregion
    }
}
