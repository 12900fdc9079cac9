/*
 * Defines the base receipt model: header, footer, checksum, security element, origin info and
 * pre/post data, all written to XML. The XmlInclude attributes register derived receipt and report
 * types so that an XmlSerializer can write and read them through this base type. Notes and debug
 * entries are added through helper methods that create their containers on first use. Notes live
 * inside the header, so adding a note may create the header. The owning journal is kept as a back
 * reference that is left out of serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DebugInformation;
using Common_Journal.JournalModels.General.ReceiptTypeEnum;
using Common_Journal.JournalModels.General.Security;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General.PostPreDataInformation;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Footer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkPluReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.CombinationReports;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluMaintananceReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluPerTable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.SoftwareUpdate;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.BottleReturn;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Order;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Ticket;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.General
{
    // XmlSerializer rejects a derived instance held in an AReceipt-typed member unless the type is
    // listed here, so any new receipt subclass serialized this way must be added to this list.
    [Serializable]
    [XmlInclude(typeof (ZonePluReport))]
    [XmlInclude(typeof (PayinReceipt))]
    [XmlInclude(typeof (TicketReceipt))]
    [XmlInclude(typeof (TableBalanceReceipt))]
    [XmlInclude(typeof (ExtendedTableInvoice))]
    [XmlInclude(typeof (TableBalanceChangedReceipt))]
    [XmlInclude(typeof (TableChangeReceipt))]
    [XmlInclude(typeof (TableInvoice))]
    [XmlInclude(typeof (TableMergeReceipt))]
    [XmlInclude(typeof (TableSplitReceipt))]
    [XmlInclude(typeof (ClerkDepartmentReport))]
    [XmlInclude(typeof (ClerkPluReport))]
    [XmlInclude(typeof (AllClerkReport))]
    [XmlInclude(typeof (ZoneAllClerkReport))]
    [XmlInclude(typeof (CombinationReport))]
    [XmlInclude(typeof (DepartmentReport))]
    [XmlInclude(typeof (DepartmentReportGroupDTO))]
    [XmlInclude(typeof (ZoneDepartmentReport))]
    [XmlInclude(typeof (ActualDrawerStateReport))]
    [XmlInclude(typeof (ArtificialFinancialReport))]
    [XmlInclude(typeof (FinancialReport))]
    [XmlInclude(typeof (InsikaReportData))]
    [XmlInclude(typeof (DifferrenceFinancialReport))]
    [XmlInclude(typeof (HourlyReport))]
    [XmlInclude(typeof (PickupReceipt))]
    [XmlInclude(typeof (OpenTableReport))]
    [XmlInclude(typeof (PluMaintananceReport))]
    [XmlInclude(typeof (PluPerTableReport))]
    [XmlInclude(typeof (ArtificialPluReport))]
    [XmlInclude(typeof (PluGroupReport))]
    [XmlInclude(typeof (PluReport))]
    [XmlInclude(typeof (UrgentPluReport))]
    [XmlInclude(typeof (ClerkTableTransferReceipt))]
    [XmlInclude(typeof (ActualDrawerStateReport))]
    [XmlInclude(typeof (LoanReceipt))]
    [XmlInclude(typeof (SubsequentExtendedTableInvoice))]
    [XmlInclude(typeof (CorrectionTableInvoice))]
    [XmlInclude(typeof(InsikaTransactionSecurityElement))]
    [XmlInclude(typeof (InsikaReportData))]
    [XmlInclude(typeof (SoftwareUpdateReceipt))]
    [XmlInclude(typeof (PayoutReceipt))]
    [XmlInclude(typeof (ClerkChangeReceipt))]
    [XmlInclude(typeof (ClerkSelfInvoice))]
    [XmlInclude(typeof (TableSplitInvoice))]
    [XmlInclude(typeof (ClerklogoffReceipt))]
    [XmlInclude(typeof (SingleClerkReport))]
    [XmlInclude(typeof (ProgrammingReceipt))]
    [XmlInclude(typeof (BottleReturnReceipt))]
    [XmlInclude(typeof (DirectRegistrationReceipt))]
    [XmlInclude(typeof (NoSaleReceipt))]
    [XmlInclude(typeof(BottleReturnReceipt))]
    [XmlInclude(typeof(OrderReceipt))]
    public class AReceipt
    {
        /// <summary>
        /// Back reference to the owning journal. Both attributes keep it out of XML and
        /// data-contract output, so it is null after deserialization until something sets it again.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public StandardJournal BelongsToJournal;

        public PostDataInformation PostDataInformation { get; set; }
        public PreDataInformation PreDataInformation { get; set; }

        public ReceiptHeader Header { get; set; }
        public ReceiptFooter Footer { get; set; }
        public DataOriginInfo DataOriginInfo { get; set; }
        public CheckSum CheckSum { get; set; }
        public ASecurityElement Security { get; set; }
        /// <summary>
        /// This class never assigns it, so it keeps the enum's default value unless a subclass or
        /// caller sets it.
        /// </summary>
        public ReceiptMainType ReceiptMainType { get; set; }
        public DebugInformationList DebugInformation { get; set; }

        /// <summary>
        /// Builds a newline, the runtime type name, another newline and then the header's own text;
        /// for example, a PluReport gives "\nPluReport\n" followed by the header text. Header must
        /// be non-null here, because unlike AddNote this method does not create it.
        /// </summary>
        public override string ToString()
        {
            string retVal = "\n";
            retVal = retVal + GetType().Name + "\n";
            retVal += Header.ToString();
            return retVal;
        }

        /// <summary>
        /// Notes are stored on the header, so a missing header is created first. A note added this
        /// way goes with that header object, and it is no longer reachable if Header is later
        /// replaced by another instance.
        /// </summary>
        public void AddNote(NoteSender pSender, string pMessage)
        {
            if (Header == null)
            {
                Header = new ReceiptHeader();
            }

            Header.AddNote(pSender, pMessage);
        }

        /// <summary>
        /// True only when a header exists and its notes list has at least one entry. A missing
        /// header, a missing list and an empty list all give false.
        /// </summary>
        public bool NotesExists()
        {
            return Header != null && (Header.Notes != null && Header.Notes.Count > 0);
        }

        /// <summary>
        /// Returns the header's notes list as an object, or null when the header or the list is
        /// missing. An empty list is still returned, so a non-null result does not mean NotesExists
        /// is true.
        /// </summary>
        public object GetNotes()
        {
            if (Header != null && Header.Notes != null)
            {
                return Header.Notes;
            }

            return null;
        }

        /// <summary>
        /// Creates the debug list on first use, so DebugInformation stays null on receipts that
        /// never recorded anything. Entries added without an explicit type are tagged Custom.
        /// </summary>
        public void AddDebugInformation(string pInfo, DebugType pType = DebugType.Custom)
        {
            if (DebugInformation == null)
            {
                DebugInformation = new DebugInformationList();
            }

            DebugInformation.Add(new DebugInformation() { Message = pInfo, Type = pType });
        }
    }
}
