namespace NORDENIX.UI.Report
{
    partial class FrmReportListing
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReportListing));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.nordenixBreadcrumb1 = new NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.borderDgvReportListing = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.dgvReportListing = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.dvgcIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvcReportName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.borderReportViewer = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.borderReportFilter = new NORDENIX.UI.Common.Control.NORDENIXPanel();
            this.pnlReportFilter = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFromClass = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtToClass = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFromNumber = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtToNumber = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.btnOkay = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.reportViewer = new NORDENIX.UI.Common.Control.NORDENIXReportViewer();
            this.tableLayoutPanel1.SuspendLayout();
            this.borderDgvReportListing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReportListing)).BeginInit();
            this.panel1.SuspendLayout();
            this.borderReportFilter.SuspendLayout();
            this.pnlReportFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.DisplayItemIndices = new int[] {
        8,
        10};
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Reports";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1634, 42);
            this.nordenixBreadcrumb1.TabIndex = 17;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoScrollMinSize = new System.Drawing.Size(0, 685);
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.Controls.Add(this.borderDgvReportListing, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 42);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1634, 685);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // borderDgvReportListing
            // 
            this.borderDgvReportListing.BackColor = System.Drawing.Color.White;
            this.borderDgvReportListing.Controls.Add(this.dgvReportListing);
            this.borderDgvReportListing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvReportListing.Location = new System.Drawing.Point(15, 0);
            this.borderDgvReportListing.Name = "borderDgvReportListing";
            this.borderDgvReportListing.Size = new System.Drawing.Size(397, 685);
            this.borderDgvReportListing.TabIndex = 0;
            // 
            // dgvReportListing
            // 
            this.dgvReportListing.AllowUserToAddRows = false;
            this.dgvReportListing.AllowUserToDeleteRows = false;
            this.dgvReportListing.AllowUserToResizeColumns = false;
            this.dgvReportListing.AllowUserToResizeRows = false;
            this.dgvReportListing.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvReportListing.BackgroundColor = System.Drawing.Color.White;
            this.dgvReportListing.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvReportListing.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvReportListing.ColumnHeadersHeight = 37;
            this.dgvReportListing.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReportListing.ColumnHeadersVisible = false;
            this.dgvReportListing.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dvgcIcon,
            this.dgvcReportName});
            this.dgvReportListing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvReportListing.Location = new System.Drawing.Point(1, 1);
            this.dgvReportListing.MultiSelect = false;
            this.dgvReportListing.Name = "dgvReportListing";
            this.dgvReportListing.ReadOnly = true;
            this.dgvReportListing.RowHeadersVisible = false;
            this.dgvReportListing.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvReportListing.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReportListing.ShowEditingIcon = false;
            this.dgvReportListing.Size = new System.Drawing.Size(395, 683);
            this.dgvReportListing.TabIndex = 0;
            this.dgvReportListing.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvReportListing_CellClick);
            // 
            // dvgcIcon
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle1.NullValue = resources.GetObject("dataGridViewCellStyle1.NullValue");
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 10, 5, 0);
            this.dvgcIcon.DefaultCellStyle = dataGridViewCellStyle1;
            this.dvgcIcon.FillWeight = 7F;
            this.dvgcIcon.HeaderText = "dvgcIcon";
            this.dvgcIcon.Image = global::NORDENIX.UI.Properties.Resources.icon_report;
            this.dvgcIcon.MinimumWidth = 16;
            this.dvgcIcon.Name = "dvgcIcon";
            this.dvgcIcon.ReadOnly = true;
            this.dvgcIcon.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dgvcReportName
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvcReportName.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvcReportName.FillWeight = 93F;
            this.dgvcReportName.HeaderText = "dgvcReportName";
            this.dgvcReportName.Name = "dgvcReportName";
            this.dgvcReportName.ReadOnly = true;
            this.dgvcReportName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvcReportName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.borderReportViewer);
            this.panel1.Controls.Add(this.borderReportFilter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(427, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1191, 685);
            this.panel1.TabIndex = 2;
            // 
            // borderReportViewer
            // 
            this.borderReportViewer.BackColor = System.Drawing.Color.White;
            this.borderReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderReportViewer.Location = new System.Drawing.Point(0, 55);
            this.borderReportViewer.Name = "borderReportViewer";
            this.borderReportViewer.Size = new System.Drawing.Size(1191, 630);
            this.borderReportViewer.TabIndex = 1;
            // 
            // borderReportFilter
            // 
            this.borderReportFilter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(215)))), ((int)(((byte)(239)))));
            this.borderReportFilter.Controls.Add(this.pnlReportFilter);
            this.borderReportFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.borderReportFilter.Location = new System.Drawing.Point(0, 0);
            this.borderReportFilter.Name = "borderReportFilter";
            this.borderReportFilter.Padding = new System.Windows.Forms.Padding(1);
            this.borderReportFilter.Size = new System.Drawing.Size(1191, 55);
            this.borderReportFilter.TabIndex = 3;
            this.borderReportFilter.Visible = false;
            // 
            // pnlReportFilter
            // 
            this.pnlReportFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.pnlReportFilter.ColumnCount = 11;
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlReportFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlReportFilter.Controls.Add(this.label1, 0, 1);
            this.pnlReportFilter.Controls.Add(this.txtFromClass, 1, 1);
            this.pnlReportFilter.Controls.Add(this.label2, 2, 1);
            this.pnlReportFilter.Controls.Add(this.txtToClass, 3, 1);
            this.pnlReportFilter.Controls.Add(this.label3, 4, 1);
            this.pnlReportFilter.Controls.Add(this.txtFromNumber, 5, 1);
            this.pnlReportFilter.Controls.Add(this.label4, 6, 1);
            this.pnlReportFilter.Controls.Add(this.txtToNumber, 7, 1);
            this.pnlReportFilter.Controls.Add(this.btnOkay, 9, 1);
            this.pnlReportFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReportFilter.Location = new System.Drawing.Point(1, 1);
            this.pnlReportFilter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlReportFilter.Name = "pnlReportFilter";
            this.pnlReportFilter.RowCount = 3;
            this.pnlReportFilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.pnlReportFilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlReportFilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.pnlReportFilter.Size = new System.Drawing.Size(1189, 53);
            this.pnlReportFilter.TabIndex = 2;
            this.pnlReportFilter.Visible = false;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 43);
            this.label1.TabIndex = 0;
            this.label1.Text = "Student Class from";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFromClass
            // 
            this.txtFromClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFromClass.Location = new System.Drawing.Point(159, 8);
            this.txtFromClass.MaxLength = 10;
            this.txtFromClass.Name = "txtFromClass";
            this.txtFromClass.Size = new System.Drawing.Size(60, 40);
            this.txtFromClass.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.label2.Location = new System.Drawing.Point(225, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 43);
            this.label2.TabIndex = 2;
            this.label2.Text = "to";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtToClass
            // 
            this.txtToClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtToClass.Location = new System.Drawing.Point(256, 8);
            this.txtToClass.MaxLength = 10;
            this.txtToClass.Name = "txtToClass";
            this.txtToClass.Size = new System.Drawing.Size(60, 40);
            this.txtToClass.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.label3.Location = new System.Drawing.Point(322, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(196, 43);
            this.label3.TabIndex = 4;
            this.label3.Text = "and Student Number from";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFromNumber
            // 
            this.txtFromNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFromNumber.Location = new System.Drawing.Point(524, 8);
            this.txtFromNumber.MaxLength = 10;
            this.txtFromNumber.Name = "txtFromNumber";
            this.txtFromNumber.Size = new System.Drawing.Size(180, 40);
            this.txtFromNumber.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.label4.Location = new System.Drawing.Point(710, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 43);
            this.label4.TabIndex = 6;
            this.label4.Text = "to";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtToNumber
            // 
            this.txtToNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtToNumber.Location = new System.Drawing.Point(741, 8);
            this.txtToNumber.MaxLength = 10;
            this.txtToNumber.Name = "txtToNumber";
            this.txtToNumber.Size = new System.Drawing.Size(180, 40);
            this.txtToNumber.TabIndex = 7;
            // 
            // btnOkay
            // 
            this.btnOkay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOkay.FlatAppearance.BorderSize = 0;
            this.btnOkay.Location = new System.Drawing.Point(937, 8);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(80, 37);
            this.btnOkay.TabIndex = 8;
            this.btnOkay.Text = "OK";
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // reportViewer
            // 
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Name = "ReportViewer";
            this.reportViewer.ServerReport.BearerToken = null;
            this.reportViewer.Size = new System.Drawing.Size(396, 246);
            this.reportViewer.TabIndex = 0;
            // 
            // FrmReportListing
            // 
            this.ClientSize = new System.Drawing.Size(1634, 727);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.Name = "FrmReportListing";
            this.Text = "Student Particulars";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmReportListing_FormClosing);
            this.Shown += new System.EventHandler(this.FrmReportListing_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.borderDgvReportListing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvReportListing)).EndInit();
            this.panel1.ResumeLayout(false);
            this.borderReportFilter.ResumeLayout(false);
            this.pnlReportFilter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button2;
        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvReportListing;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvReportListing;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderReportViewer;
        private NORDENIX.UI.Common.Control.NORDENIXReportViewer reportViewer;
        private System.Windows.Forms.DataGridViewImageColumn dvgcIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcReportName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel pnlReportFilter;
        private System.Windows.Forms.Label label1;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtFromClass;
        private System.Windows.Forms.Label label2;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtToClass;
        private System.Windows.Forms.Label label3;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtFromNumber;
        private System.Windows.Forms.Label label4;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtToNumber;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnOkay;
        private NORDENIX.UI.Common.Control.NORDENIXPanel borderReportFilter;
    }
}
