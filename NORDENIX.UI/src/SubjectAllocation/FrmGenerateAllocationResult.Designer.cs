namespace NORDENIX.UI.SubjectAllocation
{
    partial class FrmGenerateAllocationResult
    {
        private System.ComponentModel.IContainer components = null!;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAllocationAlgorithmChoices = new AllocationAlgorithmChoicesPanel();
            this.pnlCompulsoryBlock = new CompulsoryBlockPanel();
            this.pnlDistributionChoices = new DistributionChoicesPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.btnGenAlloResult = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.pgbAllocation = new NORDENIX.UI.Common.Control.ProgressBars.NORDENIXProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlAllocationAlgorithmChoices, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlCompulsoryBlock, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlDistributionChoices, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(16, 3, 16, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(30, 10, 30, 10);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(770, 561);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // pnlAllocationAlgorithmChoices
            // 
            this.pnlAllocationAlgorithmChoices.BackColor = System.Drawing.Color.White;
            this.pnlAllocationAlgorithmChoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAllocationAlgorithmChoices.Location = new System.Drawing.Point(33, 13);
            this.pnlAllocationAlgorithmChoices.Name = "pnlAllocationAlgorithmChoices";
            this.pnlAllocationAlgorithmChoices.Size = new System.Drawing.Size(704, 210);
            this.pnlAllocationAlgorithmChoices.TabIndex = 0;
            // 
            // pnlCompulsoryBlock
            // 
            this.pnlCompulsoryBlock.BackColor = System.Drawing.Color.White;
            this.pnlCompulsoryBlock.BlockBLL = null;
            this.pnlCompulsoryBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCompulsoryBlock.Location = new System.Drawing.Point(33, 340);
            this.pnlCompulsoryBlock.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlCompulsoryBlock.MinimumSize = new System.Drawing.Size(0, 90);
            this.pnlCompulsoryBlock.Name = "pnlCompulsoryBlock";
            this.pnlCompulsoryBlock.Size = new System.Drawing.Size(704, 90);
            this.pnlCompulsoryBlock.TabIndex = 1;
            // 
            // pnlDistributionChoices
            // 
            this.pnlDistributionChoices.BackColor = System.Drawing.Color.White;
            this.pnlDistributionChoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDistributionChoices.Location = new System.Drawing.Point(33, 229);
            this.pnlDistributionChoices.MinimumSize = new System.Drawing.Size(0, 145);
            this.pnlDistributionChoices.Name = "pnlDistributionChoices";
            this.pnlDistributionChoices.Size = new System.Drawing.Size(704, 145);
            this.pnlDistributionChoices.TabIndex = 2;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.pnlButtons, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.pgbAllocation, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(30, 439);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.MinimumSize = new System.Drawing.Size(0, 100);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(710, 110);
            this.tableLayoutPanel2.TabIndex = 9;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnGenAlloResult);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Location = new System.Drawing.Point(0, 50);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(0);
            this.pnlButtons.MinimumSize = new System.Drawing.Size(0, 50);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(710, 60);
            this.pnlButtons.TabIndex = 8;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnCancel.Location = new System.Drawing.Point(632, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 37);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnGenAlloResult
            // 
            this.btnGenAlloResult.FlatAppearance.BorderSize = 0;
            this.btnGenAlloResult.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnGenAlloResult.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnGenAlloResult.Location = new System.Drawing.Point(516, 3);
            this.btnGenAlloResult.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnGenAlloResult.Name = "btnGenAlloResult";
            this.btnGenAlloResult.Size = new System.Drawing.Size(103, 37);
            this.btnGenAlloResult.TabIndex = 1;
            this.btnGenAlloResult.Text = "Generate";
            this.btnGenAlloResult.UseVisualStyleBackColor = true;
            this.btnGenAlloResult.Click += new System.EventHandler(this.btnGenAlloResult_Click);
            // 
            // pgbAllocation
            // 
            this.pgbAllocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgbAllocation.Location = new System.Drawing.Point(0, 0);
            this.pgbAllocation.Margin = new System.Windows.Forms.Padding(0);
            this.pgbAllocation.MinimumSize = new System.Drawing.Size(0, 50);
            this.pgbAllocation.Name = "pgbAllocation";
            this.pgbAllocation.Size = new System.Drawing.Size(710, 50);
            this.pgbAllocation.TabIndex = 9;
            this.pgbAllocation.Visible = false;
            // 
            // FrmGenerateAllocationResult
            // 
            this.ClientSize = new System.Drawing.Size(770, 561);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmGenerateAllocationResult";
            this.saveMsg = "Do you want to save the data before closing the Allocate Subjects to Students form?";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Allocate Subjects to Students";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGenerateAllocationResult_FormClosing);
            this.Load += new System.EventHandler(this.FrmGenerateAllocationResult_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private AllocationAlgorithmChoicesPanel pnlAllocationAlgorithmChoices;
        private CompulsoryBlockPanel pnlCompulsoryBlock;
        private DistributionChoicesPanel pnlDistributionChoices;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnCancel;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnGenAlloResult;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private NORDENIX.UI.Common.Control.ProgressBars.NORDENIXProgressBar pgbAllocation;
    }
}
