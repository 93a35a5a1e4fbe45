using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;

namespace SOLVETRA.IO.Parsers
{
	/// <summary>
	/// Represents an ini-Configurationfile as used in many applications
	/// e.g. neroscout.ini, nhttpd.conf, php.ini etc.
	/// </summary>
	public class IniFile
	{
		#region Constants

		/// <summary>
		/// Internal version of the library
		/// Version 1 doesn't use "..." but Version 2 does
		/// V1: KEY=Value
		/// V2: KEY="Value"
		/// </summary>
		private const int CurrentVersion = 2;

		#endregion

		#region Variables

		/// <summary>
		/// IniData stored in a Dictionarry with:
		/// Dictionary<string, StringDictionary>
		/// </summary>
		private Dictionary<string, StringDictionary> iniData;

		/// <summary>
		/// Internal version descriptor that is defined in the f ile to hold
		/// the version information if any about the file.
		/// </summary>
		private int iniVersion = CurrentVersion;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Default ctor() for the IniFile
		/// </summary>
		public IniFile() {
			// Section names map to key/value tables. Keys go into a StringDictionary, which
			// lowercases them, so key lookups ignore case and keys are written back in lowercase.
			this.iniData = new Dictionary<string, StringDictionary>();
		}

		#endregion

		#region Properties

		public Dictionary<string, StringDictionary> IniData {
			get { return this.iniData; }
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Replaces any existing section of the same name without merging it.
		/// </summary>
		public void AddSection(string section, StringDictionary keysAndValues) {
			this.iniData[section] = keysAndValues;
		}


		/// <summary>
		/// Files are assumed to be version 1 (unquoted values) unless an [internal] version entry
		/// says otherwise; such a file is read again, so its version holds for the lines before the
		/// entry too. A null encoding means the encoding is detected from the byte order mark.
		/// </summary>
		public void ReadFromFile(string path, Encoding encoding) {
			this.iniVersion = 1;
			ParseIniLines(ReadLinesFromFile(path, encoding), path, encoding);
			if (this.iniVersion >= 2)
				ParseIniLines(ReadLinesFromFile(path, encoding), path, encoding);
		}

		public void ReadFromFile(string path) {
			ReadFromFile(path, null);
		}

		/// <summary>
		/// Creates the target directory if needed. All errors are logged and swallowed, so a failed
		/// save is silent. The file is written as UTF-16.
		/// </summary>
		public void SaveToFile(string path) {
			try {
				try {
					if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(path)) && !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
						System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
				} catch (Exception ex) {
					Debug.Log.Write(ex);
					return;
				}

				File.Write(path, this.GetIniText(), Encoding.Unicode);
			} catch (Exception ex) {
				Debug.Log.Write(ex);
			}
		}

		public string GetFromSection(string section, string key) {
			if (this.iniData.ContainsKey(section) && this.iniData[section].ContainsKey(key))
				return this.iniData[section][key];
			else
				return null;
		}

		public bool ContainsSection(string section) {
			return this.IniData.ContainsKey(section);
		}

