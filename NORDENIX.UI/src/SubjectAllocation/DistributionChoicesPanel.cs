using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.BLL.Main;
using System.Windows.Forms;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class DistributionChoicesPanel : UserControl
    {
        AllocationDistributionOption _allocationDistributionOption;
        SubjectGroupBLL _subjectGroupBLL;
        bool invalidOptions;

        public AllocationDistributionOption AllocationDistributionOption
        {
            // None (no valid choice) takes precedence over the radio buttons. Otherwise anything but
            // Evenly counts as by-result.
            get
            {
                if (invalidOptions)
                {
                    _allocationDistributionOption = AllocationDistributionOption.None;
                }
                else if (rdoStreamingEvenly.Checked)
                {
                    _allocationDistributionOption = AllocationDistributionOption.Evenly;
                }
                else
                {
                    _allocationDistributionOption = AllocationDistributionOption.ByResult;
                }
                return _allocationDistributionOption;
            }
        }

        public DistributionChoicesPanel()
        {
            InitializeComponent();

            this.lblStreamingEvenly.Text = RESOURCE.getMsg.getSysMsg("AllocationDistributionOptionEvenly");
            this.lblStreamingByResult.Text = RESOURCE.getMsg.getSysMsg("AllocationDistributionOptionByResult");

            _subjectGroupBLL = new SubjectGroupBLL();

            invalidOptions = false;

            // The check runs once, at construction. With no multi-group subject, both choices stay
            // unticked and disabled, and the property always reports None.
            if (!_subjectGroupBLL.ExistSubjectsWithMultiGroup())
            {
                this.rdoStreamingEvenly.Checked = false;
                this.rdoStreamingEvenly.Enabled = false;
                this.rdoStreamingByResult.Checked = false;
                this.rdoStreamingByResult.Enabled = false;
                invalidOptions = true;
            }
        }
    }
}
