/*
 * Wraps the taxonomy Head for binding. Its creation date and sequence range are turned into one
 * summary string, and its company is exposed as a lazily built CompanyVM.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head
{
    public class HeadVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Head>
    {
        private CompanyVM mCompany;

        private string mHeadAsString;

        #region model

        /// <summary>
        /// pModel must not be null, since SetValues formats its fields without a check.
        /// </summary>
        public HeadVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Head pModel)
        {
            SetValues(pModel);
        }

        public string HeadAsString
        {
            get => mHeadAsString;
            set
            {
                mHeadAsString = value;
                ThrowPropertyChangedEvent(nameof(HeadAsString));
            }
        }

        public CompanyVM Company
        {
            get
            {
                // Built from Model.company on first read and cached afterwards. CompanyVM needs a
                // non-null company, because its SetValues reads the name directly.
                if (mCompany == null)
                    mCompany = new CompanyVM(Model.company);
                return mCompany;
            }
            set
            {
                mCompany = value;
                ThrowPropertyChangedEvent(nameof(Company));
            }
        }

        #endregion model

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Head Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Head pModel)
        {
            Model = pModel;

            // For example, start 1 and end 42 give a second line " Start: 1 End: 42", with the
            // leading space kept after the line break.
            HeadAsString = $"Date: {Model.creation_date}\n Start: {Model.start_sequence_number} End: {Model.end_sequence_number}";
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Head ToDataTransferObject()
        {
            return Model;
        }
    }
}