		/// <summary>
		/// Swaps the separator stored in the file for the current culture's, so a value such as
		/// "1.5" saved under "." reads correctly under ",".
		/// </summary>
		public decimal GetDecimal(string entry) {
			string separator = this.GetFromSection("internal", "decimalseparator");
			if (string.IsNullOrEmpty(separator))
				return String.ToDecimal(entry);
			entry = entry.Replace(separator, System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
			return String.ToDecimal(entry);
		}
		#endregion

		#region private functions


		/// <summary>
		/// Lines before the first header go into section "@". Included lines are appended to the
		/// same list and parsed by this loop later, so nested includes work; an include line met
		/// before is skipped, so an include cycle ends.
		/// </summary>
		private void ParseIniLines(List<string> lines, string filename, Encoding encoding) {
			iniData.Clear();
			string cur_section = "@";
			StringDictionary cur_data_collection = new StringDictionary();

			for (int i = 0; i < lines.Count; i++) {
				string line = lines[i];

				if (line.StartsWith("[")) {
					this.AddSection(cur_section, cur_data_collection);
					cur_data_collection = new StringDictionary();
					// With a count of 1 Split does not split, so the whole line is kept and the
					// outer brackets are cut off: "[main]" gives "main".
					string[] tmp_line_arr = line.Split("]".ToCharArray(), 1);
					cur_section = tmp_line_arr[0].Substring(1, tmp_line_arr[0].Length - 2);
				} else {

					string[] tmp_line_arr = line.Split("=".ToCharArray(), 2);

					if (!line.StartsWith("#") && tmp_line_arr.Length == 2 && tmp_line_arr[0].Trim() != string.Empty) {
						string key = tmp_line_arr[0].Trim();
						string value = tmp_line_arr[1].Trim();

						// check config file version
						if (cur_section == "internal" && key.ToLower() == "version") {
							value = value.ToLower().Trim('"').Trim();
							int versionInConfig = String.ToInt32(value);
							if (versionInConfig > 0)
								this.iniVersion = versionInConfig;
						}

						// Quotes are stripped only once the version is at least 2; ReadFromFile
						// reads the file again when its version entry comes after quoted values.
						if (iniVersion >= 2 && value.StartsWith("\"") && value.EndsWith("\"")) {
							if ((value.Length - 2) > 0)
								value = value.Substring(1, value.Length - 2);
							else
								value = string.Empty;
						}


						if (!cur_data_collection.ContainsKey(key))
							cur_data_collection.Add(key, value);
						else
							cur_data_collection[key] = value;
						
					} else {
						// Comments, lines without "=" and lines with an empty key reach this
						// point; only "#include" lines produce anything.
						if (lines.IndexOf(line) == i)
							lines.AddRange(ParseForDirectives(line, filename, encoding));
						continue;
					}

				}
			}
			if (cur_data_collection.Count > 0)
				this.AddSection(cur_section, cur_data_collection);
		}

		private List<string> ParseForDirectives(string line, string filename, Encoding encoding) {
			List<string> lines = new List<string>();

			if (line.StartsWith("#include")) {
				// Splitting on an empty separator array splits on whitespace. An include path that
				// contains spaces is therefore cut at the first space.
				string[] elem = line.Split(new char[0]);
				if (elem.Length < 2)
					return lines;

				string directory = System.IO.Path.GetDirectoryName(filename);
				string includePath = System.IO.Path.Combine(directory, elem[1].Trim());

				return ReadLinesFromFile(includePath, encoding);
			} else
				return lines;
		}

		/// <summary>
		/// Always writes an [internal] section holding the decimal separator and version 2, so a
		/// reread parses quoted values. The "@" section is written first, with no header.
		/// </summary>
		private string GetIniText() {
			StringBuilder sb = new StringBuilder();

			if (!this.iniData.ContainsKey("internal"))
				this.iniData.Add("internal", new System.Collections.Specialized.StringDictionary());
			System.Collections.Specialized.StringDictionary dic = this.iniData["internal"];

			dic["decimalSeparator"] = System.Globalization.NumberFormatInfo.CurrentInfo.PercentDecimalSeparator;
			dic["version"] = CurrentVersion.ToString();

			sb.Append(GetSectionText("@"));
			sb.Append(GetSectionText("internal"));

			foreach (string c in this.iniData.Keys)
				if (c != "@" && c != "internal")
					sb.Append(GetSectionText(c));

			return sb.ToString();
		}

		/// <summary>
		/// Lines come back trimmed. A missing file gives an empty list. A read error does not
		/// throw; its message is added as a line instead.
		/// </summary>
		private List<string> ReadLinesFromFile(string path, Encoding encoding) {
			List<string> result = new List<string>();
			try {
				if (!System.IO.File.Exists(path))
					return result;

				System.IO.StreamReader sr;
				if (encoding != null)
					sr = new System.IO.StreamReader(path, encoding);
				else
					sr = new System.IO.StreamReader(path, true);

				string line = string.Empty;
				using (sr) {
					while ((line = sr.ReadLine()) != null) {
						line = line.Trim();
						result.Add(line);
					}
				}
			} catch (Exception ex) {
				result.Add("Exception:\n\n" + ex.Message);
			}

			return result;
		}

		private string GetSectionText(string section) {
			if (!this.iniData.ContainsKey(section))
				return string.Empty;

			StringDictionary sd = this.iniData[section];

			if (sd == null)
				return string.Empty;

			StringBuilder sb = new StringBuilder();

			if (section != "@") {
				sb.AppendLine(string.Empty);
				sb.AppendLine("[" + section + "]");
			}


			List<string> lines = new List<string>();
			foreach (string key in sd.Keys) {
				// Every value is written quoted. Lines are sorted, so key order in the file is
				// alphabetical, not insertion order.
				lines.Add(string.Format(@"{0} = ""{1}""", key, sd[key]));
			}

			lines.Sort();
			foreach (string line in lines)
				sb.AppendLine(line);

			return sb.ToString();
		}

		#endregion
	}
}
