using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using SOLVETRA.ImageRecognition;
using Xunit;

namespace Tests
{
    public class ImageRecognitionTests
    {
        private const string FontName = "DejaVu Sans Mono";

        /// <summary>
        /// Draws each character white on black, the way FontReader draws its symbols, in a node of
        /// the symbol's size; the nodes are returned in text order.
        /// </summary>
        private static Node[] Draw(Bitmap image, string text)
        {
            Node[] nodes = new Node[text.Length];
            using (Font font = new Font(FontName, 12f))
            using (Graphics g = Graphics.FromImage(image))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far })
            {
                g.Clear(Color.Black);
                g.PageUnit = GraphicsUnit.Pixel;
                int x = 3;
                for (int i = 0; i < text.Length; i++)
                {
                    g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    SizeF size = g.MeasureString(text.Substring(i, 1), font);
                    Rectangle rect = new Rectangle(x, 4, (int)System.Math.Ceiling(size.Width), (int)System.Math.Ceiling(size.Height));
                    g.TextRenderingHint = TextRenderingHint.SystemDefault;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawString(text.Substring(i, 1), font, Brushes.White, new RectangleF(rect.X + (rect.Width - size.Width) * 0.5f, rect.Y + (rect.Height - size.Height) * 0.5f, size.Width, size.Height), sf);
                    nodes[i] = new Node("CharacterBlock", rect);
                    x += rect.Width + 2;
                }
            }
            return nodes;
        }

        [Fact]
        public void FontReaderReadsTextDrawnInItsFont()
        {
            using (Bitmap image = new Bitmap(200, 40, PixelFormat.Format32bppArgb))
            using (FontReader reader = new FontReader("0123456789", FontName, 12, false, false))
            {
                Node[] nodes = Draw(image, "31072");
                PixelData pixels = new PixelData(image);
                string text = "";
                foreach (Node node in nodes)
                {
                    text += reader.ReadBlock(pixels, node);
                }
                Assert.Equal("31072", text);
                Assert.All(nodes, node => Assert.Equal(0.0f, node.MatchError));
            }
        }

        [Fact]
        public void NodeAboveItsLimitGetsNotRecognizedCharacterAndItsError()
        {
            using (Bitmap image = new Bitmap(200, 40, PixelFormat.Format32bppArgb))
            using (FontReader reader = new FontReader("018", FontName, 12, false, false))
            {
                Node fresh = Draw(image, "X")[0];
                PixelData pixels = new PixelData(image);

                // A fresh node has no limit: the nearest symbol is put out with its error.
                string nearest = reader.ReadBlock(pixels, fresh);
                Assert.Contains(nearest, "018");
                Assert.True(fresh.MatchError > 0.0f);

                Node limited = new Node("CharacterBlock", fresh.Rect) { MatchError = fresh.MatchError / 2 };
                Assert.Equal(FontReader.NotRecognizedCharacter, reader.ReadBlock(pixels, limited));
                Assert.Equal(fresh.MatchError, limited.MatchError);
            }
        }

        [Fact]
        public void FontThatFailsToLoadLeavesNoSymbol()
        {
            using (Bitmap image = new Bitmap(20, 20, PixelFormat.Format32bppArgb))
            using (FontReader reader = new FontReader("1", FontName, 0, false, false))
            {
                Assert.Equal("", reader.ReadBlock(new PixelData(image), new Node("CharacterBlock", new Rectangle(0, 0, 20, 20))));
            }
        }

        [Fact]
        public void ImageFilterClearsExactlyThePixelsBeyondTheDifference()
        {
            Color[] colors = { Color.FromArgb(100, 100, 100), Color.FromArgb(110, 100, 100), Color.FromArgb(100, 89, 100), Color.FromArgb(100, 100, 150) };
            using (Bitmap image = new Bitmap(colors.Length, 1, PixelFormat.Format32bppArgb))
            using (Bitmap reference = new Bitmap(colors.Length, 1, PixelFormat.Format32bppArgb))
            {
                for (int x = 0; x < colors.Length; x++)
                {
                    image.SetPixel(x, 0, colors[x]);
                    reference.SetPixel(x, 0, colors[0]);
                }
                PixelData input = new PixelData(image);
                PixelData output = new ImageFilter(new PixelData(reference), 10f).FilterData(input);

                int[] expected = { colors[0].ToArgb(), colors[1].ToArgb(), 0, 0 };
                for (int x = 0; x < colors.Length; x++)
                {
                    Assert.Equal(expected[x], Marshal.ReadInt32(output.Data, 8 + 4 * x));
                    Assert.Equal(colors[x].ToArgb(), Marshal.ReadInt32(input.Data, 8 + 4 * x));
                }
            }
        }

        private class Strip : SOLVETRA.Drawing.AnimationStrip
        {
            public Strip(System.Windows.Forms.ImageList frames, AnimationStyles style) : base(frames, 100, style) { }
            public void Step() { Animate(); }
        }

        [Fact]
        public void AnimationShowsEveryFrameAndStaysOnASingleOne()
        {
            System.Windows.Forms.ImageList frames = new System.Windows.Forms.ImageList();
            frames.Images.Add(new Bitmap(1, 1));
            Strip strip = new Strip(frames, Strip.AnimationStyles.LoopForwardAndBack);
            for (int i = 0; i < 3; i++) { strip.Step(); Assert.Equal(0, strip.CurrentFrameIndex); }
            frames.Images.Add(new Bitmap(1, 1));
            strip.AnimationStyle = Strip.AnimationStyles.Random;
            bool lastShown = false;
            for (int i = 0; i < 64; i++) { strip.Step(); lastShown |= strip.CurrentFrameIndex == 1; }
            Assert.True(lastShown);
        }
    }
}
