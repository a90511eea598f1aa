namespace AlreNix
{
    partial class FrmCSV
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
            this.chkEna = new System.Windows.Forms.CheckBox();
            this.grpCond = new System.Windows.Forms.GroupBox();
            this.lstCond = new System.Windows.Forms.CheckedListBox();
            this.grpContents = new System.Windows.Forms.GroupBox();
            this.lstContents = new System.Windows.Forms.CheckedListBox();
            this.grpSave = new System.Windows.Forms.GroupBox();
            this.rdoDirect = new System.Windows.Forms.RadioButton();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnPath = new C1.Win.C1Input.C1Button();
            this.rdoBuild = new System.Windows.Forms.RadioButton();
            this.lblTiming = new System.Windows.Forms.Label();
            this.cmbTiming = new System.Windows.Forms.ComboBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnFolder = new C1.Win.C1Input.C1Button();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnCancel = new C1.Win.C1Input.C1Button();
            this.grpCond.SuspendLayout();
            this.grpContents.SuspendLayout();
            this.grpSave.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEna
            // 
            this.chkEna.Location = new System.Drawing.Point(14, 12);
            this.chkEna.Name = "chkEna";
            this.chkEna.Size = new System.Drawing.Size(200, 26);
            this.chkEna.TabIndex = 0;
            this.chkEna.Tag = "1508";
            this.chkEna.Text = "保存する";
            this.chkEna.UseVisualStyleBackColor = true;
            // 
            // grpCond
            // 
            this.grpCond.Controls.Add(this.lstCond);
            this.grpCond.Location = new System.Drawing.Point(14, 44);
            this.grpCond.Name = "grpCond";
            this.grpCond.Size = new System.Drawing.Size(260, 300);
            this.grpCond.Tag = "1403";
            this.grpCond.Text = "保存条件";
            // 
            // lstCond
            // 
            this.lstCond.CheckOnClick = true;
            this.lstCond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstCond.IntegralHeight = false;
            this.lstCond.Name = "lstCond";
            this.lstCond.TabIndex = 1;
            // 
            // grpContents
            // 
            this.grpContents.Controls.Add(this.lstContents);
            this.grpContents.Location = new System.Drawing.Point(286, 44);
            this.grpContents.Name = "grpContents";
            this.grpContents.Size = new System.Drawing.Size(260, 190);
            this.grpContents.Tag = "1413";
            this.grpContents.Text = "保存項目";
            // 
            // lstContents
            // 
            this.lstContents.CheckOnClick = true;
            this.lstContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstContents.IntegralHeight = false;
            this.lstContents.Name = "lstContents";
            this.lstContents.TabIndex = 2;
            // 
            // grpSave
            // 
            this.grpSave.Controls.Add(this.rdoDirect);
            this.grpSave.Controls.Add(this.txtPath);
            this.grpSave.Controls.Add(this.btnPath);
            this.grpSave.Controls.Add(this.rdoBuild);
            this.grpSave.Controls.Add(this.lblTiming);
            this.grpSave.Controls.Add(this.cmbTiming);
            this.grpSave.Controls.Add(this.lblFolder);
            this.grpSave.Controls.Add(this.txtFolder);
            this.grpSave.Controls.Add(this.btnFolder);
            this.grpSave.Controls.Add(this.lblFile);
            this.grpSave.Controls.Add(this.txtFile);
            this.grpSave.Location = new System.Drawing.Point(14, 352);
            this.grpSave.Name = "grpSave";
            this.grpSave.Size = new System.Drawing.Size(532, 190);
            this.grpSave.Tag = "1363";
            this.grpSave.Text = "保存方法";
            // 
            // rdoDirect
            // 
            this.rdoDirect.Location = new System.Drawing.Point(12, 24);
            this.rdoDirect.Name = "rdoDirect";
            this.rdoDirect.Size = new System.Drawing.Size(140, 26);
            this.rdoDirect.TabIndex = 3;
            this.rdoDirect.Tag = "1069";
            this.rdoDirect.Text = "ファイル指定";
            this.rdoDirect.UseVisualStyleBackColor = true;
            this.rdoDirect.CheckedChanged += new System.EventHandler(this.SaveModeChanged);
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(160, 24);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(320, 25);
            this.txtPath.TabIndex = 4;
            // 
            // btnPath
            // 
            this.btnPath.Location = new System.Drawing.Point(486, 22);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(40, 29);
            this.btnPath.TabIndex = 5;
            this.btnPath.Text = "...";
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // rdoBuild
            // 
            this.rdoBuild.Location = new System.Drawing.Point(12, 58);
            this.rdoBuild.Name = "rdoBuild";
            this.rdoBuild.Size = new System.Drawing.Size(140, 26);
            this.rdoBuild.TabIndex = 6;
            this.rdoBuild.Tag = "1122";
            this.rdoBuild.Text = "自動作成";
            this.rdoBuild.UseVisualStyleBackColor = true;
            this.rdoBuild.CheckedChanged += new System.EventHandler(this.SaveModeChanged);
            // 
            // lblTiming
            // 
            this.lblTiming.Location = new System.Drawing.Point(30, 90);
            this.lblTiming.Name = "lblTiming";
            this.lblTiming.Size = new System.Drawing.Size(124, 24);
            this.lblTiming.Tag = "1510";
            this.lblTiming.Text = "ファイル作成間隔";
            this.lblTiming.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbTiming
            // 
            this.cmbTiming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTiming.Location = new System.Drawing.Point(160, 88);
            this.cmbTiming.Name = "cmbTiming";
            this.cmbTiming.Size = new System.Drawing.Size(160, 26);
            this.cmbTiming.TabIndex = 7;
            // 
            // lblFolder
            // 
            this.lblFolder.Location = new System.Drawing.Point(30, 122);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(124, 24);
            this.lblFolder.Tag = "1123";
            this.lblFolder.Text = "フォルダ";
            this.lblFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(160, 121);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(320, 25);
            this.txtFolder.TabIndex = 8;
            // 
            // btnFolder
            // 
            this.btnFolder.Location = new System.Drawing.Point(486, 119);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(40, 29);
            this.btnFolder.TabIndex = 9;
            this.btnFolder.Text = "...";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(30, 154);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(124, 24);
            this.lblFile.Tag = "1124";
            this.lblFile.Text = "ファイル名";
            this.lblFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(160, 153);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(320, 25);
            this.txtFile.TabIndex = 10;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(180, 556);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 34);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(290, 556);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 34);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Tag = "1900";
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmCSV
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(560, 604);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpSave);
            this.Controls.Add(this.grpContents);
            this.Controls.Add(this.grpCond);
            this.Controls.Add(this.chkEna);
            this.Font = new System.Drawing.Font("メイリオ", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCSV";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "1471";
            this.Text = "CSV保存設定";
            this.grpCond.ResumeLayout(false);
            this.grpContents.ResumeLayout(false);
            this.grpSave.ResumeLayout(false);
            this.grpSave.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkEna;
        private System.Windows.Forms.GroupBox grpCond;
        private System.Windows.Forms.CheckedListBox lstCond;
        private System.Windows.Forms.GroupBox grpContents;
        private System.Windows.Forms.CheckedListBox lstContents;
        private System.Windows.Forms.GroupBox grpSave;
        private System.Windows.Forms.RadioButton rdoDirect;
        private System.Windows.Forms.TextBox txtPath;
        private C1.Win.C1Input.C1Button btnPath;
        private System.Windows.Forms.RadioButton rdoBuild;
        private System.Windows.Forms.Label lblTiming;
        private System.Windows.Forms.ComboBox cmbTiming;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private C1.Win.C1Input.C1Button btnFolder;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnCancel;
    }
}
