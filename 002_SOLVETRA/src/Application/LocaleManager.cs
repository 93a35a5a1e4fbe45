/*
 * Loads translated UI strings from INI files and applies them to WinForms and DevExpress control
 * trees. The constructor reads an index file whose sections name the registered locales, and each
 * section gives a "language" and a "localefile" entry. Setting CurrentLocale loads that locale
 * file into a table keyed by section, and every lookup reads that table. GetLocaleString reads the
 * section chosen by SetCurrentSection, while GetLocaleStringFromSection names its section
 * directly. SetLanguageStringsForControls walks a form and builds a key of the form prefix_name
 * for each named control in the "controls", "controls_tooltips" and "controls_description"
 * sections. Where a key is missing, it records the control's current text so that WriteLocale can
 * save it back to the locale file.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraEditors;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using SOLVETRA.IO.Parsers;
using SOLVETRA.Debug;


namespace SOLVETRA.Application
{
    /// <summary>
    /// Holds two tables: the index of locales and the string sections of the loaded locale. No
    /// locale file is read until CurrentLocale is set to a registered name, so until then every
    /// lookup returns its default.
    /// </summary>
    public class LocaleManager
    {
        /// <summary>
        /// Directory used to resolve locale file names from the index, in both
        /// UpdateLocaleResources and WriteLocale(). It stays null if the constructor fails before
        /// assigning it.
        /// </summary>
        private string localePath;
        /// <summary>
        /// Empty until a registered locale is assigned. GetCurrentLocaleFilename uses it as the
        /// name of an index section.
        /// </summary>
        private string currentLocale = string.Empty;
        /// <summary>
        /// Index sections keyed by locale name. GetLanguageString reads their "language" key and
        /// GetCurrentLocaleFilename reads their "localefile" key.
        /// </summary>
        private Dictionary<string, StringDictionary> localeIndex = new Dictionary<string, StringDictionary>();
        /// <summary>
        /// Sections of the loaded locale file, keyed by section name. The whole table is replaced
        /// on each locale change, and AddLocaleStringToSection adds entries to it.
        /// </summary>
        private Dictionary<string, StringDictionary> localeData = new Dictionary<string, StringDictionary>();
        /// <summary>
        /// Cached dictionary for currentLocaleHeader. It is null when that section does not exist,
        /// which makes GetLocaleString return its defaults.
        /// </summary>
        private StringDictionary currentLocaleSection;
        /// <summary>
        /// Name of the section chosen by SetCurrentSection. SetCurrentSection compares against it
        /// to decide whether the cached dictionary must be fetched again.
        /// </summary>
        private string currentLocaleHeader = string.Empty;

        /// <summary>
        /// Joins the directory and the file name, so ("Locales", "index.ini") gives
        /// Locales\index.ini on Windows, then passes the result to the single-path constructor.
        /// </summary>
        public LocaleManager(string path, string indexFile)
            : this(Path.Combine(path, indexFile))
        {
        }

        /// <summary>
        /// Any failure while loading is logged and swallowed, which leaves no registered locale and
        /// no data, as a missing index file does; lookups then return their defaults.
        /// </summary>
        public LocaleManager(string indexFilePath)
        {
            try
            {
                IniFile iniFile = new IniFile();
                iniFile.ReadFromFile(indexFilePath);

                localeIndex = iniFile.IniData;
                // Dropping the "@" section keeps it out of RegisteredLocales, so it can never be
                // chosen as a locale.
                localeIndex.Remove("@");

                // Locale strings are loaded later, by the CurrentLocale setter.
                localeData = new Dictionary<string, StringDictionary>();
                currentLocale = string.Empty;
                // Locale files are looked up next to the index file: its directory, passed through
                // CombineWithApplicationStartupPath, becomes localePath.
                localePath = IO.Path.CombineWithApplicationStartupPath(Path.GetDirectoryName(indexFilePath));
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Assigning a name that is not in RegisteredLocales is ignored, and the current locale and
        /// its strings stay as they were.
        /// </summary>
        public string CurrentLocale
        {
            get
            {
                return currentLocale;
            }
            set
            {
                if (RegisteredLocales.Contains(value))
                {
                    // The active section name is remembered so the same section is active again
                    // once the new file is loaded.
                    string oldSection = currentLocaleHeader;
                    // Clearing the header first makes the later SetCurrentSection(oldSection) see
                    // a changed name and fetch the dictionary from the new data. Without this step
                    // the cached section of the old locale would stay in use.
                    SetCurrentSection(null);

                    currentLocale = value;
                    // Replaces localeData with the new file's sections, so strings added by
                    // AddLocaleStringToSection and not yet written are dropped.
                    UpdateLocaleResources();

                    SetCurrentSection(oldSection);
                }
            }
        }

        /// <summary>
        /// Section names of the loaded locale, without the empty name. A new list is built on each
        /// get.
        /// </summary>
        public List<string> Sections
        {
            get
            {
                List<string> result = new List<string>();
                foreach (string key in localeData.Keys)
                {
                    if (key.CompareTo(string.Empty) != 0)
                        result.Add(key);
                }
                return result;
            }
        }

        /// <summary>
        /// Locale names from the index, without the empty name. A new list is built on each get, so
        /// the Contains check in CurrentLocale walks the keys every time.
        /// </summary>
        public List<string> RegisteredLocales
        {
            get
            {
                List<string> result = new List<string>();
                foreach (string key in localeIndex.Keys)
                {
                    if (key.CompareTo(string.Empty) != 0)
                        result.Add(key);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the "language" entry of the locale's index section, or an empty string for an
        /// unregistered locale. For a registered section without that key, the StringDictionary
        /// indexer returns null.
        /// </summary>
        public string GetLanguageString(string locale)
        {
            if (RegisteredLocales.Contains(locale))
            {
                StringDictionary localeEntry = localeIndex[locale];
                return localeEntry["language"];
            }
            return string.Empty;
        }

        /// <summary>
        /// Precondition: CurrentLocale must be a registered locale. The Dictionary indexer throws
        /// KeyNotFoundException for an unknown key, including the initial empty string.
        /// </summary>
        public string GetCurrentLocaleFilename()
        {
            StringDictionary data = localeIndex[CurrentLocale];
            return data["localefile"];
        }

        /// <summary>
        /// Looks up the key in the section chosen by SetCurrentSection and turns each literal
        /// backslash-n pair into a line break, so a stored Line1\nLine2 comes back as two lines.
        /// When there is no section or no such key, defaultValue is returned.
        /// </summary>
        public string GetLocaleString(string text, string defaultValue)
        {
            if (currentLocaleSection == null)
                return defaultValue;

            if (false == currentLocaleSection.ContainsKey(text))
                return defaultValue;

            return currentLocaleSection[text].Replace("\\n", "\n");
        }

        /// <summary>
        /// A missing key comes back as "?" plus the key, for example "?btnOk". This is the marker
        /// that GetControlText and GetControlTooltip test for.
        /// </summary>
        public string GetLocaleString(string text)
        {
            return GetLocaleString(text, "?" + text);
        }

        /// <summary>
        /// Unlike GetLocaleString, this also turns a literal \r into a carriage return and removes
        /// every double quote. A stored value of "Open\nFile" in quotes therefore becomes Open, a
        /// line break, then File.
        /// </summary>
        public string GetLocaleStringFromSection(string section, string text, string defaultValue)
        {
            StringDictionary sectionStrings = GetLocaleStrings(section);
            if (sectionStrings == null)
                return defaultValue;

            if (false == sectionStrings.ContainsKey(text))
                return defaultValue;

            string result = sectionStrings[text].Replace("\\n", "\n").Replace("\\r", "\r");
            result = result.Replace("\"", string.Empty);
            return result;
        }

        /// <summary>
        /// Uses the same "?"+key default as GetLocaleString(string). The control walk relies on it
        /// to detect controls that have no translation.
        /// </summary>
        public string GetLocaleStringFromSection(string section, string text)
        {
            return GetLocaleStringFromSection(section, text, "?" + text);
        }


        /// <summary>
        /// A text that starts with "?" and has more characters is a failed lookup. In that case the
        /// control's current text is stored under controlName in "controls" and kept on the
        /// control, so the next WriteLocale saves the designer text as the entry. A lone "?" counts
        /// as a real translation.
        /// </summary>
        public string GetControlText(string controlName, string text, string currentControlText)
        {
            if (text.StartsWith("?") && text.Length > 1)
            {
                ApplicationObject.CurrentApplication.LocaleManager.AddLocaleStringToSection(
                    "controls", controlName, currentControlText);
                return currentControlText;
            }
            return text;
        }

        /// <summary>
        /// A failed or empty tooltip lookup stores the placeholder "?name_Tooltip" in
        /// "controls_tooltips" and shows no tooltip. StringDictionary keys are case-insensitive, so
        /// this entry matches the later lookup of name_tooltip. Its "?" value keeps it treated as
        /// missing until the file is edited.
        /// </summary>
        public string GetControlTooltip(string controlName, string text)
        {
            if ((text.StartsWith("?") && text.Length > 1) || string.IsNullOrEmpty(text))
            {
                ApplicationObject.CurrentApplication.LocaleManager.AddLocaleStringToSection(
                    "controls_tooltips", controlName + "_Tooltip", "?" + controlName + "_Tooltip");
                return string.Empty;
            }
            return text;
        }

        /// <summary>
        /// On a failed lookup the current description is stored under name_description in
        /// "controls_description", and an empty string is returned for the control.
        /// </summary>
        public string GetControlDescription(string controlName, string text, string currentControlDescription)
        {
            if (text.StartsWith("?") && text.Length > 1)
            {
                ApplicationObject.CurrentApplication.LocaleManager.AddLocaleStringToSection(
                    "controls_description", controlName + "_description", currentControlDescription);
                return string.Empty;
            }
            return text;
        }

        /// <summary>
        /// The form's name is the root of every key. A button btnOk on form MainForm is looked up
        /// as MainForm_btnOk in "controls" and as MainForm_btnOk_tooltip in "controls_tooltips".
        /// </summary>
        public void SetLanguageStringsForControls(Form form, int level)
        {
            string controlname = form.Name;
            string controlText = form.Text;

            string newControlText =
                ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", controlname);

            // On a failed lookup the form keeps its caption, and that caption is recorded under
            // the form name in "controls".
            form.Text = GetControlText(controlname, newControlText, controlText);

            SetLanguageStringsForControls(form.Controls, true, controlname, level);
        }


        /// <summary>
        /// Walks one control collection recursively. Each named control gets the key prefix_name,
        /// or just its name when prefix is empty, and is handled by its exact runtime type, so
        /// subclasses of the listed types get no text. Containers choose the prefix for their
        /// children: user controls and panels pass their own key, while group controls, dock panels
        /// and tab pages pass the outer prefix on.
        /// </summary>
        public void SetLanguageStringsForControls(Control.ControlCollection collection, bool addData, string prefix, int level)
        {
            foreach (Control control in collection)
            {

                // Unnamed controls add nothing to keys. The else branch walks their children under
                // the same prefix.
                if (!string.IsNullOrEmpty(control.Name))
                {
                    string controlname = control.Name;
                    if (!string.IsNullOrEmpty(prefix))
                        controlname = prefix + "_" + controlname;

                    string controlText = control.Text;

                    string newControlText =
                        ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", controlname);
                    string newControlTooltip =
                        ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(
                            "controls_tooltips", controlname + "_tooltip");

                    // The check reads BaseType, so only direct subclasses of UserControl or
                    // XtraUserControl match. Their children are keyed under the user control's
                    // full key, as in MainForm_ucSearch_btnGo.
                    if (control.GetType().BaseType == typeof(XtraUserControl) ||
                        control.GetType().BaseType == typeof(UserControl))
                    {
                        UserControl ctrl = (UserControl)control;
                        SetLanguageStringsForControls(ctrl.Controls, true, controlname, level + 1);
                    }
                    else if (control.GetType() == typeof(LabelControl))
                    {
                        LabelControl ctrl = (LabelControl)control;
                        ctrl.Text = GetControlText(controlname, newControlText, controlText);
                    }
                    else if (control.GetType() == typeof(GroupControl))
                    {
                        GroupControl ctrl = (GroupControl)control;
                        ctrl.Text = GetControlText(controlname, newControlText, controlText);
                        // The group's children keep the outer prefix. A label lblX inside group
                        // grpA on MainForm is keyed MainForm_lblX, not MainForm_grpA_lblX.
                        SetLanguageStringsForControls(ctrl.Controls, true, prefix, level + 1);
                    }
                    else if (control.GetType() == typeof(SimpleButton))
                    {
                        SimpleButton ctrl = (SimpleButton)control;
                        ctrl.Text = GetControlText(controlname, newControlText, controlText);
                        ctrl.ToolTip = GetControlTooltip(controlname, newControlTooltip);
                    }

                    else if (control.GetType() == typeof(CheckEdit))
                    {
                        CheckEdit ctrl = (CheckEdit)control;
                        ctrl.Text = GetControlText(controlname, newControlText, controlText);
                        ctrl.ToolTip = GetControlTooltip(controlname, newControlTooltip);
                    }
                    else if (control.GetType() == typeof(MemoExEdit))
                    {
                        MemoExEdit ctrl = (MemoExEdit)control;
                        ctrl.ToolTip = GetControlTooltip(controlname, newControlTooltip);
                    }

                    else if (control.GetType() == typeof(MemoEdit))
                    {
                        MemoEdit ctrl = (MemoEdit)control;
                        ctrl.ToolTip = GetControlTooltip(controlname, newControlTooltip);
                    }

                    else if (control.GetType() == typeof(ComboBoxEdit))
                    {
                        ComboBoxEdit ctrl = (ComboBoxEdit)control;
                        ctrl.ToolTip = GetControlTooltip(controlname, newControlTooltip);
                    }

                    else if (control.GetType() == typeof(System.Windows.Forms.PictureBox))
                    {
                        System.Windows.Forms.PictureBox ctrl = (System.Windows.Forms.PictureBox)control;
                    }
                    else if (control.GetType() == typeof(PanelControl))
                    {
                        PanelControl ctrl = (PanelControl)control;
                        SetLanguageStringsForControls(ctrl.Controls, true, controlname, level + 1);
                    }
                    else if (control.GetType() == typeof(DockPanel))
                    {
                        DockPanel ctrl = (DockPanel)control;
                        ctrl.Text = GetControlText(controlname, newControlText, controlText);
                        ctrl.Refresh();

                        // The dock panel's direct children get no text themselves. The walk goes
                        // into each child's own controls, using the outer prefix.
                        Control.ControlCollection col = ctrl.Controls;
                        foreach (Control subcontrol in col)
                        {
                            SetLanguageStringsForControls(subcontrol.Controls, true, prefix, level + 1);
                        }
                    }
                    else if (control.GetType() == typeof(AutoHideContainer))
                    {
                        AutoHideContainer ctrl = (AutoHideContainer)control;

                        // Two levels below the container are walked, each child's controls and
                        // then each grandchild's controls, all with the outer prefix.
                        Control.ControlCollection col = ctrl.Controls;
                        foreach (Control subcontrol in col)
                        {
                            SetLanguageStringsForControls(subcontrol.Controls, true, prefix, level + 1);
                            Control.ControlCollection col2 = subcontrol.Controls;
                            foreach (Control subcontrol2 in col2)
                            {
                                SetLanguageStringsForControls(subcontrol2.Controls, true, prefix, level + 1);
                            }
                        }
                    }
                    else if (control.GetType() == typeof(DevExpress.XtraTreeList.TreeList))
                    {
                        DevExpress.XtraTreeList.TreeList ctrl = (DevExpress.XtraTreeList.TreeList)control;
                    }

                    else if (control.GetType() == typeof(WebBrowser))
                    {
                        WebBrowser ctrl = (WebBrowser)control;
                    }
                    else if (control.GetType() == typeof(RadioGroup))
                    {
                        RadioGroup ctrl = (RadioGroup)control;
                        // Each item is keyed by its index, so the second item of rgMode on
                        // MainForm is MainForm_rgMode_1. The translated text goes into the item's
                        // Description.
                        for (int i = 0; i < ctrl.Properties.Items.Count; i++)
                        {
                            string newControlname = prefix + "_" + ctrl.Name + "_" + i.ToString();
                            string newControlText2 =
                                ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);

                            ctrl.Properties.Items[i].Description = GetControlText(newControlname,
                                newControlText2, ctrl.Properties.Items[i].Description);
                        } 
                    }
                    else if (control.GetType() == typeof(DevExpress.XtraTab.XtraTabControl))
                    {
                        DevExpress.XtraTab.XtraTabControl ctrl = (DevExpress.XtraTab.XtraTabControl)control;
                        for (int i = 0; i < ctrl.TabPages.Count; i++)
                        {
                            // Tab pages are keyed prefix_pageName, without the tab control's name.
                            // Each page's controls are walked with the outer prefix.
                            string newControlname = prefix + "_" + ctrl.TabPages[i].Name;
                            string newControlText2 =
                                ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);

                            ctrl.TabPages[i].Text = GetControlText(newControlname, newControlText2, ctrl.TabPages[i].Text);

                            SetLanguageStringsForControls(ctrl.TabPages[i].Controls, true, prefix, level + 1);
                        }
                    }

                    else if (control.GetType() == typeof(DevExpress.XtraNavBar.NavBarControl))
                    {
                        DevExpress.XtraNavBar.NavBarControl ctrl = (DevExpress.XtraNavBar.NavBarControl)control;

                        // Groups and items share the "controls" section, each keyed prefix_name.
                        for (int i = 0; i < ctrl.Groups.Count; i++)
                        {
                            string newControlname = prefix + "_" + ctrl.Groups[i].Name;
                            string newControlText2 =
                                ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);

                            ctrl.Groups[i].Caption = GetControlText(newControlname, newControlText2, ctrl.Groups[i].Caption);
                        }
                        for (int i = 0; i < ctrl.Items.Count; i++)
                        {
                            string newControlname = prefix + "_" + ctrl.Items[i].Name;
                            string newControlText2 =
                                ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);

                            ctrl.Items[i].Caption = GetControlText(newControlname, newControlText2, ctrl.Items[i].Caption);
                        }
                    }

                    else if (control.GetType() == typeof(DevExpress.XtraGrid.GridControl))
                    {
                        DevExpress.XtraGrid.GridControl ctrl = (DevExpress.XtraGrid.GridControl)control;
                        for (int ii = 0; ii < ctrl.Views.Count; ii++)
                        {
                            // Grid, card and layout views all hold their columns as a ColumnView.
                            DevExpress.XtraGrid.Views.Base.ColumnView view = (DevExpress.XtraGrid.Views.Base.ColumnView)ctrl.Views[ii];
                            // Every column gets a caption key prefix_columnName and a tooltip key
                            // ending in _tooltip. When the caption key is missing, the column's
                            // current caption is recorded.
                            for (int i = 0; i < view.Columns.Count; i++)
                            {
                                DevExpress.XtraGrid.Columns.GridColumn column = view.Columns[i];

                                string newControlname = prefix + "_" + column.Name;
                                string newControlText2 =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);
                                newControlTooltip =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(
                                        "controls_tooltips", newControlname + "_tooltip");

                                column.Caption = GetControlText(newControlname, newControlText2, column.Caption);
                                column.ToolTip = GetControlTooltip(newControlname, newControlTooltip);

                               
                            }
                        }
                    }
                    else if (control.GetType() == typeof(DevExpress.XtraBars.Ribbon.RibbonControl))
                    {
                        DevExpress.XtraBars.Ribbon.RibbonControl ctrl = (DevExpress.XtraBars.Ribbon.RibbonControl)control;

                        // Pages and their groups are both keyed prefix_name, so a page and a group
                        // with the same Name share one entry.
                        for (int i = 0; i < ctrl.Pages.Count; i++)
                        {
                            var page = ctrl.Pages[i];
                            string newControlname = prefix + "_" + page.Name;
                            string newControlText2 =
                                ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);

                            page.Text = GetControlText(newControlname, newControlText2, page.Text);
                            
                            for (int j = 0; j < ctrl.Pages[i].Groups.Count; j++)
                            {
                                var group = ctrl.Pages[i].Groups[j];
                                newControlname = prefix + "_" + group.Name;
                                newControlText2 =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);

                                group.Text = GetControlText(newControlname, newControlText2, group.Text);
                            }
                        }

                        // Only four exact item types get text. Static items and sub items get a
                        // caption, while button and check items also get a hint and a description;
                        // other items are left unchanged.
                        for (int i = 0; i < ctrl.Items.Count; i++)
                        {
                            if (ctrl.Items[i].GetType() == typeof(DevExpress.XtraBars.BarStaticItem))
                            {
                                var item = (DevExpress.XtraBars.BarStaticItem)ctrl.Items[i];

                                string newControlname = prefix + "_" + item.Name;
                                string newControlText2 =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);

                                item.Caption = GetControlText(newControlname, newControlText2, item.Caption);
                            }
                            else if (ctrl.Items[i].GetType() == typeof(DevExpress.XtraBars.BarButtonItem))
                            {
                                var item = (DevExpress.XtraBars.BarButtonItem)ctrl.Items[i];


                                string newControlname = prefix + "_" + item.Name;
                                string newControlText2 =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);
                                newControlTooltip =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(
                                        "controls_tooltips", newControlname + "_tooltip");
                                string newControlDescription =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(
                                        "controls_description", newControlname + "_description");

                                item.Caption = GetControlText(newControlname, newControlText2, item.Caption);
                                item.Hint = GetControlTooltip(newControlname, newControlTooltip);
                                item.Description = GetControlDescription(newControlname, newControlDescription, item.Description);

                              
                            }

                            else if (ctrl.Items[i].GetType() == typeof(DevExpress.XtraBars.BarCheckItem))
                            {
                                var item = (DevExpress.XtraBars.BarCheckItem)ctrl.Items[i];

                                string newControlname = prefix + "_" + item.Name;
                                string newControlText2 =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);
                                newControlTooltip =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(
                                        "controls_tooltips", newControlname + "_tooltip");
                                string newControlDescription =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(
                                        "controls_description", newControlname + "_description");

                                item.Caption = GetControlText(newControlname, newControlText2, item.Caption);
                                item.Hint = GetControlTooltip(newControlname, newControlTooltip);
                                item.Description = GetControlDescription(newControlname, newControlDescription, item.Description);

                            }
                            else if (ctrl.Items[i].GetType() == typeof(DevExpress.XtraBars.BarSubItem))
                            {
                                var item = (DevExpress.XtraBars.BarSubItem)ctrl.Items[i];

                                string newControlname = prefix + "_" + item.Name;
                                string newControlText2 =
                                    ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("controls", newControlname);
                               
                                item.Caption = GetControlText(newControlname, newControlText2, item.Caption);
                                
                            }
                        }
                    }
                }
                else
                {
                    SetLanguageStringsForControls(control.Controls, true, prefix, level + 1);
                }
                SetLanguageStringsForControls(control.Controls, level);
            }
        }

        /// <summary>
        /// With an empty prefix, top-level control names are used as keys directly.
        /// </summary>
        public void SetLanguageStringsForControls(Control.ControlCollection collection, bool addData, int level)
        {
            SetLanguageStringsForControls(collection, addData, string.Empty, level);
        }

        public void SetLanguageStringsForControls(Control.ControlCollection collection, int level)
        {
        }

        /// <summary>
        /// Creates the section in localeData when it is missing and overwrites an existing key, so
        /// repeated calls for the same control keep the last value.
        /// </summary>
        public void AddLocaleStringToSection(string section, string text, string value)
        {
            StringDictionary sectionStrings = GetLocaleStrings(section);
            if (sectionStrings == null)
            {
                StringDictionary newStrDict = new StringDictionary();
                localeData.Add(section, newStrDict);
                sectionStrings = newStrDict;
            }

            if (sectionStrings.ContainsKey(text))
                sectionStrings[text] = value;
            else
                sectionStrings.Add(text, value);
        }

        /// <summary>
        /// Removing a key that is not in the section changes nothing.
        /// </summary>
        public void RemoveLocaleStringFromSection(string section, string text)
        {
            StringDictionary sectionStrings = GetLocaleStrings(section);
            if (sectionStrings.ContainsKey(text))
                sectionStrings.Remove(text);
        }

        /// <summary>
        /// When the name changes, returns the previous name so callers can restore it: old =
        /// SetCurrentSection("x"); ...; SetCurrentSection(old). Passing the active name returns it
        /// without fetching the dictionary again. Passing null returns null and leaves the cached
        /// dictionary in place.
        /// </summary>
        public string SetCurrentSection(string section)
        {
            if (section == null)
            {
                currentLocaleHeader = null;
                return currentLocaleHeader;
            }

            if (currentLocaleHeader != section)
            {
                string oldSection = currentLocaleHeader;
                currentLocaleHeader = section;
                // A section that is absent from the loaded file is cached as null, and
                // GetLocaleString then returns its default.
                currentLocaleSection = GetLocaleStrings(section);
                return oldSection;
            }

            return currentLocaleHeader;
        }

        /// <summary>
        /// Returns the dictionary held in localeData itself, so changes made through it show up in
        /// lookups and in WriteLocale. Returns null for an unknown section.
        /// </summary>
        public StringDictionary GetLocaleStrings(string section)
        {
            if (localeData.ContainsKey(section))
                return localeData[section];

            return null;
        }

        public ResourcePointer GetResourcePointer(string section)
        {
            return new ResourcePointer(this, section);
        }

        /// <summary>
        /// Writes every loaded section to filename, including entries added during the control
        /// walk. IniData is cleared first, so the file contains only these sections.
        /// </summary>
        public void WriteLocale(string filename)
        {
            IniFile iniFile = new IniFile();
            iniFile.IniData.Clear();

            foreach (KeyValuePair<string, StringDictionary> entry in localeData)
            {
                iniFile.IniData.Add(entry.Key, entry.Value);
            }

            iniFile.SaveToFile(filename);
        }

        /// <summary>
        /// Saves to the file that UpdateLocaleResources read: localePath joined with the current
        /// locale's "localefile" entry. Like GetCurrentLocaleFilename, it needs a current locale to
        /// be set.
        /// </summary>
        public void WriteLocale()
        {
            string filename = GetCurrentLocaleFilename();
            string path = Path.Combine(localePath, filename);
            WriteLocale(path);
        }

        /// <summary>
        /// Read errors are not caught here, so they reach the caller of the CurrentLocale setter.
        /// </summary>
        private void UpdateLocaleResources()
        {
            string filename = GetCurrentLocaleFilename();
            IniFile iniFile = new IniFile();
            iniFile.ReadFromFile(Path.Combine(localePath, filename));
            localeData = iniFile.IniData;
        }
    }
}
