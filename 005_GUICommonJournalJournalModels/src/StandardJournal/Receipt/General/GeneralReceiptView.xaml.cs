/*
 * Code-behind for the general receipt control. It only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General
{
    public partial class GeneralReceiptView : UserControl
    {


        public GeneralReceiptView()
        {
            InitializeComponent();
        }
    }
}
