/*
 * Gives a RegisterTaxIDCommand to ACommandVM for binding; the class adds no members of its own.
 */
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.RegisterTaxID
{
    public class RegisterTaxIDCommandVM : ACommandVM
    {
        public RegisterTaxIDCommandVM(RegisterTaxIDCommand pCommandVM) : base(pCommandVM)
        {
        }
    }
}
