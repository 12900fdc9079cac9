/*
 * Declares a delivery note container that inherits everything from AInsikaContainer and adds no
 * members.
 */
namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.DeliveryNote
{
    public class DeliveryNote : AInsikaContainer
    {
        public DeliveryNote()
        {}
    }
}
