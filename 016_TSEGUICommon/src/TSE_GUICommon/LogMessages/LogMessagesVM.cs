/*
 * Presents a log message collection as a paged list of LogMessageVM wrappers, with commands that
 * copy every listed message or the selected one to the clipboard, and helpers that find a message
 * by its signature counter. The model constructor stores the collection through SetValues, fixes
 * the page size at 50 and the total count to the collection size, then calls SetCurrentPageItems.
 * InitViewModel rebuilds the list for one page from an inclusive index range into Model, so Model
 * must be set before paging runs. The listed items are wrappers created on demand, while the model
 * collection stays the source of the data.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using CytaNex.IF;
using CytaNex.LogMessages;
using TSE_GUICommon.Export;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.LogMessages
{
    using LogMessages = CytaNex.LogMessages.LogMessages;

    public class LogMessagesVM : PagedListVM<LogMessageVM>, IConvertableViewModel<LogMessages>
    {
        /// <summary>
        /// pModel must not be null, since its Count is read for the base call before any null
        /// check.
        /// </summary>
        public LogMessagesVM(LogMessages pModel) : base(50, pModel.Count)
        {
            SetValues(pModel);
            ItemsPerPage = 50;

            if (Model != null)
            {
                TotalItemCount = Model.Count;
            }

            SetCurrentPageItems();
        }

        public LogMessagesVM(ExportVM pOwner) : base(50, 0)
        {
            Owner = pOwner;
        }

        /// <summary>
        /// Builds a view model from existing wrappers: any items the base created are cleared, then
        /// each given wrapper is added in order, and Model stays unset.
        /// </summary>
        private LogMessagesVM(ObservableCollection<LogMessageVM> pItems) : base(50, pItems.Count)
        {
            if (Items != null)
            {
                Items.Clear();
            }

            foreach (var item in pItems)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Gives an empty view model with zero page size and zero items, no model and no owner.
        /// </summary>
        public LogMessagesVM() : base(0, 0)
        {
        }

        public ExportVM Owner { get; set; }

        #region COMMANDS
        private RelayCommand mCopyAll;

        public RelayCommand CopyAllCommand
        {
            get
            {
                if (mCopyAll == null)
                {
                    mCopyAll = new RelayCommand(CopyAllCommandExecute, CopyAllCommandCanExecute);
                }

                return mCopyAll;
            }
        }

        /// <summary>
        /// Appends the current items one after another, so the clipboard ends up holding its
        /// earlier text followed by all messages with no separator, e.g. old text "A" and messages
        /// m1, m2 give "Am1m2".
        /// </summary>
        private void CopyAllCommandExecute(object obj)
        {

            if (Items != null)
            {
                foreach (var pMessage in Items)
                {
                    AddLogMessageToClipboard(pMessage);
                }
            }
        }

        /// <summary>
        /// Reads the current clipboard text and appends this message's text to it; if reading
        /// fails, the message replaces the clipboard content instead. Items without a model are
        /// skipped.
        /// </summary>
        private static void AddLogMessageToClipboard(LogMessageVM pMessage)
        {
            if (pMessage != null && pMessage.Model != null)
            {
                string newContent = "";
                try
                {
                    newContent = Clipboard.GetText();
                }
                catch (Exception)
                {
                }

                Clipboard.SetText(newContent + pMessage.Model?.ToString());
            }
        }

        /// <summary>
        /// Unlike AddLogMessageToClipboard, this replaces the clipboard content with the single
        /// message.
        /// </summary>
        private static void CopyLogMessageToClipboard(LogMessageVM pMessage)
        {
            if (pMessage != null && pMessage.Model != null)
            {
                Clipboard.SetText(pMessage.Model.ToString());
            }
        }

        private bool CopyAllCommandCanExecute(object obj)
        {
            return AnyItemsExists();
        }

        private RelayCommand mCopySelectedCommand;
        public RelayCommand CopySelectedCommand
        {
            get
            {
                if (mCopySelectedCommand == null)
                {
                    mCopySelectedCommand = new RelayCommand(CopySelectedCommandExecute, CopySelectedCommandCanExecute);
                }

                return mCopySelectedCommand;
            }
        }

        private void CopySelectedCommandExecute(object obj)
        {

            if (SelectedItem != null)
            {
                CopyLogMessageToClipboard(SelectedItem);
            }
        }

        private bool CopySelectedCommandCanExecute(object obj)
        {
            return SelectedItem != null;
        }
        #endregion

        public LogMessages Model { get; set; }
        /// <summary>
        /// Clears the list and adds a wrapper for every model message, whatever the page range; a
        /// null model leaves the list empty.
        /// </summary>
        public void SetValues(LogMessages pModel)
        {
            Model = pModel;
            Clear();
            if (Model != null)
            {
                foreach (var item in Model)
                {
                    Add(new LogMessageVM(item));
                }
            }
        }

        public LogMessages ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Finds the first message whose protocol data carries the given signature counter and
        /// selects by its model index; messages without protocol data are skipped, and when nothing
        /// matches the index stays 0, so the first item is selected.
        /// </summary>
        public void SelectedBySignatureCounter(long pModelIndexReference)
        {
            int index = 0;
            if (Model != null)
            {
                foreach (var item in Model)
                {
                    if (item != null && item.ProtocolData != null && item.ProtocolData.SignatureCounter == pModelIndexReference)
                    {
                        index = Model.IndexOf(item);
                        break;
                    }
                }
            }
            
            SelectItemByIndex(index);
        }

        /// <summary>
        /// Returns a new wrapper around the first matching message rather than the instance held in
        /// Items, or null when there is no model or no match.
        /// </summary>
        public LogMessageVM GetBySignatureCounter(long pSigCount)
        {
            if (Model != null)
            {
                foreach (var item in Model)
                {
                    if (item != null && item.ProtocolData != null && item.ProtocolData.SignatureCounter == pSigCount)
                    {
                        return new LogMessageVM(item);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Both bounds are inclusive, so start 0 and end 49 load 50 messages; every index in the
        /// range must exist in Model.
        /// </summary>
        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            Clear();
            for (var i = pStartIndex; i <= pEndIndex; i++)
            {
                var item = Model[i];
                Add(new LogMessageVM(item));
            }
        }
    }
}
