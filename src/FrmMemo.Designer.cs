namespace AlreNix
{
    partial class FrmMemo
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、破棄しない場合は false を指定します。</param>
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
            this.cmbSiO = new AlreNix.CtrlInfoSel();
            this.MemoGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSiO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbSiO
            // 
            this.cmbSiO.Location = new System.Drawing.Point(14, 12);
            this.cmbSiO.Name = "cmbSiO";
            this.cmbSiO.Size = new System.Drawing.Size(160, 30);
            this.cmbSiO.TabIndex = 0;
            this.cmbSiO.UseVisualStyleBackColor = true;
            this.cmbSiO.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.cmbSiO_DropDownItemClicked);
            // 
            // MemoGrid
            // 
            this.MemoGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.MemoGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.MemoGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MemoGrid.ExtendLastCol = true;
            this.MemoGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.MemoGrid.Location = new System.Drawing.Point(14, 50);
            this.MemoGrid.Name = "MemoGrid";
            this.MemoGrid.Size = new System.Drawing.Size(572, 400);
            this.MemoGrid.TabIndex = 1;
            this.MemoGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.MemoGrid_BeforeEdit);
            this.MemoGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.MemoGrid_AfterEdit);
            // 
            // FrmMemo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 464);
            this.Controls.Add(this.MemoGrid);
            this.Controls.Add(this.cmbSiO);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmMemo";
            this.Tag = "1420";
            this.Text = "IOメモ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMemo_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSiO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AlreNix.CtrlInfoSel cmbSiO;
        private C1.Win.C1FlexGrid.C1FlexGrid MemoGrid;
    }
}
