/*
 * Typed list of CurrencyVM items with no behaviour beyond its ListVM base.
 */
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.Currencies
{
    public class CurrencyListVM : ListVM<CurrencyVM>
    {
        public CurrencyListVM() : base()
        {

        }

    }
}
