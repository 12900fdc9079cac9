/*
 * Wraps a third-party container for the GUI. The constructor takes any INSIKA container and passes
 * it to the base constructor and then to the base-class SetValues. The typed Model property is set
 * through this class's SetValues, which stores the object as given.
 */
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container
{
    public class ThirdPartyContainerVM : AInsikaContainerVM,IConvertableViewModel<ThirdPartyContainer>
    {
        public ThirdPartyContainerVM(Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.AInsikaContainer pModel) : base(pModel)
        {
            // The base qualifier picks the base-class SetValues, since the overload below accepts
            // only a ThirdPartyContainer.
            base.SetValues(pModel);
        }

        public ThirdPartyContainer Model { get; set; }

        public void SetValues(ThirdPartyContainer pModel)
        {
            Model = pModel;
        }

        public ThirdPartyContainer ToDataTransferObject()
        {
            return Model;
        }
    }
}
