/*
 * Extends the WinForms DataGridView with a fixed visual style, hover highlighting, an
 * enabled/disabled display state, image-drawn checkboxes and cell error marking. The constructor
 * applies the defaults, and the redeclared properties with their Reset/ShouldSerialize pairs
 * report those defaults to the designer. The mouse, selection and focus overrides write hover
 * colors into each cell's own Style.BackColor, and SetCellOriginalColor is the usual way those
 * colors are put back, choosing between the error, enabled and disabled colors. SetDisabled and
 * SetEnable flip the _is_enabled flag that painting and click handling read, and SetEnable makes
 * only the columns registered through SetEditable writable again. An error is recorded both in a
 * cell's ErrorText and in the errorCells set, and OnCellPainting draws red borders from either.
 */
using NORDENIX.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.DataGridViews
{
    /// <summary>
    /// Each instance keeps its own _is_enabled flag, editableColumns, errorCells and clickableArea,
    /// which are shared across the overrides below.
    /// </summary>
    public class NORDENIXDataGridView : DataGridView
    {
        /// <summary>
        /// Line paints the hovered row. Cross also paints the hovered column and darkens the
        /// hovered cell. None matches no case in OnCellMouseMove, so nothing is painted on hover.
        /// </summary>
        public enum NORDENIXDataGridViewHighlightMode
        {
            None,
            Line,
            Cross
        }

        /// <summary>
        /// Border draws a red 2-pixel frame in OnCellPainting. Highlight fills the cell with
        /// ErrorColor through SetCellAsError and SetCellOriginalColor. None applies neither,
        /// although the error is still recorded in ErrorText and errorCells.
        /// </summary>
        public enum NORDENIXErrorDisplayMode
        {
            None,
            Highlight,
            Border,
        }

        /// <summary>
        /// Read by painting and click handling and changed only in SetDisabled and SetEnable, which
        /// compare it with the new value to decide whether to repaint.
        /// </summary>
        private bool _is_enabled = true;
        /// <summary>
        /// The hover, disabled and background colors are the same gray, so a disabled cell also
        /// matches the hover color; RemoveMouseOverHighlight then resets it through
        /// SetCellOriginalColor, which gives back the same disabled gray.
        /// </summary>
        private static readonly System.Drawing.Color DefaultMouseOverColor = System.Drawing.Color.FromArgb(239, 239, 239);
        private static readonly System.Drawing.Color DefaultCrossMouseOverColor = System.Drawing.Color.FromArgb(214, 214, 214);
        private static readonly System.Drawing.Color ErrorColor = System.Drawing.Color.FromArgb(255, 220, 220);
        private static readonly System.Drawing.Color DisabledCellColor = System.Drawing.Color.FromArgb(239, 239, 239);
        private static readonly System.Drawing.Color EditableCellBorderColor = System.Drawing.Color.FromArgb(156, 156, 156);
        private static readonly System.Drawing.Color ErrorCellBorderColor = System.Drawing.Color.FromArgb(225, 0, 0);
        private static readonly System.Drawing.Color DefaultBackgroundColor = System.Drawing.Color.FromArgb(239, 239, 239);
        /// <summary>
        /// These static objects hold the defaults. The constructor gives each grid its own copy of
        /// the two cell styles; the row template and the Reset methods still use the shared objects.
        /// </summary>
        private static readonly DataGridViewCellStyle DefaultColumnHeadersCellStyle = CreateColumnHeaderCellStyle();
        private static readonly DataGridViewCellStyle CustomDefaultCellStyle = CreateCustomCellStyle();
        private static readonly DataGridViewRow DefaultRowTemplate = CreateDefaultRowTemplate();
        private static readonly System.Drawing.Color DefaultGridColor = System.Drawing.Color.FromArgb(194, 194, 194);

        

        /// <summary>
        /// Maps a cell, stored as Point(X = row index, Y = column index), to the checkbox icon's
        /// rectangle relative to that cell's top-left corner. OnCellPainting fills it and
        /// OnCellMouseClick reads it; an entry is overwritten on each paint and never removed.
        /// </summary>
        private Dictionary<System.Drawing.Point, System.Drawing.Rectangle> clickableArea = new Dictionary<System.Drawing.Point, System.Drawing.Rectangle>();

        /// <summary>
        /// The redeclared properties only forward to the base and add a DefaultValue, which the
        /// designer compares against when deciding whether to write the value into form code.
        /// </summary>
        [DefaultValue(DataGridViewColumnHeadersHeightSizeMode.DisableResizing)]
        public new DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode
        {
            get
            {
                return base.ColumnHeadersHeightSizeMode;
            }
            set
            {
                base.ColumnHeadersHeightSizeMode = value;
            }
        }

        [DefaultValue(48)]
        public new int ColumnHeadersHeight
        {
            get
            {
                return base.ColumnHeadersHeight;
            }
            set
            {
                base.ColumnHeadersHeight = value;
            }
        }

        /// <summary>
        /// No DefaultValue here; the designer finds ResetBackgroundColor and
        /// ShouldSerializeBackgroundColor by name and uses them instead.
        /// </summary>
        public new System.Drawing.Color BackgroundColor
        {
            get
            {
                return base.BackgroundColor;
            }
            set
            {
                base.BackgroundColor = value;
            }
        }

        public void ResetBackgroundColor()
        {
            BackgroundColor = DefaultBackgroundColor;
        }

        /// <summary>
        /// Color.Equals also compares how the color was created, so a named color with the same
        /// ARGB as the default still counts as changed and is serialized.
        /// </summary>
        public bool ShouldSerializeBackgroundColor()
        {
            return !BackgroundColor.Equals(DefaultBackgroundColor);
        }

        /// <summary>
        /// Builds the header style once for the static default. The font size is given in pixels,
        /// and WrapMode True lets header text wrap inside the fixed header height.
        /// </summary>
        private static DataGridViewCellStyle CreateColumnHeaderCellStyle()
        {
            return new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = System.Drawing.Color.FromArgb(236, 246, 255),
                Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel),
                ForeColor = System.Drawing.Color.FromArgb(54, 54, 54),
                SelectionBackColor = System.Drawing.Color.FromArgb(236, 246, 255),
                SelectionForeColor = System.Drawing.Color.FromArgb(54, 54, 54),
                WrapMode = DataGridViewTriState.True,
                Padding = new Padding(6, 6, 13, 6)
            };
        }

        public new DataGridViewCellStyle ColumnHeadersDefaultCellStyle
        {
            get
            {
                return base.ColumnHeadersDefaultCellStyle;
            }
            set
            {
                base.ColumnHeadersDefaultCellStyle = value;
            }
        }

        public void ResetColumnHeadersDefaultCellStyle()
        {
            ColumnHeadersDefaultCellStyle = DefaultColumnHeadersCellStyle;
        }

        /// <summary>
        /// DataGridViewCellStyle.Equals compares property values, so the copy made in the
        /// constructor counts as equal and is not serialized until one of its properties changes.
        /// </summary>
        public bool ShouldSerializeColumnHeadersDefaultCellStyle()
        {
            return !ColumnHeadersDefaultCellStyle.Equals(DefaultColumnHeadersCellStyle);
        }

        /// <summary>
        /// Row style: white background, light blue selection, no wrapping. SetEnable reads
        /// SelectionBackColor from this shared object to restore the selection color after
        /// SetDisabled.
        /// </summary>
        private static DataGridViewCellStyle CreateCustomCellStyle()
        {
            return new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = System.Drawing.Color.White,
                Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel),
                ForeColor = System.Drawing.Color.FromArgb(54, 54, 54),
                SelectionBackColor = System.Drawing.Color.FromArgb(203, 228, 255),
                SelectionForeColor = System.Drawing.Color.FromArgb(54, 54, 54),
                WrapMode = DataGridViewTriState.False,
                Padding = new Padding(6, 6, 13, 6)
            };
        }

        public new DataGridViewCellStyle DefaultCellStyle
        {
            get
            {
                return base.DefaultCellStyle;
            }
            set
            {
                base.DefaultCellStyle = value;
            }
        }

        public void ResetDefaultCellStyle()
        {
            DefaultCellStyle = CustomDefaultCellStyle;
        }

        public bool ShouldSerializeDefaultCellStyle()
        {
            return !DefaultCellStyle.Equals(CustomDefaultCellStyle);
        }

        /// <summary>
        /// Only the height is set, so rows created from this template start 40 pixels tall.
        /// </summary>
        private static DataGridViewRow CreateDefaultRowTemplate()
        {
            return new DataGridViewRow
            {
                Height = 40
            };
        }

        public new DataGridViewRow RowTemplate
        {
            get
            {
                return base.RowTemplate;
            }
            set
            {
                base.RowTemplate = value;
            }
        }

        public new void ResetRowTemplate()
        {
            RowTemplate = DefaultRowTemplate;
        }

        /// <summary>
        /// The null check keeps the Equals call from running on a missing template.
        /// </summary>
        public new bool ShouldSerializeRowTemplate()
        {
            return RowTemplate != null && !RowTemplate.Equals(DefaultRowTemplate);
        }

        [DefaultValue(DataGridViewAutoSizeColumnsMode.Fill)]
        public new DataGridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get
            {
                return base.AutoSizeColumnsMode;
            }
            set
            {
                base.AutoSizeColumnsMode = value;
            }
        }

        [DefaultValue(false)]
        public new bool EnableHeadersVisualStyles
        {
            get
            {
                return base.EnableHeadersVisualStyles;
            }
            set
            {
                base.EnableHeadersVisualStyles = value;
            }
        }

        public new System.Drawing.Color GridColor
        {
            get
            {
                return base.GridColor;
            }
            set
            {
                base.GridColor = value;
            }
        }

        public void ResetGridColor()
        {
            GridColor = DefaultGridColor;
        }

        public bool ShouldSerializeGridColor()
        {
            return !GridColor.Equals(DefaultGridColor);
        }

        [DefaultValue(DataGridViewHeaderBorderStyle.Single)]
        public new DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
        {
            get
            {
                return base.ColumnHeadersBorderStyle;
            }
            set
            {
                base.ColumnHeadersBorderStyle = value;
            }
        }

        [DefaultValue(DataGridViewCellBorderStyle.Single)]
        public new DataGridViewCellBorderStyle CellBorderStyle
        {
            get
            {
                return base.CellBorderStyle;
            }
            set
            {
                base.CellBorderStyle = value;
            }
        }

        [DefaultValue(false)]
        public new bool ShowCellErrors
        {
            get
            {
                return base.ShowCellErrors;
            }
            set
            {
                base.ShowCellErrors = value;
            }
        }

        [DefaultValue(false)]
        public new bool ShowRowErrors
        {
            get
            {
                return base.ShowRowErrors;
            }
            set
            {
                base.ShowRowErrors = value;
            }
        }

        /// <summary>
        /// When true, OnCellPainting frames editable cells in gray: cells that are not read-only
        /// while enabled, and cells of SetEditable columns while disabled.
        /// </summary>
        private bool highlightEditable = false;
        [DefaultValue(false)]
        public bool HighlightEditable
        {
            get
            {
                return highlightEditable;
            }
            set
            {
                highlightEditable = value;
            }
        }

        private NORDENIXDataGridViewHighlightMode highlightMode = NORDENIXDataGridViewHighlightMode.Line;
        [DefaultValue(NORDENIXDataGridViewHighlightMode.Line)]
        public NORDENIXDataGridViewHighlightMode HighlightMode
        {
            get
            {
                return highlightMode;
            }
            set
            {
                highlightMode = value;
            }
        }

        private NORDENIXErrorDisplayMode errorDisplayMode = NORDENIXErrorDisplayMode.Border;
        [DefaultValue(NORDENIXErrorDisplayMode.Border)]
        public NORDENIXErrorDisplayMode ErrorDisplayMode
        {
            get
            {
                return errorDisplayMode;
            }
            set
            {
                errorDisplayMode = value;
            }
        }

        /// <summary>
        /// Mirrors _is_enabled for callers. It is set true by the constructor and SetEnable, set
        /// false by SetDisabled, and has no public setter.
        /// </summary>
        private bool isShownEnable = true;
        public bool IsShownEnable
        {
            get
            {
                return isShownEnable;
            }
        }

        /// <summary>
        /// When true, OnCellPainting also draws the red edge shared with an error cell from the
        /// cell above or below it.
        /// </summary>
        private bool errBorderFixed;
        [DefaultValue(true)]
        public bool ErrBorderFixed
        {
            get
            {
                return errBorderFixed;
            }
            set
            {
                errBorderFixed = value;
            }
        }

        /// <summary>
        /// Column names registered by SetEditable. SetEnable makes exactly these columns writable
        /// and every other column read-only, and painting uses them to frame editable cells while
        /// disabled. Adding a name twice has no effect.
        /// </summary>
        private HashSet<string> editableColumns = new HashSet<string>();
        /// <summary>
        /// (row index, column index) pairs marked by SetCellAsError. The positions are the ones at
        /// the time of marking, and nothing in this class shifts them when rows are added, removed
        /// or sorted.
        /// </summary>
        private HashSet<(int, int)> errorCells = new HashSet<(int, int)>();

        public NORDENIXDataGridView() : base()
        {
            /* CONFIGURATION */
            EnableHeadersVisualStyles = false;

            // Both names reach the same base setter, so the second assignment only repeats the
            // first.
            AutoSizeColumnsMode = base.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            ColumnHeadersHeightSizeMode = base.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            ColumnHeadersHeight = 38;

            BackgroundColor = DefaultBackgroundColor;

            ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle(DefaultColumnHeadersCellStyle);
            DefaultCellStyle = new DataGridViewCellStyle(CustomDefaultCellStyle);
            GridColor = DefaultGridColor;

            // Rows added later are created from this template and so take its 40-pixel height.
            RowTemplate = DefaultRowTemplate;

            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            CellBorderStyle = DataGridViewCellBorderStyle.Single;

            HighlightMode = NORDENIXDataGridViewHighlightMode.Line;

            ShowCellErrors = false;
            ShowRowErrors = false;
            ErrorDisplayMode = NORDENIXErrorDisplayMode.Border;

            /* @END CONFIGURATION */

            isShownEnable = true;
        }

        /// <summary>
        /// DoubleBuffered is protected on Control, so callers switch it on through this method.
        /// Painting then goes through an off-screen buffer, which reduces flicker from the per-cell
        /// color changes made on hover.
        /// </summary>
        public void SetDoubleBuffered()
        {
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Leaves no cell current and no row or cell selected.
        /// </summary>
        public void ClearDefaultSelection()
        {
            ClearSelection();

            try
            {
                // Setting CurrentCell to null can throw InvalidOperationException when the grid
                // cannot leave the current cell. The exception is ignored, and the row 0 clearing
                // below still runs.
                CurrentCell = null;
            }
            catch (System.InvalidOperationException)
            {
            }

            // the first row & its cells will be automatically highlighted on trigger AutoSelectRows, this is needed to be removed
            if (Rows.Count > 0)
            {
                Rows[0].Selected = false;
                foreach (DataGridViewCell cell in Rows[0].Cells)
                {
                    cell.Selected = false;
                }
            }
        }

        /// <summary>
        /// Puts back the original color of every unselected cell, undoing hover colors; selected
        /// cells keep theirs.
        /// </summary>
        public void ClearMouseOverSelection()
        {
            for (int i = 0; i < RowCount; i++)
            {
                foreach (DataGridViewCell cell in Rows[i].Cells)
                {
                    if (!cell.Selected)
                    {
                        SetCellOriginalColor(cell);
                    }
                }
            }
        }

        /// <summary>
        /// Records the column by Name, so a column renamed later is not recognized, and null is
        /// ignored. ReadOnly is not changed here; that happens on the next SetEnable.
        /// </summary>
        public void SetEditable(DataGridViewColumn col)
        {
            if (col == null) return;
            editableColumns.Add(col.Name);
        }

        /// <summary>
        /// Shows the grid as disabled: clears the selection, paints every cell DisabledCellColor,
        /// commits any open edit, makes all columns read-only, and repaints only if the grid was
        /// enabled before. A second call repeats the work but skips the repaint.
        /// </summary>
        public void SetDisabled()
        {
            isShownEnable = false;

            bool needRepaint = _is_enabled;
            _is_enabled = false;

            ClearSelection();

            foreach (DataGridViewRow row in Rows)
            {
                row.Selected = false;

                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Selected = false;
                    cell.Style.BackColor = DisabledCellColor;
                }
            }

            // The selection color becomes the disabled color, so any later selection stays
            // invisible.
            RowsDefaultCellStyle.SelectionBackColor = DisabledCellColor;
            // Commits any open edit before the columns turn read-only.
            EndEdit();

            foreach (DataGridViewColumn col in Columns)
            {
                col.ReadOnly = true;
            }

            // Invalidate marks the control for repainting, and Update paints it at once instead of
            // waiting for the message queue.
            if (needRepaint)
            {
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Reverses SetDisabled, but column editability comes from editableColumns, not from each
        /// column's earlier state. A column made editable directly, without SetEditable, becomes
        /// read-only here.
        /// </summary>
        public void SetEnable()
        {
            isShownEnable = true;

            bool needRepaint = !_is_enabled;
            _is_enabled = true;

            ClearSelection();

            foreach (DataGridViewRow row in Rows)
            {
                row.Selected = false;

                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Selected = false;
                    SetCellOriginalColor(cell);
                }
            }

            // The selection color is read from the shared default style, not from this grid's
            // DefaultCellStyle.
            RowsDefaultCellStyle.SelectionBackColor = CustomDefaultCellStyle.SelectionBackColor;
            EndEdit();

            foreach (DataGridViewColumn col in Columns)
            {
                col.ReadOnly = !editableColumns.Contains(col.Name);
            }

            if (needRepaint)
            {
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// With ignoreReadOnly true, read-only columns keep their ErrorText and colors, and after
        /// SetDisabled every column is read-only. errorCells is emptied in full either way, so a
        /// read-only cell marked by SetCellAsError keeps its ErrorText but loses its set entry.
        /// </summary>
        public void ResetError(bool ignoreReadOnly = true)
        {
            foreach (DataGridViewColumn col in Columns)
            {
                if (ignoreReadOnly && col.ReadOnly)
                {
                    continue;
                }

                foreach (DataGridViewRow row in Rows)
                {
                    // ErrorText is cleared first so that SetCellOriginalColor skips its error
                    // branch and restores the normal color.
                    row.Cells[col.Name].ErrorText = "";
                    SetCellOriginalColor(row.Cells[col.Name]);
                }
            }

            errorCells.Clear();

            // Refresh redraws at once, so borders drawn for cleared errors disappear.
            this.Refresh();
        }

        /// <summary>
        /// True when the cell has ErrorText or is in errorCells. The ErrBorderFixed branch uses it
        /// to test the neighbor above or below.
        /// </summary>
        bool cellHasError(int rowID, int colID)
        {
            return Rows[rowID].Cells[colID].ErrorText != "" || errorCells.Contains((rowID, colID));
        }

        /// <summary>
        /// Checkbox cells are drawn entirely here. Other cells get a gray or red frame when one is
        /// chosen, plus red edges shared with an error cell above or below. When nothing is drawn,
        /// e.Handled stays false and default painting runs.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        { 
            base.OnCellPainting(e);
            // Header cells (negative indexes) and indexes outside the grid get default painting
            // only.
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex < 0)
                return;
            if (e.RowIndex >= RowCount)
                return;
            if (e.ColumnIndex >= ColumnCount)
                return;

            DataGridViewCell tCell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // avoid the combobox
            if (tCell is DataGridViewComboBoxExCell)
            {
                // DataGridViewComboBoxExCell cells return here, so they skip the disabled color
                // and border logic below.
                return;
            }

            // checkbox cell
            if (tCell is DataGridViewCheckBoxCell)
            {
                // Paints only the background, with selection, and replaces the default checkbox
                // glyph. A DBNull or false value shows the unchecked icon, and _is_enabled picks
                // the normal or disabled variant.
                e.PaintBackground(e.CellBounds, true);
                System.Drawing.Image image;
                if (!(tCell.Value is DBNull) && Convert.ToBoolean(tCell.Value))
                {
                    image = (_is_enabled ? global::NORDENIX.UI.Properties.Resources.icon_checked : global::NORDENIX.UI.Properties.Resources.icon_checked_disabled);
                }
                else
                {
                    image = (_is_enabled ? global::NORDENIX.UI.Properties.Resources.icon_unchecked : global::NORDENIX.UI.Properties.Resources.icon_unchecked_disabled);
                }

                var iWidth = image.Width;
                var iHeight = image.Height;

                // Centers the icon. For a 100 by 40 cell and a 16 by 16 icon, the offsets are
                // (100-16)/2 = 42 and (40-16)/2 = 12. The division is on integers, so an odd
                // difference rounds down before Convert.ToInt32.
                var x = e.CellBounds.Location.X + Convert.ToInt32((e.CellBounds.Width - iWidth) / 2);
                var y = e.CellBounds.Location.Y + Convert.ToInt32((e.CellBounds.Height - iHeight) / 2);
                e.Graphics.DrawImage(image, x, y, iWidth, iHeight);

                // Stored relative to the cell so it matches the cell-relative e.Location that
                // OnCellMouseClick tests against it.
                clickableArea[new System.Drawing.Point(e.RowIndex, e.ColumnIndex)] = new System.Drawing.Rectangle(
                    x - e.CellBounds.Location.X, 
                    y - e.CellBounds.Location.Y,
                    iWidth,
                    iHeight
                    );

                e.Handled = true;

                return;
            }

            // set default color
            if (!_is_enabled)
            {
                // While disabled, each painted cell's own style is set to the disabled color,
                // including cells added after SetDisabled ran.
                this.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = DisabledCellColor;
            }

            #region Draw Borders
            // Color.Empty means no frame. The error check runs after the editable check, so in
            // Border mode red replaces gray.
            System.Drawing.Color borderColor = System.Drawing.Color.Empty;

            // the editable borders
            if (HighlightEditable)
            {
                // While enabled, ReadOnly decides. While disabled every column is read-only, so
                // the names in editableColumns decide instead.
                if ((_is_enabled && !tCell.ReadOnly) || (!_is_enabled && editableColumns.Contains(tCell.OwningColumn.Name)))
                {
                    borderColor = EditableCellBorderColor;
                }
            }

            // the error borders
            if (e.ErrorText != "" || errorCells.Contains((e.RowIndex, e.ColumnIndex)))
            {
                // In Highlight mode the error shows through the back color instead, so no frame
                // color is set here.
                if (ErrorDisplayMode == NORDENIXErrorDisplayMode.Border)
                {
                    borderColor = ErrorCellBorderColor;
                }
            }

            // handle the general borders
            bool painted = false;
            bool isHandled = false;
            if (!borderColor.Equals(System.Drawing.Color.Empty))
            {
                // Single default borders are set before the background and content are drawn, and
                // then the 2-pixel pen draws the colored frame on top. Width minus 1 keeps the
                // right edge inside the cell.
                e.AdvancedBorderStyle.All = DataGridViewAdvancedCellBorderStyle.Single;

                e.PaintBackground(e.CellBounds, true);
                e.PaintContent(e.CellBounds);

                // Keeps the edge branch below from drawing the background and content a second
                // time.
                painted = true;

                using (System.Drawing.Pen pen = new System.Drawing.Pen(borderColor, 2))
                {
                    e.Graphics.DrawRectangle(pen, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height);
                }

                isHandled = true;
            }

            // handle the sticky error bounds
            List<System.Drawing.Point[]> lines = new List<System.Drawing.Point[]>();
            // A 2-pixel pen is centered on its line, so part of an error cell's frame lies over
            // its neighbor. The neighbor redraws that shared edge in red after painting its own
            // background, which keeps the frame whole.
            if (ErrBorderFixed)
            {
                // Applies only to a cell without ErrorText whose neighbor above has an error. The
                // row index bound keeps cellHasError inside the grid.
                if (ErrorDisplayMode == NORDENIXErrorDisplayMode.Border && e.ErrorText == "" && e.RowIndex > 0 && cellHasError(e.RowIndex - 1, e.ColumnIndex))
                {
                    if (!painted)
                    {
                        e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.Single;
                    }

                    lines.Add(new System.Drawing.Point[] { new System.Drawing.Point(e.CellBounds.X, e.CellBounds.Y), new System.Drawing.Point(e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y) });
                }

                if (ErrorDisplayMode == NORDENIXErrorDisplayMode.Border && e.ErrorText == "" && e.RowIndex < RowCount - 1 && cellHasError(e.RowIndex + 1, e.ColumnIndex))
                {
                    if (!painted)
                    {
                        e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
                    }
                    // Bottom edge: y is CellBounds.Y + Height, the first pixel row of the next
                    // cell, where the error cell below starts its frame.
                    lines.Add(new System.Drawing.Point[] { new System.Drawing.Point(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height), new System.Drawing.Point(e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height) });
                }
            }

            if (lines.Count > 0)
            {
                if (!painted)
                {
                    e.PaintBackground(e.CellBounds, true);
                    e.PaintContent(e.CellBounds);
                }

                // Shared edges are always red, whatever color a frame on this cell used.
                borderColor = ErrorCellBorderColor;
                using (System.Drawing.Pen pen = new System.Drawing.Pen(borderColor, 2))
                {
                    foreach (System.Drawing.Point[] pointLine in lines)
                    {
                        e.Graphics.DrawLine(pen, pointLine[0], pointLine[1]);
                    }
                }

                isHandled = true;
            }

            // Handled stops the grid's default painting, which would otherwise draw over the
            // frame.
            if (isHandled)
            {
                e.Handled = true;
            }
            #endregion Draw Borders
        }


        /// <summary>
        /// The fixed text "error" makes the cell count as an error through ErrorText; with
        /// ShowCellErrors false the grid shows no error icon for it. The set entry uses the row and
        /// column indexes at the time of the call.
        /// </summary>
        public void SetCellAsError(DataGridViewCell cell)
        {
            cell.ErrorText = "error";
            errorCells.Add((cell.OwningRow.Index, cell.OwningColumn.Index));

            // In Border mode nothing is colored here; the frame comes from OnCellPainting.
            if (ErrorDisplayMode == NORDENIXErrorDisplayMode.Highlight)
            {
                cell.Style.BackColor = ErrorColor;
            }
        }

        /// <summary>
        /// Removing a key that is not in the set leaves the set unchanged, so unmarking an unmarked
        /// cell does nothing to it.
        /// </summary>
        public void UnsetCellAsError(DataGridViewCell cell)
        {
            cell.ErrorText = "";
            errorCells.Remove((cell.OwningRow.Index, cell.OwningColumn.Index));

            if (ErrorDisplayMode == NORDENIXErrorDisplayMode.Highlight)
            {
                // ErrorText is already cleared, so SetCellOriginalColor falls through to the
                // enabled or disabled color.
                SetCellOriginalColor(cell);
            }
        }

        /// <summary>
        /// Tooltips are set before base raises CellFormatting, so a CellFormatting handler can
        /// still change them. A read-only cell with a non-empty value keeps whatever tooltip it
        /// already had.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                DataGridViewCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];

                if (!cell.ReadOnly)
                {
                    cell.ToolTipText = "Click to edit";
                }
                else if (e.Value == null || e.Value.ToString().Trim().Length == 0)
                {
                    cell.ToolTipText = "";
                }
                else if (this.Columns[e.ColumnIndex].DefaultCellStyle.Format == "#" && e.Value.ToString() == "0")
                {
                    cell.ToolTipText = "";
                }
            }

            base.OnCellFormatting(e);
        }

        /// <summary>
        /// Hover colors are written into each cell's Style.BackColor and stay there until
        /// OnCellMouseLeave, RemoveMouseOverHighlight or another reset restores them.
        /// </summary>
        protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseMove(e);

            if (e.RowIndex < 0)
            {
                return;
            }

            if (!_is_enabled)
            {
                return;
            }

            // Any pressed button, as during a drag, skips hover painting.
            if (e.Button != 0)
            {
                return;
            }
            switch (HighlightMode)
            {
                case NORDENIXDataGridViewHighlightMode.Line:
                    {
                        foreach (DataGridViewCell cell in Rows[e.RowIndex].Cells)
                        {
                            // Selected cells and DataGridViewComboBoxExCell cells keep their
                            // current colors.
                            if (!cell.Selected && !(cell is DataGridViewComboBoxExCell))
                                cell.Style.BackColor = DefaultMouseOverColor;
                        }

                        break;
                    }
                case NORDENIXDataGridViewHighlightMode.Cross:
                    {
                        // Hovering column 0 in Cross mode paints nothing, not even the row.
                        if (e.ColumnIndex != 0)
                        {
                            foreach (DataGridViewCell cell in Rows[e.RowIndex].Cells)
                            {
                                if (!cell.Selected && !(cell is DataGridViewComboBoxExCell))
                                    cell.Style.BackColor = DefaultMouseOverColor;
                            }

                            for (int i = 0; i < RowCount; i++)
                            {
                                DataGridViewCell cell = Rows[i].Cells[e.ColumnIndex];
                                if (!cell.Selected && !(cell is DataGridViewComboBoxExCell))
                                {
                                    cell.Style.BackColor = DefaultMouseOverColor;
                                }
                            }

                            // The hovered cell is set last so the row and column passes do not
                            // overwrite its darker color. This runs even when the cell is selected
                            // or is a DataGridViewComboBoxExCell.
                            Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor =
                                DefaultCrossMouseOverColor;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Leaving a cell resets the unselected cells of its row and, in Cross mode, of its column,
        /// found by scanning every cell for a matching ColumnIndex.
        /// </summary>
        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseLeave(e);

            if (e.RowIndex < 0)
            {
                return;
            }

            foreach (DataGridViewCell cell in Rows[e.RowIndex].Cells)
            {
                if (!cell.Selected)
                {
                    SetCellOriginalColor(cell);
                }
            }

            if (HighlightMode == NORDENIXDataGridViewHighlightMode.Cross)
            {
                for (int i = 0; i < RowCount; i++)
                {
                    foreach (DataGridViewCell cell in Rows[i].Cells)
                    {
                        if ((cell.ColumnIndex == e.ColumnIndex) && !cell.Selected)
                        {
                            SetCellOriginalColor(cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The drop point arrives in screen coordinates, so PointToClient converts it before
        /// HitTest. Every row except the hit row is reset, and in Cross mode cells in the hit
        /// column are also kept. A drop outside any cell gives a row index of -1, so every row is
        /// reset.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);


            System.Drawing.Point p = PointToClient(new System.Drawing.Point(e.X, e.Y));
            var hitTest = HitTest(p.X, p.Y);

            switch (HighlightMode)
            {
                case NORDENIXDataGridViewHighlightMode.Line:
                    {
                        foreach (DataGridViewRow row in Rows)
                        {
                            if (row.Index != hitTest.RowIndex)
                            {
                                foreach (DataGridViewCell cell in row.Cells)
                                {
                                    if (!(cell is DataGridViewComboBoxExCell))
                                    {
                                        SetCellOriginalColor(cell);
                                    }
                                }
                            }
                        }

                        break;
                    }
                case NORDENIXDataGridViewHighlightMode.Cross:
                    {
                        foreach (DataGridViewRow row in Rows)
                        {
                            if (row.Index != hitTest.RowIndex)
                            {
                                foreach (DataGridViewCell cell in row.Cells)
                                {
                                    if ((cell.ColumnIndex != hitTest.ColumnIndex) && !(cell is DataGridViewComboBoxExCell))
                                    {
                                        SetCellOriginalColor(cell);
                                    }
                                }
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// In Cross mode every unselected cell is reset when the selection changes, which clears a
        /// cross left from the previous position. Line mode resets nothing here.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            if (HighlightMode == NORDENIXDataGridViewHighlightMode.Cross)
            {
                for (int r = 0; r < RowCount; r++)
                {
                    foreach (DataGridViewCell cell in Rows[r].Cells)
                    {
                        if (!cell.Selected)
                        {
                            SetCellOriginalColor(cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While disabled, only header clicks (row index below zero) reach the base handler, and
        /// clicks on data cells are swallowed.
        /// </summary>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (!_is_enabled)
            {
                if (e.RowIndex < 0)
                {
                    base.OnCellMouseClick(e);
                }

                return;
            }

            if (e.ColumnIndex < 0) return;
            if (e.RowIndex < 0) return;

            // Uses the same Point(row, column) key as OnCellPainting. A cell without an entry,
            // meaning one not painted as a checkbox, passes the click on. A checkbox cell passes
            // it only when the cell-relative e.Location falls inside the icon rectangle.
            var location = new System.Drawing.Point(e.RowIndex, e.ColumnIndex);
            bool fullTrigger = true;
            if (clickableArea.ContainsKey(location))
            {
                fullTrigger = clickableArea[location].Contains(e.Location);
            }

            if (fullTrigger)
            {
                base.OnCellMouseClick(e);

                if (e.ColumnIndex >= 0 && e.RowIndex >= 0 &&
                    e.ColumnIndex < this.Columns.Count && e.RowIndex < this.Rows.Count)
                {
                    DataGridViewCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    if (cell is DataGridViewCheckBoxCell)
                    {
                        // Commits any open edit, then flips the value: DBNull or false becomes
                        // true, and true becomes false.
                        this.EndEdit();

                        var chkCell = cell;
                        bool val = !(chkCell.Value is DBNull) && Convert.ToBoolean(chkCell.Value);
                        chkCell.Value = !val;
                        // Repaints the cell so the icon matches the new value.
                        this.InvalidateCell(chkCell);
                    }
                }
            }
        }

        /// <summary>
        /// While disabled, clicks on data rows return before base, so CellClick is not raised for
        /// them; header clicks still raise it.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (!_is_enabled)
            {
                if (e.RowIndex >= 0)
                    return;
            }

            base.OnCellClick(e);

            if (e.ColumnIndex < 0) return;
            if (e.RowIndex < 0) return;

            // Opens the drop-down on the first click instead of needing a second click.
            // The drop-down is only opened when BeginEdit has produced a combo box editor.
            if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                // put the cell in edit mode
                this.BeginEdit(true);
                // The pattern check skips the drop-down when the hosted editor is not a ComboBox.
                if (this.EditingControl is ComboBox comboBox)
                {
                    comboBox.DroppedDown = true;
                }
            }
            
        }

        /// <summary>
        /// After any click the hover colors are cleared while the grid is enabled, and selected
        /// cells keep their colors.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (_is_enabled)
            {
                RemoveMouseOverHighlight();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (_is_enabled)
            {
                RemoveMouseOverHighlight();
            }
        }

        /// <summary>
        /// Runs even while disabled; disabled cells match the hover gray and are reset to that same
        /// gray.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            RemoveMouseOverHighlight();
        }

        /// <summary>
        /// Skipped when the grid's default back color is itself the hover color, because hovered
        /// cells could not then be told apart from plain ones. Only unselected cells whose own
        /// style color equals DefaultMouseOverColor are reset.
        /// </summary>
        private void RemoveMouseOverHighlight()
        {
            if (!DefaultMouseOverColor.Equals(DefaultCellStyle.BackColor))
            {
                foreach (DataGridViewRow row in Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (!cell.Selected)
                        {
                            System.Drawing.Color color = cell.Style.BackColor;

                            if (color.Equals(DefaultMouseOverColor))
                            {
                                SetCellOriginalColor(cell);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// An ErrorText in Highlight mode gives ErrorColor. Otherwise the cell gets the grid's
        /// DefaultCellStyle.BackColor while enabled and DisabledCellColor while disabled. Only
        /// ErrorText is checked, not errorCells.
        /// </summary>
        private void SetCellOriginalColor(DataGridViewCell cell)
        {
            if (cell.ErrorText != "" && ErrorDisplayMode == NORDENIXErrorDisplayMode.Highlight)
            {
                cell.Style.BackColor = ErrorColor;
                return;
            }

            if (_is_enabled)
            {
                cell.Style.BackColor = DefaultCellStyle.BackColor;
            }
            else
            {
                cell.Style.BackColor = DisabledCellColor;
            }
        }

        /// <summary>
        /// The combo box editor takes its back color from the grid's default cell style, so a hover
        /// or error color left in the cell's Style is not carried into the editor.
        /// </summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);

            DataGridViewComboBoxEditingControl comboBoxEditingControl = e.Control as DataGridViewComboBoxEditingControl;

            if (comboBoxEditingControl != null)
            {
                e.CellStyle.BackColor = base.DefaultCellStyle.BackColor;
            }
        }

    }
}
