/*
 * Displays a remaining time and a total time as two label pairs. Each time can be set in ticks or
 * in whole seconds, and each setter updates the other unit and the label text. The string setters
 * replace only the label text and leave the stored values unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;



namespace SOLVETRA.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for RemainingTime.
    /// </summary>
    public class RemainingTime : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraEditors.LabelControl labelRemainingTimeText;
        private DevExpress.XtraEditors.LabelControl labelRemainingTimeValue;
        private System.ComponentModel.Container components = null;
        private DevExpress.XtraEditors.LabelControl labelTotalTimeValue;
        private DevExpress.XtraEditors.LabelControl labelTotalTimeText;

        /// <summary>
        /// Ticks and seconds mirror each other. Setting either one recomputes the other, so ticks
        /// always hold a whole number of seconds afterward.
        /// </summary>
        private long remainingTimeInTicks;
		private int m_nRemaining;		// In Seconds
         private long totalTimeInTicks;
		private int totalTime;	// In Seconds

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.labelRemainingTimeText = new DevExpress.XtraEditors.LabelControl();
            this.labelRemainingTimeValue = new DevExpress.XtraEditors.LabelControl();
            this.labelTotalTimeValue = new DevExpress.XtraEditors.LabelControl();
            this.labelTotalTimeText = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // labelRemainingTimeText
            // 
            this.labelRemainingTimeText.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRemainingTimeText.Appearance.Options.UseFont = true;
            this.labelRemainingTimeText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelRemainingTimeText.Location = new System.Drawing.Point(0, 0);
            this.labelRemainingTimeText.Name = "labelRemainingTimeText";
            this.labelRemainingTimeText.Size = new System.Drawing.Size(119, 13);
            this.labelRemainingTimeText.TabIndex = 0;
            this.labelRemainingTimeText.Text = "Verbleibende Zeit:";
            // 
            // labelRemainingTimeValue
            // 
            this.labelRemainingTimeValue.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRemainingTimeValue.Appearance.Options.UseFont = true;
            this.labelRemainingTimeValue.Appearance.Options.UseTextOptions = true;
            this.labelRemainingTimeValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelRemainingTimeValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelRemainingTimeValue.Location = new System.Drawing.Point(128, 0);
            this.labelRemainingTimeValue.Name = "labelRemainingTimeValue";
            this.labelRemainingTimeValue.Size = new System.Drawing.Size(70, 13);
            this.labelRemainingTimeValue.TabIndex = 1;
            this.labelRemainingTimeValue.Text = "00:00 Min";
            // 
            // labelTotalTimeValue
            // 
            this.labelTotalTimeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTotalTimeValue.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTotalTimeValue.Appearance.Options.UseFont = true;
            this.labelTotalTimeValue.Appearance.Options.UseTextOptions = true;
            this.labelTotalTimeValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelTotalTimeValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelTotalTimeValue.Location = new System.Drawing.Point(328, 0);
            this.labelTotalTimeValue.Name = "labelTotalTimeValue";
            this.labelTotalTimeValue.Size = new System.Drawing.Size(70, 13);
            this.labelTotalTimeValue.TabIndex = 3;
            this.labelTotalTimeValue.Text = "00:00 Min";
            // 
            // labelTotalTimeText
            // 
            this.labelTotalTimeText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTotalTimeText.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTotalTimeText.Appearance.Options.UseFont = true;
            this.labelTotalTimeText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelTotalTimeText.Location = new System.Drawing.Point(240, 0);
            this.labelTotalTimeText.Name = "labelTotalTimeText";
            this.labelTotalTimeText.Size = new System.Drawing.Size(77, 13);
            this.labelTotalTimeText.TabIndex = 2;
            this.labelTotalTimeText.Text = "Gesamtzeit:";
            // 
            // RemainingTime
            // 
            this.Controls.Add(this.labelTotalTimeValue);
            this.Controls.Add(this.labelTotalTimeText);
            this.Controls.Add(this.labelRemainingTimeValue);
            this.Controls.Add(this.labelRemainingTimeText);
            this.Name = "RemainingTime";
            this.Size = new System.Drawing.Size(400, 16);
            this.ResumeLayout(false);
        }

		public long RemainingTimeInTicks
		{
			get
			{
				return remainingTimeInTicks;
			}
			set
			{
				remainingTimeInTicks = value;

				// Integer division truncates. For example, 25,000,000 ticks gives 2 seconds, and
				// the Remaining setter then stores 20,000,000 ticks, dropping the fraction.
				Remaining = (int) (RemainingTimeInTicks / TimeSpan.TicksPerSecond);
			}
		}



		public int Remaining
		{
			get
			{
				return m_nRemaining;
			}
			set
			{
				m_nRemaining = value;
                labelRemainingTimeValue.Text = String.CreateTimeStringFromSeconds(m_nRemaining, String.TimeUnit.AtLeastMinutes, String.TimeUnitDisplay.AbbreviatedNames);
                // An int times a long is computed as a long, so large second counts do not
                // overflow here.
                remainingTimeInTicks = m_nRemaining * TimeSpan.TicksPerSecond;

			}

		}
		/// <summary>
		/// Write-only. The next Remaining or RemainingTimeInTicks assignment overwrites this text.
		/// </summary>
		public string RemainingTimeString
		{
			set
			{
				labelRemainingTimeValue.Text = value;
			}
		}

        public long TotalTimeInTicks
        {
            get
            {
                return totalTimeInTicks;
            }
            set
            {
                totalTimeInTicks = value;

                // Truncates to whole seconds the same way as RemainingTimeInTicks, then TotalTime
                // rewrites the tick value from those seconds.
                TotalTime = (int)(totalTimeInTicks / TimeSpan.TicksPerSecond);
            }
        }



  
        public string TotalTimeString
        {
            set
            {
                labelTotalTimeValue.Text = value;
            }

        }
        public int TotalTime
        {
            get { return totalTime; }
            set
            {
                totalTime = value;
                labelTotalTimeValue.Text = String.CreateTimeStringFromSeconds(totalTime, String.TimeUnit.AtLeastMinutes, String.TimeUnitDisplay.AbbreviatedNames);
                totalTimeInTicks = totalTime * TimeSpan.TicksPerSecond;
            }

        }

        public RemainingTime()
        {
            InitializeComponent();
        }

    }
}
