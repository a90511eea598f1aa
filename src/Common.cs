/*
 * Holds the program-wide settings, data classes and shared run-time state as static members.
 * Config starts from built-in defaults; g_SystemInfo.ReadIni overwrites them from IotMonitor.ini
 * in the executable's folder, and WriteIni saves them back. Language files from the Language
 * folder are loaded into LangageList on first use of Common. Now_Language starts as the "ja"
 * entry, and ReadIni switches it to the file whose Title matches Config.Language while also
 * changing the .NET UI culture. The data classes describe models, steps, outputs, parameters, CSV,
 * memo, controller and print settings, and the remaining fields hold connections, flags,
 * stopwatches and tasks shared with other forms.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AlreNix
{
    /// <summary>
    /// 共通データ：設定値、データクラス、動作中の共有状態
    /// </summary>
    public static class Common
    {
        #region 設定値
        /// <summary>
        /// iniファイルで変更できる設定値
        /// </summary>
        public static class Config
        {
            public static int CONTROLLER = 16;      // コントローラ台数（コントローラ表の行数）
            public static int MODEL = 10;           // Model数
            public static int STEP = 100;           // 1ModelのSTEP数
            public static int ONCOUNTMODE = 0;      // 1:Count列を使う
            public static int CONNECT_DELAY = 50;   // 監視周期(ms)、通信異常後の待ち時間(ms)
            public static string Language = "日本語"; // 言語ファイルのTitle
        }

        /// <summary>
        /// 設定ファイル(IotMonitor.ini)の読み書き
        /// </summary>
        public static class g_SystemInfo
        {
            public static string IniPath
            {
                // The path is recomputed on each access from the executable's folder, not from the
                // working directory.
                get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IotMonitor.ini"); }
            }

            public static void ReadIni()
            {
                // Without the file, every Config value keeps its default, but the language
                // selection below still runs.
                if (File.Exists(IniPath))
                {
                    foreach (string strLine in File.ReadAllLines(IniPath, Encoding.UTF8))
                    {
                        int nPos = strLine.IndexOf('=');
                        // Lines without '=', such as the "[Config]" header that WriteIni writes,
                        // are skipped.
                        if (nPos < 0)
                        {
                            continue;
                        }
                        // The key is the text before the first '=' and the value the text after
                        // it, both trimmed. Keys match case-sensitively and unknown keys are
                        // ignored. A non-numeric value for a numeric key makes int.Parse throw
                        // FormatException, which is not caught here.
                        string strValue = strLine.Substring(nPos + 1).Trim();
                        switch (strLine.Substring(0, nPos).Trim())
                        {
                            case "CONTROLLER": Config.CONTROLLER = int.Parse(strValue); break;
                            case "MODEL": Config.MODEL = int.Parse(strValue); break;
                            case "STEP": Config.STEP = int.Parse(strValue); break;
                            case "ONCOUNTMODE": Config.ONCOUNTMODE = int.Parse(strValue); break;
                            case "CONNECT_DELAY": Config.CONNECT_DELAY = int.Parse(strValue); break;
                            case "Language": Config.Language = strValue; break;
                        }
                    }
                }

                // iniに書かれた言語を選択する（見つからない場合は現在の言語のまま）
                LanguageClass lang = LangageList.Find(l => l.GetTitle == Config.Language);
                // When no loaded file has that Title, Now_Language and the UI culture stay as they
                // were.
                if (lang != null)
                {
                    Now_Language = lang;
                    ErrorMessageChange(lang.GetCode);
                }
            }

            public static void WriteIni()
            {
                // The whole file is overwritten with the current Config values in the key=value
                // form ReadIni parses.
                File.WriteAllLines(IniPath, new string[]
                {
                    "[Config]",
                    "CONTROLLER=" + Config.CONTROLLER,
                    "MODEL=" + Config.MODEL,
                    "STEP=" + Config.STEP,
                    "ONCOUNTMODE=" + Config.ONCOUNTMODE,
                    "CONNECT_DELAY=" + Config.CONNECT_DELAY,
                    "Language=" + Config.Language,
                }, Encoding.UTF8);
            }
        }
        #endregion

        #region 多言語
        /// <summary>
        /// 1言語分のテキスト（Language\*.txt：Title=, Code=, 番号[TAB]テキスト）
        /// </summary>
        public class LanguageClass
        {
            /// <summary>
            /// Maps message numbers to their text and is filled only by Load.
            /// </summary>
            private Dictionary<int, string> m_Text = new Dictionary<int, string>();

            public string GetTitle { get; private set; } = "";
            public string GetCode { get; private set; } = "";

            /// <summary>
            /// 番号のテキスト。ファイルに無い番号は番号そのものを返す。
            /// </summary>
            public string GetText(int nNo)
            {
                string strText;
                // A missing number comes back as its digits; GetText(1196) returns "1196" when the
                // file has no entry 1196.
                return m_Text.TryGetValue(nNo, out strText) ? strText : nNo.ToString();
            }

            public static LanguageClass Load(string strPath)
            {
                LanguageClass lang = new LanguageClass();
                foreach (string strLine in File.ReadAllLines(strPath, Encoding.UTF8))
                {
                    int nTab = strLine.IndexOf('\t');
                    int nNo;
                    // A numbered line needs text that int.TryParse accepts before its first tab,
                    // and a later line with the same number replaces the earlier text. Other lines
                    // are checked for Title= and Code=, and the rest are ignored.
                    if (nTab > 0 && int.TryParse(strLine.Substring(0, nTab), out nNo))
                    {
                        // "\n" in the text stands for a line break
                        lang.m_Text[nNo] = strLine.Substring(nTab + 1).Replace("\\n", "\r\n");
                    }
                    else if (strLine.StartsWith("Title="))
                    {
                        // Substring(6) removes "Title=", just as Substring(5) below removes
                        // "Code=".
                        lang.GetTitle = strLine.Substring(6).Trim();
                    }
                    else if (strLine.StartsWith("Code="))
                    {
                        lang.GetCode = strLine.Substring(5).Trim();
                    }
                }
                return lang;
            }

            /// <summary>
            /// プログラムと同じ場所のLanguageフォルダにある言語ファイルをすべて読む
            /// </summary>
            public static List<LanguageClass> LoadAll()
            {
                List<LanguageClass> lst = new List<LanguageClass>();
                string strDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
                // Without a Language folder the list is empty, and Now_Language falls back to an
                // empty LanguageClass.
                if (Directory.Exists(strDir))
                {
                    string[] files = Directory.GetFiles(strDir, "*.txt");
                    // The ordinal sort makes the load order, and so the file Find picks when two
                    // share a Title or Code, independent of the file system.
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string strFile in files)
                    {
                        lst.Add(Load(strFile));
                    }
                }
                return lst;
            }
        }

        /// <summary>
        /// Static field initializers run in textual order, so this list exists before Now_Language
        /// searches it. An exception while reading a language file surfaces as
        /// TypeInitializationException on first use of Common.
        /// </summary>
        public static List<LanguageClass> LangageList = LanguageClass.LoadAll();

        // 起動時は日本語（iniの言語はReadIniで選び直す）
        public static LanguageClass Now_Language = LangageList.Find(l => l.GetCode == "ja") ?? new LanguageClass();

        /// <summary>
        /// 例外メッセージ等(.NET側)の表示言語を言語コードに合わせる
        /// </summary>
        public static void ErrorMessageChange(string strCode)
        {
            // An unknown name makes the CultureInfo constructor throw CultureNotFoundException.
            // Setting DefaultThreadCurrentUICulture as well covers threads created later.
            CultureInfo ci = new CultureInfo(strCode);
            Thread.CurrentThread.CurrentUICulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
        }
        #endregion

        #region データクラス
        public class ModelaStepClass
        {
            public string SiONo = "";
            public string OUTNo = "";
            public string Same = "";
            public string Delay = "";
            public string Count = "";
            public string Comment = "";
        }

        public class ModelaClass
        {
            public string ModelName = "";
            public string Barcode = "";
            public string Comment = "";
            public List<ModelaStepClass> Step = new List<ModelaStepClass>();

            public ModelaClass()
            {
                // The step count is fixed here from Config.STEP, so changing STEP later does not
                // resize models that already exist.
                for (int i = 0; i < Config.STEP; i++)
                {
                    Step.Add(new ModelaStepClass());
                }
            }

            /// <summary>
            /// nIndex番目(0～)のModelの初期状態に戻す（名称はModel1～）
            /// </summary>
            public void Clear(int nIndex)
            {
                // Clear(0) names the model "Model1", and Clear(9) names it "Model10".
                ModelName = "Model" + (nIndex + 1).ToString();
                Barcode = "";
                Comment = "";
                // Step.Count is kept and each entry is replaced by a new object, so code still
                // holding an old step object does not see it cleared.
                for (int i = 0; i < Step.Count; i++)
                {
                    Step[i] = new ModelaStepClass();
                }
            }
        }

        /// <summary>
        /// 動作中の1入力（SiONo, OUTNoは0～）
        /// </summary>
        public class ModelaStepClass_Connection
        {
            public int SiONo;
            public int OUTNo;
            public int Delay;
            public int Count;
            public int CountNow;
            public bool ON;
            public bool OFF;
            public bool OK;
            public Stopwatch STEPwatch = new Stopwatch();

            /// <summary>
            /// Only run-time progress is reset: SiONo, OUTNo, Delay and Count keep their values,
            /// and STEPwatch.Reset both stops and zeroes the watch.
            /// </summary>
            public void Reset()
            {
                ON = false;
                OFF = false;
                OK = false;
                CountNow = 0;
                STEPwatch.Reset();
            }
        }

        /// <summary>
        /// 各種出力（lstOUTの並びはOUTType）
        /// </summary>
        public class OUTPUTClass
        {
            public string SiONo = "";
            public string OUTNo = "";
            public string OnTime = "-";
            public bool Blinking;
            public string Blinking_ON = "";
            public string Blinking_OFF = "";
            public string Comment = "";
            public bool ONOFF;          // 出力要求
            public bool OnOffDisp;      // 画面表示（点滅中のOFFを含む）
            public Stopwatch ONOFFWatch = new Stopwatch();

            /// <summary>
            /// ONOFFWatch is left untouched, and OnTime goes back to its initial "-".
            /// </summary>
            public void Clear()
            {
                SiONo = "";
                OUTNo = "";
                OnTime = "-";
                Blinking = false;
                Blinking_ON = "";
                Blinking_OFF = "";
                Comment = "";
                ONOFF = false;
                OnOffDisp = false;
            }
        }

        public class ParameterClass
        {
            public int STEPCond;
            public string STEPCond_SiONo = "";
            public string STEPCond_INNo = "";
            public int STEP;
            public string STEP_ON = "";
            public string STEP_OFF = "";
            public bool STEP_Disp;
            public int INMiss_STEP;
            public string Miss_IN_ON = "";
            public string Miss_IN_OFF = "";
            public int INMiss_Return;
            public string Miss_IN_Return_SiONo = "";
            public string Miss_IN_Return_INNo = "";
            public bool Miss_IN_TurnON;
            public int INMiss_Move;
            public int ConnectErr_Move;
            public int Roop;
            public int Reset;
            public string RESET_SiONo = "";
            public string RESET_INNo = "";
            public bool RESET_TurnON;
            public bool RESET_TurnOFF;
            public int Start;
            public string START_SiONo = "";
            public string START_INNo = "";
            public bool START_TurnON;
            public int BarSetEna;

            public void Clear()
            {
                // Every public field is copied from a freshly built instance, so each field
                // returns to its initializer value ("" for the strings, otherwise 0 or false). A
                // new field is covered without editing this method.
                ParameterClass def = new ParameterClass();
                foreach (System.Reflection.FieldInfo fi in typeof(ParameterClass).GetFields())
                {
                    fi.SetValue(this, fi.GetValue(def));
                }
            }
        }

        public class ONOFFData
        {
            public bool ONOFF;
        }

        /// <summary>
        /// 1コントローラの入出力（16点ずつ）
        /// </summary>
        public class SiO_IOData
        {
            public bool bUsed;
            public ObservableCollection<ONOFFData> INLampData = new ObservableCollection<ONOFFData>();
            public ObservableCollection<ONOFFData> OUTlampData = new ObservableCollection<ONOFFData>();

            public SiO_IOData()
            {
                // Creates sixteen input and sixteen output entries, indexed 0 to 15.
                for (int i = 0; i < 16; i++)
                {
                    INLampData.Add(new ONOFFData());
                    OUTlampData.Add(new ONOFFData());
                }
            }

            public void OUTClear()
            {
                // The existing ONOFFData objects stay in the collection, and only their flags are
                // cleared.
                foreach (ONOFFData data in OUTlampData)
                {
                    data.ONOFF = false;
                }
            }
        }

        /// <summary>
        /// CSV保存設定（Cond:保存条件 bit0～10、Contents:保存項目 bit0～5）
        /// </summary>
        public class CSVClass
        {
            public bool Ena;
            /// <summary>
            /// 0x7FF sets bits 0 to 10 and 0x3F sets bits 0 to 5, so every save condition and item
            /// starts on; Clear restores the same values.
            /// </summary>
            public int Cond = 0x7FF;
            public int Contents = 0x3F;
            public int FileSave;                // 0:ファイル指定 1:自動作成
            public string FilePath_Direct = "";
            public int FileTiming_Build;        // 0:時 1:日 2:週 3:月 4:年
            public string FolderPath_Build = "";
            public string FileName_Build = "";

            public void Clear()
            {
                Ena = false;
                Cond = 0x7FF;
                Contents = 0x3F;
                FileSave = 0;
                FilePath_Direct = "";
                FileTiming_Build = 0;
                FolderPath_Build = "";
                FileName_Build = "";
            }
        }

        public class MemoClass
        {
            public string IN = "";
            public string OUT = "";

            public void Clear()
            {
                IN = "";
                OUT = "";
            }
        }

        /// <summary>
        /// 入力エラー位置（ErrNo 0:未入力 1:形式 2:範囲 3:未使用 4:空き 5:重複）
        /// </summary>
        public class ErrClass
        {
            public int RowNo;
            public int ColNo;
            public int ErrNo;
        }

        public class ControllerClass
        {
            public string IP = "";
            public string Port = "";
            public string MAC = "";
            public int SiONo;
            public string ControllerVer = "";
            public string ControllerName = "";
        }

        /// <summary>
        /// 動作中コントローラの接続状態（SiONoはコントローラ表の行 0～）
        /// </summary>
        public class ConnectData
        {
            public int SiONo;
            public bool Connect;
        }

        public class ConnectClass
        {
            public string SendCommand = "";
            public string WriteCommand = "";
        }

        /// <summary>
        /// 印刷項目（初期状態はすべて選択）
        /// </summary>
        public class PrintClass
        {
            /// <summary>
            /// print starts false, unlike the item flags below it.
            /// </summary>
            public bool print;
            public bool step = true;
            public bool ct = true;
            public bool model = true;
            public bool param = true;
            public bool output = true;
            public bool csv = true;
            public bool memo = true;
        }

        /// <summary>
        /// lstOUTの番号（0は開始出力）
        /// </summary>
        public enum OUTType
        {
            /// <summary>
            /// The values are positions in lstOUT, not lamp order: Lamp2 is 3, Lamp3 is 2, Lamp4 is
            /// 5 and Lamp5 is 4.
            /// </summary>
            Lamp1 = 1,  // 動作中
            Lamp2 = 3,  // 停止中
            Lamp3 = 2,  // 完了
            Lamp4 = 5,  // 通信異常
            Lamp5 = 4,  // 入力ミス
        }

        /// <summary>
        /// LogSaveのイベント番号（0:STEP 6:Model切替 7:始動）
        /// </summary>
        public enum LogComment
        {
            STEP_FINISH = 1,
            INFALSE_SET = 2,
            INFALSE_RESET = 3,
            INTRUE_RESET = 5,
            INTRUE_STOP = 8,
        }

        public enum Step_LogKind
        {
            LOG_CTErr = 4,
        }

        public enum MessageType
        {
            Information,
            Warning,
            Error,
        }
        #endregion

        #region 共有状態
        public const int DEFAULT_TIMEOUT = 1000;            // Ping、接続、受信のタイムアウト(ms)
        public const int ETHRER_RETRY_RECV_COUNT = 3;       // 受信の再試行回数（1回目を含む、1より大きいこと）
        // コントローラ名読出し：'*'の数が名称の文字数（UTF-16LE）
        public const string sNameCommand = "@R17********************";

        /// <summary>
        /// These arrays start empty rather than null, so Length reads 0 before any connection
        /// exists.
        /// </summary>
        public static ConnectData[] m_MonitorMove = new ConnectData[0];
        public static TcpClient[] m_arrTcp = new TcpClient[0];
        public static NetworkStream[] m_arrStream = new NetworkStream[0];
        public static bool m_bConnect = false;

        public static int InMissLevel = 0;
        public static bool m_StopFlg = false;
        public static bool m_ResetFlg = false;
        public static bool m_ResetFlg_Nukeru = false;
        public static bool m_Start_Machi = true;
        public static int m_Saisyo_In1 = -1;
        public static int m_Saisyo_In2 = -1;
        public static int m_Saisyo_In3 = -1;
        public static int nStepModelNo = 0;
        public static bool m_RowFlag = true;

        public static string m_FileName = "";
        public static PrintClass m_printClass = new PrintClass();

        public static FrmAlarm m_frmAlarm;
        public static FrmOUTPUT frmOUTPUT;
        public static FrmMemo frmMemo;

        /// <summary>
        /// The port is kept as text, in the same form as ArpClampSearch.nPort.
        /// </summary>
        public static string m_NetworkSearch_port = "40001";
        public static List<string> m_NetworkSearchList = new List<string>();

        public static Stopwatch m_StepMissWatch = new Stopwatch();
        public static Stopwatch m_delayWatch = new Stopwatch();
        public static Stopwatch m_StepStart = new Stopwatch();
        public static Stopwatch m_CycleTimeWatch = new Stopwatch();

        public static Task MovingTask;
        public static Task ConnectCheck_Task;

        /// <summary>
        /// 今日が今月の第何週か（日曜始まり、1日を含む週が1）
        /// </summary>
        public static int WeekMath()
        {
            DateTime dtNow = DateTime.Now;
            DateTime dtFirst = new DateTime(dtNow.Year, dtNow.Month, 1);
            // DayOfWeek counts Sunday as 0. If the 1st is a Wednesday (3), the 5th gives (5 + 3 -
            // 1) / 7 + 1 = 2, the Sunday that starts week 2, while the 4th gives 6 / 7 + 1 = 1.
            return (dtNow.Day + (int)dtFirst.DayOfWeek - 1) / 7 + 1;
        }
        #endregion
    }
}
