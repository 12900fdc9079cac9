/*
 * Builds a GDPdU-style description of a journal data model's five CSV tables and stores it in
 * DataSet. GenerateMetadata first fills the version and supplier data. It then asks
 * GenerateTableMetadata for a descriptor per model table (name, description, file name, validity
 * range, number symbols) and attaches a hand-written column list from one of the static column
 * methods. The five tables are added to DataSet.Media in a fixed order, and NormalizeStrings then
 * runs over every attached table. DataSet is the only state, and each GenerateMetadata call
 * replaces it with a new instance.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.Metadata.DataSet;
using Common_Journal.JournalModels.Metadata.DataSet.Media;
using Common_Journal.JournalModels.Metadata.DataSet.Media.Table;
using Common_Journal.JournalModels.MD_IDEA.Helper;

namespace Common_Journal.JournalModels.Metadata
{
    /// <summary>
    /// Carries the generated description in DataSet, which is only filled after GenerateMetadata
    /// has run unless a caller assigns it directly. The Serializable attribute lets formatters that
    /// check for it accept instances of this class.
    /// </summary>
    [Serializable]
    public class EVVAVEXMetadata
    {
        /// <summary>
        /// Replaced wholesale by GenerateMetadata and read back by NormalizeStrings. Because the
        /// setter is public, callers may also assign or clear it, and NormalizeStrings tolerates a
        /// null value through its checks.
        /// </summary>
        public DataSet.DataSet DataSet { get; set; }

        /// <summary>
        /// Generiert Metadaten für eine übergebene MD-IDEADataModel
        /// </summary>
        /// <param name="pModel">Das Datenmodell, für welches Metadaten generiert werden sollen.</param>
        public void GenerateMetadata(EVVAVEXDataModel pModel)
        {
            // The version label is the metadata name, then " Version: ", then the text from
            // GetVersionAsString, e.g. name J and version text 1.2 give "J Version: 1.2". A null
            // pModel or JournalDataModelMetadata throws NullReferenceException here, before
            // DataSet is touched, so any earlier DataSet survives that failure.
            string version = pModel.JournalDataModelMetadata.Name + 
                             " Version: " + pModel.JournalDataModelMetadata.GetVersionAsString();

            // Both supplier fields start as the German "unbekannt" (unknown). They keep that value
            // when TaxpayerInfo is null, so a model without taxpayer data still yields filled
            // supplier strings.
            string supplierName = "unbekannt";
            string supplierLoc = "unbekannt";
            // Only the presence of TaxpayerInfo is checked. Its members are read without further
            // checks inside the branch.
            if (pModel.TaxpayerInfo != null)
            {
                // Name and TaxpayerID are joined with one space. String concatenation turns a null
                // part into empty text, so a null ID leaves the name followed by a trailing space.
                supplierName = pModel.TaxpayerInfo.Name + " " + 
                    pModel.TaxpayerInfo.TaxpayerID;
                // When TaxpayerInfo is set, Adress must not be null, or this ToString call throws
                // NullReferenceException. The location text is whatever that object's ToString
                // returns.
                supplierLoc = pModel.TaxpayerInfo.Adress.ToString();

                // RegisterInfo is only looked at inside the taxpayer branch, so it never reaches
                // the output when TaxpayerInfo is null, even if RegisterInfo itself is set.
                if (pModel.RegisterInfo != null)
                {
                    // RegisterInfo enters through string concatenation, which calls its ToString,
                    // giving "<address text> Register: <register text>".
                    supplierLoc = supplierLoc + " Register: " + pModel.RegisterInfo;
                }
            }

            // DataSet is assigned before any table is built. If a later GenerateTableMetadata call
            // throws for a null table, the property is left holding this new set with supplier
            // data but none of the five tables, and the previous value is gone. The supplier
            // comment stamps the creation date via DateTime.Now.ToShortDateString, which formats
            // in the current thread culture, so the same run on machines with different culture
            // settings produces different comment text.
            DataSet = new DataSet.DataSet()
            {
                Version = version,
                DataSupplier = new DataSupplier
                {
                    Name = supplierName,
                    Location = supplierLoc,
                    Comment = "Datentraegerueberlassung nach GoBD-Schema " +
                        "(gdpdu-01-08-2002.dtd). Erstellungsdatum: " +
                        DateTime.Now.ToShortDateString()
                },
                Media = new DataSet.Media.Media()
            };

            // Media is only created inside the object initializer above, so its name can only be
            // set after that statement. The name is the fixed literal "TestName" and does not
            // depend on the model.
            DataSet.Media.Name = "TestName";

            //
            // Generieren der Metadaten je Tabelle
            //
            Table receiptTableMetadata = 
                GenerateTableMetadata(pModel.ReceiptTable);
            // Each table pairs the generic descriptor from GenerateTableMetadata with a column
            // list. Wrapping the columns in VariableLength declares the rows as variable-length
            // (delimited) records in GDPdU terms, not fixed-width ones. The pairing of model table
            // and column method is made by hand here, so swapping two Get calls would describe a
            // file with the wrong columns without any error.
            receiptTableMetadata.VariableLength = new VariableLength()
            {
                VariableColumn = GetReceipTableColumns()
            };

            // The position table gets the 20 columns from GetPositionTableColumns, which are
            // described by name and type only. Nothing here compares them with the data actually
            // written for that table.
            Table positionTableMetadata = GenerateTableMetadata(pModel.PositionTable);
            positionTableMetadata.VariableLength = new VariableLength()
            {
                VariableColumn = GetPositionTableColumns()
            };

            // The tables are built one after another, and nothing is added to Media until all five
            // descriptors exist. For example, a null Cashflow throws after the receipt and
            // position descriptors were built, and both are then discarded.
            Table cashflowTableMetadata = GenerateTableMetadata(pModel.Cashflow);
            cashflowTableMetadata.VariableLength = new VariableLength()
            {
                VariableColumn = GetCashflowTableColumns()
            };

            // The tax descriptor's column method is named differently (GetTaxCols) from the
            // others, but it follows the same pattern: a new list per call with the shared block
            // at its end.
            Table taxTableMetadata = GenerateTableMetadata(pModel.Taxes);
            taxTableMetadata.VariableLength = new VariableLength()
            {
                VariableColumn = GetTaxCols()
            };

            // The report table is built last. Its column list is the only one whose receipt
            // foreign key is spelled "FkReceipt".
            Table reportTableMetadata = GenerateTableMetadata(pModel.ReportTable);
            reportTableMetadata.VariableLength = new VariableLength()
            {
                VariableColumn = GetReportColumns()
            };

            // Tables enter Media in this order: receipt, position, cashflow, tax, report. Anything
            // that walks Media.Tables meets them in the order they were added here.
            DataSet.Media.Add(receiptTableMetadata);
            DataSet.Media.Add(positionTableMetadata);
            DataSet.Media.Add(cashflowTableMetadata);
            DataSet.Media.Add(taxTableMetadata);
            DataSet.Media.Add(reportTableMetadata);

            // Normalization has to run after all Add calls, because it walks Media.Tables. A table
            // added after this line would skip it. The column descriptions built below contain
            // German umlauts and ß, which pass through this step along with the rest of the table
            // text.
            NormalizeStrings();
        }

        /// <summary>
        /// Normalisiert alle Strings in den Tabellen, sprich es werden Sonderzeichen ersetzt etc...
        /// </summary>
        private void NormalizeStrings()
        {
            // The chained checks make the method do nothing when GenerateMetadata has not run or
            // DataSet was cleared from outside. The && operator short-circuits, so no member of a
            // null object is read.
            if (DataSet != null && DataSet.Media != null && DataSet.Media.Tables != null)
            {
                foreach (Table table in DataSet.Media.Tables)
                {
                    // Each table is handed to the helper on its own, and nothing is read back from
                    // the call. Any normalization must therefore change the table object in place.
                    StringNormalization.NormalizeTableMetadata(table);
                }
            }
        }
        
        //=================================================================================================
        // Report
        //=================================================================================================
        #region Reports

        /// <summary>
        /// Ruft ab eine Liste der im Metadaten verwendeten Spalten
        /// für die Report-Tabelle.
        /// </summary>
        /// <returns>Liste aus variablen Spalten</returns>
        private static List<VariableColumn> GetReportColumns()
        {
            // Builds the 21 report-table columns: eleven report-specific ones, then the ten-column
            // block (PkID through IsTraining) shared in this order with the tax, cashflow and
            // position lists. In a GDPdU description a column's place in this list is its place in
            // the CSV row, so inserting, removing or moving an entry requires the export of that
            // file to change in the same way.
            var variableColList = new List<VariableColumn>()
                {
                    new VariableColumn()
                            {
                                // The foreign key is named "FkReceipt" here, while the cashflow,
                                // position and tax lists use "FkReceiptID"; code that matches
                                // columns by name must use each spelling as written. Numeric
                                // columns with Accuracy 0 hold whole numbers. Turnover, Taxamount,
                                // CancellationAmount, ChargeDiscountAmount and GrandTotal have
                                // Accuracy 2, so they carry two decimal places. Flags such as
                                // IsClosingReport and IsCorrupt are declared AlphaNumeric and are
                                // written as true/false text, not as 0/1.
                                Numeric = new Numeric {Accuracy = 0},
                                Name = "FkReceipt",
                                Description = "Fremdschlüssel zur Tabelle Receipt.",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Numeric = new Numeric {Accuracy = 0},
                                Name = "ReportID",
                                Description =
                                    "Die durchgehende Nummer des Berichts. Diese sollte, sofern eine Nummer von der Kasse vergeben wird, " +
                                    "pro Berichts-Typ und Intervall eindeutig sein. Es ist allerdings möglich, dass die Nummern durch Kassenfunktionen " +
                                    "zurückgesetzt wurden. Die Nummern sollten dann wieder bei 1 Anfangen.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "ReportType",
                                Description =
                                    "Der Typ des Berichts (z. B. Finanzbericht, Artikelbericht ... ). ",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "ReportMode",
                                Description =
                                    "Der Modus, mit dem dieser Bericht erstellt wurde (X [vorläufiger Bericht] oder Z [abschließender Bericht])",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 0},
                                Name = "Interval",
                                Description =
                                    "Der Interval des Berichts. Gibt an, aus welchem Summenspeicher der Kasse die Kennzahlen genommen wurden. Die " +
                                    "Anzahl der verrfügbaren Intervalle einer Kasse sind abhängig vom Kassenmodell. Es sollte allerdings mindestens 2 geben (1 für z.B. Tagessumme," +
                                    " 2 für z. B.  Monatssumme)",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "Turnover",
                                Description =
                                    "Der ausgewiesene Steuerbare Umsatz des Berichts. Möchte man den Umsatz des Berichts nach Steuersätzen differenzieren, " +
                                    "sind diese in der Taxes-Tabelle zu finden. Die Zahlarten des Berichts befinden sich in der Cashflow-Tabelle",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "Taxamount",
                                Description =
                                    "Die Summe der zu zahlenden Steuern aus dem Berichtszeitraum",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "CancellationAmount",
                                Description =
                                    "Die Summe der Stonrierungen innerhalb des Berichtszeitraums",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "ChargeDiscountAmount",
                                Description =
                                    "Die Summe der Rabattierungen und Aufschläge innerhalb dieses Berichts-Zeitraums",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IsClosingReport",
                                Description =
                                    "Boolean (True, False), Gibt an, ob der Bericht ein abschließender Bericht ist. In der Regel ist dies irgend ein Z-Bericht. " +
                                    "Bei wenigen Kassen-Modellen ist es so, dass ein Z-Bericht nicht unbedingt abschließend sein muss. Der Bericht wird zwar erstellt " +
                                    "und persistiert, aber falls dieser nicht gedruckt wird, werden die Summenspeicher nicht zurückgesetzt.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "GrandTotal",
                                Description =
                                    "Kontroll-Kennzahl. Diese Kennzahl gibt an, wieviele positive-Umsätze mit der Kasse gemacht wurden. Die Kennzahl wird nach keinem Bericht zurückgesetzt. Im Ideal-Fall wird diese Kennzahl " +
                                    "also ausschließlich größer.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "PkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description = "Eindeutige ID jeder Tabellenzeile",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "BelongsToPkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "Date",
                                AlphaNumeric = new AlphaNumeric(),
                                Description =
                                    "Das Datum bei Erstellung dieser Transaktion",
                                MaxLength = 10
                            },
                    new VariableColumn
                             {
                                 Name = "Time",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Die Zeit bei Erstellung dieser Transaktion",
                                 MaxLength = 5
                             },
                    new VariableColumn
                            {
                                Name = "ClerkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Die Bedienernummer vom angemeldeten Bediener",
                                MaxLength = 32
                            },
                    new VariableColumn
                             {
                                 Name = "ClerkName",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Der BedienerName vom angemeldeten Bediener",
                                 MaxLength = 32
                             },
                    new VariableColumn
                             {
                                 Name = "IsCorrupt",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                                 MaxLength = 32
                             },
                    new VariableColumn
                            {
                                Name = "NotesAsSingleString",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Notizen / Hinweise über diese Zeile",
                                MaxLength = 256
                            },
                    new VariableColumn()
                            {
                                Name = "DataOrigin",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Gibt an, woher die ursprünglichen Daten kommen",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "IsTraining",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Gibt an, ob eine Transaktion oder ein Bericht " +
                                "im Trainings-Modus oder von einem Trainings-Bediener erstellt" +
                                " wurde",
                                MaxLength = 32
                            },
                };
            // A new list with new column and type objects is built on every call. Each Table
            // therefore owns its own column instances, and a change made to one table's columns
            // during normalization cannot reach another table.
            return variableColList;
        }

        #endregion

        //=================================================================================================
        // Taxes
        //=================================================================================================
        #region Taxes

        private static List<VariableColumn> GetTaxCols()
        {
            // Builds the 17 tax-table columns by adding them one at a time. The order of the Add
            // calls is the column order: seven tax-specific columns, then the shared ten-column
            // block.
            List<VariableColumn> variableColList = new List<VariableColumn>();

            // Rate, TaxAmount, GrossAmount and NetAmount are all two-decimal numerics with a
            // maximum length of 32 characters.
            VariableColumn taxRateCol = new VariableColumn()
                                            {
                                                Numeric = new Numeric { Accuracy = 2 },
                                                Name = "Rate",
                                                Description = "Der Steuersatz der für diesen Wert verwendet wurde",
                                                MaxLength = 32
                                            };
            variableColList.Add(taxRateCol);

            // According to its description, TaxAmount stays 0 when no tax share was computed for
            // the row, so a zero here can mean either "no tax" or "not calculated".
            VariableColumn taxAmountCol = new VariableColumn()
            {
                Numeric = new Numeric { Accuracy = 2 },
                Name = "TaxAmount",
                Description = "Der Steueranteil dieser Zeile. Wenn kein Steueranzeil berechnet wurde, bleibt diese Zelle 0",
                MaxLength = 32
            };
            variableColList.Add(taxAmountCol);

            VariableColumn grossAmountCol = new VariableColumn()
            {
                Numeric = new Numeric { Accuracy = 2 },
                Name = "GrossAmount",
                Description = "Der Brutto-Wert dieser Zeile",
                MaxLength = 32
            };
            variableColList.Add(grossAmountCol);

            VariableColumn netAmountCol = new VariableColumn()
            {
                Numeric = new Numeric { Accuracy = 2 },
                Name = "NetAmount",
                Description = "Der Netto-Wert dieser Zeile",
                MaxLength = 32
            };
            variableColList.Add(netAmountCol);

            // FkReceiptID links a tax row to its receipt row. Unlike the same-named column in the
            // cashflow and position lists, it is declared here with Accuracy 2, so the file must
            // write it with two decimals to match this description.
            VariableColumn fkReceiptCol = new VariableColumn()
            {
                Numeric = new Numeric { Accuracy = 2 },
                Name = "FkReceiptID",
                Description = "Gibt an, zu welcher Transaktion diese Zeile gehört",
                MaxLength = 32
            };
            variableColList.Add(fkReceiptCol);

            // Type holds free text that separates position-level potential taxes, receipt-level
            // actual taxes and expected values taken from reports. One tax table therefore mixes
            // rows of different meaning, and readers must filter on this column before summing
            // amounts.
            VariableColumn typeCol = new VariableColumn()
            {
                AlphaNumeric = new AlphaNumeric(),
                Name = "Type",
                Description =
                    "Gibt den Typen dieser Steuerzeile an. Dies können potentielle Steuern auf Positionsebene sein oder " +
                    "auch reale Steuern auf Bon-Ebene. Ebenfalls möglich sind erwartete Werte aus den z. B.  Finanzberichten.",
                MaxLength = 32
            };
            variableColList.Add(typeCol);

            // TaxID is a whole-number identifier of the tax rate used in the row.
            VariableColumn taxIdCol = new VariableColumn()
            {
                Numeric = new Numeric { Accuracy = 0 },
                Name = "TaxID",
                Description = "Die Nummer des Steuersatzes",
                MaxLength = 32
            };
            variableColList.Add(taxIdCol);

            // From here on the shared block follows in the same order as in the report, cashflow
            // and position lists: PkID, BelongsToPkID, Date, Time, ClerkID, ClerkName, IsCorrupt,
            // NotesAsSingleString, DataOrigin, IsTraining. The receipt list orders these columns
            // differently.
            variableColList.Add(new VariableColumn()
            {
                Name = "PkID",
                Numeric = new Numeric { Accuracy = 0 },
                Description = "Eindeutige ID jeder Tabellenzeile",
                MaxLength = 32
            });

            // Per its description, BelongsToPkID names the row of the same table to whose value
            // this row's value can be added. This forms a parent link between rows within one
            // table.
            variableColList.Add(new VariableColumn()
            {
                Name = "BelongsToPkID",
                Numeric = new Numeric { Accuracy = 0 },
                Description = "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                MaxLength = 32
            });

            // Date is text of at most 10 characters, not a numeric column, so it carries no
            // Accuracy.
            variableColList.Add(new VariableColumn()
            {
                Name = "Date",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Das Datum bei Erstellung dieser Transaktion",
                MaxLength = 10
            });

            // Time allows five characters, which fits hours and minutes with one separator. A time
            // that includes seconds would exceed the declared length.
            variableColList.Add(new VariableColumn()
            {
                Name = "Time",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Die Zeit bei Erstellung dieser Transaktion",
                MaxLength = 5
            });

            variableColList.Add(new VariableColumn()
            {
                Name = "ClerkID",
                Numeric = new Numeric { Accuracy = 0 },
                Description = "Die Bedienernummer vom angemeldeten Bediener",
                MaxLength = 32
            });

            variableColList.Add(new VariableColumn()
            {
                Name = "ClerkName",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Der BedienerName vom angemeldeten Bediener",
                MaxLength = 32
            });

            variableColList.Add(new VariableColumn()
            {
                Name = "IsCorrupt",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                MaxLength = 32
            });

            // Notes get 256 characters, the widest limit in the tax list. Every other text column
            // here is capped at 32, except Date at 10 and Time at 5.
            variableColList.Add(new VariableColumn()
            {
                Name = "NotesAsSingleString",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Notizen / Hinweise über diese Zeile",
                MaxLength = 256
            });

            variableColList.Add(new VariableColumn
                                                {
                                                    Name = "DataOrigin",
                                                    AlphaNumeric = new AlphaNumeric(),
                                                    Description =
                                                        "Gibt an, woher die ursprünglichen Daten kommen",
                                                    MaxLength = 32
                                                }
                                        );

            // IsTraining closes the tax list, as it does in the report, cashflow and position
            // lists.
            variableColList.Add(new VariableColumn
                                                {
                                                    Name = "IsTraining",
                                                    AlphaNumeric = new AlphaNumeric(),
                                                    Description =
                                                        "Gibt an, ob eine Transaktion oder ein Bericht im Trainings-Modus oder " +
                                                        "von einem Trainings-Bediener erstellt wurde",
                                                    MaxLength = 32
                                                }
                                        );

            return variableColList;
        }
        #endregion

        //=================================================================================================
        // Cashflow
        //=================================================================================================
        #region Cashflow

        private static List<VariableColumn> GetCashflowTableColumns()
        {
            // Builds the 17 cashflow columns: seven payment-specific ones, then the shared
            // ten-column block in the common order.
            var variableColList = new List<VariableColumn>()
                {
                    new VariableColumn()
                            {
                                // Amount is stated in the main currency. ConversionFactor, also
                                // with two decimals, gives the conversion to the main currency for
                                // foreign-currency payment ways. CashflowEntryType separates real
                                // payments from expected values such as cash in the drawer from a
                                // financial report, so totals must filter on it. Type names the
                                // payment kind (e.g. Cash, Credit), IsCash is a true/false text
                                // flag, and IndividualName holds a programmed name, if any.
                                Numeric = new Numeric {Accuracy = 0},
                                Name = "FkReceiptID",
                                Description =
                                    "Fremdschlüssel auf die Receipt-Table. " +
                                    "Gibt an, zu welcher Transaktion diese Position gehört.",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "Amount",
                                Description =
                                    "Der Wert in der Hauptwährung für diesen Zahlungsweg",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "CashflowEntryType",
                                Description =
                                    "Gibt den Grund des Eintrags an. Dies kann eine Zahlung sein," +
                                    " aber auch ein erwarteter Wert (z. B. Bar in Lade aus einem Finanzbericht)",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "Type",
                                Description =
                                    "Der Typ der Zahlart. Z. B. Cash, Credit ...",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IsCash",
                                Description =
                                    "Boolean (true, false). Gibt an, ob dies ein Bar-Zahlungsweg ist",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "ConversionFactor",
                                Description =
                                    "Falls es sich bei diesem Zahlungs-Weg um eine Fremdwährung handelt, wird hier" +
                                    " der Umrechnungsfaktor zur Hauptwährung aufgeführt",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IndividualName",
                                Description =
                                    "Der individuelle Name des Zahlungswegs, falls einer programmiert wurde",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "PkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description = "Eindeutige ID jeder Tabellenzeile",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "BelongsToPkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "Date",
                                AlphaNumeric = new AlphaNumeric(),
                                Description =
                                    "Das Datum bei Erstellung dieser Transaktion",
                                MaxLength = 10
                            },
                    new VariableColumn
                             {
                                 Name = "Time",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Die Zeit bei Erstellung dieser Transaktion",
                                 MaxLength = 5
                             },
                    new VariableColumn
                            {
                                Name = "ClerkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Die Bedienernummer vom angemeldeten Bediener",
                                MaxLength = 32
                            },
                    new VariableColumn
                             {
                                 Name = "ClerkName",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Der BedienerName vom angemeldeten Bediener",
                                 MaxLength = 32
                             },
                    new VariableColumn
                             {
                                 Name = "IsCorrupt",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                                 MaxLength = 32
                             },
                    new VariableColumn
                            {
                                Name = "NotesAsSingleString",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Notizen / Hinweise über diese Zeile",
                                MaxLength = 256
                            },
                    new VariableColumn()
                            {
                                Name = "DataOrigin",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Gibt an, woher die ursprünglichen Daten kommen",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "IsTraining",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Gibt an, ob eine Transaktion oder ein Bericht " +
                                "im Trainings-Modus oder von einem Trainings-Bediener erstellt" +
                                " wurde",
                                MaxLength = 32
                            },
                };

            

            // Returns the freshly built list, so the cashflow descriptor shares no column objects
            // with any other table.
            return variableColList;
        }

        #endregion

        //=================================================================================================
        // Position
        //=================================================================================================
        #region Positions

        private static List<VariableColumn> GetPositionTableColumns()
        {
            // Builds 20 position columns: ten position-specific ones, then the shared ten-column
            // block.
            var variableColList = new List<VariableColumn>()
                {
                    new VariableColumn()
                            {
                                // The descriptions set rules the data is meant to follow. Value
                                // equals Multiplier times SingleItemPrice, e.g. 3 × 2.50 = 7.50.
                                // Each row refers to a single tax rate through FKTaxesTable, so a
                                // position that affects two rates is split into two rows. ItemID
                                // gets a Numeric with no Accuracy set. IsVoidModeActive marks rows
                                // made in void mode, whose sign is reversed. IsSalesNeutral marks
                                // positions that do not count as turnover.
                                Numeric = new Numeric {Accuracy = 0},
                                Name = "FkReceiptID",
                                Description =
                                    "Fremdschlüssel auf die Receipt-Table. " +
                                    "Gibt an, zu welcher Transaktion diese Position gehört.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "PositionType",
                                Description =
                                    "Bregrenzter Wertebereicht. Gibt an, von welchem Typen diese Position ist. " +
                                    "TODO: Typen-Ausprägungen",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "PositionText",
                                Description =
                                    "Der Positions-Text. Dies kann z. B. ein Artikel-Name oder Typ und Wert eines Rabatts sein.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "SingleItemPrice",
                                Description =
                                    "Der Preis pro Stück dieser Position. ",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "Multiplier",
                                Description =
                                    "Der Faktor der Position. Es gilt immer: Multiplier*SingleItemPrice = Value der Position",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "Value",
                                Description =
                                    "Der Wert dieser Position",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric(),
                                Name = "ItemID",
                                Description =
                                    "Die ID, falls für diesen Positions-Typen vorhanden. Dies kann eine Artikel-ID oder eine Warengruppen-ID sein",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IsSalesNeutral",
                                Description =
                                    "Boolean (true, false). Gibt an, ob die Position Umsatzneutral ist",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IsVoidModeActive",
                                Description =
                                    "Boolean (true, false). Gibt an, ob der Void-Mode aktiv ist. Dieser kehrt das " +
                                    "Vorzeichen jeder im void-mode gemachten Transaktion um.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 0},
                                Name = "FKTaxesTable",
                                Description =
                                    "Einfluss auf einen bestimmten Steuersatz. Dieser ist in der Taxes-Table aufgeführt. " +
                                    "Eine Zeile beeinfluss immer nur einen Steuersatz. Werden mehrere Steuersätze beeinflusst," +
                                    " so wird die Zeile in mehrere Zeilen aufgeteilt.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "PkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description = "Eindeutige ID jeder Tabellenzeile",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "BelongsToPkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Name = "Date",
                                AlphaNumeric = new AlphaNumeric(),
                                Description =
                                    "Das Datum bei Erstellung dieser Transaktion",
                                MaxLength = 10
                            },
                    new VariableColumn
                             {
                                 Name = "Time",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Die Zeit bei Erstellung dieser Transaktion",
                                 MaxLength = 5
                             },
                    new VariableColumn
                            {
                                Name = "ClerkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Die Bedienernummer vom angemeldeten Bediener",
                                MaxLength = 32
                            },
                    new VariableColumn
                             {
                                 Name = "ClerkName",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Der BedienerName vom angemeldeten Bediener",
                                 MaxLength = 32
                             },
                    new VariableColumn
                             {
                                 Name = "IsCorrupt",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description =
                                     "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                                 MaxLength = 32
                             },
                    new VariableColumn
                            {
                                Name = "NotesAsSingleString",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Notizen / Hinweise über diese Zeile",
                                MaxLength = 256
                            },
                    new VariableColumn()
                            {
                                Name = "DataOrigin",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Gibt an, woher die ursprünglichen Daten kommen",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "IsTraining",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Gibt an, ob eine Transaktion oder ein Bericht " +
                                "im Trainings-Modus oder von einem Trainings-Bediener erstellt" +
                                " wurde",
                                MaxLength = 32
                            },
                };
            // Like the other column methods, returns a new list, so position descriptors never
            // share column objects.
            return variableColList;
        }


        #endregion

        //=================================================================================================
        // Receipt
        //=================================================================================================
        #region Receipts

        private static List<VariableColumn> GetReceipTableColumns()
        {
            // Builds 23 receipt columns. Here IsTraining sits among the receipt-specific columns,
            // just before TargetTable, and the list ends with DataOrigin. Code that expects the
            // same trailing block in identical order in every table does not hold for this list.
            var variableColList = new List<VariableColumn>()
                {
                    new VariableColumn()
                            {
                                // ReceiptType is text of up to 64 characters, and its explanation
                                // is in ReceiptTypeDescr with up to 512. TotalTurnover is also
                                // declared with MaxLength 512, while the other amounts use 32. Per
                                // their descriptions, TotalTurnover, TotalCashflow and
                                // IncludingTaxes summarize rows of the position, cashflow and tax
                                // tables. TableNumber and TargetTable are whole numbers for the
                                // first and second table involved, for example in a transfer or a
                                // merge.
                                Name = "ReceiptNumber",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Die Bonnummer, so wie sie im Betrieb von der Kasse vergeben wird",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "CashregisterNumber",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Die Kassennummer, die der Kasse zugewiesen ist, die die Transaktion produziert hat",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "ReceiptType",
                                Description =
                                    "Der Typ des Bons. Die Beschreibung jeden Types befindet sich in der Spalte " +
                                    "'ReceiptTypeDescr'.",
                                MaxLength = 64
                            },
                    new VariableColumn
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "ReceiptTypeDescr",
                                Description =
                                    "Eine nähere Beschreibung des Bontyps",
                                MaxLength = 512
                            },
                    new VariableColumn()
                            {
                                Name = "TableNumber",
                                Numeric = new Numeric {Accuracy = 0},
                                Description =
                                    "Die Tischnummer die genutzt wurde, sobald ein Tisch in die Transaktion involviert ist",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "TotalTurnover",
                                Description =
                                    "Der gesamte Umsatz des Bons. Die Zusammensetzung des Umsatz, lässt sich aus der Positions-Tabelle erkennen",
                                MaxLength = 512
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "TotalCashflow",
                                Description =
                                    "Der gesamte Zahlungsstrom des Bons als Summe. Die Zusammensetzung des Zahlungsstromes, lässt sich aus der Cashflow-Tabelle erkennen.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "IncludingTaxes",
                                Description =
                                    "Die Summe der zu zahlenden Steuer für diese Transaktion. Die Zusammensetzung der Steuern, lässt sich aus der Taxes-Tabelle erkennen.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "InclChargeDiscount",
                                Description =
                                    "Die Summe der Aufschläge und Rabatte. Die Zusammensetzung der dieser, lassen sich in der Positions-Tabelle erkennen.",
                                MaxLength = 32
                            },
                    new VariableColumn
                            {
                                Numeric = new Numeric {Accuracy = 2},
                                Name = "InclCancellation",
                                Description =
                                    "Die Summe der Stornos in dieser Transaktion. Die Zusammensetzung der dieser, lassen sich aus Positions-Tabelle erkennen.",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IsTaxableReceipt",
                                Description =
                                    "Boolean (true, false). Gibt an, ob diese Transktion steuerbar ist. Die Steuerbarkeit ergibt sich meist anhand des Bontyps. ",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IsCopy",
                                Description =
                                    "Boolean (true, false). Gibt an, ob es sich bei diesem Bon um eine Kopie eines anderen Bons handelt.",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                AlphaNumeric = new AlphaNumeric(),
                                Name = "IsTraining",
                                Description = "Gibt an, ob eine Transaktion oder ein Bericht " +
                                "im Trainings-Modus oder von einem Trainings-Bediener erstellt" +
                                " wurde",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "TargetTable",
                                Numeric = new Numeric {Accuracy = 0},
                                Description = "Die Tischnummer die genutzt wurde, sobald ein zweiter Tisch involviert ist (Postions-Transfer, Tische zusammenfassen...)",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "PkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description = "Eindeutige ID jeder Tabellenzeile",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "BelongsToPkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description = "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                                MaxLength = 32
                            },
                    new VariableColumn()
                            {
                                Name = "Date",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Das Datum bei Erstellung dieser Transaktion",
                                MaxLength = 10
                            },
                    new VariableColumn()
                             {
                                 Name = "Time",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description = "Die Zeit bei Erstellung dieser Transaktion",
                                 MaxLength = 5
                             },
                    new VariableColumn()
                            {
                                Name = "ClerkID",
                                Numeric = new Numeric {Accuracy = 0},
                                Description = "Die Bedienernummer vom angemeldeten Bediener",
                                MaxLength = 32
                            },
                    new VariableColumn()
                             {
                                 Name = "ClerkName",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description = "Der BedienerName vom angemeldeten Bediener",
                                 MaxLength = 32
                             },
                    new VariableColumn()
                             {
                                 Name = "IsCorrupt",
                                 AlphaNumeric = new AlphaNumeric(),
                                 Description = "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                                 MaxLength = 32
                             },
                    new VariableColumn()
                            {
                                Name = "NotesAsSingleString",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Notizen / Hinweise über diese Zeile",
                                MaxLength = 256
                            },
                    new VariableColumn()
                            {
                                Name = "DataOrigin",
                                AlphaNumeric = new AlphaNumeric(),
                                Description = "Gibt an, woher die ursprünglichen Daten kommen",
                                MaxLength = 32
                            }
                };
            // Returns the 23 columns in declared order, which is the order the receipt CSV is
            // described to have.
            return variableColList;
        }

        #endregion

        /// <summary>
        /// Builds the descriptor shared by all five tables: name, description, file location,
        /// validity range and number symbols. Column definitions are not set here; GenerateMetadata
        /// attaches them to the returned object afterwards.
        /// </summary>
        private static Table GenerateTableMetadata(AIDEADescriptionTable pTable)
        {
            // A null table fails fast with ArgumentNullException naming pTable. Inside
            // GenerateMetadata this aborts the whole run after DataSet has already been replaced.
            if(pTable == null)
            {
                throw new ArgumentNullException("pTable");
            }

            // Owner must be set on the table, or this line throws NullReferenceException. Its data
            // model name becomes the prefix of the file name.
            string tableName = pTable.Owner.GetDataModelName();
            // The file name is "<model name>_<table name>.csv", e.g. a model named Journal and a
            // table named Receipt give "Journal_Receipt.csv". Two tables with the same TableName
            // under one owner would map to the same file name.
            string url = tableName + "_" + pTable.TableName + ".csv";
            var retTable = new Table(pTable.TableName, pTable.Description, url);

            // Start and end dates come from each table itself, so every table in the set can carry
            // its own validity range.
            DateTime dateStart = pTable.GetStartDate();
            DateTime dateEnd = pTable.GetEndDate();

            // Both dates become eight digits: four-digit year, then two-digit month and two-digit
            // day, each zero-padded. The time of day is dropped, so a range ending late on a day
            // still ends on that day's date.
            string dateStartString = dateStart.ToString("yyyyMMdd");
            string dateEndString = dateEnd.ToString("yyyyMMdd");

            // Format holds the upper-cased pattern "YYYYMMDD" as the GDPdU date mask. The
            // lower-case pattern above is the .NET one that actually formats the dates; upper-case
            // year and day letters would not format as year and day in .NET, so the two spellings
            // must stay as they are.
            var validity = new Validity()
                               {
                                   Format = "yyyyMMdd".ToUpper(),
                                   Range = new Range()
                                               {
                                                   From = dateStartString,
                                                   To = dateEndString
                                               }
                               };
            // The validity object is attached before the number symbols are set. The order of
            // these assignments on the new table has no effect on the result.
            retTable.Validity = validity;

            // Numbers in the described file are declared with "." as the decimal point and "," as
            // the thousands separator, e.g. 1,234.50. This is fixed and does not depend on the
            // current culture, unlike the creation date in the supplier comment.
            retTable.DecimalSymbol = ".";
            retTable.DigitGroupingSymbol = ",";

            return retTable;
        }
    }
}
