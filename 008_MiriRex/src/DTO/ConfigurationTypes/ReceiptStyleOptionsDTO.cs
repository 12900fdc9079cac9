using System;
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    /// <summary>
    /// The DTO for the Receipt style functional options
    /// </summary>
    public class ReceiptStyleOptionsDTO
    {

        #region Constructors
        /// <summary>
        /// Default Contructor
        /// </summary>
        public ReceiptStyleOptionsDTO()
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="pReceiptStyleOptions">The object to be deep copied</param>
        public ReceiptStyleOptionsDTO(ReceiptStyleOptionsDTO pReceiptStyleOptions)
        {
            // A null source leaves every property at its default, so every stored integer stays 0
            // and each enum reads back as whichever member has the value 0.
            if (pReceiptStyleOptions == null)   return;

            // Copying through the enum properties sets the matching AsInt backing value, so the
            // copy carries the same stored integers as the source.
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
        #endregion

        #region Properties

        /// <summary>
        /// Receipt AS Integer
        /// </summary>
        public int ReceiptAsInt { get; set; }

        /// <summary>
        /// Normal or Double Height or compressed print of Receipt
        /// </summary>
        public ECRConfigurationSwitches.NormalDoubleHeightCompressed Receipt
        {
            // The cast performs no range check, so an integer from storage outside the enum's
            // members comes back unchanged as an undefined enum value.
            get { return (ECRConfigurationSwitches.NormalDoubleHeightCompressed)ReceiptAsInt; }
            // Only this integer is stored; the enum property has no field of its own, so setting
            // either one changes both.
            set { ReceiptAsInt = (int)value; }
        }

        /// <summary>
        /// OrderReceiptAsInt
        /// </summary>
        public int OrderReceiptAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print of a Detailed Receipt for kitchen
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed OrderReceipt
        {
            // As with every pair below, the enum is a view over the AsInt value, and storage must
            // keep that integer stable for a saved choice to read back the same way.
            get { return (ECRConfigurationSwitches.NormalCompressed)OrderReceiptAsInt; }
            set { OrderReceiptAsInt = (int)value; }
        }

        /// <summary>
        /// TicketAsInt
        /// </summary>
        public int TicketAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print of a Detailed Receipt for No-Sales
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed Ticket
        {
            // Values are copied as whole integers, so a stored number with no matching member in
            // NormalCompressed survives a copy and a round trip unchanged.
            get { return (ECRConfigurationSwitches.NormalCompressed)TicketAsInt; }
            set { TicketAsInt = (int)value; }
        }

        /// <summary>
        /// SalesTotalAsInt
        /// </summary>
        public int SalesTotalAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Total Sales
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed SalesTotal
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)SalesTotalAsInt; }
            set { SalesTotalAsInt = (int)value; }
        }

        /// <summary>
        /// PayMediaASInt
        /// </summary>
        public int PayMediaAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Pay Media
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed PayMedia
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)PayMediaAsInt; }
            set { PayMediaAsInt = (int)value; }
        }

        /// <summary>
        /// ChangeAmtAsInt
        /// </summary>
        public int ChangeAmtAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Change Amount
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed ChangeAmount
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)ChangeAmtAsInt; }
            set { ChangeAmtAsInt = (int)value; }
        }

        /// <summary>
        /// AllVoidAsInt
        /// </summary>
        public int AllVoidAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print for Void
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed AllVoid
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)AllVoidAsInt; }
            set { AllVoidAsInt = (int)value; }
        }

        /// <summary>
        /// TableNumberAsInt
        /// </summary>
        public int TableNumberAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Table Number on Void, Coupon and No-Sales
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed TableNumber
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableNumberAsInt; }
            set { TableNumberAsInt = (int)value; }
        }

        /// <summary>
        /// GuestNumberAsInt
        /// </summary>
        public int GuestNumberAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Guest Number on Void, Coupon and No-Sales
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed GuestNumber
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)GuestNumberAsInt; }
            set { GuestNumberAsInt = (int)value; }
        }

        /// <summary>
        /// OldBalAsInt
        /// </summary>
        public int OldBalanceAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Old Balance
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed OldBalance
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)OldBalanceAsInt; }
            set { OldBalanceAsInt = (int)value; }
        }

        /// <summary>
        /// NewBalAsInt
        /// </summary>
        public int NewBalanceAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - New Balance
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed NewBalance
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)NewBalanceAsInt; }
            set { NewBalanceAsInt = (int)value; }
        }

        /// <summary>
        /// InvoiceAsInt
        /// </summary>
        public int InvoiceAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Invoice
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed Invoice
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)InvoiceAsInt; }
            set { InvoiceAsInt = (int)value; }
        }

        /// <summary>
        /// ProformaAsInt
        /// </summary>
        public int ProformaAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Draft Invoice
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed Proforma
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)ProformaAsInt; }
            set { ProformaAsInt = (int)value; }
        }

        /// <summary>
        /// Invoice PrintAsInt
        /// </summary>
        public int InvoicePrintAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Duplicate Invoice Reprint
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed InvoicePrint
        {
            // This InvoicePrint uses NormalCompressed, while TrackingOptionsDTO has an
            // InvoicePrint of type InternalExternal, so the two are separate settings despite
            // sharing a name.
            get { return (ECRConfigurationSwitches.NormalCompressed)InvoicePrintAsInt; }
            set { InvoicePrintAsInt = (int)value; }
        }

        /// <summary>
        /// Table SeperateAsInt
        /// </summary>
        public int TableSeperateAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Table Seperate ?
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed TableSeperate
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableSeperateAsInt; }
            set { TableSeperateAsInt = (int)value; }
        }

        /// <summary>
        /// Table ChangeAsInt
        /// </summary>
        public int TableChangeAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Table Change ?
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed TableChange
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableChangeAsInt; }
            set { TableChangeAsInt = (int)value; }
        }

        /// <summary>
        /// TableGatherAsInt
        /// </summary>
        public int TableGatherAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed Print - Table Gather ?
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed TableGather
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)TableGatherAsInt; }
            set { TableGatherAsInt = (int)value; }
        }

        /// <summary>
        /// TableInvoiceAsInt
        /// </summary>
        public int TableInvoiceAsInt { get; set; }
        /// <summary>
        /// Normal or Compressed Print - Table Invoice
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed TableInvoice
        {
            // TableInvoice is the last property the copy constructor assigns; any setting added
            // here needs its own line there too, or copies will leave it at 0.
            get { return (ECRConfigurationSwitches.NormalCompressed)TableInvoiceAsInt; }
            set { TableInvoiceAsInt = (int)value; }
        }

        #endregion
    }
}
