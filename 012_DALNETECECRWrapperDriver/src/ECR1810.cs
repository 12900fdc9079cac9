/*
 * Reads and writes a cash register's binary configuration files: clerk settings, keyboard layout,
 * RAM allocation and pop-up lists are read, and the department file is written. The keyboard
 * reader loads raw key definitions and replaces stored codes and IDs with full function, PLU and
 * department objects from the supplied configurations before merging them. GetProgrammingMetadata
 * returns mostly fixed limits. ReadPopUpAndMacroConfiguration uses four of those limits as loop
 * counts over fixed byte offsets, so changing them changes how many bytes are read and where each
 * list is taken from.
 */
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using System.Collections.Generic;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using DALNETEC_ECRWrapper.Driver.Abstract;
using MiriRex.DTO.Cashregister;
using MiriRex.Helper;
using MiriRex.Enum;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.DTO.Configuration.Metadata;
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace DALNETEC_ECRWrapper.Driver
{
    /// <summary>
    /// DON NOT USE - ONLY USED FOR INTEGRATION TEST PURPOSES!!!
    /// </summary>
    internal partial class ECR1810 : AECRWrapper
    {
        /// <summary>
        /// Returns an empty logo configuration without reading any file; pRegister is not used.
        /// </summary>
        public override ECRLogoConfigurationDTO ReadLogoConfig(CashRegister pRegister)
        {
            return new ECRLogoConfigurationDTO();
        }

        public override ECRClerkConfiguration ReadClerkConfig(CashRegister pRegister)
        {
            // One file feeds both results: ParseClerks gets the file object, while the
            // system-settings parser gets its content as an array.
            ECRBinaryFile clerkFile = GetBinaryFile(ECRConfigurationFileType.ClerkConfiguration, false);
            return new ECRClerkConfiguration
            {
                Clerks = ParseClerks(clerkFile),
                ClerkSystemSettings = ParseClerkSystemSettings(clerkFile.Content.ToArray())
            };
        }

        public override KeyboardLayoutConfiguration ReadkeyboardConfig(CashRegister pRegister, CashregisterPluConfiguration pPluConfig, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            // At this point each key holds only a function code, which is replaced by the matching
            // entry from the full function list.
            KeyMap keyDefinitions = ReadKeyDefinitions(pRegister);

            List<FunctionDTO> functions = GetFunctions();
            foreach (KeyboardKey key in keyDefinitions)
            {
                key.Function = GetFunctionByCode(key.Function, functions);
            }

            // Every PLU key has three levels, and each level's PluID is looked up in pPluConfig,
            // so all three level objects must be non-null here.
            KeyMap pluKeys = GetPluKeys(pRegister);
            foreach (KeyboardKey pluKey in pluKeys)
            {
                pluKey.Plu = GetPluByID(pluKey.Plu.PluID, pPluConfig);
                pluKey.PluLevel2 = GetPluByID(pluKey.PluLevel2.PluID, pPluConfig);
                pluKey.PluLevel3 = GetPluByID(pluKey.PluLevel3.PluID, pPluConfig);
            }

            KeyMap departmentKeys = ReadDepartmentKeys(pRegister);
            foreach (KeyboardKey key in departmentKeys)
            {
                key.Department = GetDepartmentByID(key.Department.DepartmentID, pDepartmentConfig);
            }

            // The function, PLU and department key maps are combined into the single map that the
            // returned layout holds.
            KeyMap allDefinitions = AddToDefinitions(keyDefinitions, pluKeys, departmentKeys);

            return new KeyboardLayoutConfiguration
            {
                KeyMap = allDefinitions,
            };
        }

        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterDepartmerntConfiguration pConfig)
        {
            // Groups are written before departments, and each step returns the file object that
            // the next step continues with.
            ECRBinaryConfigurationFile departmentFile = GetBinaryFile(ECRConfigurationFileType.DepartmentConfiguration, false);
            departmentFile = WriteDepartmentGroups(pConfig, departmentFile);
            departmentFile = WriteDepartments(pConfig, departmentFile);


            // The content is cut to one byte less than its current count before saving, so a
            // 100-byte buffer is written as 99 bytes.
            departmentFile.CropToLength(departmentFile.Content.Count - 1);
            departmentFile.WriteFile();

            return new List<ECRBinaryConfigurationFile>() { departmentFile };
        }

        public override CashregisterProgrammingMetadata GetProgrammingMetadata(CashRegister pRegister)
        {
            CashregisterProgrammingMetadata retVal = new CashregisterProgrammingMetadata();
            retVal.Keyboard = GetKeyboardLayoutMetadata(pRegister);
            retVal.Keyboard.KeyboardLayoutIsProgrammable = true;
            // A failed RAM read is only logged, leaving RamAllocation unset while the rest of the
            // metadata is still returned.
            try
            {
                retVal.RamAllocation = GetActualRamAllocation();
            }
            catch (System.Exception ex) 
            {
                Log.Warn("Ram allocation could not be read: ", ex);
            }
            // The values from here on are fixed rather than read from the device; the pop-up
            // reader uses the list counts and list sizes as its loop bounds.
            retVal.MaxNumberPluClerkReports = 99;
            retVal.NumberOfAllowedChainingPlus = 50;
            retVal.MaxPluPopUpLists = 10;
            retVal.MaxNumberPluOnPluList = 24;
            retVal.MaxFunctionPopUpLists = 5;
            retVal.MaxFunctionsPerPopUpList = 10;
            retVal.MaxNumberMacros = 5;
            retVal.MaxNumberFunctionsPerMacro = 10;
            retVal.MaxNumberDepartmentGroups = 9;
            retVal.AvailableFunctions = GetFunctions();
            retVal.FreePluNumbersAllowed = true;
            retVal.MaxLongTextWidth = 24;
            retVal.MaxShortTextWidth = 12;
            retVal.MaxHeaderLineWidth = 24;
            retVal.MaxFooterLineWidth = 24;
            retVal.EqualPaymentMessageWidth = 24;
            retVal.MaxPluNameWidth = 18;

            return retVal;
        }        
        public override ECRRamAllocationDTO GetRamAllocationFromFile(ECRBinaryFile pECRFile)
        {
            ECRRamAllocationDTO retVal = new ECRRamAllocationDTO();

            // Language and totalizer are read with the default width from offset 0.
            pECRFile.SetBytePointerPosition(0);

            retVal.Language = (ECRLanguage)(int)pECRFile.ReadBytesAsNumber();
            retVal.Totalizer = (RamAllocationTotalizer)(int)pECRFile.ReadBytesAsNumber();

            // The pointer is reset to 2 explicitly, so the clerk count is read at offset 2 however
            // many bytes the two default reads used.
            pECRFile.SetBytePointerPosition(2);

            retVal.MaxNumberClerks = (int)pECRFile.ReadBytesAsNumber();
            retVal.MaxNumberDepartments = (int)pECRFile.ReadBytesAsNumber();
            // Three 2-byte low-high values follow for PLU count, table count and items per table.
            retVal.MaxNumberPlu = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.LowHigh, true);
            retVal.MaxTableNumber = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.LowHigh, true);
            retVal.MaxItemPerTable = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.LowHigh, true);

            return retVal;
        }
       

        public override PopUpAndMacroListConfigurationDTO ReadPopUpAndMacroConfiguration(CashRegister pRegister, CashregisterPluConfiguration pPluConfig)
        {
            PopUpAndMacroListConfigurationDTO popUpconfiguration = new PopUpAndMacroListConfigurationDTO();

            ECRBinaryFile ecrFile = GetBinaryFile(ECRConfigurationFileType.PopUpMacroPluLst, false);

            popUpconfiguration.PopUpFunctionLists = new List<PopUpFunctionListDTO>();

            CashregisterProgrammingMetadata metadata = GetProgrammingMetadata(pRegister);

            // Function lists are read from 0x12B5: 5 lists of 10 one-byte codes each, which is 50
            // bytes.
            ecrFile.SetBytePointerPosition(0x12B5);

            for (int i = 0; i < metadata.MaxFunctionPopUpLists; i++)
            {
                PopUpFunctionListDTO functionList = new PopUpFunctionListDTO();
                functionList.ListNumber = i + 1;
                functionList.Functions = new List<FunctionDTO>();
                for (int j = 0; j < metadata.MaxFunctionsPerPopUpList; j++)
                {
                    // Each one-byte code is mapped through the device's internal code table rather
                    // than the function code used for keyboard keys.
                    int id = (int) ecrFile.ReadBytesAsNumber(1, DataFormat.Binary, true);

                    FunctionDTO function = GetFunctionByInternalCode(id);
                    functionList.Functions.Add(function);
                }

                functionList.ListNumber = i + 1;
                popUpconfiguration.PopUpFunctionLists.Add(functionList);
            }

            popUpconfiguration.PopUpPluLists = new List<PopUpPluListDTO>();

            // PLU lists are read from 0xB35. At 10 lists × 24 entries × 8 bytes, they take 1920
            // bytes and end at 0x12B5, where the function lists begin.
            ecrFile.SetBytePointerPosition(0xB35);

            for (int i = 0; i < metadata.MaxPluPopUpLists; i++)
            {
                PopUpPluListDTO pluList = new PopUpPluListDTO();
                pluList.ListNumber = i + 1;
                pluList.Plus = new List<PluDTO>();

                for (int j = 0; j < metadata.MaxNumberPluOnPluList; j++)
                {
                    // Each PLU ID is 8 bytes, high byte first, and is resolved against pPluConfig.
                    long id = ecrFile.ReadBytesAsNumber(8, DataFormat.HighLow, true);

                    PluDTO plu = GetPluByID(id, pPluConfig);
                    pluList.Plus.Add(plu);
                }

                popUpconfiguration.PopUpPluLists.Add(pluList);
            }
            return popUpconfiguration;
        }
    }
}
