/*
 * Shows a journal file index as a paged list of entry view models and can open it in a modal
 * window. SetValues stores the model, using an index built from null when none is given. It copies
 * the index duration and entry count into bindable properties and then initialises paging. The
 * paged list base gets the total count and each page's contents through the GetTotalItemCount and
 * InitViewModel overrides, which wrap index entries in IndexEntryVM objects.
 */
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.Index
{
    using System;
    using System.Windows.Media.Animation;

    public class JournalIndexVM : PagedListVM<IndexEntryVM>, IConvertableViewModel<JournalIndex>
    {
        private string mIndexCreationDuration;
        private long mTotalIndices;
        private RelayCommand mOpenIndexCommand;

        public JournalIndexVM(JournalIndex pModel)
        {
            SetValues(pModel);
        }

        public long TotalIndices
        {
            get => mTotalIndices;
            set{ mTotalIndices = value; ThrowPropertyChangedEvent(nameof(TotalIndices));}
        }

        public string IndexCreationDuration
        {
            get => mIndexCreationDuration;
            set { mIndexCreationDuration = value; ThrowPropertyChangedEvent(nameof(IndexCreationDuration)); }
        }

        #region IConvertableViewModel

        public JournalIndex Model { get; set; }

        public void SetValues(JournalIndex pModel)
        {
            if (pModel == null)
            {
                // The substitute keeps Model non-null, so the duration and count reads that follow
                // do not fail on a missing index.
                pModel = new JournalIndex(null);
            }

            Model = pModel;
            IndexCreationDuration = ConvertHelper.SpanToString(Model.IndexDuration);
            TotalIndices = Model.Count;
            // This runs after Model is assigned because GetTotalItemCount and InitViewModel, the
            // overrides this class gives the paged list, both read Model.
            InitPaging(100);
        }

        public JournalIndex ToDataTransferObject()
        {
            return Model;
        }

        public JournalMetadataVM GetMetadata()
        {
            if (Model == null)
            {
                return null;
            }
            else
            {
                return new JournalMetadataVM(Model.CreateMetadata());
            }
        }

        #endregion

        protected override int GetTotalItemCount()
        {
            if (Model != null)
            {
                return Model.Count;
            }

            return 0;

            }

        /// <summary>
        /// Rebuilds Items for an inclusive index range and stops early at the end of the index. For
        /// example, with 250 entries and the range 200 to 299, entries 200 to 249 are added. At i =
        /// 250 the check 249 &lt; 250 holds, so the method returns.
        /// </summary>
        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            if (Items == null)
            {
                Items = new System.Collections.ObjectModel.ObservableCollection<IndexEntryVM>();
            }
            Items.Clear();

            if (Model != null)
            {
                for (int i = pStartIndex; i <= pEndIndex; i++)
                {
                    if(Model.Count-1 < i)
                    {
                        return;
                    }
                    var tmpJournalMessage = new IndexEntryVM(Model[i]);
                    Add(tmpJournalMessage);
                }

            }
        }

        #region GUI Handling
        /// <summary>
        /// Command for opening the index window
        ///</summary>
        public RelayCommand OpenIndexCommand
        {
            get
            {
                if (mOpenIndexCommand == null)
                {
                    mOpenIndexCommand = new RelayCommand(OpenIndexCommandExecute, OpenIndexCommandCanExecute);
                }
                return mOpenIndexCommand;
            }
        }

        /// <summary>
        ///<see cref="OpenIndexCommand"/>
        ///</summary>
        private void OpenIndexCommandExecute(object pObj)
        {
            // ShowDialog blocks until the window closes. The window binds to this same instance,
            // so paging done in it changes this view model.
            FileIndexWindow win = new FileIndexWindow(){ DataContext = this };
            win.ShowDialog();
        }

        /// <summary>
        ///<see cref="OpenIndexCommand"/>
        ///</summary>
        private static bool OpenIndexCommandCanExecute(object pObj)
        {
            return true;
        }
        #endregion
    }
}
