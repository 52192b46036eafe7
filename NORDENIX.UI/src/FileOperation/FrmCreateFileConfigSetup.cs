/*
 * Collects the setup for a new data file in a modal dialog: a number of time blocks, a number of
 * elective subjects each student takes, and an allocation method chosen by radio button. Clicking
 * Next validates both text boxes. Only when every check passes does it copy the values into the
 * public properties and set DialogResult to OK, so a caller should read NumTimeBlock,
 * NumSubjectStudentTaken and AllocationMethod only after an OK result. A failed check throws an
 * exception, which the same handler catches and shows through ShowMessageBox, leaving the
 * offending box flagged. Cancel just sets DialogResult to Cancel.
 */
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.Main;
using NORDENIX.UI.Common.Control;
using NORDENIX.UI.Common.Control.Buttons;
using NORDENIX.UI.Common.Control.Labels;
using NORDENIX.UI.Common.Control.TextBoxes;
using NORDENIX.UI.Common.Control.RadioButtons;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NORDENIX.UI.FileOperation
{
    public class FrmCreateFileConfigSetup : BaseForm
    {
        /// <summary>
        /// These properties are assigned by btnNext_Click only after validation succeeds; until
        /// then they hold the int default of 0.
        /// </summary>
        public int NumTimeBlock
        {
            get { return numTimeBlock; }
            set { numTimeBlock = value; }
        }

        public int NumSubjectStudentTaken
        {
            get { return numSubjectStudentTaken; }
            set { numSubjectStudentTaken = value; }
        }

        /// <summary>
        /// Holds an ApplicationSettingBLL.AllocationMethodType value cast to int.
        /// </summary>
        public int AllocationMethod
        {
            get { return allocationMethod; }
            set { allocationMethod = value; }
        }

        private int numTimeBlock;
        private int numSubjectStudentTaken;
        private int allocationMethod;

        public FrmCreateFileConfigSetup()
        {
            InitializeComponent();

            // set default value
            txtNumTimeBlock.Text = "3";
            // Both defaults are 3, so the time-block count starts equal to the subject count and
            // Next accepts the form untouched.
            txtNumSubject.Text = "3";
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Clears error marks left by an earlier failed attempt before the checks run again.
            txtNumTimeBlock.SetAsError = false;
            txtNumSubject.SetAsError = false;

            // Maps each box's control Name to the caption quoted in its error message.
            var labelStrings = new Dictionary<string, string> {
                { this.txtNumTimeBlock.Name, "No. of Time Blocks" },
                { this.txtNumSubject.Name, "No. of Elective Subjects to be taken by Students in general" },
            };
            try
            {
                // The subject box is checked first, so when both boxes are invalid it is the one
                // flagged and reported.
                foreach (var item in new NORDENIXTextBox[] { this.txtNumSubject, this.txtNumTimeBlock })
                {
                    var text = item.Text;
                    if (text == "")
                    {
                        item.SetAsError = true;
                        throw new NORDENIXExclamationException("Err0002", "\"" + labelStrings[item.Name] + "\"");
                    }
                    if (text == "0")
                    {
                        item.SetAsError = true;
                        throw new NORDENIXExclamationException("Err0005", "\"" + labelStrings[item.Name] + "\"", "1");
                    }
                    // With MaxLength 1 set in the designer, typed input is a single character, so
                    // passing this check leaves a digit from 1 to 9 for int.Parse.
                    if (text[0] < '1' || text[0] > '9') // invalid key press, the first key press must be number from 1 to 9
                    {
                        item.SetAsError = true;
                        throw new NORDENIXExclamationException("Err0001", "\"" + labelStrings[item.Name] + "\"");
                    }
                }

                int numTimeBlock = int.Parse(this.txtNumTimeBlock.Text);
                int numSubject = int.Parse(this.txtNumSubject.Text);

                // For example, 2 time blocks with 3 subjects is rejected, while 3 and 3 pass. Both
                // boxes are flagged because either value may be the one to change.
                if (numTimeBlock < numSubject)
                {
                    this.txtNumTimeBlock.Focus();
                    this.txtNumTimeBlock.SetAsError = true;
                    this.txtNumSubject.SetAsError = true;
                    throw new NORDENIXExclamationException("Err0005", "\"" + labelStrings[this.txtNumTimeBlock.Name] + "\"", "\"" + labelStrings[this.txtNumSubject.Name] + "\"");
                }

                this.NumTimeBlock = numTimeBlock;
                this.NumSubjectStudentTaken = numSubject;

                // Any state other than rdoByOverallRanking being checked maps to BySubjectQueue;
                // the designer starts with the overall-ranking button checked.
                var allocationMethod = this.rdoByOverallRanking.Checked ? ApplicationSettingBLL.AllocationMethodType.ByOverallRanking : ApplicationSettingBLL.AllocationMethodType.BySubjectQueue;
                this.AllocationMethod = (int)allocationMethod;

                // Set last, so an OK result is only ever seen after all three properties hold
                // validated values.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // DialogResult is left unchanged here, so the dialog stays open for correction.
                ShowMessageBox(ex);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #region Windows Form Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.btnNext = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.lblNumSubject = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.lblNumTimeBlock = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.txtNumSubject = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.txtNumTimeBlock = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.nordenixInputLabel1 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rdoByOverallRanking = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.rdoBySubjectQueue = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblNumSubject, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblNumTimeBlock, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtNumSubject, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtNumTimeBlock, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.nordenixInputLabel1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(634, 428);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.btnCancel);
            this.flowLayoutPanel2.Controls.Add(this.btnNext);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 349);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(634, 100);
            this.flowLayoutPanel2.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.Location = new System.Drawing.Point(537, 20);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0, 20, 24, 21);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 37);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(454, 20);
            this.btnNext.Margin = new System.Windows.Forms.Padding(10, 20, 10, 21);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(73, 37);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next";
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblNumSubject
            // 
            this.lblNumSubject.Font = new System.Drawing.Font("Segoe UI Semibold", 16F);
            this.lblNumSubject.Location = new System.Drawing.Point(18, 179);
            this.lblNumSubject.Margin = new System.Windows.Forms.Padding(18, 13, 4, 3);
            this.lblNumSubject.Name = "lblNumSubject";
            this.lblNumSubject.Size = new System.Drawing.Size(488, 34);
            this.lblNumSubject.TabIndex = 0;
            this.lblNumSubject.Text = "No. of Elective Subjects to be taken by Students in general";
            this.lblNumSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNumTimeBlock
            // 
            this.lblNumTimeBlock.Font = new System.Drawing.Font("Segoe UI Semibold", 16F);
            this.lblNumTimeBlock.Location = new System.Drawing.Point(18, 82);
            this.lblNumTimeBlock.Margin = new System.Windows.Forms.Padding(18, 0, 4, 3);
            this.lblNumTimeBlock.Name = "lblNumTimeBlock";
            this.lblNumTimeBlock.Size = new System.Drawing.Size(242, 34);
            this.lblNumTimeBlock.TabIndex = 0;
            this.lblNumTimeBlock.Text = "No. of Time Blocks";
            this.lblNumTimeBlock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNumSubject
            // 
            this.txtNumSubject.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtNumSubject.IntegerOnly = true;
            this.txtNumSubject.Location = new System.Drawing.Point(18, 220);
            this.txtNumSubject.Margin = new System.Windows.Forms.Padding(18, 4, 3, 3);
            this.txtNumSubject.MaxLength = 1;
            this.txtNumSubject.Name = "txtNumSubject";
            this.txtNumSubject.Size = new System.Drawing.Size(180, 40);
            this.txtNumSubject.TabIndex = 1;
            // 
            // txtNumTimeBlock
            // 
            this.txtNumTimeBlock.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtNumTimeBlock.IntegerOnly = true;
            this.txtNumTimeBlock.Location = new System.Drawing.Point(18, 123);
            this.txtNumTimeBlock.Margin = new System.Windows.Forms.Padding(18, 4, 3, 3);
            this.txtNumTimeBlock.MaxLength = 1;
            this.txtNumTimeBlock.Name = "txtNumTimeBlock";
            this.txtNumTimeBlock.Size = new System.Drawing.Size(180, 40);
            this.txtNumTimeBlock.TabIndex = 0;
            // 
            // nordenixInputLabel1
            // 
            this.nordenixInputLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.nordenixInputLabel1.Font = new System.Drawing.Font("Segoe UI Semibold", 16F);
            this.nordenixInputLabel1.Location = new System.Drawing.Point(20, 276);
            this.nordenixInputLabel1.Margin = new System.Windows.Forms.Padding(20, 13, 4, 3);
            this.nordenixInputLabel1.Name = "nordenixInputLabel1";
            this.nordenixInputLabel1.Size = new System.Drawing.Size(325, 23);
            this.nordenixInputLabel1.TabIndex = 5;
            this.nordenixInputLabel1.Text = "Method of Elective Subject Allocation";
            this.nordenixInputLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.rdoByOverallRanking);
            this.flowLayoutPanel1.Controls.Add(this.rdoBySubjectQueue);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(20, 305);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(467, 41);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // rdoByOverallRanking
            // 
            this.rdoByOverallRanking.Checked = true;
            this.rdoByOverallRanking.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdoByOverallRanking.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.rdoByOverallRanking.Location = new System.Drawing.Point(3, 8);
            this.rdoByOverallRanking.MinimumSize = new System.Drawing.Size(0, 21);
            this.rdoByOverallRanking.Name = "rdoByOverallRanking";
            this.rdoByOverallRanking.Size = new System.Drawing.Size(156, 21);
            this.rdoByOverallRanking.TabIndex = 0;
            this.rdoByOverallRanking.TabStop = true;
            this.rdoByOverallRanking.Text = "by Overall Ranking";
            this.rdoByOverallRanking.UseVisualStyleBackColor = false;
            // 
            // rdoBySubjectQueue
            // 
            this.rdoBySubjectQueue.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdoBySubjectQueue.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.rdoBySubjectQueue.Location = new System.Drawing.Point(208, 8);
            this.rdoBySubjectQueue.Margin = new System.Windows.Forms.Padding(46, 3, 3, 3);
            this.rdoBySubjectQueue.MinimumSize = new System.Drawing.Size(0, 21);
            this.rdoBySubjectQueue.Name = "rdoBySubjectQueue";
            this.rdoBySubjectQueue.Size = new System.Drawing.Size(198, 21);
            this.rdoBySubjectQueue.TabIndex = 1;
            this.rdoBySubjectQueue.TabStop = true;
            this.rdoBySubjectQueue.Text = "by Elective Subject Queue";
            this.rdoBySubjectQueue.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 16F);
            this.label1.Location = new System.Drawing.Point(18, 27);
            this.label1.Margin = new System.Windows.Forms.Padding(18, 27, 0, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 34);
            this.label1.TabIndex = 7;
            this.label1.Text = "Setup the Data File";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmCreateFileConfigSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(634, 428);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FrmCreateFileConfigSetup";
            this.saveMsg = "Do you want to save the data before closing the FrmCreateFileConfigSetup form?";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create New File";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Controls built in InitializeComponent; btnNext_Click reads the two text boxes and
        /// rdoByOverallRanking.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnCancel;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnNext;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblNumSubject;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblNumTimeBlock;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtNumSubject;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtNumTimeBlock;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputLabel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoByOverallRanking;
        private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoBySubjectQueue;
        private System.Windows.Forms.Label label1;
    }
}
