/*
 * Edits the shared CSV save settings object `FrmMain.m_CommonData.CsvData` in a modal dialog. The
 * constructor copies its fields into the controls, turning the `Cond` and `Contents` bit masks
 * into checked list items. `btnOK_Click` writes every control back into the same object and
 * rebuilds the masks. Cancel never touches the object. `SaveModeChanged` enables only the inputs
 * that belong to the chosen save mode.
 */
using System;
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// CSV保存設定（m_CommonData.CsvData）。OKで保存、キャンセルでは変更しない
    /// </summary>
    public partial class FrmCSV : Form
    {
        // 保存条件 Cond bit0～10（LogSaveのイベント番号順、印刷のCSV保存設定と同じ）
        private static readonly int[] CondNo = { 1406, 1499, 1408, 1409, 1410, 1077, 1412, 1389, 1405, 1421, 1423 };
        // 保存項目 Contents bit0～5（0:見出し行 1:日付 2:時刻 3:Model名 4:STEP 5:STEPコメント）
        private static readonly int[] ContentsNo = { 1098, 1045, 1046, 1416, 1406, 1418 };
        // ファイル作成間隔 FileTiming_Build 0～4（時、日、週、月、年）
        private static readonly int[] TimingNo = { 1511, 1512, 1513, 1514, 1515 };

        public FrmCSV()
        {
            InitializeComponent();
            LangMsg Lang = new LangMsg();
            Lang.LangChange(this);

            Common.CSVClass csv = FrmMain.m_CommonData.CsvData;
            chkEna.Checked = csv.Ena;
            for (int i = 0; i < CondNo.Length; i++)
            {
                // Item i is checked when bit i is set, so the array order fixes each bit's
                // meaning; for example Cond = 5 (binary 101) checks items 0 and 2.
                lstCond.Items.Add(FrmMain.LanguageNo(CondNo[i]), (csv.Cond & (1 << i)) > 0);
            }
            for (int i = 0; i < ContentsNo.Length; i++)
            {
                lstContents.Items.Add(FrmMain.LanguageNo(ContentsNo[i]), (csv.Contents & (1 << i)) > 0);
            }
            for (int i = 0; i < TimingNo.Length; i++)
            {
                cmbTiming.Items.Add(FrmMain.LanguageNo(TimingNo[i]));
            }
            // The stored value is used directly as the index, so it must lie in 0–4 to match
            // `TimingNo`; other values except -1 make the ComboBox throw
            // ArgumentOutOfRangeException.
            cmbTiming.SelectedIndex = csv.FileTiming_Build;
            // A `FileSave` value other than 0 or 1 leaves both radio buttons unchecked, and every
            // path input then ends up disabled.
            rdoDirect.Checked = (csv.FileSave == 0);
            rdoBuild.Checked = (csv.FileSave == 1);
            txtPath.Text = csv.FilePath_Direct;
            txtFolder.Text = csv.FolderPath_Build;
            txtFile.Text = csv.FileName_Build;
            // Called directly because no CheckedChanged event fires when neither radio button
            // changes state.
            SaveModeChanged(null, null);
        }

        // 保存方法に合わせて入力欄を切り替える
        private void SaveModeChanged(object sender, EventArgs e)
        {
            txtPath.Enabled = rdoDirect.Checked;
            btnPath.Enabled = rdoDirect.Checked;
            cmbTiming.Enabled = rdoBuild.Checked;
            txtFolder.Enabled = rdoBuild.Checked;
            btnFolder.Enabled = rdoBuild.Checked;
            txtFile.Enabled = rdoBuild.Checked;
        }

        // 保存ファイル選択
        private void btnPath_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV File(*.csv)|*.csv";
            // Picking an existing file shows no overwrite confirmation.
            sfd.OverwritePrompt = false;
            sfd.FileName = txtPath.Text;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = sfd.FileName;
            }
        }

        // 保存フォルダ選択
        private void btnFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = txtFolder.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txtFolder.Text = fbd.SelectedPath;
            }
        }

        // 設定を保存して閉じる
        private void btnOK_Click(object sender, EventArgs e)
        {
            Common.CSVClass csv = FrmMain.m_CommonData.CsvData;
            csv.Ena = chkEna.Checked;
            // The mask is cleared before OR-ing, so unchecked items drop their bits; list index i
            // maps back to bit i.
            csv.Cond = 0;
            for (int i = 0; i < lstCond.Items.Count; i++)
            {
                if (lstCond.GetItemChecked(i)) csv.Cond |= (1 << i);
            }
            csv.Contents = 0;
            for (int i = 0; i < lstContents.Items.Count; i++)
            {
                if (lstContents.GetItemChecked(i)) csv.Contents |= (1 << i);
            }
            // Any state other than `rdoBuild` checked is stored as 0.
            csv.FileSave = rdoBuild.Checked ? 1 : 0;
            csv.FilePath_Direct = txtPath.Text;
            csv.FileTiming_Build = cmbTiming.SelectedIndex;
            csv.FolderPath_Build = txtFolder.Text;
            csv.FileName_Build = txtFile.Text;
            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }
    }
}
