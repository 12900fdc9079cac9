/*
 * Turns any standard-journal receipt into one ReceiptRow by choosing a specialised converter from
 * the receipt's runtime type. Registration, programming, service and unknown receipts each go to
 * their own converter instance, and any other type raises NotImplementedException. A programming
 * receipt whose header number is 0 yields null instead of a row, and the journal-level caller adds
 * nothing for a null row.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Programming;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.RegistrationReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Service;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Unknown;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter
{
    public class Receipt2ReceiptRow : ARowConverter<ReceiptRow, AReceipt>
    {
        /// <summary>
        /// The four sub-converters are created once with this object and the same instances serve
        /// every call to Convert.
        /// </summary>
        private readonly RegistrationReceipt2ReceiptRow   mRegistrationReceipt2ReceiptRowConverter = 
            new RegistrationReceipt2ReceiptRow();
        private readonly ProgrammingReceipt2ReceiptRow    mProgrammingReceiptConverter             = 
            new ProgrammingReceipt2ReceiptRow();
        private readonly ServiceReceiptConverter          mServiceReceiptConverter                 = 
            new ServiceReceiptConverter();
        private readonly UnknownReceiptConverter          mUnknownReceiptConverter                 = 
            new UnknownReceiptConverter();
      
        /// <summary>
        /// Builds a row from the header's date and time, clerk info and training flag; no receipt
        /// type or number is set here.
        /// </summary>
        protected override ReceiptRow CreateNewRow(ReceiptHeader pHeader)
        {
            return new ReceiptRow(pHeader.DateTime, "", pHeader.ClerkInfo)
                   {
                       IsTraining     = pHeader.IsTrainingReceipt
                   };
        }

        public override ReceiptRow Convert(AReceipt pReceipt)
        {
            // A null receipt is an argument error, and a receipt without a header is rejected as
            // well, because CreateNewRow and the programming branch both read the header.
            if(pReceipt == null)
            {
                throw new ArgumentNullException("pReceipt");
            }
            if(pReceipt.Header== null)
            {
                throw new ArgumentException();
            }
            ReceiptRow row = CreateNewRow(pReceipt.Header);
            // The type tests run in this order, so a receipt that matches more than one check
            // takes the first branch; each branch replaces the header-only row with the
            // sub-converter's result.
            if(pReceipt is ARegistrationReceipt)
            {
                row= mRegistrationReceipt2ReceiptRowConverter.Convert(pReceipt as ARegistrationReceipt);
            } 
            else if(pReceipt is ProgrammingReceipt)
            {
                // A programming receipt numbered 0 is dropped: null goes back to the caller, and
                // StandardJournalToIDEA then adds no row for it.
                if(pReceipt.Header.ReceiptNumber == 0)
                {
                    return null;
                }
                row = mProgrammingReceiptConverter.Convert(pReceipt as ProgrammingReceipt);
            }
            else if(pReceipt is ServiceReceipt)
            {
                row = mServiceReceiptConverter.Convert(pReceipt as ServiceReceipt);
            }
            else if(pReceipt is UnknownReceipt)
            {
                row = mUnknownReceiptConverter.Convert(pReceipt as UnknownReceipt);
            }
            else
            {
                // Any AReceipt subclass not covered above stops the conversion here, with its type
                // name in the message.
                throw new NotImplementedException("Receipt-conversion not implemented: " + pReceipt.GetType());
            }
            
            return row;
        }
    }
}
