/*
 * Groups the tax-ID registration command with its parameter and result. The command starts with an
 * empty RegisterTaxIDParameter, the parameter carries TaxID as a string, and the result adds
 * nothing to AResult.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;
using CytaNex.Commands.General.Para;


namespace CytaNex.Commands.AdditionalCommands.RegisterTaxID
{
    public class RegisterTaxIDCommand : AAdditionalCommand
    {
        public RegisterTaxIDCommand()
            : base(CommandNames.RegisterTaxID, "Registers a taxID in the TSE. The has to be done while setup the TSE. Without registering a Tax-ID the TSE cannot be used for transaction-commands (this command is obsolete!)")
        {
			Parameter = new RegisterTaxIDParameter();
        }
        public RegisterTaxIDCommand(RegisterTaxIDCommand pOther) : base(pOther)
        {

        }
    }

    public class RegisterTaxIDParameter : AParameter
    {
        /// <summary>
        /// Builds the parameter with its TaxID directly.
        /// </summary>
        public RegisterTaxIDParameter(string paraTaxID)
        {
            this.TaxID = paraTaxID;
        }
        public RegisterTaxIDParameter()
        {

        }
        /// <summary>
        /// Unlike RegisterClientParameter's copy constructor, this one does not pass the source to
        /// AParameter. It runs AParameter's parameterless constructor and copies only TaxID, and a
        /// null source throws.
        /// </summary>
        public RegisterTaxIDParameter(RegisterTaxIDParameter paraTaxID)
        {
            TaxID = paraTaxID.TaxID; 
        }
        public string TaxID { get; set; }
    }

    public class RegisterTaxIDResult : AResult
    {
        public RegisterTaxIDResult(RegisterTaxIDResult registerTaxIDResult)
            : base(registerTaxIDResult)
        {
            //nothing to do
        }
        public RegisterTaxIDResult()
        {

        }
    }
}
