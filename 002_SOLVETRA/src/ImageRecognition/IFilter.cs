namespace SOLVETRA.ImageRecognition
{
    /// <summary>
    /// Prepares an image for reading and returns the result.
    /// </summary>
    public interface IFilter
    {
        PixelData FilterData(PixelData pixelData);
    }
}
