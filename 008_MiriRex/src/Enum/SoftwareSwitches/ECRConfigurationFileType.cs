/*
 * Names the configuration file kinds: seven main kinds numbered 0 to 6, six further kinds numbered
 * 7 to 12, then alias names that each equal one of the seven. Because aliases share values,
 * Enum.Parse on any alias yields the main value, while ToString on such a value may return any
 * name sharing it.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ECRConfigurationFileType
    {
        ClerkFile,
        DepartmentFile,
        ServiceModeFile,
        ProgrammingFile,
        PluFile,
        GraphicalHeaderFile,
        GraphicalFooterFile,
        // Files of other register models that have none of the seven above.
        ConControlSetup, Contact, Device, Card, CheckinBuffer, CheckinLog,

        // The names the drivers, the transfer and the dataloader use for the seven files.
        CLERK = ClerkFile, Clerk = ClerkFile, Programming = ClerkFile, CLERK_SYSTEM = ClerkFile,
        DEPT = DepartmentFile, Department = DepartmentFile, SaleDepartment = DepartmentFile,
        /// <summary>
        /// The eleven names on this and the next two lines all equal ServiceModeFile (2).
        /// </summary>
        S_MODE = ServiceModeFile, SMode = ServiceModeFile, SMODE = ServiceModeFile, SystemOptions = ServiceModeFile,
        XFile = ServiceModeFile, FunctionTable = ServiceModeFile, Definitions = ServiceModeFile, TABLET = ServiceModeFile,
        Allocation = ServiceModeFile, Startup = ServiceModeFile, Initialisation = ServiceModeFile,
        PRG_MODE = ProgrammingFile, PRGMode = ProgrammingFile, SYSTEM_SETTINGS = ProgrammingFile, Tax = ProgrammingFile,
        Config = ProgrammingFile, Configuration = ProgrammingFile, Control_Block = ProgrammingFile,
        PLU = PluFile, PLUFile = PluFile, PLUTable = PluFile,
        GRP_HEAD = GraphicalHeaderFile, GraphicalHeader = GraphicalHeaderFile, HeaderFile = GraphicalHeaderFile,
        /// <summary>
        /// TicketPrinterLongTextMessages shares value 5 with GraphicalHeaderFile, so value
        /// comparisons treat both alike.
        /// </summary>
        TicketPrinterLongTextMessages = GraphicalHeaderFile,
        GRP_FOOT = GraphicalFooterFile, GraphicalFooter = GraphicalFooterFile, FooterFile = GraphicalFooterFile
    }
}
