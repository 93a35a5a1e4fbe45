/*
 * Recognizes characters in an image block by comparing it with a list of reference symbols. The
 * symbols come from one of two sources: each character of a string rendered in a given font as
 * white text on a transparent bitmap, or the bitmaps of a character mapping. ReadBlock scores each
 * symbol of the node's exact size against the pixels through the native evaluation function, keeps
 * the lowest score and records it in the node's MatchError. Dispose releases the symbols and the
 * measuring surface.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace SOLVETRA.ImageRecognition
{
    public class FontReader : SymbolReader, IDisposable
    {
        #region Public Variables

        /// <summary>
        /// One-character string that goes into the result in place of a symbol whose match is worse
        /// than the error the node already holds.
        /// </summary>
        public static readonly string NotRecognizedCharacter = ((char)0xFE).ToString();

        #endregion


        #region Private Variables

        /// <summary>
        /// Measuring surface used by CreateSymbolFromString. Only the string-based constructor sets
        /// it, so the mapping-based constructor leaves both this field and refBitmap null.
        /// </summary>
        private Graphics				refGraphics = null;
        private Bitmap					refBitmap = null;
        private List<Symbol>			symbolList = new List<Symbol>();

        #endregion


        #region Constructors

        public FontReader(string symbolString, string font, double size, bool bold, bool useAntialiasing)
        {
            // A 1x1 bitmap is enough because these graphics only measure text; each symbol image
            // is drawn on its own bitmap.
            this.refBitmap  = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
            this.refGraphics= Graphics.FromImage(this.refBitmap);

            this.refGraphics.PageUnit = GraphicsUnit.Pixel;

            this.CreateSymbols(symbolString, font, size, bold, useAntialiasing);
        }

        public FontReader(CharacterMapping characterLibrary)
        {
            this.CreateSymbols(characterLibrary);
        }

        #endregion

        #region Overrides

        public override string ReadBlock(PixelData pixelData, Node node)
        {
            Rectangle		queryRect   = node.Rect;
			string			queryString = "";

			// For each column, every symbol is tried at horizontal offsets one pixel left of, on
			// and right of that column. Because heights must be equal, the vertical offset is
			// always 0. A score of 0.0 counts as a perfect match and ends all three inner loops at
			// once.
			for(int x = 0; x < queryRect.Width; x++)
			{
				Symbol  similarSymbol	= null;
				float	minimumValue	= float.MaxValue;

				foreach(Symbol symbol in this.symbolList)
				{
                    // Only symbols of exactly the node's size are scored, so a node whose size
                    // matches no symbol reads as an empty string.
                    if (symbol.Width != node.Rect.Width)
                    {
                        continue;
                    }
                    if (symbol.Height != node.Rect.Height)
                    {
                        continue;
                    }

					for (int xOffs = queryRect.X + x - 1; xOffs <= (queryRect.X + x + 1); xOffs++)
					{
						for (int yOffs = 0; yOffs <= (queryRect.Height - symbol.Height); yOffs++)
						{
							float	newMinimumValue = OCR_EvaluateTest(pixelData.Data, symbol.Data, node.Rect.Width, node.Rect.Height, xOffs, yOffs + queryRect.Y);

							if (newMinimumValue < minimumValue)
							{
								similarSymbol	= symbol;
								minimumValue	= newMinimumValue;

								if (minimumValue == 0.0f)
								{
									break;
								}
							}
						}

						if (minimumValue == 0.0f)
						{
							break;
						}
					}

					if (minimumValue == 0.0f)
					{
						break;
					}
				}

				if (similarSymbol != null)
				{
					string	symbol = similarSymbol.Name;

                    // On the first reading of a node, MatchError is still float.MaxValue, so the
                    // symbol is kept and its score stored. On later readings the symbol is kept if
                    // its score is no worse. A worse score replaces it with NotRecognizedCharacter
                    // and raises MatchError. Example: MatchError 2.0 and score 3.5 give the
                    // not-recognized character and MatchError 3.5.
                    if ( (minimumValue > node.MatchError) || (node.MatchError == float.MaxValue) )
					{
                        // throw off the not recognized char when it is above a limit already set.
                        if ( node.MatchError != float.MaxValue )
                        {
                            symbol = FontReader.NotRecognizedCharacter;
                        }

                        node.MatchError = minimumValue;
					}

					queryString += symbol;
					// Together with the loop's own increment, this moves x past the symbol. A
					// matched symbol is as wide as the node, so the loop ends after the first
					// match and the result holds at most one symbol.
					x += similarSymbol.Width - 1;
				}
			}

			return queryString;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Measures the text with the reference graphics, draws it in white on a transparent bitmap
        /// whose size is rounded up to whole pixels, and wraps that bitmap in a Symbol. The key
        /// joins font name, size and "B" for bold: "Arial", 12, bold gives "Arial_12_B".
        /// </summary>
        private Symbol CreateSymbolFromString(string str, string fontName, double fontSize, bool bold, bool useAntialiasing)
        {
            try
            {
                Font    font = new Font(fontName, (float)fontSize, bold ? FontStyle.Bold : FontStyle.Regular);

                // These settings affect only the measuring; the drawing graphics get their own
                // hint below, chosen by useAntialiasing.
                this.refGraphics.TextRenderingHint  = TextRenderingHint.ClearTypeGridFit;
                this.refGraphics.PixelOffsetMode    = PixelOffsetMode.HighQuality;

                SizeF symbolSize = this.refGraphics.MeasureString(str, font);

                Bitmap image    = new Bitmap( (int)System.Math.Ceiling(symbolSize.Width), (int)System.Math.Ceiling(symbolSize.Height), PixelFormat.Format32bppArgb);

                using (Graphics g = Graphics.FromImage(image))
                {
                    Brush   backgroundBrush = new SolidBrush(Color.FromArgb(0, 0, 0, 0));
                    Region  backgroundRegion = new Region(new Rectangle(0, 0, image.Width, image.Height));
                    g.FillRegion(backgroundBrush, backgroundRegion);
                    backgroundRegion.Dispose();
                    backgroundBrush.Dispose();

                    g.TextRenderingHint = useAntialiasing ? TextRenderingHint.ClearTypeGridFit : TextRenderingHint.SystemDefault;
                    g.PixelOffsetMode   = PixelOffsetMode.Half;
                    g.SmoothingMode     = useAntialiasing ? SmoothingMode.AntiAlias : SmoothingMode.None;

                    StringFormat sf = new StringFormat();
                    // The text is centered horizontally and aligned to the bottom of the layout
                    // rectangle. That rectangle is centered in the bitmap by half the rounding
                    // difference: a measured width of 7.3 gives a bitmap 8 wide and an x of 0.35.
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Far;

                    g.DrawString(str, font, Brushes.White, new RectangleF((image.Width - symbolSize.Width) * 0.5f, (image.Height - symbolSize.Height) * 0.5f, symbolSize.Width, symbolSize.Height), sf);
                    sf.Dispose();
                }
                font.Dispose();

                // The symbol copies the pixels, so the image is no longer needed.
                Symbol  symbol  = new Symbol(image, str, fontName + "_" + fontSize.ToString() + "_" + (bold ? "B" : string.Empty), 0);
                image.Dispose();

                return symbol;
            }
            catch (System.Exception ex)
            {
                SOLVETRA.Debug.Log.Write(ex);
            }

            // A font that fails to load gives null, which CreateSymbols leaves out.
            return null;
        }

        /// <summary>
        /// Any exception while building the symbol is logged and turns into null, which
        /// CreateSymbols leaves out.
        /// </summary>
        private Symbol CreateSymbolFromCharacterEntry(CharacterEntry entry)
        {
            try
            {
                return new Symbol(entry.Bitmap, entry.Interpretation, "characterEntry", 0);
            }
            catch (System.Exception ex)
            {
                SOLVETRA.Debug.Log.Write(ex);
            }

            return null;
        }

        private void CreateSymbols(string symbolString, string font, double size, bool bold, bool useAntialiasing)
        {
            // Each character becomes its own symbol, so a repeated character yields a second,
            // identical symbol.
            foreach (char c in symbolString.ToCharArray())
            {
                Symbol symbol = this.CreateSymbolFromString(new string(c, 1), font, size, bold, useAntialiasing);
                if (symbol != null) { this.symbolList.Add(symbol); }
            }
        }

        private void CreateSymbols(CharacterMapping characterLibrary)
        {
            // A null mapping leaves the symbol list empty, and ReadBlock then returns an empty
            // string for every node.
            if (characterLibrary == null) { return; }

            foreach (KeyValuePair<int, CharacterEntry> kvp in characterLibrary)
            {
                Symbol  symbol = this.CreateSymbolFromCharacterEntry(kvp.Value);
                if ( symbol != null )
                {
                    this.symbolList.Add(symbol);
                }
            }
        }

        private float GetBlockMinimumValue(PixelData data, Rectangle rect, float maxVal, int iter)
        {
            Symbol  symbol      = null;
            float   minimumValue= maxVal;

            foreach(Symbol s in this.symbolList)
            {
                for (int x = rect.X - 1; x <= (rect.X + 1); x++)
                {
                    for (int y = -1; y <= (rect.Height - s.Height); y++)
                    {
                        float currentMin = OCR_Evaluate(data.Data, s.Data, x, y + rect.Y);

                        if (currentMin < minimumValue)
                        {
                            float   addMinimumValue = 0;

                            if ((rect.Right > (x + s.Width)) && (iter < 5))
                            {
                                addMinimumValue = GetBlockMinimumValue(data, new Rectangle(x + s.Width, rect.Y, rect.Right - x - s.Width, rect.Height), minimumValue - currentMin, iter+1);
                            }

                            if ((currentMin + addMinimumValue) < minimumValue)
                            {
                                symbol      = s;
                                minimumValue= (currentMin + addMinimumValue);

                                break;
                            }
                        }
                    }
                }
            }

            if (symbol != null)
            {
                return minimumValue;
            }

            if (rect.Width < 4)
            {
                return 0;
			}

			return float.MaxValue;
		}

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (this.symbolList.Count > 0)
            {
                // The list is swapped for an empty one before its symbols are disposed, so a later
                // ReadBlock or a second Dispose finds no disposed symbols in it.
                List<Symbol> list = this.symbolList;
                this.symbolList = new List<Symbol>();

                foreach (Symbol symbol in list)
                {
                    symbol.Dispose();
                }
            }

            // Only the string-based constructor creates the reference graphics.
            if (this.refGraphics != null) { this.refGraphics.Dispose(); }
            if (this.refBitmap != null) { this.refBitmap.Dispose(); }
        }

        #endregion
    }
}
