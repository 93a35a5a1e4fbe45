using System;
using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Dialogs
{
	/// <summary>
	/// Base of the start-up splash windows: a borderless, centred window that closes on a click or
	/// a given number of seconds after InitializeShutdown.
	/// </summary>
	public class Splashscreen : Form
	{
		private System.Threading.Timer shutdownTimer = null;

		public Splashscreen()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Click += delegate { Clicked(); };
		}

		/// <summary>
		/// Shows a status text on the splash.
		/// </summary>
		public virtual void SetLabelText(string text)
		{
			this.Text = text;
		}

		/// <summary>
		/// A click on the splash closes it.
		/// </summary>
		public void Clicked()
		{
			CloseSplash();
		}

		/// <summary>
		/// Closes the splash after the given seconds; may be called from any thread.
		/// </summary>
		public void InitializeShutdown(int seconds)
		{
			shutdownTimer = new System.Threading.Timer(delegate { CloseSplash(); }, null, seconds * 1000, System.Threading.Timeout.Infinite);
		}

		private void CloseSplash()
		{
			if (this.IsDisposed)
			{
				return;
			}
			if (this.InvokeRequired)
			{
				try
				{
					this.BeginInvoke(new MethodInvoker(CloseSplash));
				}
				catch (InvalidOperationException)
				{
					// the window is already gone
				}
				return;
			}
			this.Close();
		}
	}
}
