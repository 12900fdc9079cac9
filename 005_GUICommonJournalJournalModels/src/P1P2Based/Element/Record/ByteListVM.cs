/*
 * Wraps a ByteList for display. A null model is replaced with an empty ByteList, so Model is never
 * null after construction, and ToString is passed through to the model.
 */
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.Common;


namespace GUI_Common_Journal.JournalModels.P1P2Based.Element.Record
{
    public class ByteListVM : ABaseVM, IConvertableViewModel<ByteList>
    {

        #region constructors

        public ByteListVM(ByteList pModel)

        {
            this.SetValues(pModel);
        }

        #endregion

        #region IConvertable

        public ByteList Model { get; set; }

        public void SetValues(ByteList pModel)
        {
            // Substituting an empty list lets ToString call Model.ToString without a null check.
            if (pModel == null)
            {
                pModel = new ByteList();
            }

            this.Model = pModel;
        }


        public ByteList ToDataTransferObject()
        {
            return this.Model;
        }

        #endregion

        #region ABaseVM

        public override string ToString()
        {
            return Model.ToString();
        }

        #endregion
    }
}
