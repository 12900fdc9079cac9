/*
 * Turns the register's binary configuration files into configuration objects, and writes
 * department and PLU settings back. Keyboard reading takes the base key map and the PLU and
 * department keys, and swaps each key's bare ID reference for the full PLU or department from the
 * configurations passed in. Pop-up lists are read from the function table file at fixed byte
 * offsets, in counts taken from GetProgrammingMetadata. That metadata is mostly fixed values for
 * this model, plus a RAM allocation read from the start of the same function table file.
 */
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.System;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using MiriRex.DTO.Configuration.Plu;
using PluDTO = MiriRex.DTO.Configuration.Plu.PluDTO;
using MiriRex.DTO.Configuration.Department;
using System.Collections.Generic;
using MiriRex.Enum;
using MiriRex.Enum.SoftwareSwitches;
using static MiriRex.Enum.ECRConfigurationSwitches;
using System.Linq;
using MiriRex.DTO.Configuration;
using System;

namespace DALNETEC_ECRWrapper.Driver
{
  public partial class ECR220 : AECRWrapper
  {
    /// <summary>
    /// No file is read: an empty logo configuration is returned whatever register is passed.
    /// </summary>
    public override ECRLogoConfigurationDTO ReadLogoConfig(CashRegister pRegister)
    {
      return new ECRLogoConfigurationDTO();
    }

    /// <summary>
    /// Both parts come from parse helpers on this driver; pRegister is not consulted.
    /// </summary>
    public override ECRClerkConfiguration ReadClerkConfig(CashRegister pRegister)
    {
      return new ECRClerkConfiguration()
      {
        Clerks = this.ParseClerks(),
        ClerkSystemSettings = this.ParseClerkSystemSettings()
      };
    }

    public override KeyboardLayoutConfiguration ReadkeyboardConfig(CashRegister pRegister, CashregisterPluConfiguration pPluConfig, CashregisterDepartmerntConfiguration pDepartmentConfig)
    {
      KeyboardLayoutConfiguration layoutConfiguration = new KeyboardLayoutConfiguration();
      layoutConfiguration.KeyMap = this.ReadKeyDefinitions();
      // Keys read here carry PLU references that hold only an ID. Each level is replaced by
      // whatever pPluConfig.GetPluByID returns for that ID. Null levels are left as they are.
      KeyMap pluKeys = this.GetPluKeys();
      if (pluKeys != null)
      {
        foreach (KeyboardKey keyboardKey in pluKeys)
        {
          if (keyboardKey.Plu != null)
            keyboardKey.Plu = pPluConfig.GetPluByID(keyboardKey.Plu.PluID);
          if (keyboardKey.PluLevel2 != null)
            keyboardKey.PluLevel2 = pPluConfig.GetPluByID(keyboardKey.PluLevel2.PluID);
          if (keyboardKey.PluLevel3 != null)
            keyboardKey.PluLevel3 = pPluConfig.GetPluByID(keyboardKey.PluLevel3.PluID);
        }
      }
      // Department keys get the same treatment: each Department is swapped for the entry from
      // pDepartmentConfig with the same DepartmentID. Null keys and keys without a department are
      // skipped.
      KeyMap departmentKeys = this.ReadDepartmentKeys();
      if (departmentKeys != null)
      {
        foreach (KeyboardKey keyboardKey in departmentKeys)
        {
          if (keyboardKey != null && keyboardKey.Department != null)
            keyboardKey.Department = pDepartmentConfig.GetByDepartmentID(keyboardKey.Department.DepartmentID);
        }
      }
      // The base map is merged with both resolved key sets, either of which may still be null
      // here.
      layoutConfiguration.KeyMap = this.AddToDefinitions(layoutConfiguration.KeyMap, pluKeys, departmentKeys);
      return layoutConfiguration;
    }

