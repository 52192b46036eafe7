/*
 * Lets the user search student records by number, name and an optional class, then pick one
 * student by double-clicking a grid row. On load the full list is fetched twice: one copy stays as
 * the search source, and the other is reduced to one row per Class to fill the class combo. Each
 * Find starts from a copy of the source and narrows it through the active filters before binding
 * the grid. A double-click swaps the working table for a one-row table with the source schema and
 * closes the form, so callers read FindStudentResults after it closes.
 */
#region NameSpaces

using System;
using System.Data;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.COMMON;
using System.Windows.Forms;

#endregion

namespace NORDENIX.UI.Common
{
    public partial class frmFindStudentAdvanced : BaseForm
    {

        #region Global Variables

        private StudentParticularBLL _studentParticularBLL;
        /// <summary>
        /// The unfiltered list. Every search starts from a copy of it, and its schema shapes the
        /// selection row.
        /// </summary>
        private DataTable findStudentList;
        /// <summary>
        /// A working table with several roles: it feeds the combo during load, holds the filter
        /// result after Find, and holds the picked row after a double-click.
        /// </summary>
        private DataTable _updateFindStudentList;

        #endregion

        public frmFindStudentAdvanced()
        {

            InitializeComponent();
            _studentParticularBLL = new StudentParticularBLL();
            findStudentList = new DataTable();
            _updateFindStudentList = new DataTable();
        }

        #region Public Properities

        /// <summary>
        /// Returns whatever the working table holds when called. That is the chosen student only
        /// after a double-click, and null after load or after an empty search.
        /// </summary>
        public DataTable FindStudentResults
        {
            get { return _updateFindStudentList; }
        }

        #endregion


        private void frmFindStudentAdvanced_Load(object sender, EventArgs e)
        {
            findStudentList = _studentParticularBLL.GetStudentParticulars();
            // It is fetched a second time so that removing duplicate classes for the combo leaves
            // the search source intact.
            _updateFindStudentList = _studentParticularBLL.GetStudentParticulars();

            if (_updateFindStudentList != null)
            {

                // Remove duplicate rows found on the base of Class Column
                _updateFindStudentList = NORDENIXCommon.RemoveDuplicateRows(_updateFindStudentList, "Class");

                // Update Class Combo Box
                cboClass.DataSource = _updateFindStudentList;
                // Display and value are both Class, so the combo's Text is the exact class value
                // the Find filter matches on.
                cboClass.DisplayMember = _updateFindStudentList.Columns["Class"].ToString();
                cboClass.ValueMember = _updateFindStudentList.Columns["Class"].ToString();

                // Class combo is enabled only when the class check box is ticked
                cboClass.Enabled = false;
            }
            else
            {
                // With no data, the form reports it and closes while still loading.
                ShowMessageBox("Sys0003");
                Close();
            }
            // It is cleared so the property reports nothing until a search or selection.
            _updateFindStudentList = null;
        }

