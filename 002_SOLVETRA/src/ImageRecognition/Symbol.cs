using System;
using System.Drawing;

namespace SOLVETRA.ImageRecognition
{
    /// <summary>
    /// A glyph image with the text it stands for, copied into a native buffer for OcrLib.
    /// Dispose must be called to release the buffer.
    /// </summary>
    public class Symbol : IDisposable
    {
        #region Data Members

        private string name;
        private int width;
        private int height;
        private PixelData pixelData;

        #endregion

        #region Constructors

        /// <summary>
        /// fontKey names the font the glyph was drawn in and id numbers it; matching uses neither.
        /// </summary>
        public Symbol(Bitmap image, string name, string fontKey, int id)
        {
            this.name = name;
            this.width = image.Width;
            this.height = image.Height;
            this.pixelData = new PixelData(image);
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return this.name; }
        }

        public int Width
        {
            get { return this.width; }
        }

        public int Height
        {
            get { return this.height; }
        }

        public IntPtr Data
        {
            get { return this.pixelData.Data; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.pixelData.Dispose();
        }

        #endregion
    }
}