    public override PopUpAndMacroListConfigurationDTO ReadPopUpAndMacroConfiguration(CashRegister pRegister, CashregisterPluConfiguration pPluConfig)
    {
      PopUpAndMacroListConfigurationDTO popUpAndMacroConfiguration = new PopUpAndMacroListConfigurationDTO();
      popUpAndMacroConfiguration.PopUpFunctionLists = new List<PopUpFunctionListDTO>();
      ECRBinaryFile functionTableFile = this.GetBinaryFile(ECRConfigurationFileType.FunctionTable, true);
      // These early returns leave PopUpFunctionLists as an empty list, and return before
      // PopUpPluLists is ever assigned.
      if (functionTableFile == null)
        return popUpAndMacroConfiguration;
      CashregisterProgrammingMetadata programmingMetadata = this.GetProgrammingMetadata(pRegister);
      if (programmingMetadata == null)
        return popUpAndMacroConfiguration;
      // Function pop-up lists are stored one byte per function, read back to back. With the
      // metadata's 5 lists of 10, that covers bytes 3424 to 3473, and list number n (1-based)
      // starts at 3424 + 10*(n-1).
      functionTableFile.SetBytePointerPosition(3424);
      for (int i = 0; i < programmingMetadata.MaxFunctionPopUpLists; ++i)
      {
        PopUpFunctionListDTO functionList = new PopUpFunctionListDTO()
        {
          ListNumber = i + 1,
          Functions = new List<FunctionDTO>()
        };
        for (int j = 0; j < programmingMetadata.MaxFunctionsPerPopUpList; ++j)
        {
          functionList.Functions.Add(GetFunctionByInternalCode((int) functionTableFile.ReadBytesAsNumber(1, DataFormat.Bytes, true)));
        }
        popUpAndMacroConfiguration.PopUpFunctionLists.Add(functionList);
      }
      popUpAndMacroConfiguration.PopUpPluLists = new List<PopUpPluListDTO>();
      // PLU pop-up lists start at byte 1504, one 8-byte numeric ID per slot. With 10 lists of 24
      // slots, 240 reads of 8 bytes span 1920 bytes and end at 3424, exactly where the function
      // lists begin.
      functionTableFile.SetBytePointerPosition(1504);
      for (int i = 0; i < programmingMetadata.MaxPluPopUpLists; ++i)
      {
        PopUpPluListDTO popUpPluListDto = new PopUpPluListDTO()
        {
          ListNumber = i + 1,
          Plus = new List<PluDTO>()
        };
        for (int index = 0; index < programmingMetadata.MaxNumberPluOnPluList; ++index)
        {
          int num = (int) functionTableFile.ReadBytesAsNumber(8, DataFormat.Numeric, true);
          PluDTO pluDto = pPluConfig.GetPluByID((long) num);
          // IDs with no matching PLU become a placeholder named "leer" with ID 0. Every list then
          // keeps all MaxNumberPluOnPluList entries, so positions still match the register's
          // slots.
          if (pluDto == null)
            pluDto = new PluDTO()
            {
              Name = "leer",
              PluID = 0L
            };
          popUpPluListDto.Plus.Add(pluDto);
        }
        popUpAndMacroConfiguration.PopUpPluLists.Add(popUpPluListDto);
      }
      return popUpAndMacroConfiguration;
    }

    /// <summary>
    /// Gets the programming metadata of this platform driver
    /// </summary>
    public override CashregisterProgrammingMetadata GetProgrammingMetadata(CashRegister pRegister)
    {
      CashregisterProgrammingMetadata programmingMetadata = new CashregisterProgrammingMetadata();
      // A failed RAM allocation read is only logged. The metadata is still returned with
      // RamAllocation unset, so callers must not assume it is present.
      try
      {
        programmingMetadata.RamAllocation = this.GetRamAllocation();
      }
      catch (Exception ex)
      {
        AECRWrapper.Log.Warn("Ram allocation could not be read: ", ex);
      }
      // The values from here on are constants for this model, not read from the register. Text
      // widths reuse the caption size constants.
      programmingMetadata.PluClerkReportsAllowed = false;
      programmingMetadata.NumberOfAllowedChainingPlus = 0;
      programmingMetadata.MaxNumberDepartmentGroups = 9;
      programmingMetadata.AvailableFunctions = GetFunctions();
      programmingMetadata.Keyboard = this.GetKeyBoardLayoutMetaData();
      // ReadPopUpAndMacroConfiguration loops over these four pop-up limits. Changing them changes
      // how many bytes it reads from the function table file.
      programmingMetadata.MaxPluPopUpLists = 10;
      programmingMetadata.MaxNumberPluOnPluList = 24;
      programmingMetadata.MaxFunctionPopUpLists = 5;
      programmingMetadata.MaxFunctionsPerPopUpList = 10;
      programmingMetadata.MaxNumberMacros = 5;
      programmingMetadata.MaxNumberFunctionsPerMacro = 5;
      programmingMetadata.FreePluNumbersAllowed = false;
      programmingMetadata.MaxHeaderLineWidth = LongMessageCaptionSize;
      programmingMetadata.MaxFooterLineWidth = LongMessageCaptionSize;
      programmingMetadata.MaxShortTextWidth = ShortCaptionSize;
      programmingMetadata.MaxLongTextWidth = LongMessageCaptionSize;
      programmingMetadata.MaxClerkNameWidth = 18;
      programmingMetadata.MaxPinWidth = 4;
      programmingMetadata.MaxDepartmentNameWidth = 18;
      programmingMetadata.MaxPluNameWidth = 18;
      programmingMetadata.EqualPaymentMessageWidth = LongMessageCaptionSize;
      return programmingMetadata;
    }

