/*
 * Loads subject rows from a table into Subject records, previews them, and imports them through
 * ElectiveSubjectBLL with progress reporting. The base form's name and student-rank panels are
 * hidden. HandleOpenedFile must run before ImportClick, which otherwise raises Err0031.
 */
using CsvHelper;
using CsvHelper.Configuration;
using NORDENIX.BLL.Preparation;
using NORDENIX.LIB.CsvHelperCustomization;
using NORDENIX.MODEL.WebSAMS;
using NORDENIX.RESOURCE;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace NORDENIX.UI.WebSAMS
{
    public class FrmImportSubject : FrmImport
    {
        List<Subject> _subjects;

        ElectiveSubjectBLL _electiveSubjectBLL;

        public FrmImportSubject()
        {
            InitializeComponent();

            PanelNameVisible = false;
            PanelStudentRankVisible = false;

            _electiveSubjectBLL = new ElectiveSubjectBLL();
        }

        static System.Collections.Generic.IEnumerable<Entity> GetEntities(System.Collections.Generic.IEnumerable<Subject> subjects)
        {
            foreach (Subject subject in subjects)
            {
                yield return subject;
            }
        }

        protected override void HandleOpenedFile(DataTable dataTable)
        {
            // An empty Subject_Short_Name_CHI column is added when the file lacks one, before rows
            // become Subjects.
            string fieldName = "Subject_Short_Name_CHI";
            if (!dataTable.Columns.Contains(fieldName))
            {
                dataTable.Columns.Add(fieldName);
            }

            // Every row becomes a Subject, blank ones included, with no filtering or validation;
            // the list replaces any earlier one.
            _subjects = new List<Subject>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                Subject subject = new(dataRow);
                _subjects.Add(subject);
            }

            SetPreviewData(SubjectFieldCollection.Singleton, GetEntities(_subjects));
        }

        private void FrmImportSubject_Load(object sender, EventArgs e)
        {

        }

        protected override void ImportClick()
        {
            if (_subjects == null) throw new NORDENIXExclamationException("Err0031");

            // Truncates the BLL's double percentage to an int for the base form, so 99.5 shows as
            // 99.
            Action<double> reporter = (double pcnt) =>
            {
                ReportProgress((int)pcnt);
            };

            // The whole parsed list is passed at once.
            _electiveSubjectBLL.Import(_subjects, reporter);
        }

        // Windows Form Designer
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
            this.SuspendLayout();
            // 
            // FrmImportSubject
            // 
            this.Name = "FrmImportSubject";
            this.Load += new System.EventHandler(this.FrmImportSubject_Load);
            this.ResumeLayout(false);
        }
    }
}
