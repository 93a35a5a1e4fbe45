/*
 * Shows a progress bar above a remaining-time display and estimates the time left. StartTimer
 * records the start and turns estimation on. Each later SetProgressBarValue call moves the bar,
 * reports the elapsed time and projects the remaining time linearly from the fraction done. Before
 * StartTimer, it only moves the bar.
 */
#region using directives

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

#endregion

namespace SOLVETRA.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for RemainingTimeWithProgressBar.
	/// </summary>
	public class RemainingTimeWithProgressBar : System.Windows.Forms.UserControl
	{
		#region Fields

		private RemainingTime remainingTimeTotal;
		private GraphicProgressBar graphicProgressBarRemainingTime;
		/// <summary>
		/// Tick count taken from DateTime.Now at StartTimer; elapsed time is measured from here.
		/// </summary>
		private long startTicks;
		private bool manualTimer;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		public RemainingTimeWithProgressBar()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//

			InitializeComponent();
		}
		#endregion

		#region Methods

		public void SetProgressBarValue(int value)
		{
			graphicProgressBarRemainingTime.CurrentValue = value;

			// Estimation runs only after StartTimer has set this flag.
			if (manualTimer)
			{
				long ticksNow = DateTime.Now.Ticks;
				long ticksPassed = ticksNow - startTicks;

				remainingTimeTotal.TotalTimeInTicks = ticksPassed;

				// The fraction ignores MinimumValue and divides the current value by the maximum.
				float fractionDone = ((float)graphicProgressBarRemainingTime.CurrentValue /
					(float)graphicProgressBarRemainingTime.MaximumValue);

				float remainingTime = 0;

				if (fractionDone > 0)
				{
					// To calculate the remaining time we are using the following algorithm:
					// Remaining Time =  Time Passed / Persons Percentual

					float percentLeft = (1-fractionDone) * 100;

					// Here we calculate the time that would be required if only that percentage
					// of persons, which is passed, passes the complete area examined
					remainingTime = ticksPassed / ( fractionDone * 100 ) * percentLeft;
					remainingTimeTotal.RemainingTimeInTicks = (long) remainingTime;
				}
				else
				{
					// With no progress there is nothing to project from, so a localized text
					// replaces the time.
					remainingTimeTotal.RemainingTimeString = ApplicationObject.GetLocale(@"SOLVETRA.ini", "00000191", @"ermitteln");
				}
			}
		}

		public void StartTimer()
		{
			// Calling this again restarts the measurement from now.
			startTicks = System.DateTime.Now.Ticks;
			manualTimer = true;
		}

		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Required method for Designer support

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemainingTimeWithProgressBar));
			this.remainingTimeTotal = new RemainingTime();
			this.graphicProgressBarRemainingTime = new GraphicProgressBar();
			this.SuspendLayout();
			// 
			// remainingTimeTotal
			// 
			this.remainingTimeTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.remainingTimeTotal.Location = new System.Drawing.Point(0, 16);
			this.remainingTimeTotal.Name = "remainingTimeTotal";
			this.remainingTimeTotal.Remaining = 0;
			this.remainingTimeTotal.RemainingTimeInTicks = 0;
			this.remainingTimeTotal.Size = new System.Drawing.Size(496, 16);
			this.remainingTimeTotal.TabIndex = 3;
			this.remainingTimeTotal.TotalTime = 0;
			this.remainingTimeTotal.TotalTimeInTicks = 0;
			// 
			// graphicProgressBarRemainingTime
			// 
			this.graphicProgressBarRemainingTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.graphicProgressBarRemainingTime.BarHeightOffset = 0;
			this.graphicProgressBarRemainingTime.CurrentValue = 25;
			this.graphicProgressBarRemainingTime.LeftEndActivated = ((System.Drawing.Image)(resources.GetObject("graphicProgressBarRemainingTime.LeftEndActivated")));
			this.graphicProgressBarRemainingTime.LeftEndDeactivated = ((System.Drawing.Image)(resources.GetObject("graphicProgressBarRemainingTime.LeftEndDeactivated")));
			this.graphicProgressBarRemainingTime.Location = new System.Drawing.Point(0, 0);
			this.graphicProgressBarRemainingTime.MaximumValue = 100;
			this.graphicProgressBarRemainingTime.MiddleActivated = ((System.Drawing.Image)(resources.GetObject("graphicProgressBarRemainingTime.MiddleActivated")));
			this.graphicProgressBarRemainingTime.MiddleDeactivated = ((System.Drawing.Image)(resources.GetObject("graphicProgressBarRemainingTime.MiddleDeactivated")));
			this.graphicProgressBarRemainingTime.MinimumValue = 0;
			this.graphicProgressBarRemainingTime.Name = "graphicProgressBarRemainingTime";
			this.graphicProgressBarRemainingTime.RightEndActivated = ((System.Drawing.Image)(resources.GetObject("graphicProgressBarRemainingTime.RightEndActivated")));
			this.graphicProgressBarRemainingTime.RightEndDeactivated = ((System.Drawing.Image)(resources.GetObject("graphicProgressBarRemainingTime.RightEndDeactivated")));
			this.graphicProgressBarRemainingTime.Size = new System.Drawing.Size(496, 16);
			this.graphicProgressBarRemainingTime.TabIndex = 2;
			// 
			// RemainingTimeWithProgressBar
			// 
			this.Controls.Add(this.remainingTimeTotal);
			this.Controls.Add(this.graphicProgressBarRemainingTime);
			this.Name = "RemainingTimeWithProgressBar";
			this.Size = new System.Drawing.Size(496, 32);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
