namespace AlreNix
{
    partial class FrmOUTPUT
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
            this.lblModelT = new System.Windows.Forms.Label();
            this.lblStepT = new System.Windows.Forms.Label();
            this.lblSiOT = new System.Windows.Forms.Label();
            this.lblOutT = new System.Windows.Forms.Label();
            this.lblModel = new System.Windows.Forms.Label();
            this.lblStep = new System.Windows.Forms.Label();
            this.lblSiO = new System.Windows.Forms.Label();
            this.lblOut = new System.Windows.Forms.Label();
            this.lblLamp0 = new System.Windows.Forms.Label();
            this.lblLamp1 = new System.Windows.Forms.Label();
            this.lblLamp2 = new System.Windows.Forms.Label();
            this.lblLamp3 = new System.Windows.Forms.Label();
            this.lblLamp4 = new System.Windows.Forms.Label();
            this.lblLamp5 = new System.Windows.Forms.Label();
            this.lvLog = new System.Windows.Forms.ListView();
            this.colLog = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.SuspendLayout();
            // 
            // lblModelT
            // 
            this.lblModelT.Location = new System.Drawing.Point(12, 12);
            this.lblModelT.Name = "lblModelT";
            this.lblModelT.Size = new System.Drawing.Size(95, 24);
            this.lblModelT.Tag = "1416";
            this.lblModelT.Text = "Model名";
            this.lblModelT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStepT
            // 
            this.lblStepT.Location = new System.Drawing.Point(270, 12);
            this.lblStepT.Name = "lblStepT";
            this.lblStepT.Size = new System.Drawing.Size(95, 24);
            this.lblStepT.Tag = "1406";
            this.lblStepT.Text = "STEP";
            this.lblStepT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSiOT
            // 
            this.lblSiOT.Location = new System.Drawing.Point(12, 42);
            this.lblSiOT.Name = "lblSiOT";
            this.lblSiOT.Size = new System.Drawing.Size(95, 24);
            this.lblSiOT.Text = "SiO No.";
            this.lblSiOT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOutT
            // 
            this.lblOutT.Location = new System.Drawing.Point(270, 42);
            this.lblOutT.Name = "lblOutT";
            this.lblOutT.Size = new System.Drawing.Size(95, 24);
            this.lblOutT.Text = "OUT No.";
            this.lblOutT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblModel
            // 
            this.lblModel.BackColor = System.Drawing.Color.White;
            this.lblModel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblModel.Location = new System.Drawing.Point(110, 12);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(150, 24);
            this.lblModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStep
            // 
            this.lblStep.BackColor = System.Drawing.Color.White;
            this.lblStep.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStep.Location = new System.Drawing.Point(368, 12);
            this.lblStep.Name = "lblStep";
            this.lblStep.Size = new System.Drawing.Size(140, 24);
            this.lblStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSiO
            // 
            this.lblSiO.BackColor = System.Drawing.Color.White;
            this.lblSiO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSiO.Location = new System.Drawing.Point(110, 42);
            this.lblSiO.Name = "lblSiO";
            this.lblSiO.Size = new System.Drawing.Size(150, 24);
            this.lblSiO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOut
            // 
            this.lblOut.BackColor = System.Drawing.Color.White;
            this.lblOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblOut.Location = new System.Drawing.Point(368, 42);
            this.lblOut.Name = "lblOut";
            this.lblOut.Size = new System.Drawing.Size(140, 24);
            this.lblOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLamp0
            // 
            this.lblLamp0.BackColor = System.Drawing.Color.LightGray;
            this.lblLamp0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLamp0.Location = new System.Drawing.Point(12, 76);
            this.lblLamp0.Name = "lblLamp0";
            this.lblLamp0.Size = new System.Drawing.Size(80, 30);
            this.lblLamp0.Tag = "1421";
            this.lblLamp0.Text = "開始";
            this.lblLamp0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLamp1
            // 
            this.lblLamp1.BackColor = System.Drawing.Color.LightGray;
            this.lblLamp1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLamp1.Location = new System.Drawing.Point(96, 76);
            this.lblLamp1.Name = "lblLamp1";
            this.lblLamp1.Size = new System.Drawing.Size(80, 30);
            this.lblLamp1.Tag = "1422";
            this.lblLamp1.Text = "動作中";
            this.lblLamp1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLamp2
            // 
            this.lblLamp2.BackColor = System.Drawing.Color.LightGray;
            this.lblLamp2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLamp2.Location = new System.Drawing.Point(180, 76);
            this.lblLamp2.Name = "lblLamp2";
            this.lblLamp2.Size = new System.Drawing.Size(80, 30);
            this.lblLamp2.Tag = "1423";
            this.lblLamp2.Text = "完了";
            this.lblLamp2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLamp3
            // 
            this.lblLamp3.BackColor = System.Drawing.Color.LightGray;
            this.lblLamp3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLamp3.Location = new System.Drawing.Point(264, 76);
            this.lblLamp3.Name = "lblLamp3";
            this.lblLamp3.Size = new System.Drawing.Size(80, 30);
            this.lblLamp3.Tag = "1424";
            this.lblLamp3.Text = "停止中";
            this.lblLamp3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLamp4
            // 
            this.lblLamp4.BackColor = System.Drawing.Color.LightGray;
            this.lblLamp4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLamp4.Location = new System.Drawing.Point(348, 76);
            this.lblLamp4.Name = "lblLamp4";
            this.lblLamp4.Size = new System.Drawing.Size(80, 30);
            this.lblLamp4.Tag = "1408";
            this.lblLamp4.Text = "入力ミス";
            this.lblLamp4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLamp5
            // 
            this.lblLamp5.BackColor = System.Drawing.Color.LightGray;
            this.lblLamp5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLamp5.Location = new System.Drawing.Point(432, 76);
            this.lblLamp5.Name = "lblLamp5";
            this.lblLamp5.Size = new System.Drawing.Size(80, 30);
            this.lblLamp5.Tag = "1426";
            this.lblLamp5.Text = "通信異常";
            this.lblLamp5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lvLog
            // 
            this.lvLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLog});
            this.lvLog.FullRowSelect = true;
            this.lvLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvLog.HideSelection = false;
            this.lvLog.Location = new System.Drawing.Point(12, 116);
            this.lvLog.Name = "lvLog";
            this.lvLog.Size = new System.Drawing.Size(500, 232);
            this.lvLog.TabIndex = 0;
            this.lvLog.UseCompatibleStateImageBehavior = false;
            this.lvLog.View = System.Windows.Forms.View.Details;
            // 
            // colLog
            // 
            this.colLog.Width = 1200;
            // 
            // FrmOUTPUT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 360);
            this.Controls.Add(this.lvLog);
            this.Controls.Add(this.lblLamp5);
            this.Controls.Add(this.lblLamp4);
            this.Controls.Add(this.lblLamp3);
            this.Controls.Add(this.lblLamp2);
            this.Controls.Add(this.lblLamp1);
            this.Controls.Add(this.lblLamp0);
            this.Controls.Add(this.lblOut);
            this.Controls.Add(this.lblSiO);
            this.Controls.Add(this.lblStep);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.lblOutT);
            this.Controls.Add(this.lblSiOT);
            this.Controls.Add(this.lblStepT);
            this.Controls.Add(this.lblModelT);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmOUTPUT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "1950";
            this.Text = "出力画面";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmOUTPUT_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblModelT;
        private System.Windows.Forms.Label lblStepT;
        private System.Windows.Forms.Label lblSiOT;
        private System.Windows.Forms.Label lblOutT;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label lblStep;
        private System.Windows.Forms.Label lblSiO;
        private System.Windows.Forms.Label lblOut;
        private System.Windows.Forms.Label lblLamp0;
        private System.Windows.Forms.Label lblLamp1;
        private System.Windows.Forms.Label lblLamp2;
        private System.Windows.Forms.Label lblLamp3;
        private System.Windows.Forms.Label lblLamp4;
        private System.Windows.Forms.Label lblLamp5;
        private System.Windows.Forms.ListView lvLog;
        private System.Windows.Forms.ColumnHeader colLog;
    }
}
