/*
 * Drives the Student Particulars and Subject Information pages against a fresh School file. Each
 * test shows a page, edits the DataTable behind a named grid, runs Save with its message box
 * closed by Pages, then reads the stored rows back through the BLLs. Editing the bound tables
 * takes the place of typing into cells. The delete goes through the page's own button handler so
 * that the page's own row handling is used. One test checks the order of offered options without
 * opening a page.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.MODEL.Preparation;
using NORDENIX.UI;
using NORDENIX.UI.Common.Control.DataGridViews;
using NORDENIX.UI.Preparation;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The Student Particulars and Subject Information pages on the small school: rows added, changed and
    /// deleted in their grids, then the page's own Save.</summary>
    public class PreparationPageTests
    {
        /// <summary>
        /// Finds a grid by its control name among all of the page's children. Single fails the test
        /// if the name is missing or appears twice.
        /// </summary>
        private static NORDENIXDataGridView Grid(BaseForm page, string name) =>
            page.GetAllChildren(page).OfType<NORDENIXDataGridView>().Single(grid => grid.Name == name);

        /// <summary>
        /// The cast fails if the grid is not bound to a DataTable.
        /// </summary>
        private static DataTable Rows(BaseForm page, string grid) => (DataTable)Grid(page, grid).DataSource;

        /// <summary>
        /// Sets the named columns only. Every other column keeps what NewRow put there.
        /// </summary>
        private static DataRow Add(DataTable table, params (string, object)[] values)
        {
            DataRow row = table.NewRow();
            foreach ((string column, object value) in values)
                row[column] = value;
            table.Rows.Add(row);
            return row;
        }

        [Fact]
        public void StudentPageSavesAddedChangedAndDeletedStudents()
        {
            // Inner usings are disposed first, so the page closes while its School file is still
            // the current one.
            using (new School())
            using (frmStudentPaticular page = new frmStudentPaticular())
            {
                page.Show();
                DataTable students = Rows(page, "dgvStudentParticulars");
                // S1's name is changed in place in the bound table, as an edited cell would change
                // it.
                students.Select("Student_Number = 'S1'")[0]["Student_Name"] = "Chan Tai Man";
                // Deleted as the Delete button deletes the row that holds the current cell.
                NORDENIXDataGridView grid = Grid(page, "dgvStudentParticulars");
                // The current cell chooses the row to delete. The handler is private, so it is
                // called by reflection with a null sender.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(row => row.Cells["Student_Number"].Value.ToString() == "S2").Cells[0];
                typeof(frmStudentPaticular).GetMethod("btnDelete_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
                // The number of electives is left to the file's usual 2.
                Add(students, ("Student_Number", "S8"), ("Student_Name", "Lee Siu Ling"), ("Gender", "f"), ("Class", "3B"), ("Rank", 8));
                // Save shows a box, which Pages closes after 3 s so the test does not stay
                // blocked.
                Assert.True(Pages.Save(page));

                SortedList<string, StudentParticular> saved = new StudentParticularBLL().GetSortedList();
                Assert.Equal("Chan Tai Man", saved["S1"].StudentName);
                Assert.False(saved.ContainsKey("S2"));
                // Deleting a student also removes his selected options, so S2 has none left.
                Assert.Empty(new StudentSelectedOptionBLL().GetStudentSelectedOptionsByStudentEnum("S2"));
                // The lower-case "f" is stored as Gender.F, and the elective count comes back as 2
                // although the row never set it.
                Assert.Equal((Gender.F, "3B", 8, 2), (saved["S8"].Gender, saved["S8"].Class, saved["S8"].Rank, saved["S8"].NumberOfUnit));
            }
        }

        [Fact]
        public void SubjectPageSavesNewSubjectsTheirOptionAndACombinationOfSubjectsWithoutGroups()
        {
            using (new School())
            using (frmOfferSubject page = new frmOfferSubject())
            {
                page.Show();
                DataTable subjects = Rows(page, "dgvElectiveSubjects");
                // MOI is the string "2" here and is stored as the char '2'.
                Add(subjects, ("Elective_Subject_Code", "GEOG2"), ("Short_Name", "Geog"), ("Description", "Geography"), ("MOI", "2"), ("Seq", 5));
                Add(subjects, ("Elective_Subject_Code", "ICT2"), ("Short_Name", "ICT"), ("Description", "ICT"), ("MOI", "2"), ("Seq", 6));
                // An option that carries the subject's own code is offered. The save stores it as
                // type S, linked to GEOG2.
                Add(Rows(page, "dgvOfferOptions"), ("Option_Code", "GEOG2"), ("Description", "Geography"), ("Elective_Subject_Code", "GEOG2"), ("Offer", true));
                Add(Rows(page, "dgvCombineOptions"), ("Combine_Option_Code", "(2Sci)GEOG2+ICT2"), ("Description", "Geography + ICT"), ("Elective_Subjects", "GEOG2 + ICT2"));
                Assert.True(Pages.Save(page));

                ElectiveSubject geography = new ElectiveSubjectBLL().GetElectiveSubjectByElectiveSubjectCode("GEOG2");
                // Subjects added on the page are stored as school-defined, of type N and enabled.
                Assert.Equal((DefinedBy.School, ElectiveSubjectType.N, '2', true), (geography.DefinedBy, geography.Type, geography.MOI, geography.Enable));
                OfferOption option = new OfferOptionBLL().GetOfferOptionByOptionCode("GEOG2");
                Assert.Equal((OfferOptionType.S, "GEOG2", true), (option.Type, option.ElectiveSubjectCode, option.Offer));
                CombineOption combination = new CombineOptionBLL().GetCombineOptionByCombineOptionCode("(2Sci)GEOG2+ICT2");
                // The saved combination belongs to 2Sci and counts 2 subjects, although neither
                // value was typed into the row.
                Assert.Equal(("2Sci", 2), (combination.OptionCode, combination.SubjectCount));
                // The stored subject list of the combination is GEOG2 then ICT2, split from the
                // Elective_Subjects text.
                Assert.Equal(new[] { "GEOG2", "ICT2" }, new CombineOptionTreeBLL().GetElectiveSubjectListDictionary()["(2Sci)GEOG2+ICT2"]);
            }
        }

        /// <summary>The option form prints the first offered option's row as the combined option's.</summary>
        [Fact]
        public void OfferedOptionsListTheCombinedOptionFirst()
        {
            // The School file offers 2Sci alongside its five subjects, and the 2Sci row comes
            // first.
            using (new School())
                Assert.Equal("2Sci", new OfferOptionBLL().GetOfferOptionsAndShortName().Rows[0]["Option_Code"]);
        }

        [Fact]
        public void SubjectPageKeepsNoCombinationWhoseSubjectsShareTheirOnlyBlock()
        {
            using (new School())
            using (frmOfferSubject page = new frmOfferSubject())
            {
                page.Show();
                // PHY1 and HIST1 each have one group, both in Block 3.
                Add(Rows(page, "dgvCombineOptions"), ("Combine_Option_Code", "(2Sci)PHY1+HIST1"), ("Description", "Physics + History"), ("Elective_Subjects", "PHY1+HIST1"));
                // Save returns false and writes nothing of the combination: neither its row nor
                // its subject list.
                Assert.False(Pages.Save(page));

                Assert.DoesNotContain("(2Sci)PHY1+HIST1", new CombineOptionBLL().GetCombineOptions().Rows.Cast<DataRow>().Select(row => row["Combine_Option_Code"].ToString()));
                Assert.False(new CombineOptionTreeBLL().GetElectiveSubjectListDictionary().ContainsKey("(2Sci)PHY1+HIST1"));
            }
        }
    }
}
