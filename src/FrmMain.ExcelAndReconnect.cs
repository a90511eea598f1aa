/*
 * Saves the step grid and a small version sheet to an .xls workbook and loads them back, adjusting
 * for a column that exists only when the count mode is 1. It also rebuilds a unit's TCP
 * connection: it closes the old stream and client in the shared Common.m_arrStream and
 * Common.m_arrTcp slots, reconnects, checks the unit with an "@R05" request and, when asked, by
 * its hardware address, then calls RV before marking the unit connected. The unit's IP, port and
 * hardware address are read from its CtGrid row. Common.m_bConnect is checked again between steps
 * so a disconnect request stops a reconnect in progress. Message texts come from numbered entries
 * of the current language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using C1.Win.C1Input;

namespace AlreNix
{
    public partial class FrmMain : Form
    {
        #region 設定保存

        /// <summary>
        /// Writes two sheets to the chosen path, "Version" and "STEP". ReadXLS later loads them by
        /// the same names. The Count value stored in the Version sheet tells the loader which
        /// column layout the STEP sheet uses.
        /// </summary>
        private void c1excelSave_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            DateTime dt = System.DateTime.Now;

            SaveFileDialog saveFile = new SaveFileDialog();
            // The default file name carries today's date. For example, 5 March 2024 gives
            // "new20240305.xls".
            saveFile.FileName = "new" + dt.ToString("yyyyMMdd") + ".xls";
            saveFile.Filter = "xls file(*.xls)|*.xls";
            saveFile.OverwritePrompt = true;
            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                // The check is case-sensitive. A name such as "data.XLS" does not end in "xls", so
                // it is saved as "data.XLS.xls".
                if (!saveFile.FileName.EndsWith("xls"))
                {
                    saveFile.FileName += ".xls";
                }

                C1.Win.C1FlexGrid.C1FlexGrid flVer = new C1.Win.C1FlexGrid.C1FlexGrid();
                flVer[0, 0] = "Version";
                flVer[0, 1] = GetVersion();
                flVer[1, 0] = "Count";
                // The loader compares this cell, row 1 column 1, against "1" to pick the column
                // mapping.
                flVer[1, 1] = Common.Config.ONCOUNTMODE;
                flVer[8, 2] = LanguageNo(1523);

                C1.Win.C1FlexGrid.C1FlexGrid fl = new C1.Win.C1FlexGrid.C1FlexGrid();
                fl.Rows.Count = StepGrid.Rows.Count;

                // When the count mode is off, column 5 of StepGrid is not saved, so the copy is
                // one column narrower.
                if (Common.Config.ONCOUNTMODE != 1)
                {
                    fl.Cols.Count = StepGrid.Cols.Count - 1;
                }
                else
                {
                    fl.Cols.Count = StepGrid.Cols.Count;
                }

                for (int i = 0; i < StepGrid.Rows.Count; i++)
                {
                    for (int j = 0; j < StepGrid.Cols.Count; j++)
                    {
                        // Count mode off: column 5 is skipped and every later column shifts left
                        // by one. With 10 StepGrid columns, columns 0–4 keep their index, column 6
                        // goes to 5 and column 9 goes to 8, filling the 9-column copy.
                        if (Common.Config.ONCOUNTMODE != 1)
                        {
                            if (j != 5)
                            {
                                if (j > 5)
                                {
                                    fl[i, j - 1] = StepGrid[i, j];
                                }
                                else
                                {
                                    fl[i, j] = StepGrid[i, j];
                                }
                            }
                        }
                        else
                        {
                            // Count mode on: every cell, fixed cells included, is copied to the
                            // same position.
                            fl[i, j] = StepGrid[i, j];
                        }
                    }
                }

                // The Version sheet is written before the STEP sheet, and both are written to the
                // same file name.
                flVer.SaveExcel(saveFile.FileName, "Version", FileFlags.IncludeFixedCells);

                fl.SaveExcel(saveFile.FileName, "STEP", FileFlags.IncludeFixedCells);


                MessageBox.Show(LanguageNo(1314));
            }
        }
        #endregion 設定保存

        //**************
        //*設定呼出し　*
        //***************
        #region

        private void ReadXLS(string filename)
        {

            // Loads the Version and STEP sheets from the given workbook into StepGrid. If either
            // sheet fails to load, an error message is shown and the grid is left unchanged. Only
            // non-fixed cells are overwritten, and only where the loaded sheet has that row and
            // column. Cells outside the loaded sheet keep their current values.
            bool bSuccess = false;

            C1.Win.C1FlexGrid.C1FlexGrid flVer = new C1.Win.C1FlexGrid.C1FlexGrid();
            try
            {
                flVer.LoadExcel(filename, "Version", FileFlags.IncludeFixedCells);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                MessageBox.Show(LanguageNo(1165));
                return;
            }
            if (flVer == null)
            {
                MessageBox.Show(LanguageNo(1165));
                return;
            }

            C1.Win.C1FlexGrid.C1FlexGrid fl = new C1.Win.C1FlexGrid.C1FlexGrid();
            try
            {
                fl.LoadExcel(filename, "STEP", FileFlags.IncludeFixedCells);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                MessageBox.Show(LanguageNo(1165));
                return;
            }
            if (fl == null)
            {
                MessageBox.Show(LanguageNo(1165));
                return;
            }

            // File saved with count mode 1: its STEP columns line up one-to-one with StepGrid.
            if (flVer[1, 1].ToString() == "1")
            {
                if (Common.Config.ONCOUNTMODE == 1)
                {
                    for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++)
                    {
                        for (int j = StepGrid.Cols.Fixed; j < StepGrid.Cols.Count; j++)
                        {
                            if (fl.Rows.Count > i && fl.Cols.Count > j)
                            {
                                StepGrid[i, j] = fl[i, j];
                            }
                        }
                    }
                }
                else
                {
                    // The file has column 5 but the program is not in count mode. Column 5 of
                    // StepGrid is left as it is, and the other columns are copied at the same
                    // index.
                    for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++)
                    {
                        for (int j = StepGrid.Cols.Fixed; j < StepGrid.Cols.Count; j++)
                        {
                            if (j != 5)
                            {
                                if (fl.Rows.Count > i && fl.Cols.Count > j)
                                {
                                    StepGrid[i, j] = fl[i, j];
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The file was saved without column 5, so StepGrid column j takes file column j-1
                // for j above 5. For example, StepGrid column 7 reads file column 6. Column 5
                // keeps its current value.
                for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++)
                {
                    for (int j = StepGrid.Cols.Fixed; j < StepGrid.Cols.Count; j++)
                    {
                        int n = j;

                        if (j != 5)
                        {
                            if (j > 5)
                            {
                                n = j - 1;

                                if (fl.Rows.Count > i && fl.Cols.Count > n)
                                {
                                    StepGrid[i, j] = fl[i, n];
                                }
                            }
                            else
                            {
                                if (fl.Rows.Count > i && fl.Cols.Count > n)
                                {
                                    StepGrid[i, j] = fl[i, n];
                                }
                            }
                        }
                    }
                }
            }

            bSuccess = true;

            // After loading, every non-fixed cell's style is reset. Odd rows get the gray style
            // and even rows the plain one, so row 1 is gray and row 2 is plain.
            for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++)
            {
                for (int j = StepGrid.Cols.Fixed; j < StepGrid.Cols.Count; j++)
                {
                    if (i % 2 > 0)
                    {
                        StepGrid.SetCellStyle(i, j, ClearStyle_Gray);
                    }
                    else
                    {
                        StepGrid.SetCellStyle(i, j, ClearStyle);
                    }
                }
            }

            if (bSuccess)
            {
                MessageBox.Show(LanguageNo(1311));
                return;
            }
            else
            {
                MessageBox.Show(LanguageNo(1165));
                return;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer components container before the base form disposal. This happens
        /// only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //*********************
        //*多言語対応　　　　　*
        //*********************
        #region 多言語対応
        public static string LanguageNo(int nNo)
        {
            // Static, so it can be called without a form instance. Each call reads the language
            // object currently held in Common.Now_Language.
            return Common.Now_Language.GetText(nNo);
        }
        #endregion

        // IPアドレス、Mac、ポート　等を用いて再接続を試みる
        #region ServerReset
        private bool ServerReset_Mac(int nTcpIdx, List<FrmSearch.ArpClamp> arpClamp, bool bR16Test)
        {
            // Reconnects slot nTcpIdx by trying each ARP-scan entry whose hardware address matches
            // the unit's row. A successful attempt writes the found IP back into the row's IP
            // column, so a later ServerReset uses it. The method returns true only after RV
            // succeeds for one entry, and the loop stops at that entry.
            bool bRet = false;
            NetworkStream ns = null;
            TcpClient tcpSocket = null;

            if (!Common.m_bConnect) { return bRet; }

            // The old stream and client are closed only if the shared lists are long enough to
            // hold this index. Their slots are not cleared here.
            if ((Common.m_arrStream.Count() > nTcpIdx))
            {
                var oldNetworkStream = Common.m_arrStream[nTcpIdx];
                if (oldNetworkStream != null)
                {
                    oldNetworkStream.Close();
                }
            }
            if ((Common.m_arrTcp.Count() > nTcpIdx))
            {
                var oldTcpClient = Common.m_arrTcp[nTcpIdx];
                if (oldTcpClient != null)
                {
                    oldTcpClient.Close();
                }
            }
            Int32 t = 0;

            if (!Common.m_bConnect) { return bRet; }

            for (int i = 0; i < arpClamp.Count && !bRet; i++)
            {
                // MACMake formats the entry's raw address so it can be compared with the text
                // stored in the grid.
                string macSearch = MACMake(arpClamp[i].nMacAdress);

                // Only scan entries whose hardware address equals the one stored in column Fixed+2
                // of this unit's row are tried, until one of them connects.
                if ((macSearch == CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed + 2])))
                {

                    if (PingTest(arpClamp[i].nIpAdress))
                    {
                        try
                        {
                            if (!Common.m_bConnect) { return bRet; }
                            // The 500 ms pause runs before each connection attempt, even the
                            // first.
                            System.Threading.Thread.Sleep(500);

                            tcpSocket = new TcpClient();

                            //考慮IO不存在情況
                            var connRet = tcpSocket.ConnectAsync(arpClamp[i].nIpAdress
                                , Int32.Parse(CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed + 1])));

                            // Waits at most 3 seconds for the connect. A timeout returns false at
                            // once and skips any remaining ARP entries. The finally block still
                            // runs on this return.
                            var connRetInTime = connRet.Wait(3000);
                            if (!connRetInTime)
                            {
                                return false;
                            }

                            ns = tcpSocket.GetStream();
                            // Each read on the new stream gives up after 3 seconds.
                            ns.ReadTimeout = 3000;

                            bool bConnect = true;

                            // An empty reply to "@R05" counts as no unit answering. The unit is
                            // then marked disconnected and the loop tries the next matching entry.
                            var connIp = SendData(ns, "@R05\r\n", bConnect, nTcpIdx);
                            if (connIp != "")
                            {
                                // The hardware address is read back from the device itself. It
                                // must equal the value in the grid, so a different unit answering
                                // at that IP is not accepted.
                                string macRead = MacSend(nTcpIdx, ns, bConnect, true);
                                if (macRead != "")
                                {
                                    //MACが違う
                                    if (CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed + 2]) != macRead)
                                    {
                                        Common.m_MonitorMove[nTcpIdx].Connect = false;
                                    }
                                    else
                                    {

                                        // The candidate IP is recorded in column Fixed+0 of the
                                        // unit's row. ServerReset later reads it from there.
                                        CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed + 0] = arpClamp[i].nIpAdress;
                                        Common.m_arrStream[nTcpIdx] = ns;
                                        Common.m_arrTcp[nTcpIdx] = tcpSocket;

                                        int nStatus = -1;

                                        // Connect and the icon are set only when RV reports
                                        // success. The stream and client are already stored in the
                                        // slot before RV is called.
                                        if (RV(ns, nTcpIdx, out nStatus))
                                        {
                                            ConnectIcon(Common.m_MonitorMove[nTcpIdx].SiONo, true);
                                            Common.m_MonitorMove[nTcpIdx].Connect = true;
                                            bRet = true;

                                            // Brief 10 ms pause after a successful connection,
                                            // before the loop condition ends the search.
                                            System.Threading.Thread.Sleep(10);
                                        }
                                    }
                                }
                                else
                                { Common.m_MonitorMove[nTcpIdx].Connect = false; }
                            }
                            else
                            { Common.m_MonitorMove[nTcpIdx].Connect = false; }

                        }
                        catch (Exception ex)
                        {
                            // The log shows SiONo+1, so units are numbered from 1 in messages. A
                            // non-numeric port in column Fixed+1 also lands here, through
                            // Int32.Parse.
                            Common.frmOUTPUT.LogOut(LanguageNo(1131) + " " + t.ToString() + ",SiO No."
                                + (Common.m_MonitorMove[nTcpIdx].SiONo + 1).ToString() + ":" + ex.Message, Common.MessageType.Error);
                        }
                        finally
                        {
                            // Runs after every attempt, on success, failure or early return.
                            // Whenever the lists are non-empty, the slot is overwritten with the
                            // client and stream from this attempt. ns is still null if the connect
                            // never finished.
                            if (Common.m_arrTcp.Count() > 0)
                            {
                                Common.m_arrTcp[nTcpIdx] = tcpSocket;
                            }
                            if (Common.m_arrStream.Count() > 0)
                            {
                                Common.m_arrStream[nTcpIdx] = ns;
                            }
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                }
            }

            return bRet;
        }
        private bool ServerReset(int nTcpIdx, bool bR16Test)
        {
            // Reconnects slot nTcpIdx to the IP and port already stored in the unit's CtGrid row.
            // bR16Test adds a hardware-address check before the connection is accepted. The method
            // returns true only when RV succeeds.
            bool bRet = false;
            bool bSend = false;
            NetworkStream ns = null;
            TcpClient tcpSocket = null;

            if (!Common.m_bConnect) { return bRet; }

            if ((Common.m_arrStream.Count() > nTcpIdx))
            {
                var oldNetworkStream = Common.m_arrStream[nTcpIdx];
                if (oldNetworkStream != null)
                {
                    oldNetworkStream.Close();
                }
            }
            if ((Common.m_arrTcp.Count() > nTcpIdx))
            {
                var oldTcpClient = Common.m_arrTcp[nTcpIdx];
                if (oldTcpClient != null)
                {
                    oldTcpClient.Close();
                }
            }

            if (!Common.m_bConnect) { return bRet; }

            // Nothing is attempted unless the stored IP answers PingTest. If it does not, the
            // method returns false without touching Connect.
            if (PingTest(CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed])))
            {

                try
                {
                    if (!Common.m_bConnect) { return bRet; }

                    System.Threading.Thread.Sleep(500);

                    tcpSocket = new TcpClient();

                    //考慮IO不存在情況
                    var connRet = tcpSocket.ConnectAsync(CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed + 0])
                        , Int32.Parse(CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed + 1])));

                    // Task.Wait reports a failed connect as an AggregateException. The socket
                    // error text is therefore in InnerException, which the catch block adds to the
                    // log.
                    var connRetInTime = connRet.Wait(3000);
                    if (!connRetInTime)
                    {
                        return false;
                    }

                    ns = tcpSocket.GetStream();
                    ns.ReadTimeout = 3000;

                    // Connect and the icon are set only after the unit is accepted and its
                    // stream is in the slot, so SendData is passed true here.
                    var connIp = SendData(ns, "@R05\r\n", true, nTcpIdx);
                    if (connIp != "")
                    {

                        // Without bR16Test, any non-empty "@R05" reply is enough to accept the
                        // unit.
                        if (bR16Test)
                        {
                            if (R16_MacSearch(nTcpIdx, ns))
                            {
                                bSend = true;
                            }
                            else
                            {
                                bSend = false;
                            }
                        }
                        else
                        {
                            bSend = true;
                        }

                        if (bSend)
                        {

                            // The new stream and client must be in the shared slots before RV
                            // runs. RV is given the stream and the slot index.
                            Common.m_arrStream[nTcpIdx] = ns;
                            Common.m_arrTcp[nTcpIdx] = tcpSocket;

                            int nStatus = -1;

                            if (RV(ns, nTcpIdx, out nStatus))
                            {
                                ConnectIcon(Common.m_MonitorMove[nTcpIdx].SiONo, true);
                                Common.m_MonitorMove[nTcpIdx].Connect = true;
                                bRet = true;
                            }
                        }
                        else
                        {
                            Common.m_MonitorMove[nTcpIdx].Connect = false;
                        }
                    }
                    else
                    { Common.m_MonitorMove[nTcpIdx].Connect = false; }

                }
                catch (Exception ex)
                {
                    Common.frmOUTPUT.LogOut(LanguageNo(1131) + " : SiO No."
                        + (Common.m_MonitorMove[nTcpIdx].SiONo + 1).ToString() + "：" + ex.Message + ":" + (ex.InnerException != null ? ex.InnerException.Message : ""), Common.MessageType.Error);
                }
                finally
                {
                    // As in ServerReset_Mac, the slot ends up holding this attempt's client and
                    // stream on every path that reaches the try block, including a connect
                    // timeout.
                    if (Common.m_arrTcp.Count() > 0)
                    {
                        Common.m_arrTcp[nTcpIdx] = tcpSocket;
                    }
                    if (Common.m_arrStream.Count() > 0)
                    {
                        Common.m_arrStream[nTcpIdx] = ns;
                    }
                }
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        #endregion ServerReset

        #region R16接続チェック　サーバ設定スキャン　MAC検索
        //Mac検索
        private bool R16_MacSearch(int nTcpIdx, NetworkStream ns)
        {
            // Returns true only when the device reports a non-empty hardware address equal to
            // column Fixed+2 of the unit's row. An empty read also clears Connect. A mismatch
            // leaves Connect as it is and returns false, and ServerReset then clears it.
            bool bRet = false;
            // The same MacSend call is used in ServerReset_Mac, with both flags set to true.
            string macRead = MacSend(nTcpIdx, ns, true, true);
            if (macRead != "")
            {
                //MACが違う
                if (CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[nTcpIdx].SiONo, CtGrid.Cols.Fixed + 2]) != macRead)
                {
                    bRet = false;
                }
                else
                {
                    bRet = true;
                }
            }
            else
            { Common.m_MonitorMove[nTcpIdx].Connect = false; }

            return bRet;

        }
        #endregion R16接続チェック　サーバ設定スキャン　MAC検索
    }
}
