/*
 * Gives CloudSAMS CSV imports a shared dialog, and each subclass decides what a read table means
 * and how to save it. The chosen file is read into a DataTable and passed to HandleOpenedFile.
 * Subclasses show rows through SetPreviewData and report progress through ReportProgress. Import
 * resets the bar, runs ImportClick, records the modifier and closes with OK. Any failure in either
 * step becomes a message and leaves the dialog open.
 */
using NORDENIX.LIB.CsvHelperCustomization;
using NORDENIX.MODEL.WebSAMS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace NORDENIX.UI.WebSAMS
{
    /// <summary>
    /// Base of the CloudSAMS imports: Open reads a CSV file and hands it to HandleOpenedFile, which
    /// fills the preview; Import runs ImportClick and ends the dialog with OK when it succeeds.
    /// </summary>
    public abstract partial class FrmImport : BaseForm
    {
        protected FrmImport()
        {
            InitializeComponent();
            // The rank list holds the strings "1" through "26", and the first one is selected, so
            // StudentRankSource reads "1" until the user picks another.
            for (int rank = 1; rank <= 26; rank++)
            {
                cboStudentRank.Items.Add(rank.ToString());
            }
            cboStudentRank.SelectedIndex = 0;
        }

        protected abstract void HandleOpenedFile(DataTable dataTable);

        protected abstract void ImportClick();

        public bool PanelNameVisible { set { pnlName.Visible = value; } }

        public bool PanelStudentRankVisible { set { pnlStudentRank.Visible = value; } }

        protected NameSource NameSource => rdoChinese.Checked ? NameSource.Chinese : NameSource.English;

        protected string StudentRankSource => cboStudentRank.Text;

        /// <summary>
        /// Reads the file and hands it to the subclass; a failure shows as a message.
        /// </summary>
        public void OpenFile(string fileName)
        {
            try
            {
                // The name is shown before the read, so it stays visible even when reading fails.
                lblFileName.Text = fileName;
                HandleOpenedFile(CsvDataTableReader.Read(fileName));
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        protected void SetPreviewData(FieldCollection fields, IEnumerable<Entity> entities)
        {
            List<Field> columns = fields.Enumerable.ToList();
            DataTable preview = new DataTable();
            foreach (Field field in columns)
            {
                preview.Columns.Add(field.Description);
            }
            foreach (Entity entity in entities)
            {
                // Values follow the field list's column order, and a missing value is passed as
                // DBNull.Value.
                preview.Rows.Add(columns.Select(field => entity[field] ?? DBNull.Value).ToArray());
            }
            dgvPreview.DataSource = preview;
        }

        protected void ReportProgress(int percent)
        {
            // Out-of-range values are clamped: 120 shows as 100 and -5 as 0. Refresh repaints at
            // once because ImportClick runs inside the click handler, and the bar would otherwise
            // not redraw until it returns.
            pgbProgress.Value = Math.Max(0, Math.Min(100, percent));
            pgbProgress.Refresh();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "CSV files (*.csv)|*.csv" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenFile(dialog.FileName);
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                ReportProgress(0);
                ImportClick();
                SetLastModifiedBy();
                // OK is set only after ImportClick and the modifier update succeed; an exception
                // skips this line, so the dialog stays open.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
    }
}
