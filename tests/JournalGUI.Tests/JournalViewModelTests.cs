/*
 * Tests the journal view models directly. Each test builds a view model over a freshly constructed
 * data model and drives it through its setters, commands or SetValues. It then checks the shown
 * properties, or the model that ToDataTransferObject returns. The usual pattern is a round trip
 * from model to view model and back, so a field that is read but not written back fails a check.
 * Only the validator test works in the background and polls for its end; it also writes into a new
 * temporary folder that it does not delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;
using Common_Journal.JournalModels.Combined.Taxonomie.Current;
using Common_Journal.General.ISO;
using Common_Journal.General.TaxpayerInfo;
using Common_Journal.General.Values;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Searcher;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter;
using Common_Journal.JournalModels.Insika.Xml;
using GUI_Common_Journal.General.Values;
using GUI_Common_Journal.JournalModels;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.DSFinVK;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.Countable;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Search.Para;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.WeekdayFilter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.General;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Adress;
using GUI_Common_Journal.JournalModels.NoneVisualization;
using Xunit;

namespace JournalGUI.Tests
{
    /// <summary>
    /// The journal view models that run without WPF (under mono with the WPF stand-ins).
    /// </summary>
    public class JournalViewModelTests
    {
        [Fact]
        public void Validator_RunsATestOfTheDSFinVKModel_AndExportsItsMessagesAsCsv()
        {
            // An empty DSFinVK model is enough here: the test only needs the validator to offer at
            // least one test, not any data to check.
            var vm = new DSFinVKVM(new DSFinVK());
            var validator = vm.Validator;
            Assert.NotEmpty(validator.Tests.Items);

            var test = validator.Tests.Items.First();
            // Run works in the background, so the loop below polls every 100 ms for at most 300
            // rounds, about 30 seconds. The assertion after the loop fails if the test is still
            // running by then.
            test.Run();
            for (int i = 0; i < 300 && test.IsRunning(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.False(test.IsRunning());
            Assert.NotNull(test.Messages);

            // A GUID in N format, 32 hex digits without hyphens, gives each run its own folder, so
            // CSV files from other runs are never counted.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "JGUI_" + Guid.NewGuid().ToString("N")));
            // Export is expected to write one file per message list that has entries. With lists
            // of 3, 0 and 2 messages it returns 2 and the folder holds 2 CSV files; empty lists
            // produce no file.
            int written = validator.Exporter.Export(dir);
            Assert.Equal(test.Model.Messages.Values.Count(l => l.Count > 0), written);
            Assert.Equal(written, dir.GetFiles("*.csv").Length);
        }

        [Fact]
        public void Factory_BuildsTheViewModelOfTheModelsType_AndAPlainOneWithoutTestsForAModelWithoutViewOrValidator()
        {
            // The factory picks the view model by the model's runtime type.
            Assert.IsType<DSFinVKVM>(JournalVMFactory.Build(new DSFinVK()));
            // A model type with no view model of its own falls back to the plain one instead of
            // failing.
            var plain = Assert.IsType<NonVisualizationVM>(JournalVMFactory.Build(new InsikaDataModel()));
            // A model without a validator offers no tests: the validator view is disabled.
            Assert.False(plain.Validator.IsEnabled);
            Assert.Null(plain.Validator.Tests);
            // The cast decides which Build overload receives the null; the expected result is null
            // rather than an exception.
            Assert.Null(JournalVMFactory.Build((Common_Journal.JournalModels.General.DataModel.AJournalDataModel)null));
        }

        [Fact]
        public void Currency_ConvertsWithTheModelsFactor_AndKeepsTheDomesticFlagWhenConvertedBack()
        {
            // With factor 1.5, a foreign value of 10 becomes 10 × 1.5 = 15 in the domestic
            // currency, so the factor multiplies foreign into domestic.
            var foreign = new CurrencyVM(new ForeignCurrency { Factor = 1.5m });
            foreign.SetForeignValue(10m);
            Assert.Equal(15m, foreign.DomesticCurrencyValue);

            // The full name avoids a clash with the Currency namespaces imported above.
            var domestic = new Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency { IsDomestic = true };
            // Only the domestic flag is checked: it must survive the trip into the view model and
            // back.
            Assert.True(new CurrencyVM(domestic).ToDataTransferObject().IsDomestic);
        }

        [Fact]
        public void CountableCurrency_CountingAfterLoading_UpdatesTheDifference()
        {
            // The counted-unit list is present but empty, so the counted amount comes only from
            // the general value input set below.
            var list = new CountableCurrencyListVM(new CountableCurrencyList { new CountableCurrency { ExpectedValue = 100m, CountedCurrencyUnits = new CountableCurrencyUnitList() } });
            var currency = list.Items.Single();
            // Counted 105 against an expected 100 gives 105 − 100 = +5; a positive difference is
            // expected to produce the surplus text.
            currency.GeneralValueInput = 105m;
            Assert.Equal(5m, currency.Difference);
            Assert.Equal("\u00dcberbestand!", currency.DifferenceText);
        }

        [Fact]
        public void Taxonomie_ShowsEachCashpointClosing()
        {
            var model = new TaxonomieJournalDataModel
            {
                CashPointClosings = new List<CashPointClosing> { new CashPointClosing(), new CashPointClosing() }
            };
            // Going through the factory also checks that a taxonomy model is mapped to its own
            // view model, with one item per closing in the model's list.
            var vm = Assert.IsType<TaxonomieDataModelVM>(JournalVMFactory.Build(model));
            Assert.Equal(2, vm.CashpointClosings.Items.Count);
        }

        [Fact]
        public void Taxonomie_ShowsTheClosingsOfANewModel()
        {
            var vm = new TaxonomieDataModelVM(new TaxonomieJournalDataModel
            {
                CashPointClosings = new List<CashPointClosing> { new CashPointClosing(), new CashPointClosing() }
            });
            Assert.Equal(2, vm.CashpointClosings.Items.Count);
            // SetValues must replace the shown closings, not append to them: two before, one
            // after, never three.
            vm.SetValues(new TaxonomieJournalDataModel { CashPointClosings = new List<CashPointClosing> { new CashPointClosing() } });
            Assert.Single(vm.CashpointClosings.Items);
        }

        [Fact]
        public void CashpointClosing_WithoutCashStatement_ShowsAnEmptyOne()
        {
            // A closing built with no cash statement must still expose one, with a payment total
            // of 0, instead of null.
            var closing = new CashpointClosingVM(new CashPointClosing());
            Assert.Equal(0m, closing.Cashstatement.Payment.GetFullAmount());
        }

        [Fact]
        public void DecimalValue_KeepsEnteredDecimals_ReadsACommaAsSeparator_AndCutsOnlyTheExcessDigit()
        {
            // The comma in "1,25" is read as the decimal separator, giving 1.25 in the returned
            // model.
            var fromModel = new DecimalValueVM(new DecimalValue(0m, 2)) { ValueAsString = "1,25" };
            Assert.Equal(1.25m, fromModel.ToDataTransferObject().Value);

            // With these constructor arguments, typing the five digits "12345" keeps the first
            // four, "1234". Only the excess digit is cut; the whole input is not rejected.
            var limited = new DecimalValueVM(0, 2, 4, 2) { ValueAsString = "12345" };
            Assert.Equal("1234", limited.ValueAsString);
            // Within the same limits, an entry with a fractional part, "12,5", is accepted and
            // read as 12.5.
            limited.ValueAsString = "12,5";
            Assert.Equal(12.5m, limited.ToDataTransferObject().Value);
        }

        [Fact]
        public void ItemValue_ReadsATypedAmountWithoutOrWithOneDecimal()
        {
            // An integer entry and one with a single fractional digit must both parse; "12,5"
            // again uses the comma as separator.
            var value = new ValueVM(0m) { ValueAsString = "5" };
            Assert.Equal(5m, value.Value);
            value.ValueAsString = "12,5";
            Assert.Equal(12.5m, value.Value);
        }

        [Fact]
        public void EditedModels_KeepTheirCountryAndClassification_AndAWeekdayFilterFromItsDtoConverts()
        {
            // The country is set through the enum property and read back through the same property
            // after the round trip.
            var adress = new AdressVM(new Adress { CountryCodeAsEnum = CountryCode.AUT });
            Assert.Equal(CountryCode.AUT, adress.ToDataTransferObject().CountryCodeAsEnum);

            // Built with null, the parameter view model takes all of its values from SetValues.
            var parameter = new P1P2BasedModelSearchParameterVM(null);
            // The two classification bytes differ, so a swap of P1 and P2 would fail the checks
            // below.
            parameter.SetValues(new P1P2BasedSearchParameter { Classification = new RecordClassification(0x12, 0x34) });
            var classification = parameter.ToDataTransferObject().Classification;
            Assert.Equal(0x12, classification.P1);
            Assert.Equal(0x34, classification.P2);

            // A filter made from an empty DTO must convert back to an empty weekday list, not
            // null; Assert.Empty throws on null.
            var weekdays = new WeekdayFilterVM(new WeekdayFilterDTO()).ToDataTransferObject();
            Assert.Empty(weekdays.Weekdays);
        }
    }
}
