/*
 * A list row that shows one device's type, IP, MAC and name, with a picture chosen from its type
 * label. Clicking the row or any label or the picture toggles the checkbox. Each change to the
 * checked or Enabled state recolors the row through CheckColor, and the hover tint applies only
 * while the row is unchecked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlreNix
{
	public partial class CtrlController : UserControl
	{
		public CtrlController()
		{
			InitializeComponent();
		}

		public string LabelControll
		{
			get { return lblController.Text; }
			set
			{
				lblController.Text = value;

				// An unmatched label changes only the text and keeps the previous image and
				// _nConttype; "SiOt3 PNP" shares the t3 image with "SiOt3".
				if (value == "SiOt")
				{
					picController.BackgroundImage = Properties.Resources.t;
					_nConttype = 1;
				}
                else if (value == "SiOt1")
                {
                    picController.BackgroundImage = Properties.Resources.t1;
                    _nConttype = 1;
                }
				else if (value == "SiOt3" || value == "SiOt3 PNP")
				{
					picController.BackgroundImage = Properties.Resources.t3;
					_nConttype = 1;
				}
				else if (value == "MiO")
				{
					picController.BackgroundImage = Properties.Resources.MiO;
					_nConttype = 0;
				}
                else if (value == "SiO-X3")
                {
                    picController.BackgroundImage = Properties.Resources.X3;
                    _nConttype = 1;
                }
			}
		}
		
		public string LabelIP
		{
			get { return lblIP.Text; }
			set { lblIP.Text = value; }
		}

		private string labelName = "";
		
		public string LabelName
		{
			get { return labelName; }
			set
			{
				labelName = value;

				// Brackets wrap only a non-empty name, while the getter returns the raw value: "A"
				// is stored as "A" and shown as "[A]".
				if (value != "")
				{
					lblName.Text = "[" + value + "]";
				}
				else
				{
					lblName.Text = "";
				}
			}
		}

        private string m_sVerName = "";

        public string VerName
        {
            get { return m_sVerName; }
            set { m_sVerName = value; }
        }

		public string LabelMac
		{
			get { return lblMac.Text; }
			set { lblMac.Text = value; }
		}
		
		public bool CheckSelect
		{
			get { return chkAdd.Checked; }
			set
			{
				chkAdd.Checked = value;
				// Setting the current value raises no CheckedChanged, so this call makes sure the
				// colors are refreshed anyway.
				CheckColor();
			}
		}

		//フィルタ文字列による非表示かどうか
		public bool CheckAdded
		{
			get { return this.Enabled; }
			set
			{
				// A checked row that is disabled shows LightGray instead of CornflowerBlue.
				this.Enabled = value;
				CheckColor();
			}
		}

		//コントローラタイプ 0:MiO，1:その他
		private int _nConttype;
		public int CtrlType
		{
			get{ return _nConttype;}
			set{ _nConttype = value;}
		}

		#region MouseHover
		private void CtrlController_MouseEnter(object sender, EventArgs e)
		{
			// Skipped while checked so the hover tint does not overwrite the selection color.
			if (chkAdd.Checked == false)
				this.BackColor = Color.LightBlue;
		}

		private void CtrlController_MouseLeave(object sender, EventArgs e)
		{
			if (chkAdd.Checked == false)
				this.BackColor = Color.White;
		}
		#endregion

		private void CtrlController_Load(object sender, EventArgs e)
		{

		}

		private void CtrlController_Click(object sender, EventArgs e)
		{
			// The toggle raises CheckedChanged, which recolors the row.
			chkAdd.Checked = !chkAdd.Checked;
		}

		private void chkAdd_CheckedChanged(object sender, EventArgs e)
		{
			CheckColor();
		}

		private void CtrlController_EnabledChanged(object sender, EventArgs e)
		{
			CheckColor();
		}

		private void CheckColor()
		{
			// An unchecked row is always white with black text, whatever Enabled is.
			if (CheckSelect == true)
			{
				this.lblController.ForeColor = Color.White;
				this.lblIP.ForeColor = Color.White;
				this.lblName.ForeColor = Color.White;
				this.lblMac.ForeColor = Color.White;

				if (CheckAdded == true)
				{
					this.BackColor = Color.CornflowerBlue;
				}
				else
				{
					this.BackColor = Color.LightGray;
				}
			}
			else
			{
				this.BackColor = Color.White;
				this.lblController.ForeColor = Color.Black;
				this.lblIP.ForeColor = Color.Black;
				this.lblName.ForeColor = Color.Black;
				this.lblMac.ForeColor = Color.Black;
			}
		}



	}
}
