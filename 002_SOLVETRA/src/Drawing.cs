/*
 * Collects static helpers that capture windows or whole screens into bitmaps, compare bitmaps
 * pixel by pixel, fit sizes and pick randomized points inside rectangles. Many helpers catch
 * exceptions and return null, 0 or a default instead of throwing, some logging through Log.Write.
 * The pixel comparisons rely on the nested Color class, whose Matches ignores alpha.
 * AnimationStrip steps through an ImageList on a WinForms timer, and ImageList builds such a list
 * from numbered files.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using SOLVETRA.Debug;
using SOLVETRA.IO;
using SOLVETRA.Win32;
using static SOLVETRA.Win32.Structures;

namespace SOLVETRA
{
	public class Drawing
	{
		/// <summary>
		/// Fits size inside availableSize with its aspect ratio kept by using the smaller of the
		/// two scale factors. Example: 400x200 into 300x300 gives factors 0.75 and 1.5, so 0.75 is
		/// used and the result is 300x150. Results are truncated to whole pixels and may be larger
		/// than the input.
		/// </summary>
		public static System.Drawing.Size GetScaledSize(System.Drawing.Size size, System.Drawing.Size availableSize)
		{
			float widthFactor = availableSize.Width / (float) size.Width;
			float heightFactor = availableSize.Height / (float) size.Height;
			int width, height;
			if (widthFactor < heightFactor)
			{
				width = (int) (size.Width * widthFactor);
				height = (int) (size.Height * widthFactor);
			}
			else
			{
				width = (int) (size.Width * heightFactor);
				height = (int) (size.Height * heightFactor);
			}

			return new System.Drawing.Size(width, height);
		}

		public static Image TakeSnapshot(IntPtr handle)
		{
			return TakeSnapshot(handle, false);
		}

		/// <summary>
		/// Copies the whole window, frame included, into a bitmap the size of its GetWindowRect,
		/// optionally drawing the current cursor on top; any exception gives null.
		/// </summary>
		public static Image TakeSnapshot(IntPtr handle, bool getCursor)
		{
			try
			{
				RECT r;
				DLLImports.GetWindowRect(handle, out r);
				System.Drawing.Rectangle rect = r;
				// DCX_WINDOW gives a DC for the entire window rectangle rather than only the
				// client area; it is handed back through ReleaseDC after the copy.
				IntPtr desktopHandle = DLLImports.GetDCEx(handle, IntPtr.Zero, (int) (DLLImports.DeviceContextValues.DCX_WINDOW | DLLImports.DeviceContextValues.DCX_CACHE | DLLImports.DeviceContextValues.DCX_LOCKWINDOWUPDATE));
				
				Graphics desktopGFX;

				Graphics windowGFX = desktopGFX = Graphics.FromHdc(desktopHandle);

				// The Graphics on the window DC only lends its resolution to the new bitmap and is
				// disposed at once, while the raw DC handle stays in use for BitBlt.
				Bitmap returnBmp = new Bitmap(rect.Width, rect.Height, desktopGFX);
				desktopGFX.Dispose();
				Graphics memoryGFX = windowGFX = Graphics.FromImage(returnBmp);
				try
				{
					IntPtr hdc = windowGFX.GetHdc();
					// CAPTUREBLT is combined with SRCCOPY so layered windows over the area are
					// included in the copy.
					DLLImports.BitBlt(hdc, 0, 0, returnBmp.Width, returnBmp.Height, desktopHandle, 0, 0,
					                  (int) (DLLImports.TernaryRasterOperations.SRCCOPY | DLLImports.TernaryRasterOperations.CAPTUREBLT));
					windowGFX.ReleaseHdc(hdc);

					if (getCursor)
					{
						System.Windows.Forms.Cursor cur = Cursor.Current;
						if (cur != null)
						{
							ICONINFO icon;
							DLLImports.GetIconInfo(cur.Handle, out icon);
							System.Drawing.Point cPt = Cursor.Position;
							// The pointer position becomes window-relative and is then moved up
							// and left by the hotspot so the image's hotspot lands on the pointer.
							// Example: pointer (500,300), window at (400,250), hotspot (10,10)
							// draws the cursor at (90,40).
							Point pt = new Point(cPt.X - rect.X, Cursor.Position.Y - rect.Y);
							pt.Offset(-icon.xHotspot, -icon.yHotspot);
							cur.Draw(windowGFX, new System.Drawing.Rectangle(pt, cur.Size));
							// GetIconInfo hands over copies of the cursor's bitmaps, which the caller deletes.
							DLLImports.DeleteObject(icon.hbmMask);
							DLLImports.DeleteObject(icon.hbmColor);
						}
					}

					DLLImports.ReleaseDC(handle, desktopHandle);
				}
				finally
				{
					if (memoryGFX != null) memoryGFX.Dispose();
				}
				return returnBmp;
			}
			catch (Exception)
			{
				
			}

			return null;
		}

		/// <summary>
		/// Has the window render itself with PrintWindow into a memory bitmap the size of the whole
		/// window, then copies only the client area into a second bitmap and returns a GDI+ image
		/// of it; null on any exception.
		/// </summary>
		public static Image TakeContentSnapshot(IntPtr handle)
		{
			try
			{
				IntPtr hdc = DLLImports.GetWindowDC(handle);
				
				RECT wRect;
				wRect = new RECT();
				DLLImports.GetWindowRect(handle, out wRect);
				System.Drawing.Rectangle wBounds = wRect;

				Rectangle bounds;
				bounds = new Rectangle();
				// The client rectangle starts at 0,0 in client coordinates; the next lines turn it
				// into an offset inside the window bitmap. Example: window at (100,50) with client
				// origin at screen (108,81) gives an offset of (8,31).
				DLLImports.GetClientRect(handle, out bounds);
				Point topLeft = new Point(bounds.X, bounds.Y);
				DLLImports.ClientToScreen(handle, out topLeft);
				bounds.X += (topLeft.X - wBounds.X);
				bounds.Y += (topLeft.Y - wBounds.Y);
				IntPtr wMemory = DLLImports.CreateCompatibleDC(hdc);
				IntPtr hBitmapWHolder = DLLImports.CreateCompatibleBitmap(hdc, wBounds.Width, wBounds.Height);
				IntPtr hBitmapWindow = DLLImports.SelectObject(wMemory, hBitmapWHolder);
				DLLImports.PrintWindow(handle, wMemory, 0);
				IntPtr cMemory = DLLImports.CreateCompatibleDC(hdc);
				IntPtr hBitmapCHolder = DLLImports.CreateCompatibleBitmap(hdc, bounds.Width, bounds.Height);
				IntPtr hBitmapContent = DLLImports.SelectObject(cMemory, hBitmapCHolder);
				DLLImports.BitBlt(cMemory, 0, 0, bounds.Width, bounds.Height, wMemory, bounds.X, bounds.Y, (int)DLLImports.TernaryRasterOperations.SRCCOPY);
				
				// Image.FromHbitmap makes a GDI+ copy, which is why the GDI bitmap can be deleted
				// below while the returned image stays usable.
				var bitmap = Image.FromHbitmap(hBitmapCHolder);

				// The original bitmaps are selected back into both memory DCs before anything is
				// deleted, since GDI does not free a bitmap that is still selected into a DC.
				DLLImports.SelectObject(wMemory, hBitmapWindow);
				DLLImports.SelectObject(cMemory, hBitmapContent);

				DLLImports.DeleteDC(wMemory);
				DLLImports.DeleteDC(cMemory);
				DLLImports.DeleteObject(hBitmapWHolder);
				DLLImports.DeleteObject(hBitmapCHolder);
				DLLImports.ReleaseDC(handle, hdc);

				return bitmap;
			}
			catch(Exception)
			{
				
			}
			return null;
		}

		/// <summary>
		/// Saves a capture of all monitors as BMP under the name GetNextFreeFilename returns for
		/// the requested file, and returns that name; a null capture or any exception (logged)
		/// gives null.
		/// </summary>
		public static string MakeDesktopCapture(string file)
		{
			try
			{
				Bitmap bmp = Drawing.GetDesktopWindowCaptureAsBitmap();
				if (bmp != null)
				{
					file = SOLVETRA.IO.Path.GetNextFreeFilename(file);
					bmp.Save(file, ImageFormat.Bmp);
					bmp.Dispose();
					return file;
				}
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			return null;
		}

		/// <summary>
		/// Copies whatever is on screen inside the window's rectangle, so windows covering it
		/// appear in the result, unlike TakeContentSnapshot; null on failure.
		/// </summary>
		public static Bitmap GetFromDesktopWindowCaptureAsBitmap(IntPtr handle)
		{
			try
			{
				RECT r = new RECT();
				DLLImports.GetWindowRect(handle, out r);
				Rectangle rect = r;

				Bitmap bmp = new Bitmap(rect.Width, rect.Height);
				Graphics gfx = Graphics.FromImage(bmp);
				gfx.CopyFromScreen(rect.X, rect.Y, 0, 0, rect.Size, CopyPixelOperation.SourceCopy);
				gfx.Dispose();

				return bmp;
			}
			catch (Exception)
			{
				
			}
			return null;
		}

		/// <summary>
		/// Builds one bitmap covering the union of all monitor bounds and blits each monitor's own
		/// display DC into its place.
		/// </summary>
		public static Bitmap GetDesktopWindowCaptureAsBitmap()
		{
			Graphics gfxBmp = null;
			IntPtr dstHdc = IntPtr.Zero;
			try
			{
				System.Drawing.Rectangle screenBounds = System.Drawing.Rectangle.Empty;
				Screen[] screens = Screen.AllScreens;

				foreach (Screen screen in screens)
				{
					// Example: a 1920x1080 monitor at (0,0) and a 1280x1024 one at (-1280,0) give
					// a union at (-1280,0) sized 3200x1080.
					screenBounds = System.Drawing.Rectangle.Union(screenBounds, screen.Bounds);
				}

				Bitmap bitmap = new Bitmap(screenBounds.Width, screenBounds.Height);
				
				gfxBmp = Graphics.FromImage(bitmap);
				gfxBmp.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
				// Filling with the desktop colour first gives areas that no monitor covers, such
				// as the strip under the shorter monitor, a solid colour.
				gfxBmp.FillRectangle(SystemBrushes.Desktop, 0, 0, screenBounds.Width - screenBounds.X, screenBounds.Height - screenBounds.Y);
				
				dstHdc = gfxBmp.GetHdc();

				foreach (Screen screen in screens)
				{
					//get a DC for the current screen
					IntPtr srcHdc = DLLImports.CreateDC(null, screen.DeviceName, null, IntPtr.Zero);
					int screenX = screen.Bounds.X, originX = screenBounds.X, screenY = screen.Bounds.Y, originY = screenBounds.Y;
					// Each monitor goes to its offset from the union's origin: in the example the
					// first lands at (1280,0) and the second at (0,0). Equal source and
					// destination sizes make StretchBlt a plain copy.
					bool copied = DLLImports.StretchBlt(
						dstHdc, screenX - originX, screenY - originY, screen.Bounds.Width, screen.Bounds.Height,
						srcHdc, 0, 0, screen.Bounds.Width, screen.Bounds.Height,
						DLLImports.TernaryRasterOperations.SRCCOPY);
					if (!copied)
					{
						// A failed copy is only traced, with the parameterless Win32Exception
						// reading the last Win32 error, and the loop goes on to the next monitor.
						System.ComponentModel.Win32Exception ex = new System.ComponentModel.Win32Exception();
						System.Diagnostics.Trace.WriteLine(ex);
					}
					DLLImports.DeleteDC(srcHdc); //release the screen DC
				}

				// Other drawing on a Graphics is refused while its HDC is held, so the handle is
				// released before disposing and returning the bitmap.
				gfxBmp.ReleaseHdc(dstHdc); //release the HDC of the bitmap
				gfxBmp.Dispose();

				return bitmap;
			}
			catch (Exception)
			{
				// A Graphics left holding its HDC fails when it is finalized, so both are let go here.
				if (dstHdc != IntPtr.Zero) gfxBmp.ReleaseHdc(dstHdc);
				if (gfxBmp != null) gfxBmp.Dispose();
			}
			return null;
		}

		public static int CompareBitmaps(Bitmap large, Int32 x, Int32 y, Bitmap small)
		{
			return CompareBitmaps(large, x, y, small, -1);
		}

		/// <summary>
		/// Counts pixels of small whose RGB differs from the same-sized area of large with top-left
		/// (x, y). A positive breakPoint ends the scan once the count reaches it; zero or negative
		/// scans all. An exception, such as the area reaching outside large, is logged and reported
		/// as 0.
		/// </summary>
		public static int CompareBitmaps(Bitmap large, Int32 x, Int32 y, Bitmap small, int breakPoint)
		{
			try
			{
				int foundDifference = 0;
				for (int ii = 0; ii < small.Width; ii++)
				{
					for (int jj = 0; jj < small.Height; jj++)
					{
						System.Drawing.Color pixelColor = large.GetPixel(x + ii, y + jj);
						System.Drawing.Color iconPixelColor = small.GetPixel(ii, jj);
						if (!Color.Matches(pixelColor, iconPixelColor))
						{
							foundDifference++;
							if (breakPoint > 0 && foundDifference >= breakPoint)
							{
								return foundDifference;
							}
						}
					}
				}
				return foundDifference;
			}
			catch (Exception e)
			{
				Log.Write(e);
				return 0;
			}
		}

		public static int CompareBitmaps(Bitmap bitmap1, Bitmap bitmap2)
		{
			return CompareBitmaps(bitmap1, bitmap2, -1);
		}

		/// <summary>
		/// Returns -1 when the sizes differ, otherwise the number of pixels whose RGB differs, cut
		/// short at a positive breakPoint. Example: two 10x10 images differing in 7 pixels give 7,
		/// or 5 with breakPoint 5.
		/// </summary>
		public static int CompareBitmaps(Bitmap bitmap1, Bitmap bitmap2, int breakPoint)
		{
			try
			{
				int foundDifference = 0;
				try
				{
					if (bitmap1.Width != bitmap2.Width || bitmap1.Height != bitmap2.Height)
					{
						return -1;
					}
					int ii, jj;
					System.Drawing.Color pixelColor;
					System.Drawing.Color iconPixelColor;
					for (ii = 0; ii < bitmap1.Width; ii++)
					{
						for (jj = 0; jj < bitmap2.Height; jj++)
						{
							pixelColor = bitmap1.GetPixel(ii, jj);
							iconPixelColor = bitmap2.GetPixel(ii, jj);
							if (!Color.Matches(pixelColor, iconPixelColor))
							{
								foundDifference++;
								if (breakPoint > 0 && foundDifference >= breakPoint)
								{
									return foundDifference;
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					Log.Write(e);
				}
				return foundDifference;
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			return 0;
		}

		/// <summary>
		/// Moves the point by a separate random offset on each axis, each drawn as
		/// RandomGenerator.Next(0, 6) minus 3.
		/// </summary>
		public static System.Drawing.Point GetNoisePoint(System.Drawing.Point point)
		{
			int x = RandomGenerator.Next(0, 6) - 3;
			int y = RandomGenerator.Next(0, 6) - 3;
			return new System.Drawing.Point(point.X + x, point.Y + y);
		}

		/// <summary>
		/// Combines the bold and italic flags into one FontStyle; if the font cannot be created the
		/// exception is logged and null returned.
		/// </summary>
		public static Font CreateFont(string fontName, int size, bool isBold, bool isItalic)
		{
			try
			{
				FontStyle fontStyle = FontStyle.Regular;
				if (isBold) fontStyle |= FontStyle.Bold;
				if (isItalic) fontStyle |= FontStyle.Italic;
				return new Font(fontName, size, fontStyle);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			return null;
		}

		/// <summary>
		/// Copies the width-by-height pixel area at (x, y) of bitmap into a new 32-bit ARGB bitmap
		/// of that size; null after logging on failure.
		/// </summary>
		public static Bitmap Cut(Bitmap bitmap, int x, int y, int width, int height)
		{
			try
			{
				Bitmap piece = new Bitmap(width, height, PixelFormat.Format32bppArgb);
				Graphics gfx = Graphics.FromImage(piece);
				gfx.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, width, height), x, y, width, height, GraphicsUnit.Pixel);
				gfx.Dispose();
				gfx = null;
				return piece;
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			return null;
		}

		/// <summary>
		/// Points lying in gaps between monitors, or beyond all of them, give false.
		/// </summary>
		public static bool IsVisiblePoint(System.Drawing.Point point)
		{
			for (int i = 0; i < Screen.AllScreens.Length; i++)
			{
				if (Screen.AllScreens[i].Bounds.Contains(point))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Picks a point near the centre of rect shrunk by shrink on every side; each NextNormal
		/// value is scaled so that 3.5 reaches half the width or height. Example: (0,0,100,40) with
		/// shrink 5 becomes (5,5,90,30) with centre (50,20); values 1 and -0.7 give offsets of
		/// about 12.9 and -3, so the point is (62,17).
		/// </summary>
		public static System.Drawing.Point GetClick(Rectangle rect, int shrink)
		{
			rect = new Rectangle(rect.Left + shrink, rect.Top + shrink, rect.Width - 2 * shrink, rect.Height - 2 * shrink);
			double[] rnd = RandomGenerator.NextNormal(0.0, 1.0, 2);
			double x_dev = 0.5 * rect.Width * rnd[0]/3.5;
			double y_dev = 0.5 * rect.Height * rnd[1]/3.5;

			System.Drawing.Point result = new System.Drawing.Point(
				(int)((rect.Right + rect.Left) * 0.5 + x_dev),
				(int)((rect.Bottom + rect.Top) * 0.5 + y_dev));

			// Clamping to Left..Right-1 and Top..Bottom-1 keeps large random values inside the
			// shrunk rectangle.
			if (result.X < rect.Left)
			{
				result.X = rect.Left;
			}
			else if (result.X >= rect.Right)
			{
				result.X = rect.Right - 1;
			}

			if (result.Y < rect.Top)
			{
				result.Y = rect.Top;
			}
			else if (result.Y >= rect.Bottom)
			{
				result.Y = rect.Bottom - 1;
			}

			return result;
		}

		/// <summary>
		/// Returns null on any failure. The Bitmap is built from the data after the whole file
		/// has been read and closed, so the file is not held open.
		/// </summary>
		public static Bitmap ReadFromFile(string path)
		{
			try
			{
				Stream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
				long fileSize = fileStream.Length;
				
				byte[] data = new byte[fileSize];
				fileStream.Seek(0, SeekOrigin.Begin);
				fileStream.Read(data, 0, (int)fileSize);
				fileStream.Close();
				// A Bitmap needs its source stream for as long as it lives, so it gets a
				// MemoryStream over the bytes instead of the file stream.
				return new Bitmap(new MemoryStream(data));
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Use this class to display a series of animated images stored in an ImageList control
		/// </summary>
		public class AnimationStrip
		{
			/// <summary>
			/// Forward and Backwards play once and then stop and rewind, the Loop styles wrap
			/// around, the two ForwardAndBack styles turn at the ends, and Random jumps anywhere;
			/// GetNextFrameIndex applies them.
			/// </summary>
			public enum AnimationStyles
			{
				Forward,
				Backwards,
				LoopForward,
				LoopBackwards,
				ForwardAndBack,
				LoopForwardAndBack,
				Random
			}

			public delegate void AnimationFrameChangedHandler(AnimationStrip sender);

			/// <summary>
			/// Raised after each step while the strip stays enabled, on the UI thread because a
			/// WinForms timer drives it.
			/// </summary>
			public event AnimationFrameChangedHandler AnimationFrameChanged;

			private int currentFrameIndex;

			private bool enabled;

			/// <summary>
			/// Direction for the two ForwardAndBack styles; set back to forward whenever a stopped
			/// strip is enabled.
			/// </summary>
			private bool toAndFroGoingForward = true;

			/// <summary>
			/// The animation style you wish to use
			/// </summary>
			private AnimationStyles animationStyle = AnimationStyles.LoopForward;

			/// <summary>
			/// The number of milliseconds to wait between changing frames
			/// </summary>
			private int delay = 100;

			/// <summary>
			/// The list of images making up the animation
			/// </summary>
			private System.Windows.Forms.ImageList frames;

			/// <summary>
			/// The timer used to control the animation
			/// </summary>
			private System.Windows.Forms.Timer animationTimer;

			/// <summary>
			/// Creates a new instance of the AnimationStrip class
			/// </summary>
			public AnimationStrip()
			{
				animationTimer = new System.Windows.Forms.Timer();
				animationTimer.Interval = this.Delay;
				animationTimer.Enabled = false;
				animationTimer.Tick += new EventHandler(AnimationTimer_Elapsed);

				// An empty handler is attached so Animate can raise the event without a null
				// check.
				AnimationFrameChanged += delegate(AnimationStrip sender) {};
			}

			/// <summary>
			/// Creates a new instance of the AnimationStrip class
			/// </summary>
			/// <param name="animationFrames">An ImageList containing the images making up the animation</param>
			/// <param name="delay">The number of milliseconds to wait between changing frames</param>
			/// <param name="animationStyle">The image style for the animation</param>
			public AnimationStrip(System.Windows.Forms.ImageList animationFrames, int delay, AnimationStyles animationStyle) : this()
			{
				this.Frames = animationFrames;
				this.Delay = delay;
				this.AnimationStyle = animationStyle;

				// The Backwards styles start on the last frame; all other styles keep index 0.
				if (!IsValid) return;
				
				if ( (AnimationStyle == AnimationStyles.Backwards) || (AnimationStyle == AnimationStyles.LoopBackwards) )
				{
					this.CurrentFrameIndex = Frames.Images.Count - 1;
				}
			}

			/// <summary>
			/// Creates a new instance of the AnimationStrip class
			/// </summary>
			/// <param name="imageDirectory">The directory containing the image files making up the animation</param>
			/// <param name="imageFilenameBase">The common start of the image file names</param>
			/// <param name="colorDepth">The color depth of the image list</param>
			/// <param name="delay">The number of milliseconds to wait between changing frames</param>
			/// <param name="animationStyle">The image style for the animation</param>
			public AnimationStrip(string imageDirectory, string imageFilenameBase, ColorDepth colorDepth, int delay, AnimationStyles animationStyle) : this(ImageList.ReadFromConsecutiveFiles(imageDirectory, imageFilenameBase, colorDepth), delay, animationStyle)
			{

			}

			/// <summary>
			/// Determines what animation style to use
			/// </summary>
			public AnimationStyles AnimationStyle
			{
				set
				{
					animationStyle = value;
				}

				get
				{
					return animationStyle;
				}
			}

			/// <summary>
			/// Returns the animation image at the particular index in the list
			/// </summary>
			public System.Drawing.Image CurrentFrame
			{
				get
				{
					if (!IsValid) return null;

					return Frames.Images[CurrentFrameIndex];
				}
			}

			/// <summary>
			/// Gets/Sets the current frame as an int
			/// </summary>
			public int CurrentFrameIndex
			{
				get
				{
					return currentFrameIndex;
				}

				// Any value outside 0..Count-1 becomes 0 rather than the nearest end, and an
				// invalid strip always holds 0; GetNextFrameIndex uses this to wrap forward steps.
				// Example: with 4 frames, 4 or -1 both become 0.
				set
				{
					if (!IsValid)
					{
						currentFrameIndex = 0;
						return;
					}

					currentFrameIndex = value;
					if ( (currentFrameIndex < 0) || (currentFrameIndex >= Frames.Images.Count) )
						currentFrameIndex = 0;
				}
			}

			/// <summary>
			/// Determines the amount of delay between animating frames
			/// </summary>
			public int Delay
			{
				set
				{
					// Zero or negative values are ignored, and a new delay reaches the timer only
					// when a stopped strip is next enabled.
					if (value > 0)
						delay = value;
				}
				get
				{
					return delay;
				}
			}

			public bool Enabled
			{
				get
				{
					return enabled;
				}

				set
				{
					// Enabling a strip that is already running leaves the timer and direction
					// untouched.
					lock (this)
					{
						if (!IsValid)
						{
							enabled = false;
							return;
						}

						if (!value)
						{
							animationTimer.Stop();
							enabled = false;
						}
						else
						{
							if (!enabled)
							{
								toAndFroGoingForward = true;
								animationTimer.Interval = Delay;
								animationTimer.Start();
							}
							enabled = true;
						}
					}
				}
			}

			/// <summary>
			/// Contains the image frames used as the animation
			/// </summary>
			public System.Windows.Forms.ImageList Frames
			{
				set
				{
					frames = value;
				}
				get
				{
					return frames;
				}
			}

			/// <summary>
			/// Determines whether all required propeties are set so the control can work properly
			/// </summary>
			public bool IsValid
			{
				get
				{
					if (Frames == null) return false;
					if (Frames.Images.Count < 1) return false;

					return true;
				}
			}

			/// <summary>
			/// Resets the animation to its initial state
			/// </summary>
			public void Reset()
			{
				// Stops the animation and rewinds to the style's first frame: the last frame for
				// the two Backwards styles, frame 0 otherwise.
				Enabled = false;

				if (!IsValid) 
				{
					return;
				}
					
				if ( (AnimationStyle == AnimationStyles.Backwards) || (AnimationStyle == AnimationStyles.LoopBackwards) )
				{
					currentFrameIndex = Frames.Images.Count - 1;
				} 
				else
				{
					currentFrameIndex = 0;
				}

			}

			/// <summary>
			/// Starts the animation by resetting the timer
			/// </summary>
			public void Start()
			{
				Enabled = true;
			}

			/// <summary>
			/// Stops the animation
			/// </summary>
			public void Stop()
			{
				Enabled = false;
			}

			/// <summary>
			/// Animate the images
			/// </summary>
			protected void Animate()
			{
				if (!IsValid) 
				{
					return;
				}

				// Stepping can stop the strip, since Forward and Backwards call Reset at the end,
				// so that final step raises no event.
				GetNextFrameIndex();

				if (Enabled)
				{
					AnimationFrameChanged(this);
				}
			}

			/// <summary>
			/// Only the current style's branch runs, as none of them changes AnimationStyle. Some
			/// branches write the field directly and some go through CurrentFrameIndex, whose range
			/// check folds out-of-range values to 0.
			/// </summary>
			private int GetNextFrameIndex()
			{
				//how we change frames depends on the AnimationStyle
				if ( AnimationStyle == AnimationStyles.Backwards )
				{
					// At frame 0, Reset stops the strip and puts it back on the last frame.
					if (currentFrameIndex > 0) //check that we're not also at the start of the animation
					{
						currentFrameIndex--;
					} 
					else
					{
						Reset();
					}
				}

				// Example with 3 frames: 0, 1, 2, then Reset stops the strip at 0.
				if ( AnimationStyle == AnimationStyles.Forward )
				{
					if (currentFrameIndex < (Frames.Images.Count - 1))  //check that we're not also at the end of the animation
					{
						currentFrameIndex++;
					} 
					else
					{
						Reset();
					}
				}

				// Example with 3 frames: 0, 1, 2 (turns), 1, 0, then -1, which Reset turns into a
				// stop at 0.
				if ( AnimationStyle == AnimationStyles.ForwardAndBack )
				{
					if (toAndFroGoingForward)
					{
						// With a single frame the setter folds the increment back to 0, which
						// equals Count-1, so the direction turns at once.
						CurrentFrameIndex++;
						if (currentFrameIndex == Frames.Images.Count - 1)
						{
							toAndFroGoingForward = false;
						}
					} 
					else
					{
						currentFrameIndex--;
						if (this.CurrentFrameIndex < 0)
						{
							currentFrameIndex = 0;
							Reset();
						}
					}
				}

				if ( AnimationStyle == AnimationStyles.LoopBackwards )
				{
					currentFrameIndex--;
					if (currentFrameIndex < 0) //check that we're not also at the start of the animation
					{
						currentFrameIndex = Frames.Images.Count - 1;
					}
				}

				if ( AnimationStyle == AnimationStyles.LoopForward )
				{
					// The setter maps Count to 0, so the increment alone wraps: 0, 1, 2, 0 with 3
					// frames.
					CurrentFrameIndex++;
					if (CurrentFrameIndex ==  Frames.Images.Count)  //check that we're not also at the end of the animation
					{
						CurrentFrameIndex = 0;
					}
				}

				if ( AnimationStyle == AnimationStyles.LoopForwardAndBack )
				{
					// Example with 3 frames: 0, 1, 2, 1, 0, 1, 2 and on, turning at both ends
					// without stopping.
					if (toAndFroGoingForward)
					{
						CurrentFrameIndex++;
						if (currentFrameIndex == Frames.Images.Count - 1)
						{
							toAndFroGoingForward = false;
						}
					} 
					else
					{
						CurrentFrameIndex--;
						if (currentFrameIndex == 0)
						{
							toAndFroGoingForward = true; 
						}
					}
				}

				if ( AnimationStyle == AnimationStyles.Random )
				{
					// The field is assigned directly from RandomGenerator.Next, skipping the range
					// check of CurrentFrameIndex.
					currentFrameIndex = RandomGenerator.Next(Frames.Images.Count);
				}

				return this.CurrentFrameIndex;
			}

			/// <summary>
			/// Called when the timer control's Tick event is raised
			/// </summary>
			private void AnimationTimer_Elapsed(object sender, System.EventArgs e)
			{
				Animate();

				// Stops the timer after the step that disabled the strip so no further ticks
				// arrive.
				if (!Enabled) //this is the last frame
				{
					animationTimer.Stop();
				}
			}
		}

		public class Color
		{
			/// <summary>
			/// Parses the "r;g;b" text that CreateSeparatedString writes, such as "255;128;0".
			/// Null, a part count other than three, or a parse or range failure (logged) all give
			/// Black.
			/// </summary>
			public static System.Drawing.Color CreateFromString(string originalString)
			{
				if (originalString == null) return System.Drawing.Color.Black;

				string[] splitted = originalString.Split(';');
				if (splitted.Length != 3) return System.Drawing.Color.Black;

				try
				{
					int r = String.ToInt32(splitted[0]);
					int g = String.ToInt32(splitted[1]);
					int b = String.ToInt32(splitted[2]);
					return System.Drawing.Color.FromArgb(r, g, b);
				}
				catch (Exception e)
				{
					Log.Write(e);
				}
				return System.Drawing.Color.Black;
			}

			public static string CreateSeparatedString(System.Drawing.Color color)
			{
				// Alpha is not written, so a round trip through CreateFromString yields an opaque
				// colour.
				return color.R.ToString() + ";" + color.G.ToString() + ";" + color.B.ToString();
			}

			public static bool IsCloseTo(System.Drawing.Color color, int red, int green, int blue, int variance)
			{
				// Each channel must lie within plus or minus variance of its target, bounds
				// included, and a target of -1 accepts any value. Example: red 100 with variance 5
				// accepts R from 95 to 105.
				if (red == -1 || (red - variance <= color.R && red + variance >= color.R))
				{
					if (green == -1 || (green - variance <= color.G && green + variance >= color.G))
					{
						if (blue == -1 || (blue - variance <= color.B && blue + variance >= color.B))
						{
							return true;
						}
					}
				}
				return false;
			}

			public static bool IsCloseTo(System.Drawing.Color color, System.Drawing.Color compareColor, int variance)
			{
				return Color.IsCloseTo(color, compareColor.R, compareColor.G, compareColor.B, variance);
			}

			public static bool IsCloseTo(System.Drawing.Color color, int red, int green, int blue)
			{
				return Color.IsCloseTo(color, red, green, blue, 5);
			}

			public static bool Matches(System.Drawing.Color color1, System.Drawing.Color color2)
			{
				// Compares RGB only, so colours differing just in alpha count as equal; MatchesAll
				// also checks alpha.
				return color1.R == color2.R && color1.G == color2.G && color1.B == color2.B;
			}

			public static bool MatchesAll(System.Drawing.Color color1, System.Drawing.Color color2)
			{
				return color1.R == color2.R && color1.G == color2.G && color1.B == color2.B && color1.A == color2.A;
			}

			public static string ToHexValue(System.Drawing.Color color)
			{
				int argb = color.ToArgb();
				// Masking drops the alpha byte, leaving RRGGBB as six upper-case hex digits:
				// opaque (0,128,255) has ToArgb 0xFF0080FF and gives "0080FF".
				argb = argb & 0x00FFFFFF;
				return argb.ToString("X6");
			}
		}

		public class PointAndColor
		{
			private System.Drawing.Color color;

			private System.Drawing.Point point;

			public PointAndColor(System.Drawing.Point point, System.Drawing.Color color)
			{
				this.color = color;
				this.point = point;
			}

			public System.Drawing.Color Color
			{
				set
				{
					color = value;
				}
				get
				{
					return color;
				}
			}

			public System.Drawing.Point Point
			{
				set
				{
					point = value;
				}
				get
				{
					return point;
				}
			}
		}

		public class ImageList
		{
			/// <summary>
			/// Loads every file in imageDirectory whose name starts with filenameBase, ordered by a
			/// string sort of the paths, so numbers need zero padding (frame10 sorts before
			/// frame2). ImageSize follows each loaded image. On an error the exception is logged
			/// and the images loaded so far are returned.
			/// </summary>
			public static System.Windows.Forms.ImageList ReadFromConsecutiveFiles(string imageDirectory, string filenameBase, ColorDepth colorDepth)
			{
				System.Windows.Forms.ImageList imgs = new System.Windows.Forms.ImageList();
				imgs.ColorDepth = colorDepth; //required if the images are 256 color bitmaps
				try
				{
					string[] files = System.IO.Directory.GetFiles(imageDirectory, filenameBase + "*.*");
					System.Collections.Generic.List<string> sortList = new System.Collections.Generic.List<string>();
					sortList.AddRange(files);
					sortList.Sort();
					System.Drawing.Image image;
					foreach (string file in sortList)
					{
						image = System.Drawing.Image.FromFile(file);
						imgs.ImageSize = image.Size;
						imgs.Images.Add(image);    
					}
				}
				catch(Exception e)
				{
					Log.Write(e);
				}

				return imgs;
			}
		}

		public class PixelOccurence : IComparable
		{
			private System.Drawing.Point point;

			public System.Drawing.Point Point
			{
				set
				{
					point = value;
				}
				get
				{
					return point;
				}
				
			}

			private int occurences;
			public int Occurences
			{
				set
				{
					occurences = value;
				}
				get
				{
					return occurences;
				}
			}

			#region IComparable Members

			/// <summary>
			/// Orders by Occurences ascending, so a sorted list puts the least frequent entries
			/// first; 3 against 7 gives -4.
			/// </summary>
			public int CompareTo(object obj)
			{
				PixelOccurence o = (PixelOccurence)obj;
				return this.Occurences - o.Occurences;
			}

			#endregion
		}

	}
}
