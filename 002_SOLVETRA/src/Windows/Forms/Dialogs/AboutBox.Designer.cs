namespace SOLVETRA.Windows.Forms.Dialogs
{
	partial class AboutBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private DevExpress.XtraEditors.PictureEdit pictureEditSplash;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
		private DevExpress.XtraEditors.LabelControl labelControlVersion;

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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
			this.pictureEditSplash = new DevExpress.XtraEditors.PictureEdit();
			this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
			this.labelControlVersion = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditSplash.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureEditSplash
			// 
			this.pictureEditSplash.Location = new System.Drawing.Point(0, 0);
			this.pictureEditSplash.Name = "pictureEditSplash";
			this.pictureEditSplash.Properties.ReadOnly = true;
			this.pictureEditSplash.Properties.ShowMenu = false;
			this.pictureEditSplash.Size = new System.Drawing.Size(690, 334);
			this.pictureEditSplash.TabIndex = 0;
			// 
			// simpleButtonOK
			// 
			this.simpleButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.simpleButtonOK.Location = new System.Drawing.Point(601, 340);
			this.simpleButtonOK.Name = "simpleButtonOK";
			this.simpleButtonOK.Size = new System.Drawing.Size(75, 23);
			this.simpleButtonOK.TabIndex = 1;
			this.simpleButtonOK.Text = "OK";
			// 
			// labelControlVersion
			// 
			this.labelControlVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelControlVersion.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelControlVersion.Appearance.Options.UseFont = true;
			this.labelControlVersion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControlVersion.Location = new System.Drawing.Point(12, 345);
			this.labelControlVersion.Name = "labelControlVersion";
			this.labelControlVersion.Size = new System.Drawing.Size(87, 13);
			this.labelControlVersion.TabIndex = 2;
			this.labelControlVersion.Text = "Version 1.0";
			// 
			// AboutBox
			// 
			this.ClientSize = new System.Drawing.Size(688, 370);
			this.Controls.Add(this.labelControlVersion);
			this.Controls.Add(this.simpleButtonOK);
			this.Controls.Add(this.pictureEditSplash);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AboutBox";
			((System.ComponentModel.ISupportInitialize)(this.pictureEditSplash.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
