/*
 * Command that exports the stored secured data; its default instance already carries an export
 * parameter.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Export
{
    public class ExportCommand : ABaseCommand
    {
        public ExportCommand() : base(CommandNames.Export, "Export der gespeicherten abgesicherten Daten")
        {
            // Starts with an empty output file name, a null Filter and UseAPI false.
            Parameter = new ExportParameter("");
        }

        public ExportCommand(ExportCommand pOther) : base(pOther)
        {
        }
    }
}
