/*
 * Lets the user choose which sections to print and passes the choice back through the shared
 * Common.m_printClass object. The constructor clears its print flag and restores each checkbox
 * from the values it held before. The button replaces that object with a new one, sets print to
 * true, copies every checkbox into it and closes the form. If the form closes any other way, print
 * stays false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace AlreNix
{
	/// <summary>
	/// FrmPrint の概要の説明です。
	/// </summary>
	public class FrmPrint : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox chkStep;
		private System.Windows.Forms.CheckBox chkCT;
		private System.Windows.Forms.CheckBox chkOut;
		private System.Windows.Forms.CheckBox chkParam;
		private System.Windows.Forms.CheckBox chkModel;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Label label1;
		private CheckBox chkCsv;
		private CheckBox chkMemo;

		public FrmPrint()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// This is cleared before anything else so that closing the form without pressing the
			// button leaves no print request behind.
			Common.m_printClass.print = false;

			chkStep.Checked = Common.m_printClass.step;
			chkCT.Checked = Common.m_printClass.ct;
			chkModel.Checked = Common.m_printClass.model;
			chkParam.Checked = Common.m_printClass.param;
			chkOut.Checked = Common.m_printClass.output;
			chkCsv.Checked = Common.m_printClass.csv;
			chkMemo.Checked = Common.m_printClass.memo;

			BtnEnaChanged();
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
				// A new object is created rather than editing the old one, so any field not set
				// below takes its default value.
				Common.m_printClass = new Common.PrintClass();

				Common.m_printClass.print = true;

				Common.m_printClass.step = chkStep.Checked;
				Common.m_printClass.ct = chkCT.Checked;
				Common.m_printClass.model = chkModel.Checked;
				Common.m_printClass.param = chkParam.Checked;
				Common.m_printClass.output = chkOut.Checked;
				Common.m_printClass.csv = chkCsv.Checked;
				Common.m_printClass.memo = chkMemo.Checked;

				Close();
		}

		private void chk_CheckedChanged(object sender, System.EventArgs e)
		{
			BtnEnaChanged();
		
		}
		/// <summary>
		/// The button stays disabled while all seven boxes are unchecked, so a print request always
		/// names at least one section. This runs from the constructor and from every box's
		/// CheckedChanged.
		/// </summary>
		private void BtnEnaChanged()
		{
			if(chkStep.Checked == false &&
				chkCT.Checked == false &&
				chkModel.Checked == false&&
				chkParam.Checked == false&&
				chkOut.Checked == false &&
				chkCsv.Checked == false &&
				chkMemo.Checked == false)
			{
				btnPrint.Enabled = false;
			}
			else
			{
				btnPrint.Enabled = true;
			}
		}

		private void FrmPrint_Load(object sender, System.EventArgs e)
		{
			// This runs on Load, after the constructor has already restored the checkbox states.
			LangMsg LangMsgDL = new LangMsg();
			LangMsgDL.LangChange(this);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrint));
			this.chkStep = new System.Windows.Forms.CheckBox();
			this.chkCT = new System.Windows.Forms.CheckBox();
			this.chkOut = new System.Windows.Forms.CheckBox();
			this.chkParam = new System.Windows.Forms.CheckBox();
			this.chkModel = new System.Windows.Forms.CheckBox();
			this.btnPrint = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.chkCsv = new System.Windows.Forms.CheckBox();
			this.chkMemo = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chkStep
			// 
			this.chkStep.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkStep.Location = new System.Drawing.Point(44, 79);
			this.chkStep.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chkStep.Name = "chkStep";
			this.chkStep.Size = new System.Drawing.Size(181, 36);
			this.chkStep.TabIndex = 0;
			this.chkStep.Tag = "1466";
			this.chkStep.Text = "STEP設定";
			this.chkStep.UseVisualStyleBackColor = true;
			this.chkStep.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// chkCT
			// 
			this.chkCT.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkCT.Location = new System.Drawing.Point(45, 119);
			this.chkCT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chkCT.Name = "chkCT";
			this.chkCT.Size = new System.Drawing.Size(197, 36);
			this.chkCT.TabIndex = 1;
			this.chkCT.Tag = "1467";
			this.chkCT.Text = "コントローラ設定";
			this.chkCT.UseVisualStyleBackColor = true;
			this.chkCT.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// chkOut
			// 
			this.chkOut.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkOut.Location = new System.Drawing.Point(45, 239);
			this.chkOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chkOut.Name = "chkOut";
			this.chkOut.Size = new System.Drawing.Size(181, 36);
			this.chkOut.TabIndex = 2;
			this.chkOut.Tag = "1470";
			this.chkOut.Text = "OUTPUT設定";
			this.chkOut.UseVisualStyleBackColor = true;
			this.chkOut.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// chkParam
			// 
			this.chkParam.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkParam.Location = new System.Drawing.Point(45, 199);
			this.chkParam.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chkParam.Name = "chkParam";
			this.chkParam.Size = new System.Drawing.Size(181, 36);
			this.chkParam.TabIndex = 3;
			this.chkParam.Tag = "1469";
			this.chkParam.Text = "パラメータ設定";
			this.chkParam.UseVisualStyleBackColor = true;
			this.chkParam.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// chkModel
			// 
			this.chkModel.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkModel.Location = new System.Drawing.Point(45, 159);
			this.chkModel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chkModel.Name = "chkModel";
			this.chkModel.Size = new System.Drawing.Size(181, 36);
			this.chkModel.TabIndex = 4;
			this.chkModel.Tag = "1468";
			this.chkModel.Text = "Model設定";
			this.chkModel.UseVisualStyleBackColor = true;
			this.chkModel.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(84, 388);
			this.btnPrint.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(87, 56);
			this.btnPrint.TabIndex = 5;
			this.btnPrint.Tag = "1473";
			this.btnPrint.Text = "印刷";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(42, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(176, 18);
			this.label1.TabIndex = 6;
			this.label1.Tag = "1465";
			this.label1.Text = "印刷項目を選択してください。";
			// 
			// chkCsv
			// 
			this.chkCsv.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkCsv.Location = new System.Drawing.Point(45, 279);
			this.chkCsv.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chkCsv.Name = "chkCsv";
			this.chkCsv.Size = new System.Drawing.Size(181, 36);
			this.chkCsv.TabIndex = 7;
			this.chkCsv.Tag = "1471";
			this.chkCsv.Text = "CSV保存設定";
			this.chkCsv.UseVisualStyleBackColor = true;
			this.chkCsv.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// chkMemo
			// 
			this.chkMemo.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkMemo.Location = new System.Drawing.Point(44, 319);
			this.chkMemo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chkMemo.Name = "chkMemo";
			this.chkMemo.Size = new System.Drawing.Size(197, 36);
			this.chkMemo.TabIndex = 8;
			this.chkMemo.Tag = "1472";
			this.chkMemo.Text = "IOメモ設定";
			this.chkMemo.UseVisualStyleBackColor = true;
			this.chkMemo.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// FrmPrint
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(267, 496);
			this.Controls.Add(this.chkMemo);
			this.Controls.Add(this.chkCsv);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.chkModel);
			this.Controls.Add(this.chkParam);
			this.Controls.Add(this.chkOut);
			this.Controls.Add(this.chkCT);
			this.Controls.Add(this.chkStep);
			this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "FrmPrint";
			this.Tag = "1464";
			this.Text = "印刷項目";
			this.Load += new System.EventHandler(this.FrmPrint_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
