/*
 * Edits S7's line on the student-options grid and saves it, then imports the same line through
 * StudentSelectedOptionBLL. The test checks that both paths leave the same stored choices. Choices
 * flattens a student's stored options and combinations into sorted strings so that the two results
 * can be compared.
 */
using System.Data;
using System.Windows.Forms;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.MODEL.Preference;
using NORDENIX.UI.Common.Control.DataGridViews;
using NORDENIX.UI.Preference;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The student-options page on the small school.</summary>
    public class StudentOptionsPageTests
    {
        /// <summary>A student's stored choices, each combination with the option its row hangs on.</summary>
        private static List<string> Choices(string student)
        {
            // Each combination row points to its option row by SelectedOptionID. Single fails if
            // that id is missing or appears twice.
            List<StudentSelectedOption> options = new StudentSelectedOptionBLL().GetStudentSelectedOptionsByStudentEnum(student).ToList();
            return options.Select(o => o.OptionCode + " " + o.Priority)
                .Concat(new StudentSelectedCombineOptionBLL().GetStudentSelectedCombineOptionsByStudentEnum(student)
                    .Select(c => options.Single(o => o.SelectedOptionID == c.SelectedOptionID).OptionCode + " " + c.CombineOptionCode + " " + c.Prioritize))
                .OrderBy(line => line).ToList();
        }

        [Fact]
        public void SavingAStudentsLineWritesTheRowsTheImportWritesForIt()
        {
            string[] columns = { "2Sci", "(2Sci)BIO1+CHEM1", "(2Sci)CHEM1+PHY1", "BIO1", "CHEM1", "PHY1", "HIST1", "ECON1" };
            // The line mixes numbers, blanks, a 0 and an "x". After saving, only 2Sci, its two
            // combinations and HIST1 remain, with their priorities renumbered: 2Sci 5 becomes 1,
            // combinations 9 and 3 become 2 and 1, and HIST1 7 becomes 2.
            string[] line = { "5", "9", "3", "", "0", "", "7", "x" };
            using (new School())
            using (frmStudentSelectedOptions page = new frmStudentSelectedOptions())
            {
                page.Show();
                DataGridView grid = page.GetAllChildren(page).OfType<NORDENIXDataGridView>().Single();
                DataGridViewRow s7 = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Student_Number"].Value.ToString() == "S7");
                // Before the edit, the grid shows the line School imported for S7.
                Assert.Equal(new[] { "1", "1", "2", "", "", "", "2", "" }, columns.Select(c => s7.Cells[c].Value.ToString()));

                for (int i = 0; i < columns.Length; i++)
                    s7.Cells[columns[i]].Value = line[i];
                Assert.True(page.saveAction());
                List<string> saved = Choices("S7");

                // The import overwrites S7 with the same line, so the next read shows what the
                // import writes.
                new StudentSelectedOptionBLL().Import(School.Table(new[] { "Student No." }.Concat(columns).ToArray(), new object[] { "S7" }.Concat(line).ToArray()), p => { });
                Assert.Equal(new[] { "2Sci (2Sci)BIO1+CHEM1 2", "2Sci (2Sci)CHEM1+PHY1 1", "2Sci 1", "HIST1 2" }, saved);
                Assert.Equal(Choices("S7"), saved);
            }
        }
    }
}
