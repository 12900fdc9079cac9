using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;
using Common_Journal.JournalModels.Combined.Taxonomie.Current;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.Sam4POS;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.JournalModels.SecurityData.StandardJournalSec;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.Audicon;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.DSFinVK;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.EJAll;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.IXNOVIK;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Model.List;
using GUI_Common_Journal.JournalModels.NoneVisualization;
using GUI_Common_Journal.JournalModels.Sam4POS;
using GUI_Common_Journal.JournalModels.Security;
using GUI_Common_Journal.JournalModels.Security.SecurityStandardJournal;
using StandardJournalModel = Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal;
using SecurityStandardJournalModel = Common_Journal.JournalModels.SecurityData.StandardJournalSec.SecurityStandardJournal;
using DSFinVKModel = Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK;

namespace GUI_Common_Journal.JournalModels
{
    /// <summary>
    /// Builds the view model that shows a journal data model. Models without a view of their own
    /// get a NonVisualizationVM.
    /// </summary>
    public static class JournalVMFactory
    {
        public static AJournalDataModelVM Build(AJournalDataModel pModel)
        {
            switch (pModel)
            {
                case null: return null;
                case StandardJournalModel m: return new StandardJournalVM(m);
                case EJAll m: return new EJAllVM(m);
                case IXNOVIK m: return new EXREDVM(m);
                case DSFinVKModel m: return new DSFinVKVM(m);
                case AudiconAKODK m: return new AudiconVM(m);
                case EVVAVEXDataModel m: return new AIDeaDescriptionMetadataVM(m);
                case TaxonomieJournalDataModel m: return new TaxonomieDataModelVM(m);
                case Sam4POSJournal m: return new Sam4PosJournalVM(m);
                case BsiTar m: return new BSITarVM(m);
                case SecurityStandardJournalModel m: return new SecurityStandardJournalVM(m);
                default: return new NonVisualizationVM(pModel);
            }
        }

        public static AJournalDataModelListVM Build(CashregisterJournalList pList)
        {
            if (pList == null)
            {
                return null;
            }
            var list = new AJournalDataModelListVM();
            foreach (var journal in pList)
            {
                var vm = Build(journal);
                if (vm != null)
                {
                    list.Add(vm);
                }
            }
            return list;
        }
    }
}
