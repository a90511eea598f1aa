/*
 * Checks network endpoints listed in the CtGrid rows and reads settings out of that grid and out
 * of the model step data. Each data row has a host in the first non-fixed column and a port in the
 * next. A row check pings the host, then connects over TCP and asks the device for its details.
 * The row then gets either the MAC, version and name in the following three columns or blank
 * cells, plus an icon in column 0. Other helpers collect the filled-in rows and steps, group steps
 * by their Same value, and exchange CRLF-terminated text commands through SendData.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
namespace AlreNix
{
    public partial class FrmMain
    {

        /// <summary>
        /// i indexes into lstRow, which holds grid row numbers. Checks one row: ping, then TCP
        /// connect, then controller check, then writes MAC, version and name into the row and sets
        /// its icon. If the ping fails, nothing in the row is changed.
        /// </summary>
        private void SendTest(int i, System.Collections.Generic.List<int> lstRow)
        {
            // The host is both pinged and connected to. A failed ping leaves the row's cells and
            // icon exactly as they were, with no TCP attempt.
            if (PingSimple(CtGrid[lstRow[i], CtGrid.Cols.Fixed].ToString(), Common.DEFAULT_TIMEOUT))
            {
                CTSearchClass search = new CTSearchClass();
                search.SetSelfLocalIP();

                // The client is closed in the finally block whatever the connect or check outcome.
                // This includes the exception path.
                System.Net.Sockets.TcpClient tcp = new System.Net.Sockets.TcpClient();
                System.Net.Sockets.NetworkStream ns = null;
                try
                {
                   
                    // The connect is bounded by DEFAULT_TIMEOUT. A port that is not numeric or a
                    // refused connection throws here and lands in the catch, which clears the row.
                    if (tcp.ConnectAsync(CtGrid[lstRow[i], CtGrid.Cols.Fixed].ToString(), Int32.Parse(CtGrid[lstRow[i], CtGrid.Cols.Fixed + 1].ToString())).Wait(Common.DEFAULT_TIMEOUT))
                    {
                        //コントローラーチェック
                        Common.ControllerClass controllerData = ConnectCheck(tcp, ns, true);

                        // A MAC of "-" from ConnectCheck counts as a failed check, so the row is
                        // blanked just as for a timed-out connect.
                        if (controllerData.MAC != "-")
                        {
                            // Column offsets from Cols.Fixed are fixed: +2 holds the MAC, +3 the
                            // version and +4 the name. ControllerDataGet reads the MAC back from
                            // +2.
                            CtGrid[lstRow[i], CtGrid.Cols.Fixed + 2] = controllerData.MAC;
                            CtGrid[lstRow[i], CtGrid.Cols.Fixed + 3] = controllerData.ControllerVer;
                            CtGrid[lstRow[i], CtGrid.Cols.Fixed + 4] = controllerData.ControllerName;

                            // アイコン変更
                            ConnectIcon(lstRow[i] - 1, true);
                        }
                        else
                        {
                            CtGrid[lstRow[i], CtGrid.Cols.Fixed + 2] = "";
                            CtGrid[lstRow[i], CtGrid.Cols.Fixed + 3] = "";
                            CtGrid[lstRow[i], CtGrid.Cols.Fixed + 4] = "";
                            // アイコン変更
                            ConnectIcon(lstRow[i] - 1, false);
                        }
                    }
                    else
                    {
                        CtGrid[lstRow[i], CtGrid.Cols.Fixed + 2] = "";
                        CtGrid[lstRow[i], CtGrid.Cols.Fixed + 3] = "";
                        CtGrid[lstRow[i], CtGrid.Cols.Fixed + 4] = "";
                        // アイコン変更
                        ConnectIcon(lstRow[i] - 1, false);
                    }
                }

                catch (Exception e)
                {
                    // Any failure after the ping, including a bad port string, ends up blanking
                    // the three info cells and marking the row as not connected.
                    System.Console.WriteLine(e.Message);
                    CtGrid[lstRow[i], CtGrid.Cols.Fixed + 2] = "";
                    CtGrid[lstRow[i], CtGrid.Cols.Fixed + 3] = "";
                    CtGrid[lstRow[i], CtGrid.Cols.Fixed + 4] = "";
                    ConnectIcon(lstRow[i] - 1, false);
                }
                finally
                {
                    tcp.Close();
                    tcp = null;
                }
            }
        }
        /// <summary>
        /// 接続前に未入力が無いかを確認
        /// </summary>
        /// <param name="n">対象行</param>
        /// <returns>エラー有無</returns>
        private Boolean BeforeCtConnectCheck(Int32 n)
        {
            Boolean retValue = false;

            // Returns true only when both the host and port cells are non-empty, so true means the
            // row is ready to connect. GridValueGet is applied to each cell before the
            // empty-string comparison.
            if(CommonData.GridValueGet(CtGrid[n, CtGrid.Cols.Fixed]) != "" && CommonData.GridValueGet(CtGrid[n, CtGrid.Cols.Fixed +1]) != "")
            {
                retValue = true;
            }
            else
            {
                retValue = false;
            }

            return retValue;
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            // The message form is shown and refreshed before the long call so its text is painted
            // first. It is closed in finally even if the check throws.
            FrmMessage frmMessage = new FrmMessage();
            try
            {
                frmMessage.Message = LanguageNo(1223);
                frmMessage.Show();
                frmMessage.Refresh();
                // Passes 1 and the last row index as the range of grid rows to check.
                MultiConnectCheck(1, CtGrid.Rows.Count - 1);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
                frmMessage.Close();
            }
            // This box is shown after the progress form closes, on both the success path and the
            // error path.
            System.Windows.Forms.MessageBox.Show(LanguageNo(1497));
        }

        /// <summary>
        /// 行のアイコン表示
        /// </summary>
        /// <param name="nRow">対象行</param>
        /// <param name="bConnect">接続状態</param>
        private void ConnectIcon(Int32 nRow, Boolean bConnect)
        {
            // nRow is an offset from the first non-fixed row. With one fixed row, SendTest passes
            // lstRow[i] - 1, so grid row 3 becomes nRow 2 and maps back to row 3.
            CellRange cell = CtGrid.GetCellRange(CtGrid.Rows.Fixed + nRow, 0);
            if (bConnect)
            {
                // Only reassigns the image when the cell does not already hold this same image
                // object.
                if (cell.Image != AlreNix.Properties.Resources.connection)
                {
                    cell.Image = AlreNix.Properties.Resources.connection;
                }
            }
            else
            {
                if (cell.Image != AlreNix.Properties.Resources.Batsu)
                {
                    cell.Image = AlreNix.Properties.Resources.Batsu;
                }
            }
        }

        private void ConnectIcon_Run(Int32 nRow)
        {
            // Uses the same row mapping as ConnectIcon and always overwrites whatever icon was
            // there.
            CellRange cell = CtGrid.GetCellRange(CtGrid.Rows.Fixed + nRow, 0);
            cell.Image = AlreNix.Properties.Resources.Warning_Run;
        }

        private void IconClear()
        {
            // Starts at row 0, so fixed header rows also have their column-0 image removed.
            for (Int32 intCont = 0; intCont < CtGrid.Rows.Count; intCont++)
            {
                CellRange cell = CtGrid.GetCellRange(intCont, 0);
                cell.Image = null;
            }
        }


        /// <summary>
        /// コントローラー設定値データ取得
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.List<Common.ControllerClass> ControllerDataGet()
        {
            System.Collections.Generic.List<Common.ControllerClass> lstCont = new System.Collections.Generic.List<Common.ControllerClass>();

            // Rows missing a host or a port are skipped. SiONo still reflects the row's position
            // in the grid, not its position in the returned list.
            for (int n = CtGrid.Rows.Fixed; n < CtGrid.Rows.Count; n++)
            {
                if (CommonData.GridValueGet(CtGrid[n, CtGrid.Cols.Fixed]) != "" &&
                    CommonData.GridValueGet(CtGrid[n, CtGrid.Cols.Fixed + 1]) != "")
                {
                    lstCont.Add(new Common.ControllerClass
                    {
                        IP = CommonData.GridValueGet(CtGrid[n, CtGrid.Cols.Fixed]),
                        Port = CommonData.GridValueGet(CtGrid[n, CtGrid.Cols.Fixed + 1]),
                        MAC = CommonData.GridValueGet(CtGrid[n, CtGrid.Cols.Fixed + 2]),
                        SiONo = n - CtGrid.Rows.Fixed,
                    });
                }
            }

            return lstCont;
        }

        /// <summary>
        /// STEPデータ取得
        /// </summary>
        /// <param name="nModelNo">モデル番号</param>
        /// <returns>取得したデータ</returns>
        private System.Collections.Generic.List<Common.ModelaStepClass> STEPDataGet(Int32 nModelNo)
        {
            System.Collections.Generic.List<Common.ModelaStepClass> lstStep = new System.Collections.Generic.List<Common.ModelaStepClass>();

            // Steps without both an SiONo and an OUTNo are dropped. The kept fields are copied as
            // strings after passing through GridValueGet.
            for (int n = 0; n < m_CommonData.lstModel[nModelNo].Step.Count; n++)
            {
                if(CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].SiONo) != "" && CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].OUTNo) != "")
                {
                    lstStep.Add(new Common.ModelaStepClass
                    {
                        SiONo = CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].SiONo),
                        OUTNo = CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].OUTNo),
                        Same = CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].Same),
                        Delay = CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].Delay),
                        Count = CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].Count),
                        Comment = CommonData.GridValueGet(m_CommonData.lstModel[nModelNo].Step[n].Comment)
                    });
                }
            }

            return lstStep;
        }

        /// <summary>
        /// STEPデータ接続情報取得
        /// </summary>
        /// <param name="lstStep">STEPデータ</param>
        /// <returns></returns>
        private System.Collections.Generic.List<System.Collections.Generic.List<Common.ModelaStepClass_Connection>> STEPDataConnectGet(System.Collections.Generic.List<Common.ModelaStepClass> lstStep)
        {
            // Groups consecutive steps that share the same non-empty Same value. A step with an
            // empty Same always forms a group of its own. For example, Same values A, A, "", B, A
            // yield the groups [0,1], [2], [3], [4]. The last A is not merged with the first pair
            // because they are not adjacent.
            System.Collections.Generic.List<System.Collections.Generic.List<Common.ModelaStepClass_Connection>> lstList = new System.Collections.Generic.List<System.Collections.Generic.List<Common.ModelaStepClass_Connection>>();
            System.Collections.Generic.List<Common.ModelaStepClass_Connection> lstSgl = new System.Collections.Generic.List<Common.ModelaStepClass_Connection>();

            String strSame = "";

            for (int n = 0; n < lstStep.Count; n++)
            {
                if (lstStep[n].Same != "")
                {
                    // 空白ではない場合
                    if (strSame != lstStep[n].Same)
                    {
						// Skips adding the empty starting list when the very first step opens a
						// group.
						if(lstSgl.Count > 0)
						{
							lstList.Add(lstSgl);
						}

						lstSgl = new System.Collections.Generic.List<Common.ModelaStepClass_Connection>();
					}

                    Common.ModelaStepClass_Connection stepData = new Common.ModelaStepClass_Connection
                    {
                        SiONo = Int32.Parse(lstStep[n].SiONo) -1,
                        OUTNo = Int32.Parse(lstStep[n].OUTNo) -1,
                    };

                    //ディレイ値が未設定の場合は設定しない
                    Int32 nDelay = 0;
                    // A delay that does not parse leaves the Delay field at its default.
                    if (Int32.TryParse(lstStep[n].Delay, out nDelay))
                    {
                        stepData.Delay = nDelay;
                    }

                    // Count is read only when ONCOUNTMODE is 1. Otherwise it keeps its default
                    // even if the step has a value.
                    if(Common.Config.ONCOUNTMODE == 1)
                    {
                        Int32 nCount = 0;
                        if (Int32.TryParse(lstStep[n].Count, out nCount))
                        {
                            stepData.Count = nCount;
                        }
                    }

                    lstSgl.Add(stepData);
                }
                else
                {
                    // An empty Same closes any open group before starting a new one holding just
                    // this step.
                    if (lstSgl.Count > 0)
                    {
                        lstList.Add(lstSgl);
                    }
                    lstSgl = new System.Collections.Generic.List<Common.ModelaStepClass_Connection>();

                    Common.ModelaStepClass_Connection stepData = new Common.ModelaStepClass_Connection
                    {
                        SiONo = Int32.Parse(lstStep[n].SiONo) - 1,
                        OUTNo = Int32.Parse(lstStep[n].OUTNo) - 1,
                    };

                    //ディレイ値が未設定の場合は設定しない
                    Int32 nDelay = 0;
                    if (Int32.TryParse(lstStep[n].Delay, out nDelay))
                    {
                        stepData.Delay = nDelay;
                    }

                    if (Common.Config.ONCOUNTMODE == 1)
                    {
                        Int32 nCount = 0;
                        if (Int32.TryParse(lstStep[n].Count, out nCount))
                        {
                            stepData.Count = nCount;
                        }
                    }

                    lstSgl.Add(stepData);
                }

                // Remembering the Same value, including an empty one, is what lets the next step
                // decide whether it continues the current group.
                strSame = lstStep[n].Same;
            }

            // Flushes the final open group, which the loop never adds itself.
            if (lstSgl.Count > 0)
            {
                lstList.Add(lstSgl);
            }

            return lstList;
        }

        #region 通信関連の処理


        /// <summary>
        /// コントローラー用かんたん設定で接続
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <param name="port">ポート番号</param>
        /// <returns>結果</returns>
        private Boolean ConnectOnce(String ip, Int32 port)
        {
            Boolean retValue = false;

            // Every stream and client stored in Common's shared arrays is closed, and both arrays
            // are set to null, before the probe. Other code relying on those arrays finds them
            // null after this call.
            if (Common.m_arrStream != null && Common.m_arrStream.Count() > 0)
            {
                for (Int32 intCont = 0; intCont < Common.m_arrStream.Count(); intCont++)
                {
                    NetworkStream stream = Common.m_arrStream[intCont];
                    if (stream != null)
                    {
                       
                            stream.Close();
                        
                        stream = null;
                    }
                }
                Common.m_arrStream = null;
            }

            if (Common.m_arrTcp != null && Common.m_arrTcp.Count() > 0)
            {
                for (Int32 intCont = 0; intCont < Common.m_arrTcp.Count(); intCont++)
                {
                    TcpClient client = Common.m_arrTcp[intCont];
                    if (client != null)
                    {
                  
                            client.Close();
                        
                        client = null;
                    }
                }
                Common.m_arrTcp = null;
                System.Threading.Thread.Sleep(1);
            }

            // Both the ping and the connect are limited to 100 ms here, not DEFAULT_TIMEOUT. If
            // the ping fails, the method returns false without trying TCP.
            if (PingSimple(ip, 100))
            {
                TcpClient tcp = null;
                tcp = new TcpClient();
                try
                {
                    // The result is true only when the connect finishes within 100 ms. A refused
                    // connection makes Wait throw, the error is logged, and the result stays
                    // false.
                    if (!(tcp.ConnectAsync(ip, port).Wait(100)))
                    {
                        retValue = false;
                    }
                    else
                    {
                        retValue = true;
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                }
                finally
                {
                    // The probe connection is closed at once, so a true result only tells the
                    // caller that the port accepted a connection.
                    if (tcp != null)
                    {
                        tcp.Close();
                        tcp = null;
                    }
                }
            }

            return retValue;
        }

        
        /// <summary>
        /// RV
        /// </summary>
        /// <param name="ns">NetworkStream</param>
        /// <param name="nErrorNo">エラーコード</param>
        /// <returns>正常処理の結果</returns>
        private Boolean RV(NetworkStream ns, Int32 nContNo, out Int32 nErrorNo)
        {
            Boolean retValue = false;

            nErrorNo = -1;

            Thread.Sleep(5);

            // Sends @R05, @R15 and @R19 in that order to the device numbered nContNo. The first
            // empty reply stops the sequence and leaves the result false.
            for (Int32 n = 0; n < 3; n++)
            {
                String sendData = "";

                switch (n)
                {
                    case 0:
                        sendData = "@R05\r\n";
                        break;
                    case 1:
                        sendData = "@R15\r\n";
                        break;
                    case 2:
                        sendData = "@R19\r\n";
                        break;
                }

                String strRes = SendData(ns, sendData, true, nContNo);

                if (strRes == "")
                {
                    break;
                }

                // The replies to the first two commands are not inspected beyond being non-empty.
                // Only the third reply decides the result.
                if (n > 0)
                {
                    if (n == 2)
                    {
                        if (strRes.StartsWith("@R19"))
                        {
                            // A reply that is exactly "@R19", or starts with "@R19" plus CRLF,
                            // takes the first branch. Any other reply starting with "@R19" takes
                            // the second. Both branches set the result to true, so any reply
                            // beginning "@R19" gives true.
                            if (strRes.StartsWith("@R19\r\n") || strRes == "@R19")
                            {
                                Common.ConnectClass conn = new Common.ConnectClass();
                                conn.SendCommand = "@R00";
                                conn.WriteCommand = "@W02";
                                retValue = true;
                            }
                            else
                            {
                                Common.ConnectClass conn = new Common.ConnectClass();
                                conn.SendCommand = "@R20";
                                conn.WriteCommand = "@W04";
                                retValue = true;
                            }
                        }
                    }
                }
            }

            // nErrorNo is never changed from -1 in this method.
            return retValue;
        }

        /// <summary>
        /// 実行チェック
        /// </summary>
        /// <param name="nErrorNo">エラーコード</param>
        /// <returns>正常処理の結果</returns>
        private Boolean CheckRun(NetworkStream ns, Int32 nContNo, out Int32 nErrorNo)
        {
            Boolean retValue = false;
            nErrorNo = -1;

            Thread.Sleep(5);

            // Any non-empty reply to @R10 makes the result true, whatever its content.
            String strRes = SendData(ns, "@R10\r\n", true, nContNo);

            if (strRes != "")
            {
                retValue = true;

                // The length guard keeps Substring in range. For example, the reply "@R1000" gives
                // "00" at positions 4–5 and sets nErrorNo to 1. A bare "@R10" is too short, so
                // nErrorNo stays -1 while the result is still true.
                if (strRes.Length >= 6 && strRes.Substring(4, 2) == "00")
                {
                    nErrorNo = 1;   //リターン値に実行中値を代入
                }
            }


            return retValue;
        }
        #endregion

    }
}
