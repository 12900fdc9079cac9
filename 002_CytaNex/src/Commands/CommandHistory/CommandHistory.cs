/*
 * Declares a CommandList subtype that adds no members of its own.
 */
namespace CytaNex.Commands.CommandHistory {
    public class CommandHistory : CommandList {
    }
}
