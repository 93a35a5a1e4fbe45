/*
 * Builds a fixed layout tree. A 320x200 document node holds one line node, and the line holds
 * three character-block rectangles.
 */
using System.Drawing;

namespace SOLVETRA.ImageRecognition
{
	public class HardcodedLayout : Layout
	{
		public override Node GetBaseNode()
		{
			Node document = new Node("Document", new Rectangle(0,0,320,200));


			Node firstLine = new Node("Line", new Rectangle(10, 10, 200, 12));

			// The first two 8-pixel blocks, at x 10 and 18, touch each other. The third starts at
			// 30, which leaves a 4-pixel gap after 26, and it is twice as wide.
			Node firstBlock = new Node("CharacterBlock", new Rectangle(10,10,8,12));
			Node secondBlock = new Node("CharacterBlock", new Rectangle(18,10,8,12));
			Node thirdBlock = new Node("CharacterBlock", new Rectangle(30,10,16,12));

			document.Children.Add(firstLine);

			firstLine.Children.Add(firstBlock);
			firstLine.Children.Add(secondBlock);
			firstLine.Children.Add(thirdBlock);

			return document;
		}
	}
}
