using System.Collections.Generic;
using System.IO;

namespace SOLVETRA.IO.ReaderWriterManagement
{
    /// <summary>
    /// Opens binary writers on files and keeps a record of each until it is released.
    /// </summary>
    public static class Manager
    {
        private static List<CreatedWriter> writers = new List<CreatedWriter>();

        /// <summary>
        /// A writer on the file: a new or emptied file when overwrite is set, else appending to it.
        /// </summary>
        public static BinaryWriter CreateWriter(string path, bool overwrite)
        {
            CreatedWriter created = new CreatedWriter();
            created.WriterStream = new FileStream(path, overwrite ? FileMode.Create : FileMode.Append, FileAccess.Write);
            created.Writer = new BinaryWriter(created.WriterStream);
            lock (writers)
            {
                writers.Add(created);
            }
            return created.Writer;
        }

        /// <summary>
        /// Closes the writer, which closes its stream, and drops its record.
        /// </summary>
        public static void ReleaseWriter(BinaryWriter writer)
        {
            lock (writers)
            {
                writers.RemoveAll(w => w.Writer == writer);
            }
            writer.Close();
        }
    }
}
