/*
 * Defines the base type for every receipt kept in a journal, with the parts they all share: pre-
 * and post-data, header, footer, origin info, checksum, security element, main type, debug
 * information and an open flag. The XmlInclude list lets XmlSerializer read and write the derived
 * receipt and report types through AReceipt-typed references. The helper methods create the
 * header, debug list or post-data container on first use and then append to it, so callers can add
 * notes, debug lines or post-data text to a receipt whose parts are still null. The link back to
 * the owning journal is not serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.PostPreDataInformation;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Footer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.BottleReturn;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Order;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Ticket;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkPluReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.CombinationReports;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluMaintananceReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluPerTable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SoftwareUpdate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE;
using Common_Journal.JournalModels.General.DebugInformation;
using Common_Journal.JournalModels.General.ReceiptTypeEnum;
using Common_Journal.JournalModels.General.Security;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General
{
    // Each derived type that can sit behind an AReceipt reference must be known to XmlSerializer,
    // or serializing it throws. A new receipt type therefore needs an XmlInclude here or must be
    // made known to the serializer some other way. Each included type is written with an xsi:type
    // attribute so it can be restored as the same type.
    [Serializable]
    [XmlInclude(typeof(ArtificialPluReport))]
    [XmlInclude(typeof(PluGroupReport))]
    [XmlInclude(typeof(PluReport))]
    [XmlInclude(typeof(ZonePluReport))]
    [XmlInclude(typeof(UrgentPluReport))]
    [XmlInclude(typeof(TableInvoice))]
    [XmlInclude(typeof(ExtendedTableInvoice))]
    [XmlInclude(typeof(SubsequentExtendedTableInvoice))]
    [XmlInclude(typeof(TableChangeReceipt))]
    [XmlInclude(typeof(ClerkTableTransferReceipt))]
    [XmlInclude(typeof(TableInvoice))]
    [XmlInclude(typeof(TableMergeReceipt))]
    [XmlInclude(typeof(TableSplitReceipt))]
    [XmlInclude(typeof(TableSplitInvoice))]
    [XmlInclude(typeof(ClerkDepartmentReport))]
    [XmlInclude(typeof(ClerkPluReport))]
    [XmlInclude(typeof(AllClerkReport))]
    [XmlInclude(typeof(SingleClerkReport))]
    [XmlInclude(typeof(ZoneAllClerkReport))]
    [XmlInclude(typeof(CombinationReport))]
    [XmlInclude(typeof(FinancialReport))]
    [XmlInclude(typeof(ArtificialFinancialReport))]
    [XmlInclude(typeof(DifferrenceFinancialReport))]
    [XmlInclude(typeof(ActualDrawerStateReport))]
    [XmlInclude(typeof(DepartmentReport))]
    [XmlInclude(typeof(DepartmentReportGroupDTO))]
    [XmlInclude(typeof(ZoneDepartmentReport))]
    [XmlInclude(typeof(ClerkSelfInvoice))]
    [XmlInclude(typeof(HourlyReport))]
    [XmlInclude(typeof(OpenTableReport))]
    [XmlInclude(typeof(PluMaintananceReport))]
    [XmlInclude(typeof(PluPerTableReport))]
    [XmlInclude(typeof(ProgrammingReceipt))]
    [XmlInclude(typeof(ClerkChangeReceipt))]
    [XmlInclude(typeof(ClerklogoffReceipt))]
    [XmlInclude(typeof(BottleReturnReceipt))]
    [XmlInclude(typeof(NoSaleReceipt))]
    [XmlInclude(typeof(InsikaTransactionSecurityElement))]
    [XmlInclude(typeof(BottleReturnReceipt))]
    [XmlInclude(typeof(DirectRegistrationReceipt))]
    [XmlInclude(typeof(OrderReceipt))]
    [XmlInclude(typeof(NoSaleReceipt))]
    [XmlInclude(typeof(LoanReceipt))]
    [XmlInclude(typeof(PickupReceipt))]
    [XmlInclude(typeof(PayinReceipt))]
    [XmlInclude(typeof(PayoutReceipt))]
    [XmlInclude(typeof(LoanReceipt))]
    [XmlInclude(typeof(TicketReceipt))]
    [XmlInclude(typeof(CorrectionTableInvoice))]
    [XmlInclude(typeof(InsikaReportData))]
    [XmlInclude(typeof(SoftwareUpdateReceipt))]
    [XmlInclude(typeof(BsiLog))]
    [XmlInclude(typeof(TableBalanceReceipt))]
    [XmlInclude(typeof(TableBalanceChangedReceipt))]
    [XmlInclude(typeof(TSEConnectionStateChangedReceipt))]
    public class AReceipt
    {
        // Both XML and data-contract serialization skip this field, so it is not written out.
        // After deserialization it is null until the caller sets it again.
        [System.Runtime.Serialization.IgnoreDataMember, XmlIgnore]
        public StandardJournal BelongsToJournal;

        public PostDataInformation PostDataInformation { get; set; }
        public PreDataInformation PreDataInformation { get; set; }
        public ReceiptHeader Header { get; set; }
        public ReceiptFooter Footer { get; set; }
        public DataOriginInfo DataOriginInfo { get; set; }
        public CheckSum CheckSum { get; set; }
        public ASecurityElement Security { get; set; }
        public ReceiptMainType ReceiptMainType { get; set; }
        public DebugInformationList DebugInformation { get; set; }
        public bool IsOpen { get; set; }

        public override string ToString()
        {
            // Unlike the other helpers, this does not create a missing header, so it requires
            // Header to be set.
            return "\n" + GetType().Name + "\n" + Header.ToString();
        }

        // Creates an empty ReceiptHeader when none exists, so a note can be attached before the
        // header is filled. The note itself is stored by ReceiptHeader.AddNote.
        public void AddNote(NoteSender pSender, string pMessage)
        {
            if (Header == null)
                Header = new ReceiptHeader();
            Header.AddNote(pSender, pMessage);
        }

        public bool NotesExists()
        {
            // Each level is checked in turn. The result is false when there is no header, when the
            // header has no notes list, or when that list is empty.
            return Header != null && Header.Notes != null && Header.Notes.Count > 0;
        }

        // Returns the header's notes list typed as object, so callers must cast it. An empty list
        // is returned as it is, not as null, so this can give a non-null value while NotesExists
        // gives false.
        public object GetNotes()
        {
            if (Header != null && Header.Notes != null)
                return Header.Notes;
            return null;
        }

        // The list is created on the first call. Entries keep call order, and their type is Custom
        // unless one is passed.
        public void AddDebugInformation(string pInfo, DebugType pType = DebugType.Custom)
        {
            if (DebugInformation == null)
                DebugInformation = new DebugInformationList();
            DebugInformation.Add(new DebugInformation()
                                     {
                                         Message = pInfo,
                                         Type = pType
                                     });
        }

        // Both the container and its TextLines list may be missing after deserialization or
        // construction, so each is created when null. Lines are appended in call order.
        public void AddPostData(string pPostDataInfo)
        {
            if (PostDataInformation == null)
            {
                PostDataInformation = new PostDataInformation();
            }
            if (PostDataInformation.TextLines == null)
            {
                PostDataInformation.TextLines = new List<string>();
            }
            PostDataInformation.TextLines.Add(pPostDataInfo);
        }

        // Builds the chain of type names from AReceipt down to the runtime type, joined and
        // wrapped with dots. For a type Derived that inherits Middle, which inherits AReceipt, the
        // walk collects "Derived.Middle.AReceipt." and the method returns
        // ".AReceipt.Middle.Derived.".
        public string GetClassHirarchyAsString()
        {
            string ret = "";
            Type tmp = GetType();
            {
                ret += tmp.Name + ".";

                // Walks up the base types one at a time, appending each name before the stop
                // check.
                while ((tmp = tmp.BaseType) != null)
                {
                    ret += tmp.Name + ".";
                    // The check comes after appending, so AReceipt is in the chain and Object is
                    // left out. For a plain AReceipt instance the loop never meets this case,
                    // because the first base type is Object. It appends Object, stops when
                    // BaseType is null, and the method returns ".Object.AReceipt.".
                    if (tmp == typeof(AReceipt))
                        break;
                }
                // The trailing dot leaves an empty last element after the split. Once the order is
                // reversed, that element produces the leading dot, and the loop adds a dot after
                // every element, including the last.
                string[] split = ret.Split('.');
                ret = "";
                foreach (string s in Enumerable.Reverse(split))
                {
                    ret += s + ".";
                }
            }

            return ret;
        }
    }
}
