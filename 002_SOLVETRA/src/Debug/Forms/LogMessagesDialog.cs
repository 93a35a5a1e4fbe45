using System.Collections.Generic;
using System.Windows.Forms;

namespace SOLVETRA.Debug.Forms
{
	/// <summary>
	/// Shows the collected log lines at or below the current level, with the application
	/// version, the additional information and the user's own e-mail address to edit.
	/// </summary>
	public class LogMessagesDialog : Form
	{
		/// <summary>
		/// The user's e-mail address; the edited value is kept when the dialog closes.
		/// </summary>
		public string OwnEmail;

		private TextBox textBoxLines = new TextBox();
		private TextBox textBoxEmail = new TextBox();
		private Label labelInfo = new Label();

		public LogMessagesDialog(List<DebugLine> lines, int level)
		{
			this.Text = "Log";
			this.ClientSize = new System.Drawing.Size(600, 400);
			textBoxLines.Multiline = true;
			textBoxLines.ReadOnly = true;
			textBoxLines.ScrollBars = ScrollBars.Both;
			textBoxLines.WordWrap = false;
			textBoxLines.Dock = DockStyle.Fill;
			textBoxEmail.Dock = DockStyle.Bottom;
			labelInfo.Dock = DockStyle.Top;
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			foreach (DebugLine line in lines)
			{
				if (line.Level <= level)
				{
					text.AppendLine(line.Line);
				}
			}
			textBoxLines.Text = text.ToString();
			this.Controls.Add(textBoxLines);
			this.Controls.Add(textBoxEmail);
			this.Controls.Add(labelInfo);
			this.Load += delegate { textBoxEmail.Text = OwnEmail; UpdateInfo(); };
			this.FormClosing += delegate { OwnEmail = textBoxEmail.Text; };
		}

		private string applicationVersion;
		private string additionalInfo;

		public string ApplicationVersion
		{
			get { return applicationVersion; }
			set { applicationVersion = value; UpdateInfo(); }
		}

		public string AdditionalInfo
		{
			get { return additionalInfo; }
			set { additionalInfo = value; UpdateInfo(); }
		}

		/// <summary>
		/// Whether a bug report may be sent; nothing is sent from this dialog.
		/// </summary>
		public bool AllowToSendBugReport { get; set; }

		private void UpdateInfo()
		{
			labelInfo.Text = (applicationVersion + " " + additionalInfo).Trim();
		}
	}
}
