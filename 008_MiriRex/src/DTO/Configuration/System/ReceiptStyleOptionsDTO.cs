/*
 * Holds the print style chosen for each kind of receipt or receipt line, one enum property per
 * item, each backed by a public int property that carries the actual value. Getters cast the
 * stored int to the enum and setters cast the enum to int, so the two views always agree and
 * writing either one changes both. Receipt is the one style typed NormalDoubleHeightCompressed;
 * the other seventeen use NormalCompressed. A fresh instance has every number at 0, and the copy
 * constructor carries all eighteen values over from another instance.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// No setter validates its input and no style depends on another, so any int, including one
    /// matching no enum member, can be stored and read back through the enum view.
    /// </summary>
    public class ReceiptStyleOptionsDTO
    {
        /// <summary>
        /// Every backing int starts at 0, so each style reads as its enum's value 0 until it is
        /// set.
        /// </summary>
        public ReceiptStyleOptionsDTO() { }

        /// <summary>
        /// Copies each style from the source through the enum properties; each write lands in this
        /// instance's own backing int, so later changes to the source are not seen by the copy.
        /// </summary>
        public ReceiptStyleOptionsDTO(ReceiptStyleOptionsDTO pReceiptStyleOptions)
        {
            // With a null source the constructor returns early and the instance keeps its all-zero
            // defaults instead of throwing.
            if (pReceiptStyleOptions == null) return;

            // The list covers all eighteen styles; a style added to the class but not here would
            // stay at 0 in every copy.
            Receipt = pReceiptStyleOptions.Receipt;
            OrderReceipt = pReceiptStyleOptions.OrderReceipt;
            Ticket = pReceiptStyleOptions.Ticket;
            SalesTotal = pReceiptStyleOptions.SalesTotal;
            PayMedia = pReceiptStyleOptions.PayMedia;
            ChangeAmount = pReceiptStyleOptions.ChangeAmount;
            AllVoid = pReceiptStyleOptions.AllVoid;
            TableNumber = pReceiptStyleOptions.TableNumber;
            GuestNumber = pReceiptStyleOptions.GuestNumber;
            OldBalance = pReceiptStyleOptions.OldBalance;
            NewBalance = pReceiptStyleOptions.NewBalance;
            Invoice = pReceiptStyleOptions.Invoice;
            Proforma = pReceiptStyleOptions.Proforma;
            InvoicePrint = pReceiptStyleOptions.InvoicePrint;
            TableSeperate = pReceiptStyleOptions.TableSeperate;
            TableChange = pReceiptStyleOptions.TableChange;
            TableGather = pReceiptStyleOptions.TableGather;
            TableInvoice = pReceiptStyleOptions.TableInvoice;
        }

        /// <summary>
        /// ReceiptAsInt is read against NormalDoubleHeightCompressed, so its numbers must be
        /// interpreted with a different enum than every other store in this class.
        /// </summary>
        public int ReceiptAsInt { get; set; }
        public ECRConfigurationSwitches.NormalDoubleHeightCompressed Receipt
        {
            get { return (ECRConfigurationSwitches.NormalDoubleHeightCompressed)ReceiptAsInt; }
            set { ReceiptAsInt = (int)value; }
        }

        public int OrderReceiptAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed OrderReceipt
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)OrderReceiptAsInt; }
            set { OrderReceiptAsInt = (int)value; }
        }

        public int TicketAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed Ticket
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TicketAsInt; }
            set { TicketAsInt = (int)value; }
        }

        public int SalesTotalAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed SalesTotal
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)SalesTotalAsInt; }
            set { SalesTotalAsInt = (int)value; }
        }

        public int PayMediaAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed PayMedia
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)PayMediaAsInt; }
            set { PayMediaAsInt = (int)value; }
        }

        /// <summary>
        /// The backing name is ChangeAmtAsInt while the enum view is ChangeAmount, so code that
        /// reads or writes the number by name must use ChangeAmtAsInt.
        /// </summary>
        public int ChangeAmtAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed ChangeAmount
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)ChangeAmtAsInt; }
            set { ChangeAmtAsInt = (int)value; }
        }

        public int AllVoidAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed AllVoid
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)AllVoidAsInt; }
            set { AllVoidAsInt = (int)value; }
        }

        public int TableNumberAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed TableNumber
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableNumberAsInt; }
            set { TableNumberAsInt = (int)value; }
        }

        public int GuestNumberAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed GuestNumber
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)GuestNumberAsInt; }
            set { GuestNumberAsInt = (int)value; }
        }

        public int OldBalanceAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed OldBalance
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)OldBalanceAsInt; }
            set { OldBalanceAsInt = (int)value; }
        }

        public int NewBalanceAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed NewBalance
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)NewBalanceAsInt; }
            set { NewBalanceAsInt = (int)value; }
        }

        public int InvoiceAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed Invoice
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)InvoiceAsInt; }
            set { InvoiceAsInt = (int)value; }
        }

        public int ProformaAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed Proforma
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)ProformaAsInt; }
            set { ProformaAsInt = (int)value; }
        }

        public int InvoicePrintAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed InvoicePrint
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)InvoicePrintAsInt; }
            set { InvoicePrintAsInt = (int)value; }
        }

        public int TableSeperateAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed TableSeperate
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableSeperateAsInt; }
            set { TableSeperateAsInt = (int)value; }
        }

        public int TableChangeAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed TableChange
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableChangeAsInt; }
            set { TableChangeAsInt = (int)value; }
        }

        public int TableGatherAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed TableGather
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableGatherAsInt; }
            set { TableGatherAsInt = (int)value; }
        }

        /// <summary>
        /// TableInvoice closes the list; as with each style above, setting TableInvoice = x stores
        /// (int)x in TableInvoiceAsInt, and reading it returns that number cast back to
        /// NormalCompressed.
        /// </summary>
        public int TableInvoiceAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed TableInvoice
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableInvoiceAsInt; }
            set { TableInvoiceAsInt = (int)value; }
        }
    }
}
