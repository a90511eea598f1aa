/*
 * Round-trips a whole project through the save, open, drag-and-drop and start-up paths of the main
 * window, checks that unreadable files are refused, and exercises Excel export and import. Each
 * test gets its own random temp folder and a DataReset inside the shared "App" collection.
 * FillProject puts a value into every part of the project data that AssertProject reads back. One
 * pair of calls therefore covers the steps of two models, the controllers, the model names, the
 * parameters, the CSV settings and the memos.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Xunit;

namespace AlreNix.Tests
{
    /// <summary>Project files (.iots) and Excel sheets (.xls).</summary>
    [Collection("App")]
    public class FileTests
    {
        private readonly App app;
        private readonly C1FlexGrid step;
        private readonly C1FlexGrid ct;
        private readonly CtrlInfoSel cmb;
        /// <summary>
        /// A fresh random folder per test instance keeps one test's saved files from being opened
        /// by another.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "iotm-" + Path.GetRandomFileName());

        public FileTests(App app)
        {
            this.app = app;
            step = app.Field<C1FlexGrid>("StepGrid");
            ct = app.Field<C1FlexGrid>("CtGrid");
            cmb = app.Field<CtrlInfoSel>("cmbModel");
            Directory.CreateDirectory(dir);
            app.Call("DataReset");
        }

        private void Switch(int model) => App.Run(app.Main, "cmbModel_DropDownItemClicked", cmb, new DropDownItemClickedEventArgs(cmb.Items[model]));

        /// <summary>
        /// Hands the window a drop of one file path in the FileDrop format, with Copy both allowed
        /// and chosen.
        /// </summary>
        private void Drop(string path) =>
            app.Call("FrmMain_DragDrop", app.Main, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

        private void FillProject()
        {
            app.Ui(() =>
            {
                var data = FrmMain.m_CommonData;
                // Model 1 gets SiO 1, OUT 3 and a non-ASCII comment. Model 2 fills all six step
                // columns, which AssertProject maps to SiONo, OUTNo, Same, Delay, Count and
                // Comment.
                step[1, 1] = "1"; step[1, 2] = "3"; step[1, 6] = "ねじ";
                Switch(1);
                step[1, 1] = "2"; step[1, 2] = "4"; step[1, 3] = "1"; step[1, 4] = "200"; step[1, 5] = "2"; step[1, 6] = "cover";
                Switch(0);
                ct[1, 1] = "127.0.0.2"; ct[1, 2] = "40001"; ct[2, 1] = "127.0.0.3"; ct[2, 2] = "40001";
                // The comment holds a tab, and the saved text is tab-separated, so this checks
                // that a field containing a tab survives the round trip.
                data.lstModel[1].ModelName = "Gear"; data.lstModel[1].Barcode = "AB-1"; data.lstModel[1].Comment = "two\tparts";
                data.ParaData.STEPCond = 1; data.ParaData.STEPCond_SiONo = "2";
                data.lstOUT[2].OnTime = "2000";
                data.CsvData.Ena = true; data.CsvData.FilePath_Direct = @"C:\log\a.csv";
                data.lstMemo[1][0].IN = "start switch";
            });
        }

        private void AssertProject()
        {
            app.Ui(() =>
            {
                var data = FrmMain.m_CommonData;
                Assert.Equal(new object[] { "1", "3", "ねじ" }, new[] { step[1, 1], step[1, 2], step[1, 6] });
                Assert.Equal(FrmMain.LanguageNo(1394), step[0, 3]);
                var other = data.lstModel[1].Step[0];
                Assert.Equal(new[] { "2", "4", "1", "200", "2", "cover" }, new[] { other.SiONo, other.OUTNo, other.Same, other.Delay, other.Count, other.Comment });
                Assert.Equal(new object[] { "127.0.0.2", "40001", "127.0.0.3" }, new[] { ct[1, 1], ct[1, 2], ct[2, 1] });
                Assert.Equal(new[] { "Gear", "AB-1", "two\tparts" }, new[] { data.lstModel[1].ModelName, data.lstModel[1].Barcode, data.lstModel[1].Comment });
                Assert.Equal("Model2(Gear)", cmb.Items[1].Text);
                Assert.Equal(1, data.ParaData.STEPCond);
                Assert.Equal("2", data.ParaData.STEPCond_SiONo);
                Assert.Equal("2000", data.lstOUT[2].OnTime);
                Assert.True(data.CsvData.Ena);
                Assert.Equal(@"C:\log\a.csv", data.CsvData.FilePath_Direct);
                Assert.Equal("start switch", data.lstMemo[1][0].IN);
            });
        }

        [Fact]
        public void SaveNewThenOpenDropAndStartFileBringEverythingBack()
        {
            string file = Path.Combine(dir, "line.iots");
            FillProject();
            // The file dialog is answered with the path and the result message with OK. said[1] is
            // that message, and the window title then carries the path.
            var said = app.Answer(() => app.Call("c1Command1_Save_Click", null, null), App.FileName(file), App.Press(DialogResult.OK));
            Assert.Equal(FrmMain.LanguageNo(1163), said[1]);
            Assert.Contains(file, app.Ui(() => app.Main.Text));

            // New must clear both models and restore the default combo text, so the open that
            // follows really restores them.
            app.Answer(() => app.Call("c1Command1_New_Click", null, null), App.Press(DialogResult.OK));
            app.Ui(() =>
            {
                Assert.Equal("", CommonData.GridValueGet(step[1, 1]));
                Assert.Equal("", FrmMain.m_CommonData.lstModel[1].Step[0].Comment);
                Assert.Equal("Model2", cmb.Items[1].Text);
            });

            said = app.Answer(() => app.Call("c1Command1_Open_Click", null, null), App.FileName(file), App.Press(DialogResult.OK));
            Assert.Equal(FrmMain.LanguageNo(1169), said[1]);
            AssertProject();

            app.Call("DataReset");
            app.Answer(() => Drop(file), App.Press(DialogResult.OK));
            AssertProject();

            app.Call("DataReset");
            App.Priv<string>(app.Main, "iotsFilePass");
            // Putting the path into the start-up field and running the Shown handler covers
            // loading from the path held when the window is first shown.
            typeof(FrmMain).GetField("iotsFilePass", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(app.Main, file);
            app.Answer(() => app.Call("FrmMain_Shown", null, null), App.Press(DialogResult.OK));
            AssertProject();

            // an output line of six fields (no comment) is passed over, the rest is read
            string plain = Path.Combine(dir, "plain");
            // SaveFile writes the uncompressed text. The index of "OUTPUT Data" plus 2 steps past
            // that heading and the line after it to the first output row. That row is cut to six
            // fields and compressed back into the .iots, and the drop must still report success
            // with everything else loaded.
            Assert.True((bool)app.Call("SaveFile", plain));
            var lines = File.ReadAllLines(plain);
            int first = System.Array.IndexOf(lines, "OUTPUT Data") + 2;
            lines[first] = string.Join("\t", lines[first].Split('\t').Take(6));
            File.WriteAllLines(plain, lines);
            app.Ui(() => App.Run(app.Main, "CompressFile", plain, file));
            app.Call("DataReset");
            Assert.Equal(FrmMain.LanguageNo(1169), app.Answer(() => Drop(file), App.Press(DialogResult.OK)).Single());
            AssertProject();
        }

        [Fact]
        public void OtherAndBrokenFilesAreRefused()
        {
            string txt = Path.Combine(dir, "a.txt");
            File.WriteAllText(txt, "x");
            // A file that is not a project gets a single error message, the same one the cut
            // project below gets.
            Assert.Equal(FrmMain.LanguageNo(1165), app.Answer(() => Drop(txt), App.Press(DialogResult.OK)).Single());

            string file = Path.Combine(dir, "cut.iots");
            FillProject();
            string plain = Path.Combine(dir, "plain");
            Assert.True((bool)app.Call("SaveFile", plain));
            byte[] whole = File.ReadAllBytes(plain);
            // Keeping only the first third of the saved text and compressing it gives a .iots
            // whose content stops part way. Loading it must fail with that message and leave the
            // main window open.
            File.WriteAllBytes(plain, whole.Take(whole.Length / 3).ToArray());
            app.Ui(() => App.Run(app.Main, "CompressFile", plain, file));
            Assert.Equal(FrmMain.LanguageNo(1165), app.Answer(() => Drop(file), App.Press(DialogResult.OK)).Single());
            Assert.True(app.Ui(() => app.Main.Visible));
        }

        [Fact]
        public void ExcelSaveKeepsBothSheetsAndReadsBackIntoTheStepGrid()
        {
            string xls = Path.Combine(dir, "steps.xls");
            app.Ui(() => { step[1, 1] = "1"; step[1, 2] = "5"; step[2, 1] = "2"; step[2, 2] = "6"; step[2, 6] = "end"; });
            // said[1] is the save result message. The workbook is then opened with NPOI to check
            // it has exactly the sheets "Version" and "STEP", in that order.
            var said = app.Answer(() => app.Call("c1excelSave_Click", null, null), App.FileName(xls), App.Press(DialogResult.OK));
            Assert.Equal(FrmMain.LanguageNo(1314), said[1]);
            using (var fs = File.OpenRead(xls))
            {
                var book = new NPOI.HSSF.UserModel.HSSFWorkbook(fs);
                Assert.Equal(new[] { "Version", "STEP" }, Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
            }

            // After a reset, reading the workbook must restore the cells, including the comment in
            // column 6.
            app.Call("DataReset");
            said = app.Answer(() => app.Call("c1xlsRead_Click", null, null), App.FileName(xls), App.Press(DialogResult.OK));
            Assert.Equal(FrmMain.LanguageNo(1311), said[1]);
            app.Ui(() =>
            {
                Assert.Equal("1", CommonData.GridValueGet(step[1, 1]));
                Assert.Equal("6", CommonData.GridValueGet(step[2, 2]));
                Assert.Equal("end", CommonData.GridValueGet(step[2, 6]));
            });
        }
    
        [Fact]
        public void SssXlsCheckBoxesSaveAndLoadTheGridsAndExcelReadLoadsTheChosenWorkbook()
        {
            string cwd = Directory.GetCurrentDirectory();
            // The sss check boxes use sss.xls in the current directory, so it is pointed at the
            // test folder and restored in finally for the other tests sharing the process.
            Directory.SetCurrentDirectory(dir);
            try
            {
                app.Ui(() => { step[1, 1] = "3"; step[1, 2] = "7"; ct[1, 1] = "127.0.0.4"; });
                // Checking save writes the grids to sss.xls; clearing cells and then checking load
                // brings them back from that file.
                app.Call("chkSssSave_CheckedChanged", null, null);
                Assert.True(File.Exists(Path.Combine(dir, "sss.xls")));
                app.Ui(() => { step[1, 1] = ""; ct[1, 1] = ""; });
                app.Call("chkSssLoad_CheckedChanged", null, null);
                app.Ui(() =>
                {
                    Assert.Equal("3", CommonData.GridValueGet(step[1, 1]));
                    Assert.Equal("127.0.0.4", CommonData.GridValueGet(ct[1, 1]));
                });

                // Excel read: the grids come from the chosen (compressed) workbook, not from sss.xls
                string file = Path.Combine(dir, "packed.xls");
                App.Run(app.Main, "CompressFile", Path.Combine(dir, "sss.xls"), file);
                File.Delete(Path.Combine(dir, "sss.xls"));
                app.Call("DataReset");
                // The reset leaves empty grids, so the values can only come from the chosen
                // workbook. Its success message is the same one that opening a project shows.
                var said = app.Answer(() => app.Call("c1excelRead_Click", null, null), App.FileName(file), App.Press(DialogResult.OK));
                Assert.Equal(FrmMain.LanguageNo(1169), said[1]);
                Assert.Equal(new[] { "3", "7", "127.0.0.4" }, app.Ui(() => new[] { step[1, 1], step[1, 2], ct[1, 1] }.Select(CommonData.GridValueGet)));
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
        }
    }
}
