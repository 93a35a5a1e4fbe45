/*
 * Reads a delimited text file into rows of string fields. The constructor opens the file for
 * reading or for read/write, or loads it whole into memory and can XOR every byte with a fixed
 * value. ReadInFile gets the first line through File.ReadFirstLine with the registered comment
 * tags and counts its separators to fix the column count. It then parses each later line, handling
 * double-quoted fields with doubled quotes inside. Rows that do not match the column count either
 * fail the read, are dropped, or are padded with FillIfNotValid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SOLVETRA.IO;
using SOLVETRA.Windows.Forms.Dialogs;
using SOLVETRA.Debug;



namespace SOLVETRA.IO.Parsers
{
    /// <summary>
    /// Helperclass
    /// </summary>
    public class CSVFile
    {
        #region Properties
        /// <summary>
        /// Value used to pad rows that have fewer fields than the header. When it is null, such
        /// rows are dropped instead.
        /// </summary>
        public string FillIfNotValid
        {
            get { return fillIfNotValid; }
            set { fillIfNotValid = value; }
        }
        /// <summary>
        /// Parsed rows, one string array per accepted line, with the header excluded. It is null
        /// before ReadInFile runs and after a read that fails validation.
        /// </summary>
        public List<string[]> Data
        {
            get { return data; }
            set { data = value; }
        }
        #endregion

        #region Constructor & Dtor

        /// <summary>
        /// Open failures are swallowed and leave fileStream null. ReadFileHeader and ReadInFile
        /// check for that and return null or false. A null separator keeps the ";" default.
        /// </summary>
        public CSVFile(
            string filename, bool readWrite, string separator, bool directlyToMemory, bool encrypted)
        {
            if (separator != null)
                this.separator = separator;

            if (readWrite == true)
            {
                try
                {
                    // FileMode.Open requires the file to exist. The reader and writer share this
                    // one stream and its position.
                    fileStream = System.IO.File.Open(filename, FileMode.Open, FileAccess.ReadWrite);
                    binaryReader = new BinaryReader(fileStream);
                    binaryWriter = new BinaryWriter(fileStream);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    fileStream = System.IO.File.OpenRead(filename);
                    binaryReader = new BinaryReader(fileStream);


                    // In memory mode the whole file is read at once and the file handle is closed,
                    // so later parsing works on a MemoryStream.
                    if (directlyToMemory)
                    {
                        byte[] buffer = new byte[fileStream.Length];
                        fileStream.Read(buffer, 0, (int)fileStream.Length);
                        if (encrypted)
                        {
                            // Every byte is XORed with the same constant before any line is
                            // parsed.
                            for (int i = 0; i < buffer.Length; i++)
                                buffer[i] = (byte)(buffer[i] ^ 123);
                        }
                        fileStream.Close();
                        fileStream = new MemoryStream(buffer);
                        // Replaces the reader made over the file stream with one over the
                        // in-memory copy.
                        binaryReader = new BinaryReader(fileStream);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the dialog is cancelled or the read fails, and closes the streams
        /// before returning on failure. On success Shutdown is not called here.
        /// </summary>
        public static CSVFile OpenCSVFile(
           bool readWrite,
           bool directlyToMemory, string encapsulation, string separator,
           bool mustBeValid, bool encrypted, params string[] parameters)
        {
            if (separator == null)
                separator = ";";

            string filename = OpenSaveFileDialog.GetFilename(true, null, "csv", null);

            if (filename == null)
                return null;

            CSVFile file = new CSVFile(filename, readWrite, separator, directlyToMemory, encrypted);

            // Comment tags must be added before ReadInFile, which passes them on when reading the
            // first line.
            if (parameters != null)
            {
                foreach (string parameter in parameters)
                    file.AddCommentTag(parameter);
            }

            if (file.ReadInFile(encapsulation, directlyToMemory, mustBeValid, encrypted))
                return file;

            file.Shutdown();
            return null;
        }
        public void AddCommentTag(string tag)
        {
            commentTags.Add(tag);
        }
        /// <summary>
        /// Returns the header fields split at the separator. Returns null when no stream was opened
        /// or no first line was found.
        /// </summary>
        public string[] ReadFileHeader(bool encrypted)//assumes 1 rows of header
        {
            if (fileStream == null || binaryReader == null)
                return null;
            //ignore all comment lines at head of file


            //now read first real line which contains our headers.

            string line = File.ReadFirstLine(ref fileStream, ref binaryReader, ref commentTags);

            if (encrypted && line != null)
                line = line.Decrypt();

            if (line == null)
                return null;

            return String.Split(line, separator);
        }
        public bool ReadInFile(
            string encapsulation, bool directlyToMemory, bool mustBeValidFile, bool encrypted)
        {
            if (fileStream == null || binaryReader == null)
                return false;
            //ignore all comment lines at head of file


            //now read first real line which contains our headers.

            string line = File.ReadFirstLine(ref fileStream, ref binaryReader, ref commentTags);
            
            if (encrypted && line != null)
                line = line.Decrypt();

            if (line == null)
                return false;

            // The column count comes from the header. "id;name;price" has two separators, so every
            // row is expected to have three fields.
            int iCount = line.Occurrences(separator);
            columns = iCount + 1;


            //now read until the end.
            LineReader inFile = new LineReader(
                ref fileStream, ref binaryReader, 0, directlyToMemory);

            string newline = null;
            data = new List<string[]>();

            while (true)
            {
                newline = inFile.ReadNextLine();

                if (newline == null)
                    break;
                if (encrypted)
                    newline = newline.Decrypt();


                int len = newline.Length;
                int pos = 0;
                List<string> cols = new List<string>();
                // lastencap is the index of the closing quote found so far, and lastval is the
                // position the next quote search starts after.
                int lastencap = -1;
                int lastval = -1;
                string text;

                try
                {

                    while (pos < len)
                    {
                        // Quoted field: the search skips doubled quotes. For "a""b";x the quote at
                        // 2 is followed by another, so the search resumes after 3 and finds the
                        // closing quote at 5. The field a""b is unescaped to a"b, and parsing
                        // continues at 7, past the separator.
                        if (newline[pos] == '\"')// begin of string
                        {
                            lastencap = -1;
                            lastval = pos;
                            while (true)
                            {
                                lastencap = newline.IndexOf("\"", lastval + 1);
                                if (lastencap > 0)
                                {
                                    if (newline.Length <= lastencap + 1)
                                        break;
                                    else if (newline[lastencap + 1] !='\"')
                                        break;
                                    else
                                    {
                                        lastval = lastencap + 1;
                                    }

                                }
                                else
                                {
                                    break;
                                }
                            }

                            // A quote that is never closed ends parsing of the line, keeping the
                            // fields found so far.
                            if (lastencap <= 0)
                                break;

                            text = newline.Substring(pos + 1, lastencap - pos - 1);
                            text = text.Replace("\"\"", "\"");

                            cols.Add(text);

                            // Steps past the closing quote and the one separator character after
                            // it.
                            pos = lastencap + 2;
                        }
                        else
                        {
                            // Unquoted field: the text up to the next separator, or the rest of
                            // the line when no separator follows.
                            int indval = newline.IndexOf(separator, pos);

                            if (indval < 0)
                            {
                                if (newline.Length > pos)
                                    cols.Add(newline.Substring(pos));

                                pos = newline.Length;
                            }
                            else
                            {
                                cols.Add(newline.Substring(pos, indval - pos));
                                pos = indval + 1;
                            }
                        }//OF
                    }//WHILE
                    // A separator at the end of the line ends with an empty field: "1;2;" has three.
                    if (len > 0 && pos == len && newline.EndsWith(separator))
                        cols.Add("");
                }
                catch (Exception ex)
                {
                    // A parse error is logged, and the row keeps the fields gathered before it.
                    Log.Write(ex);
                }

                // With mustBeValidFile set, any non-empty row with the wrong field count discards
                // all data and fails the read. Empty lines never fail it.
                if (cols.Count != iCount + 1)
                {
                    if (mustBeValidFile && newline.Length > 0)
                    {
                        data = null;
                        return false;
                    }

                    // Rows with more fields than the header are dropped. Rows with fewer are also
                    // dropped unless FillIfNotValid is set.
                    if (cols.Count > iCount)
                        continue;
                    if (fillIfNotValid == null)
                        continue;
                }

                // Padding example: with a three-column header, the row "1;2" gets one
                // FillIfNotValid value appended. An empty line becomes a row made only of fill
                // values.
                if (cols.Count < iCount + 1)
                {
                    for (int i = cols.Count; i < iCount + 1; i++)
                    {
                        cols.Add(fillIfNotValid);
                    }
                }


                string[] sItems = new string[cols.Count];

                cols.CopyTo(sItems);

                data.Add(sItems);
            }
            return true;
        }
        /// <summary>
        /// Closes the writer, the reader and the stream in that order, skipping any that were never
        /// created.
        /// </summary>
        public void Shutdown()
        {
            if (binaryWriter != null)
                binaryWriter.Close();

            if (binaryReader != null)
                binaryReader.Close();

            if (fileStream != null)
                fileStream.Close();
        }
        #endregion

        #region Members
        private string fillIfNotValid;
        private string separator = ";";

        /// <summary>
        /// Line prefixes handed to File.ReadFirstLine, filled through AddCommentTag.
        /// </summary>
        private List<string> commentTags = new List<string>();

        List<string[]> data;

        private Stream fileStream;
        private BinaryReader binaryReader;
        private BinaryWriter binaryWriter;
        private int columns = 0;
        #endregion
    }




}
