// Stand-in for ComponentOne's C1FlexGrid display (C1.Win.C1FlexGrid; not served by any registry
// here): the WinForms DataGridView, in virtual mode, that shows and edits a C1FlexGrid's cells and
// turns the user's clicks, keys and edits into the grid's events.
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    internal class FlexView : DataGridView
    {
        private static readonly FieldInfo MonoFirstCol = typeof(DataGridView).GetField("first_col_index", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly C1FlexGrid _grid;

        /// <summary>Rows.Fixed the view was last laid out with.</summary>
        internal int FixedRows;

        /// <summary>1 when grid row 0 is shown as the column headers (view row i = grid row i + 1), else 0.</summary>
        internal int Off;

        public FlexView(C1FlexGrid grid)
        {
            _grid = grid;
            Dock = DockStyle.Fill;
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ColumnHeadersVisible = false;
            RowHeadersVisible = false;
            BackgroundColor = SystemColors.Window;
            EnableHeadersVisualStyles = false;
            ColumnHeadersDefaultCellStyle.BackColor = grid.Styles.Fixed.BackColor;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = grid.Rows.DefaultSize;
            RowTemplate.Height = grid.Rows.DefaultSize;
            DoubleBuffered = true;
            CellValueNeeded += delegate (object s, DataGridViewCellValueEventArgs e) { e.Value = _grid[e.RowIndex + Off, e.ColumnIndex]; };
            CellValuePushed += delegate (object s, DataGridViewCellValueEventArgs e) { _grid.SetData(e.RowIndex + Off, e.ColumnIndex, e.Value, true); };
            CellFormatting += View_CellFormatting;
            CellPainting += View_CellPainting;
            CellBeginEdit += delegate (object s, DataGridViewCellCancelEventArgs e) { e.Cancel = _grid.OnBeforeEdit(e.RowIndex + Off, e.ColumnIndex); };
            CellEndEdit += delegate (object s, DataGridViewCellEventArgs e) { _grid.OnAfterEdit(e.RowIndex + Off, e.ColumnIndex); };
            CellMouseClick += delegate (object s, DataGridViewCellMouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    _grid.ToggleCheck(e.RowIndex + Off, e.ColumnIndex);
            };
            SelectionChanged += delegate { _grid.ViewSelectionChanged(); };
            CellDoubleClick += delegate (object s, DataGridViewCellEventArgs e)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !this[e.ColumnIndex, e.RowIndex].ReadOnly)
                    BeginEdit(true);
            };
            VerticalScrollBar.VisibleChanged += delegate { _grid.ExtendLast(); };
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int row = e.RowIndex + Off;
            if (e.RowIndex < 0)
                return;
            CellStyle st = _grid.GetStyle(row, e.ColumnIndex);
            if (!C1FlexGrid.IsDefault(st.BackColor))
                e.CellStyle.BackColor = st.BackColor;
            if (!C1FlexGrid.IsDefault(st.ForeColor))
                e.CellStyle.ForeColor = st.ForeColor;
            if (st.Font != null)
                e.CellStyle.Font = st.Font;
            if (row < _grid.Rows.Fixed || e.ColumnIndex < _grid.Cols.Fixed)
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
            if (Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                e.Value = true.Equals(e.Value);
            else
                e.Value = e.Value == null ? "" : e.Value.ToString();
            e.FormattingApplied = true;
        }

        /// <summary>
        /// All cells but check boxes are drawn by the grid: Mono's cells leave out text that is taller
        /// than the row, and the rows are as low as the original control's.
        /// </summary>
        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            int row = e.RowIndex + Off;
            if (e.ColumnIndex < 0 || row < 0 || _grid.IsBoolCell(row, e.ColumnIndex))
                return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            _grid.PaintContent(e.Graphics, e.CellBounds, row, e.ColumnIndex, _grid.GetStyle(row, e.ColumnIndex),
                selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor);
            e.Handled = true;
        }

        /// <summary>
        /// A click gives the grid the keyboard; a right click keeps the selection for the context menu.
        /// Fixed cells are not selectable; a click on another cell asks BeforeRowColChange/BeforeSelChange first.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            int row = hit.RowIndex + Off;
            Focus();
            if (e.Button == MouseButtons.Right || hit.Type == DataGridViewHitTestType.ColumnHeader || hit.Type == DataGridViewHitTestType.Cell
                && (row < _grid.Rows.Fixed || hit.ColumnIndex < _grid.Cols.Fixed || _grid.CancelMove(row, hit.ColumnIndex)))
                return;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Arrow, Tab and Enter moves ask first and stop at the fixed cells; Space toggles a check box;
        /// with AutoClipboard Ctrl+C copies, Ctrl+V pastes and Delete clears the selection.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            Point cur = CurrentCellAddress;
            if (cur.X < 0 || cur.Y < 0)
                return base.ProcessDataGridViewKey(e);
            int r = cur.Y + Off, c = cur.X;
            switch (e.KeyCode)
            {
                case Keys.C when e.Control && _grid.AutoClipboard:
                    Clipboard.SetText(_grid.SelectionText());
                    return true;
                case Keys.V when e.Control && _grid.AutoClipboard:
                    if (Clipboard.ContainsText())
                        _grid.UserPaste(Clipboard.GetText());
                    return true;
                case Keys.Delete when _grid.AutoClipboard:
                    _grid.UserPaste(null);
                    return true;
                case Keys.Space:
                    if (!_grid.IsBoolCell(r, c))
                        return base.ProcessDataGridViewKey(e);
                    _grid.ToggleCheck(r, c);
                    return true;
                case Keys.Up: r--; break;
                case Keys.Down: case Keys.Enter: r++; break;
                case Keys.Left: c--; break;
                case Keys.Right: c++; break;
                case Keys.Tab: c += e.Shift ? -1 : 1; break;
                default: return base.ProcessDataGridViewKey(e);
            }
            if (r < _grid.Rows.Fixed || c < _grid.Cols.Fixed)
                return true;
            if (r - Off < RowCount && c < ColumnCount && _grid.CancelMove(r, c))
                return true;
            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>Width the columns can take without a horizontal scroll bar.</summary>
        internal int ExtentWidth
        {
            get { return ClientSize.Width - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0) - 2; }
        }

        /// <summary>
        /// Mono's DataGridView scrolls one column too far when a hidden column lies left of the cursor
        /// (its first_col_index); scroll back to the first column whenever all columns fit.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int width = 0;
            foreach (DataGridViewColumn c in Columns)
                width += c.Visible ? c.Width : 0;
            if (MonoFirstCol != null && (int)MonoFirstCol.GetValue(this) != 0 && width <= ExtentWidth)
            {
                MonoFirstCol.SetValue(this, 0);
                HorizontalScrollBar.Value = 0;
                HorizontalScrollingOffset = 0;
            }
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            _grid.ExtendLast();
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            _grid.ShowSelection();
        }
    }
}
