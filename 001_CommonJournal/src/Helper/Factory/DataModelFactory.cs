/*
 * Turns a FiscalDataModel value into a fresh, empty journal data model that the loader can fill
 * with files. IDEA, IXNOVIK, EJALL, Taxonomie, BSITar, DSFinVK and SwissbitTSE each get their own
 * model class. StandardJournal, AKO and Unknown yield null, and the journal loader skips a group
 * that yields null.
 */
using System;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;
using Common_Journal.JournalModels.Combined.Taxonomie.Current;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.JournalModels.SecurityData.SwissbitTSEData;

namespace Common_Journal.Helper.Factory
{
    public static class DataModelFactory
    {
        public static AJournalDataModel BuildByEnum(FiscalDataModel pEnum)
        {
            AJournalDataModel tRet = null;
            switch (pEnum)
            {
                case FiscalDataModel.IDEA:
                    // IDEA returns at once rather than going through tRet and the final return.
                    return new EVVAVEXDataModel();
                case FiscalDataModel.IXNOVIK:

                    tRet = new IXNOVIK();
                    break;
                case FiscalDataModel.EJALL:
                    tRet = new EJAll();
                    break;
                // No model class is created for StandardJournal. Like AKO and Unknown, it leaves
                // tRet null for the final return.
                case FiscalDataModel.StandardJournal:
                    break;
                case FiscalDataModel.Taxonomie:
                    tRet = new TaxonomieJournalDataModel();
                    break;
                case FiscalDataModel.AKO:
                    break;
                case FiscalDataModel.BSITar:
                    tRet = new BsiTar();
                    break;
                case FiscalDataModel.DSFinVK:
                    tRet = new DSFinVK();
                    break;
                case FiscalDataModel.SwissbitTSE:
                    tRet = new SwissbitTSEData();
                    break;
                case FiscalDataModel.Unknown:
                    break;
                default:
                    // Reached only by values outside the named members, such as an integer cast to
                    // FiscalDataModel.
                    throw new ArgumentOutOfRangeException();
            }
            return tRet;
        }
    }
}
