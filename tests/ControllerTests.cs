/*
 * Drives the main window's controller grid (CtGrid) through the shared App on its UI thread,
 * against Device instances at 127.0.0.x addresses. Each test starts from a reset grid, cleared
 * icons and an empty Common.m_NetworkSearchList. Helpers fill addresses into rows from row 1, read
 * a row's five info columns, and compare the column-0 icon with the connection and Batsu resources
 * by its centre pixel. Message boxes and the search dialog are answered through App.Answer, whose
 * returned texts are compared with FrmMain.LanguageNo strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

namespace AlreNix.Tests
{
    /// <summary>Controller grid: check one, check all, network search, against controller stand-ins.</summary>
    [Collection("App")]
    public class ControllerTests
    {
        private readonly App app;
        private readonly C1FlexGrid ct;

        /// <summary>
        /// xUnit builds a new instance for each test while App is shared by the whole collection,
        /// so the grid, its icons and the search list in Common are reset here before every test;
        /// without this, a test would see the rows and found addresses of the one before.
        /// </summary>
        public ControllerTests(App app)
        {
            this.app = app;
            ct = app.Field<C1FlexGrid>("CtGrid");
            app.Call("DataReset");
            app.Call("IconClear");
            Common.m_NetworkSearchList.Clear();
        }

        /// <summary>
        /// Icons are told apart by the colour of their centre pixel alone; the cast assumes the
        /// image is a Bitmap.
        /// </summary>
        private static Color Centre(Image img) => ((Bitmap)img).GetPixel(img.Width / 2, img.Height / 2);

        /// <summary>The centre colour of a grid icon resource (connection, Batsu).</summary>
        private static Color? Mark(string name) =>
            Centre((Image)typeof(FrmMain).Assembly.GetType("AlreNix.Properties.Resources").GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

        /// <summary>
        /// Gives null when column 0 of the row has no image, which the tests read as no mark.
        /// </summary>
        private Color? IconAt(int row) => app.Ui(() => ct.GetCellRange(row, 0).Image is Image img ? Centre(img) : (Color?)null);

        /// <summary>
        /// Columns 1 to 5 in the order the assertions show: address, port, MAC, version, name.
        /// </summary>
        private object[] Info(int row) => app.Ui(() => new[] { ct[row, 1], ct[row, 2], ct[row, 3], ct[row, 4], ct[row, 5] });

        /// <summary>
        /// Row 0 is skipped, so the first address goes to row 1; an empty address also leaves the
        /// port empty, and every other row gets port 40001.
        /// </summary>
        private void Rows(params string[] ips) => app.Ui(() =>
        {
            for (int i = 0; i < ips.Length; i++)
            {
                ct[i + 1, 1] = ips[i];
                ct[i + 1, 2] = ips[i] == "" ? "" : "40001";
            }
        });

        /// <summary>
        /// Selects column 1 from row to rowSel (rowSel may lie above row, as when dragging
        /// upwards), runs the button handler, closes the one expected message box with OK and
        /// returns its text.
        /// </summary>
        private List<string> CheckOne(int row, int rowSel) =>
            app.Answer(() => { ct.Select(row, 1, rowSel, 1); App.Run(app.Main, "btnCheckOne_Click", null, null); }, App.Press(DialogResult.OK));

        /// <summary>Answers the search dialog: range 127.0.0.50–59, Search, choose the tiles of these MACs, OK (Cancel when none).</summary>
        private Func<Form, DialogResult> Search(List<CtrlController> tiles, params string[] macs) => dialog =>
        {
            App.Priv<TextBox>(dialog, "txtStart").Text = "127.0.0.50";
            App.Priv<TextBox>(dialog, "txtEnd").Text = "127.0.0.59";
            App.Run(dialog, "btnSearch_Click", null, null);
            tiles.AddRange(App.Priv<FlowLayoutPanel>(dialog, "flpController").Controls.Cast<CtrlController>());
            // With no MACs the dialog is closed by Cancel without any tile being chosen.
            if (macs.Length == 0)
            {
                return DialogResult.Cancel;
            }
            // A tile's Tag holds its MAC; only tiles whose MAC is listed are checked.
            tiles.ForEach(t => t.CheckSelect = macs.Contains((string)t.Tag));
            App.Run(dialog, "btnOK_Click", null, null);
            // None makes App.Answer set no DialogResult, so closing the dialog is left to
            // btnOK_Click.
            return DialogResult.None;
        };

        [Fact]
        public void CheckOneReadsALiveRowMarksADeadRowAndNeedsAnAddress()
        {
            using (new Device("127.0.0.50", "02-00-00-01-00-50", name: "Left", version: "V1.20"))
            {
                Rows("127.0.0.50", "127.0.0.52");
                // Row 1 has a device: one message 1497, and the row gets the name and version
                // given to that device.
                Assert.Equal(new[] { FrmMain.LanguageNo(1497) }, CheckOne(1, 1));
                Assert.Equal(new object[] { "127.0.0.50", "40001", "02-00-00-01-00-50", "V1.20", "Left" }, Info(1));
                Assert.Equal(Mark("connection"), IconAt(1));

                // Nothing answers at .52, so the result is message 1196 and the Batsu mark, and
                // row 1's earlier mark is cleared.
                Assert.Equal(new[] { FrmMain.LanguageNo(1196) }, CheckOne(2, 2));
                Assert.Equal(Mark("Batsu"), IconAt(2));
                Assert.Null(IconAt(1));

                // Row 3 has no address, which gives message 1498.
                Assert.Equal(new[] { FrmMain.LanguageNo(1498) }, CheckOne(3, 3));
            }
        }

        [Fact]
        public void CheckAllDoesEachRowOfTheSelectionThenOfTheGrid()
        {
            using (new Device("127.0.0.50", "02-00-00-01-00-50", name: "Left"))
            using (new Device("127.0.0.51", "02-00-00-03-00-51", name: "Right"))
            {
                Rows("127.0.0.50", "127.0.0.52", "127.0.0.51");
                // selection dragged upwards over rows 3 and 2
                Assert.Equal(new[] { FrmMain.LanguageNo(1497) }, CheckOne(3, 2));
                Assert.Equal("Right", app.Ui(() => ct[3, 5]));
                // Both selected rows are checked but only one message is shown; row 1, outside the
                // selection, gets no mark and keeps an empty MAC.
                Assert.Equal(new[] { null, Mark("Batsu"), Mark("connection") }, new[] { IconAt(1), IconAt(2), IconAt(3) });
                Assert.Equal("", app.Ui(() => CommonData.GridValueGet(ct[1, 3])));

                // the "please wait" window paints itself (DoEvents) once shown: the short pause
                // makes sure the wait for it is queued by then, so it is always the first window
                var said = app.Answer(() => { Thread.Sleep(300); App.Run(app.Main, "btnAll_Click", null, null); },
                    wait => { Assert.Equal(FrmMain.LanguageNo(1223), ((FrmMessage)wait).Message); return DialogResult.None; },
                    App.Press(DialogResult.OK));
                // said[0] is the wait window's message and said[1] the result; Check All also
                // fills row 1, and row 4, which has no address, gets no mark.
                Assert.Equal(FrmMain.LanguageNo(1497), said[1]);
                Assert.Equal(new object[] { "127.0.0.50", "40001", "02-00-00-01-00-50", "V1.00", "Left" }, Info(1));
                Assert.Equal(new[] { Mark("connection"), Mark("Batsu"), Mark("connection"), null }, new[] { IconAt(1), IconAt(2), IconAt(3), IconAt(4) });
            }
        }

        [Fact]
        public void SearchShowsControllersAsTilesAndWritesTheChosenIntoTheEmptyGrid()
        {
            using (new Device("127.0.0.50", "02-00-00-01-00-50", name: "Left"))
            using (new Device("127.0.0.51", "02-00-00-03-00-51", name: "Right", version: "V2.00"))
            {
                var tiles = new List<CtrlController>();
                // Both tiles are chosen. With an empty grid no question is asked, since any
                // further window would be left unanswered and make App.Answer time out.
                app.Answer(() => app.Call("btnSearch_Click", null, null), Search(tiles, "02-00-00-01-00-50", "02-00-00-03-00-51"));
                Assert.Equal(new[] { "SiOt 127.0.0.50 Left", "SiOt3 127.0.0.51 Right" }, tiles.Select(t => t.LabelControll + " " + t.LabelIP + " " + t.LabelName));
                Assert.Equal(new object[] { "127.0.0.50", "40001", "02-00-00-01-00-50", "V1.00", "Left" }, Info(1));
                Assert.Equal(new object[] { "127.0.0.51", "40001", "02-00-00-03-00-51", "V2.00", "Right" }, Info(2));
                // The found controllers take rows 1 and 2 in order, and row 3 stays empty.
                Assert.Equal("", app.Ui(() => CommonData.GridValueGet(ct[3, 1])));
                // addresses that did not answer are kept for the next search
                Assert.Contains("127.0.0.52", Common.m_NetworkSearchList);
            }
        }

        [Fact]
        public void SearchIntoUsedRowsAsksThenFillsTheGapsOrAppends()
        {
            using (new Device("127.0.0.50", "02-00-00-01-00-50"))
            using (new Device("127.0.0.51", "02-00-00-03-00-51"))
            {
                string[] macs = { "02-00-00-01-00-50", "02-00-00-03-00-51" };
                // Row 1 is a gap before the used row 2, so the search asks with message 1495.
                Rows("", "127.0.0.59");
                var said = app.Answer(() => app.Call("btnSearch_Click", null, null), Search(new List<CtrlController>(), macs), App.Press(DialogResult.Yes));
                Assert.Equal(FrmMain.LanguageNo(1495), said[1]);
                // Yes fills the gap first and puts the next controller after the last used row.
                Assert.Equal(new object[] { "127.0.0.50", "127.0.0.59", "127.0.0.51", "" }, app.Ui(() => Enumerable.Range(1, 4).Select(r => CommonData.GridValueGet(ct[r, 1])).ToArray()));

                app.Call("DataReset");
                Rows("", "127.0.0.59");
                app.Answer(() => app.Call("btnSearch_Click", null, null), Search(new List<CtrlController>(), macs), App.Press(DialogResult.No));
                // No leaves the gap and appends both controllers after row 2.
                Assert.Equal(new object[] { "", "127.0.0.59", "127.0.0.50", "127.0.0.51" }, app.Ui(() => Enumerable.Range(1, 4).Select(r => CommonData.GridValueGet(ct[r, 1])).ToArray()));

                // only row 1 free: the gap takes the first found, the rest are left out; nothing follows the last row
                app.Call("DataReset");
                // Column 7 is written in every row but row 1, so row 1 is the only free row.
                int last = app.Ui(() => ct.Rows.Count - 1);
                app.Ui(() => { for (int r = 2; r <= last; r++) ct[r, 7] = "used"; });
                app.Answer(() => app.Call("btnSearch_Click", null, null), Search(new List<CtrlController>(), macs), App.Press(DialogResult.Yes));
                // With Yes the gap takes .50, and .51 finds no room.
                Assert.Equal("127.0.0.50", app.Ui(() => CommonData.GridValueGet(ct[1, 1])));
                app.Ui(() => { for (int c = 1; c < ct.Cols.Count; c++) ct[1, c] = ""; });
                // Row 1 is emptied again; with No nothing may follow the last row, so nothing is
                // written.
                app.Answer(() => app.Call("btnSearch_Click", null, null), Search(new List<CtrlController>(), macs), App.Press(DialogResult.No));
                Assert.Equal("", app.Ui(() => CommonData.GridValueGet(ct[1, 1])));
            }
        }

        [Fact]
        public void SearchCountsTheLastRowAndColumnAsUsedAndCancelLeavesTheGrid()
        {
            using (new Device("127.0.0.130", "02-00-00-01-01-30"))
            {
                // row 1 holds only a comment (the last column), the last row an address
                int last = app.Ui(() => ct.Rows.Count - 1);
                // Row 1 counts as used for its comment in column 7, and the last row counts as
                // used for its address.
                app.Ui(() => { ct[1, 7] = "note"; ct[last, 1] = "127.0.0.139"; });
                Func<string[]> ips = () => app.Ui(() => new[] { ct[1, 1], ct[2, 1], ct[last, 1] }.Select(CommonData.GridValueGet).ToArray());
                // searched besides the dialog's range
                Common.m_NetworkSearchList.Add("127.0.0.130");
                // Cancel on question 1495 leaves every row unchanged.
                var said = app.Answer(() => app.Call("btnSearch_Click", null, null), Search(new List<CtrlController>(), "02-00-00-01-01-30"), App.Press(DialogResult.Cancel));
                Assert.Equal(FrmMain.LanguageNo(1495), said[1]);
                Assert.Equal(new[] { "", "", "127.0.0.139" }, ips());

                app.Answer(() => app.Call("btnSearch_Click", null, null), Search(new List<CtrlController>(), "02-00-00-01-01-30"), App.Press(DialogResult.Yes));
                // With Yes, row 1 counts as used, so the controller goes to row 2, the first free
                // row, and the last row keeps its address.
                Assert.Equal(new[] { "", "127.0.0.130", "127.0.0.139" }, ips());
            }
        }

        [Fact]
        public void ControllerOfAnUnknownMacIsRefusedByCheckAndNotShownBySearch()
        {
            using (new Device("127.0.0.53", "02-00-00-09-00-53"))
            {
                Rows("127.0.0.53");
                // The device answers but is refused like a dead address: the Batsu mark, and no
                // MAC written.
                Assert.Equal(new[] { FrmMain.LanguageNo(1196) }, CheckOne(1, 1));
                Assert.Equal(Mark("Batsu"), IconAt(1));
                Assert.Equal("", app.Ui(() => ct[1, 3]));

                var tiles = new List<CtrlController>();
                // With no MACs given the dialog is cancelled; the empty list shows that no tile
                // was made for this device.
                app.Answer(() => app.Call("btnSearch_Click", null, null), Search(tiles));
                Assert.Empty(tiles);
            }
        }
    }
}
