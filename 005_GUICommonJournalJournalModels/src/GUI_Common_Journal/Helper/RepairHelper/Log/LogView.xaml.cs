namespace GUI_Common_Journal.Helper.RepairHelper.Log
{
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LogView.xaml
    /// </summary>
    public partial class LogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogView"/> class.
        /// </summary>
        public LogView()
        {
            this.InitializeComponent();
            // DataContext is normally still null here, since it is inherited later; the
            // DataContextChanged handler does the actual subscription.
            var tmpChanges = this.DataContext as LogEntriesVM;
            if (tmpChanges != null && tmpChanges.Items != null)
            {
                tmpChanges.Items.CollectionChanged += this.LogEntriesChangedHandler;
            }
        }

        /// <summary>
        /// Logs the entries changed handler.
        /// </summary>
        /// <param name="pSender">The sender.</param>
        /// <param name="pE">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void LogEntriesChangedHandler(object pSender, NotifyCollectionChangedEventArgs pE)
        {
            // Keeps the newest log entry in view whenever the entry collection changes.
            if (this.Scroller != null)
            {
                this.Scroller.ScrollToEnd();
            }
        }

        private void LogView_OnDataContextChanged(object pSender, DependencyPropertyChangedEventArgs pE)
        {
            // The handler is never removed from the old context's collection, so a view whose
            // context changes stays subscribed to every collection it has been given.
            var tmpChanges = this.DataContext as LogEntriesVM;
            if (tmpChanges != null && tmpChanges.Items != null)
            {
                tmpChanges.Items.CollectionChanged += this.LogEntriesChangedHandler;
            }
        }
    }
}
