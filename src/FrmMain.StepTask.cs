/*
 * Runs the step sequence of the selected model against networked I/O controllers, looping until
 * Common.m_bConnect goes false. Each outer iteration either waits for a start input or walks the
 * model's steps in order. A step is a group of connections, and each connection's watched input
 * must read on and then off before the grid selection moves to the next step. Every cycle sends
 * "@R01\r\n" to each connected controller, copies the replies into the shared SiO_IOData tables,
 * checks the start, reset and miss inputs, drives outputs through OUTPUT_Task and waits
 * CONNECT_DELAY milliseconds. Form updates such as btnSTART, lblCycleTime and LogSave go through
 * Invoke, and the finally block clears outputs and resets the TCP connections when the loop ends.
 */
#region using
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using C1.Win.C1FlexGrid;
#endregion

namespace AlreNix
{
    /// <summary>
    /// メイン画面（I/O設定ツール本体の起動画面）
    /// </summary>
    public partial class FrmMain : Form
    {
        #region メソッド

        #region メインタスク

        /// <summary>
        /// STEP処理
        /// </summary>
        private void StepTask()
        {
            // Everything after this point falls through to the finally block below, including
            // every early return taken on a disconnect.
            try
            {
                // When no connection is up at entry, nothing runs, but the finally block still
                // performs its cleanup poll and reset.
                if (Common.m_bConnect)
                {
                    // sw times one outer iteration and is shown as the cycle time while waiting
                    // for a start. Watch drives the fixed delay at the end of each cycle.
                    Stopwatch sw = new Stopwatch();
                    Stopwatch Watch = new Stopwatch();
                    // i is the model index in use. Loop marks a pass that was left early (reset,
                    // model change or miss move), so the next pass begins at once. EndAction marks
                    // a pass that ended without running its steps, so no finish is logged.
                    int i = 0;
                    bool Loop = false, EndAction = false;

                    // The m_Saisyo_In triple holds the model, step and connection indices of an
                    // input that cleared a miss. -1 in any of them means nothing is recorded, and
                    // every check below tests all three.
                    Common.m_Saisyo_In1 = -1;
                    Common.m_Saisyo_In2 = -1;
                    Common.m_Saisyo_In3 = -1;


                    // Each iteration is either one full pass over the model's steps or one polling
                    // cycle while waiting for a start, chosen by m_Start_Machi.
                    while (Common.m_bConnect)
                    {
                        sw.Restart();

                        // With m_Start_Machi false a pass runs. The else branch near the end only
                        // polls and watches the start input.
                        if (!Common.m_Start_Machi)
                        {
                            // Lamp1 is switched on and its watch restarted at the start of every
                            // pass. In this method it is switched off only when a completed pass
                            // finishes with Roop equal to 0.
                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFF = true;
                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFFWatch.Restart();


                            // Row-range selection lets StepSelectedChanged highlight all grid rows
                            // of the current step at once.
                            StepGrid.SelectionMode = SelectionModeEnum.RowRange;

                            //通電
                            try
                            {
                                // ModelGet runs before i is synced with Common.nStepModelNo, so
                                // the pass starts with the model index current after that call.
                                ModelGet();

                                if (i != Common.nStepModelNo) { i = Common.nStepModelNo; }

                                // An index past the end of lstSTEP_Connection skips the pass and
                                // sets EndAction through the else branch, so no finish is logged
                                // and the outer loop tries again.
                                if (i < m_CommonData.lstSTEP_Connection.Count)
                                {
                                    // Reset is called on every connection of every step of the
                                    // model before the first step. Because of this, no state left
                                    // by an earlier or abandoned pass decides a step in this one.
                                    for (int k = 0; k < m_CommonData.lstSTEP_Connection[i].Count; k++)
                                    {
                                        for (int p = 0; p < m_CommonData.lstSTEP_Connection[i][k].Count; p++)
                                        {
                                            m_CommonData.lstSTEP_Connection[i][k][p].Reset();
                                        }
                                    }
                                }
                                // cou is the grid row of the first connection of the current step.
                                // It starts at the first non-fixed row and advances by the step's
                                // size when the step completes. With one fixed row and steps of 3
                                // and 2 connections, step 0 covers rows 1 to 3 and step 1 covers
                                // rows 4 to 5.
                                int cou = StepGrid.Rows.Fixed;

                                if (i < m_CommonData.lstSTEP_Connection.Count)
                                {
                                    // k walks the steps in order. Model change, reset and miss
                                    // handling also reassign it and then leave through
                                    // m_ResetFlg_Nukeru.
                                    for (int k = 0; k < m_CommonData.lstSTEP_Connection[i].Count; k++)
                                    {
                                        // Start becomes true in the cycle loop once every
                                        // connection of step k is OK. That ends the cycle loop and
                                        // moves on to step k + 1.
                                        bool Start = false;
                                        StepSelectedChanged(StepGrid, cou, cou + m_CommonData.lstSTEP_Connection[i][k].Count - 1);
                                        // The output window is given the model name, the step
                                        // label and the first two non-fixed cells of the step's
                                        // first row.
                                        Common.frmOUTPUT.StepDisp(cmbModel.Text, lblSTEP.Text, CommonData.GridValueGet(StepGrid[cou, StepGrid.Cols.Fixed]), CommonData.GridValueGet(StepGrid[cou, StepGrid.Cols.Fixed + 1]));
                                        // m_delayWatch times from the start of this step. Each
                                        // connection is evaluated only once this exceeds its own
                                        // Delay.
                                        Common.m_delayWatch.Restart();

                                        //一番初めに確認する登録
                                        if (m_CommonData.ParaData.STEP == 1)
                                        {
                                            // With STEP equal to 1, every connection's STEPwatch
                                            // starts together here. Otherwise each starts later,
                                            // on the first cycle after its Delay has passed.
                                            for (int l = 0; l < m_CommonData.lstSTEP_Connection[i][k].Count; l++)
                                            {
                                                m_CommonData.lstSTEP_Connection[i][k][l].STEPwatch.Restart();
                                            }
                                        }

                                        //点滅にする場合 OFFする
                                        if (Common.Config.ONCOUNTMODE == 1)
                                        {
                                            // CountNow of each connection in the step goes back to
                                            // 0 at step entry only when ONCOUNTMODE is 1.
                                            for (int l = 0; l < m_CommonData.lstSTEP_Connection[i][k].Count; l++)
                                            {
                                                m_CommonData.lstSTEP_Connection[i][k][l].CountNow = 0;
                                            }
                                        }


                                        // One iteration is one cycle: poll, evaluate, drive
                                        // outputs, then wait CONNECT_DELAY. The loop ends when
                                        // Start is set, breaks out when m_ResetFlg_Nukeru is set,
                                        // or returns on a disconnect.
                                        while (true)
                                        {
                                            // i is brought up to date before ModelGet. As a
                                            // result, the check after ModelGet reacts only to a
                                            // change in nStepModelNo that appears across that
                                            // call.
                                            if (i != Common.nStepModelNo)
                                            {
                                                i = Common.nStepModelNo;
                                            }

                                            // The cycle time shown at the end of the cycle is
                                            // measured from here and so includes the CONNECT_DELAY
                                            // wait.
                                            Common.m_CycleTimeWatch.Restart();

                                            // A disconnect returns straight away, and the finally
                                            // block still runs.
                                            if (!Common.m_bConnect)
                                            {
                                                return;
                                            }

                                            ModelGet();

                                            // On a model change, OUTPUT_One(-1, -1) is called once
                                            // per connection of the current step and k is set to
                                            // the new model's step count. Loop and
                                            // m_ResetFlg_Nukeru then make the cycle and step loops
                                            // exit, so the next pass restarts with the new model
                                            // from its first step.
                                            if (i != Common.nStepModelNo)
                                            {
                                                for (int l = 0; l < m_CommonData.lstSTEP_Connection[i][k].Count; l++)
                                                {
                                                    OUTPUT_One(-1, -1);
                                                }

                                                i = Common.nStepModelNo;

                                                if (m_CommonData.lstSTEP_Connection.Count > i)
                                                {
                                                    k = m_CommonData.lstSTEP_Connection[i].Count;
                                                }
                                                Loop = true;
                                                Common.m_ResetFlg_Nukeru = true;
                                                break;
                                            }

                                            // Requests go to every connected controller first, and
                                            // replies are read in a second loop, so all
                                            // controllers are asked before any answer is awaited.
                                            // lnSentNo keeps the indices whose send succeeded, and
                                            // only those are read.
                                            List<int> lnSentNo = new List<int>();

                                            for (int l = 0; l < Common.m_arrStream.Count(); l++)
                                            {
                                                if (!Common.m_bConnect)
                                                {
                                                    return;
                                                }

                                                if (Common.m_MonitorMove[l].Connect)
                                                {
                                                    NetworkStream stream = Common.m_arrStream[l];

                                                    if (SendData_Rev(stream, "@R01\r\n", true, l))
                                                    {
                                                        lnSentNo.Add(l);
                                                    }

                                                }

                                            }

                                            // count2 counts the valid replies of this cycle and is
                                            // compared with the total number of streams below.
                                            int count2 = 0;

                                            for (int l = 0; l < lnSentNo.Count(); l++)
                                            {
                                                if (Common.m_MonitorMove[lnSentNo[l]].Connect)
                                                {
                                                    NetworkStream stream = Common.m_arrStream[lnSentNo[l]];

                                                    string res2 = RecieveData(stream, true, lnSentNo[l]);

                                                    // A reply counts only if it is non-empty and begins
                                                    // with "@R01". Characters 4 to 7 go to the
                                                    // controller's input table, and characters 8 to 11
                                                    // go to its output table in both SiO_IOData and
                                                    // SiO_IOData_Read, both chosen by the controller's
                                                    // SiONo. A reply shorter than 12 characters makes
                                                    // Substring throw, which ends the pass through the
                                                    // inner catch.
                                                    if (res2 != "" && res2.StartsWith("@R01"))
                                                    {
                                                        count2++;
                                                        stringTobool(res2.Substring(4, 4),
                                                        m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].INLampData);
                                                        stringTobool(res2.Substring(8, 4),
                                                        m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);

                                                        //読み込みも
                                                        stringTobool(res2.Substring(8, 4),
                                                        m_CommonData.SiO_IOData_Read[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);


                                                    }

                                                }

                                            }

                                            // Lamp4 is cleared and the alarm window closed only
                                            // when every stream in m_arrStream answered, including
                                            // those whose Connect flag is off. One silent or
                                            // disconnected controller leaves both as they were.
                                            if (count2 == Common.m_arrStream.Count())
                                            {
                                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF = false;
                                                this.Invoke((MethodInvoker)(() =>
                                                {
                                                    if (Common.m_frmAlarm != null)
                                                    {

                                                        Common.m_frmAlarm.Close();

                                                    }
                                                }));
                                            }

                                            //スタートを使った場合
                                            if (m_CommonData.ParaData.Start == 1)
                                            {
                                                // START_SiONo and START_INNo are 1-based numbers
                                                // held as text, so "1" and "3" address
                                                // SiO_IOData[0].INLampData[2]. Text that is not a
                                                // number makes int.Parse throw and ends the pass
                                                // through the inner catch.
                                                if (m_CommonData.SiO_IOData[int.Parse(m_CommonData.ParaData.START_SiONo) - 1].INLampData[int.Parse(m_CommonData.ParaData.START_INNo) - 1].ONOFF)
                                                {
                                                    // START_TurnON latches the input, so
                                                    // btnSTART.Checked toggles once per press. The latch
                                                    // clears only when the input reads off again.
                                                    if (!m_CommonData.ParaData.START_TurnON)
                                                    {
                                                        m_CommonData.ParaData.START_TurnON = true;

                                                        this.Invoke((MethodInvoker)(() =>
                                                        {
                                                            if (btnSTART.Checked)
                                                            {
                                                                btnSTART.Checked = false;
                                                            }
                                                            else
                                                            {
                                                                btnSTART.Checked = true;
                                                            }
                                                        }));
                                                    }
                                                }
                                                else
                                                {
                                                    m_CommonData.ParaData.START_TurnON = false;
                                                }
                                            }


                                            //条件を満たしているか
                                            if (!Common.m_StopFlg)
                                            {
                                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFF = false;

                                                if (!Common.m_bConnect)
                                                {
                                                    return;
                                                }

                                                // Connections are evaluated only while Lamp4 is off.
                                                // The poll above clears Lamp4 in a cycle where every
                                                // controller answered.
                                                if (!m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF)
                                                {

                                                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFF = false;

                                                    if (!Common.m_bConnect)
                                                    {
                                                        return;
                                                    }

                                                    // count_busy ends as the number of connections of
                                                    // step k that are already OK. When it equals the
                                                    // step's size, the step is complete.
                                                    int count_busy = 0;

                                                    // Each connection of step k is handled in turn.
                                                    // While a miss is pending (InMissLevel 1) and
                                                    // INMiss_Return is 1, no connection is evaluated and
                                                    // count_busy stays 0. In that state the step cannot
                                                    // complete until the return input clears the miss.
                                                    for (int l = 0; l < m_CommonData.lstSTEP_Connection[i][k].Count; l++)
                                                    {
                                                        //エラー機能1番違いと入力1      
                                                        if (Common.InMissLevel == 1 && m_CommonData.ParaData.INMiss_Return == 1)
                                                        {
                                                            //戻る入力を認識したら、一度OFF to  ON
                                                            if (m_CommonData.SiO_IOData[int.Parse(m_CommonData.ParaData.Miss_IN_Return_SiONo) - 1].INLampData[int.Parse(m_CommonData.ParaData.Miss_IN_Return_INNo) - 1].ONOFF)
                                                            {
                                                                // On the rising edge of the return input the miss is
                                                                // cleared: InMissLevel goes to 0, Lamp5 and its
                                                                // display go off, and INFALSE_RESET is logged. With
                                                                // INMiss_Move equal to 1 the pass is also abandoned,
                                                                // so the next pass starts again from step 0.
                                                                if (!m_CommonData.ParaData.Miss_IN_TurnON)
                                                                {

                                                                    m_CommonData.ParaData.Miss_IN_TurnON = true;
                                                                    Common.InMissLevel = 0;
                                                                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFF = false;
                                                                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = false;

                                                                    this.Invoke((MethodInvoker)(() =>
                                                                    {
                                                                        LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INFALSE_RESET);
                                                                    }));

                                                                    Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01409), Common.MessageType.Information);

                                                                    //戻るのワークを移動する
                                                                    if (m_CommonData.ParaData.INMiss_Move == 1)
                                                                    {

                                                                        k = m_CommonData.lstSTEP.Count - 1;
                                                                        Common.m_ResetFlg_Nukeru = true;
                                                                        Loop = true;
                                                                        break;
                                                                    }

                                                                }
                                                            }
                                                            else
                                                            {
                                                                // The latch clears when the return input reads off,
                                                                // so the next press counts as a new edge.
                                                                m_CommonData.ParaData.Miss_IN_TurnON = false;
                                                            }


                                                        }
                                                        else
                                                        {
                                                            // Outside return mode, the same latch is cleared
                                                            // once the return input reads off. The miss scan
                                                            // below uses this latch to excuse the return input
                                                            // while it is held.
                                                            if (m_CommonData.ParaData.Miss_IN_TurnON)
                                                            {
                                                                if (!m_CommonData.SiO_IOData[int.Parse(m_CommonData.ParaData.Miss_IN_Return_SiONo) - 1].INLampData[int.Parse(m_CommonData.ParaData.Miss_IN_Return_INNo) - 1].ONOFF)
                                                                {
                                                                    m_CommonData.ParaData.Miss_IN_TurnON = false;
                                                                }
                                                            }

                                                            // InputAgain is set when the input of a connection
                                                            // that is already OK reads on again. The check
                                                            // further down treats it as a miss.
                                                            bool InputAgain = false;
                                                            //配列に登録されている機器に変更があったか
                                                            Common.ModelaStepClass_Connection Data = m_CommonData.lstSTEP_Connection[i][k][l];
                                                            // Data.Delay is compared with the milliseconds since
                                                            // the step started. Before it has passed the
                                                            // connection is not examined, but it still counts
                                                            // toward count_busy if it is already OK.
                                                            if (Common.m_delayWatch.ElapsedMilliseconds > Data.Delay)
                                                            {

                                                                // STEPwatch is started here at the first evaluation
                                                                // unless the STEP setting already started it at step
                                                                // entry.
                                                                if (!m_CommonData.lstSTEP_Connection[i][k][l].STEPwatch.IsRunning)
                                                                {
                                                                    m_CommonData.lstSTEP_Connection[i][k][l].STEPwatch.Restart();
                                                                }


                                                                //ワーク有りかの判定を行ったか
                                                                if (!Data.OK)
                                                                {
                                                                    //in or not out？
                                                                    //notを選択した時、関数に入る前にnotから切り替え
                                                                    bool InOrOut = false;

                                                                    // Each connection passes in two phases. First its
                                                                    // input must read on, which sets ON; then it must
                                                                    // read off, which sets OFF and OK. InOrOut is the
                                                                    // level being awaited: true while ON is unset, false
                                                                    // afterwards.
                                                                    if (!Data.ON)
                                                                    {
                                                                        InOrOut = true;
                                                                    }

                                                                    bool Flg = false;

                                                                    // With STEPCond 0, each connection watches its own
                                                                    // input at SiONo and OUTNo. With STEPCond 1, all
                                                                    // connections watch one shared input given as
                                                                    // 1-based text. Any other value leaves Flg false, so
                                                                    // ON is never set.
                                                                    if (m_CommonData.ParaData.STEPCond == 0)
                                                                    {
                                                                        Flg = m_CommonData.SiO_IOData[Data.SiONo].INLampData[Data.OUTNo].ONOFF;

                                                                    }
                                                                    else if (m_CommonData.ParaData.STEPCond == 1)
                                                                    {
                                                                        Flg = m_CommonData.SiO_IOData[int.Parse(m_CommonData.ParaData.STEPCond_SiONo) - 1].INLampData[int.Parse(m_CommonData.ParaData.STEPCond_INNo) - 1].ONOFF;

                                                                    }

                                                                    // Trace: the input goes from off to on, Flg becomes
                                                                    // true and matches InOrOut true, so ON is set. On a
                                                                    // later cycle the input reads off, Flg false matches
                                                                    // InOrOut false, and OFF and OK are set. A level
                                                                    // that does not match leaves the connection
                                                                    // unchanged.
                                                                    if (Flg == InOrOut)
                                                                    {

                                                                        //true
                                                                        //最初は来てない
                                                                        if (!Data.ON)
                                                                        {
                                                                            Data.ON = true;

                                                                            // Reaching a connection's input while a miss is
                                                                            // pending clears the miss and logs the reset. It
                                                                            // also records the model, step and connection index
                                                                            // in the m_Saisyo_In triple. With INMiss_Move equal
                                                                            // to 1 the pass is abandoned, just as with the
                                                                            // return input.
                                                                            if (Common.InMissLevel == 1)
                                                                            {
                                                                                this.Invoke((MethodInvoker)(() =>
                                                                                {
                                                                                    LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INFALSE_RESET);
                                                                                }));

                                                                                Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01409), Common.MessageType.Information);

                                                                                Common.m_Saisyo_In1 = i;
                                                                                Common.m_Saisyo_In2 = k;
                                                                                Common.m_Saisyo_In3 = l;

                                                                                Common.InMissLevel = 0;
                                                                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFF = false;
                                                                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = false;

                                                                                //戻るのワークを移動する
                                                                                if (m_CommonData.ParaData.INMiss_Move == 1)
                                                                                {

                                                                                    k = m_CommonData.lstSTEP.Count - 1;
                                                                                    Common.m_ResetFlg_Nukeru = true;
                                                                                    Loop = true;
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }
                                                                        //入ってきてOFF
                                                                        else
                                                                        {
                                                                            if (Data.ON)
                                                                            {
                                                                                Data.OFF = true;
                                                                                Data.OK = true;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    //入力をした場合は、BUSYランプを点滅
                                                                    if (m_CommonData.ParaData.STEPCond == 0)
                                                                    {
                                                                        // Once a connection is OK, its own input reading on
                                                                        // again under STEPCond 0 sets InputAgain. Under
                                                                        // other STEPCond values this check does not apply.
                                                                        if (m_CommonData.SiO_IOData[Data.SiONo].INLampData[Data.OUTNo].ONOFF)
                                                                        {
                                                                            InputAgain = true;
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            if (Data.OK)
                                                            {
                                                                count_busy++;
                                                            }

                                                            // The recorded triple is cleared as soon as that
                                                            // input reads off. If the indices no longer fit the
                                                            // lists, for example after a model change, the
                                                            // exception is written to the console and the triple
                                                            // stays set.
                                                            if (Common.m_Saisyo_In1 != -1 && Common.m_Saisyo_In2 != -1 && Common.m_Saisyo_In3 != -1)
                                                            {
                                                                try
                                                                {
                                                                    if (!m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[Common.m_Saisyo_In1][Common.m_Saisyo_In2][Common.m_Saisyo_In3].SiONo].INLampData[m_CommonData.lstSTEP_Connection[Common.m_Saisyo_In1][Common.m_Saisyo_In2][Common.m_Saisyo_In3].OUTNo].ONOFF)
                                                                    {
                                                                        Common.m_Saisyo_In1 = -1;
                                                                        Common.m_Saisyo_In2 = -1;
                                                                        Common.m_Saisyo_In3 = -1;
                                                                    }

                                                                }
                                                                catch (System.Exception ex)
                                                                {
                                                                    Console.WriteLine(ex.Message);

                                                                }
                                                            }


                                                            //エラー待機
                                                            bool NoInput = true;
                                                            //INlampのForEachをした時に登録されていない入力があるか
                                                            for (int m = 0; m < m_CommonData.SiO_IOData.Count; m++)
                                                            {
                                                                // The miss scan looks at every on input of every
                                                                // used controller. Such an input first counts as
                                                                // unexpected and is then excused if it belongs to
                                                                // step k under STEPCond 0 or is the shared condition
                                                                // input under STEPCond 1. It is also excused if it
                                                                // is the start or reset input with that feature on,
                                                                // the held return input in return mode, or the
                                                                // recorded triple's input.
                                                                if (m_CommonData.SiO_IOData[m].bUsed)
                                                                {
                                                                    for (int o = 0; o < m_CommonData.SiO_IOData[m].INLampData.Count; o++)
                                                                    {
                                                                        if (m_CommonData.SiO_IOData[m].INLampData[o].ONOFF)
                                                                        {
                                                                            NoInput = false;

                                                                            //登録されているIOの入力か
                                                                            if (m_CommonData.ParaData.STEPCond == 0)
                                                                            {
                                                                                for (int p = 0; p < m_CommonData.lstSTEP_Connection[i][k].Count; p++)
                                                                                {
                                                                                    if (m == m_CommonData.lstSTEP_Connection[i][k][p].SiONo && o == m_CommonData.lstSTEP_Connection[i][k][p].OUTNo)
                                                                                    {
                                                                                        NoInput = true;
                                                                                        break;
                                                                                    }

                                                                                }
                                                                            }
                                                                            else if (m_CommonData.ParaData.STEPCond == 1)
                                                                            {
                                                                                // With STEPCond 1, the inputs of step k's own
                                                                                // connections are not excused; only the shared
                                                                                // condition input is.
                                                                                if (m == int.Parse(m_CommonData.ParaData.STEPCond_SiONo) - 1 && o == int.Parse(m_CommonData.ParaData.STEPCond_INNo) - 1)
                                                                                {
                                                                                    NoInput = true;
                                                                                }
                                                                            }

                                                                            //IN機能【起動】で起動IOの入力があったか
                                                                            if (m_CommonData.ParaData.Start == 1)
                                                                            {
                                                                                if (m == int.Parse(m_CommonData.ParaData.START_SiONo) - 1 && o == int.Parse(m_CommonData.ParaData.START_INNo) - 1)
                                                                                {
                                                                                    NoInput = true;
                                                                                }
                                                                            }

                                                                            //IN機能【リセット】でリセットIOの入力があったか
                                                                            if (m_CommonData.ParaData.Reset == 1)
                                                                            {
                                                                                if (m == int.Parse(m_CommonData.ParaData.RESET_SiONo) - 1 && o == int.Parse(m_CommonData.ParaData.RESET_INNo) - 1)
                                                                                {
                                                                                    NoInput = true;
                                                                                }
                                                                            }

                                                                            if (m_CommonData.ParaData.INMiss_Return == 1 && m_CommonData.ParaData.Miss_IN_TurnON)
                                                                            {
                                                                                if (m == int.Parse(m_CommonData.ParaData.Miss_IN_Return_SiONo) - 1 && o == int.Parse(m_CommonData.ParaData.Miss_IN_Return_INNo) - 1)
                                                                                {
                                                                                    NoInput = true;
                                                                                }
                                                                            }

                                                                            // The recorded triple's input is excused only when
                                                                            // INMiss_Move is 1 and INMiss_Return is 0.
                                                                            if (m_CommonData.ParaData.INMiss_Move == 1 && m_CommonData.ParaData.INMiss_Return == 0)
                                                                            {
                                                                                if (Common.m_Saisyo_In1 != -1 && Common.m_Saisyo_In2 != -1 && Common.m_Saisyo_In3 != -1)
                                                                                {
                                                                                    if (m == m_CommonData.lstSTEP_Connection[Common.m_Saisyo_In1][Common.m_Saisyo_In2][Common.m_Saisyo_In3].SiONo && o == m_CommonData.lstSTEP_Connection[Common.m_Saisyo_In1][Common.m_Saisyo_In2][Common.m_Saisyo_In3].OUTNo)
                                                                                    {
                                                                                        NoInput = true;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                        // This check runs for each input index, so one
                                                                        // unexpected on input, or InputAgain, sets
                                                                        // InMissLevel to 1. Only the change from another
                                                                        // level to 1 restarts m_StepMissWatch and Lamp5's
                                                                        // watch and writes INFALSE_SET, so a held miss is
                                                                        // logged once.
                                                                        if (!NoInput || InputAgain)
                                                                        {

                                                                            if (Common.InMissLevel != 1)
                                                                            {

                                                                                Common.m_StepMissWatch.Restart();

                                                                                this.Invoke((MethodInvoker)(() =>
                                                                                {
                                                                                    LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INFALSE_SET);
                                                                                }));

                                                                                Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01408), Common.MessageType.Information);

                                                                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFFWatch.Restart();

                                                                            }

                                                                            Common.InMissLevel = 1;

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        //スタートを使った場合
                                                        if (m_CommonData.ParaData.Start == 1 && CommonData.GridValueGet(m_CommonData.ParaData.START_SiONo) != "" && CommonData.GridValueGet(m_CommonData.ParaData.START_INNo) != "")
                                                        {
                                                            // This start check runs inside the connection loop.
                                                            // On a fresh press it logs INTRUE_STOP, and unless
                                                            // m_StopFlg is set it unchecks btnSTART and restarts
                                                            // Lamp2's watch. GridValueGet results are compared
                                                            // with empty text before int.Parse is reached.
                                                            if (m_CommonData.SiO_IOData[int.Parse(m_CommonData.ParaData.START_SiONo) - 1].INLampData[int.Parse(m_CommonData.ParaData.START_INNo) - 1].ONOFF)
                                                            {
                                                                if (!m_CommonData.ParaData.START_TurnON)
                                                                {
                                                                    m_CommonData.ParaData.START_TurnON = true;
                                                                    Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01405), Common.MessageType.Information);
                                                                    this.Invoke((MethodInvoker)(() =>
                                                                    {
                                                                        LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INTRUE_STOP);
                                                                    }));

                                                                    this.Invoke((MethodInvoker)(() =>
                                                                    {
                                                                        if (!Common.m_StopFlg)
                                                                        {
                                                                            btnSTART.Checked = false;
                                                                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFFWatch.Restart();
                                                                        }
                                                                    }));
                                                                }
                                                            }
                                                            else
                                                            {
                                                                m_CommonData.ParaData.START_TurnON = false;
                                                            }
                                                        }


                                                        //リセット機能をしようしたとき
                                                        if (m_CommonData.ParaData.Reset == 1 && CommonData.GridValueGet(m_CommonData.ParaData.RESET_SiONo) != "" && CommonData.GridValueGet(m_CommonData.ParaData.RESET_INNo) != "")
                                                        {

                                                            // A press of the reset input, seen once per press
                                                            // through RESET_TurnON, logs INTRUE_RESET, clears
                                                            // Lamp5 on the UI thread and sets InMissLevel to 0.
                                                            // It then abandons the pass, so the next pass starts
                                                            // from step 0 with freshly reset connections.
                                                            if (m_CommonData.SiO_IOData[int.Parse(m_CommonData.ParaData.RESET_SiONo) - 1].INLampData[int.Parse(m_CommonData.ParaData.RESET_INNo) - 1].ONOFF)
                                                            {
                                                                if (!m_CommonData.ParaData.RESET_TurnON)
                                                                {
                                                                    m_CommonData.ParaData.RESET_TurnON = true;

                                                                    Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01077), Common.MessageType.Information);

                                                                    this.Invoke((MethodInvoker)(() =>
                                                                    {
                                                                        LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INTRUE_RESET);
                                                                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = false;
                                                                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFF = false;
                                                                        OUTPUTDisp();

                                                                    }));

                                                                    // リセットのワークを移動させない
                                                                    Common.InMissLevel = 0;
                                                                    Common.m_ResetFlg_Nukeru = true;

                                                                    k = m_CommonData.lstSTEP.Count - 1;
                                                                    Loop = true;
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                m_CommonData.ParaData.RESET_TurnON = false;
                                                            }
                                                        }

                                                        //リセットボタン
                                                        if (Common.m_ResetFlg)
                                                        {
                                                            // m_ResetFlg is consumed here: it is cleared,
                                                            // RESET_TurnOFF is set, the reset is logged and the
                                                            // pass is abandoned as with the reset input. Unlike
                                                            // the reset input, it leaves InMissLevel and Lamp5
                                                            // unchanged.
                                                            Common.m_ResetFlg = false;
                                                            m_CommonData.ParaData.RESET_TurnOFF = true;

                                                            Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01077), Common.MessageType.Information);

                                                            this.Invoke((MethodInvoker)(() =>
                                                            {
                                                                LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INTRUE_RESET);
                                                            }));




                                                            // リセットのワークを移動させない
                                                            Common.m_ResetFlg_Nukeru = true;
                                                            k = m_CommonData.lstSTEP.Count - 1;
                                                            Loop = true;
                                                            break;
                                                        }
                                                    }

                                                    // The breaks above leave only the connection loop.
                                                    // This break leaves the cycle loop, and the check
                                                    // after the cycle loop leaves the step loop.
                                                    if (Common.m_ResetFlg_Nukeru)
                                                    {
                                                        break;
                                                    }

                                                    // OUTPUT_Task runs for step k every cycle while k is
                                                    // within the model's step count. An exception from
                                                    // it is logged, and the cycle goes on.
                                                    if (m_CommonData.lstSTEP_Connection[i].Count > k)
                                                    {
                                                        //出力
                                                        try
                                                        {
                                                            OUTPUT_Task(i, k);
                                                        }
                                                        catch (System.Exception ex)
                                                        {
                                                            Common.frmOUTPUT.LogOut("STEP_Task " + ex.Message, Common.MessageType.Error);
                                                        }


                                                        // When every connection is OK the step is complete.
                                                        // Start ends the cycle loop, and cou moves past this
                                                        // step's rows, for example from 1 to 4 for a
                                                        // three-connection step.
                                                        if (count_busy == m_CommonData.lstSTEP_Connection[i][k].Count)
                                                        {
                                                            Start = true;
                                                            cou += count_busy;
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    // While a controller is lost the step waits, but Lamp4 still goes out to the others.
                                                    OUTPUT_Task(i, k);
                                                }

                                            }
                                            else
                                            {
                                                // While stopped, Lamp2 stays on and OUTPUT_Task
                                                // still runs for step k, but nothing is evaluated.
                                                // Of the reset sources, only the reset button is
                                                // handled in this branch.
                                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFF = true;

                                                OUTPUT_Task(i, k);

                                                if (Common.m_ResetFlg)
                                                {
                                                    Common.m_ResetFlg = false;
                                                    m_CommonData.ParaData.RESET_TurnOFF = true;

                                                    Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01077), Common.MessageType.Information);

                                                    this.Invoke((MethodInvoker)(() =>
                                                    {
                                                        LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INTRUE_RESET);
                                                    }));




                                                    // リセットのワークを移動させない
                                                    Common.m_ResetFlg_Nukeru = true;
                                                    k = m_CommonData.lstSTEP.Count - 1;
                                                    Loop = true;
                                                    break;
                                                }

                                                if (Common.m_ResetFlg_Nukeru)
                                                {
                                                    break;
                                                }
                                            }


                                            // OUTPUTDisp runs once per cycle, after the cycle's
                                            // outputs have been decided.
                                            OUTPUTDisp();

                                            // The wait spins on Watch without sleeping until
                                            // CONNECT_DELAY milliseconds have passed. One cycle
                                            // therefore lasts at least that long plus the poll
                                            // time.
                                            Watch.Restart();
                                            do
                                            {
                                            }
                                            while (Watch.ElapsedMilliseconds < Common.Config.CONNECT_DELAY);

                                            // lblCycleTime shows the milliseconds since
                                            // m_CycleTimeWatch was restarted at the top of this
                                            // cycle.
                                            this.Invoke((MethodInvoker)(() =>
                                            {
                                                lblCycleTime.Text = Common.m_CycleTimeWatch.ElapsedMilliseconds.ToString();
                                            }));

                                            if (Start)
                                            {
                                                break;
                                            }
                                        }


                                        // A pass left early skips the step log below and exits the
                                        // step loop.
                                        if (Common.m_ResetFlg_Nukeru)
                                        {
                                            break;
                                        }

                                        //登録してある行を更新していく
                                        int kaisu = StepGrid.Row;
                                        // After each completed step, the current grid row is
                                        // logged with comment code 0. The row is read into kaisu
                                        // before Invoke, so the lambda logs the value read here.
                                        this.Invoke((MethodInvoker)(() =>
                                        {
                                            LogSave((int)cmbModel.Info, kaisu, 0);
                                        }));



                                        if (k != m_CommonData.lstSTEP_Connection[i].Count - 1)
                                        {
                                            kaisu += 1;
                                        }
                                    }

                                    // A model with no steps runs no step loop. It is marked
                                    // EndAction and does one poll timed by sw2, so no finish is
                                    // logged. The outer loop then repeats that poll without a
                                    // CONNECT_DELAY wait.
                                    if (m_CommonData.lstSTEP_Connection[i].Count == 0)
                                    {
                                        EndAction = true;

                                        //登録機器がない場合モニタ通信
                                        Stopwatch sw2 = new Stopwatch();
                                        sw2.Restart();

                                        List<int> lnSentNo = new List<int>();

                                        for (int l = 0; l < Common.m_arrStream.Count(); l++)
                                        {
                                            if (!Common.m_bConnect)
                                            {
                                                return;
                                            }

                                            if (Common.m_MonitorMove[l].Connect)
                                            {
                                                NetworkStream stream = Common.m_arrStream[l];

                                                if (SendData_Rev(stream, "@R01\r\n", true, l))
                                                {
                                                    lnSentNo.Add(l);
                                                }

                                            }

                                        }

                                        int count2 = 0;

                                        for (int l = 0; l < lnSentNo.Count(); l++)
                                        {
                                            if (Common.m_MonitorMove[lnSentNo[l]].Connect)
                                            {
                                                NetworkStream stream = Common.m_arrStream[lnSentNo[l]];

                                                string res2 = RecieveData(stream, true, lnSentNo[l]);

                                                if (res2 != "" && res2.StartsWith("@R01"))
                                                {
                                                    count2++;
                                                    stringTobool(res2.Substring(4, 4),
                                                    m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].INLampData);
                                                    stringTobool(res2.Substring(8, 4),
                                                    m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);

                                                    //読み込みも
                                                    stringTobool(res2.Substring(8, 4),
                                                    m_CommonData.SiO_IOData_Read[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);


                                                }
                                            }
                                        }

                                        if (count2 == Common.m_arrStream.Count())
                                        {
                                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF = false;
                                            this.Invoke((MethodInvoker)(() =>
                                            {
                                                if (Common.m_frmAlarm != null)
                                                {

                                                    Common.m_frmAlarm.Close();

                                                }
                                            }));
                                        }

                                        this.Invoke((MethodInvoker)(() =>
                                        {
                                            lblCycleTime.Text = sw2.ElapsedMilliseconds.ToString();
                                        }));
                                    }
                                }
                                else
                                {
                                    EndAction = true;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // A run that failed is not logged or signalled as finished.
                                Common.frmOUTPUT.LogOut("STEP_Task " + ex.Message, Common.MessageType.Error);
                                EndAction = true;
                            }

                            // m_ResetFlg_Nukeru only carries an early exit out of the nested
                            // loops, so it is cleared before the next pass. Loop still records
                            // that the pass was left early.
                            if (Common.m_ResetFlg_Nukeru)
                            {
                                Common.m_ResetFlg_Nukeru = false;
                            }

                            //工程通り終わったら抜ける
                            if (!Loop)
                            {
                                // A pass left early (Loop) clears Loop and restarts at once. A
                                // pass that ended without running (EndAction) clears that flag and
                                // repeats. A completed pass logs STEP_FINISH and, with Roop 0,
                                // finishes and returns to waiting; with any other Roop value the
                                // next pass starts straight away.
                                if (!EndAction)
                                {

                                    Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01499), Common.MessageType.Information);

                                    this.Invoke((MethodInvoker)(() =>
                                    {
                                        LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.STEP_FINISH);
                                    }));


                                    // The finish phase turns Lamp1 off and Lamp3 on, then holds
                                    // Lamp3 for OnTime milliseconds, polling and driving the
                                    // outputs of step 0 each round.
                                    if (m_CommonData.ParaData.Roop == 0)
                                    {
                                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFF = false;
                                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFF = true;

                                        Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo((int)TXTNo.N01500), Common.MessageType.Information);

                                        OUTPUT_Task(i, 0);
                                        OUTPUTDisp();

                                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFFWatch.Restart();


                                        Stopwatch set = new Stopwatch();
                                        set.Start();


                                        // OnTime is text and is parsed on every round. A
                                        // disconnect seen here ends the hold with break, while one
                                        // found during the poll returns directly to the finally
                                        // block.
                                        while (set.ElapsedMilliseconds < int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OnTime))
                                        {

                                            if (!Common.m_bConnect)
                                            {
                                                break;
                                            }


                                            //モニタ通信
                                            List<int> lnSentNo = new List<int>();

                                            for (int l = 0; l < Common.m_arrStream.Count(); l++)
                                            {
                                                if (!Common.m_bConnect)
                                                {
                                                    return;
                                                }

                                                if (Common.m_MonitorMove[l].Connect)
                                                {
                                                    NetworkStream stream = Common.m_arrStream[l];

                                                    if (SendData_Rev(stream, "@R01\r\n", true, l))
                                                    {
                                                        lnSentNo.Add(l);
                                                    }

                                                }

                                            }

                                            int count2 = 0;

                                            for (int l = 0; l < lnSentNo.Count(); l++)
                                            {
                                                if (Common.m_MonitorMove[lnSentNo[l]].Connect)
                                                {
                                                    NetworkStream stream = Common.m_arrStream[lnSentNo[l]];

                                                    string res2 = RecieveData(stream, true, lnSentNo[l]);

                                                    if (res2 != "" && res2.StartsWith("@R01"))
                                                    {
                                                        count2++;
                                                        stringTobool(res2.Substring(4, 4),
                                                        m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].INLampData);
                                                        stringTobool(res2.Substring(8, 4),
                                                        m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);

                                                        //読み込みも
                                                        stringTobool(res2.Substring(8, 4),
                                                        m_CommonData.SiO_IOData_Read[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);


                                                    }

                                                }

                                            }

                                            if (count2 == Common.m_arrStream.Count())
                                            {
                                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF = false;
                                                this.Invoke((MethodInvoker)(() =>
                                                {
                                                    if (Common.m_frmAlarm != null)
                                                    {

                                                        Common.m_frmAlarm.Close();

                                                    }
                                                }));
                                            }


                                            // Lamp3 is forced on every round and, when its SiONo
                                            // and OUTNo are set, mirrored to that 1-based physical
                                            // output. The blink check below may turn both off
                                            // again in the same round.
                                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OnOffDisp = true;
                                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFF = true;

                                            if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OUTNo) != "")
                                            {
                                                m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OUTNo) - 1].ONOFF = true;
                                            }


