/*
 * Checks the main window as started and its exit. Grid sizes follow Common.Config, the model
 * selector starts on its first item, and headers and the run button take their text from
 * LanguageNo. The second test ends the application, answers its one question, checks that the ini
 * is written on exit, then starts the application again for later tests in the "App" collection.
 */
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

namespace AlreNix.Tests
{
    [Collection("App")]
    public class StartTests
    {
        private readonly App app;

        public StartTests(App app)
        {
            this.app = app;
        }

        [Fact]
        public void MainWindowShowsStepAndControllerGridsModelsAndMenu()
        {
            var step = app.Field<C1FlexGrid>("StepGrid");
            var ct = app.Field<C1FlexGrid>("CtGrid");
            var cmb = app.Field<CtrlInfoSel>("cmbModel");
            app.Ui(() =>
            {
                // One header row plus Config.STEP step rows; the controller grid is sized by
                // Config.CONTROLLER the same way.
                Assert.Equal(Common.Config.STEP + 1, step.Rows.Count);
                Assert.Equal(7, step.Cols.Count);
                Assert.Equal(Common.Config.CONTROLLER + 1, ct.Rows.Count);
                Assert.Equal(8, ct.Cols.Count);
                Assert.Equal(Common.Config.MODEL, cmb.Items.Count);
                Assert.Equal("Model1", cmb.Text);
                Assert.Equal(0, (int)cmb.Info);
                // headers and buttons in the ini's language
                Assert.Equal(FrmMain.LanguageNo(1394), step[0, 3]);
                Assert.Equal(FrmMain.LanguageNo(1000), ct[0, 6]);
                Assert.Equal(FrmMain.LanguageNo(13), app.Field<CheckBox>("btnMove").Text);
            });
        }

        [Fact]
        public void EndAsksThenClosesAndWritesTheIni()
        {
            string ini = Common.g_SystemInfo.IniPath;
            // Deleted first, so the STEP line read afterwards can only come from the exit.
            File.Delete(ini);
            var asked = app.Answer(() => app.Call("c1Command1_End_Click", null, null), App.Press(DialogResult.OK));
            Assert.Equal(new[] { FrmMain.LanguageNo(1164) }, asked);
            Assert.True(app.Ended(10000));
            Assert.Contains("STEP=" + Common.Config.STEP, File.ReadAllText(ini));
            // Restarted, because the fixture is shared.
            app.Start();
        }
    }
}
