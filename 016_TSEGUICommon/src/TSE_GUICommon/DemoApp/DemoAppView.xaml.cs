/*
 * Code-behind for the demo view: after loading its XAML it sets a new DemoAppVM as the data
 * context, and it opens hyperlink targets outside the application.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;
using MD_TSE_GUI.VM;

namespace TSE_GUICommon.DemoApp
{
    /// <summary>
    /// Interaction logic for DemoAppView.xaml
    /// </summary>
    public partial class DemoAppView : UserControl
    {
        public DemoAppView()
        {
            this.InitializeComponent();
            this.DataContext = new DemoAppVM();
        }

        private void Hyperlink_RequestNavigate(object pSender, RequestNavigateEventArgs pE)
        {
            if (pE == null || pE.Uri == null)
                return;
            
            // The absolute URI is started as a process so the shell opens it, and Handled stops
            // further handling of the navigation event.
            Process.Start(new ProcessStartInfo(pE.Uri.AbsoluteUri));
            pE.Handled = true;
        }
    }
}
