using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Controls
{
	/// <summary>
	/// A bar drawn from a left end, a stretched middle and a right end; the part up to the
	/// current value uses the Activated images, the rest the Deactivated ones.
	/// </summary>
	public class GraphicProgressBar : Control
	{
		private Image leftEndActivated;
		private Image middleActivated;
		private Image rightEndActivated;
		private Image leftEndDeactivated;
		private Image middleDeactivated;
		private Image rightEndDeactivated;
		private int barHeightOffset = 0;
		private int minimumValue = 0;
		private int maximumValue = 100;
		private int currentValue = 0;

		public GraphicProgressBar()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		public Image LeftEndActivated
		{
			get { return leftEndActivated; }
			set { leftEndActivated = value; this.Invalidate(); }
		}

		public Image MiddleActivated
		{
			get { return middleActivated; }
			set { middleActivated = value; this.Invalidate(); }
		}

		public Image RightEndActivated
		{
			get { return rightEndActivated; }
			set { rightEndActivated = value; this.Invalidate(); }
		}

		public Image LeftEndDeactivated
		{
			get { return leftEndDeactivated; }
			set { leftEndDeactivated = value; this.Invalidate(); }
		}

		public Image MiddleDeactivated
		{
			get { return middleDeactivated; }
			set { middleDeactivated = value; this.Invalidate(); }
		}

		public Image RightEndDeactivated
		{
			get { return rightEndDeactivated; }
			set { rightEndDeactivated = value; this.Invalidate(); }
		}

		/// <summary>
		/// Pixels from the top of the control to the top of the bar.
		/// </summary>
		public int BarHeightOffset
		{
			get { return barHeightOffset; }
			set { barHeightOffset = value; this.Invalidate(); }
		}

		public int MinimumValue
		{
			get { return minimumValue; }
			set { minimumValue = value; this.Invalidate(); }
		}

		public int MaximumValue
		{
			get { return maximumValue; }
			set { maximumValue = value; this.Invalidate(); }
		}

		/// <summary>
		/// Kept between MinimumValue and MaximumValue; each change repaints the bar.
		/// </summary>
		public int CurrentValue
		{
			get { return currentValue; }
			set { currentValue = System.Math.Max(minimumValue, System.Math.Min(maximumValue, value)); this.Invalidate(); }
		}

		/// <summary>
		/// The x position of the current value across the width: at Width 150, range 0-100 and
		/// value 50, the result is 75.
		/// </summary>
		protected int GetTrackX()
		{
			if (maximumValue <= minimumValue) return 0;
			return (int)((long)(currentValue - minimumValue) * Width / (maximumValue - minimumValue));
		}

		protected static ushort LowWord(uint value)
		{
			return (ushort)(value & 0xFFFF);
		}

		protected static ushort HighWord(uint value)
		{
			return (ushort)(value >> 16);
		}

		private void DrawBar(Graphics g, Image leftEnd, Image middle, Image rightEnd)
		{
			int left = leftEnd == null ? 0 : leftEnd.Width;
			int right = rightEnd == null ? Width : Width - rightEnd.Width;
			if (leftEnd != null) g.DrawImage(leftEnd, 0, barHeightOffset, leftEnd.Width, leftEnd.Height);
			if (middle != null && right > left) g.DrawImage(middle, new Rectangle(left, barHeightOffset, right - left, middle.Height));
			if (rightEnd != null) g.DrawImage(rightEnd, right, barHeightOffset, rightEnd.Width, rightEnd.Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int trackX = GetTrackX();
			Region clip = e.Graphics.Clip;
			e.Graphics.SetClip(new Rectangle(trackX, 0, Width - trackX, Height));
			DrawBar(e.Graphics, leftEndDeactivated, middleDeactivated, rightEndDeactivated);
			e.Graphics.SetClip(new Rectangle(0, 0, trackX, Height));
			DrawBar(e.Graphics, leftEndActivated, middleActivated, rightEndActivated);
			e.Graphics.Clip = clip;
		}
	}
}
