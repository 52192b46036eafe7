using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.BLL.Timetable;
using NORDENIX.UI.Timetable;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The timetable page's jobs on the small school, through the page and the panels it hosts: the
    /// CloudSAMS exports of the time blocks and of the allocation results, and the export of imported timetables.</summary>
    public class TimetablePageTests
    {
        /// <summary>Opens the page and shows each tab once, so that every panel loads as it does for the user.</summary>
        private static FrmStudentTimeTable OpenPage()
        {
            FrmStudentTimeTable page = new FrmStudentTimeTable();
            page.Show();
            TabControl tabs = Pages.Find<TabControl>(page, "tabTimeTable");
            for (int i = tabs.TabCount - 1; i >= 0; i--)
            {
                tabs.SelectedIndex = i;
                Application.DoEvents();
            }
            return page;
        }

        // Student, group, the priority of its subject.
        private static readonly (string, string, int)[] Taken = { ("S1", "BIO1_1", 1), ("S1", "CHEM1_1", 2), ("S4", "PHY1_1", 1), ("S4", "ECON1_2", 2) };

        private static void Allocate()
        {
            Assert.True(new StudentAllocationResultBLL().Allocate(Taken.GroupBy(t => t.Item1).ToDictionary(s => s.Key, s => s.ToDictionary(t => t.Item2, t => t.Item3)), false));
        }

        private static string[] Lines(StringWriter writer)
        {
            return writer.ToString().Split(new[] { writer.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void CloudSAMSExportsWriteTheGroupsInTheirBlocksAndTheStudentsGroupsWithTheTypedYear()
        {
            using (new School())
            {
                Allocate();
                using (FrmStudentTimeTable page = OpenPage())
                {
                    ExportResultsToWebSAMSPanel timeBlocks = Pages.Find<ExportResultsToWebSAMSPanel>(page, "exportTimeBlockPanel");
                    ExportResultsToWebSAMSPanel allocation = Pages.Find<ExportResultsToWebSAMSPanel>(page, "exportAllocationPanel");
                    Pages.Find<TextBox>(timeBlocks, "txtSchoolYear").Text = " 2027";
                    Pages.Find<TextBox>(allocation, "txtSchoolYear").Text = "2027";

                    StringWriter writer = new StringWriter();
                    timeBlocks.GetTimeBlockReportCells(",", writer).ToList();
                    Assert.Equal("\"NORDENIX_Subject_Group_Code\",\"NORDENIX_Combined_Science_Code\",\"NORDENIX_Time_Block\",\"Subject_Code\",\"NORDENIX_Combined_Science_Subject_Description\",\"School_Year\",\"School_Level\",\"School_Session\",\"Class_Level\"", Lines(writer)[0]);
                    Assert.Equal(School.Groups.Select(g => $"\"{g.Item1}\",\"\",\"{g.Item3.Replace(' ', '_')}\",\"0{g.Item2}\",\"\",2027,\"3\",\"3\",\"S4\"").OrderBy(l => l), Lines(writer).Skip(1).OrderBy(l => l));

                    writer = new StringWriter();
                    MethodInfo allocationCells = typeof(ExportResultsToWebSAMSPanel).GetMethod("GetAllocationReportCells", BindingFlags.NonPublic | BindingFlags.Instance);
                    ((IEnumerable<ExportResultsToWebSAMSPanel.ExportAllocationResultsToStudentsCell>)allocationCells.Invoke(allocation, new object[] { ",", writer })).ToList();
                    Assert.Equal(",\"Student_Number\",\"Subject_Sub_Group_Code\",\"Subject_Group_Code\",\"Subject_Code\",\"MOI\",\"School_Year\",\"School_Level\",\"School_Session\",\"Class_Level\"", Lines(writer)[0]);
                    Assert.Equal(Taken.Select(t => (t.Item1, School.Groups.Single(g => g.Item1 == t.Item2))).Select(t => $",\"#{t.Item1}\",\"{t.Item2.Item1}\",\"{t.Item2.Item3}\",\"0{t.Item2.Item2}\",\"1\",\"2027\",\"3\",\"3\",\"S4\"").OrderBy(l => l),
                        Lines(writer).Skip(1).OrderBy(l => l));
                }
            }
        }

        [Fact]
        public void AnImportedTimetableIsShownAndExportedUnderTheImportsHeaders()
        {
            using (new School())
            {
                // Without an allocation result the allocation export's tab shows a message box as it loads.
                Allocate();
                // A lesson of each group for class 4A, every value of a row a different one.
                string[] columns = { "Timetable ID", "Block Code", "Subject Group Code", "Subject Description", "Subject Code", "Class Code", "Day Number", "Day Order",
                    "Class Length", "Start Hour", "Start Minute", "End Hour", "End Minute", "Duration", "Room Code", "Teacher Code" };
                DataTable table = School.Table(columns, School.Groups.Select((g, i) => new object[] { "TT", g.Item3.Replace(' ', '_'), g.Item1, "Group " + g.Item1, "0" + g.Item2, "4A", "D2", "2",
                    "1", (8 + i).ToString(), "5", (9 + i).ToString(), "45", "100", "R" + g.Item1, "T" + g.Item1 }).ToArray());
                new TimetableDetailBLL().Import(table, p => { });
                using (FrmStudentTimeTable page = OpenPage())
                {
                    // The one timetable is shown at once, and exported, under the import's own headers.
                    ManageTimeTablePanel manage = Pages.Find<ManageTimeTablePanel>(page, "manageTimeTablePanel");
                    DataGridView grid = Pages.Find<DataGridView>(manage, "dgvTimeTable");
                    IEnumerable<string> imported = table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).OrderBy(l => l);
                    Assert.Equal(imported, grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", columns.Select(c => r.Cells[grid.Columns.Cast<DataGridViewColumn>().Single(h => h.HeaderText == c).Index].Value))).OrderBy(l => l));
                    Assert.Equal(imported, manage.GetRows().Select(r => string.Join("|", columns.Select(c => r[c]))).OrderBy(l => l));
                    // Two timetables imported: the print tab has none chosen, and no preview to ask for.
                    foreach (DataRow row in table.Rows)
                        row["Timetable ID"] = "TT" + table.Rows.IndexOf(row) % 2;
                    Button preview = Pages.Find<Button>(page, "btnPrintPreview");
                    Assert.True(preview.Enabled);
                    new TimetableDetailBLL().Import(table, p => { });
                    manage.TimetableImported();
                    Assert.False(preview.Enabled);
                }
            }
        }
    }
}
