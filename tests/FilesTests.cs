using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using FileSystemWatcherManager = SOLVETRA.IO.FileSystemWatcherManager;
using Search = SOLVETRA.IO.Search;
using SearchDirectory = SOLVETRA.IO.SearchDirectory;
using SOLVETRA.IO.Parsers;
using Xunit;
using static Tests.Folders;

namespace Tests
{
    public class FilesTests
    {
        [Fact]
        public void CsvReadsHeaderQuotedFieldsCommentsAndTrailingEmptyField()
        {
            string file = Path.Combine(NewFolder(), "data.csv");
            // A comment line, the header, a quoted field holding the separator and doubled quotes,
            // and a row ending in the separator.
            File.WriteAllText(file, "# comment\r\na;b;c\r\n1;\"x;\"\"y\"\"\";3\r\n4;5;\r\n");
            CSVFile csv = new CSVFile(file, false, ";", true, false);
            csv.AddCommentTag("#");
            Assert.True(csv.ReadInFile(null, true, true, false));
            // Inside quotes the separator is kept and each doubled quote becomes one.
            Assert.Equal(new[] { "1", "x;\"y\"", "3" }, csv.Data[0]);
            // A trailing separator yields an empty last field rather than a shorter row.
            Assert.Equal(new[] { "4", "5", "" }, csv.Data[1]);
            // Neither the comment nor the header is counted as data.
            Assert.Equal(2, csv.Data.Count);
            csv.Shutdown();
        }

        [Fact]
        public void CsvHeaderSplitsOnTheSeparatorInReadWriteMode()
        {
            string file = Path.Combine(NewFolder(), "data.csv");
            File.WriteAllText(file, "//x\na,b;c\n");
            CSVFile csv = new CSVFile(file, true, ",", false, false);
            csv.AddCommentTag("//");
            // Only the given separator splits; the semicolon stays in the field.
            Assert.Equal(new[] { "a", "b;c" }, csv.ReadFileHeader(false));
            csv.Shutdown();
            // A file that does not exist gives a null header.
            Assert.Null(new CSVFile(Path.Combine(NewFolder(), "none.csv"), true, ",", false, false).ReadFileHeader(false));
        }

        [Fact]
        public void WatchedFolderReportsAChangedFile()
        {
            string dir = NewFolder();
            string file = Path.Combine(dir, "hands.txt");
            File.WriteAllText(file, "a");
            FileSystemWatcherManager watcher = new FileSystemWatcherManager();
            ManualResetEvent changed = new ManualResetEvent(false);
            string reported = null;
            // The handler returns an hour from now, and the file is then expected to be blocked.
            watcher.FileChanged = delegate (string path, string changedFile, ref int blockedSeconds)
            {
                reported = changedFile;
                changed.Set();
                return DateTime.Now.AddHours(1);
            };
            Assert.True(watcher.AddDirectory(dir, true));
            // Lets the watcher start before the write, which it would otherwise miss.
            Thread.Sleep(300);
            File.AppendAllText(file, "bc");
            Assert.True(changed.WaitOne(10000));
            Assert.Equal(file, reported);
            // Polled for up to 5 s (100 × 50 ms), since the block may be set on the watcher's
            // thread after the handler returns.
            for (int i = 0; i < 100 && !watcher.IsBlocked(file); i++)
                Thread.Sleep(50);
            Assert.True(watcher.IsBlocked(file));

            // A burst of new files, whose events come on several threads at once, is reported once each.
            ConcurrentDictionary<string, int> created = new ConcurrentDictionary<string, int>();
            // Cleared so the new files' writes do not reach the first handler.
            watcher.FileChanged = null;
            watcher.FileCreated = delegate (string path, string newFile, ref int blockedSeconds)
            {
                created.AddOrUpdate(newFile, 1, (name, count) => count + 1);
                return DateTime.Now;
            };
            for (int i = 0; i < 100; i++)
                File.WriteAllText(Path.Combine(dir, "new" + i + ".txt"), "n");
            // Polls for up to 10 s (200 × 50 ms) until all 100 files are seen.
            for (int i = 0; i < 200 && created.Count < 100; i++)
                Thread.Sleep(50);
            // Stopped before counting so no late event changes the tallies.
            watcher.Stop();
            Assert.Equal(100, created.Count);
            Assert.All(created.Values, count => Assert.Equal(1, count));
            Assert.True(created.ContainsKey(Path.Combine(dir, "new0.txt")));
        }

