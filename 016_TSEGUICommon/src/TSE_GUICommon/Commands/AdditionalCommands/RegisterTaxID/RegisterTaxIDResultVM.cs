/*
 * Passes a RegisterTaxIDResult to AResultVM so it can be shown; no extra properties are added
 * here.
 */
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.RegisterTaxID
{
    public class RegisterTaxIDResultVM : AResultVM
    {
        //Constructor
        public RegisterTaxIDResultVM(RegisterTaxIDResult pModel) : base(pModel) { }
    }
}
