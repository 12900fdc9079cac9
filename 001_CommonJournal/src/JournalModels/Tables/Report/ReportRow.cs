using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.Tables.Report {
public class ReportRow : AMDIdeaBaseRow {
    private decimal mTurnover;

    /// <summary>Loading / Setting.</summary>
    public ReportRow ( DateTime pDateTime , string pDataOrigin , Clerk pClerk = null ) : base ( pDateTime , pDataOrigin , pClerk ) { }

    /// <summary>Loading.</summary>
    public ReportRow ( ) : base ( DateTime.MinValue , "" , null ) { }

    /// <summary>Fremdschlüssel ins gebuchte Geschäftsereignis.</summary>
    public long FkReceipt { get; set; }

    /// <summary>Nummer des ReportsXZ.<para>Beim Z wird der DatenValidation gefordert, dass keine Lücken gibt.</para></summary>
    public long ReportID { get; set; }

    public ReportType ReportType { get; set; }

    /// <summary>Die Art des Berichts.<para>Tag. Woche, Monat, ....</para></summary>
    public ReportMode ReportMode { get; set; }

    /// <summary>Der Zeitliche interval eines XZ Reports.<para>Wird gebraucht für Protokolle, in welchem 2 X Berichte für einen Tag erstellt werden.</para></summary>
    public int Interval { get; set; }

    public decimal Turnover {
        get {
            // Lazy Initialization
            if ( this.mTurnover == 0m && this.Taxes != null ) {
                // The computed gross amount is cached; later changes to Taxes are not reflected
                // unless Turnover is set again.
                this.mTurnover = this.Taxes.GetGrossAmount ( );
            }

            return this.mTurnover;
        }

        set => this.mTurnover = value;
    }

    /// <summary>
    /// Computed on every read and read-only; with no Taxes it returns 0.
    /// </summary>
    public decimal Taxamount {
        get {
            if ( this.Taxes != null ) {
                return this.Taxes.GetTotalTaxamount ( );
            }

            return 0m;
        }
    }

    public decimal CancellationAmount { get; set; }

    public decimal ChargeDiscountAmount { get; set; }

    /// <summary>
    /// Taxes and Cashflow are excluded from data-contract serialization, so they must be attached
    /// again after loading.
    /// </summary>
    [IgnoreDataMember]
    public global::Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRowList Taxes { get; set; }

    [IgnoreDataMember]
    public global::Common_Journal.JournalModels.Tables.Cashflow.CashflowRowList Cashflow { get; set; }

    public bool IsClosingReport { get; set; }

    public decimal GrandTotal { get; set; }

    /// <inheritdoc/>
    public override string ToString ( ) => this.ReportType + " " + this.ReportMode + " " + this.Interval + ": " + this.ReportID + " turnover: " + this.Turnover;
}
}