        [Fact]
        public void WatcherBlocksUnblocksAndComparesSizes()
        {
            string file = Path.Combine(NewFolder(), "f.txt");
            File.WriteAllText(file, "a");
            FileSystemWatcherManager watcher = new FileSystemWatcherManager();
            // A file the watcher has not recorded counts as changed.
            Assert.True(watcher.IsChanged(file));
            Assert.True(watcher.AddFileIfNotExisting(file));
            Assert.False(watcher.IsChanged(file));
            Assert.False(watcher.IsBlocked(file));
            Assert.True(watcher.BlockFile(file));
            Assert.True(watcher.IsBlocked(file));
            Assert.True(watcher.UnblockFile(file));
            Assert.False(watcher.IsBlocked(file));
            // The size goes from 1 to 2 bytes, which makes the file changed again.
            File.AppendAllText(file, "b");
            Assert.True(watcher.IsChanged(file));
        }

        /// <summary>
        /// Sorts in place, since the threaded search finds files in no fixed order.
        /// </summary>
        private static string[] Sorted(string[] files)
        {
            System.Array.Sort(files);
            return files;
        }

        [Fact]
        public void SynchronousAndThreadedSearchFindTheFilesTheFilterAccepts()
        {
            string dir = NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            foreach (string name in new[] { "a.txt", "b.log", "sub/c.txt", "sub/skip.txt" })
                File.WriteAllText(Path.Combine(dir, name), name);
            // b.log fails the *.txt type and sub/skip.txt is rejected by the filter, leaving two
            // files.
            string[] wanted = { Path.Combine(dir, "a.txt"), Path.Combine(dir, "sub/c.txt") };
            List<string> types = new List<string> { "*.txt" };
            Search.WantedFileHandlerDelegate filter = delegate (string file, ref object result)
            {
                return file.EndsWith("skip.txt") ? Search.WantedFileResult.FileNotWanted : Search.WantedFileResult.FileWanted;
            };

            Search search = new Search();
            search.WantedFileHandler = filter;
            Assert.Equal(2, search.EnumerateFiles(dir, ref types, true));
            Assert.Equal(wanted, Sorted(search.FoundFiles));
            // A file the filter rejects lands in DefectiveFiles; b.log never matched the type, so
            // it is not there.
            Assert.Equal(new[] { Path.Combine(dir, "sub/skip.txt") }, search.DefectiveFiles);

            Search threaded = new Search();
            ManualResetEvent done = new ManualResetEvent(false);
            threaded.WantedFileHandler = filter;
            threaded.SearchIsDoneHandler = delegate { done.Set(); };
            // The list overload searches on another thread and reports through
            // SearchIsDoneHandler.
            threaded.EnumerateFiles(new List<SearchDirectory> { new SearchDirectory(dir, true) }, ref types);
            Assert.True(done.WaitOne(10000));
            Assert.Equal(wanted, Sorted(threaded.FoundFiles));
        }

        [Fact]
        public void SearchStopsAtAFoundFileKeepingItAndOnCancel()
        {
            string dir = NewFolder(), dir2 = NewFolder();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir2, "b.txt"), "b");
            List<string> types = new List<string> { "*.txt" };
            List<SearchDirectory> both = new List<SearchDirectory> { new SearchDirectory(dir, false), new SearchDirectory(dir2, false) };
            Search search = new Search();
            ManualResetEvent done = new ManualResetEvent(false);
            search.SearchIsDoneHandler = delegate { done.Set(); };
            // Returning true stops the search at the first file, which is kept, so dir2 is never
            // reached.
            search.FoundFileHandler = delegate (string path, Search.WantedFileResult result, ref object file, ref object found) { return true; };
            search.EnumerateFiles(both, ref types);
            Assert.True(done.WaitOne(10000));
            Assert.True(search.FileFound);
            Assert.Equal(new[] { Path.Combine(dir, "a.txt") }, search.FoundFiles);

            done.Reset();
            search.FoundFileHandler = null;
            // With no handler both folders are searched, in list order.
            search.EnumerateFiles(both, ref types);
            Assert.True(done.WaitOne(10000));
            Assert.Equal(new[] { Path.Combine(dir, "a.txt"), Path.Combine(dir2, "b.txt") }, search.FoundFiles);

