/*
 * Drives the main form's run mode against Device objects that listen on local addresses. Tests
 * write "in N on/off" lines to a device and wait for "out N on/off" lines back, while polling the
 * program's CommonData for what it has read. Line builds a project of two controllers, four steps
 * and six lamp outputs; checking btnMove and btnSTART starts the step and reconnect tasks held in
 * Common. Dispose stops those tasks, closes the alarm and output windows, disposes the devices and
 * resets data, so the next test in the "App" collection starts clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

namespace AlreNix.Tests
{
    /// <summary>Run mode against two controller stand-ins: steps, lamps, miss, reset, reconnect, output test, barcode.</summary>
    [Collection("App")]
    public class RunTests : IDisposable
    {
        private readonly App app;
        private readonly C1FlexGrid step;
        private readonly C1FlexGrid ct;
        private readonly CheckBox btnMove;
        private readonly CheckBox btnSTART;
        /// <summary>
        /// Every device made through Dev is disposed in Dispose. A test that disposes one itself
        /// removes it from this list.
        /// </summary>
        private readonly List<Device> devices = new List<Device>();
        private static CommonData Data => FrmMain.m_CommonData;

        public RunTests(App app)
        {
            this.app = app;
            step = app.Field<C1FlexGrid>("StepGrid");
            ct = app.Field<C1FlexGrid>("CtGrid");
            btnMove = app.Field<CheckBox>("btnMove");
            btnSTART = app.Field<CheckBox>("btnSTART");
            app.Call("DataReset");
        }

        public void Dispose()
        {
            // Run mode is ended before its controllers are disposed.
            Stop();
            app.Ui(() => { Common.m_frmAlarm?.Close(); Common.frmOUTPUT.Hide(); });
            devices.ForEach(d => d.Dispose());
            app.Call("DataReset");
        }

        /// <summary>Run mode off, waiting until the step and reconnect tasks have ended.</summary>
        private void Stop()
        {
            // The task references are taken before run mode is switched off, so the waits cover
            // the tasks that were running then.
            Task[] tasks = { Common.MovingTask, Common.ConnectCheck_Task };
            app.Ui(() => btnMove.Checked = false);
            foreach (Task t in tasks)
            {
                // A task is null if run mode never started. The wait is capped at 15 s and its
                // result is ignored, so teardown goes on.
                t?.Wait(15000);
            }
        }

        private Device Dev(string ip, string mac)
        {
            var d = new Device(ip, mac);
            devices.Add(d);
            return d;
        }

        /// <summary>Two stand-ins, four steps over both (the middle two share Same 1), the six lamps on outputs 11-16 of the first.</summary>
        private Device[] Line()
        {
            var d = new[] { Dev("127.0.0.60", "02-00-00-01-00-60"), Dev("127.0.0.61", "02-00-00-01-00-61") };
            app.Ui(() =>
            {
                // Each string is "SiO output Same", split on spaces, so a trailing space leaves
                // Same empty. For example, "2 1 1" puts step 2 on controller 2, output 1, Same 1;
                // steps 1 and 4 have no Same.
                string[] steps = { "1 1 ", "2 1 1", "1 2 1", "2 2 " };
                for (int r = 0; r < steps.Length; r++)
                {
                    string[] v = steps[r].Split(' ');
                    step[r + 1, 1] = v[0]; step[r + 1, 2] = v[1]; step[r + 1, 3] = v[2];
                }
                for (int i = 0; i < d.Length; i++)
                {
                    // Controller row i + 1 gets device i's address, so SiO No. 1 is d[0] and No. 2
                    // is d[1].
                    ct[i + 1, 1] = d[i].Address; ct[i + 1, 2] = "40001";
                }
                // lstOUT[0..5] map to outputs 11-16 of SiO 1. Tests then expect 12 while running,
                // 13 at the end, 14 when stopped, 15 on a miss and 16 when a controller is lost.
                for (int i = 0; i < 6; i++)
                {
                    Data.lstOUT[i].SiONo = "1"; Data.lstOUT[i].OUTNo = (11 + i).ToString();
                }
                Data.lstOUT[2].OnTime = "300";
            });
            return d;
        }

        /// <summary>
        /// WaitFor waits for a non-null value, so "" means done and null means keep waiting; the
        /// default limit is 10 s.
        /// </summary>
        private static void Until(Func<bool> done, int ms = 10000) => App.WaitFor(() => done() ? "" : null, ms);

        /// <summary>
        /// For example, Out(d[0], 12, true) blocks until d[0] reports "out 12 on".
        /// </summary>
        private static void Out(Device d, int output, bool on) => d.WaitLine(l => l == "out " + output + (on ? " on" : " off"));

        /// <summary>An input of the stand-in (SiO No. sio) on, then off once the program has read it.</summary>
        private static void Press(Device d, int sio, int input)
        {
            // The input is released only after the program's poll has read it on, so a short pulse
            // cannot fall between polls. sio and input are 1-based.
            d.Send("in " + input + " on");
            Until(() => Data.SiO_IOData[sio - 1].INLampData[input - 1].ONOFF);
            d.Send("in " + input + " off");
            Until(() => !Data.SiO_IOData[sio - 1].INLampData[input - 1].ONOFF);
        }

        /// <summary>Waits until the program's poll has read the output back: the output test writes only what differs from it.</summary>
        private static void Seen(int sio, int output, bool on) => Until(() => Data.SiO_IOData_Read[sio - 1].OUTlampData[output - 1].ONOFF == on);

        /// <summary>Keys typed into the program's window, as a barcode scanner types them (into the UI thread's message queue).</summary>
        private void Scan(string code)
        {
            // The WinForms internal XplatUI class is used by reflection, with its four-parameter
            // PostMessage. 0x100 is WM_KEYDOWN, cast to that method's message enum type.
            var xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            var post = xplat.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
            object keyDown = Enum.ToObject(post.GetParameters()[1].ParameterType, 0x100);
            // The handle is read on the UI thread that owns the window.
            IntPtr hwnd = app.Ui(() => app.Main.Handle);
            foreach (char c in code + "\r")
            {
                // Each character's code is used as the key code: 'B' is 66 = Keys.B, '2' is 50 =
                // Keys.D2 and '\r' is 13 = Keys.Enter. '-' is 45, which is Keys.Insert, so it is
                // sent as OemMinus.
                post.Invoke(null, new object[] { hwnd, keyDown, (IntPtr)(c == '-' ? (int)Keys.OemMinus : c), IntPtr.Zero });
            }
        }

        /// <summary>Run mode on, then START.</summary>
        private void Run()
        {
            // Two separate UI calls: run mode connects inside the first, as the assertions right
            // after checking btnMove show, before START is checked.
            app.Ui(() => btnMove.Checked = true);
            app.Ui(() => btnSTART.Checked = true);
        }

        private string Step => app.Ui(() => app.Field<Label>("lblSTEP").Text);

        [Fact]
        public void RunModeConnectsThenLightsTheStepsInOrderFinishesAndRestarts()
        {
            var d = Line();
            app.Ui(() => btnMove.Checked = true);
            app.Ui(() =>
            {
                // After connecting, controller row 2 shows the MAC, version and name read from the
                // device, and its row header gets an image.
                Assert.Equal(new object[] { "02-00-00-01-00-61", "V1.00", "Line" }, new[] { ct[2, 3], ct[2, 4], ct[2, 5] });
                Assert.NotNull(ct.GetCellRange(2, 0).Image);
                Assert.True(btnSTART.Enabled);
                Assert.False(app.Field<Button>("btnAll").Enabled);
                Assert.True(Common.frmOUTPUT.Visible);
                // no step edits in run mode
                var edit = new C1.Win.C1FlexGrid.RowColEventArgs(1, 1);
                App.Run(app.Main, "StepGrid_BeforeEdit", null, edit);
                Assert.True(edit.Cancel);
                btnSTART.Checked = true;
            });
            // Step 1 lights output 1 of SiO 1, together with the running lamp on output 12.
            Out(d[0], 1, true);
            Out(d[0], 12, true);
            Press(d[0], 1, 1);
            Out(d[0], 1, false);
            // the two steps sharing Same light together and wait for both inputs
            Out(d[1], 1, true);
            Out(d[0], 2, true);
            Press(d[1], 2, 1);
            Out(d[1], 1, false);
            // The label still shows step 2 while step 3's input is outstanding. Only after both
            // shared-Same inputs does it move to step 4.
            Assert.Equal("2", Step);
            Press(d[0], 1, 2);
            Out(d[1], 2, true);
            Assert.Equal("4", Step);
            Press(d[1], 2, 2);
            // Finishing lights output 13 and drops 12, unchecks START and logs language text 1499.
            Out(d[0], 13, true);
            Out(d[0], 12, false);
            Until(() => app.Ui(() => !btnSTART.Checked));
            Assert.Contains(FrmMain.LanguageNo(1499), app.Ui(() => string.Join("\n", App.Priv<ListView>(Common.frmOUTPUT, "lvLog").Items.Cast<ListViewItem>().Select(i => i.Text))));

            // A second START begins again at step 1. Stop then switches its output off and leaves
            // Common.m_arrStream null.
            app.Ui(() => btnSTART.Checked = true);
            Out(d[0], 1, true);
            Stop();
            Out(d[0], 1, false);
            Assert.Null(Common.m_arrStream);
            app.Ui(() =>
            {
                // Out of run mode, START is disabled and btnAll is enabled again.
                Assert.False(btnSTART.Enabled);
                Assert.True(app.Field<Button>("btnAll").Enabled);
            });
        }

        [Fact]
        public void StopLightsLamp2AndResetGoesBackToTheFirstStep()
        {
            var d = Line();
            Run();
            Out(d[0], 1, true);
            // Unchecking START lights output 14. Checking it again clears 14 and the run goes on
            // from step 1.
            app.Ui(() => btnSTART.Checked = false);
            Out(d[0], 14, true);
            app.Ui(() => btnSTART.Checked = true);
            Out(d[0], 14, false);
            Press(d[0], 1, 1);
            Out(d[1], 1, true);
            // Reset from step 2 turns that step's output off and lights step 1 again.
            app.Call("btnReset_Click", null, null);
            Out(d[1], 1, false);
            Out(d[0], 1, true);
            Assert.Equal("1", Step);
        }

        [Fact]
        public void WrongInputRaisesTheMissClearedByTheRightInputResetOrReturnInput()
        {
            var d = Line();
            Run();
            Out(d[0], 1, true);
            // Input 7 of SiO 2 belongs to no step, so it raises the miss lamp on output 15.
            // Pressing the current step's input clears it and advances.
            d[1].Send("in 7 on");
            Out(d[0], 15, true);
            d[1].Send("in 7 off");
            Press(d[0], 1, 1);
            Out(d[0], 15, false);
            Out(d[1], 1, true);

            d[1].Send("in 7 on");
            Out(d[0], 15, true);
            d[1].Send("in 7 off");
            // The reset button also clears the miss.
            app.Call("btnReset_Click", null, null);
            Out(d[0], 15, false);

            // With INMiss_Return set to 1, input 9 of SiO 2 clears the miss as well, leaving
            // InMissLevel at 0.
            app.Ui(() => { Data.ParaData.INMiss_Return = 1; Data.ParaData.Miss_IN_Return_SiONo = "2"; Data.ParaData.Miss_IN_Return_INNo = "9"; });
            d[1].Send("in 7 on");
            Out(d[0], 15, true);
            d[1].Send("in 7 off");
            Press(d[1], 2, 9);
            Out(d[0], 15, false);
            Assert.Equal(0, Common.InMissLevel);
        }

        [Fact]
        public void StartAndResetInputsStartStopAndRestartTheRun()
        {
            var d = Line();
            app.Ui(() =>
            {
                var p = Data.ParaData;
                // Start is read from input 10 of SiO 2 and reset from input 11.
                p.Start = 1; p.START_SiONo = "2"; p.START_INNo = "10";
                p.Reset = 1; p.RESET_SiONo = "2"; p.RESET_INNo = "11";
            });
            app.Ui(() => btnMove.Checked = true);
            Press(d[1], 2, 10);
            Out(d[0], 1, true);
            Assert.True(app.Ui(() => btnSTART.Checked));
            Press(d[0], 1, 1);
            Out(d[1], 1, true);
            // The reset input sends the run from step 2 back to step 1, and a second start input
            // stops it, lighting lamp 14 with START unchecked.
            Press(d[1], 2, 11);
            Out(d[0], 1, true);
            Press(d[1], 2, 10);
            Out(d[0], 14, true);
            Assert.False(app.Ui(() => btnSTART.Checked));
        }

        [Fact]
        public void ARunThatFailsIsNeitherLoggedNorSignalledAsFinished()
        {
            Line();
            var log = App.Priv<ListView>(Common.frmOUTPUT, "lvLog");
            Func<string[]> lines = () => app.Ui(() => log.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            // the step condition input chosen without its number, as a project file can hold it: each poll of a run fails
            app.Ui(() => { log.Items.Clear(); Data.ParaData.STEPCond = 1; Data.ParaData.STEPCond_SiONo = ""; Data.ParaData.STEPCond_INNo = ""; });
            Run();
            // the failed run starts again
            Until(() => lines().Count(l => l.Contains("STEP_Task ")) >= 2);
            // A failed run must neither log the finish text 1499 nor uncheck START.
            Assert.DoesNotContain(lines(), l => l.Contains(FrmMain.LanguageNo(1499)));
            Assert.True(app.Ui(() => btnSTART.Checked));
        }

        [Fact]
        public void DelayHoldsTheLampAndCountModeBlinksItCountTimes()
        {
            var d = Line();
            // Step 1 gets 400 in column 4 and 2 in column 5. ONCOUNTMODE is static, so its old
            // value is restored in finally.
            app.Ui(() => { step[1, 4] = "400"; step[1, 5] = "2"; });
            int mode = Common.Config.ONCOUNTMODE;
            Common.Config.ONCOUNTMODE = 1;
            try
            {
                app.Ui(() => btnMove.Checked = true);
                var sw = System.Diagnostics.Stopwatch.StartNew();
                app.Ui(() => btnSTART.Checked = true);
                Out(d[0], 1, true);
                // Output 1 must not come on sooner than the 400 ms delay after START.
                Assert.True(sw.ElapsedMilliseconds >= 400, sw.ElapsedMilliseconds + " ms");
                // Going off and on again is the count-mode blink.
                Out(d[0], 1, false);
                Out(d[0], 1, true);
            }
            finally
            {
                Common.Config.ONCOUNTMODE = mode;
            }
        }

        [Fact]
        public void BusyOrAbsentControllerCancelsRunMode()
        {
            var d = Line();
            // The echo of "busy on" is awaited, so the device is busy before run mode tries to
            // connect.
            d[1].Send("busy on");
            d[1].WaitLine(l => l == "busy on");
            // the progress window stays open under the message
            var said = app.Answer(() => btnMove.Checked = true, f => DialogResult.None, App.Press(DialogResult.OK));
            // The message names the busy controller's address after language text 1494. Run mode
            // is cancelled and START stays disabled.
            Assert.Equal(FrmMain.LanguageNo(1494) + "\r\n・127.0.0.61", said.Last());
            app.Ui(() =>
            {
                Assert.False(btnMove.Checked);
                Assert.False(btnSTART.Enabled);
                Assert.NotNull(ct.GetCellRange(2, 0).Image);
                // Row 2 is pointed at an address with no device and its MAC is cleared, so the
                // next attempt cannot find it and shows message 1401.
                ct[2, 1] = "127.0.0.62"; ct[2, 3] = "";
            });
            said = app.Answer(() => btnMove.Checked = true, f => DialogResult.None, App.Press(DialogResult.OK));
            Assert.Equal(FrmMain.LanguageNo(1401), said.Last());
            Assert.False(app.Ui(() => btnMove.Checked));
        }

        [Fact]
        public void RunModeFindsAControllerMovedToAnotherAddressByItsMac()
        {
            Dev("127.0.0.130", "02-00-00-03-01-30");
            Dev("127.0.0.132", "02-00-00-03-01-32");
            app.Ui(() =>
            {
                // controller rows 2 and 3, row 1 left empty
                step[1, 1] = "2"; step[1, 2] = "1"; step[2, 1] = "3"; step[2, 2] = "1";
                ct[2, 1] = "127.0.0.130"; ct[2, 2] = "40001";
                // Row 3's address has no device, but its MAC matches the second device. Run mode
                // is expected to put that device's address into row 3, while row 2, without a MAC,
                // keeps its own.
                ct[3, 1] = "127.0.0.131"; ct[3, 2] = "40001"; ct[3, 3] = "02-00-00-03-01-32";
            });
            // no message (1401) to answer
            app.Answer(() => btnMove.Checked = true);
            Assert.True(app.Ui(() => btnMove.Checked));
            Assert.Equal(new[] { "127.0.0.130", "127.0.0.132" }, app.Ui(() => new[] { ct[2, 1], ct[3, 1] }));
        }

        [Fact]
        public void LostControllerRaisesTheAlarmAndLamp4ThenReconnectsAndTheRunGoesOn()
        {
            var d = Line();
            Run();
            Out(d[0], 1, true);
            Press(d[0], 1, 1);
            Out(d[1], 1, true);
            // Removed from devices, so Dispose does not dispose it twice.
            d[1].Dispose();
            devices.Remove(d[1]);
            Out(d[0], 16, true);
            Until(() => app.Ui(() => Common.m_frmAlarm != null && Common.m_frmAlarm.Visible));

            // A new device on the same address and MAC. Reconnecting relights step 2's output,
            // drops lamp 16, hides the alarm, and the run goes on to step 4.
            var back = Dev(d[1].Address, d[1].Mac);
            Out(back, 1, true);
            Out(d[0], 16, false);
            Until(() => app.Ui(() => !Common.m_frmAlarm.Visible));
            Press(back, 2, 1);
            Press(d[0], 1, 2);
            Out(back, 2, true);
        }

        [Fact]
        public void LostControllerWithADisplayOnlyBlinkingLamp4KeepsTheOtherLampsGoing()
        {
            var d = Line();
            // Lamp4 (lstOUT[5]) has no output and blinks 1 ms on and 100000 ms off, so after its
            // first on it stays in the off phase.
            app.Ui(() => { var lamp4 = Data.lstOUT[5]; lamp4.SiONo = ""; lamp4.OUTNo = ""; lamp4.Blinking = true; lamp4.Blinking_ON = "1"; lamp4.Blinking_OFF = "100000"; });
            Run();
            Out(d[0], 12, true);
            d[1].Dispose();
            devices.Remove(d[1]);
            // Lamp4's state is on, so the lost controller was noticed.
            Until(() => Data.lstOUT[5].ONOFF);
            // Lamp1 blinks from now on: its output keeps being written while Lamp4 is in its off phase
            app.Ui(() => { var lamp1 = Data.lstOUT[1]; lamp1.Blinking_ON = "100"; lamp1.Blinking_OFF = "100"; lamp1.Blinking = true; });
            Out(d[0], 12, false);
        }

        [Fact]
        public void OutputTestLightsTheSelectedRowTheNextThePreviousOrNone()
        {
            var d = Line();
            app.Ui(() => btnMove.Checked = true);
            // Selects step row 2. Play lights that row's output (SiO 2, output 1), Run moves to
            // the next row and Back to the previous one.
            app.Ui(() => step.Select(2, 1));
            app.Call("picPlay_MouseDown", null, null);
            Out(d[1], 1, true);
            // Seen waits for the read-back before the next command, because the next write is
            // worked out against it.
            Seen(2, 1, true);
            app.Call("picRun_MouseDown", null, null);
            Out(d[0], 2, true);
            Out(d[1], 1, false);
            Seen(1, 2, true);
            Seen(2, 1, false);
            app.Call("picBack_MouseDown", null, null);
            Out(d[0], 2, false);
            Out(d[1], 1, true);
            Seen(2, 1, true);
            app.Call("picStop_MouseDown", null, null);
            Out(d[1], 1, false);
            // Stop turns the output off without moving the grid selection.
            Assert.Equal(2, app.Ui(() => step.Row));
        }

        [Fact]
        public void BarcodeSwitchesToItsModelAndStartsItTheShownModelsBarcodeResets()
        {
            var d = Line();
            app.Ui(() =>
            {
                // Model index 1 gets barcode "B-2", with step 1 on output 3 of SiO 2 and step 2 on
                // output 3 of SiO 1.
                var m = Data.lstModel[1];
                m.Barcode = "B-2";
                m.Step[0].SiONo = "2"; m.Step[0].OUTNo = "3";
                m.Step[1].SiONo = "1"; m.Step[1].OUTNo = "3";
            });
            app.Ui(() => btnMove.Checked = true);
            Scan("B-2");
            Out(d[1], 3, true);
            app.Ui(() =>
            {
                Assert.Equal(1, (int)app.Field<CtrlInfoSel>("cmbModel").Info);
                Assert.True(btnSTART.Checked);
            });
            Press(d[1], 2, 3);
            Out(d[0], 3, true);
            // Scanning the barcode of the model already shown resets the run to step 1 instead of
            // switching.
            Scan("B-2");
            Out(d[0], 3, false);
            Out(d[1], 3, true);
        }

        [Fact]
        public void DisplayButtonShowsTheOutputWindowClosingHidesIt()
        {
            // The display button shows the output window.
            app.Call("btnDisp_Click", null, null);
            Assert.True(app.Ui(() => Common.frmOUTPUT.Visible));
            // Closing hides the window instead of disposing it, so Common.frmOUTPUT stays usable.
            app.Ui(() => Common.frmOUTPUT.Close());
            app.Ui(() =>
            {
                Assert.False(Common.frmOUTPUT.Visible);
                Assert.False(Common.frmOUTPUT.IsDisposed);
            });
        }
    }
}
