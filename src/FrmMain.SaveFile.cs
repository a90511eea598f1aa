/*
 * Saves and loads the program's project data as gzip-compressed text files, and handles the
 * related menu, grid and drag events. Saving writes a tab- and CRLF-separated text file to a
 * temporary path through SaveFile, then CompressFile gzips it into the chosen .iots file. Dropping
 * a .iots file on the form goes the other way, through DecompressFile and ReadFile. Grids are
 * stored as comma-separated decimal byte values of their TextTab export (GridSave) and restored by
 * GetGridData, and comments are stored the same way as UTF-8 bytes. The print command gathers STEP
 * and memo data into m_CommonData before printing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using System.IO;
using System.Reflection;
using System.IO.Compression;
using System.Drawing.Printing;
using System.Threading;
namespace AlreNix
{
    public partial class FrmMain : Form
    {
        //--------------------------------------
        // Gridデータの展開処理
        //--------------------------------------
        void GetGridData(string Data,C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid)
        {
            // Data is the comma-separated list of decimal byte values written by GridSave, so
            // "65,0,66,0," becomes the bytes 65 0 66 0; empty entries, such as the one after the
            // trailing comma, are skipped.
            string[] Text = Data.Split(',');
            List<byte> GridData = new List<byte>();
            for (int i = 0; i < Text.Count(); i++)
            {
                if (Text[i] != "")
                {
                    GridData.Add(Convert.ToByte(Text[i]));

                }
            }
            //Gridにデータ展開
            c1FlexGrid.LoadGrid(new System.IO.MemoryStream(GridData.ToArray()), C1.Win.C1FlexGrid.FileFormatEnum.TextTab, FileFlags.AsDisplayed);

            // After loading, every cell is passed through CommonData.GridValueGet and stripped of
            // "\0" characters, which come from zero bytes carried in the stored data.
            for (int r = 0; r < c1FlexGrid.Rows.Count; r++)
            {
                for (int c = 0; c < c1FlexGrid.Cols.Count; c++)
                {
                    c1FlexGrid[r, c] = CommonData.GridValueGet(c1FlexGrid[r, c]).Replace("\0", "");

                }
            }
        }

        //--------------------------------------
        // ファイルの保存処理
        //--------------------------------------
        private void c1Command1_Save_Click(object sender, ClickEventArgs e)
        {
            DateTime now = DateTime.Now;

            SaveFileDialog sfd = new SaveFileDialog();
            //ファイル名を現在時刻に変更
            sfd.FileName = "new" + now.ToString("yyyyMMdd") + ".iots";
            sfd.Filter = "IOTS file(*.iots)|*.iots";
            sfd.OverwritePrompt = true;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // The extension is appended only when the chosen name does not already end in
                // iots.
                if (!sfd.FileName.EndsWith("iots"))
                {
                    sfd.FileName += ".iots";
                }
                
                // The plain text is first written to a temporary file, which CompressFile then
                // reads as a whole; the finally block deletes it whether saving succeeds, fails or
                // throws.
                string TempFilePass = Path.GetTempFileName();
                try
                {
                    //ファイル書込
                    if (SaveFile(TempFilePass) == true)
                    {
                        // Only when SaveFile reports success is the compressed file created, the
                        // title bar updated and m_FileName set; the print command later uses that
                        // name for the document.
                        CompressFile(TempFilePass, sfd.FileName);
                        MessageBox.Show(LanguageNo(1163));
                        this.Text = "IoT-Monitor for STEP " + GetVersion() + " [" + sfd.FileName + "]";

                        Common.m_FileName = sfd.FileName;

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    if (File.Exists(TempFilePass))
                    {
                        File.Delete(TempFilePass);
                    }
                }

            }
        }
        //--------------------------------------
        // ファイルの圧縮処理
        //--------------------------------------
        private static void CompressFile(string sourceFile, string compressedFile)
        {
            // The GZipStream is disposed before targetStream, so its last compressed block and
            // footer reach the file before the file is closed.
            using (FileStream sourceStream = new FileStream(sourceFile, FileMode.OpenOrCreate, FileAccess.Read))
            {
                using (FileStream targetStream = new FileStream(compressedFile, FileMode.Create, FileAccess.Write))
                {
                    using (GZipStream compressionStream = new GZipStream(targetStream, CompressionMode.Compress))
                    {
                        sourceStream.CopyTo(compressionStream);
                    }
                }
            }
        }

        //--------------------------------------
        // ファイルの書き込み処理
        //--------------------------------------
        private bool SaveFile(string strFileName)
        {
            
            //返却用のレスポンス
            bool ret = false;

            //ファイル出力用のストリーム
            StreamWriter sw = null;
            // Sections follow in a fixed order, each with a header line and most with a count
            // line: Version, STEP Data, Controller Data, Model Data, Parameter Data, OUTPUT Data,
            // CSV Data, MEMO Data, END. Any exception is caught below, and the method then returns
            // false.
            try
            {

                //出力用のファイルを開く(上書きモード)
                sw = new StreamWriter(strFileName, false);
                //ヘッダを書き込む
                sw.Write("Version\r\n");
                //バージョンを書き込む
                sw.Write(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\r\n");
                //ヘッダを書き込む
                sw.Write("STEP Data\r\n");
                //データ件数の書き込み
                sw.Write(m_CommonData.lstModel.Count.ToString() + "\r\n");

                // Each model gets one line. The displayed model is first stored with ModelSave,
                // then ModelUpdate fills a fresh grid sized like StepGrid with model i, and
                // GridSave writes that grid as byte values.
                for (int i = 0; i < m_CommonData.lstModel.Count; i++)
                {
                    //表示しているものは保存する
                    ModelSave((int)cmbModel.Info);

                    C1.Win.C1FlexGrid.C1FlexGrid StepDataGrid = new C1FlexGrid();
                    StepDataGrid.Rows.Count = StepGrid.Rows.Count;
                    StepDataGrid.Cols.Count = StepGrid.Cols.Count;
                    //以下のメソッドで、保存したデータをC1FlexGridに展開
                     ModelUpdate(i, StepDataGrid);

                    //データの書き込み
                    sw.Write(GridSave(StepDataGrid) + "\r\n");

                }


                sw.Write("Controller Data\r\n");
                //データの書き込み
                sw.Write(GridSave(CtGrid));
                sw.Write("\r\n");


                //ヘッダを書き込む
                sw.Write("Model Data\r\n");
                //データ件数の書き込み
                sw.Write(m_CommonData.lstModel.Count.ToString() + "\r\n");
                //データの書き込み
                for (int i = 0; i < m_CommonData.lstModel.Count; i++)
                {
                    // Each model line holds the name, the barcode and the comment, with the
                    // comment as comma-separated UTF-8 byte values. Tabs or line breaks inside a
                    // comment therefore cannot disturb the tab/CRLF layout.
                    sw.Write(m_CommonData.lstModel[i].ModelName + "\t" + m_CommonData.lstModel[i].Barcode + "\t" + GetComment(m_CommonData.lstModel[i].Comment) + "\r\n");
                } 
                sw.Write("\r\n");


                //ヘッダを書き込む
                sw.Write("Parameter Data\r\n");
                //パラメータデータの書き込み　※文字型での長さ定義必要なし
                sw.Write("STEPCond" + "\t" + m_CommonData.ParaData.STEPCond.ToString() + "\t" + m_CommonData.ParaData.STEPCond_SiONo  +"\t" + m_CommonData.ParaData.STEPCond_INNo  +"\r\n");
                // Each parameter line starts with its key name, followed by one to three
                // tab-separated values in their default string form.
                sw.Write("STEP" + "\t" + m_CommonData.ParaData.STEP.ToString() + "\t" + m_CommonData.ParaData.STEP_ON + "\t" + m_CommonData.ParaData.STEP_OFF + "\r\n");
                sw.Write("INMiss_STEP" + "\t" + m_CommonData.ParaData.INMiss_STEP.ToString() + "\t" + m_CommonData.ParaData.Miss_IN_ON + "\t" + m_CommonData.ParaData.Miss_IN_OFF + "\r\n");
                sw.Write("INMiss_Return" + "\t" + m_CommonData.ParaData.INMiss_Return.ToString() + "\t" + m_CommonData.ParaData.Miss_IN_Return_SiONo + "\t" + m_CommonData.ParaData.Miss_IN_Return_INNo + "\r\n");
                sw.Write("INMiss_Move" + "\t" + m_CommonData.ParaData.INMiss_Move.ToString() + "\r\n");
                sw.Write("ConnectErr_Move" + "\t" + m_CommonData.ParaData.ConnectErr_Move.ToString() + "\r\n");
                sw.Write("Roop" + "\t" + m_CommonData.ParaData.Roop.ToString() + "\r\n");
                sw.Write("Reset" + "\t" + m_CommonData.ParaData.Reset.ToString() + "\t" + m_CommonData.ParaData.RESET_SiONo + "\t" + m_CommonData.ParaData.RESET_INNo + "\r\n");
                sw.Write("Start" + "\t" + m_CommonData.ParaData.Start.ToString() + "\t" + m_CommonData.ParaData.START_SiONo + "\t" + m_CommonData.ParaData.START_INNo + "\r\n");
                // The key BarKirikae is written with the BarSetEna value.
                sw.Write("BarKirikae" + "\t" + m_CommonData.ParaData.BarSetEna.ToString() + "\r\n");

                sw.Write("\r\n");

                //ヘッダを書き込む
                sw.Write("OUTPUT Data\r\n");
                //データ件数の書き込み
                sw.Write(m_CommonData.lstOUT.Count.ToString() + "\r\n");

                for (int h = 0; h < m_CommonData.lstOUT.Count; h++)
                {
                    // Each output entry is one line of seven tab-separated fields. Blinking goes
                    // through Convert.ToInt32, and the comment is converted to byte values like
                    // the model comments.
                    sw.Write(m_CommonData.lstOUT[h].SiONo
                            + "\t" + m_CommonData.lstOUT[h].OUTNo
                            + "\t" + m_CommonData.lstOUT[h].OnTime
                            + "\t" + Convert.ToInt32(m_CommonData.lstOUT[h].Blinking).ToString()
                            + "\t" + m_CommonData.lstOUT[h].Blinking_ON
                            + "\t" + m_CommonData.lstOUT[h].Blinking_OFF
                            + "\t" + GetComment(m_CommonData.lstOUT[h].Comment)

                            + "\r\n");
                }
                sw.Write("\r\n");

                //ヘッダを書き込む
                sw.Write("CSV Data\r\n");
                //データの書き込み
                sw.Write(Convert.ToInt32(m_CommonData.CsvData.Ena).ToString()
                    + "\t" + m_CommonData.CsvData.Cond.ToString()
                    + "\t" + m_CommonData.CsvData.Contents.ToString()
                    + "\t" + m_CommonData.CsvData.FileSave.ToString()
                    + "\t" + m_CommonData.CsvData.FilePath_Direct
                    + "\t" + m_CommonData.CsvData.FileTiming_Build.ToString()
                    + "\t" + m_CommonData.CsvData.FolderPath_Build
                    + "\t" + m_CommonData.CsvData.FileName_Build
                    + "\t" + "\r\n"); ;

                sw.Write("\r\n");



                //ヘッダを書き込む
                sw.Write("MEMO Data\r\n");


                // When a memo window exists, MemoSaved_OtherFrm is called on it before lstMemo is
                // counted and read below.
                if(Common.frmMemo != null)
                {
                    Common.frmMemo.MemoSaved_OtherFrm();
                }
               

                //データ件数の書き込み
                sw.Write(m_CommonData.lstMemo.Count.ToString() + "\r\n");

                for (int i = 0; i < m_CommonData.lstMemo.Count; i++)
                {
                    C1.Win.C1FlexGrid.C1FlexGrid MemoDataGrid = new C1FlexGrid();
                    // Each memo grid is fixed at 17 rows and 3 columns before FrmMemo.MemoUpdate
                    // fills it with memo i.
                    MemoDataGrid.Rows.Count = 17;
                    MemoDataGrid.Cols.Count = 3;
                    //以下のメソッドで、保存したデータをC1FlexGridに展開
                    FrmMemo.MemoUpdate(i, MemoDataGrid);

                    //データの書き込み
                    sw.Write(GridSave(MemoDataGrid) + "\r\n");

                }

                //終端文字を記述
                sw.Write("END");

                // ret becomes true only after the END marker has been written without an
                // exception.
                ret = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(LanguageNo(1503) );
                Common.frmOUTPUT.LogOut("SaveFile() " + e.Message, Common.MessageType.Error);
            }

            // The writer is closed outside the try, so the file handle is released even when
            // writing failed; buffered text is flushed to the temp file here.
            if (sw != null)
                sw.Close();

            return ret;

        }

        string GridSave(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid)
        {
            StringBuilder retData = new StringBuilder();
            //C1FlexGridのデータを連番配列に格納
            MemoryStream sw = new MemoryStream();
            // Code page 1200 is UTF-16 little-endian, so each character of the TextTab export
            // takes two bytes; for example "A" becomes 65,0.
            c1FlexGrid.SaveGrid(sw, C1.Win.C1FlexGrid.FileFormatEnum.TextTab, C1.Win.C1FlexGrid.FileFlags.AsDisplayed, Encoding.GetEncoding(1200));
            // GetBuffer returns the stream's whole internal array, which can be longer than the
            // written data; its unused tail is zero bytes, which GetGridData strips as "\0" after
            // loading.
            byte[] TextData = sw.GetBuffer();
            for (int i = 0; i < TextData.Count(); i++)
            {
                // Each byte is appended as decimal text followed by a comma, so the bytes 65 and 0
                // become "65,0,"; the reader skips the empty entry left by the final comma.
                retData.Append(TextData[i]);
                retData.Append(',');
            }

            return retData.ToString();
        }

        //--------------------------------------
        // 文字列をバイト列に変更、MemoryStreamに変換
        //--------------------------------------
        System.IO.MemoryStream CommentToMemory(string str)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(str));
        }

        //--------------------------------------
        // MemoryStreamを文字列に変更
        //--------------------------------------
        string MemoryToString(System.IO.MemoryStream stream)
        {
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        //--------------------------------------
        // Commentをバイナリ化
        //--------------------------------------
        string GetComment(string tmp)
        {
            StringBuilder retBinary = new StringBuilder();
            // An empty comment yields an empty string. Otherwise each UTF-8 byte becomes decimal
            // text plus a comma; for example "Aé" becomes "65,195,169,".
            if (tmp != "")
            {
                byte[] data = Encoding.UTF8.GetBytes(tmp);
                for (int i = 0; i < data.Length; i++)
                {
                    retBinary.Append(data[i].ToString());
                    retBinary.Append(',');
                }
            }
            return retBinary.ToString();
        }

        //--------------------------------------
        // バイナリ化したコメントを文字列に
        //--------------------------------------
        string GetCommentFromFile(string tmp)
        {
            string[] tmpstr = tmp.Split(',');
            // The array is one shorter than the split result because GetComment ends with a comma,
            // which leaves an empty last element. For example, "65,66," splits into three parts
            // and gives two bytes, "AB". An empty input gives zero bytes and an empty string.
            byte[] data = new byte[tmpstr.Count() - 1];
            for (int i = 0; i < data.Count(); i++)
            {
                data[i] = Convert.ToByte(tmpstr[i]);                
            }
            return MemoryToString(new System.IO.MemoryStream(data));
        }

        //--------------------------------------
        // Grid行の移動処理
        //--------------------------------------
        private void StepGrid_BeforeRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Row and column changes are cancelled unless Common.m_RowFlag is true, so the
            // selection moves only while that flag is set.
            if (Common.m_RowFlag != true)
            {
                e.Cancel = true;
                Common.m_RowFlag = false;
            }
        }

        //--------------------------------------
        // 有効/無効切替処理
        //--------------------------------------
        private void StepGrid_EnabledChanged(object sender, EventArgs e)
        {
          
        }

        //--------------------------------------
        // 有効/無効切替時に行番号を表示
        //--------------------------------------
        private void grpTEST_EnabledChanged(object sender, EventArgs e)
        {
            // StepGrid.Row is -1 when no row is selected, and in that case the label keeps its
            // previous text.
            if (grpTEST.Enabled == true && StepGrid.Row != -1)
            {
                lblTest.Text = StepGrid.Row.ToString();
            }
        }

        //--------------------------------------
        // ドロップアンドドロップ対応
        //--------------------------------------
        private void FrmMain_DragDrop(object sender, DragEventArgs e)
        { 
            
            // Only the first dropped path is used. Its extension is compared case-sensitively, so
            // ".IOTS" or ".xlsx" fall through to the warning.
            string[] filePath = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            bool blExtension = false;
            if (Path.GetExtension(filePath[0]) == ".iots")
            {
                blExtension = true;
                // A .iots file is decompressed into a temporary file and read from there. The temp
                // file is deleted in finally whatever the outcome, and the title and m_FileName
                // change only when ReadFile succeeds.
                string TempFilePass = Path.GetTempFileName();
                
                try
                {
                    DecompressFile(filePath[0], TempFilePass);
                    //ファイル読込
                    if (ReadFile(TempFilePass) == true)
                    {
                        this.Text = "IoT-Monitor for STEP " + GetVersion() + " [" + filePath[0] + "]";
                        Common.m_FileName = filePath[0];
                        
                    }                   
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    if (File.Exists(TempFilePass))
                    { 
                        File.Delete(TempFilePass);
                    }
                }
            }


            if (Path.GetExtension(filePath[0]) == ".xls")
            {
                blExtension = true;
                ReadXLS(filePath[0]);
            }
            // blExtension stays false for any other extension, which shows message 1165 and also
            // logs it as a warning with the path.
            if (blExtension == false)
            {
                MessageBox.Show(LanguageNo(1165));
                Common.frmOUTPUT.LogOut("[" + filePath[0] + "] " + LanguageNo(1165), Common.MessageType.Warning);
            }
        }

        private void FrmMain_DragEnter(object sender, DragEventArgs e)
        {
            //画面移動のチェックがオフの場合にドラック可
            if (btnMove.Checked == false)
            {
                // While btnMove is checked, the effect is not set here. Otherwise only file drops
                // are accepted, as copies.
                if (e.Data.GetDataPresent(
                    DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

      

        //--------------------------------------
        // END
        //--------------------------------------
        private void c1Command1_End_Click(object sender, ClickEventArgs e)
        {
            // The form closes only when the user confirms with OK.
            if (MessageBox.Show(LanguageNo(1164), "", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                Close();
            }
        }

        //--------------------------------------
        // printDocument
        //--------------------------------------
        private void c1Command1_Print_Click(object sender, ClickEventArgs e)
        {

            // Common.m_printClass is read after the modal FrmPrint closes, and its print flag
            // gates everything below.
            FrmPrint frmprint = new FrmPrint();
            frmprint.ShowDialog();
            nMemoNo = 0;
            if (Common.m_printClass.print == true)
            {
                ModelSave((int)cmbModel.Info);

                //STEPデータを印刷する
                bool printCheck;
                printCheck = false;
                // Each model's STEP data is appended to lstSTEP, with its connection data from
                // STEPDataConnectGet. Models whose STEPDataGet result is empty are skipped, and
                // printCheck becomes true once any entry has been added.
                for (int h = 0; h < m_CommonData.lstModel.Count; h++)
                {
                    var stepTempData = STEPDataGet(h);
                    if (stepTempData.Count > 0)
                    {
                        m_CommonData.lstSTEP.Add(stepTempData);
                        //接続条件登録
                        m_CommonData.lstSTEP_Connection.Add(STEPDataConnectGet(stepTempData));
                        //印刷するSTEPデータの有無チェック
                        if (m_CommonData.lstSTEP.Count > 0) printCheck = true;
                    }
                }

                // If STEP printing was chosen but nothing was collected, the step flag is cleared
                // and message 1504 is shown, and the remaining sections can still print.
                if (Common.m_printClass.step == true && printCheck == false)
                {
                    Common.m_printClass.step = false;
                    MessageBox.Show(LanguageNo(1504));

                }

                //メモが有効になっているか確認する
                printCheck = false;
                // printCheck becomes true when any memo row has a non-empty IN or OUT. break
                // leaves only the inner loop, so later memos are still scanned, but the flag stays
                // true.
                for (int k = 0; k < m_CommonData.lstMemo.Count; k++)
                {
                    for (int i = 0; i < m_CommonData.lstMemo[k].Count; i++)
                    {
                        //値が出力されていればチェックを有効に
                        if (m_CommonData.lstMemo[k][i].IN != "")
                        {
                            printCheck = true;
                            break;
                        }
                        else
                        {
                            if (m_CommonData.lstMemo[k][i].OUT != "")
                            {
                                printCheck = true;
                                break;
                            }
                        }
                    }
                }

                if (Common.m_printClass.memo == true && printCheck == false)
                {
                    Common.m_printClass.memo = false;
                    MessageBox.Show(LanguageNo(1505));
                }


                // With every section flag false there is nothing to print, so the method returns
                // after showing messages 1506 and 1507.
                if (Common.m_printClass.step == false &&
                    Common.m_printClass.ct == false &&
                    Common.m_printClass.csv == false &&
                    Common.m_printClass.memo == false &&
                    Common.m_printClass.model == false &&
                    Common.m_printClass.output == false &&
                    Common.m_printClass.param == false)
                {
                    MessageBox.Show(LanguageNo(1506) + LanguageNo(1507));
                    return;
                }

                PrintDialog pd = new PrintDialog();
                pd.Document = printDocument;
                
                if (pd.ShowDialog() == DialogResult.OK)
                {
                    // The print job is named after the last saved or dropped file, or after a
                    // yyyyMMddHHmmss timestamp when m_FileName is empty.
                    if (Common.m_FileName != "")
                    {
                        pd.Document.DocumentName = Common.m_FileName;
                    }
                    else
                    {
                        pd.Document.DocumentName = DateTime.Now.ToString("yyyyMMddHHmmss");
                    }
                    printDocument.Print();
                }
            }
        }
    }
}
