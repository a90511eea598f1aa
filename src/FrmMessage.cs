/*
 * A wait screen whose message is the label's text; Refresh also pumps queued window messages so
 * the screen is painted before the caller blocks.
 */
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// 処理中に表示する「お待ちください」画面
    /// </summary>
    public partial class FrmMessage : Form
    {
        public FrmMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示するメッセージ
        /// </summary>
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        /// <summary>
        /// 呼び出し側はShow()とRefresh()の直後に画面を止めて処理するため、ここで表示と描画を済ませる
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // DoEvents handles every message already queued, not only painting, so clicks or other
            // input can also run here.
            Application.DoEvents();
        }
    }
}
