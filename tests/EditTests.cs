/*
 * Drives the main window's editing handlers by name on the shared App fixture, then checks the
 * grids, the model combo items and the CommonData lists they leave behind. The "App" collection
 * makes xUnit hand every test the same App instance and run these tests one at a time. A new
 * instance of the class, and so a DataReset, comes before each test. Grid work runs inside app.Ui.
 * app.Answer runs a call that opens dialogs or message boxes and answers each one in turn with the
 * given handlers, and its returned list is compared with message texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Xunit;

namespace AlreNix.Tests
{
    /// <summary>Steps, models, parameters, language: the editing jobs of the main window.</summary>
    [Collection("App")]
    public class EditTests
    {
        private readonly App app;
        private readonly C1FlexGrid step;
        private readonly C1FlexGrid ct;
        private readonly CtrlInfoSel cmb;

        /// <summary>
        /// Looks up the grids and model selector by field name for each test, then calls DataReset
        /// so every test starts from the same empty project, whatever the previous test left in the
        /// shared window.
        /// </summary>
        public EditTests(App app)
        {
            this.app = app;
            step = app.Field<C1FlexGrid>("StepGrid");
            ct = app.Field<C1FlexGrid>("CtGrid");
            cmb = app.Field<CtrlInfoSel>("cmbModel");
            app.Call("DataReset");
        }

        /// <summary>
        /// Switches the current model as a click on the model drop-down would, passing the item at
        /// index model; item 0 is shown as "Model1".
        /// </summary>
        private void Switch(int model) => App.Run(app.Main, "cmbModel_DropDownItemClicked", cmb, new DropDownItemClickedEventArgs(cmb.Items[model]));

        [Fact]
        public void EachModelKeepsItsStepsAcrossSwitches()
        {
            app.Ui(() =>
            {
                step[1, 1] = "1";
                step[1, 2] = "3";
                // Column 6 holds the step comment. The AfterEdit handler is called directly after
                // the assignment, and the test expects it to strip the line break, so "a\r\nb"
                // reads back as "ab".
                step[1, 6] = "a\r\nb";
                App.Run(app.Main, "StepGrid_AfterEdit", step, new RowColEventArgs(1, 6));
                // The second model must show its own empty first step. Switching back must restore
                // the first model's cells, while the value typed for the second model is kept in
                // lstModel[1].Step[0], since grid row 1 is Step[0].
                Switch(1);
                Assert.Equal("", CommonData.GridValueGet(step[1, 1]));
                step[1, 1] = "2";
                Switch(0);
                Assert.Equal("Model1", cmb.Text);
                Assert.Equal(new object[] { "1", "3", "ab" }, new[] { step[1, 1], step[1, 2], step[1, 6] });
                Assert.Equal("2", FrmMain.m_CommonData.lstModel[1].Step[0].SiONo);
            });
        }

        [Fact]
        public void StepCheckMarksBadStepsControllersAndModels()
        {
            app.Ui(() =>
            {
                step[1, 1] = "1";                   // OUT No. missing
                step[3, 1] = "1"; step[3, 2] = "2"; // row 2 left empty before it
                step[4, 1] = "-1"; step[4, 2] = "2"; // no such controller
                // 300 is out of range for an IPv4 octet, so this controller address is expected to
                // be flagged.
                ct[1, 1] = "300.1.1.1"; ct[1, 2] = "40001";
            });
            bool ok = true;
            // ok starts true, so Assert.False can only pass if StepErrCheck really ran and
            // returned false. The two OK presses answer the two message boxes it is expected to
            // show, and their texts come back in that order.
            var said = app.Answer(() => ok = (bool)App.Run(app.Main, "StepErrCheck"), App.Press(DialogResult.OK), App.Press(DialogResult.OK));
            Assert.False(ok);
            Assert.Equal(new[] { FrmMain.LanguageNo(1492), FrmMain.LanguageNo(1491) }, said);
            app.Ui(() =>
            {
                // Expected marks are the missing OUT at row 1 column 2, the empty row 2 in front
                // of a used row, the unknown controller in row 4 and the bad address; row 3 itself
                // is valid. The first model's combo item gets an image, and the untouched second
                // model's item does not.
                Assert.Same(FrmMain.NGStyle, App.StyleOf(step, 1, 2));
                Assert.Same(FrmMain.NGStyle, App.StyleOf(step, 2, 1));
                Assert.NotSame(FrmMain.NGStyle, App.StyleOf(step, 3, 1));
                Assert.Same(FrmMain.NGStyle, App.StyleOf(step, 4, 1));
                Assert.Same(FrmMain.NGStyle, App.StyleOf(ct, 1, 1));
                Assert.NotNull(cmb.Items[0].Image);
                Assert.Null(cmb.Items[1].Image);

                // Filling row 1's OUT, filling row 2, putting a real controller number in row 4
                // and using a loopback address clears every problem, so the check passes and
                // removes both the combo image and the NG style.
                step[1, 2] = "1"; step[2, 1] = "1"; step[2, 2] = "1"; step[4, 1] = "1";
                ct[1, 1] = "127.0.0.2";
                Assert.True((bool)App.Run(app.Main, "StepErrCheck"));
                Assert.Null(cmb.Items[0].Image);
                Assert.NotSame(FrmMain.NGStyle, App.StyleOf(ct, 1, 1));
            });
        }

        [Fact]
        public void ClearButtonsAskThenEmptyTheirGrid()
        {
            app.Ui(() => { step[5, 1] = "2"; ct[2, 1] = "127.0.0.3"; });
            // Answering No must leave the step grid as it was. Answering Yes empties it and shows
            // one message prefixed with the current model name. The controller clear is answered
            // Yes only, and both grids are checked empty at the end.
            app.Answer(() => app.Call("btnSTEPClear_Click", null, null), App.Press(DialogResult.No));
            Assert.Equal("2", app.Ui(() => step[5, 1]));
            var said = app.Answer(() => app.Call("btnSTEPClear_Click", null, null), App.Press(DialogResult.Yes));
            Assert.Equal("[Model1]" + FrmMain.LanguageNo(1516), said.Single());
            app.Answer(() => app.Call("btnCtClear_Click", null, null), App.Press(DialogResult.Yes));
            app.Ui(() =>
            {
                Assert.Equal("", step[5, 1]);
                Assert.Equal("", ct[2, 1]);
            });
        }

        [Fact]
        public void CopyMenusPutTheSelectedCellsOnTheClipboard()
        {
            app.Ui(() =>
            {
                step[1, 1] = "1"; step[1, 2] = "3"; step[2, 1] = "2";
                // The selection is given from (2,2) back to (1,1), yet the copied text runs from
                // top-left to bottom-right. Rows are joined by CRLF and cells by tab, and the
                // empty cell at row 2 column 2 still leaves its tab, giving "1\t3\r\n2\t\r\n".
                step.Select(2, 2, 1, 1);
                App.Run(app.Main, "ItemCopy_Click", null, null);
                Assert.Equal("1\t3\r\n2\t\r\n", Clipboard.GetText());
                // the Count column (5) is hidden with the default ONCOUNTMODE=0
                step[1, 4] = "5"; step[1, 5] = "9"; step[1, 6] = "note";
                // Columns 4 to 6 are selected but only 4 and 6 come out, giving "5\tnote\r\n".
                step.Select(1, 4, 1, 6);
                App.Run(app.Main, "ItemCopy_Click", null, null);
                Assert.Equal("5\tnote\r\n", Clipboard.GetText());
                ct[1, 1] = "127.0.0.2"; ct[1, 2] = "40001";
                ct.Select(1, 1, 1, 2);
                // The controller grid has its own copy handler, which uses the same tab and CRLF
                // layout.
                App.Run(app.Main, "ItemCopyCt_Click", null, null);
                Assert.Equal("127.0.0.2\t40001\r\n", Clipboard.GetText());
            });
        }

        [Fact]
        public void ModelDialogRefusesBadBarcodeThenStoresNames()
        {
            Form frm = null;
            // The first handler fills the dialog, queues its OK click with BeginInvoke and returns
            // None, so the dialog stays open. The queued click runs after the handler returns, and
            // its refusal message reaches the second handler. That handler corrects the barcode
            // and queues a second OK, which closes the dialog.
            var said = app.Answer(() => app.Call("btnModelSetting_Click", null, null),
                dialog =>
                {
                    frm = dialog;
                    var grid = App.Priv<C1FlexGrid>(frm, "ModelGrid");
                    // Grid row 2 is the second model (lstModel[1]) and row 3 the third
                    // (lstModel[2]); columns 1 to 3 are name, barcode and comment.
                    grid[2, 1] = "Gear";
                    grid[2, 2] = "AB#1";
                    grid[3, 3] = "memo";
                    frm.BeginInvoke((MethodInvoker)(() => App.Run(frm, "btnOK_Click", null, null)));
                    return DialogResult.None;
                },
                message =>
                {
                    // refused: the barcode is pink and nothing is stored yet
                    var grid = App.Priv<C1FlexGrid>(frm, "ModelGrid");
                    Assert.Equal(System.Drawing.Color.Pink, App.StyleOf(grid, 2, 2).BackColor);
                    Assert.Equal("Model2", FrmMain.m_CommonData.lstModel[1].ModelName);
                    frm.BeginInvoke((MethodInvoker)(() =>
                    {
                        // "AB-1" is accepted where "AB#1" was refused.
                        grid[2, 2] = "AB-1";
                        App.Run(frm, "btnOK_Click", null, null);
                    }));
                    return DialogResult.OK;
                });
            // said[1] is the refusal message. The stored name then shows in the combo as
            // "Model2(Gear)", while the first model keeps "Model1".
            Assert.Equal(FrmMain.LanguageNo(1521), said[1]);
            app.Ui(() =>
            {
                Assert.Equal("Gear", FrmMain.m_CommonData.lstModel[1].ModelName);
                Assert.Equal("AB-1", FrmMain.m_CommonData.lstModel[1].Barcode);
                Assert.Equal("memo", FrmMain.m_CommonData.lstModel[2].Comment);
                Assert.Equal("Model2(Gear)", cmb.Items[1].Text);
                Assert.Equal("Model1", cmb.Items[0].Text);
            });
        }
    
        [Fact]
        public void ParameterDialogRefusesBadValuesThenStoresThem()
        {
            Form frm = null;
            C1FlexGrid cond = null, outs = null;
            // There are three answers. The dialog handler picks the second cmb1 item, which must
            // make the condition grid visible, fills two bad output rows and queues OK. Press(OK)
            // dismisses the first refusal message. The last handler checks the marks, repairs the
            // cells and queues OK again.
            var said = app.Answer(() => app.Call("btnPara_Click", null, null),
                dialog =>
                {
                    frm = dialog;
                    cond = App.Priv<C1FlexGrid>(frm, "STEPCond_Grid");
                    outs = App.Priv<C1FlexGrid>(frm, "OUTGrid");
                    var cmb1 = App.Priv<CtrlInfoSel>(frm, "cmb1");
                    App.Run(frm, "cmb1_DropDownItemClicked", cmb1, new DropDownItemClickedEventArgs(cmb1.Items[1]));
                    Assert.True(cond.Visible);
                    // OUTGrid row 3 ends up as lstOUT[2]; columns 1, 2, 5 and 6 are SiO, OUT,
                    // blink on and blink off. Here 600 + 500 = 1100, and after the repair 600 +
                    // 100 = 700.
                    outs[3, 1] = "1"; outs[3, 2] = "2"; outs[3, 5] = "600"; outs[3, 6] = "500"; // blink over OnTime 1000
                    outs[4, 1] = "1"; outs[4, 2] = "2";                                        // same SiO/OUT twice
                    frm.BeginInvoke((MethodInvoker)(() => App.Run(frm, "btnOK_Click", null, null)));
                    return DialogResult.None;
                },
                App.Press(DialogResult.OK),
                message =>
                {
                    // The empty condition cell and the bad blink cell share one style object, so
                    // both show pink. STEPCond stays 0 because nothing is stored while the dialog
                    // refuses.
                    Assert.Same(App.StyleOf(cond, 1, 0), App.StyleOf(outs, 3, 5));
                    Assert.Equal(System.Drawing.Color.Pink, App.StyleOf(outs, 3, 5).BackColor);
                    Assert.Equal(System.Drawing.Color.Pink, App.StyleOf(outs, 4, 1).BackColor);
                    Assert.Equal(0, FrmMain.m_CommonData.ParaData.STEPCond);
                    frm.BeginInvoke((MethodInvoker)(() =>
                    {
                        // Filling the condition row (type 1, IN No. 5), shortening blink off to
                        // 100 and moving the duplicate to OUT 3 lets the second OK store
                        // everything.
                        cond[1, 0] = "1"; cond[1, 1] = "5";
                        outs[3, 6] = "100"; outs[4, 2] = "3";
                        App.Run(frm, "btnOK_Click", null, null);
                    }));
                    return DialogResult.OK;
                });
            // Skipping the first returned item leaves the two refusal messages in the order they
            // appeared.
            Assert.Equal(new[] { FrmMain.LanguageNo(1476), FrmMain.LanguageNo(1477) }, said.Skip(1));
            var data = FrmMain.m_CommonData;
            Assert.Equal(1, data.ParaData.STEPCond);
            Assert.Equal("5", data.ParaData.STEPCond_INNo);
            Assert.Equal(new[] { "1", "2", "600", "100" }, new[] { data.lstOUT[2].SiONo, data.lstOUT[2].OUTNo, data.lstOUT[2].Blinking_ON, data.lstOUT[2].Blinking_OFF });
            Assert.Equal("3", data.lstOUT[3].OUTNo);
        }

        [Fact]
        public void TrashButtonsResetTheParameterAndModelDialogs()
        {
            Form frm = null;
            // trash builds a dialog handler that records the form, queues a click on the named
            // clear button and returns None to keep the form open, so that button's confirmation
            // arrives as the next message.
            Func<string, Func<Form, DialogResult>> trash = button => dialog =>
            {
                frm = dialog;
                dialog.BeginInvoke((MethodInvoker)(() => App.Run(dialog, button, null, null)));
                return DialogResult.None;
            };
            // Confirms the pending question and queues a Cancel on the recorded form, which closes
            // it without storing anything.
            Func<Form, DialogResult> yesThenClose = message =>
            {
                frm.BeginInvoke((MethodInvoker)(() => frm.DialogResult = DialogResult.Cancel));
                return DialogResult.Yes;
            };
            C1FlexGrid outs = null;
            CtrlInfoSel cmb1 = null;
            // In the parameter dialog the condition type and an output cell are changed first. The
            // parameter clear is then confirmed while the output clear is queued, and that clear's
            // confirmation closes the form. Afterwards cmb1 is back at Info 0 and the output cell
            // is empty.
            app.Answer(() => app.Call("btnPara_Click", null, null), dialog =>
            {
                cmb1 = App.Priv<CtrlInfoSel>(dialog, "cmb1");
                outs = App.Priv<C1FlexGrid>(dialog, "OUTGrid");
                App.Run(dialog, "cmb1_DropDownItemClicked", cmb1, new DropDownItemClickedEventArgs(cmb1.Items[1]));
                outs[1, 1] = "5";
                return trash("btnParaClear_Click")(dialog);
            }, message =>
            {
                trash("btnOUTClear_Click")(frm);
                return DialogResult.Yes;
            }, yesThenClose);
            Assert.Equal(0, (int)cmb1.Info);
            Assert.Equal("", outs[1, 1]);

            C1FlexGrid models = null;
            // The model clear puts the edited name back to "Model2" in the grid. Because the
            // dialog is then cancelled, the stored model name stays unchanged.
            var said = app.Answer(() => app.Call("btnModelSetting_Click", null, null), dialog =>
            {
                models = App.Priv<C1FlexGrid>(dialog, "ModelGrid");
                models[2, 1] = "Gear";
                return trash("btnModelClear_Click")(dialog);
            }, yesThenClose);
            Assert.Equal(FrmMain.LanguageNo(1522), said[1]);
            Assert.Equal("Model2", models[2, 1]);
            Assert.Equal("Model2", FrmMain.m_CommonData.lstModel[1].ModelName);
        }

        [Fact]
        public void LanguageSwitchChangesTextsAtOnce()
        {
            // japanese holds whatever language is current at the start. The finally block selects
            // it again so that later tests in the shared App keep their texts.
            string english = Common.LangageList.First(l => l.GetCode == "en").GetTitle;
            string japanese = Common.Now_Language.GetTitle;
            try
            {
                app.Answer(() => app.Call("c1Language_Click", null, null), dialog =>
                {
                    App.Priv<ListBox>(dialog, "lstLanguage").SelectedItem = english;
                    return DialogResult.OK;
                });
                app.Ui(() =>
                {
                    Assert.Equal(english, Common.Config.Language);
                    // LanguageNo reads from the current language, so a match shows the button, the
                    // step grid header and the File menu were retitled at once. The last check
                    // shows the text really differs from the starting language's entry 13.
                    Assert.Equal(FrmMain.LanguageNo(13), app.Field<CheckBox>("btnMove").Text);
                    Assert.Equal(FrmMain.LanguageNo(1394), step[0, 3]);
                    Assert.Equal(FrmMain.LanguageNo(0), App.Priv<C1.Win.C1Command.C1CommandMenu>(app.Main, "cmdFile").Text);
                    Assert.NotEqual(Common.LangageList.First(l => l.GetTitle == japanese).GetText(13), app.Field<CheckBox>("btnMove").Text);
                });
                // Cancel keeps the language
                app.Answer(() => app.Call("c1Language_Click", null, null), App.Press(DialogResult.Cancel));
                Assert.Equal(english, Common.Config.Language);
            }
            finally
            {
                app.Answer(() => app.Call("c1Language_Click", null, null), dialog =>
                {
                    App.Priv<ListBox>(dialog, "lstLanguage").SelectedItem = japanese;
                    return DialogResult.OK;
                });
            }
        }

        [Fact]
        public void OtherToolMenuSaysSoWhenNoToolIsBesideTheProgram()
        {
            // One OK press answers the single message expected when the other-tool command finds
            // nothing beside the program.
            var said = app.Answer(() => app.Call("c1OtherTool_Click", null, null), App.Press(DialogResult.OK));
            Assert.Equal(FrmMain.LanguageNo(1518), said.Single());
        }
    }
}
