/*
 * Converts an EJALL journal into DSFinVK in two steps: EJALL data first becomes a standard
 * journal, and a second converter turns that into DSFinVK. The constructor registers both steps.
 * Convert runs the chain, stamps the output with the source model and wraps it in a
 * ConversionResult.
 */
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.DSFinVK;
using Common_Journal.JournalModels.General.DataModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.DSFinVK
{
    public class EJALLToDSFinVK : AJournalConverter
    {
        public EJALLToDSFinVK() : base(DatamodelFactory.GetMetadataByType(Common_Journal.General.Enumerals.FiscalDataModel.DSFinVK, "0.9.0"), DatamodelFactory.GetMetadataByType(Common_Journal.General.Enumerals.FiscalDataModel.EJALL, "0.9.0"))
        {
            // Registration order follows the format chain: the EJALL-to-standard step is added
            // before the standard-to-DSFinVK step that consumes its output.
            AddPreConverter(new EjAll2StandardJournalConverter());
            AddPreConverter(new StandardJournalToDSFinVK());
        }

        public override ConversionResult Convert(ConversionParameter pPara)
        {
            var resultConversion = new ConversionResult(pPara);

            var standardJournalDataResult = RunPreConverterChain(pPara);
            SetAfterConversionData(standardJournalDataResult, pPara.SourceModel);
            resultConversion.ConvertedData = standardJournalDataResult;

            return resultConversion;
        }
    }
}
