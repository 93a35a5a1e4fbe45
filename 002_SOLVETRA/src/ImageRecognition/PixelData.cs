using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SOLVETRA.ImageRecognition
{
    /// <summary>
    /// An image in the native buffer OcrLib reads: a 32-bit width, a 32-bit height, then the
    /// pixels row by row from the top as 32-bit 0xAARRGGBB values.
    /// </summary>
    public class PixelData : IDisposable
    {
        #region Data Members

        private IntPtr data;

        #endregion

        #region Constructors

        public PixelData(Bitmap image)
        {
            int rowSize = image.Width * 4;
            BitmapData bits = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] row = new byte[rowSize];

            // Eight header bytes, then four bytes per pixel with no row padding: a 100 x 50 image
            // takes 8 + 400 * 50 = 20008 bytes.
            this.data = Marshal.AllocHGlobal(8 + rowSize * image.Height);
            Marshal.WriteInt32(this.data, 0, image.Width);
            Marshal.WriteInt32(this.data, 4, image.Height);

            for (int y = 0; y < image.Height; y++)
            {
                // Stride can be negative for a bottom-up bitmap; stepping by it one row at a time
                // still writes the rows top-down.
                Marshal.Copy(bits.Scan0 + y * bits.Stride, row, 0, rowSize);
                Marshal.Copy(row, 0, this.data + 8 + y * rowSize, rowSize);
            }

            image.UnlockBits(bits);
        }

        public PixelData(PixelData pixelData)
        {
            byte[] buffer = new byte[8 + Marshal.ReadInt32(pixelData.Data, 0) * Marshal.ReadInt32(pixelData.Data, 4) * 4];

            Marshal.Copy(pixelData.Data, buffer, 0, buffer.Length);
            this.data = Marshal.AllocHGlobal(buffer.Length);
            Marshal.Copy(buffer, 0, this.data, buffer.Length);
        }

        ~PixelData()
        {
            this.Dispose();
        }

        #endregion

        #region Properties

        public IntPtr Data
        {
            get { return this.data; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// A second call finds Zero and does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this.data);
                this.data = IntPtr.Zero;
                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
