/*
 * A dialog that probes an IPv4 address range, plus extra addresses, for controllers and lets the
 * user pick among them. ShowMiniForm seeds the range from the local address, runs the dialog and
 * returns m_lstResult only on OK. Each search builds up to 256 addresses, probes them, records the
 * ones that did not answer, and shows one entry per newly found known MAC, kept in m_dicFound. OK
 * then collects the checked controllers, the non-responders and the answering port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// ネットワーク検索画面：アドレス範囲のコントローラを探して選ぶ
    /// </summary>
    public partial class FrmSearch : Form
    {
        /// <summary>
        /// 検索結果1件
        /// </summary>
        public class ArpClamp
        {
            public string nIpAdress = "";
            public string nPort = "";
            /// <summary>
            /// Left null in the status 1 and 2 rows built by btnOK_Click.
            /// </summary>
            public byte[] nMacAdress;
            /// <summary>0:見つかって選ばれた 1:応答なし 2:応答のあったポート</summary>
            public int nStatus = 0;
            public string VerName = "";
            public string ContrllerName = "";
        }

        // MACアドレスの先頭 → 機種名 (機種はこの表だけで決める)
        private static readonly string[,] m_ControllerTable =
        {
            { "02-00-00-01", "SiOt" },
            { "02-00-00-02", "SiOt1" },
            { "02-00-00-03", "SiOt3" },
            { "02-00-00-04", "SiOt3 PNP" },
            { "02-00-00-05", "MiO" },
            { "02-00-00-06", "SiO-X3" },
        };

        // 見つかったコントローラ(MACアドレスで1つずつ)
        private ContDictionary m_dicFound = new ContDictionary();
        // 前回応答の無かったアドレス等、範囲外でも検索するアドレス
        private List<string> m_lstExtra = new List<string>();
        // 最後の検索で応答の無かったアドレス
        private List<string> m_lstNoAnswer = new List<string>();
        /// <summary>
        /// Port of the last known controller added by any search; while it stays empty, no status 2
        /// row is returned.
        /// </summary>
        private string m_strAnswerPort = "";
        private int m_nTimeout;
        private List<ArpClamp> m_lstResult = new List<ArpClamp>();

        public FrmSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 検索画面を表示し、OKなら選ばれたコントローラ(nStatus=0)と、応答の無かったアドレス(1)、
        /// 応答のあったポート(2)を返す。キャンセル時は空
        /// </summary>
        public static List<ArpClamp> ShowMiniForm(List<string> lstIp, List<string> lstSearch, string strPort, int nTimeout)
        {
            using (FrmSearch frm = new FrmSearch())
            {
                // Normalising both lists lets the later Contains check in btnSearch_Click match
                // variants such as "010" against generated range addresses.
                frm.m_lstExtra = lstIp.Concat(lstSearch).Select(IpNormalize).Distinct().ToList();
                frm.m_nTimeout = nTimeout;
                frm.txtPort.Text = string.IsNullOrEmpty(strPort) ? "40001" : strPort;

                // 既定の範囲は自PCのアドレスの/24
                string[] self = new CTSearchClass().SetSelfLocalIP().Split('.');
                frm.txtStart.Text = self[0] + "." + self[1] + "." + self[2] + ".1";
                frm.txtEnd.Text = self[0] + "." + self[1] + "." + self[2] + ".254";

                // On Cancel the form is disposed by the using block and an empty list is returned.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    return frm.m_lstResult;
                }
            }
            return new List<ArpClamp>();
        }

        /// <summary>
        /// "127.000.000.002" や " 127.  0.  0.  2" を "127.0.0.2" にする
        /// </summary>
        public static string IpNormalize(string strIp)
        {
            string[] parts = strIp.Split('.');
            try
            {
                // Each part is trimmed and parsed, so " 010" becomes "10"; if any part fails to
                // parse, including an empty one, the input is returned only trimmed.
                return string.Join(".", parts.Select(p => int.Parse(p.Trim()).ToString()));
            }
            catch (Exception)
            {
                return strIp.Trim();
            }
        }

        /// <summary>
        /// MACアドレスから機種名を返す。表に無ければ""、bKnown=false
        /// </summary>
        public static string ControllerSet(byte[] byMac, out bool bKnown)
        {
            string strMac = FrmMain.MACMake(byMac);
            // The first row whose prefix begins the MACMake text wins, so the table entries must
            // use the same dash-separated form.
            for (int i = 0; i < m_ControllerTable.GetLength(0); i++)
            {
                if (strMac.StartsWith(m_ControllerTable[i, 0]))
                {
                    bKnown = true;
                    return m_ControllerTable[i, 1];
                }
            }
            bKnown = false;
            return "";
        }

        private void FrmSearch_Load(object sender, EventArgs e)
        {
            LangMsg Lang = new LangMsg();
            Lang.LangChange(this);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            IPAddress ipStart, ipEnd;
            int nPort;
            if (!IPAddress.TryParse(IpNormalize(txtStart.Text), out ipStart)) { txtStart.Focus(); return; }
            if (!IPAddress.TryParse(IpNormalize(txtEnd.Text), out ipEnd)) { txtEnd.Focus(); return; }
            if (!int.TryParse(txtPort.Text, out nPort)) { txtPort.Focus(); return; }

            uint nStart = IpToUInt(ipStart);
            uint nEnd = IpToUInt(ipEnd);
            if (nEnd < nStart)
            {
                uint t = nStart; nStart = nEnd; nEnd = t;
            }
            // 1回の検索は最大256アドレス
            nEnd = Math.Min(nEnd, nStart + 255);

            List<string> lstIp = new List<string>();
            for (uint n = nStart; n <= nEnd; n++)
            {
                lstIp.Add(new IPAddress(new byte[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }).ToString());
            }
            // Extras go after the range and only when their text differs from every generated
            // address.
            lstIp.AddRange(m_lstExtra.Where(ip => !lstIp.Contains(ip)));

            Cursor = Cursors.WaitCursor;
            List<ArpClamp> lstProbe = CTSearchClass.Probe(lstIp.Select(ip => new ArpClamp() { nIpAdress = ip, nPort = nPort.ToString() }).ToList(), m_nTimeout);
            Cursor = Cursors.Default;

            // Non-responders are replaced on each search, while found controllers accumulate
            // across searches.
            m_lstNoAnswer = lstProbe.Where(a => a.nStatus == 1).Select(a => a.nIpAdress).ToList();
            flpController.SuspendLayout();
            foreach (ArpClamp arp in lstProbe.Where(a => a.nStatus == 0))
            {
                bool bKnown;
                string strModel = ControllerSet(arp.nMacAdress, out bKnown);
                string strMac = FrmMain.MACMake(arp.nMacAdress);
                // A MAC already found, in this search or an earlier one, is skipped, so repeating
                // a search adds no duplicate entries.
                if (!bKnown || m_dicFound.ContainsKey(strMac))
                {
                    continue;
                }
                m_dicFound.ListIn(strMac, arp);
                m_strAnswerPort = arp.nPort;

                CtrlController ctrl = new CtrlController();
                ctrl.LabelControll = strModel;
                ctrl.LabelIP = arp.nIpAdress;
                ctrl.LabelMac = "【" + strMac + "】";
                ctrl.LabelName = arp.ContrllerName;
                ctrl.VerName = arp.VerName;
                // Tag holds the MAC so that btnOK_Click can look the probe result back up in
                // m_dicFound.
                ctrl.Tag = strMac;
                flpController.Controls.Add(ctrl);
            }
            flpController.ResumeLayout();
        }

        private static uint IpToUInt(IPAddress ip)
        {
            byte[] b = ip.GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_lstResult.Clear();
            // The cast expects every control in the panel to be a CtrlController, as
            // btnSearch_Click adds.
            foreach (CtrlController ctrl in flpController.Controls)
            {
                if (ctrl.CheckSelect)
                {
                    m_lstResult.Add(m_dicFound[(string)ctrl.Tag]);
                }
            }
            foreach (string ip in m_lstNoAnswer)
            {
                m_lstResult.Add(new ArpClamp() { nIpAdress = ip, nStatus = 1 });
            }
            // Added only when some known controller answered in a search made in this dialog.
            if (m_strAnswerPort != "")
            {
                m_lstResult.Add(new ArpClamp() { nPort = m_strAnswerPort, nStatus = 2 });
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
