/*
 * Wraps one allocation result (a student, a subject group, an elective subject and a pinned flag)
 * as an export row whose cells can be read as typed properties or looked up by header title. The
 * indexer compares the requested title with each entry of Headers and returns the property at the
 * same position, so the order of Headers and the indexer cases must stay in step. Properties read
 * the wrapped objects each time they are called, so a cell shows their values at the moment of
 * reading.
 */
using Microsoft.Reporting.WinForms;

using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.UI.Common.Control;

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static NORDENIX.BLL.Main.ApplicationSettingBLL;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class FrmAllocateSubjectsToStudents : BaseForm
    {
        #region Properties

        public class AllocationResultReportRow : BaseForm.ExportReportRow
        {
            /// <summary>
            /// These references are stored as given and never null-checked, so any property that
            /// reads a null one throws NullReferenceException.
            /// </summary>
            private StudentParticular studentParticular;
            private SubjectGroup subjectGroup;
            private ElectiveSubject electiveSubject;
            /// <summary>
            /// Exported through Fixed as "Y" when true and as an empty string when false.
            /// </summary>
            private bool pinned;

            /// <summary>
            /// Constructor for allocation result exported
            /// </summary>
            public AllocationResultReportRow(StudentParticular studentParticular, SubjectGroup subjectGroup, ElectiveSubject electiveSubject, bool pinned)
            {
                // The constructor only stores its arguments; every cell value is worked out later
                // by the getters.
                this.studentParticular = studentParticular;
                this.subjectGroup = subjectGroup;
                this.electiveSubject = electiveSubject;
                this.pinned = pinned;
            }

            /// <summary>
            /// Header titles for allocation result export.
            /// </summary>
            public static string[] Headers { get => new string[]
                {"Student Number",
                 "Student Name",
                 "Class",
                 "Class Number",
                 "Subject Group Code",
                 "Subject Code",
                 "Subject / Module Short Name",
                 "Block",
                 "Fixed" }; }

            /// <summary>
            /// This indexer accepts row names that defined in Headers as input, and
            /// return the corresponding cell value.
            /// </summary>
            public object? this[string key] => key switch
            {
                string x when x == Headers[0] => StudentNumber,
                string x when x == Headers[1] => StudentName,
                string x when x == Headers[2] => Class,
                string x when x == Headers[3] => ClassNumber,
                string x when x == Headers[4] => SubjectGroup,
                string x when x == Headers[5] => ElectiveSubjectCode,
                string x when x == Headers[6] => SubjectShortName,
                string x when x == Headers[7] => Block,
                string x when x == Headers[8] => Fixed,
                _ => default
            };
            /// <summary>
            /// Gets StudentNumber.
            /// </summary>
            public String StudentNumber { get => studentParticular.StudentNumber; }
            /// <summary>
            /// Gets StudentName.
            /// </summary>
            public String StudentName { get => studentParticular.StudentName; }
            /// <summary>
            /// Gets Class.
            /// </summary>
            public String Class { get => studentParticular.Class; }
            /// <summary>
            /// Gets ClassNumber.
            /// </summary>
            public String ClassNumber { get => studentParticular.ClassNumber; }
            /// <summary>
            /// Gets SubjectGroup.
            /// </summary>
            public String SubjectGroup { get => subjectGroup.SubjectGroupCode; }
            /// <summary>
            /// Gets ElectiveSubjectCode.
            /// </summary>
            public String ElectiveSubjectCode { get => electiveSubject.ElectiveSubjectCode; }
            /// <summary>
            /// Gets SubjectShortName.
            /// </summary>
            public String SubjectShortName { get => electiveSubject.ShortName; }
            /// <summary>
            /// Gets Block.
            /// </summary>
            public String Block
            {
                get
                {
                    // Block keeps only the text after the last space, so "Block A" gives "A",
                    // while a code with no space gives -1 + 1 = 0 and returns the whole code.
                    int i = subjectGroup.BlockCode.LastIndexOf(' ');
                    // A code that ends in a space yields an empty string, and a null BlockCode
                    // throws at the LastIndexOf call above.
                    return subjectGroup.BlockCode.Substring(i + 1);
                }
            }
            /// <summary>
            /// Get Fixed.
            /// </summary>
            public String Fixed { get => pinned ? "Y" : ""; }
        }

        #endregion
    }
}
