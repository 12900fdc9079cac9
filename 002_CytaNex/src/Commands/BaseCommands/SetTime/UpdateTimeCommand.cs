using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.SetTime
{
    /// <summary>
    /// Sets the time held by the secure element. The default constructor sets no Parameter.
    /// </summary>
    public class UpdateTimeCommand : ABaseCommand
    {
        public UpdateTimeCommand() : base(CommandNames.UpdateTime, "The function can be used to update the current date/time that is maintained by SecureElement")
        {
        }

        public UpdateTimeCommand(UpdateTimeCommand pOther) : base(pOther)
        {
            // The source parameter is copied only when it is an UpdateTimeParameter. The copy
            // constructor reads it without a null check.
            if (pOther.Parameter is UpdateTimeParameter)
                Parameter = new UpdateTimeParameter(pOther.Parameter as UpdateTimeParameter);
        }
    }
}
