using System;
using System.Windows.Forms;

namespace AlreNix
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// A file named on the command line (a .iots project) is opened when the main window shows.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain(args.Length > 0 ? args[0] : ""));
        }
    }
}
