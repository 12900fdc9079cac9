/*
 * Abstract ACommand subclass that adds no members; both constructors just forward to ACommand.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.AdditionalCommands {
  public abstract class AAdditionalCommand: ACommand {
    protected AAdditionalCommand( CommandNames pName, string pDesc ): base( pName, pDesc ) {}

    /// <summary>
    /// Builds from an existing command through ACommand's matching constructor.
    /// </summary>
    protected AAdditionalCommand( ACommand pOther ): base( pOther ) {}
  }
}