            List<string> calls = new List<string>();
            ManualResetEvent stopped = new ManualResetEvent(false);
            Search cancelled = new Search();
            cancelled.SearchIsCancelledHandler = delegate (bool cancel) { calls.Add("cancel " + cancel); if (cancel) stopped.Set(); return true; };
            cancelled.SearchIsDoneHandler = delegate { calls.Add("done"); };
            cancelled.EnumerateFiles(new List<SearchDirectory> { new SearchDirectory(dir, false) }, ref types);
            Assert.True(stopped.WaitOne(10000));
            // Gives a late done or cancel call time to show in calls.
            Thread.Sleep(200);
            // No done call follows the cancel.
            Assert.Equal(new[] { "cancel False", "cancel False", "cancel True" }, calls);
            Assert.Null(cancelled.FoundFiles);
        }

        [Fact]
        public void IconArchiveIsWrittenPlainThenEncryptionThrows()
        {
            string dir = NewFolder();
            File.WriteAllBytes(Path.Combine(dir, "a.ico"), new byte[] { 1, 2, 3 });
            File.WriteAllBytes(Path.Combine(dir, "bc.ico"), new byte[] { 4, 5 });
            SOLVETRA.Icons.Manager icons = new SOLVETRA.Icons.Manager();
            icons.AddIcon(Path.Combine(dir, "a.ico"));
            icons.AddIcon(Path.Combine(dir, "bc.ico"));
            Assert.Equal("bc", icons.GetIconName(1));
            string archive = Path.Combine(dir, "icons.dat");
            // The archive is written plain before the throw; its bytes are checked below.
            Assert.Throws<NotSupportedException>(() => icons.SaveIconData(archive));

            MemoryStream expected = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(expected);
            // Per icon: name length, name bytes, data offset, data size; then 0 and the data back
            // to back. The index is 13 + 14 + 4 = 31 bytes, so a starts at 31 and bc at 31 + 3 =
            // 34.
            writer.Write(1); writer.Write((byte)'a'); writer.Write(31); writer.Write(3);
            writer.Write(2); writer.Write((byte)'b'); writer.Write((byte)'c'); writer.Write(34); writer.Write(2);
            writer.Write(0); writer.Write(new byte[] { 1, 2, 3, 4, 5 });
            Assert.Equal(expected.ToArray(), File.ReadAllBytes(archive));

            // Reading the archive back gives no icon for these three bytes.
            Assert.Null(new SOLVETRA.Icons.Manager(archive).GetIcon("a", 16, 16));
        }

        [Fact]
        public void NextFreeFilenameAndShortenedPath()
        {
            string dir = NewFolder();
            string file = Path.Combine(dir, "a.txt");
            Assert.Equal(file, SOLVETRA.IO.Path.GetNextFreeFilename(file));
            File.WriteAllText(file, "");
            File.WriteAllText(Path.Combine(dir, "a(1).txt"), "");
            // a.txt and a(1).txt exist, so the next free name is a(2).txt.
            Assert.Equal(Path.Combine(dir, "a(2).txt"), SOLVETRA.IO.Path.GetNextFreeFilename(file));
            // Three digits with "_" give a_001, counting from 1.
            Assert.Equal(Path.Combine(dir, "a_001.txt"), SOLVETRA.IO.Path.GetNextFreeFilename(file, 3, "_", ""));
            string old = Directory.GetCurrentDirectory();
            // Restored in finally so later tests keep their current directory.
            Directory.SetCurrentDirectory(dir);
            // A bare name comes back with a "." folder.
            try { Assert.Equal(Path.Combine(".", "a(2).txt"), SOLVETRA.IO.Path.GetNextFreeFilename("a.txt")); }
            finally { Directory.SetCurrentDirectory(old); }
            // Names in the list count as taken.
            Assert.Equal("a(1).txt", SOLVETRA.IO.Path.GetNextFreeFilename("a.txt", new List<string> { "a.txt" }));

            // The result is exactly 19 characters: C:\ (3), ...\ (4), ccc\ (4), file.txt (8).
            Assert.Equal(@"C:\...\ccc\file.txt", SOLVETRA.IO.Path.GetShortenedPath(@"C:\aaa\bbb\ccc\file.txt", 19));
            // At 13 characters the path already fits and is left unchanged.
            Assert.Equal(@"C:\a\file.txt", SOLVETRA.IO.Path.GetShortenedPath(@"C:\a\file.txt", 19));
        }
    }
}
