using System.Windows;
using TSE_GUICommon.DemoApp;

namespace MD_TSE_GUI
{
    /// <summary>
    /// Opens one window with the demo cash-register host.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs pE)
        {
            base.OnStartup(pE);
            new Window { Title = "TSE Demo", Content = new DemoAppView() }.Show();
        }
    }
}
