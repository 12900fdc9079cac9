/*
 * Numbers the program's modules with explicit consecutive codes from 0x0 to 0xF.
 */
namespace MiriRex.Enum.SoftwareSwitches
{
    public enum Module
    {
        /// <summary>
        /// None is 0, the default value of any Module field that is never assigned.
        /// </summary>
        None = 0x0,
        
        JournalViewer = 0x1,
        
        Configurator = 0x2,
        
        /// <summary>
        /// Codes are consecutive, not single bits, so OR-ing two gives another member's code: 0x1 |
        /// 0x2 = 0x3.
        /// </summary>
        CashRegisterEditor = 0x3,
        
        Feedback = 0x4,
        
        ECRDataLoader = 0x5,
        
        SoftwareConfiguration = 0x6,
        
        DataAnalysis = 0x7,
        
        MainScreen = 0x8,
        
        MainMenu = 0x9,
        
        Support = 0xA,
        
        Export = 0xB,
        
        ToolsSelection = 0xC,
        
        JournalValidation = 0xD,
        
        BasicDataEditor = 0xE,
        
        Documentation = 0xF

    }
}
