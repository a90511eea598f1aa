/*
 * Prepares a grid that mirrors a screen step grid for printing: it copies the column widths,
 * visibility and fixed header cells, then writes one row per step.
 */
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

namespace AlreNix
{
    /// <summary>
    /// 印刷用の STEP グリッド。画面の STEP グリッドと同じ列で、1 機種のステップを持つ。
    /// </summary>
    public class UserStepGrid : C1FlexGrid
    {
        /// <summary>
        /// stepGrid の列 (幅・表示・固定数) と見出し行を写し、steps を 1 ステップ 1 行で入れる。
        /// 列: 0 行番号, 1 SiO No., 2 OUT No., 3 Same, 4 Delay, 5 Count, 6 Comment
        /// </summary>
        public void DataIn(C1FlexGrid stepGrid, IList<Common.ModelaStepClass> steps)
        {
            Cols.Count = stepGrid.Cols.Count;
            Cols.Fixed = stepGrid.Cols.Fixed;
            // Rows.Count is set before Rows.Fixed, so there is room for every header row; with no
            // steps only the header rows remain.
            Rows.Count = stepGrid.Rows.Fixed + steps.Count;
            Rows.Fixed = stepGrid.Rows.Fixed;

            for (int c = 0; c < Cols.Count; c++)
            {
                Cols[c].Width = stepGrid.Cols[c].Width;
                Cols[c].Visible = stepGrid.Cols[c].Visible;
                for (int r = 0; r < Rows.Fixed; r++)
                {
                    this[r, c] = stepGrid[r, c];
                }
            }

            // Step fields start at the first scrollable column, so stepGrid needs at least
            // Cols.Fixed + 6 columns.
            int col = Cols.Fixed;
            for (int n = 0; n < steps.Count; n++)
            {
                int row = Rows.Fixed + n;
                // Column 0 gets the 1-based step number as text, e.g. the third step gets "3".
                this[row, 0] = (n + 1).ToString();
                this[row, col] = steps[n].SiONo;
                this[row, col + 1] = steps[n].OUTNo;
                this[row, col + 2] = steps[n].Same;
                this[row, col + 3] = steps[n].Delay;
                this[row, col + 4] = steps[n].Count;
                this[row, col + 5] = steps[n].Comment;
            }
        }
    }
}
