/*
 * Runs a subject allocation for the selected students and elective subjects from a dialog where
 * the user picks an algorithm, a distribution option and compulsory blocks. Clicking Generate
 * validates the blocks, checks quotas, saves the choices to application settings, copies them into
 * fields and starts the background worker. The worker passes those fields to
 * StudentAllocationResultBLL.RunAllocationAlgorithm, and its progress reports drive the progress
 * bar and can open the backtracking window. On completion that window is closed and the dialog
 * either returns OK or shows the error. ApplicationSettingBLL and BlockBLL must be assigned before
 * the form loads, since Load reads both.
 */
using NORDENIX.BLL.Common;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.RESOURCE.Constants;
using NORDENIX.UI.Properties;
using System.ComponentModel;
using static NORDENIX.BLL.Main.ApplicationSettingBLL;
namespace NORDENIX.UI.SubjectAllocation
{
    public partial class FrmGenerateAllocationResult : BaseForm
    {
        private ApplicationSettingBLL _applicationSettingBLL = null!;

        private StudentAllocationResultBLL _studentAllocationResultBLL = null!;

        private BlockBLL _blockBLL = null!;

        /// <summary>
        /// Filled from the panels in btnGenAlloResult_Click before the worker starts, so the worker
        /// thread reads this field instead of touching controls.
        /// </summary>
        private AllocationAlgorithmOption allocationAlgorithmOption = default;

        private AllocationDistributionOption allocationDistributionOption;

        /// <summary>
        /// Stays null until Generate copies it from the compulsory block panel; DoWork and
        /// FormatMandatoryBloks both read it.
        /// </summary>
        private List<Block> mandatoryBlocks = null!;

        /// <summary>
        /// Only the Values of this list are passed to the allocation; the keys are not used here.
        /// </summary>
        private SortedList<string, StudentParticular> _selectStudentList = null!;

        private List<string> _selectElectiveSubject = null!;

        private SystemLogBLL _systemLogBLL = null!;

        /// <summary>
        /// Taken in the constructor right after the height is forced to 590, so Load shrinks from
        /// that value rather than from the designer size.
        /// </summary>
        private int originalHeight;
 
        public StudentAllocationResultBLL StudentAllocationResultBLL
        {
            get { return _studentAllocationResultBLL; }
            set { _studentAllocationResultBLL = value; }
        }

        public BlockBLL BlockBLL
        {
            get
            {
                return _blockBLL;
            }

            set
            {
                _blockBLL = value;
                // Also handed to the compulsory block panel; this works from the constructor
                // onward because InitializeComponent has already created the panel.
                pnlCompulsoryBlock.BlockBLL = value;
            }
        }

        public ApplicationSettingBLL ApplicationSettingBLL
        {
            get { return _applicationSettingBLL; }
            set { _applicationSettingBLL = value; }
        }

        public SortedList<string, StudentParticular> SelectStudentList
        {
            get { return _selectStudentList; }
            set { _selectStudentList = value; }
        }

        public List<string> SelectSubjectCodeList
        {
            get { return _selectElectiveSubject; }
            set { _selectElectiveSubject = value; }
        }

        // backtracking form
        private FrmBacktrackingAlgorithm frmBacktrackingAlgorithm;

        //  Create the PauseEvent
        private AutoResetEvent _AllocationPauseEvent = new AutoResetEvent(false);        

        #region Constructor
        public FrmGenerateAllocationResult()
        {
            this.InitializeComponent();
            this.Height = 590;
            originalHeight = Height;
            // One backtracking window per dialog: ProgressChanged shows it and RunWorkerCompleted
            // stops and closes it.
            frmBacktrackingAlgorithm = new FrmBacktrackingAlgorithm();

        }
        #endregion

