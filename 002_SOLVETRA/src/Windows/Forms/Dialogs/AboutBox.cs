using System;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SOLVETRA.Debug;
using System.Drawing;

namespace SOLVETRA.Windows.Forms.Dialogs
{

	public partial class AboutBox : XtraForm
	{
		public AboutBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Create about box dialog window
		/// </summary>
		/// <param name="icon">The application icon.</param>
		/// <param name="title">The application title.</param>
		/// <param name="version">The application version, as will be displayed.</param>
		/// <param name="filename">The absolute or relative path to the splash image (not verified).</param>
		public AboutBox(Icon icon, string title, string version, string filename)
		{
			InitializeComponent();
			this.Icon = icon;
			this.Text = title;
			this.labelControlVersion.Text = version;
			// Image.FromFile throws if the file is missing or is not an image; that exception is
			// not caught here.
			Image splash = Image.FromFile(filename);
			this.pictureEditSplash.Image = splash;
			// The image read from the file belongs to the dialog and is released with it.
			this.Disposed += delegate { splash.Dispose(); };
			AdjustControlPositions();
		}

		/// <summary>
		/// Create about box dialog window
		/// </summary>
		/// <param name="icon">The application icon.</param>
		/// <param name="title">The application title.</param>
		/// <param name="version">The application version, as will be displayed.</param>
		/// <param name="splashimage">the image to appear in the dialog, as resource.</param>
		public AboutBox(Icon icon, string title, string version, Image splashimage)
		{
			InitializeComponent();
			this.Icon = icon;
			this.Text = title;
			this.labelControlVersion.Text = version;
			this.pictureEditSplash.Image = splashimage;
			AdjustControlPositions();
		}

		/// <summary>
		/// Adjust positions and sizes of control items to fit the splash image.
		/// </summary>
		private void AdjustControlPositions()
		{
			// Any failure, such as a null image, is logged and the dialog keeps its designer size.
			try
			{
				this.pictureEditSplash.Location = new System.Drawing.Point(0, 0);
				this.pictureEditSplash.Size = this.pictureEditSplash.Image.Size;

				Int32 frameWidth = SystemInformation.FrameBorderSize.Width;
				// Image width plus one border on each side.
				this.Width = this.pictureEditSplash.Width + frameWidth * 2;

				Int32 frameHeight = SystemInformation.FrameBorderSize.Height;
				Int32 titleHeight = SystemInformation.CaptionHeight;
				// Image, OK button, one frame border, caption and a 12-pixel margin. Example with
				// a 4-pixel border and an 18-pixel caption: 334 + 23 + 4 + 18 + 12 = 391.
				this.Height = this.pictureEditSplash.Height + this.simpleButtonOK.Height + frameHeight + titleHeight + 12;
			}
			catch (Exception ex) { Log.Write(ex); }
		}

	}

}
