using System;
using System.Windows.Forms;
using System.Drawing;

namespace SOLVETRA.Windows.Forms.Controls
{
	/// <summary>
	/// ImageButton is a simple user control that shows a different image
	/// for each button state and clips itself to the opaque part of the image.
	/// </summary>
	public partial class ImageButton : UserControl
	{
		private Brush brush = Brushes.Black;

		#region Public Stuff

		public delegate void StateChangedEventHandler(object sender, State in_eNewState);

		public event StateChangedEventHandler StateChanged;

		/// <summary>
		/// Button states enumerator
		/// </summary>
		public enum State
		{
			/// <summary>
			/// Default state
			/// </summary>
			Default = 0,
			/// <summary>
			/// Active state
			/// </summary>
			Active,
			/// <summary>
			/// Deactivated state
			/// </summary>
			Deactivated,
			/// <summary>
			/// Button highlighted
			/// </summary>
			Highlight,
			/// <summary>
			/// Button highlighted and activated
			/// </summary>
			ActiveHighlight,
			/// <summary>
			/// Action is currently in progress
			/// </summary>
			ActionInProgress,
			/// <summary>
			/// State is not yet defined
			/// </summary>
			Undefined
		}

		/// <summary>
		/// Initializes a new instance of ImageButton
		/// </summary>
		public ImageButton()
		{
			InitializeComponent();
			// Double buffering, with all painting done in WM_PAINT, keeps state switches from
			// flickering.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			// Subscribed here so StateChanged always has a handler: the ButtonState setter raises
			// it without a null check, and every state change repaints at once.
			StateChanged += new StateChangedEventHandler(ImageButton_StateChanged);
		}

		public void SetToolTip(ToolTip toolTip, string toolTipText)
		{
			toolTip.SetToolTip(this, toolTipText);
			// The mouse handlers are wired to both this control and the inner picture box, so the
			// tip is set on both.
			toolTip.SetToolTip(this.pictureBoxButton, toolTipText);
		}

		public void UpdateButtonImage()
		{
			switch (ButtonState)
			{
				case State.Highlight:
					{
						pictureBoxButton.Image = ImageHighlight;
						break;
					}
				case State.ActiveHighlight:
					{
						pictureBoxButton.Image = ImageActiveHighlight;
						break;
					}
				case State.Active:
					{
						pictureBoxButton.Image = ImageActive;
						break;
					}
				case State.Deactivated:
					{
						pictureBoxButton.Image = ImageDeactivated;
						break;
					}
				default:
					{
						pictureBoxButton.Image = ImageDefault;
						break;
					}
			}
			// The region must follow the image just assigned, since each state may use a different
			// picture.
			UpdatePaintRegion();
		}

		protected void UpdatePaintRegion()
		{
			// With no image, the previous Region is kept.
			if (pictureBoxButton.Image == null)
				return;

			// Every image property is typed Bitmap, so this cast holds for images set through
			// them.
			Bitmap bm = (Bitmap)pictureBoxButton.Image;
			// Pixels with alpha of 128 or more count as opaque; lower ones are cut out of the
			// control.
			int minAlpha = 128;

			// Each row is split into runs of opaque pixels, and each run becomes a rectangle one
			// pixel tall. Example: in a 10-pixel row with pixels 2 to 5 opaque, the run gives X=2,
			// Width=4.
			Region newRegion = new Region();
			newRegion.MakeEmpty();
			Rectangle newRect = new Rectangle(0, 0, 0, 0);
			bool startedRect = false;

			for (int j = 0; j < bm.Height; j++)
			{
				for (int i = 0; i < bm.Width; i++)
				{
					if (startedRect == false)
					{
						Color currPixel = bm.GetPixel(i, j);
						if (currPixel.A >= minAlpha)
						{ // current pixel is not transparent
							startedRect = true;
							newRect.X = i;
							newRect.Y = j;
							newRect.Height = 1;
						}
					}
					else
					{
						if (bm.GetPixel(i, j).A < minAlpha)
						{
							startedRect = false;
							newRect.Width = i - newRect.X;
							newRegion.Union(newRect);
						}
					}
				} // for (i)

				// A run that reaches the right edge is closed here, with its width measured to the
				// image width.
				if (startedRect == true)
				{
					startedRect = false;
					newRect.Width = bm.Width - newRect.X;
					newRegion.Union(newRect);
				}
			} // for (j)

			Region = newRegion;
		}

		#endregion Public Stuff

		#region Events

		//Paint picture
		protected override void OnPaint(PaintEventArgs e)
		{
			// Render image onto button
			if (pictureBoxButton.Image == null)
				return;
			Rectangle rc = new Rectangle(0, 0, pictureBoxButton.Image.Width, pictureBoxButton.Image.Height);
			// Centres the image: a 16-pixel image in a 20-pixel control gets X=2. A control
			// smaller than the image gives a negative offset.
			rc.X = (this.Width - pictureBoxButton.Image.Width) / 2;
			rc.Y = (this.Height - pictureBoxButton.Image.Height) / 2;
			e.Graphics.DrawImage(pictureBoxButton.Image, rc);

		}

		//Paint Background
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		private void pictureBoxButton_Click(object sender, EventArgs e)
		{
		}

		private void pictureBoxButton_EnabledChanged(object sender, EventArgs e)
		{
			// Disabling always shows the deactivated image. Enabling shows Default even if
			// buttonIsActive is still set from a toggle.
			if (Enabled)
				ButtonState = State.Default;
			else
				ButtonState = State.Deactivated;
		}

