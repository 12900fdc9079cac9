/*
 * Keeps report rows (X and Z reports and the like) in memory, each tied to the receipt that booked
 * it. Add checks the row and receipt key, then sets the report's PkID to current count plus one
 * and FkReceipt to the receipt's primary key. GetRowByForeignKey resolves that link back;
 * ReceiptTable.GetReports and ForeignKKeyReceiptIDExists both use it. The remaining members query
 * by mode, type, interval or index and derive date range and columns from the rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.Exception;
using Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.Tables.Report {
public class ReportTable : AMDIdeaTable {
    /// <summary>
    /// Backing list for Rows; a null value is replaced by an empty list on the next read.
    /// </summary>
    private ReportRowList mRows;

    /// <inheritdoc/>
    public ReportTable ( EVVAVEXDataModel pEVVAVEXDataModel ) : base ( "Data_Receipt_Report" , "Tabelle für alle Berichte" , pEVVAVEXDataModel ) { }

    /// <inheritdoc/>
    public ReportRowList Rows {
        get => this.mRows ??= [];

        set => this.mRows = value;
    }

    /// <inheritdoc/>
    public override DateTime GetStartDate ( ) {
        DateTime lDateTime = DateTime.MinValue;

        if ( this.Rows == null ) {
            return lDateTime;
        }

        // The earliest report DateTime is first; an empty table gives DateTime.MinValue.
        List < ReportRow >? lOrderedEnumerable = this.Rows.OrderBy ( x => x.DateTime ).ToList ( );

        if ( lOrderedEnumerable.Count > 0 ) {
            lDateTime = lOrderedEnumerable [ 0 ] .DateTime;
        }

        return lDateTime;
    }

    protected override string SerializeToCSVString ( ) => ServiceStack.Text.CsvSerializer.SerializeToCsv ( this.Rows );

    /// <inheritdoc/>
    public override DateTime GetEndDate ( ) {
        DateTime lDateTime = DateTime.MinValue;

        if ( this.Rows == null ) {
            return lDateTime;
        }

        // The latest report DateTime is first; an empty table gives DateTime.MinValue.
        var lOrderedEnumerable = this.Rows.OrderByDescending( x => x.DateTime ).ToList( );

        if ( lOrderedEnumerable.Count > 0 ) {
            lDateTime = lOrderedEnumerable [ 0 ] .DateTime;
        }

        return lDateTime;
    }

    /// <summary>Prüft, ob row in receipts.</summary>
    public bool ForeignKKeyReceiptIDExists ( ReceiptRow pReceiptRow ) {
        if ( pReceiptRow == null ) {
            return false;
        }

        // The lookup uses the receipt's table PkID, not its ReceiptNumber, because that is the
        // value Add stores in FkReceipt.
        return ( this.GetRowByForeignKey ( pReceiptRow.PkID ) != null );
    }

    /// <summary>Alle ReportIDs als Liste auslesen.</summary>
    public List < long > GetAllZReportIDs ( ) {
        List < long > lReturn = new ( );
        if ( this.Rows != null ) {
            foreach ( ReportRow lReport in this.Rows ) {
                // Only Z-mode rows contribute, in table order, and duplicates are kept.
                if ( lReport != null && lReport.ReportMode == ReportMode.Z ) {
                    lReturn.Add ( lReport.ReportID );
                }
            }
        }

        return lReturn;
    }

    public List < ReportRow > GetReportsByType ( ReportType pFinancial , ReportMode pP1 , int pP2 ) {
        List < ReportRow > lReturn = new ( );
        if ( this.Rows != null ) {
            foreach ( ReportRow lReport in this.Rows ) {
                // All three criteria must match: type, mode and interval.
                if ( lReport.ReportType == pFinancial && lReport.ReportMode == pP1 && lReport.Interval == pP2 ) {
                    lReturn.Add ( lReport );
                }
            }
        }
        return lReturn;
    }

    /// <inheritdoc/>
    [SuppressMessage ( "Design" , "MA0051:Method is too long" , Justification = "<Pending>" )]
    public override List < PropertyInfo > GetAllVisibleColumns ( ) {
        // Column detection depends on the first row alone; it returns null when the table is empty
        // or that row is null.
        if ( this.Rows == null || ( this.Rows.Count < 1 ) ) {
            return null;
        }

        ReportRow lRow = this.Rows [ 0 ];
        if ( lRow == null ) {
            return null;
        }

        return lRow.GetAllVisiblyColumns ( );
    }

    /// <returns>Prüft, ob der Spaltenname vorhanden ist.<para>Case-Sensitive.</para></returns>
    public override bool ColumnExists ( string pName ) {
        List < PropertyInfo > lRf = this.GetAllVisibleColumns ( );
        if ( lRf != null ) {
            foreach ( PropertyInfo? lPropertyInfo in lRf ) {
                // The name match is case-sensitive, and an empty table gives false.
                if ( ( lPropertyInfo != default ) && lPropertyInfo.Name == pName ) {
                    return true;
                }
            }
        }

        return false;
    }

    private long GetNextID ( ) => ( this.Rows.Count ) + 1;

    /// <returns>Pseudo Select.</returns>
    public ReportRow GetRowByIndex ( int pI ) {
        if ( this.Rows != null ) {
            // The index goes straight to the list indexer with no range check here.
            return this.Rows [ pI ];
        }

        return null;
    }

    /// <returns>Alle ReportIDs aus der Tabelle in einer Liste.<para>Ungeordnet.</para></returns>
    public List < long > GetAllReportIDs ( ) {
        // Duplicates and table order are kept; null rows are skipped.
        List < long > lReturn = new ( );
        if ( this.Rows != null ) {
            foreach ( ReportRow lRow in this.Rows ) {
                if ( lRow != null ) {
                    lReturn.Add ( lRow.ReportID );
                }
            }
        }

        return lReturn;
    }

    /// <returns>Gibt die Zeile zurück.<para>Nur ein Datensatz pro ID.</para><para>Sobald der erste gefunden wird, wird dieser zurückgegeben.</para></returns>
    public ReportRow GetRowByForeignKey ( long pPkID ) {
        if ( this.Rows != null ) {
            foreach ( ReportRow lRow in this.Rows ) {
                // The first report tied to this receipt key wins, so later reports for the same
                // receipt are not returned.
                if ( lRow.FkReceipt == pPkID ) {
                    return lRow;
                }
            }
        }

        return null;
    }

    /// <inheritdoc/>
    public override int GetRowCount ( ) {
        int lRowCount = 0;
        if ( this.Rows != null ) {
            lRowCount = this.Rows.Count;
        }

        return lRowCount;
    }

    /// <summary>Fügt ein ein Safeguard ein.</summary>
    [SuppressMessage ( "Correctness" , "MA0015:Specify the parameter name in ArgumentException" , Justification = "<Pending>" )]
    public void Add ( ReportRow pRow , long pReceiptID ) {
        if ( pRow == null ) {
            throw new ArgumentNullException ( nameof ( pRow ) );
        }

        // A receipt key of 0 means no linked receipt and raises NoReceiptRelation before anything
        // changes.
        if ( pReceiptID == 0 ) {
            throw new DataModellException ( pRow , DataModelExceptionTypes.NoReceiptRelation );
        }

        // The key is count plus one, computed before appending, so the first report gets 1.
        pRow.PkID = this.GetNextID ( );
        // Stores the receipt primary key that GetRowByForeignKey and ReceiptTable.GetReports later
        // match on.
        pRow.FkReceipt = pReceiptID;
        if ( pRow.IsClosingReport && pRow.ReportMode == ReportMode.Z ) {
            pRow.IsClosingReport = true;
        }

        this.Rows.Add ( pRow );
    }
}
}
