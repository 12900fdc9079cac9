/*
 * Turns cash register configuration objects (logos, clerks, keyboard layout, pop-up lists) into
 * binary configuration files for this register model. Each overload except the logo one gets a
 * file from GetBinaryFile, positions the byte pointer with SetBytePointerPosition, appends encoded
 * values with Add, and calls WriteFile before returning that file in a one-element list. The logo
 * overload instead collects WriteLogo results, so it can return zero, one or two files. The
 * keyboard path maps grid coordinates to definition slots and hardware key numbers through the
 * private helpers below, and resolves external function codes into internal ones by writing them
 * back into each key's FunctionDTO.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using PluDTO = MiriRex.DTO.Configuration.Plu.PluDTO;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;
using System;
using System.Collections.Generic;
using MiriRex.Enum.SoftwareSwitches;

namespace DALNETEC_ECRWrapper.Driver
{
  public partial class ECR220 : AECRWrapper
  {
    /// <summary>
    /// Header and footer are handled independently: a missing logo or empty filename adds nothing,
    /// and an exception from one is logged and swallowed so the other can still be produced. The
    /// result may therefore be an empty list.
    /// </summary>
    public override System.Collections.Generic.List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRLogoConfigurationDTO pConfig)
    {
      var ret = new List<ECRBinaryConfigurationFile>();

      if (pConfig.HeaderLogo != null)
      {
        try
        {
          if (!string.IsNullOrEmpty(pConfig.HeaderLogo.Filename))
          {
            // The crop length uses the same row count passed to WriteLogo: 48 * 288 - 1 = 13823.
            // If the height changes, the crop expression must change with it.
            var header = WriteLogo(pConfig.HeaderLogo.Filename, 384, 288, true);
            header.CropToLength(48 * 288 - 1);
            ret.Add(header);
          }
        }
        catch (Exception ex)
        {
          Log.Error("Error while writing graphical header", ex);
        }
      }

      if (pConfig.FooterLogo != null)
      {
        try
        {
          if (!string.IsNullOrEmpty(pConfig.FooterLogo.Filename))
          {
            // The footer differs from the header in its row count and the final flag. Its crop
            // length is 48 * 144 - 1 = 6911.
            var footer = WriteLogo(pConfig.FooterLogo.Filename, 384, 144, false);
            footer.CropToLength(48 * 144 - 1);
            ret.Add(footer);
          }
        }
        catch (Exception ex)
        {
          Log.Error("Error while writing graphical footer", ex);
        }
      }

      return ret;
    }

    /// <summary>
    /// Layout written: a header with the clerk count, one skipped byte and a system settings byte,
    /// padded to offset 4. After it come packed per-clerk records. Clerks follow the order of
    /// pConfig.Clerks, and no exception is caught here, so a failure in any clerk stops the whole
    /// write.
    /// </summary>
    public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRClerkConfiguration pConfig)
    {
      byte EmptyByte = 0;
      ECRBinaryConfigurationFile file = GetBinaryFile(ECRConfigurationFileType.Programming, true);
      // The count goes out as BCD, so three clerks are stored as the BCD form of 3, not as a plain
      // binary byte.
      file.Add(pConfig.Clerks.Count, DataFormat.BCD);
      file.NextByte();
      file.Add(ClerkSystemConfigurationToByte(pConfig.ClerkSystemSettings));
      file.SetBytePointerPosition(4); //Jump to End of Config Header
      // Each record is the name in 18 bytes, the clerk type, one skipped byte, the PIN, then two
      // permission bytes, written back to back with no explicit positioning.
      foreach (var clerk in pConfig.Clerks)
      {
        file.Add(clerk.Name, 18);
        file.Add(clerk.ClerkType2AsInt, DataFormat.Int);
        file.NextByte();
        // Int32.Parse throws on a null, empty or non-numeric PIN, so one bad PIN aborts the whole
        // clerk file.
        file.Add(Int32.Parse(clerk.Pin), 2, DataFormat.String);

        // Each allowed permission sets its own bit index: ConditionClear 0, PlusMinusOne 1,
        // PlusMinusTwo 2, PercentOne 3, PercentTwo 4, Return 5, Void 6, AllVoid 7. Any value other
        // than On leaves the bit clear.
        byte clerkPermissions = EmptyByte;
        if (clerk.ConditionClear == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 0);
        }
        if (clerk.PlusMinusOne == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 1);
        }
        if (clerk.PlusMinusTwo == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 2);
        }
        if (clerk.PercentOne == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 3);
        }
        if (clerk.PercentTwo == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 4);
        }
        if (clerk.Return == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 5);
        }
        if (clerk.Void == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 6);
        }
        if (clerk.AllVoid == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions = BinaryHelper.SetBit(clerkPermissions, 7);
        }
        file.Add(clerkPermissions);

        // The second permission byte only uses bit indexes 0 to 2 (NegativeEntry, NegativeTotal,
        // Po), so its other bits stay at zero.
        byte clerkPermissions2 = EmptyByte;
        if (clerk.NegativeEntry == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions2 = BinaryHelper.SetBit(clerkPermissions2, 0);
        }
        if (clerk.NegativeTotal == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions2 = BinaryHelper.SetBit(clerkPermissions2, 1);
        }
        if (clerk.Po == ECRConfigurationSwitches.OkNotOk.On)
        {
          clerkPermissions2 = BinaryHelper.SetBit(clerkPermissions2, 2);
        }
        file.Add(clerkPermissions2);
      }

      // The buffer is only finalised here, after every record has been added.
      file.WriteFile();

      return new List<ECRBinaryConfigurationFile> { file };
    }


    /// <summary>
    /// Reserved keys are skipped entirely. Every other key gets its function code written into the
    /// definition area. Department and PLU keys are also added to packed tables: hardware key
    /// numbers at 288 (64 bytes) and department IDs at 352 for department keys, and hardware key
    /// numbers at 416 and PLU IDs from 480 for PLU keys. Each table holds at most 64 entries;
    /// further keys of that kind are not written to the tables.
    /// </summary>
    public override System.Collections.Generic.List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, KeyboardLayoutConfiguration pConfig)
    {
      var file = GetBinaryFile(ECRConfigurationFileType.Definitions, true);

      const int depKeysOffset = 288;
      const int pluKeysOffset = 416;
      const int pluIDsOffset = 480;

      var positionDepKeys = 0;
      var positionPluKeys = 0;

      foreach (var key in pConfig.KeyMap)
      {
        if (!key.IsReserved)
        {
          {
            int keyNumber = CoordToDefinitionPosition(key.CoordX, key.CoordY);
            int offsetByCoordX = GetOffsetByCoordX(key.CoordX);
            // The slot comes from the 1-based definition position plus a per-column offset, after
            // the long message caption area. If CoordToDefinitionPosition finds no match it
            // returns 0, so the code lands at LongMessageCaptionSize - 1 + offsetByCoordX.
            int val = LongMessageCaptionSize + (keyNumber - 1) + offsetByCoordX;
            file.SetBytePointerPosition(val);
            if (key.Function.FunctionName == "Function_NoFunction")
            {
              Console.WriteLine();
            }
            // The resolved internal code is stored back into the key's FunctionDTO. The caller's
            // configuration object is changed, and later checks such as IsPluKey see the resolved
            // value.
            if (key.Function.InternalFunctionCode == 0 && key.Function.ExternalFunctionCode != 0)
            {
              key.Function.InternalFunctionCode = ExternalToInternalFunctionCode(key.Function.ExternalFunctionCode);
            }
            file.Add(key.Function.InternalFunctionCode, DataFormat.BCD);
          }
          if (IsDepartmentKey(key))
          {
            // Only keys with a department whose ID is nonzero are written. positionDepKeys only
            // advances on a write, so the tables stay packed: the third written key puts its
            // number at 290 and its ID at 354.
            if (key.Department != null && key.Department.DepartmentID != 0 && positionDepKeys < 64)
            {
              int num = CoordToHardwareKeyNumber(key.CoordX, key.CoordY);
              file.SetBytePointerPosition(depKeysOffset + (positionDepKeys * 1));
              file.Add(num, DataFormat.BCD);

              var departmentID = key.Department.DepartmentID;
              file.SetBytePointerPosition(depKeysOffset + positionDepKeys + 64);
              file.Add(departmentID);

              positionDepKeys++;
            }
          }
          else if (IsPluKey(key) && positionPluKeys < 64)
          {
            {
              // PLU tables are indexed by positionPluKeys. For the second PLU key (position 1),
              // the hardware number goes to 417 and its PLU IDs start at 480 + SIZE_PLU_SYMBOLS.
              int pluOffset = pluKeysOffset + positionPluKeys;
              int num = CoordToHardwareKeyNumber(key.CoordX, key.CoordY);
              file.SetBytePointerPosition(pluOffset);
              file.Add(num, DataFormat.BCD);

              int pluLevelOffset = pluIDsOffset + (positionPluKeys * SIZE_PLU_SYMBOLS);
              // A null level-1 or level-2 PLU leaves those bytes as they were. The position still
              // advances, so the slot stays assigned to this key.
              if (key.Plu != null)
              {
                file.SetBytePointerPosition(pluLevelOffset);
                // The level-1 PLU ID fills the first 8 bytes of the key's PLU block, and level 2
                // fills the next 8. PluLevel3 is not written.
                file.Add(key.Plu.PluID, 8, DataFormat.String);
              }
              if (key.PluLevel2 != null)
              {
                file.SetBytePointerPosition(pluLevelOffset + 8);
                file.Add(key.PluLevel2.PluID, 8, DataFormat.String);
              }
              positionPluKeys++;
            }
          }
        }
      }

      file.WriteFile();
      return new List<ECRBinaryConfigurationFile> { file };
    }

    /// <summary>
    /// PLU pop-up lists are written from offset 1504 and function pop-up lists from 3424. Each list
    /// is padded or trimmed to the counts in the register's programming metadata, so every list
    /// takes the same number of bytes. If either list collection is null, that region is left
    /// untouched. The padded lists replace the ones in pConfig, so the caller sees the resized
    /// lists.
    /// </summary>
    public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, PopUpAndMacroListConfigurationDTO pConfig)
    {
      var file = GetBinaryFile(ECRConfigurationFileType.Definitions, true);

      CashregisterProgrammingMetadata metadata = GetProgrammingMetadata(pRegister);

      const int PluPopUpListFilePosition = 1504;
      int maxPopUpPluLists = metadata.MaxPluPopUpLists;
      int maxNumberPluOnPluList = metadata.MaxNumberPluOnPluList;
      file.SetBytePointerPosition(PluPopUpListFilePosition);
      if (pConfig.PopUpPluLists != null)
      {
        pConfig.PopUpPluLists = ProgrammingFileHelper.FillPopUpPluListList(maxPopUpPluLists, pConfig.PopUpPluLists);
        foreach (var popUpPluListDTO in pConfig.PopUpPluLists)
        {
          // A null list entry is replaced with an empty DTO for writing only. It is not stored
          // back, but the padding below still gives it a full row of empty entries.
          var popUpPluList = popUpPluListDTO ?? new PopUpPluListDTO();
          popUpPluList.Plus = ProgrammingFileHelper.FillListWithEmptyElements(maxNumberPluOnPluList, popUpPluList.Plus);
          foreach (PluDTO plu in popUpPluList.Plus)
          {
            if (plu == null)
            {
              // An empty PLU slot is written as 0 over 8 bytes, matching the 8-byte width of a
              // real PLU ID.
              file.Add(0, 8, DataFormat.Int);
            }
            else
            {
              file.Add(plu.PluID, 8, DataFormat.String);
            }
          }
        }
      }

      const int FunctionPopUpListFilePosition = 3424;
      file.SetBytePointerPosition(FunctionPopUpListFilePosition);
      // The PLU-named variables are reused here for the function-list limits from the metadata.
      maxPopUpPluLists = metadata.MaxFunctionPopUpLists;
      maxNumberPluOnPluList = metadata.MaxFunctionsPerPopUpList;
      if (pConfig.PopUpFunctionLists != null)
      {
        pConfig.PopUpFunctionLists = ProgrammingFileHelper.PopUpFunctionListToSize(maxPopUpPluLists, pConfig.PopUpFunctionLists);
        foreach (var popUpFunctionListDTO in pConfig.PopUpFunctionLists)
        {
          var popUpFunctionlist = popUpFunctionListDTO ?? new PopUpFunctionListDTO();
          popUpFunctionlist.Functions = ProgrammingFileHelper.FunctionListToSize(maxNumberPluOnPluList, popUpFunctionlist.Functions);
          foreach (var function in popUpFunctionlist.Functions)
          {
            // A missing function or one with internal code 0 is written as 0xFF. Any other code is
            // written as one BCD byte.
            if (function == null || function.InternalFunctionCode == 0)
            {
              file.Add(0xFF, DataFormat.BCD);
            }
            else
            {
              file.Add(function.InternalFunctionCode, 1, DataFormat.BCD);
            }
          }
        }
      }

      file.WriteFile();
      return new List<ECRBinaryConfigurationFile> { file };
    }

    /// <summary>
    /// Returns the first function from GetFunctions whose internal code matches, or null when none
    /// does.
    /// </summary>
    private static FunctionDTO GetFunctionByInternalCode(int pFunctionNumber)
    {
      foreach (FunctionDTO function in GetFunctions())
      {
        if (function.InternalFunctionCode == pFunctionNumber)
        {
          return function;
        }
      }
      return null;
    }

    /// <summary>
    /// Describes an 11 by 7 grid with 34 reserved keys. The first ten (columns 1 to 5, rows 1 and
    /// 2) carry function code 0xFF and the rest carry 0x00. Some key types appear at two positions,
    /// for example _3 at (10,7) and (11,7). The keyboard layout writer skips every reserved key.
    /// </summary>
    private KeyboardLayoutMetadata GetKeyBoardLayoutMetaData()
    {
      return new KeyboardLayoutMetadata
      {
        KeyboardLayoutIsProgrammable = true,
        Y = 7,
        X = 11,
        ReservedKeys = new List<KeyboardKey>
        {
          new KeyboardKey {CoordX = 1, CoordY = 1, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 1, CoordY = 2, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 2, CoordY = 1, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 2, CoordY = 2, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 3, CoordY = 1, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 3, CoordY = 2, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 4, CoordY = 1, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 4, CoordY = 2, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 5, CoordY = 1, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 5, CoordY = 2, Function = new FunctionDTO{InternalFunctionCode=0xFF}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.off},
          new KeyboardKey {CoordX = 3, CoordY = 4, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._Ccash},
          new KeyboardKey {CoordX = 4, CoordY = 4, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.Bsub},
          new KeyboardKey {CoordX = 5, CoordY = 4, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._Esub},
          new KeyboardKey {CoordX = 3, CoordY = 5, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.no_sale},
          new KeyboardKey {CoordX = 4, CoordY = 5, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.pay_in},
          new KeyboardKey {CoordX = 5, CoordY = 5, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.pay_out},
          new KeyboardKey {CoordX = 3, CoordY = 6, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._M1},
          new KeyboardKey {CoordX = 4, CoordY = 6, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._M2},
          new KeyboardKey {CoordX = 5, CoordY = 6, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._M3},
          new KeyboardKey {CoordX = 3, CoordY = 7, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.split},
          new KeyboardKey {CoordX = 4, CoordY = 7, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.subtotal},
          new KeyboardKey {CoordX = 5, CoordY = 7, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.total},
          new KeyboardKey {CoordX = 10, CoordY = 7, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._3},
          new KeyboardKey {CoordX = 11, CoordY = 7, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._3},
          new KeyboardKey {CoordX = 10, CoordY = 6, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._1},
          new KeyboardKey {CoordX = 11, CoordY = 6, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._1},
          new KeyboardKey {CoordX = 1, CoordY = 7, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._11},
          new KeyboardKey {CoordX = 2, CoordY = 7, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._11},
          new KeyboardKey {CoordX = 1, CoordY = 3, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._At},
          new KeyboardKey {CoordX = 2, CoordY = 3, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.Per},
          new KeyboardKey {CoordX = 11, CoordY = 1, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._PosPara},
          new KeyboardKey {CoordX = 11, CoordY = 2, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType._NegPara},
          new KeyboardKey {CoordX = 10, CoordY = 1, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.Clerk_},
          new KeyboardKey {CoordX = 10, CoordY = 2, Function = new FunctionDTO{InternalFunctionCode=0x00}, IsReserved = true, KeyboardKeyType = KeyboardKeyType.Chk_TendRed},
        },
        MaxNumberDepartmentKeys = 84,
        MaxNumberPluKeys = 84,
        MaxPluLevel = 2
      };
    }

    /// <summary>
    /// Column bases fall by 16 from 166 at column 1 to 6 at column 11, and the row is subtracted
    /// from the base. For example, (4,3) gives 118 - 2 = 116 and (11,7) gives 6 - 6 = 0. Columns
    /// outside 1 to 11 throw, while the row is not range-checked.
    /// </summary>
    private int CoordToHardwareKeyNumber(int pCoordX, int pCoordY)
    {
      if (pCoordX == 1)
      {
        return 166 - (pCoordY - 1);
      }
      if (pCoordX == 2)
      {
        return 150 - (pCoordY - 1);
      }
      if (pCoordX == 3)
      {
        return 134 - (pCoordY - 1);
      }
      if (pCoordX == 4)
      {
        return 118 - (pCoordY - 1);
      }
      if (pCoordX == 5)
      {
        return 102 - (pCoordY - 1);
      }
      if (pCoordX == 6)
      {
        return 86 - (pCoordY - 1);
      }
      if (pCoordX == 7)
      {
        return 70 - (pCoordY - 1);
      }
      if (pCoordX == 8)
      {
        return 54 - (pCoordY - 1);
      }
      if (pCoordX == 9)
      {
        return 38 - (pCoordY - 1);
      }
      if (pCoordX == 10)
      {
        return 22 - (pCoordY - 1);
      }
      if (pCoordX == 11)
      {
        return 6 - (pCoordY - 1);
      }
      throw new ArgumentException("Coords out of bounds");
    }

    /// <summary>
    /// Performs a linear search over key numbers 1 to 77 (11 columns times 7 rows) and returns the
    /// first number whose KeyNumberToCoordX/Y match the coordinates. It returns 0 when none match,
    /// which callers must not treat as a valid 1-based slot.
    /// </summary>
    private int CoordToDefinitionPosition(int pCoordX, int pCoordY)
    {
      for (int i = 1; i <= 77; i++)
      {
        int keyCoordX = KeyNumberToCoordX(i);
        int keyCoordY = KeyNumberToCoordY(i);
        if (keyCoordX == pCoordX && keyCoordY == pCoordY)
        {
          return i;
        }
      }
      return 0;
    }


    /// <summary>
    /// Returns the internal code of the first function with this external code. When none matches,
    /// the input is returned unchanged, so an unknown external code is written as if it were
    /// internal.
    /// </summary>
    private int ExternalToInternalFunctionCode(int pFunctionCode)
    {
      foreach (FunctionDTO function in GetFunctions())
      {
        if (function.ExternalFunctionCode == pFunctionCode)
        {
          return function.InternalFunctionCode;
        }
      }
      return pFunctionCode;
    }

    /// <summary>
    /// Code 45 marks a PLU key. Unlike IsDepartmentKey it does not resolve external codes, so it
    /// relies on a prior IsDepartmentKey call or explicit resolution. Both call sites do this
    /// first.
    /// </summary>
    private static bool IsPluKey(KeyboardKey pKey)
    {
      return pKey.Function.InternalFunctionCode == 45;
    }

    /// <summary>
    /// This check also writes the resolved internal code into the key's FunctionDTO, so calling it
    /// changes the key as a side effect. Code 44 marks a department key.
    /// </summary>
    private bool IsDepartmentKey(KeyboardKey pKey)
    {
      if (pKey.Function.InternalFunctionCode == 0 && pKey.Function.ExternalFunctionCode != 0)
      {
        pKey.Function.InternalFunctionCode = ExternalToInternalFunctionCode(pKey.Function.ExternalFunctionCode);
      }
      return pKey.Function.InternalFunctionCode == 44;
    }

    /// <summary>
    /// Copies department and PLU assignments into the definition keys from keys found at the same
    /// coordinates, changing and returning the same pDefinitions instance; a null pDefinitions is
    /// returned as null. A department is copied only if the source has one, but all three PLU
    /// levels are copied even when null, overwriting what was there. A null pDepartmentKeys or
    /// pPLUKeys throws once a key of that kind is met.
    /// </summary>
    private KeyMap AddToDefinitions(KeyMap pDefinitions, KeyMap pPLUKeys, KeyMap pDepartmentKeys)
    {
      if (pDefinitions != null)
      {
        foreach (KeyboardKey key in pDefinitions)
        {
          if (IsDepartmentKey(key))
          {
            KeyboardKey keyboardKey = pDepartmentKeys.GetKeyByCoords(key.CoordX, key.CoordY);
            if (keyboardKey != null && keyboardKey.Department != null)
            {
              key.Department = keyboardKey.Department;
            }
          }
          else if (IsPluKey(key))
          {
            KeyboardKey keyboardKey = pPLUKeys.GetKeyByCoords(key.CoordX, key.CoordY);
            if (keyboardKey != null)
            {
              key.Plu = keyboardKey.Plu;
              key.PluLevel2 = keyboardKey.PluLevel2;
              key.PluLevel3 = keyboardKey.PluLevel3;
            }
          }
        }
      }
      return pDefinitions;
    }
  }
}
