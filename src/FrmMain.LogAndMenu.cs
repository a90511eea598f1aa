/*
 * Handles the main window's CSV event logging, its menu and button actions, connection recovery
 * and language switching. LogSave builds a file path from the CSV settings in m_CommonData, writes
 * an optional header to an empty file and appends one comma-separated row for each logged event.
 * ConnectCheck keeps looping while Common.m_bConnect is true, retrying each unconnected monitor
 * entry with the controller grid's cells and writing back a MAC it learns. The file handlers
 * expand a chosen or start-up file into a temporary copy, load the grids and settings from it,
 * then delete the copy. Language_Setting_Main reapplies localized texts after a language change.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using C1.Win.C1Input;
using C1.Win.C1FlexGrid;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace AlreNix
{
    /// <summary>
    /// メイン画面クラス
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// ログ保存
        /// </summary>
        /// <param name="nModel"></param>
        /// <param name="nStep"></param>
        /// <param name="nCon"></param>
        private void LogSave(int nModel,int nStep,int nCon)
        {
            // Writes one CSV row for a monitoring event when CSV logging is enabled and the event
            // kind nCon has its bit set in Cond. nModel indexes lstModel and lstSTEP; nStep is
            // 1-based, so step 1 reads lstSTEP[nModel][0].
            if (m_CommonData.CsvData.Ena == true)
            {
                // Cond is a bit set indexed by event kind: nCon 2 tests bit value 4, so with Cond
                // 5 (bit values 1 and 4) events 0 and 2 are logged and event 1 is not.
                if ((m_CommonData.CsvData.Cond & (1 << nCon)) > 0)
                {
                    bool ok = true;
                    Encoding enc = Encoding.GetEncoding("Shift_JIS");
                    string OutStr = "";

                    string path = "";

                    // FileSave 0 writes every row to one fixed file, and 1 builds a name from the
                    // folder, the base name and the current time. Any other value leaves path
                    // empty, so the write probe below fails and the row is skipped with an error
                    // logged.
                    if (m_CommonData.CsvData.FileSave == 0)
                    {
                        path = m_CommonData.CsvData.FilePath_Direct;
                    }
                    else if (m_CommonData.CsvData.FileSave == 1)
                    {
                        string FName = "";
                        // FileTiming_Build sets how often a new file begins. The name carries the
                        // time down to the hour (0), the day (1), the month plus a two-digit week
                        // from Common.WeekMath (2, where 3 becomes "_03"), the month (3) or the
                        // year (4). Any other value leaves FName empty, giving a name ending in
                        // "_.csv".
                        switch (m_CommonData.CsvData.FileTiming_Build)
                        {
                            case 0:
                                FName = DateTime.Now.ToString("yyyyMMddHH");
                                break;
                            case 1:
                                FName = DateTime.Now.ToString("yyyyMMdd");
                                break;
                            case 2:
                                FName = DateTime.Now.ToString("yyyyMM") + "_" + Common.WeekMath().ToString("D2");
                                break;
                            case 3:
                                FName = DateTime.Now.ToString("yyyyMM");
                                break;
                            case 4:
                                FName = DateTime.Now.ToString("yyyy");
                                break;
                        }
                        // For example, folder F, base name N and timing 4 give F\N_ followed by
                        // the four-digit year and ".csv".
                        path = m_CommonData.CsvData.FolderPath_Build + "\\" + m_CommonData.CsvData.FileName_Build + "_" + FName + ".csv";
                    }

                    try
                    {
                        // Opening and closing the file first checks that it can be written,
                        // creating it when missing. A failure is logged and the row is dropped
                        // rather than thrown to the caller.
                        File.OpenWrite(path).Close();
                    }
                    catch (Exception ex)
                    {
                        Common.frmOUTPUT.LogOut("LogOut：" + ex.Message, Common.MessageType.Error);
                        ok = false;
                    }

                    if (ok)
                    {

                        // The writer appends to whatever the file already holds, in Shift_JIS.
                        StreamWriter sw = new StreamWriter(path, true, enc);

                        List<string> OutData = new List<string>();
                        FileInfo fileInfo = new FileInfo(path);

                        // The header is written only while the file is still empty and bit 1 of
                        // Contents is set. Each header entry follows the same bit as its data
                        // column, so the columns line up with the rows below. The event text
                        // column that every row gets has no header entry.
                        if (fileInfo != null)
                            if (fileInfo.Length == 0 && (m_CommonData.CsvData.Contents & 1) > 0)
                            {
                                List<string> Header = new List<string>();
                                if ((m_CommonData.CsvData.Contents & 2) > 0) Header.Add(LanguageNo(1045));
                                if ((m_CommonData.CsvData.Contents & 4) > 0) Header.Add(LanguageNo(1046));
                                if ((m_CommonData.CsvData.Contents & 8) > 0) Header.Add(LanguageNo(1416));
                                if ((m_CommonData.CsvData.Contents & 16) > 0) Header.Add(LanguageNo(1406));
                                if ((m_CommonData.CsvData.Contents & 32) > 0) Header.Add(LanguageNo(1418));

                                // Entries are joined with commas and no trailing comma. Values are
                                // written as they are, with no quoting.
                                for (int i = 0; i < Header.Count(); i++)
                                {
                                    OutStr += Header[i];
                                    if (i != Header.Count() - 1)
                                        OutStr += ",";
                                }
                                sw.WriteLine(OutStr);
                            }

                        // Contents bits select columns: 2 date, 4 time with tenths of a second, 8
                        // model name, 16 step number, 32 step comment. For example, Contents 7 on
                        // an empty file gives a two-column header, then a row of date, time and
                        // event text.
                        if ((m_CommonData.CsvData.Contents & 2) > 0) { OutData.Add(DateTime.Now.ToShortDateString()); }
                        if ((m_CommonData.CsvData.Contents & 4) > 0) { OutData.Add(DateTime.Now.ToString("HH:mm:ss:f")); }
                        if ((m_CommonData.CsvData.Contents & 8) > 0) { OutData.Add(m_CommonData.lstModel[nModel].ModelName); }

                        if ((m_CommonData.CsvData.Contents & 16) > 0) { OutData.Add(nStep.ToString()); }
                        // nStep is 1-based here, so a step value of 0 would index -1 and throw
                        // before the row is written.
                        if ((m_CommonData.CsvData.Contents & 32) > 0) { OutData.Add(m_CommonData.lstSTEP[nModel][nStep-1].Comment); }

                        string LogMsg = "";

                        // Maps the event kind to its text. nCon 0 writes the literal "STEP", and a
                        // value matching no branch leaves the last column empty.
                        if (nCon == (int)Common.LogComment.STEP_FINISH) LogMsg = LanguageNo(1499);
                        else if (nCon == 0) LogMsg = "STEP";
                        else if (nCon == (int)Common.LogComment.INFALSE_SET) LogMsg = LanguageNo(1408);
                        else if (nCon == (int)Common.LogComment.INFALSE_RESET) LogMsg = LanguageNo(1409);
                        else if (nCon == (int)Common.Step_LogKind.LOG_CTErr) LogMsg = LanguageNo(1410);
                        else if (nCon == (int)Common.LogComment.INTRUE_RESET) LogMsg = LanguageNo(1077);
                        else if (nCon == 6) LogMsg = LanguageNo(1412);
                        else if (nCon == 7) LogMsg = LanguageNo(1389);
                        else if (nCon == (int)Common.LogComment.INTRUE_STOP) LogMsg = LanguageNo(1405);

                        OutData.Add(LogMsg);

                        OutStr = "";
                        for (int i = 0; i < OutData.Count(); i++)
                        {
                            OutStr += OutData[i];
                            if (i != OutData.Count() - 1)
                                OutStr += ",";
                        }

                        sw.WriteLine(OutStr);

                        // Closing flushes the appended row before the output window reports the
                        // path.
                        sw.Close();
                        Common.frmOUTPUT.LogOut(LanguageNo(1138) + path + " " + LanguageNo(1139), Common.MessageType.Information);

                    }
                }
            }
        }

        /// <summary>
        /// 表示ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDisp_Click(object sender, EventArgs e)
        {
            // The output window is created on the first press and reused after that.
            if (Common.frmOUTPUT == null)
                Common.frmOUTPUT = new FrmOUTPUT();
            Common.frmOUTPUT.Show();
        }

        /// <summary>
        /// 画面クローズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {

            // The connection reset runs before the child windows close and before WriteIni saves
            // the settings. Application.Exit comes last and ends the message loop.
            TcpIpReset();

            Common.frmOUTPUT.CloseMethod();
            Common.frmMemo.CloseMethod();
            if (Common.m_frmAlarm != null) { Common.m_frmAlarm.CloseMethod(); }
            Common.g_SystemInfo.WriteIni();
            Application.Exit();
        }

        /// <summary>
        /// メモリテーブル有無
        /// </summary>
        /// <returns></returns>
        private List<int> MemoInputCheck()
        {
            // Collects the index of each memo table that has a non-empty IN or OUT among its first
            // 16 entries. The break adds each index at most once, in ascending order, and the list
            // is empty when none qualify. Every table must hold at least 16 entries, or the
            // indexing throws.
            List<int> inputMemo = new List<int>();
            for (int i = 0; i < m_CommonData.lstMemo.Count; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    if (m_CommonData.lstMemo[i][j].IN != "" || m_CommonData.lstMemo[i][j].OUT != "")
                    {
                        inputMemo.Add(i);
                        break;
                    }
                }

            }

            return inputMemo;

        }

        /// <summary>
        /// STEPテーブル有無
        /// </summary>
        /// <returns></returns>
        private List<int> STEPInputCheck()
        {
            // Works the same way for models: a model is listed once any of its steps has a
            // non-empty SiONo or OUTNo grid value.
            List<int> inputModel = new List<int>();
            for (int i = 0; i < m_CommonData.lstModel.Count; i++)
            {
                for (int j = 0; j < m_CommonData.lstModel[i].Step.Count; j++)
                {
                    if (CommonData.GridValueGet(m_CommonData.lstModel[i].Step[j].SiONo) != "" || CommonData.GridValueGet(m_CommonData.lstModel[i].Step[j].OUTNo) != "")
                    {
                        inputModel.Add(i);
                        break;
                    }
                }

            }

            return inputModel;

        }

        private void ConnectCheck()
        {
            // This single-element array is reused for each MAC-based search.
            string[] MacList = new string[1];

            bool test = false;
            while (Common.m_bConnect)
            {
                try
                {
                    for (int i = 0; i < Common.m_MonitorMove.Count(); i++)
                    {
                        try
                        {
                            // The stop flag is checked before each entry and again after each ARP
                            // search, so a stop request ends the loop within one entry.
                            if (!Common.m_bConnect)
                                return;
                            // The count is checked again, so an index past the current end of the
                            // list is skipped.
                            if (Common.m_MonitorMove.Count() > i)
                            {
                                if (Common.m_MonitorMove[i].Connect == false)
                                {
                                    test = false;
                                    // The grid row is Rows.Fixed plus the entry's SiONo: with one
                                    // fixed row and SiONo 2, row 3 is read. Column Cols.Fixed goes
                                    // to the search as its address, column +1 is parsed as an
                                    // integer, and column +2 holds the MAC. A non-numeric cell at
                                    // +1 throws, so that entry is skipped for this pass and
                                    // retried on the next one.
                                    if (MacOK(CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[i].SiONo, CtGrid.Cols.Fixed + 2])))
                                    {
                                        MacList[0] = CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[i].SiONo, CtGrid.Cols.Fixed + 2]);

                                        List<string> lstIp = new List<string>() { CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[i].SiONo, CtGrid.Cols.Fixed]) };
                                        CTSearchClass cTSearchClass = new CTSearchClass();
                                        List<FrmSearch.ArpClamp> arpClampList = cTSearchClass.Search_ip(lstIp, MacList, int.Parse(CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[i].SiONo, CtGrid.Cols.Fixed + 1])));
                                        
                                        if (!Common.m_bConnect)
                                            break;

                                        // When the MAC-based reset fails, the code falls back to
                                        // the plain reset with true.
                                        if (ServerReset_Mac(i, arpClampList, true))
                                        {
                                            Common.frmOUTPUT.LogOut(LanguageNo(1131) + " : " + CommonData.GridValueGet(CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[i].SiONo, CtGrid.Cols.Fixed]) + LanguageNo(1136), Common.MessageType.Information);
                                            test = true;
                                        }
                                        else
                                        {
                                            test = ServerReset(i, true);

                                            if (test)
                                            {
                                                // SiONo is shown 1-based, so SiONo 0 is logged as 1.
                                                Common.frmOUTPUT.LogOut(LanguageNo(1131) + " : " + (Common.m_MonitorMove[i].SiONo + 1).ToString() + LanguageNo(1136), Common.MessageType.Information);
                                                ConnectIcon(Common.m_MonitorMove[i].SiONo, test);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a valid MAC, the code resets first and then asks
                                        // through MacSend for the controller's MAC. A non-empty
                                        // answer is stored in column +2, so later passes take the
                                        // MAC branch.
                                        test = ServerReset(i, false);

                                        if (test)
                                        {
                                            string MAC = MacSend(i, Common.m_arrStream[i], true, true);
                                            if (MAC != "")
                                            {
                                                CtGrid[CtGrid.Rows.Fixed + Common.m_MonitorMove[i].SiONo, CtGrid.Cols.Fixed + 2] = MAC;
                                            }

                                            Common.frmOUTPUT.LogOut(LanguageNo(1131) + " : SiO No." + (Common.m_MonitorMove[i].SiONo + 1).ToString() + LanguageNo(1136), Common.MessageType.Information);

                                            ConnectIcon(Common.m_MonitorMove[i].SiONo, test);
                                            // Any open alarm window closes once the entry
                                            // reconnects.
                                            if (Common.m_frmAlarm != null) { Common.m_frmAlarm.Close(); }
                                        }
                                    }

                                    // Connect records the outcome. A failed entry stays false and
                                    // is retried on the next pass of the outer loop.
                                    Common.m_MonitorMove[i].Connect = test;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error in one entry is printed to the console, and the loop moves
                            // on to the next entry.
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// STEPテーブルクリア
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSTEPClear_Click(object sender, EventArgs e)
        {
            // After Yes, only the non-fixed cells of StepGrid are blanked, so the header row and
            // column stay.
            if (DialogResult.Yes == MessageBox.Show("[" + cmbModel.Text + "]" + LanguageNo(1516), "", MessageBoxButtons.YesNo))
            {
                for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++)
                {
                    for (int j = StepGrid.Cols.Fixed; j < StepGrid.Cols.Count; j++)
                    {
                        StepGrid[i, j] = "";
                    }
                }
            }
        }

        /// <summary>
        /// コントローラテーブルクリア
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCtClear_Click(object sender, EventArgs e)
        {
            // After Yes, the non-fixed cells of CtGrid are blanked in the same way, keeping the
            // headers.
            if (DialogResult.Yes == MessageBox.Show(LanguageNo(1517), "", MessageBoxButtons.YesNo))
            {
                for (int i = CtGrid.Rows.Fixed; i < CtGrid.Rows.Count; i++)
                {
                    for (int j = CtGrid.Cols.Fixed; j < CtGrid.Cols.Count; j++)
                    {
                        CtGrid[i, j] = "";
                    }
                }
            }
        }

        /// <summary>
        /// 画面表示後のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            // When no start-up file path was given, nothing happens here.
            if (iotsFilePass != "")
            {
                bool Test = false;
                
                // The extension is compared exactly, so only a lower-case ".iots" is accepted.
                if (System.IO.Path.GetExtension(iotsFilePass) == ".iots")
                {
                    // Test is set as soon as the extension matches. A failed read or an exception
                    // shows its own message but skips the rejection message and DataReset below.
                    Test = true;
                    string decompressedFile = System.IO.Path.GetTempFileName();
                    try
                    {
                        DecompressFile(iotsFilePass, decompressedFile);
                        if (ReadFile(decompressedFile))
                        {
                            // The title and m_FileName change only when ReadFile reports success.
                            this.Text = "IoT-Monitor for STEP " + GetVersion() + " [" + iotsFilePass + "]";
                            Common.m_FileName = iotsFilePass;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        // The temporary copy is deleted whether the read succeeded, failed or
                        // threw.
                        if (System.IO.File.Exists(decompressedFile))
                        {
                            System.IO.File.Delete(decompressedFile);
                        }
                    }
                }

                if (!Test)
                {
                    MessageBox.Show("[" + iotsFilePass + "] " + LanguageNo(1165));
                }

                if (!Test)
                {
                    DataReset();
                }
            }
        }

        /// <summary>
        /// グリッド行移動禁止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StepGrid_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // A selection change is allowed only while Common.m_RowFlag is true; otherwise it is
            // cancelled.
            if (!Common.m_RowFlag)
            {
                e.Cancel = true;
                Common.m_RowFlag = false;
            }
        }

        /// <summary>
        /// PING試験
        /// ※応答があった場合、Trueを返す
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public bool PingTest(string ip)
        {
            // Makes up to two attempts with a 3000 ms timeout each and stops at the first success.
            // An empty ip sends no ping and returns false.
            bool test = false;

            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingReply PR;

            try
            {
                for (int i = 0; i < 2; i++)
                {
                    if (ip != "")
                    {
                        PR = ping.Send(ip, 3000);

                        if (PR.Status != System.Net.NetworkInformation.IPStatus.Success)

                            test = false;
                        else
                        {
                            test = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Net.NetworkInformation.PingException ex)
            {
                test = false;
                Console.WriteLine("PingTest():" + ex.Message);
            }
            catch (Exception ex)
            {
                Common.frmOUTPUT.LogOut("PingTest() " + LanguageNo(1131) + " " + ip + "：" + ex.Message, Common.MessageType.Error);
            }
            ping.Dispose();

            return test;

        }

        /// <summary>
        /// 改行文字削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StepGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only CR LF pairs are removed; a lone CR or LF stays in the cell.
            if (CommonData.GridValueGet(StepGrid[e.Row, e.Col]).Contains("\r\n"))
                StepGrid[e.Row, e.Col] = StepGrid[e.Row, e.Col].ToString().Replace("\r\n", "");
        }

        private void chkSssSave_CheckedChanged(object sender, EventArgs e)
        {
            // Each time the box is toggled, in either direction, four sheets are written into
            // sss.xls. The relative name resolves against the current working directory. The Model
            // sheet comes from a newly created FrmModel's grid.
            C1.Win.C1FlexGrid.C1FlexGrid ver = new C1.Win.C1FlexGrid.C1FlexGrid();
            // フレックスグリッドにデータ作成
            ver[0, 0] = "Version";
            ver[0, 1] = GetVersion();
            // Excelファイルに保存
            ver.SaveExcel("sss.xls", "Version", FileFlags.IncludeFixedCells);
            StepGrid.SaveExcel("sss.xls", "STEP", FileFlags.IncludeFixedCells);
            CtGrid.SaveExcel("sss.xls", "Controller", FileFlags.IncludeFixedCells);
            FrmModel model = new FrmModel();
            model.flex.SaveExcel("sss.xls", "Model", FileFlags.IncludeFixedCells);
        }

        private void chkSssLoad_CheckedChanged(object sender, EventArgs e)
        {
            // Excelファイルから読み込み
            StepGrid.LoadExcel("sss.xls", "STEP", FileFlags.IncludeFixedCells);

            CtGrid.LoadExcel("sss.xls", "Controller", FileFlags.IncludeFixedCells);

            for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++)
            {
                for (int k = StepGrid.Cols.Fixed; k < StepGrid.Cols.Count; k++)
                {
                    // Odd row indexes get the gray style and even ones the plain style: with one
                    // fixed row, row 1 is gray and row 2 is plain.
                    if (i % 2 > 0)
                        StepGrid.SetCellStyle(i, k, ClearStyle_Gray);
                    else
                        StepGrid.SetCellStyle(i, k, ClearStyle);
                }
            }

            for (int i = CtGrid.Rows.Fixed; i < CtGrid.Rows.Count; i++)
            {
                for (int k = CtGrid.Cols.Fixed; k < CtGrid.Cols.Count; k++)
                {
                    if (i % 2 > 0)
                        CtGrid.SetCellStyle(i, k, ClearStyle_Gray);
                    else
                        CtGrid.SetCellStyle(i, k, ClearStyle);
                }
            }

        }

        private void c1excelRead_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // ロードダイアログを起動
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "xls File(*.xls)|*.xls";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string XLSFile = System.IO.Path.GetTempFileName();
                try
                {
                    // DecompressFile expands the chosen file into the temporary path, and
                    // everything below reads that copy.
                    DecompressFile(ofd.FileName, XLSFile);

                    // フレックスグリッドに読み込み
                    C1.Win.C1FlexGrid.C1FlexGrid ver = new C1.Win.C1FlexGrid.C1FlexGrid();
                    // The grids are loaded from the expanded copy of the chosen workbook, which
                    // ReadFile below reads too.
                    ver.LoadExcel(XLSFile, "STEP", FileFlags.IncludeFixedCells);

                    // フレックスグリッドに読み込み
                    StepGrid.LoadExcel(XLSFile, "STEP", FileFlags.IncludeFixedCells);
                    CtGrid.LoadExcel(XLSFile, "Controller", FileFlags.IncludeFixedCells);

                    // The same striping as above is applied, odd rows gray and even rows plain,
                    // over the non-fixed cells of both grids.
                    for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++)
                    {
                        for (int k = StepGrid.Cols.Fixed; k < StepGrid.Cols.Count; k++)
                        {
                            if (i % 2 > 0)
                                StepGrid.SetCellStyle(i, k, ClearStyle_Gray);
                            else
                                StepGrid.SetCellStyle(i, k, ClearStyle);
                        }
                    }

                    for (int i = CtGrid.Rows.Fixed; i < CtGrid.Rows.Count; i++)
                    {
                        for (int k = CtGrid.Cols.Fixed; k < CtGrid.Cols.Count; k++)
                        {
                            if (i % 2 > 0)
                                CtGrid.SetCellStyle(i, k, ClearStyle_Gray);
                            else
                                CtGrid.SetCellStyle(i, k, ClearStyle);
                        }
                    }

                    // The title and m_FileName are updated only when ReadFile succeeds; any
                    // exception goes to a message box.
                    if (ReadFile(XLSFile))
                    {
                        this.Text = "IoT-Monitor for STEP " + GetVersion() + " [" + ofd.FileName + "]";
                        Common.m_FileName = ofd.FileName;
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // The temporary copy is removed in every case.
                    if (System.IO.File.Exists(XLSFile))
                    {
                        System.IO.File.Delete(XLSFile);
                    }
                }
            }

        }

        private void c1Language_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // An empty name means no language was chosen, and nothing changes.
            string LanguageName = frmLanguage.ShowMiniForm();
            if (LanguageName != "")
            {
                for (int i = 0; i < Common.LangageList.Count; i++)
                {
                    // The loop checks every entry, so if two titles were equal the last one would
                    // win and the updates would run twice.
                    if (LanguageName == Common.LangageList[i].GetTitle)
                    {
                        Common.Now_Language = Common.LangageList[i];
                        Common.Config.Language = LanguageName;
                        Common.ErrorMessageChange(Common.Now_Language.GetCode);
                        Language_Setting_Main();
                        // Columns are resized after the texts change, so that their widths fit the
                        // new header texts.
                        StepGrid.AutoSizeCols(0, StepGrid.Cols.Count, 0);
                        Common.frmOUTPUT.Language_Setting();
                    }
                }
            }
        }

        private void Language_Setting_Main()
        {
            // LangChange updates the form's controls first. The grid header cells in row 0, the
            // menu texts and the tooltips are then set one by one from the language table.
            LangMsg lang = new LangMsg();
            lang.LangChange(this);

            //STEP
            StepGrid[0, 3] = LanguageNo(1394);
            StepGrid[0, 6] = LanguageNo(1395);
            //コントローラ――
            CtGrid[0, 2] = LanguageNo(1001);
            CtGrid[0, 3] = LanguageNo(1002);
            CtGrid[0, 4] = LanguageNo(1004);
            CtGrid[0, 5] = LanguageNo(1396);
            CtGrid[0, 6] = LanguageNo(1000);
            CtGrid[0, 7] = LanguageNo(1395);

            c1CommandLinkNew.Text = LanguageNo(1);
            cmdFile.Text = LanguageNo(0);
            c1CommandLinkOpen.Text = LanguageNo(2);
            c1CommandLinkSave.Text = LanguageNo(4);
            c1CommandLinkOtherTool.Text = LanguageNo(1524);
            c1CommandLinkExcelSave.Text = LanguageNo(1525);
            c1CommandLinkPrint.Text = LanguageNo(1473);
            
            c1CommandLinkEnd.Text = LanguageNo(1328);
            c1CommandLinkLanguage.Text = LanguageNo(6);
            c1CommandLinkXlsRead.Text = LanguageNo(1260);
            c1CommandLinkHelp.Text = LanguageNo(1526);

            //ボタンのマウスガイダンス
            toolMemo.SetToolTip(this.btnMemo, LanguageNo(1482));
            toolCSV.SetToolTip(this.btnCSV, LanguageNo(1483));
            toolOUTPUT.SetToolTip(this.btnDisp, LanguageNo(1484));
            toolSetting.SetToolTip(this.btnPara, LanguageNo(1485));
            toolCheckOne.SetToolTip(this.btnCheckOne, LanguageNo(1486));
            toolAll.SetToolTip(this.btnAll, LanguageNo(1487));
            toolSearch.SetToolTip(this.btnSearch, LanguageNo(1488));
            toolModel.SetToolTip(this.btnModelSetting, LanguageNo(1468));


        }

        private void c1OtherTool_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Only the first file returned for this pattern in the start-up folder is launched.
            string SearchPattern = "Iot-STEP_r*";
            string[] ExeFiles = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath, SearchPattern);

            if (ExeFiles.Length != 0)
            {
                System.Diagnostics.Process PC = new System.Diagnostics.Process();
                PC.StartInfo.FileName = ExeFiles[0];
                // The same message is shown when Start returns false and when no file matches.
                if (!PC.Start())
                {
                    MessageBox.Show(LanguageNo(1518));
                }
            }
            else
            {
                MessageBox.Show(LanguageNo(1518));
            }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {

        }

        private void c1xlsRead_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // ロードダイアログを起動
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "xls File(*.xls)|*.xls";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // ReadXLS receives the chosen path directly, with no temporary copy.
                ReadXLS(ofd.FileName);
            }
        }
    }
}