        /// <summary>
        /// Columns are looked up by name, so the bound table must contain all ten columns named
        /// here.
        /// </summary>
        private void UpdateGrid(DataTable studentList)
        {
            dgvShowStudents.DataSource = studentList;
            dgvShowStudents.Columns["Student_Number"].DefaultCellStyle.Font = new System.Drawing.Font(dgvShowStudents.DefaultCellStyle.Font.FontFamily, dgvShowStudents.Font.Size, System.Drawing.FontStyle.Underline);
            dgvShowStudents.Columns["Student_Number"].DefaultCellStyle.ForeColor = System.Drawing.Color.Blue;
            dgvShowStudents.Columns["Student_Number"].HeaderText = "Student Number";
            dgvShowStudents.Columns["Student_Name"].HeaderText = "Student Name";
            dgvShowStudents.Columns["Allocation_Order"].Visible = false;
            dgvShowStudents.Columns["Number_Of_Unit"].HeaderText = "Number of Electives";
            dgvShowStudents.Columns["Student_Number"].Width = 110;
            dgvShowStudents.Columns["Student_Name"].Width = 200;
            dgvShowStudents.Columns["Gender"].Width = 50;
            dgvShowStudents.Columns["Class"].Width = 50;
            dgvShowStudents.Columns["Rank"].Width = 50;
            dgvShowStudents.Columns["Score"].Width = 50;
            dgvShowStudents.Columns["Score"].Visible = false;
            dgvShowStudents.Columns["Allocation_Order"].Width = 110;
            dgvShowStudents.Columns["Number_Of_Unit"].Width = 130;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // Copy Primary Datatable Data Which is find all records
                _updateFindStudentList = findStudentList.Copy();

                #region Update Datatable depends upon Student Number

                // Filters run in sequence and each narrows the previous result. An empty box skips
                // its filter, so number "12" and class "3A" keep only rows passing both.
                if (txtStudentNumber.Text != "")
                {
                    _updateFindStudentList = NORDENIXCommon.RemoveUnmatchSearchRows(_updateFindStudentList, "Student_Number", txtStudentNumber.Text);
                }

                #endregion

                #region Update Datatable depends upon Student Name

                if (txtStudentName.Text != "")
                {
                    _updateFindStudentList = NORDENIXCommon.RemoveUnmatchSearchRows(_updateFindStudentList, "Student_Name", txtStudentName.Text);
                }

                #endregion

                #region Update Datatable depends upon Class

                // The class filter applies only while the box is ticked, so a class still selected
                // in the combo is ignored when unticked.
                if (chkClass.Checked && cboClass.Text != "")
                {
                    _updateFindStudentList = NORDENIXCommon.RemoveUnmatchSearchRows(_updateFindStudentList, "Class", cboClass.Text);
                }

                #endregion


                // On no match, the grid keeps showing the previous results because UpdateGrid is
                // not called.
                if (_updateFindStudentList.Rows.Count == 0)
                {
                    _updateFindStudentList = null;
                    ShowMessageBox("Sys0003");
                    return;
                }

                // Update Grid with filter Data
                UpdateGrid(_updateFindStudentList);
            }
            catch (Exception ex)
            {
                base.ShowMessageBox(ex);
            }
        }

        private void chkClass_CheckedChanged(object sender, EventArgs e)
        {
            cboClass.Enabled = chkClass.Checked ? true : false;
        }

        private void dgvShowStudents_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 means the header was double-clicked, so there is no student to
            // take.
            if (e.RowIndex < 0)
                return;
            // Clone copies columns but no rows, so the result holds exactly the one selected row.
            _updateFindStudentList = findStudentList.Clone();
            DataRow dr = _updateFindStudentList.NewRow();
            dr["Student_Number"] = dgvShowStudents.CurrentRow.Cells["Student_Number"].Value.ToString();
            dr["Student_Name"] = dgvShowStudents.CurrentRow.Cells["Student_Name"].Value.ToString();
            dr["Gender"] = dgvShowStudents.CurrentRow.Cells["Gender"].Value.ToString();
            dr["Class"] = dgvShowStudents.CurrentRow.Cells["Class"].Value.ToString();
            dr["Rank"] = dgvShowStudents.CurrentRow.Cells["Rank"].Value.ToString();

            // Score and Allocation_Order are set only when the grid cell has a value; otherwise
            // they stay DBNull.
            if (dgvShowStudents.CurrentRow.Cells["Score"].Value != null && !dgvShowStudents.CurrentRow.Cells["Score"].Value.ToString().Equals(string.Empty))
                dr["Score"] = dgvShowStudents.CurrentRow.Cells["Score"].Value.ToString();

            if (dgvShowStudents.CurrentRow.Cells["Allocation_Order"].Value != null && !dgvShowStudents.CurrentRow.Cells["Allocation_Order"].Value.ToString().Equals(string.Empty))
                dr["Allocation_Order"] = dgvShowStudents.CurrentRow.Cells["Allocation_Order"].Value.ToString();

            dr["Number_Of_Unit"] = dgvShowStudents.CurrentRow.Cells["Number_Of_Unit"].Value.ToString();
            _updateFindStudentList.Rows.Add(dr);

            // The caller reads FindStudentResults once the form has closed.
            Close();
        }
    }
}
