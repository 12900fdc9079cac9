/*
 * Builds the ECR1810 binary configuration files from configuration DTOs: logos, clerks, the
 * keyboard layout, and PLU and function pop-up lists, each returned as a list of
 * ECRBinaryConfigurationFile. The clerk and pop-up writers take a buffer from GetBinaryFile, move
 * its byte pointer to fixed offsets, write fixed-width fields in a set order, and call WriteFile
 * before returning. The keyboard layout writer, GetKeyboardLayoutMetadata and the reserved-key
 * choice all branch on the same model KeyboardKeyType (FLAT or anything else). That keeps the grid
 * size, reserved keys and layout writer consistent for one register.
 */
using System;
using System.Collections.Generic;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;

namespace DALNETEC_ECRWrapper.Driver
{
    internal partial class ECR1810 : AECRWrapper
    {
        /// <summary>
        /// Each logo is converted on its own, so the result holds zero, one or two files depending
        /// on which logos are set and which conversions succeed.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRLogoConfigurationDTO pConfig)
        {
            // With both HeaderLogo and FooterLogo null, this empty list is returned and no file is
            // produced.
            var files = new List<ECRBinaryConfigurationFile>();
            if (pConfig.HeaderLogo != null)
            {
                // Each logo has its own try block, so a header that fails to convert does not stop
                // the footer from being written.
                try
                {
                    // The header is requested at 288 by 216; the footer call below uses the same
                    // width, half the height (108) and false instead of true.
                    files.Add(WriteLogo(pConfig.HeaderLogo.Filename, 288, 216, true));
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed, so the caller gets a shorter list
                    // rather than an error and must check the list to see what was produced.
                    Log.Error("Error while writing graphical header", e);
                }
            }

            if (pConfig.FooterLogo != null)
            {
                try
                {
                    // Footer logo at 288 by 108, passed false where the header passes true.
                    files.Add(WriteLogo(pConfig.FooterLogo.Filename, 288, 108, false));
                }
                catch (Exception e)
                {
                    // As with the header, the failure only reaches the log, and any header file
                    // already added is still returned.
                    Log.Error("Error while writing graphical footer", e);
                }
            }

            // The header file, when present, always comes before the footer file in this list.
            return files;
        }

