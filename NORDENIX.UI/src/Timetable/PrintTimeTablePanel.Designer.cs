namespace NORDENIX.UI.Timetable
{
    partial class PrintTimeTablePanel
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
		   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NORDENIX.UI.Timetable.PrintTimeTablePanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPrintPreview = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.nordenixTableBorder2 = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.nordenixInputNullableFieldLabel1 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.nordenixInputNullableFieldLabel2 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.nordenixInputNullableFieldLabel3 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.nordenixInputNullableFieldLabel4 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.nordenixInputNullableFieldLabel5 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.nordenixInputNullableFieldLabel6 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.nordenixInputNullableFieldLabel7 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.txtFromClass = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.txtToClass = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.txtFromStudent = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.txtToStudent = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoSortByStudentName = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.rdoSortByStudentNumber = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.sbSelectTimeTable = new NORDENIX.UI.Timeblock.TimeTableSelectionBox();
            this.label3 = new System.Windows.Forms.Label();
            this.borderReportViewer = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.nordenixTableBorder1 = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.reportViewer = new NORDENIX.UI.Common.Control.NORDENIXReportViewer();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.nordenixTableBorder2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.nordenixTableBorder1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.sbSelectTimeTable, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.borderReportViewer, 5, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1269, 631);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label2, 3);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.label2.Location = new System.Drawing.Point(15, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(334, 25);
            this.label2.TabIndex = 3;
            this.label2.Text = "Filter and Sorting";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 3);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel2.Controls.Add(this.btnPrintPreview, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.nordenixTableBorder2, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(15, 108);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(334, 515);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPrintPreview.Enabled = false;
            this.btnPrintPreview.FlatAppearance.BorderSize = 0;
            this.btnPrintPreview.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(134)))), ((int)(((byte)(171)))));
            this.btnPrintPreview.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(134)))), ((int)(((byte)(171)))));
            this.btnPrintPreview.Location = new System.Drawing.Point(3, 468);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new System.Drawing.Size(144, 44);
            this.btnPrintPreview.TabIndex = 0;
            this.btnPrintPreview.Text = "Print Preview";
            this.btnPrintPreview.UseVisualStyleBackColor = true;
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // nordenixTableBorder2
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.nordenixTableBorder2, 2);
            this.nordenixTableBorder2.Controls.Add(this.tableLayoutPanel3);
            this.nordenixTableBorder2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixTableBorder2.Location = new System.Drawing.Point(0, 0);
            this.nordenixTableBorder2.Name = "nordenixTableBorder2";
            this.nordenixTableBorder2.Size = new System.Drawing.Size(334, 445);
            this.nordenixTableBorder2.TabIndex = 1;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel3.Controls.Add(this.nordenixInputNullableFieldLabel1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.nordenixInputNullableFieldLabel2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.nordenixInputNullableFieldLabel3, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.nordenixInputNullableFieldLabel4, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.nordenixInputNullableFieldLabel5, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.nordenixInputNullableFieldLabel6, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.nordenixInputNullableFieldLabel7, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.txtFromClass, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.txtToClass, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.txtFromStudent, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.txtToStudent, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 7);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 9;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(332, 443);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // nordenixInputNullableFieldLabel1
            // 
            this.nordenixInputNullableFieldLabel1.AutoSize = true;
            this.nordenixInputNullableFieldLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixInputNullableFieldLabel1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nordenixInputNullableFieldLabel1.Location = new System.Drawing.Point(3, 30);
            this.nordenixInputNullableFieldLabel1.Name = "nordenixInputNullableFieldLabel1";
            this.nordenixInputNullableFieldLabel1.Size = new System.Drawing.Size(60, 45);
            this.nordenixInputNullableFieldLabel1.TabIndex = 0;
            this.nordenixInputNullableFieldLabel1.Text = "From";
            this.nordenixInputNullableFieldLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nordenixInputNullableFieldLabel2
            // 
            this.nordenixInputNullableFieldLabel2.AutoSize = true;
            this.nordenixInputNullableFieldLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixInputNullableFieldLabel2.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nordenixInputNullableFieldLabel2.Location = new System.Drawing.Point(3, 75);
            this.nordenixInputNullableFieldLabel2.Name = "nordenixInputNullableFieldLabel2";
            this.nordenixInputNullableFieldLabel2.Size = new System.Drawing.Size(60, 45);
            this.nordenixInputNullableFieldLabel2.TabIndex = 1;
            this.nordenixInputNullableFieldLabel2.Text = "to";
            this.nordenixInputNullableFieldLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nordenixInputNullableFieldLabel3
            // 
            this.nordenixInputNullableFieldLabel3.AutoSize = true;
            this.nordenixInputNullableFieldLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixInputNullableFieldLabel3.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nordenixInputNullableFieldLabel3.Location = new System.Drawing.Point(3, 150);
            this.nordenixInputNullableFieldLabel3.Name = "nordenixInputNullableFieldLabel3";
            this.nordenixInputNullableFieldLabel3.Size = new System.Drawing.Size(60, 45);
            this.nordenixInputNullableFieldLabel3.TabIndex = 2;
            this.nordenixInputNullableFieldLabel3.Text = "From";
            this.nordenixInputNullableFieldLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nordenixInputNullableFieldLabel4
            // 
            this.nordenixInputNullableFieldLabel4.AutoSize = true;
            this.nordenixInputNullableFieldLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixInputNullableFieldLabel4.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nordenixInputNullableFieldLabel4.Location = new System.Drawing.Point(3, 195);
            this.nordenixInputNullableFieldLabel4.Name = "nordenixInputNullableFieldLabel4";
            this.nordenixInputNullableFieldLabel4.Size = new System.Drawing.Size(60, 45);
            this.nordenixInputNullableFieldLabel4.TabIndex = 3;
            this.nordenixInputNullableFieldLabel4.Text = "to";
            this.nordenixInputNullableFieldLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nordenixInputNullableFieldLabel5
            // 
            this.nordenixInputNullableFieldLabel5.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.nordenixInputNullableFieldLabel5, 2);
            this.nordenixInputNullableFieldLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixInputNullableFieldLabel5.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nordenixInputNullableFieldLabel5.Location = new System.Drawing.Point(3, 0);
            this.nordenixInputNullableFieldLabel5.Name = "nordenixInputNullableFieldLabel5";
            this.nordenixInputNullableFieldLabel5.Size = new System.Drawing.Size(326, 30);
            this.nordenixInputNullableFieldLabel5.TabIndex = 4;
            this.nordenixInputNullableFieldLabel5.Text = "Student Class";
            this.nordenixInputNullableFieldLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nordenixInputNullableFieldLabel6
            // 
            this.nordenixInputNullableFieldLabel6.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.nordenixInputNullableFieldLabel6, 2);
            this.nordenixInputNullableFieldLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixInputNullableFieldLabel6.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nordenixInputNullableFieldLabel6.Location = new System.Drawing.Point(3, 120);
            this.nordenixInputNullableFieldLabel6.Name = "nordenixInputNullableFieldLabel6";
            this.nordenixInputNullableFieldLabel6.Size = new System.Drawing.Size(326, 30);
            this.nordenixInputNullableFieldLabel6.TabIndex = 5;
            this.nordenixInputNullableFieldLabel6.Text = "Student No.";
            this.nordenixInputNullableFieldLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nordenixInputNullableFieldLabel7
            // 
            this.nordenixInputNullableFieldLabel7.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.nordenixInputNullableFieldLabel7, 2);
            this.nordenixInputNullableFieldLabel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixInputNullableFieldLabel7.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nordenixInputNullableFieldLabel7.Location = new System.Drawing.Point(3, 240);
            this.nordenixInputNullableFieldLabel7.Name = "nordenixInputNullableFieldLabel7";
            this.nordenixInputNullableFieldLabel7.Size = new System.Drawing.Size(326, 40);
            this.nordenixInputNullableFieldLabel7.TabIndex = 6;
            this.nordenixInputNullableFieldLabel7.Text = "Sort Order";
            this.nordenixInputNullableFieldLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFromClass
            // 
            this.txtFromClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFromClass.Location = new System.Drawing.Point(70, 34);
            this.txtFromClass.Margin = new System.Windows.Forms.Padding(4, 4, 6, 4);
            this.txtFromClass.Name = "txtFromClass";
            this.txtFromClass.Size = new System.Drawing.Size(256, 40);
            this.txtFromClass.TabIndex = 7;
            // 
            // txtToClass
            // 
            this.txtToClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtToClass.Location = new System.Drawing.Point(70, 79);
            this.txtToClass.Margin = new System.Windows.Forms.Padding(4, 4, 6, 4);
            this.txtToClass.Name = "txtToClass";
            this.txtToClass.Size = new System.Drawing.Size(256, 40);
            this.txtToClass.TabIndex = 8;
            // 
            // txtFromStudent
            // 
            this.txtFromStudent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFromStudent.Location = new System.Drawing.Point(70, 154);
            this.txtFromStudent.Margin = new System.Windows.Forms.Padding(4, 4, 6, 4);
            this.txtFromStudent.Name = "txtFromStudent";
            this.txtFromStudent.Size = new System.Drawing.Size(256, 40);
            this.txtFromStudent.TabIndex = 9;
            // 
            // txtToStudent
            // 
            this.txtToStudent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtToStudent.Location = new System.Drawing.Point(70, 199);
            this.txtToStudent.Margin = new System.Windows.Forms.Padding(4, 4, 6, 4);
            this.txtToStudent.Name = "txtToStudent";
            this.txtToStudent.Size = new System.Drawing.Size(256, 40);
            this.txtToStudent.TabIndex = 10;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel3.SetColumnSpan(this.tableLayoutPanel4, 2);
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.rdoSortByStudentName, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.rdoSortByStudentNumber, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 283);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(326, 34);
            this.tableLayoutPanel4.TabIndex = 11;
            // 
            // rdoSortByStudentName
            // 
            this.rdoSortByStudentName.AutoSize = true;
            this.rdoSortByStudentName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoSortByStudentName.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoSortByStudentName.Location = new System.Drawing.Point(3, 3);
            this.rdoSortByStudentName.Name = "rdoSortByStudentName";
            this.rdoSortByStudentName.Size = new System.Drawing.Size(157, 28);
            this.rdoSortByStudentName.TabIndex = 0;
            this.rdoSortByStudentName.TabStop = true;
            this.rdoSortByStudentName.Text = "Student Name";
            this.rdoSortByStudentName.UseVisualStyleBackColor = true;
            // 
            // rdoSortByStudentNumber
            // 
            this.rdoSortByStudentNumber.AutoSize = true;
            this.rdoSortByStudentNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoSortByStudentNumber.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoSortByStudentNumber.Location = new System.Drawing.Point(166, 3);
            this.rdoSortByStudentNumber.Name = "rdoSortByStudentNumber";
            this.rdoSortByStudentNumber.Size = new System.Drawing.Size(157, 28);
            this.rdoSortByStudentNumber.TabIndex = 1;
            this.rdoSortByStudentNumber.TabStop = true;
            this.rdoSortByStudentNumber.Text = "Student No.";
            this.rdoSortByStudentNumber.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.label1.Location = new System.Drawing.Point(15, 20);
            this.label1.Name = "label1";
            this.tableLayoutPanel1.SetRowSpan(this.label1, 2);
            this.label1.Size = new System.Drawing.Size(94, 45);
            this.label1.TabIndex = 1;
            this.label1.Text = "Timetable";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sbSelectTimeTable
            // 
            this.sbSelectTimeTable.BackColor = System.Drawing.Color.White;
            this.sbSelectTimeTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sbSelectTimeTable.Location = new System.Drawing.Point(115, 23);
            this.sbSelectTimeTable.MasterTimeTable = ((System.Collections.Generic.Dictionary<string, System.Data.DataTable>)(resources.GetObject("sbSelectTimeTable.MasterTimeTable")));
            this.sbSelectTimeTable.MaximumSize = new System.Drawing.Size(194, 39);
            this.sbSelectTimeTable.Name = "sbSelectTimeTable";
            this.tableLayoutPanel1.SetRowSpan(this.sbSelectTimeTable, 2);
            this.sbSelectTimeTable.Size = new System.Drawing.Size(194, 39);
            this.sbSelectTimeTable.TabIndex = 2;
            this.sbSelectTimeTable.TimetableDetailBLL = null;
            this.sbSelectTimeTable.TimetableHeaderBLL = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.label3.Location = new System.Drawing.Point(365, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(889, 25);
            this.label3.TabIndex = 4;
            this.label3.Text = "Preview";
            // 
            // borderReportViewer
            // 
            this.borderReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderReportViewer.Location = new System.Drawing.Point(362, 45);
            this.borderReportViewer.Name = "borderReportViewer";
            this.tableLayoutPanel1.SetRowSpan(this.borderReportViewer, 5);
            this.borderReportViewer.Size = new System.Drawing.Size(895, 578);
            this.borderReportViewer.TabIndex = 6;
            // 
            // nordenixTableBorder1
            // 
            this.nordenixTableBorder1.Controls.Add(this.tableLayoutPanel1);
            this.nordenixTableBorder1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nordenixTableBorder1.Location = new System.Drawing.Point(0, 0);
            this.nordenixTableBorder1.Name = "nordenixTableBorder1";
            this.nordenixTableBorder1.Size = new System.Drawing.Size(1271, 633);
            this.nordenixTableBorder1.TabIndex = 1;
            // 
            // reportViewer
            // 
            this.reportViewer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Name = "ReportViewer";
            this.reportViewer.ServerReport.BearerToken = null;
            this.reportViewer.Size = new System.Drawing.Size(396, 246);
            this.reportViewer.TabIndex = 0;
            this.reportViewer.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer_RenderingComplete);
            // 
            // PrintTimeTablePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.nordenixTableBorder1);
            this.Name = "PrintTimeTablePanel";
            this.Size = new System.Drawing.Size(1271, 633);
            this.Load += new System.EventHandler(this.PrintTimeTablePanel_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.nordenixTableBorder2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.nordenixTableBorder1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label1;
		private NORDENIX.UI.Timeblock.TimeTableSelectionBox sbSelectTimeTable;
		private NORDENIX.UI.Common.Control.NORDENIXTableBorder nordenixTableBorder1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnPrintPreview;
		private NORDENIX.UI.Common.Control.NORDENIXTableBorder nordenixTableBorder2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderReportViewer;
      private NORDENIX.UI.Common.Control.NORDENIXReportViewer reportViewer;
		private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputNullableFieldLabel1;
		private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputNullableFieldLabel2;
		private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputNullableFieldLabel3;
		private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputNullableFieldLabel4;
		private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputNullableFieldLabel5;
		private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputNullableFieldLabel6;
		private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputNullableFieldLabel7;
		private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtFromClass;
		private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtToClass;
		private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtFromStudent;
		private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtToStudent;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoSortByStudentName;
		private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoSortByStudentNumber;
    }
}
