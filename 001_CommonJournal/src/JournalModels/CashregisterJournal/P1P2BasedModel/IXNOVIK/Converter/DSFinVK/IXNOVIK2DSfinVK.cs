using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.DSFinVK;
using Common_Journal.JournalModels.General.DataModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.DSFinVK
{
  public class IXNOVIK2DSfinVK: AJournalConverter
  {
    /// <summary>
    /// The target model is DSFinVK with an empty version, and the source is IXNOVIK version 0.9.0.
    /// </summary>
    public IXNOVIK2DSfinVK() : base(DatamodelFactory.GetMetadataByType(FiscalDataModel.DSFinVK, ""), DatamodelFactory.GetMetadataByType(FiscalDataModel.IXNOVIK, "0.9.0"))
    {
      // Order matters: IXNOVIK is turned into the standard journal first, and that result is then
      // turned into DSFinVK.
      AddPreConverter(new IXNOVIKToStandardJournalConverter());
      AddPreConverter(new StandardJournalToDSFinVK());
    }

    public override ConversionResult Convert(ConversionParameter pPara)
    {
      ConversionResult  converted = new ConversionResult(pPara);
      
      // All conversion happens in the pre-converter chain; this class adds nothing after it.
      AJournalDataModel preConverter=RunPreConverterChain(pPara);



      converted.ConvertedData = preConverter;
      return converted;
    }
  }
}
