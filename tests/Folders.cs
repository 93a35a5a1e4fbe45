using System.IO;

namespace Tests
{
    /// <summary>
    /// Fresh folders under the temporary path for the tests' files.
    /// </summary>
    internal static class Folders
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
