/*
 * Shared base for the text lines and logo shown before or after a receipt's content. The
 * constructor loads the model through SetValues, which appends the model's text lines to
 * TextLines. The logo view model is built from Model.Logo only when Graphical is first read.
 * ToDataTransferObject hands back the held model without copying the lines into it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General.PostPreDataInformation;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData
{
    public abstract class APrePostDataInformationVM : ABaseVM, IConvertableViewModel<APostPreDataInformation>
    {
        private ObservableCollection<string> mTextLines;
        /// <summary>
        /// Created on first read, so the getter does not return null.
        /// </summary>
        public ObservableCollection<string> TextLines
        {
            get {
                if (mTextLines == null)
                {
                    mTextLines = new ObservableCollection<string>();
                }
                return mTextLines;
            }
            set { mTextLines = value; ThrowPropertyChangedEvent("TextLines"); }
        }

        private ALogoVM mGraphical;
        /// <summary>
        /// Lazily wraps Model.Logo in a ReceiptLogoVM. Model must already be set, which the
        /// constructor ensures.
        /// </summary>
        public ALogoVM Graphical
        {
            get
            {
                if (mGraphical == null)
                {
                    mGraphical = new ReceiptLogoVM(Model.Logo);
                }
                return mGraphical;
            }
            set { mGraphical = value; ThrowPropertyChangedEvent("Graphical"); }
        }

        public APostPreDataInformation Model { get; set; }

        protected APrePostDataInformationVM(APostPreDataInformation pModel)
        {
            SetValues(pModel);
        }

        public void AddTextLine(string pLine)
        {
            if (TextLines == null)
            {
                TextLines = new ObservableCollection<string>();
            }
            TextLines.Add(pLine);
        }

        /// <summary>
        /// A null list adds nothing. Lines are appended after any existing ones.
        /// </summary>
        public void AddTextLines(List<string> pLine)
        {
           

            if (TextLines == null)
            {
                TextLines = new ObservableCollection<string>();
            }

            if (pLine != null)
            {
                foreach (var s in pLine)
                {
                    TextLines.Add(s);
                }
            }
            
        }

        /// <summary>
        /// A null model becomes a new PreDataInformation. Lines are appended, not replaced, so
        /// calling this again on the same instance keeps the earlier lines as well.
        /// </summary>
        public void SetValues(APostPreDataInformation pModel)
        {
            if (pModel == null)
            {
                pModel = new PreDataInformation();
            }
            Model = pModel;
            AddTextLines(pModel.TextLines);
        }

        public APostPreDataInformation ToDataTransferObject()
        {
            return Model;
        }
    }
}
