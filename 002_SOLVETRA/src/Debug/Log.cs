namespace SOLVETRA.Debug {
	
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    using SOLVETRA;
    using SOLVETRA.IO;

    /// <summary>
    /// Klasse für Logausgaben.
    /// </summary>
    public class Log {
        /// <summary>
        /// Parameterloser Konstruktor.
        /// </summary>
        private Log() {
        }

        #region --- Eigenschaften ---

        /// <summary>
        /// Single lock object shared by file writes, Clear and the in-memory list; callers may lock
        /// it too to keep several writes together.
        /// </summary>
        private static object logLock = new object();
        /// <summary>Ermöglicht die Sperrung der Klasse für exklusive Anwendung.</summary>
        public static object LogLock {
            get {
                return logLock;
            }
        }

        private static string applicationVersion = string.Empty;
        /// <summary>
        /// Bestimmt die Applikationsversion (wird bei Bedarf für den Bugreport mitgegeben).
        /// </summary>
        public static string ApplicationVersion {
            get {
                return applicationVersion;
            }
            set {
                applicationVersion = value;
            }
        }

        private static string ownEmailAddress = string.Empty;
        /// <summary>
        /// Bestimmt die eigene Mail-Adresse.
        /// </summary>
        public static string OwnEmailAddress {
            get {
                return ownEmailAddress;
            }
            set {
                ownEmailAddress = value;
            }
        }

        /// <summary>
        /// Bestimmt eine Variable, die signalisiert, dass Informationen zum Debugging verfügbar sind.
        /// </summary>
        private static bool debugOutputAvailable = false;
        /// <summary>
        /// Bestimmt eine mit Wert versehene Variable, die signalisiert, dass Informationen zum Debugging verfügbar sind..
        /// </summary>
        public static bool DebugOutputAvailable {
            get {
                return debugOutputAvailable;
            }
            set {
                debugOutputAvailable = value;
                // Turning the flag on empties the collected lines, so only lines written
                // afterwards reach the dialog; turning it off keeps them.
                if (debugOutputAvailable) {
                    debugOutputLines.Clear();
                }
            }
        }

        /// <summary>
        /// Bestimmt die Datei, in die die Logausgabe geschrieben wird oder <c>null</c>,
        /// wenn nicht geloggt werden soll.
        /// </summary>
        private static string logfile = null;
        /// <summary>
        /// Bestimmt die Datei, in die die Logausgabe geschrieben wird oder <c>null</c>,
        /// wenn nicht geloggt werden soll.
        /// </summary>
        public static string Logfile {
            get {
                return logfile;
            }
            set {
                logfile = value;
                // CreateDirectory also makes missing parent folders, and does nothing if the
                // folder exists, so the first Write does not fail on a missing path. A bare file
                // name has no folder to make.
                if (logfile != null) {
                    string folder = System.IO.Path.GetDirectoryName(logfile);
                    if (!string.IsNullOrEmpty(folder)) {
                        System.IO.Directory.CreateDirectory(folder);
                    }

                    // This Write runs after the new path is stored, so the announcement lands in
                    // the new file.
                    Write("Logfile set: " + logfile, 10);
                } else {
                    // With logfile null this Write only reaches the in-memory list.
                    Write("Logging off.", 10);
                }
            }
        }

        /// <summary>
        /// Bestimmt, ob der Logger auf die Datei schreibt.
        /// </summary>
        public static bool LoggingEnabled {
            get {
                // Logging is enabled exactly when a file path is set; an empty string still counts
                // as enabled.
                return !(logfile == null);
            }
        }

        /// <summary>
        /// Bestimmt den Debuglevel-Status des Bots (wird in die Konsole geschrieben).
        /// </summary>
        private static int debugLevel = 10;
        /// <summary>
        /// Bestimmt den Debuglevel-Status des Bots (wird in die Konsole geschrieben).
        /// </summary>
        public static int DebugLevel {
            get {
                return debugLevel;
            }
            set {
                debugLevel = value;
            }
        }

        /// <summary>
        /// Bestimmt eine List der zurückgegebenen DebugLines.
        /// </summary>
        private static List<DebugLine> debugOutputLines = new List<DebugLine>();
        /// <summary>
        /// Bestimmt eine List der zurückgegebenen DebugLines.
        /// </summary>
        public static List<DebugLine> DebugOutputLines {
            get {
                return debugOutputLines;
            }
            set {
                debugOutputLines = value;
            }
        }

        /// <summary>
        /// Bestimmt, ob das Einsenden eines Bugreports möglich ist.
        /// </summary>
        private static bool allowToSendBugReport = true;
        /// <summary>
        /// Bestimmt, ob das Einsenden eines Bugreports möglich ist.
        /// </summary>
        public static bool AllowToSendBugReport {
            get {
                return allowToSendBugReport;
            }
            set {
                allowToSendBugReport = value;
            }
        }

        /// <summary>
        /// Bestimmt den Zusatztext (optional) bei der Bugreport-Einsendung.
        /// </summary>
        private static string bugReportAdditionalInformation = null;
        /// <summary>
        /// Bestimmt den Zusatztext (optional) bei der Bugreport-Einsendung.
        /// </summary>
        public static string BugReportAdditionalInformation {
            get {
                return bugReportAdditionalInformation;
            }
            set {
                bugReportAdditionalInformation = value;
            }
        }

        #endregion

        #region --- Methoden ---

        /// <summary>
        /// Zeigt ein Konsolenfenster mit Windows Forms an, in dem Debug Lines ausgegeben werden.
        /// </summary>
        /// <param name="startMessageLoop">Nachrichtenschleife öffnen (wenn kein MainForm arbeitet, nötig!).</param>
        /// <param name="minimumDebugLevel">Nur Debuglevel bis zu diesem Wert anzeigen.</param>
        /// <param name="windowIcon">Icon des Debugfensters.</param>
        /// <param name="file">Aus Datei laden.</param>
        public static void ShowDebugOutput(bool startMessageLoop, int minimumDebugLevel, System.Drawing.Icon windowIcon, string file) {
            ShowDebugOutput(startMessageLoop, minimumDebugLevel, 0, windowIcon, file);
        }

        /// <summary>
        /// Zeigt ein Konsolenfenster mit Windows Forms an, in dem Debug Lines ausgegeben werden.
        /// </summary>
        /// <param name="startMessageLoop">Nachrichtenschleife öffnen (wenn kein MainForm arbeitet, nötig!).</param>
        /// <param name="minimumDebugLevel">Nur Debuglevel bis zu diesem Wert anzeigen.</param>
        /// <param name="minimumLines">Nur Anzeigen wenn mindestens so viele Lines angezeigt werden würden.</param>
        /// <param name="windowIcon">Icon des Debugfensters.</param>
        /// <param name="file">Aus Datei laden.</param>
        public static void ShowDebugOutput(bool startMessageLoop, int minimumDebugLevel, int minimumLines, System.Drawing.Icon windowIcon, string file) {
            try {
                // A negative minimumLines or a file name forces the dialog even when nothing was
                // collected since the flag was last set.
                if ((debugOutputAvailable) || (minimumLines < 0) || (!string.IsNullOrEmpty(file))) {
                    List<DebugLine> logLines = debugOutputLines;
                    // A missing, unreadable or empty file falls back to the in-memory lines; every
                    // file line is loaded at level 10.
                    if ((!string.IsNullOrEmpty(file)) && (System.IO.File.Exists(file))) {
                        List<string> lines = SOLVETRA.IO.File.ReadLinesIntoStringList(file);
                        if ((lines != null) && (lines.Count > 0)) {
                            logLines = new List<DebugLine>();
                            for (int i = 0; i < lines.Count; i++) {
                                logLines.Add(new DebugLine(lines[i], 10 /* Level 10*/));
                            }
                        }
                    }

                    bool canShow = false;
                    int availableLines = 0;
                    for (int i = 0; i < logLines.Count; i++) {
                        DebugLine debugLine = logLines[i];
                        // Lower level means more important: a line counts when its level is at or
                        // below the limit.
                        if (debugLine.Level <= minimumDebugLevel) {
                            canShow = true;
                            availableLines++;
                        }
                    }
                    // Zero or a negative value skips the threshold, so the dialog opens even with
                    // no matching line.
                    if (minimumLines > 0) {
                        if (!(canShow && availableLines >= minimumLines)) {
                            // there are not enough lines to warrant for showing them
                            return;
                        }
                    }

                    // The dialog gets the whole list plus the current level; filtering by
                    // minimumDebugLevel only decides whether it opens.
                    Forms.LogMessagesDialog bcForm = new SOLVETRA.Debug.Forms.LogMessagesDialog(logLines, DebugLevel);
                    bcForm.ApplicationVersion = applicationVersion;
                    bcForm.Icon = windowIcon;
                    bcForm.OwnEmail = OwnEmailAddress;
                    bcForm.AllowToSendBugReport = allowToSendBugReport;
                    bcForm.AdditionalInfo = BugReportAdditionalInformation;
                    // Only the modal path reads back the edited e-mail; Application.Run is for
                    // callers with no running message loop.
                    if (!startMessageLoop) {
                        bcForm.ShowDialog();
                        OwnEmailAddress = bcForm.OwnEmail;
                        bcForm.Dispose();
                    } else {
                        System.Windows.Forms.Application.Run(bcForm);
                    }
                }
            } catch (System.Exception ex) {
                // Errors are logged and the user is pointed at the log file; nothing is rethrown.
                Write("Fehler bei der Logausgabe.");
                Write(ex);
                SOLVETRA.Windows.Forms.Dialogs.MessageBox.Show("Fehler in der Logausgabe", "Bitte senden Sie die Datei \n\n" + Logfile + "\n\n manuell ein.");
            }
        }

        /// <summary>
        /// Schreibt Zeile in Logdatei (Standard: DebugLevel=10, displayTimeStamp=true).
        /// </summary>
        /// <param name="debugLine">Ausgabezeile.</param>
        /// <returns>Erfolg</returns>
        public static bool Write(string debugLine) {
            return Write(debugLine, 10);
        }

        /// <summary>
        /// Schreibt Zeile in Logdatei (Standard: displayTimeStamp=true).
        /// </summary>
        /// <param name="debugLine">Ausgabezeile.</param>
        /// <param name="debugLevel">Minimum an Debug Level.</param>
        /// <returns>Erfolg</returns>
        public static bool Write(string debugLine, int debugLevel) {
            return Write(debugLine, debugLevel, true);
        }

        /// <summary>
        /// Schreibt Zeile in Logdatei mit dem Level als <see cref="LogLevel"/>.
        /// </summary>
        /// <param name="debugLine">Ausgabezeile.</param>
        /// <param name="logLevel">Debug Level.</param>
        /// <returns>Erfolg</returns>
        public static bool Write(string debugLine, LogLevel logLevel) {
            return Write(debugLine, (int)logLevel);
        }

        /// <summary>
        /// Schreibt Zeile in Logdatei.
        /// </summary>
        /// <param name="debugLine">Ausgabezeile.</param>
        /// <param name="debugLevel">Minimum an Debug Level.</param>
        /// <param name="displayTimeStamp">True, wenn der Timestamp ausgegeben werden soll.</param>
        /// <returns>Erfolg</returns>
        public static bool Write(string debugLine, int debugLevel, bool displayTimeStamp) {
            if (LoggingEnabled) {
                try {
                    if (displayTimeStamp) {
                        System.DateTime now = System.DateTime.Now;

                        // Zeit nachbauen:
                        string timestamp = now.Hour.ToString("00") + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00") + "." + (now.Millisecond / 10).ToString("00");

                        // Null is replaced only when a timestamp is added; without one the null
                        // line goes on unchanged.
                        if (debugLine == null) {
                            debugLine = "(null)";
                        }

                        // und jetzt den Timestamp an den Anfang des Strings setzten:
                        debugLine = timestamp + " -- " + debugLine;
                    }

                    // The file is opened, appended and closed on every line, so other processes
                    // can read it between writes.
                    lock (logLock) {
                        // Encoding.Default is the system ANSI code page, not UTF-8; readers must
                        // use the same code page.
                        using (StreamWriter fWriter = new StreamWriter(Logfile, true, System.Text.Encoding.Default)) {
                            fWriter.WriteLine(debugLine);
                        }

                        // The line goes to the in-memory list too; the "--" from the timestamp is
                        // what its duplicate check splits on.
                        WriteLineToConsole("Log: " + debugLine, debugLevel);
                    }

                    return true;
                } catch (System.Exception ex) {
                    // After a failed write, logging is turned off so later calls do not fail again
                    // on the same path.
                    WriteLineToConsole("Failed log write: " + debugLine, debugLevel);
                    WriteLineToConsole("Unsetting Logfile.", debugLevel);
                    // Setting null runs the Logfile setter, which writes "Logging off." to the
                    // list only.
                    Logfile = null;

                    // Logfile is already null here, so the exception goes only to the in-memory
                    // list, not back into this catch.
                    Write(ex);

                    return false;
                }
            } else {
                WriteLineToConsole("Log (Logfile not set): " + debugLine, debugLevel);
                // Without a file the call still counts as success.
                return true;
            }
        }

        /// <summary>
        /// Schreibt Zeilen in Logdatei.
        /// </summary>
        /// <param name="debugLines">Ausgabezeilen als Array.</param>
        /// <param name="displayTimeStamp">True, wenn der Timestamp ausgegeben werden soll.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(string[] debugLines, bool displayTimeStamp) {
            bool retVal = true;

            // A null array is logged as one "(null)" line and reported as success.
            if (debugLines == null) {
                Write("(null)");
                return retVal;
            }

            for (int i = 0; i < debugLines.Length; i++) {
                // Each line is still attempted after a failure; the result is false if any line
                // failed.
                if (!Write(debugLines[i], 10, displayTimeStamp)) {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Schreibt Zeilen in Logdatei.
        /// </summary>
        /// <param name="debugLines">Ausgabezeilen als Array.</param>
        /// <param name="debugLevel">Minimum an Debug Level.</param>
        /// <param name="displayTimeStamp">True, wenn der Timestamp ausgegeben werden soll.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(string[] debugLines, int debugLevel, bool displayTimeStamp) {
            bool retVal = true;

            if (debugLines == null) {
                Write("(null)", debugLevel, displayTimeStamp);
                return retVal;
            }

            for (int i = 0; i < debugLines.Length; i++) {
                if (!Write(debugLines[i], debugLevel, displayTimeStamp)) {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Schreibt Zeilen in Logdatei.
        /// </summary>
        /// <param name="lines">Ausgabezeilen als List.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(string[] lines) {
            return Write(lines, true);
        }

        /// <summary>
        /// Schreibt Zeilen in Logdatei.
        /// </summary>
        /// <param name="lines">Ausgabezeilen als List.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(object[] lines) {
            bool retVal = true;

            if (lines == null) {
                // A null array logs one note line and reports success, like the string[] overload.
                Write("SOLVETRA.Debug.Write(object[]): object array is (null)");
                return retVal;
            }

            for (int i = 0; i < lines.Length; i++) {
                // Null elements are logged as "(null)" so the array and log keep the same line
                // count.
                if (lines[i] == null) {
                    if (!Write("(null)")) {
                        retVal = false;
                    }
                } else if (!Write(lines[i].ToString())) {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Schreibt Rectangle-Objekt in Logdatei.
        /// </summary>
        /// <param name="comment">Kommentar.</param>
        /// <param name="rectangle">Rechteck.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(string comment, System.Drawing.Rectangle rectangle) {
            // The comment comes first though it is argument 4, e.g. "Fenster: (10, 20) - (110,
            // 70)".
            return Write(string.Format("{4}: ({0}, {1}) - ({2}, {3})", rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom, comment));
        }

        /// <summary>
        /// Schreibt Rectangle-Objekt in Logdatei.
        /// </summary>
        /// <param name="rectangle">Rechteck.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(System.Drawing.Rectangle rectangle) {
            return Write(string.Format("({0}, {1}) - ({2}, {3})", rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom));
        }

        /// <summary>
        /// Schreibt Point-Objekt in Logdatei.
        /// </summary>
        /// <param name="comment">Kommentar.</param>
        /// <param name="point">Punkt.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(string comment, Point point) {
            return Write(string.Format("{2}: ({0}, {1})", point.X, point.Y, comment));
        }

        /// <summary>
        /// Schreibt Point-Objekt in Logdatei.
        /// </summary>
        /// <param name="point">Punkt.</param>
        /// <returns>Erfolg.</returns>
        public static bool Write(Point point) {
            return Write(string.Format("({0}, {1})", point.X, point.Y));
        }

        /// <summary>
        /// Löscht Inhalt der Logdatei.
        /// </summary>
        /// <returns>Erfolg.</returns>
        public static bool Clear() {
            try {
                lock (logLock) {
                    // append=false truncates the file to zero length, or creates it.
                    StreamWriter fWriter = new StreamWriter(Logfile, false, System.Text.Encoding.Default);
                    fWriter.Close();
                }

                // The notice is written after the lock is released, so it becomes the first line
                // of the emptied file.
                Write("Logfile cleared: " + Logfile, 10);
                return true;
            } catch {
                // Reached when Logfile is null or the file cannot be opened; with no file this
                // only goes to the in-memory list.
                Write("Error clearing logfile: " + Logfile, LogLevel.Warn);
                return false;
            }
        }

        /// <summary>
        /// Schreibt Exceptions in Log.
        /// </summary>
        /// <param name="ex">Exception.</param>
        public static void Write(System.Exception ex) {
            // aktuelle Position bestimmen:
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(0, true);

            // Frame 1 is the caller of this method, not the place the exception was thrown; file
            // and line are empty or 0 without debug symbols.
            System.Diagnostics.StackFrame frame = trace.GetFrame(1);
            string message = frame.GetFileName() + ", line " + frame.GetFileLineNumber() + ": " + ex.ToString();
          
            if (LoggingEnabled) {
                // Write already adds to the in-memory list, so with a file set the text appears
                // there twice.
                Write(message);
            }
            WriteLineToConsole(message);
        }

        /// <summary>
        /// Sums the Capacity of all memory modules through WMI and returns GiB; on any WMI error
        /// 0.0 is returned.
        /// </summary>
        public static double GetRAMInGB() {
            try {
                System.Management.ObjectQuery ramQuery = new System.Management.ObjectQuery("select * from Win32_PhysicalMemory");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(ramQuery);
                System.Management.ManagementObjectCollection objectCollection = searcher.Get();
                double retVal = 0.0;
                foreach (System.Management.ManagementObject managementObject in objectCollection) {
                    retVal += System.Convert.ToDouble(managementObject.GetPropertyValue("Capacity"));
                }
                // RAM = byte; GB = 1024*1024*1024 = 1.073.741.824 byte
                retVal /= 1.073741824E9;
                return retVal;
            } catch (System.Exception) { }

            return 0.0;
        }

        /// <summary>
        /// One line per processor, formatted as "Caption: Architecture/DataWidth/Family,
        /// ClockSpeed" with \r\n; empty string on any WMI error.
        /// </summary>
        public static string GetProcessorInformations() {
            try {
                System.Management.ObjectQuery processorQuery = new System.Management.ObjectQuery("select * from Win32_Processor");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(processorQuery);
                System.Management.ManagementObjectCollection objectCollection = searcher.Get();
                string retVal = string.Empty;
                foreach (System.Management.ManagementObject managementObject in objectCollection) {
                    // Placeholders are reordered: {1}/{3}/{4} are Architecture, DataWidth and
                    // Family, {2} is CurrentClockSpeed.
                    retVal += string.Format("{0}: {1}/{3}/{4}, {2}\r\n", (string)managementObject.GetPropertyValue("Caption"), System.Convert.ToInt16(managementObject["Architecture"]), System.Convert.ToInt32(managementObject["CurrentClockSpeed"]), System.Convert.ToInt32(managementObject["DataWidth"]), System.Convert.ToInt16(managementObject["Family"]));
                }
                return retVal;
            } catch (System.Exception) { }

            return string.Empty;
        }

        #endregion

        #region --- Private Methoden ---

        /// <summary>
        /// Schreibt Zeile in die Debug-Console.
        /// </summary>
        /// <param name="debugLine">Debugzeile.</param>
        /// <param name="debugLevel">Debuglevel.</param>
        private static void WriteLineToConsole(string debugLine, int debugLevel) {
            // Prüfen, dass exakt gleiche Debug-Zeile nur einmal vorkommt, da ansonsten zu viele Zeilen geschrieben werden!:
            bool duplicate = false;
            // Lines are compared by the text after " -- "; a line whose text, timestamp aside, is
            // already listed is skipped.
            List<string> debugLineParts = String.SplitToList(debugLine, "--");
            lock (logLock) {
                for (int i = 0; i < debugOutputLines.Count; i++) {
                    // Lines without exactly one "--" are never treated as duplicates, so lines without
                    // timestamp or with extra "--" always go in.
                    if (debugLineParts.Count == 2) {
                        List<string> debugOutputLineParts = String.SplitToList(debugOutputLines[i].Line, "--");
                        if (debugOutputLineParts.Count == 2 && debugOutputLineParts[1] == debugLineParts[1]) {
                            duplicate = true;
                        }
                    }

                }

                // Zeile in den Ausgabestack packen, der im konsolenlosen Modus den Logik-Formen ausgegeben werden kennte...:
                if (!duplicate) {
                    debugOutputLines.Add(new DebugLine(debugLine, debugLevel));
                    // Set directly, not through the property, so the list is not cleared.
                    debugOutputAvailable = true;
                }
            }
        }

        /// <summary>
        /// Schreibt Zeile in die Debug-Console.
        /// </summary>
        /// <param name="debugLine">Debugzeile.</param>
        private static void WriteLineToConsole(string debugLine) {
            // This overload has no duplicate check and always uses level 10.
            lock (logLock) {
                debugOutputLines.Add(new DebugLine(debugLine, 10));
                debugOutputAvailable = true;
            }
        }
        #endregion

    }
}