        /// <summary>
        /// Builds the clerk file: a 4-byte header (clerk count, skipped byte, system flag byte,
        /// skipped byte) followed at offset 4 by one fixed-size record per clerk, in list order.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            ECRClerkConfiguration pConfig)
        {
            // The buffer comes from GetBinaryFile for the clerk file type, and the header writes
            // below rely on its pointer starting at the first byte.
            var result = GetBinaryFile(ECRConfigurationFileType.CLERK_CONFIGURATION);
            //Anzahl Verkäufer
            result.Add(pConfig.Clerks.Count);
            //+1 Byte Result
            result.NextByte();
            //Systemflag Verkäufer + Result
            var cs = ClerkSystemConfigurationToByte(pConfig.ClerkSystemSettings);
            // The clerk system settings are packed into a single byte by
            // ClerkSystemConfigurationToByte and stored at header offset 2.
            result.Add(cs);
            // Skips header offset 3, the result byte that pairs with the system flag.
            result.NextByte();
            //move to clerk data start
            result.SetBytePointerPosition(4);
            // Each record is name (18), type, one skipped byte, PIN (2 ASCII), rate (2), halo,
            // lalo, then two permission flag bytes. The crop below assumes these add up to 28
            // bytes, so changing any field width means changing that factor too.
            foreach (var c in pConfig.Clerks)
            {
                // The name field is fixed at 18 wide so the fields after it stay at fixed offsets
                // inside the record.
                result.Add(c.Name, 18);
                // NextByte after the type leaves one byte of the record unwritten before the PIN.
                result.Add(c.ClerkType2AsInt, DataFormat.INTEGER);
                result.NextByte();
                // The PIN takes two positions in ASCII format.
                result.Add(c.Pin, 2, DataFormat.ASCII);
                //percent*100
                var percent = ValueConverter.PercentToECRInteger((double)c.Rate, Common_Journal.General.Enumerals.ECRModel.ECR1810);
                // The converted rate is written two wide as unsigned hex, with the model-specific
                // scaling applied by ValueConverter for ECR1810.
                result.Add(percent, 2, DataFormat.HEX32NOSIGN);
                //halo flag
                result.Add(c.HaloAsint, DataFormat.INTEGER);
                //lalo flag
                result.Add(c.LaloAsInt, DataFormat.INTEGER);
                // Bits 0 to 7 of the first flag byte are set for the rights marked NOT_OK, in the
                // order ConditionClear, PlusMinusOne, PlusMinusTwo, PercentOne, PercentTwo,
                // Return, Void, AllVoid. For example, a clerk with only Return and Void marked
                // NOT_OK gets bits 5 and 6 set and all other bits clear.
                var flags01 = (byte)0;
                if (c.ConditionClear == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 0);
                if (c.PlusMinusOne == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 1);
                if (c.PlusMinusTwo == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 2);
                if (c.PercentOne == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 3);
                if (c.PercentTwo == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 4);
                if (c.Return == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 5);
                if (c.Void == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 6);
                if (c.AllVoid == OkNotOk.NOT_OK)
                    flags01 = BinaryHelper.SetBit(flags01, 7);
                result.Add(flags01);

                // The second flag byte uses only bits 0 to 2 (NegativeEntry, NegativeTotal, Po),
                // and its upper five bits always stay zero.
                var flags02 = (byte)0;
                if (c.NegativeEntry == OkNotOk.NOT_OK)
                    flags02 = BinaryHelper.SetBit(flags02, 0);
                if (c.NegativeTotal == OkNotOk.NOT_OK)
                    flags02 = BinaryHelper.SetBit(flags02, 1);
                if (c.Po == OkNotOk.NOT_OK)
                    flags02 = BinaryHelper.SetBit(flags02, 2);
                result.Add(flags02);
            }

            //crop file to length
            var length = 0 + 4 + pConfig.Clerks.Count * 28;
            // The length is 4 plus 28 per clerk. Three clerks give 4 + 84 = 88 bytes, and an empty
            // clerk list leaves only the 4 header bytes.
            result.CropToLength(length);
            // The file is written only after cropping, so the length on disk matches the clerk
            // count.
            result.WriteFile();
            return new List<ECRBinaryConfigurationFile> { result };
        }

        /// <summary>
        /// Keyboard layout writing is split by key type. GetKeyboardLayoutMetadata makes the same
        /// test, so grid size and writer agree.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            KeyboardLayoutConfiguration pConfig)
        {
            // Only FLAT goes to the flat writer; every other KeyboardKeyType value is handled by
            // the hub writer.
            return pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == Common_Journal.General.Enumerals.KeyboardKeyType.FLAT ? WritekeyboardLayoutFlat(pRegister, pConfig) : WriteKeyboardLayoutHub(pRegister, pConfig);
        }

