/*
 * Puts the form into run mode and takes it out again. Entering run mode checks the step data and
 * builds the per-controller I/O slots and step lists. It then probes each configured controller in
 * parallel to collect MAC addresses and corrects stale IPs through a MAC search. Next it opens one
 * TCP connection per controller, stores the results in Common.m_MonitorMove, m_arrTcp and
 * m_arrStream, and starts the step and connection-check tasks. SendData, SendData_Rev and
 * RecieveData exchange ASCII lines over those stored streams, indexed by controller position, and
 * report failures through ConnectErr. TcpIpReset closes and clears the shared arrays, so it must
 * run before they are reallocated.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// フォームクラス：IoT for STEP
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// 動作ボタン切り替え時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMove_CheckedChanged(object sender, EventArgs e)
        {
            // nCheck counts finished connection tasks. The tasks increment it with Interlocked
            // while this thread spins on it below.
            FrmMessage frmMessage = new FrmMessage();
            nCheck = 0;
            try
            {
                // Checked being true means entering run mode. Every early exit in this branch sets
                // btnMove.Checked back to false, so the button never shows run mode unless the
                // whole sequence reached the control setup at the end.
                if (btnMove.Checked)
                {
                    // A failed step check stops here, before any shared list, connection or icon
                    // has been touched.
                    if (!StepErrCheck())
                    {
                        btnMove.Checked = false;
                        return;
                    }

                    // FirstConnectErr is set true only when the final connection check fails.
                    // Leaving run mode reads it to decide whether to keep the connection icons
                    // showing.
                    FirstConnectErr = false;

                    // CtData is the list of configured controllers, and every later loop and array
                    // is sized from its Count. An empty list stops here with a message.
                    var CtData = ControllerDataGet();
                    if (CtData.Count == 0)
                    {
                        MessageBox.Show(LanguageNo(1492));
                        btnMove.Checked = false;
                        return;
                    }

                    // Both I/O lists are rebuilt with Common.Config.CONTROLLER entries so they can
                    // be indexed by SiONo. Only entries whose SiONo appears in CtData get bUsed.
                    // Example: CONTROLLER 4 with controllers at SiONo 0 and 2 marks entries 0 and
                    // 2 as used and leaves 1 and 3 unused. A SiONo at or above CONTROLLER throws,
                    // and the outer catch turns that into a message.
                    m_CommonData.SiO_IOData.Clear();
                    m_CommonData.SiO_IOData_Read.Clear();
                    for (int i = 0; i < Common.Config.CONTROLLER; i++)
                    {
                        m_CommonData.SiO_IOData.Add(new Common.SiO_IOData());
                        m_CommonData.SiO_IOData_Read.Add(new Common.SiO_IOData());
                    }
                    for (int i = 0; i < CtData.Count; i++)
                    {
                        m_CommonData.SiO_IOData[CtData[i].SiONo].bUsed = true;
                        m_CommonData.SiO_IOData_Read[CtData[i].SiONo].bUsed = true;
                    }

                    // One entry is added to lstSTEP and lstSTEP_Connection for every model,
                    // including models with no steps. This keeps index i in both lists aligned
                    // with lstModel index i. bExist records whether at least one model has steps.
                    m_CommonData.lstSTEP.Clear();
                    m_CommonData.lstSTEP_Connection.Clear();
                    bool bExist = false;
                    for (int i = 0; i < m_CommonData.lstModel.Count; i++)
                    {
                        if (i == 44)
                        {
                            Console.WriteLine("f");
                        }
                        var STEPList = STEPDataGet(i);
                        if (0 < STEPList.Count)
                        {
                            m_CommonData.lstSTEP.Add(STEPList);
                            // Reading lstSTEP[i] right after the Add relies on the Clear above,
                            // because only then is index i the entry just added.
                            m_CommonData.lstSTEP_Connection.Add(STEPDataConnectGet(m_CommonData.lstSTEP[i]));
                            if (0 < m_CommonData.lstSTEP.Count)
                            {
                                bExist = true;
                            }
                        }
                        else
                        {
                            m_CommonData.lstSTEP.Add(STEPList);
                            m_CommonData.lstSTEP_Connection.Add(STEPDataConnectGet(m_CommonData.lstSTEP[i]));
                        }
                    }
                    if (!bExist)
                    {
                        MessageBox.Show(LanguageNo(1491));
                        btnMove.Checked = false;
                        return;
                    }

                    // The progress window is shown and refreshed so it paints before this handler
                    // blocks the UI thread. The finally block at the end closes it on every exit
                    // path.
                    frmMessage.Message = LanguageNo(1223); //システム確認中...
                    frmMessage.Show();
                    frmMessage.Refresh();

                    FrmSearch.ArpClamp t_ArpClamp;
                    List<FrmSearch.ArpClamp> t_lstArpClamp = new List<FrmSearch.ArpClamp>();
                    List<FrmSearch.ArpClamp> m_lstArpClamp = new List<FrmSearch.ArpClamp>();
                    // MacList has one slot per controller, in CtData order. A slot receives the
                    // stored MAC only when that controller could not be identified at its stored
                    // IP. Otherwise it stays null.
                    String[] MacList = new string[CtData.Count];
                    for (int i = 0; i < CtData.Count; i++)
                    {
                        // One ArpClamp per controller, so each entry keeps its own IP and port.
                        t_ArpClamp = new FrmSearch.ArpClamp();
                        // The normalized IP is used in the grouping step below, where entries with
                        // equal nIpAdress strings are merged.
                        t_ArpClamp.nIpAdress = FrmSearch.IpNormalize(CtData[i].IP);
                        t_ArpClamp.nPort = CtData[i].Port;

                        t_lstArpClamp.Add(t_ArpClamp);
                    }

                    // First pass: each controller is probed on its own task. nnn copies the loop
                    // index so each lambda keeps its own controller rather than the loop's final
                    // value.
                    for (int nCT = 0; nCT < CtData.Count; nCT++)
                    {
                        int nnn = nCT;

                        Task task = new Task(() =>
                        {
                            // The stored MAC is put in MacList when the ping fails, the TCP
                            // connect does not finish in time, the connect throws, or ConnectCheck
                            // reports "-". In every case MacOK must accept the stored MAC first. A
                            // controller that answers with a real MAC leaves its slot null.
                            if (PingSimple(CtData[nnn].IP, Common.DEFAULT_TIMEOUT))
                            {
                                CTSearchClass SearchClass = new CTSearchClass();

                                SearchClass.SetSelfLocalIP();


                                TcpClient tcpClient = new TcpClient();
                                NetworkStream ns = null;
                                try
                                {
                                    // Wait returns false when the connect has not finished within
                                    // DEFAULT_TIMEOUT. The client is closed in finally either way.
                                    if (tcpClient.ConnectAsync(CtData[nnn].IP, int.Parse(CtData[nnn].Port)).Wait(Common.DEFAULT_TIMEOUT))
                                    {
                                        if ((ConnectCheck(tcpClient, ns, true)).MAC == "-")
                                        {
                                            if (MacOK(CtData[nnn].MAC))
                                            {
                                                MacList[nnn] = CtData[nnn].MAC;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (MacOK(CtData[nnn].MAC))
                                        {
                                            MacList[nnn] = CtData[nnn].MAC;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.Message);
                                    if (MacOK(CtData[nnn].MAC))
                                    {
                                        MacList[nnn] = CtData[nnn].MAC;
                                    }
                                }
                                finally
                                {
                                    tcpClient.Close();
                                    tcpClient = null;
                                    // The increment sits in finally, so a task that threw still
                                    // counts as finished for the wait loop below.
                                    Interlocked.Increment(ref nCheck);
                                    Console.WriteLine(nnn.ToString() + ":" + nCheck);

                                }
                            }
                            else
                            {
                                Interlocked.Increment(ref nCheck);
                                if (MacOK(CtData[nnn].MAC))
                                {
                                    MacList[nnn] = CtData[nnn].MAC;
                                }
                            }
                        }
                        );
                        task.Start();
                    }
                    // The wait is capped at 3000 ms per controller. For example, 4 controllers
                    // allow 12000 ms. After the cap the code continues with whatever MacList holds
                    // at that moment.
                    Stopwatch sw = new Stopwatch();
                    sw.Start(); // タイマー開始 

                    while (nCheck != CtData.Count)
                    {
                        if (sw.ElapsedMilliseconds > 3000 * CtData.Count)
                        {
                            Console.WriteLine("時間切れ");
                            break;
                        }
                    }

                    // Groups the controller endpoints by IP: one ArpClampSearch per distinct
                    // nIpAdress, holding the distinct ports used at that IP. Example: (A,p1),
                    // (A,p2), (B,p1), (A,p1) become A:[p1,p2] and B:[p1].
                    List<CTSearchClass.ArpClampSearch> lstIpPortData = new List<CTSearchClass.ArpClampSearch>();
                    bool bAdd= false;
                    for(int i = 0;i< Enumerable.Count(t_lstArpClamp);i++)
                    {
                        bAdd = true;
                        for (int j = 0; j < lstIpPortData.Count; j++)
                        {
                            if (t_lstArpClamp[i].nIpAdress == lstIpPortData[j].nIpAdress)
                            {
                                bAdd = false;
                                break;
                            }
                        }
                        if(bAdd)
                        {
                            CTSearchClass.ArpClampSearch tmpData = new CTSearchClass.ArpClampSearch();
                            tmpData.nIpAdress = t_lstArpClamp[i].nIpAdress;
                            tmpData.nPort = new List<string>();
                            for (int j=0;j< Enumerable.Count(t_lstArpClamp);j++)
                            {
                                if(t_lstArpClamp[j].nIpAdress == t_lstArpClamp[i].nIpAdress && !tmpData.nPort.Contains(t_lstArpClamp[j].nPort))
                                {
                                    tmpData.nPort.Add(t_lstArpClamp[j].nPort);
                                }
                            }
                            lstIpPortData.Add(tmpData);
                        }
                    }
                    // The MAC search runs once, and only if at least one slot is non-null. It
                    // receives every grouped endpoint and the whole MacList, null slots included.
                    // If no slot is set, m_lstArpClamp stays empty and no IP is changed.
                    for (int i=0;i< Enumerable.Count(MacList);i++)
                    {
                        if(MacList[i] != null)
                        {
                            CTSearchClass SearchClass = new CTSearchClass();
                            m_lstArpClamp = SearchClass.Search(lstIpPortData, MacList);
                            break;
                        }
                    }

                    // For each controller, the first search hit whose MAC matches takes over its
                    // IP, both in CtData and in grid column Cols.Fixed of row Rows.Fixed + SiONo.
                    // MACMake yields upper-case hyphenated hex and the comparison is exact string
                    // equality, so the stored MAC must use that same form to match.
                    if (0 < m_lstArpClamp.Count)
                    {
                        for (int j = 0; j < CtData.Count; j++)
                        {
                            for (int k = 0; k < m_lstArpClamp.Count; k++)
                            {
                                if (MACMake(m_lstArpClamp[k].nMacAdress) == CtData[j].MAC)
                                {
                                    CtData[j].IP = m_lstArpClamp[k].nIpAdress;
                                    CtGrid[CtGrid.Rows.Fixed + CtData[j].SiONo, CtGrid.Cols.Fixed] = m_lstArpClamp[k].nIpAdress;
                                    break;
                                }
                            }
                        }
                    }

                    try
                    {
                        // Connections left over from an earlier run are closed before the shared
                        // arrays are reallocated below.
                        TcpIpReset();
                        Thread.Sleep(200);

                        IconClear();

                        // The counter is reset for the second batch of tasks, which the second
                        // wait loop counts.
                        nCheck = 0;

                        // RunMeg collects the IPs of controllers that CheckRun reports with a
                        // negative signal. Tasks add to it under a lock, and it is read only after
                        // all tasks have counted in.
                        List<string> RunMeg = new List<string>();
                        // The three shared arrays are indexed by position in CtData (ctt), not by
                        // SiONo. SendData and its siblings receive the same index as nContNo.
                        Common.m_MonitorMove = new Common.ConnectData[CtData.Count];
                        Common.m_arrTcp = new TcpClient[CtData.Count];
                        Common.m_arrStream = new NetworkStream[CtData.Count];
                        for (int nCT = 0; nCT < CtData.Count; nCT++)
                        {
                            int ctt = nCT;
                            Task task = new Task(() =>
                            {
                                try
                                {
                                    bool bRes = false;
                                    TcpClient tcpClient = null;
                                    NetworkStream ns = null;

                                    // bRes ends true only in two cases, and both require a connect
                                    // within DEFAULT_TIMEOUT and ControllerSet to accept the
                                    // reported MAC. Either the reported MAC equals the stored one,
                                    // or the stored MAC fails MacOK and the reported one is
                                    // non-empty, in which case the reported MAC is adopted. A
                                    // well-formed stored MAC that differs gives a message and
                                    // drops the stream.
                                    if (PingSimple(CtData[ctt].IP, Common.DEFAULT_TIMEOUT))
                                    {
                                        tcpClient = new TcpClient();
                                        try
                                        {
                                            if (!tcpClient.ConnectAsync(CtData[ctt].IP, int.Parse(CtData[ctt].Port)).Wait(Common.DEFAULT_TIMEOUT))
                                            {
                                                bRes = false;
                                                Common.frmOUTPUT.LogOut("STEP_Task：" + CtData[ctt].IP + ":" + CtData[ctt].Port + LanguageNo(1132), Common.MessageType.Error);
                                            }
                                            else
                                            {
                                                ns = tcpClient.GetStream();

                                                ns.ReadTimeout = Common.DEFAULT_TIMEOUT;
                                                ns.WriteTimeout = Common.DEFAULT_TIMEOUT;

                                                // With bHyphen true, MacSend returns the reported
                                                // MAC in the hyphenated form used by CtData. It
                                                // returns an empty string when there is no reply.
                                                string strMac = MacSend(ctt, ns, true, true);
                                                bool bControllerCheck = false;
                                                if (strMac != "")
                                                {
                                                    // The MAC is converted back to bytes for
                                                    // ControllerSet, which returns the model name and
                                                    // sets bControllerCheck.
                                                    string strModel = FrmSearch.ControllerSet(MACMake_byte(strMac), out bControllerCheck);
                                                    // MessageBox.Show blocks this task until the box is
                                                    // closed, so the nCheck increment stays pending
                                                    // meanwhile. bControllerCheck is still evaluated
                                                    // afterwards.
                                                    if (strModel == "MiO" || strModel == "SiO-X3")
                                                    {
                                                        MessageBox.Show(LanguageNo(1493) + "\r\n" + CtData[ctt].IP.ToLower()+" : " + strModel);
                                                    }
                                                }
                                                if (bControllerCheck)
                                                {
                                                    if (CtData[ctt].MAC != strMac)
                                                    {
                                                        if (!MacOK(CtData[ctt].MAC))
                                                        {
                                                            if(strMac != "")
                                                            {
                                                                // The adopted MAC is written to CtData immediately,
                                                                // and to grid column Cols.Fixed + 2 on the UI
                                                                // thread.
                                                                CtData[ctt].MAC = strMac;
                                                                this.BeginInvoke((MethodInvoker)(() => CtGrid[CtGrid.Rows.Fixed + CtData[ctt].SiONo, CtGrid.Cols.Fixed + 2] = strMac));
                                                                bRes = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            bRes = false;
                                                            MessageBox.Show(CtData[ctt].IP + ":" + LanguageNo(1279));
                                                            // Clearing ns skips CheckRun for this controller and
                                                            // leaves its stream slot null. Its tcpClient is
                                                            // still stored below, so TcpIpReset closes it later.
                                                            ns = null;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        bRes = true;
                                                    }
                                                }
                                                
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine(ex.Message);
                                        }
                                    }
                                    // A non-null tcpClient means only that the ping succeeded. The
                                    // connect itself may have failed or timed out.
                                    if (tcpClient != null)
                                    {
                                        // Version and model name go to the grid only when the
                                        // device answered with an address. The grid is changed on
                                        // the UI thread (posted: that thread waits for these tasks).
                                        Common.ControllerClass tmpController = ConnectCheck(tcpClient, ns, true);
                                        if (tmpController.MAC != "-")
                                        {
                                            this.BeginInvoke((MethodInvoker)(() =>
                                            {
                                                CtGrid[CtGrid.Rows.Fixed + CtData[ctt].SiONo, CtGrid.Cols.Fixed + 3] = tmpController.ControllerVer;
                                                CtGrid[CtGrid.Rows.Fixed + CtData[ctt].SiONo, CtGrid.Cols.Fixed + 4] = tmpController.ControllerName;
                                            }));
                                        }
                                    }
                                    // The connection icon for this controller's SiONo row is
                                    // posted with bRes.
                                    this.BeginInvoke((MethodInvoker)(() => ConnectIcon(CtData[ctt].SiONo, bRes)));

                                    // The ConnectData slot is filled before CheckRun so that the
                                    // checks below, and any failure handling inside CheckRun, find
                                    // it set.
                                    Common.ConnectData tmpData = new Common.ConnectData();
                                    tmpData.Connect = bRes;
                                    tmpData.SiONo = CtData[ctt].SiONo;
                                    Common.m_MonitorMove[ctt] = tmpData;

                                    Thread.Sleep(10);
                                    if (ns != null)
                                    {
                                        // A false result from CheckRun turns the icon off and
                                        // marks the slot disconnected. A true result with a
                                        // negative nRevSig shows the run icon, marks the slot
                                        // disconnected and records the IP in RunMeg. A true result
                                        // with a non-negative nRevSig keeps bRes.
                                        int nRevSig = -1;
                                        if(!CheckRun(ns, ctt, out nRevSig))
                                        {
                                            this.BeginInvoke((MethodInvoker)(() => ConnectIcon(CtData[ctt].SiONo, false)));
                                            Common.m_MonitorMove[ctt].Connect = false;
                                        }
                                        else
                                        {
                                            if(nRevSig < 0)
                                            {
                                                Common.m_MonitorMove[ctt].Connect = false;
                                                this.BeginInvoke((MethodInvoker)(() => ConnectIcon_Run(CtData[ctt].SiONo)));
                                                lock (RunMeg) { RunMeg.Add(CtData[ctt].IP); }
                                            }
                                        }
                                       
                                    }
                                    // The client and stream are stored before the increment, so
                                    // once the waiter sees the full count every slot is already
                                    // filled.
                                    Common.m_arrTcp[ctt] = tcpClient;
                                    Common.m_arrStream[ctt] = ns;
                                    Interlocked.Increment(ref nCheck);
                                }
                                catch (Exception ex)
                                {
                                    // A task that ends here never increments nCheck. The wait
                                    // below then runs to its time limit and leaves run mode.
                                    MessageBox.Show(ex.Message);
                                }
                            });
                            task.Start();
                        }
                        sw.Restart(); // タイマー開始 

                        // This wait exits the whole handler when it times out, and like the failure
                        // check below it first closes the controllers that did connect.
                        while (nCheck < CtData.Count)
                        {
                            // This limit is again 3000 ms per controller. For example, 3
                            // controllers time out after 9000 ms.
                            if (3000 * CtData.Count < sw.ElapsedMilliseconds)
                            {
                                MessageBox.Show(LanguageNo(1401));
                                TcpIpReset();
                                btnMove.Checked = false;
                                return;
                            }
                        }
                        

                        for (int i = 0; i < Enumerable.Count(Common.m_MonitorMove); i++)
                        {
                            // A slot that is still null throws here; the catch below reports the
                            // exception, closes the connections and leaves run mode.
                            if (!Common.m_MonitorMove[i].Connect)
                            {
                                // When any controller failed, the message lists the RunMeg IPs if
                                // there are any, one per line with a "・" prefix. Example: [A, B]
                                // gives "・A\r\n・B". Otherwise a generic message is shown.
                                if (0 < RunMeg.Count)
                                {
                                    StringBuilder SB = new StringBuilder();

                                    for (int j = 0; j < RunMeg.Count; j++)
                                    {
                                        SB.Append("・");
                                        SB.Append(RunMeg[j]);
                                        if (j != (RunMeg.Count - 1))
                                        {
                                            SB.Append("\r\n");
                                        }
                                    }
                                    MessageBox.Show(LanguageNo(1494)+"\r\n" + SB.ToString());
                                }
                                else
                                {
                                    MessageBox.Show(LanguageNo(1401));
                                }
                                TcpIpReset();
                                // FirstConnectErr keeps the failure icons visible when the uncheck
                                // below re-enters the leave-run-mode path.
                                FirstConnectErr = true;
                                btnMove.Checked = false;
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        TcpIpReset();
                        btnMove.Checked = false;
                        return;
                    }

                    // From here on every controller answered. m_bConnect is set, and editing and
                    // search controls are disabled while the test group and start button are
                    // enabled.
                    Common.m_bConnect = true;
                    btnSTART.Enabled = true;
                    btnCheckOne.Enabled = false;
                    btnAll.Enabled = false;
                    btnSearch.Enabled = false;
                    btnSTEPClear.Enabled = false;
                    btnCtClear.Enabled = false;
                    grpTEST.Enabled = true;
                    grpTEST.BackColor = Color.Transparent;
                    lblTest.BackColor = Color.White;
                    // The miss level and the Lamp5 output's displayed and actual states are reset
                    // at every entry into run mode.
                    Common.InMissLevel = 0;
                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = false;
                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFF = false;
                    btnMove.Text = LanguageNo(1133);
                    // The output window is placed with its top-left corner at the centre of this
                    // form.
                    Common.frmOUTPUT.Location = new Point(Left + Width / 2, Top + Height / 2);
                    Common.frmOUTPUT.Show();
                    StepGrid.SelectionMode = SelectionModeEnum.Row;
                    // The step task, the connection-check task and the hook are started only when
                    // MovingTask is null. Leaving run mode nulls both task references, so the next
                    // entry starts new ones.
                    if (Common.MovingTask == null)
                    {
                        m_strTmpBarcode = "";
                        m_strCompBarcode = "";
                        Common.MovingTask = new Task(() => {
                            Parallel.Invoke(new Action(StepTask));
                        });
                        Common.MovingTask.Start();
                        Common.ConnectCheck_Task = new Task(() => {
                            Parallel.Invoke(new Action(ConnectCheck));
                        });
                        Common.ConnectCheck_Task.Start();

                        if (Common.frmMemo != null)
                        {
                            Common.frmMemo.EnaChanged(btnMove.Checked);
                        }

                        _hook.Hook();
                    }
                }
                else
                {
                    // Leaving run mode: the connection flag is cleared, the editing controls come
                    // back and the run-state flags return to their idle values.
                    Common.m_bConnect = false;
                    btnSTART.Enabled = false;
                    btnCheckOne.Enabled = true;
                    btnAll.Enabled = true;
                    btnSearch.Enabled = true;
                    btnSTEPClear.Enabled = false;
                    btnCtClear.Enabled = false;
                    btnSTEPClear.Enabled = true;
                    btnCtClear.Enabled = true;
                    lblSTEP.BackColor = Color.LightGray;
                    grpTEST.Enabled = false;
                    grpTEST.BackColor = Color.LightGray;
                    lblTest.BackColor = Color.LightGray;
                    btnSTART.Checked = false;
                    Common.m_RowFlag = true;
                    Common.m_StopFlg = false;
                    Common.m_Start_Machi = true;
                    picPlay_On.Visible = false;
                    StepGrid.SelectionMode = SelectionModeEnum.Default;
                    btnMove.Text = LanguageNo(13);

                    // After a failed connection attempt the icons are kept, so the user can see
                    // which controllers failed.
                    if (!FirstConnectErr)
                    {
                        IconClear();
                    }

                    if (Common.frmMemo != null)
                    {
                        Common.frmMemo.EnaChanged(btnMove.Checked);
                    }

                    // Only the task references are cleared here; neither task is awaited or
                    // cancelled by this code.
                    _hook.UnHook();
                    Common.MovingTask = null;
                    Common.ConnectCheck_Task = null;
                }
                // MoveOn is reached only when neither branch returned early. It sets imgConnect
                // and btnReset to the final checked state.
                MoveOn(btnMove.Checked);
            }
            catch (Exception ex)
            {
                // Any exception not handled inside the branches ends with a message and unchecks
                // the button.
                MessageBox.Show(ex.Message);
                btnMove.Checked = false;
            }
            finally
            {
                // The progress window is closed on every exit path, including the early returns.
                frmMessage.Close();
            }
        }

        /// <summary>
        /// Closes and disposes every stored stream first, then every stored client, and then nulls
        /// both arrays and m_MonitorMove. Calling it when the arrays are null or empty does
        /// nothing. Any code that indexes m_MonitorMove afterwards needs it reallocated first, as
        /// the run-mode handler does.
        /// </summary>
        private static void TcpIpReset()
        {
            if (Common.m_arrStream != null && 0 < Enumerable.Count(Common.m_arrStream))
            {
                for (int i = 0; i < Enumerable.Count(Common.m_arrStream); i++)
                {
                    NetworkStream arrStream = Common.m_arrStream[i];
                    if (arrStream != null)
                    {
                        arrStream.Close();
                        arrStream.Dispose();
                        arrStream = null;
                    }
                }
                Common.m_arrStream = null;
            }

            if (Common.m_arrTcp != null && 0 < Enumerable.Count(Common.m_arrTcp))
            {
                for (int i = 0; i < Enumerable.Count(Common.m_arrTcp); i++)
                {
                    TcpClient arrTcp = Common.m_arrTcp[i];
                    if (arrTcp != null)
                    {
                        arrTcp.Close();
                        arrTcp.Dispose();
                        arrTcp = null;
                    }
                }
                Common.m_arrTcp = null;
                Thread.Sleep(1);
            }
            Common.m_MonitorMove = null;
        }

        private string MacSend(int nTcpIdx, NetworkStream ns, bool ConnectFlg, bool bHyphen)
        {
            // The "@R16\r\n" command goes through SendData, which returns an empty string when
            // there is no reply or when ConnectFlg is false.
            string rtnValue = SendData(ns, "@R16\r\n", ConnectFlg, nTcpIdx);
            if (rtnValue != "")
            {
                // The MAC is taken as the 12 characters starting at index 4 of the reply. A
                // non-empty reply shorter than 16 characters makes Substring throw.
                rtnValue = rtnValue.Substring(4, 12);
                // A hyphen is inserted after every odd index except the last. Example:
                // "0A1B2C3D4E5F" becomes "0A-1B-2C-3D-4E-5F".
                if (bHyphen)
                {
                    StringBuilder tmp = new StringBuilder(rtnValue.Length + 5);
                    for (int j = 0; j < rtnValue.Length; j++)
                    {
                        tmp.Append(rtnValue[j]);
                        if ((j % 2 > 0) && (j != (rtnValue.Length - 1)))
                        {
                            tmp.Append("-");
                        }
                    }
                    rtnValue = tmp.ToString();
                }
            }
            return rtnValue;
        }

        /// <summary>
        /// Sends one ASCII command and returns the reply line without its trailing CR/LF. It
        /// returns an empty string when _Connect is false, the stream is null, or the exchange
        /// fails. The inner loop retries reading up to ETHRER_RETRY_RECV_COUNT times. Any failure
        /// marks controller nContNo disconnected through ConnectIcon, m_MonitorMove and ConnectErr.
        /// </summary>
        public string SendData(NetworkStream p_ns, string p_strSendTxt, bool _Connect, int nContNo)
        {
            string rtnValue = "";

            // Locking on the stream keeps each command and its reply together when several threads
            // use the same controller.
            lock (p_ns)
            {
                do
                {
                    try
                    {
                        Byte[] sendBytes;
                        int nLenth;
                        ASCIIEncoding asen = new ASCIIEncoding();
                        //送信するデータを用意
                        sendBytes = asen.GetBytes(p_strSendTxt);
                        //データを送信する長さを取得
                        nLenth = sendBytes.Length;
                        //データを送信

                        if (!_Connect)
                        {
                            break;
                        }

                        if (p_ns == null)
                        {
                            break;
                        }
                        // The command is written once per pass of the outer loop. A later pass
                        // happens only while still connected with an empty reply, and that pass
                        // sends the command again.
                        p_ns.Write(sendBytes, 0, nLenth);
                        int nRetry = 0;
                        do
                        {
                            try
                            {
                                MemoryStream memoryStream = new MemoryStream();
                                byte[] dataBuffer = new byte[1536];
                                int nBufSize = 0;
                                do
                                {
                                    if (p_ns == null)
                                    {
                                        break;
                                    }
                                    // Read blocks up to the stream's ReadTimeout, and a timeout
                                    // throws IOException, which is treated as a lost connection. A
                                    // return of 0 ends the read with no data, so that attempt
                                    // counts as an empty reply.
                                    nBufSize = p_ns.Read(dataBuffer, 0, dataBuffer.Length);
                                    if (nBufSize == 0)
                                    {
                                        break;
                                    }
                                    memoryStream.Write(dataBuffer, 0, nBufSize);
                                } while (_Connect && p_ns != null && (p_ns.DataAvailable || dataBuffer[nBufSize - 1] != '\n'));

                                if (0 < nBufSize)
                                {
                                    // GetBuffer can be longer than the data, so
                                    // memoryStream.Length bounds the decode. LF is trimmed before
                                    // CR, so "abc\r\n" becomes "abc".
                                    rtnValue = asen.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                                    memoryStream.Close();
                                    rtnValue = rtnValue.TrimEnd(new Char[] { '\x000A' });
                                    rtnValue = rtnValue.TrimEnd(new Char[] { '\x000D' });
                                }
                            }
                            catch (IOException ex)
                            {
                                Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);

                                ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                                _Connect = false;
                                Common.m_MonitorMove[nContNo].Connect = false;

                                ConnectErr(nContNo);
                                // Only the IOException case pauses for CONNECT_DELAY before giving
                                // up; the other catches return at once.
                                Thread.Sleep(Common.Config.CONNECT_DELAY);
                                break;
                            }
                            catch (ObjectDisposedException ex)
                            {
                                Console.WriteLine("SendData " + ex.Message);

                                ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                                _Connect = false;

                                ConnectErr(nContNo);
                                Common.m_MonitorMove[nContNo].Connect = false;
                                break;
                            }
                            catch (Exception ex)
                            {
                                Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);
                                ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                                _Connect = false;

                                ConnectErr(nContNo);
                                Common.m_MonitorMove[nContNo].Connect = false;
                                break;
                            }
                            nRetry++;
                        } while (rtnValue == "" && nRetry < Common.ETHRER_RETRY_RECV_COUNT);
                        // ETHRER_RETRY_RECV_COUNT passes without a reply flag the controller as
                        // disconnected.
                        if (rtnValue == "" && nRetry >= Common.ETHRER_RETRY_RECV_COUNT)
                        {
                            ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                            ConnectErr(nContNo);
                            _Connect = false;
                            Common.m_MonitorMove[nContNo].Connect = false;
                        }
                    }
                    catch (IOException ex)
                    {
                        Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);

                        ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                        ConnectErr(nContNo);
                        _Connect = false;
                        Common.m_MonitorMove[nContNo].Connect = false;

                        break;
                    }
                    catch (ObjectDisposedException ex)
                    {
                        Console.WriteLine("SendData " + ex.Message);

                        ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                        _Connect = false;
                        Common.m_MonitorMove[nContNo].Connect = false;

                        ConnectErr(nContNo);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);
                        ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                        _Connect = false;
                        Common.m_MonitorMove[nContNo].Connect = false;
                        ConnectErr(nContNo);
                        break;
                    }
                    // _Connect is a local copy of the argument. Clearing it ends only this call;
                    // the caller's flag lives in m_MonitorMove.
                    if (!_Connect)
                    {
                        break;
                    }
                } while (rtnValue == "");
            }

            return rtnValue;
        }


        /// <summary>
        /// データを送信して受信しないバージョン
        /// </summary>
        public bool SendData_Rev(NetworkStream p_ns, string p_strSendTxt, bool _Connect, int nContNo)
        {
            // Writes the command without reading a reply. It returns true once the write has
            // completed. It returns false when _Connect is false, the stream is null, or the write
            // throws, and a throw also marks the controller disconnected the same way SendData
            // does.
            lock (p_ns)
            {
                try
                {
                    Byte[] sendBytes;
                    int nLenth;
                    ASCIIEncoding asen = new ASCIIEncoding();
                    //送信するデータを用意
                    sendBytes = asen.GetBytes(p_strSendTxt);
                    //データを送信する長さを取得
                    nLenth = sendBytes.Length;
                    //データを送信

                    if (!_Connect)
                    {
                        return false;
                    }

                    if (p_ns == null)
                    {
                        return false;
                    }
                    p_ns.Write(sendBytes, 0, nLenth);
                }
                catch (IOException ex)
                {
                    Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);

                    ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                    ConnectErr(nContNo);
                    _Connect = false;
                    Common.m_MonitorMove[nContNo].Connect = false;

                    return false;
                }
                catch (ObjectDisposedException ex)
                {
                    Console.WriteLine("SendData " + ex.Message);

                    ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                    _Connect = false;
                    Common.m_MonitorMove[nContNo].Connect = false;

                    ConnectErr(nContNo);

                    return false;
                }
                catch (Exception ex)
                {
                    Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);
                    ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                    _Connect = false;
                    Common.m_MonitorMove[nContNo].Connect = false;
                    ConnectErr(nContNo);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Receive-only counterpart of SendData, with the same locking and retry rules, reading one
        /// reply line. On failure it also restarts the ONOFFWatch stopwatch of output 5.
        /// </summary>
        public string RecieveData(NetworkStream p_ns, bool _Connect, int nContNo)
        {
            // An empty string is returned when no line could be read or the connection was lost
            // during the read.
            string rtnValue = "";
            lock (p_ns)
            {
                do
                {
                    try
                    {
                        ASCIIEncoding asen = new ASCIIEncoding();

                        int nRetry = 0;
                        do
                        {
                            try
                            {
                                MemoryStream memoryStream = new MemoryStream();
                                byte[] dataBuffer = new byte[1536];
                                int nBufSize = 0;
                                do
                                {
                                    if (p_ns == null)
                                    {
                                        break;
                                    }
                                    // Reading one byte at a time stops exactly at '\n', so bytes
                                    // after the line stay in the stream for the next call.
                                    nBufSize = p_ns.Read(dataBuffer, 0, 1);
                                    if (nBufSize == 0)
                                    {
                                        // The peer closed the connection: on Linux Read keeps returning 0 (no reset error), so it counts as lost.
                                        throw new IOException();
                                    }
                                    memoryStream.Write(dataBuffer, 0, nBufSize);
                                } while (p_ns != null && dataBuffer[nBufSize - 1] != '\n');

                                if (0 < nBufSize)
                                {
                                    rtnValue = asen.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                                    memoryStream.Close();
                                    rtnValue = rtnValue.TrimEnd(new Char[] { '\x000A' });
                                    rtnValue = rtnValue.TrimEnd(new Char[] { '\x000D' });
                                }
                            }
                            catch (IOException ex)
                            {
                                Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);

                                ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                                _Connect = false;
                                Common.m_MonitorMove[nContNo].Connect = false;

                                ConnectErr(nContNo);
                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();
                                Thread.Sleep(Common.Config.CONNECT_DELAY);
                                break;
                            }
                            catch (ObjectDisposedException ex)
                            {
                                Console.WriteLine("SendData " + ex.Message);

                                ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                                _Connect = false;

                                ConnectErr(nContNo);
                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();
                                Common.m_MonitorMove[nContNo].Connect = false;
                                break;
                            }
                            catch (Exception ex)
                            {
                                Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);
                                ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                                _Connect = false;

                                ConnectErr(nContNo);
                                Common.m_MonitorMove[nContNo].Connect = false;
                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();
                                break;
                            }
                            nRetry++;
                        } while (rtnValue == "" && nRetry < Common.ETHRER_RETRY_RECV_COUNT);

                        // After ETHRER_RETRY_RECV_COUNT empty attempts the controller is marked
                        // disconnected, as in SendData.
                        if (rtnValue == "" && nRetry >= Common.ETHRER_RETRY_RECV_COUNT)
                        {
                            ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                            ConnectErr(nContNo);
                            _Connect = false;
                            Common.m_MonitorMove[nContNo].Connect = false;
                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();
                        }
                    }
                    catch (IOException ex)
                    {
                        Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);

                        ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                        ConnectErr(nContNo);
                        _Connect = false;
                        Common.m_MonitorMove[nContNo].Connect = false;
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();

                        break;
                    }
                    catch (ObjectDisposedException ex)
                    {
                        Console.WriteLine("SendData " + ex.Message);

                        ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                        _Connect = false;
                        Common.m_MonitorMove[nContNo].Connect = false;
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();

                        ConnectErr(nContNo);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Common.frmOUTPUT.LogOut("SendData " + ex.Message, Common.MessageType.Error);
                        ConnectIcon(Common.m_MonitorMove[nContNo].SiONo, false);
                        _Connect = false;
                        Common.m_MonitorMove[nContNo].Connect = false;
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();
                        ConnectErr(nContNo);
                        break;
                    }
                    if (!_Connect)
                    {
                        break;
                    }
                } while (rtnValue == "");
            }

            return rtnValue;
        }

        /// <summary>
        /// Marks controller nContNo disconnected, switches the Lamp4 output on, logs the error and
        /// records a LOG_CTErr entry for the current model and step row. When
        /// ParaData.ConnectErr_Move is 0 it also shows the alarm window, creating it once and
        /// reusing it later with a new time. Invoke waits until the UI thread has run each block.
        /// </summary>
        private void ConnectErr(int nContNo)
        {
            Common.m_MonitorMove[nContNo].Connect = false;
            m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF = true;
            if (m_CommonData.ParaData.ConnectErr_Move == 0)
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    if (Common.m_frmAlarm == null)
                    {
                        Common.m_frmAlarm = new FrmAlarm();
                    }
                    Common.m_frmAlarm.Time = DateTime.Now.ToString();
                    Common.m_frmAlarm.Show();
                }));
            }
            Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo(1196), Common.MessageType.Error);

            this.Invoke((MethodInvoker)(() =>
            {
                LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.Step_LogKind.LOG_CTErr); //通信エラーを記録
            }));
        }

        /// <summary>
        /// Checks only the shape of the string: exactly six '-'-separated parts and not "-" itself.
        /// Example: "00-11-22-33-44-55" passes and "001122334455" fails. The parts are not checked,
        /// so "-----" also passes. A null argument throws.
        /// </summary>
        private bool MacOK(string txtMac)
        {
            bool bRet = true;

            if (txtMac.Split('-').Length!= 6)
            {
                bRet = false;
            }

            if (txtMac == "-")
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// 移送する
        /// </summary>
        private void MoveOn(bool bRet)
        {
            imgConnect.Visible = bRet;
            btnReset.Enabled = bRet;
        }

        /// <summary>
        /// バイト配列からハイフン区切りのMACアドレス文字列を作成する
        /// </summary>
        public static string MACMake(byte[] _byAdress)
        {
            // Needs at least six bytes; fewer throws, and extra bytes are ignored. Each byte
            // becomes two upper-case hex digits, so { 0x0A, 0x1B, ... } gives "0A-1B-...", the
            // form compared against stored MACs in the run-mode handler.
            return _byAdress[0].ToString("X2") + "-" + _byAdress[1].ToString("X2") + "-" + _byAdress[2].ToString("X2") + "-" + _byAdress[3].ToString("X2") + "-" + _byAdress[4].ToString("X2") + "-" + _byAdress[5].ToString("X2");
        }
    }
}
