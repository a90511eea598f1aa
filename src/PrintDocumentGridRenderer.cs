/*
 * The caller calls PrintPage from a PrintDocument's PrintPage handler once for each page. The
 * first call runs PageLayout, which turns the grid's sizes into hundredths of an inch, shrinks
 * them if needed and splits the visible scrollable rows and columns into pages. Pages are numbered
 * row band first: page = rowPage × column-page count + columnPage. The layout and CurrentPage are
 * kept between calls, and nothing here resets them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using C1.Win.C1FlexGrid;

namespace AlreNix
{
    /// <summary>
    /// C1FlexGrid を PrintDocument の PrintPage から 1 ページずつ印刷する。
    /// 固定行・固定列は各ページに見出しとして繰り返し、非表示列は印刷しない。
    /// 余白内に入らない行は次のページへ、入らない列は同じ行範囲の次のページへ送る。
    /// ページ割りは最初の PrintPage で e.MarginBounds から決まり、それまで PageCount は 1。
    /// </summary>
    public class PrintDocumentGridRenderer
    {
        private C1FlexGrid _flex;
        private List<List<int>> _rowPages;      // ページごとのスクロール行
        private List<List<int>> _colPages;      // ページごとのスクロール列
        private List<int> _fixedCols;
        private float[] _width;                 // 列幅 (1/100 インチ)
        private float[] _height;                // 行高さ (1/100 インチ)
        private Font _font;                     // 文字 (縮小した大きさ)

        public PrintDocumentGridRenderer(C1FlexGrid flex)
        {
            _flex = flex;
        }

        /// <summary>
        /// ActualSize: 画面の列幅のまま印刷 (入らない列は次のページ)。指定なし: 幅に合わせて縮小。
        /// ExtendLastCol: グリッドの最後の列を右余白まで広げる。
        /// </summary>
        public PrintGridFlags Options { get; set; }

        /// <summary>
        /// 次に印刷するページ (0 から)。
        /// </summary>
        public int CurrentPage { get; private set; }

        public int PageCount
        {
            get
            {
                if (_rowPages == null)
                {
                    return 1;
                }
                // One page for each pair of row band and column band, e.g. 3 row pages × 2 column
                // pages = 6.
                return _rowPages.Count * _colPages.Count;
            }
        }

        /// <summary>
        /// CurrentPage のページを e.MarginBounds の中に描き、CurrentPage を進める。
        /// </summary>
        public void PrintPage(PrintPageEventArgs e)
        {
            Rectangle rc = e.MarginBounds;
            if (_rowPages == null)
            {
                PageLayout(rc);
            }

            // 行方向に進み、列が入りきらないときは同じ行範囲の右側を続けて印刷する
            List<int> rows = new List<int>();
            for (int r = 0; r < _flex.Rows.Fixed; r++)
            {
                if (_flex.Rows[r].Visible)
                {
                    rows.Add(r);
                }
            }
            // With 2 column pages, CurrentPage 3 gives row band 3 / 2 = 1 and column band 3 % 2 =
            // 1, which is the right half of the second row band.
            rows.AddRange(_rowPages[CurrentPage / _colPages.Count]);
            List<int> cols = new List<int>(_fixedCols);
            cols.AddRange(_colPages[CurrentPage % _colPages.Count]);
            // Only the rightmost column band may stretch its last column to the margin.
            bool lastColPage = (CurrentPage % _colPages.Count) == (_colPages.Count - 1);

            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            Color alternate = _flex.Styles.Alternate.BackColor;
            Brush fixedBrush = new SolidBrush(_flex.Styles.Fixed.BackColor);

            float y = rc.Top;
            foreach (int r in rows)
            {
                float x = rc.Left;
                for (int i = 0; i < cols.Count; i++)
                {
                    int c = cols[i];
                    float w = _width[c];
                    // The stretch is applied before the clip below, so the column ends exactly at
                    // rc.Right.
                    if ((i == cols.Count - 1) && lastColPage && ((Options & PrintGridFlags.ExtendLastCol) != 0))
                    {
                        w = Math.Max(w, rc.Right - x);
                    }
                    // 余白に入らない幅広の列は右余白で切る
                    w = Math.Min(w, rc.Right - x);
                    RectangleF cell = new RectangleF(x, y, w, _height[r]);

                    // Fixed cells take the fixed style's back color. Scrollable rows are banded by
                    // their grid index after the fixed rows, so hidden rows still count toward odd
                    // and even, and no band is drawn when the alternate color is fully
                    // transparent.
                    if ((r < _flex.Rows.Fixed) || (c < _flex.Cols.Fixed))
                    {
                        e.Graphics.FillRectangle(fixedBrush, cell);
                    }
                    else if (((r - _flex.Rows.Fixed) % 2 == 1) && (alternate.A != 0))
                    {
                        using (SolidBrush b = new SolidBrush(alternate))
                        {
                            e.Graphics.FillRectangle(b, cell);
                        }
                    }

                    object v = _flex[r, c];
                    // Bools print as a check mark or as blank, and all other values print through
                    // CommonData.GridValueGet.
                    string text = (v is bool) ? ((bool)v ? "✔" : "") : CommonData.GridValueGet(v);
                    // Text is inset 2 units on each side, and the width is held at 0 or more so
                    // that very narrow cells give no negative rectangle.
                    e.Graphics.DrawString(text, _font, Brushes.Black, new RectangleF(x + 2, y, Math.Max(w - 4, 0), _height[r]), sf);
                    e.Graphics.DrawRectangle(Pens.Black, x, y, w, _height[r]);
                    x += w;
                }
                y += _height[r];
            }
            fixedBrush.Dispose();

            CurrentPage++;
            // PageCount now reflects the layout, so printing stops after the last row band's last
            // column band.
            e.HasMorePages = CurrentPage < PageCount;
        }

        /// <summary>
        /// 列幅・行高さを決め、行と列をページに割り付ける。
        /// </summary>
        private void PageLayout(Rectangle rc)
        {
            // 画面の列幅・行高さ (96dpi のピクセル) を 1/100 インチにする
            _width = new float[_flex.Cols.Count];
            _fixedCols = new List<int>();
            List<int> scrollCols = new List<int>();
            float total = 0;
            for (int c = 0; c < _flex.Cols.Count; c++)
            {
                if (_flex.Cols[c].Visible == false)
                {
                    continue;
                }
                // 96 screen pixels become 100, one inch, in the units of MarginBounds. Hidden
                // columns keep width 0 and go into neither list.
                _width[c] = _flex.Cols[c].WidthDisplay * 100f / 96f;
                total += _width[c];
                if (c < _flex.Cols.Fixed)
                {
                    _fixedCols.Add(c);
                }
                else
                {
                    scrollCols.Add(c);
                }
            }

            // ActualSize でなければ全列が余白の幅に入るよう縮小する
            float scale = 1;
            // The scale only ever shrinks and counts the fixed columns too: a total of 1000
            // against a width of 650 gives 0.65, while a total of 500 keeps 1.
            if (((Options & PrintGridFlags.ActualSize) == 0) && (total > rc.Width))
            {
                scale = rc.Width / total;
            }
            for (int c = 0; c < _width.Length; c++)
            {
                _width[c] *= scale;
            }
            // The font shrinks by the same factor so that text fits the smaller cells.
            _font = new Font(_flex.Font.FontFamily, _flex.Font.SizeInPoints * scale, _flex.Font.Style);
            _height = new float[_flex.Rows.Count];
            float fixedHeight = 0;
            for (int r = 0; r < _flex.Rows.Count; r++)
            {
                // Heights are kept for every row, but only visible fixed rows add to the header
                // height that each page repeats.
                _height[r] = _flex.Rows[r].HeightDisplay * 100f / 96f * scale;
                if ((r < _flex.Rows.Fixed) && _flex.Rows[r].Visible)
                {
                    fixedHeight += _height[r];
                }
            }

            // 列の割り付け: 固定列の右に入るだけ並べる (1 ページ最低 1 列、0.5 は縮小時の誤差分)
            float fixedWidth = 0;
            foreach (int c in _fixedCols)
            {
                fixedWidth += _width[c];
            }
            _colPages = new List<List<int>>();
            List<int> page = new List<int>();
            float pageWidth = fixedWidth;
            foreach (int c in scrollCols)
            {
                // With fixed width 100, width 650 and scroll columns of 200: 100+200+200 = 500
                // fits, and a third column would give 700 > 650.5, so it starts a new page. A
                // single column wider than the space still gets a page and is clipped when drawn.
                if ((page.Count > 0) && (pageWidth + _width[c] > rc.Width + 0.5f))
                {
                    _colPages.Add(page);
                    page = new List<int>();
                    pageWidth = fixedWidth;
                }
                page.Add(c);
                pageWidth += _width[c];
            }
            // The last band is always added, even when empty, so with no scroll columns there is
            // one page of fixed columns only, and PageCount is never 0.
            _colPages.Add(page);

            // 行の割り付け: 固定行の下に入るだけ並べる (1 ページ最低 1 行)
            _rowPages = new List<List<int>>();
            page = new List<int>();
            float pageHeight = fixedHeight;
            for (int r = _flex.Rows.Fixed; r < _flex.Rows.Count; r++)
            {
                if (_flex.Rows[r].Visible == false)
                {
                    continue;
                }
                // Unlike columns, rows get no 0.5 tolerance.
                if ((page.Count > 0) && (pageHeight + _height[r] > rc.Height))
                {
                    _rowPages.Add(page);
                    page = new List<int>();
                    pageHeight = fixedHeight;
                }
                page.Add(r);
                pageHeight += _height[r];
            }
            // As with columns, at least one row band exists even when no scrollable row is
            // visible.
            _rowPages.Add(page);
        }
    }
}
