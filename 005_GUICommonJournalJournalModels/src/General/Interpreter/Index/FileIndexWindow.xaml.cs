using System.Windows;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.Index
{
    /// <summary>
    /// Window that lists the entries of a journal's file index.
    /// </summary>
    public partial class FileIndexWindow : Window
    {
        public FileIndexWindow()
        {
            InitializeComponent();
        }
    }
}
