/*
 * Pairs a bitmap with the text it is read as. Both values are set once in the constructor and can
 * only be read afterwards through properties.
 */
using System.Drawing;
using SOLVETRA.Debug;

namespace SOLVETRA.ImageRecognition
{
	public class CharacterEntry{
		Bitmap bitmap;
		string interpretation;

		public CharacterEntry(Bitmap bitmap, string interpretation){
			this.bitmap = bitmap;
			this.interpretation = interpretation;
		}

		public Bitmap Bitmap{
			get{ return bitmap; }
		}

		public string Interpretation{
			get{ return interpretation; }
		}
	}
}