        /// <summary>
        /// Fills the pop-up file in two fixed regions: PLU lists from byte 2869 with 8 bytes per
        /// entry, and function lists from byte 4789 with 1 byte per entry. List and entry counts
        /// come from the programming metadata.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, PopUpAndMacroListConfigurationDTO pConfig)
        {
            // Only the two list regions are written here; any other bytes keep whatever
            // GetBinaryFile put in the buffer.
            var result = GetBinaryFile(ECRConfigurationFileType.POP_UP_AND_MACRO_LISTS);
            // The metadata gives the maximum number of lists and entries per list for both
            // regions, and these bound the padding below.
            var metadata = GetProgrammingMetadata(pRegister);

            //PLU LISTEN
            var numberPluLists = metadata.MaxPluPopUpLists;
            // The PLU region runs from 2869 up to 4789, which is 1920 bytes, so MaxPluPopUpLists
            // times MaxNumberPluOnPluList times 8 has to fit there before the function region
            // begins.
            var maxPluListEntry = metadata.MaxNumberPluOnPluList;
            result.SetBytePointerPosition(2869);

            // When PopUpPluLists is null, nothing is written to the PLU region.
            if (pConfig.PopUpPluLists != null)
            {
                // The padded list is assigned back to pConfig, so the caller's DTO is changed by
                // this call, and the loop writes however many lists the helper returns.
                pConfig.PopUpPluLists = FillPopUpPluListList(numberPluLists, pConfig.PopUpPluLists);
                for (var list = 0; list < pConfig.PopUpPluLists.Count; list++)
                {
                    // A null list is replaced by an empty DTO so its Plus list can be filled below
                    // and its slots are still written.
                    var popUpList = pConfig.PopUpPluLists[list] ?? new PopUpPluListDTO();
                    // Entries are padded up to the metadata maximum; padded or missing entries
                    // arrive as null and are handled in the branch below.
                    popUpList.Plus = FillListWithEmptyElements(maxPluListEntry, popUpList.Plus);
                    foreach (var item in popUpList.Plus)
                    {
                        if (item == null)
                        {
                            // An empty PLU slot is written 8 bytes wide, the same as a filled
                            // slot, so every later entry keeps its fixed offset.
                            result.Add(0, 8, DataFormat.INTEGER);
                        }
                        else
                        {
                            // A filled slot stores PluID as 8-wide unsigned hex, the same width as
                            // an empty slot.
                            result.Add(item.PluID, 8, DataFormat.HEX32NOSIGN);
                        }
                    }
                }
            }

            //FUNCTIONSLISTEN
            result.SetBytePointerPosition(4789);
            // The two count variables are reused for the function region, now with the
            // function-list limits from the metadata.
            numberPluLists = metadata.MaxFunctionPopUpLists;
            maxPluListEntry = metadata.MaxFunctionsPerPopUpList;
            // When PopUpFunctionLists is null, the function region is left untouched.
            if (pConfig.PopUpFunctionLists != null)
            {
                // The same padding helper is used, and again the padded list replaces the DTO's
                // list.
                pConfig.PopUpFunctionLists = FillPopUpPluListList(numberPluLists, pConfig.PopUpFunctionLists);
                for (var list = 0; list < pConfig.PopUpFunctionLists.Count; list++)
                {
                    // A null function list becomes an empty DTO, so its slots are written as empty
                    // markers.
                    var popUpList = pConfig.PopUpFunctionLists[list] ?? new PopUpFunctionListDTO();
                    // Functions are padded to MaxFunctionsPerPopUpList, and each slot takes
                    // exactly one byte.
                    popUpList.Functions = FillListWithEmptyElements(maxPluListEntry, popUpList.Functions);
                    foreach (var item in popUpList.Functions)
                    {
                        // A slot counts as empty when the item is null or its ExternalFunctionCode
                        // is 0. Otherwise the byte written is the InternalFunctionCode, not the
                        // external one.
                        if (item == null || item.ExternalFunctionCode == 0)
                        {
                            // Empty function slots are written as the single byte 255.
                            result.Add(255);
                        }
                        else
                        {
                            // The internal function code is written one wide.
                            result.Add(item.InternalFunctionCode, 1);
                        }
                    }
                }
            }
            // Both regions are written into one buffer, which is saved once here and returned as
            // the only file.
            result.WriteFile();
            return new List<ECRBinaryConfigurationFile> { result };
        }

