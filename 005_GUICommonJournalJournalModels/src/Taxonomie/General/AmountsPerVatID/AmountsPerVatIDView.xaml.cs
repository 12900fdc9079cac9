/*
 * Code-behind for the per-VAT-ID amounts view; InitializeComponent loads its XAML markup.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.General.AmountsPerVatID
{
    using System.Windows.Controls;

    public partial class AmountsPerVatIDView : UserControl
    {
        public AmountsPerVatIDView()
        {
            this.InitializeComponent();
        }
    }
}