        /// <summary>
        /// handle form load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmGenerateAllocationResult_Load(object sender, EventArgs e)
        {
            // Under subject queue the algorithm choices are hidden and the form shrinks by that
            // panel's height, worked out from the fixed 590 set in the constructor.
            if (_applicationSettingBLL.GetAllocationMethod() == AllocationMethodType.BySubjectQueue)
            {
                pnlAllocationAlgorithmChoices.Visible = false;
                this.Height = originalHeight - pnlAllocationAlgorithmChoices.Height; ;
            }            

            try
            {
                // ProgressChanged is wired here, not in the designer, so progress reports reach
                // the bar only after Load has run.
                backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
                pgbAllocation.Visible = false;
                _systemLogBLL = new SystemLogBLL();

                LoadMandatoryBlockApplicationSetting();
                
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        /// <summary>
        /// The saved setting is looked up as a single block code key. For example, a value "B1"
        /// present in the dictionary gives a one-item list holding block B1, while a null, empty or
        /// unknown value gives an empty list.
        /// </summary>
        private void LoadMandatoryBlockApplicationSetting()
        {
            ApplicationSetting setting = _applicationSettingBLL.MandatoryBlockCodeApplicationSetting;
            if (setting.Value == null || setting.Value == "")
            {
                pnlCompulsoryBlock.MandatoryBlocks = new List<Block>();
                return;
            }

            Dictionary<String, Block> blockDict = _blockBLL.GetDictionary();
            if (blockDict.ContainsKey(setting.Value))
            {
                List<Block> mandatoryBlocks = new List<Block>();
                mandatoryBlocks.Add(blockDict[setting.Value]);
                pnlCompulsoryBlock.MandatoryBlocks = mandatoryBlocks;
                return;
            }
            pnlCompulsoryBlock.MandatoryBlocks = new List<Block>();
        }


        /// <summary>
        /// Refuses to close while the worker is busy, so the allocation and its completion handler
        /// are never left without the form.
        /// </summary>
        private void FrmGenerateAllocationResult_FormClosing(object? sender, FormClosingEventArgs e)
        {
            if (backgroundWorker.IsBusy)
            {
                ShowMessageBox(new NORDENIXExclamationException(ErrorCode.Err0007, "Subject Allocation"));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Exceptions are caught and returned through e.Result instead
        /// of thrown, so a null result means success and RunWorkerCompleted handles both outcomes
        /// in one place.
        /// </summary>
        private void backgroundWorker_DoWork(object? sender, DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            BackgroundWorker worker = sender as BackgroundWorker;
            // Polled by the allocation; it becomes true after CancelAsync, which the
            // ProgressChanged error path calls.
            IsStopping isStopping = () =>
            {
                return this.backgroundWorker.CancellationPending;
            };
            Exception exceptionForDisplay = null!;
            try
            {
                List<string> blockCodeList = new List<string>();

                foreach (Block block in mandatoryBlocks)
                {
                    blockCodeList.Add(block.BlockCode);
                }

                // The worker is passed along so the allocation can raise ProgressChanged,
                // including the "backtracking" state that handler checks for.
                StudentAllocationResultBLL.RunAllocationAlgorithm(blockCodeList, isStopping, allocationAlgorithmOption, allocationDistributionOption, Properties.Settings.Default.DoLogging, _selectStudentList.Values, _selectElectiveSubject, Settings.Default.FileLog, Settings.Default.DebugLog, worker, _AllocationPauseEvent);
                // Reached only when the allocation returns without throwing.
                SetLastModifiedBy();
            }
            catch (Exception ex)
            {
                exceptionForDisplay = ex;
            }
            e.Result = exceptionForDisplay;
            lock (backgroundWorker)
            {                
            }

        }

        /// <summary>
        /// Runs on the UI thread. The backtracking window is closed and the form revealed before
        /// the result is examined, so this happens on success and failure alike.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Stop and close the frmBacktracking               
                frmBacktrackingAlgorithm.StopTimer();
                frmBacktrackingAlgorithm.Close();
                RevealForm();

                if (e.Result is Exception ex)
                {
                    // Rethrowing sends failures into the catch below, where the error is shown.
                    throw e.Result as Exception;
                }
                this.ControlBox = true;
                // Releases the 99 cap applied in ProgressChanged, so the bar only reads full once
                // the run has ended.
                pgbAllocation.Value = pgbAllocation.Maximum;
                ShowMessageBox(InformationCode.Sys0502);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                this.ControlBox = true;
                ShowMessageBox(ex);
                // Errors are matched by message text; only Err100412 closes the form, and any
                // other error leaves it open with the close box back.
                if (ex.Message == new NORDENIXExclamationException(ErrorCode.Err100412).Message)
                {
                    this.Close();
                }
            }

        }

        private void backgroundWorker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            // Don't update when the value is in 0
            try
            {
                // Example: a report of 100 is shown as 99, and a report of 0 is ignored.
                if (e.ProgressPercentage != 0)
                {
                    // When the progress hit 100, we need to hold
                    // 99% progress update will be trigger in the backgroundWorker_RunWorkerCompleted

                    pgbAllocation.Value = Math.Min(99, e.ProgressPercentage);
                    // A "backtracking" state masks this form and shows the timer window on top;
                    // both are undone in RunWorkerCompleted.
                    if (e.UserState != null && e.UserState.ToString() == "backtracking")

                    {
                        this.MaskForm();
                        frmBacktrackingAlgorithm.StartTimer();
                        frmBacktrackingAlgorithm.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // On a display error the worker is asked to stop and the form's controls are
                // disabled.
                this.backgroundWorker.CancelAsync();
                this.UseWaitCursor = false;
                foreach (Control c in Controls)
                {
                    c.Enabled = false;
                }
            }
        }

        private void btnGenAlloResult_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs first so an invalid block choice stops here, before any quota check or
                // settings write.
                pnlCompulsoryBlock.ValidateData();
            }
            catch (NORDENIXErrorException ex)
            {
                ShowMessageBox(ex);
                return;
            }
            
            try
            {
                List<string> exceedQuotaSubjectList = StudentAllocationResultBLL.AllocationExceedQuota();
                if (exceedQuotaSubjectList.Count > 0)
                {
                    // Example: subjects MATH and PHYS over quota give the message "MATH,PHYS" and
                    // the dialog closes with Cancel without running.
                    ShowMessageBox(new NORDENIXErrorException(ErrorCode.Err0521, string.Join(",", exceedQuotaSubjectList)));
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }
                foreach (Control c in Controls)
                {
                    c.Enabled = false;
                }

                // The buttons panel is hidden for the rest of the run, so Cancel and Generate
                // cannot be clicked again while the worker works.
                pnlButtons.Visible = false;
                pgbAllocation.Visible = true;
                pgbAllocation.Value = 0;
                ShowMessageBox(InformationCode.Sys0509);

                if(_applicationSettingBLL.GetAllocationMethod() == AllocationMethodType.BySubjectQueue)
                {
                    // Under subject queue None (-1) is saved and passed on, and it matches no option
                    // in the panel. It relies on the allocation treating this value as "no algorithm".
                    allocationAlgorithmOption = AllocationAlgorithmOption.None;
                }
                else
                {
                    allocationAlgorithmOption = pnlAllocationAlgorithmChoices.AllocationAlgorithmOption;
                }
                // All choices are copied into fields here, before RunWorkerAsync, because DoWork
                // reads the fields and not the panels.
                allocationDistributionOption = pnlDistributionChoices.AllocationDistributionOption;
                mandatoryBlocks = pnlCompulsoryBlock.MandatoryBlocks;
                
                // Update ApplicationSetting
                ApplicationSetting algorithmOptionSetting = _applicationSettingBLL.AlgorithmOptionApplicationSetting;
                // Options are saved as integer text, for example None as "-1", and are written
                // before the run, so they stay saved even if the allocation fails.
                algorithmOptionSetting.Value = ((int)allocationAlgorithmOption).ToString();
                _applicationSettingBLL.Update(algorithmOptionSetting);

                ApplicationSetting distributionOptionSetting = _applicationSettingBLL.DistributionOptionApplicationSetting;
                distributionOptionSetting.Value = ((int)allocationDistributionOption).ToString();
                _applicationSettingBLL.Update(distributionOptionSetting);

                ApplicationSetting mandatoryBlockCodeSetting = _applicationSettingBLL.MandatoryBlockCodeApplicationSetting;
                // Depends on mandatoryBlocks, so it must come after that field is set above.
                mandatoryBlockCodeSetting.Value = this.FormatMandatoryBloks();
                _applicationSettingBLL.Update(mandatoryBlockCodeSetting);
                


                UseWaitCursor = true;
                // The close box is hidden for the run; FormClosing still blocks other ways of
                // closing.
                ControlBox = false;
                this.backgroundWorker.RunWorkerAsync();
            }
            catch (NORDENIXExclamationException ex)
            {
                ShowMessageBox(ex);
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }

        }

        /// <summary>
        /// Example: blocks B1 and B2 give "B1,B2", and an empty list gives "".
        /// </summary>
        private string FormatMandatoryBloks()
        {
            List<string> blockCodeList = new List<string>();
            foreach (Block block in mandatoryBlocks)
            {
                blockCodeList.Add(block.BlockCode);
            }
            return string.Join(",", blockCodeList);
        }

        /// <summary>
        /// Only reachable before Generate, since the button panel is hidden once a run starts.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
