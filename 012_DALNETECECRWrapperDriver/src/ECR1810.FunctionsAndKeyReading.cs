/*
 * Supplies the register's keyboard function list and reads key layouts and PLU references out of
 * its binary configuration files. Each reader gets a file through GetBinaryFile, moves the byte
 * pointer to fixed offsets and decodes one-byte BCD codes or 8-byte numbers. Function keys start
 * at 0x29, department keys at 0xA9 and 0x10D, and PLU keys at 0x0171 and 0x1D5 in the structured
 * file; clerk report addresses start at 0x0421 in the RAM information file. Hardware codes and
 * positions become key numbers through reverse lookups in mKeyNumberToHardwareKeyMappingTable and
 * mKeyNumberToPositionMappingTable, then grid coordinates, using hub or flat conversions chosen
 * from the register model's keyboard type. Keys that cannot be mapped are usually logged and left
 * out, so returned maps can be shorter than the slot counts, and small helpers convert barcode
 * settings to and from stored numbers.
 */
using Common_Journal.General;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using MiriRex.DTO.Configuration.Metadata;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1810 : AECRWrapper
    {
        /// <summary>
        /// Builds the complete table of keyboard functions for this register model, each with its
        /// external code, a name and whether it may be placed in a macro. A new list of new objects
        /// is built on every call, so a caller can change the result without affecting later calls.
        /// </summary>
        private List<FunctionDTO> GetFunctions()
        {

            // External codes rise through the list but have gaps: 18 to 20, 51 to 53, 64, 69, 74,
            // 80, 86 to 90 and 96 to 100 have no entry, so no function in this table carries those
            // codes.
            var result = new List<FunctionDTO>()
            {
                new FunctionDTO()
                {
                    // InternalFunctionCode values given in this initializer are overwritten by the
                    // loop at the end of the method, so a new entry only needs its
                    // ExternalFunctionCode, name and macro flag.
                    InternalFunctionCode = 0,
                    ExternalFunctionCode = 0,
                    FunctionName = "Function_NoFunction",
                    MacroAllowed = false
                },
                new FunctionDTO()
                {
                    InternalFunctionCode = 19,
                    ExternalFunctionCode = 1,
                    FunctionName = "Function_ClerkNumber",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    InternalFunctionCode = 20,
                    ExternalFunctionCode = 2,
                    FunctionName = "Function_NoSale",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    InternalFunctionCode = 21,
                    ExternalFunctionCode = 3,
                    FunctionName = "Function_x/time",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    InternalFunctionCode = 22,
                    ExternalFunctionCode = 4,
                    FunctionName = "Function_Check",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    InternalFunctionCode = 23,
                    ExternalFunctionCode = 5,
                    FunctionName = "Function_Card",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 6,
                    FunctionName = "Function_Coupon",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 7,
                    FunctionName = "Function_Credit1",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 8,
                    FunctionName = "Function_Credit2",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 9,
                    FunctionName = "Function_Credit3",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 10,
                    FunctionName = "Function_Credit4",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 11,
                    FunctionName = "Function_Credit5",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 12,
                    FunctionName = "Function_Currency",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 13,
                    FunctionName = "Function_Offert",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 14,
                    FunctionName = "Function_Tip",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 15,
                    FunctionName = "Function_Payin",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 16,
                    FunctionName = "Function_Payout",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 17,
                    FunctionName = "Function_Loan",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 21,
                    FunctionName = "Function_Percent1",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 22,
                    FunctionName = "Function_Percent2",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 23,
                    FunctionName = "Function_PlusMinus1",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 24,
                    FunctionName = "Function_PlusMinus2",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 25,
                    FunctionName = "Function_InstantCancel",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 26,
                    FunctionName = "Function_Cancel",
                    MacroAllowed = false
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 27,
                    FunctionName = "Function_ReceiptCancel",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 28,
                    FunctionName = "Function_Return",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 29,
                    FunctionName = "Function_DepartmentShift",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 30,
                    FunctionName = "Function_DepartmentFixedKey",
                    MacroAllowed = false
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 31,
                    FunctionName = "Function_PluFixedKey",
                    MacroAllowed = false
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 32,
                    FunctionName = "Function_PluKey",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 33,
                    FunctionName = "Function_Price",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 34,
                    FunctionName = "Function_PluLevel1",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 35,
                    FunctionName = "Function_PluLevel2",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 36,
                    FunctionName = "Function_PluLevel3",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 37,
                    FunctionName = "Function_KeyLevelChange",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 38,
                    FunctionName = "Function_Price1",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 39,
                    FunctionName = "Function_Price2",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 40,
                    FunctionName = "Function_Price3",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 41,
                    FunctionName = "Function_PriceChange",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 42,
                    FunctionName = "Function_EAN",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 43,
                    FunctionName = "Function_AddPlu",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 44,
                    FunctionName = "Function_PriceQuery",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 45,
                    FunctionName = "Function_Pint1",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 46,
                    FunctionName = "Function_Pint2",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 47,
                    FunctionName = "Function_Pint3",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 48,
                    FunctionName = "Function_Pint4",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 49,
                    FunctionName = "Function_Pint5",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 50,
                    FunctionName = "Function_PartialReceipt",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 54,
                    FunctionName = "Function_000",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 55,
                    FunctionName = "Function_TableNumber",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 56,
                    FunctionName = "Function_GuestNumber",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 57,
                    FunctionName = "Function_SecondTableNumber",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 58,
                    FunctionName = "Function_NewBalance",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 59,
                    FunctionName = "Function_CancelAfterBalance",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 60,
                    FunctionName = "Function_PartialInvoice",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 61,
                    FunctionName = "Function_TableSplit",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 62,
                    FunctionName = "Function_TableGather",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 63,
                    FunctionName = "Function_TableChange",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 65,
                    FunctionName = "Function_ClerkTableChange",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 66,
                    FunctionName = "Function_TableNumber_NewBalance",
                    MacroAllowed = false
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 67,
                    FunctionName = "Function_Pub",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 68,
                    FunctionName = "Function_Outside",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 70,
                    FunctionName = "Function_EqualPayment",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 71,
                    FunctionName = "Function_CookingMessage",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 72,
                    FunctionName = "Function_ExtraInvoice",
                    MacroAllowed = true
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 73,
                    FunctionName = "Function_ReceiptOnOff",
                    MacroAllowed = false
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 75,
                    FunctionName = "Function_ReceiptEntertainmentExpenses",
                    MacroAllowed = true
                },
                 new FunctionDTO()
                {
                    ExternalFunctionCode = 76,
                    FunctionName = "Function_ChangePaymentTypeForTableInvoice",
                    MacroAllowed = true
                },
                 new FunctionDTO()
                {
                    ExternalFunctionCode = 77,
                    FunctionName = "Function_BottleReturn",
                    MacroAllowed = false
                },
                new FunctionDTO()
                {
                    ExternalFunctionCode = 78,
                    FunctionName = "Function_Memo",
                    MacroAllowed = true
                },
                 new FunctionDTO()
                {
                    ExternalFunctionCode = 79,
                    FunctionName = "Function_ExternalInvoicePrint",
                    MacroAllowed = true
                },
                 new FunctionDTO()
                {
                    ExternalFunctionCode = 81,
                    FunctionName = "Function_Function1",
                    MacroAllowed = false
                },
                  new FunctionDTO()
                {
                    ExternalFunctionCode = 82,
                    FunctionName = "Function_Function2",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 83,
                    FunctionName = "Function_Function3",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 84,
                    FunctionName = "Function_Function4",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode =85,
                    FunctionName = "Function_Function5",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 91,
                    FunctionName = "Function_PopUpList1",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 92,
                    FunctionName = "Function_PopUpList2",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 93,
                    FunctionName = "Function_PopUpList3",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 94,
                    FunctionName = "Function_PopUpList4",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 95,
                    FunctionName = "Function_PopUpList5",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 101,
                    FunctionName = "Function_PopUpPlu1",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 102,
                    FunctionName = "Function_PopUpPlu2",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 103,
                    FunctionName = "Function_PopUpPlu3",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 104,
                    FunctionName = "Function_PopUpPlu4",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 105,
                    FunctionName = "Function_PopUpPlu5",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 106,
                    FunctionName = "Function_PopUpPlu6",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 107,
                    FunctionName = "Function_PopUpPlu7",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 108,
                    FunctionName = "Function_PopUpPlu8",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 109,
                    FunctionName = "Function_PopUpPlu9",
                    MacroAllowed = false
                },
                   new FunctionDTO()
                {
                    ExternalFunctionCode = 110,
                    FunctionName = "Function_PopUpPlu10",
                    MacroAllowed = false
                }
            };
            // Every entry's internal code is its external code plus 18, the same offset the
            // register uses for the first explicitly numbered entries (ClerkNumber 1 gives 19,
            // NoSale 2 gives 20).
            foreach (var function in result)
            {
                // Worked examples: Coupon 6 becomes 24, PopUpPlu10 110 becomes 128, and the first
                // entry's 0 becomes 18, so internal codes run from 18 to 128 with the same gaps as
                // the external codes.
                function.InternalFunctionCode = function.ExternalFunctionCode + 18;
            }
            return result;
        }

        /// <summary>
        /// Returns the RAM allocation stored on the register by loading the structured
        /// configuration file and decoding it with GetRamAllocationFromFile.
        /// </summary>
        private ECRRamAllocationDTO GetActualRamAllocation()
        {

            var f = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.StructuredFile);
            return GetRamAllocationFromFile(f);
        }

        /// <summary>
        /// Turns the check digit setting into the stored flag, which is inverted relative to the
        /// enum name: Without gives 1 and With gives 0.
        /// </summary>
        private int BarcodeCheckDigitToInteger(WithWithout pCheckDigit)
        {
            switch (pCheckDigit)
            {
                case WithWithout.Without:
                    return 1;
                case WithWithout.With:
                    return 0;

                default:
                    // Any other value, for example an integer cast to WithWithout that matches no
                    // member, throws ArgumentOutOfRangeException naming the parameter.
                    throw new ArgumentOutOfRangeException("pCheckDigit");
            }

        }

        /// <summary>
        /// Converts a barcode prefix in the range 2 to 6 into a zero-based index by subtracting 2,
        /// e.g. prefix 5 becomes 3.
        /// </summary>
        private int PrefixToInternalprefix(int pPrefix)
        {
            switch (pPrefix)
            {
                case 2:
                    return 0;
                case 3:
                    return 1;
                case 4:
                    return 2;
                case 5:
                    return 3;
                case 6:
                    return 4;

                // Anything outside 2 to 6 maps to 0, the same index as prefix 2, so an invalid
                // prefix is stored as 2 without an error.
                default:
                    return 0;
            }

        }
        /// <summary>
        /// Inverse of PrefixToInternalprefix: adds 2 to an index in the range 0 to 4, e.g. 3
        /// becomes 5.
        /// </summary>
        private int InternalprefixToPrefix(int pPrefixAsNumber)
        {
            switch (pPrefixAsNumber)
            {
                case 0:
                    return 2;
                case 1:
                    return 3;
                case 2:
                    return 4;
                case 3:
                    return 5;
                case 4:
                    return 6;
                // An unknown index falls back to prefix 2. Together with the default above, an
                // out-of-range prefix such as 9 goes 9 to 0 and back to 2.
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Reads the PLU addresses used by the clerk report from the RAM information file and
        /// passes each one, with the configuration's PLU list, to SetClerkReport.
        /// </summary>
        private void ReadClerkReportPlus(CashregisterPluConfiguration pConfig)
        {
            List<long> addresses = new List<long>();
            var f = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.RamInformation);
            // The table of clerk report addresses starts at 0x0421 in the RAM information file.
            f.SetBytePointerPosition(0x0421);

            // i runs from 0 to 98 inclusive, so 99 addresses of 8 bytes are read. The pointer is
            // not repositioned between reads, so the fields are taken as consecutive and cover 792
            // bytes, from 0x0421 through 0x0738.
            for (int i = 0; i <= 98; i++)
            {
                var address = f.ReadBytesAsNumber(8);
                addresses.Add(address);

            }
            // All 99 values are collected before any is applied, so reading the file is finished
            // before SetClerkReport runs.
            foreach (var a in addresses)
            {
                var address = (int)a;
                // Each address is applied in file order with the same PLU list; nothing here
                // filters zeros or repeated addresses.
                SetClerkReport(address, pConfig.Plus);
            }

        }



        /// <summary>
        /// Reads the 46 department key slots from the structured file. Each slot pairs a hardware
        /// key code with a department ID, and the method returns one KeyboardKey for each slot
        /// whose code could be mapped.
        /// </summary>
        private KeyMap ReadDepartmentKeys(CashRegister pRegister)
        {
            ECRBinaryFile f = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.StructuredFile);
            var result = new KeyMap();
            // pos runs from 0 to 45. The code bytes lie at 0xA9 through 0xD6, and the matching IDs
            // lie in a parallel table 100 bytes later, starting at 0x10D.
            for (int pos = 0; pos <= 45; pos++)
            {
                try
                {
                    var key = new KeyboardKey();
                    // The position is set explicitly for each slot because the loop also reads
                    // from the ID table, which moves the pointer.
                    f.SetBytePointerPosition(0xA9 + pos);
                    // One BCD byte holds the hardware key code, so byte 0x37 reads as 37 and the
                    // range is 0 to 99.
                    var x = (int)f.ReadBytesAsNumber(1, DataFormat.BinaryCodedDecimal);
                    // Only the Hub keyboard type uses the hub tables here. Every other type falls
                    // through to the flat mapping, which is the opposite default from GetPluKeys.
                    if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == Common_Journal.General.Enumerals.KeyboardKeyType.Hub)
                    {
                        //hub
                        key.KeyNumber = HardwareKeyMappingNumberTokeyNumberHub(x);
                        // Coordinates come from the key number, not the raw hardware code, so the
                        // hardware code lookup must succeed first. If it throws, the catch below
                        // drops the slot.
                        key.CoordX = KeyNumberToCoordXHub(key.KeyNumber);
                        key.CoordY = KeyNumberToCoordYHub(key.KeyNumber); ;
                    }
                    else
                    {
                        key.KeyNumber = HardwareKeyMappingNumberTokeyNumberFlat(x);
                        key.CoordX = KeyNumberToCoordXFlat(key.KeyNumber);
                        key.CoordY = KeyNumberToCoordYFlat(key.KeyNumber); ;
                    }

                    // The department ID for the same slot comes from the parallel table, read with
                    // ReadBytesAsNumber's default width and format.
                    f.SetBytePointerPosition(0x10D + pos);
                    var deptID = f.ReadBytesAsNumber();
                    // Only DepartmentID is filled in; the key refers to the department by ID
                    // alone.
                    key.Department = new Department()
                    {
                        DepartmentID = deptID
                    };
                    result.Add(key);

                }
                catch (Exception ex)
                {
                    // Any failure in a slot, such as a hardware code missing from the hub table,
                    // is logged as a warning and the slot is left out. The map can therefore hold
                    // fewer than 46 keys and does not record which slot each key came from.
                    Log.Warn(ex);
                    continue;
                }

            }


            return result;

        }
        /// <summary>
        /// Reverse lookup: scans mKeyNumberToHardwareKeyMappingTable for an entry whose value
        /// equals the hardware code and returns that entry's key number. The scan is linear for
        /// each call, and if several entries share the value, the first one enumerated wins.
        /// </summary>
        private int HardwareKeyMappingNumberTokeyNumberHub(int pHardwareKeyNumber)
        {
            foreach (KeyValuePair<int, int> kvp in mKeyNumberToHardwareKeyMappingTable)
            {
                if (kvp.Value == pHardwareKeyNumber)
                {
                    return kvp.Key;
                }
            }
            // When no entry matches, a plain Exception is thrown. The readers in this file catch
            // it and skip that key.
            throw new Exception("unknown hardwarekeyID: " + pHardwareKeyNumber);
        }



        /// <summary>
        /// Reads up to 100 PLU keys: a hardware code for each slot from the code table at 0x0171,
        /// then three PLU IDs for each key from the 24-byte records at 0x1D5.
        /// </summary>
        private KeyMap GetPluKeys(CashRegister pRegister)
        {
            var result = new KeyMap();
            ECRBinaryFile f = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.StructuredFile);
            f.SetBytePointerPosition(0x1D5);

            int pos = 0;
            var keySlots = new List<int>();
            // iterator runs from 0 to 99, giving 100 slots. The code table covers 0x0171 through
            // 0x01D4 and ends exactly where the PLU block begins, since 0x171 + 100 = 0x1D5.
            for (int iterator = 0; iterator <= 99; iterator++)
            {

                // pos advances once per slot, whether the key was added or skipped, so every
                // pass reads the next code byte.
                f.SetBytePointerPosition(0x0171 + pos);
                var key = new KeyboardKey();
                // The code byte is read outside the try, so a failed read is not caught here and
                // ends the whole method.
                var x = (int)f.ReadBytesAsNumber(1, DataFormat.BinaryCodedDecimal);
               
                
                try
                {
                    // The test here is for Flat, so every keyboard type other than Flat, not only
                    // Hub, uses the hub tables.
                    if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == Common_Journal.General.Enumerals.KeyboardKeyType.Flat)
                    {
                        key.KeyNumber = HardwareKeyMappingNumberTokeyNumberFlat(x);
                        key.CoordX = KeyNumberToCoordXFlat(key.KeyNumber);
                        key.CoordY = KeyNumberToCoordYFlat(key.KeyNumber); ;
                    }
                    else
                    {
                        key.KeyNumber = HardwareKeyMappingNumberTokeyNumberHub(x);
                        key.CoordX = KeyNumberToCoordXHub(key.KeyNumber);
                        key.CoordY = KeyNumberToCoordYHub(key.KeyNumber); ;

                    }

                }
                catch (Exception ex)
                {
                    // An unmappable code is logged and its slot skipped. The slot is never added
                    // to keySlots, so no PLU IDs are read for it.
                    Log.Warn(ex);
                    pos++;
                    continue;
                }
                // keySlots and result are appended in the same step, so the n-th recorded slot
                // belongs to the n-th added key.
                keySlots.Add(pos);
                result.Add(key);
                pos++;

            }

            //read pluid
            int keyIteration = 0;
            // The PLU block is indexed by the key's slot in the code table, which is kept for each
            // added key, so skipped slots do not shift later keys.
            foreach (KeyboardKey key in result)
            {
                if (key.KeyNumber == 110)
                {
                    Console.WriteLine("bla");
                }
                // For example, the key in the third slot (slot 2) starts at 0x1D5 + 48 = 0x205. Its
                // level 2 PLU is at 0x20D and its level 3 PLU at 0x215.
                int offset = 0x1D5 + keySlots[keyIteration] * 24;
                // Each slot's record is 24 bytes: three consecutive 8-byte PLU IDs, one for each
                // PLU level. The 100 records span 0x1D5 through 0xB34.
                f.SetBytePointerPosition(offset);
                // i selects the PLU level, and the pointer is set for each of the three fields
                // rather than relying on the previous read.
                for (int i = 0; i <= 2; i++)
                {
                    var plu = new PluDTO();
                    int offsetForIteration = offset + (8 * i);
                    f.SetBytePointerPosition(offsetForIteration);
                    // PLU IDs are plain 8-byte numbers, unlike the one-byte BCD key codes.
                    plu.PluID = f.ReadBytesAsNumber(8, DataFormat.Normal);
                    if (i == 0)
                    {
                        // Level 1 goes to Plu and levels 2 and 3 to PluLevel2 and PluLevel3. A
                        // PluDTO is created even when the stored ID is zero.
                        key.Plu = plu;
                    }
                    else if (i == 1)
                    {
                        key.PluLevel2 = plu;
                    }
                    else if (i == 2)
                    {
                        key.PluLevel3 = plu;
                    }
                }
                // keyIteration advances once per key so it stays in step with keySlots. This works
                // only as long as KeyMap enumerates keys in the order they were added.
                keyIteration++;

            }

            return result;
        }

        /// <summary>
        /// Chooses the function key reader from the register model's keyboard type: Hub reads the
        /// hub layout and any other type reads the flat layout. Both start at offset 0x29 of the
        /// structured file.
        /// </summary>
        private KeyMap ReadKeyDefinitions(CashRegister pRegister)
        {
            var keyType = pRegister.CashregisterModel.KeyboardType.KeyboardKeyType;
            if (keyType == Common_Journal.General.Enumerals.KeyboardKeyType.Hub)
            {
                return ReadKeyDefinitionsHub();
            }
            else
            {
                return ReadKeyDefinitionsFlat();
            }
        }

        /// <summary>
        /// Reads 119 function code bytes, from 0x29 through 0x9F, and attaches each one to the hub
        /// key found at that byte's position.
        /// </summary>
        private KeyMap ReadKeyDefinitionsHub()
        {
            ECRBinaryFile f = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.StructuredFile);
            f.SetBytePointerPosition(0x29);
            var result = new KeyMap();

            // iterator runs from 0 to 118, and each pass reads one byte without repositioning, so
            // the position index equals the byte offset from 0x29.
            for (int iterator = 0; iterator <= 118; iterator++)
            {
                // The byte is read before the position is checked, so a position with no key still
                // consumes its byte and later positions stay aligned with their bytes.
                var associatedFunctionInternalCode = (int)f.ReadBytesAsNumber(1, DataFormat.BinaryCodedDecimal);
                int keyNumber;
                try
                {
                    // Positions missing from mKeyNumberToPositionMappingTable are logged as
                    // warnings and skipped, and no key is created for them.
                    keyNumber = PositionToKeyNumber(iterator);
                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                    continue;
                }
                var functionKey = new KeyboardKey();
                // Only the internal code is filled in; the function's name, external code and
                // macro flag are left at their defaults here.
                functionKey.Function = new FunctionDTO();
                functionKey.Function.InternalFunctionCode = associatedFunctionInternalCode;

                try
                {
                    functionKey.CoordX = KeyNumberToCoordXHub(keyNumber);
                    functionKey.CoordY = KeyNumberToCoordYHub(keyNumber);
                }
                catch (Exception e1)
                {
                    // A coordinate failure, unlike a missing position, is logged as an error and
                    // rethrown. This abandons the whole read, and the caller gets no partial map.
                    Log.Error(e1);
                    throw;
                }
                functionKey.KeyNumber = keyNumber;
                result.Add(functionKey);


            }

            return result;
        }

        /// <summary>
        /// Reverse lookup of a position in mKeyNumberToPositionMappingTable that returns the first
        /// key number mapped to it. If nothing matches, it throws a plain Exception, which
        /// ReadKeyDefinitionsHub catches to skip that position.
        /// </summary>
        private int PositionToKeyNumber(int pPosition)
        {
            foreach (KeyValuePair<int, int> kvp in mKeyNumberToPositionMappingTable)
            {
                if (kvp.Value == pPosition)
                {
                    return kvp.Key;
                }
            }
            throw new Exception("Position unknown: " + pPosition);
        }

        /// <summary>
        /// Reads flat-keyboard function codes stored as rows of 16 bytes, each row holding 15 key
        /// bytes followed by one filler byte.
        /// </summary>
        private KeyMap ReadKeyDefinitionsFlat()
        {
            ECRBinaryFile f = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.StructuredFile);
            f.SetBytePointerPosition(0x29);
            var result = new KeyMap();
            int horizontalCounter = 0;
            int keyNumber = 0;
            // The 127 passes consume 127 bytes, from 0x29 through 0xA7. Filler bytes fall on
            // passes 16, 32 and so on up to 112, seven in all, which leaves 120 keys numbered 1 to
            // 120.
            for (int iterator = 0; iterator <= 126; iterator++)
            {
                try
                {

                    // The counter is incremented before the test, so the first 15 passes of each
                    // row are keys and the 16th is the filler.
                    horizontalCounter++;
                    if (horizontalCounter % 16 == 0)
                    {
                        horizontalCounter = 0;
                        // The filler byte is consumed without creating a key. The continue also
                        // skips the keyNumber increment, so key numbers stay contiguous across
                        // rows.
                        f.NextByte();
                        continue;
                    }
                    // keyNumber counts only real keys. For example, the 17th byte (offset 0x39,
                    // the first of the second row) becomes key 16.
                    keyNumber++;
                    var keyCode = keyNumber;
                   
                    var associatedFunctionInternalCode = (int)f.ReadBytesAsNumber(1, DataFormat.BinaryCodedDecimal);
                    var functionKey = new KeyboardKey();
                    functionKey.Function = new FunctionDTO();
                    functionKey.Function.InternalFunctionCode = associatedFunctionInternalCode;
                    // Coordinates come from the flat helpers below, so key 16 lands in row 2 at
                    // column 15.
                    functionKey.CoordX = KeyNumberToCoordXFlat(keyCode);
                    functionKey.CoordY = KeyNumberToCoordYFlat(keyCode);
                    functionKey.KeyNumber = keyCode;  
                    result.Add(functionKey);

                }
                catch (Exception ex)
                {
                    // A failure is logged and the loop continues. keyNumber has already advanced,
                    // so that key's number is left unused and later keys keep their numbers.
                    Log.Error(ex);
                }

            }
            return result;
        }

        /// <summary>
        /// Returns the row for a flat key number, with 15 keys per row: 1 to 15 is row 1, 16 to 30
        /// is row 2, up to 91 to 105 in row 7, and 106 or more in row 8. Zero and negative numbers
        /// also give row 1, and there is no upper bound, so 200 gives row 8.
        /// </summary>
        private int KeyNumberToCoordYFlat(int pKeyNumber)
        {
            if (pKeyNumber < 16)
            {
                return 1;
            }
            else if (pKeyNumber < 31)
            {
                return 2;
            }
            else if (pKeyNumber < 46)
            {
                return 3;
            }
            else if (pKeyNumber < 61)
            {
                return 4;
            }
            else if (pKeyNumber < 76)
            {
                return 5;
            }
            else if (pKeyNumber < 91)
            {
                return 6;
            }
            else if (pKeyNumber < 106)
            {
                return 7;
            }
            else
            {
                return 8;
            }



        }

        /// <summary>
        /// Returns the column for a flat key number, counted from the right so that each row runs
        /// from column 15 down to column 1.
        /// </summary>
        private int KeyNumberToCoordXFlat(int pKeyNumber)
        {
            // Worked values: key 1 gives 15, key 15 gives 15 - 14 = 1 and key 16 starts the next
            // row at 15 again. Key 0 gives 16, because in C# the remainder of -1 by 15 is -1.
            return 15 - ((pKeyNumber - 1) % 15);
        }
    }


}
