/*
 * Presents a grouped validation message model, keyed by message class, as a list view model with
 * one child list each for errors, warnings and info. Each child list is built lazily on first read
 * from the model's entry for its class, or from an empty list if the class is absent. A selection
 * made in any lazily built child list is forwarded into this list's own selection. The model is
 * set through the constructor or SetValues and is handed back unchanged as the transfer object.
 */
using Common_Journal.JournalModels.General.Validation.Messages;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System;

namespace GUI_Common_Journal.JournalModels.General.Validation.Message.List
{
    public class GroupedValidationMessageListVM : ListVM<ValidationMessageVM>, IConvertableViewModel<GroupedValidationMessageList>
    {
        private ValidationMessageListVM mErrors;
        private ValidationMessageListVM mWarnings;
        private ValidationMessageListVM mInfo;
        private RelayCommand mExportMessagesByTypeCommand;
        private bool mErrorsChecked;
        private bool mWarningsChecked;
        private bool mInfosChecked;

        public ValidationMessageListVM Errors
        {
            get
            {
                // Built once and cached, so a later change of Model does not rebuild it; assigning
                // null through the setter makes the next read build it again. Only lists built
                // here are subscribed to the selection handler.
                if (mErrors == null)
                {
                    var lValidationMessages = GetMessagesByType(ValidationMessageClass.Error);
                    mErrors = new ValidationMessageListVM(lValidationMessages, ValidationMessageClass.Error);
                    mErrors.SelectedItemChanged += AnySelectedGroupMessageChangedHandler;
                }
                return mErrors;
            }
            set
            {
                mErrors = value;
                ThrowPropertyChangedEvent(nameof(Errors));
            }
        }

        public ValidationMessageListVM Warnings
        {
            get
            {
                // Same lazy build and caching as Errors, using the Warning class.
                if (mWarnings == null)
                {
                    var lValidationMessages = GetMessagesByType(ValidationMessageClass.Warning);
                    mWarnings = new ValidationMessageListVM(lValidationMessages, ValidationMessageClass.Warning);
                    mWarnings.SelectedItemChanged += AnySelectedGroupMessageChangedHandler;
                }
                return mWarnings;
            }
            set
            {
                mWarnings = value;
                ThrowPropertyChangedEvent(nameof(Warnings));
            }
        }

        public ValidationMessageListVM Info
        {
            get
            {
                // Same lazy build and caching as Errors, using the Info class.
                if (mInfo == null)
                {
                    var lValidationMessages = GetMessagesByType(ValidationMessageClass.Info);
                    mInfo = new ValidationMessageListVM(lValidationMessages, ValidationMessageClass.Info);
                    mInfo.SelectedItemChanged += AnySelectedGroupMessageChangedHandler;
                }
                return mInfo;
            }
            set
            {
                mInfo = value;
                ThrowPropertyChangedEvent(nameof(Info));
            }
        }

        public GroupedValidationMessageList Model { get; set; }

        public GroupedValidationMessageListVM(GroupedValidationMessageList pModel)
        {
            SetValues(pModel);
        }

        public void SetValues(GroupedValidationMessageList pModel)
        {
            Model = pModel;
        }

        public GroupedValidationMessageList ToDataTransferObject()
        {
            return Model;
        }


        /// <summary>
        /// Model must be set before any child list is read, because ContainsKey is called on it
        /// directly. When the class is present, the model's own list for that class is returned
        /// rather than the new empty list.
        /// </summary>
        private ValidationMessageList GetMessagesByType(ValidationMessageClass pType)
        {
            var lValidationMessages = new ValidationMessageList();
            if (Model.ContainsKey(pType))
            {
                lValidationMessages = Model[pType];
            }
            return lValidationMessages;
        }

        private void AnySelectedGroupMessageChangedHandler(object pPsender, SelectedItemChangedEventArgs pPargs)
        {
            // Forwards the child's newly selected item into this list's selection.
            if (pPargs == null) throw new ArgumentNullException(nameof(pPargs));
            SelectItem(pPargs.NewItem, false);
        }

        public bool AnyItemsExists()
        {
            // Short-circuits, so if errors exist the warning and info lists are not built by this
            // call.
            return Errors.AnyItemsExist ||
                   Warnings.AnyItemsExist ||
                   Info.AnyItemsExist;
        }

    }
}
