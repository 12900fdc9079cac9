/*
 * Six password regions numbered 0 to 5, JournalViewer being the default.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum PasswordRegionType
    {
        JournalViewer,
        Configurator,
        Export,
        Master,
        ManufacturerPassword,
        DataLoader
    }
}
