using System.IO;

namespace SOLVETRA {
  namespace Icons {
    //-------------------------------------------------------------------------------
    /// <summary>
    /// One icon of the archive: read from its own file (Data holds the bytes), or a header entry
    /// that points into the loaded archive by Offset and Length.
    /// </summary>
    public class IconData {
      string name;
      int offset;
      int length;
      byte[] data;

      /// <summary>
      /// Reads the icon file; its name is the file name without extension.
      /// </summary>
      public IconData(string filename) {
        data = System.IO.File.ReadAllBytes(filename);
        name = Path.GetFileNameWithoutExtension(filename);
        length = data.Length;
      }
      //-------------------------------------------------------------------------------
      public IconData(string name, int offset, int length) {
        this.name = name;
        this.offset = offset;
        this.length = length;
      }
      //-------------------------------------------------------------------------------
      public string Name {
        get { return name; }
      }
      public int Offset {
        get { return offset; }
      }
      public int Length {
        get { return length; }
      }
      public byte[] Data {
        get { return data; }
      }
    }
  }
}
