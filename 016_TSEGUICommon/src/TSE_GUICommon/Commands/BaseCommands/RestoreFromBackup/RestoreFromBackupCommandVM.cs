/*
 * Wraps a restore-from-backup command for the view. The typed Model stays null until SetValues is
 * called, because the constructor only hands the command to the base class. ToDataTransferObject
 * returns whatever SetValues stored last.
 */
using CytaNex.Commands.BaseCommands.RestoreFromBackup;
using CytaNex.Commands.General;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.RestoreFromBackup
{
    public class RestoreFromBackupCommandVM : ACommandVM , IConvertableViewModel<RestoreFromBackupCommand>
    {
        public RestoreFromBackupCommandVM(ACommand pCommand) : base(pCommand)
        {
        }

        public RestoreFromBackupCommand Model { get; set; }

        public void SetValues(RestoreFromBackupCommand pModel)
        {
            Model = pModel;
        }

        public RestoreFromBackupCommand ToDataTransferObject()
        {
            return Model;
        }
    }
}
