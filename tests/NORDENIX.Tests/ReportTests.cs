/*
 * Runs two of the program's report paths while a timer answers the modal dialogs. A small BaseForm
 * subclass exports two rows to .xlsx and .xls, and NPOI reads each file back. The timetable print
 * panel is shown on a School file with allocations and an imported timetable, and a student is
 * then selected in its student grid. The helpers walk the control tree recursively to find
 * buttons, combo boxes and grids by text, name or bound table name. The timer is started before
 * the blocking call because the dialogs run their own message loop, and the test waits inside that
 * loop.
 */
using System.Data;
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.BLL.Timetable;
using NORDENIX.MODEL.Main;
using NORDENIX.UI;
using NORDENIX.UI.Common.Control.PromptBoxes;
using NORDENIX.UI.Timetable;
using NPOI.SS.UserModel;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace NORDENIX.Tests
{
    /// <summary>The report jobs the program runs through the report viewer: a page's table exported to Excel, and
    /// the timetable print's per-student sub-report.</summary>
    public class ReportTests
    {
        /// <summary>
        /// An export row with two columns. The indexer answers by header text and returns Units for
        /// any key other than "Student Number".
        /// </summary>
        private sealed class Row : BaseForm.ExportReportRow
        {
            public Row(string studentNumber, int units)
            {
                StudentNumber = studentNumber;
                Units = units;
            }

            public string StudentNumber { get; }

            public int Units { get; }

            public object this[string key] => key == "Student Number" ? StudentNumber : Units;
        }

        private sealed class Page : BaseForm
        {
            /// <summary>
            /// Gives access to the protected ExportTableReport with fixed headers, the report name
            /// "Rows" and the data source name NORDENIX_UI_Rows.
            /// </summary>
            public void Export(params Row[] rows) => ExportTableReport(new[] { "Student Number", "Units" }, "Rows", "NORDENIX_UI_Rows", rows);
        }

        /// <summary>Answers the modal dialogs the way a user would: the save dialog gets the path, the message box OK.</summary>
        private static System.Windows.Forms.Timer Answer(string path)
        {
            // Ticks every 200 ms, so each tick handles whichever modal forms are open at that
            // moment: the save dialog first, the prompt box after it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a copy first, because closing a form changes OpenForms during the
                // loop.
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Setting DialogResult on a modal form closes it, which answers the prompt box
                    // with OK.
                    if (form is NORDENIXPromptBox)
                        form.DialogResult = System.Windows.Forms.DialogResult.OK;
                    else
                    {
                        // Any other modal form is taken to be the save dialog. Its name box is
                        // found by the report name "Rows" and given the full path.
                        Controls(form).OfType<System.Windows.Forms.ComboBox>().First(c => c.Text == "Rows").Text = path;
                        Controls(form).OfType<System.Windows.Forms.Button>().First(b => b.Text == "Save").PerformClick();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control parent)
        {
            // A depth-first walk that returns each control before its children.
            return parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => Controls(c).Prepend(c));
        }

        [Fact]
        public void ExcelExportOfAPageWritesItsRowsReadableBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nordenix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Each format is exported and read back in turn, in the same folder.
                foreach (string extension in new[] { ".xlsx", ".xls" })
                {
                    string path = Path.Combine(folder, "rows" + extension);
                    using (Page page = new Page())
                    using (Answer(path))
                        page.Export(new Row("S1", 2), new Row("S2", 3));
                    using (FileStream stream = File.OpenRead(path))
                    {
                        ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                        // Row 0 holds the headers with their spaces removed, so "Student Number"
                        // becomes StudentNumber. Each later row joins its cell values with "|".
                        Assert.Equal(new[] { "StudentNumber|Units", "S1|2", "S2|3" }, Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => string.Join("|", sheet.GetRow(r).Cells)));
                    }
                }
            }
            finally
            {
                // Runs even when an assert fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SelectingAStudentInTheTimetablePrintShowsHisTimetable()
        {
            using (new School())
            {
                StudentAllocationResultBLL results = new StudentAllocationResultBLL();
                // S1 gets BIO1_1 and CHEM1_1, and S2 gets ECON1_1 and CHEM1_1. Each call is
                // asserted to succeed.
                foreach ((string student, string group) in new[] { ("S1", "BIO1_1"), ("S1", "CHEM1_1"), ("S2", "ECON1_1"), ("S2", "CHEM1_1") })
                    Assert.True(results.Allocate(student, group, new List<SubjectGroup>(), false));
                // Class 4A, the students' next-year class: a lesson for all, then two blocks of two groups each.
                new TimetableDetailBLL().Import(School.Table(new[] { "Timetable ID", "Block Code", "Subject Group Code", "Subject Description", "Subject Code", "Class Code", "Day Number",
                    "Day Order", "Class Length", "Start Hour", "Start Minute", "End Hour", "End Minute", "Duration", "Room Code", "Teacher Code" },
                    new object[] { "TT1", "", "", "Chinese", "CHI", "4A", "1", "0", "1", "8", "30", "9", "10", "40", "R1", "T1" },
                    new object[] { "TT1", "Block_1", "BIO1_1", "Biology", "0BIO1", "4A", "1", "0", "1", "10", "0", "10", "40", "40", "RB", "TB" },
                    new object[] { "TT1", "Block_1", "ECON1_1", "Economics", "0ECON1", "4A", "1", "0", "1", "10", "0", "10", "40", "40", "RE", "TE" },
                    new object[] { "TT1", "Block_2", "CHEM1_1", "Chemistry", "0CHEM1", "4A", "1", "0", "1", "11", "0", "11", "40", "40", "RC", "TC" },
                    new object[] { "TT1", "Block_2", "ECON1_2", "Economics", "0ECON1", "4A", "1", "0", "1", "11", "0", "11", "40", "40", "RE2", "TE2" }), p => { });
                // As the timetable page hosts the panel: the BLLs and the timetable cache handed in.
                PrintTimeTablePanel panel = new PrintTimeTablePanel { TimetableHeaderBLL = new TimetableHeaderBLL(), TimetableDetailBLL = new TimetableDetailBLL(),
                    ElectiveSubjectBLL = new ElectiveSubjectBLL(), SubjectGroupBLL = new SubjectGroupBLL(), MasterTimeTable = new Dictionary<string, DataTable>() };
                // A plain form hosts the panel so that its controls are created and shown.
                using (Form form = new Form())
                {
                    form.Controls.Add(panel);
                    form.Show();
                    // Print preview fills the grids behind the report. They are found by the names
                    // of their tables.
                    Controls(panel).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "btnPrintPreview").PerformClick();
                    System.Windows.Forms.DataGridView students = Grids(panel, "NORDENIX_UI_Report_Student").Single();
                    // Making S2's row current selects S2, and the cell table then holds only his
                    // lessons.
                    students.CurrentCell = students.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Single(r => r.Cells["StudentNumber"].Value.ToString() == "S2").Cells[0];
                    DataTable cells = (DataTable)Grids(panel, "NORDENIX_UI_Report_Cell").Single().DataSource;
                    // Expected are the Chinese lesson for the whole class, S2's ECON1_1 in Block_1
                    // and CHEM1_1 in Block_2, but not BIO1_1 or ECON1_2. Each line shows the time
                    // as HH:mm-HH:mm, the subject's short name, the teacher and the room.
                    Assert.Equal(new[] { "08:30-09:10 Chinese, T1, R1", "10:00-10:40 ECON, TE, RE", "11:00-11:40 CHEM, TC, RC" },
                        cells.Rows.Cast<DataRow>().Select(r => r["HeaderText"] + " " + r["Content"]));
                }
            }
        }

        private static IEnumerable<System.Windows.Forms.DataGridView> Grids(System.Windows.Forms.Control parent, string dataSourceName)
        {
            // Keeps the grids bound to a DataTable with the given TableName and skips grids bound
            // to anything else.
            return Controls(parent).OfType<System.Windows.Forms.DataGridView>().Where(g => (g.DataSource as DataTable)?.TableName == dataSourceName);
        }
    }
}
