/*
 * Drives the digital outputs of the connected I/O units and the lamp indicators on the output
 * form, and handles the start/stop and reset buttons. OUTPUT_Task and OUTPUT_One first rebuild the
 * desired state in m_CommonData.SiO_IOData from scratch. They then compare each connected unit's
 * 16 desired bits with the last read state in SiO_IOData_Read and write only the units that
 * differ, as "@W03" plus four hex digits, reading all replies after all writes. stringTobool
 * decodes the same hex layout back into bits. The button handlers set the shared flags
 * m_Start_Machi, m_StopFlg, m_ResetFlg and InMissLevel and restart the stopwatches that
 * OUTPUT_Task reads to time step lamps and blinking.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Collections.Concurrent;
using C1.Win.C1FlexGrid;

namespace AlreNix
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Pushes the display flag OnOffDisp of the six entries lstOUT[0] to lstOUT[5] to the
        /// output form's labels, using the same index for the list entry and the label. It reads
        /// lstOUT as it stands, so it shows whatever OUTPUT_Task or the button handlers last stored
        /// there.
        /// </summary>
        private void OUTPUTDisp()
        {
            Common.frmOUTPUT.LabelColorChanged(2, m_CommonData.lstOUT[2].OnOffDisp);

            Common.frmOUTPUT.LabelColorChanged(0, m_CommonData.lstOUT[0].OnOffDisp);

            Common.frmOUTPUT.LabelColorChanged(4, m_CommonData.lstOUT[4].OnOffDisp);

            Common.frmOUTPUT.LabelColorChanged(3, m_CommonData.lstOUT[3].OnOffDisp);

            Common.frmOUTPUT.LabelColorChanged(1, m_CommonData.lstOUT[1].OnOffDisp);

            Common.frmOUTPUT.LabelColorChanged(5, m_CommonData.lstOUT[5].OnOffDisp);
        }

        /// <summary>
        /// Selects column 1 of rows nRow to nRowCel in the given grid and shows nRow as the current
        /// step number. When called from a worker thread it re-enters itself on the UI thread
        /// through Invoke and waits for that call to finish.
        /// </summary>
        private void StepSelectedChanged(C1FlexGrid fgd, int nRow, int nRowCel)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new StepSelectedDelegate(StepSelectedChanged), fgd, nRow, nRowCel);
                return;
            }
            // m_RowFlag is raised only around the Select call, so any code reading it while the
            // grid's selection changes sees it set, and sees it cleared once the selection is
            // done.
            Common.m_RowFlag = true;
            fgd.Select(nRow, 1, nRowCel, 1);
            lblSTEP.Text = nRow.ToString();
            Common.m_RowFlag = false;
        }

        /// <summary>
        /// Copies the model selected in cmbModel into the shared Common.nStepModelNo; the read is
        /// marshalled to the UI thread through Invoke because cmbModel is a control owned by that
        /// thread.
        /// </summary>
        private void ModelGet()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ModelGetDelegate(ModelGet));
                return;
            }

            Common.nStepModelNo = (int)cmbModel.Info;

        }

        #region 出力処理(OUT 指定)
        /// <summary>
        /// Sets exactly one output on and all others off, then writes only the units whose desired
        /// bits differ from their last read state. Sio and OUT are 1-based, so OUTPUT_One(2, 3)
        /// sets SiO_IOData[1].OUTlampData[2]. Passing -1 for either leaves every output off, which
        /// switches off all outputs on each connected unit that currently reads any bit on.
        /// </summary>
        private void OUTPUT_One(int Sio, int OUT)
        {

            //20230424126-006_No012 CHG
            for (int i = 0; i < m_CommonData.SiO_IOData.Count; i++)
            {
                // Every call starts from all outputs off, so an output set by an earlier call does
                // not survive.
                m_CommonData.SiO_IOData[i].OUTClear();
            }

            if (Sio != -1 && OUT != -1)
            {
                m_CommonData.SiO_IOData[Sio - 1].OUTlampData[OUT - 1].ONOFF = true;
            }

            // The bit accumulator and its position are reset after every fourth bit, so each
            // unit's 16 bits start from zero even though the variables outlive the unit loop.
            int iBitCount = 0;
            int iBYTECount = 0;
            List<int> lnSioNo = new List<int>();
            // m_arrStream and m_MonitorMove share the index j: stream j talks to the unit whose
            // data sits at SiO_IOData[m_MonitorMove[j].SiONo], an index used 0-based here unlike
            // the 1-based Sio argument.
            for (int j = 0; j < Common.m_arrStream.Count(); j++)
            {
                System.Text.StringBuilder sbCommand = new StringBuilder();

                // Units whose monitor entry is not connected are neither compared nor written.
                if (Common.m_MonitorMove[j].Connect)
                {
                    bool bOutCheck = true;
                    // One mismatching bit is enough to rewrite the whole unit, and a unit already
                    // matching gets no command at all.
                    for (int iBit = 0; iBit < 16; iBit++)
                    {
                        if (m_CommonData.SiO_IOData[Common.m_MonitorMove[j].SiONo].OUTlampData[iBit].ONOFF != m_CommonData.SiO_IOData_Read[Common.m_MonitorMove[j].SiONo].OUTlampData[iBit].ONOFF)
                        {
                            bOutCheck = false;
                            break;
                        }
                    }

                    if (!bOutCheck)
                    {
                        lnSioNo.Add(j);
                        // Packs the 16 bits into four hex digits, lowest output first, with bit 0
                        // of each digit being the lowest output of its group of four. Example:
                        // outputs 0 and 5 on give digits 1, 2, 0, 0, so the command is "@W031200".
                        for (int ii = 0; ii < 16; ii++)
                        {
                            if (m_CommonData.SiO_IOData[Common.m_MonitorMove[j].SiONo].OUTlampData[ii].ONOFF)
                            {
                                iBitCount |= (1 << iBYTECount);
                            }
                            iBYTECount++;
                            if ((ii + 1) % 4 == 0 && ii != 0)
                            {
                                // The format "X1" gives one upper-case hex digit for the values 0
                                // to 15 a group of four bits can reach.
                                sbCommand.Append(iBitCount.ToString("X" + 1));
                                iBYTECount = 0;
                                iBitCount = 0;
                            }
                        }
                        NetworkStream ns = Common.m_arrStream[j];
                        // All changed units are written before any reply is read, so the units
                        // answer in parallel rather than one round trip at a time. A unit whose
                        // send failed is not waited on.
                        if (!SendData_Rev(ns, "@W03" + sbCommand.ToString() + "\r\n", true, j))
                        {
                            lnSioNo.Remove(j);
                        }
                    }
                }
            }

            // Reads one reply per written unit in send order; a reply not starting with "@W03" is
            // only logged to the console, with no retry and no change to the stored state.
            for (int k = 0; k < lnSioNo.Count; k++)
            {
                NetworkStream ns = Common.m_arrStream[lnSioNo[k]];
                //20230418 126-006_No013 CHG 応答確認 
                string ss = RecieveData(ns, true, lnSioNo[k]);
                if (!ss.StartsWith("@W03"))
                {
                    Console.WriteLine("NG");
                }
            }
        }
        #endregion

        #region 出力処理TASK
        /// <summary>
        /// Rebuilds every output for step nStep of model nStepModelNo and then writes the changed
        /// units, so its blinking and counting only advance when it is called again. Later blocks
        /// override bits set by earlier ones, so their order matters: step connections first, then
        /// step-wait blinking and the InMiss overrides, then the lamps in lstOUT, then the
        /// write-out.
        /// </summary>
        private void OUTPUT_Task(int nStepModelNo, int nStep)
        {
            #region OUT待ち判定　【Step】（点滅以外の場合）
            // 出力処理
            for (int i = 0; i < m_CommonData.SiO_IOData.Count; i++)
            {
                // All outputs are cleared first, so an output stays on only if one of the blocks
                // below sets it again during this call.
                m_CommonData.SiO_IOData[i].OUTClear();
            }
            // Each connection names a unit SiONo and output OUTNo, both used directly as 0-based
            // indexes into SiO_IOData.
            for (int j = 0; j < m_CommonData.lstSTEP_Connection[nStepModelNo][nStep].Count; j++)
            {
                // A connection switches on only once the shared m_delayWatch has run past its own
                // Delay in milliseconds; before that its output stays off from the clear above,
                // though the step-wait and InMiss blocks below still run for it.
                if (Common.m_delayWatch.ElapsedMilliseconds > m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].Delay)
                {
                    m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = true;

                    // A connection marked OK is driven off even after its delay has passed.
                    if (m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OK)
                    {
                        m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = false;
                    }
                    else
                    {
                        // In count mode 1 with a positive Count the output toggles once per call
                        // for (Count - 1) * 2 calls and then stays on, giving Count on phases in
                        // all. Example with Count 3: CountNow 0 to 3 give on, off, on, off over
                        // four calls, and from the fifth call the output stays on; with Count 1 it
                        // is on at once.
                        if (Common.Config.ONCOUNTMODE == 1 && m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].Count > 0)
                        {
                            if (m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].CountNow < (m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].Count - 1) * 2)
                            {
                                if (m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].CountNow % 2 == 0)
                                {
                                    m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = true;
                                }
                                else
                                {
                                    m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = false;
                                }
                                // CountNow is stored on the connection, so the progress carries
                                // over between calls and is not reset in this method.
                                m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].CountNow++;
                            }
                            else
                            {
                                m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = true;
                            }
                        }
                    }
                }

                // ステップ待ち処理
                if (m_CommonData.ParaData.STEP == 1 && Common.Config.ONCOUNTMODE != 1)
                {
                    //20230308126-006_No006 ADD
                    if (!(Common.InMissLevel == 1 && m_CommonData.ParaData.INMiss_STEP == 1))
                    {
                        // Step-wait blinking on the per-connection STEPwatch: the output keeps the
                        // state set above for the first STEP_ON ms, is forced off until STEP_ON +
                        // STEP_OFF ms, then the watch restarts. Example STEP_ON 500, STEP_OFF 300:
                        // on 0 to 500, off 500 to 800, new cycle after 800; at exactly 500 or 800
                        // ms neither branch applies. Both values are parsed on every call, so a
                        // non-numeric value throws FormatException out of this method.
                        if (m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].STEPwatch.ElapsedMilliseconds > int.Parse(m_CommonData.ParaData.STEP_ON)
                            && m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].STEPwatch.ElapsedMilliseconds < int.Parse(m_CommonData.ParaData.STEP_ON) + int.Parse(m_CommonData.ParaData.STEP_OFF))
                        {
                            // STEP_Disp is only cleared here, during the off window.
                            m_CommonData.ParaData.STEP_Disp = false;
                            m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = false;
                        }
                        else if (m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].STEPwatch.ElapsedMilliseconds > int.Parse(m_CommonData.ParaData.STEP_ON) + int.Parse(m_CommonData.ParaData.STEP_OFF))
                        {
                            m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].STEPwatch.Restart();
                        }
                    }
                }
                //20220511 WORK STEP待ち機能追加
                if (Common.InMissLevel == 1)
                {
                    // InMissLevel 1 overrides the step outputs in one of three ways chosen by
                    // ParaData.INMiss_STEP: 1 blinks them on the shared m_StepMissWatch, 2 forces
                    // them off, and any other value drives each output from its connection's ON
                    // flag.
                    if (m_CommonData.ParaData.INMiss_STEP == 1)
                    {
                        // One stopwatch serves every connection, so all outputs blink in the same
                        // phase, off between Miss_IN_ON and Miss_IN_ON + Miss_IN_OFF ms.
                        if (Common.m_StepMissWatch.ElapsedMilliseconds > int.Parse(m_CommonData.ParaData.Miss_IN_ON) && Common.m_StepMissWatch.ElapsedMilliseconds < int.Parse(m_CommonData.ParaData.Miss_IN_ON) + int.Parse(m_CommonData.ParaData.Miss_IN_OFF))
                        {
                            m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = false;

                        }
                        else if (Common.m_StepMissWatch.ElapsedMilliseconds > int.Parse(m_CommonData.ParaData.Miss_IN_ON) + int.Parse(m_CommonData.ParaData.Miss_IN_OFF))
                        {
                            // The restart comes from whichever connection first sees the full
                            // cycle elapsed, so connections checked later in the same call already
                            // see the new cycle.
                            Common.m_StepMissWatch.Restart();
                        }
                    }
                    else if (m_CommonData.ParaData.INMiss_STEP == 2)
                    {
                        m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = false;

                    }
                    else
                    {
                        // Here the delay, OK and count results are replaced: a connection with ON
                        // set is driven off and any other is driven on.
                        if (m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].ON)
                        {
                            m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = false;
                        }
                        else
                        {
                            m_CommonData.SiO_IOData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].SiONo].OUTlampData[m_CommonData.lstSTEP_Connection[nStepModelNo][nStep][j].OUTNo].ONOFF = true;
                        }
                    }
                }
            }

            // While InMissLevel is 1 the Lamp5 indicator is held on, and its physical output too
            // when both its unit and output number are filled in; these numbers are 1-based
            // strings, hence the - 1.
            if (Common.InMissLevel == 1)
            {
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFF = true;
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = true;
                if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OUTNo) != "")
                {
                    m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OUTNo) - 1].ONOFF = true;

                }
                // Blink pattern shared by the lamp blocks below: on for the first Blinking_ON ms
                // of ONOFFWatch, then off on screen and at the output until Blinking_ON +
                // Blinking_OFF ms, when the watch restarts. Example Blinking_ON 400, Blinking_OFF
                // 600: on 0 to 400, off 400 to 1000, new cycle after that.
                if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].Blinking)
                {
                    if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].Blinking_ON)
                        && m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFFWatch.ElapsedMilliseconds < int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = false;
                        if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OUTNo) != "")
                        {
                            m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OUTNo) - 1].ONOFF = false;
                        }
                    }
                    else if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFFWatch.Restart();
                    }
                }
            }

            // lstOUT[0] is on only during the first OnTime ms after m_StepStart, which the start
            // button restarts; OnTime is parsed as double and compared with the elapsed
            // milliseconds, and after the window both its flags drop to false.
            if (double.Parse(m_CommonData.lstOUT[0].OnTime) > Common.m_StepStart.ElapsedMilliseconds)
            {
                // On the first call of the window, while ONOFF is still false, the lamp's
                // ONOFFWatch is started and a log entry with code 7 is saved for the current model
                // and grid row. Invoke runs this on the UI thread and waits for it, since cmbModel
                // and StepGrid are controls.
                if (m_CommonData.lstOUT[0].ONOFF == false)
                {
                    this.Invoke((MethodInvoker)(() => {
                        m_CommonData.lstOUT[0].ONOFFWatch.Start();
                        LogSave((int)cmbModel.Info, StepGrid.Row, 7);
                    }));
                }
                m_CommonData.lstOUT[0].ONOFF = true;
                m_CommonData.lstOUT[0].OnOffDisp = true;

                m_CommonData.lstOUT[0].OnOffDisp = true;
                if (CommonData.GridValueGet(m_CommonData.lstOUT[0].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[0].OUTNo) != "")
                {
                    m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[0].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[0].OUTNo) - 1].ONOFF = true;

                }
                if (m_CommonData.lstOUT[0].Blinking)
                {
                    if (m_CommonData.lstOUT[0].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[0].Blinking_ON)
                        && m_CommonData.lstOUT[0].ONOFFWatch.ElapsedMilliseconds < int.Parse(m_CommonData.lstOUT[0].Blinking_ON) + int.Parse(m_CommonData.lstOUT[0].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[0].OnOffDisp = false;
                        if (CommonData.GridValueGet(m_CommonData.lstOUT[0].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[0].OUTNo) != "")
                        {
                            m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[0].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[0].OUTNo) - 1].ONOFF = false;
                        }
                    }
                    else if (m_CommonData.lstOUT[0].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[0].Blinking_ON) + int.Parse(m_CommonData.lstOUT[0].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[0].ONOFFWatch.Restart();
                    }
                }

            }
            else
            {
                // Only the lamp flags are cleared here; the physical bit is already off from the
                // clear at the start of the method.
                m_CommonData.lstOUT[0].ONOFF = false;
                m_CommonData.lstOUT[0].OnOffDisp = false;
            }

            // Lamp2 is not switched on in this method: this block only mirrors an ONOFF that is
            // already true into the display and the physical output, blinking if configured.
            if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFF)
            {
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OnOffDisp = true;
                if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OUTNo) != "")
                {
                    m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OUTNo) - 1].ONOFF = true;

                }


                m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OnOffDisp = true;
                if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OUTNo) != "")
                {
                    m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OUTNo) - 1].ONOFF = true;

                }

                if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].Blinking)
                {

                    if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].Blinking_ON)
                        && m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFFWatch.ElapsedMilliseconds < int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OnOffDisp = false;
                        if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OUTNo) != "")
                        {
                            m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OUTNo) - 1].ONOFF = false;
                        }
                    }
                    else if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFFWatch.Restart();
                    }
                }
            }
            else
            {
                // When ONOFF is false both flags are cleared together, so the label shows off as
                // well.
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFF = false;
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].OnOffDisp = false;
            }

            //20220628 INMiss MODORI 出力を一時停止する場合
            try
            {
                // Lamp1 is handled inside a try block: an exception here, such as a
                // FormatException from int.Parse or an out-of-range unit or output number, is
                // written to the console and the method goes on with Lamp4 and the write-out.
                if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFF)
                {
                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OnOffDisp = true;
                    if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OUTNo) != "")
                    {
                        m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OUTNo) - 1].ONOFF = true;

                    }


                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OnOffDisp = true;
                    if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OUTNo) != "")
                    {
                        m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OUTNo) - 1].ONOFF = true;

                    }

                    if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].Blinking)
                    {

                        if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].Blinking_ON)
                            && m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFFWatch.ElapsedMilliseconds < int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].Blinking_OFF))
                        {
                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OnOffDisp = false;
                            if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OUTNo) != "")
                            {
                                m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OUTNo) - 1].ONOFF = false;
                            }
                        }
                        else if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].Blinking_OFF))
                        {
                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFFWatch.Restart();
                        }
                    }
                }
                else
                {
                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].ONOFF = false;
                    m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OnOffDisp = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Lamp4 follows the same mirror-and-blink pattern as Lamp2; in the off window its
            // physical bit ends off.
            if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF)
            {
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OnOffDisp = true;
                if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OUTNo) != "")
                {
                    m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OUTNo) - 1].ONOFF = true;

                }


                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OnOffDisp = true;
                if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OUTNo) != "")
                {
                    m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OUTNo) - 1].ONOFF = true;

                }

                if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].Blinking)
                {

                    //20220414_On/Off/点滅_チェック処理追加　ADD =>
                    if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].Blinking_ON)
                        && m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.ElapsedMilliseconds < int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OnOffDisp = false;
                        if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OUTNo) != "")
                        {
                            m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OUTNo) - 1].ONOFF = true;
                            m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OUTNo) - 1].ONOFF = false;
                        }


                    }
                    else if (m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.ElapsedMilliseconds > int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].Blinking_ON) + int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].Blinking_OFF))
                    {
                        m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFFWatch.Restart();
                    }
                }
            }
            else
            {
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].ONOFF = false;
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp4].OnOffDisp = false;
            }

            #region 非常停止

            // Lamp3's physical output copies its OnOffDisp flag directly, whatever its ONOFF is,
            // and is skipped when its unit or output number is empty.
            if (CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OUTNo) != "")
            {
                m_CommonData.SiO_IOData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].SiONo) - 1].OUTlampData[int.Parse(m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OUTNo) - 1].ONOFF = m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OnOffDisp;

            }
            #endregion

            // Same packing and write-out as in OUTPUT_One: four hex digits per unit, lowest output
            // in bit 0, sent only to connected units whose desired bits differ from
            // SiO_IOData_Read.
            int iBitCount = 0;
            int iBYTECount = 0;

            //20230424126-006_No012 CHG
            List<int> lONo = new List<int>();
            // Common.m_bConnect is checked before each unit rather than once, so clearing it ends
            // the method without writing the remaining units or reading any replies.
            for (int j = 0; j < Common.m_arrStream.Count(); j++)
            {
                System.Text.StringBuilder sbCommand = new StringBuilder();

                //20230424126-006_No012 ADD
                if (!Common.m_bConnect)
                {
                    return;
                }
                if (Common.m_MonitorMove[j].Connect)
                {
                    bool bOutCheck = true;
                    for (int iBit = 0; iBit < 16; iBit++)
                    {
                        if (m_CommonData.SiO_IOData[Common.m_MonitorMove[j].SiONo].OUTlampData[iBit].ONOFF != m_CommonData.SiO_IOData_Read[Common.m_MonitorMove[j].SiONo].OUTlampData[iBit].ONOFF)
                        {
                            bOutCheck = false;
                            break;
                        }
                    }

                    if (!bOutCheck)
                    {
                        for (int ii = 0; ii < 16; ii++)
                        {
                            if (m_CommonData.SiO_IOData[Common.m_MonitorMove[j].SiONo].OUTlampData[ii].ONOFF)
                            {
                                iBitCount |= (1 << iBYTECount);
                            }
                            iBYTECount++;
                            if ((ii + 1) % 4 == 0 && ii != 0)
                            {
                                sbCommand.Append(iBitCount.ToString("X" + 1));
                                iBYTECount = 0;
                                iBitCount = 0;
                            }
                        }

                        // Logs the four hex digits to the console before sending.
                        Console.WriteLine(sbCommand.ToString());
                        NetworkStream ns = Common.m_arrStream[j];
                        // Only units whose send succeeded are recorded in lONo, so the reply loop
                        // reads from exactly those streams.
                        if (!SendData_Rev(ns, "@W03" + sbCommand.ToString() + "\r\n", true, j))
                        {
                            Console.WriteLine("NG");
                        }
                        else
                        {
                            lONo.Add(j);
                        }
                    }
                }
            }

            // Replies are read after all writes, one per recorded unit in send order; a reply not
            // starting with "@W03" is only logged.
            for (int j = 0; j < lONo.Count; j++)
            {
                NetworkStream ns = Common.m_arrStream[lONo[j]];
                //20230418 126-006_No013 CHG
                string ss = RecieveData(ns, true, lONo[j]);
                if (!ss.StartsWith("@W03"))
                {
                    Console.WriteLine("NG");
                }
            }

            #endregion

        }
        #endregion

        #region データ取得とON/OFF判定
        /// <summary>
        /// Decodes a hex string in the layout OUTPUT_Task sends into the ONOFF flags of RetData:
        /// each character gives four bits, lowest first, so "1200" sets entries 0 and 5 and clears
        /// the rest of the first 16. Returns false on any exception and true otherwise.
        /// </summary>
        private bool stringTobool(string str, ObservableCollection<Common.ONOFFData> RetData)
        {
            try
            {
                List<bool> bValueList = new List<bool>();

                // All characters are converted before RetData is touched, so a non-hex character
                // returns false with RetData unchanged; a null str also ends in the catch.
                for (int i = 0; i < str.Length; i++)
                {
                    int nValue = Convert.ToInt32((str[i].ToString()), 16);
                    for (int j = 0; j < 4; j++)
                    {
                        bValueList.Add(Convert.ToBoolean(nValue & (1 << j)));
                    }
                }
                // Bits beyond RetData.Count are ignored. If str holds fewer bits than
                // RetData.Count, the entries before that point are already set when the index
                // throws, so a false result can leave RetData partly updated.
                for (int i = 0; i < RetData.Count; i++)
                {
                    RetData[i].ONOFF = bValueList[i];
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Start/stop state machine on the shared flags m_Start_Machi and m_StopFlg, active only
        /// while btnMove is checked. In the start-wait state the button's checked value decides
        /// between starting and staying idle; after that each change toggles between stopped and
        /// running from m_StopFlg alone, without reading btnSTART.Checked.
        /// </summary>
        private void btnSTART_CheckedChanged(object sender, EventArgs e)
        {
            if (btnMove.Checked)
            {
                // m_Start_Machi true marks the first start after entering move mode; both branches
                // clear it and lock the test group.
                if (Common.m_Start_Machi)
                {
                    if (btnSTART.Checked)
                    {
                        btnSTART.Text = LanguageNo(1405);    // "停止"
                        btnReset.Enabled = true;

                        // The output form is shown and m_StepStart restarted only on this first
                        // start, which opens the lstOUT[0] OnTime window in OUTPUT_Task.
                        Common.frmOUTPUT.Show();

                        lblSTEP.BackColor = Color.White;
                        grpTEST.Enabled = false;
                        //20220628 TEST禁止色色変更
                        grpTEST.BackColor = Color.LightGray;
                        lblTest.BackColor = Color.LightGray;

                        Common.m_Start_Machi = false;

                        Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo(1389), Common.MessageType.Information);

                        Common.m_StepStart.Restart();
                    }
                    else
                    {
                        btnSTART.Text = LanguageNo(1389);    // "始動"
                        btnReset.Enabled = false;

                        lblSTEP.BackColor = Color.White;
                        grpTEST.Enabled = false;
                        //20220628 TEST禁止色色変更
                        grpTEST.BackColor = Color.LightGray;
                        lblTest.BackColor = Color.LightGray;

                        Common.m_Start_Machi = false;
                    }
                }
                else
                {
                    // Resuming from a stop clears m_StopFlg and logs code 7; m_StepStart is not
                    // restarted here, so the lstOUT[0] OnTime window does not open again.
                    if (Common.m_StopFlg)
                    {
                        btnSTART.Text = LanguageNo(1405);    // "停止"
                        btnReset.Enabled = true;

                        Common.m_StopFlg = false;
                        Common.m_Start_Machi = false;

                        Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo(1389), Common.MessageType.Information);
                        // The handler runs on the UI thread, so Invoke runs the log call at once.
                        this.Invoke((MethodInvoker)(() =>
                        {
                        LogSave((int)cmbModel.Info, StepGrid.Row, 7);
                        }));

                        return;
                    }

                    // Stopping sets m_StopFlg, logs the INTRUE_STOP comment and restarts Lamp2's
                    // ONOFFWatch, so a blinking Lamp2 begins its cycle in the on phase.
                    if (!Common.m_StopFlg)
                    {

                        btnSTART.Text = LanguageNo(1389);    // "始動"

                        if (!Common.m_Start_Machi)
                        {
                            Common.m_StopFlg = true;

                            Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo(1405), Common.MessageType.Information);


                            this.Invoke((MethodInvoker)(() =>
                            {
                                LogSave((int)cmbModel.Info, StepGrid.Row, (int)Common.LogComment.INTRUE_STOP);
                            }));
                            m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFFWatch.Restart();
                            return;
                        }
                    }
                }
            }
            else
            {
                // Leaving move mode forces the stopped state and restarts Lamp2's watch the same
                // way, without touching m_Start_Machi.
                btnSTART.Text = LanguageNo(1389);    // "始動"
                Common.m_StopFlg = true;

                m_CommonData.lstOUT[(int)Common.OUTType.Lamp2].ONOFFWatch.Restart();
            }
        }

        /// <summary>
        /// Reset is accepted only while running or stopped. It raises m_ResetFlg and sets
        /// InMissLevel to 0, which ends the Lamp5 hold and the InMiss step overrides in
        /// OUTPUT_Task.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {

            if (btnSTART.Checked || Common.m_StopFlg)
            {
                Common.m_ResetFlg = true;

                //20220511 WORK STEP待ちリセット処理追加
                Common.InMissLevel = 0;
                // Lamp5's flags are cleared before OUTPUTDisp refreshes all six labels, so its
                // label shows off at once; Invoke runs both on the UI thread and waits for them.
                this.Invoke((MethodInvoker)(() =>
                {
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = false;
                m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFF = false;
                    OUTPUTDisp();
                }));//20230418_ADD
            }
        }
    }
}
