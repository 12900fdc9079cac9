/*
 * Declares a third-party container that inherits everything from AInsikaContainer and adds no
 * members.
 */
namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty
{
    public class ThirdPartyContainer : AInsikaContainer
    {
        public ThirdPartyContainer()
        {}
    }
}
