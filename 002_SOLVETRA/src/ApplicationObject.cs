/*
 * Holds application-wide state: two settings dictionaries, a locale manager, a help provider, a
 * tray icon, the current file name and an unsaved-changes flag. A static current instance lets the
 * static locale helpers reach it. Registry helpers build key paths from Settings["RegistryRoot"]
 * plus an optional module subkey. Per-user reads fall back to machine-wide values under
 * Settings["HKLMFallback"], then to the caller's default. Saving runs from SaveCheck through
 * SaveApplicationData into a caller-supplied delegate. Help works only after SetHelpNamespace has
 * stored Settings["HelpFilePath"], which AddTopicToHelp reads back and ShowHelp then opens.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using DevExpress.XtraBars;
using System.Collections.Specialized;
using SOLVETRA.Windows.Forms.Dialogs;
using SOLVETRA.Application;

namespace SOLVETRA
{
	/// <summary>
	/// Shared application object. ExecuteCommand and Shutdown are virtual with empty base
	/// behaviour, so a derived class supplies command handling and shutdown work.
	/// </summary>
	public class ApplicationObject
	{
		/// <summary>
		/// Receives the file name to write and returns whether the write succeeded.
		/// SaveApplicationData clears NeedsSaving only when this returns true.
		/// </summary>
		public delegate bool SaveApplicationDataDelegate(string fileName);

		/// <summary>
		/// Global instance reached through CurrentApplication. While it is null, the static
		/// GetLocale helpers return their defaults instead of looking anything up.
		/// </summary>
		static private ApplicationObject currentApplication = null;
		private Windows.Forms.Dialogs.Splashscreen splashscreen = null;
		private System.Drawing.Icon applicationIcon = null;
		private NotifyIcon notifyIcon = null;
		private LocaleManager localeManager = null;
		private SettingsClass resources = new SettingsClass();
		/// <summary>
		/// Created eagerly so the constructor can write to it. The code here reads the keys
		/// RegistryRoot, HKLMFallback and HelpPath, and writes HelpFilePath.
		/// </summary>
		private SettingsClass settings = new SettingsClass();
		private ApplicationSettings configuration = null;
        private HelpProvider helpProvider = new HelpProvider();
        private SaveApplicationDataDelegate saveApplicationDataHandler = null;
        /// <summary>
        /// Unsaved-changes flag consulted by SaveCheck. It is cleared by a successful save or by
        /// the user choosing not to save.
        /// </summary>
        private bool needsSaving = false;
        /// <summary>
        /// Null means no target file is known yet, so the next save asks the user for a name.
        /// </summary>
        private string fileName = null;
        /// <summary>
        /// Passed to the save-file dialog when SaveApplicationData has to prompt for a name.
        /// </summary>
        private string fileNameExtensions = null;
        /// <summary>
        /// Path that SetHelpNamespace last tried, even when that file did not exist. It is
        /// substituted into the help-not-found message and stays null until SetHelpNamespace runs.
        /// </summary>
        private string lastHelpPath = null;

		public ApplicationObject()
		{
			// Every registry helper calls ToString on RegistryRoot, so this key must stay
			// non-null. HKLMFallback names the machine-wide subkey, below RegistryRoot, that
			// per-user reads fall back to.
			this.Settings["RegistryRoot"] = @"Software\Contoso Tools\UndefinedApplication";
			this.Settings["HKLMFallback"] = "DefaultConfig";
		}


        /// <summary>
        /// Settable global; the static locale helpers resolve the locale manager through it.
        /// </summary>
        static public ApplicationObject CurrentApplication
        {
            get { return ApplicationObject.currentApplication; }
            set { ApplicationObject.currentApplication = value; }
        }

        public bool NeedsSaving
        {
            get { return this.needsSaving; }
            set { this.needsSaving = value; }
        }

        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        public string FileNameExtensions
        {
            get { return this.fileNameExtensions; }
            set { this.fileNameExtensions = value; }
        }

        public SettingsClass Resources
        {
            get { return this.resources; }
            set { this.resources = value; }
        }

        public SettingsClass Settings
        {
            get { return this.settings; }
            set { this.settings = value; }
        }

        public SaveApplicationDataDelegate SaveApplicationDataHandler
        {
            get { return this.saveApplicationDataHandler; }
            set { this.saveApplicationDataHandler = value; }
        }

		#region Class properties
		public ApplicationSettings Configuration
		{
			get { return this.configuration; }
			set { this.configuration = value; }
		}

		public System.Drawing.Icon ApplicationIcon
		{
			get { return this.applicationIcon; }
			set { this.applicationIcon = value; }
		}

		public NotifyIcon NotifyIcon
		{
			get { return this.notifyIcon; }
			set { this.notifyIcon = value; }
		}

		public LocaleManager LocaleManager
		{
			get { return this.localeManager; }
			set { this.localeManager = value; }
		}

		public SOLVETRA.Windows.Forms.Dialogs.Splashscreen Splashscreen
		{
			get { return this.splashscreen; }
			set { this.splashscreen = value; }
		}
		#endregion


		/// <summary>
		/// Joins the assembly's simple name and its major.minor version with a space. For example,
		/// name "Solver" with version 2.3.1234.5678 gives "Solver 2.3".
		/// </summary>
		static public string GetApplicationNameAndVersion(System.Reflection.Assembly executingAssembly)
		{
			// Get assembly name
			string name = executingAssembly.GetName().Name;
			
			// Get current version
			string versionString = GetApplicationVersion(executingAssembly);

			return string.Format("{0} {1}", name, versionString);
		}


		/// <summary>
		/// Returns only the first two version components as text. For example, "2.3.1234.5678"
		/// gives "2.3".
		/// </summary>
		static public string GetApplicationVersion(System.Reflection.Assembly executingAssembly)
		{
			// Get application version from assembly
			string version = executingAssembly.GetName().Version.ToString();
			
			// Splitting on '.' yields major, minor, build and revision in that order.
			string[] versionNumbers = version.Split(new char[] { '.' });

			int daysSince2000 = String.ToInt32(versionNumbers[2]);
			int halfSecondsSinceMidnight = String.ToInt32(versionNumbers[3]);
			
			DateTime dt = new DateTime(2000, 1, 1);
			dt = dt.AddDays( daysSince2000 );
			dt = dt.AddSeconds( halfSecondsSinceMidnight * 2 );

			if(System.TimeZone.IsDaylightSavingTime(System.DateTime.Now, System.TimeZone.CurrentTimeZone.GetDaylightChanges(System.DateTime.Now.Year)) == true)
			{
				dt = dt.AddHours(1);
			}

			// Major and minor version
			return versionNumbers[0] + "." + versionNumbers[1];
		}


		/// <summary>
		/// Parses the same way as the string overload, but hands major and minor back as integers
		/// through the ref parameters.
		/// </summary>
		static public void GetApplicationVersion(System.Reflection.Assembly executingAssembly, ref int major, ref int minor)
		{
			// Get application version from assembly
			string version = executingAssembly.GetName().Version.ToString();
			
			string[] versionNumbers = version.Split(new char[] { '.' });

			int daysSince2000 = String.ToInt32(versionNumbers[2]);
			int halfSecondsSinceMidnight = String.ToInt32(versionNumbers[3]);
			
			DateTime dt = new DateTime(2000, 1, 1);
			dt = dt.AddDays(daysSince2000);
			dt = dt.AddSeconds(halfSecondsSinceMidnight * 2);

			if(System.TimeZone.IsDaylightSavingTime(System.DateTime.Now, System.TimeZone.CurrentTimeZone.GetDaylightChanges(System.DateTime.Now.Year)) == true)
			{
				dt = dt.AddHours(1);
			}

			// Major and minor version
			major = String.ToInt32(versionNumbers[0]);
			minor = String.ToInt32(versionNumbers[1]);
		}

        /// <summary>
        /// Uses "&lt;undefined string&gt;" as the text returned when no lookup is possible.
        /// </summary>
        static public string GetLocale(string identifier)
        {
            return GetLocale(identifier, "<undefined string>");
        }

        /// <summary>
        /// Returns defaultString when there is no current application or it has no locale manager.
        /// Otherwise the manager resolves the identifier and receives the same default.
        /// </summary>
        static public string GetLocale(string identifier, string defaultString)
        {
            if (CurrentApplication == null)
            {
                return defaultString;
            }
            if (CurrentApplication.LocaleManager == null)
            {
                return defaultString;
            }
            return CurrentApplication.LocaleManager.GetLocaleString(identifier, defaultString);
        }

        /// <summary>
        /// Same guards as the two-argument overload, but the lookup is limited to the named
        /// section.
        /// </summary>
        static public string GetLocale(string section, string identifier, string defaultString)
        {
            if (CurrentApplication == null)
            {
                return defaultString;
            }
            if (CurrentApplication.LocaleManager == null)
            {
                return defaultString;
            }
            return CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, identifier, defaultString);
        }

        /// <summary>
        /// Without a caller default, the unavailable case returns "?" followed by the identifier,
        /// e.g. "?helpNotFound". The ShowHelp messages rely on this overload.
        /// </summary>
        static public string GetLocaleFromSection(string section, string identifier)
        {
            if (CurrentApplication == null)
            {
                return "?" + identifier;
            }
            if (CurrentApplication.LocaleManager == null)
            {
                return "?" + identifier;
            }
            return CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, identifier);
        }


        /// <summary>
        /// If the LocaleManager constructor throws, the previous manager stays in place. If only
        /// setting CurrentLocale throws, the new manager is already stored. Either failure is only
        /// logged.
        /// </summary>
        public void InitializeLocaleManager(string localeIndexPath, string locale)
        {
            try
            {
                this.LocaleManager = new LocaleManager(localeIndexPath);
                this.LocaleManager.CurrentLocale = locale;
            }
            catch (Exception exp)
            {
                Debug.Log.Write(exp);
            }
        }

        /// <summary>
        /// Returns true when the caller may go on: nothing was unsaved, the save succeeded, or the
        /// user discarded the data. Returns false on Cancel or on a failed save.
        /// </summary>
        public bool SaveCheck()
        {
            if (this.NeedsSaving == false)
            {
                return true;
            }

            DialogResult result = Windows.Forms.Dialogs.MessageBox.ShowYesNoCancel(
                "Daten speichern?",
                "Die Anwendung enthält noch nicht gespeicherte Daten. Sollen diese Daten jetzt gespeichert werden?");

            switch (result)
            {
                case DialogResult.Cancel:
                    return false;

                case DialogResult.Yes:
                    // Delegates to SaveApplicationData, which may still ask for a file name and
                    // can return false.
                    return this.SaveApplicationData();

                case DialogResult.No:
                    // Choosing No discards the changes, so the flag is cleared and a later
                    // SaveCheck does not ask again.
                    this.NeedsSaving = false;
                    return true;

                // Any other dialog result is treated like Cancel.
                default:
                    return false;
            }
        }


        /// <summary>
        /// Base implementation handles no command and returns null for every input.
        /// </summary>
        public virtual object ExecuteCommand(string command, object data)
        {
            return null;
        }


        /// <summary>
        /// Returns false without prompting when no handler is set. A file name chosen in the dialog
        /// is stored before the handler runs, so it is kept even if the write then fails.
        /// </summary>
        public bool SaveApplicationData()
        {
            if (this.SaveApplicationDataHandler == null)
            {
                return false;
            }
            if (this.FileName == null)
            {
                string newFileName = Windows.Forms.Dialogs.OpenSaveFileDialog.GetFilename(
                    false,
                    "Bitte Dateinamen auswählen",
                    this.FileNameExtensions,
                    null);
                // A null name means the dialog was dismissed. FileName stays null and nothing is
                // written.
                if (newFileName == null)
                {
                    return false;
                }
                else
                {
                    this.FileName = newFileName;
                }
            }

            bool saveSuccessful = this.SaveApplicationDataHandler(this.FileName);
            if (saveSuccessful == true)
            {
                this.NeedsSaving = false;
            }

            return saveSuccessful;
        }
               

        /// <summary>
        /// Empty hook for derived classes.
        /// </summary>
        public virtual void Shutdown()
        {
        }


        /// <summary>
        /// With no Configuration attached, each typed getter returns the caller's default
        /// unchanged.
        /// </summary>
        public int GetSettingAsInt(string section, string key, int defaultValue)
        {
            if (this.Configuration != null)
            {
                return this.Configuration.GetInt(section, key, defaultValue);
            }
            else
            {
                return defaultValue;
            }
        }

        public string GetSettingAsString(string section, string key, string defaultValue)
        {
            if (this.Configuration != null)
            {
                return this.Configuration.GetString(section, key, defaultValue);
            }
            else
            {
                return defaultValue;
            }
        }

        public bool GetSettingAsBool(string section, string key, bool defaultValue)
        {
            if (this.Configuration != null)
            {
                return this.Configuration.GetBool(section, key, defaultValue);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// A namespace beginning with "http" is opened through Process.Start, and the topic is
        /// ignored. An existing local file is opened at the given topic. If SetHelpNamespace found
        /// no file, HelpNamespace is null and StartsWith throws. The empty catch swallows that, so
        /// control reaches the message below.
        /// </summary>
        public void ShowHelp(string topic)
        {
            try
            {
                if (this.helpProvider.HelpNamespace.StartsWith("http") == true)
                {
                    Process.Start(this.helpProvider.HelpNamespace);
                    return;
                }

                if (System.IO.File.Exists(this.helpProvider.HelpNamespace) == true)
                {
                    Help.ShowHelp(null, this.helpProvider.HelpNamespace, topic);
                    return;
                }
            }
            catch (Exception)
            {
            }

            // Localised title, plus a detail text whose {0} is replaced by lastHelpPath so the
            // user sees which path was tried.
            Windows.Forms.Dialogs.MessageBox.Show(
                GetLocaleFromSection("application", "helpNotFound"),
                string.Format(GetLocaleFromSection("application", "helpNotFoundDetails"), this.lastHelpPath));
        }

        /// <summary>
        /// Uses the keyword that AddTopicToHelp registered for the form. A null form passes a null
        /// keyword and no owner.
        /// </summary>
        public void ShowHelp(Form form)
        {
            try
            {
                if (this.helpProvider.HelpNamespace.StartsWith("http") == true)
                {
                    Process.Start(this.helpProvider.HelpNamespace);
                    return;
                }

                if (System.IO.File.Exists(this.helpProvider.HelpNamespace) == true)
                {
                    Help.ShowHelp(form, this.helpProvider.HelpNamespace, form == null ? null : this.helpProvider.GetHelpKeyword(form));
                    return;
                }
            }
            catch (Exception)
            {
            }

            Windows.Forms.Dialogs.MessageBox.Show(
                GetLocaleFromSection("application", "helpNotFound"),
                string.Format(GetLocaleFromSection("application", "helpNotFoundDetails"), this.lastHelpPath));
        }

        /// <summary>
        /// Uses the keyword registered for this control through AddTopicToHelp. The URL and
        /// missing-file handling match the other overloads.
        /// </summary>
        public void ShowHelp(Control control)
        {
            try
            {
                if (this.helpProvider.HelpNamespace.StartsWith("http") == true)
                {
                    Process.Start(this.helpProvider.HelpNamespace);
                    return;
                }

                if (File.Exists(this.helpProvider.HelpNamespace) == true)
                {
                    Help.ShowHelp(control, this.helpProvider.HelpNamespace, this.helpProvider.GetHelpKeyword(control));
                    return;
                }
            }
            catch (Exception)
            {
            }

            Windows.Forms.Dialogs.MessageBox.Show(
                GetLocaleFromSection("application", "helpNotFound"), 
                string.Format(GetLocaleFromSection("application", "helpNotFoundDetails"), this.lastHelpPath));
        }

        /// <summary>
        /// Resolves the help target and stores it in Settings["HelpFilePath"] for AddTopicToHelp.
        /// URLs are taken as given. Otherwise the name is combined with Settings["HelpPath"];
        /// Path.Combine throws if that setting is null. lastHelpPath keeps the requested path, not
        /// any fallback found.
        /// </summary>
        public void SetHelpNamespace(string helpNamespace)
        {
            string path;
            if (helpNamespace.StartsWith("http") == true)
            {
                path = helpNamespace;
                this.lastHelpPath = path;
                this.helpProvider.HelpNamespace = path;
                this.Settings["HelpFilePath"] = this.helpProvider.HelpNamespace;
            }
            else
            {
                path = Path.Combine(this.Settings["HelpPath"] as string, helpNamespace);
                this.lastHelpPath = path;
                // When the requested file is missing, the part after the last underscore is
                // swapped for an English variant.
                if (File.Exists(path) == false)
                {
                    string fileNameWithoutExt = Path.GetFileNameWithoutExtension(path);
                    int idx = fileNameWithoutExt.LastIndexOf("_");
                    // The index must be above zero. A name without an underscore, or one starting
                    // with it, leaves help unset.
                    if (idx > 0)
                    {
                        // For example, "manual_de.chm" becomes "manual_en.chm" in the same
                        // directory. Any original extension is replaced by ".chm".
                        path = Path.Combine(Path.GetDirectoryName(path), (fileNameWithoutExt.Substring(0, idx) + "_en.chm"));
                        if (File.Exists(path) == true)
                        {
                            this.helpProvider.HelpNamespace = path;
                            this.Settings["HelpFilePath"] = this.helpProvider.HelpNamespace;
                        }
                        else
                        {
                            // A null namespace makes every ShowHelp overload fall through to the
                            // not-found message.
                            this.helpProvider.HelpNamespace = null;
                            this.Settings["HelpFilePath"] = null;
                        }
                    }
                    else
                    {
                        this.helpProvider.HelpNamespace = null;
                        this.Settings["HelpFilePath"] = null;
                    }
                }
                else
                {
                    this.helpProvider.HelpNamespace = path;
                    this.Settings["HelpFilePath"] = this.helpProvider.HelpNamespace;
                }
            }
        }

        /// <summary>
        /// Re-reads HelpFilePath on each call, so the provider follows the latest SetHelpNamespace
        /// result. The keyword and Topic navigator are set on the form and its direct child
        /// controls only. Controls nested inside panels or group boxes are not reached.
        /// </summary>
        public void AddTopicToHelp(Form form, string topic)
        {
            this.helpProvider.HelpNamespace = this.Settings["HelpFilePath"] as string;
            this.helpProvider.SetHelpKeyword(form, topic);
            this.helpProvider.SetHelpNavigator(form, HelpNavigator.Topic);

            foreach (Control control in form.Controls)
            {
                this.helpProvider.SetHelpKeyword(control, topic);
                this.helpProvider.SetHelpNavigator(control, HelpNavigator.Topic);
            }
        }

        /// <summary>
        /// Same as the form overload: the control and its direct children receive the topic, and
        /// deeper descendants do not.
        /// </summary>
        public void AddTopicToHelp(Control control, string topic)
        {
            this.helpProvider.HelpNamespace = this.Settings["HelpFilePath"] as string;
            this.helpProvider.SetHelpKeyword(control, topic);
            this.helpProvider.SetHelpNavigator(control, HelpNavigator.Topic);

            foreach (Control cont in control.Controls)
            {
                this.helpProvider.SetHelpKeyword(cont, topic);
                this.helpProvider.SetHelpNavigator(cont, HelpNavigator.Topic);
            }
        }


        #region Notify icon ToolTip functions
        /// <summary>
        /// Does nothing when no tray icon is attached. The duration is in milliseconds, and the
        /// shorter overloads use 5000 and no icon.
        /// </summary>
        public void ShowBalloonTipOnNotifyIcon(string title, string text, int duration, ToolTipIcon icon)
        {
            if (this.NotifyIcon == null)
            {
                return;
            }

            this.NotifyIcon.ShowBalloonTip(duration, title, text, icon);
        }
        
        public void ShowBalloonTipOnNotifyIcon(string title, string text)
        {
            this.ShowBalloonTipOnNotifyIcon(title, text, 5000, ToolTipIcon.None);
        }
        
        public void ShowBalloonTipOnNotifyIcon(string title, string text, int duration)
        {
            this.ShowBalloonTipOnNotifyIcon(title, text, duration, ToolTipIcon.None);
        }

        public void ShowBalloonTipOnNotifyIcon(string title, string text, ToolTipIcon icon)
        {
            this.ShowBalloonTipOnNotifyIcon(title, text, 5000, icon);
        }
        #endregion


        /// <summary>
        /// Each value's timestamp is stored under its name plus "Changed" and defaults to "0". The
        /// higher tick count wins, so ties and missing stamps return the second value. For example,
        /// stamps 100 and 0 return the first value. Both reads go through HKCUReadString, so the
        /// HKLM fallback also applies to the stamps.
        /// </summary>
        public string GetNewerString(string firstPath, string firstName, string secondPath, string secondName)
        {
            string firstString = this.HKCUReadString(firstPath, firstName);
            string firstTimestamp = this.HKCUReadString(firstPath, firstName + "Changed", "0");

            string secondString = this.HKCUReadString(secondPath, secondName);
            string secondTimestamp = this.HKCUReadString(secondPath, secondName + "Changed", "0");

            long firstTicks = String.ToLong(firstTimestamp);
            long secondTicks = String.ToLong(secondTimestamp);

            if (firstTicks > secondTicks)
            {
                return firstString;
            }
            return secondString;
        }

        #region Registry handling functions
        /// <summary>
        /// Opens HKCU\RegistryRoot\module for writing and creates it when absent; an empty module
        /// writes to the root itself. Every exception is swallowed, so a failed write gives no
        /// signal to the caller.
        /// </summary>
        public void HKCUWrite(string module, string name, string value)
        {
            try
            {
                string registryRoot = this.Settings["RegistryRoot"].ToString();
                if (string.IsNullOrEmpty(module) == false)
                {
                    registryRoot = Path.Combine(registryRoot, module);
                }
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryRoot, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(registryRoot);
                }
                regKey.SetValue(name, value);
                regKey.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checkbox state is stored as "1" or "0", the format HKCUReadCheckbox expects.
        /// </summary>
        public void HKCUWrite(string module, string name, CheckBox value)
        {
            try
            {
                this.HKCUWrite(module, name, (value.Checked ? "1" : "0"));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores SelectedIndex as text, which is -1 when nothing is selected. HKCUReadCombobox
        /// reads it back.
        /// </summary>
        public void HKCUWrite(string module, string name, ComboBox value)
        {
            try
            {
                this.HKCUWrite(module, name, value.SelectedIndex.ToString());
            }
            catch (Exception)
            {
            }
        }

        public void HKCUWrite(string module, string name, int value)
        {
            try
            {
                this.HKCUWrite(module, name, value.ToString());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stored as "True" or "False", which HKCUReadBool parses. HKCUReadBool on a checkbox-style
        /// "1" makes Convert.ToBoolean throw, so it returns its default.
        /// </summary>
        public void HKCUWrite(string module, string name, bool value)
        {
            this.HKCUWrite(module, name, value.ToString());
        }

        // Writes a value and a value with same name and suffix "Changed" for differentiation
        // as string based on local time in ticks
        public void HKCUWriteWithTimestamp(string module, string option, string value)
        {
            // The stamp comes from the local clock in ticks, and GetNewerString compares these
            // stamps numerically.
            string newTimestamp = DateTime.Now.Ticks.ToString();
            this.HKCUWrite(module, option, value);
            string optionChanged = option + "Changed";
            this.HKCUWrite(module, optionChanged, newTimestamp);
        }

        /// <summary>
        /// Lookup order is the HKCU value, then HKLM under the HKLMFallback subkey for this module,
        /// then defaultValue. A non-string value such as a DWORD makes the cast throw, which also
        /// leads to the fallback. RegistryRoot is read outside the try, so a missing root setting
        /// throws to the caller.
        /// </summary>
        public string HKCUReadString(string module, string name, string defaultValue)
        {
            string registryRoot = this.Settings["RegistryRoot"].ToString();
            string value = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(module) == false)
                {
                    registryRoot = Path.Combine(this.Settings["RegistryRoot"].ToString(), module);
                }
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryRoot);
                if (regKey == null)
                {
                    return GetFallbackString(module, name, defaultValue);
                }
                object stored = regKey.GetValue(name);
                regKey.Close();
                value = (string)stored;
                if (value == null)
                {
                    return GetFallbackString(module, name, defaultValue);
                }

                return value;
            }
            catch (Exception)
            {
                return GetFallbackString(module, name, defaultValue);
            }
        }

        public string HKCUReadString(string module, string name)
        {
            return this.HKCUReadString(module, name, string.Empty);
        }

        /// <summary>
        /// Non-numeric or empty text makes Convert.ToInt32 throw, and the default is returned
        /// instead.
        /// </summary>
        public int HKCUReadInt(string module, string name, int defaultValue)
        {
            try
            {
                return Convert.ToInt32(this.HKCUReadString(module, name, defaultValue.ToString()));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public int HKCUReadInt(string module, string name)
        {
            return this.HKCUReadInt(module, name, 0);
        }

        /// <summary>
        /// Only text that Convert.ToBoolean accepts, such as "True" or "false", parses. Anything
        /// else yields the default.
        /// </summary>
        public bool HKCUReadBool(string module, string name, bool defaultValue)
        {
            try
            {
                return Convert.ToBoolean(this.HKCUReadString(module, name, defaultValue.ToString()));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public bool HKCUReadBool(string module, string name)
        {
            return this.HKCUReadBool(module, name, false);
        }

        /// <summary>
        /// Only the exact text "1" counts as checked. For example, a stored "True" reads as false.
        /// </summary>
        public bool HKCUReadCheckbox(string module, string name, bool defaultValue)
        {
            return this.HKCUReadString(module, name, defaultValue == true ? "1" : "0") == "1";
        }

        /// <summary>
        /// Falls back to defaultValue for text that does not parse; the default also serves as the
        /// registry default.
        /// </summary>
        public int HKCUReadCombobox(string module, string name, int defaultValue)
        {
            string s = this.HKCUReadString(module, name, defaultValue.ToString());
            return String.ToInt32(s, defaultValue);
        }

        /// <summary>
        /// Deletes the whole module subtree under RegistryRoot in HKCU. A missing root key, or a
        /// null or absent module, raises an exception that is only logged.
        /// </summary>
        public void HKCUDelete(string module)
        {
            try
            {
                string registryRoot = this.Settings["RegistryRoot"].ToString();
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryRoot, true);
                regKey.DeleteSubKeyTree(module);
                regKey.Close();
            }
            catch (Exception exp)
            {
                Debug.Log.Write(exp);
            }
        }

        /// <summary>
        /// Writing under HKLM needs write access to that hive. Any failure is swallowed just as in
        /// HKCUWrite.
        /// </summary>
        public void HKLMWrite(string module, string name, string value)
        {
            try
            {
                string registryRoot = this.Settings["RegistryRoot"].ToString();
                if (string.IsNullOrEmpty(module) == false)
                {
                    registryRoot = Path.Combine(registryRoot, module);
                }
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(registryRoot, true);
                if (regKey == null)
                {
                    regKey = Registry.LocalMachine.CreateSubKey(registryRoot);
                }
                regKey.SetValue(name, value);
                regKey.Close();
            }
            catch (Exception)
            {
            }
        }

        public void HKLMWrite(string module, string name, int value)
        {
            try
            {
                this.HKLMWrite(module, name, value.ToString());
            }
            catch (Exception)
            {
            }
        }

        public void HKLMWrite(string module, string name, bool value)
        {
            this.HKLMWrite(module, name, value.ToString());
        }

        /// <summary>
        /// Machine-wide read with no further fallback. A missing key, missing value, non-string
        /// value or exception all return defaultValue.
        /// </summary>
        public string HKLMReadString(string module, string name, string defaultValue)
        {
            string value = string.Empty;
            try
            {
                string registryRoot = this.Settings["RegistryRoot"].ToString();
                if (string.IsNullOrEmpty(module) == false)
                {
                    registryRoot = Path.Combine(registryRoot, module);
                }
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(registryRoot);
                if (regKey == null)
                {
                    return defaultValue;
                }
                object stored = regKey.GetValue(name);
                regKey.Close();
                value = (string)stored;
                if (value == null)
                {
                    return defaultValue;
                }

                return value;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public string HKLMReadString(string module, string name)
        {
            return this.HKLMReadString(module, name, string.Empty);
        }

        public int HKLMReadInt(string module, string name, int defaultValue)
        {
            try
            {
                return Convert.ToInt32(this.HKLMReadString(module, name, defaultValue.ToString()));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public int HKLMReadInt(string module, string name)
        {
            return this.HKLMReadInt(module, name, 0);
        }

        public bool HKLMReadBool(string module, string name, bool defaultValue)
        {
            try
            {
                return Convert.ToBoolean(this.HKLMReadString(module, name, defaultValue.ToString()));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public bool HKLMReadBool(string module, string name)
        {
            return this.HKLMReadBool(module, name, false);
        }
        #endregion

        /// <summary>
        /// Collects values whose names start with name, compared case-insensitively. Each entry is
        /// keyed by the text after the first underscore in the whole value name. For example,
        /// prefix "Recent" and value "Recent_1" give key "1". Prefix "My_List" and value
        /// "My_List_a" give key "List_a". Values without an underscore, and non-string values, are
        /// skipped.
        /// </summary>
        public StringDictionary HKCUGetStringList(string module, string name)
        {
            string registryRoot = this.Settings["RegistryRoot"].ToString();
            if (string.IsNullOrEmpty(module) == false)
            {
                registryRoot = Path.Combine(registryRoot, module);
            }
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryRoot, false);
            if (regKey == null)
            {
                // Falls back to HKLM only when the HKCU key is missing or has no values. If values
                // exist but none match, an empty dictionary is returned.
                return this.HKLMGetStringList(module, name);
            }

            string[] keys = regKey.GetValueNames();
            if (keys.Length == 0)
            {
                regKey.Close();
                return this.HKLMGetStringList(module, name);
            }
            StringDictionary list = new StringDictionary();
            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i].ToLower().StartsWith(name.ToLower()) == true)
                {
                    int idx = keys[i].IndexOf("_");
                    if (idx >= 0)
                    {
                        string postName = keys[i].Substring(idx + 1);
                        string value = regKey.GetValue(keys[i]) as string;
                        if (value != null)
                        {
                            list[postName] = value;
                        }
                    }
                }
            }
            regKey.Close();

            return list;
        }

        /// <summary>
        /// Reads the same module path under HKLM, not under the HKLMFallback subkey. Returns null
        /// when the key is missing or holds no values; otherwise it returns a dictionary that may
        /// be empty.
        /// </summary>
        public StringDictionary HKLMGetStringList(string module, string name)
        {
            string registryRoot = this.Settings["RegistryRoot"].ToString();
            if (string.IsNullOrEmpty(module) == false)
            {
                registryRoot = Path.Combine(registryRoot, module);
            }
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(registryRoot, false);
            if (regKey == null)
            {
                return null;
            }

            string[] keys = regKey.GetValueNames();
            if (keys.Length == 0)
            {
                regKey.Close();
                return null;
            }
            StringDictionary list = new StringDictionary();
            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i].ToLower().StartsWith(name.ToLower()) == true)
                {
                    int idx = keys[i].IndexOf("_");
                    if (idx >= 0)
                    {
                        string postName = keys[i].Substring(idx + 1);
                        string value = regKey.GetValue(keys[i]) as string;
                        if (value != null)
                        {
                            list[postName] = value;
                        }
                    }
                }
            }
            regKey.Close();

            return list;
        }


        /// <summary>
        /// Nests the module under the HKLMFallback subkey. For example, module "Editor" with
        /// "DefaultConfig" reads HKLM\RegistryRoot\DefaultConfig\Editor. A null module reads the
        /// fallback subkey itself, and any miss there returns defaultValue.
        /// </summary>
        private string GetFallbackString(string module, string name, string defaultValue)
        {
            string moduleWithFallback = Path.Combine(this.Settings["HKLMFallback"].ToString(), module ?? string.Empty);
            return this.HKLMReadString(moduleWithFallback, name, defaultValue);
        }
	}
}
