using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SOLVETRA.IO
{
    /// <summary>
    /// One search root, together with whether its subdirectories are searched too.
    /// </summary>
    public class SearchDirectory
    {
        private string path;
        private bool doRecursiveSearch;

        public SearchDirectory(string path, bool doRecursiveSearch)
        {
            this.path = path;
            this.doRecursiveSearch = doRecursiveSearch;
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public bool DoRecursiveSearch
        {
            get { return doRecursiveSearch; }
            set { doRecursiveSearch = value; }
        }
    }

    /// <summary>
    /// Searches for files in a directory. 
    /// </summary>
    public class Search
    {
        public delegate void CurrentDirectoryNameHandlerDelegate(string currentDirectory);
        public delegate void CurrentFileNameHandlerDelegate(string currentFile);
        /// <summary>
        /// Returning true marks the file as found, which stops the whole search.
        /// </summary>
        public delegate bool FoundFileDelegate(string path, WantedFileResult result, ref object returnObject, ref object returnResult);
        /// <summary>
        /// Called with false to ask whether the search should stop, and with true to report that it
        /// did stop.
        /// </summary>
        public delegate bool SearchIsCancelledDelegate(bool cancel);
        public delegate void SearchIsDoneDelegate();
        public delegate WantedFileResult WantedFileHandlerDelegate(string file, ref object resultObject);

        /// <summary>
        /// Holds every file the wanted handler did not accept, including FileNotWanted and
        /// FileDefect. It is recreated on each threaded search.
        /// </summary>
        private List<string> defectiveFiles = new List<string>();

        public List<string> DefectiveFiles
        {
            get { return defectiveFiles; }
            set { defectiveFiles = value; }
        }


        /// <summary>
        /// Result of the subfunction WantedFileHandlerDelegate.
        /// </summary>
        public enum WantedFileResult
        {
            /// <summary>
            /// File is wanted.
            /// </summary>
            FileWanted,

            /// <summary>
            /// File is not wanted.
            /// </summary>
            FileNotWanted,
            /// <summary>
            /// File is wanted but has an defect.
            /// </summary>
            FileDefect,

            /// <summary>
            /// File had an defect but was repaired by the handler.
            /// </summary>
            FileRepaired
        }

        # region Properties
        # region FileFound

        /// <summary>
        /// Reset when a threaded search starts.
        /// </summary>
        private bool fileFound = false;
        /// <summary>
        /// Gets or sets the flag which indicates if the file was found. This
        /// will break the searching.
        /// </summary>
        public bool FileFound
        {
            get
            {
                return fileFound;
            }
            set
            {
                fileFound = value;
            }
        }

        # endregion
        # region FoundFiles

        /// <summary>
        /// Holds the result of the last EnumerateFiles call until DoSearch stores the combined list
        /// when it finishes.
        /// </summary>
        private string[] foundFiles;
        /// <summary>
        /// Gets an array of full paths to the found filenames.
        /// </summary>
        public string[] FoundFiles
        {
            get { return foundFiles; }
        }

        # endregion
        # region FoundFileHandler

        private FoundFileDelegate foundFileHandler;
        /// <summary>
        /// Gets or sets the handler for files which the user searches for.
        /// </summary>
        public FoundFileDelegate FoundFileHandler
        {
            get { return foundFileHandler; }
            set { foundFileHandler = value; }
        }

        /// <summary>
        /// Handler to inform when the searching is done.
        /// </summary>
        private SearchIsDoneDelegate searchIsDoneHandler;
        public SearchIsDoneDelegate SearchIsDoneHandler
        {
            get { return searchIsDoneHandler; }
            set { searchIsDoneHandler = value; }
        }

        /// <summary>
        /// Handler to call if the user cancelled the search process.
        /// </summary>

        private SearchIsCancelledDelegate searchIsCancelledHandler;
        /// <summary>
        /// Gets or sets the handler to call if the user cancelled the search process.
        /// </summary>
        public SearchIsCancelledDelegate SearchIsCancelledHandler
        {
            get { return searchIsCancelledHandler; }
            set { searchIsCancelledHandler = value; }
        }

        private WantedFileHandlerDelegate wantedFileHandler;
        /// <summary>
        /// WantedFileHandler is a subfunction from EnumerateFiles. The function is called for each checked
        /// file by the user and the results usually indicates if the file should be given to the object or not. 
        /// In the case of "FileWanted" the file is send to the FoundFileDelegate for further actions.
        /// 
        /// Here is an example method:
        /// public Search.WantedFileResult FileExists(string file, ref object resultObject) 
        /// {
        ///     if ( !File.Exists ( file ) )
        ///         return Search.WantedFileResult.FileNotWanted;
        ///     resultObject = file;
        ///     return Search.WantedFileResult.FileWanted;
        /// }
        /// </summary>
        public WantedFileHandlerDelegate WantedFileHandler
        {
            get { return wantedFileHandler; }
            set { wantedFileHandler = value; }
        }

        # endregion
        # region CurrentDirectoryNameHandler

        private CurrentDirectoryNameHandlerDelegate currentDirectoryNameHandler;
        /// <summary>
        /// Gets or sets the handler for reading the name of the current directory.
        /// </summary>
        public CurrentDirectoryNameHandlerDelegate CurrentDirectoryNameHandler
        {
            get { return currentDirectoryNameHandler; }
            set { currentDirectoryNameHandler = value; }
        }

        # endregion

        private CurrentFileNameHandlerDelegate currentFileNameHandler;
        /// <summary>
        /// Gets or sets the handler for reading the name of the current file.
        /// </summary>
        public CurrentFileNameHandlerDelegate CurrentFileNameHandler
        {
            get { return currentFileNameHandler; }
            set { currentFileNameHandler = value; }
        }
        # endregion

        /// <summary>
        /// Creates a new instance of search class.
        /// </summary>
        public Search() { }

        private List<string> searchedDirectories = new List<string>();
        /// <summary>
        /// Only one search thread is tracked, so starting another search replaces the reference to
        /// the earlier thread.
        /// </summary>
        private Thread searchThread;
        private List<SearchDirectory> directories;
        private List<string> types;



        /// <summary>
        /// Aborts the current searching process, if exists.
        /// </summary>
        public void AbortSearch()
        {
            // Thread.Abort raises ThreadAbortException inside the search, which can interrupt a
            // callback midway.
            if (searchThread != null)
            {
                try
                {
                    if (searchThread.IsAlive)
                        searchThread.Abort();
                }
                catch (Exception)
                {
                    // When the searching is done no more thread
                    // will come ...
                }
            }
        }

        /// <summary>
        /// Runs on the search thread, so every callback is invoked off the UI thread and must
        /// marshal to it before touching controls.
        /// </summary>
        public void DoSearch()
        {
            string[] allFiles = null;
            for (int i = 0; i < directories.Count; ++i)
            {
                SearchDirectory directory = directories[i];
                // EnumerateFiles overwrites foundFiles, so the results for each directory must be
                // taken before the next loop pass.
                int foundFilesCount = EnumerateFiles(directory.Path, ref types, directory.DoRecursiveSearch);
                if (foundFilesCount > 0)
                    allFiles = String.Join(allFiles, foundFiles);

                if (SearchIsCancelledHandler != null)
                {
                    if (SearchIsCancelledHandler(false))
                    {
                        // On cancel, the handler is called with true and the method returns
                        // without calling the done handler.
                        SearchIsCancelledHandler(true);
                        return;
                    }
                }

                if (FileFound)
                    break;
            }

            // foundFiles is set only after every directory has been searched, or after the search
            // broke out early because a file was found.
            foundFiles = allFiles;

            if (SearchIsDoneHandler != null)
                SearchIsDoneHandler();
        }

        /// <summary>
        /// Gets the all filenames in the given directory and in all sub directories 
        /// that match the wanted filename. The function will add the found file
        /// to the FoundFiles property of the Search class.
        /// </summary>
        /// <param name="startDirectory">Search start directory. The function only 
        /// searchs in the given directory and not in the base directory.</param>
        /// <param name="searchedTypes">Extensions for searching. This complies
        /// windows convention, so "*.txt" will find all text files and "" (nothing) all
        /// files in the directory.</param>
        /// <param name="searchRecursive">Specifies if the function will search
        /// in the subdirectories. If the value is true, the search goes 
        /// over all subdirectories.</param>
        /// <returns>The number of found files.</returns>
        public int EnumerateFiles(string startDirectory, ref List<string> searchedTypes, bool searchRecursive)
        {
            // LoadFiles returns null on cancel or on a directory searched earlier, and each of
            // these counts as zero here.
            foundFiles = LoadFiles(startDirectory, ref searchedTypes, searchRecursive);
            if (foundFiles == null)
                return 0;
            else
                return foundFiles.Length;
        }

        public void EnumerateFiles(List<SearchDirectory> directories, ref List<string> searchedTypes)
        {
            // The visited list is shared across all roots, so a directory reachable from two roots
            // is searched once.
            searchedDirectories = new List<string>();
            defectiveFiles = new List<string>();
            fileFound = false;
            this.directories = directories;
            this.types = searchedTypes;

            // Start searching.
            searchThread = new Thread(new ThreadStart(DoSearch));
            // Returns at once. Completion is reported only through SearchIsDoneHandler.
            searchThread.Start();
        }

        /// <summary>
        /// Returns the matching files under startDirectory (on a found file or an error, those
        /// collected so far), or null when the search is cancelled or startDirectory was already
        /// visited.
        /// </summary>
        private string[] LoadFiles(string startDirectory, ref List<string> searchedTypes, bool searchRecursive)
        {
            if (SearchIsCancelledHandler != null)
            {
                if (SearchIsCancelledHandler(false))
                    return null;
            }

            // Don't search already searched directories.
            if (searchedDirectories.Contains(startDirectory))
                return null;

            // Dir is now searched, add it.
            searchedDirectories.Add(startDirectory);
            if (currentDirectoryNameHandler != null)
                currentDirectoryNameHandler(startDirectory);

            List<string> all = new List<string>();
            try
            {
                List<string> recursiveSearchedDirectories = new List<string>();

                List<string> interestedFiles = new List<string>();

                // A file that matches several patterns is reported once per pattern.
                foreach (string type in searchedTypes)
                {
                    // Get the files in this directory ...
                    string[] matchingFiles = Directory.GetFiles(startDirectory, type);

                    for (int j = 0; j < matchingFiles.Length; ++j)
                    {
                        if (currentFileNameHandler != null)
                            currentFileNameHandler(System.IO.Path.GetFileName(matchingFiles[j]));

                        // Check whether the user wants the file.
                        Search.WantedFileResult wantedResult = WantedFileResult.FileNotWanted;
                        object wantedFileObject = null;
                        // With no wanted handler set, every listed file counts as wanted.
                        if (WantedFileHandler != null)
                            wantedResult = WantedFileHandler(matchingFiles[j], ref wantedFileObject);
                        else
                            wantedResult = Search.WantedFileResult.FileWanted;

                        // FileRepaired files are passed on in the same way as FileWanted files.
                        if (wantedResult == WantedFileResult.FileWanted || wantedResult == WantedFileResult.FileRepaired)
                        {
                            interestedFiles.Add(matchingFiles[j]);

                            if (FoundFileHandler != null)
                            {
                                object wantedFileResult = null;
                                // A handler exception is logged and the search continues with the
                                // next file.
                                try
                                {
                                    if (FoundFileHandler(matchingFiles[j], wantedResult, ref wantedFileObject, ref wantedFileResult))
                                    {
                                        FileFound = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Debug.Log.Write(ex);
                                }
                            }
                        }
                        else
                            defectiveFiles.Add(matchingFiles[j]);

                        if (FileFound)
                            return interestedFiles.ToArray();
                        // Cancel the searching? The user know it ...
                        if (SearchIsCancelledHandler != null && SearchIsCancelledHandler(false))
                            return null;
                    }
                }
                all.AddRange(interestedFiles);

                // Go into child dirs.
                if (searchRecursive)
                {
                    string[] childDirs = Directory.GetDirectories(startDirectory);
                    for (int childDirIndex = 0; childDirIndex < childDirs.Length; ++childDirIndex)
                    {
                        // This list is never filled, so every child directory passes this check;
                        // repeat visits are stopped by the searchedDirectories check in the call
                        // itself.
                        if (!recursiveSearchedDirectories.Contains(childDirs[childDirIndex]))
                        {
                            string[] childDirFiles = LoadFiles(childDirs[childDirIndex], ref searchedTypes, searchRecursive);
                            if (childDirFiles != null)
                                all.AddRange(childDirFiles);
                            // A found file stops the search with the files collected so far.
                            if (FileFound)
                                return all.ToArray();
                        }
                    }
                }
                return all.ToArray();
            }
            catch (Exception ex)
            {
                Debug.Log.Write(ex);
            }
            return all.ToArray();
        }

    }

    /// <summary>
    /// A cached item, together with the size and last-access time that describe it.
    /// </summary>
    public class CacheObject
    {
        public enum CacheObjectType
        {
            Text,
            Bitmap
        }

        private string filename;
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        private CacheObjectType fileType;
        public CacheObjectType FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        private long fileSize;
        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        private DateTime lastAccess;
        public DateTime LastAccess
        {
            get { return lastAccess; }
            set { lastAccess = value; }
        }

        private object data;
        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        public CacheObject()
        {
        }
    }
}
