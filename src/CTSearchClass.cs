/*
 * Finds controllers by scanning whole IPv4 /24 ranges and identifying each one that answers by its
 * MAC address. Search_ip wraps plain addresses with one port and calls Search. Search expands
 * every seed address through AroundIp into its 254 hosts and pairs each host with its ports,
 * without duplicates. It then runs Probe with SEARCH_TIMEOUT and passes the result through
 * MacFilter. Probe starts all TCP connects at once, waits on them with Socket.Select, then reads
 * MAC, version and name in parallel over the connected sockets. Every exchange goes through
 * SendData, which sends one ASCII command and collects the reply up to LF while holding a lock on
 * the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;
using System.Threading.Tasks;

namespace AlreNix
{
    /// <summary>
    /// コントローラの検索と通信の共通処理
    /// </summary>
    public class CTSearchClass
    {
        /// <summary>
        /// 検索するアドレスと、そのアドレスで試すポート
        /// </summary>
        public class ArpClampSearch
        {
            public string nIpAdress = "";
            /// <summary>
            /// Ports are kept as text, and Probe converts each one with int.Parse when it connects.
            /// </summary>
            public List<string> nPort = new List<string>();
        }

        // 検索時の接続・受信待ち時間(ms)
        private const int SEARCH_TIMEOUT = 500;

        private string m_strSelfIP = "127.0.0.1";

        /// <summary>
        /// 自PCのIPv4アドレス(ループバック以外の最初のもの、無ければ127.0.0.1)を取得して保持する
        /// </summary>
        public string SetSelfLocalIP()
        {
            // The field is reset first, so when no suitable interface is found the result is the
            // loopback address rather than an address left from an earlier call.
            m_strSelfIP = "127.0.0.1";
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation ua in nic.GetIPProperties().UnicastAddresses)
                {
                    // Only IPv4 addresses count, and the first one found in enumeration order is
                    // stored and returned at once.
                    if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        m_strSelfIP = ua.Address.ToString();
                        return m_strSelfIP;
                    }
                }
            }
            return m_strSelfIP;
        }

        /// <summary>
        /// @R16でMACアドレスを読み、ハイフン区切り("02-00-00-01-00-02")で返す。読めなければ""
        /// </summary>
        public static string MacGet(TcpClient tcp, int nTimeout)
        {
            try
            {
                NetworkStream ns = tcp.GetStream();
                // Both timeouts come from the caller; Probe passes SEARCH_TIMEOUT (500 ms), so a
                // silent device fails quickly.
                ns.ReadTimeout = nTimeout;
                ns.WriteTimeout = nTimeout;

                string strRes = SendData(ns, "@R16\r\n", true);
                // The reply must echo "@R16" and carry at least 12 characters after it. For
                // example, "@R16020000010002" yields "020000010002", which is split two characters
                // at a time into "02-00-00-01-00-02". Anything after those 12 characters is
                // ignored.
                if (!strRes.StartsWith("@R16") || strRes.Length < 16)
                {
                    return "";
                }
                string strMac = strRes.Substring(4, 12);
                return string.Join("-", Enumerable.Range(0, 6).Select(i => strMac.Substring(i * 2, 2)));
            }
            catch (Exception ex)
            {
                // Any failure, including a read timeout, is only logged and reported as "".
                Console.WriteLine("MacGet " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// コマンドを1つ送信し、応答を末尾のLF・CRを除いて返す。失敗時は""
        /// </summary>
        public static string SendData(NetworkStream p_ns, string p_strSendTxt, bool _Connect)
        {
            string rtnValue = "";

            // With _Connect false or no stream, nothing is sent and "" is returned.
            if (!_Connect || p_ns == null)
            {
                return rtnValue;
            }

            // Locking on the stream makes one command and its reply a single unit, so threads
            // sharing this stream cannot interleave their bytes.
            lock (p_ns)
            {
                try
                {
                    byte[] sendBytes = Encoding.ASCII.GetBytes(p_strSendTxt);
                    p_ns.Write(sendBytes, 0, sendBytes.Length);

                    // LFで終わるまで受信する
                    MemoryStream ms = new MemoryStream();
                    byte[] dataBuffer = new byte[1536];
                    int nBufSize;
                    // Reading stops when a read returns 0 bytes, or when a chunk ends in LF and
                    // nothing more is waiting. A reply split over several packets keeps the loop
                    // going. A read timeout throws and ends in the catch.
                    do
                    {
                        nBufSize = p_ns.Read(dataBuffer, 0, dataBuffer.Length);
                        ms.Write(dataBuffer, 0, nBufSize);
                    } while (nBufSize > 0 && (p_ns.DataAvailable || dataBuffer[nBufSize - 1] != '\n'));

                    // LFs are trimmed first and CRs second, so "@R19ABCD1.00\r\n" becomes
                    // "@R19ABCD1.00".
                    rtnValue = Encoding.ASCII.GetString(ms.ToArray()).TrimEnd('\n').TrimEnd('\r');
                }
                catch (Exception ex)
                {
                    Console.WriteLine("SendData " + ex.Message);
                    rtnValue = "";
                }
            }
            return rtnValue;
        }

        /// <summary>
        /// 指定アドレスの前後(同じ/24の1～254)で、MacListにあるMACアドレスのコントローラを探す
        /// </summary>
        public List<FrmSearch.ArpClamp> Search(List<ArpClampSearch> lstIpPort, string[] MacList)
        {
            List<FrmSearch.ArpClamp> targets = new List<FrmSearch.ArpClamp>();
            foreach (ArpClampSearch ipPort in lstIpPort)
            {
                foreach (string ip in AroundIp(ipPort.nIpAdress))
                {
                    foreach (string port in ipPort.nPort)
                    {
                        // A target with the same address and port is queued only once, so two
                        // seeds in the same /24 do not cause a second connection.
                        if (!targets.Any(t => t.nIpAdress == ip && t.nPort == port))
                        {
                            targets.Add(new FrmSearch.ArpClamp() { nIpAdress = ip, nPort = port });
                        }
                    }
                }
            }
            // Targets that failed stay in Probe's result with nStatus 1, and MacFilter drops them.
            return MacFilter(Probe(targets, SEARCH_TIMEOUT), MacList);
        }

        /// <summary>
        /// 指定アドレスの前後(同じ/24の1～254)で、ポートnPortにMacListのMACアドレスのコントローラを探す
        /// </summary>
        public List<FrmSearch.ArpClamp> Search_ip(List<string> lstIp, string[] MacList, int nPort)
        {
            List<ArpClampSearch> lstIpPort = new List<ArpClampSearch>();
            foreach (string ip in lstIp)
            {
                lstIpPort.Add(new ArpClampSearch() { nIpAdress = ip, nPort = new List<string>() { nPort.ToString() } });
            }
            return Search(lstIpPort, MacList);
        }

        /// <summary>
        /// 見つかったもののうちMacListにあるMACアドレスのものを、MACごとに1つだけ返す
        /// </summary>
        private static List<FrmSearch.ArpClamp> MacFilter(List<FrmSearch.ArpClamp> lstFound, string[] MacList)
        {
            // Null entries are dropped and the rest upper-cased, so MacList may use lower-case
            // hex; they are compared with the text FrmMain.MACMake builds from each byte MAC.
            List<string> macs = MacList.Where(m => m != null).Select(m => m.ToUpper()).ToList();
            List<FrmSearch.ArpClamp> lstRet = new List<FrmSearch.ArpClamp>();
            foreach (FrmSearch.ArpClamp arp in lstFound)
            {
                // Only targets Probe read fully (nStatus 0) qualify, and a MAC already taken is
                // skipped. A controller reached on several ports is therefore reported once,
                // through its first target in probe order.
                if (arp.nStatus == 0 && macs.Contains(FrmMain.MACMake(arp.nMacAdress))
                    && !lstRet.Any(r => r.nMacAdress.SequenceEqual(arp.nMacAdress)))
                {
                    lstRet.Add(arp);
                }
            }
            return lstRet;
        }

        /// <summary>
        /// アドレスと同じ/24の1～254のアドレス(例: 127.0.0.2 → 127.0.0.1～127.0.0.254)
        /// </summary>
        private static IEnumerable<string> AroundIp(string strIp)
        {
            string[] parts = FrmSearch.IpNormalize(strIp).Split('.');
            // An address that does not split into four parts yields an empty sequence, so that
            // seed adds no targets.
            if (parts.Length != 4)
            {
                return new string[0];
            }
            // The seed address itself is included, and the sequence is rebuilt each time it is
            // enumerated.
            return Enumerable.Range(1, 254).Select(n => parts[0] + "." + parts[1] + "." + parts[2] + "." + n);
        }

        /// <summary>
        /// 全ての対象へ同時に接続し、接続できたものからMAC(@R16)、バージョン(@R19)、名称(@R17)を読む。
        /// 読めたものはnStatus=0、接続できない・MACを返さないものはnStatus=1。
        /// 接続はノンブロッキングで始めてSelectで待つ(スレッドプールの空きを待たない)
        /// </summary>
        public static List<FrmSearch.ArpClamp> Probe(List<FrmSearch.ArpClamp> targets, int nTimeout)
        {
            List<Socket> pending = new List<Socket>();
            Dictionary<Socket, FrmSearch.ArpClamp> dicTarget = new Dictionary<Socket, FrmSearch.ArpClamp>();
            foreach (FrmSearch.ArpClamp arp in targets)
            {
                // Every target starts as not found, and only a complete read in the parallel step
                // sets it to 0.
                arp.nStatus = 1;
                Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // The socket is non-blocking so Connect returns at once and all targets connect
                // together instead of one after another.
                sock.Blocking = false;
                dicTarget.Add(sock, arp);
                try
                {
                    // On a non-blocking socket, a connect in progress is reported as WouldBlock or
                    // InProgress, and those sockets are kept for Select. Any other socket error
                    // leaves the target unanswered, but its socket stays in dicTarget and is still
                    // closed at the end.
                    sock.Connect(IPAddress.Parse(arp.nIpAdress), int.Parse(arp.nPort));
                    pending.Add(sock);
                }
                catch (SocketException ex)
                {
                    // 接続中(WouldBlock/InProgress)以外は応答なし
                    if (ex.SocketErrorCode == SocketError.WouldBlock || ex.SocketErrorCode == SocketError.InProgress)
                    {
                        pending.Add(sock);
                    }
                }
            }

            List<Socket> connected = new List<Socket>();
            Stopwatch sw = Stopwatch.StartNew();
            while (pending.Count > 0 && sw.ElapsedMilliseconds < nTimeout)
            {
                // Select keeps in each list only the sockets that are ready, so it is given copies
                // and pending stays intact.
                List<Socket> write = new List<Socket>(pending);
                List<Socket> error = new List<Socket>(pending);
                // Select takes microseconds: with 500 ms allowed and 120 ms gone, it waits up to
                // 380000 µs.
                Socket.Select(null, write, error, (int)(nTimeout - sw.ElapsedMilliseconds) * 1000);
                foreach (Socket sock in write.Union(error))
                {
                    // Each socket Select reports leaves pending whether it succeeded or failed.
                    // Sockets still pending at the deadline stay unconnected.
                    pending.Remove(sock);
                    // A connect counts only when the socket is writable, is absent from the error
                    // set and its SO_ERROR reads 0.
                    if (!error.Contains(sock) && sock.Poll(0, SelectMode.SelectWrite)
                        && (int)sock.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error) == 0)
                    {
                        connected.Add(sock);
                    }
                }
            }

            // Each connected socket maps to its own ArpClamp, so the parallel bodies write to
            // separate objects.
            Parallel.ForEach(connected, sock =>
            {
                FrmSearch.ArpClamp arp = dicTarget[sock];
                try
                {
                    // The socket is made blocking again so stream reads wait up to the timeouts
                    // MacGet sets.
                    sock.Blocking = true;
                    TcpClient tcp = new TcpClient();
                    // The TcpClient's own new socket is closed and replaced with the connected
                    // one, so MacGet and SendData can use it through GetStream.
                    tcp.Client.Close();
                    tcp.Client = sock;
                    string strMac = MacGet(tcp, nTimeout);
                    if (strMac != "")
                    {
                        NetworkStream ns = tcp.GetStream();
                        arp.nMacAdress = FrmMain.MACMake_byte(strMac);
                        // A reply such as "@R19ABCD1.00  " gives "1.00" once the 8-character
                        // prefix and trailing spaces are dropped; a short reply or one without the
                        // echo gives "".
                        string strVer = SendData(ns, "@R19\r\n", true);
                        // "@R19" + 機種4文字 + バージョン
                        arp.VerName = strVer.StartsWith("@R19") && strVer.Length > 8 ? strVer.Substring(8).TrimEnd(' ') : "";
                        // The nNG result is not used, and NUL characters are removed from the
                        // name.
                        arp.ContrllerName = FrmMain.RecieveData_MashineName(ns, "@R17\r\n", out int nNG).Replace("\0", "");
                        // The status is set last, so a failure while reading the version or name
                        // leaves nStatus 1 even though nMacAdress may already be filled.
                        arp.nStatus = 0;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Probe " + arp.nIpAdress + " " + ex.Message);
                }
            });

            // Every socket created is closed here, including those that never connected.
            foreach (Socket sock in dicTarget.Keys)
            {
                sock.Close();
            }
            // The list passed in is returned, with its objects updated in place.
            return targets;
        }
    }
}
