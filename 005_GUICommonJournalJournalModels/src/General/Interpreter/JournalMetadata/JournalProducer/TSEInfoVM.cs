/*
 * Wraps TSE producer information for the view. When no model is given, SetValues substitutes a
 * TSEInfo built from Manufacturer.FinancialAuthorities converted to a string. The base constructor
 * still receives the argument as passed, including null.
 */
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalProducer
{
    public class TSEInfoVM : AJournalProducerInfoVM, IConvertableViewModel<TSEInfo>
    {
        public TSEInfoVM(TSEInfo pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        #region IConvertableViewModel

        public TSEInfo Model { get; set; }

        public void SetValues(TSEInfo pModel)
        {
            if (pModel == null)
            {
                pModel = new TSEInfo(Manufacturer.FinancialAuthorities.ToString(), "");
            }
            Model = pModel;
        }

        public TSEInfo ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
