/*
 * Shows and edits the IN/OUT memo text kept in FrmMain.m_CommonData.lstMemo, one page per
 * controller, on a 17-row grid. GetFlex sets the current page, syncs the selector and fills the
 * grid through MemoUpdate. Edits and page switches write the grid back through MemoSaved_OtherFrm,
 * which keeps lstMemo in step for m_nIndex. Editing is refused while m_bRun is set, and a user
 * close only hides the form until CloseMethod allows a real close.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;

namespace AlreNix
{
    /// <summary>
    /// IOメモ（コントローラ毎に IN/OUT 16点のメモ、lstMemo[コントローラ]）
    /// 閉じても隠すだけ、破棄はCloseMethodのみ
    /// </summary>
    public partial class FrmMemo : Form
    {
        // CloseMethodからのみ本当に閉じる
        private bool m_bClose = false;
        // 動作中は編集不可
        private bool m_bRun = false;
        /// <summary>
        /// Page that MemoSaved_OtherFrm writes into, so it must match the page the grid shows.
        /// </summary>
        private int m_nIndex = 0;

        /// <summary>
        /// 表示中のページ（コントローラ番号 0～）
        /// </summary>
        public int Index
        {
            get { return m_nIndex; }
        }

        public FrmMemo()
        {
            InitializeComponent();
            LangMsg Lang = new LangMsg();
            Lang.LangChange(this);

            // One header row plus 16 entry rows; list entry j goes to row j + 1.
            MemoGrid.Rows.Count = 17;
            MemoGrid.Cols.Count = 3;
            MemoGrid.Cols[0].Width = 50;
            MemoGrid.Cols[1].Width = 250;
            MemoGrid.Cols[2].Width = 250;

            // ページ選択(SiO No.1～)
            for (int i = 0; i < Common.Config.CONTROLLER; i++)
            {
                // Info holds the zero-based page index while the text is one-based, e.g. i = 0
                // gives "SiO No.1" with Info 0.
                cmbSiO.Items.Add(new CtrlInfoDropDownItem() { Text = "SiO No." + (i + 1).ToString(), Info = i });
            }
            // If already connected when the form is built, editing starts blocked.
            m_bRun = Common.m_bConnect;
            GetFlex(0);
        }

        /// <summary>
        /// ページiをlstMemoから表示し、そのグリッドを返す（印刷でも使用）
        /// </summary>
        public C1FlexGrid GetFlex(int i)
        {
            // Set first so that later saves target this page.
            m_nIndex = i;
            CommonData.SelSelect(cmbSiO, i);
            MemoUpdate(i, MemoGrid);
            return MemoGrid;
        }

        /// <summary>
        /// ページiを17行×3列のグリッドへ展開（行0:見出し、行1～16:IN/OUT）
        /// </summary>
        public static void MemoUpdate(int i, C1FlexGrid grid)
        {
            // Static so any grid with at least Count + 1 rows and 3 columns can be filled; rows
            // past the list's Count keep their old values.
            grid[0, 0] = "No.";
            grid[0, 1] = "IN";
            grid[0, 2] = "OUT";
            for (int j = 0; j < FrmMain.m_CommonData.lstMemo[i].Count; j++)
            {
                grid[j + 1, 0] = (j + 1).ToString();
                grid[j + 1, 1] = FrmMain.m_CommonData.lstMemo[i][j].IN;
                grid[j + 1, 2] = FrmMain.m_CommonData.lstMemo[i][j].OUT;
            }
        }

        /// <summary>
        /// lstMemoの変更（クリア等）を表示に反映
        /// </summary>
        public void DataUpdate()
        {
            GetFlex(m_nIndex);
        }

        /// <summary>
        /// 表示中のページの編集をlstMemoへ保存
        /// </summary>
        public void MemoSaved_OtherFrm()
        {
            for (int j = 0; j < FrmMain.m_CommonData.lstMemo[m_nIndex].Count; j++)
            {
                FrmMain.m_CommonData.lstMemo[m_nIndex][j].IN = CommonData.GridValueGet(MemoGrid[j + 1, 1]);
                FrmMain.m_CommonData.lstMemo[m_nIndex][j].OUT = CommonData.GridValueGet(MemoGrid[j + 1, 2]);
            }
        }

        /// <summary>
        /// 動作中は編集不可
        /// </summary>
        public void EnaChanged(bool running)
        {
            m_bRun = running;
        }

        /// <summary>
        /// 画面を閉じる（終了時）
        /// </summary>
        public void CloseMethod()
        {
            m_bClose = true;
            this.Close();
        }

        // ページ切替：表示中のページを保存してから切り替える
        private void cmbSiO_DropDownItemClicked(object sender, DropDownItemClickedEventArgs e)
        {
            // Saving must come before GetFlex, which changes m_nIndex and overwrites the grid; the
            // other order would lose the old page's edits.
            MemoSaved_OtherFrm();
            GetFlex(((CtrlInfoDropDownItem)e.ClickedItem).Info);
        }

        private void MemoGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Cancelling here stops the edit before the editor opens.
            e.Cancel = m_bRun;
        }

        private void MemoGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            // Writes back the whole shown page, not just the edited cell.
            MemoSaved_OtherFrm();
        }

        // ユーザーが閉じた時は隠すだけ
        private void FrmMemo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bClose)
            {
                // Cancelling keeps the instance and its grid alive for the next Show.
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
