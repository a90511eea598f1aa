/*
 * A status window that a worker task updates with log rows, lamps and the current step. Each
 * public updater hands its work to UIRun, which queues it with BeginInvoke when called from
 * another thread and runs it directly otherwise. The constructor forces the handle to exist so
 * that these off-thread calls can be queued. When the user closes the window it is only hidden;
 * CloseMethod sets m_bClose first so that its Close really closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// 出力画面（ログ、ランプ、現在のSTEP）
    /// 動作タスクから呼ばれるため、画面の更新はUIスレッドへ BeginInvoke で渡す（待たない）
    /// </summary>
    public partial class FrmOUTPUT : Form
    {
        // CloseMethodからのみ本当に閉じる
        private bool m_bClose = false;
        // ランプ表示ラベル（lstOUTの番号順）
        private Label[] m_lblLamp;
        // ランプ点灯色（0:開始 1:動作中 2:完了 3:停止中 4:入力ミス 5:通信異常）
        private static readonly Color[] LampColor = { Color.Lime, Color.Lime, Color.Aqua, Color.Yellow, Color.Red, Color.Red };

        public FrmOUTPUT()
        {
            InitializeComponent();
            // Index i here is the same index LabelColorChanged takes and the same index into
            // LampColor; any i outside 0..5 throws inside the queued UI callback.
            m_lblLamp = new Label[] { lblLamp0, lblLamp1, lblLamp2, lblLamp3, lblLamp4, lblLamp5 };
            LangMsg Lang = new LangMsg();
            Lang.LangChange(this);
            // 動作タスクからの呼び出しに備え、UIスレッドでハンドルを作っておく
            IntPtr h = this.Handle;
        }

        /// <summary>
        /// UIスレッドで実行（別スレッドからは BeginInvoke、待たない）
        /// </summary>
        private void UIRun(MethodInvoker method)
        {
            if (this.InvokeRequired)
            {
                // Without a handle, off-thread updates are dropped silently rather than queued.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(method);
                }
            }
            else
            {
                method();
            }
        }

        /// <summary>
        /// ログ出力（時刻付き、種類で色分け）
        /// </summary>
        public void LogOut(string text, Common.MessageType type)
        {
            // The timestamp is taken on the calling thread, so it records when LogOut was called,
            // not when the row is drawn.
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "  " + text;
            UIRun(() =>
            {
                ListViewItem item = new ListViewItem(line);
                // Any type other than Error or Warning keeps the list's default colour.
                if (type == Common.MessageType.Error)
                {
                    item.ForeColor = Color.Red;
                }
                else if (type == Common.MessageType.Warning)
                {
                    item.ForeColor = Color.DarkOrange;
                }
                lvLog.Items.Add(item);
                item.EnsureVisible();
            });
        }

        /// <summary>
        /// ランプ表示（lstOUT[i]の点灯状態）
        /// </summary>
        public void LabelColorChanged(int i, bool on)
        {
            UIRun(() =>
            {
                // Off restores LightGray, the same unlit colour the designer sets.
                m_lblLamp[i].BackColor = on ? LampColor[i] : Color.LightGray;
            });
        }

        /// <summary>
        /// 現在のModel、STEP、SiO No.、OUT No.を表示
        /// </summary>
        public void StepDisp(string model, string step, string sio, string outNo)
        {
            UIRun(() =>
            {
                lblModel.Text = model;
                lblStep.Text = step;
                lblSiO.Text = sio;
                lblOut.Text = outNo;
            });
        }

        /// <summary>
        /// 言語切替
        /// </summary>
        public void Language_Setting()
        {
            UIRun(() =>
            {
                LangMsg Lang = new LangMsg();
                Lang.LangChange(this);
            });
        }

        /// <summary>
        /// 画面を閉じる（終了時）
        /// </summary>
        public void CloseMethod()
        {
            // The flag must be set before Close, because FormClosing reads it to choose between
            // hiding and really closing.
            m_bClose = true;
            this.Close();
        }

        // ユーザーが閉じた時は隠すだけ
        private void FrmOUTPUT_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bClose)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
