using System.IO;

namespace SOLVETRA.IO.ReaderWriterManagement
{
    /// <summary>
    /// Created writer.
    /// </summary>
    public class CreatedWriter
    {
        /// <summary>
        /// Creates a new instance of a simple writer.
        /// </summary>
        public CreatedWriter()
        {
        }

        /// <summary>
        /// Handle to writer.
        /// </summary>
        private BinaryWriter writer;
        public BinaryWriter Writer
        {
            get { return writer; }
            set { writer = value; }
        }

        /// <summary>
        /// The steam of the writer.
        /// </summary>
        private FileStream writerStream;
        public FileStream WriterStream
        {
            get { return writerStream; }
            set { writerStream = value; }
        }
    }

    /// <summary>
    /// Created reader.
    /// </summary>
    public class CreatedReader
    {
        /// <summary>
        /// Creates a new instance of a simple reader.
        /// </summary>
        public CreatedReader()
        {
        }

        /// <summary>
        /// Handle to reader.
        /// </summary>
        private BinaryReader reader;
        public BinaryReader Reader
        {
            get { return reader; }
            set { reader = value; }
        }

        /// <summary>
        /// The stream of the reader.
        /// </summary>
        private FileStream readerStream;
        public FileStream ReaderStream
        {
            get { return readerStream; }
            set { readerStream = value; }
        }
    }
}
