/*
 * Reads and writes the ECR1880 register's configuration. It works through binary configuration
 * files from GetBinaryFile, each read or written at fixed byte offsets through a byte pointer that
 * every read or add moves forward. GetProgrammingMetadata supplies fixed limits that
 * ReadPopUpAndMacroConfiguration uses as loop counts, so those limits also fix which bytes are
 * read. Keyboard reading first resolves function, PLU and department references against the
 * passed-in configurations and then merges the key sets. The write methods fill a file, write it,
 * validate it, crop it by the reported size difference and write it again.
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
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System.Collections.Generic;
using DeviceSecurityFunctions = CytaNex.SecurityFunctions;
using CommonStringLogic = Common_Journal.CommonStringLogic;
using ECRConfigurationFileType = MiriRex.Enum.SoftwareSwitches.ECRConfigurationFileType;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using CommonPath = Common_Journal.Path;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1880 : AECRWrapper
    {

        public override ECRLogoConfigurationDTO ReadLogoConfig(CashRegister pRegister)
        {
            // Returns a default-constructed DTO; no binary file is read and pRegister is not used.
            ECRLogoConfigurationDTO logoConfiguration = new ECRLogoConfigurationDTO();
            return logoConfiguration;
        }

        public override ECRClerkConfiguration ReadClerkConfig(CashRegister pRegister)
        {
            ECRBinaryFile file = this.GetBinaryFile(ECRConfigurationFileType.Clerk, false);

            // Clerks and system settings both come from the same clerk file; the settings parser
            // gets the content as an array made by ToArray.
            return new ECRClerkConfiguration
            {
                Clerks = this.ParseClerks(file),
                ClerkSystemSettings = ParseClerkSystemSettings(file.Content.ToArray())                
            };
        }

        

        public override KeyboardLayoutConfiguration ReadkeyboardConfig(CashRegister pRegister, CashregisterPluConfiguration pPluConfig, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            KeyMap keys = ReadKeyDefinitions(pRegister);
            // The function list is loaded once here and reused for every key lookup in the loop
            // below.
            List<FunctionDTO> functions = GetFunctions();

            foreach (KeyboardKey key in keys)
            {
                // Swaps the key's function, which at this point only carries a code, for the
                // matching entry from the loaded list.
                key.Function = GetFunctionByCode(key.Function, functions);
            }

            List <KeyboardKey> pluKeys = GetPluKeys(pRegister);

            foreach (KeyboardKey pluKey in pluKeys)
            {
                // All three price levels are resolved by ID against pPluConfig, so Plu, PluLevel2
                // and PluLevel3 must be non-null on every PLU key or the PluID access throws.
                pluKey.Plu = GetPluByID(pluKey.Plu.PluID, pPluConfig);
                pluKey.PluLevel2 = GetPluByID(pluKey.PluLevel2.PluID, pPluConfig); 
                pluKey.PluLevel3 = GetPluByID(pluKey.PluLevel3.PluID, pPluConfig); 
            }

            List <KeyboardKey> departmentKeys = ReadDepartmentKeys(pRegister);

            foreach (KeyboardKey deptKey in departmentKeys)
            {
                // Department keys are resolved the same way, so each key's Department must be
                // non-null.
                deptKey.Department = GetDepartmentByID(deptKey.Department.DepartmentID, pDepartmentConfig);
            }

            // Definitions, PLU keys and department keys are only merged after all three sets have
            // been resolved.
            KeyMap keyboardLayout = AddToDefinitions(keys, pluKeys, departmentKeys);

            return new KeyboardLayoutConfiguration
            {
                KeyMap = keyboardLayout
            };
        }



        public override PopUpAndMacroListConfigurationDTO ReadPopUpAndMacroConfiguration(CashRegister pRegister, CashregisterPluConfiguration pPluConfig)
        {
            ECRBinaryFile binaryFile = this.GetBinaryFile(ECRConfigurationFileType.CompanyProfile, false);
            PopUpAndMacroListConfigurationDTO popUpAndMacroListConfig = new PopUpAndMacroListConfigurationDTO();

            #region PopUpFunctionLists

            popUpAndMacroListConfig.PopUpFunctionLists = new List<PopUpFunctionListDTO>();

            // The list counts and list lengths come from the fixed limits in
            // GetProgrammingMetadata, which also reads keyboard metadata and the RAM allocation.
            CashregisterProgrammingMetadata metadata = GetProgrammingMetadata(pRegister);

            // Function pop-up lists start at offset 10549, one byte per entry: 10 lists × 10
            // functions = 100 bytes, ending at 10649.
            binaryFile.SetBytePointerPosition(10549);

            for (int i = 0; i < metadata.MaxFunctionPopUpLists; i++)
            {
                PopUpFunctionListDTO functionList = new PopUpFunctionListDTO();
                functionList.ListNumber = i + 1;
                functionList.Functions = new List<FunctionDTO>();

                for (int j = 0; j < metadata.MaxFunctionsPerPopUpList; j++)
                {
                    // Reads one BCD byte as the internal function code and moves the pointer on by
                    // that byte.
                    int internalCode = (int)binaryFile.ReadBytesAsNumber(1, DataFormat.BinaryCodedDecimal, true);

                    FunctionDTO functionDTO = GetFunctionByInternalCode(internalCode);
                    functionList.Functions.Add(functionDTO);
                }

                functionList.ListNumber = i + 1;

                popUpAndMacroListConfig.PopUpFunctionLists.Add(functionList);
            }

            #endregion

            #region PopUpPluLists

            popUpAndMacroListConfig.PopUpPluLists = new List<PopUpPluListDTO>();

            // PLU pop-up lists start at offset 2869 with 8 bytes per PLU number: 40 lists × 24
            // PLUs × 8 = 7680 bytes, which ends exactly at 10549, where the function lists begin.
            binaryFile.SetBytePointerPosition(2869);

            for (int i = 0; i < metadata.MaxPluPopUpLists; i++)
            {
                PopUpPluListDTO pluList = new PopUpPluListDTO();
                pluList.ListNumber = i + 1;
                pluList.Plus = new List<PluDTO>();

                for (int j = 0; j < metadata.MaxNumberPluOnPluList; j++)
                {
                    long pluNo = binaryFile.ReadBytesAsNumber(8, DataFormat.FULL, true);

                    // Each stored PLU number is looked up in pPluConfig, so the list keeps one
                    // entry per slot and its positions match the file.
                    PluDTO pluDTO = GetPluByID(pluNo, pPluConfig);
                    pluList.Plus.Add(pluDTO);
                }

                popUpAndMacroListConfig.PopUpPluLists.Add(pluList);
            }

            #endregion

            return popUpAndMacroListConfig;
        }



        public override CashregisterProgrammingMetadata GetProgrammingMetadata(CashRegister pRegister)
        {
            CashregisterProgrammingMetadata cashregisterProgramming = new CashregisterProgrammingMetadata();

            cashregisterProgramming.Keyboard = GetKeyboardLayoutMetadata(pRegister);
            // The flag is set after GetKeyboardLayoutMetadata returns, so it overrides whatever
            // value that call left.
            cashregisterProgramming.Keyboard.KeyboardLayoutIsProgrammable = true;

            try
            {
                // If reading the RAM allocation fails, only a warning is logged and RamAllocation
                // stays unset; the fixed limits below are still filled in.
                cashregisterProgramming.RamAllocation = GetActualRamAllocation();
            }
            catch(Exception ex)
            {
                Log.Warn("Ram allocation could not be read: ", ex);
            }

            #region BinaryFileProfileA


            // These are constants, not values read from the device; the pop-up counts and lengths
            // set the byte ranges that ReadPopUpAndMacroConfiguration reads.
            cashregisterProgramming.MaxNumberPluClerkReports = 99;
            cashregisterProgramming.NumberOfAllowedChainingPlus = 50;
            cashregisterProgramming.MaxPluPopUpLists = 40;
            cashregisterProgramming.MaxNumberPluOnPluList = 24;
            cashregisterProgramming.MaxFunctionPopUpLists = 10;
            cashregisterProgramming.MaxFunctionsPerPopUpList = 10;

            cashregisterProgramming.MaxNumberMacros = 10;
            cashregisterProgramming.MaxNumberFunctionsPerMacro = 10;

            cashregisterProgramming.MaxNumberDepartmentGroups = 9;

            cashregisterProgramming.AvailableFunctions = GetFunctions();
            cashregisterProgramming.FreePluNumbersAllowed = true;

            cashregisterProgramming.MaxLongTextWidth = 48;
            cashregisterProgramming.MaxShortTextWidth = 12;

            cashregisterProgramming.MaxHeaderLineWidth = 42;
            cashregisterProgramming.MaxFooterLineWidth = 42;

            cashregisterProgramming.EqualPaymentMessageWidth = 42;
            cashregisterProgramming.MaxPluNameWidth = 18;

            #endregion

            return cashregisterProgramming;
        }



        #region Methods: GetRamAllocation*

        public override ECRRamAllocationDTO GetRamAllocationFromFile(ECRBinaryFile pECRFile)
        {
            ECRRamAllocationDTO ramAllocation = new ECRRamAllocationDTO();

            //From profile A positions 0 - 9
            pECRFile.SetBytePointerPosition(0);

            // The pointer starts at 0, so language and totalizer are read from the first positions
            // of profile A.
            ramAllocation.Language = (ECRConfigurationSwitches.ECRLanguage)pECRFile.ReadBytesAsNumber(); //pos 0
            ramAllocation.Totalizer = (ECRConfigurationSwitches.RamAllocationTotalizer)pECRFile.ReadBytesAsNumber();

            // Resetting to 2 makes the clerk count come from position 2 no matter how far the two
            // reads before it moved the pointer.
            pECRFile.SetBytePointerPosition(2);

            ramAllocation.MaxNumberClerks = (int)pECRFile.ReadBytesAsNumber();
            ramAllocation.MaxNumberDepartments = (int)pECRFile.ReadBytesAsNumber();
            // Each of the three limits that follow is two bytes in hexadecimal format, read one
            // after another.
            ramAllocation.MaxNumberPlu = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.Hexadecimal, true);
            ramAllocation.MaxTableNumber = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.Hexadecimal, true);
            ramAllocation.MaxItemPerTable = (int)pECRFile.ReadBytesAsNumber(2, DataFormat.Hexadecimal, true);

            return ramAllocation;
        }

        #endregion

        #region Write

        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterDepartmerntConfiguration pConfig)
        {
            ECRBinaryConfigurationFile file = GetBinaryFile(ECRConfigurationFileType.Department);
            // Each call returns the file and it is reassigned, so groups are written before
            // departments into the same buffer.
            file = WriteDepartmentGroups(pConfig, file);
            file = WriteDepartments(pConfig, file);
            file.WriteFile();

            file.Validate();
            // Cropping removes the difference that Validate reported, for example 1200 bytes with
            // a difference of 200 leaves 1000; the second WriteFile saves the cropped content.
            file.CropToLength(file.Content.Count - file.Validation.SizeDifferenceToTargetSize);

            file.WriteFile();

            return new List<ECRBinaryConfigurationFile>() { file };
        }


        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterPluConfiguration pConfig)
        {
            // Profile A holds the link table for clerk-report PLUs, and the PLU file holds the
            // count, the groups and the PLU records.
            ECRBinaryConfigurationFile profileAFile = GetBinaryFile(ECRConfigurationFileType.ProfileA); //from binary-file A
            ECRBinaryConfigurationFile pluFile = GetBinaryFile(ECRConfigurationFileType.Plu); //from binary-file C

            profileAFile.SetBytePointerPosition(1057);

            // The PLU count is written as two BCD bytes before the pointer moves to position 2 for
            // the dummy groups.
            pluFile.Add(pConfig.Plus.Count, 2, DataFormat.BinaryCodedDecimal);

            pluFile.SetBytePointerPosition(2); //PLU-GROUP POSITION
            WriteDummyPluGroupsECR1880(pluFile);

            ClearPluLinkTable(profileAFile);

            // Tracks the next free 8-byte slot in the link table: the first clerk-report PLU goes
            // to 1057, the second to 1065, and so on.
            int pluLinkPosition = 1057;

            if (pConfig.Plus.Count > 0)
            {
                // PLU records start at offset 1784, after the count and the group area.
                pluFile.SetBytePointerPosition(1784);

                foreach (PluDTO plu in pConfig.Plus)
                {
                    if (plu.IsClerkReportPlu)
                    {
                        // The pointer is moved back to the saved slot before each link write, and
                        // BytePointer is read back afterwards to get the next slot.
                        profileAFile.SetBytePointerPosition(pluLinkPosition);
                        profileAFile.Add(plu.PluID, 8, DataFormat.ASCII);
                        pluLinkPosition = profileAFile.BytePointer;
                    }

                    pluFile.Add(plu.PluID, 8, DataFormat.Hexadecimal);
                    pluFile.Add(plu.Name, 18);

                    pluFile.Add(plu.DepartmentID);
                    pluFile.Add(plu.PluGroupID, DataFormat.FULL);

                    // Builds a flag byte: bit 0 negative, bit 1 open, bit 2 preset, bit 3 Rec, bit
                    // 4 scale active, bit 5 Tare2 compulsory. A negative, open-price scale PLU
                    // gives bits 0, 1 and 4, which is 19.
                    byte settings = 0;

                    if (plu.PositiveNegative == ECRConfigurationSwitches.PositiveNegative.Negative)
                    {
                        settings = BinaryHelper.SetBit(settings, 0);
                    }
                    // Open and preset are exclusive because of the else-if, so at most one of bits
                    // 1 and 2 is set.
                    if (plu.OpenPreset == ECRConfigurationSwitches.OpenPreset.Open)
                    {
                        settings = BinaryHelper.SetBit(settings, 1);
                    }
                    else if (plu.OpenPreset == ECRConfigurationSwitches.OpenPreset.Preset)
                    {
                        settings = BinaryHelper.SetBit(settings, 2);
                    }
                    if (plu.OrderRec == ECRConfigurationSwitches.OrderRec.Rec)
                    {
                        settings = BinaryHelper.SetBit(settings, 3);
                    }
                    if (plu.Scale == ECRConfigurationSwitches.ActiveInactive.Active)
                    {
                        settings = BinaryHelper.SetBit(settings, 4);
                    }
                    if (plu.Tare2Compulsory == ECRConfigurationSwitches.Compulsory.Yes)
                    {
                        settings = BinaryHelper.SetBit(settings, 5);
                    }

                    pluFile.Add(settings);

                    // A zero byte is written between the settings byte and the two-byte unit
                    // weight.
                    pluFile.AddEmptyByte();
                    pluFile.Add(plu.UnitWeight, 2, DataFormat.ASCII);

                    // The three prices take four bytes each in ASCII format, in level order.
                    pluFile.Add(plu.Price, 4, DataFormat.ASCII);
                    pluFile.Add(plu.Price2, 4, DataFormat.ASCII);
                    pluFile.Add(plu.Price3, 4, DataFormat.ASCII);

                    pluFile.Add(plu.PluTypeAsInt, DataFormat.FULL);
                    pluFile.Add(plu.TareTableNumber, DataFormat.FULL);
                }
            }

            // The PLU file goes through write, validate, crop and write again, while profile A is
            // written only once, with no validation or cropping.
            pluFile.WriteFile();

            pluFile.Validate();
            pluFile.CropToLength(pluFile.Content.Count - pluFile.Validation.SizeDifferenceToTargetSize);

            pluFile.WriteFile();
            profileAFile.WriteFile();

            return new List<ECRBinaryConfigurationFile>() { pluFile, profileAFile };
        }

        #endregion Write
    }
}
