/*
 * Tests that import CSV files through the import forms the way a page does: the form opens the
 * file, then its private Import handler runs by reflection. Csv writes each file into the school's
 * folder. OpenAndImport keeps a timer running while the handler works, so an error message box is
 * closed and the test does not wait. Each test then reads what was stored through the BLL, or
 * checks that nothing changed when the form refused the file.
 */
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.BLL.Timeblock;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timeblock;
using NORDENIX.UI.Common;
using NORDENIX.UI.WebSAMS;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The import forms as the pages open them: a CSV file read through the form's own Open, then its Import
    /// button, which runs the BLL import and ends the dialog with OK.</summary>
    public class ImportFormTests
    {
        /// <summary>
        /// Writes the lines as UTF-8 without a byte order mark and overwrites a file of the same
        /// name, so a test can reuse one name for several files.
        /// </summary>
        private static string Csv(School school, string name, params string[] lines)
        {
            string path = Path.Combine(school.Folder, name);
            File.WriteAllLines(path, lines, new UTF8Encoding(false));
            return path;
        }

        /// <summary>Opens the file through the form, then runs the Import button's handler as a click does. A failure shows a
        /// message box; the timer, run by the box's modal loop, closes it, so the test fails instead of waiting.</summary>
        private static DialogResult OpenAndImport(Form form, Action open)
        {
            using System.Windows.Forms.Timer timer = Pages.ClosingOthers(form);
            // The file must be opened before the handler runs. Forms derived from FrmImport have
            // their handler looked up on FrmImport, because reflection on a derived type does not
            // return a private method of its base class.
            open();
            (form is FrmImport ? typeof(FrmImport) : form.GetType()).GetMethod("btnImport_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
            // The handler sets OK only when the import succeeded.
            return form.DialogResult;
        }

        /// <summary>
        /// Single fails the test if the student is missing or stored twice.
        /// </summary>
        private static DataRow Student(string number) =>
            new StudentParticularBLL().GetStudentParticulars().Rows.Cast<DataRow>().Single(row => row["Student_Number"].ToString() == number);

        [Fact]
        public void WizardImportsTheStudentsOfAFile()
        {
            using School school = new School();
            // The second row quotes a name with a comma in it and writes its gender in lower case.
            string path = Csv(school, "students.csv", "Student No.,Student Name,Gender,Class,Class No.,Next Year Class,Rank,No. of Elective Subjects",
                "A1,Chan Tai Man,M,3A,1,4A,2,2", "A2,\"Lee, Siu Ming\",f,3B,7,4B,1,3");
            using FrmImportWizard wizard = new FrmImportWizard(FrmImportWizard.ImportDataType.StudentParticular);
            Assert.Equal(DialogResult.OK, OpenAndImport(wizard, () => wizard.OpenFile(path)));
            Assert.Equal(2, new StudentParticularBLL().GetStudentParticulars().Rows.Count);
            Assert.Equal("Lee, Siu Ming", Student("A2")["Student_Name"]);
            // The quoted comma stays in the name, and the gender is stored in upper case.
            Assert.Equal("F", Student("A2")["Gender"]);
            // A Western file's accented letter before a space is read as windows-1252, not as BIG5; a BIG5 file as BIG5.
            foreach ((string[] names, int codePage) in new[] { (new[] { "André Dupont" }, 1252), (new[] { "陳大文", "李小明" }, 950) })
            {
                // Rewrites the same file in code page 1252 or 950, with students numbered from A3.
                File.WriteAllLines(path, names.Select((name, i) => $"A{i + 3},{name},M,3A,2,4A,3,2").Prepend("Student No.,Student Name,Gender,Class,Class No.,Next Year Class,Rank,No. of Elective Subjects"),
                    Encoding.GetEncoding(codePage));
                using FrmImportWizard again = new FrmImportWizard(FrmImportWizard.ImportDataType.StudentParticular);
                Assert.Equal(DialogResult.OK, OpenAndImport(again, () => again.OpenFile(path)));
                // Each name must come back exactly as written.
                Assert.Equal(names, names.Select((name, i) => Student("A" + (i + 3))["Student_Name"]));
            }
        }

        [Fact]
        public void WizardImportsAllocationOrderPerSubjectQueueInAFileOfThatMethod()
        {
            using School school = new School(1);
            // The second file replaces the orders of the options it names (CHEM1, 2Sci) and keeps BIO1's; NA or a blank is no order.
            foreach (string[] lines in new[] { new[] { "Student No.,BIO1 Order,CHEM1 Order", "S1,2,1", "S2,1,NA" }, new[] { "Student No.,CHEM1 Order,2Sci Order", "S2,3," } })
            {
                using FrmImportWizard wizard = new FrmImportWizard(FrmImportWizard.ImportDataType.AllocationOrder);
                // Each file gets a new wizard; both are written under the same name in turn.
                Assert.Equal(DialogResult.OK, OpenAndImport(wizard, () => wizard.OpenFile(Csv(school, "order.csv", lines))));
            }
            Dictionary<string, List<StudentAllocationOrderByOption>> read = new StudentAllocationOrderBLL().GetStudentAllocationOrderDictionaryByOption();
            // Only BIO1 and CHEM1 hold orders: the blank 2Sci value in the second file adds none.
            Assert.Equal(new[] { "BIO1", "CHEM1" }, read.Keys.OrderBy(option => option));
            // BIO1's orders come from the first file alone, since the second file does not name
            // BIO1.
            Assert.Equal(new[] { ("S1", 2), ("S2", 1) }, read["BIO1"].Select(order => (order.StudentNumber, order.AllocationOrder)).OrderBy(order => order.Item1));
            // CHEM1 keeps only the second file's order; S1's CHEM1 order of 1 is gone, and S2's NA
            // never added one.
            Assert.Equal(new[] { ("S2", 3) }, read["CHEM1"].Select(order => (order.StudentNumber, order.AllocationOrder)));
        }

        [Fact]
        public void WizardShowsTimeBlockRowErrorsAndImportsNothing()
        {
            using School school = new School();
            // Blocks of 2 classes and BIO1_1 apart from ECON1_1; the file puts them in one block, and its last row repeats BIO1_1 there.
            School.Blocks(2, 2, 2);
            // A 'D' constraint keeps BIO1_1 apart from ECON1_1.
            Assert.True(new SubjectGroupConstraintBLL().InsertSubjectGroupConstraint(new SubjectGroupConstraint("BIO1_1", "ECON1_1", 'D')));
            string path = Csv(school, "blocks.csv", "Block 1,Block 2,Block 3", "BIO1_1,CHEM1_1,PHY1_1", "ECON1_1,ECON1_2,HIST1_1", "BIO1_1,,");
            // The count of layouts before the import, to show afterwards that none was added.
            int results = new GenerateTimeBlockBLL().QueryTimeBlockResults().Count;
            using FrmImportWizard wizard = new FrmImportWizard(FrmImportWizard.ImportDataType.TimeBlock);
            Assert.NotEqual(DialogResult.OK, OpenAndImport(wizard, () => wizard.OpenFile(path)));
            // Row errors in order: none on the first row, the constraint between BIO1_1 and
            // ECON1_1 on the second, the repeated group on the third.
            Assert.Equal(new[] { "", NORDENIX.RESOURCE.getMsg.getError("Err0409", "Group BIO1_1", "Group ECON1_1"), NORDENIX.RESOURCE.getMsg.getError("Err0019", "Elective Subject Group in the same block") },
                Pages.Find<DataGridView>(wizard, "dgvPreview").Rows.Cast<DataGridViewRow>().Select(row => row.ErrorText));
            // A file with row errors stores no layout.
            Assert.Equal(results, new GenerateTimeBlockBLL().QueryTimeBlockResults().Count);
        }

        [Fact]
        public void CloudSamsStudentFileImportsByEnglishNameAndFirstRank()
        {
            using School school = new School();
            // The header names 26 rank columns and 25 score columns after the seven student
            // columns, 58 in all.
            string ranks = string.Join(",", Enumerable.Range(1, 26).Select(i => "Rank_ATA" + i));
            string scores = string.Join(",", Enumerable.Range(1, 25).Select(i => "Score_ATA" + i));
            // Each student row gives 9 values and 49 more commas, 58 fields; the last line is 58
            // empty fields.
            string path = Csv(school, "cloudsams-students.csv", "Reg_Number,Student_Name_ENG,Student_Name_CHI,Gender,Class_Name,Class_Number,Next_School_Year_Class_Name," + ranks + "," + scores,
                "#S2021001,Chan Tai Man,陳大文,M,3A,1,4A,5,12" + new string(',', 24 + 25), "#S2021002,Lee Siu Ming,李小明,F,3A,2,4B,3,9" + new string(',', 24 + 25),
                new string(',', 6 + 26 + 25));
            // A file with a row missing its registration number is refused, and Import then stores none of its rows.
            string refused = Csv(school, "refused.csv", File.ReadAllLines(path).Take(3).Select(line => line.Replace("#S2021002", "")).ToArray());
            using (FrmImportStudent refusing = new FrmImportStudent())
                Assert.NotEqual(DialogResult.OK, OpenAndImport(refusing, () => refusing.OpenFile(refused)));
            // The refused import leaves the school's students as they were.
            Assert.Equal(School.Choices.Length, new StudentParticularBLL().GetStudentParticulars().Rows.Count);
            using FrmImportStudent form = new FrmImportStudent();
            Assert.Equal(DialogResult.OK, OpenAndImport(form, () => form.OpenFile(path)));
            // The import leaves exactly the file's two students: the school's students are no
            // longer there, and the empty row adds none.
            Assert.Equal(2, new StudentParticularBLL().GetStudentParticulars().Rows.Count);
            // The leading '#' is dropped from the student number, and the English name is the one
            // stored.
            Assert.Equal("Chan Tai Man", Student("S2021001")["Student_Name"]);
            // Rank takes the first rank column: the second student's Rank_ATA1 is 3, and 9 is in
            // Rank_ATA2.
            Assert.Equal("3", Student("S2021002")["Rank"].ToString());
        }

        [Fact]
        public void CloudSamsSubjectFileAddsElectiveSubjects()
        {
            using School school = new School();
            string path = Csv(school, "cloudsams-subjects.csv", "Subject_Code,Description_ENG,Description_CHI,Subject_Abbreviated_Name_ENG,Subject_Abbreviated_Name_CHI,Subject_Short_Name_ENG,Subject_Short_Name_CHI",
                "#GEOG,Geography,地理,GEOG,地理,Geog,地理", "#ICT,Information and Communication Technology,資訊及通訊科技,ICT,資通,ICT,資通");
            using FrmImportSubject form = new FrmImportSubject();
            Assert.Equal(DialogResult.OK, OpenAndImport(form, () => form.OpenFile(path)));
            // Stored subjects are read back as ElectiveSubject objects to check their codes.
            List<ElectiveSubject> subjects = new ElectiveSubjectBLL().GetElectiveSubjects().Rows.Cast<DataRow>().Select(row => new ElectiveSubject(row)).ToList();
            // The subject code is stored with its leading '#'.
            Assert.Contains(subjects, subject => subject.WebSAMSCode == "#GEOG");
            Assert.Contains(subjects, subject => subject.WebSAMSCode == "#ICT");
        }
    }
}
