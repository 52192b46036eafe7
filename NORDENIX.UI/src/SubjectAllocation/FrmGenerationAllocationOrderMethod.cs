/*
 * Lets the user choose a generation method for each subject row of a supplied table and saves any
 * changed RankBy values through the business layer. Callers must set OfferOptionSource,
 * OfferOptionBLL and SelectedSubjectList before the form loads, because Load reads the table and
 * the list. Load builds a grid with one row per table row, in the same order, so grid row i always
 * pairs with table row i, and both Apply to All and Generate rely on that pairing. Generate turns
 * each visible row's method text back into a number, collects the rows whose RankBy changed as
 * OfferOption objects and sends them in one update call.
 */
using NORDENIX.BLL.Preparation;
using NORDENIX.MODEL.Preparation;
using NORDENIX.UI.Common.Control;
using NORDENIX.UI.Common.Control.Buttons;
using NORDENIX.UI.Common.Control.ComboBoxes;
using NORDENIX.UI.Common.Control.DataGridViews;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.SubjectAllocation
{
    public class FrmGenerationAllocationOrderMethod : BaseForm
    {
        #region 1. Private Variables


        /// <summary>
        /// Table of offer options; its row order matches the grid rows built in Load.
        /// </summary>
        DataTable offerOptionSource;
        OfferOptionBLL offerOptionBLL;
        /// <summary>
        /// Option codes whose rows are shown; rows with any other code stay in the grid but are
        /// hidden.
        /// </summary>
        List<string> selectedSubjectList;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label1;
        private NORDENIXComboBox cmbMethod;
        private NORDENIXFunctionButton btnApplyToAll;
        private FlowLayoutPanel flowLayoutPanel2;
        private NORDENIXNormalButton btnCancel;
        private NORDENIXActionButton btnGenerate;
        private NORDENIXTableBorder nordenixTableBorder1;
        private NORDENIXDataGridView dgvGenAllocationOrderMethod;


        #endregion 1. Private Variables

        #region 1.3 Public Variables
        public DataTable OfferOptionSource
        {
            get { return offerOptionSource; }
            set { offerOptionSource = value; }
        }

        public OfferOptionBLL OfferOptionBLL
        {
            get { return offerOptionBLL; }
            set { offerOptionBLL = value; }
        }

        public List<string> SelectedSubjectList
        {
            get { return selectedSubjectList; }
            set { selectedSubjectList = value; }
        }
        #endregion 1.3 Public Variables

        #region 2. Constructors

        public FrmGenerationAllocationOrderMethod()
        {
            InitializeComponent();
            SetDoubleBuffering();
        }

        #endregion 2. Constructors

        #region 2. Events

        private void FrmGenerationAllocationOrderMethod_Load(object sender, EventArgs e)
        {
            // Each control gets its own Clone() of the method list instead of sharing the returned
            // object.
            cmbMethod.DataSource = OrderAllocationAssignmentMethodHelper.GetMethodList().Clone();

            dgvGenAllocationOrderMethod.ColumnCount = 1;
            dgvGenAllocationOrderMethod.ColumnHeadersVisible = true;
            dgvGenAllocationOrderMethod.Columns[0].FillWeight = 300;
            dgvGenAllocationOrderMethod.Columns[0].HeaderText = "Subject / Module";
            dgvGenAllocationOrderMethod.Columns[0].ReadOnly = true;
            dgvGenAllocationOrderMethod.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvGenAllocationOrderMethod.Columns[0].DefaultCellStyle.Padding = new Padding(6, 6, 13, 6);

            var comboBoxColumn = new NORDENIXComboBoxColumn();
            comboBoxColumn.DataSource = OrderAllocationAssignmentMethodHelper.GetMethodList().Clone();
            comboBoxColumn.CellBorderColor = Color.FromArgb(156, 156, 156);
            dgvGenAllocationOrderMethod.Columns.Add(comboBoxColumn);
            dgvGenAllocationOrderMethod.Columns[1].FillWeight = 300;
            dgvGenAllocationOrderMethod.Columns[1].ReadOnly = false;
            dgvGenAllocationOrderMethod.Columns[1].HeaderText = "Generation Method";

            // Adds one empty row per table row in a single call; the loop below fills them by
            // index.
            dgvGenAllocationOrderMethod.Rows.Add(offerOptionSource.Rows.Count);

            for (int i = 0; i < offerOptionSource.Rows.Count; i++)
            {
                DataRow dr = offerOptionSource.Rows[i];
                string subjectCode = dr["Short_Name"].ToString();
                // Short_Name is shown when present, otherwise Description is used as the row
                // label.
                if (subjectCode.Length == 0)
                {
                    subjectCode = dr["Description"].ToString();
                }

                dgvGenAllocationOrderMethod.Rows[i].Cells[0].Value = subjectCode;
                // RankBy text must parse as a short or short.Parse throws; the number is shown as
                // its method name so it matches a combo item.
                dgvGenAllocationOrderMethod.Rows[i].Cells[1].Value = OrderAllocationAssignmentMethodHelper.GetStringByInt(short.Parse(dr["RankBy"].ToString()));
                // Unselected subjects are hidden rather than skipped, which keeps grid and table
                // indexes aligned.
                dgvGenAllocationOrderMethod.Rows[i].Visible = selectedSubjectList.Contains(dr["Option_Code"].ToString());
            }


            dgvGenAllocationOrderMethod.ClearDefaultSelection();
        }

        #endregion 2. Events

        #region 3. dgv Events

        private void dgvGenAllocationOrderMethod_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvGenAllocationOrderMethod.ClearDefaultSelection();
        }

        #endregion 3. dgv Events

        #region 4. Control Events
        #region 4.1 Button Events

        private void btnApplyToAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < offerOptionSource.Rows.Count; i++)
            {
                // Hidden rows keep their current method; only the subjects on display take the
                // chosen value.
                if (dgvGenAllocationOrderMethod.Rows[i].Visible)
                {
                    dgvGenAllocationOrderMethod.Rows[i].Cells[1].Value = cmbMethod.SelectedItem.ToString();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            List<OfferOption> updatedRankingOptionList = new List<OfferOption>();

            for (int i = 0; i < offerOptionSource.Rows.Count; i++)
            {
                if (dgvGenAllocationOrderMethod.Rows[i].Visible)
                {
                    DataRow dr = offerOptionSource.Rows[i];

                    // The method name chosen in the cell is converted back to its integer code for
                    // storage.
                    int intr = OrderAllocationAssignmentMethodHelper.GetIntByString(dgvGenAllocationOrderMethod.Rows[i].Cells[1].Value.ToString());

                    // Compared as text, so a stored RankBy of "2" and a chosen code of 2 count as
                    // equal and the row is not sent.
                    if (dr["RankBy"].ToString() != intr.ToString())
                    {
                        // The new code is written into the DataRow first, so the OfferOption built
                        // from it carries the updated RankBy.
                        dr["RankBy"] = intr;
                        updatedRankingOptionList.Add(new OfferOption(dr));
                    }


                    // Every visible row is marked unchanged, changed or not, so the table reports
                    // no pending edits after saving.
                    dr.AcceptChanges();
                }
            }

            // When no method differs from the stored one, no update call is made.
            if (updatedRankingOptionList.Count > 0)
            {
                offerOptionBLL.UpdateOfferOption(updatedRankingOptionList);
            }

            // OK tells the caller the values were handled; Cancel closes without setting a result.
            DialogResult = DialogResult.OK; 
            Close();
        }

        #endregion 4.1 Button Events
        #endregion 4. Control Events

        #region 5. Designer

        /// <summary>
        /// The designer container is released only on an explicit dispose, then the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a header strip with method combo and Apply to All, the bordered grid in the
        /// stretching row, and Cancel and Generate aligned right at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            tableLayoutPanel1 = new TableLayoutPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            label1 = new Label();
            cmbMethod = new NORDENIXComboBox();
            btnApplyToAll = new NORDENIXFunctionButton();
            flowLayoutPanel2 = new FlowLayoutPanel();
            btnCancel = new NORDENIXNormalButton();
            btnGenerate = new NORDENIXActionButton();
            nordenixTableBorder1 = new NORDENIXTableBorder();
            dgvGenAllocationOrderMethod = new NORDENIXDataGridView();
            tableLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            nordenixTableBorder1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvGenAllocationOrderMethod).BeginInit();
            SuspendLayout();

            // tableLayoutPanel1
            tableLayoutPanel1.BackColor = Color.White;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
            tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 1, 1);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel2, 1, 5);
            tableLayoutPanel1.Controls.Add(nordenixTableBorder1, 1, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 17F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 21F));
            tableLayoutPanel1.Size = new Size(644, 499);
            tableLayoutPanel1.TabIndex = 0;

            // flowLayoutPanel1
            flowLayoutPanel1.Controls.Add(label1);
            flowLayoutPanel1.Controls.Add(cmbMethod);
            flowLayoutPanel1.Controls.Add(btnApplyToAll);
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.Location = new Point(20, 27);
            flowLayoutPanel1.Margin = new Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(608, 50);
            flowLayoutPanel1.TabIndex = 0;

            // label1
            label1.Dock = DockStyle.Left;
            label1.Font = new Font("Segoe UI Semibold", 16F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(162, 45);
            label1.TabIndex = 0;
            label1.Text = "Generation Method";
            label1.TextAlign = ContentAlignment.MiddleLeft;

            // cmbMethod
            cmbMethod.ArrowColor = Color.FromArgb(54, 54, 54);
            cmbMethod.ArrowOutlineBorderColor = Color.Transparent;
            cmbMethod.DrawMode = DrawMode.OwnerDrawFixed;
            cmbMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMethod.FormattingEnabled = true;
            cmbMethod.ItemHeight = 33;
            cmbMethod.Location = new Point(171, 3);
            cmbMethod.Name = "cmbMethod";
            cmbMethod.Size = new Size(214, 39);
            cmbMethod.TabIndex = 1;

            // btnApplyToAll
            btnApplyToAll.FlatAppearance.BorderSize = 0;
            btnApplyToAll.FlatAppearance.MouseDownBackColor = Color.FromArgb(243, 243, 243);
            btnApplyToAll.FlatAppearance.MouseOverBackColor = Color.FromArgb(243, 243, 243);
            btnApplyToAll.Location = new Point(391, 3);
            btnApplyToAll.Name = "btnApplyToAll";
            btnApplyToAll.Size = new Size(106, 39);
            btnApplyToAll.TabIndex = 2;
            btnApplyToAll.Text = "Apply to All";
            btnApplyToAll.UseVisualStyleBackColor = true;
            btnApplyToAll.Click += new EventHandler(btnApplyToAll_Click);

            // flowLayoutPanel2
            flowLayoutPanel2.Controls.Add(btnCancel);
            flowLayoutPanel2.Controls.Add(btnGenerate);
            flowLayoutPanel2.Dock = DockStyle.Fill;
            flowLayoutPanel2.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel2.Location = new Point(20, 438);
            flowLayoutPanel2.Margin = new Padding(0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(608, 40);
            flowLayoutPanel2.TabIndex = 1;

            // btnCancel
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(243, 243, 243);
            btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(243, 243, 243);
            btnCancel.Location = new Point(532, 1);
            btnCancel.Margin = new Padding(9, 1, 1, 1);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 37);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // btnGenerate
            btnGenerate.FlatAppearance.BorderSize = 0;
            btnGenerate.FlatAppearance.MouseDownBackColor = Color.FromArgb(20, 134, 171);
            btnGenerate.FlatAppearance.MouseOverBackColor = Color.FromArgb(20, 134, 171);
            btnGenerate.Location = new Point(423, 1);
            btnGenerate.Margin = new Padding(0, 1, 0, 1);
            btnGenerate.Name = "btnGenerate";
            btnGenerate.Size = new Size(100, 37);
            btnGenerate.TabIndex = 0;
            btnGenerate.Text = "Generate";
            btnGenerate.UseVisualStyleBackColor = true;
            btnGenerate.Click += new EventHandler(btnGenerate_Click);

            // nordenixTableBorder1
            nordenixTableBorder1.Controls.Add(dgvGenAllocationOrderMethod);
            nordenixTableBorder1.Dock = DockStyle.Fill;
            nordenixTableBorder1.Location = new Point(20, 94);
            nordenixTableBorder1.Name = "nordenixTableBorder1";
            nordenixTableBorder1.Size = new Size(608, 334);
            nordenixTableBorder1.TabIndex = 2;

            // dgvGenAllocationOrderMethod
            dgvGenAllocationOrderMethod.AllowUserToAddRows = false;
            dgvGenAllocationOrderMethod.AllowUserToDeleteRows = false;
            dgvGenAllocationOrderMethod.AllowUserToResizeColumns = false;
            dgvGenAllocationOrderMethod.AllowUserToResizeRows = false;
            dgvGenAllocationOrderMethod.BorderStyle = BorderStyle.None;
            dgvGenAllocationOrderMethod.ColumnHeadersHeight = 4;
            dgvGenAllocationOrderMethod.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Segoe UI", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            cellStyle.ForeColor = Color.FromArgb(54, 54, 54);
            cellStyle.SelectionBackColor = Color.FromArgb(203, 228, 255);
            cellStyle.SelectionForeColor = Color.FromArgb(54, 54, 54);
            cellStyle.WrapMode = DataGridViewTriState.False;
            dgvGenAllocationOrderMethod.DefaultCellStyle = cellStyle;
            dgvGenAllocationOrderMethod.Dock = DockStyle.Fill;
            dgvGenAllocationOrderMethod.HighlightEditable = true;
            dgvGenAllocationOrderMethod.Location = new Point(1, 1);
            dgvGenAllocationOrderMethod.Name = "dgvGenAllocationOrderMethod";
            dgvGenAllocationOrderMethod.RowHeadersVisible = false;
            dgvGenAllocationOrderMethod.ScrollBars = ScrollBars.Vertical;
            dgvGenAllocationOrderMethod.Size = new Size(606, 332);
            dgvGenAllocationOrderMethod.TabIndex = 0;
            dgvGenAllocationOrderMethod.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dgvGenAllocationOrderMethod_DataBindingComplete);

            // FrmGenerationAllocationOrderMethod
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(644, 499);
            Controls.Add(tableLayoutPanel1);
            Name = "FrmGenerationAllocationOrderMethod";
            saveMsg = "Do you want to save the data before closing the FrmGenerationAllocationOrderMethod form?";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Generate Allocation Order";
            Load += new EventHandler(FrmGenerationAllocationOrderMethod_Load);
            tableLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            nordenixTableBorder1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvGenAllocationOrderMethod).EndInit();
            ResumeLayout(false);
        }

        #endregion 5. Designer
    }
}
