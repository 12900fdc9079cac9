/*
 * Shows a validation message list page by page. Setting the model stores it and sets up paging,
 * and the overrides GetTotalItemCount and InitViewModel give the paging base the item count and
 * fill Items with message view models for one index range. The caption is the message count
 * followed by an optional message class.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Message.List
{
    using Common_Journal.JournalModels.General.Validation.Messages;
    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.Common.ListViewModel;

    public class ValidationMessageListVM : PagedListVM<ValidationMessageVM>, IConvertableViewModel<ValidationMessageList>
    {
        public bool AnyItemsExist => AnyItemsExists();
        public ValidationMessageListVM(ValidationMessageList pModel)
        {
            this.SetValues(pModel);
            this.SetCaption();
        }

        /// <summary>
        /// Runs the base constructor first, which sets a caption without a class. This constructor
        /// then overwrites it with the given class.
        /// </summary>
        public ValidationMessageListVM(ValidationMessageList pModel, ValidationMessageClass pType): this (pModel)
        {
            this.SetCaption(pType);
        }

        public ValidationMessageList Model { get; set; }

        public void SetValues(ValidationMessageList pModel)
        {
            if (pModel == null)
            {
                pModel = new ValidationMessageList();
            }

            this.Model = pModel;

            // Paging is set up again, with 100 passed to the base, each time a model is set.
            this.InitPaging(100);
        }

        public ValidationMessageList ToDataTransferObject()
        {
            if (this.Model == null)
            {
                this.Model = new ValidationMessageList();
            }

            return this.Model;
        }

        private void SetCaption(ValidationMessageClass? pType = null)
        {
            if (this.Model == null)
            {
                return;
            }

            var count = this.Model.Count;
            // Concatenating a null class adds nothing, so 12 messages give "12 " without a class
            // and "12 Info" with the Info class.
            base.SetCaption(count + " " + pType);
        }

        /// <summary>
        /// Wraps the model message in its view model and passes it to the base Add overload.
        /// </summary>
        private void Add(ValidationMessage pMessage)
        {
            var message = new ValidationMessageVM(pMessage);
            this.Add(message);
        }

        /// <summary>
        /// An absent model counts as zero items.
        /// </summary>
        protected override int GetTotalItemCount()
        {
            if (this.Model != null)
            {
                return this.Model.Count;
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds Items for one page: both indices are inclusive, so 0 and 99 read 100 entries,
        /// and null entries are skipped, leaving that page shorter. The indexer is called for every
        /// index in the range, so pEndIndex must stay below Model.Count.
        /// </summary>
        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            if (this.Items == null || this.Model == null)
            {
                return;
            }

            this.Items.Clear();
            for (var i = pStartIndex; i <= pEndIndex; i++)
            {
                var current = this.Model[i];
                if (current != null)
                {
                    this.Add(current);
                }
            }
        }
    }
}
