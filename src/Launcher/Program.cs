using System;
using System.Windows.Forms;

namespace Launcher
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Must come before any window is created, otherwise Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs before Form1 is constructed.
            Bootstrap.Bootstrapper.EnsureInitialized();
            Application.Run(new GPSPlayerInstaller.Form1());
        }
    }
}
