/*
 * Checks the cashflow table of an EVVAVEX model against itself and against the receipt table. The
 * constructor captures both tables once. DoValidation then runs six checks in a fixed order, each
 * walking the cashflow rows and reporting warnings, errors or infos through the base-class Add
 * methods, with a DataOriginInfo that points at the row concerned. The checks cover unknown
 * payment types, payment sums per receipt, parent rows against the sum of their belonging rows,
 * conversion factors of foreign-currency rows, the cash flag, and running drawer totals that go
 * below zero.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Validation.Tests
{
    public class CashflowTableValidation : AMDIDEAValidationTest
    {
        /// <summary>
        /// Taken from the model at construction; a null table makes most checks return quietly, but
        /// DoProgessionTest throws.
        /// </summary>
        private ReceiptTable    ReceiptTable { get; set; }
        private CashFlowTable CashflowTable { get; set; }

        public CashflowTableValidation(EVVAVEXDataModel pModel)
            : base("cashflow-table-validation",
                   "tests, if the payments are congruent with the receipt-sums, if the cashflow is matching with drawer-states ...")
        {
            // Only the model itself must be non-null; its tables may be null and are checked by
            // each step.
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }

            CashflowTable = pModel.Cashflow;
            ReceiptTable  = pModel.ReceiptTable;
        }

        public override void DoValidation()
        {
            // The step count 6 matches the six ReportMainProgress(1) calls below; adding or
            // removing a check needs both changed.
            InitMainProcess("CashflowTable validation", 6);
            DoUnknownPaymentTypesTest();
            ReportMainProgress(1);
            // DoProgessionTest throws when either table is null, and that exception ends
            // DoValidation before the later checks run.
            DoProgessionTest();
            ReportMainProgress(1);
            RecalculateSums();
            ReportMainProgress(1);
            ValueFactorIsSetToForeignCurrencyPayment();
            ReportMainProgress(1);
            CheckIsCash();
            ReportMainProgress(1);
            CheckDrawerOnNegativeValues();
            ReportMainProgress(1);
            ReportProcessEnded();
        }

        /// <summary>
        /// Warns once per non-null row whose Type is CashFlowType.Unknown. The single originInfo
        /// and details objects are reused, with TableReference reassigned to the current row before
        /// each check.
        /// </summary>
        private void DoUnknownPaymentTypesTest()
        {
            if(CashflowTable == null)
            {
                return;
            }

            var originInfo = new DataOriginInfo();
            var details = new ValidationDetails();

            foreach (var cRow in CashflowTable.Rows)
            {
                if (cRow != null)
                {
                    originInfo.TableReference = new OriginInfo.TableOriginInfo(CashflowTable.TableName, cRow.PkID);
                   if (cRow.Type == CashFlowType.Unknown)
                   {
                       AddValidationWarning("Unknown payment-type detected", details, originInfo);
                   }
                }
            }
        }

        /// <summary>
        /// Keeps running totals of the cash rows in table order. Each cash row's copy is merged
        /// into testlist, and after every merge each aggregated entry that is below zero gets a
        /// warning pinned to the row just added. An entry that stays negative is therefore reported
        /// again at each later cash row.
        /// </summary>
        private void CheckDrawerOnNegativeValues()
        {
            var testlist = new CashflowRowList();

            if (CashflowTable != null && CashflowTable.Rows != null)
            {
                foreach (var row in CashflowTable.Rows)
                {
                   if (row != null && row.IsCash)
                   {
                       var originInfo = new DataOriginInfo
                                            {
                                                TableReference = new OriginInfo.TableOriginInfo(CashflowTable.TableName, row.PkID)
                                            };
                       //hier aggregieren
                       var rowClone = new CashflowRow(row);
                       // A copy is aggregated instead of the table row itself, so the list holds
                       // its own objects.
                       testlist.AddOrAggregate(rowClone);


                       var negativeValues = testlist.GetNegativeValues();
                       if(negativeValues != null && negativeValues.Count > 0)
                       {
                           foreach (CashflowRow negativeRow in negativeValues)
                           {
                               if (negativeRow != null)
                               {
                                   AddValidationWarning("a cashflow-type in the drawer was smaller than 0: " + negativeRow.Type + "(" + negativeRow.Amount + ")", new ValidationDetails(), originInfo, row);
                               }
                           }
                      }
                   }
                }
            }
        }

        /// <summary>
        /// Compares each row's IsCash flag with IDEAValidationHelper.IsCashPayment applied to its
        /// Type; a mismatch in either direction is a warning, and its text says which way the flag
        /// is wrong.
        /// </summary>
        private void CheckIsCash()
        {
            if (CashflowTable == null || CashflowTable.Rows == null)
            {
                return;
            }

            foreach (var row in CashflowTable.Rows)
            {
               if (row == null)
               {
                  continue;
               }

               var originInfo = new DataOriginInfo
                                    {
                                       TableReference = new OriginInfo.TableOriginInfo(CashflowTable.TableName, row.PkID)
                                    };

               var type      = row.Type;
               var isCashTyp = IDEAValidationHelper.IsCashPayment(type);

               if (row.IsCash != isCashTyp)
               {
                  var msg = isCashTyp ? "the cashflowType is a cash-type. the rows flag for that is set wrong" :
                                        "the cashflowType is no cash-type. the rows flag for that is set wrong";
                  AddValidationWarning(msg, new ValidationDetails(), originInfo, row);
               }
            }
        }

        /// <summary>
        /// Warns for each ForeignCurrency row whose ConversionFactor is 0.
        /// </summary>
        private void ValueFactorIsSetToForeignCurrencyPayment()
        {
            if(CashflowTable == null)
            {
                return;
            }
            
            var rows = CashflowTable.GetRowsByType(CashFlowType.ForeignCurrency);
            if (rows != null)
            {
            
				foreach (var row in rows)
				{
				    if (row != null)
				    {
				        var origin = new DataOriginInfo {TableReference = new OriginInfo.TableOriginInfo(CashflowTable.TableName, row.PkID)};
				        if (row.ConversionFactor == 0  &&   row.ConversionFactor != 1)
				        {
				            AddValidationWarning("Factor of Foreign-Currency-ReceiptPayment is not set", new ValidationDetails(), origin, row);
				        }
				    }
				}
            }
        }

        /// <summary>
        /// For each row, compares its Amount with the sum of the rows returned by
        /// GetByBelongsTo(row.PkID); rows with no such belonging rows are skipped. Example: if
        /// SumUpPaymentRows gives 12 and Amount is 10, an error records expected 12 and current 10.
        /// </summary>
        private void RecalculateSums()
        {
            if(CashflowTable == null)
            {
                return;
            }

            //Sum-Test
            if (CashflowTable.Rows != null)
            {

                foreach (var row in CashflowTable.Rows)
                {
                    if (row != null)
                    {
                        var belongingRows = CashflowTable.GetByBelongsTo(row.PkID);

                        if (belongingRows != null && belongingRows.Count > 0)
                        {
                            var originInfo = new DataOriginInfo
                            {
                                TableReference = new OriginInfo.TableOriginInfo(CashflowTable.TableName, row.PkID)
                            };

                            var sum = IDEAValidationHelper.SumUpPaymentRows(belongingRows);
                            var details = new ValidationDetails();
                            details.AddExpectedAndCurrentValue(sum, row.Amount);

                            // A corrupt row with Amount 0 gets only a warning, whatever the sum;
                            // every other mismatch is an error.
                            if(row.IsCorrupt && (row.Amount == 0 ))
                            {
                              AddValidationWarning("ReceiptPayment-sum of belonging cashflow-rows does not match expected " +
                                                    "value. The row is marked as corrupt, maybe some data could not be read", details, originInfo, row);
                            }
                            else if (sum != row.Amount)
                            {
                                AddValidationError("ReceiptPayment-sum of belonging cashflow-rows does not match expected value. " +
                                                    "Maybe a drawerstate of a report cant be recalculated",  details, originInfo, row);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups payment rows by receipt key and checks each group against the receipt it points
        /// to. ValidatedElementCount is assigned the number of groups, which replaces any earlier
        /// count rather than adding to it.
        /// </summary>
        private void DoProgessionTest()
        {
            if (CashflowTable == null)
                throw new Exception("table not set");
            
            if (ReceiptTable == null)
                throw new Exception("receiptTable not set");

            // Turnover-Test
            var dictionary = IDEAValidationHelper.GroupPaymentRowsByReceipt(CashflowTable.Rows);
            
            if (dictionary != null)
            {
                ValidatedElementCount = dictionary.Count;

                foreach (var kvPair in dictionary)
                {
                    var sumOfPaymentGroup  = IDEAValidationHelper.SumUpPaymentRows(kvPair.Value);
                    var entryFromReceipt   = ReceiptTable.GetRowByPrimaryKey(kvPair.Key);

                    var origin = new DataOriginInfo
                                     {
                                         TableReference = new OriginInfo.TableOriginInfo(CashflowTable.TableName, kvPair.Key)
                                     };

                    // The first row of the group, if any, is attached to the message so the report
                    // points at a concrete cashflow row.
                    CashflowRow cashflowRow = null;
                    if (kvPair.Value != null && kvPair.Value.Count > 0)
                    {
                        cashflowRow = kvPair.Value[0];
                    }
                    
                    var details = new ValidationDetails();

                    // The checks run in order. A missing receipt is an error. A group with any
                    // corrupt row is only a warning. Otherwise the sum is compared with the
                    // receipt's TotalCashflow, giving an error on mismatch and an info when it
                    // matches.
                    if (entryFromReceipt == null)
                    {
                        AddValidationError("cashflow-entry has no valid reference to receipt-table. Foreign-key not found", details, origin, cashflowRow);
                    }
                    else if (kvPair.Value != null && kvPair.Value.Exists(r => r != null && r.IsCorrupt))
                    {
                        AddValidationWarning("the payment-sum cant be fully matched with the total turnover of the receipt, because at least one line was marked as corrupt.\n",  details, origin, cashflowRow);
                    }
                    else if (sumOfPaymentGroup != entryFromReceipt.TotalCashflow)
                    {
                        details.AddExpectedAndCurrentValue(entryFromReceipt.TotalTurnover, sumOfPaymentGroup);
                        AddValidationError("total-cashflow from receipt-table does not match with cashflow in cashflow-table",  details, origin, cashflowRow);

                    }
                    else
                    {
                        details.AddExpectedAndCurrentValue(entryFromReceipt.TotalTurnover, sumOfPaymentGroup);
                        AddValidationInfo("total-turnover of receipt is matching the total-payment. OK", details, origin, cashflowRow);
                    }
                }
            }
        }

        private static bool IsPaymentReceiptWithoutTurnover(ReceiptRow pEntryFromReceiptTable)
        {
            if (pEntryFromReceiptTable == null)
            {
                return false;
            }
            return pEntryFromReceiptTable.ReceiptType == ReceiptType.DirectDrawerAccess;
        }

        private static bool AnyRowsCorrupt(Dictionary<long, List<CashflowRow>>.ValueCollection pValues)
        {
            if (pValues != null)
            {
                foreach (var list in pValues)
                {
                    if (list != null)
                    {
                        foreach (var cashRow in list)
                        {
                            if (cashRow != null && cashRow.IsCorrupt)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