    /// <summary>
    /// Gets the ram allocation 
    /// </summary>
    private ECRRamAllocationDTO GetRamAllocation()
    {
      // The RAM allocation header sits at the start of the function table file, the same file the
      // pop-up lists are read from.
      return this.GetRamAllocationFromFile(this.GetBinaryFile(ECRConfigurationFileType.FunctionTable, true));
    }

    /// <summary>
    /// Reads the ram allocation from the specified ECR configuration file
    /// </summary>
    public override ECRRamAllocationDTO GetRamAllocationFromFile(ECRBinaryFile pECRFile)
    {
      ECRRamAllocationDTO ramAllocationFromFile = new ECRRamAllocationDTO();
      // Language and totalizer are read back to back from offset 0. The explicit jumps to offsets
      // 2, 4 and 6 then pin clerks, departments and max PLU to fixed positions, however far the
      // earlier reads advanced.
      pECRFile.SetBytePointerPosition(0);
      ramAllocationFromFile.Language = (ECRLanguage) pECRFile.ReadBytesAsNumber();
      ramAllocationFromFile.Totalizer = (RamAllocationTotalizer) pECRFile.ReadBytesAsNumber();
      pECRFile.SetBytePointerPosition(2);
      ramAllocationFromFile.MaxNumberClerks = (int) pECRFile.ReadBytesAsNumber();
      pECRFile.SetBytePointerPosition(4);
      ramAllocationFromFile.MaxNumberDepartments = (int) pECRFile.ReadBytesAsNumber();
      pECRFile.SetBytePointerPosition(6);
      ramAllocationFromFile.MaxNumberPlu = (int) pECRFile.ReadBytesAsNumber(2, DataFormat.Numeric);
      // Two bytes between max PLU and max table number are skipped. Table count and items per
      // table follow as consecutive 2-byte numeric fields.
      pECRFile.NextByte(2);
      ramAllocationFromFile.MaxTableNumber = (int) pECRFile.ReadBytesAsNumber(2, DataFormat.Numeric);
      ramAllocationFromFile.MaxItemPerTable = (int) pECRFile.ReadBytesAsNumber(2, DataFormat.Numeric);

      return ramAllocationFromFile;
    }

    /// <summary>
    /// Writes the configuration for departmentgroups and departments and sets it to ECR
    /// </summary>
    public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterDepartmerntConfiguration pConfig)
    {
      // Department groups and departments are written into the department file, in that order,
      // and both changes land in the single file returned.
      ECRBinaryConfigurationFile configurationFile = this.GetBinaryFile(ECRConfigurationFileType.DepartmentFile, true);
      configurationFile = WriteDepartmentGroups(pConfig, configurationFile);
      configurationFile = this.WriteDepartments(pConfig, configurationFile);
      // The file is written before it is returned, so the list holds a file that already contains
      // both changes.
      configurationFile.WriteFile();
      return new List<ECRBinaryConfigurationFile>() { configurationFile };
    }

    /// <summary>
    /// Writes the configuration for plus and plu lists and sets it to ECR
    /// </summary>
    public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterPluConfiguration pConfig)
    {
      // All PLU file handling is delegated to WritePlusECR; its files are collected into a new
      // list for the caller.
      List<ECRBinaryConfigurationFile> configurationFileList = new List<ECRBinaryConfigurationFile>();
      configurationFileList.AddRange(this.WritePlusECR(pConfig));
      return configurationFileList;
    }
  }
}
