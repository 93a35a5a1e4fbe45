using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Controls
{
	public class ColorBox : Panel
	{
		private Container components = null;
		private Color colorValue = System.Drawing.Color.FromArgb(255, 255, 255);
		public Color ColorValue
		{
			get
			{
				return colorValue;
			}
			set
			{
				colorValue = value;
				// BackColor mirrors the value so the swatch always shows the stored colour.
				this.BackColor = value;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Click += new System.EventHandler(this.ColorBox_Click);
		}
		#endregion

		public ColorBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The field initialiser bypasses the setter, so the default white is copied here.
			this.BackColor = colorValue;
		}

		private void ColorBox_Click(object sender, System.EventArgs e)
		{
			ColorDialog colorD = new ColorDialog();
			colorD.AllowFullOpen = true;
			colorD.AnyColor = true;
			colorD.Color = ColorValue;
			// Cancelling leaves the colour unchanged.
			if (System.Windows.Forms.DialogResult.OK == colorD.ShowDialog())
			{
				ColorValue = colorD.Color;
			}
			colorD.Dispose();
		}

		public int GetIntValue()
		{
			// Alpha is the top byte, so opaque white gives 0xFFFFFFFF, which is -1.
			return ColorValue.ToArgb();
		}
	}
}
