/*
 * Lets the user view and change three stored settings: the number of time blocks, the number of
 * elective subjects a student takes, and the allocation method. RefreshFormData reads the settings
 * into the controls and keeps the loaded setting objects in the three _original fields. CloseSave
 * validates the input, compares it against those fields, and writes back only the settings that
 * differ, then reloads the form. RefreshFormData must therefore have run with a database path set
 * before CloseSave can compare anything. The input handlers mark the form dirty, and Reset reloads
 * the stored values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.BLL.Timeblock;
using NORDENIX.BLL.Preparation;
using NORDENIX.MODEL.Main;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class FrmSystemSettings : BaseForm
    {
        private ApplicationSettingBLL _applicationSettingBLL = new ApplicationSettingBLL();
        /// <summary>
        /// Holds the loaded setting object. CloseSave writes the new value into this object and
        /// passes the same object to Update.
        /// </summary>
        private ApplicationSetting _originalNumTimeBlock;
        private ApplicationSetting _originalNumSubject;
        private ApplicationSetting _originalAllocationMethod;

        OfferOptionBLL _offerOptionBLL = new OfferOptionBLL();

        /// <summary>
        /// Always reports false, whatever the user has typed.
        /// </summary>
        protected override bool IsInEditMode
        {
            get
            {
                return false;
            }
        }

        public FrmSystemSettings()
        {
            InitializeComponent();

            // Hands CloseSave to the base form as its save action, so the base form's save path
            // uses the same validation and update steps as the Save button.
            this.saveAction = CloseSave;
        }

        private void AllocateSubjects_Load(object sender, EventArgs e)
        {
            try
            {
                RefreshFormData();
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        private void RefreshFormData()
        {
            // When no main database path is set, nothing is loaded, the _original fields stay
            // unset and both text boxes are disabled.
            if ((NORDENIX.BLL.BaseBLL.CurrentMainDataBasePath != null) && (NORDENIX.BLL.BaseBLL.CurrentMainDataBasePath.Length > 0)){
                _originalNumTimeBlock = _applicationSettingBLL.NumTimeBlock;
                // Parsing and re-formatting normalises the stored text, so "03" is shown as "3".
                // Text that is not a number throws, and the Load handler reports the error.
                txtNumTimeBlock.Text =  (int.Parse(_originalNumTimeBlock.Value)).ToString();
               
                _originalNumSubject = _applicationSettingBLL.NumSubjectStudentTaken;
                txtNumSubject.Text = (int.Parse(_originalNumSubject.Value)).ToString();

                _originalAllocationMethod = _applicationSettingBLL.AllocationMethod;
                if (int.Parse(_originalAllocationMethod.Value) == (int)ApplicationSettingBLL.AllocationMethodType.ByOverallRanking)
                {
                    rdoByOverallRanking.Checked = true;
                    rdoBySubjectQueue.Checked = false;
                }
                else
                {
                    rdoByOverallRanking.Checked = false;
                    rdoBySubjectQueue.Checked = true;
                }
                
            }
            else
            {
                txtNumTimeBlock.Enabled = false ;
                txtNumSubject.Enabled = false ;
            }

            this.txtNumTimeBlock.SetAsError = false;
            this.txtNumSubject.SetAsError = false;

            // Cleared last so that the values just placed in the controls count as unchanged.
            this.DataChanged = false;
        }

        private bool CloseSave()
        {
            bool isSaveValid = true;
            try
            {   
                if ((NORDENIX.BLL.BaseBLL.CurrentMainDataBasePath != null) && (NORDENIX.BLL.BaseBLL.CurrentMainDataBasePath.Length > 0))
                {
                    this.txtNumTimeBlock.SetAsError = false;
                    this.txtNumSubject.SetAsError = false;
                    // Clears any red border left on the allocation method from an earlier failed
                    // save.
                    borderAllocationMethod.BorderColor = tableLayoutPanel1.BackColor;

                    Dictionary<string, string> commonLabelName = new Dictionary<string, string>();
                    commonLabelName[txtNumTimeBlock.Name] = "No. of Time Blocks";
                    commonLabelName[txtNumSubject.Name] = "No. of Elective Subjects to be taken by Students in general";

                    //Common Input Validation
                    foreach (NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txt in new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox[] {this.txtNumSubject, this.txtNumTimeBlock })
                    {
                        String strInput = txt.Text;

                        // Empty input gives Err0002, "0" gives Err0005 with a minimum of 1, and
                        // any other first character outside 1 to 9 gives Err0001.
                        if (strInput == "")
                        {
                            txt.SetAsError = true;
                            throw new NORDENIXExclamationException("Err0002", new Object[] { commonLabelName[txt.Name] });

                        }
                        else if (strInput == "0")
                        {
                            txt.SetAsError = true;
                            throw new NORDENIXExclamationException("Err0005", new Object[] { "\"" + commonLabelName[txt.Name] + "\"", "1" });
                        }
                        else if (strInput[0] < '1' || strInput[0] > '9')
                        {
                            txt.SetAsError = true;
                            throw new NORDENIXExclamationException("Err0001", new Object[] { commonLabelName[txt.Name] });
                        }
                    }

                    //# Get Input Data from UI

                    int uINumTimeBlock = int.Parse(txtNumTimeBlock.Text);
                    int uINumSubject = int.Parse(txtNumSubject.Text);
                    ApplicationSettingBLL.AllocationMethodType uIAllocationMethod
                        = (rdoByOverallRanking.Checked) ? ApplicationSettingBLL.AllocationMethodType.ByOverallRanking :
                            ApplicationSettingBLL.AllocationMethodType.BySubjectQueue;

                    //# Validating Input Data from UI  (First Checking with Input Data then Checking with Data in Database )
                    if (uINumTimeBlock < uINumSubject)
                    {   
                        txtNumTimeBlock.Focus();

                        this.txtNumTimeBlock.SetAsError = true;
                        this.txtNumSubject.SetAsError = true;

                        throw new NORDENIXExclamationException("Err0005", new Object[] { "\"" + commonLabelName[txtNumTimeBlock.Name] + "\"", "\"" + commonLabelName[txtNumSubject.Name] + "\"" });
                    }

                    if (rdoBySubjectQueue.Checked)
                    {
                        // Queue-based allocation is refused while combined options are offered.
                        // The method group's border turns red.
                        if (_offerOptionBLL.IsOfferingCombinedOptions())
                        {
                            rdoBySubjectQueue.Focus();
                            borderAllocationMethod.BorderColor = System.Drawing.Color.Red;
                            throw new NORDENIXExclamationException("Err0036");
                        }
                    }

                    #region "###################################################################################"
                    if (uINumTimeBlock != int.Parse(_originalNumTimeBlock.Value))
                    {
                        int legacyTimeBlock = int.Parse(_originalNumTimeBlock.Value);

                        BlockBLL blockBLL = new BlockBLL();

                        // Shrinking rebuilds the blocks from scratch. Going from 6 to 4 deletes
                        // every block and inserts Block 1 to Block 4. It then resets subject group
                        // block codes and deletes allocation results, constraint blocks and time
                        // block results.
                        if (uINumTimeBlock < legacyTimeBlock)
                        {
                            GenerateTimeBlockBLL generateTimeBlockBLL = new GenerateTimeBlockBLL();

                            // The user is asked to confirm only when time block results exist.
                            // Declining returns false before any setting is written.
                            if (generateTimeBlockBLL.QueryTimeBlockResults().Count > 0)
                            {
                                if (!ShowConfirmationBox("Sys0407"))
                                    return false;
                            }
                            blockBLL.DeleteAllBlocks();
                            for (int i = 1; i <= uINumTimeBlock; i++)
                            {
                                blockBLL.InsertBlock(new Block("Block " + i.ToString(), "Block " + i.ToString(), 0));
                            }
                            SubjectGroupBLL subjectGroupBLL = new SubjectGroupBLL();
                            subjectGroupBLL.UpdateAllSubjectGroupResetBlockCode();

                            StudentAllocationResultBLL studentAllocationResultBLL = new StudentAllocationResultBLL();
                            SubjectGroupConstraintBLL subjectGroupConstraintBLL = new SubjectGroupConstraintBLL();
                            studentAllocationResultBLL.DeleteAll(true, false);
                            subjectGroupConstraintBLL.DeleteAllBlocks();
                     
                            generateTimeBlockBLL.DeleteAllTimeBlockResult();
                        }
                        else
                        {
                            // Growing only appends the missing blocks. Going from 4 to 6 inserts
                            // Block 5 and Block 6 and keeps the existing ones.
                            for (int i = legacyTimeBlock + 1; i <= uINumTimeBlock; i++)
                            {
                                blockBLL.InsertBlock(new Block("Block " + i.ToString(), "Block " + i.ToString(), 0));
                            }
                        }

                        _originalNumTimeBlock.Value = uINumTimeBlock.ToString();
                        _applicationSettingBLL.Update(_originalNumTimeBlock);
                    }
                    #endregion

                    // Each setting is updated only when it differs from the loaded value, so an
                    // unchanged setting is not rewritten.
                    if (uINumSubject != int.Parse(_originalNumSubject.Value))
                    {
                        _originalNumSubject.Value = uINumSubject.ToString();
                        _applicationSettingBLL.Update(_originalNumSubject);
                    }

                    // The stored text is parsed and cast to the enum so it can be compared with
                    // the radio button choice.
                    if (uIAllocationMethod != (ApplicationSettingBLL.AllocationMethodType)int.Parse(_originalAllocationMethod.Value))
                    {
                        _originalAllocationMethod.Value = ((int)uIAllocationMethod).ToString();
                        _applicationSettingBLL.Update(_originalAllocationMethod);
                    }
                    this.txtNumTimeBlock.Focus();
                }
                // The success message, the last-modified stamp and the reload run whether or not a
                // database path is set.
                ShowMessageBox("Sys0001");
                SetLastModifiedBy();

                // Reloading picks up the saved values and clears the error marks and DataChanged.
                RefreshFormData();

                isSaveValid = true;

            }
            catch (Exception ex)
            {
                // Any exception from the validation or the updates ends here. Updates already made
                // before the exception stay in place, and false is returned.
                this.ShowMessageBox(ex);
                isSaveValid = false;
            }
            return isSaveValid;
        }

        private void btnSaveMajorSetting_Click(object sender, EventArgs e)
        {
            // The return value is ignored here, since CloseSave has already shown any error.
            this.CloseSave();
        }

        private void txtNumTimeBlock_InputTextChanged(object sender, EventArgs e)
        {
            this.DataChanged = true;
        }

        private void txtNumSubject_InputTextChanged(object sender, EventArgs e)
        {
            this.DataChanged = true;
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            this.DataChanged = true;
        }

        private void nordenixNormalButton1_Click(object sender, EventArgs e)
        {
            // Discards the user's edits by reloading the stored settings.
            RefreshFormData();
        }
    }
}
