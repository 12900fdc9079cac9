/*
 * Declares an empty internal class whose constructor does nothing.
 */
namespace TSE_GUICommon.Commands.BaseCommands.ReadLogMessage
{
    class ReadLogMessageCommandVM
    {
        public ReadLogMessageCommandVM()
        {

        }
    }
}
