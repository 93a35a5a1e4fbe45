/*
 * Wraps an IniFile as category/key settings, with typed getters and setters over its IniData
 * dictionaries. A subclass supplies SetDefaultValues, which the file-reading constructor and
 * ReadSettings call after the file is parsed, so defaults written through SetDefaultValue fill
 * only the keys the file left out. Booleans are stored as "1" and "0". Save writes back to the
 * path recorded by the last read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using SOLVETRA.IO.Parsers;

namespace SOLVETRA {
	abstract public class ApplicationSettings   {
		#region Variables
		private SOLVETRA.IO.Parsers.IniFile settings;
		private string configurationFile;
		#endregion

		#region CTOR
		/// <summary>
		/// Runs from the base constructor before the subclass constructor body, so an override must
		/// not rely on fields that body sets.
		/// </summary>
		public abstract void SetDefaultValues();
		
		public ApplicationSettings(string configFile) {
			this.configurationFile = configFile;
			this.settings = new SOLVETRA.IO.Parsers.IniFile();
			
			settings.ReadFromFile(configFile);
			SetDefaultValues();
		}

        /// <summary>
        /// Reads no file and does not call SetDefaultValues; ConfigurationFile stays null until
        /// ReadSettings or the property setter gives it a path.
        /// </summary>
        public ApplicationSettings() {
            settings = new IniFile();
        }
		#endregion

		#region Properties

		public SOLVETRA.IO.Parsers.IniFile Settings {
			get { return this.settings; }
			set { this.settings = value; }
		}

		public string ConfigurationFile {
			get { return this.configurationFile; }
			set { this.configurationFile = value; }
		}
		#endregion

		#region Public functions

		/// <summary>
		/// Replaces the whole IniFile, so values set before the call are dropped, then reapplies
		/// defaults.
		/// </summary>
		public void ReadSettings (string configFile) {
			this.configurationFile = configFile;
			this.settings = new IniFile();

			settings.ReadFromFile(configFile);
			SetDefaultValues();
		}

		/// <summary>
		/// Category lookup goes through a Dictionary and is case-sensitive, while key lookup goes
		/// through a StringDictionary, which ignores case.
		/// </summary>
		public string GetString(string category, string key, string defaultValue) {
			if(settings.IniData.ContainsKey(category)) {
				StringDictionary sd = settings.IniData[category];
				if(sd.ContainsKey(key))
					return sd[key];
			}

			return defaultValue;
		}

		public string GetString(string category, string key) {
			return GetString(category, key, string.Empty);
		}

		public int GetInt(string category, string key, int defaultValue) {
			if(settings.IniData.ContainsKey(category)) {
				StringDictionary sd = settings.IniData[category];
				if (sd.ContainsKey(key))
					return SOLVETRA.String.ToInt32(sd[key], defaultValue);
			}

			return defaultValue;
		}
		
		public int GetInt(string category, string key) {
			return GetInt(category, key, 0);
		}

		/// <summary>
		/// Only the exact text "1" reads as true, so "true" or "0" reads as false; the default is
		/// used only when the key is absent.
		/// </summary>
		public bool GetBool(string category, string key, bool defaultValue) {
			if(settings.IniData.ContainsKey(category)) {
				StringDictionary sd = settings.IniData[category];
				if (sd.ContainsKey(key))
					return (sd[key] == "1");
			}

			return defaultValue;
		}

		public bool GetBool(string category, string key) {
			return GetBool(category, key, false);
		}

		public void SetValue(string category, string key, string value) {
			if(!settings.IniData.ContainsKey(category))
				settings.IniData[category] = new StringDictionary();

			StringDictionary sd = settings.IniData[category];
			sd[key] = value;
		}

		public void SetValue(string category, string key, int value) {
			SetValue(category, key, value.ToString());
		}

		public void SetValue(string category, string key, bool value) {
			SetValue(category, key, value ? "1" : "0");
		}

		/// <summary>
		/// Unlike SetValue, leaves an existing key untouched, e.g. a file value "8" survives
		/// SetDefaultValue(c, k, 5).
		/// </summary>
		public void SetDefaultValue(string category, string key, string value) {
			if (!settings.IniData.ContainsKey(category))
				settings.IniData[category] = new StringDictionary();

			StringDictionary sd = settings.IniData[category];
			if (!sd.ContainsKey(key))
				sd[key] = value.ToString();
		}

		public void SetDefaultValue(string category, string key, int value) {
			SetDefaultValue(category, key, value.ToString());
		}

		public void SetDefaultValue(string category, string key, bool value) {
			SetDefaultValue(category, key, value ? "1" : "0");
		}	

		public void ClearSettings(string category) {
			settings.IniData.Remove(category);
		}

		public void ClearSettings(string category, string key) {
			if(settings.IniData.ContainsKey(category)) {
				StringDictionary sd = settings.IniData[category];
				sd.Remove(key);
			}
		}

		public void ClearSettings() {
			settings.IniData.Clear();
		}

		/// <summary>
		/// A missing key reads as 0, so with minValue 5 it gets written as "5", while with minValue
		/// 0 a missing key is not created.
		/// </summary>
		public void CheckMinValue(string category, string key, int minValue) {
			if(GetInt(category, key) < minValue)
				SetValue(category, key, minValue);
		}

		public void Save() {
			settings.SaveToFile(configurationFile);
		}

		/// <summary>
		/// Writes to the given path without changing ConfigurationFile.
		/// </summary>
		public void Save(string filename) {
			settings.SaveToFile(filename);
		}
		#endregion
	}
}
