using System.Collections.Generic;

namespace SOLVETRA.ImageRecognition
{
    /// <summary>
    /// Glyph images and their text, by character code.
    /// </summary>
    public class CharacterMapping : Dictionary<int, CharacterEntry>
    {
    }
}
