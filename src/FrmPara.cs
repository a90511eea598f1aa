/*
 * Lets the user edit the shared parameter settings in FrmMain.m_CommonData.ParaData and the output
 * table in lstOUT, then writes them back. The constructor loads the stored values into ten
 * drop-down selectors and seven grids, and each selector's Info value shows or hides its grid
 * through cmbVisible. On OK, btnOK_Click checks every visible SiO No./IN No. grid, the blink
 * ON/OFF grids and every OUTGrid row, and paints bad cells with NGStyle. Any error shows a message
 * and keeps the form open; only a clean pass copies the values back and closes it. The two clear
 * buttons put defaults into the controls but save nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AlreNix
{
    public partial class FrmPara : Form
    {
        /// <summary>
        /// Added to OUTGrid in the constructor with an aqua background.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle OKStyle;
        /// <summary>
        /// The constructor adds a style named NGStyle to six grids in turn, and this field keeps
        /// the last one added, which is the one given the pink background. btnOK_Click passes it to
        /// SetCellStyle to mark invalid cells.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle NGStyle;
        /// <summary>
        /// Marks a cell as plain again. GridReset, OUTGrid_CellChecked and OUTGrid_CellChanged
        /// apply it. The constructor reassigns the field once per grid, so it ends up holding the
        /// last style added.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle ClearStyle;
        /// <summary>
        /// Light-gray style that greys out OUTGrid cells that do not apply: the blink ON/OFF cells
        /// of rows without blinking, and the on-time cells of the rows GridReset lists.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle NonSettingStyle;

        /// <summary>
        /// While Common.m_bConnect is true, both group boxes are disabled, so no parameter or
        /// output cell can be edited. The constructor calls this once, before any data is loaded.
        /// </summary>
        public void EnaChnaged()
        {
            grpPara.Enabled = !Common.m_bConnect;
            grpOUT.Enabled = !Common.m_bConnect;
        }
        /// <summary>
        /// Order matters here. Styles are created before GridReset needs them, and selector items
        /// are added before SelSelect chooses among them. cmbVisible runs only after the selectors
        /// are loaded, and grid cells are filled before GridReset and Language_Setting run.
        /// </summary>
        public FrmPara()
        {
            InitializeComponent();
            EnaChnaged();
            LangMsg Lang = new LangMsg();
            Lang.LangChange(this);
            // Each grid gets its own named style, because C1FlexGrid styles belong to the grid
            // that created them.
            OKStyle = this.OUTGrid.Styles.Add("OKStyle");
            OKStyle.BackColor = Color.Aqua;
            ClearStyle = this.OUTGrid.Styles.Add("ClearStyle");
            ClearStyle.BackColor = Color.Transparent;
            ClearStyle = this.STEPOUT_Grid.Styles.Add("ClearStyle");
            ClearStyle = this.IN_Grid_Miss.Styles.Add("ClearStyle");
            ClearStyle = this.IN_Miss_Return_Grid.Styles.Add("ClearStyle");
            ClearStyle = this.IN_Grid_RESET.Styles.Add("ClearStyle");
            NonSettingStyle = this.OUTGrid.Styles.Add("NonSettingStyle");
            NonSettingStyle.BackColor = Color.LightGray;
            NGStyle = this.OUTGrid.Styles.Add("NGStyle");
            NGStyle = this.STEPCond_Grid.Styles.Add("NGStyle");
            NGStyle = this.STEPOUT_Grid.Styles.Add("NGStyle");
            NGStyle = this.IN_Grid_Miss.Styles.Add("NGStyle");
            NGStyle = this.IN_Miss_Return_Grid.Styles.Add("NGStyle");
            NGStyle = this.IN_Grid_RESET.Styles.Add("NGStyle");
            NGStyle.BackColor = Color.Pink;
            // Every selector gets items whose Info is 0 or 1; cmb3 also has 2. cmbVisible shows a
            // selector's grid only when Info is exactly 1, so for cmb3 both 0 and 2 hide
            // IN_Grid_Miss. The item texts come from FrmMain.LanguageNo by message number.
            cmb1.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1438), Info = 0 });
            cmb1.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1439), Info = 1 });
            cmb2.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1440), Info = 0 });
            cmb2.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1441), Info = 1 });
            cmb3.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1440), Info = 0 });
            cmb3.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1441), Info = 1 });
            cmb3.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1442), Info = 2 });
            cmb4.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1443), Info = 0 });
            cmb4.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1444), Info = 1 });
            cmb5.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1445), Info = 0 });
            cmb5.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1446), Info = 1 });
            cmb6.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1447), Info = 0 });
            cmb6.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1448), Info = 1 });
            cmb7.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1449), Info = 0 });
            cmb7.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1450), Info = 1 });
            cmb8.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1451), Info = 0 });
            cmb8.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1452), Info = 1 });
            cmb9.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1453), Info = 0 });
            cmb9.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1454), Info = 1 });
            cmb10.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1455), Info = 0 });
            cmb10.Items.Add(new CtrlInfoDropDownItem { Text = FrmMain.LanguageNo(1456), Info = 1 });
            // Puts the stored ParaData choice into each selector. The designer sets Info to null,
            // and cmbVisible below unboxes Info as int.
            CommonData.SelSelect(cmb1, FrmMain.m_CommonData.ParaData.STEPCond);
            CommonData.SelSelect(cmb2, FrmMain.m_CommonData.ParaData.STEP);
            CommonData.SelSelect(cmb3, FrmMain.m_CommonData.ParaData.INMiss_STEP);
            CommonData.SelSelect(cmb4, FrmMain.m_CommonData.ParaData.INMiss_Return);
            CommonData.SelSelect(cmb5, FrmMain.m_CommonData.ParaData.INMiss_Move);
            CommonData.SelSelect(cmb6, FrmMain.m_CommonData.ParaData.ConnectErr_Move);
            CommonData.SelSelect(cmb7, FrmMain.m_CommonData.ParaData.Roop);
            CommonData.SelSelect(cmb8, FrmMain.m_CommonData.ParaData.Reset);
            CommonData.SelSelect(cmb9, FrmMain.m_CommonData.ParaData.Start);
            CommonData.SelSelect(cmb10, FrmMain.m_CommonData.ParaData.BarSetEna);
            // Must follow the SelSelect calls: unboxing a null Info as int would throw.
            cmbVisible();
            // Each option grid has a single editable row at Rows.Fixed. Its first column holds the
            // SiO number or ON time, the next column the IN number or OFF time.
            STEPCond_Grid[STEPCond_Grid.Rows.Fixed, STEPCond_Grid.Cols.Fixed] = FrmMain.m_CommonData.ParaData.STEPCond_SiONo;
            STEPCond_Grid[STEPCond_Grid.Rows.Fixed, STEPCond_Grid.Cols.Fixed+1] = FrmMain.m_CommonData.ParaData.STEPCond_INNo;
            STEPOUT_Grid[STEPOUT_Grid.Rows.Fixed, STEPOUT_Grid.Cols.Fixed] = FrmMain.m_CommonData.ParaData.STEP_ON;
            STEPOUT_Grid[STEPOUT_Grid.Rows.Fixed, STEPOUT_Grid.Cols.Fixed+1] = FrmMain.m_CommonData.ParaData.STEP_OFF;
            IN_Grid_Miss[IN_Grid_Miss.Rows.Fixed, IN_Grid_Miss.Cols.Fixed] = FrmMain.m_CommonData.ParaData.Miss_IN_ON;
            IN_Grid_Miss[IN_Grid_Miss.Rows.Fixed, IN_Grid_Miss.Cols.Fixed+1] = FrmMain.m_CommonData.ParaData.Miss_IN_OFF;
            IN_Miss_Return_Grid[IN_Miss_Return_Grid.Rows.Fixed, IN_Miss_Return_Grid.Cols.Fixed] = FrmMain.m_CommonData.ParaData.Miss_IN_Return_SiONo;
            IN_Miss_Return_Grid[IN_Miss_Return_Grid.Rows.Fixed, IN_Miss_Return_Grid.Cols.Fixed + 1] = FrmMain.m_CommonData.ParaData.Miss_IN_Return_INNo;
            IN_Grid_RESET[IN_Grid_RESET.Rows.Fixed, IN_Grid_RESET.Cols.Fixed] = FrmMain.m_CommonData.ParaData.RESET_SiONo;
            IN_Grid_RESET[IN_Grid_RESET.Rows.Fixed, IN_Grid_RESET.Cols.Fixed + 1] = FrmMain.m_CommonData.ParaData.RESET_INNo;
            START_Grid[START_Grid.Rows.Fixed, START_Grid.Cols.Fixed] = FrmMain.m_CommonData.ParaData.START_SiONo;
            START_Grid[START_Grid.Rows.Fixed, START_Grid.Cols.Fixed + 1] = FrmMain.m_CommonData.ParaData.START_INNo;
            // Entry i of lstOUT fills OUTGrid row Rows.Fixed + i. Columns from Cols.Fixed hold
            // SiONo, OUTNo, OnTime, the Blinking checkbox, Blinking_ON, Blinking_OFF and Comment.
            // The designer gives OUTGrid seven rows, so lstOUT must not outgrow the data rows.
            for (int i = 0; i < FrmMain.m_CommonData.lstOUT.Count; i++)
            {
                OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed] =
                    FrmMain.m_CommonData.lstOUT[i].SiONo;
                OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 1] =
                    FrmMain.m_CommonData.lstOUT[i].OUTNo;
                OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 2] =
                    FrmMain.m_CommonData.lstOUT[i].OnTime;
                OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 3] =
                    FrmMain.m_CommonData.lstOUT[i].Blinking;
                OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 4] =
                    FrmMain.m_CommonData.lstOUT[i].Blinking_ON;
                OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 5] =
                    FrmMain.m_CommonData.lstOUT[i].Blinking_OFF;
                OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 6] =
                    FrmMain.m_CommonData.lstOUT[i].Comment;
            }
            // Row captions go in column 0, rows 1 to 6; Language_Setting writes the same captions
            // again.
            OUTGrid[1, 0] = FrmMain.LanguageNo(1421);
            OUTGrid[2, 0] = FrmMain.LanguageNo(1422);
            OUTGrid[3, 0] = FrmMain.LanguageNo(1423);
            OUTGrid[4, 0] = FrmMain.LanguageNo(1424);
            OUTGrid[5, 0] = FrmMain.LanguageNo(1408);
            OUTGrid[6, 0] = FrmMain.LanguageNo(1426);
            // Greys out the non-applicable OUTGrid cells, using the stored lstOUT Blinking flags
            // that were just loaded.
            GridReset(OUTGrid);
            Language_Setting();
        }

        /// <summary>
        /// Writes language-specific header text over the captions that the designer's ColumnInfo
        /// put in the ON/OFF grids and OUTGrid. STEPOUT_Grid and IN_Grid_Miss share message numbers
        /// 1458/1459, which OUTGrid also uses for its blink ON/OFF headers.
        /// </summary>
        private void Language_Setting() {
            STEPOUT_Grid[0, 0] = FrmMain.LanguageNo(1458);
            STEPOUT_Grid[0, 1] = FrmMain.LanguageNo(1459);
            IN_Grid_Miss[0, 0] = FrmMain.LanguageNo(1458);
            IN_Grid_Miss[0, 1] = FrmMain.LanguageNo(1459);
            OUTGrid[1, 0] = FrmMain.LanguageNo(1421);
            OUTGrid[2, 0] = FrmMain.LanguageNo(1422);
            OUTGrid[3, 0] = FrmMain.LanguageNo(1423);
            OUTGrid[4, 0] = FrmMain.LanguageNo(1424);
            OUTGrid[5, 0] = FrmMain.LanguageNo(1408);
            OUTGrid[6, 0] = FrmMain.LanguageNo(1426);
            OUTGrid[0, 3] = FrmMain.LanguageNo(1460);
            OUTGrid[0, 4] = FrmMain.LanguageNo(1461);
            OUTGrid[0, 5] = FrmMain.LanguageNo(1458);
            OUTGrid[0, 6] = FrmMain.LanguageNo(1459);
            OUTGrid[0, 7] = FrmMain.LanguageNo(1395);
        }

        /// <summary>
        /// Runs LangChange again once the form loads, then sizes every OUTGrid column, from 0 to
        /// Cols.Count with no extra space, to fit the texts now in place.
        /// </summary>
        private void FrmPara_Load(object sender, EventArgs e)
        {
            LangMsg Lang = new LangMsg();
            Lang.LangChange(this);

            this.OUTGrid.AutoSizeCols(0, this.OUTGrid.Cols.Count, 0);
        }

        /// <summary>
        /// Exposes OUTGrid to other code; the setter only replaces the field reference.
        /// </summary>
        public C1.Win.C1FlexGrid.C1FlexGrid flex
        {
            get { return OUTGrid; }
            set { OUTGrid = value; }
        }

        /// <summary>
        /// The designer wires this handler to cmb1 through cmb7. It copies the clicked item's Info
        /// and Text onto the selector that raised the event, then calls cmbVisible so the linked
        /// grid appears or hides at once.
        /// </summary>
        private void cmb1_DropDownItemClicked(object sender, C1.Win.C1Input.DropDownItemClickedEventArgs e)
        {
            var dd = sender as CtrlInfoSel;
            dd.Info = (e.ClickedItem as CtrlInfoDropDownItem).Info;
            dd.Text = (e.ClickedItem as CtrlInfoDropDownItem).Text;
            cmbVisible();
        }
        
        /// <summary>
        /// Only six selectors have a grid: cmb1, cmb2, cmb3, cmb4, cmb8 and cmb9. For each, the
        /// grid is shown when Info is 1 and hidden for any other value. cmb5, cmb6, cmb7 and cmb10
        /// have no grid here. A null Info would throw on the unboxing cast.
        /// </summary>
        private void cmbVisible() {
            if ((int)cmb1.Info == 1)
            {
                STEPCond_Grid.Visible = true;
            }
            else {
                STEPCond_Grid.Visible = false;
            }

            if ((int)cmb2.Info == 1)
            {
                STEPOUT_Grid.Visible = true;
            }
            else
            {
                STEPOUT_Grid.Visible = false;
            }


            if ((int)cmb3.Info == 1)
            {
                IN_Grid_Miss.Visible = true;
            }
            else
            {
                IN_Grid_Miss.Visible = false;
            }

            if ((int)cmb4.Info == 1)
            {
                IN_Miss_Return_Grid.Visible = true;
            }
            else
            {
                IN_Miss_Return_Grid.Visible = false;
            }

            if ((int)cmb8.Info == 1)
            {
                IN_Grid_RESET.Visible = true;
            }
            else
            {
                IN_Grid_RESET.Visible = false;
            }

            if ((int)cmb9.Info == 1)
            {
                START_Grid.Visible = true;
            }
            else
            {
                START_Grid.Visible = false;
            }
        }

        /// <summary>
        /// Despite the name, this returns false when both grids hold the same value in cell [1,0]
        /// and in cell [1,1], and true when either differs. Values are compared as the strings
        /// GridValueGet returns, so "1" and "01" count as different. It reads [1,0] and [1,1]
        /// directly. Those match the cells ErrCheck reads only while a grid has one fixed row and
        /// no fixed column.
        /// </summary>
        private bool GridComp(C1.Win.C1FlexGrid.C1FlexGrid c1,C1.Win.C1FlexGrid.C1FlexGrid c2) {
            if(CommonData.GridValueGet(c1[1,0])== CommonData.GridValueGet(c2[1, 0]) &&
                CommonData.GridValueGet(c1[1, 1]) == CommonData.GridValueGet(c2[1, 1]))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates everything before saving. Style resets come first, then each enabled SiO/IN
        /// grid is range-checked and cross-checked against the others, then the ON/OFF grids, then
        /// OUTGrid. Errors only paint cells and set flags, so every problem is marked in one pass.
        /// The save below runs only if nothing was flagged.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Clears marks left by an earlier failed OK, so only this pass's errors stay painted.
            // Hidden grids are reset too.
            GridReset(STEPCond_Grid);
            GridReset(IN_Miss_Return_Grid);
            GridReset(IN_Grid_RESET);
            GridReset(STEPOUT_Grid);
            GridReset(IN_Grid_Miss);
            GridReset(START_Grid);
            // Collects errors from the six option grids; OUTGrid errors go into gErr further down.
            bool IsErr = false;
            // Grids hidden because their selector's Info is not 1 are never checked, so stale
            // values in them cannot block the save.
            if ((int)cmb1.Info == 1)
            {
                List<Common.ErrClass> cErr = ErrCheck(STEPCond_Grid);
                if (cErr.Count > 0)
                {
                    IsErr = true;
                    for (int lp = 0; lp < cErr.Count; lp++)
                    {
                        Common.ErrClass err = cErr[lp];
                        STEPCond_Grid.SetCellStyle(err.RowNo, err.ColNo, NGStyle);
                    }
                }

                // If the step-condition grid and an enabled return, reset or start grid hold the
                // same SiO No./IN No. pair, both cells of STEPCond_Grid are painted NG. For
                // example, 2/5 here and 2/5 in IN_Miss_Return_Grid is an error; 2/5 against 2/6 is
                // not.
                if ((int)cmb4.Info == 1)
                {
                    if(!GridComp(STEPCond_Grid, IN_Miss_Return_Grid))
                    {
                        STEPCond_Grid.SetCellStyle(1, 0, NGStyle);
                        STEPCond_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }

                if ((int)cmb8.Info == 1)
                {
                    if (!GridComp(STEPCond_Grid, IN_Grid_RESET))
                    {
                        STEPCond_Grid.SetCellStyle(1, 0, NGStyle);
                        STEPCond_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }

                //パラメータ 開始中断=ON, STEP条件出力=ON 時　開始の制御番号は、STEP条件出力のSIONo, INNo と同じ事をチェックする
                if ((int)cmb9.Info == 1)
                {
                    if (!GridComp(STEPCond_Grid, START_Grid))
                    {
                        STEPCond_Grid.SetCellStyle(1, 0, NGStyle);
                        STEPCond_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }
            }

            // The same pairwise rule runs from the other grid's side, so both grids of a clashing
            // pair get painted, not only STEPCond_Grid.
            if ((int)cmb4.Info == 1)
            {
                List<Common.ErrClass> cErr = ErrCheck(IN_Miss_Return_Grid);
                if (cErr.Count > 0)
                {
                    IsErr = true;
                    for (int lp = 0; lp < cErr.Count; lp++)
                    {
                        Common.ErrClass err = cErr[lp];
                        IN_Miss_Return_Grid.SetCellStyle(err.RowNo, err.ColNo, NGStyle);
                    }
                }

                if ((int)cmb1.Info == 1)
                {
                    if (!GridComp(IN_Miss_Return_Grid, STEPCond_Grid))
                    {
                        IN_Miss_Return_Grid.SetCellStyle(1, 0, NGStyle);
                        IN_Miss_Return_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }

                if ((int)cmb8.Info == 1)
                {
                    if (!GridComp(IN_Miss_Return_Grid, IN_Grid_RESET))
                    {
                        IN_Miss_Return_Grid.SetCellStyle(1, 0, NGStyle);
                        IN_Miss_Return_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }

                if ((int)cmb9.Info == 1)
                {
                    if (!GridComp(IN_Miss_Return_Grid, START_Grid))
                    {
                        IN_Miss_Return_Grid.SetCellStyle(1, 0, NGStyle);
                        IN_Miss_Return_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }
            }

            // Reset grid: range check, then the no-shared-pair rule against the return,
            // step-condition and start grids.
            if ((int)cmb8.Info == 1)
            {
                List<Common.ErrClass> cErr = ErrCheck(IN_Grid_RESET);
                if (cErr.Count > 0)
                {
                    IsErr = true;
                    for (int lp = 0; lp < cErr.Count; lp++)
                    {
                        Common.ErrClass err = cErr[lp];
                        IN_Grid_RESET.SetCellStyle(err.RowNo, err.ColNo, NGStyle);
                    }
                }

                if ((int)cmb4.Info == 1)
                {
                    if (!GridComp(IN_Grid_RESET, IN_Miss_Return_Grid))
                    {
                        IN_Grid_RESET.SetCellStyle(1, 0, NGStyle);
                        IN_Grid_RESET.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }

                if ((int)cmb1.Info == 1)
                {
                    if (!GridComp(IN_Grid_RESET, STEPCond_Grid))
                    {
                        IN_Grid_RESET.SetCellStyle(1, 0, NGStyle);
                        IN_Grid_RESET.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }


                if ((int)cmb9.Info == 1)
                {
                    if (!GridComp(IN_Grid_RESET, START_Grid))
                    {
                        IN_Grid_RESET.SetCellStyle(1, 0, NGStyle);
                        IN_Grid_RESET.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }
            }

            // Start grid: range check, then the no-shared-pair rule against the step-condition,
            // return and reset grids. With all four enabled, every pair among them is compared
            // from both sides.
            if ((int)cmb9.Info == 1)
            {
                List<Common.ErrClass> cErr = ErrCheck(START_Grid);
                if (cErr.Count > 0)
                {
                    IsErr = true;
                    for (int lp = 0; lp < cErr.Count; lp++)
                    {
                        Common.ErrClass err = cErr[lp];
                        START_Grid.SetCellStyle(err.RowNo, err.ColNo, NGStyle);
                    }
                }

                if ((int)cmb1.Info == 1)
                {
                    if (!GridComp(START_Grid, STEPCond_Grid))
                    {
                        START_Grid.SetCellStyle(1, 0, NGStyle);
                        START_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }

                if ((int)cmb4.Info == 1)
                {
                    if (!GridComp(START_Grid, IN_Miss_Return_Grid))
                    {
                        START_Grid.SetCellStyle(1, 0, NGStyle);
                        START_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }

                if ((int)cmb8.Info == 1)
                {
                    if (!GridComp(START_Grid, IN_Grid_RESET))
                    {
                        START_Grid.SetCellStyle(1, 0, NGStyle);
                        START_Grid.SetCellStyle(1, 1, NGStyle);
                        IsErr = true;
                    }
                }
            }

            // The ON/OFF grids only need both cells present and integer. ErrCheck_OnOff sets no
            // range, so 0 or negative numbers pass.
            if ((int)cmb2.Info == 1)
            {
                List<Common.ErrClass> cErr = ErrCheck_OnOff(STEPOUT_Grid);
                if (cErr.Count > 0)
                {
                    IsErr = true;
                    for (int lp = 0; lp < cErr.Count; lp++)
                    {
                        Common.ErrClass err = cErr[lp];
                        STEPOUT_Grid.SetCellStyle(err.RowNo, err.ColNo, NGStyle);
                    }
                }
            }

            if ((int)cmb3.Info == 1)
            {
                List<Common.ErrClass> cErr = ErrCheck_OnOff(IN_Grid_Miss);
                if (cErr.Count > 0)
                {
                    IsErr = true;
                    for (int lp = 0; lp < cErr.Count; lp++)
                    {
                        Common.ErrClass err = cErr[lp];
                        IN_Grid_Miss.SetCellStyle(err.RowNo, err.ColNo, NGStyle);
                    }
                }
            }

            // Restores OUTGrid's plain and grey styles before its rows are checked, clearing
            // earlier NG marks.
            GridReset(OUTGrid);
            List<Common.ErrClass> gErr = new List<Common.ErrClass>();

            //各種出力チェック
            List<int> lstSiONo = new List<int>();
            List<int> lstOUTNo = new List<int>();
            // Each data row adds exactly one entry to lstSiONo and lstOUTNo, so list index i
            // matches row Rows.Fixed + i in the duplicate check below.
            for (int rw = this.OUTGrid.Rows.Fixed; rw < this.OUTGrid.Rows.Count; rw++)
            {
                // -1 marks a row whose number was blank or invalid; the duplicate check skips such
                // rows.
                lstSiONo.Add(-1);
                lstOUTNo.Add(-1);

                //シリアル番号が入力されていない時チェックしない
                if (CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed]) != "" ||
                    CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 1]) != "")
                {
                    // Reached only when the SiO No. or OUT No. cell is filled. A row with both
                    // blank is skipped entirely, while a row with just one filled gets ErrNo 0 on
                    // the empty one.
                    int i;
                    // The SiO No. here has no range limit, unlike ErrCheck; any integer is kept
                    // for the duplicate check.
                    if (CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed]) == "")
                    {
                        gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed, ErrNo = 0 });
                    }
                    else
                    {
                        if (!int.TryParse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed]), out i))
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed, ErrNo = 1 });
                        }
                        else
                        {
                            lstSiONo[lstSiONo.Count - 1] = i;
                        }
                    }
                    // OUT No. must be an integer from 1 to 16. For example, "17" gets ErrNo 2 and
                    // "x" gets ErrNo 1; only an accepted value is recorded.
                    if (CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 1]) == "")
                    {
                        gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 1, ErrNo = 0 });
                    }
                    else
                    {
                        if (!int.TryParse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 1]), out i))
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 1, ErrNo = 1 });
                        }
                        else if (i < 1 || i > 16)
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 1, ErrNo = 2 });
                        }
                        else
                        {
                            lstOUTNo[lstOUTNo.Count - 1] = i;
                        }
                    }
                    // Set when the on-time or a blink time is missing or not an integer. Guards
                    // the int.Parse sum check below from throwing.
                    bool IsRowErr = false;

                    // On-time is required only on the first data row (offset 0) and on the row at
                    // offset Common.OUTType.Lamp3. GridReset greys the on-time cell of the other
                    // rows.
                    if (rw - this.OUTGrid.Rows.Fixed == (int)Common.OUTType.Lamp3 || rw - this.OUTGrid.Rows.Fixed == 0)
                    {
                        if (CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 2]) == "")
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 2, ErrNo = 0 });
                            IsRowErr = true;
                        }
                        else if (!int.TryParse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 2]), out i))
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 2, ErrNo = 1 });
                            IsRowErr = true;
                        }
                    }

                    // Blink ON and OFF times are required only when the row's blink checkbox is
                    // ticked. The cell is unboxed straight to bool.
                    if ((bool)OUTGrid[rw, this.OUTGrid.Cols.Fixed + 3])
                    {
                        if (CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 4]) == "")
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 4, ErrNo = 0 });
                            IsRowErr = true;
                        }
                        else if (!int.TryParse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 4]), out i))
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 4, ErrNo = 1 });
                            IsRowErr = true;
                        }

                        if (CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 5]) == "")
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 5, ErrNo = 0 });
                            IsRowErr = true;
                        }
                        else if (!int.TryParse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 5]), out i))
                        {
                            gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 5, ErrNo = 1 });
                            IsRowErr = true;
                        }


                        //カットトラックの時点滅ON/OFFの合計がカットトラックの時間を超えてないか確認
                        if (rw - this.OUTGrid.Rows.Fixed == (int)Common.OUTType.Lamp3 || rw - this.OUTGrid.Rows.Fixed == 0)
                        {
                            // Runs only if every time cell on this row parsed, since int.Parse
                            // would throw otherwise. The on-time must be at least ON + OFF.
                            // Example: on-time 1000 with ON 100 and OFF 100 gives 200, which
                            // passes. ON 600 and OFF 500 gives 1100 > 1000, so the ON cell gets
                            // ErrNo 2.
                            if (!IsRowErr)
                                if (
                                    (int.Parse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 2]))
                                    <
                                    (int.Parse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 4]))
                                    +
                                    int.Parse(CommonData.GridValueGet(OUTGrid[rw, this.OUTGrid.Cols.Fixed + 5])))
                                    )
                                )
                                {
                                    gErr.Add(new Common.ErrClass { RowNo = rw, ColNo = this.OUTGrid.Cols.Fixed + 4, ErrNo = 2 });
                                }
                        }
                    }
                }
            }

            //重複したINNo とOUTNo は入力できない
            bool IsDupErr = false;
            // Flags every pair of rows with the same SiO No. and OUT No., marking both number
            // cells of both rows with ErrNo 5. Rows holding -1 are skipped. Equality means the
            // other row's values are valid too. Each pair is met twice, once as (i, j) and once as
            // (j, i). For example, rows 0 and 3 both holding 1/5 paint four cells and set
            // IsDupErr.
            for (int i = 0; i < lstSiONo.Count; i++)
            {
                for (int j = 0; j < lstSiONo.Count; j++)
                {
                    if (i != j && lstSiONo[i] != -1 && lstOUTNo[i] != -1)
                        if (lstSiONo[i] == lstSiONo[j] && lstOUTNo[i] == lstOUTNo[j])
                        {
                            gErr.Add(new Common.ErrClass { RowNo = this.OUTGrid.Rows.Fixed + i, ColNo = this.OUTGrid.Cols.Fixed, ErrNo = 5 });
                            gErr.Add(new Common.ErrClass { RowNo = this.OUTGrid.Rows.Fixed + i, ColNo = this.OUTGrid.Cols.Fixed + 1, ErrNo = 5 });
                            gErr.Add(new Common.ErrClass { RowNo = this.OUTGrid.Rows.Fixed + j, ColNo = this.OUTGrid.Cols.Fixed, ErrNo = 5 });
                            gErr.Add(new Common.ErrClass { RowNo = this.OUTGrid.Rows.Fixed + j, ColNo = this.OUTGrid.Cols.Fixed + 1, ErrNo = 5 });
                            IsDupErr = true;
                        }
                }
            }

            // Only now are OUTGrid errors painted, after all rows and the duplicate pass have
            // added to gErr.
            for (int i = 0; i < gErr.Count; i++)
            {
                Common.ErrClass err = gErr[i];
                this.OUTGrid.SetCellStyle(err.RowNo, err.ColNo, NGStyle);
            }

            // A duplicate gets its own message first; the general error message below still
            // follows.
            if (IsDupErr)
            {
                MessageBox.Show(FrmMain.LanguageNo(1476));
            }

            // Any option-grid or OUTGrid error stops here. Nothing is saved and the form stays
            // open with the bad cells marked.
            if (gErr.Count > 0 || IsErr)
            {
                MessageBox.Show(FrmMain.LanguageNo(1477));
                return;
            }

            // Saving starts only after all checks passed. Selector choices are stored as their
            // Info integers, including those whose grids were hidden.
            FrmMain.m_CommonData.ParaData.STEPCond = (int)cmb1.Info;
            FrmMain.m_CommonData.ParaData.STEP = (int)cmb2.Info;
            FrmMain.m_CommonData.ParaData.INMiss_STEP = (int)cmb3.Info;
            FrmMain.m_CommonData.ParaData.INMiss_Return = (int)cmb4.Info;
            FrmMain.m_CommonData.ParaData.INMiss_Move = (int)cmb5.Info;
            FrmMain.m_CommonData.ParaData.ConnectErr_Move = (int)cmb6.Info;
            FrmMain.m_CommonData.ParaData.Roop = (int)cmb7.Info;
            FrmMain.m_CommonData.ParaData.Reset = (int)cmb8.Info;
            FrmMain.m_CommonData.ParaData.Start = (int)cmb9.Info;
            FrmMain.m_CommonData.ParaData.BarSetEna = (int)cmb10.Info;
            // Copies OUTGrid back row by row, all as strings except Blinking. A null checkbox cell
            // is saved as false.
            for (int i = 0; i < FrmMain.m_CommonData.lstOUT.Count; i++)
            {
                FrmMain.m_CommonData.lstOUT[i].SiONo = CommonData.GridValueGet(OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed]);
                FrmMain.m_CommonData.lstOUT[i].OUTNo = CommonData.GridValueGet(OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 1]);
                FrmMain.m_CommonData.lstOUT[i].OnTime = CommonData.GridValueGet(OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 2]);
                if (OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 3]==null)
                {
                    FrmMain.m_CommonData.lstOUT[i].Blinking = false;
                }
                else
                {
                    FrmMain.m_CommonData.lstOUT[i].Blinking = (bool)(OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 3]);
                }
                FrmMain.m_CommonData.lstOUT[i].Blinking_ON = CommonData.GridValueGet(OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 4]);
                FrmMain.m_CommonData.lstOUT[i].Blinking_OFF = CommonData.GridValueGet(OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 5]);
                FrmMain.m_CommonData.lstOUT[i].Comment = CommonData.GridValueGet(OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 6]);

            }
            // Option-grid cells are saved as strings whether or not their grid is visible, so
            // values in hidden grids are kept as they are.
            FrmMain.m_CommonData.ParaData.STEPCond_SiONo = CommonData.GridValueGet(STEPCond_Grid[STEPCond_Grid.Rows.Fixed, STEPCond_Grid.Cols.Fixed]);
            FrmMain.m_CommonData.ParaData.STEPCond_INNo = CommonData.GridValueGet(STEPCond_Grid[STEPCond_Grid.Rows.Fixed, STEPCond_Grid.Cols.Fixed + 1]);
            FrmMain.m_CommonData.ParaData.STEP_ON = CommonData.GridValueGet(STEPOUT_Grid[STEPOUT_Grid.Rows.Fixed, STEPOUT_Grid.Cols.Fixed]);
            FrmMain.m_CommonData.ParaData.STEP_OFF = CommonData.GridValueGet(STEPOUT_Grid[STEPOUT_Grid.Rows.Fixed, STEPOUT_Grid.Cols.Fixed + 1]);
            FrmMain.m_CommonData.ParaData.Miss_IN_ON = CommonData.GridValueGet(IN_Grid_Miss[IN_Grid_Miss.Rows.Fixed, IN_Grid_Miss.Cols.Fixed]);
            FrmMain.m_CommonData.ParaData.Miss_IN_OFF = CommonData.GridValueGet(IN_Grid_Miss[IN_Grid_Miss.Rows.Fixed, IN_Grid_Miss.Cols.Fixed + 1]);
            FrmMain.m_CommonData.ParaData.Miss_IN_Return_SiONo = CommonData.GridValueGet(IN_Miss_Return_Grid[IN_Miss_Return_Grid.Rows.Fixed, IN_Miss_Return_Grid.Cols.Fixed]);
            FrmMain.m_CommonData.ParaData.Miss_IN_Return_INNo = CommonData.GridValueGet(IN_Miss_Return_Grid[IN_Miss_Return_Grid.Rows.Fixed, IN_Miss_Return_Grid.Cols.Fixed + 1]);
            FrmMain.m_CommonData.ParaData.RESET_SiONo = CommonData.GridValueGet(IN_Grid_RESET[IN_Grid_RESET.Rows.Fixed, IN_Grid_RESET.Cols.Fixed]);
            FrmMain.m_CommonData.ParaData.RESET_INNo = CommonData.GridValueGet(IN_Grid_RESET[IN_Grid_RESET.Rows.Fixed, IN_Grid_RESET.Cols.Fixed + 1]);
            FrmMain.m_CommonData.ParaData.START_SiONo = CommonData.GridValueGet(START_Grid[START_Grid.Rows.Fixed, START_Grid.Cols.Fixed]);
            FrmMain.m_CommonData.ParaData.START_INNo = CommonData.GridValueGet(START_Grid[START_Grid.Rows.Fixed, START_Grid.Cols.Fixed + 1]);
            // Reached only on a clean pass, so the form closes only when everything was saved.
            this.Close();
        }

        /// <summary>
        /// SiO No./IN No. 設定時の入力チェック
        /// </summary>
        private List<Common.ErrClass> ErrCheck(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid)
        {
            // Checks one SiO No./IN No. grid's first editable row. ErrNo is 0 for an empty cell, 1
            // for a non-integer, and 2 for out of range. SiO No. must be 1 to
            // Common.Config.CONTROLLER, and IN No. 1 to 16. Each cell yields at most one error, so
            // the list holds 0 to 2 entries.
            List<Common.ErrClass> gErr = new List<Common.ErrClass>();

            int i;
            if (CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed]) == "")
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed, ErrNo = 0 });
            }
            else if (!int.TryParse(CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed]), out i))
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed, ErrNo = 1 });
            }
            else if (i < 1 || i > Common.Config.CONTROLLER)
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed, ErrNo = 2 });
            }

            if (CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed + 1]) == "")
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed + 1, ErrNo = 0 });
            }
            else if (!int.TryParse(CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed + 1]), out i))
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed + 1, ErrNo = 1 });
            }
            else if (i < 1 || i > 16)
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed + 1, ErrNo = 2 });
            }
            return gErr;
        }

        /// <summary>
        /// ON/OFF設定時の入力チェック
        /// </summary>
        private List<Common.ErrClass> ErrCheck_OnOff(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid)
        {
            // Same cell positions and ErrNo 0/1 codes as ErrCheck, but with no range test.
            List<Common.ErrClass> gErr = new List<Common.ErrClass>();

            int i;
            if (CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed]) == "")
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed, ErrNo = 0 });
            }
            else if (!int.TryParse(CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed]), out i))
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed, ErrNo = 1 });
            }
            if (CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed + 1]) == "")
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed + 1, ErrNo = 0 });
            }
            else if (!int.TryParse(CommonData.GridValueGet(c1FlexGrid[c1FlexGrid.Rows.Fixed, c1FlexGrid.Cols.Fixed + 1]), out i))
            {
                gErr.Add(new Common.ErrClass { RowNo = c1FlexGrid.Rows.Fixed, ColNo = c1FlexGrid.Cols.Fixed + 1, ErrNo = 1 });
            }

            return gErr;
        }

        /// <summary>
        /// GridのStyleをもとに戻す
        /// </summary>
        private void GridReset(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid)
        {
            // Sets every non-fixed cell to ClearStyle, which removes NG and grey marks alike.
            for (int i = c1FlexGrid.Rows.Fixed; i < c1FlexGrid.Rows.Count; i++)
            {
                for (int j = c1FlexGrid.Cols.Fixed; j < c1FlexGrid.Cols.Count; j++)
                {
                    c1FlexGrid.SetCellStyle(i, j, ClearStyle);
                }
            }
            //各種出力設定のGridの時
            if (c1FlexGrid.Name == "OUTGrid")
            {
                // For OUTGrid, greys the blink ON/OFF cells of rows whose stored lstOUT Blinking
                // is false. It reads the saved flags, not the checkboxes currently shown in the
                // grid.
                for (int i = 0; i < FrmMain.m_CommonData.lstOUT.Count; i++)
                {
                    if (!FrmMain.m_CommonData.lstOUT[i].Blinking)
                    {
                        OUTGrid.SetCellStyle(OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 4, NonSettingStyle);
                        OUTGrid.SetCellStyle(OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 5, NonSettingStyle);
                    }
                }
                // Greys the on-time cells at data offsets 1, 3, 4 and 5.
                OUTGrid.SetCellStyle(OUTGrid.Rows.Fixed+1, OUTGrid.Cols.Fixed+2, NonSettingStyle);
                OUTGrid.SetCellStyle(OUTGrid.Rows.Fixed + 3, OUTGrid.Cols.Fixed + 2, NonSettingStyle);
                OUTGrid.SetCellStyle(OUTGrid.Rows.Fixed + 4, OUTGrid.Cols.Fixed + 2, NonSettingStyle);
                OUTGrid.SetCellStyle(OUTGrid.Rows.Fixed + 5, OUTGrid.Cols.Fixed + 2, NonSettingStyle);
            }
        }

        /// <summary>
        /// Restyles the blink ON/OFF cells of the grid's current row when a checkbox is toggled:
        /// plain when checked, grey when cleared. The new cell value is unboxed as bool.
        /// </summary>
        private void OUTGrid_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if ((bool)OUTGrid[e.Row, e.Col] == true)
            {
                OUTGrid.SetCellStyle(OUTGrid.Row, OUTGrid.Cols.Fixed + 4, ClearStyle);
                OUTGrid.SetCellStyle(OUTGrid.Row, OUTGrid.Cols.Fixed + 5, ClearStyle);
            }
            else {
                OUTGrid.SetCellStyle(OUTGrid.Row, OUTGrid.Cols.Fixed + 4, NonSettingStyle);
                OUTGrid.SetCellStyle(OUTGrid.Row, OUTGrid.Cols.Fixed + 5, NonSettingStyle);
            }
        }

        /// <summary>
        /// Same as cmb1_DropDownItemClicked; wired only to cmb8.
        /// </summary>
        private void cmb8_DropDownItemClicked(object sender, C1.Win.C1Input.DropDownItemClickedEventArgs e)
        {
            var dd = sender as CtrlInfoSel;
            dd.Info = (e.ClickedItem as CtrlInfoDropDownItem).Info;
            dd.Text = (e.ClickedItem as CtrlInfoDropDownItem).Text;
            cmbVisible();
        }

        /// <summary>
        /// Same as cmb1_DropDownItemClicked; wired only to cmb9.
        /// </summary>
        private void cmb9_DropDownItemClicked(object sender, C1.Win.C1Input.DropDownItemClickedEventArgs e)
        {
            var dd = sender as CtrlInfoSel;
            dd.Info = (e.ClickedItem as CtrlInfoDropDownItem).Info;
            dd.Text = (e.ClickedItem as CtrlInfoDropDownItem).Text;
            cmbVisible();
        }

        /// <summary>
        /// After the user confirms, puts a fresh Common.ParameterClass's defaults into the
        /// selectors and option grids, then refreshes visibility. Nothing is written to ParaData
        /// until OK passes validation.
        /// </summary>
        private void btnParaClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(FrmMain.LanguageNo(1478), "", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                var data = new Common.ParameterClass();
                CommonData.SelSelect(cmb1, data.STEPCond);
                CommonData.SelSelect(cmb2, data.STEP);
                CommonData.SelSelect(cmb3, data.INMiss_STEP);
                CommonData.SelSelect(cmb4, data.INMiss_Return);
                CommonData.SelSelect(cmb5, data.INMiss_Move);
                CommonData.SelSelect(cmb6, data.ConnectErr_Move);
                CommonData.SelSelect(cmb7, data.Roop);
                CommonData.SelSelect(cmb8, data.Reset);
                CommonData.SelSelect(cmb9, data.Start);
                cmbVisible();
                STEPCond_Grid[STEPCond_Grid.Rows.Fixed, STEPCond_Grid.Cols.Fixed] = data.STEPCond_SiONo;
                STEPCond_Grid[STEPCond_Grid.Rows.Fixed, STEPCond_Grid.Cols.Fixed + 1] = data.STEPCond_INNo;
                STEPOUT_Grid[STEPOUT_Grid.Rows.Fixed, STEPOUT_Grid.Cols.Fixed] = data.STEP_ON;
                STEPOUT_Grid[STEPOUT_Grid.Rows.Fixed, STEPOUT_Grid.Cols.Fixed + 1] = data.STEP_OFF;
                IN_Grid_Miss[IN_Grid_Miss.Rows.Fixed, IN_Grid_Miss.Cols.Fixed] = data.Miss_IN_ON;
                IN_Grid_Miss[IN_Grid_Miss.Rows.Fixed, IN_Grid_Miss.Cols.Fixed + 1] = data.Miss_IN_OFF;
                IN_Miss_Return_Grid[IN_Miss_Return_Grid.Rows.Fixed, IN_Miss_Return_Grid.Cols.Fixed] = data.Miss_IN_Return_SiONo;
                IN_Miss_Return_Grid[IN_Miss_Return_Grid.Rows.Fixed, IN_Miss_Return_Grid.Cols.Fixed + 1] = data.Miss_IN_Return_INNo;
                IN_Grid_RESET[IN_Grid_RESET.Rows.Fixed, IN_Grid_RESET.Cols.Fixed] = data.RESET_SiONo;
                IN_Grid_RESET[IN_Grid_RESET.Rows.Fixed, IN_Grid_RESET.Cols.Fixed + 1] = data.RESET_INNo;
                START_Grid[START_Grid.Rows.Fixed, START_Grid.Cols.Fixed] = data.START_SiONo;
                START_Grid[START_Grid.Rows.Fixed, START_Grid.Cols.Fixed + 1] = data.START_INNo;
            }
        }

        /// <summary>
        /// After the user confirms, blanks every OUTGrid data row, with on-time "-" and blinking
        /// off, then writes the defaults below. Cell styles are not refreshed here. Nothing is
        /// saved until OK.
        /// </summary>
        private void btnOUTClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(FrmMain.LanguageNo(1479), "", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                for (int i = 0; i < FrmMain.m_CommonData.lstOUT.Count; i++)
                {
                    OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed] = "";
                    OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 1] = "";
                    OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 2] = "-";
                    OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 3] = false;
                    OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 4] = "";
                    OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 5] = "";
                    OUTGrid[OUTGrid.Rows.Fixed + i, OUTGrid.Cols.Fixed + 6] = "";
                }
                // Default for the Lamp3 row: on-time 1000 with blinking on at 100/100. 100 + 100 =
                // 200 is within 1000, so these defaults pass the sum check in btnOK_Click.
                OUTGrid[OUTGrid.Rows.Fixed+(int)Common.OUTType.Lamp3, OUTGrid.Cols.Fixed + 2] = "1000";
                OUTGrid[OUTGrid.Rows.Fixed + (int)Common.OUTType.Lamp3, OUTGrid.Cols.Fixed + 3] = true;
                OUTGrid[OUTGrid.Rows.Fixed + (int)Common.OUTType.Lamp3, OUTGrid.Cols.Fixed + 4] = "100";
                OUTGrid[OUTGrid.Rows.Fixed + (int)Common.OUTType.Lamp3, OUTGrid.Cols.Fixed + 5] = "100";
                // The first data row gets on-time 500 and no blinking, so it needs no ON/OFF
                // values.
                OUTGrid[OUTGrid.Rows.Fixed, OUTGrid.Cols.Fixed + 2] = "500";
            }
        }

        /// <summary>
        /// Same as cmb1_DropDownItemClicked; wired only to cmb10, which has no grid, so the
        /// cmbVisible call changes nothing for it.
        /// </summary>
        private void cmb10_DropDownItemClicked(object sender, C1.Win.C1Input.DropDownItemClickedEventArgs e)
        {
            var dd = sender as CtrlInfoSel;
            dd.Info = (e.ClickedItem as CtrlInfoDropDownItem).Info;
            dd.Text = (e.ClickedItem as CtrlInfoDropDownItem).Text;
            cmbVisible();
        }

        /// <summary>
        /// Restyles the blink ON/OFF cells of the changed row when its blink checkbox value
        /// changes. The header row 0 and every other column are ignored. A null value counts as
        /// unchecked and greys the cells.
        /// </summary>
        private void OUTGrid_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Row != 0)
            {
                if (e.Col == OUTGrid.Cols.Fixed + 3)
                {
                    if (OUTGrid[e.Row, e.Col] != null && (bool)OUTGrid[e.Row, e.Col] == true)
                    {
                        OUTGrid.SetCellStyle(e.Row, OUTGrid.Cols.Fixed + 4, ClearStyle);
                        OUTGrid.SetCellStyle(e.Row, OUTGrid.Cols.Fixed + 5, ClearStyle);
                    }
                    else
                    {
                        OUTGrid.SetCellStyle(e.Row, OUTGrid.Cols.Fixed + 4, NonSettingStyle);
                        OUTGrid.SetCellStyle(e.Row, OUTGrid.Cols.Fixed + 5, NonSettingStyle);
                    }
                }
            }
        }
    }
}
