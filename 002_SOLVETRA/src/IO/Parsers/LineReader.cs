using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SOLVETRA.IO.Parsers
{
    /// <summary>
    /// Reads UTF-8 text lines ("\n" or "\r\n" ends one) from the stream's current position on.
    /// </summary>
    public class LineReader
    {
        private Stream stream;

        /// <summary>
        /// Skips skipLines lines first. With directlyToMemory the rest of a file stream is read at
        /// once and the lines come from memory.
        /// </summary>
        public LineReader(ref Stream stream, ref BinaryReader reader, int skipLines, bool directlyToMemory)
        {
            this.stream = stream;
            if (directlyToMemory && !(stream is MemoryStream))
            {
                this.stream = new MemoryStream(reader.ReadBytes((int)(stream.Length - stream.Position)));
            }
            for (int i = 0; i < skipLines && ReadNextLine() != null; i++)
            {
            }
        }

        /// <summary>
        /// The next line without its line end, or null at the end of the stream.
        /// </summary>
        public string ReadNextLine()
        {
            List<byte> bytes = new List<byte>();
            int value;
            while ((value = stream.ReadByte()) >= 0 && value != '\n')
            {
                bytes.Add((byte)value);
            }
            if (value < 0 && bytes.Count == 0)
            {
                return null;
            }
            if (bytes.Count > 0 && bytes[bytes.Count - 1] == '\r')
            {
                bytes.RemoveAt(bytes.Count - 1);
            }
            return Encoding.UTF8.GetString(bytes.ToArray()).TrimStart('\uFEFF');
        }
    }
}
