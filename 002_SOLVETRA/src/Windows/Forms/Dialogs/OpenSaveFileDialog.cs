using System;
using System.Windows.Forms;
using System.IO;

namespace SOLVETRA.Windows.Forms.Dialogs
{
    /// <summary>
    /// Shows a dialog to open or save a file.
    /// </summary>
    public class OpenSaveFileDialog
    {
        # region Properties
        # region LastDirectory

        /// <summary>
        /// This is shared by all callers. GetFilename updates it after each confirmed choice;
        /// GetFilenames leaves it unchanged.
        /// </summary>
        private static string lastDirectory = "";
        /// <summary>
        /// Sets the last opened directory.
        /// </summary>
        public static string LastDirectory
        {
            get
            {
                return lastDirectory;
            }
            set
            {
                lastDirectory = value;
            }
        }

        # endregion
        # region ParentWindow

        /// <summary>
        /// When this is null, ShowDialog(null) has no owner form.
        /// </summary>
        private static Form parentWindow = null;
        /// <summary>
        /// Gets or sets the parent window of the dialog.
        /// </summary>
        public static Form ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        # endregion
        # endregion
        # region Constructor

        /// <summary>
        /// Creates a new instance of an open or save file dialog.
        /// </summary>
        private OpenSaveFileDialog()
        {
        }

        # endregion
        # region Methods
        # region GetFilenames

        /// <summary>
        /// Gets the names of files. These are stored in a string array.
        /// </summary>
        /// <param name="title">Title of the dialog window.</param>
        /// <param name="extension">Extension of the files.</param>
        /// <param name="lastPath">The last selected path was the dialog will open.</param>
        /// <returns>An array of filenames. If filenames will not be selected, this function returns null.</returns>
        public static string[] GetFilenames(string title, string extension, string lastPath)
        {
            if (extension == null)
            {
                // With no extension given, the filter falls back to the localised all-files entry
                // under key 00000214.
                extension = ApplicationObject.GetLocale("SOLVETRA.ini", "00000214", "All Files (*.*)|*.*");
            }
            else
            {
                // This will transfer SOLVETRA.ini => *.SOLVETRA Dateien ...
                string[] extensions = extension.Split('|');

                extension = "";
                for (int i = 0; i < extensions.Length; ++i)
                {
                    string currentExtension = extensions[i];

                    // Remove the point before the extension.
                    if (currentExtension.StartsWith("."))
                        currentExtension = currentExtension.Substring(1);

                    // "ini;cfg" becomes "ini;*.cfg", so after the *. prefix the pattern reads
                    // *.ini;*.cfg.
                    if (currentExtension.Contains(";"))
                        currentExtension = currentExtension.Replace(";", ";*.");

                    extension += string.Format(ApplicationObject.GetLocale("SOLVETRA.ini", "00000215", "{0} Dateien (*.{0})|*.{0}|"), currentExtension);
                }
                extension += ApplicationObject.GetLocale("SOLVETRA.ini", "00000219", "Alle Dateien (*.*)|*.*");
            }

            OpenFileDialog dlg = new OpenFileDialog();
            if (title != null)
                dlg.Title = title;

            dlg.Filter = extension;
            dlg.Multiselect = true;
            dlg.InitialDirectory = lastPath;

            // Returns null when the user cancels. Otherwise it returns every selected path.
            if (dlg.ShowDialog(parentWindow) == DialogResult.OK)
                return dlg.FileNames;
            return null;
        }

        # endregion

        # region GetFilename

        /// <summary>
        /// Gets the filename of the selected file. The filename then will set in the input parameter: 
        /// Filename and the extension will be set to the extension member of the class.
        /// </summary>
        /// <param name="openDialog">Flag which states if the dialog is an open or save dialog.</param>
        /// <param name="title">Title of the dialog window.</param>
        /// <param name="extension">Extension of the file like "Pokerator reference (*.HH)|*.HH". The template of the extension
        /// is such that the base name is the first to select and the type of the file. This parameter can be null.
        /// If so, a dialog with all possible file extensions will be openend.</param>
        /// <param name="initialDirectory">Directory which is the intial start point of the dialog.</param>
        /// <returns>The complete path of the file. If no file is selected null will be returned.</returns>
        public static string GetFilename(bool openDialog, string title, string extension, string initialDirectory)
        {
            // Passes no initial filename, so the save dialog's name box starts empty.
            return GetFilename(openDialog, title, extension, initialDirectory, null);
        }

