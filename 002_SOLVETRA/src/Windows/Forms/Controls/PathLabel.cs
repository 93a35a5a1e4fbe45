/*
 * Path helpers for a Windows Forms program: a panel with double buffering on, a label that draws a
 * path shortened to fit its width, and a static Path class of string and file-system helpers.
 * PathLabel keeps its own text and repaints on each change; OnPaint folds middle folders into
 * "..." before it cuts characters, then places the result by TextAlign. The Path helpers wrap
 * System.IO.Path and Environment, probe the disk to choose between Windows and System folders, and
 * build numbered file names that avoid existing files or listed names.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace SOLVETRA {
  //-------------------------------------------------------------------------------
  #region Windows Namespace
  namespace Windows {
    //-------------------------------------------------------------------------------
    #region Forms Namespace
    namespace Forms {
      //-------------------------------------------------------------------------------
      #region Controls Namespace
      namespace Controls {
        /// <summary>
        /// Double buffering paints into an off-screen buffer before showing it, which reduces
        /// flicker when the panel is redrawn often.
        /// </summary>
        public class DoubleBufferedPanel : Panel {
          public DoubleBufferedPanel() : base() {
            DoubleBuffered = true;
          }
        }
        //-------------------------------------------------------------------------------
        public class PathLabel : Label {
          /// <summary>
          /// Text lives in this field instead of the base Label; OnPaint reads it and never calls
          /// base.OnPaint, so all drawing of the text comes from this class.
          /// </summary>
          string text = "";
          //-------------------------------------------------------------------------------
          [DescriptionAttribute("Display Text"), CategoryAttribute("Appearance")]
          public override string Text {
            get {
              return text;
            }
            set {
              text = value;
              // Repainting is what recomputes the shortened form, so without Invalidate a new path
              // would not show until something else redrew the control.
              Invalidate();
            }
          }
          //-------------------------------------------------------------------------------
          //-------------------------------------------------------------------------------
          protected override void OnPaint(PaintEventArgs e) {
            Graphics graphics = e.Graphics;
            Brush brush = new SolidBrush(ForeColor);
            string text = this.text;
            if (text == null) {
              text = "";
            }
            // Forward slashes become backslashes first, so mixed spellings split into the same
            // components; the joined string then uses the platform separator.
            text = text.Replace('/', '\\');
            string[] segments = text.Split('\\');
            List<string> list = new List<string>();
            for (int i = 0; i < segments.Length; i++) {
              list.Add(segments[i]);
            }
            string part;
            float length;

            // Each pass joins the components, measures them and stops once they fit; otherwise one
            // more folder is folded. For C:\a\b\c\file.txt the list goes [C:, a, b, c, file.txt] →
            // [C:, a, b, ..., file.txt] → [C:, a, ..., file.txt] → [C:, ..., file.txt], then the
            // character cut runs. The first and last components are kept.
            for (; ; ) {
              int index;
              part = "";
              for (index = 0; index < list.Count; index++) {
                if (index > 0) {
                  part = part + Path.DirectorySeparatorChar;
                }
                part = part + list[index];
              }
              SizeF size = graphics.MeasureString(part, Font);
              length = size.Width;
              if (length <= Width) {
                break;
              }
              // Folding is possible while a folder sits between the first component and "...";
              // with two or fewer components, or exactly [first, ..., last], nothing is left to
              // fold.
              if (list.Count > 3 || (list.Count == 3 && list[1].CompareTo("...") != 0)) {
                // The marker always sits just before the last component: the first fold replaces
                // that folder with "...", later folds delete the folder right before the marker.
                string beforeLast = list[list.Count - 2];
                if (beforeLast.CompareTo("...") == 0) {
                  list.RemoveAt(list.Count - 3);
                } else {
                  list[list.Count - 2] = "...";
                }
              } else {
                // When no component can go, characters are cut from the end until the text
                // fits or is empty.
                for (; ; ) {
                  if (part.Length <= 0) {
                    break;
                  }
                  part = part.Substring(0, part.Length - 1);
                  size = graphics.MeasureString(part, Font);
                  length = size.Width;
                  if (length <= Width) {
                    break;
                  }
                }
                // Leaving the outer loop here is needed: another pass would rebuild part from the
                // unchanged list and repeat the same cut without end.
                break;
              }
            }

            int xPos = 0;
            int yPos = 0;
            SizeF partSize = graphics.MeasureString(part, Font);
            int partWidth = (int)partSize.Width;
            SizeF lineSize = graphics.MeasureString(part, Font);
            int lineHeight = (int)lineSize.Height;
            Size clientSize = ClientSize;
            // Margins are the spare room around the text; a 200-pixel client width with 150-pixel
            // text gives widthMargin 50, so centered alignments draw at x = 25.
            int widthMargin = clientSize.Width - partWidth;
            int heightMargin = clientSize.Height - lineHeight;

            ContentAlignment alignment = TextAlign;
            switch (alignment) {
              case ContentAlignment.TopLeft:
                break;
              case ContentAlignment.TopCenter:
                xPos = widthMargin / 2;
                break;
              case ContentAlignment.TopRight:
                xPos = widthMargin;
                break;
              case ContentAlignment.MiddleLeft:
                yPos = heightMargin / 2;
                break;
              case ContentAlignment.MiddleCenter:
                xPos = widthMargin / 2;
                yPos = heightMargin / 2;
                break;
              case ContentAlignment.MiddleRight:
                xPos = widthMargin;
                yPos = heightMargin / 2;
                break;
              case ContentAlignment.BottomLeft:
                yPos = heightMargin;
                break;
              case ContentAlignment.BottomCenter:
                xPos = widthMargin / 2;
                yPos = heightMargin;
                break;
              case ContentAlignment.BottomRight:
                xPos = widthMargin;
                yPos = heightMargin;
                break;
            }
            graphics.DrawString(part, Font, brush, xPos, yPos);
            brush.Dispose();
          }
        }
      }
      #endregion
    }
    #endregion
  }
  #endregion

  //-------------------------------------------------------------------------------
  #region IO Namespace
  namespace IO {
    //-------------------------------------------------------------------------------
    public class Path {
      //-------------------------------------------------------------------------------
      public static string Combine(params string[] arguments) {
        if (arguments == null || arguments.Length == 0) {
          return null;
        }
        string path = arguments[0];
        for (int i = 1; i < arguments.Length; i++) {
          string trimmedArgument = arguments[i];
          // System.IO.Path.Combine returns the second argument alone when it is rooted, so one
          // leading slash or backslash is dropped: Combine(@"C:\data", @"\logs") gives
          // C:\data\logs instead of \logs.
          if (arguments[i].StartsWith("/") || arguments[i].StartsWith("\\")) {
            trimmedArgument = arguments[i].Substring(1);
          }
          path = System.IO.Path.Combine(path, trimmedArgument);
        }
        return path;
      }
      //-------------------------------------------------------------------------------
      public static string CombineWithApplicationStartupPath(params string[] arguments) {
        if (arguments == null || arguments.Length == 0) {
          return System.Windows.Forms.Application.StartupPath;
        }
        // Unlike Combine above, leading separators are kept here, so a rooted argument replaces
        // the startup folder and everything joined before it.
        string path = System.Windows.Forms.Application.StartupPath;
        for (int i = 0; i < arguments.Length; i++) {
          path = System.IO.Path.Combine(path, arguments[i]);
        }
        return path;
      }
      //-------------------------------------------------------------------------------
      public static string GetSystem32Path() {
        return Environment.GetFolderPath(Environment.SpecialFolder.System);
      }
      //-------------------------------------------------------------------------------
      public static string GetUserPath() {
        return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      }
      //-------------------------------------------------------------------------------
      public static string GetWindowsPath() {
        // Gets the System wide windows directory
        System.Text.StringBuilder winPath = new System.Text.StringBuilder(260);
        Win32.DLLImports.GetWindowsDirectory(winPath, winPath.Capacity);
        return winPath.ToString();
      }
      //-------------------------------------------------------------------------------
      public static string GetRunDLL32Path() {
        string rundll32Path = GetWindowsPath() + @"\rundll32.exe";
        // The Windows folder wins when the file exists there; otherwise the System folder path is
        // returned.
        if (!System.IO.File.Exists(rundll32Path)) {
          rundll32Path = GetSystem32Path() + @"\rundll32.exe";
        }
        return rundll32Path;
      }
      //-------------------------------------------------------------------------------
      public static string GetShell32Path() {
        string shell32Path = GetWindowsPath() + @"\shell32.dll";
        if (!System.IO.File.Exists(shell32Path)) {
          shell32Path = GetSystem32Path() + @"\shell32.dll";
        }
        return shell32Path;
      }
      //-------------------------------------------------------------------------------
      public static string GetValidPath(string[] paths) {
        // Candidates are tried in array order and the first existing directory wins; null means
        // none exists.
        for (int i = 0; i < paths.Length; i++) {
          if (System.IO.Directory.Exists(paths[i])) {
            return paths[i];
          }
        }
        return null;
      }
      //-------------------------------------------------------------------------------
      public static string GetShortenedPath(string path, int length) {
        // With C:\Users\me\Documents\report.txt and length 20: prefix C:\...\ has 7 characters,
        // report.txt brings it to 17, Documents\report.txt to 27, which reaches the limit, giving
        // C:\...\Documents\report.txt. The component that crosses the limit is still kept.
        if (path.Length > length) {
          string shortened = path.Substring(0, 3) + @"...\";
          string end = path.Substring(3);
          string final = string.Empty;
          string[] data = end.Split('\\');
          for (int i = data.Length - 1; i >= 0; i--) {
            final = final.Length == 0 ? data[i] : data[i] + @"\" + final;
            if (final.Length + shortened.Length >= length) {
              break;
            }
          }
          return shortened + final;
        }
        return path;
      }
      //-------------------------------------------------------------------------------
      public static string GetLastPathComponent(string path) {
        // Clean up the path
        path = path.Replace("/", "\\");
        string[] tempPathParts = path.Split('\\');
        // A trailing separator leaves an empty last element, so the one before it is returned:
        // C:\a\b\ splits into [C:, a, b, ""] and gives b.
        if (tempPathParts[tempPathParts.Length - 1].Length != 0) {
          return tempPathParts[tempPathParts.Length - 1];
        } else {
          return tempPathParts[tempPathParts.Length - 2];
        }
      }
      //-------------------------------------------------------------------------------
      public static string GetEndOfPath(string fullPath, string readBehind) {
        // Only the first occurrence counts, and an absent readBehind returns the whole path; for
        // ("C:\app\data\x.txt", @"data\") the result is x.txt.
        int pos = fullPath.IndexOf(readBehind);
        if (pos == -1) {
          return fullPath;
        }
        return fullPath.Substring(pos + readBehind.Length);
      }
      //-------------------------------------------------------------------------------
      public static string ChangeFileName(string originalPath, string changeFileName) {
        string path = System.IO.Path.GetDirectoryName(originalPath);
        string filename = System.IO.Path.GetFileNameWithoutExtension(originalPath);
        string extension = System.IO.Path.GetExtension(originalPath);
        // A leading "+" appends instead of replacing: C:\a\photo.jpg with "+_small" gives
        // C:\a\photo_small.jpg, with "thumb" gives C:\a\thumb.jpg; the extension is kept.
        if (changeFileName.StartsWith("+")) {
          filename = filename + changeFileName.Substring(1);
        } else {
          filename = changeFileName;
        }
        return System.IO.Path.Combine(path, filename + extension);
      }
      //-------------------------------------------------------------------------------
      public static string GetNextFreeFilename(string filename, int length) {
        return GetNextFreeFilename(filename, length, "(", ")");
      }
      //-------------------------------------------------------------------------------
      public static string GetNextFreeFilename(string filename, int length, string pre, string post) {
        if (!System.IO.File.Exists(filename)) {
          return filename;
        }

        // A bare name lies in the current folder, which Directory.GetFiles needs spelled out.
        if (System.IO.Path.GetDirectoryName(filename).Length == 0) {
          filename = System.IO.Path.Combine(".", filename);
        }
        string newFilename = filename;
        string path = System.IO.Path.GetDirectoryName(filename);
        string fixedFilename = System.IO.Path.Combine(path, System.IO.Path.GetFileNameWithoutExtension(filename));
        string extension = System.IO.Path.GetExtension(filename);
        // One listing with the pattern name* covers the original file and its numbered variants,
        // so the loop checks candidates against that list instead of the disk.
        string testFilename = System.IO.Path.GetFileNameWithoutExtension(filename) + "*";
        string[] filesArray = System.IO.Directory.GetFiles(path, testFilename);

        int i = 1;
        // The counter starts at 1 and rises while the candidate is found in the listing; each
        // candidate joins base name, pre, the fixed-length number, post and extension.
        while (Array.IsInStringArray(filesArray, newFilename) >= 0) {
          string number = String.CreateFixedLengthNumber((ulong)i, length);
          newFilename = fixedFilename + pre + number + post + extension;
          i++;
        }
        return newFilename;
      }
      //-------------------------------------------------------------------------------
      public static string GetNextFreeFilename(string filename) {
        return GetNextFreeFilename(filename, 1);
      }
      //-------------------------------------------------------------------------------
      public static string GetNextFreeFilename(string filename, List<string> previousFilenames) {
        // This overload checks the list instead of the disk and numbers without fixed length: with
        // a.txt and a(1).txt listed, the result is a(2).txt.
        if (!previousFilenames.Contains(filename)) {
          return filename;
        }

        string returnFilename = filename;
        string fixedFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filename), System.IO.Path.GetFileNameWithoutExtension(filename));
        string extension = System.IO.Path.GetExtension(filename);

        int i = 1;
        while (previousFilenames.Contains(returnFilename)) {
          returnFilename = fixedFilename + "(" + i + ")" + extension;
          i++;
        }
        return returnFilename;
      }
    }
  }
  #endregion
}
