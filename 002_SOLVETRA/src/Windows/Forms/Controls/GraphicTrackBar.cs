/*
 * A track bar drawn from images on top of GraphicProgressBar. It re-exposes the base bar's end and
 * middle images so that setting any of them repaints the control. It adds a knob image painted at
 * the track position and turns raw mouse messages into CurrentValue changes. A left press on the
 * knob starts a drag, and moves while the button is held map the pointer's x to a value. A press
 * elsewhere jumps to the clicked value or steps toward it by StepForClick.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Controls
{
	/// <summary>
	/// GraphicTrackBar.
	/// </summary>
	[ToolboxBitmap(typeof(TrackBar)),
    Description("GraphicTrackBar")]
	public class GraphicTrackBar : GraphicProgressBar
	{
        /// <summary>
        /// Pointer x minus the knob's left edge at the moment of grabbing, or -1 when no drag is
        /// under way. It is set on a press over the knob and cleared on release. Dragging uses it
        /// only as a flag, since moves map the raw x.
        /// </summary>
        private int grabOffset = -1;
		protected override void Dispose( bool disposing )
		{
			if( disposing ){
				if(components != null){
					components.Dispose();
		    }
			}
			base.Dispose( disposing );
		}

	    public Image LeftEndDeactivated
	    {
	      get{return base.LeftEndDeactivated;}
	      set{base.LeftEndDeactivated = value; this.Invalidate();}
	    }

	    public Image RightEndDeactivated
	    {
	      get{return base.RightEndDeactivated;}
	      set{base.RightEndDeactivated = value; this.Invalidate();}
	    }

	    public Image MiddleDeactivated
	    {
	      get{return base.MiddleDeactivated;}
	      set{base.MiddleDeactivated = value; this.Invalidate();}
	    }

        public Image LeftEndActivated
	    {
	      get{return base.LeftEndActivated;}
	      set{base.LeftEndActivated = value; this.Invalidate();}
	    }

	    public Image RightEndActivated
	    {
	      get{return base.RightEndActivated;}
	      set{base.RightEndActivated = value; this.Invalidate();}
	    }

	    public Image MiddleActivated
	    {
	      get{return base.MiddleActivated;}
	      set{base.MiddleActivated = value; this.Invalidate();}
	    }

	    private Image knob = null;
	    public Image Knob
	    {
	      get{return knob;}
	      set{knob = value; this.Invalidate();}
	    }

      public int BarHeightOffset
      {
        get{return base.BarHeightOffset;}
        set{base.BarHeightOffset = value;}
      }


	    /// <summary>
	    /// Amount to move per press outside the knob; 0 means jump straight to the clicked value.
	    /// </summary>
	    int stepForClick = 0;
	    public int StepForClick
	    {
	      get{return stepForClick;}
	      set{stepForClick = value;}
	    }

			private System.ComponentModel.Container components;

      private bool leftMouseButtonDown = false;
      public GraphicTrackBar() 
		{
      this.Size = new Size(150, 25);
			// Double-buffered user painting, redrawn on resize, so the knob is repainted without
			// flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      this.Cursor = Cursors.Hand;
		}

		protected void DrawControl(Graphics g)
		{

			 PaintKnob(GetTrackX(), g);
		}

    protected void PaintKnob(int x, Graphics g)
    {
      if ((Knob == null)||(g == null)) return;
       // Centres the knob on x, then keeps it inside the control. For Width 150 and a 20-pixel
       // knob, x 5 gives -5, which is raised to 0, and x 148 gives 138, which is lowered to 130.
       int logicalX = (x - Knob.Width / 2);
       if(logicalX < 0) logicalX = 0;
       if (logicalX + Knob.Width > Width) logicalX = Width - Knob.Width;
       g.DrawImage(Knob, logicalX, 0);
    }

		private bool painting = false;
		protected override void WndProc(ref Message m){

      // Messages 0x0201, 0x0202 and 0x0200 are handled as left press, left release and pointer
      // move, as the leftMouseButtonDown flag they set and test shows.
      if(m.Msg == 0x0201)
      { 
        // A second press arriving before a release is ignored.
        if(leftMouseButtonDown) return;
        leftMouseButtonDown = true;

        // The low and high 16 bits of LParam give the client x and y.
        Point p = new Point(LowWord((uint)((int)m.LParam)), HighWord((uint)((int)m.LParam)));

        int trackX = GetTrackX();
        // Without a knob image the knob has no width, as PaintKnob draws none.
        int knobWidth = Knob == null ? 0 : Knob.Width;
        int left = trackX - knobWidth / 2;
        int right = trackX + knobWidth / 2;

        // The knob span is clamped to the control's edges as PaintKnob clamps its drawing, so hit
        // testing matches what is drawn.
        if(left <= 0){
          left = 0;
          right = knobWidth;
        }

        if(right >= Width){
          left = Width - knobWidth;
          right = Width;
        }

        // Maps x linearly onto the value range. With Width 200, range 0 to 100 and a press at x
        // 50, clickPercent is 0.25 and toMoveTo is 25; the int cast truncates any fraction.
        float clickPercent = (float)p.X /(float)Width; 
        int diffToUse = MaximumValue - MinimumValue;
        int toMoveTo = MinimumValue + (int)(clickPercent * diffToUse);

        if(p.X >= left && p.X <= right)
        {
          grabOffset = p.X - left;
        }
        else
        {
          if(stepForClick == 0){ 
              CurrentValue = toMoveTo;
          }else{
              int current = CurrentValue;
              // A step never passes the clicked value. At CurrentValue 80 with a step of 10 and a
              // press left of the knob that maps to 75, 80 - 10 = 70 is raised back to 75.
              if(p.X < left){
               current -= stepForClick;
               if (current < toMoveTo) current = toMoveTo;
              }else{
               current += stepForClick;
               if (current > toMoveTo) current = toMoveTo; 
              }
              CurrentValue = current;
          }
        }
      }
      if(m.Msg == 0x0202)
      {
        leftMouseButtonDown = false;
        grabOffset = -1;
      }

      if(m.Msg == 0x0200 && leftMouseButtonDown && grabOffset >= 0)
      {
        Point p = new Point(LowWord((uint)((int)m.LParam)), HighWord((uint)((int)m.LParam)));
        // An x below 0 or above 20000 is reset to 0, which maps to MinimumValue.
        if(p.X < 0 || p.X > 20000) p.X = 0;

        float selectPercentage = (float)p.X /(float)Width;
        int diffToUse = MaximumValue - MinimumValue;
        int toMoveTo = MinimumValue + (int)(selectPercentage * diffToUse);

        CurrentValue = toMoveTo;

       
      }
      // Every message, including the handled mouse ones, still reaches the base handler.
      base.WndProc(ref m);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Prevents painting from starting again while a paint is still running.
			if (painting) return;

			painting = true;

            base.OnPaint(e);

			DrawControl(e.Graphics);

			painting = false;
		}
	}
}
