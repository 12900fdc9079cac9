/*
 * Base of every command, holding its name, description, parameter and result. The copy constructor
 * gets its own parameter and result from the two factories. Those throw NotImplementedException
 * for any type they have no branch for.
 */
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;
using CytaNex.Commands.ComposedCommands;

namespace CytaNex.Commands.General {
    
    
    public abstract class ACommand {
        public CommandNames CommandName { get; set; }

        public string Description { get; set; }

        public AParameter Parameter { get; set; }

        public AResult Result { get; set; }

        protected ACommand(CommandNames pName, string pDesc) {
            CommandName = pName;
            Description = pDesc;
        }

        /// <summary>
        /// A null source leaves name and description at their defaults, and parameter and result
        /// null.
        /// </summary>
        protected ACommand(ACommand pOther) {
            if (pOther == null) {
                return;
            }
            Parameter = CommandParameterFactory.Copy(pOther.Parameter);
            Result = CommandResultFactory.Copy(pOther.Result);
            CommandName = pOther.CommandName;
            Description = pOther.Description;
        }
    }
}
