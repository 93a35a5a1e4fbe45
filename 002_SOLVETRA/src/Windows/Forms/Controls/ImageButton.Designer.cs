namespace SOLVETRA.Windows.Forms.Controls
{
	partial class ImageButton
	{
		private System.Windows.Forms.PictureBox pictureBoxButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.pictureBoxButton = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBoxButton
			// 
			this.pictureBoxButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBoxButton.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxButton.Name = "pictureBoxButton";
			this.pictureBoxButton.Size = new System.Drawing.Size(104, 32);
			this.pictureBoxButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxButton.TabIndex = 0;
			this.pictureBoxButton.TabStop = false;
			this.pictureBoxButton.Visible = false;
			this.pictureBoxButton.Click += new System.EventHandler(this.pictureBoxButton_Click);
			this.pictureBoxButton.EnabledChanged += new System.EventHandler(this.pictureBoxButton_EnabledChanged);
			this.pictureBoxButton.MouseEnter += new System.EventHandler(this.pictureBoxButton_MouseEnter);
			this.pictureBoxButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxButton_MouseUp);
			this.pictureBoxButton.DoubleClick += new System.EventHandler(this.pictureBoxButton_Click);
			this.pictureBoxButton.MouseLeave += new System.EventHandler(this.pictureBoxButton_MouseLeave);
			this.pictureBoxButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxButton_MouseDown);
			// 
			// ImageButton
			// 
			this.Controls.Add(this.pictureBoxButton);
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.Name = "ImageButton";
			this.Size = new System.Drawing.Size(104, 32);
			this.EnabledChanged += new System.EventHandler(this.pictureBoxButton_EnabledChanged);
			this.CursorChanged += new System.EventHandler(this.ImageButton_CursorChanged);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxButton_MouseUp);
			this.MouseEnter += new System.EventHandler(this.pictureBoxButton_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.pictureBoxButton_MouseLeave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxButton_MouseDown);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
