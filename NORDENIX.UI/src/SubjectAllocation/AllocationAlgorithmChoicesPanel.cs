/*
 * Maps the checked radio button to an AllocationAlgorithmOption; the constructor builds the
 * designer layout, then swaps each option label's text for a system message looked up by key.
 */
using NORDENIX.RESOURCE;
using System.Windows.Forms;
using NORDENIX.MODEL.SubjectAllocation;
namespace NORDENIX.UI.SubjectAllocation {
    public partial class AllocationAlgorithmChoicesPanel : UserControl {
        #region Interface

        /// <summary>
        /// Overwritten on every read of the property, so it only holds the last value returned.
        /// </summary>
        private AllocationAlgorithmOption _allocationAlgorithmOption;
        public AllocationAlgorithmOption AllocationAlgorithmOption {
            get {
                // Buttons are tested in the order 1, 2, 4; the designer checks option 2 initially,
                // so an untouched panel reports TwoPass.
                if(rdoAlgorithmOption1.Checked) {
                    _allocationAlgorithmOption = AllocationAlgorithmOption.OnePass;
                }
                else if(rdoAlgorithmOption2.Checked) {
                    _allocationAlgorithmOption = AllocationAlgorithmOption.TwoPass;
                }
                else if(rdoAlgorithmOption4.Checked) {
                    _allocationAlgorithmOption = AllocationAlgorithmOption.ThreePass;
                }
                else {
                    // Option 3 and the case where no button is checked both end here, so
                    // AllocationOrder (all choices in one pass) is the fallback.
                    _allocationAlgorithmOption = AllocationAlgorithmOption.AllocationOrder;
                }
                return _allocationAlgorithmOption;
            }
        }
        public AllocationAlgorithmChoicesPanel() {
            // Must run first, because the label fields stay null until it creates them.
            InitializeComponent();
            this.lblAlgorithmOption2.Text = getMsg.getSysMsg("AllocationAlgorithmOptionTwoPass");
            this.lblAlgorithmOption1.Text = getMsg.getSysMsg("AllocationAlgorithmOptionOnePass");
            this.lblAlgorithmOption3.Text = getMsg.getSysMsg("AllocationAlgorithmOptionAllocationOrder");
            this.lblAlgorithmOption4.Text = getMsg.getSysMsg("AllocationAlgorithmOptionThreePass");
        }
        #endregion
    }
}
