/*
 * Base form that gives derived windows modal prompts shown behind a dimming overlay, reminders
 * about unsaved changes, recursive control walks and report export. Each prompt method puts the
 * overlay up with MaskForm, shows a NORDENIXPromptBox and takes it down with RevealForm. The
 * overlay sits on this form, or on its visible BaseForm MDI parent. Derived forms report their
 * edit state through overridable properties and save through saveAction. The remind methods ask
 * the user, run saveAction, record the last modifier and then call ExitEditAction. ExportReport
 * writes either an Excel file through LocalReport or a CSV file through a writer callback.
 */
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.Main;
using NORDENIX.RESOURCE;
using NORDENIX.UI.Common;
using NORDENIX.UI.Common.Control;
using NORDENIX.UI.Common.Control.PromptBoxes;
using NORDENIX.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace NORDENIX.UI
{
    public class BaseForm : Form
    {
        /// <summary>
        /// Only this class's save-prompt logic reads this flag, and only the derived form sets it;
        /// TriggerRemindSave, RemindSaveForExport and the closing handler prompt when it is true
        /// even if IsInEditMode is false.
        /// </summary>
        public bool DataChanged { get { return _hasChanged; } set { _hasChanged = value; } }
        /// <summary>
        /// A null or empty custom message falls back to system message Sys0998, formatted with the
        /// window's current Text.
        /// </summary>
        public string saveMsg { get { if (_saveMsg != null && _saveMsg.Length > 0) return _saveMsg; else return getMsg.getSysMsg("Sys0998", this.Text); } set { _saveMsg = value; } }
        public bool EnableMasking { get { return _enableMasking; } set { _enableMasking = value; } }
        public frmMain FrmMain { get { return _frmMain; } set { _frmMain = value; } }
        /// <summary>
        /// Holds at most one FormMask at a time; null means no mask is currently shown by this
        /// form.
        /// </summary>
        private FormMask overlay = null;
        private ApplicationSettingBLL _applicationSettingBLL;
        public BaseForm()
        {
            InitializeComponent();
            // Replaces the designer's "BaseForm" title with the configured software name, so every
            // form starts with the same caption.
            this.Text = MessageBoxCaption;
            _applicationSettingBLL = new ApplicationSettingBLL();
            EnableMasking = true;
            FrmMain = null;
            this.AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// Turns on the non-public DoubleBuffered property of every control in the tree through
        /// reflection, because that property cannot be set from outside the control. The form
        /// itself is included, since GetAllChildren yields the root first.
        /// </summary>
        protected virtual void SetDoubleBuffering()
        {
            this.DoubleBuffered = true;

            // In a terminal server session only the form itself is double-buffered; its child
            // controls are left unchanged.
            if (!SystemInformation.TerminalServerSession)
            {
                Type dgvType = typeof(Control);
                PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (Control c in GetAllChildren(this))
                {
                    pi.SetValue(c, true, null);
                }
            }
        }

        /// <summary>
        /// Callback that writes the CSV body; ExportReport creates, flushes and closes the stream
        /// around it.
        /// </summary>
        private delegate void ExportCSV(TextWriter textWriter);

        #region Form Close Event
        /// <summary>
        /// 用戶在保存過數據後再按儲存，才能離開此form(此Flag為此用途)
        /// </summary>
        private bool _forceFormClose = false;
        /// <summary>
        /// Once the closing handler has saved successfully it sets this to true, and later closings
        /// then skip the prompt until ResetSaveExitStatus clears it.
        /// </summary>
        public bool ForceFormClose { get { return _forceFormClose; } set { _forceFormClose = value; } }

        /// <summary>
        /// The boolean result decides whether the caller goes on: false cancels a close or makes
        /// the remind methods return false.
        /// </summary>
        public delegate bool SaveAction();
        public SaveAction saveAction = null;
        public delegate void ControlAction(Control control);
        public delegate void ToolStripItemAction(ToolStripItem toolStrip);
        /// <summary>
        /// 用來判斷該form是否仍在編輯模式
        /// </summary>
        protected virtual bool IsInEditMode { get { return true; } }
        /// <summary>
        /// Used by TriggerRemindSave and the closing handler, while RemindSave() and
        /// RemindSaveForExport read IsInEditMode directly, so an override here changes only the
        /// first two.
        /// </summary>
        protected virtual bool IsInEditModeToExternal { get { return IsInEditMode; } }
        /// <summary>
        /// When true, TriggerRemindSave returns false and the closing handler cancels the close,
        /// both without prompting.
        /// </summary>
        protected virtual bool HasUnsolvedError { get { return false; } }
        /// <summary>
        /// 離開編輯模式，或export完要做的操作 Like setIsInEditMode(false)
        /// </summary>
        protected virtual void ExitEditAction() { }
        /// <summary>
        /// 可override ，改變顯示的message
        /// </summary>
        protected virtual bool ShowUserConfirmation(bool leaveForm)
        {
            // The base version ignores leaveForm and asks a Yes/No question with saveMsg; Yes
            // returns true, which callers treat as "save first".
            return ShowCustomConfirmationBox(saveMsg);

        }
        #endregion

        #region  toolstrip控件或其他控件,自行觸發底下事件時使用

        public void Convertxls(string path)
        {
        }

        /// <summary>
        /// Lazy depth-first walk using an explicit stack instead of recursion. The root comes
        /// first, and each control's children are pushed before the control is yielded. With root
        /// children A then B, the order is root, B and B's subtree, then A.
        /// </summary>
        public IEnumerable<Control> GetAllChildren(Control root)
        {
            var stack = new Stack<Control>();
            stack.Push(root);
            while (stack.Any())
            {
                var next = stack.Pop();
                foreach (Control child in next.Controls)
                    stack.Push(child);
                yield return next;
            }
        }
        #endregion

        /// <summary>
        /// Used both as the default window title and as the title of every prompt box.
        /// </summary>
        public string MessageBoxCaption { get { return Settings.Default.SoftwareFullName; } }

        /// <summary>
        /// Looks up the ParentForm chain, starting with this form's own parent, for the first
        /// frmMain. If that window is minimized it is maximized before the modal box opens. The box
        /// is centred on and owned by this form.
        /// </summary>
        private DialogResult ShowCustomPromptBox(string msg, string boxTile, MessageBoxButtons msgBtns, MessageBoxIcon msgIcon)
        {
            Form parentForm = this as Form;
            frmMain mainForm = null;
            do
            {
                parentForm = parentForm.ParentForm;
                if ((parentForm != null) && (parentForm is frmMain))
                {
                    mainForm = parentForm as frmMain;
                    break;
                }
            } while (parentForm != null);

            // 小於MDIParent的form出現msgbox時，main form會變成minimized state，視覺上影響不好
            if (mainForm != null && mainForm.WindowState == FormWindowState.Minimized)
                mainForm.WindowState = FormWindowState.Maximized;

            NORDENIXPromptBox promptBox = new NORDENIXPromptBox();
            promptBox.Message = msg;
            promptBox.MessageBoxButtons = msgBtns;
            promptBox.MessageBoxIcon = msgIcon;
            promptBox.Text = boxTile;
            promptBox.StartPosition = FormStartPosition.CenterParent;
            return promptBox.ShowDialog(this);
        }

        #region 根據sysMsg 取得返回訊息， 之後會用在所有的訊息內
        //根據sysMsg 取得返回訊息
        public void ShowMessageBox(string sysMsgId, params object[] args)
        {
            // The arguments are passed to getMsg.getSysMsg together with the message id.
            string msg = getMsg.getSysMsg(sysMsgId, args);
            // MaskForm and RevealForm bracket the modal call, so the overlay stays up exactly
            // while the box is open.
            MaskForm();
            ShowCustomPromptBox(msg, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            RevealForm();
        }

        public void ShowMessageBoxWithCustomIcon(string sysMsgId, MessageBoxIcon msgIcon, params object[] args)
        {
            string msg = getMsg.getSysMsg(sysMsgId, args);
            MaskForm();
            ShowCustomPromptBox(msg, MessageBoxCaption, MessageBoxButtons.OK, msgIcon);
            RevealForm();
        }

        /// <summary>
        /// Show confirmation box
        /// </summary>
        /// <param name="sysMsgId"></param>
        /// <param name="args"></param>
        /// <returns>
        /// 'yes' return true
        /// 'no' return false
        /// </returns>
        public bool ShowConfirmationBox(string sysMsgId, params object[] args)
        {
            // Same masking pattern as ShowMessageBox; any result other than Yes, such as the box
            // being closed, counts as false.
            string msg = getMsg.getSysMsg(sysMsgId, args);
            MaskForm();
            DialogResult result = ShowCustomPromptBox(msg, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            RevealForm();
            return (result == DialogResult.Yes);
        }
        #endregion

        /// <summary>
        /// Used for free-text questions such as saveMsg, which are not looked up by message id.
        /// </summary>
        private bool ShowCustomConfirmationBox(string message)
        {
            MaskForm();
            DialogResult result = ShowCustomPromptBox(message, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            RevealForm();
            return (result == DialogResult.Yes);
        }

        /// <summary>
        /// 会替代打开sysMsg表进行Search
        /// </summary>
        /// <param name="message"></param>
        /// <param name="nordenixType"></param>
        public void ShowSimpleMessageBox(string message, NORDENIXExceptionType nordenixType)
        {
            // Wrapping the text in an exception lets ShowMessageBox(Exception) choose the icon:
            // Warning shows a warning icon, Alert an error icon and Info no icon.
            NORDENIXException nordenixException = new NORDENIXException(nordenixType, message);
            ShowMessageBox(nordenixException);
        }

        public void ShowMessageBox(Exception e)
        {
            MaskForm();
            // An NORDENIXException whose Type is none of Warning, Alert or Info shows no box, though
            // the mask is still applied and removed.
            if (e is NORDENIXException)
            {
                NORDENIXException nordenixException = e as NORDENIXException;

                if (nordenixException.Type == NORDENIXExceptionType.Warning)
                {
                    ShowCustomPromptBox(e.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (nordenixException.Type == NORDENIXExceptionType.Alert)
                {
                    ShowCustomPromptBox(e.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (nordenixException.Type == NORDENIXExceptionType.Info)
                {
                    ShowCustomPromptBox(e.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            else
            {
                // Any exception that is not a NORDENIXException, including a failed export, is
                // shown with the error icon.
                ShowCustomPromptBox(e.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            RevealForm();
        }

        /// <summary>
        /// A child of frmMain hands the update to the main window. Any other form writes the
        /// Windows user name into the LastModifiedUser setting itself.
        /// </summary>
        public void SetLastModifiedBy()
        {
            if (this.MdiParent is frmMain)
            {
                ((frmMain)this.MdiParent).UpdateLastModifiedBy();
            }
            else
            {
                ApplicationSetting lastModifiedUserSetting = _applicationSettingBLL.LastModifiedUser;
                lastModifiedUserSetting.Value = Environment.UserName;
                _applicationSettingBLL.Update(lastModifiedUserSetting);
            }
        }

        /// <summary>
        /// Backing fields for the public properties declared at the top of the class.
        /// </summary>
        bool _hasChanged;
        string _saveMsg = null;
        bool _enableMasking;
        frmMain _frmMain;
        /// <summary>
        /// Only the form types tested here get the RemindSave closing handler; every other derived
        /// form closes without a save prompt. Each branch returns at once, so the handler is
        /// attached a single time.
        /// </summary>
        private void BaseForm_Load(object sender, EventArgs e)
        {
            if (this is UI.SubjectAllocation.FrmFixUnfixSubjects)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.SubjectAllocation.FrmSystemSettings)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.Timeblock.frmSubjectGroupSetup)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.Timeblock.frmSubjectGroupConstraint)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.Timeblock.FrmGenerateAndMaintainTimeBlock)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.SubjectAllocation.FrmMaintainStudentAllocationOrder)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.Preparation.frmStudentPaticular)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.Preparation.frmOfferSubject)
            {
                this.FormClosing += RemindSave;
                return;
            }
            if (this is UI.Preference.frmStudentSelectedOptions)
            {
                this.FormClosing += RemindSave;
                return;
            }
        }
        /// <summary>
        /// When there is a visible BaseForm MDI parent, the request goes up to it so that the whole
        /// MDI area is dimmed. The null check stops a second overlay being stacked. When
        /// EnableMasking is false, nothing is shown.
        /// </summary>
        public void MaskForm()
        {
            if (!EnableMasking) return;
            if (this.MdiParent != null && this.MdiParent is BaseForm && this.MdiParent.Visible)
                ((BaseForm)this.MdiParent).MaskForm();
            else
            {
                if (overlay == null)
                {
                    overlay = new FormMask(this);
                    overlay.Show(this);
                }
            }
        }

        /// <summary>
        /// Mirrors MaskForm's routing. One call closes the overlay however many MaskForm calls came
        /// before it, because the overlay is a single reference and not a count.
        /// </summary>
        public void RevealForm()
        {
            if (!EnableMasking) return;
            if (this.MdiParent != null && this.MdiParent is BaseForm && this.MdiParent.Visible)
                ((BaseForm)this.MdiParent).RevealForm();
            else
            {
                if (overlay != null)
                {
                    overlay.Close();
                    overlay = null;
                }
            }
        }

        /// <summary>
        /// Only ToolStrips that sit directly on the form go to the item action, and the ToolStrip
        /// control itself is skipped. A ToolStrip nested inside another container reaches
        /// controlAction like any other control, since ForEachControl does not check for ToolStrip.
        /// </summary>
        public void ForEachControlAndToolStripItem(ControlAction controlAction, ToolStripItemAction toolStripItemAction)
        {
            foreach (Control control in this.Controls)
            {
                if (control is ToolStrip)
                {
                    foreach (ToolStripItem toolStripItem in ((ToolStrip)control).Items)
                    {
                        ForEachToolStripItem(toolStripItem, toolStripItemAction);
                    }
                }
                else
                {
                    controlAction(control);
                    if (control.Controls.Count > 0)
                    {
                        ForEachControl(control, controlAction);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the action on each control before recursing into that control's children;
        /// parentControl itself is not passed to the action.
        /// </summary>
        private void ForEachControl(Control parentControl, ControlAction controlAction)
        {
            foreach (Control childControl in parentControl.Controls)
            {
                controlAction(childControl);
                if (childControl.Controls.Count > 0)
                {
                    ForEachControl(childControl, controlAction);
                }
            }
        }

        /// <summary>
        /// Only leaf items reach the action. A drop-down item that has children is not passed
        /// itself, while a drop-down item with no children is.
        /// </summary>
        private void ForEachToolStripItem(ToolStripItem toolStripItem, ToolStripItemAction toolStripItemAction)
        {
            if (toolStripItem is ToolStripDropDownItem)
            {
                ToolStripDropDownItem parentToolStripDropDownItem = toolStripItem as ToolStripDropDownItem;
                if (parentToolStripDropDownItem.DropDownItems.Count > 0)
                {
                    foreach (ToolStripItem childToolStripDropDownItem in parentToolStripDropDownItem.DropDownItems)
                    {
                        ForEachToolStripItem(childToolStripDropDownItem, toolStripItemAction);
                    }
                    return;
                }
            }
            toolStripItemAction.Invoke(toolStripItem);
        }

        /// <summary>
        /// The comma is used both to join CSV fields and as the separator argument given to
        /// GetCells.
        /// </summary>
        public string CSVReportSeparator
        {
            get
            {
                return ",";
            }
        }

        private void ExportReport(string reportName, ReportDataSource reportDataSource, ExportCSV exportCSV)
        {
            try
            {
                // Cancelling the dialog ends the export without writing a file or showing a
                // message.
                SaveFileDialog saveFileDialog = new SaveFileDialog { };
                saveFileDialog.FileName = reportName;
                saveFileDialog.DefaultExt = "xlsx";
                saveFileDialog.Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel 97 - 2003 Workbook (*.xls)|*.xls|CSV UTF-8 (Comma delimited) (*.csv)|*.csv";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // The choice depends only on the lower-cased extension of the chosen name.
                    // ".xls" and ".xlsx" go to LocalReport, and any other extension, including a
                    // typed one, gets CSV.
                    if (Path.GetExtension(saveFileDialog.FileName).ToLower() == ".xls" || Path.GetExtension(saveFileDialog.FileName).ToLower() == ".xlsx")
                    {
                        // The report definition is found from the report name, and the one data
                        // source is bound to it before rendering.
                        LocalReport localReport = new LocalReport { ReportPath = NORDENIX.UI.Common.Control.NORDENIXReportViewer.GetReportPath(reportName) };
                        localReport.DataSources.Add(reportDataSource);

                        Warning[] warnings;
                        string[] streamIds;
                        string mimeType = null;
                        string encoding = null;
                        string extension = null;
                        string deviceInfo = null;
                        // ".xls" uses the "Excel" renderer and ".xlsx" uses "EXCELOPENXML"; a null
                        // deviceInfo renders with the default settings.
                        string reportType = Path.GetExtension(saveFileDialog.FileName).ToLower() == ".xls" ? "Excel" : "EXCELOPENXML";
                        byte[] bytes = localReport.Render(reportType, deviceInfo, out mimeType, out encoding, out extension, out streamIds, out warnings);

                        // FileMode.Create replaces any existing file with the rendered bytes.
                        FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
                        fs.Write(bytes, 0, bytes.Length);
                        fs.Close();
                        Convertxls(saveFileDialog.FileName);

                    }
                    else
                    {
                        // The CSV branch writes UTF-8 text through the supplied callback; an
                        // existing file is overwritten.
                        using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            using (TextWriter textWriter = new StreamWriter(fileStream, Encoding.UTF8))
                            {
                                exportCSV(textWriter);
                                textWriter.Flush();
                                textWriter.Close();
                            }
                        }
                    }

                    Cursor.Current = Cursors.Default;
                    // Sys0004 is shown only after a successful write in either branch.
                    ShowMessageBox("Sys0004");
                }
            }
            catch (Exception exception)
            {
                // Any failure, including a file held open elsewhere, restores the cursor and shows
                // the exception; a non-NORDENIXException gets the error icon.
                Cursor.Current = Cursors.Default;
                ShowMessageBox(exception);
            }
        }
        /// <summary>
        /// Row shape for ExportTableReport: the CSV writer reads each cell by its header text
        /// through this indexer.
        /// </summary>
        public interface ExportReportRow
        {
            object this[string key] { get; }
        }
        /// <summary>
        /// ExportMatrixReport calls this twice: once with a null writer to get the report data, and
        /// once with the CSV writer.
        /// </summary>
        public delegate IEnumerable<ExportReportCellType> GetCells<ExportReportCellType>(string separator, TextWriter textWriter);
        protected void ExportMatrixReport<ExportReportCellType>(string reportName, string dataSourceName, GetCells<ExportReportCellType> getCells)
        {
            // The first call's result is bound as the report data source. Only the branch matching
            // the chosen extension uses its own data.
            ExportReport(reportName, new ReportDataSource(dataSourceName, getCells(CSVReportSeparator, null)), delegate (TextWriter textWriter)
            {
                // In the CSV branch the returned cells are enumerated and thrown away, so the file
                // holds only what the delegate writes to textWriter during the enumeration.
                foreach (ExportReportCellType exportReportCell in getCells(CSVReportSeparator, textWriter)) { }
            });
        }
        protected void ExportTableReport<ExportReportRowType>(IEnumerable<string> headers, string reportName, string dataSourceName, IEnumerable<ExportReportRowType> rows)
            where ExportReportRowType : ExportReportRow
        {
            // The rows are bound directly as report data for Excel. For CSV, the callback writes
            // one header line and then one line per row.
            ExportReport(reportName, new ReportDataSource(dataSourceName, rows), delegate (TextWriter textWriter)
            {
                // The headers are copied into a list, so the header line and every row use the
                // same sequence of headers.
                headers = new List<string>(headers);

                int headerCounter = 0;
                foreach (string header in headers)
                {
                    if (headerCounter > 0) textWriter.Write(CSVReportSeparator);
                    // Each header is always quoted, with inner quotes doubled. For example, a
                    // header reading a"b is written as "a""b".
                    textWriter.Write("\"" + header.Replace("\"", "\"\"") + "\"");
                    headerCounter++;
                }

                foreach (ExportReportRowType row in rows)
                {

                    // Each row starts with a line break rather than ending with one, so no blank
                    // line follows the last row.
                    textWriter.WriteLine();

                    int cellCounter = 0;
                    foreach (string header in headers)
                    {
                        if (cellCounter > 0) textWriter.Write(CSVReportSeparator);
                        // A null cell writes an empty field, but its separator is still written. A
                        // string cell is quoted and escaped like a header; any other value is
                        // written unquoted through ToString. For example, the cells "x" and 12
                        // give "x",12.
                        object cell = row[header];
                        if (cell != null)
                        {
                            if (cell.GetType() == typeof(string))
                                textWriter.Write("\"" + cell.ToString().Replace("\"", "\"\"") + "\"");
                            else
                                textWriter.Write(cell.ToString());
                        }

                        cellCounter++;
                    }
                }
            });
        }


        #region check changed
        /// <summary>
        /// 用來判斷表單是否仍在編輯模式, 並且給出提示訊息, 有內容修改需要保存必须是false
        /// </summary>
        public bool TriggerRemindSave()
        {
            // Returns true when the caller may go on. That is the case when nothing needs saving,
            // when the user answers No (the edit is discarded through ExitEditAction), when Yes is
            // answered with no saveAction set, or when saveAction returns true.
            if (HasUnsolvedError)
                return false;

            bool bypassSave = true;
            if (IsInEditModeToExternal || DataChanged)
            {
                MaskForm();
                bool leaveForm = ShowUserConfirmation(true);
                RevealForm();
                if (leaveForm)
                {
                    if (saveAction != null)
                    {
                        // The last modifier is recorded right after saveAction, whatever
                        // saveAction returned.
                        bypassSave = saveAction.Invoke();
                        SetLastModifiedBy();
                    }
                }
                if (bypassSave)
                {
                    ExitEditAction();
                }
            }
            return bypassSave;
        }

        public void ResetSaveExitStatus()
        {
            this._forceFormClose = false;
        }

        /// <summary>
        /// FormClosing handler attached in BaseForm_Load. An unsolved error always cancels the
        /// close, and a form with no changes closes without asking. Otherwise, Yes saves and closes
        /// only if saveAction returns true, and No discards the edit through ExitEditAction and
        /// then closes.
        /// </summary>
        protected void RemindSave(object sender, FormClosingEventArgs e)
        {
            if (HasUnsolvedError)
            {
                e.Cancel = true;
                return;
            }
            if (!IsInEditModeToExternal && !DataChanged)
            {
                e.Cancel = false;
                return;
            }
            if (!_forceFormClose)
            {
                string message = saveMsg;
                MaskForm();
                bool leaveForm = ShowUserConfirmation(true);
                RevealForm();
                if (leaveForm)
                {
                    if (saveAction != null)
                    {
                        // A failed save keeps the form open and leaves _forceFormClose false, so
                        // the next close attempt asks again.
                        if (saveAction.Invoke())
                        {
                            ExitEditAction();
                            e.Cancel = false;
                            _forceFormClose = true;
                            SetLastModifiedBy();
                        }
                        else
                            e.Cancel = true;
                    }
                    else
                        e.Cancel = false;
                }
                else
                {

                    ExitEditAction();
                    e.Cancel = false;
                }
            }
            else
                e.Cancel = false;
        }

        /// <summary>
        /// Unlike TriggerRemindSave, this checks only IsInEditMode, ignores DataChanged and
        /// HasUnsolvedError, and passes false to ShowUserConfirmation. It returns true unless
        /// saveAction returns false.
        /// </summary>
        protected bool RemindSave()
        {
            bool bypassSave = true;

            if (IsInEditMode)
            {
                MaskForm();
                bool wantToSaveOrDiscard = ShowUserConfirmation(false);
                RevealForm();

                if (wantToSaveOrDiscard)
                {
                    if (saveAction != null)
                    {
                        bypassSave = saveAction.Invoke();
                        SetLastModifiedBy();
                    }
                }
                if (bypassSave)
                {
                    ExitEditAction();
                }
            }
            return bypassSave;
        }


        /// <summary>
        /// Called before an export: it prompts when IsInEditMode or DataChanged is true. Like
        /// RemindSave(), it does not check HasUnsolvedError. A false result means saveAction
        /// returned false.
        /// </summary>
        protected bool RemindSaveForExport()
        {
            bool bypassSave = true;

            if (IsInEditMode || DataChanged)
            {
                MaskForm();
                bool wantToSaveOrDiscard = ShowUserConfirmation(true);
                RevealForm();

                if (wantToSaveOrDiscard)
                {
                    if (saveAction != null)
                    {
                        bypassSave = saveAction.Invoke();
                        SetLastModifiedBy();
                    }
                }
                if (bypassSave)
                {
                    ExitEditAction();
                }
            }
            return bypassSave;
        }

        /// <summary>
        /// MDI儿子窗口的SizeChanged方法
        /// 主要功能为：作为MDI子窗口时，窗口上的按钮失效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.MdiParent != null)
            {
                // 控制框失效
                this.ControlBox = false;
                // 最大化按钮失效
                this.MaximizeBox = false;
                // 最小化按钮失效
                this.MinimizeBox = false;
            }
        }
        #endregion

        private IContainer components = null;

        /// <summary>
        /// Standard designer disposal: the components container is released only on an explicit
        /// Dispose, and the base Form dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: white background, the icon from the form's resources, fixed scaling and
        /// the Load and SizeChanged handlers. The constructor replaces the title set here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseForm));
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(341, 315);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseForm";
            this.Text = "BaseForm";
            this.Load += new EventHandler(this.BaseForm_Load);
            this.SizeChanged += new EventHandler(this.BaseForm_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
