/*
 * Abstract base for readers that turn a node's block of pixels into text. It declares ReadBlock
 * for subclasses and exposes native scoring functions that compare symbol data with image data at
 * a given offset.
 */
using System;

using System.Runtime.InteropServices;

namespace SOLVETRA.ImageRecognition
{
    public abstract class SymbolReader
    {
        #region Constructors

        protected SymbolReader()
        {
        }

        #endregion

        #region Abstract Functions

        /// <summary>
        /// Subclasses return the text read from the node's rectangle and may update the node, as
        /// FontReader does with MatchError.
        /// </summary>
        public abstract string ReadBlock(PixelData pixelData, Node node);

        #endregion

        #region Dll Import Functions

        [DllImport("OcrLib.dll")]
        protected static extern float OCR_Evaluate(System.IntPtr image, System.IntPtr symbol, int x, int y);

        [DllImport("OcrLib.dll")]
        protected static extern float OCR_EvaluateTest(System.IntPtr image, System.IntPtr symbol, int nodeWidth, int nodeHeight, int x, int y);

        [DllImport("OcrLib.dll")]
        protected static extern float OCR_EvaluateRect(System.IntPtr image, SOLVETRA.Win32.Structures.RECT rect);

        #endregion
    }
}
