// Stand-in for ComponentOne's C1FlexGrid helper types (C1.Win.C1FlexGrid; not served by any
// registry here): rows, columns, styles, ranges, event args and enums, members the program calls
// only. The grid itself is in C1FlexGrid.cs.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None, Columns, Rows, Both }
    public enum AllowSortingEnum { None, SingleColumn, MultiColumn, MultiColumnUnsorted }
    public enum KeyActionEnum { None, MoveDown, MoveAcross, MoveAcrossOut }
    public enum SelectionModeEnum { Default, Cell, CellRange, Row, RowRange, Column, ColumnRange, ListBox }
    public enum FileFormatEnum { TextComma, TextTab, TextCustom, Excel }

    [Flags]
    public enum FileFlags { None = 0, IncludeFixedCells = 1, AsDisplayed = 2 }

    [Flags]
    public enum PrintGridFlags { None = 0, ActualSize = 1, ExtendLastCol = 2 }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public bool Cancel { get; set; }
    }

    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        public CellRange OldRange { get; private set; }
        public CellRange NewRange { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Cell appearance; Empty or Transparent colours leave the grid's default.</summary>
    public class CellStyle
    {
        internal CellStyle(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }

    public class CellStyleCollection
    {
        internal CellStyleCollection()
        {
            Normal = Add("Normal");
            Alternate = Add("Alternate");
            Fixed = Add("Fixed");
            Fixed.BackColor = SystemColors.Control;
        }

        public CellStyle Normal { get; private set; }
        public CellStyle Alternate { get; private set; }
        public CellStyle Fixed { get; private set; }

        /// <summary>
        /// Returns a new style without keeping it in the collection, whereas C1FlexGrid adds the
        /// named style to its Styles so it can be looked up by name later.
        /// </summary>
        public CellStyle Add(string name)
        {
            return new CellStyle(name);
        }
    }

    /// <summary>A block of cells from (r1, c1) to (r2, c2).</summary>
    public class CellRange
    {
        private readonly C1FlexGrid _grid;

        internal CellRange(C1FlexGrid grid, int row, int col, int rowSel, int colSel)
        {
            _grid = grid;
            r1 = Math.Min(row, rowSel);
            r2 = Math.Max(row, rowSel);
            c1 = Math.Min(col, colSel);
            c2 = Math.Max(col, colSel);
        }

        public int r1 { get; private set; }
        public int c1 { get; private set; }
        public int r2 { get; private set; }
        public int c2 { get; private set; }

        /// <summary>Image drawn in the top-left cell; setting it sets every cell of the range.</summary>
        public Image Image
        {
            get { return _grid.GetCellImage(r1, c1); }
            set
            {
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++)
                        _grid.SetCellImage(r, c, value);
            }
        }
    }

    /// <summary>Row or column settings shared by Row and Column.</summary>
    public abstract class RowCol
    {
        internal readonly C1FlexGrid Grid;
        private bool _visible = true;

        internal RowCol(C1FlexGrid grid)
        {
            Grid = grid;
        }

        public abstract int Index { get; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed(); }
        }

        internal abstract void Changed();
    }

    public class Row : RowCol
    {
        internal readonly Dictionary<int, object> Data = new Dictionary<int, object>();
        internal readonly Dictionary<int, CellStyle> Styles = new Dictionary<int, CellStyle>();
        internal readonly Dictionary<int, Image> Images = new Dictionary<int, Image>();
        private int _height = -1;

        internal Row(C1FlexGrid grid) : base(grid) { }

        public override int Index { get { return Grid.Rows.IndexOf(this); } }

        /// <summary>Height in pixels; -1 is the default height.</summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; Changed(); }
        }

        public int HeightDisplay { get { return _height < 0 ? Grid.Rows.DefaultSize : _height; } }

        internal override void Changed() { Grid.ApplyRow(Index); }
    }

    public class Column : RowCol
    {
        private int _width = -1;
        private Type _dataType;

        internal Column(C1FlexGrid grid) : base(grid) { }

        public override int Index { get { return Grid.Cols.IndexOf(this); } }

        /// <summary>Width in pixels; -1 is the default width.</summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; Changed(); }
        }

        public int WidthDisplay { get { return _width < 0 ? Grid.Cols.DefaultSize : _width; } }

        /// <summary>Type the cell values are converted to; Boolean shows check boxes.</summary>
        public Type DataType
        {
            get { return _dataType; }
            set { _dataType = value; Grid.SyncView(); }
        }

        /// <summary>Text of the column's cell in the first fixed row.</summary>
        public string Caption
        {
            get { return Convert.ToString(Grid[0, Index]); }
            set { Grid[0, Index] = value; }
        }

        internal override void Changed() { Grid.ApplyCol(Index); }
    }

    public abstract class RowColCollection<T> where T : RowCol
    {
        internal readonly List<T> Items = new List<T>();
        internal readonly C1FlexGrid Grid;
        private int _fixed = 1;

        internal RowColCollection(C1FlexGrid grid, int count, int defaultSize)
        {
            Grid = grid;
            DefaultSize = defaultSize;
            for (int i = 0; i < count; i++)
                Items.Add(Create());
        }

        public T this[int index] { get { return Items[index]; } }

        public int DefaultSize { get; set; }

        /// <summary>Number of items; growing adds empty ones, shrinking drops the last ones.</summary>
        public int Count
        {
            get { return Items.Count; }
            set
            {
                lock (Grid.Sync)
                {
                    while (Items.Count < value)
                        Items.Add(Create());
                    if (Items.Count > value)
                    {
                        Items.RemoveRange(value, Items.Count - value);
                        Shrunk(value);
                    }
                }
                Grid.SyncView();
            }
        }

        /// <summary>Number of leading fixed (header) items.</summary>
        public int Fixed
        {
            get { return _fixed; }
            set { _fixed = value; Grid.SyncView(); }
        }

        internal int IndexOf(T item) { return Items.IndexOf(item); }

        internal abstract T Create();
        internal virtual void Shrunk(int count) { }
    }

    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid, int count) : base(grid, count, 16) { }

        internal override Row Create() { return new Row(Grid); }
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid, int count) : base(grid, count, 75) { }

        internal override Column Create() { return new Column(Grid); }

        internal override void Shrunk(int count)
        {
            foreach (Row row in Grid.Rows.Items)
            {
                RemoveFrom(row.Data, count);
                RemoveFrom(row.Styles, count);
                RemoveFrom(row.Images, count);
            }
        }

        private static void RemoveFrom<V>(Dictionary<int, V> cells, int count)
        {
            foreach (int c in new List<int>(cells.Keys))
                if (c >= count)
                    cells.Remove(c);
        }
    }
}
