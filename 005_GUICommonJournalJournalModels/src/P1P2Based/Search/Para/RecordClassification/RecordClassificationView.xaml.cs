/*
 * Code-behind for the record classification view, which only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Search.Para.RecordClassification
{
    /// <summary>
    /// Interaction logic for RecordClassificationView.xaml
    /// </summary>
    public partial class RecordClassificationView : UserControl
    {
        public RecordClassificationView()
        {
            InitializeComponent();
        }
    }
}
