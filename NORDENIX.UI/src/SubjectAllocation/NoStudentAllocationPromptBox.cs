/*
 * Modal prompt built in code. Each button only sets DialogResult, so the caller reads Yes, No or
 * Cancel from ShowDialog; Enter picks Yes and Escape picks Cancel.
 */
using NORDENIX.UI.Common.Control.Buttons;

namespace NORDENIX.UI.SubjectAllocation
{
    /// <summary>
    /// Asked before an allocation run when the allocation order is not ready: Yes goes to the
    /// allocation-order page, No runs the allocation anyway, Cancel stops.
    /// </summary>
    public class NoStudentAllocationPromptBox : BaseForm
    {
        private Label lblMessage;
        private FlowLayoutPanel pnlButtons;
        private NORDENIXActionButton btnAllocationOrder;
        private NORDENIXNormalButton btnContinue;
        private NORDENIXNormalButton btnCancel;

        protected override bool IsInEditMode => false;

        public NoStudentAllocationPromptBox()
        {
            InitializeComponent();
            // Shows the same Err0502a text the allocation-order form displays when the order is
            // not ready.
            lblMessage.Text = RESOURCE.getMsg.getError("Err0502a");
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.pnlButtons = new FlowLayoutPanel();
            this.btnAllocationOrder = new NORDENIXActionButton();
            this.btnContinue = new NORDENIXNormalButton();
            this.btnCancel = new NORDENIXNormalButton();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new Padding(20);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnContinue);
            this.pnlButtons.Controls.Add(this.btnAllocationOrder);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(10);
            this.pnlButtons.Size = new Size(520, 60);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 37);
            this.btnCancel.Text = "Cancel";
            // 
            // btnContinue
            // 
            this.btnContinue.DialogResult = DialogResult.No;
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(150, 37);
            this.btnContinue.Text = "Allocate Anyway";
            // 
            // btnAllocationOrder
            // 
            this.btnAllocationOrder.DialogResult = DialogResult.Yes;
            this.btnAllocationOrder.Name = "btnAllocationOrder";
            this.btnAllocationOrder.Size = new Size(220, 37);
            this.btnAllocationOrder.Text = "Set Allocation Order";
            // 
            // NoStudentAllocationPromptBox
            // 
            this.AcceptButton = this.btnAllocationOrder;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(520, 170);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoStudentAllocationPromptBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Allocate Subjects to Students";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
