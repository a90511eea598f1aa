using AlreNix.Properties;

namespace AlreNix
{
    partial class FrmPara
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPara));
            this.grpPara = new System.Windows.Forms.GroupBox();
            this.btnParaClear = new C1.Win.C1Input.C1Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.cmb7 = new AlreNix.CtrlInfoSel();
            this.cmb5 = new AlreNix.CtrlInfoSel();
            this.cmb10 = new AlreNix.CtrlInfoSel();
            this.cmb6 = new AlreNix.CtrlInfoSel();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmb4 = new AlreNix.CtrlInfoSel();
            this.IN_Miss_Return_Grid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmb2 = new AlreNix.CtrlInfoSel();
            this.STEPOUT_Grid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmb1 = new AlreNix.CtrlInfoSel();
            this.STEPCond_Grid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmb3 = new AlreNix.CtrlInfoSel();
            this.IN_Grid_Miss = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmb8 = new AlreNix.CtrlInfoSel();
            this.IN_Grid_RESET = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmb9 = new AlreNix.CtrlInfoSel();
            this.START_Grid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpOUT = new System.Windows.Forms.GroupBox();
            this.btnOUTClear = new C1.Win.C1Input.C1Button();
            this.OUTGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnParaClear)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb6)).BeginInit();
            this.flowLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IN_Miss_Return_Grid)).BeginInit();
            this.flowLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.STEPOUT_Grid)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.STEPCond_Grid)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IN_Grid_Miss)).BeginInit();
            this.flowLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IN_Grid_RESET)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.START_Grid)).BeginInit();
            this.grpOUT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnOUTClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OUTGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // grpPara
            // 
            this.grpPara.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPara.Controls.Add(this.btnParaClear);
            this.grpPara.Controls.Add(this.tableLayoutPanel2);
            this.grpPara.Location = new System.Drawing.Point(28, 13);
            this.grpPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grpPara.Name = "grpPara";
            this.grpPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grpPara.Size = new System.Drawing.Size(1141, 370);
            this.grpPara.TabIndex = 0;
            this.grpPara.TabStop = false;
            this.grpPara.Tag = "1462";
            this.grpPara.Text = "パラメータ";
            // 
            // btnParaClear
            // 
            this.btnParaClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnParaClear.BackgroundImage = global::AlreNix.Properties.Resources.trash;
            this.btnParaClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnParaClear.Location = new System.Drawing.Point(1106, -1);
            this.btnParaClear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnParaClear.Name = "btnParaClear";
            this.btnParaClear.Size = new System.Drawing.Size(23, 23);
            this.btnParaClear.TabIndex = 29;
            this.btnParaClear.UseVisualStyleBackColor = true;
            this.btnParaClear.Click += new System.EventHandler(this.btnParaClear_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.96994F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.27498F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.61627F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.09814F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.90893F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.48541F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel5, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel4, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel3, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label7, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label9, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel6, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 3, 2);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(19, 29);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1097, 335);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.cmb7, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.cmb5, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.cmb10, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.cmb6, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(859, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel2.SetRowSpan(this.tableLayoutPanel3, 3);
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(238, 335);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // cmb7
            // 
            this.cmb7.Info = null;
            this.cmb7.Location = new System.Drawing.Point(3, 253);
            this.cmb7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb7.Name = "cmb7";
            this.cmb7.Size = new System.Drawing.Size(228, 34);
            this.cmb7.TabIndex = 18;
            this.cmb7.Text = "---";
            this.cmb7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb7.UseVisualStyleBackColor = true;
            this.cmb7.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb1_DropDownItemClicked);
            // 
            // cmb5
            // 
            this.cmb5.Info = null;
            this.cmb5.Location = new System.Drawing.Point(3, 4);
            this.cmb5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb5.Name = "cmb5";
            this.cmb5.Size = new System.Drawing.Size(228, 34);
            this.cmb5.TabIndex = 16;
            this.cmb5.Text = "---";
            this.cmb5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb5.UseVisualStyleBackColor = true;
            this.cmb5.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb1_DropDownItemClicked);
            // 
            // cmb10
            // 
            this.cmb10.Info = null;
            this.cmb10.Location = new System.Drawing.Point(3, 170);
            this.cmb10.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb10.Name = "cmb10";
            this.cmb10.Size = new System.Drawing.Size(228, 37);
            this.cmb10.TabIndex = 18;
            this.cmb10.Text = "---";
            this.cmb10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb10.UseVisualStyleBackColor = true;
            this.cmb10.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb10_DropDownItemClicked);
            // 
            // cmb6
            // 
            this.cmb6.Info = null;
            this.cmb6.Location = new System.Drawing.Point(3, 87);
            this.cmb6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb6.Name = "cmb6";
            this.cmb6.Size = new System.Drawing.Size(228, 34);
            this.cmb6.TabIndex = 17;
            this.cmb6.Text = "---";
            this.cmb6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb6.UseVisualStyleBackColor = true;
            this.cmb6.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb1_DropDownItemClicked);
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.cmb4);
            this.flowLayoutPanel5.Controls.Add(this.IN_Miss_Return_Grid);
            this.flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(513, 4);
            this.flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(202, 103);
            this.flowLayoutPanel5.TabIndex = 3;
            // 
            // cmb4
            // 
            this.cmb4.Info = null;
            this.cmb4.Location = new System.Drawing.Point(3, 4);
            this.cmb4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb4.Name = "cmb4";
            this.cmb4.Size = new System.Drawing.Size(193, 30);
            this.cmb4.TabIndex = 15;
            this.cmb4.Text = "---";
            this.cmb4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb4.UseVisualStyleBackColor = true;
            this.cmb4.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb1_DropDownItemClicked);
            // 
            // IN_Miss_Return_Grid
            // 
            this.IN_Miss_Return_Grid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.IN_Miss_Return_Grid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.IN_Miss_Return_Grid.AutoClipboard = true;
            this.IN_Miss_Return_Grid.AutoResize = true;
            this.IN_Miss_Return_Grid.ColumnInfo = "2,0,0,0,0,-1,Columns:0{Width:71;Caption:\"SiO No.\";}\t1{Width:58;AllowSorting:False;" +
    "Caption:\"IN No.\";}\t";
            this.IN_Miss_Return_Grid.ExtendLastCol = true;
            this.IN_Miss_Return_Grid.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.IN_Miss_Return_Grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.IN_Miss_Return_Grid.Location = new System.Drawing.Point(3, 42);
            this.IN_Miss_Return_Grid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.IN_Miss_Return_Grid.Name = "IN_Miss_Return_Grid";
            this.IN_Miss_Return_Grid.Rows.Count = 2;
            this.IN_Miss_Return_Grid.Size = new System.Drawing.Size(193, 42);
            this.IN_Miss_Return_Grid.TabIndex = 15;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel4.Controls.Add(this.cmb2);
            this.flowLayoutPanel4.Controls.Add(this.STEPOUT_Grid);
            this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(155, 115);
            this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(204, 103);
            this.flowLayoutPanel4.TabIndex = 14;
            // 
            // cmb2
            // 
            this.cmb2.Info = null;
            this.cmb2.Location = new System.Drawing.Point(3, 4);
            this.cmb2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb2.Name = "cmb2";
            this.cmb2.Size = new System.Drawing.Size(193, 30);
            this.cmb2.TabIndex = 13;
            this.cmb2.Text = "---";
            this.cmb2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb2.UseVisualStyleBackColor = true;
            this.cmb2.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb1_DropDownItemClicked);
            // 
            // STEPOUT_Grid
            // 
            this.STEPOUT_Grid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.STEPOUT_Grid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.STEPOUT_Grid.AutoClipboard = true;
            this.STEPOUT_Grid.AutoResize = true;
            this.STEPOUT_Grid.ColumnInfo = "2,0,0,0,0,-1,Columns:0{Width:71;Caption:\"点滅ON(ms)\";}\t1{Width:78;AllowSorting:Fals" +
    "e;Caption:\"点滅OFF(ms)\";}\t";
            this.STEPOUT_Grid.ExtendLastCol = true;
            this.STEPOUT_Grid.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.STEPOUT_Grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.STEPOUT_Grid.Location = new System.Drawing.Point(3, 42);
            this.STEPOUT_Grid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.STEPOUT_Grid.Name = "STEPOUT_Grid";
            this.STEPOUT_Grid.Rows.Count = 2;
            this.STEPOUT_Grid.Size = new System.Drawing.Size(193, 41);
            this.STEPOUT_Grid.TabIndex = 15;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(718, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel2.SetRowSpan(this.tableLayoutPanel1, 3);
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(141, 335);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 178);
            this.label11.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(127, 36);
            this.label11.TabIndex = 12;
            this.label11.Tag = "1436";
            this.label11.Text = "9.バーコードスキャンでのModel切替";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 12);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(127, 36);
            this.label4.TabIndex = 9;
            this.label4.Tag = "1434";
            this.label4.Text = "7.入力ミスからの復帰後動作";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 95);
            this.label10.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(127, 36);
            this.label10.TabIndex = 11;
            this.label10.Tag = "1435";
            this.label10.Text = "8.通信切断時の警告画面";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 261);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 18);
            this.label6.TabIndex = 11;
            this.label6.Tag = "1437";
            this.label6.Text = "10.ループ設定";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.cmb1);
            this.flowLayoutPanel3.Controls.Add(this.STEPCond_Grid);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(155, 4);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(204, 95);
            this.flowLayoutPanel3.TabIndex = 8;
            // 
            // cmb1
            // 
            this.cmb1.Info = null;
            this.cmb1.Location = new System.Drawing.Point(3, 4);
            this.cmb1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb1.Name = "cmb1";
            this.cmb1.Size = new System.Drawing.Size(193, 30);
            this.cmb1.TabIndex = 6;
            this.cmb1.Text = "---";
            this.cmb1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb1.UseVisualStyleBackColor = true;
            this.cmb1.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb1_DropDownItemClicked);
            // 
            // STEPCond_Grid
            // 
            this.STEPCond_Grid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.STEPCond_Grid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.STEPCond_Grid.AutoClipboard = true;
            this.STEPCond_Grid.AutoResize = true;
            this.STEPCond_Grid.ColumnInfo = "2,0,0,0,0,-1,Columns:0{Width:71;Caption:\"SiO No.\";}\t1{Width:58;AllowSorting:False;" +
    "Caption:\"IN No.\";}\t";
            this.STEPCond_Grid.ExtendLastCol = true;
            this.STEPCond_Grid.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.STEPCond_Grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.STEPCond_Grid.Location = new System.Drawing.Point(3, 42);
            this.STEPCond_Grid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.STEPCond_Grid.Name = "STEPCond_Grid";
            this.STEPCond_Grid.Rows.Count = 2;
            this.STEPCond_Grid.Size = new System.Drawing.Size(193, 42);
            this.STEPCond_Grid.TabIndex = 15;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.Controls.Add(this.cmb3);
            this.flowLayoutPanel2.Controls.Add(this.IN_Grid_Miss);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(155, 226);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(204, 105);
            this.flowLayoutPanel2.TabIndex = 2;
            // 
            // cmb3
            // 
            this.cmb3.Info = null;
            this.cmb3.Location = new System.Drawing.Point(3, 4);
            this.cmb3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb3.Name = "cmb3";
            this.cmb3.Size = new System.Drawing.Size(193, 30);
            this.cmb3.TabIndex = 14;
            this.cmb3.Text = "---";
            this.cmb3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb3.UseVisualStyleBackColor = true;
            this.cmb3.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb1_DropDownItemClicked);
            // 
            // IN_Grid_Miss
            // 
            this.IN_Grid_Miss.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.IN_Grid_Miss.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.IN_Grid_Miss.AutoClipboard = true;
            this.IN_Grid_Miss.AutoResize = true;
            this.IN_Grid_Miss.ColumnInfo = "2,0,0,0,0,-1,Columns:0{Width:71;Caption:\"点滅ON(ms)\";}\t1{Width:78;AllowSorting:Fals" +
    "e;Caption:\"点滅OFF(ms)\";}\t";
            this.IN_Grid_Miss.ExtendLastCol = true;
            this.IN_Grid_Miss.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.IN_Grid_Miss.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.IN_Grid_Miss.Location = new System.Drawing.Point(3, 42);
            this.IN_Grid_Miss.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.IN_Grid_Miss.Name = "IN_Grid_Miss";
            this.IN_Grid_Miss.Rows.Count = 2;
            this.IN_Grid_Miss.Size = new System.Drawing.Size(193, 42);
            this.IN_Grid_Miss.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(365, 12);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 36);
            this.label3.TabIndex = 8;
            this.label3.Tag = "1431";
            this.label3.Text = "4.入力ミスからの復帰条件";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 234);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(145, 18);
            this.label2.TabIndex = 7;
            this.label2.Tag = "1430";
            this.label2.Text = "3.入力ミス時のSTEP出力";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 123);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 18);
            this.label1.TabIndex = 6;
            this.label1.Tag = "1429";
            this.label1.Text = "2.STEP出力";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 12);
            this.label8.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 18);
            this.label8.TabIndex = 7;
            this.label8.Tag = "1428";
            this.label8.Text = "1.STEP条件";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(365, 123);
            this.label7.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 18);
            this.label7.TabIndex = 12;
            this.label7.Tag = "1432";
            this.label7.Text = "5.STEPリセット";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(365, 234);
            this.label9.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 18);
            this.label9.TabIndex = 13;
            this.label9.Tag = "1433";
            this.label9.Text = "6.開始/中断";
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Controls.Add(this.cmb8);
            this.flowLayoutPanel6.Controls.Add(this.IN_Grid_RESET);
            this.flowLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel6.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel6.Location = new System.Drawing.Point(513, 115);
            this.flowLayoutPanel6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(202, 103);
            this.flowLayoutPanel6.TabIndex = 7;
            // 
            // cmb8
            // 
            this.cmb8.Info = null;
            this.cmb8.Location = new System.Drawing.Point(3, 4);
            this.cmb8.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb8.Name = "cmb8";
            this.cmb8.Size = new System.Drawing.Size(193, 30);
            this.cmb8.TabIndex = 13;
            this.cmb8.Text = "---";
            this.cmb8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb8.UseVisualStyleBackColor = true;
            this.cmb8.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb8_DropDownItemClicked);
            // 
            // IN_Grid_RESET
            // 
            this.IN_Grid_RESET.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.IN_Grid_RESET.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.IN_Grid_RESET.AutoClipboard = true;
            this.IN_Grid_RESET.AutoResize = true;
            this.IN_Grid_RESET.ColumnInfo = "2,0,0,0,0,-1,Columns:0{Width:71;Caption:\"SiO No.\";}\t1{Width:58;AllowSorting:False;" +
    "Caption:\"IN No.\";}\t";
            this.IN_Grid_RESET.ExtendLastCol = true;
            this.IN_Grid_RESET.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.IN_Grid_RESET.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.IN_Grid_RESET.Location = new System.Drawing.Point(3, 42);
            this.IN_Grid_RESET.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.IN_Grid_RESET.Name = "IN_Grid_RESET";
            this.IN_Grid_RESET.Rows.Count = 2;
            this.IN_Grid_RESET.Size = new System.Drawing.Size(193, 42);
            this.IN_Grid_RESET.TabIndex = 7;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.cmb9);
            this.flowLayoutPanel1.Controls.Add(this.START_Grid);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(513, 226);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(202, 105);
            this.flowLayoutPanel1.TabIndex = 19;
            // 
            // cmb9
            // 
            this.cmb9.Info = null;
            this.cmb9.Location = new System.Drawing.Point(3, 4);
            this.cmb9.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmb9.Name = "cmb9";
            this.cmb9.Size = new System.Drawing.Size(193, 30);
            this.cmb9.TabIndex = 15;
            this.cmb9.Text = "---";
            this.cmb9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmb9.UseVisualStyleBackColor = true;
            this.cmb9.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmb9_DropDownItemClicked);
            // 
            // START_Grid
            // 
            this.START_Grid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.START_Grid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.START_Grid.AutoClipboard = true;
            this.START_Grid.AutoResize = true;
            this.START_Grid.ColumnInfo = "2,0,0,0,0,-1,Columns:0{Width:71;Caption:\"SiO No.\";}\t1{Width:58;AllowSorting:False;" +
    "Caption:\"IN No.\";}\t";
            this.START_Grid.ExtendLastCol = true;
            this.START_Grid.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.START_Grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.START_Grid.Location = new System.Drawing.Point(3, 42);
            this.START_Grid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.START_Grid.Name = "START_Grid";
            this.START_Grid.Rows.Count = 2;
            this.START_Grid.Size = new System.Drawing.Size(193, 42);
            this.START_Grid.TabIndex = 15;
            // 
            // grpOUT
            // 
            this.grpOUT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOUT.Controls.Add(this.btnOUTClear);
            this.grpOUT.Controls.Add(this.OUTGrid);
            this.grpOUT.Location = new System.Drawing.Point(28, 391);
            this.grpOUT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grpOUT.Name = "grpOUT";
            this.grpOUT.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grpOUT.Size = new System.Drawing.Size(1142, 167);
            this.grpOUT.TabIndex = 1;
            this.grpOUT.TabStop = false;
            this.grpOUT.Tag = "1457";
            this.grpOUT.Text = "各種出力設定";
            // 
            // btnOUTClear
            // 
            this.btnOUTClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOUTClear.BackgroundImage = global::AlreNix.Properties.Resources.trash;
            this.btnOUTClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnOUTClear.Location = new System.Drawing.Point(1106, 0);
            this.btnOUTClear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOUTClear.Name = "btnOUTClear";
            this.btnOUTClear.Size = new System.Drawing.Size(23, 23);
            this.btnOUTClear.TabIndex = 30;
            this.btnOUTClear.UseVisualStyleBackColor = true;
            this.btnOUTClear.Click += new System.EventHandler(this.btnOUTClear_Click);
            // 
            // OUTGrid
            // 
            this.OUTGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.OUTGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.OUTGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OUTGrid.AutoClipboard = true;
            this.OUTGrid.AutoResize = true;
            this.OUTGrid.ColumnInfo = resources.GetString("OUTGrid.ColumnInfo");
            this.OUTGrid.ExtendLastCol = true;
            this.OUTGrid.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OUTGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.OUTGrid.Location = new System.Drawing.Point(7, 27);
            this.OUTGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.OUTGrid.Name = "OUTGrid";
            this.OUTGrid.Rows.Count = 7;
            this.OUTGrid.Size = new System.Drawing.Size(1118, 132);
            this.OUTGrid.TabIndex = 5;
            this.OUTGrid.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.OUTGrid_CellChecked);
            this.OUTGrid.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.OUTGrid_CellChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(533, 579);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 46);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 640);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpOUT);
            this.Controls.Add(this.grpPara);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmPara";
            this.Tag = "1463";
            this.Text = "パラメータ/出力設定";
            this.Load += new System.EventHandler(this.FrmPara_Load);
            this.grpPara.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnParaClear)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb6)).EndInit();
            this.flowLayoutPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IN_Miss_Return_Grid)).EndInit();
            this.flowLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.STEPOUT_Grid)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.STEPCond_Grid)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IN_Grid_Miss)).EndInit();
            this.flowLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IN_Grid_RESET)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.START_Grid)).EndInit();
            this.grpOUT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnOUTClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OUTGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpPara;
        private System.Windows.Forms.GroupBox grpOUT;
        private C1.Win.C1FlexGrid.C1FlexGrid OUTGrid;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private CtrlInfoSel cmb6;
        private CtrlInfoSel cmb5;
        private CtrlInfoSel cmb4;
        private CtrlInfoSel cmb3;
        private CtrlInfoSel cmb2;
        private CtrlInfoSel cmb1;
        private CtrlInfoSel cmb7;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private C1.Win.C1FlexGrid.C1FlexGrid IN_Grid_Miss;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label8;
        private CtrlInfoSel cmb8;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private C1.Win.C1FlexGrid.C1FlexGrid IN_Grid_RESET;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private C1.Win.C1FlexGrid.C1FlexGrid IN_Miss_Return_Grid;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private C1.Win.C1FlexGrid.C1FlexGrid STEPOUT_Grid;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private C1.Win.C1FlexGrid.C1FlexGrid STEPCond_Grid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private CtrlInfoSel cmb9;
        private C1.Win.C1FlexGrid.C1FlexGrid START_Grid;
        private System.Windows.Forms.Label label9;
        private C1.Win.C1Input.C1Button btnParaClear;
        private C1.Win.C1Input.C1Button btnOUTClear;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private CtrlInfoSel cmb10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label4;
    }
}
