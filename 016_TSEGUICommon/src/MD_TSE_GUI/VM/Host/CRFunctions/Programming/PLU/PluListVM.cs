/*
 * Typed list of PluVM items with no behaviour beyond its ListVM base.
 */
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.PLU
{
    public class PluListVM : ListVM<PluVM>
    {
        public PluListVM() : base()
        {

        }
    }
}
