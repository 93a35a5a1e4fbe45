/*
 * Watches directories and their subfolders and hands file creations and changes to callbacks set
 * by the caller, using a list of processed files to filter out repeated events. Each event takes
 * the lock on that list. It skips files that are blocked or whose size matches the recorded one,
 * records the file, then calls FileCreated or FileChanged. The time the callback returns decides
 * what happens next: zero keeps the record, a time already reached drops it, and a later time
 * blocks the file until then. Start and Stop switch every watcher added so far on or off.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace SOLVETRA.IO
{
  public class FileSystemWatcherManager
  {
    /// <summary>
    /// Gets the watched root folder and the full path of the file, and returns a time that rules
    /// how later events for it are treated. It may set blockedSeconds, which is stored only when
    /// the returned time is in the future.
    /// </summary>
    public delegate DateTime FileChangedDelegate(string path, string file, ref Int32 blockedSeconds);

    private List<FileSystemWatcher> fileSystemWatchers = new List<FileSystemWatcher>();
    /// <summary>
    /// One record per file path, searched in order; every lookup acts on the first entry whose path
    /// string is exactly equal.
    /// </summary>
    private List<ProcessedFile> processedFiles = new List<ProcessedFile>();
    private FileChangedDelegate fileChanged = null;
    private FileChangedDelegate fileCreated = null;

    public FileChangedDelegate FileChanged
    {
      set
      {
        fileChanged = value;
      }
      get
      {
        return fileChanged;
      }
    }

    public FileChangedDelegate FileCreated
    {
      set
      {
        fileCreated = value;
      }
      get
      {
        return fileCreated;
      }
    }

    /// <summary>
    /// Clears all firectories. Stops listening for changes.
    /// </summary>
    public void ClearDirectories()
    {
      for (int i = 0; i < fileSystemWatchers.Count; i++)
      {
        // Events are switched off before the list is cleared, so dropped watchers stop calling
        // back.
        fileSystemWatchers[i].EnableRaisingEvents = false;
      }

      fileSystemWatchers.Clear();
    }

    public void ClearProcessedFiles()
    {
      processedFiles.Clear();
    }

    public void UnblockAllFiles()
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        processedFiles[i].Blocked = false;
      }
    }

    public bool UnblockFile(string filename)
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        if (processedFiles[i].Path == filename)
        {
          // Returns true only when the flag was actually set, and false for a tracked file that
          // was not blocked.
          if (processedFiles[i].Blocked)
          {
            processedFiles[i].Blocked = false;
            return true;
          }
          return false;
        }
      }
      return false;
    }

    public bool RemoveDirectory(string path)
    {
      for (int i = 0; i < fileSystemWatchers.Count; i++)
      {
        if (fileSystemWatchers[i].Path == path)
        {
          fileSystemWatchers[i].EnableRaisingEvents = false;
          fileSystemWatchers.RemoveAt(i);
          return true;
        }
      }
      return false;
    }

    public bool AddDirectory(string path, bool start)
    {
      // Paths are compared as plain strings, so the same folder written differently gets a second
      // watcher.
      if (!IsWatched(path))
      {
        FileSystemWatcher watcher = new FileSystemWatcher(path);
        // LastWrite is not in the filter, and IsChanged compares only size, so edits that keep the
        // file length are not processed. FileName is needed for Created events.
        watcher.NotifyFilter = NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Size | NotifyFilters.FileName;
        watcher.Changed += new FileSystemEventHandler(OnWatcher_Changed);
        watcher.Created += new FileSystemEventHandler(OnWatcher_Created);
        watcher.Deleted += new FileSystemEventHandler(OnWatcher_Deleted);
        watcher.IncludeSubdirectories = true;
        // With start false the watcher stays idle until Start is called.
        watcher.EnableRaisingEvents = start;
        fileSystemWatchers.Add(watcher);
        return true;
      }
      return false;
    }
    public bool IsWatched(string path)
    {
      for (int i = 0; i < fileSystemWatchers.Count; i++)
      {
        if (fileSystemWatchers[i].Path == path)
        {
          return true;
        }
      }
      return false;
    }

    public void Start()
    {
      EnableRaisingEvents(true);
    }

    public void Stop()
    {
      EnableRaisingEvents(false);
    }

    public bool FileExists(string path)
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        if (processedFiles[i].Path == path)
        {
          return true;
        }
      }
      return false;
    }

    public bool BlockFile(string path)
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        if (processedFiles[i].Path == path)
        {
          // The flag takes precedence over any unblock time in IsBlocked until UnblockFile or
          // UnblockAllFiles clears it; untracked paths are not added.
          processedFiles[i].Blocked = true;
          return true;
        }
      }
      return false;
    }

    public bool RemoveProcessedFile(string path)
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        if (processedFiles[i].Path == path)
        {
          processedFiles.RemoveAt(i);
          return true;
        }
      }
      return false;
    }

    public bool SetFileUnblockTime(string path, DateTime dateTime, int blockedSeconds)
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        if (processedFiles[i].Path == path)
        {
          processedFiles[i].DateTime = dateTime;
          processedFiles[i].BlockedSeconds = blockedSeconds;
          return true;
        }
      }
      return false;
    }

    public bool IsBlocked(string path)
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        if (processedFiles[i].Path == path)
        {
          if (processedFiles[i].Blocked)
          {
            return true;
          }

          // A zero time means the file is blocked with no end.
          if (processedFiles[i].DateTime.Ticks == 0)
          {
            return true;
          }
          // A time that has already passed falls through, and the result is false unless a later
          // entry matches.
          if (processedFiles[i].DateTime > System.DateTime.Now)
          {
            // BlockedSeconds caps how far ahead the block may reach. With the time 100 s away and
            // BlockedSeconds 30, 100 > 30 gives false; with BlockedSeconds 120 the file stays
            // blocked.
            if (processedFiles[i].BlockedSeconds != 0)
            {
              TimeSpan timeDiff = processedFiles[i].DateTime - System.DateTime.Now;

              if (timeDiff.TotalSeconds > processedFiles[i].BlockedSeconds)
              {
                return false;
              }
            }
            return true;
          }
        }
      }
      return false;
    }

    public bool IsChanged(string path)
    {
      long absPathFileSize = File.GetFileSize(path);

      for (int i = 0; i < processedFiles.Count; i++)
      {
        // Only a matching path with an equal size counts as unchanged, so an untracked file is
        // always reported as changed.
        if (processedFiles[i].Path == path && processedFiles[i].FileSize == absPathFileSize)
        {
          return false;
        }
      }

      return true;
    }

    public bool AddFileIfNotExisting(string path)
    {
      for (int i = 0; i < processedFiles.Count; i++)
      {
        if (processedFiles[i].Path == path)
        {
          // Refreshing the size here makes a later event with the same length count as unchanged.
          processedFiles[i].FileSize = File.GetFileSize(path);
          return false;
        }
      }

      // Stamped with the current time and not blocked, so IsBlocked treats the new entry as free
      // once that moment passes.
      ProcessedFile file = new ProcessedFile(path, false, System.DateTime.Now, File.GetFileSize(path), 0);
      processedFiles.Add(file);
      return true;
    }

    private void EnableRaisingEvents(bool enable)
    {
      for (int i = 0; i < fileSystemWatchers.Count; i++)
      {
        fileSystemWatchers[i].EnableRaisingEvents = enable;
      }
    }

    private void OnWatcher_Changed(object sender, FileSystemEventArgs e)
    {
      // Events arrive on several threads at once; one at a time keeps processedFiles whole.
      lock (processedFiles)
      {
        try
        {
          // Created events come here too and go to FileCreated.
          FileChangedDelegate handler = e.ChangeType == WatcherChangeTypes.Created ? FileCreated : FileChanged;
          if (handler == null) { return; }

          FileSystemWatcher fileSystemWatcher = (FileSystemWatcher)sender;

          if (IsBlocked(e.FullPath) || !IsChanged(e.FullPath))
          {
            return;
          }

          // Recording the file before the callback runs means its current size suppresses repeat
          // events while nothing else changes.
          AddFileIfNotExisting(e.FullPath);
          Int32 blockedSeconds = 0;
          DateTime dateTime = handler(fileSystemWatcher.Path, e.FullPath, ref blockedSeconds);

          // A time already reached removes the record, so the next event for this file is
          // processed whatever its size.
          if (dateTime.Ticks != 0 && dateTime <= System.DateTime.Now)
          {
            RemoveProcessedFile(e.FullPath);
          }
          else if (dateTime.Ticks != 0)
          {
            // A future time blocks further events for the file until then, subject to the
            // blockedSeconds cap in IsBlocked.
            SetFileUnblockTime(e.FullPath, dateTime, blockedSeconds);
          }
        }
        catch (Exception) { }
      }
    }

    private void OnWatcher_Created(object sender, FileSystemEventArgs e)
    {
      OnWatcher_Changed(sender, e);
    }

    /// <summary>
    /// Deletions leave the file's record in processedFiles.
    /// </summary>
    private void OnWatcher_Deleted(object sender, FileSystemEventArgs e)
    {
    }
  }
}
