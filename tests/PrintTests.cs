/*
 * Tests printing of the main form's project through its printDocument. The first test fills two
 * models' steps, two controller rows, outputs, CSV settings and a memo, then prints into a preview
 * controller. It compares the top band of every page image with a bitmap that draws the expected
 * title, page number and heading the same way. The expected headings are built from each
 * renderer's PageCount, so every section adds as many pages as it took. The second test drives the
 * FrmPrint chooser and collects the messages shown for empty sections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Xunit;

namespace AlreNix.Tests
{
    /// <summary>Print-out: the sections chosen in FrmPrint, page by page through printDocument.</summary>
    [Collection("App")]
    public class PrintTests
    {
        private readonly App app;
        /// <summary>
        /// Fetched once per instance. DataReset in the constructor clears project data, because the
        /// App fixture and its form are shared by every class in the "App" collection.
        /// </summary>
        private readonly C1FlexGrid step;
        private readonly C1FlexGrid ct;
        private readonly CtrlInfoSel cmb;

        public PrintTests(App app)
        {
            this.app = app;
            step = app.Field<C1FlexGrid>("StepGrid");
            ct = app.Field<C1FlexGrid>("CtGrid");
            cmb = app.Field<CtrlInfoSel>("cmbModel");
            app.Call("DataReset");
        }

        /// <summary>
        /// Calls the combo's click handler with the item at index model, so later writes to step go
        /// to that model's rows; index 2 is Model3, as the naming model + 1 shows.
        /// </summary>
        private void Switch(int model) => App.Run(app.Main, "cmbModel_DropDownItemClicked", cmb, new DropDownItemClickedEventArgs(cmb.Items[model]));

        /// <summary>Steps in Model1 and Model3, two controllers, outputs, CSV settings and a memo.</summary>
        private void FillProject()
        {
            // Order matters. Model1 gets two rows, then Model3 gets one, and Switch(0) returns to
            // Model1. Model2 stays empty, which is why StepInputs is expected to be {0, 2}.
            app.Ui(() =>
            {
                var data = FrmMain.m_CommonData;
                step[1, 1] = "1"; step[1, 2] = "3"; step[1, 6] = "screw";
                step[2, 1] = "2"; step[2, 2] = "4"; step[2, 6] = "cover";
                Switch(2);
                step[1, 1] = "1"; step[1, 2] = "5"; step[1, 4] = "200"; step[1, 6] = "label";
                Switch(0);
                ct[1, 1] = "127.0.0.80"; ct[1, 2] = "40001"; ct[2, 1] = "127.0.0.81"; ct[2, 2] = "40001";
                data.lstOUT[2].OnTime = "2000";
                data.CsvData.Ena = true; data.CsvData.Cond = 5; data.CsvData.FilePath_Direct = "/tmp/log";
                // Only memo index 1 gets entries, which gives MemoInputs {1} and the single memo
                // page headed "SiO No.2".
                data.lstMemo[1][0].IN = "start switch"; data.lstMemo[1][3].OUT = "buzzer";
            });
        }

        /// <summary>The pixels of the band [0, height) of a page image (32 bpp ARGB rows).</summary>
        private static byte[] Band(Bitmap image, int height)
        {
            // Locking as 32bppArgb gives 4 bytes per pixel whatever the bitmap's own format, so
            // equal-width images compare byte for byte. For example, 800 pixels wide and 100 rows
            // is a 3200-byte stride and 320000 bytes.
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] bytes = new byte[data.Stride * height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            // The bits must be unlocked before the bitmap is locked or drawn again.
            image.UnlockBits(data);
            return bytes;
        }

        [Fact]
        public void AllSectionsPrintPageByPageWithTitleNumberAndHeading()
        {
            FillProject();
            var doc = app.Field<PrintDocument>("printDocument");
            // The preview controller renders pages into images instead of a printer. The current
            // controller is kept in printer and put back in finally.
            var preview = new PreviewPrintController();
            PrintController printer = doc.PrintController;
            Rectangle margin = Rectangle.Empty;
            // Records MarginBounds on each page; only the last page's value is kept and used for
            // every page's band.
            PrintPageEventHandler grab = (s, e) => margin = e.MarginBounds;
            string fileName = Common.m_FileName;
            // A new PrintClass is used so section flags left by another test do not carry over.
            Common.m_printClass = new Common.PrintClass();
            // This name appears in brackets in the title. The previous name is restored in
            // finally.
            Common.m_FileName = "line.iots";
            app.Ui(() =>
            {
                // as c1Command1_Print_Click does before printing
                typeof(FrmMain).GetField("nMemoNo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app.Main, 0);
                doc.PrintController = preview;
                doc.PrintPage += grab;
                try
                {
                    // Prints synchronously on the UI thread, raising PrintPage once per page into
                    // the preview.
                    doc.Print();
                }
                finally
                {
                    // Detaches the handler and restores the controller and file name even if Print
                    // throws, since the form and Common are shared with other tests.
                    doc.PrintPage -= grab;
                    doc.PrintController = printer;
                    Common.m_FileName = fileName;
                }
            });

            // Expected headings, section by section, as many pages as each table took.
            Func<int, string> lang = FrmMain.LanguageNo;
            Assert.Equal(new[] { 0, 2 }, app.Field<List<int>>("StepInputs"));
            Assert.Equal(new[] { 1 }, app.Field<List<int>>("MemoInputs"));
            var headings = new List<string>();
            var steps = app.Field<List<PrintDocumentGridRenderer>>("_Gs_Step");
            // Pairs each model index with its renderer in order. A renderer of 2 pages adds two
            // identical "<… : Model1>" headings.
            foreach (var (model, grid) in new[] { 0, 2 }.Zip(steps, (m, g) => (m, g)))
            {
                headings.AddRange(Enumerable.Repeat("<" + lang(1391) + " : Model" + (model + 1) + ">", grid.PageCount));
            }
            // The remaining sections, in print order. Their heading has spaces inside the
            // brackets, unlike the step heading.
            foreach (var (no, field) in new[] { (1392, "_gCt"), (1468, "_gModel"), (1469, "_gParam"), (1470, "_gOutput"), (1471, "_gCsv") })
            {
                var grid = app.Field<PrintDocumentGridRenderer>(field);
                // CurrentPage equal to PageCount shows that each renderer printed all its pages.
                Assert.Equal(grid.PageCount, grid.CurrentPage);
                headings.AddRange(Enumerable.Repeat("< " + lang(no) + " >", grid.PageCount));
            }
            headings.Add("< " + lang(1420) + " > SiO No.2");

            PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
            Assert.Equal(headings.Count, pages.Length);
            // The title is the fixed text, the version from GetVersion, and the file name set
            // above.
            string title = "IoT-Monitor for STEP " + App.Run(app.Main, "GetVersion") + "[line.iots]";
            using (var font = new Font("メイリオ", 10.5f))
            {
                for (int i = 0; i < pages.Length; i++)
                {
                    // The band above the table is exactly the title line, the page number and the heading.
                    var page = (Bitmap)pages[i].Image;
                    // PhysicalSize is in hundredths of an inch, like MarginBounds, so scale turns
                    // page units into image pixels. For example, 1700 pixels over 850 units gives
                    // 2, and margin.Top 100 gives a band of (100 - 2) * 2 = 196 rows.
                    float scale = page.Width / (float)pages[i].PhysicalSize.Width;
                    int band = (int)((margin.Top - 2) * scale);
                    using (var want = new Bitmap(page.Width, band))
                    using (Graphics g = Graphics.FromImage(want))
                    {
                        // The white background plus the same strings, font, positions and scale
                        // must give exactly the pixels the print handler drew.
                        g.FillRectangle(Brushes.White, 0, 0, want.Width, want.Height);
                        g.ScaleTransform(scale, scale);
                        g.DrawString(title, font, Brushes.Black, new PointF(20, 20));
                        // Page numbers are 1-based and drawn 20 units left of the right margin.
                        g.DrawString((i + 1).ToString(), font, Brushes.Black, new PointF(margin.Right - 20, 20));
                        g.DrawString(headings[i], font, Brushes.Black, new PointF(20, 50));
                        Assert.True(Band(want, band).SequenceEqual(Band(page, band)), "page " + (i + 1) + ": " + headings[i]);
                    }
                    // and below it the table
                    Assert.Contains(Band(page, page.Height).Skip(page.Width * 4 * band), b => b < 128);
                    page.Dispose();
                }
            }
        }

        [Fact]
        public void EmptySectionsAreLeftOutWithTheirMessagesAndNoneChosenDisablesPrint()
        {
            // Starts true, so the assertion fails unless choose actually ran and read a disabled
            // button.
            bool enabledWithNone = true;
            // Answers the FrmPrint dialog: clears all seven boxes, records whether Print is
            // enabled, then chooses steps and memo and clicks Print.
            Func<Form, DialogResult> choose = form =>
            {
                var boxes = new[] { "chkStep", "chkCT", "chkModel", "chkParam", "chkOut", "chkCsv", "chkMemo" }.Select(n => App.Priv<CheckBox>(form, n)).ToList();
                boxes.ForEach(b => b.Checked = false);
                enabledWithNone = App.Priv<Button>(form, "btnPrint").Enabled;
                // Index 0 is chkStep and index 6 is chkMemo. Both sections are empty after
                // DataReset, so each should produce a message.
                boxes[0].Checked = true;
                boxes[6].Checked = true;
                App.Priv<Button>(form, "btnPrint").PerformClick();
                return DialogResult.None;
            };
            try
            {
                // Answer runs the print command and answers the windows in turn: the chooser
                // through choose, then three message boxes with OK.
                var said = app.Answer(() => app.Call("c1Command1_Print_Click", null, null), choose,
                    App.Press(DialogResult.OK), App.Press(DialogResult.OK), App.Press(DialogResult.OK));
                Assert.False(enabledWithNone);
                // Skip(1) drops the entry answered by choose. The last expected text is two
                // language texts joined, shown as one message.
                Assert.Equal(new[] { 1504, 1505 }.Select(FrmMain.LanguageNo).Append(FrmMain.LanguageNo(1506) + FrmMain.LanguageNo(1507)), said.Skip(1));
                // Neither chosen flag stays set, so nothing was printed.
                Assert.False(Common.m_printClass.step || Common.m_printClass.memo);
            }
            finally
            {
                // Restored even on failure, because Common.m_printClass is static and shared.
                Common.m_printClass = new Common.PrintClass();
            }
        }
    }
}
