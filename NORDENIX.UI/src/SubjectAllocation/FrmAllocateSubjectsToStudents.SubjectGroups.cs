/*
 * Builds the elective-subject grid and handles allocation actions on the allocation form. The grid
 * has one row per offered or combined elective subject and one column per block. Each block cell
 * shows allocated students over total class capacity and keeps a per-group vacancy dictionary in
 * its Tag, which the cell painter uses for colouring. Clicking a subject row copies the student
 * table, fills in allocation order and priority for that subject, then re-sorts and rebinds the
 * student grid. Allocate, fix, unfix and withdraw go through the allocation result BLL, ask for
 * confirmations first, then refresh the student data and reselect the student.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using static NORDENIX.UI.Common.Control.Buttons.NORDENIXElectivePoolLabel;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class FrmAllocateSubjectsToStudents : BaseForm
    {

        /// <summary>
        /// Builds the columns once. A hidden code column is used to find the subject again on
        /// click, then comes the subject name, then one column per block named by its BlockCode.
        /// RefreshSubjectGroupDataGridView, the paint handler and CellClick all look up columns and
        /// cells by these names, so this must run before them.
        /// </summary>
        private void InitializeSubjectGroupDataGridView()
        {
            // Doubles the header height so the upper half can hold the spanning caption drawn in
            // dgvSubjectGroup_Paint, with the block descriptions bottom-aligned in the lower half.
            dgvSubjectGroup.ColumnHeadersHeight = dgvSubjectGroup.ColumnHeadersHeight * 2;

            // Add SubjectCode (Hidden) Column
            DataGridViewTextBoxColumn subjectCodeColumn = new DataGridViewTextBoxColumn
            {
                Name = "SubjectCode",
                Visible = false
            };
            dgvSubjectGroup.Columns.Add(subjectCodeColumn);

            // Add Subject Column
            DataGridViewTextBoxColumn subjectColumn = new DataGridViewTextBoxColumn
            {
                Name = "SubjectName",
                HeaderText = "Subject / Module",
                FillWeight = 25
            };
            dgvSubjectGroup.Columns.Add(subjectColumn);

            // Add Block Columns
            foreach (Block blk in _blockDictionary.Values)
            {
                // The block column's Name is the block code, so a cell can be reached as
                // row.Cells[blk.BlockCode]. FillWeight 22 against the subject column's 25 sets
                // each column's share of width when the grid uses fill sizing.
                DataGridViewTextBoxColumn blockColumn = new DataGridViewTextBoxColumn
                {
                    Name = blk.BlockCode,
                    HeaderText = blk.Description.Trim(),
                    FillWeight = 22
                };
                int index = dgvSubjectGroup.Columns.Add(blockColumn);
                // Bottom-centre alignment keeps the block caption out of the top half, which the
                // Paint handler covers.
                dgvSubjectGroup.Columns[index].HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomCenter;
            }
        }

        /// <summary>
        /// Rebuilds every row from the cached elective subjects, offer options, combine options,
        /// subject groups and per-group student counts. No rows or selection survive a call.
        /// </summary>
        private void RefreshSubjectGroupDataGridView()
        {
            // Clean up items
            dgvSubjectGroup.ClearSelection();
            dgvSubjectGroup.Rows.Clear();

            foreach (DataGridViewColumn col in dgvSubjectGroup.Columns)
            {
                // Turns off sorting on every column, so the Seq/code row order set below stays and
                // a header click cannot reorder the rows.
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }


            // Sort electiveSubject on SEQ and Code
            List<ElectiveSubject> list = new List<ElectiveSubject>(_electiveSubjectSortedListInSubjectCode.Values);
            // Orders by Seq, then by ElectiveSubjectCode using string CompareTo. For example, (Seq
            // 1, "B") comes before (Seq 2, "A"), and (Seq 1, "A") before (Seq 1, "B").
            list.Sort((ElectiveSubject x, ElectiveSubject y) =>
            {
                // Sort on Seq first
                if (x.Seq != y.Seq)
                {
                    return x.Seq.CompareTo(y.Seq);
                }
                // if Same Seq then sort subjectCode
                return x.ElectiveSubjectCode.CompareTo(y.ElectiveSubjectCode);
            });

            // fill in row data
            foreach (ElectiveSubject sub in list)
            {
                // If the subject has no offer option, offerOption is left null.
                _offerOptionSortedListInSubjectCode.TryGetValue(sub.ElectiveSubjectCode, out OfferOption offerOption);
                // A subject whose offer option is marked not offered is dropped. A subject with no
                // offer option at all can still get a row through a combine option.
                if (offerOption == null || offerOption.Offer)
                {

                    _combineOptionListDictionaryInSubjectCode.TryGetValue(sub.ElectiveSubjectCode, out List<string> combineOptionCode);   // get combine option 
                    // If a subject is neither an offer option nor part of a combine option,
                    // nothing can be allocated to it, so no row is added.
                    if (offerOption == null && combineOptionCode == null)
                    {
                        continue;  // no any results for current subject
                    }

                    int rowIndex = dgvSubjectGroup.Rows.Add();
                    DataGridViewRow row = dgvSubjectGroup.Rows[rowIndex];

                    // Subject Code
                    row.Cells["SubjectCode"].Value = sub.ElectiveSubjectCode;

                    // Subject Name
                    row.Cells["SubjectName"].Value = sub.ShortName;

                    // Fill Counter
                    foreach (Block blk in _blockDictionary.Values)
                    {
                        // These totals cover every subject group of this subject in this one
                        // block, and they are reset for each block.
                        int count = 0;

                        int allocatedNumber = 0;
                        int totalClassCapcacity = 0;

                        // A new map is made for each cell, so each Tag holds its own data: subject
                        // group code to capacity minus allocated, plus an empty-string key for the
                        // block total.
                        Dictionary<string, int> subjectGroupVacancyDict = new Dictionary<string, int>();

                        // Checks every subject group for each subject and block pair, so the work
                        // grows with subjects × blocks × groups.
                        foreach (SubjectGroup subjectGroup in _subjectGroupSortedListInSubjectGroupCode.Values)
                        {
                            if (subjectGroup.ElectiveSubjectCode != sub.ElectiveSubjectCode || subjectGroup.BlockCode != blk.BlockCode)
                                continue;

                            count++;

                            int thisAllocatedNumber = 0;
                            // A group with no entry in the student count dictionary counts as zero
                            // allocated, because a failed TryGetValue leaves thisAllocatedNumber
                            // at 0.
                            if (_studentCountDictionaryInSubjectGroupCode.TryGetValue(subjectGroup.SubjectGroupCode, out thisAllocatedNumber))
                            {
                                allocatedNumber += thisAllocatedNumber;
                            }

                            totalClassCapcacity += subjectGroup.ClassCapacity;

                            // Vacancy goes negative when allocation exceeds capacity. For example,
                            // capacity 30 with 32 allocated stores -2.
                            subjectGroupVacancyDict[subjectGroup.SubjectGroupCode] = subjectGroup.ClassCapacity - thisAllocatedNumber;
                        }
                        // The empty-string key holds the block-level total. For example, groups of
                        // 30 and 25 with 28 and 20 allocated give 55 - 48 = 7. CellPainting reads
                        // this key, and ChooseSubjectGroup skips it when picking a group.
                        subjectGroupVacancyDict[""] = totalClassCapcacity - allocatedNumber;

                        DataGridViewCell cell = row.Cells[blk.BlockCode];
                        // A block where the subject has no group stays blank with a null Tag,
                        // which tells CellPainting to leave the cell's colour alone.
                        if (count > 0)
                        {
                            // In this .NET custom numeric format, an unescaped 0 is a digit
                            // placeholder, so each zero in the capacity is escaped to stay
                            // literal. For example, capacity 30 gives "0/3\0", and a value of 28
                            // displays as "28/30".
                            cell.Style.Format = $"0/{totalClassCapcacity.ToString().Replace("0", "\\0")}";
                            // The cell value stays the integer allocated count; only the format
                            // adds the "/capacity" text.
                            cell.Value = allocatedNumber;
                            cell.Tag = subjectGroupVacancyDict;
                        }
                        else
                        {
                            cell.Value = null;
                            cell.Tag = null;
                        }
                    }
                }
            }

            // Clears the selection again after repopulating, so no subject row starts out
            // selected.
            dgvSubjectGroup.ClearSelection();
        }

        /// <summary>
        /// Draws one caption across the top half of all block column headers. The first block
        /// column visited sets the rectangle's origin, and the widths of all block columns are
        /// added up. This relies on the block columns being adjacent, as
        /// InitializeSubjectGroupDataGridView adds them in a row.
        /// </summary>
        private void dgvSubjectGroup_Paint(object sender, PaintEventArgs e)
        {
            Rectangle r = new Rectangle();
            foreach (Block blk in _blockDictionary.Values)
            {
                // Row index -1 returns the header cell's rectangle. With cutOverflow true it is
                // clipped to the visible part, so a partly scrolled column adds only its visible
                // width.
                Rectangle cellRectangle = dgvSubjectGroup.GetCellDisplayRectangle(dgvSubjectGroup.Columns[blk.BlockCode].Index, -1, true);
                if (r.X == 0)
                {
                    r.X = cellRectangle.X;
                    r.Y = cellRectangle.Y;
                }
                r.Width += cellRectangle.Width;
            }
            // Moves one pixel left so the drawn border sits on the grid line before the first
            // block column.
            r.X -= 1;
            // Covers only the upper half of the doubled header height, leaving the block
            // descriptions in the lower half visible.
            r.Height = (dgvSubjectGroup.ColumnHeadersHeight / 2);


            // Draw a new spanding Cell with the HeaderCellUpper Text
            using (Brush gridBrush = new SolidBrush(dgvSubjectGroup.ColumnHeadersDefaultCellStyle.BackColor))
            using (Brush backColorBrush = new SolidBrush(dgvSubjectGroup.ColumnHeadersDefaultCellStyle.ForeColor))
            using (Pen gridLinePen = new Pen(dgvSubjectGroup.GridColor))
            using (StringFormat cellFormat = new StringFormat())
            {
                cellFormat.Alignment = StringAlignment.Center;
                cellFormat.LineAlignment = StringAlignment.Center;

                // Fills with the header background colour, outlines with the grid colour, and
                // draws the text in the header text colour, so the caption looks like a normal
                // merged header cell.
                e.Graphics.FillRectangle(gridBrush, r);
                e.Graphics.DrawRectangle(gridLinePen, r);

                // Uses the header font's family and unit, 0.6 larger in size.
                Font fnt = new Font(
                    dgvSubjectGroup.ColumnHeadersDefaultCellStyle.Font.FontFamily,
                    dgvSubjectGroup.ColumnHeadersDefaultCellStyle.Font.Size + 0.6f,
                    FontStyle.Regular,
                    dgvSubjectGroup.ColumnHeadersDefaultCellStyle.Font.Unit);

                // Centres the caption both ways inside the spanning rectangle, using cellFormat.
                e.Graphics.DrawString("Avaliability", fnt,
                    backColorBrush, r, cellFormat);
            }
        }

        /// <summary>
        /// Colours only data cells that carry a vacancy Tag, using the block total under the
        /// empty-string key. For example, 7 uses the panel's vacancy colour, -2 uses its
        /// exceed-quota colour, and 0 keeps the default colour.
        /// </summary>
        private void dgvSubjectGroup_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have row index -1 and get default painting.
            if (e.RowIndex < 0)
            {
                return;
            }

            // Row header cells have column index -1 and are skipped.
            if (e.ColumnIndex < 0)
            {
                return;
            }

            // The name column and blank block cells have no Tag, so they keep their default
            // colour.
            if (dgvSubjectGroup.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag == null)
            {
                return;
            }

            Dictionary<string, int> subjectGroupVacancyDict = (Dictionary<string, int>)dgvSubjectGroup.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
            int vacancy = subjectGroupVacancyDict[""];
            if (vacancy > 0)
            {
                e.CellStyle.ForeColor = pnlStudentPreferenceDetails.VancancyFontColor;
            }
            else if (vacancy < 0)
            {
                e.CellStyle.ForeColor = pnlStudentPreferenceDetails.ExceedQuotaFontColor;
            }
        }

        /// <summary>
        /// Only raises a flag. dgvSubjectGroup_CellClick reads and resets it to decide whether a
        /// click should deselect the row.
        /// </summary>
        private void dgvSubjectGroup_SelectionChanged(object sender, EventArgs e)
        {
            dgvSubjectGroup_selectionHasChanged = true;
        }


        /// <summary>
        /// Handles a click on a subject row. It toggles the row's selection, then fills and
        /// re-sorts a copy of the student table for the selected subject, or clears those columns
        /// when nothing is selected.
        /// </summary>
        private void dgvSubjectGroup_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            if (e.ColumnIndex < 0)
            {
                return;
            }

            // NEW: try to clean up pre-filter , sort before procsss query data
            dgvAllStudents.CleanFilter();
            dgvAllStudents.CleanSort();

            // A false flag means no selection change happened since the last click, as when the
            // already selected row is clicked again. That click clears the selection, so repeated
            // clicks on one row toggle it between selected and unselected.
            if (dgvSubjectGroup_selectionHasChanged == false)
            {
                this.dgvSubjectGroup.ClearSelection();
                dgvSubjectGroup_selectionHasChanged = true;
            }
            else
            {
                // Resets the flag after a click that did select a row, so the next click on the
                // same row counts as a deselect.
                dgvSubjectGroup_selectionHasChanged = false;
            }

            // Button states are updated after the selection toggle has settled.
            EnableAllocateWithdrawnButtons();

            // Works on a copy, so the Allocation_Order and Priority values written here never
            // change _dtAllStudents. The copy becomes the student grid's data source.
            DataTable dt = _dtAllStudents.Copy();
            // Exactly one selected row means a subject is chosen. After a deselecting click no row
            // is selected, and the else branch resets the student columns.
            if (dgvSubjectGroup.SelectedRows.Count == 1)
            {
                // Adds the subject name as a second header line and widens the column as needed;
                // see AdjustColumnHeader.
                AdjustColumnHeader(
                    "Allocation",
                    "Allocation",
                    $"Order ({dgvSubjectGroup.Rows[e.RowIndex].Cells["SubjectName"].Value})",
                    _allocationOrderWidth);

                AdjustColumnHeader(
                    "Priority",
                    "Priority",
                    $"({dgvSubjectGroup.Rows[e.RowIndex].Cells["SubjectName"].Value})",
                    _priorityWidth);

                // The subject code comes from the hidden column added in
                // InitializeSubjectGroupDataGridView.
                string subjCode = dgvSubjectGroup.Rows[e.RowIndex].Cells["SubjectCode"].Value.ToString();

                // Students missing from the subject's order map get DBNull in Allocation_Order,
                // which an ascending DataView sort places before the numbered rows.
                if (_subjectOrderByStudents.ContainsKey(subjCode))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string studentNumber = dr["Student_Number"].ToString();
                        if (_subjectOrderByStudents[subjCode].ContainsKey(studentNumber))
                        {
                            dr["Allocation_Order"] = _subjectOrderByStudents[subjCode][studentNumber].AllocationOrder;
                        }
                        else
                        {
                            dr["Allocation_Order"] = DBNull.Value;
                        }
                    }
                }
                else
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["Allocation_Order"] = DBNull.Value;
                    }
                }

                // Fills Priority for the same subject code on the same copied table.
                FillPriorityColumns(subjCode, dt);
            }
            else
            {
                // With no subject selected, headers go back to one line and the stored widths,
                // without going through AdjustColumnHeader.
                dgvAllStudents.Columns["Allocation"].HeaderText = "Allocation Order";
                dgvAllStudents.Columns["Allocation"].Width = _allocationOrderWidth;
                dgvAllStudents.Columns["Priority"].HeaderText = "Priority";
                dgvAllStudents.Columns["Priority"].Width = _priorityWidth;

                foreach (DataRow dr in dt.Rows)
                {
                    dr["Allocation_Order"] = DBNull.Value;
                    dr["Priority"] = DBNull.Value;
                }
            }

            // Allocation order is the main key. Class, class number and name break ties, and they
            // fully order the rows when Allocation_Order is all DBNull.
            dt.DefaultView.Sort = "Allocation_Order ASC, Class ASC, Converted_Class_Number ASC, Student_Name ASC";

            // ToTable builds a new table in sorted order, so row positions match the display order
            // before Id is renumbered.
            dt = dt.DefaultView.ToTable();

            int count = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Renumbers Id by sorted position. For example, the third row after sorting gets
                // Id 2.
                dr["Id"] = count;
                count++;
            }

            // Rebinding replaces the previous copy, so the student grid always shows the result of
            // the latest click.
            dgvAllStudents.DataSource = dt;

            // Reapplies the current filter string to the new data source.
            dgvAllStudents.TriggerFilterStringChanged();

            // Forces each block column of the student grid to repaint against the new data.
            foreach (Block blk in _blockDictionary.Values)
            {
                dgvAllStudents.InvalidateColumn(dgvAllStudents.Columns[blk.BlockCode].Index);
            }
        }


        /// <summary>
        /// Counts CJK unified ideographs as two display units and every other char as one. For
        /// example, "數學 A" gives 2 + 2 + 1 + 1 = 6.
        /// </summary>
        int DisplayLength(string s)
        {
            Regex cjk = new Regex(@"\p{IsCJKUnifiedIdeographs}");

            double length = 0;  // Might have half character, so make it double
            foreach (char c in s)
            {
                length += cjk.IsMatch(c.ToString()) ? 2 : 1;
            }

            return (int)length;
        }

        /// <summary>
        /// Sets a two-line header and widens the column for the longer second line. The column
        /// grows by 10 per extra display unit plus a 30 margin and never shrinks below
        /// originalWidth.
        /// </summary>
        private void AdjustColumnHeader(string columnName, string headerFirstLine, string headerSecondLine, int originalWidth)
        {
            int secondLength = DisplayLength(headerSecondLine);
            int firstLength = DisplayLength(headerFirstLine);
            double COLUMN_WIDTH_PER_CHARACTER = 10;
            double OTHER_MARGIN = 30;

            int diffLength = secondLength - firstLength;

            int newWidth = Math.Max(originalWidth, originalWidth + (int)(diffLength * COLUMN_WIDTH_PER_CHARACTER + OTHER_MARGIN));

            dgvAllStudents.Columns[columnName].Width = newWidth;
            // CRLF splits the header text into the two lines whose lengths were measured above.
            dgvAllStudents.Columns[columnName].HeaderText = headerFirstLine + "\r\n" + headerSecondLine;
        }

        /// <summary>
        /// For one student, maps each option code in the block allocation rows to a priority label.
        /// The label is "n" for a directly selected offer option, "n.m" when a selected combined
        /// option covers the code, and "" when neither matches.
        /// </summary>
        private Dictionary<string, string> GetBlockPriorties(string studentNumber, Dictionary<string, DataRow> blockAllocationResult)
        {

            // A student with no selected options gets an empty map rather than a map of blank
            // labels.
            if (!_selectedOptionsInStudentOrderByPriority.ContainsKey(studentNumber))
            {
                return new Dictionary<string, string>();
            }

            // Collects distinct option codes from the block rows' Option_Code column, so a code in
            // several blocks is handled once.
            HashSet<string> blockOptionCodes = new HashSet<string>();
            foreach (DataRow dr in blockAllocationResult.Values)
            {
                blockOptionCodes.Add(dr["Option_Code"].ToString());
            }

            // starting from base option code
            List<StudentSelectedOption> lst = _selectedOptionsInStudentOrderByPriority[studentNumber];

            // Each value is a tuple of (selection priority, combine priority), and (MaxValue,
            // MaxValue) means not found. Tuples compare item by item, so a lower first item always
            // ranks higher.
            Dictionary<string, (int, int)> block_prio = new Dictionary<string, (int, int)>();
            List<StudentSelectedOption> combinedOptionsSelectedOptions = new List<StudentSelectedOption>();
            foreach (string blockOptCode in blockOptionCodes)
            {
                (int, int) priorityTuple = (int.MaxValue, int.MaxValue);
                // Looks up the offer option by the block's option code. A code with no offer
                // option keeps the not-found tuple.
                _offerOptionSortedListInSubjectCode.TryGetValue(blockOptCode, out OfferOption offerOption);
                if (offerOption != null)
                {
                    foreach (StudentSelectedOption ssOption in lst)
                    {
                        if (ssOption.OptionCode == offerOption.OptionCode)
                        {
                            // A direct selection gets 0 as its second item, which the formatting
                            // below prints without a decimal part.
                            priorityTuple = (ssOption.Prioritize, 0);
                            break;
                        }
                    }

                }
                block_prio[blockOptCode] = priorityTuple;
            }

            // Also fill in combined options
            if (_selectedCombinedOptionsInStudentByPriority.ContainsKey(studentNumber))
            {
                // Try to find leftover options that are in combined options
                foreach (StudentSelectedOption option in lst)
                {
                    // Selected options whose code is not a key of the offer option map are treated
                    // as combined options.
                    if (!_offerOptionSortedListInSubjectCode.ContainsKey(option.OptionCode))
                    {
                        combinedOptionsSelectedOptions.Add(option);
                    }
                }

                // For quick search, altered it for selection options to dictionary
                Dictionary<int, List<StudentSelectedCombineOption>> ssCombinedOptionDictionary = new Dictionary<int, List<StudentSelectedCombineOption>>();
                foreach (var ssCombinedOption in _selectedCombinedOptionsInStudentByPriority[studentNumber])
                {
                    if (!ssCombinedOptionDictionary.ContainsKey(ssCombinedOption.SelectedOptionID))
                    {
                        ssCombinedOptionDictionary[ssCombinedOption.SelectedOptionID] = new List<StudentSelectedCombineOption>();
                    }
                    ssCombinedOptionDictionary[ssCombinedOption.SelectedOptionID].Add(ssCombinedOption);
                }

                var combineOptionDict = _combineOptionTreeBLL.DictionaryInCombineOption;

                // For every combined option that is not in sub options
                foreach (StudentSelectedOption ssOption in combinedOptionsSelectedOptions)
                {
                    bool found = false;

                    // There might have different Selections of combined options, have try everyone
                    foreach (var combineOption in ssCombinedOptionDictionary[ssOption.SelectedOptionID])
                    {
                        // Gets the sub-option codes that make up this combination from the combine
                        // option tree.
                        List<string> subs = combineOptionDict[combineOption.CombineOptionCode];

                        // A combination applies only if every sub-option is among the block codes
                        // and each one's current tuple is strictly worse than (selected priority,
                        // combine priority). For example, (3,0) against (2,1) passes, but (2,0)
                        // fails because it ranks higher.
                        bool eachSubOptionsExist = true;
                        bool eachSubOptionsPrioHigherThanThis = true;

                        // Find sub-options of this combined options, check if subs options are exist in sub options and priority
                        foreach (string subCombineOptionCode in subs)
                        {
                            if (!blockOptionCodes.Contains(subCombineOptionCode))
                            {
                                eachSubOptionsExist = false;
                                break;
                            }

                            (int, int) anotherOptionPriority = block_prio[subCombineOptionCode];
                            if (anotherOptionPriority.CompareTo(new ValueTuple<int, int>(ssOption.Prioritize, combineOption.Prioritize)) <= 0)
                            {
                                eachSubOptionsPrioHigherThanThis = false;
                                break;
                            }
                        }

                        // IF Completed and priority satisify, fill set all same priority intead
                        if (eachSubOptionsExist && eachSubOptionsPrioHigherThanThis)
                        {
                            foreach (string subCombineOptionCode in subs)
                            {
                                // All sub-options of the applied combination get the same tuple,
                                // so each displays as, for example, "2.1".
                                block_prio[subCombineOptionCode] = new ValueTuple<int, int>(ssOption.Prioritize, combineOption.Prioritize);
                            }
                            found = true;
                            break;
                        }
                    }

                    // After the first combination is applied, the outer loop stops as well, so at
                    // most one combined option is applied per student.
                    if (found)
                        break;
                }
            }

            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (string blockOptionCode in blockOptionCodes)
            {
                string s = "";
                // The not-found sentinel gives "", a zero second item gives "n", and otherwise the
                // label is "n.m".
                if (block_prio[blockOptionCode].Item1 < int.MaxValue)
                {
                    s = block_prio[blockOptionCode].Item1.ToString();
                    if (block_prio[blockOptionCode].Item2 > 0)
                    {
                        s = $"{s}.{block_prio[blockOptionCode].Item2}";
                    }
                }
                ret[blockOptionCode] = s;
            }
            return ret;
        }

        /// <summary>
        /// Sets each student row's Priority for one subject. If any block in the row holds this
        /// subject, that block's stored priority is used, and a later block overwrites an earlier
        /// one. Otherwise the value is computed from the student's preferences, fetched fresh from
        /// the BLLs on each call.
        /// </summary>
        private void FillPriorityColumns(string subjCode, DataTable dt)
        {
            // Get preference of students
            var dictSSO = _studentSelectedOptionBLL.GetDictionaryInStudentOrderByPriority();

            var dictSSCO = _studentSelectedCombineOptionBLL.GetDictionaryInStudentByPriority();


            foreach (DataRow dr in dt.Rows)
            {
                // Cleared first, so the DBNull check below tells whether any block matched.
                dr["Priority"] = DBNull.Value;
                foreach (Block blk in _blockDictionary.Values)
                {
                    if (dr[blk.BlockCode + "_SubjectCode"].ToString() == subjCode)
                    {
                        dr["Priority"] = Convert.ToInt16(dr[blk.BlockCode + "_Priority"]);
                    }
                }

                if (dr["Priority"] == DBNull.Value)
                {
                    string studNum = dr["Student_Number"].ToString();
                    if (dictSSO.ContainsKey(studNum))
                    {
                        // A student with no combined selections is given an empty list, so
                        // GetPriorityValue only sees the direct options.
                        var studComb = dictSSCO.GetValueOrDefault(studNum, new List<StudentSelectedCombineOption>());

                        double? p = GetPriorityValue(subjCode, dictSSO[studNum], studComb);
                        // Convert.ToInt16 on a double rounds to the nearest integer with ties to
                        // even, and a null result becomes 0. For example, 2.1 stores 2 and 2.6
                        // stores 3.
                        dr["Priority"] = Convert.ToInt16(p);
                    }
                }
            }
        }


        /// <summary>
        /// Returns P1 + P2/10 for a subject. P1 is the best selection priority among the direct
        /// offer option and any selected combined option containing the subject, and P2 is that
        /// combination's own priority. For example, a direct choice at 3 and a combined choice at 2
        /// with combine priority 1 give 2.1. A direct choice at 3 alone gives 3.0.
        /// </summary>
        private double? GetPriorityValue(string subjCode, List<StudentSelectedOption> options, List<StudentSelectedCombineOption> combinedOptions)
        {
            _offerOptionSortedListInSubjectCode.TryGetValue(subjCode, out OfferOption offerOption);
            // A subject marked not offered has no priority.
            if (offerOption != null && !offerOption.Offer)
            {
                return null;
            }


            _combineOptionListDictionaryInSubjectCode.TryGetValue(subjCode, out List<string> combineOptionCode);   // get combine option 
            if (offerOption == null && combineOptionCode == null)
            {
                return null;
            }

            // MaxValue marks "not found", so the first real priority always replaces it.
            int P1 = int.MaxValue;
            int P2 = int.MaxValue;

            if (offerOption != null)
            {
                StudentSelectedOption optPrio = null;
                foreach (StudentSelectedOption opt in options)
                {
                    if (opt.OptionCode == offerOption.OptionCode)
                    {
                        optPrio = opt;
                        break;
                    }
                }
                if (optPrio != null)
                {
                    P1 = optPrio.Prioritize;
                }
            }

            if (combineOptionCode != null)
            {
                foreach (string subOptionCode in combineOptionCode)
                {
                    StudentSelectedCombineOption optPrio = null;
                    foreach (StudentSelectedCombineOption opt in combinedOptions)
                    {
                        if (opt.CombineOptionCode == subOptionCode)
                        {
                            optPrio = opt;
                            break;
                        }
                    }

                    if (optPrio != null)
                    {
                        StudentSelectedOption relatedOptPrio = null;
                        foreach (StudentSelectedOption opt in options)
                        {
                            if (opt.SelectedOptionID == optPrio.SelectedOptionID)
                            {
                                relatedOptPrio = opt;
                                break;
                            }
                        }

                        if (relatedOptPrio != null)
                        {
                            // A combined choice with a lower selection priority replaces both
                            // parts, and a tie on P1 keeps the smaller combine priority.
                            if (relatedOptPrio.Prioritize < P1)
                            {
                                P1 = relatedOptPrio.Prioritize;
                                P2 = optPrio.Prioritize;
                            }
                            else if (relatedOptPrio.Prioritize == P1)
                            {
                                if (optPrio.Prioritize < P2)
                                {
                                    P2 = optPrio.Prioritize;
                                }
                            }
                        }
                    }
                }
            }

            // Sentinels become 0, and P1 of 0 is then treated as "no priority" and returns null.
            P1 = (P1 == int.MaxValue) ? 0 : P1;
            P2 = (P2 == int.MaxValue) ? 0 : P2;

            // Dividing by 10.0 keeps the fraction, so P2 = 1 adds 0.1.
            return (P1 != 0) ? (double?)(P1 + P2 / 10.0) : null;
        }

        /// <summary>
        /// Refreshes the student grid and hides the details panel. It then ticks the
        /// NoChosenSubject filter item and reapplies the filter string so the new filter takes
        /// effect.
        /// </summary>
        private void RefreshAllocationResultDisplay()
        {
            RefreshAllStudentDataGridView(true);
            // The subject-group counts are refreshed here only under the subject-queue method.
            if (_allocationMethod == ApplicationSettingBLL.AllocationMethodType.BySubjectQueue)
            {
                RefreshSubjectGroupDataGridView();
            }
            ShowSubjectAllocationDetailsPanel(false);
            cbSubjectSelected.CheckBoxItems[(int)SubjectSelectedType.NoChosenSubject].Checked = true;
            dgvAllStudents.TriggerFilterStringChanged();
        }

        /// <summary>
        /// Returns null unless exactly one student row is selected. Allocate and withdraw treat
        /// null as nothing to do and return early.
        /// </summary>
        private string GetCurrentSelectedStudentNumber()
        {
            if (dgvAllStudents.SelectedRows == null || dgvAllStudents.SelectedRows.Count != 1)
                return null;

            return dgvAllStudents.SelectedRows[0].Cells["StudentNumber"].Value.ToString();
        }

        /// <summary>
        /// Turns the panel's empty-string result into null, so withdraw's null check returns early
        /// when no group is selected.
        /// </summary>
        private string GetAllocatedSubjectGroupCode()
        {
            String subjectGroupCode = "";

            subjectGroupCode = pnlStudentPreferenceDetails.GetSelectedSubjectGroupCode();
            if (subjectGroupCode != "")
                return subjectGroupCode;

            return null;
        }

        /// <summary>
        /// Picks a group from the details panel's vacancy map, or returns null when the panel has
        /// none.
        /// </summary>
        private string GetSelectedSubjectGroupCode()
        {
            string subjectGroupCode = null;
            var vacancyDetails = pnlStudentPreferenceDetails.GetVacancyDetails();
            if (!(vacancyDetails is null))
            {
                subjectGroupCode = ChooseSubjectGroup(vacancyDetails);
            }
            return subjectGroupCode;
        }

        /// <summary>
        /// Returns the first group with positive vacancy in the map's enumeration order. If there
        /// is none, it returns the first real group even if it is full, and null if the map holds
        /// only the "" total. For example, {G1:0, G2:3, "":3} gives G2, and {G1:0, G2:-1, "":-1}
        /// gives G1.
        /// </summary>
        private string ChooseSubjectGroup(Dictionary<string, int> vacancyDetails)
        {
            string subjectGroupCode = null;
            foreach (var key in vacancyDetails.Keys)
            {
                if (key != "" && vacancyDetails[key] > 0)
                {
                    subjectGroupCode = key;
                    break;
                }
            }

            if (subjectGroupCode is null)
            {
                foreach (var key in vacancyDetails.Keys)
                {
                    if (key != "")
                    {
                        subjectGroupCode = key;
                        break;
                    }
                }
            }

            return subjectGroupCode;
        }

        private void SetPnlRecalculateSatRateVisibilty()
        {
            // The recalculation panel and the details panel are shown one at a time.
            pnlRecalculateSatRate.Visible = !(pnlStudentPreferenceDetails.Visible);
        }

        private void SetBtnImproveAllocationResultsVisibilty()
        {
            // Always hides the button.
            btnImproveAllocationResults.Visible = false;
        }

        /// <summary>
        /// Allocates a student to a group after checks and confirmations. Prompts come in this
        /// order: no vacancy, dropping a subject, adjusting priority, conflict. Because each prompt
        /// needs all earlier answers to be yes, a single no stops the rest.
        /// </summary>
        private void AllocationStudentToSubjectGroup(string studentNumber, string subjectGroupCode, bool pinned)
        {
            // boundary case
            if (studentNumber is null || subjectGroupCode is null)
                return;

            // Already-allocated groups are fetched so allocating to the same group twice throws
            // instead of reaching Allocate.
            var allocatedSubjectGroupCodes = new List<string>(_studentAllocationResultBLL.GetSubjectGroupCodesByStudent(studentNumber));
            // exception case
            if (allocatedSubjectGroupCodes.Contains(subjectGroupCode))
            {
                // The exception goes up to the click handler, which shows it through
                // ShowMessageBox.
                throw new NORDENIXExclamationException("Err0513");
            }

            SubjectGroup conflictSubjectGroup = null;
            SubjectGroup bestDropSubjectGroup = null;
            SubjectGroup adjustPrioritySubjectGroup = null;
            // When CanAllocate returns false, nothing happens and no message is shown. Its out
            // values name the groups that the prompts below mention and that are passed on to
            // Allocate.
            if (_studentAllocationResultBLL.CanAllocate(studentNumber, subjectGroupCode, true, out conflictSubjectGroup, out bestDropSubjectGroup, out adjustPrioritySubjectGroup))
            {
                // ConflictSubjectGroup needs to withdraw first
                bool confirmToAllocate = true;

                if (confirmToAllocate && !_studentAllocationResultBLL.HasVacancy(studentNumber, subjectGroupCode))
                    confirmToAllocate = ShowConfirmationBox("Sys0512");

                if (confirmToAllocate && bestDropSubjectGroup != null)
                {
                    var thisSubjectGroup = _subjectGroupBLL.SortedList[subjectGroupCode];
                    confirmToAllocate = ShowConfirmationBox("Sys0523",
                        _electiveSubjectBLL.SortedList[bestDropSubjectGroup.ElectiveSubjectCode].ShortName,
                        _electiveSubjectBLL.SortedList[thisSubjectGroup.ElectiveSubjectCode].ShortName);
                }

                if (confirmToAllocate && adjustPrioritySubjectGroup != null)
                {
                    var thisSubjectGroup = _subjectGroupBLL.SortedList[subjectGroupCode];
                    confirmToAllocate = ShowConfirmationBox("Sys0522",
                        _electiveSubjectBLL.SortedList[adjustPrioritySubjectGroup.ElectiveSubjectCode].ShortName,
                        thisSubjectGroup.GetGroupNumber().ToString(),
                        adjustPrioritySubjectGroup.GetGroupNumber().ToString());
                }

                if (confirmToAllocate && conflictSubjectGroup != null)
                {
                    var thisSubjectGroup = _subjectGroupBLL.SortedList[subjectGroupCode];
                    confirmToAllocate = ShowConfirmationBox("Sys0513",
                        _electiveSubjectBLL.SortedList[conflictSubjectGroup.ElectiveSubjectCode].ShortName,
                        _electiveSubjectBLL.SortedList[thisSubjectGroup.ElectiveSubjectCode].ShortName);
                }

                if (confirmToAllocate)
                {
                    // The affected groups are passed in the same order as the prompts: drop,
                    // priority adjustment, conflict.
                    List<SubjectGroup> associatedSubjectGroups = new List<SubjectGroup>();
                    if (bestDropSubjectGroup != null)
                    {
                        associatedSubjectGroups.Add(bestDropSubjectGroup);
                    }
                    if (adjustPrioritySubjectGroup != null)
                    {
                        associatedSubjectGroups.Add(adjustPrioritySubjectGroup);
                    }
                    if (conflictSubjectGroup != null)
                    {
                        associatedSubjectGroups.Add(conflictSubjectGroup);
                    }
                    // The view is refreshed and a success message shown only when Allocate returns
                    // true. The pinned flag chooses which message key is shown.
                    if (_studentAllocationResultBLL.Allocate(studentNumber, subjectGroupCode, associatedSubjectGroups, pinned))
                    {
                        RefreshDataWithSelection(studentNumber, subjectGroupCode);
                        ShowMessageBox(pinned ? "Sys0521" : "Sys0505");
                    }
                }
            }
        }

        /// <summary>
        /// Withdraws a student from a group. A pinned allocation needs an extra confirmation, and a
        /// group the student is not in throws.
        /// </summary>
        private void WithdrawnStudentFromSubjectGroup(string studentNumber, string subjectGroupCode)
        {
            // boundary case
            if (studentNumber is null || subjectGroupCode is null)
                return;

            var allocatedSubjectGroupCodesWithFixed = new List<(string, bool)>(_studentAllocationResultBLL.GetSubjectGroupCodesByStudentWithFixed(studentNumber));
            // exception case
            bool containsNotFixed = allocatedSubjectGroupCodesWithFixed.Contains((subjectGroupCode, false));
            bool containsFixed = !containsNotFixed && allocatedSubjectGroupCodesWithFixed.Contains((subjectGroupCode, true));
            // non existance case
            if (!containsNotFixed && !containsFixed)
            {
                // Thrown when the student has no allocation to this group at all, whether fixed or
                // not.
                throw new NORDENIXErrorException("Err0514");
            }
            // exist fixed case -> warning
            if (containsFixed && !ShowConfirmationBox("Sys0518"))
            {
                return;
            }

            // The grid is refreshed and a message shown only when Withdraw returns true.
            if (_studentAllocationResultBLL.Withdraw(studentNumber, subjectGroupCode))
            {
                RefreshDataWithSelection(studentNumber, subjectGroupCode);
                ShowMessageBox("Sys0506");
            }
        }

        private void RefreshDataWithSelection(string studentNumber, string subjectGroupCode)
        {
            // Due to remarking may affect the sam or other studens, refresh all data is required.

            RefreshAllStudentDataGridView(false);
            this.dgvAllStudents.TriggerFilterStringChanged();

            // seletc current record to avoid record display on top before refresh
            foreach (DataGridViewRow row in dgvAllStudents.Rows)
            {
                // Finds the student's row and scrolls so it sits up to five rows below the top.
                // For example, index 20 scrolls to 15 and index 3 to 0.
                if (row.Cells["StudentNumber"].Value.ToString() == studentNumber)
                {
                    dgvAllStudents.FirstDisplayedScrollingRowIndex = Math.Max(0, row.Index - 5);
                    row.Selected = true;
                    break;
                }
            }
            // Runs after the row is selected again.
            RefreshStudentPreferenceDataGridView();
            ShowSubjectAllocationDetailsPanel(true);
        }

        /// <summary>
        /// Opens a modal preference dialog for the double-clicked student in dgvAllStudents. The
        /// dialog's panel is given the form's caches and BLLs, and any exception is shown as a
        /// message.
        /// </summary>
        private void dgvAllocatedStudent_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var index = e.RowIndex;
                if (index < 0)
                {
                    // Ignores double-clicks on the header row.
                    return;
                }

                using (StudentPreferencePromptBox frmStudentPreference = new StudentPreferencePromptBox())
                {
                    frmStudentPreference.StudentNumber = dgvAllStudents.Rows[index].Cells["StudentNumber"].Value.ToString();
                    frmStudentPreference.CompulsoryTimeBlock = lblCompulsoryBlock.Tag as string;

                    StudentPreferenceDetailsPanel panel = frmStudentPreference.StudentPreferenceDetailsPanel;
                    panel.AllocationMethod = _allocationMethod;
                    panel.BlockDictionary = _blockDictionary;
                    panel.StudentSelectedOptionBLL = _studentSelectedOptionBLL;
                    panel.StudentSelectedCombineOptionBLL = _studentSelectedCombineOptionBLL;
                    panel.StudentAllocationResultBLL = _studentAllocationResultBLL;
                    panel.ElectiveSubjectSortedListInSubjectCode = _electiveSubjectSortedListInSubjectCode;
                    panel.StudentAssignedSubjectPriorities = _studentAssignedSubjectPriorities;
                    panel.OfferOptionSortedListInSubjectCode = _offerOptionSortedListInSubjectCode;
                    panel.CombineOptionListDictionaryInSubjectCode = _combineOptionListDictionaryInSubjectCode;
                    panel.SubjectGroupSortedListInSubjectGroupCode = _subjectGroupSortedListInSubjectGroupCode;
                    panel.StudentCountDictionaryInSubjectGroupCode = _studentCountDictionaryInSubjectGroupCode;
                    panel.SubjectOrderByStudents = _subjectOrderByStudents;
                    panel.LegendPinned = lgdPinned;

                    // The form is masked only while the dialog is open, and RevealForm runs once
                    // ShowDialog returns.
                    MaskForm();
                    frmStudentPreference.ShowDialog(this);
                    RevealForm();
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnAllocateSubject_Click(object sender, EventArgs e)
        {
            AllocateSubjectClickEvent(sender, e, false);
        }

        private void btnAllocateFixSubject_Click(object sender, EventArgs e)
        {
            AllocateSubjectClickEvent(sender, e, true);
        }


        private void btnFixSubject_Click(object sender, EventArgs e)
        {
            FixSubjectClickEvent(sender, e, true);
        }

        private void btnUnfixSubject_Click(object sender, EventArgs e)
        {
            FixSubjectClickEvent(sender, e, false);
        }

        /// <summary>
        /// Allocates the selected student to the group picked by ChooseSubjectGroup. pinned is true
        /// only when called from the allocate-and-fix button.
        /// </summary>
        private void AllocateSubjectClickEvent(object sender, EventArgs e, bool pinned)
        {
            try
            {
                string subjectGroupCode = GetSelectedSubjectGroupCode();
                string studentNumber = GetCurrentSelectedStudentNumber();
                AllocationStudentToSubjectGroup(studentNumber, subjectGroupCode, pinned);
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        /// <summary>
        /// Fixes or unfixes an allocation. Unlike allocation, there is no null check here: the
        /// codes go straight to FixedAllocation.
        /// </summary>
        private void FixSubjectClickEvent(object sender, EventArgs e, bool pinned)
        {
            try
            {
                var subjectGroupCode = GetSelectedSubjectGroupCode();
                var studentNumber = GetCurrentSelectedStudentNumber();

                if (_studentAllocationResultBLL.FixedAllocation(studentNumber, subjectGroupCode, pinned))
                {
                    RefreshDataWithSelection(studentNumber, subjectGroupCode);
                    ShowMessageBox(pinned ? "Sys0519" : "Sys0520");
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnWithdrawSubject_Click(object sender, EventArgs e)
        {
            try
            {
                // Withdraw uses the group selected in the details panel, while allocate picks one
                // by vacancy.
                WithdrawnStudentFromSubjectGroup(GetCurrentSelectedStudentNumber(), GetAllocatedSubjectGroupCode());
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ShowSubjectAllocationDetailsPanel(false);
            // Resets the student grid's selection flag along with hiding the panel.
            dgvAllStudents_selectionHasChanged = false;
        }

        /// <summary>
        /// Clears all allocation results after a confirmation. On success it refreshes the display,
        /// blanks the satisfaction rate and rating, saves them as null and reloads them. The
        /// completion message appears after any confirmed attempt, even when DeleteAll returns
        /// false.
        /// </summary>
        private void tsbtnClearAllocationResult_Click(object sender, EventArgs e)
        {
            try
            {
                if (ShowConfirmationBox("Sys0503"))
                {
                    if (_studentAllocationResultBLL.DeleteAll(true, true))
                    {
                        RefreshAllocationResultDisplay();
                        _currentSatisfactionRate.Value = "";
                        _currentRating.Value = "";
                        _applicationSettingBLL.UpdateSatisfactionRate(null, null);
                        ReloadSatsifactionRate();
                        SetBtnImproveAllocationResultsVisibilty();
                    }
                    ShowMessageBox("Sys0504");
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
    }

}
