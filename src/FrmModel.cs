/*
 * Lets the user view and edit the model list held in FrmMain.m_CommonData.lstModel through a grid.
 * The constructor sizes the grid to Common.Config.MODEL + 1 rows and copies each entry's name,
 * barcode and comment into columns 1 to 3. Load fills in localized header text. OK runs BarCheck,
 * and only if it passes are the cells written back to the list and the form closed. The clear
 * button edits only the grid, so the list changes only when OK succeeds. Grid edits are refused
 * while Common.m_bConnect is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1;
using C1.Win;
using C1.Win.C1FlexGrid;
using System.Text.RegularExpressions;

namespace AlreNix
{
    public partial class FrmModel : Form
    {
        // 画面初期化
        public FrmModel()
        {
            InitializeComponent();

            //// 画面描画処理
            // Modelグリッド

            // Modelグリッド表示サイズ設定
            ModelGrid.Rows.Count = (Common.Config.MODEL + 1);

            // Modelグリッド２列目以降セル表示
            for (int n = ModelGrid.Rows.Fixed; n < ModelGrid.Rows.Count; n++)
            {
                // Row n shows list entry n - 1, so row 1 holds lstModel[0]; this index mapping
                // relies on row 0 being the header row set in Load.
                ModelGrid[n, 0] = n.ToString();
                ModelGrid[n, 1] = FrmMain.m_CommonData.lstModel[n - 1].ModelName;
                ModelGrid[n, 2] = FrmMain.m_CommonData.lstModel[n - 1].Barcode;
                ModelGrid[n, 3] = FrmMain.m_CommonData.lstModel[n - 1].Comment;
            }


        }
        // Modelグリッド取得・設定
        public C1FlexGrid flex
        {
            // Returns the grid control itself, so callers read and change the live cells.
            get
            {
                return ModelGrid;
            }
            set
            {
                ModelGrid = value;
            }
        }

        // ロード時
        private void FrmModel_Load(object sender, EventArgs e)
        {
            LangMsg cls = new LangMsg();
            cls.LangChange(this);

            // Modelグリッドディフォルト値設定
            ModelGrid[0, 1] = FrmMain.LanguageNo(1416); // "ModelName"
            ModelGrid[0, 2] = FrmMain.LanguageNo(1527); // "Barcode"
            ModelGrid[0, 3] = FrmMain.LanguageNo(1395); // "コメント"
            // Runs after the header text is set, so column widths fit the translated headers.
            ModelGrid.AutoSizeCols(0, ModelGrid.Cols.Count, 0);

        }

        // OKボタン押下時
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Barcode入力値チェック
            if (BarCheck())
            {
                // Model設定データをメモリに保存
                for (int row = ModelGrid.Rows.Fixed; row < ModelGrid.Rows.Count; row++)
                {
                    FrmMain.m_CommonData.lstModel[row - 1].ModelName = CommonData.GridValueGet(ModelGrid[row, 1]);
                    // A blank name is not stored; for example, an empty row 3 becomes "Model3",
                    // the same default the clear button writes.
                    if (FrmMain.m_CommonData.lstModel[row - 1].ModelName == "")
                    {
                        FrmMain.m_CommonData.lstModel[row - 1].ModelName = "Model" + row.ToString();
                    }
                    FrmMain.m_CommonData.lstModel[row - 1].Barcode = CommonData.GridValueGet(ModelGrid[row, 2]);
                    FrmMain.m_CommonData.lstModel[row - 1].Comment = CommonData.GridValueGet(ModelGrid[row, 3]);
                }
                // Reached only when every barcode passed; otherwise the form stays open with the
                // failing cells highlighted.
                this.Close();
            }
        }

        // Barcode入力文字チェック
        bool BarCheck()
        {
            bool result = true;
            List<int> lstNG = new List<int>();


            // Barcode値チェック
            for (int row = ModelGrid.Rows.Fixed; row < ModelGrid.Rows.Count; row++)
            {
                // Allows only ASCII letters, digits, space, hyphen, dot and slash; an empty
                // barcode matches because of the * quantifier.
                if (!Regex.IsMatch(CommonData.GridValueGet(ModelGrid[row, 2]), "^[a-zA-Z0-9 \\-./]*$"))
                {
                    lstNG.Add(row);
                    result = false;
                }
                else if (CommonData.GridValueGet(ModelGrid[row, 2]).Count() > 250)
                {
                    // A barcode of 251 or more characters fails; because of the else-if, a row is
                    // added to lstNG at most once.
                    lstNG.Add(row);
                    result = false;
                }
            }


            // チェックNGがある場合、NG表示
            if (result == false)
            {

                // グリッドスタイルのクリア実施
                for (int row = ModelGrid.Rows.Fixed; row < ModelGrid.Rows.Count; row++)
                {
                    for (int col = ModelGrid.Cols.Fixed; col < ModelGrid.Cols.Count; col++)
                    {
                        // All cells are restyled first so marks from an earlier failed check
                        // disappear; odd rows get the gray style and even rows the plain one.
                        if (row % 2 != 0)
                        {
                            ModelGrid.SetCellStyle(row, col, FrmMain.ClearStyle_Gray);
                        }
                        else
                        {
                            ModelGrid.SetCellStyle(row, col, FrmMain.ClearStyle);
                        }
                    }
                }
                // グリッドスタイルをNGに変更
                for (int i = 0; i < lstNG.Count; i++)
                {
                    // Only column Cols.Fixed + 1 is marked, which is the barcode column when there
                    // is one fixed column.
                    ModelGrid.SetCellStyle(lstNG[i], ModelGrid.Cols.Fixed + 1, FrmMain.NGStyle);
                }

                // ダイアログ表示
                MessageBox.Show(FrmMain.LanguageNo(1521));

            }

            // True only when no row failed either check.
            return result;

        }

        // Modelクリアボタン押下時
        private void btnModelClear_Click(object sender, EventArgs e)
        {
            // 情報メッセージを表示
            DialogResult msgTennnkaiResult = MessageBox.Show(FrmMain.LanguageNo(1522), "", MessageBoxButtons.YesNo);

            // Any answer other than Yes leaves the grid unchanged.
            if (msgTennnkaiResult == DialogResult.Yes)
            {
                // Modelグリッド値クリア
                for (int row = ModelGrid.Rows.Fixed; row < ModelGrid.Rows.Count; row++)
                {
                    for (int col = ModelGrid.Cols.Fixed; col < ModelGrid.Cols.Count; col++)
                    {
                        ModelGrid[row, col] = "";
                    }
                }

                // ModelNameディフォルト値入力
                for (int row = ModelGrid.Rows.Fixed; row < ModelGrid.Rows.Count; row++)
                {
                    // Default names match the fallback that OK applies to blank names.
                    ModelGrid[row, 1] = "Model" + row.ToString();
                }
            }
        }

        private void ModelGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (Common.m_bConnect)
            {
                // Cancelling BeforeEdit stops any cell from being edited while the connection flag
                // is set.
                e.Cancel = true;
            }
        }
    }
}
