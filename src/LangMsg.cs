/*
 * Recursively walks a control and all of its descendants and sets the Text of each control whose
 * Tag is a string holding an integer to the current language's text for that number; Tags that are
 * not strings are skipped.
 */
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// 画面の文字を現在の言語に切り替える（Tagに言語番号を持つコントロールが対象）
    /// </summary>
    public class LangMsg
    {
        public void LangChange(Control ctrl)
        {
            int nNo;
            if (int.TryParse(ctrl.Tag as string, out nNo))
            {
                ctrl.Text = Common.Now_Language.GetText(nNo);
            }

            foreach (Control child in ctrl.Controls)
            {
                LangChange(child);
            }
        }
    }
}
