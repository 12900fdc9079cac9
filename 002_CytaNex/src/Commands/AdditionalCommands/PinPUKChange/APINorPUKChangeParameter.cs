/*
 * Shared base for PIN and PUK change parameters, holding the old and new value. Both constructors
 * are protected, so only subclasses create instances, and the copy constructor throws on a null
 * source.
 */
using CytaNex.Commands.General.Para;

namespace CytaNex.Commands.AdditionalCommands.PinPUKChange
{
    public class APINorPUKChangeParameter : AParameter
    {
        protected APINorPUKChangeParameter(APINorPUKChangeParameter pOther)
        {
            this.OldValue = pOther.OldValue;
            this.NewValue = pOther.NewValue;
        }
        protected APINorPUKChangeParameter()
        {

        }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
