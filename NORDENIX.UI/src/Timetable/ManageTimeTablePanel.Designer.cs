namespace NORDENIX.UI.Timetable
{
    partial class ManageTimeTablePanel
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
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            borderDgvTimeTable = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            dgvTimeTable = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            label1 = new System.Windows.Forms.Label();
            sbSelectTimeTable = new NORDENIX.UI.Timeblock.TimeTableSelectionBox();
            btnExport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            btnImport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            cmsImport = new System.Windows.Forms.ContextMenuStrip(components);
            importFromWebSAMSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            importFromOtherSourcesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            nordenixTableBorder1 = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            tableLayoutPanel1.SuspendLayout();
            borderDgvTimeTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvTimeTable).BeginInit();
            cmsImport.SuspendLayout();
            nordenixTableBorder1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.ColumnCount = 9;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            tableLayoutPanel1.Controls.Add(borderDgvTimeTable, 1, 3);
            tableLayoutPanel1.Controls.Add(label1, 1, 1);
            tableLayoutPanel1.Controls.Add(sbSelectTimeTable, 2, 1);
            tableLayoutPanel1.Controls.Add(btnExport, 6, 1);
            tableLayoutPanel1.Controls.Add(btnImport, 4, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tableLayoutPanel1.Size = new System.Drawing.Size(1269, 631);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // borderDgvTimeTable
            // 
            tableLayoutPanel1.SetColumnSpan(borderDgvTimeTable, 7);
            borderDgvTimeTable.Controls.Add(dgvTimeTable);
            borderDgvTimeTable.Dock = System.Windows.Forms.DockStyle.Fill;
            borderDgvTimeTable.Location = new System.Drawing.Point(12, 74);
            borderDgvTimeTable.Name = "borderDgvTimeTable";
            borderDgvTimeTable.Size = new System.Drawing.Size(1245, 549);
            borderDgvTimeTable.TabIndex = 4;
            // 
            // dgvTimeTable
            // 
            dgvTimeTable.AllowUserToAddRows = false;
            dgvTimeTable.AllowUserToDeleteRows = false;
            dgvTimeTable.AllowUserToResizeColumns = false;
            dgvTimeTable.AllowUserToResizeRows = false;
            dgvTimeTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            dgvTimeTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(236, 246, 255);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(6, 6, 13, 6);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(236, 246, 255);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvTimeTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvTimeTable.ColumnHeadersHeight = 48;
            dgvTimeTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvTimeTable.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvTimeTable.Location = new System.Drawing.Point(1, 1);
            dgvTimeTable.MultiSelect = false;
            dgvTimeTable.Name = "dgvTimeTable";
            dgvTimeTable.ReadOnly = true;
            dgvTimeTable.RowHeadersVisible = false;
            dgvTimeTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvTimeTable.Size = new System.Drawing.Size(1243, 547);
            dgvTimeTable.TabIndex = 3;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            label1.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            label1.Location = new System.Drawing.Point(15, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(94, 45);
            label1.TabIndex = 1;
            label1.Text = "Timetable";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sbSelectTimeTable
            // 
            sbSelectTimeTable.Dock = System.Windows.Forms.DockStyle.Fill;
            sbSelectTimeTable.Location = new System.Drawing.Point(115, 23);
            sbSelectTimeTable.Name = "sbSelectTimeTable";
            sbSelectTimeTable.Size = new System.Drawing.Size(194, 39);
            sbSelectTimeTable.TabIndex = 2;
            // 
            // btnExport
            // 
            btnExport.Dock = System.Windows.Forms.DockStyle.Fill;
            btnExport.FlatAppearance.BorderSize = 0;
            btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            btnExport.Image = global::NORDENIX.UI.Properties.Resources.icon_upload;
            btnExport.Location = new System.Drawing.Point(461, 23);
            btnExport.Name = "btnExport";
            btnExport.Padding = new System.Windows.Forms.Padding(5);
            btnExport.Size = new System.Drawing.Size(84, 39);
            btnExport.TabIndex = 7;
            btnExport.Text = "Export";
            btnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += tsbtnExport_Click;
            // 
            // btnImport
            // 
            btnImport.Dock = System.Windows.Forms.DockStyle.Fill;
            btnImport.FlatAppearance.BorderSize = 0;
            btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            btnImport.Image = global::NORDENIX.UI.Properties.Resources.icon_download;
            btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnImport.Location = new System.Drawing.Point(335, 23);
            btnImport.Name = "btnImport";
            btnImport.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            btnImport.Size = new System.Drawing.Size(104, 39);
            btnImport.TabIndex = 0;
            btnImport.Text = "Import";
            btnImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnImport.UseVisualStyleBackColor = true;
            // 
            // cmsImport
            // 
            cmsImport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { importFromWebSAMSToolStripMenuItem, importFromOtherSourcesToolStripMenuItem });
            cmsImport.Name = "cmsImport";
            cmsImport.Size = new System.Drawing.Size(243, 68);
            // 
            // importFromWebSAMSToolStripMenuItem
            // 
            importFromWebSAMSToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            importFromWebSAMSToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            importFromWebSAMSToolStripMenuItem.Margin = new System.Windows.Forms.Padding(4);
            importFromWebSAMSToolStripMenuItem.Name = "importFromWebSAMSToolStripMenuItem";
            importFromWebSAMSToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            importFromWebSAMSToolStripMenuItem.Text = "Import from CloudSAMS";
            importFromWebSAMSToolStripMenuItem.Click += tsbtnImportFromWebSAMS_Click;
            // 
            // importFromOtherSourcesToolStripMenuItem
            // 
            importFromOtherSourcesToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            importFromOtherSourcesToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            importFromOtherSourcesToolStripMenuItem.Margin = new System.Windows.Forms.Padding(4);
            importFromOtherSourcesToolStripMenuItem.Name = "importFromOtherSourcesToolStripMenuItem";
            importFromOtherSourcesToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            importFromOtherSourcesToolStripMenuItem.Text = "Import from Other Sources";
            importFromOtherSourcesToolStripMenuItem.Click += tsbtnImportFromOtherSource_Click;
            // 
            // nordenixTableBorder1
            // 
            nordenixTableBorder1.Controls.Add(tableLayoutPanel1);
            nordenixTableBorder1.Dock = System.Windows.Forms.DockStyle.Fill;
            nordenixTableBorder1.Location = new System.Drawing.Point(0, 0);
            nordenixTableBorder1.Name = "nordenixTableBorder1";
            nordenixTableBorder1.Size = new System.Drawing.Size(1271, 633);
            nordenixTableBorder1.TabIndex = 1;
            // 
            // ManageTimeTablePanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(nordenixTableBorder1);
            Name = "ManageTimeTablePanel";
            Size = new System.Drawing.Size(1271, 633);
            Load += ManageTimeTablePanel_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            borderDgvTimeTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvTimeTable).EndInit();
            cmsImport.ResumeLayout(false);
            nordenixTableBorder1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnImport;
        private System.Windows.Forms.Label label1;
        private NORDENIX.UI.Timeblock.TimeTableSelectionBox sbSelectTimeTable;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvTimeTable;
        private System.Windows.Forms.ContextMenuStrip cmsImport;
        private System.Windows.Forms.ToolStripMenuItem importFromWebSAMSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importFromOtherSourcesToolStripMenuItem;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvTimeTable;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder nordenixTableBorder1;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnExport;
    }
}
