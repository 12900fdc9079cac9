/*
 * A security element of SecurityType.Other that carries no data of its own.
 */
namespace Common_Journal.JournalModels.General.Security
{
    public class SecurityMessage : ASecurityElement
    {
        public SecurityMessage() : base(SecurityType.Other)
        {
        }
    }
}
