/*
 * Tests that drive the program's business layer on the small school that School sets up, reading
 * back what each step stored. Allocate runs the one-pass allocation and then checks every
 * student's stored groups against the school's choices, blocks and capacities. Snapshot flattens
 * every readable table into sorted text lines, so a data file copied by migration or upgrade can
 * be compared with the file it came from; AddSecondBiology adds one more subject, option and group
 * before such a copy. After a copy, the tests point BaseBLL.CurrentMainDataBasePath at the new
 * file so that later BLL calls read it.
 */
using System.Collections;
using System.ComponentModel;
using System.Data;
using NORDENIX.BLL;
using NORDENIX.BLL.DBUpgrade;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.BLL.Timeblock;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timeblock;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The program's jobs through the BLL, on a data file made from the template with a small school in it.</summary>
    public class BllTests
    {
        /// <summary>Runs the allocation as the allocation page does, then checks the stored results against the school.</summary>
        private static List<StudentAllocationResult> Allocate(AllocationDistributionOption distribution = AllocationDistributionOption.Evenly)
        {
            StudentAllocationResultBLL results = new StudentAllocationResultBLL();
            // Runs one pass over every student particular read from the open file, with a fresh
            // BackgroundWorker that reports progress and an unsignalled AutoResetEvent.
            results.RunAllocationAlgorithm(new List<string>(), () => false, AllocationAlgorithmOption.OnePass, distribution, false,
                new StudentParticularBLL().GetStudentParticularsAsEnum(), new List<string>(), false, false, new BackgroundWorker { WorkerReportsProgress = true }, new AutoResetEvent(false));
            // The checks below read the results back from storage, so they cover what was saved
            // rather than what the run returned.
            List<StudentAllocationResult> stored = results.GetStudentAllocationResults().ToList();
            // Indexing this dictionary on the next lines throws if a stored result names a group
            // that does not exist, which fails the test.
            Dictionary<string, SubjectGroup> groups = new SubjectGroupBLL().GetSortedList().ToDictionary(g => g.Key, g => g.Value);
            // Each choice row is a student number followed by the subject codes that student
            // chose.
            foreach (string[] choice in School.Choices)
            {
                List<SubjectGroup> taken = stored.Where(r => r.StudentNumber == choice[0]).Select(r => groups[r.SubjectGroupCode]).ToList();
                // Each student in the school ends with one or two groups.
                Assert.InRange(taken.Count, 1, 2);
                // Every group a student got belongs to a subject the student chose.
                Assert.All(taken, g => Assert.Contains(g.ElectiveSubjectCode, choice.Skip(1)));
                // No two of a student's groups share a block: for groups in Block 1 and Block 1,
                // the count of 2 would not match 1 distinct block.
                Assert.Equal(taken.Count, taken.Select(g => g.BlockCode).Distinct().Count());
            }
            // No group holds more students than its ClassCapacity.
            Assert.All(groups.Values, g => Assert.True(stored.Count(r => r.SubjectGroupCode == g.SubjectGroupCode) <= g.ClassCapacity));
            return stored;
        }

        /// <summary>The open file's school read through the BLL, one sorted line a row.</summary>
        private static List<string> Snapshot()
        {
            List<string> lines = new List<string>();
            // Adds one line per row of a table, prefixed with the table's name.
            void Add(string name, DataTable table)
            {
                // Seq and Selected_Option_ID are kept out of the compared lines; where a table
                // lacks one of them, the ?? adds the column first, so Remove always gets a column.
                foreach (string column in new[] { "Seq", "Selected_Option_ID" })
                    table.Columns.Remove(table.Columns[column] ?? table.Columns.Add(column));
                // A row becomes, for example, "student S1|..." with its remaining values joined by
                // "|".
                lines.AddRange(table.Rows.Cast<DataRow>().Select(r => name + " " + string.Join("|", r.ItemArray)));
            }
            Add("student", new StudentParticularBLL().GetStudentParticulars());
            Add("subject", new ElectiveSubjectBLL().GetElectiveSubjects());
            Add("option", new OfferOptionBLL().GetOfferOptions());
            Add("group", new SubjectGroupBLL().GetSubjectGroups());
            Add("choice", new StudentSelectedOptionBLL().GetStudentSelectedOptions());
            Add("block", new BlockBLL().GetBlocks());
            Add("constraint", new SubjectGroupConstraintBLL().GetSubjectGroupConstraints());
            Add("order", new StudentAllocationOrderBLL().GetStudentAllocationOrderByOption());
            Add("combination", new CombineOptionBLL().GetCombineOptions());
            Add("tree", new CombineOptionTreeBLL().GetCombineOptionTrees());
            Add("pick", new StudentSelectedCombineOptionBLL().GetStudentSelectedCombineOptions());
            // Results are written out field by field, so the pinned flag is part of the
            // comparison.
            lines.AddRange(new StudentAllocationResultBLL().GetStudentAllocationResults().Select(r => $"result {r.StudentNumber}|{r.SubjectGroupCode}|{r.ManualAssignment}|{r.SubjectSeq}|{r.Pinned}"));
            // Sorting makes the comparison independent of the order in which each file returns its
            // rows.
            return lines.OrderBy(l => l).ToList();
        }

        /// <summary>A second level of biology, offered with a group of its own in Block 3: the copies keep the groups of
        /// every offered level of a subject.</summary>
        private static void AddSecondBiology()
        {
            // Each insert must report success, or the copy tests would compare files without the
            // extra level.
            Assert.True(new ElectiveSubjectBLL().InsertElectiveSubject(new NORDENIX.MODEL.Preparation.ElectiveSubject("BIO2", "BIO", "Subject BIO2", 'N', '1', 6, "0BIO2", NORDENIX.MODEL.Preparation.DefinedBy.School, true)));
            Assert.True(new OfferOptionBLL().InsertOfferOption(new NORDENIX.MODEL.Preparation.OfferOption("BIO2", "Subject BIO2", "BIO2", 'S', true, NORDENIX.MODEL.Preparation.OrderAllocationAssignmentMethod.KeepExisting)));
            Assert.True(new SubjectGroupBLL().InsertSubjectGroup(new SubjectGroup("BIO2_1", "BIO2", "Block 3", "Group BIO2_1", 2)));
        }

        [Fact]
        public void OverallRankingAllocationPlacesEveryStudentAndStoresTheSatisfactionRate()
        {
            // Disposing the School at the end of the using block closes the test's school.
            using (new School(0))
            {
                // The allocation run below needs an allocation order, so the order is generated
                // and checked as ready first.
                new StudentParticularBLL().GenerateAllocationOrder();
                Assert.True(new StudentAllocationResultBLL().IsAllocationOrderReady());
                // S7's first option is the combined one: he gets both subjects of its first combination.
                Assert.Equal(new[] { "BIO1_1", "CHEM1_1" }, Allocate().Where(r => r.StudentNumber == "S7").Select(r => r.SubjectGroupCode));
                // The rate is stored as text with two decimals.
                Assert.Equal("100.00", new ApplicationSettingBLL().CurrentSatisfactionRate.Value);
                // With BIO1 no longer offered, and seats for all in PHY1, his second combination is the one he gets.
                Assert.True(new SubjectGroupBLL().UpdateSubjectGroupCapacities(new Dictionary<string, int> { ["PHY1_1"] = 7 }));
                OfferOptionBLL options = new OfferOptionBLL();
                NORDENIX.MODEL.Preparation.OfferOption biology = options.GetOfferOptionByOptionCode("BIO1");
                biology.Offer = false;
                // Old results are deleted before the second run, so Allocate sees only the new
                // ones.
                Assert.True(options.UpdateOfferOptionsByOptionCode(new List<NORDENIX.MODEL.Preparation.OfferOption> { biology }) && new StudentAllocationResultBLL().DeleteAll());
                Assert.Equal(new[] { "CHEM1_1", "PHY1_1" }, Allocate().Where(r => r.StudentNumber == "S7").Select(r => r.SubjectGroupCode));
            }
        }

        [Fact]
        public void SubjectQueueAllocationGivesAScarceSeatToTheFirstInItsQueue()
        {
            using (new School(1))
            {
                // Each row is its student number followed by six copies of 7 - i, so later rows of
                // School.Choices get smaller order numbers; the progress callback does nothing.
                new StudentAllocationOrderBLL().ImportAllocationOrder(School.Table(new[] { "Student No.", "2Sci Order" }.Concat(School.Subjects.Select(s => s + " Order")).ToArray(),
                    School.Choices.Select((c, i) => Enumerable.Repeat((object)(7 - i).ToString(), 6).Prepend(c[0]).ToArray()).ToArray()), p => { });
                Assert.True(new StudentAllocationResultBLL().IsAllocationOrderReady());
                // With one seat, only the first in BIO1's queue can get BIO1_1.
                Assert.True(new SubjectGroupBLL().UpdateSubjectGroupCapacities(new Dictionary<string, int> { ["BIO1_1"] = 1 }));
                // The one BIO1 seat goes to S5, first of those who chose BIO1 in its queue (S5, S3, S2, S1).
                Assert.Equal(new[] { "S5" }, Allocate().Where(r => r.SubjectGroupCode == "BIO1_1").Select(r => r.StudentNumber));
                // Ranked by the distribution score, S3, who finds no seat in CHEM1, takes ECON1 in Block 2 and keeps Block 1 for BIO1.
                Assert.True(new SubjectGroupBLL().UpdateSubjectGroupCapacities(new Dictionary<string, int> { ["BIO1_1"] = 4, ["CHEM1_1"] = 1, ["PHY1_1"] = 1, ["HIST1_1"] = 1 })
                    && new StudentAllocationResultBLL().DeleteAll());
                // Sorting the codes keeps the comparison independent of storage order.
                Assert.Equal(new[] { "BIO1_1", "ECON1_2" }, Allocate(AllocationDistributionOption.by_student_distribution_score)
                    .Where(r => r.StudentNumber == "S3").Select(r => r.SubjectGroupCode).OrderBy(g => g));
            }
        }

        [Fact]
        public void ManualAllocationReplacesTheGroupInTheSameBlockAndCanBePinnedAndWithdrawn()
        {
            using (new School())
            {
                StudentAllocationResultBLL results = new StudentAllocationResultBLL();
                // S1 is placed by hand in BIO1_1 and CHEM1_1; the empty lists replace no group.
                Assert.True(results.Allocate("S1", "BIO1_1", new List<SubjectGroup>(), false) && results.Allocate("S1", "CHEM1_1", new List<SubjectGroup>(), false));
                // CanAllocate reports BIO1_1 as the group in ECON1_1's block, and finds no
                // conflicting group and no group of the same subject.
                Assert.True(results.CanAllocate("S1", "ECON1_1", true, out SubjectGroup sameBlock, out SubjectGroup conflicting, out SubjectGroup sameSubject));
                Assert.Equal(new[] { "BIO1_1", null, null }, new[] { sameBlock?.SubjectGroupCode, conflicting?.SubjectGroupCode, sameSubject?.SubjectGroupCode });
                // Passing the same-block group replaces BIO1_1 with ECON1_1, and the last argument
                // pins the new group.
                Assert.True(results.Allocate("S1", "ECON1_1", new List<SubjectGroup> { sameBlock }, true));
                Assert.Equal(new[] { ("CHEM1_1", false), ("ECON1_1", true) }, results.GetSubjectGroupCodesByStudentWithFixed("S1"));
                // Unpins ECON1_1 and pins CHEM1_1; the next check shows each flag moved.
                Assert.True(results.FixedAllocation("S1", "ECON1_1", false) && results.FixedAllocation("S1", "CHEM1_1", true));
                Assert.Equal(new[] { ("CHEM1_1", true), ("ECON1_1", false) }, results.GetSubjectGroupCodesByStudentWithFixed("S1"));
                // Withdrawing a pinned group still removes it.
                Assert.True(results.Withdraw("S1", "CHEM1_1"));
                Assert.Equal(new[] { "ECON1_1" }, results.GetSubjectGroupCodesByStudent("S1"));
                // The group left over was placed by hand, so its result is marked as a manual
                // assignment.
                Assert.True(results.GetStudentAllocationResults().Single().ManualAssignment);
            }
        }

        [Fact]
        public void MigrationCopiesAnOldFileIntoANewFileFromTheTemplate()
        {
            // The old program named combinations by its short subject codes.
            using (School school = new School(1, "B1+C1", "C1+P1"))
            {
                // The first stored result is pinned so the copy must carry a pinned row.
                StudentAllocationResult pinned = Allocate()[0];
                Assert.True(new StudentAllocationResultBLL().FixedAllocation(pinned.StudentNumber, pinned.SubjectGroupCode, true));
                // A 'D' constraint between BIO1_1 and ECON1_1, so constraints are part of the
                // snapshot to carry over.
                Assert.True(new SubjectGroupConstraintBLL().InsertSubjectGroupConstraint(new SubjectGroupConstraint("BIO1_1", "ECON1_1", 'D')));
                AddSecondBiology();
                List<string> before = Snapshot();
                // The migration target is a new file in the school's folder; the source is the
                // file now open.
                string old = BaseBLL.CurrentMainDataBasePath, migrated = Path.Combine(school.Folder, "old.nordenix");
                // Copies the open file into the new file under the password "new secret"; the 0 is
                // read back below as setting 1000000004.
                new MigrationBLL().MigrateDataBase(old, migrated, "new secret", 0, p => { });
                // From here, every BLL call reads the migrated file.
                BaseBLL.CurrentMainDataBasePath = migrated;
                // Expected lines carry the old combination names renamed to the "(2Sci)" form and
                // are sorted again, since renaming can change their order.
                Assert.Equal(before.Select(l => l.Replace("B1+C1", "(2Sci)BIO1+CHEM1").Replace("C1+P1", "(2Sci)CHEM1+PHY1")).OrderBy(l => l), Snapshot());
                Assert.True(BaseBLL.CheckUserPassword(migrated, "new secret"));
                // The old version is kept; the allocation method is the one asked for.
                Assert.Equal(new[] { "1.42", "0" }, new[] { "Upgrade", "1000000004" }.Select(k => new ApplicationSettingBLL().GetApplicationSettingBySettingKey(k).Value));
                // The migrated file holds exactly one time-block layout.
                TimeBlockResult layout = Assert.Single(new GenerateTimeBlockBLL().QueryTimeBlockResults().Values);
                Assert.True(layout.IsConfirmed);
                // The layout puts every group of the school in its block, plus BIO2_1 in Block 3.
                Assert.Equal(School.Groups.Select(g => g.Item1 + " " + g.Item3).Append("BIO2_1 Block 3").OrderBy(g => g), layout.Assignments.Select(a => a.SubjectGroupCode + " " + a.BlockCode).OrderBy(g => g));
                // Allocation still runs on the migrated file and passes every check of Allocate.
                Allocate();
            }
        }

        [Fact]
        public void Upgrade12CopiesA141FileIntoANewFileFromTheTemplate()
        {
            using (School school = new School(1))
            {
                // A pinned result, an imported order, an imported time-block layout and a second
                // biology level give the upgrade data to carry in several tables.
                StudentAllocationResult pinned = Allocate()[0];
                Assert.True(new StudentAllocationResultBLL().FixedAllocation(pinned.StudentNumber, pinned.SubjectGroupCode, true));
                new StudentAllocationOrderBLL().ImportAllocationOrder(School.Table(new[] { "Student No.", "BIO1 Order" }, new object[] { "S1", "1" }), p => { });
                new GenerateTimeBlockBLL().Import(School.Table(new[] { "Block 1", "Block 2", "Block 3" }, new object[] { "BIO1_1", "CHEM1_1", "PHY1_1" }), p => { });
                AddSecondBiology();
                List<string> before = Snapshot();
                string old = BaseBLL.CurrentMainDataBasePath, upgraded = Path.Combine(school.Folder, "new.nordenix");
                // What 1.41 lacked: results without Fixed; compulsory blocks were written "12" for "Block 1,Block 2".
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = NORDENIX.DAL.BaseDAL.CreateDB(old);
                // These statements recreate the results procedure without the Fixed column, write
                // the compulsory blocks as "12", and set DBVersion to 1.41 and AlgOption to 2.
                foreach (string sql in new[] { "DROP PROCEDURE AccessControl_GetStudentAllocationResults", "UPDATE Block_Result SET Compulsory_Block = '12'",
                    "CREATE PROCEDURE AccessControl_GetStudentAllocationResults AS SELECT Student_Number, Subject_Group_Code, Manual_Assignment, Subject_Seq FROM Student_Allocation_Result",
                    "UPDATE Application_Setting SET Val = '1.41' WHERE Setting_Key = 'DBVersion'", "UPDATE Application_Setting SET Val = '2' WHERE Setting_Key = 'AlgOption'" })
                    db.ExecuteNonQuery(db.GetSqlStringCommand(sql));
                // The rewritten file now reports that it needs the upgrade.
                Assert.True(new Database1_2BLL(old).RequireUpgrade());
                // Copies the 1.41 file into the new file under the password "new secret"; the path
                // given to the constructor is empty here.
                new Database1_2BLL("").UpdateDataBase(old, upgraded, "new secret", p => { });
                BaseBLL.CurrentMainDataBasePath = upgraded;
                // Only result lines change: each "|True" in them is expected as "|False", because
                // the 1.41 procedure returned no Fixed column.
                Assert.Equal(before.Select(l => l.StartsWith("result") ? l.Replace("|True", "|False") : l), Snapshot());
                // The upgraded file does not ask for the upgrade again.
                Assert.False(new Database1_2BLL(upgraded).RequireUpgrade());
                Assert.True(BaseBLL.CheckUserPassword(upgraded, "new secret"));
                // The Upgrade setting keeps the old version, and AlgOption keeps its value of 2.
                Assert.Equal(new[] { "1.41", "2" }, new[] { "Upgrade", "AlgOption" }.Select(k => new ApplicationSettingBLL().GetApplicationSettingBySettingKey(k).Value));
                TimeBlockResult layout = Assert.Single(new GenerateTimeBlockBLL().QueryTimeBlockResults().Values);
                // The stored "12" is read back as "Block 1,Block 2", and the layout keeps the
                // three groups of the imported row.
                Assert.Equal(new object[] { "Block 1,Block 2", 3 }, new object[] { layout.CompulsoryBlock, layout.Assignments.Count() });
                Allocate();
            }
        }

        [Fact]
        public void EveryReportHandsOutItsRowsOnTheSmallSchool()
        {
            using (new School())
            {
                // One student left short, for the list of insufficient allocations.
                StudentAllocationResult last = Allocate().Last();
                // Withdrawing the last result leaves that student short, so the
                // insufficient-allocation report has a row.
                Assert.True(new StudentAllocationResultBLL().Withdraw(last.StudentNumber, last.SubjectGroupCode));
                foreach (NORDENIX.BLL.Report.IReportGenerator report in new NORDENIX.BLL.Report.ReportItemBLL().Generators)
                {
                    // Every report is limited to class 3A, from and to.
                    report.SetFilter(new Dictionary<string, string> { ["txtFromClass"] = "3A", ["txtToClass"] = "3A" });
                    Assert.Single(report.ReportParameters);
                    // The viewer reads each data source once: a second export writes what the first one wrote.
                    Microsoft.Reporting.WinForms.LocalReport viewer = new Microsoft.Reporting.WinForms.LocalReport();
                    report.DataSources.ToList().ForEach(viewer.DataSources.Add);
                    // Rendering twice must give the same bytes, so a report whose data is used up
                    // by the first export fails here.
                    Assert.Equal(viewer.Render("Excel", null, out _, out _, out _, out _, out _), viewer.Render("Excel", null, out _, out _, out _, out _, out _));
                    foreach (Microsoft.Reporting.WinForms.ReportDataSource source in viewer.DataSources)
                        Assert.NotEmpty(((IEnumerable)source.Value).Cast<object>().Select(row => row.GetType().GetProperties().Select(p => p.GetValue(row)).ToList()).ToList());
                }
            }
        }
    }
}
