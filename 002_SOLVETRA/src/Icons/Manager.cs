using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using SOLVETRA.IO;
using SOLVETRA.Debug;

namespace SOLVETRA {
  //-------------------------------------------------------------------------------
  #region Icons Namespace
  namespace Icons {
    //-------------------------------------------------------------------------------
    public class Manager {
      /// <summary>
      /// Header layout: per icon a 4-byte name length, one byte per name character, a 4-byte offset
      /// and a 4-byte length; a zero name length ends the header. Offsets count from the start of
      /// the decrypted data.
      /// </summary>
      string filename;
      byte[] data;
      List<IconData> icons;

      int printPage;
      int currentPrintIcon;
      /// <summary>
      /// Replaced by Print with the requested size before each print job starts.
      /// </summary>
      Size printIconSize = new Size(64, 64);

      /// <summary>
      /// Constructor for Icon Manager class
      /// </summary>
      /// <param name="filename">Full path filename of the icons file</param>
      public Manager(string filename) {
        this.filename = filename;
        try {
          // On any read or parse failure the error is logged and data is left null, so GetIcon on
          // loaded entries will then throw rather than return an icon.
          data = IO.File.ReadEncryptedFileAsByteArray(this.filename);
          ParseHeaderData();
        } catch (Exception ex) {
          SOLVETRA.Debug.Log.Write(ex);
          data = null;
        }
      }
      //-------------------------------------------------------------------------------
      public Manager() { }
      //-------------------------------------------------------------------------------
      public void Close() {
        if (icons != null) {
          icons = null;
        }
        if (data != null) {
          data = null;
        }
        if (filename != null) {
          filename = null;
        }
      }
      //-------------------------------------------------------------------------------
      public void AddIconsFromDirectory(string directory) {
        string[] filenames;
        filenames = System.IO.Directory.GetFiles(directory, "*.ico", SearchOption.TopDirectoryOnly);
        for (int i = 0; i < filenames.Length; i++) {
          AddIcon(filenames[i]);
        }
      }
      //-------------------------------------------------------------------------------
      public void AddIcon(string filename) {
        if (icons == null) {
          icons = new List<IconData>();
        }
        icons.Add(new IconData(filename));
      }
      //-------------------------------------------------------------------------------
      public void SaveIconData(string filename) {
        // Can't save if you've not loaded any data
        if (icons == null) {
          return;
        }
        BinaryWriter bw = IO.ReaderWriterManagement.Manager.CreateWriter(filename, true);

        int headerLength = 0;
        for (int i = 0; i < icons.Count; i++) {
          IconData iconData = icons[i];
          // Example: names "a" and "bc" give (12 + 1) + (12 + 2) + 4 = 31 header bytes, so the
          // first icon's data starts at offset 31.
          headerLength += 3 * 4; // Name Length Integer (4 bytes), Offset Integer (4 bytes), Length Integer (4 bytes)
          headerLength += iconData.Name.Length; // Name byte values
        }
        headerLength += 4; // Ending null name length (4 bytes)

        int offset = headerLength;
        for (int i = 0; i < icons.Count; i++) {
          IconData iconData = icons[i];

          bw.Write(BitConverter.GetBytes(iconData.Name.Length));
          for (int j = 0; j < iconData.Name.Length; j++) {
            // Each character is written as a single byte, so the name length in bytes equals
            // Name.Length only while names stay within one-byte character codes.
            byte value = (byte)iconData.Name[j];
            bw.Write(value);
          }
          bw.Write(BitConverter.GetBytes(offset));
          bw.Write(BitConverter.GetBytes(iconData.Length));

          offset += iconData.Length;
        }
        // Writes the Int32 zero that ParseHeaderData reads as the end of the header.
        bw.Write(0); // Ending null name length (4 bytes)

        for (int i = 0; i < icons.Count; i++) {
          IconData iconData = icons[i];
          if (iconData.Data == null) {
            // Entries read from the archive have no Data of their own; their bytes are copied from
            // the loaded buffer, so data must still be loaded when saving.
            bw.Write(data, iconData.Offset, iconData.Length);
          } else {
            bw.Write(iconData.Data);
          }
        }

        IO.ReaderWriterManagement.Manager.ReleaseWriter(bw);
        // The file is written in plain form first and encrypted afterwards, so the writer must be
        // released before encryption.
        IO.File.EncryptFile(filename);
      }
      //-------------------------------------------------------------------------------
      //-------------------------------------------------------------------------------
      public Icon GetIcon(string iconName, int width, int height) {
        if (icons == null) {
          return null;
        }
        for (int i = 0; i < icons.Count; i++) {
          IconData iconData = icons[i];
          // Names match without regard to case; the first match wins when names repeat.
          if (iconData.Name.ToLower().CompareTo(iconName.ToLower()) == 0) {
            // Reads from the loaded archive buffer, so icons added with AddIcon but not yet saved
            // and reloaded are not found through this path.
            MemoryStream stream = new MemoryStream(data, iconData.Offset, iconData.Length);
            Icon icon = new Icon(stream, width, height);
            stream.Close();
            stream = null;
            return icon;
          }
        }
        return null;
      }
      //-------------------------------------------------------------------------------
      public Icon GetIcon(int iconIndex, int width, int height) {
        if (icons == null) {
          return null;
        }
        // Only the upper bound is checked; a negative index reaches the list and throws.
        if (icons.Count <= iconIndex) {
          return null;
        }
        IconData iconData = icons[iconIndex];
        MemoryStream stream = new MemoryStream(data, iconData.Offset, iconData.Length);
        Icon icon = new Icon(stream, width, height);
        stream.Close();
        stream = null;
        return icon;
      }
      //-------------------------------------------------------------------------------
      public string GetIconName(int index) {
        if (icons == null) {
          return null;
        }
        if (icons.Count <= index) {
          return null;
        }
        IconData iconData = icons[index];
        return iconData.Name;
      }
      //-------------------------------------------------------------------------------
      public void Print(int width, int height) {
        try {
          PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();
          printDoc.PrintPage += new PrintPageEventHandler(PrintIconPage);

          PrintDialog printDlg = new PrintDialog();
          printDlg.Document = printDoc;

          // Print counters are reset here because PrintIconPage keeps its position across pages
          // through these fields.
          printPage = 0;
          currentPrintIcon = 0;
          printIconSize = new Size(width, height);

          if (printDlg.ShowDialog() == DialogResult.OK) {
            printDoc.Print();
          }
        } catch (Exception ex) {
          SOLVETRA.Debug.Log.Write(ex);
        }
      }
      //-------------------------------------------------------------------------------
      private void ParseHeaderData() {
        try {
          int offsetPosition = 0;
          icons = new List<IconData>();
          for (; ; ) {
            // Reads run until a zero name length; a header without one runs off the buffer, and
            // the exception is logged, leaving the entries read so far.
            int nameLength = BitConverter.ToInt32(data, offsetPosition);
            offsetPosition += 4;
            if (nameLength == 0) {
              // Null ending of the header data
              break;
            }
            string name = string.Empty;
            for (int i = 0; i < nameLength; i++) {
              byte nameByte = data[offsetPosition];
              offsetPosition += 1;
              name = name + (char)nameByte;
            }
            int offset = BitConverter.ToInt32(data, offsetPosition);
            offsetPosition += 4;
            int length = BitConverter.ToInt32(data, offsetPosition);
            offsetPosition += 4;

            icons.Add(new IconData(name, offset, length));
          }
        } catch (Exception ex) {
          SOLVETRA.Debug.Log.Write(ex);
        }
      }
      //-------------------------------------------------------------------------------
      //-------------------------------------------------------------------------------
      private void PrintIconPage(object sender, PrintPageEventArgs e) {
        printPage++;
        float xPos = e.MarginBounds.Left;
        float yPos = e.MarginBounds.Top;
        // Starts 20 units above the top margin, never above the page edge, and adds those 20 to
        // the height below.
        yPos -= 20;
        if (yPos < 0) {
          yPos = 0;
        }
        int _xPos = (int)xPos;
        int _yPos = (int)yPos;
        int width = e.MarginBounds.Width;
        int height = e.MarginBounds.Height;
        height += 20;

        // Each cell is the icon width plus a 15-unit gap, at least 16 wide.
        int xRange = printIconSize.Width + 15;
        if (xRange < 16) {
          xRange = 16;
        }
        int xTimes = width / xRange;
        // With more than three columns one is dropped, and the spare width is then spread across
        // the rest.
        if (xTimes > 3) {
          xTimes--;
        }
        int yRange = printIconSize.Height + 30;
        // Example: width 600, cell 79 gives 7 columns, dropped to 6; 600 - 474 = 126, /6 = 21, so
        // cells become 100 wide.
        xRange = xRange + (width - (xTimes * xRange)) / xTimes;
        int xTime = 0;

        Font iconNameFont = new Font("Verdana", 6);
        for (; ; ) {
          Icon icon;
          Bitmap bitmap;
          // The loop draws before checking the count, so at least one icon must exist when
          // printing starts.
          icon = GetIcon(currentPrintIcon, printIconSize.Width, printIconSize.Height);
          bitmap = icon.ToBitmap();
          e.Graphics.DrawImage(bitmap, _xPos + (xTime * xRange), _yPos, printIconSize.Width, printIconSize.Height);
          bitmap.Dispose();
          icon.Dispose();
          e.Graphics.DrawString(GetIconName(currentPrintIcon), iconNameFont, Brushes.Black, _xPos + (xTime * xRange), _yPos + printIconSize.Height + 5);

          currentPrintIcon++;
          if (currentPrintIcon >= icons.Count) {
            break;
          }
          xTime++;
          if (xTime >= xTimes) {
            _yPos += yRange;
            // Stops the page when another row would not fit above the bottom margin; HasMorePages
            // then continues from currentPrintIcon.
            if (_yPos >= e.MarginBounds.Top + e.MarginBounds.Height - yRange) {
              break;
            }
            xTime = 0;
          }
        }
        iconNameFont.Dispose();
        e.HasMorePages = (currentPrintIcon < icons.Count);
      }
    }
  }
  #endregion
}
