/*
 * Tests the CSV event log and the memo window. LogSetup turns logging on with a fixed model name
 * and two step comments. LogSave is then called with a model index, a step number and an event
 * number, and the written rows are read back as Shift_JIS with the date and time fields dropped.
 * The log goes either to one direct path or to a daily or weekly file in a build folder, and a
 * failed write shows up as a red line in the output window's log list. The memo test types through
 * paste, switches pages, and saves and reopens a project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Xunit;

namespace AlreNix.Tests
{
    /// <summary>CSV event log (LogSave, FrmCSV) and the I/O memo (FrmMemo).</summary>
    [Collection("App")]
    public class LogMemoTests
    {
        private readonly App app;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "iotm-" + Path.GetRandomFileName());

        public LogMemoTests(App app)
        {
            this.app = app;
            Directory.CreateDirectory(dir);
            app.Call("DataReset");
        }

        private static Common.CSVClass Csv => FrmMain.m_CommonData.CsvData;

        /// <summary>CSV on, events STEP and start, every content, model 1 "Gear" with steps "first" and "second".</summary>
        private void LogSetup()
        {
            app.Ui(() =>
            {
                Csv.Ena = true;
                // Each bit picks the event of the same number: 1 | (1 << 7) = 0x81 selects events
                // 0 and 7, and 0x3F turns on all six content bits.
                Csv.Cond = 1 | (1 << 7);
                Csv.Contents = 0x3F;
                Csv.FilePath_Direct = Path.Combine(dir, "direct.csv");
                FrmMain.m_CommonData.lstModel[0].ModelName = "Gear";
                // Replaces the step list with a single model whose steps 1 and 2 carry the
                // comments expected in the log rows.
                FrmMain.m_CommonData.lstSTEP = new List<List<Common.ModelaStepClass>>
                {
                    new List<Common.ModelaStepClass> { new Common.ModelaStepClass { Comment = "first" }, new Common.ModelaStepClass { Comment = "second" } }
                };
            });
        }

        private static string[] Lines(string path) => File.ReadAllLines(path, Encoding.GetEncoding("Shift_JIS"));

        /// <summary>
        /// The expected first line is five language texts joined by commas.
        /// </summary>
        private static string Header => string.Join(",", new[] { 1045, 1046, 1416, 1406, 1418 }.Select(FrmMain.LanguageNo));

        /// <summary>A row without its date and time: model, step, comment, event.</summary>
        private static string Tail(string row) => string.Join(",", row.Split(',').Skip(2));

        /// <summary>
        /// Returns the newest entry of the output window's log list, read on the UI thread.
        /// </summary>
        private ListViewItem LastLog() => app.Ui(() => App.Priv<ListView>(Common.frmOUTPUT, "lvLog").Items.Cast<ListViewItem>().Last());

        [Fact]
        public void CsvDialogOkStoresAndCancelLeavesTheSettings()
        {
            // Fills the dialog as a user would: it enables logging, ticks only items 0 and 7 of
            // eleven conditions, unticks content 5, chooses the build-folder option with timing 1,
            // and presses OK through OnClick. Items 0 and 7 give 0x81, and 0x3F without bit 5
            // gives 0x1F.
            app.Answer(() => app.Call("btnCSV_Click", null, null), f =>
            {
                App.Priv<CheckBox>(f, "chkEna").Checked = true;
                var cond = App.Priv<CheckedListBox>(f, "lstCond");
                Assert.Equal(11, cond.Items.Count);
                Assert.Equal(FrmMain.LanguageNo(1389), cond.Items[7]);
                for (int i = 0; i < cond.Items.Count; i++) cond.SetItemChecked(i, i == 0 || i == 7);
                App.Priv<CheckedListBox>(f, "lstContents").SetItemChecked(5, false);
                App.Priv<RadioButton>(f, "rdoBuild").Checked = true;
                App.Priv<ComboBox>(f, "cmbTiming").SelectedIndex = 1;
                App.Priv<TextBox>(f, "txtFolder").Text = dir;
                App.Priv<TextBox>(f, "txtFile").Text = "log";
                App.Run(App.Priv<C1Button>(f, "btnOK"), "OnClick", EventArgs.Empty);
                return DialogResult.None;
            });
            Action stored = () => app.Ui(() =>
            {
                Assert.True(Csv.Ena);
                Assert.Equal(0x81, Csv.Cond);
                Assert.Equal(0x1F, Csv.Contents);
                Assert.Equal(new object[] { 1, 1, dir, "log" }, new object[] { Csv.FileSave, Csv.FileTiming_Build, Csv.FolderPath_Build, Csv.FileName_Build });
            });
            stored();

            // Reopening shows the stored ticks and a disabled direct-path box. The changes made
            // before Cancel must leave every stored value as it was.
            app.Answer(() => app.Call("btnCSV_Click", null, null), f =>
            {
                Assert.True(App.Priv<CheckedListBox>(f, "lstCond").GetItemChecked(7));
                Assert.False(App.Priv<TextBox>(f, "txtPath").Enabled);
                App.Priv<CheckBox>(f, "chkEna").Checked = false;
                App.Priv<RadioButton>(f, "rdoDirect").Checked = true;
                App.Priv<TextBox>(f, "txtFile").Text = "other";
                return DialogResult.Cancel;
            });
            stored();
        }

        [Fact]
        public void LogSaveWritesTheHeaderOnceAndOneRowPerEventToTheDirectAndTheDailyFile()
        {
            LogSetup();
            // Events 7 and 0 are chosen and event 1 is not, so three rows follow the header: step
            // 1 with event 7's text, step 1 with STEP, and step 2 with STEP.
            app.Call("LogSave", 0, 1, 7);
            app.Call("LogSave", 0, 1, 0);
            app.Call("LogSave", 0, 2, 1);   // all finished: not chosen
            app.Call("LogSave", 0, 2, 0);
            string[] lines = Lines(Csv.FilePath_Direct);
            Assert.Equal(new[] { Header, "Gear,1,first," + FrmMain.LanguageNo(1389), "Gear,1,first,STEP", "Gear,2,second,STEP" },
                new[] { lines[0] }.Concat(lines.Skip(1).Select(Tail)));
            // The second field is the time with tenths of a second, such as 09:05:03:7.
            Assert.Matches(@"^[^,]+,\d\d:\d\d:\d\d:\d,", lines[1]);

            // Build-folder saving with timing 1 writes to log_ plus today's yyyyMMdd plus .csv, a
            // new file that gets its own header.
            app.Ui(() => { Csv.FileSave = 1; Csv.FileTiming_Build = 1; Csv.FolderPath_Build = dir; Csv.FileName_Build = "log"; });
            app.Call("LogSave", 0, 1, 0);
            app.Call("LogSave", 0, 2, 0);
            lines = Lines(Path.Combine(dir, "log_" + DateTime.Now.ToString("yyyyMMdd") + ".csv"));
            Assert.Equal(new[] { Header, "Gear,1,first,STEP", "Gear,2,second,STEP" }, new[] { lines[0] }.Concat(lines.Skip(1).Select(Tail)));
        }

        [Fact]
        public void CsvOffWritesNothingAndAnUnwritablePathLogsAnError()
        {
            LogSetup();
            app.Ui(() => Csv.Ena = false);
            // With CSV off, the direct file must not even be created.
            app.Call("LogSave", 0, 1, 0);
            Assert.False(File.Exists(Csv.FilePath_Direct));

            // A path inside a missing folder cannot be written. The failure is logged in red with
            // "LogOut" in its text, and the folder is not created.
            app.Ui(() => { Csv.Ena = true; Csv.FilePath_Direct = Path.Combine(dir, "missing", "a.csv"); });
            app.Call("LogSave", 0, 1, 0);
            ListViewItem last = LastLog();
            Assert.Contains("LogOut", last.Text);
            Assert.Equal(System.Drawing.Color.Red, last.ForeColor);
            Assert.False(Directory.Exists(Path.Combine(dir, "missing")));
        }

        [Fact]
        public void WeeklyFileIsNamedByTheWeekOfTheMonthCountedFromSunday()
        {
            DateTime now = DateTime.Now;
            // Week 1 starts on day 1, and every Sunday from day 2 up to today starts a new week.
            // For a month beginning on a Wednesday, the 10th has one such Sunday (the 5th), so it
            // is week 2.
            int week = 1 + Enumerable.Range(2, now.Day - 1).Count(d => new DateTime(now.Year, now.Month, d).DayOfWeek == DayOfWeek.Sunday);
            Assert.Equal(week, Common.WeekMath());

            LogSetup();
            // Timing 2 names the file log_, then yyyyMM, an underscore, the week padded to two
            // digits and .csv.
            app.Ui(() => { Csv.FileSave = 1; Csv.FileTiming_Build = 2; Csv.FolderPath_Build = dir; Csv.FileName_Build = "log"; });
            app.Call("LogSave", 0, 1, 0);
            Assert.True(File.Exists(Path.Combine(dir, "log_" + now.ToString("yyyyMM") + "_" + week.ToString("D2") + ".csv")));
        }

        [Fact]
        public void MemoPagesSurvivePageSwitchesAndSaveOpenAndAreReadOnlyInRunMode()
        {
            app.Call("btnMemo_Click", null, null);
            FrmMemo memo = Common.frmMemo;
            var grid = App.Priv<C1FlexGrid>(memo, "MemoGrid");
            var sel = App.Priv<CtrlInfoSel>(memo, "cmbSiO");
            // page picks a memo page by combo index, type selects a cell and pastes text into it
            // through UserPaste, and cell reads a value; all three run on the UI thread.
            Action<int> page = i => app.Ui(() => App.Run(memo, "cmbSiO_DropDownItemClicked", sel, new DropDownItemClickedEventArgs(sel.Items[i])));
            Action<int, int, string> type = (r, c, text) => app.Ui(() => { grid.Select(r, c); App.Run(grid, "UserPaste", text); });
            Func<int, int, string> cell = (r, c) => app.Ui(() => CommonData.GridValueGet(grid[r, c]));

            // Each page keeps its own cells: page 0's values are absent on page 1 and back when
            // page 0 is shown again.
            type(1, 1, "start A");
            type(1, 2, "lamp A");
            page(1);
            Assert.Equal("", cell(1, 1));
            type(3, 1, "sensor B");
            page(0);
            Assert.Equal(new[] { "start A", "lamp A" }, new[] { cell(1, 1), cell(1, 2) });

            // The memo is saved with the project, so New empties it and Open restores both pages;
            // row 3, column 1 of page 1 is lstMemo[1][2].IN.
            string file = Path.Combine(dir, "memo.iots");
            app.Answer(() => app.Call("c1Command1_Save_Click", null, null), App.FileName(file), App.Press(DialogResult.OK));
            app.Answer(() => app.Call("c1Command1_New_Click", null, null), App.Press(DialogResult.OK));
            Assert.Equal("", cell(1, 1));
            app.Answer(() => app.Call("c1Command1_Open_Click", null, null), App.FileName(file), App.Press(DialogResult.OK));
            Assert.Equal("start A", cell(1, 1));
            page(1);
            Assert.Equal("sensor B", cell(3, 1));
            Assert.Equal("sensor B", FrmMain.m_CommonData.lstMemo[1][2].IN);

            // After EnaChanged(true), pastes must not change the cells. After EnaChanged(false), a
            // paste at row 4, column 2 lands in lstMemo[1][3].OUT.
            app.Ui(() => memo.EnaChanged(true));
            type(3, 1, "x");
            type(4, 2, "y");
            Assert.Equal(new[] { "sensor B", "" }, new[] { cell(3, 1), cell(4, 2) });
            app.Ui(() => memo.EnaChanged(false));
            type(4, 2, "y");
            Assert.Equal("y", FrmMain.m_CommonData.lstMemo[1][3].OUT);

            // After Close the memo window must be neither visible nor disposed.
            app.Ui(() => memo.Close());
            Assert.False(app.Ui(() => memo.IsDisposed || memo.Visible));
        }
    }
}
