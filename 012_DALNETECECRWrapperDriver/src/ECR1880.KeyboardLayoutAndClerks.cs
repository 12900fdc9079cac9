/*
 * Translates ECR1880 binary configuration files into configuration objects and writes keyboard
 * layouts back into them. Keyboard layouts come in two variants, Hub and Flat. Both start their
 * per-key function bytes at offset 41 of the keyboard layout file, but they order keys
 * differently: Hub goes through a position-to-key-number mapping table, while Flat numbers keys in
 * sequence with a filler byte after every 15 keys. The readers move an ECRBinaryFile byte and bit
 * pointer forward, so the order of their read calls is the record layout. The writers fill the
 * function bytes in order, jump out to side tables for department and PLU keys, and restore the
 * pointer before going on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiriRex.Enum;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.System.Functions;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1880 : DALNETEC_ECRWrapper.Driver.Abstract.AECRWrapper
    {
        #region Read

        #region Keyboard Layout

        /// <summary>
        /// Read key definitions from ECR hub
        /// </summary>
        /// <returns></returns>
        private KeyMap ReadKeyDefinitionsHub()
        {
            // Reads 119 one-byte function codes starting at offset 41, one per physical position 0
            // to 118; each position is turned into a key number and then into a grid coordinate.
            var vBinaryReader = GetBinaryFile(ECRConfigurationFileType.KeyboardLayout);
            vBinaryReader.SetBytePointerPosition(41);
            var vKeyMap = new KeyMap();
            for (var i = 0; i < 119; i++)
            {
                // The byte is read before the position is resolved, so a skipped position still
                // consumes its byte and the pointer stays aligned with the next position.
                var vInternalFunctionCode = (int)vBinaryReader.ReadBytesAsNumber(1, DataFormat.BigEndian, true);
                int vKeyNumber;
                // A position with no entry in the mapping table is logged as a warning and left
                // out, so the resulting map can hold fewer than 119 keys.
                try
                {
                    vKeyNumber = PositionToKeyNumber(i);
                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                    continue;
                }
                

                var vKey = new KeyboardKey();
                vKey.Function = new FunctionDTO();
                vKey.Function.InternalFunctionCode = vInternalFunctionCode;

                // Unlike an unknown position, a failure while computing coordinates is logged and
                // rethrown, which ends the whole read.
                try
                {
                    vKey.CoordX = KeyNumberToCoordXHub(vKeyNumber);
                    vKey.CoordY = KeyNumberToCoordYHub(vKeyNumber);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                    throw;
                }

                vKey.KeyNumber = vKeyNumber;
                vKeyMap.Add(vKey);
            }
            return vKeyMap;
        }

        private int PositionToKeyNumber(int pPosition)
        {
            // This is a reverse lookup: entries pair a key number (Key) with a position (Value),
            // so the loop scans every entry and returns the first key whose position equals
            // pPosition; if two keys share a position, enumeration order decides.
            foreach (var vItem in mKeyNumberToPositionMappingTable)
            {
                if (vItem.Value == pPosition)
                {
                    return vItem.Key;
                }
            }
            // Callers use this exception to detect unused positions: the Hub reader skips them and
            // the Hub writer fills them with 255.
            throw new Exception("Position unknown: " + pPosition);
        }

        /// <summary>
        /// Read key definitions from ECR flat
        /// </summary>
        /// <returns></returns>
        private KeyMap ReadKeyDefinitionsFlat()
        {
            // Uses the same start offset as the Hub reader, but the 127 bytes here come in blocks
            // of 16: 15 key bytes followed by one filler byte.
            var vBinaryReader = GetBinaryFile(ECRConfigurationFileType.KeyboardLayout);
            vBinaryReader.SetBytePointerPosition(41);
            var vKeyMap = new KeyMap();
            var vXIterator = 0;
            var vKeyNumberPosition = 0;
            // Trace: iterations 0 to 14 give keys 1 to 15, iteration 15 hits the filler, and
            // iteration 16 gives key 16; 127 iterations yield 7 fillers and keys 1 to 120, the
            // same 127 bytes that WritekeyboardLayoutFlat produces.
            for (var i = 0; i < 127; i++)//127 Keys definitions
            {
                try
                {
                    vKeyNumberPosition++;
                    // vKeyNumberPosition counts 1 to 16 within a block. On 16 it resets and the
                    // filler is passed over with NextByte, and vXIterator is not advanced, so key
                    // numbers stay contiguous across blocks.
                    if (vKeyNumberPosition % 16 == 0)
                    {
                        vKeyNumberPosition = 0;
                        vBinaryReader.NextByte();
                        continue;
                    }

                    // The key number is taken before the byte is read, so if a later step in this
                    // block throws, that number is used up and missing from the map.
                    vXIterator++;
                    var vKeyNumber = vXIterator;
                    var vInternalFunctionCode = (int)vBinaryReader.ReadBytesAsNumber(1, DataFormat.BigEndian, true);

                    var vKey = new KeyboardKey();
                    vKey.Function = new FunctionDTO();
                    vKey.Function.InternalFunctionCode = vInternalFunctionCode;
                    vKey.CoordX = KeyNumberToCoordXFlat(vKeyNumber);
                    vKey.CoordY = KeyNumberToCoordYFlat(vKeyNumber);
                    vKey.KeyNumber = vKeyNumber;
                    vKeyMap.Add(vKey);
                }
                catch (Exception ex)
                {
                    // The error is only logged, and the loop carries on with the next iteration.
                    Log.Error(ex);
                }
            }
            return vKeyMap;
        }

        private int KeyNumberToCoordYFlat(int pKeyNumber)
        {
            // Keys sit in rows of 15: keys 1-15 are row 1, 16-30 row 2, and so on to 91-105 in row
            // 7. Anything above 105 falls into row 8, and values below 1 land in row 1. Example:
            // key 47 lies in 46-60, so it is row 4.
            if (pKeyNumber <= 15)
            {
                return 1;
            }

            if (pKeyNumber >= 16 && pKeyNumber <= 30)
            {
                return 2;
            }

            if (pKeyNumber >= 31 && pKeyNumber <= 45)
            {
                return 3;
            }

            if (pKeyNumber >= 46 && pKeyNumber <= 60)
            {
                return 4;
            }

            if (pKeyNumber >= 61 && pKeyNumber <= 75)
            {
                return 5;
            }

            if (pKeyNumber >= 76 && pKeyNumber <= 90)
            {
                return 6;
            }

            if (pKeyNumber >= 91 && pKeyNumber <= 105)
            {
                return 7;
            }

            return 8;
        }

        private int KeyNumberToCoordXFlat(int pKeyNumber)
        {
            // Columns run right to left within each row of 15: key 1 gives 15 - 0 = 15, key 15
            // gives 15 - 14 = 1, and key 47 gives 15 - (46 % 15) = 14. The C# remainder keeps the
            // sign of the dividend, so key 0 gives 15 - (-1) = 16.
            return 15 - (pKeyNumber - 1) % 15;
        }

        #endregion

        #region PLU

        /// <summary>
        /// Parse link plu table and get the number of a plu by table id
        /// </summary>
        /// <param name="pID"></param>
        /// <returns></returns>
        private long LinkPluTableIDToPluNumber(int pID)
        {
            // Table IDs are 1-based; 0 or a negative value means no link and returns 0 without
            // loading the file.
            if (pID < 1)
            {
                return 0;//Is no real table id
            }
            // The link PLU file is loaded and fully parsed on every call, so calling this in a
            // loop re-reads the whole table each time.
            var vFile = GetBinaryFile(ECRConfigurationFileType.LinkPluFile);
            List<long> vLinkPluTableWithPluNumbers = ReadLinkPluTable(vFile);
            if (vLinkPluTableWithPluNumbers.Count < 1)
            {
                return 0;//No table exists to link plus
            }
            // ID 1 maps to element 0; an ID larger than the table length makes the List indexer
            // throw ArgumentOutOfRangeException.
            return vLinkPluTableWithPluNumbers[pID - 1];
        }

        #endregion

        #region Department

        private DepartmentList ReadDepartments(ECRBinaryFile pFile)
        {
            // The department count is the single byte at offset 0; records start at offset 182 and
            // are read back to back, so the read order below is the record layout.
            pFile.SetBytePointerPosition(0);
            var vCountOfDepartments = (int)pFile.ReadBytesAsNumber(1, DataFormat.BigEndian);
            var vResult = new DepartmentList();

            pFile.SetBytePointerPosition(182);
            for (var i = 0; i < vCountOfDepartments; i++)
            {
                var vDepartment = new Department();
                // The record starts with an 18-character name, followed by a flag byte whose first
                // three bits read here are single/normal, negative/positive and hash; NextByte
                // then moves past the rest of that byte.
                vDepartment.Name = pFile.ReadByteAsCharacter(18, false, true);
                vDepartment.NormalSingle = pFile.ReadBit() ? ECRConfigurationSwitches.NormalSingle.Single : ECRConfigurationSwitches.NormalSingle.Normal;
                vDepartment.PositiveNegative = pFile.ReadBit() ? ECRConfigurationSwitches.PositiveNegative.Negative : ECRConfigurationSwitches.PositiveNegative.Positive;
                vDepartment.Hash = pFile.ReadBit() ? ECRConfigurationSwitches.YesNo.Yes : ECRConfigurationSwitches.YesNo.No;
                pFile.NextByte();
                // Department IDs are not stored in the file; they are the 1-based record index.
                vDepartment.DepartmentID = i+1;
                var vDepartmentGroup = (int)pFile.ReadBytesAsNumber();
                vDepartment.DepartmentGroupID = vDepartmentGroup;
                // The price is four little-endian bytes, cast to int.
                vDepartment.Price = (int)pFile.ReadBytesAsNumber(4, DataFormat.LittleEndian);
                var vTaxID = (int)pFile.ReadBytesAsNumber();
                // The tax and take-out tax values are IDs resolved through the standard tax rate
                // table.
                vDepartment.Taxrate = Driver.Helper.TaxrateFactory.GetStandardTaxrateByID(vTaxID);
                var vTakeOutTaxID = (int)pFile.ReadBytesAsNumber();
                vDepartment.TakeOutTaxrate = Driver.Helper.TaxrateFactory.GetStandardTaxrateByID(vTakeOutTaxID);
                var vHalo = (int)pFile.ReadBytesAsNumber();
                // Casting an int to an enum does not check that the value is defined, so an
                // unexpected byte comes through as an undefined Halo value; Lalo is stored with
                // the same Halo enum type.
                vDepartment.Halo = (ECRConfigurationSwitches.Halo)vHalo;
                var vLalo = (int)pFile.ReadBytesAsNumber();
                vDepartment.Lalo = (ECRConfigurationSwitches.Halo)vLalo;
                vResult.Add(vDepartment);
            }

            return vResult;
        }

        private DepartmentGroupList ReadDepartmentGroupsConfigurationECR1880(ECRBinaryFile pFile)
        {
            // Exactly nine groups are read from offset 2 whatever the file holds. Each one is an
            // 18-character name, an output location value and one byte passed over with NextByte,
            // and GroupID is 1 to 9 from the index.
            pFile.SetBytePointerPosition(2);
            var vDepartmentGroupList = new DepartmentGroupList();

            for (var i = 0; i < 9; i++)
            {
                var vGroup = new DepartmentGroup();
                vGroup.Name = pFile.ReadByteAsCharacter(18, false, true);
                vGroup.GroupID = i + 1;
                vGroup.OutputLocation = (ECRConfigurationSwitches.OutputLocation)pFile.ReadBytesAsNumber();
                pFile.NextByte();
                vDepartmentGroupList.Add(vGroup);
            }
            return vDepartmentGroupList;
        }

        #endregion

        #region Clerk

        private ClerkSystemConfiguration ParseClerkSystemSettings(byte[] pContent)
        {
            // All six flags come from the byte at index 2 of pContent, at bit indexes 0, 2, 3, 4,
            // 6 and 7; bits 1 and 5 are not read. ClerkSystemConfigurationToByte sets the same bit
            // indexes.
            var vClerkActive = BinaryHelper.GetBitOfByteArray(pContent, 2, 0);
            var vLoginEachTransaction = BinaryHelper.GetBitOfByteArray(pContent, 2, 2);
            var vAutoSignOff = BinaryHelper.GetBitOfByteArray(pContent, 2, 3);
            var vClerkEntryRequired = BinaryHelper.GetBitOfByteArray(pContent, 2, 4);
            var vClerkSwitchingChange = BinaryHelper.GetBitOfByteArray(pContent, 2, 6);
            var vTillSwitchingChange = BinaryHelper.GetBitOfByteArray(pContent, 2, 7);

            var vConfiguration = new ClerkSystemConfiguration();
            vConfiguration.ClerkSystemActivity = vClerkActive ? ECRConfigurationSwitches.ActiveInactive.Active : ECRConfigurationSwitches.ActiveInactive.Inactive;
            vConfiguration.ClerkEntryType = vClerkEntryRequired ? ECRConfigurationSwitches.EntryType.Obligatory : ECRConfigurationSwitches.EntryType.Optional;
            vConfiguration.AutoSignOff = vAutoSignOff ? ECRConfigurationSwitches.YesNo.Yes : ECRConfigurationSwitches.YesNo.No;
            vConfiguration.LoginEachTransaction = vLoginEachTransaction ? ECRConfigurationSwitches.YesNo.Yes : ECRConfigurationSwitches.YesNo.No;
            // Bits 6 and 7 together encode the change setting: both set is SwitchAndChange, only 6
            // is SwitchOnly, only 7 is ChangeOnly, and neither is Nothing.
            if (vClerkSwitchingChange && vTillSwitchingChange)
            {
                vConfiguration.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.SwitchAndChange;
            }
            else if (vClerkSwitchingChange)
            {
                vConfiguration.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.SwitchOnly;
            }
            else if (vTillSwitchingChange)
            {
                vConfiguration.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.ChangeOnly;
            }
            else
            {
                vConfiguration.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.Nothing;
            }

            return vConfiguration;
        }

        private List<ClerkDTO> ParseClerks(ECRBinaryFile pFile)
        {
            // The clerk count is the byte at offset 0; records start at offset 4 and are read one
            // after another.
            pFile.SetBytePointerPosition(0);
            var vClerkCount = (int)pFile.ReadBytesAsNumber(1, DataFormat.BigEndian);
            pFile.SetBytePointerPosition(4);
            var vResult = new List<ClerkDTO>();
            for (var i = 0; i < vClerkCount; i++)
            {
                try
                {

                    // Each record holds an 18-character name, a clerk type, one byte passed over,
                    // a two-byte PIN read as hex digits, a two-byte little-endian rate, Halo and
                    // Lalo, then eleven permission bits followed by NextByte.
                    var vClerkName = pFile.ReadByteAsCharacter(18, true, true);

                    var vClerkType2 = (int)pFile.ReadBytesAsNumber();

                    pFile.NextByte();

                    var vPin = pFile.ReadBytesAsHexNumber(2);
                    var vRate = (int)pFile.ReadBytesAsNumber(2, DataFormat.LittleEndian, true);
                    var vHalo = (int)pFile.ReadBytesAsNumber();
                    var vLalo = (int)pFile.ReadBytesAsNumber();

                    var vClearCondition = pFile.ReadBit();
                    var vPlusMinusSign1 = pFile.ReadBit();
                    var vPlusMinusSign2 = pFile.ReadBit();
                    var vPercentSign1 = pFile.ReadBit();
                    var vPercentSign2 = pFile.ReadBit();
                    var vReturnFunction = pFile.ReadBit();
                    var vVoidFunction = pFile.ReadBit();
                    var vAllVoidFunction = pFile.ReadBit();
                    var vNegativeEntry = pFile.ReadBit();
                    var vNegativeTotalizing = pFile.ReadBit();
                    var vPo = pFile.ReadBit();
                    pFile.NextByte();


                    var vResultItem = new ClerkDTO();
                    vResultItem.Name = vClerkName.Trim();
                    vResultItem.Halo = (ECRConfigurationSwitches.Halo)vHalo;
                    vResultItem.Lalo = ConvertHelper.IntToEnum<ECRConfigurationSwitches.Halo>(vLalo);
                    // The PIN string is brought to four characters with "0" as the fill character.
                    vResultItem.Pin = ConvertHelper.StringToSize(vPin, 4, "0", true);
                    vResultItem.ClerkType2 = ConvertHelper.IntToEnum<ECRConfigurationSwitches.ClerkType2>(vClerkType2);
                    vResultItem.Rate = vRate;
                    vResultItem.ConditionClear = vClearCondition ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.PlusMinusOne = vPlusMinusSign1 ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.PlusMinusTwo = vPlusMinusSign2 ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.PercentOne = vPercentSign1 ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.PercentTwo = vPercentSign2 ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.Return = vReturnFunction ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.Void = vVoidFunction ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.AllVoid = vAllVoidFunction ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.NegativeEntry = vNegativeEntry ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.NegativeTotal = vNegativeTotalizing ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    vResultItem.Po = vPo ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOk;
                    // The ID is the loop index plus one, so a record that throws still uses up its
                    // number: if the third record fails, the list holds IDs 1, 2 and 4.
                    vResultItem.ClerkID = i + 1;//Not in file so use autonumber
                    vResult.Add(vResultItem);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);//Continue with next clerk
                }
            }
            return vResult;
        }

        private byte ClerkSystemConfigurationToByte(ClerkSystemConfiguration pClerkSystemSettings)
        {
            // Builds the byte layout that ParseClerkSystemSettings decodes: bit 0 is active, 2 is
            // login each transaction, 3 is auto sign-off, 4 is obligatory entry, and 6 and 7 are
            // the change setting. Example: Active, AutoSignOff Yes and SwitchAndChange set bits 0,
            // 3, 6 and 7.
            byte vResult = 0;
            if (pClerkSystemSettings.ClerkSystemActivity == ActiveInactive.Active)
            {
                vResult = BinaryHelper.SetBit(vResult, 0);
            }
            if (pClerkSystemSettings.LoginEachTransaction == YesNo.Yes)
            {
                vResult = BinaryHelper.SetBit(vResult, 2);
            }
            if (pClerkSystemSettings.AutoSignOff == YesNo.Yes)
            {
                vResult = BinaryHelper.SetBit(vResult, 3);
            }
            if (pClerkSystemSettings.ClerkEntryType == EntryType.Obligatory)
            {
                vResult = BinaryHelper.SetBit(vResult, 4);
            }
            // Nothing, or any value other than the three tested, leaves bits 6 and 7 clear, which
            // ParseClerkSystemSettings reads back as Nothing.
            if (pClerkSystemSettings.ClerkChangeSetting == ClerkChangeSetting.SwitchOnly)
            {
                vResult = BinaryHelper.SetBit(vResult, 6);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ClerkChangeSetting.SwitchAndChange)
            {
                vResult = BinaryHelper.SetBit(vResult, 6);
                vResult = BinaryHelper.SetBit(vResult, 7);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ClerkChangeSetting.ChangeOnly)
            {
                vResult = BinaryHelper.SetBit(vResult, 7);
            }
            return vResult;
        }

        #endregion

        #endregion

        #region Write

        /// <summary>
        /// Convert the keyboard layout to ECR1880 Hub and return structure to write this in the device
        /// </summary>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        private List<ECRBinaryConfigurationFile> WriteKeyboardLayoutHub(MiriRex.DTO.Cashregister.CashRegister pRegister, KeyboardLayoutConfiguration pConfig)
        {
            var vFile = GetBinaryFile(ECRConfigurationFileType.KeyboardLayout);
            // These count the department and PLU side-table entries written so far; each new entry
            // takes the next slot in its tables.
            var vDepartmentSizeCount = 0;
            var vPluSizeCount = 0;

            vFile.SetBytePointerPosition(41);
            // Positions 0 to 118 match the 119 bytes the Hub reader consumes; positions unknown to
            // the mapping table are written as 255.
            for (var i = 0; i <= 118; i++)
            {
                int vKeyNumber;
                try
                {
                    vKeyNumber = PositionToKeyNumber(i);
                }
                catch (Exception)
                {
                    vFile.Add(255);
                    continue;
                }


                #region Find source value
                int vSourceFunctionCode;
                // Keys fixed by the register get their fixed function code and skip the key map
                // and the side tables.
                if (IsFixedPositionKey(pRegister, vKeyNumber))
                {
                    vSourceFunctionCode = GetInternalFunctionCodeOfFixedPositionByPosition(pRegister, vKeyNumber);
                    vFile.Add(vSourceFunctionCode);
                    continue;
                }

                KeyboardKey vCheckedKey;
                try
                {
                    // A key number missing from the configured key map is written as 255.
                    vCheckedKey = GetKeyBykeyNumber(pConfig.KeyMap, vKeyNumber);
                }
                catch (Exception)
                {
                    vFile.Add(255);
                    continue;
                }

                if (IsDepartmentKey(vCheckedKey))
                {
                    vSourceFunctionCode = GetDepartmentInternalFunctionCode();
                    // A department key always gets the department function code, but only one with
                    // a nonzero department ID gets side-table entries: its hardware mapping number
                    // at 169 plus the count, and its department ID as one byte at 269 plus the
                    // count. Example: the third such key writes at 171 and 271.
                    if (vCheckedKey.Department != null && vCheckedKey.Department.DepartmentID != 0)
                    {
                        // The pointer is saved and restored so the side-table writes do not
                        // disturb the sequential function bytes; without the restore, the next
                        // function byte would land inside the side table.
                        var vPointerPositionBackup = vFile.BytePointer;
                        vFile.SetBytePointerPosition(169 + vDepartmentSizeCount);
                        var vMappingNumber = KeyNumberToHardwareKeyMappingNumberHub(vCheckedKey);
                        vFile.Add(vMappingNumber);
                        vFile.SetBytePointerPosition(269 + vDepartmentSizeCount);
                        vFile.Add(vCheckedKey.Department.DepartmentID, 1);
                        vFile.SetBytePointerPosition(vPointerPositionBackup);
                        vDepartmentSizeCount++;
                    }
                }
                else if (IsPlukey(vCheckedKey))
                {
                    // Every PLU key takes a slot, even one with no PLUs. Its mapping number goes
                    // to 369 plus the count, and a 24-byte record at 469 plus 24 times the count
                    // holds three 8-byte little-endian PLU IDs for levels 1, 2 and 3, with 0 for a
                    // missing level. Example: count 2 writes the mapping at 371 and the IDs at
                    // 517, 525 and 533.
                    vSourceFunctionCode = GetPluInternalFunctionCode();
                    var vPointerPositionBackup = vFile.BytePointer;
                    long pluID;
                    var vMappingNumber = KeyNumberToHardwareKeyMappingNumberHub(vCheckedKey);
                    vFile.SetBytePointerPosition(369 + vPluSizeCount);
                    vFile.Add(vMappingNumber);
                    var vOffset = 469 + (vPluSizeCount * 24);
                    if (vCheckedKey.Plu == null || vCheckedKey.Plu.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = vCheckedKey.Plu.PluID;
                    }
                    vFile.SetBytePointerPosition(vOffset);
                    vFile.Add(pluID, 8, DataFormat.LittleEndian);

                    if (vCheckedKey.PluLevel2 == null || vCheckedKey.PluLevel2.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = vCheckedKey.PluLevel2.PluID;
                    }
                    vFile.SetBytePointerPosition(vOffset + 8);
                    vFile.Add(pluID, 8, DataFormat.LittleEndian);

                    if (vCheckedKey.PluLevel3 == null || vCheckedKey.PluLevel3.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = vCheckedKey.PluLevel3.PluID;
                    }
                    vFile.SetBytePointerPosition(vOffset + 16);
                    vFile.Add(pluID, 8, DataFormat.LittleEndian);

                    vFile.SetBytePointerPosition(vPointerPositionBackup);
                    vPluSizeCount++;
                }
                else
                {
                    // Any other key has its external function code translated to the internal one.
                    vSourceFunctionCode = ExternalToInternalFunctionCode(vCheckedKey.Function.ExternalFunctionCode);
                }
                #endregion
                vFile.Add(vSourceFunctionCode);
            }

            // The file is written once, after all positions are filled, and returned as a
            // one-element list.
            vFile.WriteFile();
            return new List<ECRBinaryConfigurationFile> { vFile };
        }

        /// <summary>
        /// Convert the keyboard layout to ECR1880 Flat
        /// </summary>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        private List<ECRBinaryConfigurationFile> WritekeyboardLayoutFlat(MiriRex.DTO.Cashregister.CashRegister pRegister, KeyboardLayoutConfiguration pConfig)
        {
            // Uses the same side-table layout as the Hub writer; only the key numbering and the
            // hardware mapping function differ.
            int vCountEntriesOfDepartments = 0;
            int vCountEntriesOfPlus = 0;

            var vFile = GetBinaryFile(ECRConfigurationFileType.KeyboardLayout);
            vFile.SetBytePointerPosition(41);

            var vCount = 0;
            // vCount runs 1 to 16; on 16 a 255 filler is written and vRelativeKeyNumber is stepped
            // back so the loop repeats that key number. Trace: keys 1 to 15, filler, key 16, and
            // so on up to key 120, giving 120 key bytes plus 7 fillers, the 127 bytes
            // ReadKeyDefinitionsFlat expects.
            for (var vRelativeKeyNumber = 0; vRelativeKeyNumber < 120; vRelativeKeyNumber++)
            {

                vCount++;
                if (vCount % 16 == 0)
                {
                    vCount = 0;
                    vRelativeKeyNumber--;
                    vFile.Add((byte)255);
                    continue;
                }

                // Key numbers are 1-based, matching KeyNumberToCoordXFlat and
                // KeyNumberToCoordYFlat.
                var vKeyNumber = vRelativeKeyNumber + 1;

                #region Find source value
                int vSourceFunctionCode;
                if (IsFixedPositionKey(pRegister, vKeyNumber))
                {
                    vSourceFunctionCode = GetInternalFunctionCodeOfFixedPositionByPosition(pRegister, vKeyNumber);
                    vFile.Add(vSourceFunctionCode);
                    continue;
                }

                KeyboardKey vCheckedKey;
                try
                {
                    vCheckedKey = GetKeyBykeyNumber(pConfig.KeyMap, vKeyNumber);
                }
                catch (Exception)
                {
                    vFile.Add((byte)255);
                    continue;
                }

                if (IsDepartmentKey(vCheckedKey))
                {
                    vSourceFunctionCode = GetDepartmentInternalFunctionCode();
                    // As in the Hub writer, only a nonzero department ID takes slots at 169 and
                    // 269 plus the count; the pointer is restored afterwards.
                    if (vCheckedKey.Department != null && vCheckedKey.Department.DepartmentID != 0)
                    {
                        var vPointerPositionBackup = vFile.BytePointer;
                        vFile.SetBytePointerPosition(169 + vCountEntriesOfDepartments);
                        var vMappingNumber = KeyNumberToHardwareKeyMappingNumberFlat(vCheckedKey);
                        vFile.Add(vMappingNumber);

                        vFile.SetBytePointerPosition(269 + vCountEntriesOfDepartments);
                        vFile.Add(vCheckedKey.Department.DepartmentID, 1);
                        vFile.SetBytePointerPosition(vPointerPositionBackup);
                        vCountEntriesOfDepartments++;
                    }
                }
                else if (IsPlukey(vCheckedKey))
                {
                    vSourceFunctionCode = GetPluInternalFunctionCode();

                    // PLU slots follow the Hub layout: the mapping byte at 369 plus the count and
                    // the 24-byte ID record at 469 plus 24 times the count, with the count
                    // advancing for every PLU key.
                    var vPointerPositionBackup = vFile.BytePointer;
                    long pluID;
                    var vMappingNumber = KeyNumberToHardwareKeyMappingNumberFlat(vCheckedKey);
                    vFile.SetBytePointerPosition(369 + vCountEntriesOfPlus);
                    vFile.Add(vMappingNumber);
                    var vOffset = 469 + (vCountEntriesOfPlus * 24);
                    if (vCheckedKey.Plu == null || vCheckedKey.Plu.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = vCheckedKey.Plu.PluID;
                    }
                    vFile.SetBytePointerPosition(vOffset);
                    vFile.Add(pluID, 8, DataFormat.LittleEndian);

                    if (vCheckedKey.PluLevel2 == null || vCheckedKey.PluLevel2.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = vCheckedKey.PluLevel2.PluID;
                    }
                    vFile.SetBytePointerPosition(vOffset + 8);
                    vFile.Add(pluID, 8, DataFormat.LittleEndian);

                    if (vCheckedKey.PluLevel3 == null || vCheckedKey.PluLevel3.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = vCheckedKey.PluLevel3.PluID;
                    }
                    vFile.SetBytePointerPosition(vOffset + 16);
                    vFile.Add(pluID, 8, DataFormat.LittleEndian);

                    vFile.SetBytePointerPosition(vPointerPositionBackup);
                    vCountEntriesOfPlus++;
                }
                else
                {
                    vSourceFunctionCode = ExternalToInternalFunctionCode(vCheckedKey.Function.ExternalFunctionCode);
                }
                #endregion

                vFile.Add(vSourceFunctionCode);
            }



            vFile.WriteFile();
            return new List<ECRBinaryConfigurationFile> { vFile };
        }
        #endregion

        #region Convert/Factory

        private int ComportDevicetoInteger(ComportDevice pComportDevice)
        {
            // Maps each listed device to its numeric code; codes 2 and 5 are never produced, and
            // any other enum value throws ArgumentOutOfRangeException naming the parameter.
            switch (pComportDevice)
            {
                case ComportDevice.Externe_RS232:
                    return 0;
                case ComportDevice.FD50:
                    return 1;
                case ComportDevice.Belegdrucker_RS232:
                    return 3;
                case ComportDevice.Kundendisplay_RS232:
                    return 4;
                case ComportDevice.EJ_10_80_Zeichen:
                    return 6;
                case ComportDevice.EJ_7_40_Zeichen:
                    return 7;
                default:
                    throw new ArgumentOutOfRangeException("pComportDevice");
            }
        }
        #endregion
    }
}
