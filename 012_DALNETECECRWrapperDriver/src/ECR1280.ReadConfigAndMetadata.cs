/*
 * Reads the cash register's clerk, keyboard and pop-up/macro configuration, reports fixed
 * programming limits together with the RAM allocation header, and writes department and PLU
 * configuration back. The keyboard and pop-up readers get keys and list entries that carry only
 * PLU or department IDs, then swap in the full objects from the configurations passed in. The
 * pop-up reader sizes its loops from GetProgrammingMetadata, so those limits must match the byte
 * layout at the file offsets it seeks to.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System.Collections.Generic;
namespace DALNETEC_ECRWrapper.Driver
{
    internal partial class ECR1280 : AECRWrapper
    {
        public override ECRLogoConfigurationDTO ReadLogoConfig(CashRegister pRegister)
        {
            ECRLogoConfigurationDTO config = new ECRLogoConfigurationDTO();
            return config;
        }
        /// <summary>
        /// Both parts come from parse helpers; pRegister is not used.
        /// </summary>
        public override ECRClerkConfiguration ReadClerkConfig(CashRegister pRegister)
        {
            return new ECRClerkConfiguration()
            {
                Clerks = ParseClerks(),
                ClerkSystemSettings = ParseClerkSystemSettings(),
            };
        }
        /// <summary>
        /// The key map is built in three passes: plain key definitions, then PLU keys, then
        /// department keys. The last two are merged into the map at the end.
        /// </summary>
        public override KeyboardLayoutConfiguration ReadkeyboardConfig(CashRegister pRegister, CashregisterPluConfiguration pPluConfig, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            KeyboardLayoutConfiguration toReturn = new KeyboardLayoutConfiguration();
            toReturn.KeyMap = ReadKeyDefinitions();
            List<KeyboardKey> plukeys = GetPluKeys();
            // PLU keys arrive holding only a PluID on each of up to three levels. Every non-null
            // level is replaced by the matching PLU from pPluConfig, so keys share the caller's
            // PLU objects.
            foreach (KeyboardKey key in plukeys)
            {
                if (key.Plu != null)
                {
                    key.Plu = GetPluByID(key.Plu.PluID, pPluConfig);
                }
                if (key.PluLevel2 != null)
                {
                    key.PluLevel2 = GetPluByID(key.PluLevel2.PluID, pPluConfig);
                }
                if (key.PluLevel3 != null)
                {
                    key.PluLevel3 = GetPluByID(key.PluLevel3.PluID, pPluConfig);
                }
            }
            List<KeyboardKey> depkeys = ReadDepartmentKeys();
            // Department keys are resolved the same way, but every department key is looked up
            // with no null check on its department.
            foreach (KeyboardKey key in depkeys)
            {
                key.Department = GetDepartmentByID(key.Department.DepartmentID, pDepartmentConfig);
            }
            // The merged map replaces the plain definitions that were read first.
            KeyMap keyDefinitions = AddToDefinitions(toReturn.KeyMap, plukeys, depkeys);
            toReturn.KeyMap = keyDefinitions;

            return toReturn;
        }
        /// <summary>
        /// Each list section is read after an explicit seek, so the order of the two sections in
        /// this method does not depend on their order in the file. Entry counts come from the
        /// metadata limits, not from the file.
        /// </summary>
        public override PopUpAndMacroListConfigurationDTO ReadPopUpAndMacroConfiguration(CashRegister pRegister, CashregisterPluConfiguration pPluConfig)
        {
            ECRBinaryFile configFile = GetBinaryFile(ECRConfigurationFileType.PopUpAndMacroLists, false);
            PopUpAndMacroListConfigurationDTO config = new PopUpAndMacroListConfigurationDTO();
            config.PopUpFunctionLists = new List<PopUpFunctionListDTO>();
            // This call reads the RAM allocation from the same file type a second time; only the
            // fixed list limits are used here.
            CashregisterProgrammingMetadata progMeta = GetProgrammingMetadata(pRegister);
            // With 5 lists of 10 one-byte function codes, consecutive reads cover offsets 3424 to
            // 3473.
            configFile.SetBytePointerPosition(3424);
            for (int i = 0; i < progMeta.MaxFunctionPopUpLists; i++)
            {
                PopUpFunctionListDTO list = new PopUpFunctionListDTO();
                list.ListNumber = (i + 1);
                list.Functions = new List<FunctionDTO>();
                for (int j = 0; j < progMeta.MaxFunctionsPerPopUpList; j++)
                {
                    int funcID = (int)configFile.ReadBytesAsNumber(1, DataFormat.Hex, true);
                    FunctionDTO func = GetFunctionByInternalCode(funcID);
                    list.Functions.Add(func);
                }
                config.PopUpFunctionLists.Add(list);
            }

            config.PopUpPluLists = new List<PopUpPluListDTO>();
            // With 10 lists of 24 eight-byte PLU codes, the PLU section spans 1920 bytes, from
            // 1504 up to 3424, where the function lists begin.
            configFile.SetBytePointerPosition(1504);
            for (int i = 0; i < progMeta.MaxPluPopUpLists; i++)
            {
                PopUpPluListDTO list = new PopUpPluListDTO();
                list.ListNumber = (i + 1);
                list.Plus = new List<PluDTO>();
                for (int j = 0; j < progMeta.MaxNumberPluOnPluList; j++)
                {
                    int pluCode = (int)configFile.ReadBytesAsNumber(8, DataFormat.TwenyFour, true);
                    PluDTO plu = GetPluByID(pluCode, pPluConfig);
                    // A code with no matching PLU still fills its slot with a placeholder of ID 0,
                    // so every list keeps exactly MaxNumberPluOnPluList entries and positions stay
                    // aligned.
                    if (plu == null)
                    {
                        plu = new PluDTO()
                        {
                            Name = "leer",
                            PluID = 0
                        };
                    }
                    list.Plus.Add(plu);
                }
                config.PopUpPluLists.Add(list);
            }




            return config;
        }
        /// <summary>
        /// Only the RAM allocation is read from the register. Every other limit is a fixed value
        /// for this model.
        /// </summary>
        public override CashregisterProgrammingMetadata GetProgrammingMetadata(CashRegister pRegister)
        {
            CashregisterProgrammingMetadata progMeta = new CashregisterProgrammingMetadata();
            // If the RAM allocation read fails, the failure is logged and RamAllocation keeps its
            // default value, so callers still get the fixed limits.
            try
            {
                progMeta.RamAllocation = GetRamAllocation();
            }
            catch (System.Exception Ex)
            {
                AECRWrapper.Log.Warn($"Ram allocation could not be read: ", Ex);
                // this should not throw the exception, only log it.
            }
            progMeta.PluClerkReportsAllowed = false;
            progMeta.NumberOfAllowedChainingPlus = 0;
            progMeta.MaxNumberDepartmentGroups = 9;
            progMeta.AvailableFunctions = GetFunctions();
            progMeta.Keyboard = GetKeyBoardLayoutMetaData();
            // These four limits set the loop counts in ReadPopUpAndMacroConfiguration and must
            // stay consistent with its offsets.
            progMeta.MaxPluPopUpLists = 10;
            progMeta.MaxNumberPluOnPluList = 24;
            progMeta.MaxFunctionPopUpLists = 5;
            progMeta.MaxFunctionsPerPopUpList = 10;
            progMeta.MaxNumberMacros = 5;
            progMeta.MaxNumberFunctionsPerMacro = 5;
            progMeta.FreePluNumbersAllowed = false;
            progMeta.MaxHeaderLineWidth = 32;
            progMeta.MaxFooterLineWidth = 32;
            progMeta.MaxShortTextWidth = 12;
            progMeta.MaxLongTextWidth = 32;
            progMeta.MaxClerkNameWidth = 18;
            progMeta.MaxPinWidth = 4;
            progMeta.MaxDepartmentNameWidth = 18;
            progMeta.MaxPluNameWidth = 18;
            progMeta.EqualPaymentMessageWidth = 32;
            return progMeta;
        }

        private ECRRamAllocationDTO GetRamAllocation()
        {
            ECRBinaryFile configFile = GetBinaryFile(ECRConfigurationFileType.PopUpAndMacroLists, false);
            return GetRamAllocationFromFile(configFile);
        }




        /// <summary>
        /// Parses the RAM allocation header at the start of the given file. Each field is read from
        /// a fixed position.
        /// </summary>
        public override ECRRamAllocationDTO GetRamAllocationFromFile(ECRBinaryFile pECRFile)
        {
            ECRRamAllocationDTO toReturn = new ECRRamAllocationDTO();
            pECRFile.SetBytePointerPosition(0);
            toReturn.Language = (ECRLanguage)(int)pECRFile.ReadBytesAsNumber();
            toReturn.Totalizer = (RamAllocationTotalizer)(int)pECRFile.ReadBytesAsNumber();
            // The seeks to offsets 2, 4 and 6 pin each field's position, whatever width the
            // earlier default-size reads consumed.
            pECRFile.SetBytePointerPosition(2);
            toReturn.MaxNumberClerks = (int)pECRFile.ReadBytesAsNumber();
            pECRFile.SetBytePointerPosition(4);
            toReturn.MaxNumberDepartments = (int)pECRFile.ReadBytesAsNumber();
            pECRFile.SetBytePointerPosition(6);
            toReturn.MaxNumberPlu = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.ASCII, true);
            // Two bytes between the PLU count and the table number are skipped. The table number
            // and the items-per-table count then follow back to back.
            pECRFile.NextByte(2);
            toReturn.MaxTableNumber = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.ASCII, true);
            toReturn.MaxItemPerTable = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.ASCII, true);
            return toReturn;
        }

        // WriteConfigurations

        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterDepartmerntConfiguration pConfig)
        {
            // Department groups are written before departments into the same in-memory file, and
            // each helper returns the updated file.
            ECRBinaryConfigurationFile PluFile = GetBinaryFile(ECRConfigurationFileType.DGroup_Dep_PluGroup_Plu_FreeText_NumPad, false);
            PluFile = WriteDepartmentGroups(pConfig, PluFile);
            PluFile = WriteDepartments(pConfig, PluFile);

            // One byte is trimmed from the end of the content before the file is written.
            PluFile.CropToLength(PluFile.Content.Count - 1);
            PluFile.WriteFile();
            return new List<ECRBinaryConfigurationFile>() { PluFile };
        }

        /// <summary>
        /// The PLU helper may produce several files; all of them are returned together.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterPluConfiguration pConfig)
        {
            List<ECRBinaryConfigurationFile> toReturn = new List<ECRBinaryConfigurationFile>();
            toReturn.AddRange(WritePlusECR(pConfig));
            return toReturn;
        }
    }
}