        /// <summary>
        /// Reports grid size, key limits and reserved keys for the register's keyboard type: FLAT
        /// gives a 15 by 8 grid, and any other type gives 15 by 6.
        /// </summary>
        public KeyboardLayoutMetadata GetKeyboardLayoutMetadata(CashRegister pRegister)
        {
            var result = new KeyboardLayoutMetadata();
            if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType ==
                Common_Journal.General.Enumerals.KeyboardKeyType.FLAT)
            {
                // The flat reserved keys use rows up to 8 and columns up to 15, which fits this
                // grid.
                result.X = 15;
                result.Y = 8;
            }
            else
            {
                // The hub reserved keys stay within 15 columns and 6 rows, which fits this grid.
                result.X = 15;
                result.Y = 6;
            }

            // KeyboardKeyType is reported from the register's model, matching the grid and
            // reserved keys chosen here.
            result.KeyboardKeyType = pRegister.CashregisterModel.KeyboardType.KeyboardKeyType;
            // These limits are the same for both keyboard types: 100 department keys, 100 PLU keys
            // and 3 PLU levels.
            result.MaxNumberDepartmentKeys = 100;
            result.MaxNumberPluKeys = 100;
            result.MaxPluLevel = 3;
            // The reserved key set is chosen by the same FLAT test as the grid size above.
            result.ReservedKeys = pRegister.CashregisterModel.KeyboardType.KeyboardKeyType ==
                                Common_Journal.General.Enumerals.KeyboardKeyType.FLAT
                ? GetReservedKeysFlat()
                : GetReservedKeysHub();
            return result;
        }


