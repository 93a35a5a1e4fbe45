/*
 * Shows a topmost wait window with a moving marquee bar, run on its own thread so the caller can
 * keep working. The constructor starts that thread, which shows the form and pumps its messages
 * until Stop is called, then closes it. The ShowDialog overloads create the window; one also sets
 * its caption and message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace SOLVETRA.Windows.Forms.Dialogs
{
	public class PleaseWaitSimple : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl labelControlPleaseWait;
		private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControlWait;
		private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;

		/// <summary>
		/// Runs Start; it is started in the constructor and never joined.
		/// </summary>
		private Thread thread;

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

	
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PleaseWaitSimple));
			this.labelControlPleaseWait = new DevExpress.XtraEditors.LabelControl();
			this.marqueeProgressBarControlWait = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControlWait.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// labelControlPleaseWait
			// 
			this.labelControlPleaseWait.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelControlPleaseWait.Appearance.Options.UseFont = true;
			this.labelControlPleaseWait.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControlPleaseWait.Location = new System.Drawing.Point(12, 12);
			this.labelControlPleaseWait.Name = "labelControlPleaseWait";
			this.labelControlPleaseWait.Size = new System.Drawing.Size(290, 13);
			this.labelControlPleaseWait.TabIndex = 0;
			this.labelControlPleaseWait.Text = "Bitte warten...";
			// 
			// marqueeProgressBarControlWait
			// 
			this.marqueeProgressBarControlWait.EditValue = "Bitte warten...";
			this.marqueeProgressBarControlWait.Location = new System.Drawing.Point(12, 66);
			this.marqueeProgressBarControlWait.Name = "marqueeProgressBarControlWait";
			this.marqueeProgressBarControlWait.Properties.ShowTitle = true;
			this.marqueeProgressBarControlWait.Size = new System.Drawing.Size(290, 18);
			this.marqueeProgressBarControlWait.TabIndex = 1;
			this.defaultLookAndFeel1.LookAndFeel.SkinName = "Black";
			// 
			// PleaseWaitSimple
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(314, 96);
			this.ControlBox = false;
			this.Controls.Add(this.marqueeProgressBarControlWait);
			this.Controls.Add(this.labelControlPleaseWait);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.LookAndFeel.SkinName = "Black";
			this.Name = "PleaseWaitSimple";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bitte warten...";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControlWait.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		public PleaseWaitSimple()
		{
			InitializeComponent();

			System.Windows.Forms.Application.DoEvents();

			ThreadStart starter = new ThreadStart(         this.Start        );  
			thread = new Thread(starter);

			thread.Start();
		}


		/// <summary>
		/// Read by the worker thread's loop and cleared only by Stop.
		/// </summary>
		private bool keepGoing = true;


		/// <summary>
		/// Returns at once while the worker thread shows the window; the caller must call Stop to
		/// close it.
		/// </summary>
		public static PleaseWaitSimple ShowDialog()
		{
			return new PleaseWaitSimple();
		}


		public static PleaseWaitSimple ShowDialog(string caption, string message)
		{
			PleaseWaitSimple wait = new PleaseWaitSimple();
			// The worker thread may already have shown the window, which then belongs to it, so
			// the texts are set on that thread; before that, Start waits until they are set.
			MethodInvoker setTexts = delegate
			{
				wait.labelControlPleaseWait.Text = message;
				wait.Text = caption;
				wait.marqueeProgressBarControlWait.Text = caption;
			};
			lock (wait)
			{
				if (wait.InvokeRequired)
					wait.Invoke(setTexts);
				else
					setTexts();
			}
			System.Windows.Forms.Application.DoEvents();
			return wait;
		}


		public void Stop() 
		{ 
			this.keepGoing = false; 
		}

		public void Start()
		{
			// Before the form has a handle this is false, so Start runs on the worker thread and
			// the window belongs to that thread.
			if (this.InvokeRequired)
			{
				base.Invoke(new MethodInvoker(this.Start));
				return;
			}

			try 
			{ 
				lock (this)
					base.Show(); 
		
				// Pumps messages every 500 ms so the marquee keeps moving; the loop ends within
				// about half a second after Stop clears keepGoing, and the window is closed.
				while (this.keepGoing) 
				{ 
					System.Windows.Forms.Application.DoEvents(); 
					Thread.Sleep(500); 
				} 
				base.Close();
			} 
			catch (Exception) 
			{ 
			} 
		}

	}
}