                                            // Blinking follows Lamp3's ONOFFWatch: on up to
                                            // Blinking_ON ms, off until Blinking_ON plus
                                            // Blinking_OFF, then the watch restarts. With 500 and
                                            // 300 the lamp is on from 0 to 500 ms and off from 500
                                            // to 800 ms, and the cycle repeats after 800 ms.
                                            if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking)
                                            {
                                                if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking_ON) && m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFFWatch.ElapsedMilliseconds < int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking_OFF))
                                                {
                                                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OnOffDisp = false;
                                                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFF = false;

                                                    if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OUTNo) != "")
                                                    {
                                                        m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OUTNo) - 1].ONOFF = false;
                                                    }
                                                }
                                                else if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking_OFF))
                                                {
                                                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFFWatch.Restart();
                                                }

                                            }


                                            // This hold sleeps for CONNECT_DELAY between rounds,
                                            // unlike the step cycle, which spins.
                                            Thread.Sleep(Common.Config.CONNECT_DELAY);



                                            OUTPUT_Task(i, 0);
                                            OUTPUTDisp();
                                        }

                                        // Lamp3 is switched off and pushed out through OUTPUT_Task
                                        // before the flags return to waiting.
                                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].ONOFF = false;
                                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OnOffDisp = false;
                                        OUTPUT_Task(i, 0);
                                        OUTPUTDisp();


                                        // m_Start_Machi true and m_StopFlg false send the next
                                        // outer iteration to the waiting branch. btnSTART is
                                        // unchecked and relabelled on the UI thread.
                                        Common.m_Start_Machi = true;
                                        Common.m_StopFlg = false;
                                        this.Invoke((MethodInvoker)(() =>
                                        {
                                            btnSTART.Checked = false;
                                            btnSTART.Text = LanguageNo((int)TXTNo.N01389);

                                        }));


                                        Common.m_StopFlg = false;
                                        Common.m_Start_Machi = true;

                                    }
                                }
                                else
                                {
                                    EndAction = false;
                                }
                            }
                            else
                            {
                                Loop = false;
                            }

                        }
                        else
                        {
                            // While waiting, each iteration polls all controllers the same way as
                            // a step cycle and watches the start input, but runs no step logic.
                            List<int> lnSentNo = new List<int>();

                            for (int l = 0; l < Common.m_arrStream.Count(); l++)
                            {
                                if (!Common.m_bConnect)
                                {
                                    return;
                                }

                                if (Common.m_MonitorMove[l].Connect)
                                {
                                    NetworkStream stream = Common.m_arrStream[l];

                                    if (SendData_Rev(stream, "@R01\r\n", true, l))
                                    {
                                        lnSentNo.Add(l);
                                    }

                                }

                            }

                            int count2 = 0;

                            for (int l = 0; l < lnSentNo.Count(); l++)
                            {
                                if (Common.m_MonitorMove[lnSentNo[l]].Connect)
                                {
                                    NetworkStream stream = Common.m_arrStream[lnSentNo[l]];

                                    string res2 = RecieveData(stream, true, lnSentNo[l]);

                                    if (res2 != "" && res2.StartsWith("@R01"))
                                    {
                                        count2++;
                                        stringTobool(res2.Substring(4, 4),
                                        m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].INLampData);
                                        stringTobool(res2.Substring(8, 4),
                                        m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);

                                        //読み込みも
                                        stringTobool(res2.Substring(8, 4),
                                        m_CommonData.SiO_IOData_Read[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);


                                    }
                                }
                            }

                            if (count2 == Common.m_arrStream.Count())
                            {
                                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF = false;
                                this.Invoke((MethodInvoker)(() =>
                                {
                                    if (Common.m_frmAlarm != null)
                                    {

                                        Common.m_frmAlarm.Close();

                                    }
                                }));
                            }


                            //スタートを使った場合
                            if (m_CommonData.ParaData.Start == 1)
                            {
                                // A fresh press of the start input begins a run: the form switches
                                // into its running look, m_StepStart is restarted and
                                // m_Start_Machi is cleared, so the next outer iteration starts a
                                // pass. This branch takes a start from the input only when
                                // ParaData.Start is 1.
                                if (m_CommonData.SiO_IOData[int.Parse(m_CommonData.ParaData.START_SiONo) - 1].INLampData[int.Parse(m_CommonData.ParaData.START_INNo) - 1].ONOFF)
                                {
                                    if (!m_CommonData.ParaData.START_TurnON)
                                    {
                                        m_CommonData.ParaData.START_TurnON = true;
                                        this.Invoke((MethodInvoker)(() =>
                                        {
                                            btnSTART.Text = LanguageNo((int)TXTNo.N01405);
                                            btnSTART.Checked = true;
                                            btnReset.Enabled = true;
                                            Common.frmOUTPUT.Show();
                                            lblSTEP.BackColor = Color.White;
                                            grpTEST.Enabled = false;
                                            grpTEST.BackColor = Color.LightGray;
                                            lblTest.BackColor = Color.LightGray;

                                        }));

                                        Common.m_StepStart.Restart();

                                        Common.m_Start_Machi = false;
                                    }
                                }
                                else
                                {
                                    m_CommonData.ParaData.START_TurnON = false;
                                }
                            }


                            // The wait is the same spin as in a step cycle. lblCycleTime then
                            // shows the whole waiting iteration, timed by sw from the top of the
                            // outer loop.
                            Watch.Restart();
                            do
                            {
                            }
                            while (Watch.ElapsedMilliseconds < Common.Config.CONNECT_DELAY);

                            this.Invoke((MethodInvoker)(() =>
                            {
                                lblCycleTime.Text = sw.ElapsedMilliseconds.ToString();
                            }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner try, such as an int.Parse failure in the waiting
                // branch, end the whole loop. They are logged, and the finally block runs.
                Common.frmOUTPUT.LogOut("STEP_Task " + ex.Message, Common.MessageType.Error);
            }
            finally
            {
                // The finally block runs on every exit. It shows a message window, polls once more
                // regardless of m_bConnect, then switches outputs off and resets the connections.
                FrmMessage frmMessage = new FrmMessage();

                this.Invoke((MethodInvoker)(() =>
                {
                    frmMessage.Message = LanguageNo((int)TXTNo.N01135);
                    frmMessage.Show();
                    frmMessage.Refresh();
                }));

                List<int> lnSentNo = new List<int>();

                for (int l = 0; l < Common.m_arrStream.Count(); l++)
                {
                    if (Common.m_MonitorMove[l].Connect)
                    {
                        NetworkStream stream = Common.m_arrStream[l];

                        if (SendData_Rev(stream, "@R01\r\n", true, l))
                        {
                            lnSentNo.Add(l);
                        }

                    }

                }

                int count2 = 0;

                // Indices at or past lnSentNo's count are skipped, so only controllers whose send
                // succeeded are read.
                for (int l = 0; l < Common.m_arrStream.Count(); l++)
                {
                    if (lnSentNo.Count > l)
                    {
                        if (Common.m_MonitorMove[lnSentNo[l]].Connect)
                        {
                            NetworkStream stream = Common.m_arrStream[lnSentNo[l]];

                            string res2 = RecieveData(stream, true, lnSentNo[l]);

                            if (res2 != "" && res2.StartsWith("@R01"))
                            {
                                count2++;
                                stringTobool(res2.Substring(4, 4),
                                m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].INLampData);
                                stringTobool(res2.Substring(8, 4),
                                m_CommonData.SiO_IOData[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);

                                //読み込みも
                                stringTobool(res2.Substring(8, 4),
                                m_CommonData.SiO_IOData_Read[Common.m_MonitorMove[lnSentNo[l]].SiONo].OUTlampData);


                            }
                        }
                    }
                }

                // As in the loop, Lamp4 and the alarm window change only when every stream
                // answered this final poll.
                if (count2 == Common.m_arrStream.Count())
                {
                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF = false;
                    this.Invoke((MethodInvoker)(() =>
                    {
                        if (Common.m_frmAlarm != null)
                        {

                            Common.m_frmAlarm.Close();

                        }
                    }));
                }


                // OUTPUT_One(-1, -1) is the same call used when the model changes during a pass.
                OUTPUT_One(-1, -1);

                //ランプLamp
                Common.frmOUTPUT.LabelColorChanged(0, false);
                Common.frmOUTPUT.LabelColorChanged(1, false);
                Common.frmOUTPUT.LabelColorChanged(2, false);
                Common.frmOUTPUT.LabelColorChanged(3, false);
                Common.frmOUTPUT.LabelColorChanged(4, false);
                Common.frmOUTPUT.LabelColorChanged(5, false);

                // The 200 ms pause separates the last output and label changes from TcpIpReset.
                Thread.Sleep(200);

                TcpIpReset();

                // The step display is cleared and the message window closed only after TcpIpReset
                // has returned.
                this.Invoke((MethodInvoker)(() =>
                {
                    Common.frmOUTPUT.StepDisp("", "", "", "");
                    frmMessage.Close();
                }));
            }
        }


        #endregion

        #endregion
    }
}
