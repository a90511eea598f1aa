/*
 * Builds and prints a multi-page report of the sections chosen in Common.m_printClass, and also
 * handles the main form's memo, CSV, capture and copy commands. printDocument_BeginPrint runs
 * first in each print run. It resets the page counter and the seven completion flags in PrintEnd,
 * then builds a PrintDocumentGridRenderer for each enabled section: one per model for steps, one
 * per memo entry, and one for each other section. printDocument_PrintPage then draws a title and a
 * page number on every page. It hands the page to the first unfinished section in the fixed order
 * steps, counter, models, parameters, output, CSV, memo. It stops asking for pages once every flag
 * in PrintEnd is true, and a disabled section counts as finished.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using System.Drawing.Printing;
using System.Drawing;


namespace AlreNix
{
    public partial class FrmMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// Prepares the renderers and counters that printDocument_PrintPage reads. Because PrintEnd
        /// is replaced here, flags set in an earlier run do not carry over. A renderer is built
        /// only when its section's m_printClass flag is true, and PrintPage reads that renderer
        /// only under the same flag.
        /// </summary>
        private void printDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            //印刷ページ番号を連番で表示したい。
            nPage = 0;

            //印刷データ作成
            PrintEnd = new bool[7];

            //IN/OUT STEP
            if (Common.m_printClass.step == true)
            {
                // ModelSave is called with the model selected in cmbModel before the step list and
                // m_CommonData.lstModel are read below.
                ModelSave((int)cmbModel.Info);

                // StepInputs holds indexes into m_CommonData.lstModel, one per model to print. The
                // loop builds one grid per entry in the same order, so _Gs_Step[ii] belongs to
                // lstModel[StepInputs[ii]].
                StepInputs = STEPInputCheck();

                _Gs_Step = new List<PrintDocumentGridRenderer>();

                // nStepNo is the index of the step grid now being printed; PrintPage advances it
                // when that grid has no pages left.
                nStepNo = 0;

                for (int ii = 0; ii < StepInputs.Count; ii++)
                {
                    // Each model gets a new UserStepGrid, filled by DataIn from StepGrid and that
                    // model's Step data. StepGrid itself is not handed to the renderer.
                    UserStepGrid grid = new UserStepGrid();


                    grid.Styles.Alternate.BackColor = SystemColors.Menu;
                    grid.DataIn(StepGrid, m_CommonData.lstModel[StepInputs[ii]].Step);

                    // Row 0, columns 3 and 6 are set to the IN and OUT captions after DataIn, so
                    // they replace whatever header text DataIn put there.
                    grid[0, 3] = LanguageNo(1394); //"IN";
                    grid[0, 6] = LanguageNo(1395); //"OUT";

                    // Unless ONCOUNTMODE is 1, the column four past StepGrid.Cols.Fixed is hidden
                    // in the printed grid.
                    if (Common.Config.ONCOUNTMODE != 1)
                    {
                        grid.Cols[StepGrid.Cols.Fixed + 4].Visible = false;
                    }

                    _Gs_Step.Add(new PrintDocumentGridRenderer(grid));
                    // ActualSize with ExtendLastCol is used by every section except the counter
                    // grid, which uses None.
                    _Gs_Step[ii].Options = PrintGridFlags.ActualSize | PrintGridFlags.ExtendLastCol;
                }

                // With no step grids, bStepEnd starts true. PrintPage then skips the step branch
                // from the first page, and PrintEnd[0] is set at once because nStepNo 0 equals the
                // count 0.
                if (_Gs_Step.Count > 0)
                {
                    bStepEnd = false;
                }
                else
                {
                    bStepEnd = true;
                }
            }

            //カウンタ
            if (Common.m_printClass.ct == true)
            {
                // The counter section hands CtGrid itself to the renderer, and its columns are
                // sized to their content after the renderer is made.
                _gCt = new PrintDocumentGridRenderer(CtGrid);
                CtGrid.AutoSizeCols(0, CtGrid.Cols.Count, 0);
                _gCt.Options = PrintGridFlags.None;
            }

            //機種リスト
            if (Common.m_printClass.model == true)
            {
                // A newly created FrmModel supplies the grid for the model list. Its row 0 header
                // cells are set before the columns are sized.
                FrmModel fm = new FrmModel();

                fm.flex[0, 1] = LanguageNo(1416); //"機種名";
                fm.flex[0, 2] = LanguageNo(1527); //"SiO数";
                fm.flex[0, 3] = LanguageNo(1395); //"OUT";

                fm.flex.AutoSizeCols(0, fm.flex.Cols.Count, 0);
                _gModel = new PrintDocumentGridRenderer(fm.flex);
                _gModel.Options = PrintGridFlags.ActualSize | PrintGridFlags.ExtendLastCol;
                
            }

            //システムパラメータ
            if (Common.m_printClass.param == true)
            {
                // The parameter table is built from scratch as 10 rows by 4 columns with no fixed
                // rows or columns, so the label cells print as ordinary data. Column 0 holds the
                // setting name, column 1 a mode text, and columns 2 and 3 the related numbers.
                C1FlexGrid flex = new C1FlexGrid();

                flex.Cols.Count = 4;
                flex.Rows.Count = 10;

                flex.Cols.Fixed = 0;
                flex.Rows.Fixed = 0;

                flex.Cols[0].Width = 150; ;
                flex.Cols[1].Width = 170; ;

                flex[0, 0] = LanguageNo(1428); //"STEP条件";
                flex[1, 0] = LanguageNo(1429); //"STEP動作";
                flex[2, 0] = LanguageNo(1430); //"回収不良";
                flex[3, 0] = LanguageNo(1431); //"MSIO値";
                flex[4, 0] = LanguageNo(1432); //"RESET条件";
                flex[5, 0] = LanguageNo(1433); //"START条件";
                flex[6, 0] = LanguageNo(1434); //"STEPカウント";
                flex[7, 0] = LanguageNo(1435); //"リトライ";
                flex[8, 0] = LanguageNo(1436); //"EMPTY";
                flex[9, 0] = LanguageNo(1437); //"ランダム";

                // Each str entry picks one of two texts by whether its ParaData field is zero, and
                // any nonzero value gets the second text. For example, STEP 0 gives
                // LanguageNo(1440), while STEP 1 or 2 gives LanguageNo(1441).
                string[] str = new string[10];

                if (m_CommonData.ParaData.STEPCond == 0)
                {
                    str[0] = LanguageNo(1438); //"INº";
                }
                else
                {
                    str[0] = LanguageNo(1439); //"出力ON";
                }
                if (m_CommonData.ParaData.STEP == 0)
                {
                    str[1] = LanguageNo(1440); //"高速";
                }
                else
                {
                    str[1] = LanguageNo(1441); //"遅延";
                }
                if (m_CommonData.ParaData.INMiss_STEP == 0)
                {
                    str[2] = LanguageNo(1440); //"高速";
                }
                else
                {
                    str[2] = LanguageNo(1441); //"遅延";
                }
                if (m_CommonData.ParaData.INMiss_Return == 0)
                {
                    str[3] = LanguageNo(1443); //"その他";
                }
                else
                {
                    str[3] = LanguageNo(1439); //"出力ON";
                }
                if (m_CommonData.ParaData.Reset == 0)
                {
                    str[4] = LanguageNo(1451); //"無し";
                }
                else
                {
                    str[4] = LanguageNo(1452); //"出力ON";
                }
                if (m_CommonData.ParaData.Start == 0)
                {
                    str[5] = LanguageNo(1453); //"無し";
                }
                else
                {
                    str[5] = LanguageNo(1454); //"出力ON";
                }
                if (m_CommonData.ParaData.INMiss_Move == 0)
                {
                    str[6] = LanguageNo(1445); //"保持";
                }
                else
                {
                    str[6] = LanguageNo(1446); //"加算";
                }
                if (m_CommonData.ParaData.ConnectErr_Move == 0)
                {
                    str[7] = LanguageNo(1447); //"無し";
                }
                else
                {
                    str[7] = LanguageNo(1448); //"使用";
                }
                if (m_CommonData.ParaData.BarSetEna == 0)
                {
                    str[8] = LanguageNo(1455); //"2";
                }
                else
                {
                    str[8] = LanguageNo(1456); //"(4)";
                }
                if (m_CommonData.ParaData.Roop == 0)
                {
                    str[9] = LanguageNo(1449); //"無し";
                }
                else
                {
                    str[9] = LanguageNo(1450); //"有り";
                }

                // str[n] goes into row n, so the mode texts line up with the labels set above.
                flex[0, 1] = str[0];
                flex[1, 1] = str[1];
                flex[2, 1] = str[2];
                flex[3, 1] = str[3];
                flex[4, 1] = str[4];
                flex[5, 1] = str[5];
                flex[6, 1] = str[6];
                flex[7, 1] = str[7];
                flex[8, 1] = str[8];
                flex[9, 1] = str[9];


                // Each detail cell is a bracketed tag followed by the raw number; for example,
                // STEP_ON 30 prints as "[ON Time]30". Rows 6 to 9 have no details and show "-".
                flex[0, 2] = "[SiO No.]" + m_CommonData.ParaData.STEPCond_SiONo;
                flex[1, 2] = "[ON Time]" + m_CommonData.ParaData.STEP_ON;
                flex[2, 2] = "[ON Time]" + m_CommonData.ParaData.Miss_IN_ON;
                flex[3, 2] = "[SiO No.]" + m_CommonData.ParaData.Miss_IN_Return_SiONo;
                flex[4, 2] = "[SiO No.]" + m_CommonData.ParaData.RESET_SiONo;
                flex[5, 2] = "[SiO No.]" + m_CommonData.ParaData.START_SiONo;
                flex[6, 2] = "-";
                flex[7, 2] = "-";
                flex[8, 2] = "-";
                flex[9, 2] = "-";

                flex[0, 3] = "[IN No.]" + m_CommonData.ParaData.STEPCond_INNo;
                flex[1, 3] = "[OFF Time]" + m_CommonData.ParaData.STEP_OFF;
                flex[2, 3] = "[OFF Time]" + m_CommonData.ParaData.Miss_IN_OFF;
                flex[3, 3] = "[IN No.]" + m_CommonData.ParaData.Miss_IN_Return_INNo;
                flex[4, 3] = "[IN No.]" + m_CommonData.ParaData.RESET_INNo;
                flex[5, 3] = "[IN No.]" + m_CommonData.ParaData.START_INNo;
                flex[6, 3] = "-";
                flex[7, 3] = "-";
                flex[8, 3] = "-";
                flex[9, 3] = "-";

                flex.AutoSizeCols(0, flex.Cols.Count, 0);
                _gParam = new PrintDocumentGridRenderer(flex);
                _gParam.Options = PrintGridFlags.ActualSize | PrintGridFlags.ExtendLastCol;

                
            }
            
            //出力設定値
            if (Common.m_printClass.output == true)
            {
                // Like the model list, the output settings come from the flex grid of a newly
                // created FrmPara.
                FrmPara frm = new FrmPara();
                frm.flex.AutoSizeCols(0, frm.flex.Cols.Count, 0);
                _gOutput = new PrintDocumentGridRenderer(frm.flex);
                _gOutput.Options = PrintGridFlags.ActualSize | PrintGridFlags.ExtendLastCol;
            }
            
            //CSV設定値
            if (Common.m_printClass.csv == true)
            {
                // The CSV table lists one setting per row, with its caption in column 0 or 1 and
                // its value or check mark in column 2.
                C1FlexGrid flex = new C1FlexGrid();

                flex.Cols.Fixed = 0;
                flex.Rows.Fixed = 0;

                flex.Cols[0].Width = 150; ;
                flex.Cols[1].Width = 150; ;
                
                
                // Cols.Count is set to 3 after the widths of columns 0 and 1 are assigned, so only
                // those two columns get the fixed widths before AutoSizeCols.
                flex.Cols.Count = 3;

                flex[0, 0] = LanguageNo(1471); //"ファイル保存設定";
                // Ena selects one of two texts for row 0, column 1.
                if (m_CommonData.CsvData.Ena == true)
                {
                    flex[0, 1] = LanguageNo(1508); //"保存する";
                }
                else
                {
                    flex[0, 1] = LanguageNo(1509); //"保存しない";
                }
                
                flex[1, 0] = LanguageNo(1403); //"保存条件";
                // Row 2 + n is bit n of Cond, the event number LogSave logs (Common.LogComment).
                flex[2, 1] = LanguageNo(1406);
                flex[3, 1] = LanguageNo(1499);
                flex[4, 1] = LanguageNo(1408);
                flex[5, 1] = LanguageNo(1409);
                flex[6, 1] = LanguageNo(1410);
                flex[7, 1] = LanguageNo(1077);
                flex[8, 1] = LanguageNo(1412);
                flex[9, 1] = LanguageNo(1389);
                flex[10, 1] = LanguageNo(1405);
                flex[11, 1] = LanguageNo(1421);
                flex[12, 1] = LanguageNo(1423);
                // Each set bit of Cond puts a check mark in column 2. For example, Cond 5 (bits 0
                // and 2) marks rows 2 and 4, and rows for clear bits stay empty.
                if ((m_CommonData.CsvData.Cond & 1) > 0)
                {
                    flex[2, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 2) > 0)
                {
                    flex[3, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 4) > 0)
                {
                    flex[4, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 8) > 0)
                {
                    flex[5, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 16) > 0)
                {
                    flex[6, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 32) > 0)
                {
                    flex[7, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 64) > 0)
                {
                    flex[8, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 128) > 0)
                {
                    flex[9, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 256) > 0)
                {
                    flex[10, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 512) > 0)
                {
                    flex[11, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Cond & 1024) > 0)
                {
                    flex[12, 2] = "✔";
                }

                // The saved-items block uses the same scheme from row 14: bit n of Contents marks
                // row 14 + n. For example, Contents 40 (8 + 32) marks rows 17 and 19.
                flex[13, 0] = LanguageNo(1413); //"保存項目";
                flex[14, 1] = LanguageNo(1098); //"IN";
                flex[15, 1] = LanguageNo(1045); //"STEP";
                flex[16, 1] = LanguageNo(1046); //"SiO";
                flex[17, 1] = LanguageNo(1416); //"機種名";
                flex[18, 1] = LanguageNo(1406); //"終了";
                flex[19, 1] = LanguageNo(1418); //"異常要因";

                if ((m_CommonData.CsvData.Contents & 1) > 0)
                {
                    flex[14, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Contents & 2) > 0)
                {
                    flex[15, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Contents & 4) > 0)
                {
                    flex[16, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Contents & 8) > 0)
                {
                    flex[17, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Contents & 16) > 0)
                {
                    flex[18, 2] = "✔";
                }
                if ((m_CommonData.CsvData.Contents & 32) > 0)
                {
                    flex[19, 2] = "✔";
                }
                
                flex[20, 0] = LanguageNo(1363); //"保存方向";

                // FileSave 0 selects the manual layout with a single path row. Any other value
                // selects the automatic layout with timing, folder and file-name rows.
                if (m_CommonData.CsvData.FileSave == 0)
                {
                    flex[20, 1] = LanguageNo(1069); //"手動保存";
                    flex[21, 1] = LanguageNo(0); //"フォルダパス";
                    flex[21, 2] = m_CommonData.CsvData.FilePath_Direct;

                    // Rows.Count is set only after the cells are filled, cutting the grid to the
                    // rows in use: 22 here (rows 0 to 21), and 24 in the automatic case.
                    flex.Rows.Count = 22;
                }
                else
                {
                    flex[20, 1] = LanguageNo(1122); //"自動保存";
                    flex[21, 1] = LanguageNo(1510); //"保存タイミング";
                    // The timing text is the option number plus one, a period, then the option's
                    // text. For example, FileTiming_Build 2 gives "3." followed by
                    // LanguageNo(1513). A value outside 0 to 4 leaves only the number and period.
                    flex[21, 2] = (m_CommonData.CsvData.FileTiming_Build + 1).ToString() + ".";
                    if (m_CommonData.CsvData.FileTiming_Build == 0)
                    {
                        flex[21, 2] = flex[21, 2] + LanguageNo(1511); //"条件成立ファイル作成時";
                    }
                    if (m_CommonData.CsvData.FileTiming_Build == 1)
                    {
                        flex[21, 2] = flex[21, 2] + LanguageNo(1512); //"1分ごと";
                    }
                    if (m_CommonData.CsvData.FileTiming_Build == 2)
                    {
                        flex[21, 2] = flex[21, 2] + LanguageNo(1513);//"10分ごと";
                    }
                    if (m_CommonData.CsvData.FileTiming_Build == 3)
                    {
                        flex[21, 2] = flex[21, 2] + LanguageNo(1514); //"60分ごと";
                    }
                    if (m_CommonData.CsvData.FileTiming_Build == 4)
                    {
                        flex[21, 2] = flex[21, 2] + LanguageNo(1515);//"80分ごと";
                    }

                    flex[22, 1] = LanguageNo(1123); //"フォルダ名";
                    flex[22, 2] = m_CommonData.CsvData.FolderPath_Build;
                    flex[23, 1] = LanguageNo(1124);//"ファイル名";
                    flex[23, 2] = m_CommonData.CsvData.FileName_Build;

                    flex.Rows.Count = 24;
                }
               

                flex.AutoSizeCols(0, flex.Cols.Count, 0);
                _gCsv = new PrintDocumentGridRenderer(flex);
                _gCsv.Options = PrintGridFlags.ActualSize | PrintGridFlags.ExtendLastCol;
               
            }

            //備考
            if (Common.m_printClass.memo == true)
            {
                // MemoInputs holds the indexes returned by MemoInputCheck. Each index becomes one
                // grid from FrmMemo.GetFlex, and PrintPage labels it with the index plus one after
                // "SiO No.".
                MemoInputs = MemoInputCheck();

                _Gs_Memo = new List<PrintDocumentGridRenderer>();
                // nMemoNo is the index of the memo grid being printed and restarts at 0 on every
                // run, as nStepNo does.
                nMemoNo = 0;

                for (int ii = 0; ii < MemoInputs.Count; ii++)
                {
                    FrmMemo fmemo = new FrmMemo();

                    _Gs_Memo.Add(new PrintDocumentGridRenderer(fmemo.GetFlex(MemoInputs[ii])));
                    _Gs_Memo[ii].Options = PrintGridFlags.ActualSize | PrintGridFlags.ExtendLastCol;
                }
                
            }
        }

        /// <summary>
        /// Prints one page per call and sets HasMorePages; the print system keeps calling while
        /// that flag is true. The else-if chain prints only one section per page, so each section
        /// begins on a new page after the one before it has finished. For example, with two
        /// one-page models and a one-page counter enabled, page 1 shows the first model and page 2
        /// the second, setting bStepEnd. Page 3 shows the counter, and HasMorePages becomes false
        /// after it.
        /// </summary>
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Mono の印刷 Graphics (libgdiplus) は図形を 1/100 インチで置くが、DrawString は位置をポイントのまま置く
            // (プラットフォームの違い)。ポイント単位で 0.72 倍にし、文字も図形も 1/100 インチで置く。
            if ((Type.GetType("Mono.Runtime") != null) && (printDocument.PrintController.IsPreview == false))
            {
                // This applies only under Mono and only when not previewing. For example, a
                // coordinate of 100 scaled by 0.72 becomes 72 points, which is one inch, the same
                // spot that 100 hundredths of an inch reaches.
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(0.72f, 0, 0, 0.72f, 0, 0);
            }

            // The font and brush are created for each page and disposed at the end of this method.
            Font font = new System.Drawing.Font("メイリオ", 10.5f);
            Brush brush = new SolidBrush(System.Drawing.Color.Black);

            string str = "";
            // The current file name is appended in brackets only when one is set; otherwise the
            // title ends after the version.
            if (Common.m_FileName != "")
            {
                str = "[" + Common.m_FileName + "]";
            }
            
            e.Graphics.DrawString("IoT-Monitor for STEP " + GetVersion() + str, font, brush, new System.Drawing.PointF(20, 20));
            // The page number is nPage + 1, drawn near the right margin. It counts across all
            // sections, not per section.
            e.Graphics.DrawString((nPage + 1).ToString(), font, brush, new System.Drawing.PointF(e.MarginBounds.Right - 20, 20));
            

            // The step branch stays active until bStepEnd is set. On each page it prints the next
            // page of the current model's grid, headed by that model's name at y 50.
            if ((Common.m_printClass.step == true) && (bStepEnd == false))
            {
                if (nStepNo < _Gs_Step.Count)
                {
                    if (_Gs_Step[nStepNo].CurrentPage < _Gs_Step[nStepNo].PageCount)
                    {
                        e.Graphics.DrawString("<" + LanguageNo(1391) + " : " + m_CommonData.lstModel[StepInputs[nStepNo]].ModelName + ">", font, brush, new System.Drawing.PointF(20, 50));
                        _Gs_Step[nStepNo].PrintPage(e);
                       
                        // Once the current grid has printed its last page, nStepNo moves to the
                        // next model, whose first page comes on the next call.
                        if (_Gs_Step[nStepNo].CurrentPage >= _Gs_Step[nStepNo].PageCount)
                        {
                            nStepNo++;
                        }
                    }
                }
               
                // bStepEnd is set on the same page that prints the last step page, so the next
                // page falls through to the counter or a later section.
                if (nStepNo >= _Gs_Step.Count)
                {
                    bStepEnd = true;
                }
            }
            else if ((Common.m_printClass.ct == true) && (_gCt.CurrentPage < _gCt.PageCount))
            {
                // Each remaining section prints the next page of its single renderer while that
                // renderer has pages left, under a caption at y 50.
                e.Graphics.DrawString("< " + LanguageNo(1392) + " >", font, brush, new System.Drawing.PointF(20, 50));
                _gCt.PrintPage(e);
            }
            else if ((Common.m_printClass.model == true) && (_gModel.CurrentPage < _gModel.PageCount))
            {
                e.Graphics.DrawString("< " + LanguageNo(1468) + " >", font, brush, new System.Drawing.PointF(20, 50));
                _gModel.PrintPage(e);
            }
            else if ((Common.m_printClass.param == true) && (_gParam.CurrentPage < _gParam.PageCount))
            {
                e.Graphics.DrawString("< " + LanguageNo(1469) + " >", font, brush, new System.Drawing.PointF(20, 50));
                _gParam.PrintPage(e);
            }
            else if ((Common.m_printClass.output == true) && (_gOutput.CurrentPage < _gOutput.PageCount))
            {
                e.Graphics.DrawString("< " + LanguageNo(1470) + " >", font, brush, new System.Drawing.PointF(20, 50));
                _gOutput.PrintPage(e);
            }
            else if ((Common.m_printClass.csv == true) && (_gCsv.CurrentPage < _gCsv.PageCount))
            {
                e.Graphics.DrawString("< " + LanguageNo(1471) + " >", font, brush, new System.Drawing.PointF(20, 50));
                _gCsv.PrintPage(e);

            }
            else if ((Common.m_printClass.memo == true) && (nMemoNo < _Gs_Memo.Count))
            {
                // nMemoNo advances after one PrintPage call, so each memo grid takes exactly one
                // page here, captioned with its SiO number.
                e.Graphics.DrawString("< " + LanguageNo(1420) + " > SiO No." + (MemoInputs[nMemoNo] + 1).ToString(), font, brush, new System.Drawing.PointF(20, 50));
                _Gs_Memo[nMemoNo].PrintPage(e);
                nMemoNo++;
            }
            
            //完了確認
            if (Common.m_printClass.step == true)
            {
                //完了　全部見たか
                if (nStepNo >= _Gs_Step.Count)
                {
                    // A section counts as finished when its index or renderer has run out of
                    // pages. A disabled section is marked finished at once, so it never holds back
                    // HasMorePages. Within a run, these flags only change from false to true.
                    PrintEnd[0] = true;
                }
            }
            else
            {
                PrintEnd[0] = true;

            }
            if (Common.m_printClass.ct == true)
            {
                if (_gCt.CurrentPage >= _gCt.PageCount)
                {
                    PrintEnd[1] = true;
                }
            }
            else
            {
                PrintEnd[1] = true;

            }
            
            if (Common.m_printClass.model == true)
            {
                if (_gModel.CurrentPage >= _gModel.PageCount)
                {
                    PrintEnd[2] = true;
                }
            }
            else
            {
                PrintEnd[2] = true;

            }
            if (Common.m_printClass.param == true)
            {
                if (_gParam.CurrentPage >= _gParam.PageCount)
                {
                    PrintEnd[3] = true;
                }
            }
            else
            {
                PrintEnd[3] = true;

            }
            if (Common.m_printClass.output == true)
            {
                if (_gOutput.CurrentPage >= _gOutput.PageCount)
                {
                    PrintEnd[4] = true;
                }
            }
            else
            {
                PrintEnd[4] = true;

            }
            
            if (Common.m_printClass.csv == true)
            {
                if (_gCsv.CurrentPage >= _gCsv.PageCount)
                {
                    PrintEnd[5] = true;
                }
            }
            else
            {
                PrintEnd[5] = true;

            }
            if (Common.m_printClass.memo == true)
            {
                if (nMemoNo >= _Gs_Memo.Count)
                {
                    PrintEnd[6] = true;
                }
            }
            else
            {
                PrintEnd[6] = true;

            }
            // More pages are requested while any of the seven flags is still false.
            if (
                (PrintEnd[0] == true) &&
                (PrintEnd[1] == true) &&
                (PrintEnd[2] == true) &&
                (PrintEnd[3] == true) &&
                (PrintEnd[4] == true) &&
                (PrintEnd[5] == true) &&
                (PrintEnd[6] == true)
                )
            {
                e.HasMorePages = false;
            }
            else
            {
                e.HasMorePages = true;
            }
            
            // nPage is reset in BeginPrint and shown as nPage + 1, so pages are numbered 1, 2, 3
            // across all sections.
            nPage++;
            font.Dispose();
            brush.Dispose();
            
        }

        /// <summary>
        /// The memo form is created once and kept in Common.frmMemo. Later clicks show the same
        /// instance again, modelessly.
        /// </summary>
        private void btnMemo_Click(object sender, System.EventArgs e)
        {
            //メモ
            
            if (Common.frmMemo == null)
            {
                Common.frmMemo = new FrmMemo();
            }
            Common.frmMemo.Show();
        }


        /// <summary>
        /// 指定したコントロールの Graphicsを取得する
        /// </summary>
        /// <param name="ctrl">Graphicsを取得するコントロール</param>
        public Bitmap CaptureControl(Control ctrl)
        {
            //イメージを作成する
            Bitmap img = new Bitmap(ctrl.Width, ctrl.Height);
            // PrintWindow draws the window behind ctrl.Handle into the bitmap's device context.
            // GetHdc locks the Graphics until ReleaseHdc, so the handle is released before the
            // Graphics is disposed.
            Graphics g = Graphics.FromImage(img);
            //Graphicsのデバイスコンテキストを取得する
            IntPtr hDC = g.GetHdc();
            //PrintWindow関数を呼び出す
            PrintWindow(ctrl.Handle, hDC, 0);
            //解放する
            g.ReleaseHdc(hDC);
            g.Dispose();

            // The caller owns the returned Bitmap, which has the control's Width and Height, and
            // must dispose it.
            return img;
        }

        private void btnCSV_Click(object sender, System.EventArgs e)
        {
            // The CSV settings form is shown modally and disposed after it closes, because a form
            // shown with ShowDialog is not disposed when it closes.
            FrmCSV fm = new FrmCSV();
            fm.ShowDialog();
            fm.Dispose();
        }

        private void ItemCopy_Click(object sender, System.EventArgs e)
        {
            // Both copy menu items share CopyMethod, one passing StepGrid and the other CtGrid.
            CopyMethod(StepGrid);
        }

        private void ItemCopyCt_Click(object sender, System.EventArgs e)
        {
            CopyMethod(CtGrid);
        }

        /// <summary>
        /// Copies the selected block as tab-separated text, one CRLF-terminated line per row,
        /// reading each value through CommonData.GridValueGet. For example, a two-row, three-column
        /// selection whose middle column is hidden gives "a\tc\r\nd\tf\r\n".
        /// </summary>
        public void CopyMethod(C1FlexGrid grid)
        {
            // The range runs from the cursor cell (Row, Col) to the selection end (RowSel,
            // ColSel).
            CellRange rg = grid.GetCellRange(grid.Row, grid.Col, grid.RowSel, grid.ColSel);
            string text = "";
            for (int i = rg.r1; i <= rg.r2; i++)
            {
                // Hidden columns are left out, so the clipboard holds what the grid shows.
                List<string> cells = new List<string>();
                for (int j = rg.c1; j <= rg.c2; j++)
                {
                    if (grid.Cols[j].Visible)
                    {
                        cells.Add(CommonData.GridValueGet(grid[i, j]));
                    }
                }
                // Every row, including the last, ends with CRLF.
                text += string.Join("\t", cells) + "\r\n";
            }
            // Clipboard.SetText replaces whatever the clipboard held before.
            Clipboard.SetText(text);
        }
    }
}
