/*
 * Turns a receipt position model into its matching view model. It tests the model's runtime type
 * against a fixed series of position kinds and calls that kind's view-model constructor with the
 * model and the list that will hold it. The tests run top to bottom and the first match returns.
 * Because the is operator also matches derived classes, a model whose class derives from an
 * earlier-tested type is handled as that earlier type. Null arguments and unlisted types throw, so
 * callers get either a view model or an exception, never null.
 */
using System;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract;
using GUI_Common_Journal.Printing.ReceiptPrinting.Creator.Part;
using Common_Journal.General.Exceptions;
using Common_Journal.General.SDC;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Securtiy;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using DepartmentPositionModel = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department.DepartmentPosition;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position
{
    public class PositionFactory : SingletonBase<ReceiptFactory>
    {
        /// <summary>
        /// Static, so no instance is needed. pBelongsToList is handed unchanged to the created view
        /// model as the list it belongs to.
        /// </summary>
        public static RegistrationReceiptPositionVM BuildPosition(ARegistrationReceiptPosition pPosition,ReceiptPositionListVM pBelongsToList)
        {
            // Both arguments are checked before any type test, so a null list fails even for a
            // position of a known kind.
            if (pPosition == null)
                throw new ArgumentNullException(nameof(pPosition));

            if(pBelongsToList == null)
                throw new ArgumentNullException(nameof(pBelongsToList));

            // Each branch tests with is and then casts with as. The as-cast cannot yield null here
            // because the is test just succeeded for the same object.
            if (pPosition is SecurityPosition)
            {
                return new Security.SecurityPositionVM(pPosition as SecurityPosition,pBelongsToList);
            }

            // Order matters when adding or moving branches. A test placed below a test for one of
            // its base classes would never be reached.
            if (pPosition is DepartmentOffertPosition)
            {
                return new Offert.DepartmentOffertPositionVM(pPosition as DepartmentOffertPosition, pBelongsToList);
            }

            if (pPosition is ReturnPosition)
            {
                return new Return.ReturnPositionVM(pPosition as ReturnPosition, pBelongsToList);
            }

            // DepartmentPositionModel is an alias for the model class. Inside this namespace the
            // bare name DepartmentPosition is taken by the qualifier of the view-model constructor
            // on the next line.
            if (pPosition is DepartmentPositionModel)
            {
                return new DepartmentPosition.DepartmentPositionVM(pPosition as DepartmentPositionModel, pBelongsToList);
            }

            if (pPosition is PluOffertPosition)
            {
                return new Offert.PluOffertPositionVM(pPosition as PluOffertPosition, pBelongsToList);
            }

            if (pPosition is PluPosition)
            {
                return new Plu.Standard.PluPositionVM(pPosition as PluPosition, pBelongsToList);
            }

            if (pPosition is SubTotalPosition)
            {
                return new SumUp.SubTotalPositionVM(pPosition as SubTotalPosition, pBelongsToList);
            }

            // The receipt, instant and row cancel models each map to a separate view model in
            // their own Cancel sub-namespace.
            if (pPosition is RegistrationReceiptCancelPosition)
            {
                return new Cancel.Receipt.ReceiptCancelPositionVM(pPosition as RegistrationReceiptCancelPosition, pBelongsToList);
            }

            if (pPosition is InstantCancelPosition)
            {
                return new Cancel.Instant.InstantCancelPositionVM(pPosition as InstantCancelPosition, pBelongsToList);
            }

            if (pPosition is RowCancelPosition)
            {
                return new  Cancel.Row.RowCancelPositionVM(pPosition as RowCancelPosition, pBelongsToList);
            }

            if (pPosition is ChargeDiscountPosition)
            {
                return new  ChargeDiscount.ChargeDiscountPositionVM(pPosition as ChargeDiscountPosition, pBelongsToList);
            }

            if (pPosition is PartialReceiptTotalPosition)
            {
                return new PartialReceiptTotal.PartialReceiptTotalPositionVM(pPosition as PartialReceiptTotalPosition, pBelongsToList);
            }

            if (pPosition is TipPosition)
            {
                return new Tip.TipPositionVM(pPosition as TipPosition, pBelongsToList);
            }

            if (pPosition is TakeOutPosition)
            {
                return new TakeOut.TakeoutPositionVM(pPosition as TakeOutPosition, pBelongsToList);
            }

            if (pPosition is PayinPayoutPosition)
            {
                return new PayinPayout.PayinPayoutPositionVM(pPosition as PayinPayoutPosition, pBelongsToList);
            }

            // Reached for any position class not matched above, including a new model kind that
            // has no branch here yet. The exception carries no parameter name or message.
            throw new ArgumentOutOfRangeException();
        }
    }
}
