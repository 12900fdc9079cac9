/*
 * Code-behind for the tax-rate list UserControl; the layout comes entirely from its XAML, and the
 * constructor does nothing but call InitializeComponent to load it.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Product;
using GUI_Common_Journal.Behaviors.UI;
using GUI_Common_Journal.Interfaces;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes
{
    /// <summary>
    /// Interaktionslogik für TaxrateListView.xaml
    /// </summary>
    public partial class TaxrateListView : UserControl
    {
        public TaxrateListView()
        {
            InitializeComponent();
        }
    }
}
