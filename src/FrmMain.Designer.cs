namespace AlreNix
{
    partial class FrmMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.c1MainMenu1 = new C1.Win.C1Command.C1MainMenu();
            this.cmdFile = new C1.Win.C1Command.C1CommandMenu();
            this.cmdHelp = new C1.Win.C1Command.C1CommandMenu();
            this.c1Command1_New = new C1.Win.C1Command.C1Command();
            this.c1Command1_Open = new C1.Win.C1Command.C1Command();
            this.c1Command1_Save = new C1.Win.C1Command.C1Command();
            this.c1excelSave = new C1.Win.C1Command.C1Command();
            this.c1xlsRead = new C1.Win.C1Command.C1Command();
            this.c1excelRead = new C1.Win.C1Command.C1Command();
            this.c1Command1_Print = new C1.Win.C1Command.C1Command();
            this.c1Command1_End = new C1.Win.C1Command.C1Command();
            this.c1Language = new C1.Win.C1Command.C1Command();
            this.c1OtherTool = new C1.Win.C1Command.C1Command();
            this.c1CommandLinkFile = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkNew = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkOpen = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkSave = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkExcelSave = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkXlsRead = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkExcelRead = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkPrint = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkEnd = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkLanguage = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkHelp = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLinkOtherTool = new C1.Win.C1Command.C1CommandLink();
            this.cmbModel = new AlreNix.CtrlInfoSel();
            this.StepGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.CtGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenuStep = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemCopyCt = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSTEPClear = new C1.Win.C1Input.C1Button();
            this.btnCtClear = new C1.Win.C1Input.C1Button();
            this.btnModelSetting = new C1.Win.C1Input.C1Button();
            this.btnPara = new C1.Win.C1Input.C1Button();
            this.btnCSV = new C1.Win.C1Input.C1Button();
            this.btnMemo = new C1.Win.C1Input.C1Button();
            this.btnDisp = new C1.Win.C1Input.C1Button();
            this.btnCheckOne = new C1.Win.C1Input.C1Button();
            this.btnAll = new C1.Win.C1Input.C1Button();
            this.btnSearch = new C1.Win.C1Input.C1Button();
            this.btnMove = new System.Windows.Forms.CheckBox();
            this.btnSTART = new System.Windows.Forms.CheckBox();
            this.btnReset = new C1.Win.C1Input.C1Button();
            this.imgConnect = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSTEP = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCycleTime = new System.Windows.Forms.Label();
            this.grpTEST = new System.Windows.Forms.GroupBox();
            this.lblTest = new System.Windows.Forms.Label();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.picPlay = new System.Windows.Forms.PictureBox();
            this.picPlay_On = new System.Windows.Forms.PictureBox();
            this.picRun = new System.Windows.Forms.PictureBox();
            this.picStop = new System.Windows.Forms.PictureBox();
            this.chkSssSave = new System.Windows.Forms.CheckBox();
            this.chkSssLoad = new System.Windows.Forms.CheckBox();
            this.toolMemo = new System.Windows.Forms.ToolTip(this.components);
            this.toolCSV = new System.Windows.Forms.ToolTip(this.components);
            this.toolOUTPUT = new System.Windows.Forms.ToolTip(this.components);
            this.toolSetting = new System.Windows.Forms.ToolTip(this.components);
            this.toolCheckOne = new System.Windows.Forms.ToolTip(this.components);
            this.toolAll = new System.Windows.Forms.ToolTip(this.components);
            this.toolSearch = new System.Windows.Forms.ToolTip(this.components);
            this.toolModel = new System.Windows.Forms.ToolTip(this.components);
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            ((System.ComponentModel.ISupportInitialize)(this.cmbModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CtGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSTEPClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCtClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlay_On)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStop)).BeginInit();
            this.contextMenuStep.SuspendLayout();
            this.contextMenuCt.SuspendLayout();
            this.grpTEST.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.cmdFile);
            this.c1CommandHolder1.Commands.Add(this.cmdHelp);
            this.c1CommandHolder1.Commands.Add(this.c1Command1_New);
            this.c1CommandHolder1.Commands.Add(this.c1Command1_Open);
            this.c1CommandHolder1.Commands.Add(this.c1Command1_Save);
            this.c1CommandHolder1.Commands.Add(this.c1excelSave);
            this.c1CommandHolder1.Commands.Add(this.c1xlsRead);
            this.c1CommandHolder1.Commands.Add(this.c1excelRead);
            this.c1CommandHolder1.Commands.Add(this.c1Command1_Print);
            this.c1CommandHolder1.Commands.Add(this.c1Command1_End);
            this.c1CommandHolder1.Commands.Add(this.c1Language);
            this.c1CommandHolder1.Commands.Add(this.c1OtherTool);
            this.c1CommandHolder1.Owner = this;
            // 
            // c1MainMenu1
            // 
            this.c1MainMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLinkFile,
            this.c1CommandLinkLanguage,
            this.c1CommandLinkHelp});
            this.c1MainMenu1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1MainMenu1.Name = "c1MainMenu1";
            // 
            // cmdFile
            // 
            this.cmdFile.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLinkNew,
            this.c1CommandLinkOpen,
            this.c1CommandLinkSave,
            this.c1CommandLinkExcelSave,
            this.c1CommandLinkXlsRead,
            this.c1CommandLinkExcelRead,
            this.c1CommandLinkPrint,
            this.c1CommandLinkEnd});
            this.cmdFile.Name = "cmdFile";
            this.cmdFile.Text = "ファイル";
            // 
            // cmdHelp
            // 
            this.cmdHelp.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLinkOtherTool});
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Text = "ヘルプ";
            // 
            // c1Command1_New
            // 
            this.c1Command1_New.Name = "c1Command1_New";
            this.c1Command1_New.Text = "新規作成";
            this.c1Command1_New.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_New_Click);
            // 
            // c1Command1_Open
            // 
            this.c1Command1_Open.Name = "c1Command1_Open";
            this.c1Command1_Open.Text = "開く";
            this.c1Command1_Open.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Open_Click);
            // 
            // c1Command1_Save
            // 
            this.c1Command1_Save.Name = "c1Command1_Save";
            this.c1Command1_Save.Text = "保存";
            this.c1Command1_Save.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Save_Click);
            // 
            // c1excelSave
            // 
            this.c1excelSave.Name = "c1excelSave";
            this.c1excelSave.Text = "Excel保存";
            this.c1excelSave.Click += new C1.Win.C1Command.ClickEventHandler(this.c1excelSave_Click);
            // 
            // c1xlsRead
            // 
            this.c1xlsRead.Name = "c1xlsRead";
            this.c1xlsRead.Text = "Excel読込";
            this.c1xlsRead.Click += new C1.Win.C1Command.ClickEventHandler(this.c1xlsRead_Click);
            // 
            // c1excelRead
            // 
            this.c1excelRead.Name = "c1excelRead";
            this.c1excelRead.Text = "圧縮Excel読込";
            this.c1excelRead.Click += new C1.Win.C1Command.ClickEventHandler(this.c1excelRead_Click);
            // 
            // c1Command1_Print
            // 
            this.c1Command1_Print.Name = "c1Command1_Print";
            this.c1Command1_Print.Text = "印刷";
            this.c1Command1_Print.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Print_Click);
            // 
            // c1Command1_End
            // 
            this.c1Command1_End.Name = "c1Command1_End";
            this.c1Command1_End.Text = "終了";
            this.c1Command1_End.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_End_Click);
            // 
            // c1Language
            // 
            this.c1Language.Name = "c1Language";
            this.c1Language.Text = "言語";
            this.c1Language.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Language_Click);
            // 
            // c1OtherTool
            // 
            this.c1OtherTool.Name = "c1OtherTool";
            this.c1OtherTool.Text = "他ツール起動";
            this.c1OtherTool.Click += new C1.Win.C1Command.ClickEventHandler(this.c1OtherTool_Click);
            // 
            // command links
            // 
            this.c1CommandLinkFile.Command = this.cmdFile;
            this.c1CommandLinkNew.Command = this.c1Command1_New;
            this.c1CommandLinkOpen.Command = this.c1Command1_Open;
            this.c1CommandLinkSave.Command = this.c1Command1_Save;
            this.c1CommandLinkExcelSave.Command = this.c1excelSave;
            this.c1CommandLinkExcelSave.Delimiter = true;
            this.c1CommandLinkXlsRead.Command = this.c1xlsRead;
            this.c1CommandLinkExcelRead.Command = this.c1excelRead;
            this.c1CommandLinkPrint.Command = this.c1Command1_Print;
            this.c1CommandLinkPrint.Delimiter = true;
            this.c1CommandLinkEnd.Command = this.c1Command1_End;
            this.c1CommandLinkEnd.Delimiter = true;
            this.c1CommandLinkLanguage.Command = this.c1Language;
            this.c1CommandLinkHelp.Command = this.cmdHelp;
            this.c1CommandLinkOtherTool.Command = this.c1OtherTool;
            // 
            // cmbModel
            // 
            this.cmbModel.Location = new System.Drawing.Point(12, 40);
            this.cmbModel.Name = "cmbModel";
            this.cmbModel.Size = new System.Drawing.Size(200, 30);
            this.cmbModel.TabIndex = 0;
            this.cmbModel.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmbModel_DropDownItemClicked);
            // 
            // StepGrid
            // 
            this.StepGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.StepGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.StepGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.StepGrid.ColumnInfo = "7,1,0,0,0,-1,Columns:0{Width:50;}\t1{Width:70;Caption:\"SiO No.\";}\t2{Width:70;Caption:\"OUT No.\";}\t3{Width:60;Caption:\"Same\";}\t4{Width:80;Caption:\"Delay(ms)\";}\t5{Width:60;Caption:\"Count\";}\t6{Width:220;Caption:\"Comment\";}\t";
            this.StepGrid.ContextMenuStrip = this.contextMenuStep;
            this.StepGrid.ExtendLastCol = true;
            this.StepGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.StepGrid.Location = new System.Drawing.Point(12, 110);
            this.StepGrid.Name = "StepGrid";
            this.StepGrid.Size = new System.Drawing.Size(700, 600);
            this.StepGrid.TabIndex = 1;
            this.StepGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.StepGrid_BeforeEdit);
            this.StepGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.StepGrid_AfterEdit);
            this.StepGrid.BeforeRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.StepGrid_BeforeRowColChange);
            this.StepGrid.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.StepGrid_BeforeSelChange);
            this.StepGrid.SelChange += new System.EventHandler(this.StepGrid_SelChange);
            this.StepGrid.EnabledChanged += new System.EventHandler(this.StepGrid_EnabledChanged);
            // 
            // CtGrid
            // 
            this.CtGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.CtGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.CtGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CtGrid.ColumnInfo = "8,1,0,0,0,-1,Columns:0{Width:30;}\t1{Width:110;Caption:\"IP\";}\t2{Width:60;Caption:\"Port\";}\t3{Width:130;Caption:\"MAC\";}\t4{Width:70;Caption:\"Ver.\";}\t5{Width:100;}\t6{Width:100;}\t7{Width:120;}\t";
            this.CtGrid.ContextMenuStrip = this.contextMenuCt;
            this.CtGrid.ExtendLastCol = true;
            this.CtGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.CtGrid.Location = new System.Drawing.Point(730, 110);
            this.CtGrid.Name = "CtGrid";
            this.CtGrid.Size = new System.Drawing.Size(740, 220);
            this.CtGrid.TabIndex = 2;
            // 
            // contextMenuStep
            // 
            this.contextMenuStep.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemCopy});
            this.contextMenuStep.Name = "contextMenuStep";
            this.ItemCopy.Name = "ItemCopy";
            this.ItemCopy.Text = "Copy";
            this.ItemCopy.Click += new System.EventHandler(this.ItemCopy_Click);
            // 
            // contextMenuCt
            // 
            this.contextMenuCt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemCopyCt});
            this.contextMenuCt.Name = "contextMenuCt";
            this.ItemCopyCt.Name = "ItemCopyCt";
            this.ItemCopyCt.Text = "Copy";
            this.ItemCopyCt.Click += new System.EventHandler(this.ItemCopyCt_Click);
            // 
            // btnSTEPClear
            // 
            this.btnSTEPClear.BackgroundImage = global::AlreNix.Properties.Resources.trash;
            this.btnSTEPClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSTEPClear.Location = new System.Drawing.Point(689, 84);
            this.btnSTEPClear.Name = "btnSTEPClear";
            this.btnSTEPClear.Size = new System.Drawing.Size(23, 23);
            this.btnSTEPClear.TabIndex = 3;
            this.btnSTEPClear.UseVisualStyleBackColor = true;
            this.btnSTEPClear.Click += new System.EventHandler(this.btnSTEPClear_Click);
            // 
            // btnCtClear
            // 
            this.btnCtClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCtClear.BackgroundImage = global::AlreNix.Properties.Resources.trash;
            this.btnCtClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnCtClear.Location = new System.Drawing.Point(1447, 84);
            this.btnCtClear.Name = "btnCtClear";
            this.btnCtClear.Size = new System.Drawing.Size(23, 23);
            this.btnCtClear.TabIndex = 4;
            this.btnCtClear.UseVisualStyleBackColor = true;
            this.btnCtClear.Click += new System.EventHandler(this.btnCtClear_Click);
            // 
            // btnModelSetting
            // 
            this.btnModelSetting.Location = new System.Drawing.Point(220, 40);
            this.btnModelSetting.Name = "btnModelSetting";
            this.btnModelSetting.Size = new System.Drawing.Size(150, 30);
            this.btnModelSetting.TabIndex = 5;
            this.btnModelSetting.Tag = "1468";
            this.btnModelSetting.Text = "Model設定";
            this.btnModelSetting.UseVisualStyleBackColor = true;
            this.btnModelSetting.Click += new System.EventHandler(this.btnModelSetting_Click);
            // 
            // btnPara
            // 
            this.btnPara.Location = new System.Drawing.Point(376, 40);
            this.btnPara.Name = "btnPara";
            this.btnPara.Size = new System.Drawing.Size(150, 30);
            this.btnPara.TabIndex = 6;
            this.btnPara.Tag = "1485";
            this.btnPara.Text = "パラメータ設定";
            this.btnPara.UseVisualStyleBackColor = true;
            this.btnPara.Click += new System.EventHandler(this.btnPara_Click);
            // 
            // btnCSV
            // 
            this.btnCSV.Location = new System.Drawing.Point(532, 40);
            this.btnCSV.Name = "btnCSV";
            this.btnCSV.Size = new System.Drawing.Size(150, 30);
            this.btnCSV.TabIndex = 7;
            this.btnCSV.Tag = "1483";
            this.btnCSV.Text = "CSV設定";
            this.btnCSV.UseVisualStyleBackColor = true;
            this.btnCSV.Click += new System.EventHandler(this.btnCSV_Click);
            // 
            // btnMemo
            // 
            this.btnMemo.Location = new System.Drawing.Point(688, 40);
            this.btnMemo.Name = "btnMemo";
            this.btnMemo.Size = new System.Drawing.Size(150, 30);
            this.btnMemo.TabIndex = 8;
            this.btnMemo.Tag = "1482";
            this.btnMemo.Text = "I/Oメモ";
            this.btnMemo.UseVisualStyleBackColor = true;
            this.btnMemo.Click += new System.EventHandler(this.btnMemo_Click);
            // 
            // btnDisp
            // 
            this.btnDisp.Location = new System.Drawing.Point(844, 40);
            this.btnDisp.Name = "btnDisp";
            this.btnDisp.Size = new System.Drawing.Size(150, 30);
            this.btnDisp.TabIndex = 9;
            this.btnDisp.Tag = "1484";
            this.btnDisp.Text = "出力表示";
            this.btnDisp.UseVisualStyleBackColor = true;
            this.btnDisp.Click += new System.EventHandler(this.btnDisp_Click);
            // 
            // btnCheckOne
            // 
            this.btnCheckOne.Location = new System.Drawing.Point(730, 338);
            this.btnCheckOne.Name = "btnCheckOne";
            this.btnCheckOne.Size = new System.Drawing.Size(240, 32);
            this.btnCheckOne.TabIndex = 10;
            this.btnCheckOne.Tag = "1486";
            this.btnCheckOne.Text = "1台確認";
            this.btnCheckOne.UseVisualStyleBackColor = true;
            this.btnCheckOne.Click += new System.EventHandler(this.btnCheckOne_Click);
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(976, 338);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(240, 32);
            this.btnAll.TabIndex = 11;
            this.btnAll.Tag = "1487";
            this.btnAll.Text = "全台確認";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(1222, 338);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(240, 32);
            this.btnSearch.TabIndex = 12;
            this.btnSearch.Tag = "1488";
            this.btnSearch.Text = "検索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnMove
            // 
            this.btnMove.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnMove.Location = new System.Drawing.Point(730, 400);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(160, 50);
            this.btnMove.TabIndex = 13;
            this.btnMove.Tag = "13";
            this.btnMove.Text = "運転モード";
            this.btnMove.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnMove.UseVisualStyleBackColor = true;
            this.btnMove.CheckedChanged += new System.EventHandler(this.btnMove_CheckedChanged);
            // 
            // btnSTART
            // 
            this.btnSTART.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnSTART.Enabled = false;
            this.btnSTART.Location = new System.Drawing.Point(900, 400);
            this.btnSTART.Name = "btnSTART";
            this.btnSTART.Size = new System.Drawing.Size(160, 50);
            this.btnSTART.TabIndex = 14;
            this.btnSTART.Tag = "1389";
            this.btnSTART.Text = "始動";
            this.btnSTART.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnSTART.UseVisualStyleBackColor = true;
            this.btnSTART.CheckedChanged += new System.EventHandler(this.btnSTART_CheckedChanged);
            // 
            // btnReset
            // 
            this.btnReset.Enabled = false;
            this.btnReset.Location = new System.Drawing.Point(1070, 400);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(120, 50);
            this.btnReset.TabIndex = 15;
            this.btnReset.Text = "RESET";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // imgConnect
            // 
            this.imgConnect.Image = global::AlreNix.Properties.Resources.connection;
            this.imgConnect.Location = new System.Drawing.Point(1200, 410);
            this.imgConnect.Name = "imgConnect";
            this.imgConnect.Size = new System.Drawing.Size(32, 32);
            this.imgConnect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgConnect.TabStop = false;
            this.imgConnect.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(730, 470);
            this.label1.Name = "label1";
            this.label1.Text = "STEP";
            // 
            // lblSTEP
            // 
            this.lblSTEP.BackColor = System.Drawing.Color.LightGray;
            this.lblSTEP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSTEP.Location = new System.Drawing.Point(800, 465);
            this.lblSTEP.Name = "lblSTEP";
            this.lblSTEP.Size = new System.Drawing.Size(90, 26);
            this.lblSTEP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(900, 470);
            this.label2.Name = "label2";
            this.label2.Text = "Cycle Time";
            // 
            // lblCycleTime
            // 
            this.lblCycleTime.BackColor = System.Drawing.Color.White;
            this.lblCycleTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCycleTime.Location = new System.Drawing.Point(990, 465);
            this.lblCycleTime.Name = "lblCycleTime";
            this.lblCycleTime.Size = new System.Drawing.Size(120, 26);
            this.lblCycleTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpTEST
            // 
            this.grpTEST.BackColor = System.Drawing.Color.LightGray;
            this.grpTEST.Controls.Add(this.lblTest);
            this.grpTEST.Controls.Add(this.picBack);
            this.grpTEST.Controls.Add(this.picPlay_On);
            this.grpTEST.Controls.Add(this.picPlay);
            this.grpTEST.Controls.Add(this.picRun);
            this.grpTEST.Controls.Add(this.picStop);
            this.grpTEST.Enabled = false;
            this.grpTEST.Location = new System.Drawing.Point(730, 510);
            this.grpTEST.Name = "grpTEST";
            this.grpTEST.Size = new System.Drawing.Size(380, 80);
            this.grpTEST.TabIndex = 16;
            this.grpTEST.TabStop = false;
            this.grpTEST.Text = "OUTPUT TEST";
            this.grpTEST.EnabledChanged += new System.EventHandler(this.grpTEST_EnabledChanged);
            // 
            // lblTest
            // 
            this.lblTest.BackColor = System.Drawing.Color.LightGray;
            this.lblTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTest.Location = new System.Drawing.Point(10, 30);
            this.lblTest.Name = "lblTest";
            this.lblTest.Size = new System.Drawing.Size(70, 32);
            this.lblTest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picBack
            // 
            this.picBack.Image = global::AlreNix.Properties.Resources.Back;
            this.picBack.Location = new System.Drawing.Point(100, 30);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(32, 32);
            this.picBack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBack.TabStop = false;
            this.picBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBack_MouseDown);
            // 
            // picPlay
            // 
            this.picPlay.Image = global::AlreNix.Properties.Resources.Play;
            this.picPlay.Location = new System.Drawing.Point(160, 30);
            this.picPlay.Name = "picPlay";
            this.picPlay.Size = new System.Drawing.Size(32, 32);
            this.picPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPlay.TabStop = false;
            this.picPlay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picPlay_MouseDown);
            // 
            // picPlay_On
            // 
            this.picPlay_On.Image = global::AlreNix.Properties.Resources.Play_On;
            this.picPlay_On.Location = new System.Drawing.Point(160, 64);
            this.picPlay_On.Name = "picPlay_On";
            this.picPlay_On.Size = new System.Drawing.Size(32, 8);
            this.picPlay_On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPlay_On.TabStop = false;
            this.picPlay_On.Visible = false;
            // 
            // picRun
            // 
            this.picRun.Image = global::AlreNix.Properties.Resources.Run;
            this.picRun.Location = new System.Drawing.Point(220, 30);
            this.picRun.Name = "picRun";
            this.picRun.Size = new System.Drawing.Size(32, 32);
            this.picRun.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRun.TabStop = false;
            this.picRun.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picRun_MouseDown);
            // 
            // picStop
            // 
            this.picStop.Image = global::AlreNix.Properties.Resources.Stop;
            this.picStop.Location = new System.Drawing.Point(280, 30);
            this.picStop.Name = "picStop";
            this.picStop.Size = new System.Drawing.Size(32, 32);
            this.picStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picStop.TabStop = false;
            this.picStop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picStop_MouseDown);
            // 
            // chkSssSave
            // 
            this.chkSssSave.AutoSize = true;
            this.chkSssSave.Location = new System.Drawing.Point(730, 610);
            this.chkSssSave.Name = "chkSssSave";
            this.chkSssSave.TabIndex = 17;
            this.chkSssSave.Text = "sss.xls 保存";
            this.chkSssSave.UseVisualStyleBackColor = true;
            this.chkSssSave.CheckedChanged += new System.EventHandler(this.chkSssSave_CheckedChanged);
            // 
            // chkSssLoad
            // 
            this.chkSssLoad.AutoSize = true;
            this.chkSssLoad.Location = new System.Drawing.Point(880, 610);
            this.chkSssLoad.Name = "chkSssLoad";
            this.chkSssLoad.TabIndex = 18;
            this.chkSssLoad.Text = "sss.xls 読込";
            this.chkSssLoad.UseVisualStyleBackColor = true;
            this.chkSssLoad.CheckedChanged += new System.EventHandler(this.chkSssLoad_CheckedChanged);
            // 
            // printDocument
            // 
            this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_BeginPrint);
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // FrmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1484, 722);
            this.Controls.Add(this.grpTEST);
            this.Controls.Add(this.lblCycleTime);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblSTEP);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.imgConnect);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSTART);
            this.Controls.Add(this.btnMove);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.btnCheckOne);
            this.Controls.Add(this.btnDisp);
            this.Controls.Add(this.btnMemo);
            this.Controls.Add(this.btnCSV);
            this.Controls.Add(this.btnPara);
            this.Controls.Add(this.btnModelSetting);
            this.Controls.Add(this.btnCtClear);
            this.Controls.Add(this.btnSTEPClear);
            this.Controls.Add(this.chkSssLoad);
            this.Controls.Add(this.chkSssSave);
            this.Controls.Add(this.CtGrid);
            this.Controls.Add(this.StepGrid);
            this.Controls.Add(this.cmbModel);
            this.Controls.Add(this.c1MainMenu1);
            this.Name = "FrmMain";
            this.Text = "IoT-Monitor for STEP";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.cmbModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CtGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSTEPClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCtClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlay_On)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStop)).EndInit();
            this.contextMenuStep.ResumeLayout(false);
            this.contextMenuCt.ResumeLayout(false);
            this.grpTEST.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1MainMenu c1MainMenu1;
        private C1.Win.C1Command.C1CommandMenu cmdFile;
        private C1.Win.C1Command.C1CommandMenu cmdHelp;
        private C1.Win.C1Command.C1Command c1Command1_New;
        private C1.Win.C1Command.C1Command c1Command1_Open;
        private C1.Win.C1Command.C1Command c1Command1_Save;
        private C1.Win.C1Command.C1Command c1excelSave;
        private C1.Win.C1Command.C1Command c1xlsRead;
        private C1.Win.C1Command.C1Command c1excelRead;
        private C1.Win.C1Command.C1Command c1Command1_Print;
        private C1.Win.C1Command.C1Command c1Command1_End;
        private C1.Win.C1Command.C1Command c1Language;
        private C1.Win.C1Command.C1Command c1OtherTool;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkFile;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkNew;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkOpen;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkSave;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkExcelSave;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkXlsRead;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkExcelRead;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkPrint;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkEnd;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkLanguage;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkHelp;
        private C1.Win.C1Command.C1CommandLink c1CommandLinkOtherTool;
        private CtrlInfoSel cmbModel;
        private C1.Win.C1FlexGrid.C1FlexGrid StepGrid;
        private C1.Win.C1FlexGrid.C1FlexGrid CtGrid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStep;
        private System.Windows.Forms.ToolStripMenuItem ItemCopy;
        private System.Windows.Forms.ContextMenuStrip contextMenuCt;
        private System.Windows.Forms.ToolStripMenuItem ItemCopyCt;
        private C1.Win.C1Input.C1Button btnSTEPClear;
        private C1.Win.C1Input.C1Button btnCtClear;
        private C1.Win.C1Input.C1Button btnModelSetting;
        private C1.Win.C1Input.C1Button btnPara;
        private C1.Win.C1Input.C1Button btnCSV;
        private C1.Win.C1Input.C1Button btnMemo;
        private C1.Win.C1Input.C1Button btnDisp;
        private C1.Win.C1Input.C1Button btnCheckOne;
        private C1.Win.C1Input.C1Button btnAll;
        private C1.Win.C1Input.C1Button btnSearch;
        private System.Windows.Forms.CheckBox btnMove;
        private System.Windows.Forms.CheckBox btnSTART;
        private C1.Win.C1Input.C1Button btnReset;
        private System.Windows.Forms.PictureBox imgConnect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblSTEP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCycleTime;
        private System.Windows.Forms.GroupBox grpTEST;
        private System.Windows.Forms.Label lblTest;
        private System.Windows.Forms.PictureBox picBack;
        private System.Windows.Forms.PictureBox picPlay;
        private System.Windows.Forms.PictureBox picPlay_On;
        private System.Windows.Forms.PictureBox picRun;
        private System.Windows.Forms.PictureBox picStop;
        private System.Windows.Forms.CheckBox chkSssSave;
        private System.Windows.Forms.CheckBox chkSssLoad;
        private System.Windows.Forms.ToolTip toolMemo;
        private System.Windows.Forms.ToolTip toolCSV;
        private System.Windows.Forms.ToolTip toolOUTPUT;
        private System.Windows.Forms.ToolTip toolSetting;
        private System.Windows.Forms.ToolTip toolCheckOne;
        private System.Windows.Forms.ToolTip toolAll;
        private System.Windows.Forms.ToolTip toolSearch;
        private System.Windows.Forms.ToolTip toolModel;
        private System.Drawing.Printing.PrintDocument printDocument;
    }
}
