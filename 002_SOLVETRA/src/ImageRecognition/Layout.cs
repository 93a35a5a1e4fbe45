namespace SOLVETRA.ImageRecognition
{
    /// <summary>
    /// Describes where text is found on a screen as a tree of regions.
    /// </summary>
    public abstract class Layout
    {
        public abstract Node GetBaseNode();
    }
}