        /// <summary>
        /// Fixed hub keys, 22 in all. Together they use each internal function code from 0 to 18 at
        /// least once, with SHIFT on 0xFF. Codes 13 and 14 each sit on two keys, in columns 14 and
        /// 15.
        /// </summary>
        private static List<KeyboardKey> GetReservedKeysHub()
        {
            return new List<KeyboardKey>()
            {
                new KeyboardKey()
                {
                    // Hub key numbers do not follow a formula from the coordinates (key 69 is at
                    // 1,1 and key 70 at 4,2), so each number has to stay paired with its own
                    // position.
                    KeyNumber = 69,
                    CoordX = 1,
                    CoordY = 1,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 0xFF
                    },
                    KeyboardKeyType = KeyboardKeyType.SHIFT
                },
                new KeyboardKey()
                {
                    KeyNumber = 70,
                    CoordX = 4,
                    CoordY = 2,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 12
                    },
                    KeyboardKeyType = KeyboardKeyType.POSITION_VOID
                },
                new KeyboardKey()
                {
                    KeyNumber = 71,
                    CoordX = 5,
                    CoordY = 3,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 9
                    },
                    KeyboardKeyType = KeyboardKeyType.PLU_LEVEL_1
                },
                new KeyboardKey()
                {
                    KeyNumber = 72,
                    CoordX = 4,
                    CoordY = 3,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 8
                    },
                    KeyboardKeyType = KeyboardKeyType.PLU_LEVEL_2
                },
                new KeyboardKey()
                {
                    KeyNumber = 73,
                    CoordX = 3,
                    CoordY = 3,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 7
                    },
                    KeyboardKeyType = KeyboardKeyType.PLU_LEVEL_3
                },
                new KeyboardKey()
                {
                    KeyNumber = 74,
                    CoordX = 5,
                    CoordY = 4,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 6
                    },
                    KeyboardKeyType = KeyboardKeyType.DEPARTEMENT_ENTRY_LEVEL_1
                },
                new KeyboardKey()
                {
                    KeyNumber = 75,
                    CoordX = 4,
                    CoordY = 4,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 5
                    },
                    KeyboardKeyType = KeyboardKeyType.DEPARTEMENT_ENTRY_LEVEL_2
                },
                new KeyboardKey()
                {
                    KeyNumber = 76,
                    CoordX = 3,
                    CoordY = 4,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 4
                    },
                    KeyboardKeyType = KeyboardKeyType.DEPARTEMENT_ENTRY_LEVEL_3
                },
                new KeyboardKey()
                {
                    KeyNumber = 89,
                    CoordX = 15,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 14
                    },
                    KeyboardKeyType = KeyboardKeyType.DebitPaperClosedCashDrawer
                },
                new KeyboardKey()
                {
                    KeyNumber = 87,
                    CoordX = 14,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 14
                    },
                    KeyboardKeyType = KeyboardKeyType.DebitPaperClosedCashDrawer
                },
                new KeyboardKey()
                {
                    KeyNumber = 77,
                    CoordX = 5,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 3
                    },
                    KeyboardKeyType = KeyboardKeyType.QUANTITY
                },
                new KeyboardKey()
                {
                    KeyNumber = 78,
                    CoordX = 4,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 2
                    },
                    KeyboardKeyType = KeyboardKeyType.MULTIPLICATION
                },
                new KeyboardKey()
                {
                    KeyNumber = 79,
                    CoordX = 3,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 1
                    },
                    KeyboardKeyType = KeyboardKeyType.DIVISION
                },
                new KeyboardKey()
                {
                    KeyNumber = 83,
                    CoordX = 2,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 17
                    },
                    KeyboardKeyType = KeyboardKeyType.CA
                },
                new KeyboardKey()
                {
                    KeyNumber = 84,
                    CoordX = 1,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 15
                    },
                    KeyboardKeyType = KeyboardKeyType.CLEAR
                },
                new KeyboardKey()
                {
                    KeyNumber = 90,
                    CoordX = 15,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 13
                    },
                    KeyboardKeyType = KeyboardKeyType.DebitPaperOpenCashDrawer
                },
                new KeyboardKey()
                {
                    KeyNumber = 88,
                    CoordX = 14,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 13
                    },
                    KeyboardKeyType = KeyboardKeyType.DebitPaperOpenCashDrawer
                },
                new KeyboardKey()
                {
                    KeyNumber = 80,
                    CoordX = 5,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 11
                    },
                    KeyboardKeyType = KeyboardKeyType.Receipt
                },
                new KeyboardKey()
                {
                    KeyNumber = 81,
                    CoordX = 4,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 10
                    },
                    KeyboardKeyType = KeyboardKeyType.Paper
                },
                new KeyboardKey()
                {
                    KeyNumber = 82,
                    CoordX = 3,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 0
                    },
                    KeyboardKeyType = KeyboardKeyType.Debit
                },
                new KeyboardKey()
                {
                    KeyNumber = 85,
                    CoordX = 2,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 18
                    },
                    KeyboardKeyType = KeyboardKeyType.SUBTOTAL
                },
                new KeyboardKey()
                {
                    KeyNumber = 86,
                    CoordX = 1,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 16
                    },
                    KeyboardKeyType = KeyboardKeyType.CASH
                }
            };
        }

        /// <summary>
        /// Fixed flat keys, 20 in all, using each internal function code from 0 to 18 once, with
        /// SHIFT on 0xFF. Unlike the hub set, codes 13 and 14 each have a single key in column 15.
        /// </summary>
        private static List<KeyboardKey> GetReservedKeysFlat()
        {
            return new List<KeyboardKey>()
            {
                new KeyboardKey()
                {
                    // Flat key numbers follow (CoordY - 1) * 15 + 16 - CoordX. For example, (1,1)
                    // gives 0 + 15 = 15, and (4,4) gives 45 + 12 = 57. Keep this relation when
                    // moving a reserved key.
                    KeyNumber = 15,
                    CoordX = 1,
                    CoordY = 1,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 0xFF
                    },
                    KeyboardKeyType = KeyboardKeyType.SHIFT
                },
                new KeyboardKey()
                {
                    KeyNumber = 57,
                    CoordX = 4,
                    CoordY = 4,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 12
                    },
                    KeyboardKeyType = KeyboardKeyType.POSITION_VOID
                },
                new KeyboardKey()
                {
                    KeyNumber = 71,
                    CoordX = 5,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 9
                    },
                    KeyboardKeyType = KeyboardKeyType.PLU_LEVEL_1
                },
                new KeyboardKey()
                {
                    KeyNumber = 72,
                    CoordX = 4,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 8
                    },
                    KeyboardKeyType = KeyboardKeyType.PLU_LEVEL_2
                },
                new KeyboardKey()
                {
                    KeyNumber = 73,
                    CoordX = 3,
                    CoordY = 5,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 7
                    },
                    KeyboardKeyType = KeyboardKeyType.PLU_LEVEL_3
                },
                new KeyboardKey()
                {
                    KeyNumber = 86,
                    CoordX = 5,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 6
                    },
                    KeyboardKeyType = KeyboardKeyType.DEPARTEMENT_ENTRY_LEVEL_1
                },
                new KeyboardKey()
                {
                    KeyNumber = 87,
                    CoordX = 4,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 5
                    },
                    KeyboardKeyType = KeyboardKeyType.DEPARTEMENT_ENTRY_LEVEL_2
                },
                new KeyboardKey()
                {
                    KeyNumber = 88,
                    CoordX = 3,
                    CoordY = 6,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 4
                    },
                    KeyboardKeyType = KeyboardKeyType.DEPARTEMENT_ENTRY_LEVEL_3
                },
                new KeyboardKey()
                {
                    KeyNumber = 91,
                    CoordX = 15,
                    CoordY = 7,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 14
                    },
                    KeyboardKeyType = KeyboardKeyType.DebitPaperClosedCashDrawer
                },
                new KeyboardKey()
                {
                    KeyNumber = 101,
                    CoordX = 5,
                    CoordY = 7,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 3
                    },
                    KeyboardKeyType = KeyboardKeyType.QUANTITY
                },
                new KeyboardKey()
                {
                    KeyNumber = 102,
                    CoordX = 4,
                    CoordY = 7,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 2
                    },
                    KeyboardKeyType = KeyboardKeyType.MULTIPLICATION
                },
                new KeyboardKey()
                {
                    KeyNumber = 103,
                    CoordX = 3,
                    CoordY = 7,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 1
                    },
                    KeyboardKeyType = KeyboardKeyType.DIVISION
                },
                new KeyboardKey()
                {
                    KeyNumber = 104,
                    CoordX = 2,
                    CoordY = 7,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 17
                    },
                    KeyboardKeyType = KeyboardKeyType.CA
                },
                new KeyboardKey()
                {
                    KeyNumber = 105,
                    CoordX = 1,
                    CoordY = 7,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 15
                    },
                    KeyboardKeyType = KeyboardKeyType.CLEAR
                },
                new KeyboardKey()
                {
                    KeyNumber = 106,
                    CoordX = 15,
                    CoordY = 8,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 13
                    },
                    KeyboardKeyType = KeyboardKeyType.DebitPaperOpenCashDrawer
                },
                new KeyboardKey()
                {
                    KeyNumber = 116,
                    CoordX = 5,
                    CoordY = 8,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 11
                    },
                    KeyboardKeyType = KeyboardKeyType.Receipt
                },
                new KeyboardKey()
                {
                    KeyNumber = 117,
                    CoordX = 4,
                    CoordY = 8,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 10
                    },
                    KeyboardKeyType = KeyboardKeyType.Paper
                },
                new KeyboardKey()
                {
                    KeyNumber = 118,
                    CoordX = 3,
                    CoordY = 8,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 0
                    },
                    KeyboardKeyType = KeyboardKeyType.Debit
                },
                new KeyboardKey()
                {
                    KeyNumber = 119,
                    CoordX = 2,
                    CoordY = 8,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 18
                    },
                    KeyboardKeyType = KeyboardKeyType.SUBTOTAL
                },
                new KeyboardKey()
                {
                    KeyNumber = 120,
                    CoordX = 1,
                    CoordY = 8,
                    Function = new FunctionDTO()
                    {
                        InternalFunctionCode = 16
                    },
                    KeyboardKeyType = KeyboardKeyType.CASH
                }
            };
        }
    }
}