		private void pictureBoxButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			// Shows the pressed image for toggle and plain buttons alike; the final state is
			// chosen on mouse up.
			ButtonState = State.ActiveHighlight;
		}

		private void pictureBoxButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Don't do anything unless the mouse cursor was
			// still over the image when the button was released
			if (!MouseOverButton)
				return;
			// Only react to left mouse button clicks
			if (e.Button != MouseButtons.Left)
				return;
			// The cursor is still over the button, so both toggle outcomes use a highlighted
			// image.
			if (ToggleButton)
			{
				if (buttonIsActive)
				{
					// Button was active, deactivate it
					ButtonState = State.Highlight;
					buttonIsActive = false;
				}
				else
				{
					ButtonState = State.ActiveHighlight;
					buttonIsActive = true;
				}
			}
			else
			{
				ButtonState = State.Highlight;
			}
		}

		private void pictureBoxButton_MouseEnter(object sender, EventArgs e)
		{
			// If button is in its normal or active state,
			// display the matching highlighted image
			if (ButtonState == State.Default)
			{
				ButtonState = State.Highlight;
			}
			else if (ButtonState == State.Active)
			{
				ButtonState = State.ActiveHighlight;
			}
			MouseOverButton = true;
		}

		private void pictureBoxButton_MouseLeave(object sender, EventArgs e)
		{
			MouseOverButton = false;
			// Handling "highlight" mouse cursor is a bit trickier in case of a toggle button:
			// in "active-highlight" state, we need to de-highlight the image, but leave
			// the "activeness" intact.
			if (ToggleButton)
			{
				if (ButtonState == State.Highlight)
				{
					ButtonState = State.Default;
				}
				else if (ButtonState == State.ActiveHighlight)
				{
					ButtonState = State.Active;
				}
			}
			else
			{
				// A plain button always falls back to Default, also after a press left it in
				// ActiveHighlight.
				ButtonState = State.Default;
			}
		}

		private void ImageButton_CursorChanged(object sender, EventArgs e)
		{
			// Keeps the hidden picture box's cursor in step with the control.
			pictureBoxButton.Cursor = this.Cursor;
		}

		private void ImageButton_StateChanged(object sender, State e)
		{
			// Paints at once on the control's own surface instead of waiting for the next Paint
			// message.
			using (Graphics graphics = this.CreateGraphics())
			{
				OnPaint(new System.Windows.Forms.PaintEventArgs(graphics, this.ClientRectangle));
			}
		}

		#endregion

		#region Local properties

		private bool buttonIsActive = false;
		private bool useAlphaHighlighting;
		private State buttonState;
		private bool isToggleButton;
		private bool stateLocked = false;
		private bool mouseOverButton;

		private Bitmap imageDefault = null;
		private Bitmap imageHighlight = null;
		private Bitmap imageActive = null;
		private Bitmap imageDeactivated = null;
		private Bitmap imageActiveHighlight = null;

		#endregion

		public bool ButtonIsActive
		{
			get { return buttonIsActive; }
		}

		public bool UseAlphaHighlighting
		{
			get { return useAlphaHighlighting; }
			set { useAlphaHighlighting = value; }
		}

		public State ButtonState
		{
			get
			{
				return buttonState;
			}
			set
			{
				// If the button state is locked, we don't accept state changes
				if (StateLocked)
				{
					return;
				}
				// Stored first, since UpdateButtonImage reads ButtonState.
				buttonState = value;
				UpdateButtonImage();
				StateChanged(this, buttonState);
			}
		}

		public bool ToggleButton
		{
			get { return isToggleButton; }
			set { isToggleButton = value; }
		}

		/// <summary>
		/// Allows access to locked status - use to protect against manipulation
		/// </summary>
		public bool StateLocked
		{
			get { return stateLocked; }
			set { stateLocked = value; }
		}

		/// <summary>
		/// Boolean specifying whether the mouse cursor is currently
		/// located over the button or not
		/// </summary>
		private bool MouseOverButton
		{
			get { return mouseOverButton; }
			set { mouseOverButton = value; }
		}

		/// <summary>
		/// Image in default (neither active, nor highlighted) state
		/// </summary>
		public Bitmap ImageDefault
		{
			get { return imageDefault; }
			set
			{
				imageDefault = value;
				// Resets to Default unless StateLocked is set, then resizes the control to the
				// image; a null image keeps the current size.
				this.ButtonState = State.Default;
				if (imageDefault != null)
				{
					this.Width = imageDefault.Width;
					this.Height = imageDefault.Height;
				}
				UpdateButtonImage();
			}
		}

		/// <summary>
		/// Image shown as button, when user points at it
		/// </summary>
		public Bitmap ImageHighlight
		{
			get { return (imageHighlight == null) ? ImageDefault : imageHighlight; }
			set { imageHighlight = value; }
		}

		/// <summary>
		/// Image shown as button in active state
		/// </summary>
		public Bitmap ImageActive
		{
			get { return (imageActive == null) ? ImageDefault : imageActive; }
			set { imageActive = value; }
		}

		/// <summary>
		/// Image shown as button, when this control is disabled
		/// </summary>
		public Bitmap ImageDeactivated
		{
			get { return (imageDeactivated == null) ? ImageDefault : imageDeactivated; }
			set { imageDeactivated = value; }
		}

		/// <summary>
		/// Image shown as button in active, highlighted state
		/// </summary>
		public Bitmap ImageActiveHighlight
		{
			// Falls back to ImageHighlight, which itself falls back to ImageDefault, so a single
			// default image covers every state.
			get { return (imageActiveHighlight == null) ? ImageHighlight : imageActiveHighlight; }
			set { imageActiveHighlight = value; }
		}
	}
}
