using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SOLVETRA.IO
{
	/// <summary>
	/// File helpers: whole-file reads and writes that log failures instead of throwing.
	/// </summary>
	public class File
	{
		/// <summary>
		/// A cache object a form keeps for its loaded files.
		/// </summary>
		public class Cache
		{
		}

		/// <summary>
		/// The whole file as text (encoding by its BOM, else UTF-8), or null when it can't be read.
		/// </summary>
		public static string ReadFileAsString(string path)
		{
			try
			{
				return System.IO.File.ReadAllText(path);
			}
			catch (Exception ex)
			{
				Debug.Log.Write(ex);
				return null;
			}
		}

		/// <summary>
		/// The file's lines, or null when it can't be read.
		/// </summary>
		public static List<string> ReadLinesIntoStringList(string path)
		{
			try
			{
				return new List<string>(System.IO.File.ReadAllLines(path));
			}
			catch (Exception ex)
			{
				Debug.Log.Write(ex);
				return null;
			}
		}

		/// <summary>
		/// Writes the text as UTF-8, replacing the file.
		/// </summary>
		public static bool Write(string path, string text)
		{
			return Write(path, text, Encoding.UTF8);
		}

		/// <summary>
		/// Writes the text in the encoding, with its byte order mark, replacing the file.
		/// </summary>
		public static bool Write(string path, string text, Encoding encoding)
		{
			try
			{
				using (StreamWriter writer = new StreamWriter(path, false, encoding))
				{
					writer.Write(text);
				}
				return true;
			}
			catch (Exception ex)
			{
				Debug.Log.Write(ex);
				return false;
			}
		}

		/// <summary>
		/// The file's length in bytes, or -1 when it can't be read.
		/// </summary>
		public static long GetFileSize(string path)
		{
			try
			{
				return new FileInfo(path).Length;
			}
			catch (Exception ex)
			{
				Debug.Log.Write(ex);
				return -1;
			}
		}

		/// <summary>
		/// Reads on from the stream's position and returns the first line that starts with none of
		/// the comment tags, or null at the end; the stream is left after that line.
		/// </summary>
		public static string ReadFirstLine(ref Stream stream, ref BinaryReader reader, ref List<string> commentTags)
		{
			Parsers.LineReader lineReader = new Parsers.LineReader(ref stream, ref reader, 0, false);
			string line;
			while ((line = lineReader.ReadNextLine()) != null)
			{
				if (!commentTags.Exists(tag => line.StartsWith(tag, StringComparison.Ordinal)))
				{
					return line;
				}
			}
			return null;
		}

		/// <summary>
		/// Encrypted files are not supported in this build.
		/// </summary>
		public static byte[] ReadEncryptedFileAsByteArray(string path)
		{
			throw new NotSupportedException("Encrypted files are not supported.");
		}

		/// <summary>
		/// Encrypted files are not supported in this build.
		/// </summary>
		public static void EncryptFile(string path)
		{
			throw new NotSupportedException("Encrypted files are not supported.");
		}
	}
}
