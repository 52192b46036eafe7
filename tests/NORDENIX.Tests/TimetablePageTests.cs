using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.UI.Timetable;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The timetable page's jobs on the small school, through the page and the panels it hosts: the
    /// CloudSAMS exports of the time blocks and of the allocation results, and the export of imported timetables.</summary>
    public class TimetablePageTests
    {
        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Opens the page and shows each tab once, so that every panel loads as it does for the user.</summary>
        private static FrmStudentTimeTable OpenPage()
        {
            FrmStudentTimeTable page = new FrmStudentTimeTable();
            page.Show();
            TabControl tabs = Find<TabControl>(page, "tabTimeTable");
            for (int i = tabs.TabCount - 1; i >= 0; i--)
            {
                tabs.SelectedIndex = i;
                Application.DoEvents();
            }
            return page;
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
                // Student, group, the priority of its subject.
                (string, string, int)[] taken = { ("S1", "BIO1_1", 1), ("S1", "CHEM1_1", 2), ("S4", "PHY1_1", 1), ("S4", "ECON1_2", 2) };
                Assert.True(new StudentAllocationResultBLL().Allocate(taken.GroupBy(t => t.Item1).ToDictionary(s => s.Key, s => s.ToDictionary(t => t.Item2, t => t.Item3)), false));
                using (FrmStudentTimeTable page = OpenPage())
                {
                    ExportResultsToWebSAMSPanel timeBlocks = Find<ExportResultsToWebSAMSPanel>(page, "exportTimeBlockPanel");
                    ExportResultsToWebSAMSPanel allocation = Find<ExportResultsToWebSAMSPanel>(page, "exportAllocationPanel");
                    Find<TextBox>(timeBlocks, "txtSchoolYear").Text = " 2027";
                    Find<TextBox>(allocation, "txtSchoolYear").Text = "2027";

                    StringWriter writer = new StringWriter();
                    timeBlocks.GetTimeBlockReportCells(",", writer).ToList();
                    Assert.Equal("\"NORDENIX_Subject_Group_Code\",\"NORDENIX_Combined_Science_Code\",\"NORDENIX_Time_Block\",\"Subject_Code\",\"NORDENIX_Combined_Science_Subject_Description\",\"School_Year\",\"School_Level\",\"School_Session\",\"Class_Level\"", Lines(writer)[0]);
                    Assert.Equal(School.Groups.Select(g => $"\"{g.Item1}\",\"\",\"{g.Item3.Replace(' ', '_')}\",\"0{g.Item2}\",\"\",2027,\"3\",\"3\",\"S4\"").OrderBy(l => l), Lines(writer).Skip(1).OrderBy(l => l));

                    writer = new StringWriter();
                    MethodInfo allocationCells = typeof(ExportResultsToWebSAMSPanel).GetMethod("GetAllocationReportCells", BindingFlags.NonPublic | BindingFlags.Instance);
                    ((IEnumerable<ExportResultsToWebSAMSPanel.ExportAllocationResultsToStudentsCell>)allocationCells.Invoke(allocation, new object[] { ",", writer })).ToList();
                    Assert.Equal(",\"Student_Number\",\"Subject_Sub_Group_Code\",\"Subject_Group_Code\",\"Subject_Code\",\"MOI\",\"School_Year\",\"School_Level\",\"School_Session\",\"Class_Level\"", Lines(writer)[0]);
                    Assert.Equal(taken.Select(t => (t.Item1, School.Groups.Single(g => g.Item1 == t.Item2))).Select(t => $",\"#{t.Item1}\",\"{t.Item2.Item1}\",\"{t.Item2.Item3}\",\"0{t.Item2.Item2}\",\"1\",\"2027\",\"3\",\"3\",\"S4\"").OrderBy(l => l),
                        Lines(writer).Skip(1).OrderBy(l => l));
                }
            }
        }
    }
}
