using System;
using System.Windows.Forms;

using SOLVETRA;
using SOLVETRA.Windows.Forms.Dialogs;

namespace ICMTrainerLight
{
    /// <summary>
    /// Starts ICM Trainer Light.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Sets up the application object with its locales and splash screen, then runs MainForm.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ApplicationObject.CurrentApplication = new ApplicationObject();
            ApplicationObject.CurrentApplication.LocaleManager = new SOLVETRA.Application.LocaleManager(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("locale", "index.ini"));

            SplashscreenImageOnly splashscreen = new SplashscreenImageOnly(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("images", "splashscreen.png"));
            ApplicationObject.CurrentApplication.Splashscreen = splashscreen;
            splashscreen.Show();

            Application.Run(new MainForm());
        }
    }
}
