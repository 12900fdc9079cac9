using Common_Journal.JournalModels.General.Security;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Security
{
    /// <summary>
    /// Base of the view models of a receipt's security element (BSI log, Insika data, message).
    /// </summary>
    public abstract class ASecurityElementVM : ABaseVM
    {
        protected ASecurityElementVM(ASecurityElement pElement)
        {
            Element = pElement;
            Caption = pElement?.Type.ToString();
        }

        public ASecurityElement Element { get; set; }

        /// <summary>
        /// Shows or hides the debug details of the element.
        /// </summary>
        public abstract void SetDebugVisibility(bool pIsVisible);
    }

    /// <summary>
    /// A security element that carries only its type.
    /// </summary>
    public class SecurityMessageVM : ASecurityElementVM, IConvertableViewModel<SecurityMessage>
    {
        public SecurityMessageVM(SecurityMessage pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public SecurityMessage Model { get; set; }

        public void SetValues(SecurityMessage pModel)
        {
            Model = pModel ?? new SecurityMessage();
        }

        public SecurityMessage ToDataTransferObject()
        {
            return Model;
        }

        public override void SetDebugVisibility(bool pIsVisible) { }
    }
}
