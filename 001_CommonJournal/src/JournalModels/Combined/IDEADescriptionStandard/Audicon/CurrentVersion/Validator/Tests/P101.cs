/*
 * Defines the plausibility tests run over an Audicon model. Each test walks one table in row
 * order, reports progress once per row between InitMainProcess and ReportProcessEnded, and records
 * info, warning or error entries tied to a table name and a 1-based row number. P101 checks that
 * the register identity stays the same. P103, P104 and P107 check that closing and sequence
 * numbers go up by one. P109 and P110 compare totals across tables, and P111 checks that the
 * running cash balance stays at or above zero.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cashregister;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Validator.Tests
{
    /// <summary>
    /// Base class for these tests. Model holds the same object that is passed to the base
    /// constructor, typed as AudiconAKODK so the tests can reach its tables directly.
    /// </summary>
    public abstract class AAKOTest : AIDEADescriptionModelTest
    {
        protected AudiconAKODK Model { get; set; }
        protected AAKOTest(string pName, string pDescription, AudiconAKODK pModel) : base(pName, pDescription, pModel)
        {
            Model = pModel;
        }
    }

    public class P101 : AAKOTest
    {
        public P101(AudiconAKODK pModel) : base("P101", "Enthält nur Daten einer Kasse.", pModel)
        {
        }

        /// <summary>
        /// Compares each cashregister row with the one before it, so the first row is never
        /// compared. A row with an empty KASSE_ID leaves lastId empty, which skips the comparison
        /// for the next row. For example, rows (A, 1), (A, 1), (B, 2) give one warning, at row 3.
        /// </summary>
        public override void DoValidation()
        {
            Cashregister cashregister = Model.Cashregister;

            // The progress total is the row count, matching the one ReportMainProgress(1) call per
            // row below.
            InitMainProcess(AppliedTestName, cashregister.Rows.Count);
            string lastId = "";
            string lastSeriennr = "";
            // Becomes true at the first change. The single-register info, with no detail or
            // origin, is added only when the flag stays false.
            bool noCashregisterChange = false;
            foreach (var row in cashregister.Rows)
            {
                ReportMainProgress(1);
                var origin = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = cashregister.TableMetadata.Name,
                        Row = cashregister.Rows.IndexOf(row) + 1
                    }
                };

                var currentId = row.KASSE_ID;
                var currentSeriennr = row.KASSE_SERIENNR;

                var detail = new ValidationDetails();

                if (!string.IsNullOrEmpty(lastId))
                {
                    if (currentSeriennr != lastSeriennr || currentId != lastId)
                    {
                        // The detail carries no expected or current values here; only the message
                        // and the row point to the change.
                        AddValidationWarning("cashregister changed", detail, origin);
                        noCashregisterChange = true;
                    }
                }

                lastId = currentId;
                lastSeriennr = currentSeriennr;
            }
            if (!noCashregisterChange)
            {
                AddValidationInfo("nur eine Kasse in den Daten", null, null);
            }
            ReportProcessEnded();
        }

    }

    public class P103 : AAKOTest
    {
        public P103(AudiconAKODK pModel) : base("P103", "Die Kassenabschlussnummer ist eindeutig und fortlaufend.", pModel)
        {
        }

        /// <summary>
        /// Returns before InitMainProcess when there is no model or no closing table, so no
        /// progress is reported in that case.
        /// </summary>
        public override void DoValidation()
        {
            if (Model == null || Model.CashPointClosing == null)
                return;

            CashpointClosingTable cashpointClosing = Model.CashPointClosing;

            // Starts at 0, so the first closing is expected to be number 1. A table that starts at
            // 5 gives a warning on its first row.
            long lastCpcNr = 0;

            InitMainProcess(AppliedTestName, cashpointClosing.Rows.Count);
            foreach (CashpointClosingRow row in cashpointClosing.Rows)
            {
                ReportMainProgress(1);
                long expectedCpcNr = lastCpcNr + 1;
                DataOriginInfo origin = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = cashpointClosing.TableMetadata.Name,
                        Row = cashpointClosing.Rows.IndexOf(row) + 1
                    }
                };

                long currentCpcNr = row.Z_NR;
                var detail = new ValidationDetails();
                // Expected value first, current value second. Rows that match add no entry in this
                // test.
                detail.AddExpectedAndCurrentValue(expectedCpcNr, currentCpcNr);

                // After a mismatch the expected value resyncs to the row's number. For example,
                // 1, 2, 5, 6 gives a warning at 5 (expected 3) and none at 6 (expected 6).
                if (detail.HasValueMissmatch())
                {
                    AddValidationWarning("Kassenabschlussnummer nicht wie erwaret", detail, origin);
                    lastCpcNr = currentCpcNr;
                }
                else
                {
                    lastCpcNr = currentCpcNr;
                }
            }
            ReportProcessEnded();
        }
    }

    public class P104 : AAKOTest
    {
        public P104(AudiconAKODK pModel) : base("P104", "Die Sequenznummer ist auf Bon-Ebene fortlaufend und eindeutig.",pModel)
        {
        }

        /// <summary>
        /// Unlike P107, the count runs across the whole transactions table without restarting for
        /// each closing, and every matching row also adds an info entry. A repeated number such as
        /// 3, 3 gives a warning at the second row, where 4 was expected.
        /// </summary>
        public override void DoValidation()
        {
            Transactions transactions = Model.Transactions;
            if (transactions.Rows == null) { return; }
            InitMainProcess(AppliedTestName, transactions.Rows.Count);
            long lastSequenceNumber = 0;
            foreach (TransactionRow transaction in transactions.Rows)
            {
                ReportMainProgress(1);
                var index = transactions.Rows.IndexOf(transaction);
                var origin = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = transactions.TableMetadata.Name,
                        Row = index + 1
                    }
                };
                long currentSequenceNumber = transaction.SEQUENZNUMMER;
                var detail = new ValidationDetails();
                var expectedSequenceNumber = lastSequenceNumber + 1;
                detail.AddExpectedAndCurrentValue(expectedSequenceNumber, currentSequenceNumber);

                // As in P103, a mismatch resyncs to the row's number, so a single gap produces
                // a single warning.
                if (detail.HasValueMissmatch())
                {
                    AddValidationWarning("Sequenznummer ist nicht wie erwartet",detail,origin);
                    lastSequenceNumber = currentSequenceNumber;
                }
                else
                {
                    AddValidationInfo("sequenznummer ist wie erwaretet", detail, origin);
                    lastSequenceNumber = currentSequenceNumber;
                }
            }
            ReportProcessEnded();
        }
    }

    public class P107 : AAKOTest
    {
        public P107(AudiconAKODK pModel) : base("P107", "Die Bon-Nummer ist innerhalb des Kassenabschlusses fortlaufend.", pModel)
        {
        }

        /// <summary>
        /// Checks the same running sequence as P104 but classifies each break by closing number. A
        /// break where Z_NR differs from the previous row's is an info; a break within the same
        /// closing is a warning that names that closing. The first row is compared with closing 0
        /// and sequence 0.
        /// </summary>
        public override void DoValidation()
        {
            Transactions transactions = Model.Transactions;
            InitMainProcess(AppliedTestName, transactions.Rows.Count);
            long lastSequenceNumber = 0;
            long lastCpcNumber = 0;
            foreach (TransactionRow transaction in transactions.Rows)
            {
                ReportMainProgress(1);
                var index = transactions.Rows.IndexOf(transaction);
                var origin = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = transactions.TableMetadata.Name,
                        Row = index + 1
                    }
                };
                long currentSequenceNumber = transaction.SEQUENZNUMMER;
                var expectedSequenceNumber = lastSequenceNumber + 1;
                long currentCpcNumber = transaction.Z_NR;
                // True for the first row unless its Z_NR is 0, because lastCpcNumber starts at 0.
                var differsideInCPC = currentCpcNumber != lastCpcNumber;
                var detail = new ValidationDetails();
                detail.AddExpectedAndCurrentValue(expectedSequenceNumber, currentSequenceNumber);
                if (detail.HasValueMissmatch())
                {
                    if (differsideInCPC)
                    {
                        AddValidationInfo("sequenznummer ist nicht fortlaufend, allerdings nicht im selben cpc", detail, origin);
                    }
                    else
                    {
                        AddValidationWarning("sequenznummer ist innerhalb von cpc "+ currentCpcNumber+" nicht eindeutig / fortlaufend", detail, origin);
                    }
                    // The sequence counter resyncs to the row's number. For example, rows with
                    // sequence numbers 1, 2 in closing 1 followed by 1 in closing 2 give an info
                    // at the third row (expected 3), and the count goes on from 1.
                    lastSequenceNumber = currentSequenceNumber;
                }
                else
                {
                    AddValidationInfo("sequenznummer wie erwaret", detail, origin);
                    lastSequenceNumber = currentSequenceNumber;
                }
                // Updated after the check, so the next row is compared with this row's closing.
                lastCpcNumber = currentCpcNumber;
                
                
            }
            ReportProcessEnded();
        }
    }
    
    public class P109 : AAKOTest
    {
        public P109(AudiconAKODK pModel) : base("P109", "Der Z-Bon-Zahlungsbetrag entspricht der Summe der Einzelbon-Zahlungsbeträge.", pModel)
        {
        }

        /// <summary>
        /// For each closing row, sums the payment rows that share its Z_NR and compares that sum
        /// (current) with the closing's SUMME_ZAHLUNGEN (expected). A mismatch is recorded as an
        /// error, not a warning, and the origin also carries the closing's date.
        /// </summary>
        public override void DoValidation()
        {
            var cashPointClosing = Model.CashPointClosing;
            var payment = Model.Datapayment;
            InitMainProcess(AppliedTestName, cashPointClosing.Rows.Count);
            foreach (var cpc in cashPointClosing.Rows)
            {
                ReportMainProgress(1);
                decimal cpc_amount = cpc.SUMME_ZAHLUNGEN;
                // Payment rows are filtered by the closing's Z_NR before summing, so each closing
                // is checked only against its own payments.
                decimal amount = payment.Rows.GetRowsByCPCNumber(cpc.Z_NR).SumUpAllPayments();

                var origin = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = cashPointClosing.TableMetadata.Name,
                        Row = cashPointClosing.Rows.IndexOf(cpc) + 1
                    },
                    ReceiptReference = new ReceiptReference()
                    {
                        ReceiptDate = cpc.DateTime
                    }

                };
                var detail = new ValidationDetails();
                detail.AddExpectedAndCurrentValue(cpc_amount, amount);

                if (detail.HasValueMissmatch())
                {
                    AddValidationError("Z-Bon Zahlungssumme entspricht nicht den summen der einzelnen Transaktionen", detail, origin);
                }
                else
                {
                    AddValidationInfo("Z-Bon Zahlungssumme wie erwartet", detail, origin);
                }
            }
            ReportProcessEnded();
        }
    }

    public class P110 : AAKOTest
    {
        public P110(AudiconAKODK pModel) : base("P110", "Der Betrag pro Bon stimmt mit der Summe der Zahlungsbeträge der Positionen überein.", pModel)
        {
        }

        /// <summary>
        /// For each transaction, finds its lines and compares their total (current) with the
        /// transaction's UMS_BRUTTO (expected). A mismatch is an error. The origin carries the
        /// receipt's end time and BON_NR.
        /// </summary>
        public override void DoValidation()
        {
            var transactions = Model.Transactions;
            var lines = Model.Lines;
            InitMainProcess(AppliedTestName, transactions.Rows.Count);
            foreach (var transaction in transactions.Rows)
            {
                ReportMainProgress(1);
                var index = transactions.Rows.IndexOf(transaction);

                var origin = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Row = index + 1,
                        Name = transactions.TableMetadata.Name
                    },
                    ReceiptReference = new ReceiptReference()
                    {
                        ReceiptDate = transaction.DateTimeEnd,
                        ReceiptNumber = transaction.BON_NR
                    }
                };
                if (transaction.BON_NR == 115)
                {
                    Console.WriteLine();
                }
                // Lines are matched on the transaction's SEQUENZNUMMER, not on BON_NR.
                var row = lines.Rows.GetByTransactionID(transaction.SEQUENZNUMMER);

                var amountLines = row.GetTotalSum();
                var amountTransaction = transaction.UMS_BRUTTO;
                var detail = new ValidationDetails();

                detail.AddExpectedAndCurrentValue(amountTransaction, amountLines);

                if (detail.HasValueMissmatch())
                {
                    AddValidationError("positions-summen stimmen nicht mit der transaktions-gesamt-summe überein", detail, origin);
                }
                else
                {
                    AddValidationInfo("positions-summen stimmen mit transactions-summe überein", detail, origin);
                }

            }
            ReportProcessEnded();
        }
    }

    public class P111 : AAKOTest
    {
        public P111(AudiconAKODK pModel) : base("P111", "Kassenminusprüfung: Der Kassensaldo ist immer größer oder gleich Null.", pModel)
        {
        }

        /// <summary>
        /// Keeps a running total of BASISWAEH_BETRAG over the cash payment rows, starting at 0, and
        /// flags each row after which the total is below zero. For example, amounts 50, -80 and 40
        /// give totals 50, -30 and 10, so only the second row gets an error.
        /// </summary>
        public override void DoValidation()
        {
            var payment = Model.Datapayment;
            // Only rows of payment type Bar count toward the balance; other payment types never
            // change it.
            var barRows = payment.Rows.GetRowsByPaymentType(ZahlartTyp.Bar);
            decimal maximum = new decimal();
            InitMainProcess(AppliedTestName, barRows.Count);
            foreach (var paySums in barRows)
            {
                ReportMainProgress(1);
                // The row number comes from the full payment table, not from the filtered cash
                // rows, so it points at the row's place in the exported table.
                var index = payment.Rows.IndexOf(paySums);
                var origin = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = payment.TableMetadata.Name,
                        Row = index + 1

                    }
                };
                maximum += paySums.BASISWAEH_BETRAG;
                var detail = new ValidationDetails();
                // Expected is zero and current is the running total, so the detail shows the
                // balance reached at this row.
                detail.AddExpectedAndCurrentValue(decimal.Zero, maximum);
                if (maximum < decimal.Zero)
                {
                    AddValidationError("Der Bar-Ladebestand ist an einer Stelle < 0", detail, origin);
                }
                else
                {
                    AddValidationInfo("Der Bar-Ladebestand ist > 0", detail, origin);
                }
                
            }
            ReportProcessEnded();
        }
    }
}
