/*
 * Filters image data against a reference image through a native routine. FilterData builds a new
 * PixelData from the input and passes its data, the reference image's data and the difference
 * value to the native call. It then returns the new PixelData.
 */
using System;

using System.Runtime.InteropServices;

namespace SOLVETRA.ImageRecognition
{
    public class ImageFilter : IFilter
    {
        #region Dll Import Functions

        [DllImport("OcrLib.dll")]
        private static extern void Filter_FilterImage(System.IntPtr pixelData, System.IntPtr filterImage, float difference);

        #endregion

        #region Data Members

        /// <summary>
        /// Must be set before FilterData runs; a null reference image throws when its data is read.
        /// </summary>
        private PixelData filterImage = null;
        private float difference;

        #endregion

        #region Constructors

        public ImageFilter(PixelData filterImage, float difference)
        {
            this.filterImage = filterImage;
            // Stored and passed to the native call unchanged; neither the constructor nor the
            // property checks its range.
            this.difference = difference;
        }

        #endregion

        #region Properties

        public float Difference
        {
            get { return this.difference; }
            set { this.difference = value; }
        }

        public PixelData FilterImage
        {
            get { return this.filterImage; }
            set { this.filterImage = value; }
        }

        #endregion

        #region Public Functions

        public virtual PixelData FilterData(PixelData pixelData)
        {
            PixelData newPixelData = new PixelData(pixelData);

            Filter_FilterImage(newPixelData.Data, this.filterImage.Data, this.difference);

            return newPixelData;
        }

        #endregion
    }
}