        /// <summary>
        /// Gets the filename of the selected file. The filename then will set in the input parameter: 
        /// Filename and the extension will be set to the extension member of the class.
        /// </summary>
        /// <param name="openDialog">Flag which states if the dialog is an open or save dialog.</param>
        /// <param name="title">Title of the dialog window.</param>
        /// <param name="extension">Extension of the file like "Pokerator reference (*.HH)|*.HH". The template of the extension
        /// is such that the base name is the first to select and the type of the file. This parameter can be null.
        /// If so, a dialog with all possible file extensions will be openend.</param>
        /// <param name="initialDirectory">Directory which is the intial start point of the dialog.</param>
        /// <param name="initialFilename">The filename which is set in the textbox of the dialog.</param>
        /// <returns>The complete path of the file. If no file is selected null will be returned.</returns>
        public static string GetFilename(bool openDialog, string title, string extension, string initialDirectory, string initialFilename)
        {
            try
            {
                if (extension == null)
                    extension = ApplicationObject.GetLocale("SOLVETRA.ini", "00000219", "Alle Dateien (*.*)|*.*");
                else
                {
                    // This will transfer SOLVETRA.ini => *.SOLVETRA files ...
                    string[] extensions = extension.Split('|');

                    extension = "";
                    for (int i = 0; i < extensions.Length; ++i)
                    {
                        string currentExtension = extensions[i];

                        // The position of the dot decides the form: a leading dot is stripped, a
                        // dot later on means the part is taken as given (a description or pattern
                        // of a pair), and no dot means a filter pair is built.
                        int point = currentExtension.IndexOf('.');
                        // For a part with a leading dot, the dot is removed and the pair is then
                        // built as for a part without a dot.
                        if (point == 0)
                        {
                            // Remove the point before the extension.
                            if (currentExtension.StartsWith("."))
                                currentExtension = currentExtension.Substring(1);
                        }
                        if (point > 0)
                            extension += currentExtension;
                        else
                            extension += string.Format(ApplicationObject.GetLocale("SOLVETRA.ini", "00000215", "{0} Dateien (*.{0})|*.{0}|"), currentExtension);
                        // Parts are joined with a separator; built pairs already end in |, and
                        // the "||" this leaves is replaced below.
                        if (i < extensions.Length - 1)
                            extension += "|";
                    }
                }


                # region Show dialog
                if (openDialog)
                {
                    // The all-files entry is appended only when it is not already the whole
                    // filter, so it never appears twice.
                    if (extension != ApplicationObject.GetLocale("SOLVETRA.ini", "00000219", "Alle Dateien (*.*)|*.*"))
                        extension += ApplicationObject.GetLocale("SOLVETRA.ini", "00000220", "|Alle Dateien (*.*)|*.*");

                    OpenFileDialog dlgOpen = new OpenFileDialog();
                    if (title != null)
                        dlgOpen.Title = title;

                    // Replaces ||, we need | only as a seperate character
                    extension = extension.Replace("||", "|");

                    // A filter with an odd number of | separated parts makes the Filter setter
                    // throw, and the catch below then returns null.
                    dlgOpen.Filter = extension;
                    if (initialDirectory != null && initialDirectory.Length > 0 && Directory.Exists(initialDirectory))
                        dlgOpen.InitialDirectory = initialDirectory;

                    // Show dialog and get result if OK is pressed.
                    if (dlgOpen.ShowDialog(parentWindow) == DialogResult.OK)
                    {
                        // lastDirectory keeps the trailing backslash: C:\a\b.txt gives C:\a\.
                        int lastSlash = dlgOpen.FileName.LastIndexOfAny(new char[] { '\\', '/' });
                        lastDirectory = dlgOpen.FileName.Substring(0, lastSlash + 1);
                        return dlgOpen.FileName;
                    }
                    else
                        return null;
                }
                else
                {
                    SaveFileDialog dlgSave = new SaveFileDialog();
                    if (title != null)
                        dlgSave.Title = title;

                    if (initialFilename != null)
                        dlgSave.FileName = initialFilename;

                    // Doubled, leading and trailing separators are removed because the Filter
                    // setter rejects empty parts.
                    dlgSave.Filter = extension.Replace("||", "|").Trim('|');
                    if (initialDirectory != null && initialDirectory.Length > 0 && Directory.Exists(initialDirectory))
                        dlgSave.InitialDirectory = initialDirectory;

                    // Show dialog and get result if OK is pressed.
                    if (dlgSave.ShowDialog(parentWindow) == DialogResult.OK)
                    {
                        int lastSlash = dlgSave.FileName.LastIndexOfAny(new char[] { '\\', '/' });
                        lastDirectory = dlgSave.FileName.Substring(0, lastSlash + 1);
                        return dlgSave.FileName;
                    }
                    else
                        return null;
                }
            # endregion
            }
            catch (Exception)
            {
                // Any failure, including an invalid filter string, is reported to the caller the
                // same way as a cancel.
                return null;
            }
        }

        # endregion
        # endregion
    }
}
