/*
 * Shows a department offer record as a receipt position. The constructor passes the record up to
 * AOffertPositionVM and then stores it through SetValues. ToDataTransferObject hands back the
 * stored instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Offert
{
    public class DepartmentOffertPositionVM : AOffertPositionVM, IConvertableViewModel<DepartmentOffertPosition>
    {
        /// <summary>
        /// 
        /// </summary>
        public DepartmentOffertPosition Model { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        /// <param name="pOwner"></param>
        public DepartmentOffertPositionVM(DepartmentOffertPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            // Runs after the base constructor, so Model is only assigned once the base is built.
            SetValues(pModel);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(DepartmentOffertPosition pModel)
        {
            // No null check: a null record stays null in Model.
            Model = pModel;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public DepartmentOffertPosition ToDataTransferObject()
        {
            // Returns the stored reference unchanged.
            return Model;
        }
    }
}
