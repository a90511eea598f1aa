/*
 * Checks controllers on the network and fills the main form's controller grid with what they
 * report. The search button merges found controllers into empty or trailing grid rows. The check
 * button probes one selected row or a selected range. For each probed row the address is pinged, a
 * TCP connection is opened to the port in the next column, and ConnectCheck reads the MAC address,
 * a version reply to "@R19" and a name reply to "@R17" through RecieveData_MashineName; a MAC of
 * "-" in its ControllerClass marks failure. Results go into the three columns after the port, and
 * ConnectIcon marks the row as connected or not. Range checks run one task per row; each task
 * posts its grid writes back with BeginInvoke and raises the shared nCheck field, while the UI
 * thread waits for that count or a time limit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Net.Sockets;

using System.Text;
using System.Net.NetworkInformation;

using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Linq;

namespace AlreNix
{
    public partial class FrmMain : Form
    {
        #region "共通処理"
        /// <summary>
        /// NetWork生存確認
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="nWaitTime"></param>
        /// <returns></returns>
        public static bool PingSimple(string ip, int nWaitTime) 
        {
            // bFlag stays false unless a reply with Success arrives, so a timeout, an unreachable
            // host or any exception from Send (for example a malformed address) all give false.
            bool bFlag = false;
            try
            {
                using (Ping ping = new Ping())
                {
                    // nWaitTime is the ping timeout in milliseconds; Send blocks the calling
                    // thread up to that long, which for the single-row check is the UI thread.
                    PingReply reply = ping.Send(ip,nWaitTime);
                    if (reply.Status != IPStatus.Success)
                    {
                        bFlag = false;
                    }
                    else
                    {
                        bFlag = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures are only written to the console; the caller sees them as an unreachable
                // host.
                System.Console.WriteLine(ex.Message);
            }
            return bFlag;
        }


        /// <summary>
        /// MACアドレス文字列をByte配列に変換
        /// </summary>
        /// <param name="_strAdress"></param>
        /// <returns></returns>
        public static byte[] MACMake_byte(string _strAdress)
        {
            // Each dash-separated part is read as a hexadecimal number, so "00-1A-FF" gives the
            // bytes 0x00, 0x1A, 0xFF; the array length follows the part count, not a fixed six.
            string[] straddress = _strAdress.Split('-');
            byte[] byaddress = new byte[straddress.Count()];
            for (int i = 0; i < straddress.Count(); i++)
            {
                // The hex value goes through Int32 and its decimal text before byte.Parse, so a
                // part above FF (for example "100", 256) throws OverflowException and a non-hex
                // part throws FormatException; neither is caught here, so ConnectCheck's catch
                // receives them and reports the MAC as "-".
                byaddress[i] = byte.Parse((System.Convert.ToInt32(straddress[i], 16)).ToString());
            }
            return byaddress;
        }

        /// <summary>
        /// コマンドを送信してコントローラ名称を受信します。
        /// </summary>
        /// <param name="p_ns">NetworkStream</param>
        /// <param name="p_strSendTxt">送信コマンド</param>
        /// <param name="nNG">受信結果</param>
        /// <returns>受信データ(該当なし:空白)</returns>
        public static String RecieveData_MashineName(NetworkStream p_ns, String p_strSendTxt, out int nNG)
        {
            String p_strRtn = "";

            // nNG is a result code: 1 at start, -1 for a decoded name, 2 when the decoded name was
            // empty, 3 when the reply did not have the name layout; only -1 lets a value leave the
            // method.
            nNG = 1;

            //どこかのタイミングで(高速synで、受信データが取れない)
            //main、スレーブ、タイマー等でつながっていると呼ぶたびにコネクションが増える瞬間がある。対策
            lock (p_ns)
            {

                //受信データ取得が完了するまで繰り返す
                do
                {
                    // The outer loop resends the command each time a full round of receive retries
                    // ends with no result; it stops once p_strRtn is non-empty, on the null-stream
                    // break, or through a return in a catch block.
                    try
                    {
                        //送信データをバイト単位へ変換
                        Byte[] s_binary_data;
                        int s_binary_length;
                        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();        // 送信時はASCIIコード
                        // The command goes out as ASCII, but the name field is decoded as UTF-16
                        // little-endian without BOM, and this decoder throws on invalid bytes, so
                        // a malformed name ends the call with "" through the catch blocks.
                        System.Text.UnicodeEncoding enc_String = new System.Text.UnicodeEncoding(false, false, true);  // 名称部分はUTF-16LEでデコードする

                        s_binary_data = enc.GetBytes(p_strSendTxt);
                        s_binary_length = s_binary_data.Length;

                        // A null stream ends the outer loop at once with nNG still 1, so "" is
                        // returned.
                        if(p_ns == null)
                        {
                            break;
                        }
                        //送信データをParralel.stepコントローラへ送信
                        p_ns.Write(s_binary_data, 0, s_binary_length);
                        // nRetry counts receive attempts after a single send; the inner loop ends
                        // once a name is decoded, a non-name reply is seen, or
                        // Common.ETHRER_RETRY_RECV_COUNT attempts pass.
                        int nRetry = 0;
                        do
                        {
                            try
                            {
                                // A fresh MemoryStream per attempt collects one reply; the
                                // 1536-byte array is only a chunk size, and longer replies are
                                // assembled across several reads.
                                MemoryStream ms = new MemoryStream();
                                byte[] resBytes = new byte[1024 + 512];
                                int resSize = 0;
                                // Reading goes on while more bytes are already waiting or the last
                                // chunk did not end in '\n', so a reply split across packets is
                                // joined up to its line end.
                                do
                                {
                                    //受信バイト数が0なら受信終了
                                    if (p_ns == null)
                                    {
                                        break;
                                    }
                                    // Read blocks until data arrives or the peer closes; a return
                                    // of 0 means the connection was closed and ends the attempt
                                    // with nothing decoded.
                                    resSize = p_ns.Read(resBytes, 0, resBytes.Length);
                                    if (resSize == 0)
                                    {
                                        break;
                                    }
                                    //受信した内容をメモリに格納
                                    ms.Write(resBytes, 0, resSize);
                                } while (p_ns != null && (p_ns.DataAvailable || resBytes[resSize - 1] != '\n'));

                                // resSize holds the size of the last read only; it is 0 when the
                                // peer closed or the stream was null, and then this attempt yields
                                // nothing and the retry loop goes on.
                                if (resSize > 0)
                                {
                                    //先頭と末尾の名称文字数の取得
                                    string sAllName_ST = Common.sNameCommand.Substring(0, Common.sNameCommand.IndexOf("*"));
                                    // Common.sNameCommand is split at its first '*': the part
                                    // before it counts as ASCII bytes, and the span from the first
                                    // to the last '*' inclusive counts as UTF-16 bytes, two per
                                    // character. A template with a 4-character prefix and 8 star
                                    // characters gives _nAllName = 4 + 16 = 20. The reply is taken
                                    // as a name reply only when its first '\r' sits exactly at
                                    // byte 20; a name byte equal to 0x0D moves that position
                                    // earlier and sends the reply down the non-name branch.
                                    string sAllName_FN = Common.sNameCommand.Substring(Common.sNameCommand.IndexOf("*"), Common.sNameCommand.LastIndexOf("*") + 1 - Common.sNameCommand.IndexOf("*"));
                                
                                    //名称部分の受信文字数取得
                                    int _nAllName = enc.GetBytes(sAllName_ST).Count() + enc_String.GetBytes(sAllName_FN).Count();
                                
                                    //受信データ全体をASCIIコードに変換。改行コード(0x0D)の位置が予定数と一致すれば予定数分受信している
                                    if (enc.GetString(ms.GetBuffer(), 0, (int)ms.Length).IndexOf("\r") == _nAllName)
                                    {
                                        //受信データから名称部分のバイトデータを持ってきてstrReciveDataにstring型にして格納
                                        byte[] bResBuffer = ms.GetBuffer();
                                        List<byte> lstName = new List<byte>();

                                        // Copies the bytes from the prefix length up to _nAllName,
                                        // which is just the UTF-16 name field; in the example
                                        // above, bytes 4 to 19.
                                        for (int i = Common.sNameCommand.IndexOf("*"); i < _nAllName; i++)
                                        {
                                            lstName.Add(bResBuffer[i]);
                                        }
                                        byte[] name = lstName.ToArray();
                                        // Decodes exactly the name field's byte count. Padding NUL
                                        // characters survive as "\0" and make the string
                                        // non-empty, so they also give nNG -1, and ConnectCheck
                                        // strips them afterwards.
                                        p_strRtn = enc_String.GetString(name, 0, enc_String.GetBytes(sAllName_FN).Count());

                                        if (p_strRtn == "")
                                        {
                                            // An empty name keeps p_strRtn "", so the retry loop
                                            // reads again, and once retries run out the command is
                                            // sent again.
                                            nNG = 2;
                                        }
                                        else
                                        {
                                            nNG = -1;
                                        }
                                    }
                                    else //名称以外の応答は受信データをそのまま返す
                                    {
                                        // Any other reply is kept as ASCII text with nNG 3. At
                                        // least one byte was read, so the text is non-empty; the
                                        // break leaves the retry loop, the outer loop ends too,
                                        // and the nNG check below clears the text.
                                        p_strRtn = enc.GetString(ms.GetBuffer(), 0, (int)ms.Length);
                                        nNG = 3;
                                        break;
                                    }
                                    //受信データ開放
                                    ms.Close();
                                }
                            }
                            catch (IOException Re)
                            {
                                System.Console.WriteLine(Re.Message);
                                // Any read or decode failure returns "" straight away without
                                // resending; nNG keeps its last value, which ConnectCheck does not
                                // use.
                                return "";
                            }
                            catch (ObjectDisposedException Re)
                            {
                                System.Console.WriteLine("SendData " + Re.Message);
                                return "";
                            }
                            catch (Exception Re)
                            {
                                System.Console.WriteLine(Re.Message);
                                return "";
                            }

                            // Only attempts that ended with nothing (a closed connection or an
                            // empty name) reach another pass; a decoded name makes p_strRtn
                            // non-empty and ends the loop.
                            nRetry++;
                        } while (p_strRtn == "" && nRetry < Common.ETHRER_RETRY_RECV_COUNT);
                    }
                    catch (IOException Re)
                    {
                        System.Console.WriteLine(Re.Message);
                        // Failures of the send itself, such as Write on a closed socket, also
                        // return "" at once.
                        return "";
                    }
                    catch (ObjectDisposedException Re)
                    {
                        System.Console.WriteLine("SendData " + Re.Message);
                        return "";
                    }
                    catch (Exception Re)
                    {
                        System.Console.WriteLine(Re.Message);
                        return "";
                    }
                } while (p_strRtn == "");
            }

            // Only nNG -1 keeps its text; codes 1, 2 and 3 turn the result into "", so the return
            // value alone cannot tell a foreign reply from no reply.
            if (nNG > 0)
            {
            
                p_strRtn = "";
            }

            return p_strRtn;
        }
        #endregion
        
        #region "接続確認"
        private Common.ControllerClass ConnectCheck(TcpClient tcp, NetworkStream ns, bool bNameWriteFlg)
        {
            // ControllerName keeps the ControllerClass default unless the name request is reached.
            Common.ControllerClass MacClass = new Common.ControllerClass();

            CTSearchClass cCommon = new CTSearchClass();
            cCommon.SetSelfLocalIP();

            try
            {
                //MACアドレス読み出し
                string strMac = CTSearchClass.MacGet(tcp, Common.DEFAULT_TIMEOUT);

                // An empty string from MacGet means no MAC was read; the version and name requests
                // are then skipped and the result is "-".
                if (strMac != "")
                {
                    bool bCheckCtrlVer = false;
                    // ControllerSet builds a version text from the MAC bytes. When bCheckCtrlVer
                    // comes back false, MAC and version become "-", but the "@R19" and "@R17"
                    // requests below still run.
                    MacClass.ControllerVer = FrmSearch.ControllerSet(MACMake_byte(strMac), out bCheckCtrlVer);
                    if (bCheckCtrlVer)
                    {
                        MacClass.MAC = strMac;
                    }
                    else
                    {
                        MacClass.MAC = "-";
                        MacClass.ControllerVer = "-";
                    }

                    //ParrallelStepバージョン読み出し
                    ns = tcp.GetStream();
                    // The same stream serves both requests; closing the TcpClient in the callers'
                    // finally blocks also closes it.
                    string strVer_Set_comment = CTSearchClass.SendData(ns, "@R19\r\n", true);
                    
                    // A reply that is just "@R19" or begins with "@R19\r\n" carries no version
                    // text and keeps the version from ControllerSet. Otherwise the first eight
                    // characters are cut off and trailing spaces trimmed, so "@R19ABCDV1.2  "
                    // becomes "V1.2". A reply of 5 to 7 characters makes Remove throw, and the
                    // outer catch turns the whole result into "-".
                    if (strVer_Set_comment.StartsWith("@R19"))
                    {
                        //VerR用にバージョンをコントローラかMacClassへ戻す
                        if ((strVer_Set_comment.StartsWith("@R19\r\n") == false) && (strVer_Set_comment != "@R19"))
                        {
                            MacClass.ControllerVer = strVer_Set_comment.Remove(0, "@R19MIOA".Length).TrimEnd(new char[] { ' ' });
                        }
                        if (bNameWriteFlg)
                        {
                            //バージョン番号を数値として確認
                            int nFind_V = strVer_Set_comment.IndexOf("V");
                            if (nFind_V >= 0)
                            {
                                try
                                {
                                    // The text after the first 'V', with dots removed, is parsed
                                    // only as a check ("V1.23" gives 123); the value is not
                                    // stored, and a failure is written to the console without
                                    // changing MacClass.
                                    int.Parse(strVer_Set_comment.Substring((nFind_V + 1), (strVer_Set_comment.Length - (nFind_V + 1))).Replace(".", ""));
                                }
                                catch (Exception err)
                                {
                                    System.Console.WriteLine(err.Message);
                                }
                            }
                        }
                    }

                    //Parallelstepコントローラ名取得
                    string strMashineName = RecieveData_MashineName(ns, "@R17\r\n", out int nGetName);
                    // NUL padding from the UTF-16 name field is removed here; if the name request
                    // gave up, this is "".
                    MacClass.ControllerName = strMashineName.Replace("\0", "");
                }
                else
                {
                    MacClass.MAC = "-";
                    MacClass.ControllerVer = "-";
                }

            }
            catch (System.Exception ex)
            {
                // Any exception from the steps above, including a MAC part too large for a byte in
                // MACMake_byte, ends here and reports the controller as "-", so callers treat it
                // as not connected.
                System.Console.WriteLine(ex.Message);
                MacClass.MAC = "-";
                MacClass.ControllerVer = "-";
                return MacClass;
            }
            return MacClass;
        }

        #endregion

        /// <summary>
        /// Opens the search dialog with the last unanswered addresses and port, then writes each
        /// found controller into the grid without touching rows that hold data. An empty result
        /// leaves both the grid and the shared search settings unchanged.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            List<FrmSearch.ArpClamp> ArpList = FrmSearch.ShowMiniForm(new List<string>(), Common.m_NetworkSearchList, Common.m_NetworkSearch_port, Common.DEFAULT_TIMEOUT);
            List<string> nRemoteAdress = new List<string>();
            if (ArpList.Count > 0)
            {
                int nAddType = 0;
                List<int> lstUsing = new List<int>();
                List<int> lstNoUse = new List<int>();
                // A row counts as used if any of its non-fixed cells holds a value; fixed rows and
                // columns are never examined.
                for (int i = CtGrid.Rows.Fixed; i < CtGrid.Rows.Count; i++)
                {
                    bool bUsing = false;
                    for (int j = CtGrid.Cols.Fixed; j < CtGrid.Cols.Count; j++)
                    {
                        // One non-empty cell is enough to count the row as in use.
                        if ((CtGrid[i, j] != null) && (CommonData.GridValueGet(CtGrid[i, j]) != ""))
                        {
                            bUsing = true;
                            break;
                        }
                    }
                    if (bUsing)
                    {
                        lstUsing.Add(i); //使用されている行（データが入力されている行）を保存
                    }
                    else
                    {
                        lstNoUse.Add(i); //使用されていない行(すべてのセルが空白である行)を保存
                    }
                }

                // Mode 1 is chosen only when no row holds data; writing then starts at the first
                // non-fixed row.
                if (lstUsing.Count == 0)
                {
                    //データがなにも入力されていない状態
                    nAddType = 1; //検索実行時に上書きを行う
                }
                else
                {
                    bool bAdd = true;
                    // The used rows are contiguous from the top when the i-th used row is row
                    // Fixed + i. With one fixed row, used rows {1, 2, 3} pass and give mode 3; {1,
                    // 3} fail at i = 1, and {2, 3} fail at i = 0, giving mode 2.
                    for (int i = 0; i < lstUsing.Count; i++)
                    {
                        if (lstUsing[i] != i + CtGrid.Rows.Fixed)
                        {
                            bAdd = false;
                            break;
                        }
                    }

                    if (!bAdd)
                    {
                        nAddType = 2; //すでに入力されているデータの間に挿入を行う。入力されていない行は空白行として前から順に挿入を行っていく
                    }
                    else
                    {
                        nAddType = 3; //既存データのグリッド上のデータ後ろに挿入を行う。
                    }
                }

                // nAddStart is a grid row index in modes 1 and 3, but in mode 2 it becomes a
                // position in lstNoUse.
                int nAddStart = CtGrid.Rows.Fixed;

                if (nAddType == 2)
                {
                    // No switches to appending, Yes keeps gap filling, Cancel leaves the grid as it was.
                    DialogResult res = MessageBox.Show(LanguageNo(1495), LanguageNo(1496), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (res == DialogResult.No)
                    {
                        nAddType = 3;
                    }
                    else
                    {
                        // Position 0 in lstNoUse is the first empty row. lstNoUse also holds the
                        // empty rows below the data, so gap filling carries on past the last used
                        // row once the gaps are full.
                        nAddStart = 0;
                    }
                }

                // Mode 3 always has at least one used row here, whether it came from the
                // contiguity test or from a No in mode 2, so the last used index is valid; writing
                // starts right after it, e.g. at row 4 after rows 1 to 3.
                if (nAddType == 3)
                {
                    //後ろから情報の挿入をするため、後ろに挿入するインデックスを取得している
                    nAddStart = lstUsing[lstUsing.Count - 1] + 1;
                }

                // Found controllers beyond the last grid row (modes 1 and 3) or beyond the last
                // empty row (mode 2) are skipped without notice; only status 0 entries use up a
                // row.
                for (int j = 0; j < ArpList.Count; j++)
                {
                    // Status 0 is a found controller written to the grid while a free row is
                    // left. Status 2 only records the port that last worked. Status 1 is an
                    // address that did not answer.
                    if (ArpList[j].nStatus == 0 && nAddStart < (nAddType != 2 ? CtGrid.Rows.Count : lstNoUse.Count))
                    {
                        int index = 0;

                        // In mode 2 the position is translated to a row, e.g. with empty rows {2,
                        // 5, 6} position 1 writes row 5.
                        if (nAddType != 2)
                        {
                            index = nAddStart;
                        }
                        else
                        {
                            index = lstNoUse[nAddStart];
                        }

                        if ((ArpList[j].nPort == "") || (ArpList[j].nPort == null))
                        {
                            // A found controller with no port gets 40001, the same value used as
                            // the fallback for the shared search port below.
                            ArpList[j].nPort = "40001";
                        }

                        CtGrid[index, CtGrid.Cols.Fixed] = ArpList[j].nIpAdress;
                        CtGrid[index, CtGrid.Cols.Fixed + 1] = ArpList[j].nPort;
                        // The MAC column always takes the first six bytes as two-digit uppercase
                        // hex joined by dashes, the form MACMake_byte reads back.
                        CtGrid[index, CtGrid.Cols.Fixed + 2] =
                            ArpList[j].nMacAdress[0].ToString("X2") + "-" +
                            ArpList[j].nMacAdress[1].ToString("X2") + "-" +
                            ArpList[j].nMacAdress[2].ToString("X2") + "-" +
                            ArpList[j].nMacAdress[3].ToString("X2") + "-" +
                            ArpList[j].nMacAdress[4].ToString("X2") + "-" +
                            ArpList[j].nMacAdress[5].ToString("X2");

                        CtGrid[index, CtGrid.Cols.Fixed + 3] = ArpList[j].VerName;
                        CtGrid[index, CtGrid.Cols.Fixed + 4] = ArpList[j].ContrllerName;
                        nAddStart++;
                    }
                    else if (ArpList[j].nStatus == 2)
                    {
                        //最後に使えたポートをコピーしておく
                        Common.m_NetworkSearch_port = ArpList[j].nPort;
                    }
                    else if (ArpList[j].nStatus == 1)
                    {
                        //存在しないIPアドレスを取得しておく
                        nRemoteAdress.Add(ArpList[j].nIpAdress);
                    }
                }

                //前回取得したIPアドレスを再取得するため削除しておく
                Common.m_NetworkSearchList.Clear();

                // The shared list has just been cleared in place; if any address went unanswered,
                // it is replaced by the new list, so the next search receives only the addresses
                // that did not answer this time.
                if (nRemoteAdress.Count > 0)
                {
                    //存在しないIPアドレスを保存しておく
                    Common.m_NetworkSearchList = nRemoteAdress;
                }

                // An empty port, left over or set by a status 2 entry, falls back to 40001; a null
                // port is not replaced.
                if (Common.m_NetworkSearch_port == "")
                {
                    Common.m_NetworkSearch_port = "40001";
                }
            }
        }

        /// <summary>
        /// A single selected row is probed on the UI thread and the outcome is shown in a message;
        /// a range is handed to MultiConnectCheck.
        /// </summary>
        private void btnCheckOne_Click(object sender, EventArgs e)
        {
            IconClear();

            //単一行選択の場合
            if (CtGrid.Row == CtGrid.RowSel)
            {
                // The message in the matching else is shown only when BeforeCtConnectCheck rejects
                // the row; a row that passes but has an empty address cell gets no message and no
                // change.
                if (BeforeCtConnectCheck(CtGrid.Row))
                {
                    if (CommonData.GridValueGet(CtGrid[CtGrid.Row, CtGrid.Cols.Fixed]) != "")
                    {
                        // The TCP connect is tried only after a successful ping; each step can
                        // block the form for up to Common.DEFAULT_TIMEOUT.
                        if (PingSimple(CtGrid[CtGrid.Row, CtGrid.Cols.Fixed].ToString(), Common.DEFAULT_TIMEOUT))
                        {
                            CTSearchClass cCommon = new CTSearchClass();
                            cCommon.SetSelfLocalIP();

                            TcpClient tcp = new TcpClient();
                            NetworkStream ns = null;

                            try
                            {
                                // Wait returns false when the connect did not finish in time; a
                                // refused connection or a port cell that is not a number throws
                                // instead and lands in the catch below.
                                if (tcp.ConnectAsync(CtGrid[CtGrid.Row, CtGrid.Cols.Fixed].ToString(), int.Parse(CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 1].ToString())).Wait(Common.DEFAULT_TIMEOUT))
                                {
                                    // ns is still null here; ConnectCheck opens its own stream
                                    // from tcp.
                                    Common.ControllerClass MacClass = ConnectCheck(tcp, ns, true);

                                    if (MacClass.MAC != "-")
                                    {
                                        // Connection icons are indexed one below the grid row.
                                        ConnectIcon(CtGrid.Row - 1, true);
                                        CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 2] = MacClass.MAC;
                                        CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 3] = MacClass.ControllerVer;
                                        CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 4] = MacClass.ControllerName;
                                        MessageBox.Show(LanguageNo(1497));//"接続と情報の取得が完了しました。");
                                    }
                                    else
                                    {
                                        // Every failure branch clears the MAC, version and name
                                        // columns but keeps the address and port.
                                        ConnectIcon((CtGrid.Row) - 1, false);
                                        CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 2] = "";
                                        CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 3] = "";
                                        CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 4] = "";
                                        MessageBox.Show(LanguageNo(1196));//"接続出来ませんでした");
                                    }
                                }
                                else
                                {
                                    ConnectIcon((CtGrid.Row) - 1, false);
                                    CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 2] = "";
                                    CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 3] = "";
                                    CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 4] = "";
                                    MessageBox.Show(LanguageNo(1196));//"接続出来ませんでした");
                                }
                            }

                            catch (Exception ex)
                            {
                                // A refused connection ends here: the row is marked as not connected and cleared.
                                System.Console.WriteLine(ex.Message);
                                ConnectIcon((CtGrid.Row) - 1, false);
                                CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 2] = "";
                                CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 3] = "";
                                CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 4] = "";
                                MessageBox.Show(LanguageNo(1196));//"接続出来ませんでした");
                            }
                            finally
                            {
                                // Closing tcp also closes the stream ConnectCheck took from it; ns
                                // in this method is never assigned, so its branch does not run.
                                if (tcp != null)
                                {
                                    tcp.Close();
                                    tcp = null;
                                }
                                if (ns != null)
                                {
                                    ns.Close();
                                    ns = null;
                                }
                            }
                        }
                        else
                        {
                            ConnectIcon((CtGrid.Row) - 1, false);
                            CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 2] = "";
                            CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 3] = "";
                            CtGrid[CtGrid.Row, CtGrid.Cols.Fixed + 4] = "";
                            MessageBox.Show(LanguageNo(1196));//"接続出来ませんでした");
                        }

                    }
                }
                else
                {
                    MessageBox.Show(LanguageNo(1498));//IPアドレスが空白です。
                }
            }
            else
            {
                // A range can be selected upwards; the bounds are swapped so MultiConnectCheck
                // always runs from the lower row to the higher.
                int nStart = CtGrid.Row;
                int nEnd = CtGrid.RowSel;
                if (CtGrid.Row > CtGrid.RowSel)
                {
                    nStart = CtGrid.RowSel;
                    nEnd = CtGrid.Row;
                }

                MultiConnectCheck(nStart, nEnd);

                // The completion message appears whatever the per-row results; the grid writes
                // posted by the tasks run once the UI thread pumps messages again, which the
                // message box already does.
                MessageBox.Show(LanguageNo(1497));//"接続と情報の取得が完了しました。");
            }
        }

        /// <summary>
        /// Probes rows nStart to nEnd inclusive in parallel. It blocks the calling thread until
        /// every accepted row has raised nCheck or 3000 ms per accepted row have passed.
        /// </summary>
        private void MultiConnectCheck(int nStart,int nEnd)
        {
            List<int> lstRow = new List<int>();

            // nCheck is the counter the tasks raise; it is reset here, so two overlapping calls
            // would count into the same field.
            nCheck = 0;

            // Only rows accepted by BeforeCtConnectCheck are checked or counted; rejected rows are
            // left as they are.
            for (int i = nStart; i <= nEnd; i++)
            {
                if (BeforeCtConnectCheck(i))
                {
                    lstRow.Add(i);
                }
            }

            for (int i = 0; i < lstRow.Count; i++)
            {
                //使う処理の中(task)で使われるとタイミングが合わないことがある
                int nnn = i;

                // The lambdas capture nnn, a copy made in each iteration. The loop variable i is a
                // single variable shared by all iterations, so a task reading it later could see a
                // later value or lstRow.Count.
                if (CommonData.GridValueGet(CtGrid[lstRow[nnn], CtGrid.Cols.Fixed]) != "")
                {
                    try {
                        // Each row is checked in its own task, which posts its result to the grid on
                        // the UI thread (shown once that thread stops waiting below). nCheck is
                        // raised once on every path, so the wait below can count finished rows.
                        Task checkTask = new Task(() =>
                        {
                            // The task reads the address and port cells from its worker thread;
                            // only the writes are sent back to the UI thread.
                            if (PingSimple(CtGrid[lstRow[nnn], CtGrid.Cols.Fixed].ToString(), Common.DEFAULT_TIMEOUT))
                            {
                                CTSearchClass cCommon = new CTSearchClass();
                                cCommon.SetSelfLocalIP();

                                TcpClient tcp2 = new TcpClient();
                                NetworkStream ns2 = null;

                                try
                                {
                                    // Same connect rules as the single-row check: false on
                                    // timeout, an exception on refusal or a non-numeric port.
                                    if (tcp2.ConnectAsync(CtGrid[lstRow[nnn], CtGrid.Cols.Fixed].ToString(), int.Parse(CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 1].ToString())).Wait(Common.DEFAULT_TIMEOUT)){
                                        Common.ControllerClass MacClass = ConnectCheck(tcp2, ns2, true);
                                        if (MacClass.MAC != "-")
                                        {
                                            // BeginInvoke only queues the grid write, so the task
                                            // can finish and be counted before its row is updated.
                                            this.BeginInvoke((MethodInvoker)(() =>
                                            {
                                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 2] = MacClass.MAC;
                                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 3] = MacClass.ControllerVer;
                                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 4] = MacClass.ControllerName;
                                                ConnectIcon(lstRow[nnn] - 1, true);
                                            }));
                                        }
                                        else
                                        {
                                            this.BeginInvoke((MethodInvoker)(() =>
                                            {
                                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 2] = "";
                                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 3] = "";
                                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 4] = "";
                                                ConnectIcon(lstRow[nnn] - 1, false);
                                            }));
                                        }
                                    }
                                    else
                                    {
                                        this.BeginInvoke((MethodInvoker)(() =>
                                        {
                                            CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 2] = "";
                                            CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 3] = "";
                                            CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 4] = "";
                                            ConnectIcon((lstRow[nnn]) - 1, false);
                                        }));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    System.Console.WriteLine(ex.Message);
                                    this.BeginInvoke((MethodInvoker)(() =>
                                    {
                                        CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 2] = "";
                                        CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 3] = "";
                                        CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 4] = "";
                                        ConnectIcon((lstRow[nnn]) - 1, false);
                                    }));
                                }
                                finally
                                {
                                    // After a successful ping the finally counts the row on every
                                    // path; the return keeps it from being counted a second time
                                    // below.
                                    tcp2.Close();
                                    tcp2 = null;
                                    System.Threading.Interlocked.Increment(ref nCheck);
                                }
                                return;
                            }
                            // The ping failed: the row is cleared and counted.
                            this.BeginInvoke((MethodInvoker)(() =>
                            {
                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 2] = "";
                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 3] = "";
                                CtGrid[lstRow[nnn], CtGrid.Cols.Fixed + 4] = "";
                                ConnectIcon((lstRow[nnn] - 1), false);
                            }));
                            System.Threading.Interlocked.Increment(ref nCheck);
                        });
                        // The task is scheduled right away and the loop moves on without waiting
                        // for it.
                        checkTask.Start();

                    }
                    catch (Exception ex)
                    {
                        // If creating or starting a task throws, nCheck is not raised for that
                        // row, so the wait below can then end only through its time limit.
                        System.Console.WriteLine(ex.Message);
                    }
                }
                else
                {
                    // Rows with no address are cleared and counted at once on the calling thread.
                    CtGrid[lstRow[i], CtGrid.Cols.Fixed + 2] = "";
                    CtGrid[lstRow[i], CtGrid.Cols.Fixed + 3] = "";
                    CtGrid[lstRow[i], CtGrid.Cols.Fixed + 4] = "";
                    ConnectIcon((lstRow[i] - 1), false);
                    System.Threading.Interlocked.Increment(ref nCheck);
                }
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // The limit grows with the row count, e.g. 12000 ms for 4 rows. The loop spins without
            // sleeping, so the form does not repaint while it waits. With no accepted rows nCheck
            // already equals 0 and the loop ends after one pass. Tasks still running after the
            // limit keep going and post their results later.
            do
            {
                //処理が間に合わずにコネクションが増えるのを防止
                if (sw.ElapsedMilliseconds > (3000 * lstRow.Count))
                {
                    break;
                }
            } while (nCheck != lstRow.Count);

            // TcpIpReset runs as soon as the wait ends, including when the time limit ended it
            // with tasks still running.
            TcpIpReset();
        }


    }
}
