using System;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Entry point that starts at the settings form; the video forms are created from there.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            // Run the application...
            Application.Run(new SettingsForm());
        }

    }
}
