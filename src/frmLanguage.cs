/*
 * Dialog that lists each language's title. The constructor translates its own controls through
 * LangMsg, fills the list and preselects the current language. ShowMiniForm shows it modally and
 * returns the chosen title, and a double-click on an item ends it with OK just as the OK button
 * does.
 */
using System;
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// 言語選択画面
    /// </summary>
    public partial class frmLanguage : Form
    {
        public frmLanguage()
        {
            InitializeComponent();

            LangMsg lang = new LangMsg();
            lang.LangChange(this);

            foreach (Common.LanguageClass item in Common.LangageList)
            {
                lstLanguage.Items.Add(item.GetTitle);
            }
            // If the current title is not in the list, nothing is selected.
            lstLanguage.SelectedItem = Common.Now_Language.GetTitle;
        }

        /// <summary>
        /// 画面を表示して選んだ言語のTitleを返す（キャンセル時は""）
        /// </summary>
        public static string ShowMiniForm()
        {
            using (frmLanguage frm = new frmLanguage())
            {
                // OK with no selection also gives "".
                if (frm.ShowDialog() == DialogResult.OK && frm.lstLanguage.SelectedItem != null)
                {
                    return frm.lstLanguage.SelectedItem.ToString();
                }
            }
            return "";
        }

        private void lstLanguage_DoubleClick(object sender, EventArgs e)
        {
            if (lstLanguage.SelectedItem != null)
            {
                // Setting DialogResult closes the modal dialog; a double-click on empty space does
                // nothing.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
