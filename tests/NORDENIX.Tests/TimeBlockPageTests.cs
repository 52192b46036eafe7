/*
 * Exercises the time-block page's static jobs (generating layouts, confirming a layout, and
 * refusing stale groups) against the small school that `School` builds inside each test's using
 * block. Generated layouts are read back through `GenerateTimeBlockBLL` and checked against block
 * capacities, the 'S' and 'D' constraints, pinned assignments and the stored options. `Clashes`
 * recomputes a cost from the stored assignments to check the order in which layouts come out. The
 * confirmation test imports two layouts, confirms one after the other, then rebuilds the groups
 * without one group. The last test lowers a subject's group count through the Subject Groups page
 * and checks the constraints and later generations that follow.
 */
using System.Data;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Timeblock;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timeblock;
using NORDENIX.UI.Common.Control.DataGridViews;
using NORDENIX.UI.Timeblock;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The jobs of the time-block page through the code it runs, on the small school.</summary>
    public class TimeBlockPageTests
    {
        /// <summary>The expected number of students whose two first subjects meet in one block: each pair of their
        /// groups sharing a block counts the product of the groups' shares of their subjects' capacity.</summary>
        private static double Clashes(TimeBlockResult result)
        {
            // Maps each group code to its block; `ToDictionary` throws if a result lists one group
            // twice.
            Dictionary<string, string> layout = result.Assignments.ToDictionary(a => a.SubjectGroupCode, a => a.BlockCode);
            // A group's share is its capacity (`Item4`) over the summed capacity of every group of
            // its subject (`Item2`), so groups of 30 and 10 get 0.75 and 0.25.
            double Share((string, string, string, short) g) => (double)g.Item4 / School.Groups.Where(h => h.Item2 == g.Item2).Sum(h => h.Item4);
            // For each choice, `c[1]` and `c[2]` are the two first subjects, and every pair of
            // their groups placed in one block adds the product of the shares; two single-group
            // subjects sharing a block add 1. A group missing from the layout makes the lookup
            // throw.
            return School.Choices.Sum(c => School.Groups.Where(a => a.Item2 == c[1]).SelectMany(a => School.Groups.Where(b => b.Item2 == c[2] && layout[a.Item1] == layout[b.Item1]),
                (a, b) => Share(a) * Share(b)).Sum());
        }

        [Fact]
        public void GeneratedLayoutsKeepTheRulesAndAreScoredAndStored()
        {
            using (new School())
            {
                School.Blocks(3, 3, 2);
                SubjectGroupConstraintBLL constraints = new SubjectGroupConstraintBLL();
                // The assertions below show the meaning of the actions: 'S' keeps the two groups
                // in one block and 'D' keeps them apart, in every layout.
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("PHY1_1", "HIST1_1", 'S')));
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("BIO1_1", "ECON1_1", 'D')));
                // The pin carries `ECON1_2` into Block 1, and the result must keep both that block
                // and the `Pinned` flag.
                List<TimeBlockAssignment> pinned = new List<TimeBlockAssignment> { new TimeBlockAssignment(0, "ECON1_2", "Block 1", true) };

                // Asks for three layouts; the return is how many were made and stored, which may
                // be fewer, so only at least two are required below.
                int made = FrmGenerateAndMaintainTimeBlock.GenerateLayouts(3, pinned, AllocationAlgorithmOption.OnePass, AllocationDistributionOption.Evenly, new List<string> { "Block 3" }, null);

                List<TimeBlockResult> stored = new GenerateTimeBlockBLL().QueryTimeBlockResults().Values.ToList();
                SortedList<string, Block> blocks = new BlockBLL().GetSortedList();
                Assert.True(made >= 2);
                // Stored results are named Combination 1 to n in the order they were made.
                Assert.Equal(Enumerable.Range(1, made).Select(i => "Combination " + i), stored.Select(r => r.Name));
                foreach (TimeBlockResult result in stored)
                {
                    Dictionary<string, TimeBlockAssignment> layout = result.Assignments.ToDictionary(a => a.SubjectGroupCode);
                    // Every group of the school appears exactly once in each layout.
                    Assert.Equal(School.Groups.Select(g => g.Item1).OrderBy(g => g), layout.Keys.OrderBy(g => g));
                    // No block holds more groups than its `NumberOfClasses`.
                    Assert.All(layout.Values.GroupBy(a => a.BlockCode), b => Assert.True(b.Count() <= blocks[b.Key].NumberOfClasses));
                    Assert.Equal(new[] { true, true, true, true, true }, new[] { layout["PHY1_1"].BlockCode == layout["HIST1_1"].BlockCode,
                        layout["BIO1_1"].BlockCode != layout["ECON1_1"].BlockCode, layout["ECON1_2"].BlockCode == "Block 1", layout["ECON1_2"].Pinned,
                        layout["ECON1_1"].BlockCode != layout["ECON1_2"].BlockCode });
                    // The chosen options are stored as the strings "1" and "2", and the compulsory
                    // block list as its one name.
                    Assert.Equal(new object[] { "1", "2", "Block 3", TimeBlockResult.ResultStatus.ReadyToDisplay },
                        new object[] { result.AlgorithmChoice, result.SubjectGroupDistribution, result.CompulsoryBlock, result.Status });
                    // Scored by a simulated allocation: a share of the students' top choices met, as a percentage.
                    Assert.InRange(result.SatisfactionRate.Value, 1, 100);
                    Assert.NotNull(result.Rating);
                }
                // No two stored layouts place every group in the same blocks.
                Assert.Equal(made, stored.Select(r => string.Join(",", r.Assignments.OrderBy(a => a.SubjectGroupCode).Select(a => a.BlockCode))).Distinct().Count());
                // The solver hands out the layouts cheapest first.
                Assert.True(Clashes(stored[0]) <= Clashes(stored[1]));
                // Two groups of one subject cannot share a block: no layout is made.
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("ECON1_1", "ECON1_2", 'S')));
                // This is reported as a count of zero, not as an exception, with no pins and no
                // compulsory blocks.
                Assert.Equal(0, FrmGenerateAndMaintainTimeBlock.GenerateLayouts(1, new List<TimeBlockAssignment>(), AllocationAlgorithmOption.OnePass, AllocationDistributionOption.Evenly, new List<string>(), null));
            }
        }

        [Fact]
        public void ConfirmingALayoutGivesTheGroupsItsBlocksAndUnconfirmsTheOther()
        {
            using (new School())
            {
                GenerateTimeBlockBLL timeBlocks = new GenerateTimeBlockBLL();
                string[] columns = { "Block 1", "Block 2", "Block 3" };
                // Each column is a block and each row cell names a group in it, so this table puts
                // `BIO1_1` and `ECON1_1` in Block 1.
                timeBlocks.Import(School.Table(columns, new object[] { "BIO1_1", "CHEM1_1", "PHY1_1" }, new object[] { "ECON1_1", "ECON1_2", "HIST1_1" }), p => { });
                timeBlocks.Import(School.Table(columns, new object[] { "CHEM1_1", "PHY1_1", "BIO1_1" }, new object[] { "HIST1_1", "ECON1_1", "ECON1_2" }), p => { });
                Dictionary<int, TimeBlockResult> imported = timeBlocks.QueryTimeBlockResults();
                // Imports are keyed 1 and 2 in the order imported and get the status `Imported`.
                Assert.Equal(new[] { "Combination 1 Imported", "Combination 2 Imported" }, imported.Values.Select(r => r.Name + " " + r.Status));
                // The first import's cells match the blocks that `School.Groups` gives in `Item3`.
                Assert.Equal(School.Groups.Select(g => g.Item1 + " " + g.Item3).OrderBy(g => g), imported[1].Assignments.Select(a => a.SubjectGroupCode + " " + a.BlockCode).OrderBy(g => g));

                // Confirming 2 and then 1 must leave only 1 confirmed and the groups holding
                // layout 1's blocks, which shows that a confirmation unconfirms the other layout.
                FrmGenerateAndMaintainTimeBlock.ConfirmTimeBlockResult(2);
                FrmGenerateAndMaintainTimeBlock.ConfirmTimeBlockResult(1);

                Dictionary<int, TimeBlockResult> results = timeBlocks.QueryTimeBlockResults();
                Assert.Equal(new[] { true, false }, new[] { results[1].IsConfirmed, results[2].IsConfirmed });
                Assert.Equal(results[1].Assignments.Select(a => a.SubjectGroupCode + " " + a.BlockCode).OrderBy(a => a),
                    new SubjectGroupBLL().GetSortedList().Values.Select(g => g.SubjectGroupCode + " " + g.BlockCode).OrderBy(a => a));

                // ECON1_2 removed, as the Subject Groups page rebuilds the groups: layout 2 names it, so it is refused
                // and layout 1 stays confirmed, its blocks with the groups.
                SubjectGroupBLL groups = new SubjectGroupBLL();
                // The kept groups still carry the block codes from layout 1, so reinserting them
                // keeps those blocks.
                List<SubjectGroup> kept = groups.GetSortedList().Values.Where(g => g.SubjectGroupCode != "ECON1_2").ToList();
                groups.DeleteAllSubjectGroups();
                Assert.True(kept.All(groups.InsertSubjectGroup));
                // The refusal must come before any change, as the next two checks show that layout
                // 1 and the groups' blocks are untouched.
                Assert.Throws<NORDENIXExclamationException>(() => FrmGenerateAndMaintainTimeBlock.ConfirmTimeBlockResult(2));
                Assert.True(timeBlocks.QueryTimeBlockResults()[1].IsConfirmed);
                Assert.Equal(kept.Select(g => g.BlockCode), groups.GetSortedList().Values.Select(g => g.BlockCode));
            }
        }

        [Fact]
        public void FewerGroupsDropTheConstraintsOfTheGroupsGoneAndLayoutsStillGenerate()
        {
            // The page is disposed before the school.
            using (new School())
            using (frmSubjectGroupSetup page = new frmSubjectGroupSetup())
            {
                SubjectGroupConstraintBLL constraints = new SubjectGroupConstraintBLL();
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("PHY1_1", "HIST1_1", 'S')));
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("BIO1_1", "ECON1_2", 'D')));
                // The blocks are set after the constraints, so the page works from this block
                // setup when it saves.
                School.Blocks(2, 2, 1);
                page.Show();
                // ECON1 down to one group, typed in the subjects' grid; the page's Save shows its success box, which
                // the timer closes.
                NORDENIXDataGridView subjects = page.GetAllChildren(page).OfType<NORDENIXDataGridView>().Single(grid => grid.Name == "dgvSubjects");
                // The value is set as a string, as typed input would be.
                subjects.Rows.Cast<DataGridViewRow>().Single(row => row.Cells[0].Value.ToString() == "ECON1").Cells["colNoOfGroups"].Value = "1";
                Assert.True(Pages.Save(page));

                // Only the constraint that names `ECON1_2` is dropped; the one on surviving groups
                // stays.
                Assert.Equal(new[] { "PHY1_1 HIST1_1 S" }, constraints.GetSubjectGroupConstraints().Rows.Cast<DataRow>()
                    .Select(row => row["Subject_Group_Code_1"] + " " + row["Subject_Group_Code_2"] + " " + row["Action"]));
                // With `ECON1_2` gone and its constraint dropped, one layout is asked for and
                // made.
                Assert.Equal(1, FrmGenerateAndMaintainTimeBlock.GenerateLayouts(1, new List<TimeBlockAssignment>(), AllocationAlgorithmOption.OnePass,
                    AllocationDistributionOption.Evenly, new List<string>(), null));
                // ECON1_2 pinned in a layout made before is refused with a message, not the solver's missing key.
                Assert.Throws<NORDENIXExclamationException>(() => FrmGenerateAndMaintainTimeBlock.GenerateLayouts(1, new List<TimeBlockAssignment> { new TimeBlockAssignment(0, "ECON1_2", "Block 1", true) },
                    AllocationAlgorithmOption.OnePass, AllocationDistributionOption.Evenly, new List<string>(), null));
            }
        }
    }
}
