/*
 * Keeps the journal's receipt rows as an in-memory table and answers lookups, totals and orderings
 * over them. Every member reaches the list through the Rows property, which creates an empty list
 * on first read. Add is the way rows enter: it gives each row a primary key of current count plus
 * one and recalculates its tax rates. A receipt's PkID is matched against ReportTable foreign keys
 * in GetReports, and BelongsToPkID ties a receipt to a report so it can be selected or grouped
 * later. CSV output and column detection follow the current row order, which OrderByDate and
 * OrderByReceiptNumber replace by assigning a newly sorted list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Tables.Receipt {
public class ReceiptTable : AMDIdeaTable {
    /// <summary>
    /// Backing list for Rows; it may be null until Rows is first read.
    /// </summary>
    private ReceiptRowList mRows ;

    public ReceiptTable ( EVVAVEXDataModel pOwner ) : base ( "Data_Receipt" , "Ansicht aller Transaktionen (steuerbar und nicht steuerbar) und Berichten mit aggregierten Werten." , pOwner ) { }

    public ReceiptRowList Rows {
        // A null list, whether never set or set to null, is replaced by a new empty list here, so
        // reads of Rows return a list.
        get => this.mRows ??= [];

        set => this.mRows = value;
    }

    /// <inheritdoc/>
    public override DateTime GetStartDate ( ) {
        DateTime lDateTime = DateTime.MinValue;

        if ( this.Rows == null ) {
            return lDateTime;
        }

        // Sorting ascending puts the earliest DateTime first; an empty table leaves the result at
        // DateTime.MinValue.
        List < ReceiptRow >? lOrderedEnumerable = this.Rows.OrderBy( x => x.DateTime ).ToList( );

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

        // Sorting descending puts the latest DateTime first, so the end date is the newest row; an
        // empty table still yields DateTime.MinValue, the same value GetStartDate gives.
        var lOrderedEnumerable = this.Rows.OrderByDescending( x => x.DateTime ).ToList( );

        if ( lOrderedEnumerable.Count > 0 ) {
            lDateTime = lOrderedEnumerable [ 0 ] .DateTime;
        }

        return lDateTime;
    }

    #region AddRow Transaction

    /// <summary>
    /// The lookup uses a tolerance of 0, so an existing row is reused only when ReceiptNumber
    /// matches and the timestamps are identical.
    /// </summary>
    public ReceiptRow CreateOrGetRegistrationrReceipt ( long pID , DateTime pDate , string pDataOrigin ) {
        ReceiptRow lRow = this.GetRowByIdentifier ( pID , pDate , 0 );
        if ( lRow != null ) {
            return lRow;
        }

        // The new row is returned without being added to Rows. Its PkID is count plus one: with 3
        // rows it gets 4. Add later assigns PkID again by the same rule.
        return new ReceiptRow ( pDate , pDataOrigin , null ) { ReceiptNumber = pID , PkID = this.GetNextRegistrationTableID ( ) };
    }

    private long GetNextRegistrationTableID ( ) => ( this.Rows.Count ) + 1;

    #endregion


    /// <inheritdoc/>
    public List < ReceiptRow > GetReceiptsByReceiptNumber ( long pID ) {
        // Collects every row with this ReceiptNumber, in table order; several rows can share a
        // number when their dates differ. No match gives an empty list, not null.
        List < ReceiptRow > lRows = new ( );

        if ( this.Rows != null ) {
            foreach ( ReceiptRow lReceiptRow in this.Rows ) {
                if ( lReceiptRow.ReceiptNumber == pID ) {
                    lRows.Add ( lReceiptRow );
                }
            }
        }
        return lRows;
    }

    /// <inheritdoc/>
    public ReceiptRow GetRowByIdentifier ( long pID , DateTime pDate , int pToleranceInSeconds = 0 ) {
        if ( this.Rows != null ) {
            foreach ( ReceiptRow lRow in this.Rows ) {
                // Returns the first match in table order; null rows are skipped, and null comes
                // back when nothing matches.
                if ( lRow != null && lRow.ReceiptNumber == pID && this.DatesAreEqual ( lRow.DateTime , pDate , pToleranceInSeconds ) ) {
                    return lRow;
                }
            }
        }

        return null;
    }


    public bool ReceiptNumberExsists ( long pReceiptID ) => ( this.GetReceiptsByReceiptNumber ( pReceiptID ).Count > 0 );

    /// <summary>
    /// Compares dates exactly, with no tolerance, unlike GetRowByIdentifier.
    /// </summary>
    public bool ReceiptExists ( long pReceiptID , DateTime pDate ) {
        List < ReceiptRow > lRows = this.GetReceiptsByReceiptNumber ( pReceiptID );
        if ( lRows != null ) {
            foreach ( ReceiptRow lReceiptRow in lRows ) {
                if ( lReceiptRow != null && lReceiptRow.DateTime == pDate ) {
                    return true;
                }
            }
        }

        return false;
    }

    public bool PrimaryKeyExists ( long pFk ) => ( this.GetRowByPrimaryKey ( pFk ) != null );

    /// <summary>
    /// A pFromReceiptNumber of 0 sums every row; otherwise only rows numbered at or above it count.
    /// For rows numbered 5, 6 and 7 with pFromReceiptNumber 6, only the cancellations of 6 and 7
    /// are added.
    /// </summary>
    public decimal GetTotalCancellationAmount ( long pFromReceiptNumber = 0 ) {
        decimal lReturn = 0m;

        if ( this.Rows != null ) {
            foreach ( ReceiptRow? lReceiptRow in this.Rows ) {
                if ( lReceiptRow != null ) {
                    if ( pFromReceiptNumber == 0 || lReceiptRow.ReceiptNumber >= pFromReceiptNumber ) {
                        lReturn += lReceiptRow.InclCancellation;
                    }
                }
            }
        }

        return lReturn;
    }

    /// <summary>
    /// Uses the same receipt-number filter as GetTotalCancellationAmount, but adds
    /// InclChargeDiscount only for rows whose IsTaxableReceipt is true.
    /// </summary>
    public decimal GetTotalChargeDiscountAmount ( long pFromReceiptNumber = 0 ) {
        decimal lReturn = 0m;

        if ( this.Rows != null ) {
            foreach ( ReceiptRow? lReceiptRow in this.Rows ) {
                if ( lReceiptRow != null ) {
                    if ( pFromReceiptNumber == 0 || lReceiptRow.ReceiptNumber >= pFromReceiptNumber ) {
                        if ( lReceiptRow.IsTaxableReceipt ) {
                            lReturn += lReceiptRow.InclChargeDiscount;
                        }
                    }
                }
            }
        }

        return lReturn;
    }

    /// <summary>
    /// Only AnyReport receipts are considered. Each one's PkID is looked up as a foreign key in
    /// pReportTable, so pReportTable must be non-null once such a row exists. A receipt is returned
    /// only when its report row matches type, mode and interval; a receipt with no report row is
    /// skipped.
    /// </summary>
    public ReceiptRowList GetReports ( global::Common_Journal.JournalModels.Tables.Report.General.ReportType pFinancial , global::Common_Journal.JournalModels.Tables.Report.General.ReportMode pP1 , int pInterval , Report.ReportTable pReportTable ) {
        ReceiptRowList lReturn = new ( );
        if ( this.Rows != null ) {
            foreach ( ReceiptRow? lReceiptRow in this.Rows ) {
                if ( lReceiptRow != null ) {
                    if ( lReceiptRow.ReceiptType == Common_Journal.JournalModels.General.ReceiptType.AnyReport ) {
                        var lRow = pReportTable.GetRowByForeignKey ( lReceiptRow.PkID );
                        if ( lRow != null
                             && lRow.ReportType == pFinancial
                             && lRow.ReportMode == pP1
                             && lRow.Interval == pInterval ) {
                            lReturn.Add ( lReceiptRow );
                        }
                    }
                }
            }
        }
        return lReturn;
    }

    /// <inheritdoc/>
    public override int GetRowCount ( ) {
        int lReturn = 0;
        if ( this.Rows != null ) {
            lReturn = this.Rows.Count;
        }

        return lReturn;
    }

    /// <returns>Die gefundenen IDs.</returns>
    public List < long > GetAllReceiptIDs ( ) {
        // Yields each distinct ReceiptNumber once, in the order it first appears.
        List < long > lReturn = new ( );
        if ( this.Rows != null ) {
            foreach ( ReceiptRow lReceiptRow in this.Rows ) {
                if ( !lReturn.Contains ( lReceiptRow.ReceiptNumber ) ) {
                    lReturn.Add ( lReceiptRow.ReceiptNumber );
                }
            }
        }

        return lReturn;
    }

    /// <inheritdoc/>
    [SuppressMessage ( "Design" , "MA0051:Method is too long" , Justification = "<Pending>" )]
    public override List < PropertyInfo > GetAllVisibleColumns ( ) {
        // Columns come from the first row alone, so an empty table or a null first row returns
        // null instead of an empty list.
        if ( this.Rows == null || ( this.Rows.Count < 1 ) ) {
            return null;
        }

        ReceiptRow lRow = this.Rows [ 0 ];
        if ( lRow == null ) {
            return null;
        }

        return lRow.GetAllVisiblyColumns ( );
    }

    /// <summary>Holt die ReceiptRow mit dem Primärschlüssel pFkReceipt.</summary>
    public ReceiptRow GetRowByPrimaryKey ( long pFkReceipt ) {
        // Matches the table-assigned PkID, not ReceiptNumber; the first match is returned, or
        // null.
        if ( this.Rows != null ) {
            foreach ( ReceiptRow lReceiptRow in this.Rows ) {
                if ( lReceiptRow != null && lReceiptRow.PkID == pFkReceipt ) {
                    return lReceiptRow;
                }
            }
        }

        return null;
    }

    /// <returns>Existiert ein Eintrag mit dem Namen.</returns>
    public override bool ColumnExists ( string pName ) {
        // Name comparison is exact and case-sensitive; with no rows there are no columns, so the
        // result is false.
        List < PropertyInfo > lRf = this.GetAllVisibleColumns ( );
        if ( lRf != null ) {
            foreach ( PropertyInfo? lPropertyInfo in lRf ) {
                if ( ( lPropertyInfo != default ) && lPropertyInfo.Name == pName ) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>Holt alle Rows einer Tabelle, welche zu dem Belegsatz gehören.</summary>
    public ReceiptRowList GetByBelongsToZ ( long pPkID ) {
        // Selects rows linked to a report through BelongsToPkID, the link that
        // SetBelongsToReportByPrimaryKey writes.
        ReceiptRowList lReturn = new ( );
        if ( this.Rows != null ) {
            foreach ( ReceiptRow lReceiptRow in this.Rows ) {
                if ( lReceiptRow != null && lReceiptRow.BelongsToPkID == pPkID ) {
                    lReturn.Add ( lReceiptRow );
                }
            }
        }
        return lReturn;
    }

    public List < ReceiptRow > GetReceiptByType ( ReceiptType pType ) {
        List < ReceiptRow > lReturn = new ( );
        if ( this.Rows != null ) {
            foreach ( ReceiptRow lReceiptRow in this.Rows ) {
                if ( lReceiptRow != null && lReceiptRow.ReceiptType == pType ) {
                    lReturn.Add ( lReceiptRow );
                }
            }
        }
        return lReturn;
    }

    /// <summary>Prüft, ob die beiden Daten Gleich sind unter Berücksichtigung der Zeittoleranz in Sekunden.</summary>
    private bool DatesAreEqual ( DateTime pDateA , DateTime pDateB , int pTolerance = 0 ) {
        // Duration makes the difference absolute, so order doesn't matter. Times of 10:00:00 and
        // 10:00:02 match with tolerance 2 but not with 0; a negative tolerance never matches.
        TimeSpan lDiff = ( pDateA - pDateB ).Duration ( );

        return ( lDiff <= TimeSpan.FromSeconds ( pTolerance ) );
    }

    public void Add ( ReceiptRow pReceiptRow ) {
        if ( pReceiptRow == null ) {
            throw new ArgumentNullException ( nameof ( pReceiptRow ) );
        }

        // The key is computed before the row is appended, so the first row gets 1, the second 2,
        // and so on.
        pReceiptRow.PkID = this.GetNextRowID ( );
        // Tax rates are recalculated on the row's ReceiptTotalTaxes before the row becomes visible
        // in Rows.
        IDEAValidationHelper.CalculateTaxrates ( pReceiptRow.ReceiptTotalTaxes );

        this.Rows.Add ( pReceiptRow );
    }

    protected long GetNextRowID ( ) => ( this.Rows.Count ) + 1;

    public void SetBelongsToReportByPrimaryKey ( long pReceiptID , long pReportKey ) {
        ReceiptRow lRow = this.GetRowByPrimaryKey ( pReceiptID );

        // An unknown primary key is ignored silently.
        if ( lRow != null ) {
            lRow.BelongsToPkID = pReportKey;
        }
    }

    /// <summary>
    /// Groups by BelongsToPkID; within each group, rows keep their table order. Rows that were
    /// never linked to a report fall into the group for their default key value.
    /// </summary>
    public Dictionary < long , ReceiptRowList > GroupByProgressionID ( ) {
        var lReturn = new Dictionary < long , ReceiptRowList > ( );

        if ( this.Rows != null ) {
            foreach ( ReceiptRow lReceiptRow in this.Rows ) {
                if ( lReceiptRow != null ) {
                    if ( lReturn.ContainsKey ( lReceiptRow.BelongsToPkID ) ) {
                        if ( lReturn [ lReceiptRow.BelongsToPkID ] == null ) {
                            lReturn [ lReceiptRow.BelongsToPkID ] = new ReceiptRowList ( );
                        }

                        lReturn [ lReceiptRow.BelongsToPkID ] .Add ( lReceiptRow );
                    }
                    else {
                        lReturn.Add ( lReceiptRow.BelongsToPkID , new ReceiptRowList ( ) );
                        lReturn [ lReceiptRow.BelongsToPkID ] .Add ( lReceiptRow );
                    }
                }
            }
        }

        return lReturn;
    }

    /// <summary>Ändert die Reihenfolge der Rows gemäss dem Datum.</summary>
    public void OrderByDate ( ) {
        if ( this.Rows == null ) {
            return;
        }

        // OrderBy is stable, so rows with equal Date keep their previous relative order. Because a
        // new list is assigned, any reference held to the old list keeps the old order.
        ReceiptRowList lSorted = new ReceiptRowList ( );
        foreach ( ReceiptRow lReceiptRow in this.Rows.OrderBy ( x => x.Date ) ) {
            lSorted.Add ( lReceiptRow );
        }

        this.Rows = lSorted;
    }

    /// <summary>Ändert die Reihenfolge der Rows gemäss Belegsatznummer.</summary>
    public void OrderByReceiptNumber ( ) {
        if ( this.Rows == null ) {
            return;
        }

        // Sorting uses the same stable, replace-the-list approach as OrderByDate, with
        // ReceiptNumber as the key.
        ReceiptRowList lSorted = new ReceiptRowList ( );
        foreach ( ReceiptRow lReceiptRow in this.Rows.OrderBy ( x => x.ReceiptNumber ) ) {
            lSorted.Add ( lReceiptRow );
        }

        this.Rows = lSorted;
    }
}
}
