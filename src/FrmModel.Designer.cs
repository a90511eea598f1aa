namespace AlreNix
{
    partial class FrmModel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmModel));
            this.ModelGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnModelClear = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.ModelGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnModelClear)).BeginInit();
            this.SuspendLayout();
            // 
            // ModelGrid
            // 
            this.ModelGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.ModelGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.ModelGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ModelGrid.AutoClipboard = true;
            this.ModelGrid.ColumnInfo = resources.GetString("ModelGrid.ColumnInfo");
            this.ModelGrid.ExtendLastCol = true;
            this.ModelGrid.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ModelGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.ModelGrid.Location = new System.Drawing.Point(14, 40);
            this.ModelGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ModelGrid.Name = "ModelGrid";
            this.ModelGrid.Rows.Count = 1;
            this.ModelGrid.Size = new System.Drawing.Size(529, 331);
            this.ModelGrid.StyleInfo = resources.GetString("ModelGrid.StyleInfo");
            this.ModelGrid.TabIndex = 5;
            this.ModelGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ModelGrid_BeforeEdit);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(213, 388);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 34);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnModelClear
            // 
            this.btnModelClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnModelClear.BackgroundImage = global::AlreNix.Properties.Resources.trash;
            this.btnModelClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnModelClear.Location = new System.Drawing.Point(520, 13);
            this.btnModelClear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnModelClear.Name = "btnModelClear";
            this.btnModelClear.Size = new System.Drawing.Size(23, 23);
            this.btnModelClear.TabIndex = 29;
            this.btnModelClear.UseVisualStyleBackColor = true;
            this.btnModelClear.Click += new System.EventHandler(this.btnModelClear_Click);
            // 
            // FrmModel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 442);
            this.Controls.Add(this.btnModelClear);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ModelGrid);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmModel";
            this.Tag = "1468";
            this.Text = "Model設定";
            this.Load += new System.EventHandler(this.FrmModel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ModelGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnModelClear)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid ModelGrid;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnModelClear;
    }
}
