/*
 * Reads barcodes typed through a keyboard hook, steps through the step grid by hand, and runs the
 * toolbar's New and Open commands for the main form. Accepted keystrokes build up in a buffer;
 * Return or Tab completes a code, which is matched against each model's barcode to switch model,
 * reset a running cycle, or start the run. Open first calls DataReset, then gunzips the chosen
 * .iots file to a temp file and has ReadFile parse its labelled sections into m_CommonData,
 * StepGrid, CtGrid and cmbModel. Because DataReset clears the same shared data, any section a file
 * lacks keeps the defaults DataReset sets.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using C1.Win.C1FlexGrid;
using System.Linq;

namespace AlreNix
{
	public partial class FrmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// キーボードハンドラ
		/// </summary>
		private void KeyEvent(KeyboardHookEventArgs uiKey)
		{
			// Keys are collected only while Common.m_bConnect is set; otherwise every key is
			// ignored.
			if (Common.m_bConnect)
			{
				//数字A-Z;,.-:+に該当しない場合は終了
				if (!((0x30 <= uiKey.KeyNo && uiKey.KeyNo <= 0x39) ||
				      (0x41 <= uiKey.KeyNo && uiKey.KeyNo <= 0x5A) ||
				      (0xBA <= uiKey.KeyNo && uiKey.KeyNo <= 0xC0) ||
				      (uiKey.KeyNo == 0xDC) || (uiKey.KeyNo == 0x20) || (uiKey.KeyNo == 0x0D) ||  (uiKey.KeyNo == 0x09))) 
				{
					// Accepted virtual-key codes are 0x30-0x39 (digits), 0x41-0x5A (letters),
					// 0xBA-0xC0 and 0xDC (OEM punctuation), plus Space, Return and Tab; any other
					// key returns here without touching the buffer or the input timestamp.
					return;
				}

				//時刻
				DateTime dtNow = DateTime.Now;
				// Gap between this key and the previous accepted key, used to tell fast scanner
				// input from slow typing.
				TimeSpan ts = dtNow - m_dtLastInput;

				//前回キー入力からアルゴリズム上の最大時間(0.5秒)待っても
				//次のキーが来ない場合はキーボードからの入力ではないと
				//判断し、バーコードAプリフィックスをクリア
				if (ts.TotalMilliseconds > 500 &&
				    0 < m_strTmpBarcode.Length)
				{
					// Example: if "AB" is buffered and the next key arrives 600 ms later, "AB" is
					// dropped and the new key starts a fresh code.
					m_strTmpBarcode = "";
				}
				// Updated for every accepted key, including Return and Tab.
				m_dtLastInput = dtNow;

				//入力キーを文字に変換
				char chrInput = (char)uiKey.Key;
				// Keys values for digits and letters equal their ASCII codes, so the cast already
				// gives '0'-'9' and upper-case 'A'-'Z'. Only these four OEM keys are remapped;
				// other OEM keys are kept as the character of their raw key code.
				if (uiKey.Key == Keys.Oemplus)
				{
					chrInput = '+';
				}
				else if (uiKey.Key == Keys.OemMinus)
				{
					chrInput = '-';
				}
				else if (uiKey.Key == Keys.OemPeriod)
				{
					chrInput = '.';
				}
				else if (uiKey.Key == Keys.OemQuestion)
				{
					chrInput = '/';
				}

				Console.WriteLine(m_strTmpBarcode);

				// Invoke runs the focus change on the thread that owns the form.
				this.Invoke((MethodInvoker)(() => lblCycleTime.Focus()));

				//リターンキーで取込完了
				if (uiKey.Key == Keys.Return || uiKey.Key == Keys.Tab)
				{
					if (0 < m_strTmpBarcode.Length)
					{
						Console.WriteLine(m_strTmpBarcode);
						// The completed code is compared with each model in list order; the first
						// model whose Barcode matches wins. If none matches, nothing changes apart
						// from clearing the buffers.
						m_strCompBarcode = m_strTmpBarcode;
						for (int i = 0; i < m_CommonData.lstModel.Count; i++) 
						{
							if (m_CommonData.lstModel[i].Barcode == m_strCompBarcode) 
							{
								//出力切替え不可
								if (m_CommonData.ParaData.BarSetEna == 1  && m_CommonData.lstOUT[(int)Common.OUTType.Lamp1].OnOffDisp && StepGrid.Row != StepGrid.Rows.Fixed)
								{
									// Switching is refused when BarSetEna is 1, Lamp1 is shown on,
									// and the selection is not on the first data row. The error is
									// logged and the search ends without starting the run.
									Common.frmOUTPUT.LogOut("STEP_Task：" + LanguageNo(1501), Common.MessageType.Error);	//STEPが終わるまでバーコード読込み切替えできません。
									break;
								}
								else
								{
									//選択を切り替える
									if ((int)cmbModel.Info != i) 
									{
										// A different model is selected: the combo index and text
										// change, ModelUpdate reloads StepGrid for it, and the
										// switch is logged on the UI thread.
										cmbModel.Info = i;
										cmbModel.Text = m_CommonData.lstModel[i].ModelName;
										ModelUpdate((int)cmbModel.Info, StepGrid);
										this.Invoke((MethodInvoker)(() => 
										            {
										            	Common.frmOUTPUT.LogOut("STEP_Task：" + cmbModel.Text + LanguageNo(1490), Common.MessageType.Information);
										            	LogSave((int)cmbModel.Info, StepGrid.Row, 6);
										            }));
									}
									//稼働中はリセット
									else if (btnSTART.Checked || Common.m_StopFlg) 
									{
										// The scanned model is already selected and the run is
										// active or stopped: a reset is requested through
										// Common.m_ResetFlg, the miss level returns to 0, and
										// Lamp5 is switched off and redrawn.
										Common.m_ResetFlg = true;
										Common.InMissLevel = 0;
										this.Invoke((MethodInvoker)(() => 
								            {
								            	m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].OnOffDisp = false;
								            	m_CommonData.lstOUT[(int)Common.OUTType.Lamp5].ONOFF = false;
								            	OUTPUTDisp();
								            }));
									}
								}

								//メインを稼働中へ
								this.Invoke((MethodInvoker)(() => 
								            {
								            	// Both the switch path and the same-model path reach
								            	// this, so a matching scan also starts the run when
								            	// it is idle.
								            	if (!btnSTART.Checked)
								            	{
									            	btnSTART.Checked = true;
								            	}
								       	 }));
								break;
							}
						}
						// Both buffers are cleared whether or not a model matched. The return
						// keeps the terminator key out of the new buffer.
						m_strTmpBarcode = "";
						m_strCompBarcode = "";

						return;
					}
				}

				// Every other accepted key is appended to the pending code.
				m_strTmpBarcode += chrInput.ToString();
			}
		}
		#region StepGrid関連
		/// <summary>
		/// Cells cannot be edited while btnMove is checked.
		/// </summary>
		private void StepGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (btnMove.Checked)
			{
				e.Cancel = true;
			}
		}

		private void StepGrid_SelChange(object sender, EventArgs e)
		{
			// lblTest shows the selected row number only in move mode while the run is stopped and
			// a row is selected.
			if (btnMove.Checked && !btnSTART.Checked && StepGrid.Row != -1)
			{
				lblTest.Text = StepGrid.Row.ToString();
			}
			else
			{
				lblTest.Text = "";
			}
		}

		private void picPlay_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Both of the first two data columns of the selected row must be non-empty. They are
			// parsed as integers for OUTPUT_One, so non-numeric text throws here.
			if (StepGrid.Row != -1 && StepGrid.Col != -1 && CommonData.GridValueGet(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed]) != "" &&
			    CommonData.GridValueGet(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed + 1]) != "")
			{
				OUTPUT_One(int.Parse(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed].ToString()), int.Parse(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed + 1].ToString()));
				// Shows the playing indicator after the output call.
				picPlay_On.Visible = true;
			}
		}
		
		private void picBack_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Works only when the selection is below the first data row and the row above has both
			// values.
			if (StepGrid.Row != StepGrid.Rows.Fixed && CommonData.GridValueGet(StepGrid[StepGrid.Row - 1, StepGrid.Cols.Fixed]) != "" &&
			    CommonData.GridValueGet(StepGrid[StepGrid.Row - 1, StepGrid.Cols.Fixed + 1]) != "")
			{
				// Select changes StepGrid.Row, so the next line reads the new row and not the one
				// that was clicked from.
				StepGrid.Select(StepGrid.Row - 1, 0);

				OUTPUT_One(int.Parse(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed].ToString()), int.Parse(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed + 1].ToString()));
			}
		}
		
		private void picRun_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Checking Row < Common.Config.STEP keeps Row + 1 inside the step rows before that row
			// is read.
			if (StepGrid.Row < Common.Config.STEP && CommonData.GridValueGet(StepGrid[StepGrid.Row + 1, StepGrid.Cols.Fixed]) != "" &&
			    CommonData.GridValueGet(StepGrid[StepGrid.Row + 1, StepGrid.Cols.Fixed + 1]) != "")
			{
				StepGrid.Select(StepGrid.Row + 1, 0);
				OUTPUT_One(int.Parse(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed].ToString()), int.Parse(StepGrid[StepGrid.Row, StepGrid.Cols.Fixed + 1].ToString()));

			}
		}

		private void picStop_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OUTPUT_One(-1, -1);
			// Hides the indicator that picPlay_MouseDown shows.
			picPlay_On.Visible = false;

		}
		#endregion
		#region ツールバー関連

		/// <summary>
		/// データリセット
		/// </summary>
		private void DataReset()
		{
			// Puts focus back on lblCycleTime and returns the model combo to its neutral colour.
			// Item images are then cleared for the first Common.Config.MODEL items.
			lblCycleTime.Focus();
			cmbModel.BackColor = System.Drawing.Color.FromArgb(240,240,240);
			
			for (int i = 0; i < Common.Config.MODEL; i++) 
			{
				cmbModel.Items[i].Image = null;
			}

			//モデルクリア
			for (int i = 0; i < m_CommonData.lstModel.Count; i++) 
			{
				for (int j = 0; j < m_CommonData.lstModel[i].Step.Count; j++) 
				{
					// Every step field of every model is blanked. lstModel[i].Clear(i) is also
					// called further down.
					m_CommonData.lstModel[i].Step[j].SiONo = "";
					m_CommonData.lstModel[i].Step[j].OUTNo = "";
					m_CommonData.lstModel[i].Step[j].Same = "";
					m_CommonData.lstModel[i].Step[j].Delay = "";
					m_CommonData.lstModel[i].Step[j].Count = "";
					m_CommonData.lstModel[i].Step[j].Comment = "";
				}
			}
			
			// Clears the error list shown elsewhere on the form.
			ErrList_All.Clear();

			//STEP画面をクリア
			for (int i = StepGrid.Rows.Fixed; i < StepGrid.Rows.Count; i++) 
			{
				for (int j = StepGrid.Cols.Fixed; j < StepGrid.Cols.Count; j++)				
				{
					StepGrid[i, j] = "";
					
					// Alternate rows get alternate styles: odd rows (1, 3, ...) use
					// ClearStyle_Gray and even rows use ClearStyle, the same rule as CtGrid below.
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
			//制御装置画面をクリア
			for (int i = CtGrid.Rows.Fixed; i < CtGrid.Rows.Count; i++) 
			{
				for (int j = CtGrid.Cols.Fixed; j < CtGrid.Cols.Count; j++)				
				{
					CtGrid[i, j] = "";

					if (i % 2 > 0)
					{
						CtGrid.SetCellStyle(i, j, ClearStyle_Gray);
					}
					else
					{
						CtGrid.SetCellStyle(i, j, ClearStyle);
					}
				}
			}
			//パラメータクリア
			m_CommonData.ParaData.Clear();
			for (int i = 0; i < m_CommonData.lstModel.Count; i++) 
			{
				// Each model's Clear receives its own index.
				m_CommonData.lstModel[i].Clear(i);
			}
			//出力画面クリア
			for (int i = 0; i < m_CommonData.lstOUT.Count; i++) 
			{
				m_CommonData.lstOUT[i].Clear();
			}
			// After all outputs are cleared, Lamp3 gets defaults of a 1000 on-time and 100/100
			// blinking, and output 0 gets a 500 on-time. A loaded file's OUTPUT Data overwrites
			// these.
			m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].OnTime = "1000";
			m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking = true;
			m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking_ON = "100";
			m_CommonData.lstOUT[(int)Common.OUTType.Lamp3].Blinking_OFF = "100";
			m_CommonData.lstOUT[0].OnTime = "500";

			//メモ欄クリア
			for (int i = 0; i < m_CommonData.lstMemo.Count; i++) 
			{
				for (int j = 0; j < m_CommonData.lstMemo[i].Count; j++) 
				{
					m_CommonData.lstMemo[i][j].Clear();
				}
			}
			//出力時刻履歴をクリア
			if (Common.frmMemo != null)
			{
				// Refreshes the memo window only if it is open.
				Common.frmMemo.DataUpdate();
			}

			// Clears the CSV settings, which ReadFile's CSV Data section fills again.
			m_CommonData.CsvData.Clear();

			//タイトルバーのプロジェクトファイル名をクリア
			this.Text = "IoT-Monitor for STEP " + GetVersion();

			//モデルの名称をクリア
			for (int i = 0; i < cmbModel.Items.Count; i++) 
			{
				// Label rule: index 0 with name "Model1" shows "Model1", while name "Pump" shows
				// "Model1(Pump)". lstModel must have at least as many entries as the combo has
				// items.
				if ("Model" + (i + 1).ToString() != m_CommonData.lstModel[i].ModelName)
				{
					cmbModel.Items[i].Text = "Model" + (i + 1).ToString() + "(" + m_CommonData.lstModel[i].ModelName + ")";
				}
				else
				{
					cmbModel.Items[i].Text = "Model" + (i + 1).ToString(); 
				}
			}

			//Model1に設定
			cmbModel.Info = 0;
			// Selection returns to the first model.
			cmbModel.Text = cmbModel.Items[0].Text;
		}
		
		private void c1Command1_New_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// Asks for confirmation; the reset runs only on OK.
			if (System.Windows.Forms.MessageBox.Show(LanguageNo(1502), "", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
			{
				DataReset();
			}
		}

		/// <summary>
		/// 開くボタン
		/// </summary>
		private void c1Command1_Open_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			//ファイルを開くダイアログ
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "iots File(*.iots)|*.iots";

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				//データ初期化
				DataReset();
				// GetTempFileName creates an empty temp file whose path is the decompression
				// target.
				var decompressedFile = Path.GetTempFileName();
				try
				{
					// Exceptions from decompression are shown by the catch below. ReadFile handles
					// its own errors and returns false, which leaves the title and m_FileName
					// unchanged.
					DecompressFile(ofd.FileName, decompressedFile);
					if (ReadFile(decompressedFile))
					{
						// IoT-Monitor for STEPの最新バージョンを取得してタイトルバーに表示
						this.Text = "IoT-Monitor for STEP " + GetVersion() + " [" + ofd.FileName + "]";
						// The title and the stored file name change only when parsing succeeds.
						Common.m_FileName = ofd.FileName; // 開いた時点のファイル名を記憶する
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					// The temp file is removed on success, on failure and on exception.
					if (File.Exists(decompressedFile))
					{
						File.Delete(decompressedFile);
					}
				}
			}
		}

		//圧縮されたファイルを解凍する
		private static void DecompressFile(string compressedFile, string decompressedFile)
		{
			// The source is read through GZipStream and the whole decompressed content is copied
			// into the temp file. The using blocks close all three streams even if the copy
			// throws.
			using (var fileToDecompress = new FileStream(compressedFile, FileMode.OpenOrCreate, FileAccess.Read))
			using (var decompressedFileStream = new FileStream(decompressedFile, FileMode.Create, FileAccess.Write))
			using (var decompressionStream = new System.IO.Compression.GZipStream(fileToDecompress, System.IO.Compression.CompressionMode.Decompress))
			{
				decompressionStream.CopyTo(decompressedFileStream);
			}
		}

		/// <summary>
		/// 開く
		/// </summary>
		private bool ReadFile(string strFileName)
		{
			// The file is a series of header lines, each followed by its data lines. Unrecognized
			// lines are skipped and "End" stops parsing. The method returns true only if parsing
			// runs to the end without an exception.
			bool blnRtn = false;
			StreamReader sr = null;
			StringReader srALL = null;
			int intVersion = 0;
			try
			{
				string strLine;
				intVersion = 0;

				sr = new StreamReader(strFileName);
				// The whole file is read into memory and the file reader is closed before parsing;
				// the finally block closes it again.
				string strStepALL = sr.ReadToEnd();
				srALL = new StringReader(strStepALL);
				if (sr != null) sr.Close();
				while (srALL.Peek() > -1)
				{
					strLine = srALL.ReadLine();
					//STEPのデータ CommonData
					if (strLine == "STEP Data")
					{
						strLine = srALL.ReadLine();
						// The first line is the model count, followed by one grid line per model.
						// Lines for indexes at or beyond lstModel.Count are read and discarded.
						int intCountOfMOdel = int.Parse(strLine);
						for (int i = 0; i < intCountOfMOdel; i++) 
						{
							strLine = srALL.ReadLine();
							if (m_CommonData.lstModel.Count > i) 
							{
								//表示中モデルはフレックスグリッドに反映する
								if ((int)cmbModel.Info == i) 
								{
									// The currently selected model's line goes straight into
									// StepGrid.
									GetGridData(strLine, StepGrid);
								}
								//表示中以外のモデルはStepに反映する
								else
								{
									// Other models are parsed into a scratch grid sized like
									// StepGrid. Row j + 1, columns 1 to 6, are then copied into
									// Step[j].
									C1.Win.C1FlexGrid.C1FlexGrid tmpStep = new C1.Win.C1FlexGrid.C1FlexGrid();
									tmpStep.Rows.Count = StepGrid.Rows.Count;
									tmpStep.Cols.Count = StepGrid.Cols.Count;

									GetGridData(strLine, tmpStep);
									for (int j = 0; j < m_CommonData.lstModel[i].Step.Count; j++) 
									{
										m_CommonData.lstModel[i].Step[j].SiONo = CommonData.GridValueGet(tmpStep[(j + 1), 1]);
										m_CommonData.lstModel[i].Step[j].OUTNo = CommonData.GridValueGet(tmpStep[(j + 1), 2]);
										m_CommonData.lstModel[i].Step[j].Same = CommonData.GridValueGet(tmpStep[(j + 1), 3]);
										m_CommonData.lstModel[i].Step[j].Delay = CommonData.GridValueGet(tmpStep[(j + 1), 4]);
										m_CommonData.lstModel[i].Step[j].Count = CommonData.GridValueGet(tmpStep[(j + 1), 5]);
										m_CommonData.lstModel[i].Step[j].Comment = CommonData.GridValueGet(tmpStep[(j + 1), 6]);
									}
								}
							}
						}
					}
					//制御装置のデータ ControlData
					else if (strLine == "Controller Data")
					{
						strLine = srALL.ReadLine();
						// The controller section is one line loaded straight into CtGrid.
						GetGridData(strLine, CtGrid);
					}
					//モデルのデータ ModelData
					else if (strLine == "Model Data")
					{
						strLine = srALL.ReadLine();
						int intCountOfMOdel = int.Parse(strLine);

						if (intCountOfMOdel > m_CommonData.lstModel.Count) 
						{
							// The count is clamped to lstModel.Count. Extra model lines go back to
							// the outer loop, where a line matching no header is skipped.
							intCountOfMOdel = m_CommonData.lstModel.Count;
						}

						for (int i = 0; i < intCountOfMOdel; i++) 
						{
							strLine = srALL.ReadLine();
							string[] strData = strLine.Split('\t');
							//データが3つ以上存在 Model名とバーコードと検査コメント
							if (strData.Count() >= 3)
							{
								// Lines with fewer than three tab fields are consumed but leave
								// that model unchanged.
								m_CommonData.lstModel[i].ModelName = strData[0];
								m_CommonData.lstModel[i].Barcode = strData[1];
								m_CommonData.lstModel[i].Comment =  GetCommentFromFile(strData[2]);
							}
						}
					}
					//パラメータ ParaData
					else if (strLine == "Parameter Data")
					{
						// Keyed lines are read until one matches none of the keys. That line ends
						// the loop and is consumed here rather than returned to the outer loop.
						// Running out of lines throws, because ReadLine then returns null.
						bool blnLoop = false;
						while (blnLoop == false) 
						{
							strLine = srALL.ReadLine();
							//STEP実行条件　SIO,IN
							if (strLine.StartsWith("STEPCond" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが4つ以上存在
								if (strData.Count() >= 4)
								{
									m_CommonData.ParaData.STEPCond = int.Parse(strData[1]);
									m_CommonData.ParaData.STEPCond_SiONo = strData[2];
									m_CommonData.ParaData.STEPCond_INNo = strData[3];
								}
							}
							//STEP実行時間　ＯＮ，ＯＦＦ
							else if (strLine.StartsWith("STEP" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが4つ以上存在
								if (strData.Count() >= 4)
								{
									m_CommonData.ParaData.STEP = int.Parse(strData[1]);
									m_CommonData.ParaData.STEP_ON = strData[2];
									m_CommonData.ParaData.STEP_OFF = strData[3];
								}
							}
							//INMissSTEP実行条件
							else if (strLine.StartsWith("INMiss_STEP" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが4つ以上存在
								if (strData.Count() >= 4)
								{
									m_CommonData.ParaData.INMiss_STEP = int.Parse(strData[1]);
									m_CommonData.ParaData.Miss_IN_ON = strData[2];
									m_CommonData.ParaData.Miss_IN_OFF = strData[3];
								}
							}
							//INMissReturn実行条件　SIO,IN
							else if (strLine.StartsWith("INMiss_Return" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが4つ以上存在
								if (strData.Count() >= 4)
								{
									m_CommonData.ParaData.INMiss_Return = int.Parse(strData[1]);
									m_CommonData.ParaData.Miss_IN_Return_SiONo = strData[2];
									m_CommonData.ParaData.Miss_IN_Return_INNo = strData[3];
								}
							}
							//INMiss時の挙動
							else if (strLine.StartsWith("INMiss_Move" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが2つ以上存在
								if (strData.Count() >= 2)
								{
									m_CommonData.ParaData.INMiss_Move = int.Parse(strData[1]);
								}
							}
							//接続異常時の挙動
							else if (strLine.StartsWith("ConnectErr_Move" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが2つ以上存在
								if (strData.Count() >= 2)
								{
									m_CommonData.ParaData.ConnectErr_Move = int.Parse(strData[1]);
								}
							}
							//演示モード
							else if (strLine.StartsWith("Roop" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが2つ以上存在
								if (strData.Count() >= 2)
								{
									m_CommonData.ParaData.Roop = int.Parse(strData[1]);
								}
							}
							//リセット実行条件　SIO,IN
							else if (strLine.StartsWith("Reset" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが4つ以上存在
								if (strData.Count() >= 4)
								{
									m_CommonData.ParaData.Reset = int.Parse(strData[1]);
									m_CommonData.ParaData.RESET_SiONo = strData[2];
									m_CommonData.ParaData.RESET_INNo = strData[3];
								}
							}
							//スタート実行条件　SIO,IN
							else if (strLine.StartsWith("Start" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが4つ以上存在
								if (strData.Count() >= 4)
								{
									m_CommonData.ParaData.Start = int.Parse(strData[1]);
									m_CommonData.ParaData.START_SiONo = strData[2];
									m_CommonData.ParaData.START_INNo = strData[3];
								}
							}
							//バーコードで出力切替
							else if (strLine.StartsWith("BarKirikae" + '\t'))
							{
								string[] strData = strLine.Split('\t');
								//データが2つ以上存在
								if (strData.Count() >= 2)
								{
									m_CommonData.ParaData.BarSetEna = int.Parse(strData[1]);
								}
							}
							else
							{
								blnLoop = true;
							}
						}
					}
					//出力 OUTPUTData
					else if (strLine == "OUTPUT Data")
					{
						strLine = srALL.ReadLine();
						// The output count is clamped to lstOUT.Count, as with Model Data.
						int intCountOfOut = int.Parse(strLine);

						if (intCountOfOut > m_CommonData.lstOUT.Count) 
						{
							intCountOfOut = m_CommonData.lstOUT.Count;
						}
						for (int i = 0; i < intCountOfOut; i++) 
						{
							strLine = srALL.ReadLine();
							string[] strData = strLine.Split('\t');
							//データが7つ以上存在
							if (strData.Count() >= 7)
							{
								m_CommonData.lstOUT[i].SiONo = strData[0];
								m_CommonData.lstOUT[i].OUTNo = strData[1];
								m_CommonData.lstOUT[i].OnTime = strData[2];
								// The blinking flag is stored as an integer, so "1" gives true and
								// "0" gives false; non-numeric text throws.
								m_CommonData.lstOUT[i].Blinking = Convert.ToBoolean(Convert.ToInt32(strData[3]));
								m_CommonData.lstOUT[i].Blinking_ON = strData[4];
								m_CommonData.lstOUT[i].Blinking_OFF = strData[5];
								m_CommonData.lstOUT[i].Comment = GetCommentFromFile(strData[6]);
							}
						}
					}
					//取込データ　CsvData
					else if (strLine == "CSV Data")
					{
						// CSV settings are a single line that must have at least eight tab fields,
						// or it is ignored.
						strLine = srALL.ReadLine();
						string[] strData = strLine.Split('\t');
						//データが8つ以上存在
						if (strData.Count() >= 8)
						{
							m_CommonData.CsvData.Ena = Convert.ToBoolean(Convert.ToInt32(strData[0]));
							m_CommonData.CsvData.Cond = int.Parse(strData[1]);
							m_CommonData.CsvData.Contents = int.Parse(strData[2]);
							
							m_CommonData.CsvData.FileSave = int.Parse(strData[3]);
							m_CommonData.CsvData.FilePath_Direct = strData[4];
							m_CommonData.CsvData.FileTiming_Build = int.Parse(strData[5]);
							m_CommonData.CsvData.FolderPath_Build = strData[6];
							m_CommonData.CsvData.FileName_Build = strData[7];
						}
					}
					//MEMO メモ欄
					else if (strLine == "MEMO Data")
					{
						strLine = srALL.ReadLine();
						int intCountOfMemo = int.Parse(strLine);
						for (int i = 0; i < intCountOfMemo; i++) 
						{
							strLine = srALL.ReadLine();
							C1.Win.C1FlexGrid.C1FlexGrid tmpMemo = new C1.Win.C1FlexGrid.C1FlexGrid();
							// Each memo line is parsed into a 50-row, 3-column scratch grid. Row j
							// + 1 gives the IN and OUT texts for entry j.
							tmpMemo.Rows.Count = 50;
							tmpMemo.Cols.Count = 3;

							GetGridData(strLine, tmpMemo);
							for (int j = 0; j < m_CommonData.lstMemo[i].Count; j++) 
							{
								m_CommonData.lstMemo[i][j].IN = CommonData.GridValueGet(tmpMemo[(j + 1), 1]);
								m_CommonData.lstMemo[i][j].OUT = CommonData.GridValueGet(tmpMemo[(j + 1), 2]);
							}
						}
						//画面に反映(表示順の違い)
						if (Common.frmMemo != null) 
						{
							// Redraws the open memo window at its current index so the loaded
							// memos appear.
							Common.frmMemo.GetFlex(Common.frmMemo.Index);
						}
					}
					//エンド
					else if(strLine == "End")
					{
						// Stops parsing; anything after "End" is ignored.
						break;
					}
				}

				//モデルの名称を反映
				for (int i = 0; i < cmbModel.Items.Count; i++) 
				{
					// Same label rule as DataReset, now using the loaded model names.
					if ("Model" + (i + 1).ToString() != m_CommonData.lstModel[i].ModelName)
					{
						cmbModel.Items[i].Text = "Model" + (i + 1).ToString() + "(" + m_CommonData.lstModel[i].ModelName + ")";
					}
					else
					{
						cmbModel.Items[i].Text = "Model" + (i + 1).ToString(); 
					}
				}
				// The combo text is refreshed because the selected item's label may have changed.
				cmbModel.Text = cmbModel.Items[(int)cmbModel.Info].Text;
				blnRtn = true;

				// The success message is shown only after every section has loaded.
				MessageBox.Show(LanguageNo(1169));	//データを復元しました
			}
			catch (System.Exception ex)
			{
				// On any exception the user sees a failure message and the error is logged.
				// Sections read before the failure stay loaded on top of the DataReset defaults.
				MessageBox.Show(LanguageNo(1165));	//デ－タ復元に失敗しました
				//ログ登録
				Common.frmOUTPUT.LogOut("ReadFile() " + ex.Message + "FileVersion." + intVersion.ToString(), Common.MessageType.Error);
			}
			finally
			{
				if (srALL != null)	srALL.Close();
				if (sr != null)		sr.Close();
			}

			return blnRtn;
		}

		#endregion
	}
}
