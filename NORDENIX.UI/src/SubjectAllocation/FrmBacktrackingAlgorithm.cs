/*
 * Lets the user choose a time limit, runs the backtracking allocation on a BackgroundWorker, and
 * then reports the outcome. progressStatus picks which of three panels setUI shows and sets the
 * window height to match. Confirm reads the limit, clears the timeout flag, and starts both the
 * one-second timer and the worker. Each timer tick updates the elapsed-time label and sets timeout
 * once the limit is reached, and the worker's stop callback reads that flag. When the run ends,
 * the completion handler stops the timer and shows either the error text or a message chosen from
 * the stored backtracking status and the timeout flag.
 */
using NORDENIX.BLL.Main;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.UI.Common.Control;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using static NORDENIX.BLL.Main.ApplicationSettingBLL;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class FrmBacktrackingAlgorithm : BaseForm
    {
        /// <summary>
        /// These properties share their backing fields with the private fields below. They must be
        /// set before Confirm is pressed, because DoWork and RunWorkerCompleted use them without
        /// null checks.
        /// </summary>
        public ApplicationSettingBLL ApplicationSettingBLL { get => applicationSettingBLL; set => applicationSettingBLL = value; }
        public StudentAllocationResultBLL StudentAllocationResultBLL { get => studentAllocationResultBLL; set => studentAllocationResultBLL = value; }
        public StudentParticularBLL StudentParticularBLL { get => studentParticularBLL; set => studentParticularBLL = value; }

        #region Constants
        private const int StatusInitial = 0;
        private const int StatusInProgress = 1;
        private const int StatusCompleted = 2;
        #endregion

        #region Instance Variables
        private int progressStatus;
        /// <summary>
        /// The limit is in whole seconds and is compared on every tick with the truncated elapsed
        /// seconds. A limit of 0 therefore sets timeout on the first tick.
        /// </summary>
        private int timeoutLimitSec;
        /// <summary>
        /// The timer handler sets this on the UI thread, and the worker thread reads it through the
        /// IsStopping lambda.
        /// </summary>
        private bool timeout = false;

        private NORDENIX.BLL.Main.ApplicationSettingBLL applicationSettingBLL;
        private NORDENIX.BLL.SubjectAllocation.StudentAllocationResultBLL studentAllocationResultBLL;
        private NORDENIX.BLL.StudentInformation.StudentParticularBLL studentParticularBLL;
        #endregion

        public FrmBacktrackingAlgorithm()
        {
            InitializeComponent();

            timeoutLimitSec = 0;
            // The form starts out in the in-progress layout. SetStatusToInitial must be called to
            // show the time-limit settings and the Confirm button.
            progressStatus = StatusInProgress;
            setUI();
        }

        /// <summary>
        /// Resets the limit and returns to the settings layout, re-enabling the panels that a
        /// caller may have disabled.
        /// </summary>
        public void SetStatusToInitial()
        {
            timeoutLimitSec = 0;
            progressStatus = StatusInitial;

            pnlInitialSetting.Enabled = true;
            pnlCompleted.Enabled = true;
            setUI();
        }

        public void StartTimer()
        {
            lblElapsedTime.Text = "Elapsed Time: 0:00";
            // The tick handler casts Tag back to DateTime, so the start time has to be stored
            // before the timer starts.
            timerProcess.Tag = DateTime.Now;
            timerProcess.Start();
        }

        public void StopTimer()
        {
            timerProcess.Stop();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            timeoutLimitSec = pnlTimeLimitConfig.SelectedValue;
            // Clearing the flag stops a timeout left over from an earlier run from stopping the
            // new run at once.
            timeout = false;

            // Start timer
            lblElapsedTime.Text = "Elapsed Time: 0:00";
            timerProcess.Tag = DateTime.Now;
            timerProcess.Start();

            // Start backtracking process
            backtrackingWorker.RunWorkerAsync();

            progressStatus = StatusInProgress;
            setUI();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void setUI()
        {
            switch(progressStatus)
            {
                case StatusInitial:
                    pnlInitialSetting.Visible = true;
                    pnlInProgress.Visible = false;
                    pnlCompleted.Visible = false;

                    // The height is the panel's minimum height plus 50. That gives 125 + 50 = 175
                    // for settings, 50 + 50 = 100 while running, and 115 + 50 = 165 when
                    // completed.
                    Height = pnlInitialSetting.MinimumSize.Height + 50;
                    break;
                case StatusInProgress:
                    pnlInitialSetting.Visible = false;
                    pnlInProgress.Visible = true;
                    pnlCompleted.Visible = false;

                    Height = pnlInProgress.MinimumSize.Height + 50;
                    break;
                case StatusCompleted:
                    pnlInitialSetting.Visible = false;
                    pnlInProgress.Visible = false;
                    pnlCompleted.Visible = true;

                    Height = pnlCompleted.MinimumSize.Height + 50;
                    break;
            }
        }

        private void timerProcess_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer t = (System.Windows.Forms.Timer)sender;

            DateTime startTime = (DateTime)t.Tag;
            TimeSpan ts = DateTime.Now.Subtract(startTime);
            // The cast truncates to whole seconds, so 125.9 s shows as "2:05" (125 / 60 = 2 and
            // 125 % 60 = 5, padded to two digits).
            int elapsedSec = (int)ts.TotalSeconds;

            lblElapsedTime.Text = $"Elapsed Time: {elapsedSec / 60}:{(elapsedSec % 60).ToString().PadLeft(2, '0')}";

            // Because the test is >=, a 60-second limit sets timeout on the tick that reads 60 s.
            if (elapsedSec >= timeoutLimitSec)
            {
                timeout = true;
            }
        }

        private void backtrackingWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker sendingWorker = sender as BackgroundWorker;
            // The lambda reads the field each time it is invoked, so the algorithm sees timeout
            // change from false to true partway through a run.
            IsStopping stopProcess = new IsStopping(() => timeout);
            Exception ex = null;

            string mandatoryBlockCodes = ApplicationSettingBLL.MandatoryBlockCodeApplicationSetting.Value.ToString();
            List<string> mandatoryBlockCodesList = new List<string>();
            // An empty setting yields an empty list rather than a list holding one empty string.
            // "A,B" gives ["A", "B"], and entries are not trimmed.
            if (mandatoryBlockCodes != "")
            {
                mandatoryBlockCodesList.AddRange(mandatoryBlockCodes.Split(','));
            }

            // The exception is caught and returned as the Result, so the completion handler can
            // show its message instead of the worker failing.
            try
            {
                studentAllocationResultBLL.RunBacktrackingAlgorithm(mandatoryBlockCodesList, stopProcess, NORDENIX.UI.Properties.Settings.Default.DoLogging, NORDENIX.UI.Properties.Settings.Default.FileLog, NORDENIX.UI.Properties.Settings.Default.DebugLog, sendingWorker);
            }
            catch (Exception ex2)
            {
                ex = ex2;
            }

            e.Result = ex;
        }

        private void backtrackingWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Nothing to do
        }

        private void backtrackingWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timerProcess.Stop();
            string resMessageID;

            // e.Error carries exceptions that escaped DoWork, and Result carries the ones caught
            // there. Either one becomes the result text.
            Exception runError = e.Error ?? (e.Result as Exception);
            if (runError != null)
            {
                lblBacktrackingResults.Text = runError.Message;
                progressStatus = StatusCompleted;
                setUI();
                return;
            }

            // A Complete status chooses Sys0516 on timeout and Sys0514 otherwise. Any other status
            // chooses Sys0517 on timeout and Sys0515 otherwise.
            if (applicationSettingBLL.GetBacktrackingStatus() == BacktrackingStatus.Complete)
            {
                resMessageID = timeout ? "Sys0516" : "Sys0514";
            }
            else
            {
                resMessageID = timeout ? "Sys0517" : "Sys0515";
            }

            lblBacktrackingResults.Text = NORDENIX.RESOURCE.getMsg.getSysMsg(resMessageID);

            progressStatus = StatusCompleted;
            setUI();
        }
    }
}
