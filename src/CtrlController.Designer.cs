namespace AlreNix
{
    partial class CtrlController
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を破棄しない場合は<c>false</c></param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            this.chkAdd = new System.Windows.Forms.CheckBox();
            this.lblController = new System.Windows.Forms.Label();
            this.lblIP = new System.Windows.Forms.Label();
            this.lblMac = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.picController = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picController)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAdd
            // 
            this.chkAdd.AutoSize = true;
            this.chkAdd.Location = new System.Drawing.Point(17, 38);
            this.chkAdd.Name = "chkAdd";
            this.chkAdd.Size = new System.Drawing.Size(15, 14);
            this.chkAdd.TabIndex = 0;
            this.chkAdd.UseVisualStyleBackColor = true;
            this.chkAdd.CheckedChanged += new System.EventHandler(this.chkAdd_CheckedChanged);
            this.chkAdd.MouseEnter += new System.EventHandler(this.CtrlController_MouseEnter);
            this.chkAdd.MouseLeave += new System.EventHandler(this.CtrlController_MouseLeave);
            // 
            // lblController
            // 
            this.lblController.AutoSize = true;
            this.lblController.BackColor = System.Drawing.Color.Transparent;
            this.lblController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblController.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblController.Location = new System.Drawing.Point(3, 0);
            this.lblController.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblController.Name = "lblController";
            this.lblController.Size = new System.Drawing.Size(35, 20);
            this.lblController.TabIndex = 2;
            this.lblController.Text = "SiOt";
            this.lblController.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblController.Click += new System.EventHandler(this.CtrlController_Click);
            this.lblController.MouseEnter += new System.EventHandler(this.CtrlController_MouseEnter);
            this.lblController.MouseLeave += new System.EventHandler(this.CtrlController_MouseLeave);
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.BackColor = System.Drawing.Color.Transparent;
            this.lblIP.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblIP.Location = new System.Drawing.Point(116, 48);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(120, 20);
            this.lblIP.TabIndex = 3;
            this.lblIP.Text = "192.168.100.100";
            this.lblIP.Click += new System.EventHandler(this.CtrlController_Click);
            this.lblIP.MouseEnter += new System.EventHandler(this.CtrlController_MouseEnter);
            this.lblIP.MouseLeave += new System.EventHandler(this.CtrlController_MouseLeave);
            // 
            // lblMac
            // 
            this.lblMac.AutoSize = true;
            this.lblMac.BackColor = System.Drawing.Color.Transparent;
            this.lblMac.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMac.Location = new System.Drawing.Point(275, 40);
            this.lblMac.Name = "lblMac";
            this.lblMac.Size = new System.Drawing.Size(164, 20);
            this.lblMac.TabIndex = 4;
            this.lblMac.Text = "【70-B3-D5-42-23-E8】";
            this.lblMac.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblMac.Click += new System.EventHandler(this.CtrlController_Click);
            this.lblMac.MouseEnter += new System.EventHandler(this.CtrlController_MouseEnter);
            this.lblMac.MouseLeave += new System.EventHandler(this.CtrlController_MouseLeave);
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblName.Location = new System.Drawing.Point(38, 0);
            this.lblName.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(287, 20);
            this.lblName.TabIndex = 5;
            this.lblName.Text = "HHHHHHHHHHHHHHHHHHHH";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName.Click += new System.EventHandler(this.CtrlController_Click);
            this.lblName.MouseEnter += new System.EventHandler(this.CtrlController_MouseEnter);
            this.lblName.MouseLeave += new System.EventHandler(this.CtrlController_MouseLeave);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lblController);
            this.flowLayoutPanel1.Controls.Add(this.lblName);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(115, 16);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(336, 21);
            this.flowLayoutPanel1.TabIndex = 6;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // picController
            // 
            this.picController.BackgroundImage = global::AlreNix.Properties.Resources.t;
            this.picController.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picController.Location = new System.Drawing.Point(42, 14);
            this.picController.Name = "picController";
            this.picController.Size = new System.Drawing.Size(64, 64);
            this.picController.TabIndex = 1;
            this.picController.TabStop = false;
            this.picController.Click += new System.EventHandler(this.CtrlController_Click);
            this.picController.MouseEnter += new System.EventHandler(this.CtrlController_MouseEnter);
            this.picController.MouseLeave += new System.EventHandler(this.CtrlController_MouseLeave);
            // 
            // CtrlController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblMac);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.picController);
            this.Controls.Add(this.chkAdd);
            this.Name = "CtrlController";
            this.Size = new System.Drawing.Size(459, 90);
            this.Load += new System.EventHandler(this.CtrlController_Load);
            this.EnabledChanged += new System.EventHandler(this.CtrlController_EnabledChanged);
            this.Click += new System.EventHandler(this.CtrlController_Click);
            this.MouseEnter += new System.EventHandler(this.CtrlController_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.CtrlController_MouseLeave);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picController)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.CheckBox chkAdd;
		private System.Windows.Forms.PictureBox picController;
		private System.Windows.Forms.Label lblController;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.Label lblMac;
		private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
