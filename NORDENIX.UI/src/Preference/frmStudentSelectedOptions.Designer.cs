using NORDENIX.UI.Common.Control.Breadcrumbs;
using NORDENIX.UI.Common.Control.Buttons;
using NORDENIX.UI.Common.Control.DataGridViews;
namespace NORDENIX.UI.Preference
{
    partial class frmStudentSelectedOptions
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
            this.nordenixBreadcrumb1 = new NORDENIXBreadcrumb();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnFind = new NORDENIXFunctionButton();
            this.btnImport = new NORDENIXFunctionButton();
            this.btnSave = new NORDENIXActionButton();
            this.cmsImportFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.borderDgvStudentOptions = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.dgvStudentOptions = new NORDENIXDataGridView();
            this.flowLayoutPanel1.SuspendLayout();
            this.cmsImportFile.SuspendLayout();
            this.borderDgvStudentOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudentOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.DisplayItemIndices = new int[] {
        5};
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Student Options";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1350, 42);
            this.nordenixBreadcrumb1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.flowLayoutPanel1.Controls.Add(this.btnFind);
            this.flowLayoutPanel1.Controls.Add(this.btnImport);
            this.flowLayoutPanel1.Controls.Add(this.btnSave);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 42);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(15, 3, 0, 3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1350, 51);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btnFind
            // 
            this.btnFind.FlatAppearance.BorderSize = 0;
            this.btnFind.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnFind.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnFind.Location = new System.Drawing.Point(18, 6);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(84, 39);
            this.btnFind.TabIndex = 0;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnImport
            // 
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnImport.Image = global::NORDENIX.UI.Properties.Resources.icon_download;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(108, 6);
            this.btnImport.Name = "btnImport";
            this.btnImport.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.btnImport.Size = new System.Drawing.Size(104, 39);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import";
            this.btnImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnImport.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnSave.Location = new System.Drawing.Point(218, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(73, 37);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cmsImportFile
            // 
            this.cmsImportFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importFileToolStripMenuItem});
            this.cmsImportFile.Name = "cmsImportFile";
            this.cmsImportFile.ShowImageMargin = false;
            this.cmsImportFile.Size = new System.Drawing.Size(199, 40);
            // 
            // importFileToolStripMenuItem
            // 
            this.importFileToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importFileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importFileToolStripMenuItem.Name = "importFileToolStripMenuItem";
            this.importFileToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.importFileToolStripMenuItem.Size = new System.Drawing.Size(198, 36);
            this.importFileToolStripMenuItem.Text = "Import from File";
            this.importFileToolStripMenuItem.Click += new System.EventHandler(this.importFileToolStripMenuItem_Click);
            // 
            // borderDgvStudentOptions
            // 
            this.borderDgvStudentOptions.Controls.Add(this.dgvStudentOptions);
            this.borderDgvStudentOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvStudentOptions.Location = new System.Drawing.Point(0, 93);
            this.borderDgvStudentOptions.Name = "borderDgvStudentOptions";
            this.borderDgvStudentOptions.Size = new System.Drawing.Size(1350, 634);
            this.borderDgvStudentOptions.TabIndex = 2;
            // 
            // dgvStudentOptions
            // 
            this.dgvStudentOptions.AllowUserToAddRows = false;
            this.dgvStudentOptions.AllowUserToDeleteRows = false;
            this.dgvStudentOptions.AllowUserToResizeRows = false;
            this.dgvStudentOptions.AutoGenerateColumns = false;
            this.dgvStudentOptions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvStudentOptions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvStudentOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStudentOptions.Location = new System.Drawing.Point(1, 1);
            this.dgvStudentOptions.MultiSelect = false;
            this.dgvStudentOptions.Name = "dgvStudentOptions";
            this.dgvStudentOptions.RowHeadersVisible = false;
            this.dgvStudentOptions.Size = new System.Drawing.Size(1348, 632);
            this.dgvStudentOptions.TabIndex = 0;
            this.dgvStudentOptions.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvStudentOptions_CellValueChanged);
            // 
            // frmStudentSelectedOptions
            // 
            this.ClientSize = new System.Drawing.Size(1350, 727);
            this.Controls.Add(this.borderDgvStudentOptions);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.Name = "frmStudentSelectedOptions";
            this.Text = "Student Options";
            this.Load += new System.EventHandler(this.frmStudentSelectedOptions_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.cmsImportFile.ResumeLayout(false);
            this.borderDgvStudentOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudentOptions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private NORDENIXFunctionButton btnFind;
        private NORDENIXFunctionButton btnImport;
        private NORDENIXActionButton btnSave;
        private System.Windows.Forms.ContextMenuStrip cmsImportFile;
        private System.Windows.Forms.ToolStripMenuItem importFileToolStripMenuItem;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvStudentOptions;
        private NORDENIXDataGridView dgvStudentOptions;
    }
}
