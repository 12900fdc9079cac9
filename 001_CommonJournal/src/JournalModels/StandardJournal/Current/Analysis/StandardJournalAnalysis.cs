/*
 * Builds a cross-tab of gross amounts from the taxable receipts of a journal, with columns taken
 * from the receipt end date (month or day) and rows taken from tax rates, PLU items or clerks.
 * SetModel must run first: it stores the journal that Analyse and GetDimensions read.
 * GetDimensions offers the axes and their node texts. Analyse creates a ResultTable from the
 * chosen axes' nodes, and CreateValues fills it by building the same label texts, so a value lands
 * in a cell only when both texts match exactly. Axis kinds are chosen by comparing the exact
 * runtime type, so subclasses of a dimension do not match.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.Dimensions;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Common.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;


namespace Common_Journal.JournalModels.StandardJournal.Current.Analysis
{
    public class StandardJournalAnalysis : AJournalAnalyzer
    {
        /// <summary>
        /// Journal set by SetModel. It is null when the model given there was not a
        /// StandardJournal.
        /// </summary>
        private StandardJournal Model { get; set; }

        public override Result Analyse(Parameter pPara)
        {
            Result result = new Result();

            Type xType = pPara.XAxis.GetType();
            Type yType = pPara.YAxis.GetType();

            List<string> xNodes = pPara.XAxis.Nodes;
            List<string> yNodes = pPara.YAxis.Nodes;

            ResultTable table = new ResultTable(xNodes, yNodes);
            // CreateValues fills the table passed in and returns that same instance.
            table = CreateValues(table, xType, yType);

            result.ResultTable = table;
           
            return result;
        }

        private ResultTable CreateValues(ResultTable pTable, Type pXDimensionType, Type pYDimensionType)
        {
            // Without a model or receipts, the table keeps its axis nodes but gets no values.
            if (Model == null || Model.Receipts == null)
                return pTable;

            foreach (var receipt in Model.Receipts)
            {
                // The header is read for every receipt, but it is only used for taxable ones.
                var header = receipt.Header;

                //only for taxable receipts
                if (receipt is TaxableReceipt)
                {
                    TaxableReceipt taxReceipt = receipt as TaxableReceipt;
                    // Stays empty unless the X axis is MonthDimension or DayDimension, so for any other X axis
                    // every value goes into the "" column.
                    string xVal = "";

                    if (pXDimensionType == typeof(MonthDimension))
                    {
                        // Unpadded month and year; an EndDateTime of 5 March 2024 gives "3 /
                        // 2024", the same text GetMonthDimension produces.
                        xVal = header.EndDateTime.Month + " / " + header.EndDateTime.Year;
                    }
                    else if (pXDimensionType == typeof(DayDimension))
                    {
                        // Must give the same text as GetDayDimension.
                        xVal = header.EndDateTime.Day + "." + header.EndDateTime.Month + "." + header.EndDateTime.Year;
                    }



                    //if y dimension is tax
                    if (pYDimensionType == typeof(TaxRateDimension))
                    {
                        if (taxReceipt.Taxes != null)
                        {
                            foreach (var taxRate in taxReceipt.Taxes)
                            {
                                if (taxRate != null)
                                {
                                    // Row label in the form "Rate (TaxID)". It must match the node
                                    // text built in GetTaxDimension; null entries are skipped
                                    // here.
                                    string y = taxRate.Rate + " (" + taxRate.TaxID + ")";
                                 
                                    // Adds this rate's own gross share to its row.
                                    pTable.AddValue(y, xVal, taxRate.GrossAmount);
                                }
                            }
                        }
                    }
                    //if y dimension is plu
                    else if (pYDimensionType == typeof(PluDimension))
                    {
                        if (taxReceipt.Positions != null)
                        {
                            var pluList = taxReceipt.Positions.GetPositionsByType(typeof(PluPosition), false);

                            if (pluList != null)
                            {
                                foreach (var position in pluList)
                                {
                                    PluPosition plu = position as PluPosition;

                                    if (plu != null)
                                    {
                                        // Same "Name (ID)" text as GetPluDimension, so the value
                                        // reaches that item's row.
                                        string y = plu.Item.Name + " (" + plu.Item.ID + ")";

                                        // One AddValue call per PLU position, with the sum of the
                                        // gross amounts of that position's tax rates; an item sold
                                        // in two positions of a receipt is passed twice.
                                        pTable.AddValue(y, xVal, plu.Taxrates.GetTotalGrossAmount());
                                    }
                                }
                            }
                        }
                    }
                    //if y dimension is clerk
                    else if (pYDimensionType == typeof(ClerkDimension))
                    {
                        // Clerk label, matching the "ClerkName (ClerkID)" node from
                        // GetClerkDimension. It is built before Taxes is checked.
                        string y = header.ClerkInfo.ClerkName + " (" + header.ClerkInfo.ClerkID + ")";

                        if(taxReceipt.Taxes != null)
                        { 
                            // The receipt's total gross over all its tax rates, booked as one
                            // value to the clerk; receipts without Taxes add nothing.
                            decimal sum = taxReceipt.Taxes.GetTotalGrossAmount();
                            pTable.AddValue(y, xVal, sum);
                        }
                        
                    }


                }
               

            }


            return pTable;
        }

        public override DimensionList GetDimensions()
        {
            // Offered in a fixed order: month, day, tax rate, PLU, clerk.
            DimensionList dimensions = new DimensionList
            {
                GetMonthDimension(),
                GetDayDimension(),
                GetTaxDimension(),
                GetPluDimension(),
                GetClerkDimension(),
            };
            
            return dimensions;
        }

        private ClerkDimension GetClerkDimension()
        {
            ClerkDimension dim = new ClerkDimension();

            var clerks = Model.Receipts.GetAllClerks();

            foreach (var clerk in clerks)
            {
                // Node text must equal the clerk label built in CreateValues.
                dim.AddNode(clerk.ClerkName + " (" + clerk.ClerkID + ")");
            }
            
            return dim;
        }

        private PluDimension GetPluDimension()
        {
            PluDimension dim = new PluDimension();

            var posList = Model.Receipts.GetPositionsByType(typeof(PluPosition));
            
            foreach (var pos in posList)
            {
                // The type test also passes over null entries, because "is" is false for null.
                if (pos is PluPosition)
                {
                    PluPosition plu = pos as PluPosition;
                    // Same "Name (ID)" format as the row labels in CreateValues.
                    string id = plu.Item.Name + " (" + plu.Item.ID + ")";
                    dim.AddNode(id);
                }
            }

            return dim;
        }

        private MonthDimension GetMonthDimension()
        {
            MonthDimension monthDimension = new MonthDimension { Nodes = new List<string>() };

            var nodes = Model.Receipts.GetAllDates();

            if (nodes != null)
            {
                foreach (var month in nodes)
                {
                    // "Month / Year" without padding, matching the column text in CreateValues.
                    string node = month.Month + " / " + month.Year;
                    monthDimension.AddNode(node);
                }
            }

            return monthDimension;
        }

        private TaxRateDimension GetTaxDimension()
        {
            TaxRateDimension taxDimension = new TaxRateDimension { Nodes = new List<string>() };

            foreach (var receipt in Model.Receipts)
            {
                if (receipt is TaxableReceipt)
                {
                    TaxableReceipt taxableReceipt = receipt as TaxableReceipt;

                    if (taxableReceipt.Taxes != null)
                    {
                        foreach (RegistrationReceiptTaxRate taxRate in taxableReceipt.Taxes)
                        {
                            // "Rate (TaxID)" format, kept equal to the tax row label in
                            // CreateValues.
                            string node = taxRate.Rate + " (" + taxRate.TaxID + ")";
                            taxDimension.AddNode(node);
                        }
                    }
                }
            }

       
            return taxDimension;
        }

        private DayDimension GetDayDimension()
        {
            DayDimension dayDimension = new DayDimension {Nodes = new List<string>()};


            // Unlike the other dimension builders, this one checks Model and Receipts for null. It
            // also takes days from every receipt, not only taxable ones, so a day column may stay
            // without values.
            if (Model != null && Model.Receipts != null)
            {
                foreach (var receipt in Model.Receipts)
                {
                    if (receipt != null && receipt.Header != null)
                    {
                        var d = receipt.Header.EndDateTime;

                        // Day node text without zero padding, e.g. "5.3.2024"; CreateValues builds
                        // the same text for these columns.
                        string node = d.Day + "." + d.Month + "." + d.Year;
                        dayDimension.AddNode(node);
                    }
                }
            }

            return dayDimension;
        }

        public override void SetModel(AJournalDataModel pModel)
        {
            // The "as" cast yields null for any other model type, which leaves CreateValues adding
            // nothing.
            Model = pModel as StandardJournal;
        }
    }
}
