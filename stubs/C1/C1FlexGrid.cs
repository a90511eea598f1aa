// Stand-in for ComponentOne's C1FlexGrid control (C1.Win.C1FlexGrid; not served by any registry
// here): members the program calls only. The cells live here, counted over all rows and columns
// including the fixed ones; display and editing are handed to a WinForms DataGridView in virtual
// mode (FlexView.cs): the first fixed row is its column header row, other fixed rows and the fixed
// columns are frozen read-only cells, column c is its column c.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid : Control, ISupportInitialize
    {
        internal readonly object Sync = new object();
        private readonly FlexView _view;
        private int _init;
        private int _row, _col, _rowSel, _colSel;
        private bool _selecting;
        private bool _extendLastCol;
        private SelectionModeEnum _selectionMode;

        public C1FlexGrid()
        {
            Styles = new CellStyleCollection();
            Rows = new RowCollection(this, 50);
            Cols = new ColumnCollection(this, 10);
            _row = _rowSel = 1;
            _col = _colSel = 1;
            _view = new FlexView(this);
            Controls.Add(_view);
            Size = new Size(240, 150);
            SyncView();
        }

        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler CellChanged;
        public event RowColEventHandler CellChecked;
        public event RangeEventHandler BeforeRowColChange;
        public event RangeEventHandler BeforeSelChange;
        public event EventHandler SelChange;

        public RowCollection Rows { get; private set; }
        public ColumnCollection Cols { get; private set; }
        public CellStyleCollection Styles { get; private set; }

        // Designer settings that only style the original control.
        public AllowDraggingEnum AllowDragging { get; set; }
        /// <summary>
        /// AllowDragging and AllowSorting are only stored: the view's columns are made NotSortable
        /// in SyncView, and nothing here moves rows or columns, so a header click never sorts and
        /// nothing is dragged, unlike C1FlexGrid, which sorts or drags when these allow it.
        /// </summary>
        public AllowSortingEnum AllowSorting { get; set; }
        public KeyActionEnum KeyActionTab { get; set; }
        public bool AutoClipboard { get; set; }
        public bool AutoResize { get; set; }
        /// <summary>
        /// StyleInfo is kept as plain text and never parsed, so the styles it describes are not
        /// applied, while C1FlexGrid reads these style definitions into its Styles.
        /// </summary>
        public string StyleInfo { get; set; }

        /// <summary>The last visible column fills the rest of the grid's width.</summary>
        public bool ExtendLastCol
        {
            get { return _extendLastCol; }
            set { _extendLastCol = value; SyncView(); }
        }

        public SelectionModeEnum SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                _selectionMode = value;
                // Column and ColumnRange fall back to cell selection here, while C1FlexGrid
                // selects whole columns in those modes.
                _view.SelectionMode = value == SelectionModeEnum.Row || value == SelectionModeEnum.RowRange || value == SelectionModeEnum.ListBox
                    ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
                ShowSelection();
            }
        }

        /// <summary>
        /// Designer column layout: "cols,fixedCols,...,Columns:0{Width:71;Caption:"x";DataType:System.Boolean;}\t1{...}\t".
        /// </summary>
        public string ColumnInfo
        {
            // Reading gives an empty string in this stub, while C1FlexGrid returns the current
            // column layout in the same format that setting accepts.
            get { return ""; }
            set
            {
                string[] head = value.Split(new[] { ',' }, 3);
                _init++;
                Cols.Count = int.Parse(head[0]);
                Cols.Fixed = int.Parse(head[1]);
                int pos = value.IndexOf("Columns:", StringComparison.Ordinal);
                if (pos >= 0)
                {
                    foreach (Match col in Regex.Matches(value.Substring(pos + 8), "(\\d+)\\{((?:\"[^\"]*\"|[^}\"])*)\\}"))
                    {
                        Column c = Cols[int.Parse(col.Groups[1].Value)];
                        foreach (Match p in Regex.Matches(col.Groups[2].Value, "(\\w+):(\"[^\"]*\"|[^;]*);"))
                        {
                            string v = p.Groups[2].Value.Trim('"');
                            switch (p.Groups[1].Value)
                            {
                                case "Width": c.Width = int.Parse(v); break;
                                case "Caption": c.Caption = v; break;
                                case "Visible": c.Visible = bool.Parse(v); break;
                                case "DataType": c.DataType = Type.GetType(v); break;
                            }
                        }
                    }
                }
                _init--;
                SyncView();
            }
        }

        /// <summary>Cell value; row and col count the fixed rows and columns.</summary>
        public object this[int row, int col]
        {
            get
            {
                lock (Sync)
                {
                    CheckCell(row, col);
                    object v;
                    Rows.Items[row].Data.TryGetValue(col, out v);
                    return v;
                }
            }
            set { SetData(row, col, value, false); }
        }

        public int Row { get { return _row; } }
        public int Col { get { return _col; } }
        public int RowSel { get { return _rowSel; } }
        public int ColSel { get { return _colSel; } }

        public void Select(int row, int col)
        {
            Select(row, col, row, col);
        }

        /// <summary>Moves the cursor to (row, col) and selects up to (rowSel, colSel).</summary>
        public void Select(int row, int col, int rowSel, int colSel)
        {
            _row = row;
            _col = col;
            _rowSel = rowSel;
            _colSel = colSel;
            ShowSelection();
            OnSelChange();
        }

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            lock (Sync)
            {
                CheckCell(row, col);
                Rows.Items[row].Styles[col] = style;
            }
            OnUiThread(delegate { InvalidateCell(row, col); });
        }

        public CellRange GetCellRange(int row, int col)
        {
            return GetCellRange(row, col, row, col);
        }

        public CellRange GetCellRange(int row, int col, int rowSel, int colSel)
        {
            return new CellRange(this, row, col, rowSel, colSel);
        }

        /// <summary>Sets the widths of columns col1..col2 to fit their text plus extraSpace pixels.</summary>
        public void AutoSizeCols(int col1, int col2, int extraSpace)
        {
            for (int c = col1; c <= col2 && c < Cols.Count; c++)
            {
                int w = 20;
                for (int r = 0; r < Rows.Count; r++)
                {
                    int iw = GetCellImage(r, c) != null ? Rows[r].HeightDisplay : 0;
                    w = Math.Max(w, TextRenderer.MeasureText(Convert.ToString(this[r, c]), GetStyle(r, c).Font ?? Font).Width + iw + 8);
                }
                Cols[c].Width = w + extraSpace;
            }
        }

        public void BeginInit()
        {
            _init++;
        }

        public void EndInit()
        {
            _init--;
            SyncView();
        }

        #region cells

        private void CheckCell(int row, int col)
        {
            if (row < 0 || row >= Rows.Items.Count || col < 0 || col >= Cols.Items.Count)
                throw new IndexOutOfRangeException("Cell (" + row + ", " + col + ") is outside the grid.");
        }

        /// <summary>
        /// Stores the value at once (converted to the column's DataType) so any thread reads it back,
        /// then repaints and raises CellChanged on the UI thread. A user edit that does not convert is
        /// dropped; returns false then.
        /// </summary>
        internal bool SetData(int row, int col, object value, bool byUser)
        {
            lock (Sync)
            {
                CheckCell(row, col);
                Type t = row < Rows.Fixed ? null : Cols.Items[col].DataType;
                if (value is string && t != null && t != typeof(string))
                {
                    try
                    {
                        value = (string)value == "" ? null : Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
                    }
                    catch (Exception)
                    {
                        if (byUser)
                            return false;
                    }
                }
                Rows.Items[row].Data[col] = value;
            }
            OnUiThread(delegate
            {
                InvalidateCell(row, col);
                if (CellChanged != null)
                    CellChanged(this, new RowColEventArgs(row, col));
            });
            return true;
        }

        internal Image GetCellImage(int row, int col)
        {
            lock (Sync)
            {
                CheckCell(row, col);
                Image img;
                Rows.Items[row].Images.TryGetValue(col, out img);
                return img;
            }
        }

        internal void SetCellImage(int row, int col, Image image)
        {
            lock (Sync)
            {
                CheckCell(row, col);
                Rows.Items[row].Images[col] = image;
            }
            OnUiThread(delegate { InvalidateCell(row, col); });
        }

        /// <summary>The cell's own style, else Fixed, Alternate or Normal as the cell's place says.</summary>
        internal CellStyle GetStyle(int row, int col)
        {
            lock (Sync)
            {
                CellStyle st;
                if (row < Rows.Items.Count && Rows.Items[row].Styles.TryGetValue(col, out st) && st != null)
                    return st;
            }
            if (row < Rows.Fixed || col < Cols.Fixed)
                return Styles.Fixed;
            if ((row - Rows.Fixed) % 2 == 1 && !IsDefault(Styles.Alternate.BackColor))
                return Styles.Alternate;
            return Styles.Normal;
        }

        internal static bool IsDefault(Color color)
        {
            return color.IsEmpty || color.A == 0;
        }

        internal bool IsBoolCell(int row, int col)
        {
            return row >= Rows.Fixed && Cols[col].DataType == typeof(bool);
        }

        /// <summary>Draws a cell's image and text into rc, the text cut at the cell's edges rather than left out when the row is low.</summary>
        internal void PaintContent(Graphics g, Rectangle rc, int row, int col, CellStyle st, Color fore)
        {
            Image img = GetCellImage(row, col);
            if (img != null)
                g.DrawImage(img, rc.X + 2, rc.Y + 2, rc.Height - 4, rc.Height - 4);
            Rectangle tr = new Rectangle(rc.X + 2 + (img != null ? rc.Height : 0), rc.Y, rc.Width - 4, rc.Height);
            TextRenderer.DrawText(g, Convert.ToString(this[row, col]), st.Font ?? Font, tr, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        #endregion

        #region view

        /// <summary>Runs on the UI thread: at once when already there, else posted without waiting.</summary>
        private void OnUiThread(MethodInvoker action)
        {
            if (OffUiThread)
                BeginInvoke(action);
            else
                action();
        }

        private bool OffUiThread
        {
            get { return IsHandleCreated && InvokeRequired; }
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            _view.ContextMenuStrip = ContextMenuStrip;
        }

        private void InvalidateCell(int row, int col)
        {
            int vr = row - _view.Off;
            if (_init > 0 || col >= _view.ColumnCount)
                return;
            if (vr < 0)
            {
                _view.Columns[col].HeaderText = Convert.ToString(this[row, col]);
                _view.InvalidateColumn(col);
            }
            else if (vr < _view.RowCount)
                _view.InvalidateCell(col, vr);
        }

        /// <summary>Rebuilds the view's columns and rows from Cols and Rows.</summary>
        internal void SyncView()
        {
            if (_view == null || _init > 0)
                return;
            if (OffUiThread)
            {
                BeginInvoke(new MethodInvoker(SyncView));
                return;
            }
            int off = Rows.Fixed > 0 && Rows.Count > 0 ? 1 : 0;
            if (Cols.Count == 0 || off != _view.Off)
                _view.RowCount = 0;
            _view.Off = off;
            while (_view.ColumnCount > Cols.Count)
                _view.Columns.RemoveAt(_view.ColumnCount - 1);
            for (int c = 0; c < Cols.Count; c++)
            {
                bool check = Cols[c].DataType == typeof(bool);
                if (c < _view.ColumnCount && (_view.Columns[c] is DataGridViewCheckBoxColumn) == check)
                    continue;
                DataGridViewColumn dc = check ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (c < _view.ColumnCount)
                    _view.Columns.RemoveAt(c);
                _view.Columns.Insert(c, dc);
            }
            for (int c = Cols.Count - 1; c >= 0; c--)
            {
                ApplyCol(c);
                InvalidateCell(0, c);
            }
            _view.ColumnHeadersVisible = _view.Off > 0;
            if (Cols.Count > 0)
                _view.RowCount = Rows.Count - _view.Off;
            for (int r = Rows.Count - 1; r >= 0; r--)
                if (r < Math.Max(Rows.Fixed, _view.FixedRows) || !Rows[r].Visible || Rows[r].Height >= 0)
                    ApplyRow(r);
            _view.FixedRows = Rows.Fixed;
            ShowSelection();
            ExtendLast();
            _view.Invalidate();
        }

        internal void ApplyCol(int c)
        {
            if (_init > 0 || OffUiThread || c >= _view.ColumnCount)
            {
                SyncView();
                return;
            }
            DataGridViewColumn dc = _view.Columns[c];
            dc.Visible = Cols[c].Visible;
            dc.Frozen = c < Cols.Fixed;
            dc.ReadOnly = c < Cols.Fixed || Cols[c].DataType == typeof(bool);
            dc.Width = Cols[c].WidthDisplay;
            ExtendLast();
        }

        /// <summary>With ExtendLastCol, widens the last visible column to the grid's right edge.</summary>
        internal void ExtendLast()
        {
            int last = Cols.Count - 1;
            while (last > 0 && !Cols[last].Visible)
                last--;
            if (!_extendLastCol || last < 0 || last >= _view.ColumnCount)
                return;
            int rest = _view.ExtentWidth;
            for (int c = 0; c < last; c++)
                rest -= Cols[c].Visible ? Cols[c].WidthDisplay : 0;
            _view.Columns[last].Width = Math.Max(Cols[last].WidthDisplay, rest);
        }

        internal void ApplyRow(int r)
        {
            if (_init > 0 || OffUiThread || r - _view.Off >= _view.RowCount)
            {
                SyncView();
                return;
            }
            if (r < _view.Off)
            {
                _view.ColumnHeadersHeight = Math.Max(4, Rows[r].HeightDisplay);
                return;
            }
            DataGridViewRow vr = _view.Rows[r - _view.Off];
            vr.Frozen = r < Rows.Fixed;
            vr.ReadOnly = r < Rows.Fixed;
            vr.Visible = Rows[r].Visible;
            vr.Height = Rows[r].HeightDisplay;
        }

        /// <summary>Shows Row/Col/RowSel/ColSel in the view.</summary>
        internal void ShowSelection()
        {
            if (OffUiThread || _init > 0)
                return;
            int off = _view.Off;
            if (_row < off || _col < 0 || _row - off >= _view.RowCount || _col >= _view.ColumnCount
                || !_view.Rows[_row - off].Visible || !_view.Columns[_col].Visible)
                return;
            _selecting = true;
            try
            {
                _view.CurrentCell = _view[_col, _row - off];
                _view.ClearSelection();
                for (int r = Math.Max(off, Math.Min(_row, _rowSel)) - off; r <= Math.Max(_row, _rowSel) - off && r < _view.RowCount; r++)
                {
                    if (_view.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                        _view.Rows[r].Selected = true;
                    else
                        for (int c = Math.Min(_col, _colSel); c <= Math.Max(_col, _colSel) && c < _view.ColumnCount; c++)
                            _view[c, r].Selected = true;
                }
            }
            finally
            {
                _selecting = false;
            }
        }

        private void OnSelChange()
        {
            if (SelChange != null)
                SelChange(this, EventArgs.Empty);
        }

        /// <summary>Raises BeforeRowColChange and BeforeSelChange for a user move to (row, col); true when cancelled.</summary>
        internal bool CancelMove(int row, int col)
        {
            CellRange oldRange = GetCellRange(_row, _col, _rowSel, _colSel);
            RangeEventArgs e = new RangeEventArgs(oldRange, GetCellRange(row, col));
            if ((row != _row || col != _col) && BeforeRowColChange != null)
                BeforeRowColChange(this, e);
            if (!e.Cancel && BeforeSelChange != null)
            {
                e = new RangeEventArgs(oldRange, GetCellRange(row, col));
                BeforeSelChange(this, e);
            }
            return e.Cancel;
        }

        /// <summary>The view moved the cursor or selection (user or Select).</summary>
        internal void ViewSelectionChanged()
        {
            DataGridViewCell cur = _view.CurrentCell;
            if (_selecting || cur == null)
                return;
            int off = _view.Off;
            if (cur.RowIndex + off < Rows.Fixed || cur.ColumnIndex < Cols.Fixed)
            {
                // the view put its cursor on a fixed cell by itself (at start): show Row/Col again
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(ShowSelection));
                return;
            }
            int row = cur.RowIndex + off, col = cur.ColumnIndex, rowSel = row, colSel = col;
            foreach (DataGridViewCell cell in _view.SelectedCells)
            {
                if (Math.Abs(cell.RowIndex + off - row) >= Math.Abs(rowSel - row))
                    rowSel = cell.RowIndex + off;
                if (Math.Abs(cell.ColumnIndex - col) >= Math.Abs(colSel - col))
                    colSel = cell.ColumnIndex;
            }
            if (row == _row && col == _col && rowSel == _rowSel && colSel == _colSel)
                return;
            _row = row;
            _col = col;
            _rowSel = rowSel;
            _colSel = colSel;
            OnSelChange();
        }

        internal bool OnBeforeEdit(int row, int col)
        {
            RowColEventArgs e = new RowColEventArgs(row, col);
            if (BeforeEdit != null)
                BeforeEdit(this, e);
            return e.Cancel;
        }

        internal void OnAfterEdit(int row, int col)
        {
            if (AfterEdit != null)
                AfterEdit(this, new RowColEventArgs(row, col));
        }

        /// <summary>The selected cells as tab-separated lines.</summary>
        internal string SelectionText()
        {
            CellRange rg = GetCellRange(_row, _col, _rowSel, _colSel);
            string[] lines = new string[rg.r2 - rg.r1 + 1];
            for (int r = rg.r1; r <= rg.r2; r++)
            {
                string[] fields = new string[rg.c2 - rg.c1 + 1];
                for (int c = rg.c1; c <= rg.c2; c++)
                    fields[c - rg.c1] = Convert.ToString(this[r, c]);
                lines[r - rg.r1] = string.Join("\t", fields);
            }
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// Pastes tab-separated text from the cursor on (null: clears the selection) as user edits:
        /// fixed cells and cells whose BeforeEdit cancels are left alone.
        /// </summary>
        internal void UserPaste(string text)
        {
            CellRange rg = GetCellRange(_row, _col, _rowSel, _colSel);
            string[] lines = text == null ? null : text.TrimEnd('\r', '\n').Replace("\r\n", "\n").Split('\n');
            int rows = lines == null ? rg.r2 - rg.r1 + 1 : lines.Length;
            for (int i = 0; i < rows && rg.r1 + i < Rows.Count; i++)
            {
                string[] fields = lines == null ? new string[rg.c2 - rg.c1 + 1] : lines[i].Split('\t');
                for (int j = 0; j < fields.Length && rg.c1 + j < Cols.Count; j++)
                {
                    int r = rg.r1 + i, c = rg.c1 + j;
                    if (r < Rows.Fixed || c < Cols.Fixed || OnBeforeEdit(r, c))
                        continue;
                    if (SetData(r, c, fields[j], true))
                        OnAfterEdit(r, c);
                }
            }
        }

        /// <summary>A user click or Space on a Boolean cell: BeforeEdit, toggle, CellChecked, AfterEdit.</summary>
        internal void ToggleCheck(int row, int col)
        {
            if (!IsBoolCell(row, col) || OnBeforeEdit(row, col))
                return;
            SetData(row, col, !true.Equals(this[row, col]), true);
            if (CellChecked != null)
                CellChecked(this, new RowColEventArgs(row, col));
            OnAfterEdit(row, col);
        }

        #endregion
    }
}
