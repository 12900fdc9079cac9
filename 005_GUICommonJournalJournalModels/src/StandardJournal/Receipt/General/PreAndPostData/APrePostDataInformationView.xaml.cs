/*
 * Code-behind for the control that shows information before or after the receipt content. Apart
 * from loading its XAML layout, it holds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData
{
    /// <summary>
    /// Interaction logic for APrePostDataInformationView.xaml
    /// </summary>
    public partial class APrePostDataInformationView : UserControl
    {
        public APrePostDataInformationView()
        {
            InitializeComponent();
        }
    }
}
