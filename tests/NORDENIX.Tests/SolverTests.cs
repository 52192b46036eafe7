using System.ComponentModel;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.SubjectAllocation;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The native solver's allocation backtracking, called through the BLL on the small school.</summary>
    public class SolverTests
    {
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
                Assert.Equal(BacktrackingStatus.Complete, new ApplicationSettingBLL().GetBacktrackingStatus());
            }
        }
    }
}
