namespace NORDENIX.UI.Timetable
{
    partial class FrmStudentTimeTable
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nordenixBreadcrumb1 = new NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb();
            this.tabTimeTable = new System.Windows.Forms.TabControl();
            this.tpManageTimeTable = new System.Windows.Forms.TabPage();
            this.manageTimeTablePanel = new NORDENIX.UI.Timetable.ManageTimeTablePanel();
            this.tpPrintTimeTable = new System.Windows.Forms.TabPage();
            this.printTimeTablePanel = new NORDENIX.UI.Timetable.PrintTimeTablePanel();
            this.tpExportTimeBlock = new System.Windows.Forms.TabPage();
            this.exportTimeBlockPanel = new NORDENIX.UI.Timetable.ExportResultsToWebSAMSPanel();
            this.tpExportAllocation = new System.Windows.Forms.TabPage();
            this.exportAllocationPanel = new NORDENIX.UI.Timetable.ExportResultsToWebSAMSPanel();
            this.tabTimeTable.SuspendLayout();
            this.tpManageTimeTable.SuspendLayout();
            this.tpPrintTimeTable.SuspendLayout();
            this.tpExportTimeBlock.SuspendLayout();
            this.tpExportAllocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Timetable";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1300, 42);
            this.nordenixBreadcrumb1.TabIndex = 0;
            // 
            // tabTimeTable
            // 
            this.tabTimeTable.Controls.Add(this.tpManageTimeTable);
            this.tabTimeTable.Controls.Add(this.tpPrintTimeTable);
            this.tabTimeTable.Controls.Add(this.tpExportTimeBlock);
            this.tabTimeTable.Controls.Add(this.tpExportAllocation);
            this.tabTimeTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTimeTable.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabTimeTable.Location = new System.Drawing.Point(0, 42);
            this.tabTimeTable.Name = "tabTimeTable";
            this.tabTimeTable.SelectedIndex = 0;
            this.tabTimeTable.Size = new System.Drawing.Size(1300, 718);
            this.tabTimeTable.TabIndex = 1;
            // 
            // tpManageTimeTable
            // 
            this.tpManageTimeTable.Controls.Add(this.manageTimeTablePanel);
            this.tpManageTimeTable.Name = "tpManageTimeTable";
            this.tpManageTimeTable.Text = "Timetables";
            this.tpManageTimeTable.UseVisualStyleBackColor = true;
            // 
            // manageTimeTablePanel
            // 
            this.manageTimeTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.manageTimeTablePanel.Name = "manageTimeTablePanel";
            this.manageTimeTablePanel.TabIndex = 0;
            // 
            // tpPrintTimeTable
            // 
            this.tpPrintTimeTable.Controls.Add(this.printTimeTablePanel);
            this.tpPrintTimeTable.Name = "tpPrintTimeTable";
            this.tpPrintTimeTable.Text = "Print Timetables";
            this.tpPrintTimeTable.UseVisualStyleBackColor = true;
            // 
            // printTimeTablePanel
            // 
            this.printTimeTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printTimeTablePanel.Name = "printTimeTablePanel";
            this.printTimeTablePanel.TabIndex = 0;
            // 
            // tpExportTimeBlock
            // 
            this.tpExportTimeBlock.Controls.Add(this.exportTimeBlockPanel);
            this.tpExportTimeBlock.Name = "tpExportTimeBlock";
            this.tpExportTimeBlock.Text = "Export Time Blocks to CloudSAMS";
            this.tpExportTimeBlock.UseVisualStyleBackColor = true;
            // 
            // exportTimeBlockPanel
            // 
            this.exportTimeBlockPanel.DataSetType = NORDENIX.UI.Timetable.DataSetType.TimeBlock;
            this.exportTimeBlockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportTimeBlockPanel.Name = "exportTimeBlockPanel";
            this.exportTimeBlockPanel.TabIndex = 0;
            // 
            // tpExportAllocation
            // 
            this.tpExportAllocation.Controls.Add(this.exportAllocationPanel);
            this.tpExportAllocation.Name = "tpExportAllocation";
            this.tpExportAllocation.Text = "Export Allocation Results to CloudSAMS";
            this.tpExportAllocation.UseVisualStyleBackColor = true;
            // 
            // exportAllocationPanel
            // 
            this.exportAllocationPanel.DataSetType = NORDENIX.UI.Timetable.DataSetType.Allocation;
            this.exportAllocationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportAllocationPanel.Name = "exportAllocationPanel";
            this.exportAllocationPanel.TabIndex = 0;
            // 
            // FrmStudentTimeTable
            // 
            this.ClientSize = new System.Drawing.Size(1300, 760);
            this.Controls.Add(this.tabTimeTable);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "FrmStudentTimeTable";
            this.Text = "Timetable";
            this.tabTimeTable.ResumeLayout(false);
            this.tpManageTimeTable.ResumeLayout(false);
            this.tpPrintTimeTable.ResumeLayout(false);
            this.tpExportTimeBlock.ResumeLayout(false);
            this.tpExportAllocation.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.TabControl tabTimeTable;
        private System.Windows.Forms.TabPage tpManageTimeTable;
        private NORDENIX.UI.Timetable.ManageTimeTablePanel manageTimeTablePanel;
        private System.Windows.Forms.TabPage tpPrintTimeTable;
        private NORDENIX.UI.Timetable.PrintTimeTablePanel printTimeTablePanel;
        private System.Windows.Forms.TabPage tpExportTimeBlock;
        private NORDENIX.UI.Timetable.ExportResultsToWebSAMSPanel exportTimeBlockPanel;
        private System.Windows.Forms.TabPage tpExportAllocation;
        private NORDENIX.UI.Timetable.ExportResultsToWebSAMSPanel exportAllocationPanel;
    }
}
