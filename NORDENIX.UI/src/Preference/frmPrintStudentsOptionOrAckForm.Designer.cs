using NORDENIX.UI.Common.Control.Breadcrumbs;
using NORDENIX.UI.Common.Control;
using NORDENIX.UI.Common.Control.CheckBoxes;
using NORDENIX.UI.Common.Control.ComboBoxes;
using NORDENIX.UI.Common.Control.RadioButtons;
using NORDENIX.UI.Common.Control.TextBoxes;
namespace NORDENIX.UI.Preference
{
    partial class frmPrintStudentsOptionOrAckForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintStudentsOptionOrAckForm));
            this.nordenixBreadcrumb1 = new NORDENIXBreadcrumb();
            this.cmsImportFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importWSAMtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbnSurveyForm = new NORDENIXRadioButton();
            this.rbnSurveyFormWithBlocks = new NORDENIXRadioButton();
            this.rbnAckForm = new NORDENIXRadioButton();
            this.btnExport = new Common.Control.Buttons.NORDENIXActionButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlAckPrintForm = new System.Windows.Forms.TableLayoutPanel();
            this.borderPanel = new System.Windows.Forms.Panel();
            this.rtxtFormHeader = new NORDENIX.UI.Common.Control.NORDENIXRichTextBox();
            this.rtxtFormFooter = new NORDENIX.UI.Common.Control.NORDENIXRichTextBox();
            this.lblStudentNumberTo = new System.Windows.Forms.Label();
            this.lblStudentNumberFrom = new System.Windows.Forms.Label();
            this.lblClass = new System.Windows.Forms.Label();
            this.txtStudentNumberTo = new NORDENIXTextBox();
            this.txtStudentNumberFrom = new NORDENIXTextBox();
            this.cboClass = new NORDENIXComboBox();
            this.chkClass = new NORDENIXCheckBox();
            this.lblFormHeader = new System.Windows.Forms.Label();
            this.lblFormFooter = new System.Windows.Forms.Label();
            this.bgWorkerExportReport = new System.ComponentModel.BackgroundWorker();
            this.cmsImportFile.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlAckPrintForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.DisplayItemIndices = new int[] {
        5,
        8};
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Print Student Option Form / Acknowledgement Receipt";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "Student Options";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1350, 42);
            this.nordenixBreadcrumb1.TabIndex = 17;
            // 
            // cmsImportFile
            // 
            this.cmsImportFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importFileToolStripMenuItem,
            this.importWSAMtoolStripMenuItem});
            this.cmsImportFile.Name = "cmsImportFile";
            this.cmsImportFile.ShowImageMargin = false;
            this.cmsImportFile.Size = new System.Drawing.Size(199, 76);
            // 
            // importFileToolStripMenuItem
            // 
            this.importFileToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importFileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importFileToolStripMenuItem.Name = "importFileToolStripMenuItem";
            this.importFileToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.importFileToolStripMenuItem.Size = new System.Drawing.Size(198, 36);
            this.importFileToolStripMenuItem.Text = "Import from File";
            // 
            // importWSAMtoolStripMenuItem
            // 
            this.importWSAMtoolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importWSAMtoolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importWSAMtoolStripMenuItem.Name = "importWSAMtoolStripMenuItem";
            this.importWSAMtoolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.importWSAMtoolStripMenuItem.Size = new System.Drawing.Size(198, 36);
            this.importWSAMtoolStripMenuItem.Text = "Import from CloudSAMS";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.flowLayoutPanel1.Controls.Add(this.rbnSurveyForm);
            this.flowLayoutPanel1.Controls.Add(this.rbnSurveyFormWithBlocks);
            this.flowLayoutPanel1.Controls.Add(this.rbnAckForm);
            this.flowLayoutPanel1.Controls.Add(this.btnExport);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 42);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(300, 685);
            this.flowLayoutPanel1.TabIndex = 18;
            // 
            // rbnSurveyForm
            // 
            this.rbnSurveyForm.AutoSize = true;
            this.rbnSurveyForm.Checked = true;
            this.rbnSurveyForm.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rbnSurveyForm.Location = new System.Drawing.Point(28, 6);
            this.rbnSurveyForm.Name = "rbnSurveyForm";
            this.rbnSurveyForm.Size = new System.Drawing.Size(104, 23);
            this.rbnSurveyForm.TabIndex = 0;
            this.rbnSurveyForm.TabStop = true;
            this.rbnSurveyForm.Text = "Survey Form";
            this.rbnSurveyForm.UseVisualStyleBackColor = true;
            // 
            // rbnSurveyFormWithBlocks
            // 
            this.rbnSurveyFormWithBlocks.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rbnSurveyFormWithBlocks.Location = new System.Drawing.Point(28, 35);
            this.rbnSurveyFormWithBlocks.Name = "rbnSurveyFormWithBlocks";
            this.rbnSurveyFormWithBlocks.Size = new System.Drawing.Size(235, 24);
            this.rbnSurveyFormWithBlocks.TabIndex = 1;
            this.rbnSurveyFormWithBlocks.Text = "Survey Form with Time Blocks";
            this.rbnSurveyFormWithBlocks.UseVisualStyleBackColor = true;
            // 
            // rbnAckForm
            // 
            this.rbnAckForm.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rbnAckForm.Location = new System.Drawing.Point(28, 65);
            this.rbnAckForm.Name = "rbnAckForm";
            this.rbnAckForm.Size = new System.Drawing.Size(198, 23);
            this.rbnAckForm.TabIndex = 2;
            this.rbnAckForm.Text = "Acknowledgement Receipt";
            this.rbnAckForm.UseVisualStyleBackColor = true;
            this.rbnAckForm.CheckedChanged += new System.EventHandler(this.rbnAckForm_CheckedChanged);
            // 
            // btnExport
            // 
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnExport.Location = new System.Drawing.Point(28, 106);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 37);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.pnlAckPrintForm);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(300, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1050, 685);
            this.panel1.TabIndex = 19;
            // 
            // pnlAckPrintForm
            // 
            this.pnlAckPrintForm.AutoScroll = true;
            this.pnlAckPrintForm.AutoScrollMinSize = new System.Drawing.Size(900, 405);
            this.pnlAckPrintForm.ColumnCount = 8;
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 245F));
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlAckPrintForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.pnlAckPrintForm.Controls.Add(this.borderPanel, 0, 0);
            this.pnlAckPrintForm.Controls.Add(this.rtxtFormHeader, 2, 3);
            this.pnlAckPrintForm.Controls.Add(this.rtxtFormFooter, 2, 5);
            this.pnlAckPrintForm.Controls.Add(this.lblStudentNumberTo, 5, 0);
            this.pnlAckPrintForm.Controls.Add(this.lblStudentNumberFrom, 4, 0);
            this.pnlAckPrintForm.Controls.Add(this.lblClass, 3, 0);
            this.pnlAckPrintForm.Controls.Add(this.txtStudentNumberTo, 5, 1);
            this.pnlAckPrintForm.Controls.Add(this.txtStudentNumberFrom, 4, 1);
            this.pnlAckPrintForm.Controls.Add(this.cboClass, 3, 1);
            this.pnlAckPrintForm.Controls.Add(this.chkClass, 2, 1);
            this.pnlAckPrintForm.Controls.Add(this.lblFormHeader, 2, 2);
            this.pnlAckPrintForm.Controls.Add(this.lblFormFooter, 2, 4);
            this.pnlAckPrintForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAckPrintForm.Location = new System.Drawing.Point(0, 0);
            this.pnlAckPrintForm.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAckPrintForm.Name = "pnlAckPrintForm";
            this.pnlAckPrintForm.RowCount = 7;
            this.pnlAckPrintForm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlAckPrintForm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlAckPrintForm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlAckPrintForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlAckPrintForm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlAckPrintForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlAckPrintForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.pnlAckPrintForm.Size = new System.Drawing.Size(1050, 685);
            this.pnlAckPrintForm.TabIndex = 0;
            this.pnlAckPrintForm.Visible = false;
            // 
            // borderPanel
            // 
            this.borderPanel.BackColor = System.Drawing.Color.FromArgb(194, 194, 194);
            this.borderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderPanel.Location = new System.Drawing.Point(3, 3);
            this.borderPanel.Name = "borderPanel";
            this.pnlAckPrintForm.SetRowSpan(this.borderPanel, 6);
            this.borderPanel.Size = new System.Drawing.Size(1, 673);
            this.borderPanel.TabIndex = 0;
            // 
            // rtxtFormHeader
            // 
            this.pnlAckPrintForm.SetColumnSpan(this.rtxtFormHeader, 5);
            this.rtxtFormHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtFormHeader.Location = new System.Drawing.Point(35, 130);
            this.rtxtFormHeader.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rtxtFormHeader.Name = "rtxtFormHeader";
            this.rtxtFormHeader.RichTextFont = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rtxtFormHeader.Size = new System.Drawing.Size(984, 246);
            this.rtxtFormHeader.TabIndex = 13;
            // 
            // rtxtFormFooter
            // 
            this.pnlAckPrintForm.SetColumnSpan(this.rtxtFormFooter, 5);
            this.rtxtFormFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtFormFooter.Location = new System.Drawing.Point(35, 430);
            this.rtxtFormFooter.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rtxtFormFooter.Name = "rtxtFormFooter";
            this.rtxtFormFooter.RichTextFont = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rtxtFormFooter.Size = new System.Drawing.Size(984, 246);
            this.rtxtFormFooter.TabIndex = 14;
            // 
            // lblStudentNumberTo
            // 
            this.lblStudentNumberTo.AutoSize = true;
            this.lblStudentNumberTo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStudentNumberTo.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblStudentNumberTo.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblStudentNumberTo.Location = new System.Drawing.Point(679, 7);
            this.lblStudentNumberTo.Margin = new System.Windows.Forms.Padding(3, 7, 3, 8);
            this.lblStudentNumberTo.Name = "lblStudentNumberTo";
            this.lblStudentNumberTo.Size = new System.Drawing.Size(109, 21);
            this.lblStudentNumberTo.TabIndex = 10;
            this.lblStudentNumberTo.Text = "Student No. to";
            // 
            // lblStudentNumberFrom
            // 
            this.lblStudentNumberFrom.AutoSize = true;
            this.lblStudentNumberFrom.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStudentNumberFrom.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblStudentNumberFrom.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblStudentNumberFrom.Location = new System.Drawing.Point(479, 7);
            this.lblStudentNumberFrom.Margin = new System.Windows.Forms.Padding(3, 7, 3, 8);
            this.lblStudentNumberFrom.Name = "lblStudentNumberFrom";
            this.lblStudentNumberFrom.Size = new System.Drawing.Size(129, 21);
            this.lblStudentNumberFrom.TabIndex = 9;
            this.lblStudentNumberFrom.Text = "Student No. from";
            // 
            // lblClass
            // 
            this.lblClass.AutoSize = true;
            this.lblClass.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblClass.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblClass.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblClass.Location = new System.Drawing.Point(234, 7);
            this.lblClass.Margin = new System.Windows.Forms.Padding(3, 7, 3, 8);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(46, 21);
            this.lblClass.TabIndex = 8;
            this.lblClass.Text = "Class";
            // 
            // txtStudentNumberTo
            // 
            this.txtStudentNumberTo.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtStudentNumberTo.Location = new System.Drawing.Point(676, 36);
            this.txtStudentNumberTo.Margin = new System.Windows.Forms.Padding(0, 0, 25, 0);
            this.txtStudentNumberTo.Name = "txtStudentNumberTo";
            this.txtStudentNumberTo.Size = new System.Drawing.Size(175, 40);
            this.txtStudentNumberTo.TabIndex = 7;
            // 
            // txtStudentNumberFrom
            // 
            this.txtStudentNumberFrom.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtStudentNumberFrom.Location = new System.Drawing.Point(476, 36);
            this.txtStudentNumberFrom.Margin = new System.Windows.Forms.Padding(0, 0, 25, 10);
            this.txtStudentNumberFrom.Name = "txtStudentNumberFrom";
            this.txtStudentNumberFrom.Size = new System.Drawing.Size(175, 40);
            this.txtStudentNumberFrom.TabIndex = 6;
            // 
            // cboClass
            // 
            this.cboClass.ArrowColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.cboClass.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboClass.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboClass.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboClass.FormattingEnabled = true;
            this.cboClass.ItemHeight = 33;
            this.cboClass.Location = new System.Drawing.Point(231, 36);
            this.cboClass.Margin = new System.Windows.Forms.Padding(0, 0, 70, 10);
            this.cboClass.Name = "cboClass";
            this.cboClass.Size = new System.Drawing.Size(175, 39);
            this.cboClass.TabIndex = 5;
            // 
            // chkClass
            // 
            this.chkClass.AutoSize = true;
            this.chkClass.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkClass.Checked = false;
            this.chkClass.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkClass.FlatAppearance.BorderSize = 0;
            this.chkClass.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.chkClass.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.chkClass.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.chkClass.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.chkClass.Image = ((System.Drawing.Image)(resources.GetObject("chkClass.Image")));
            this.chkClass.Location = new System.Drawing.Point(34, 39);
            this.chkClass.Name = "chkClass";
            this.chkClass.Size = new System.Drawing.Size(194, 29);
            this.chkClass.TabIndex = 4;
            this.chkClass.Text = "  For Single Class only";
            this.chkClass.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkClass.UseVisualStyleBackColor = true;
            this.chkClass.CheckedChanged += new NORDENIXCheckBox.OnUserCheckedChanged(this.chkClass_CheckedChanged);
            // 
            // lblFormHeader
            // 
            this.lblFormHeader.AutoSize = true;
            this.lblFormHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFormHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblFormHeader.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblFormHeader.Location = new System.Drawing.Point(34, 96);
            this.lblFormHeader.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lblFormHeader.Name = "lblFormHeader";
            this.lblFormHeader.Size = new System.Drawing.Size(106, 21);
            this.lblFormHeader.TabIndex = 11;
            this.lblFormHeader.Text = "Header";
            // 
            // lblFormFooter
            // 
            this.lblFormFooter.AutoSize = true;
            this.lblFormFooter.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblFormFooter.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblFormFooter.Location = new System.Drawing.Point(34, 396);
            this.lblFormFooter.Margin = new System.Windows.Forms.Padding(3, 17, 3, 10);
            this.lblFormFooter.Name = "lblFormFooter";
            this.lblFormFooter.Size = new System.Drawing.Size(101, 21);
            this.lblFormFooter.TabIndex = 12;
            this.lblFormFooter.Text = "Footer";
            // 
            // bgWorkerExportReport
            // 
            this.bgWorkerExportReport.WorkerReportsProgress = true;
            this.bgWorkerExportReport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerExportReport_DoWork);
            this.bgWorkerExportReport.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorkerExportReport_ProgressChanged);
            this.bgWorkerExportReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerExportReport_RunWorkerCompleted);
            // 
            // frmPrintStudentsOptionOrAckForm
            // 
            this.ClientSize = new System.Drawing.Size(1350, 727);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.Name = "frmPrintStudentsOptionOrAckForm";
            this.Text = "Print Student Option Form / Acknowledgement Receipt";
            this.cmsImportFile.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnlAckPrintForm.ResumeLayout(false);
            this.pnlAckPrintForm.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ContextMenuStrip cmsImportFile;
        private System.Windows.Forms.ToolStripMenuItem importFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importWSAMtoolStripMenuItem;
        private NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private NORDENIXRadioButton nordenixRadioButton1;
        private NORDENIXRadioButton nordenixRadioButton2;
        private NORDENIXRadioButton rbnSurveyForm;
        private NORDENIXRadioButton rbnAckForm;
        private Common.Control.Buttons.NORDENIXActionButton nordenixActionButton1;
        private NORDENIXRadioButton rbnSurveyFormWithBlocks;
        private Common.Control.Buttons.NORDENIXActionButton btnExport;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel pnlAckPrintForm;
        private System.Windows.Forms.Panel borderPanel;
        private System.Windows.Forms.Label lblFormFooter;
        private Common.Control.NORDENIXRichTextBox rtxtFormHeader;
        private Common.Control.NORDENIXRichTextBox rtxtFormFooter;
        private System.Windows.Forms.Label lblStudentNumberTo;
        private System.Windows.Forms.Label lblStudentNumberFrom;
        private System.Windows.Forms.Label lblClass;
        private NORDENIXTextBox txtStudentNumberTo;
        private NORDENIXTextBox txtStudentNumberFrom;
        private NORDENIXComboBox cboClass;
        private NORDENIXCheckBox chkClass;
        private System.Windows.Forms.Label lblFormHeader;
        private System.ComponentModel.BackgroundWorker bgWorkerExportReport;
    }
}
