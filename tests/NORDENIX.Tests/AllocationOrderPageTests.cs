/*
 * Checks that the allocation-order page stores the orders typed into its rows, overall or for one
 * option, and the order it generates for an option under each method. TypeAndSave edits the page's
 * private row table and calls its save action; Generate stores a method on the option and then
 * calls the page's private generator by reflection. Both open and dispose their own page, and the
 * tests read the result back through fresh BLL objects. Each test runs inside a School scope that
 * is disposed when the test ends.
 */
using System.Data;
using System.Reflection;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Preparation;
using NORDENIX.UI.SubjectAllocation;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The allocation-order page: the orders it saves as typed, and under subject queue the order it stores
    /// for an option after the method dialog gave the option its method (KeepExisting, ByOverallRanking, ByRandom).</summary>
    public class AllocationOrderPageTests
    {
        /// <summary>Gives the option the method as the dialog does, opens the page and generates for that option;
        /// returns the stored order of the option, student by student.</summary>
        private static Dictionary<string, int> Generate(string optionCode, OrderAllocationAssignmentMethod method)
        {
            OfferOptionBLL offerOptionBLL = new OfferOptionBLL();
            OfferOption option = offerOptionBLL.GetOfferOptionByOptionCode(optionCode);
            // The method is saved before the page is created, so the option is stored with it when
            // generation runs; the update has to succeed or the test stops here.
            option.RankBy = method;
            Assert.True(offerOptionBLL.UpdateOfferOption(new List<OfferOption> { option }));
            using (FrmMaintainStudentAllocationOrder page = new FrmMaintainStudentAllocationOrder())
            {
                page.Show();
                // GenerateAllocationOrderByOption is private, so reflection calls it with a list
                // that names just the one option.
                typeof(FrmMaintainStudentAllocationOrder).GetMethod("GenerateAllocationOrderByOption", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(page, new object[] { new List<string> { optionCode } });
            }
            // The result is read after the page is disposed, from a new BLL, so it is what was
            // stored; the indexer throws if nothing was stored for the option.
            return new StudentAllocationOrderBLL().GetStudentAllocationOrderDictionaryByOption()[optionCode].ToDictionary(o => o.StudentNumber, o => o.AllocationOrder);
        }

        /// <summary>Opens the page, types the orders into its rows (student number to order, "" for none) and saves
        /// as its Save button does.</summary>
        private static void TypeAndSave(Dictionary<string, string> orders, string optionCode = null)
        {
            using (FrmMaintainStudentAllocationOrder page = new FrmMaintainStudentAllocationOrder())
            {
                page.Show();
                // _orders is the page's private table behind its rows, and setting its cells
                // stands in for typing into the grid.
                DataTable rows = (DataTable)typeof(FrmMaintainStudentAllocationOrder).GetField("_orders", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                // Rows are matched by student number, and also by Option_Code when a code is
                // given, so a student listed under several options is changed only in that option;
                // with no code, every row of a listed student is set.
                foreach (DataRow row in rows.Rows)
                    if (orders.ContainsKey(row["Student_Number"].ToString()) && (optionCode == null || row["Option_Code"].ToString() == optionCode))
                        row["Allocation_Order"] = orders[row["Student_Number"].ToString()];
                // saveAction is what the Save button runs, and it has to report success.
                Assert.True(page.saveAction());
            }
        }

        [Fact]
        public void SavingTheOverallOrderStoresTheTypedOrders()
        {
            using (new School())
            {
                // An overall order is generated first, so S2, which is not typed, keeps its
                // generated order of 2.
                new StudentParticularBLL().GenerateAllocationOrder();
                TypeAndSave(new Dictionary<string, string> { ["S3"] = "10", ["S5"] = "1" });
                StudentParticularBLL studentParticularBLL = new StudentParticularBLL();
                Assert.Equal(10, studentParticularBLL.GetStudentParticularByStudentNumber("S3").AllocationOrder);
                Assert.Equal(1, studentParticularBLL.GetStudentParticularByStudentNumber("S5").AllocationOrder);
                Assert.Equal(2, studentParticularBLL.GetStudentParticularByStudentNumber("S2").AllocationOrder);
            }
        }

        [Fact]
        public void SavingAnOptionsOrderStoresItsTypedOrdersAndNoneForABlank()
        {
            using (new School(1))
            {
                // S3's blank means no order, so the stored BIO1 list keeps only S2, S1 and S5.
                TypeAndSave(new Dictionary<string, string> { ["S1"] = "2", ["S2"] = "1", ["S3"] = "", ["S5"] = "3" }, "BIO1");
                Dictionary<string, List<MODEL.SubjectAllocation.StudentAllocationOrderByOption>> stored = new StudentAllocationOrderBLL().GetStudentAllocationOrderDictionaryByOption();
                Assert.Equal(new Dictionary<string, int> { ["S2"] = 1, ["S1"] = 2, ["S5"] = 3 }, stored["BIO1"].ToDictionary(o => o.StudentNumber, o => o.AllocationOrder));
                // Only BIO1 rows were typed, so nothing is stored for CHEM1.
                Assert.False(stored.ContainsKey("CHEM1"));
            }
        }

        [Fact]
        public void ByOverallRankingNumbersTheOptionsStudentsByRank()
        {
            using (new School(1))
            {
                StudentParticularBLL studentParticularBLL = new StudentParticularBLL();
                MODEL.Preparation.StudentParticular s1 = studentParticularBLL.GetStudentParticularByStudentNumber("S1");
                s1.Rank = 9;
                // The new rank has to be stored before generating, or the order would use S1's
                // earlier rank.
                Assert.True(studentParticularBLL.UpdateStudentParticular(s1));
                // BIO1 is chosen by S1, S2, S3 and S5; S1 now ranks last.
                Assert.Equal(new Dictionary<string, int> { ["S2"] = 1, ["S3"] = 2, ["S5"] = 3, ["S1"] = 4 }, Generate("BIO1", OrderAllocationAssignmentMethod.ByOverallRanking));
            }
        }

        [Fact]
        public void ByRandomNumbersEachOfTheOptionsStudentsOnce()
        {
            using (new School(1))
            {
                Dictionary<string, int> order = Generate("CHEM1", OrderAllocationAssignmentMethod.ByRandom);
                // A random order cannot be predicted, so the test checks the set of students and
                // that the orders 1 to 4 each appear once.
                Assert.Equal(new[] { "S1", "S3", "S4", "S6" }, order.Keys.OrderBy(s => s));
                Assert.Equal(new[] { 1, 2, 3, 4 }, order.Values.OrderBy(o => o));
            }
        }

        [Fact]
        public void KeepExistingLeavesTheStoredOrder()
        {
            using (new School(1))
            {
                // The import table uses the sheet's headings ("Student No." and "<option> Order")
                // to store HIST1 orders 7 and 3, and the progress callback is ignored.
                new StudentAllocationOrderBLL().ImportAllocationOrder(School.Table(new[] { "Student No.", "HIST1 Order" }, new object[] { "S2", "7" }, new object[] { "S5", "3" }), p => { });
                // KeepExisting leaves 7 and 3 in place rather than renumbering from 1.
                Assert.Equal(new Dictionary<string, int> { ["S2"] = 7, ["S5"] = 3 }, Generate("HIST1", OrderAllocationAssignmentMethod.KeepExisting));
            }
        }
    }
}
