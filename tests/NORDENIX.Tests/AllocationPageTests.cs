/*
 * Tests the subject-allocation page and its fix/unfix page by calling their private handlers by
 * reflection on a page that stays open. Answering runs each step while a WinForms timer finds
 * every open prompt box, records its message and answers it, so steps that open modal boxes
 * return. _messages gathers the texts across a whole test, and the first test compares them, in
 * order, with the expected system messages. Choose sets up the student and the option cell the
 * same way before each button handler is called.
 */
using System.Reflection;
using System.Windows.Forms;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.UI.Common.Control.PromptBoxes;
using NORDENIX.UI.SubjectAllocation;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The allocation page and its fix/unfix page on the small school, driven through their own
    /// handlers; every message box is answered and its text kept.</summary>
    public class AllocationPageTests
    {
        /// <summary>
        /// The texts are kept in the order the timer found the boxes, across every step of one
        /// test.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// This is the answer given to boxes with more than an OK button, and a test changes it to
        /// No to decline.
        /// </summary>
        private DialogResult _answer = DialogResult.Yes;

        /// <summary>
        /// The handlers are private instance methods, so the name must match exactly; otherwise
        /// GetMethod returns null and the call throws.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>Runs the step while a timer answers each message box the step opens.</summary>
        private void Answering(Action step)
        {
            // A Forms timer ticks through the UI message loop, which a modal box keeps pumping, so
            // it fires while the step is blocked inside a box; disposing the timer stops it.
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += (s, e) =>
                {
                    // The open forms are copied first, because closing a box changes
                    // Application.OpenForms during the loop.
                    foreach (NORDENIXPromptBox box in Application.OpenForms.OfType<NORDENIXPromptBox>().ToList())
                    {
                        _messages.Add(box.Message);
                        // Setting DialogResult closes a modal box with that answer, and an OK-only
                        // box gets OK whatever _answer holds.
                        box.DialogResult = box.MessageBoxButtons == MessageBoxButtons.OK ? DialogResult.OK : _answer;
                    }
                };
                answer.Start();
                step();
            }
        }

        /// <summary>Chooses the student in the page's table, then the cell of his options for the subject
        /// in the block, as the two clicks do.</summary>
        private static void Choose(FrmAllocateSubjectsToStudents page, string student, string subject, string block)
        {
            DataGridView students = Pages.Find<DataGridView>(page, "dgvAllStudents");
            DataGridViewRow row = students.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["StudentNumber"].Value.ToString() == student);
            // The click handler runs only when the student is not already the single selected row;
            // DoEvents then lets the page finish what the click queued.
            if (students.SelectedRows.Count != 1 || students.SelectedRows[0] != row)
            {
                students.ClearSelection();
                row.Selected = true;
                Call(page, "dgvAllStudents_CellClick", students, new DataGridViewCellEventArgs(1, row.Index));
                Application.DoEvents();
            }
            DataGridView options = Pages.Find<DataGridView>(page, "dgvStudentPreference");
            options.ClearSelection();
            // The options cell in the block's column is selected as the second click would select
            // it, and Single throws unless the subject is listed exactly once.
            options.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["SubjectCode"].Value.ToString() == subject).Cells[block].Selected = true;
        }

        [Fact]
        public void PageAllocatesFixesAndWithdrawsAGroupByHandAndAsksBeforeAFullGroup()
        {
            using (new School())
            using (FrmAllocateSubjectsToStudents page = new FrmAllocateSubjectsToStudents())
            {
                StudentAllocationResultBLL results = new StudentAllocationResultBLL();
                // S2 and S4 fill PHY1_1 before the page opens, unfixed, which makes the group full
                // for S6 later.
                Assert.True(results.Allocate("S2", "PHY1_1", new List<SubjectGroup>(), false) && results.Allocate("S4", "PHY1_1", new List<SubjectGroup>(), false));
                // The page is shown inside Answering in case loading opens a box.
                Answering(() => { page.Show(); Application.DoEvents(); });

                Choose(page, "S1", "BIO1", "Block 1");
                Answering(() => Call(page, "btnAllocateSubject_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { ("BIO1_1", false) }, results.GetSubjectGroupCodesByStudentWithFixed("S1"));
                // The page's student table now shows the group in the block's column.
                Assert.Equal("BIO (1)", page.DtAllStudents().Select("Student_Number = 'S1'").Single()["Block 1"]);

                Choose(page, "S1", "BIO1", "Block 1");
                Answering(() => Call(page, "btnFixSubject_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { ("BIO1_1", true) }, results.GetSubjectGroupCodesByStudentWithFixed("S1"));

                // A fixed group is withdrawn only after a warning.
                Choose(page, "S1", "BIO1", "Block 1");
                // _answer is still Yes, so the warning is accepted and the group is withdrawn.
                Answering(() => Call(page, "btnWithdrawSubject_Click", null, EventArgs.Empty));
                Assert.Empty(results.GetSubjectGroupCodesByStudent("S1"));

                // PHY1_1 holds 2 of 2: the page asks first, and No leaves it as it was.
                _answer = DialogResult.No;
                Choose(page, "S6", "PHY1", "Block 3");
                Answering(() => Call(page, "btnAllocateSubject_Click", null, EventArgs.Empty));
                Assert.Empty(results.GetSubjectGroupCodesByStudent("S6"));

                // A text with placeholders that the page's arguments don't fill shows as its id.
                string[] ids = { "Sys0505", "Sys0519", "Sys0518", "Sys0506", "Sys0512" };
                // Each id is expected as getSysMsg's text, or as the id itself where that text
                // holds "{", in the order the steps opened the boxes.
                Assert.Equal(ids.Select(id => NORDENIX.RESOURCE.getMsg.getSysMsg(id).Contains("{") ? id : NORDENIX.RESOURCE.getMsg.getSysMsg(id)), _messages);
                page.Close();
            }
        }

        [Fact]
        public void FixUnfixPageSavesTheChangedTicksOnly()
        {
            using (new School())
            using (FrmAllocateSubjectsToStudents page = new FrmAllocateSubjectsToStudents())
            {
                StudentAllocationResultBLL results = new StudentAllocationResultBLL();
                // Before the page opens, S1 gets BIO1_1 fixed and CHEM1_1 unfixed.
                Assert.True(results.Allocate("S1", "BIO1_1", new List<SubjectGroup>(), true) && results.Allocate("S1", "CHEM1_1", new List<SubjectGroup>(), false));
                Answering(() => { page.Show(); Application.DoEvents(); });

                using (FrmFixUnfixSubjects fixPage = new FrmFixUnfixSubjects(page))
                {
                    DataGridView allocations = Pages.Find<DataGridView>(fixPage, "dgvAllocations");
                    Assert.Equal(new[] { "BIO1_1 True", "CHEM1_1 False" }, allocations.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colSubjectGroupCode"].Value + " " + r.Cells["colFixed"].Value));
                    // A freshly loaded page reports no change.
                    Assert.False(fixPage.DataChanged);
                    // Both ticks turned over, as a click on each box does.
                    foreach (DataGridViewRow row in allocations.Rows)
                        row.Cells["colFixed"].Value = !(bool)row.Cells["colFixed"].Value;
                    Assert.True(fixPage.DataChanged);
                    // Save is private and must succeed; afterwards DataChanged is false again and
                    // both stored ticks are swapped.
                    Assert.True((bool)Call(fixPage, "Save"));
                    Assert.False(fixPage.DataChanged);
                    Assert.Equal(new[] { ("BIO1_1", false), ("CHEM1_1", true) }, results.GetSubjectGroupCodesByStudentWithFixed("S1"));
                }
                page.Close();
            }
        }
    }
}
