/*
 * Code-behind that keeps the selected element visible. When the data context becomes a
 * P1P2BasedElementListVM, it subscribes to that list's SelectedItemChanged event, and on each
 * change it scrolls the ElementList control to the selected item.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.P1P2Based.Element;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Element.List
{
    public partial class P1P2BasedElementListView : UserControl
    {
        #region constructors

        public P1P2BasedElementListView()
        {
            InitializeComponent();
        }

        #endregion
        #region procedures

        /// <summary>
        /// The handler is attached on each data-context change to a list view model; any other data
        /// context is ignored.
        /// </summary>
        private void FrameworkElement_OnDataContextChanged(object pSender, DependencyPropertyChangedEventArgs pE)
        {
            P1P2BasedElementListVM model = DataContext as P1P2BasedElementListVM;
            if (model == null)
            {
                return;
            }

            model.SelectedItemChanged += SelectedItemChangedHandler;
        }

        private void SelectedItemChangedHandler(object pPsender, ListVM<P1P2BasedModelElementVM>.SelectedItemChangedEventArgs pPargs)
        {
            // The handler reads DataContext again, so it scrolls using whatever list is current,
            // and it stops if the list, its items, the selection or the named control is missing.
            P1P2BasedElementListVM model = DataContext as P1P2BasedElementListVM;
            if (model == null
                || model.Items == null
                || model.SelectedItem == null
                || ElementList == null)
            {
                return;
            }

            ElementList.ScrollIntoView(model.SelectedItem);
        } 

        #endregion
    }
}
