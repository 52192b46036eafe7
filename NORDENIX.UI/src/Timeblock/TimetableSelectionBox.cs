/*
 * Lets the user pick a timetable ID from a combo box and caches each timetable's detail rows by
 * ID. Callers must assign TimetableHeaderBLL and TimetableDetailBLL before calling
 * ReloadCboTimetable, which clears and refills both the combo items and MasterTimeTable. When
 * exactly one timetable exists, it is preselected and the box is locked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using NORDENIX.BLL.Timetable;
using NORDENIX.MODEL.Timetable;

namespace NORDENIX.UI.Timeblock
{
    public partial class TimeTableSelectionBox : UserControl
    {
        TimetableHeaderBLL _timetableHeaderBLL;
        TimetableDetailBLL _timetableDetailBLL;

        /// <summary>
        /// Keyed by TimetableID. Reloads clear this same dictionary instead of replacing it, so a
        /// caller holding a reference sees the refreshed entries.
        /// </summary>
        Dictionary<string, DataTable> masterTimeTable;

        public TimetableHeaderBLL TimetableHeaderBLL
        {
            get => _timetableHeaderBLL;
            set => _timetableHeaderBLL = value;
        }

        public TimetableDetailBLL TimetableDetailBLL
        {
            get => _timetableDetailBLL;
            set => _timetableDetailBLL = value;
        }

        public Dictionary<string, DataTable> MasterTimeTable
        {
            get => masterTimeTable;
            set => masterTimeTable = value;
        }

        public Common.Control.ComboBoxes.NORDENIXComboBox CboTimetable { get => cboTimetable; }

        public TimeTableSelectionBox()
        {
            InitializeComponent();
            masterTimeTable = new Dictionary<string, DataTable>();
            DoubleBuffered = true;
        }

        public void ReloadCboTimetable()
        {
            cboTimetable.Items.Clear();
            masterTimeTable.Clear();

            // One query fetches the detail rows for every timetable; the loop below splits them
            // per ID in memory.
            DataTable masterDetail = _timetableDetailBLL.GetTimetableDetailsIDAsTable();

            foreach (TimetableHeader item in TimetableHeaderBLL.GetTimetableHeaders())
            {
                cboTimetable.Items.Add(item.TimetableID);
                
                // Quotes are doubled so an ID containing ' stays literal in the filter.
                // An ID with no detail rows gets an empty table of the same schema, and a repeated
                // ID overwrites its earlier cache entry.
                DataRow[] detailRows = masterDetail.Select("Timetable_ID = '" + item.TimetableID?.Replace("'", "''") + "'");
                masterTimeTable[item.TimetableID] = detailRows.Length > 0 ? detailRows.CopyToDataTable() : masterDetail.Clone();
                
            }

            cboTimetable.SelectedIndex = -1;
            cboTimetable.Enabled = true;

            // Example: one header gives index 0 selected and the box disabled; zero or two or more
            // headers leave nothing selected and the box enabled.
            if (cboTimetable.Items.Count == 1)
            {
                cboTimetable.SelectedIndex = 0;
                cboTimetable.Enabled = false;
            }
            else
            {
                cboTimetable.SelectedIndex = -1;
                cboTimetable.Enabled = true;
            }
        }

    }
}
