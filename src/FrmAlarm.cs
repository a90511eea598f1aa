/*
 * Shows the communication-error warning and keeps one instance reusable: closing it by the title
 * bar or through FrmAlarm.Close only hides it, and only CloseMethod really closes it.
 */
using System;
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// 通信異常の警告画面
    /// Closeは隠すだけ（再表示できるように）、破棄はCloseMethodのみ
    /// </summary>
    public partial class FrmAlarm : Form
    {
        // CloseMethodからのみ本当に閉じる
        private bool m_bClose = false;

        public FrmAlarm()
        {
            InitializeComponent();
            LangMsg Lang = new LangMsg();
            Lang.LangChange(this);
        }

        /// <summary>
        /// 発生時刻
        /// </summary>
        public string Time
        {
            get { return lblTime.Text; }
            set { lblTime.Text = value; }
        }

        /// <summary>
        /// 画面を隠す（動作タスクからも呼ばれるためUIスレッドへ渡す、待たない）
        /// </summary>
        public new void Close()
        {
            if (this.InvokeRequired)
            {
                // Without a window handle BeginInvoke cannot run, so nothing is done.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke((MethodInvoker)(() => this.Hide()));
                }
            }
            else
            {
                this.Hide();
            }
        }

        /// <summary>
        /// 画面を閉じる（終了時）
        /// </summary>
        public void CloseMethod()
        {
            // The flag is set before base.Close so that FrmAlarm_FormClosing lets this close go
            // through.
            m_bClose = true;
            base.Close();
        }

        // ユーザーが閉じた時は隠すだけ
        private void FrmAlarm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any other close, even Form.Close called through a base-class reference, is cancelled
            // and becomes a Hide.
            if (!m_bClose)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
