/*
 * Shows one student's preference details in a window filled by a StudentPreferenceDetailsPanel,
 * which is reused here with its cancel button relabelled "Close" to dismiss the dialog. Callers
 * set StudentNumber and CompulsoryTimeBlock before showing the form, and the Load handler passes
 * both to the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static NORDENIX.BLL.Main.ApplicationSettingBLL;

namespace NORDENIX.UI.SubjectAllocation
{
    public class StudentPreferencePromptBox : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private StudentPreferenceDetailsPanel pnlStudentPreferenceDetails;

        public StudentPreferenceDetailsPanel StudentPreferenceDetailsPanel
        {
            get { return this.pnlStudentPreferenceDetails; }
        }

        private string _studentNumber;
        public string StudentNumber
        {
            get
            {
                return _studentNumber;
            }

            set
            {
                _studentNumber = value;
            }
        }

        private string _compulsoryTimeBlock;
        public string CompulsoryTimeBlock
        {
            get
            {
                return _compulsoryTimeBlock;
            }

            set
            {
                _compulsoryTimeBlock = value;
            }
        }

        public StudentPreferencePromptBox()
        {
            InitializeComponent();

            this.StudentPreferenceDetailsPanel.RemoveButtons();
            this.StudentPreferenceDetailsPanel.BtnCancel.Text = "Close";
            // This handler is added alongside any Click handler the panel may already attach, so a
            // click also closes this form.
            this.StudentPreferenceDetailsPanel.BtnCancel.Click += new EventHandler(BtnCancel_Click);
        }

        private void StudentPreferencePromptBox_Load(object sender, EventArgs e)
        {             
            // Both values are read only once, at load, so setting them after the form is shown
            // does not refresh the panel.
            this.StudentPreferenceDetailsPanel.RefreshDisplayData(this.StudentNumber, this.CompulsoryTimeBlock);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The client size equals the panel's 809x661 size, and the panel's 610x650 minimum still
        /// applies when docked.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlStudentPreferenceDetails = new StudentPreferenceDetailsPanel();
            this.SuspendLayout();
            // 
            // pnlStudentPreferenceDetails
            // 
            this.pnlStudentPreferenceDetails.AllocationMethod = default(AllocationMethodType);
            this.pnlStudentPreferenceDetails.BlockDictionary = null;
            this.pnlStudentPreferenceDetails.CombineOptionListDictionaryInSubjectCode = null;
            this.pnlStudentPreferenceDetails.Dock = DockStyle.Fill;
            this.pnlStudentPreferenceDetails.ElectiveSubjectSortedListInSubjectCode = null;
            this.pnlStudentPreferenceDetails.Location = new Point(0, 0);
            this.pnlStudentPreferenceDetails.MinimumSize = new Size(610, 650);
            this.pnlStudentPreferenceDetails.Name = "pnlStudentPreferenceDetails";
            this.pnlStudentPreferenceDetails.OfferOptionSortedListInSubjectCode = null;
            this.pnlStudentPreferenceDetails.Padding = new Padding(15, 0, 0, 0);
            this.pnlStudentPreferenceDetails.Size = new Size(809, 661);
            this.pnlStudentPreferenceDetails.StudentAllocationResultBLL = null;
            this.pnlStudentPreferenceDetails.StudentAssignedSubjectPriorities = null;
            this.pnlStudentPreferenceDetails.StudentCountDictionaryInSubjectGroupCode = null;
            this.pnlStudentPreferenceDetails.StudentSelectedCombineOptionBLL = null;
            this.pnlStudentPreferenceDetails.StudentSelectedOptionBLL = null;
            this.pnlStudentPreferenceDetails.SubjectGroupSortedListInSubjectGroupCode = null;
            this.pnlStudentPreferenceDetails.TabIndex = 0;
            // 
            // StudentPreferencePromptBox
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(809, 661);
            this.Controls.Add(this.pnlStudentPreferenceDetails);
            this.Name = "StudentPreferencePromptBox";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Student Options";
            this.Load += new EventHandler(this.StudentPreferencePromptBox_Load);
            this.ResumeLayout(false);
        }
    }
}
