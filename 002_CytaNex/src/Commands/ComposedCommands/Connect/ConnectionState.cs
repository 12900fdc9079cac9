/*
 * Connection states. Connected is member zero and so the default value.
 */
namespace CytaNex.Commands.ComposedCommands.Connect
{
    public enum ConnectionState
    {
        Connected, NotConnected
    }
}
