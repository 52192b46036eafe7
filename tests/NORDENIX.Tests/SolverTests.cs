using System.ComponentModel;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.BLL.Timeblock;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timeblock;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The jobs of the native solver, called through the BLL on the small school.</summary>
    public class SolverTests
    {
        /// <summary>The expected number of students whose two first subjects meet in one block: each pair of their
        /// groups sharing a block counts the product of the groups' shares of their subjects' capacity.</summary>
        private static double Clashes(Dictionary<string, string> layout)
        {
            double Share((string, string, string, short) g) => (double)g.Item4 / School.Groups.Where(h => h.Item2 == g.Item2).Sum(h => h.Item4);
            return School.Choices.Sum(c => School.Groups.Where(a => a.Item2 == c[1]).SelectMany(a => School.Groups.Where(b => b.Item2 == c[2] && layout[a.Item1] == layout[b.Item1]),
                (a, b) => Share(a) * Share(b)).Sum());
        }

        [Fact]
        public void TimeBlockLayoutsKeepEveryRuleAndComeCheapestFirst()
        {
            using (new School())
            {
                // Blocks of 3, 2 and 1 groups; ECON1_2 fixed to Block 1; PHY1_1 with HIST1_1, BIO1_1 apart from ECON1_1.
                BlockBLL blocks = new BlockBLL();
                blocks.DeleteAllBlocks();
                for (int i = 1; i <= 3; i++)
                    Assert.True(blocks.InsertBlock(new Block("Block " + i, "Block " + i, (short)(4 - i))));
                SubjectGroupConstraintBLL constraints = new SubjectGroupConstraintBLL();
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("PHY1_1", "HIST1_1", 'S')));
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("BIO1_1", "ECON1_1", 'D')));
                List<TimeBlockAssignment> fixedGroups = new List<TimeBlockAssignment> { new TimeBlockAssignment(0, "ECON1_2", "Block 1", true) };
                GenerateTimeBlockBLL generator = new GenerateTimeBlockBLL();
                generator.PrepareSolver(fixedGroups);
                List<Dictionary<string, string>> layouts = new List<Dictionary<string, string>> { generator.GenerateNextSolution(), generator.GenerateNextSolution() };
                generator.FreeSolverMemory();
                foreach (Dictionary<string, string> layout in layouts)
                {
                    Assert.Equal(School.Groups.Select(g => g.Item1).OrderBy(g => g), layout.Keys.OrderBy(g => g));
                    Assert.All(layout.GroupBy(a => a.Value), b => Assert.True(b.Count() <= blocks.GetSortedList()[b.Key].NumberOfClasses));
                    Assert.Equal(new[] { true, true, true }, new[] { layout["PHY1_1"] == layout["HIST1_1"], layout["BIO1_1"] != layout["ECON1_1"], layout["ECON1_2"] == "Block 1" });
                    Assert.NotEqual(layout["ECON1_1"], layout["ECON1_2"]);
                }
                Assert.NotEqual(layouts[0], layouts[1]);
                Assert.True(Clashes(layouts[0]) <= Clashes(layouts[1]));
                // Two groups of one subject cannot share a block.
                Assert.True(constraints.InsertSubjectGroupConstraint(new SubjectGroupConstraint("ECON1_1", "ECON1_2", 'S')));
                generator.PrepareSolver(new List<TimeBlockAssignment>());
                Assert.Null(generator.GenerateNextSolution());
                generator.FreeSolverMemory();
            }
        }

        [Fact]
        public void BacktrackingGivesAStudentAHigherChoiceByMovingAClassmate()
        {
            using (new School())
            {
                // S3 holds his first and third choices (CHEM1 in Block 2, BIO1 in Block 1); his second, ECON1, is open to
                // him only in Block 1, whose one seat S4 holds while ECON1_2 in Block 2 would suit S4 as well.
                Assert.True(new SubjectGroupBLL().UpdateSubjectGroupCapacities(new Dictionary<string, int> { ["ECON1_1"] = 1 }));
                StudentAllocationResultBLL results = new StudentAllocationResultBLL();
                Assert.True(results.Allocate(new Dictionary<string, Dictionary<string, int>> { ["S3"] = new Dictionary<string, int> { ["CHEM1_1"] = 1, ["BIO1_1"] = 3 },
                    ["S4"] = new Dictionary<string, int> { ["PHY1_1"] = 1, ["ECON1_1"] = 2 } }, false));
                results.RunBacktrackingAlgorithm(new List<string>(), () => false, false, false, false, new BackgroundWorker { WorkerReportsProgress = true });
                List<StudentAllocationResult> stored = results.GetStudentAllocationResults().ToList();
                Assert.Equal(new[] { "CHEM1_1", "ECON1_1" }, stored.Where(r => r.StudentNumber == "S3").Select(r => r.SubjectGroupCode).OrderBy(g => g));
                Assert.All(new SubjectGroupBLL().GetSortedList().Values, g => Assert.True(stored.Count(r => r.SubjectGroupCode == g.SubjectGroupCode) <= g.ClassCapacity));
                Assert.Equal(BacktrackingStatus.Continue, new ApplicationSettingBLL().GetBacktrackingStatus());
            }
        }
    }
}
