/*
 * Runs the process-type count of the standard journal analysis over the converted IXNOVIK sample
 * with an empty InterpretationParameter, so no date filter applies.
 */
using System.Linq;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Analysis;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.Types;
using Xunit;

namespace CommonJournal.Tests
{
    public class AnalysisTests
    {
        [Fact]
        public void CountByProcessType_WithoutADateFilter_CountsEveryReceipt()
        {
            var journal = Journals.ToStandardJournal(new IXNOVIK(), Journals.IxnovikFile(Journals.NewFolder()));
            var analysis = new StandardJournalAnalysis();
            analysis.SetModel(journal);

            var result = analysis.Analyze(new AnalyzeParameter { AnalysisType = AnalysisType.CountByProcessType, InterpretationParameter = new InterpretationParameter() });

            // Every value of every datapoint is summed, and the total must equal the receipt
            // count, so no receipt may be left out or counted twice.
            Assert.Equal(journal.Receipts.Count, result.Datapoints.SelectMany(p => p.Values.Values).Sum());
        }
    }
}
