/*
 * Turns any receipt into a single ReceiptRow by testing its runtime type and handing it to the
 * matching converter for registration, programming, service or unknown receipts. Each branch
 * replaces the row built from the header, so the returned row comes entirely from the chosen
 * converter. The four converters are created once with this object and reused for every call. A
 * null receipt or one without a header is rejected before any dispatch, and a programming receipt
 * with receipt number 0 yields null instead of a row.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special;
using Common_Journal.JournalModels.Tables.Receipt;
using System;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Programming;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.RegistrationReceipt;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Service;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Unknown;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter
{
    public class Receipt2ReceiptRow : ARowConverter<ReceiptRow, AReceipt>
    {
        /// <summary>
        /// Sub-converters are held per instance, so one Receipt2ReceiptRow reuses them across all
        /// Convert calls instead of creating them for each receipt.
        /// </summary>
        private readonly RegistrationReceipt2ReceiptRow mRegistrationReceipt2ReceiptRowConverter = new RegistrationReceipt2ReceiptRow();

        private readonly ProgrammingReceipt2ReceiptRow mProgrammingReceiptConverter = new ProgrammingReceipt2ReceiptRow();

        private readonly ServiceReceiptConverter mServiceReceiptConverter = new ServiceReceiptConverter();

        private readonly UnknownReceiptConverter mUnknownReceiptConverter = new UnknownReceiptConverter();

        /// <summary>
        /// Builds a bare row from the header's end time and clerk info and copies the training
        /// flag. Unlike the registration converter, it passes ClerkInfo through directly and sets
        /// no receipt or register number.
        /// </summary>
        protected override ReceiptRow CreateNewRow(JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            return new ReceiptRow(pHeader.EndDateTime, "", pHeader.ClerkInfo) { IsTraining = pHeader.IsTrainingReceipt };
        }

        public override ReceiptRow Convert(AReceipt pReceipt)
        {
            if (pReceipt == null) { throw new ArgumentNullException("pReceipt"); }
            if (pReceipt.Header == null)
            {
                throw new ArgumentException();
            }

            ReceiptRow result = this.CreateNewRow(pReceipt.Header);

            // The type tests run in this order and the first match wins. A receipt kind not listed
            // here reaches the final else and throws, with its runtime type named in the message.
            if (pReceipt is ARegistrationReceipt)
            {
                result = this.mRegistrationReceipt2ReceiptRowConverter.Convert(pReceipt as ARegistrationReceipt);
            }
            else if (pReceipt is ProgrammingReceipt)
            {
                // A programming receipt numbered 0 is skipped and the method returns null, so
                // callers must be ready for a null row.
                if (pReceipt.Header.ReceiptNumber == 0) { return null; }
                result = this.mProgrammingReceiptConverter.Convert(pReceipt as ProgrammingReceipt);
            }
            else if (pReceipt is ServiceReceipt)
            {
                result = this.mServiceReceiptConverter.Convert(pReceipt as ServiceReceipt);
            }
            else if (pReceipt is UnknownReceipt)
            {
                result = this.mUnknownReceiptConverter.Convert(pReceipt as UnknownReceipt);
            }
            else
            {
                throw new NotImplementedException("Receipt-conversion not implemented: " + pReceipt.GetType());
            }

            return result;
        }
    }
}
