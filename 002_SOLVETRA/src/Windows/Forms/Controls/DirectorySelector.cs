/*
 * Lets the user pick a directory from a drop-down of up to ten recently used paths, or through a
 * button that opens a folder browser. SetInitialDirectories loads the recent paths from HKCU
 * values named after a key prefix. They are kept in a list ordered by a recency counter, copied
 * into the combo box by UpdateCombobox, and written back under renumbered names when the control
 * is disposed. Setting SelectedDirectory, picking a combo entry and choosing a folder all go
 * through AddRecentDirectory, which moves the path to the front. Only the folder browser raises
 * PathChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


using System.Text.RegularExpressions;
// for RegexOptions
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Columns;



namespace SOLVETRA.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for DirectorySelector.
    /// </summary>
    public class DirectorySelector : System.Windows.Forms.UserControl
    {
        public delegate void PathChangedDelegate(string in_sNewPath);

        /// <summary>
        /// Backing delegate for PathChanged. The constructor adds an empty handler, so it is never
        /// null when the button handler invokes it.
        /// </summary>
        private PathChangedDelegate onPathChanged;

        private string initialDirectory;

        /// <summary>
        /// Last directory accepted by the SelectedDirectory setter. It stays empty until an
        /// existing directory is assigned.
        /// </summary>
        private string workingDir = "";

        /// <summary>
        /// Set only by SetInitialDirectories. While either is null, WriteToRegistry writes nothing.
        /// </summary>
        private string registryPath;
        private string registryKey;

        private System.Windows.Forms.Button buttonZielVerzeichnisWaehlen;
        private ComboBoxEdit comboBoxDirectories;
        private System.ComponentModel.Container components = null;


        /// <summary>
        /// A recent path with its recency rank: 0 is the most recent, and larger numbers are older.
        /// Sorting uses this rank, not the path text.
        /// </summary>
        private class RecentDirectory : IComparable
        {
            private string directory;

            public string Directory
            {
                get { return directory; }
                set { directory = value; }
            }
            private int index;

            public int Index
            {
                get { return index; }
                set { index = value; }
            }

            public RecentDirectory(int index, string directory)
            {
                this.directory = directory;
                Index = index;
            }

            public int CompareTo(object obj)
            {
                RecentDirectory other = (RecentDirectory)obj;
                return Index - other.Index;
            }


        }
        /// <summary>
        /// Recent paths in no fixed order between calls. UpdateCombobox and WriteToRegistry sort it
        /// before using positions.
        /// </summary>
        List<RecentDirectory> recentDirectories = new List<RecentDirectory>();

        /// <summary>
        /// Set while the combo's own selection handler assigns SelectedDirectory, so that selection
        /// events raised during that assignment return at once instead of re-entering.
        /// </summary>
        bool skipChanges = false;

        public event PathChangedDelegate PathChanged
        {
            add { onPathChanged += value; }
            remove { onPathChanged -= value; }

        }

        public string InitialDirectory
        {
            get { return initialDirectory; }
            set { initialDirectory = value; }
        }

        public string SelectedDirectory
        {
            get { return workingDir; }
            // Paths that do not exist, including null, are ignored: the selection and history stay
            // as they were. This setter does not raise PathChanged.
            set
            {
                if (Directory.Exists(value))
                {
                    workingDir = value;
                    AddRecentDirectory(value, true);


                }
            }
        }



        public DirectorySelector()
        {
            InitializeComponent();
            PathChanged += delegate(string in_sNewPath) { };

        }

        public void SetInitialDirectories(string registryPath, string registryKey)
        {
            if (registryPath == null || registryKey == null)
                return;
            this.registryPath = registryPath;
            this.registryKey = registryKey;

            // Each value named registryKey plus an underscore plus a number becomes an entry, with
            // the number as its rank. For example, with key "Recent", values "Recent_0" and
            // "Recent_1" give ranks 0 and 1. The list is replaced, not merged.
            string[] keys = SOLVETRA.Windows.Forms.Registry.HKCUEnumerateAllKeys(registryPath);
            recentDirectories = new List<RecentDirectory>();
            if (keys != null)
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    if (keys[i].StartsWith(registryKey + "_"))
                    {
                        // The index is the text after registryKey and its underscore, so a key
                        // name may contain underscores itself.
                        string sIndex = keys[i].Substring(registryKey.Length + 1);
                        int index = SOLVETRA.String.ToInt32(sIndex);
                        string value = SOLVETRA.Windows.Forms.Registry.HKCUReadString(registryPath, keys[i]);
                        if (value != null)
                        {
                            recentDirectories.Add(new RecentDirectory(index, value));
                        }
                    }
                }
            }
            UpdateCombobox();
        }

        /// <summary>
        /// Ages every other entry by one and gives the matching entry rank 0, or adds a new one at
        /// rank 0. Example: ranks A0 B1 C2, then adding C gives A1 B2 C0, which sorts to C, A, B.
        /// The comparison is case-sensitive text equality.
        /// </summary>
        public void AddRecentDirectory(string directory, bool setAsActive)
        {
            int indexOfNewEntry = -1;
            for (int i = 0; i < recentDirectories.Count; i++)
            {
                if (recentDirectories[i].Directory == directory)
                {
                    // hier keine Eintrag hinzufügen
                    indexOfNewEntry = i;

                    recentDirectories[i].Index = 0;
                }
                else
                {
                    recentDirectories[i].Index = recentDirectories[i].Index + 1;

                }
            }
            if (indexOfNewEntry == -1)
            {
                recentDirectories.Add(new RecentDirectory(0, directory));
            }
            UpdateCombobox();
            // Setting SelectedItem can raise SelectedIndexChanged. That handler guards itself with
            // skipChanges.
            if (setAsActive)
            {
                comboBoxDirectories.SelectedItem = directory;

            }
        }

        /// <summary>
        /// Sorts by rank, so the newest path comes first, and drops everything past the tenth entry
        /// from the list itself. It then rebuilds the combo items in that order.
        /// </summary>
        private void UpdateCombobox()
        {
            comboBoxDirectories.Properties.Items.Clear();
            recentDirectories.Sort();

            // RemoveRange cuts the list to exactly ten, so this runs at most once.
            while (recentDirectories.Count > 10)
            {
                recentDirectories.RemoveRange(10, recentDirectories.Count - 10);

            }
            for (int i = 0; i < recentDirectories.Count; i++)
            {
                comboBoxDirectories.Properties.Items.Add(recentDirectories[i].Directory);
            }
        }

        private void buttonZielVerzeichnisWaehlen_Click(object sender, System.EventArgs e)
        {
            // View old selected Directory first
            string dir = GetSelectedPath();

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (Directory.Exists(dir))
            {
                folderBrowserDialog.SelectedPath = dir;

            }

            folderBrowserDialog.ShowDialog();
            // The button's DialogResult is Cancel, which would close a modal parent form.
            // Resetting it to None keeps the parent open.
            ParentForm.DialogResult = DialogResult.None;

            // The dialog result is not checked. A cancelled dialog keeps the preset path, which
            // normally equals SelectedDirectory and so changes nothing.
            if (folderBrowserDialog.SelectedPath.CompareTo("") != 0 && folderBrowserDialog.SelectedPath != SelectedDirectory)
            {
                SelectedDirectory = folderBrowserDialog.SelectedPath;
                onPathChanged(SelectedDirectory);
            }
        }

        private void textBoxZielVerzeichnis_Leave(object sender, System.EventArgs e)
        {
        }

        private void textBoxZielVerzeichnis_Enter(object sender, System.EventArgs e)
        {

        }

        private void textBoxZielVerzeichnis_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void DirectorySelector_EnabledChanged(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// Assigns candidates in rising priority: default path, stored path, working directory,
        /// then the result of GetNewerString if it differs from the stored path. The setter skips
        /// missing or null paths, so the last existing one wins. Every existing one also enters the
        /// history.
        /// </summary>
        public void SetInitialDirectory(
            ApplicationObject applicationObject,
            string defaultPath,
            string localPathModule,
            string localPathOption,
            string workingDirectory,
            string defaultPathModule,
            string defaultPathOption)
        {
            if (applicationObject == null)
            {
                return;
            }

            string lastStoredPath = null;
            if (localPathModule != null)
            {
                lastStoredPath = applicationObject.HKCUReadString(localPathModule, localPathOption, "");
            }

            this.SelectedDirectory = defaultPath;
            this.SelectedDirectory = lastStoredPath;
            this.SelectedDirectory = workingDirectory;

            string newerPath = applicationObject.GetNewerString(localPathModule, localPathOption, defaultPathModule, defaultPathOption);
            if (newerPath.CompareTo(lastStoredPath) != 0)
            {
                this.SelectedDirectory = newerPath;
            }
            this.InitialDirectory = SelectedDirectory;
        }

        public void SetInitialDirectory(string selectedDirectory)
        {
            SelectedDirectory = selectedDirectory;
        }

        /// <summary>
        /// Reads the combo's current item, not workingDir. The two can differ when the setter
        /// rejected a path.
        /// </summary>
        public string GetSelectedPath()
        {
            if (comboBoxDirectories.SelectedItem == null)
            {
                return null;
            }
            string dir = comboBoxDirectories.SelectedItem.ToString();
            if (dir == null)
            {
                return "";
            }
            else
            {
                return dir;
            }
        }

        /// <summary>
        /// Deletes every old prefixed value first, then writes the sorted list as registryKey_0,
        /// registryKey_1 and so on. Stored ranks are therefore compacted to positions, and stale
        /// higher numbers cannot remain.
        /// </summary>
        private void WriteToRegistry()
        {
            if (registryPath != null && registryKey != null)
            {
                string[] keys = SOLVETRA.Windows.Forms.Registry.HKCUEnumerateAllKeys(registryPath);
                if (keys != null)
                {
                    for (int i = 0; i < keys.Length; i++)
                    {

                        if (keys[i].StartsWith(registryKey + "_"))
                        {
                            SOLVETRA.Windows.Forms.Registry.HKCUDeleteValue(registryPath, keys[i]);

                        }
                    }
                }
                recentDirectories.Sort();
                for (int i = 0; i < recentDirectories.Count; i++)
                {
                    SOLVETRA.Windows.Forms.Registry.HKCUWrite(registryPath, registryKey + "_" + i, recentDirectories[i].Directory);

                }
            }

        }
        /// <summary>
        /// Shortens a path until it fits the width. It first collapses directories next to the last
        /// segment into "...", then cuts characters from the end. Example: C:\a\b\c\f becomes
        /// C:\a\b\...\f, then C:\a\...\f, then C:\...\f, then ...\f.
        /// </summary>
        private string GetShortenedText(string text, Graphics graphics, Font font, int width)
        {
            string shortenedText = text;
            string returnValue = null;
            if (shortenedText == null)
            {
                shortenedText = "";
            }
            shortenedText = shortenedText.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            string[] segments = shortenedText.Split(Path.DirectorySeparatorChar);
            List<string> parts = new List<string>();

            for (int i = 0; i < segments.Length; i++)
            {
                parts.Add(segments[i]);
            }
            // Each pass measures the joined parts. When "..." already sits before the last part,
            // the segment before it is removed; otherwise that segment becomes "...". The first
            // segment, such as a drive, can be removed too.
            while (true)
            {
                returnValue = "";

                for (int i = 0; i < parts.Count; i++)
                {
                    if (i > 0)
                    {
                        returnValue += Path.DirectorySeparatorChar;
                    }
                    returnValue += parts[i];
                }
                SizeF size = graphics.MeasureString(returnValue, font);
                float textWidth = size.Width;
                if (textWidth <= width)
                {
                    return returnValue;
                }
                else if (parts.Count <= 2)
                {
                    break;
                }
                else
                {
                    string directoryBeforeLast = parts[parts.Count - 2];
                    if (directoryBeforeLast.CompareTo("...") == 0)
                    {
                        parts.RemoveAt(parts.Count - 3);
                    }
                    else
                    {
                        parts[parts.Count - 2] = "...";
                    }
                }
            }

            // Reached when even two parts are too wide. Characters are dropped from the end until
            // the text fits, leaving an empty string if nothing does.
            while (returnValue.Length > 0)
            {
                returnValue = returnValue.Substring(0, returnValue.Length - 1);
                float textWidth = graphics.MeasureString(returnValue, font).Width;
                if (textWidth <= width)
                {
                    break;
                }
            }
            return returnValue;
        }

        private void comboBoxDirectories_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            
            
            Font drawFont = comboBoxDirectories.Font;
            
            // An index of -1 means there is no item to draw, so nothing is painted.
            if (e.Index >= 0)
            {
                 if ((e.State & DrawItemState.Focus) != 0)
                    e.Graphics.FillRectangle(Brushes.LightBlue, e.Bounds);
                else
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);

                string parameter = comboBoxDirectories.Properties.Items[e.Index].ToString();
                string shortenedParameter = GetShortenedText(parameter, e.Graphics, comboBoxDirectories.Font, e.Bounds.Width);
                // Drawn two pixels from the left at the item's top. The text is shortened to the
                // item width, but the full path stays in the combo items.
                e.Graphics.DrawString(shortenedParameter, drawFont, Brushes.Black, new Point(2, e.Bounds.Y));

            }


        }

        private void comboBoxDirectories_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (skipChanges)
            {
                return;
            }
            // Assigning SelectedDirectory re-sorts the items and sets SelectedItem again. The flag
            // stops that nested event from repeating this step.
            string newPath = comboBoxDirectories.SelectedItem.ToString();
            skipChanges = true;
            SelectedDirectory = newPath;
            skipChanges = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Persists the recent list on every dispose, before the child components are released.
            WriteToRegistry();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonZielVerzeichnisWaehlen = new System.Windows.Forms.Button();
            this.comboBoxDirectories = new ComboBoxEdit();
            this.SuspendLayout();
            // 
            // buttonZielVerzeichnisWaehlen
            // 
            this.buttonZielVerzeichnisWaehlen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZielVerzeichnisWaehlen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonZielVerzeichnisWaehlen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonZielVerzeichnisWaehlen.Location = new System.Drawing.Point(160, 0);
            this.buttonZielVerzeichnisWaehlen.Name = "buttonZielVerzeichnisWaehlen";
            this.buttonZielVerzeichnisWaehlen.Size = new System.Drawing.Size(27, 23);
            this.buttonZielVerzeichnisWaehlen.TabIndex = 1000;
            this.buttonZielVerzeichnisWaehlen.Text = "...";
            this.buttonZielVerzeichnisWaehlen.Click += new System.EventHandler(this.buttonZielVerzeichnisWaehlen_Click);
            // 
            // comboBoxDirectories
            // 
            this.comboBoxDirectories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDirectories.Location = new System.Drawing.Point(0, 0);
            this.comboBoxDirectories.Name = "comboBoxDirectories";
            this.comboBoxDirectories.Size = new System.Drawing.Size(154, 21);
            this.comboBoxDirectories.TabIndex = 0;
            this.comboBoxDirectories.SelectedIndexChanged += new System.EventHandler(this.comboBoxDirectories_SelectedIndexChanged);
            this.comboBoxDirectories.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxDirectories.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxDirectories_DrawItem);
            // 
            // DirectorySelector
            // 
            this.Controls.Add(this.comboBoxDirectories);
            this.Controls.Add(this.buttonZielVerzeichnisWaehlen);
            this.Name = "DirectorySelector";
            this.Size = new System.Drawing.Size(184, 22);
            this.EnabledChanged += new System.EventHandler(this.DirectorySelector_EnabledChanged);
            this.ResumeLayout(false);
        }
    }
}
