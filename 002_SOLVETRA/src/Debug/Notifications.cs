namespace SOLVETRA.Debug {
    using System.Windows.Forms;
    using SOLVETRA.Windows.Forms.Dialogs;

    /// <summary>
    /// Static helpers for placeholder dialogs and a single repeating timer that calls a
    /// caller-supplied handler.
    /// </summary>
    class Notifications {
        /// <summary>
        /// Handler zum Laden neuer Nachrichten.
        /// </summary>
        public delegate bool DoTimer();

        #region --- Eigenschaften ---

        private static DoTimer timerHandler = null;
        /// <summary>
        /// Bestimmt die zugeordnete Methode für einen Timer.
        /// </summary>
        public static DoTimer TimerHandler {
            get { return Notifications.timerHandler; }
            set { Notifications.timerHandler = value; }
        }
        #endregion

        #region --- Methoden ---

        /// <summary>
        /// Zeigt ein Informationsfenster an.
        /// </summary>
        public static void FunctionalityDoesntExistYet() {
            // Texts come from SOLVETRA.ini through GetLocale; the third argument is the fallback
            // text.
            SOLVETRA.Windows.Forms.Dialogs.MessageBox.Show(
                ApplicationObject.GetLocale("SOLVETRA.ini", "00000210", "DUMMYHINWEIS"),
                    ApplicationObject.GetLocale("SOLVETRA.ini", "00000211", "Die hier zu hinterlegende Funktionalität\nist noch nicht implementiert.")
            );
        }

        /// <summary>
        /// Zeigt ein Informationsfenster an.
        /// </summary>
        /// <param name="explain">Erklärungsmitteilung.</param>
        public static void ExplainFunctionality(string explain) {
            SOLVETRA.Windows.Forms.Dialogs.MessageBox.Show(
                ApplicationObject.GetLocale("SOLVETRA.ini", "00000210", "DUMMYHINWEIS"),
                explain
            );
        }

        /// <summary>
        /// Erfragt Eingabe (Ja/Nein).
        /// </summary>
        /// <param name="message">Fragestellung.</param>
        /// <returns>Antwort.</returns>
        public static DialogResult RequestYesNo(string message) {
            // The caller's question is appended after the fixed explanation text.
            return SOLVETRA.Windows.Forms.Dialogs.MessageBox.ShowYesNo(
                ApplicationObject.GetLocale("SOLVETRA.ini", "00000212", "DUMMYDIALOG"),
                    ApplicationObject.GetLocale("SOLVETRA.ini", "00000213", "Die hier zu hinterlegende Funktionalität ist noch nicht implementiert. Treffen Sie "
                    + "daher die folgende Entscheidung, die später vom Programm automatisch übernommen wird:\n\n") + message
            );
        }


        #region --- Timer ---

        /// <summary>
        /// Stellt den Timer dar.
        /// </summary>
        private static System.Timers.Timer timer = null;
        /// <summary>
        /// Variable, die anzeigt, dass der Timer-Handler ausgeführt werden darf.
        /// </summary>
        private static bool doTimer = true;
        /// <summary>
        /// Sperrt Prüfen und Setzen von doTimer gegen gleichzeitige Timer-Ereignisse.
        /// </summary>
        private static readonly object timerLock = new object();

        /// <summary>
        /// Startet den Timer mit vorgegebenem Interval (und Methode).
        /// </summary>
        /// <param name="interval">Timer-Interval.</param>
        /// <param name="timerHandler">Methode für den Timer.</param>
        public static void StartTimer(double interval, DoTimer timerHandler) {
            Notifications.TimerHandler = timerHandler;
            // A new timer replaces the field; one started earlier is disposed, which stops it.
            if (timer != null) {
                timer.Dispose();
            }
            timer = new System.Timers.Timer(interval);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the handler runs off
            // the UI thread.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(DummyTimerHandler);
            timer.Start();
            doTimer = true;
        }

        /// <summary>
        /// Handler für das Timer-Ereignis.
        /// </summary>
        /// <param name="sender">Nicht verwendet.</param>
        /// <param name="e">Nicht verwendet.</param>
        public static void DummyTimerHandler(object sender, System.Timers.ElapsedEventArgs e) {
            // doTimer skips a tick while the previous run is still busy.
            lock (timerLock) {
                if (!doTimer || (timer == null)) {
                    return;
                }
                doTimer = false;
            }

            try {
                // Nachrichten laden
                if ((Notifications.TimerHandler != null) && (!TimerHandler())) {
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }
            } finally {
                doTimer = true;
            }
        }
        #endregion

        #endregion


    }
}
