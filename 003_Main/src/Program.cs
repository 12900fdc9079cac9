using System;
using System.Windows.Forms;
using Main.MainForm;

namespace Main.Start
{
    static class Program
    {
        /// <summary>The start: the look and language from the settings, then the main window.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ThemeInfo.Load();
            Application.Run(new MainFormV());
        }
    }
}
