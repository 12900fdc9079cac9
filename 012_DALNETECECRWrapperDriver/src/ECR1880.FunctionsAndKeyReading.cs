/*
 * Reads parts of a cash register's configuration out of its binary files and turns them into DTOs:
 * a table of register functions, the values handed to SetClerkReport, department keys, and PLU
 * keys with their three PLU levels. Department and PLU keys take their hardware key numbers from
 * the department file and map them to layout key numbers and coordinates with either the Hub or
 * the Flat helpers, depending on the register's keyboard type. A key whose mapping throws is
 * logged as a warning and left out of the result. PLU keys are read in two passes: first the keys
 * are mapped, then the PLU blocks are read for the slots whose keys survived.
 */
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System;
using System.Collections.Generic;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1880 : AECRWrapper
    {

        /// <summary>
        /// Builds the function catalogue for this register model. Each entry pairs an external
        /// function code with a name key and a MacroAllowed flag, and the internal code is derived
        /// from the external one afterwards.
        /// </summary>
        private List<FunctionDTO> GetFunctions()
        {
            // The external codes rise but leave gaps (no 19, 20, 51 to 53, 64, 69, 74 or 80), so
            // list position cannot be used to find a code. InternalFunctionCode is written here
            // only for the first entries; the loop below overwrites it on every entry.
            List<FunctionDTO> lFunctions = new List<FunctionDTO>
            {
                new FunctionDTO{ InternalFunctionCode = 0, ExternalFunctionCode = 0, FunctionName = "Function_NoFunction"                            , MacroAllowed = false},
                new FunctionDTO{ InternalFunctionCode = 19, ExternalFunctionCode = 1, FunctionName = "Function_ClerkNumber"                           , MacroAllowed = true},
                new FunctionDTO{ InternalFunctionCode = 20, ExternalFunctionCode = 2, FunctionName = "Function_NoSale"                                , MacroAllowed = true},
                new FunctionDTO{ InternalFunctionCode = 21, ExternalFunctionCode = 3, FunctionName = "Function_x/time"                                , MacroAllowed = true},
                new FunctionDTO{ InternalFunctionCode = 22, ExternalFunctionCode = 4, FunctionName = "Function_Check"                                 , MacroAllowed = true},
                new FunctionDTO{ InternalFunctionCode = 23, ExternalFunctionCode = 5, FunctionName = "Function_Card"                                  , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 6, FunctionName = "Function_Coupon"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 7, FunctionName = "Function_Credit1"                               , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 8, FunctionName = "Function_Credit2"                               , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 9, FunctionName = "Function_Credit3"                               , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 10, FunctionName = "Function_Credit4"                               , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 11, FunctionName = "Function_Credit5"                               , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 12, FunctionName = "Function_Currency"                              , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 13, FunctionName = "Function_Offert"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 14, FunctionName = "Function_Tip"                                   , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 15, FunctionName = "Function_Payin"                                 , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 16, FunctionName = "Function_Payout"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 17, FunctionName = "Function_RA_Loan"                               , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 18, FunctionName = "Function_PO_Pickup"                             , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 21, FunctionName = "Function_Percent1"                              , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 22, FunctionName = "Function_Percent2"                              , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 23, FunctionName = "Function_PlusMinus1"                            , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 24, FunctionName = "Function_PlusMinus2"                            , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 25, FunctionName = "Function_InstantCancel"                         , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 26, FunctionName = "Function_Cancel"                                , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 27, FunctionName = "Function_ReceiptCancel"                         , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 28, FunctionName = "Function_Return"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 29, FunctionName = "Function_DepartmentShift"                       , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 30, FunctionName = "Function_DepartmentFixedKey"                    , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 31, FunctionName = "Function_PluFixedKey"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 32, FunctionName = "Function_PluKey"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 33, FunctionName = "Function_Price"                                 , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 34, FunctionName = "Function_PluLevel1"                             , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 35, FunctionName = "Function_PluLevel2"                             , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 36, FunctionName = "Function_PluLevel3"                             , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 37, FunctionName = "Function_KeyLevelChange"                        , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 38, FunctionName = "Function_Price1"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 39, FunctionName = "Function_Price2"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 40, FunctionName = "Function_Price3"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 41, FunctionName = "Function_PriceChange"                           , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 42, FunctionName = "Function_EAN"                                   , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 43, FunctionName = "Function_AddPlu"                                , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 44, FunctionName = "Function_PriceQuery"                            , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 45, FunctionName = "Function_Pint1"                                 , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 46, FunctionName = "Function_Pint2"                                 , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 47, FunctionName = "Function_Pint3"                                 , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 48, FunctionName = "Function_Pint4"                                 , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 49, FunctionName = "Function_Pint5"                                 , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 50, FunctionName = "Function_PartialReceipt"                        , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 54, FunctionName = "Function_000"                                   , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 55, FunctionName = "Function_TableNumber"                           , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 56, FunctionName = "Function_GuestNumber"                           , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 57, FunctionName = "Function_SecondTableNumber"                     , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 58, FunctionName = "Function_NewBalance"                            , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 59, FunctionName = "Function_CancelAfterBalance"                    , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 60, FunctionName = "Function_PartialInvoice"                        , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 61, FunctionName = "Function_TableSplit"                            , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 62, FunctionName = "Function_TableGather"                           , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 63, FunctionName = "Function_TableChange"                           , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 65, FunctionName = "Function_ClerkTableChange"                      , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 66, FunctionName = "Function_TableNumber_NewBalance"                , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 67, FunctionName = "Function_Pub"                                   , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 68, FunctionName = "Function_Outside"                               , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 70, FunctionName = "Function_EqualPayment"                          , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 71, FunctionName = "Function_CookingMessage"                        , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 72, FunctionName = "Function_ExtraInvoice"                          , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 73, FunctionName = "Function_ReceiptOnOff"                          , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 75, FunctionName = "Function_ReceiptEntertainmentExpenses"          , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 76, FunctionName = "Function_ChangePaymentTypeForTableInvoice"      , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 77, FunctionName = "Function_BottleReturn"                          , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 78, FunctionName = "Function_Memo"                                  , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 79, FunctionName = "Function_ExternalInvoicePrint"                  , MacroAllowed = true},
                new FunctionDTO{                            ExternalFunctionCode = 81, FunctionName = "Function_Function1"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 82, FunctionName = "Function_Function2"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 83, FunctionName = "Function_Function3"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 84, FunctionName = "Function_Function4"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 85, FunctionName = "Function_Function5"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 86, FunctionName = "Function_Function6"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 87, FunctionName = "Function_Function7"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 88, FunctionName = "Function_Function8"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 89, FunctionName = "Function_Function9"                             , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 90, FunctionName = "Function_Function10"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 91, FunctionName = "Function_PopUpList1"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 92, FunctionName = "Function_PopUpList2"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 93, FunctionName = "Function_PopUpList3"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 94, FunctionName = "Function_PopUpList4"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 95, FunctionName = "Function_PopUpList5"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 96, FunctionName = "Function_PopUpList6"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 97, FunctionName = "Function_PopUpList7"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 98, FunctionName = "Function_PopUpList8"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 99, FunctionName = "Function_PopUpList9"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 100, FunctionName = "Function_PopUpList10"                          , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 101, FunctionName = "Function_PopUpPlu1"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 102, FunctionName = "Function_PopUpPlu2"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 103, FunctionName = "Function_PopUpPlu3"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 104, FunctionName = "Function_PopUpPlu4"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 105, FunctionName = "Function_PopUpPlu5"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 106, FunctionName = "Function_PopUpPlu6"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 107, FunctionName = "Function_PopUpPlu7"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 108, FunctionName = "Function_PopUpPlu8"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 109, FunctionName = "Function_PopUpPlu9"                            , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 110, FunctionName = "Function_PopUpPlu10"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 111, FunctionName = "Function_PopUpPlu11"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 112, FunctionName = "Function_PopUpPlu12"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 113, FunctionName = "Function_PopUpPlu13"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 114, FunctionName = "Function_PopUpPlu14"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 115, FunctionName = "Function_PopUpPlu15"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 116, FunctionName = "Function_PopUpPlu16"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 117, FunctionName = "Function_PopUpPlu17"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 118, FunctionName = "Function_PopUpPlu18"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 119, FunctionName = "Function_PopUpPlu19"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 120, FunctionName = "Function_PopUpPlu20"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 121, FunctionName = "Function_PopUpPlu21"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 122, FunctionName = "Function_PopUpPlu22"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 123, FunctionName = "Function_PopUpPlu23"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 124, FunctionName = "Function_PopUpPlu24"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 125, FunctionName = "Function_PopUpPlu25"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 126, FunctionName = "Function_PopUpPlu26"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 127, FunctionName = "Function_PopUpPlu27"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 128, FunctionName = "Function_PopUpPlu28"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 129, FunctionName = "Function_PopUpPlu29"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 130, FunctionName = "Function_PopUpPlu30"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 131, FunctionName = "Function_PopUpPlu31"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 132, FunctionName = "Function_PopUpPlu32"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 133, FunctionName = "Function_PopUpPlu33"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 134, FunctionName = "Function_PopUpPlu34"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 135, FunctionName = "Function_PopUpPlu35"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 136, FunctionName = "Function_PopUpPlu36"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 137, FunctionName = "Function_PopUpPlu37"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 138, FunctionName = "Function_PopUpPlu38"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 139, FunctionName = "Function_PopUpPlu39"                           , MacroAllowed = false},
                new FunctionDTO{                            ExternalFunctionCode = 140, FunctionName = "Function_PopUpPlu40"                           , MacroAllowed = false}
            };

            // Every entry, including those that already got an internal code in the initializer,
            // is given the same fixed offset. The stored internal codes therefore always follow
            // the external ones with no gaps of their own.
            foreach (var function in lFunctions)
            {
                // Worked values: external 1 gives 19, which matches the initializer. External 26
                // gives 44 and external 140 gives 158. The first entry's internal value of 0 is
                // replaced by 0 + 18 = 18.
                function.InternalFunctionCode = function.ExternalFunctionCode + 18;
            }

            // The list and its DTOs are created anew on each call, so a caller that changes them
            // does not affect the result of a later call.
            return lFunctions;
        }

        /// <summary>
        /// Reads 99 numbers from the ECR binary file and passes each one, cast to int, to
        /// SetClerkReport together with the PLU collection of pConfig. Every number is read before
        /// any of them is applied.
        /// </summary>
        private void ReadClerkReportPlus(CashregisterPluConfiguration pConfig)
        {
            // Because every number is collected first, an exception during a read ends the method
            // before SetClerkReport is called at all, so no partial set of values is applied.
            List<long> list = new List<long>();
            ECRBinaryFile binaryFile = GetBinaryFile(MiriRex.Enum.SoftwareSwitches.ECRConfigurationFileType.ECRECRBin, false);
            // The reads start at byte offset 1057. No position is set inside the loop, so the
            // later values come from where each read leaves the pointer.
            binaryFile.SetBytePointerPosition(1057);

            // The count is fixed at 99 and does not depend on the file or on pConfig. At 8 bytes
            // per value the entries cover 792 bytes if each read advances by its width, which
            // places them at offsets 1057 to 1848.
            for (int index = 0; index < 99; index++)
            {
                // Each value is 8 bytes, most significant byte first. For example, the bytes 00 00
                // 00 00 00 00 01 2C give 300.
                long value = binaryFile.ReadBytesAsNumber(8, DataFormat.BigEndian, true);
                list.Add(value);
            }

            // pConfig is first dereferenced here, after all the reads, so a null pConfig fails
            // only once the file has been read.
            foreach (long item in list)
            {
                // Every value is passed on, including zero and repeated values, since nothing
                // filters them. In an unchecked context the cast to int keeps only the low 32
                // bits, so a value above int.MaxValue arrives changed.
                SetClerkReport((int)item, pConfig.Plus);
            }
        }

        /// <summary>
        /// Builds one KeyboardKey per department key slot, up to the maximum given by the layout
        /// metadata. Each key gets a hardware key number mapped to a layout key number and
        /// coordinates, and a Department that carries only its ID. Slots whose processing throws
        /// are skipped, so the list can be shorter than the slot count, and list positions then no
        /// longer match slot indexes.
        /// </summary>
        private List<KeyboardKey> ReadDepartmentKeys(CashRegister pRegister)
        {
            // The layout metadata for this register sets how many slots are read. A value of zero
            // or less skips the loop and returns an empty list.
            int keys = GetKeyboardLayoutMetadata(pRegister).MaxNumberDepartmentKeys;
            // Department keys and PLU keys both come from the department file. GetPluKeys reads
            // the same file at other offsets.
            ECRBinaryFile binaryFile = GetBinaryFile(MiriRex.Enum.SoftwareSwitches.ECRConfigurationFileType.ECRDepBin, false);
            List<KeyboardKey> departmentKeys = new List<KeyboardKey>();

            // The slot index is the offset into two parallel byte tables: the hardware key number
            // at 169 + index and the department ID at 269 + index.
            for (int index = 0; index < keys; index++)
            {
                // Any exception inside this block is logged and drops only the current slot, and
                // the loop carries on with the next one. The key is added only at the end of the
                // block, so a failed slot never leaves a half-filled key behind.
                try
                {
                    KeyboardKey keyboardKey = new KeyboardKey();

                    //Lese Index für von Hardware vorgesehener Key
                    binaryFile.SetBytePointerPosition(169 + index);
                    // The hardware key number is one byte, so it lies between 0 and 255. For slot
                    // 5 it is read from offset 174.
                    int keyNumberHardware = (int)binaryFile.ReadBytesAsNumber(1, DataFormat.LittleEndian, true);

                    //Zuordnung Hardware auf DALNETEC-Key
                    if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Hub)
                    {
                        // The Hub reverse lookup throws for a hardware number that is not in the
                        // mapping table. The catch below then drops this slot.
                        keyboardKey.KeyNumber = HardwareKeyMappingNumberTokeyNumberHub(keyNumberHardware);
                        keyboardKey.CoordX = KeyNumberToCoordXHub(keyboardKey.KeyNumber);
                        keyboardKey.CoordY = KeyNumberToCoordYHub(keyboardKey.KeyNumber);
                    }
                    else
                    {
                        // Any keyboard type other than Hub takes the Flat mapping in this method.
                        keyboardKey.KeyNumber = HardwareKeyMappingNumberTokeyNumberFlat(keyNumberHardware);
                        keyboardKey.CoordX = KeyNumberToCoordXFlat(keyboardKey.KeyNumber);
                        keyboardKey.CoordY = KeyNumberToCoordYFlat(keyboardKey.KeyNumber);
                    }

                    //Lese die von DALNETEC geforderte Ablstiuetzung
                    binaryFile.SetBytePointerPosition(269 + index);
                    // The department ID is read at 269 + index with the reader's default width and
                    // byte order. For slot 5 that is offset 274.
                    long intdepid = binaryFile.ReadBytesAsNumber();
                    // Only DepartmentID is set on the new Department, so the other department data
                    // has to come from elsewhere.
                    keyboardKey.Department = new Department();
                    keyboardKey.Department.DepartmentID = intdepid;
                    departmentKeys.Add(keyboardKey);
                }
                catch (Exception _ex)
                {
                    // The exception is only logged and is not passed up to the caller. A mapping
                    // failure therefore shows up only as a missing key in the returned list.
                    Log.Warn(_ex);
                }
            }

            // The list keeps the order of the slots, with failed slots left out.
            return departmentKeys;
        }

        /// <summary>
        /// Reverse lookup in mKeyNumberToHardwareKeyMappingTable. The entries are scanned in
        /// enumeration order, and the method returns the Key of the first entry whose Value equals
        /// the hardware number.
        /// </summary>
        private int HardwareKeyMappingNumberTokeyNumberHub(int pHardwareKeyNumber)
        {
            // This is a linear scan, so each call costs up to one pass over the table. If two
            // entries share the same hardware value, the first one enumerated wins.
            foreach (var item in this.mKeyNumberToHardwareKeyMappingTable)
            {
                if (item.Value == pHardwareKeyNumber)
                {
                    return item.Key;
                }
            }

            // An unknown hardware number is reported by throwing rather than by returning a
            // default. ReadDepartmentKeys and GetPluKeys both catch this and skip the key.
            throw new Exception("unknown hardwarekeyID: " + pHardwareKeyNumber);
        }

        /// <summary>
        /// Reads up to 100 PLU key slots from the department file and returns the keys that map
        /// without error. Each returned key holds three PLU IDs for levels 1 to 3.
        /// </summary>
        private List<KeyboardKey> GetPluKeys(CashRegister pRegister)
        {
            List<KeyboardKey> lPluKeys = new List<KeyboardKey>();
            // lSlots runs in parallel with lPluKeys. Entry n is the file slot from which key n was
            // read, and the second pass needs it to find that key's PLU block.
            List<int> lSlots = new List<int>();

            ECRBinaryFile binaryFile = GetBinaryFile(MiriRex.Enum.SoftwareSwitches.ECRConfigurationFileType.ECRDepBin, false);
            // This position is replaced inside the loop before the first read, so the loop reads
            // from 369 + ikey and not from here.
            binaryFile.SetBytePointerPosition(469);

            int index = 0;
            // The hardware key table has one byte per slot at offsets 369 to 468. It ends directly
            // before offset 469, where the PLU blocks begin.
            for (int ikey = 0; ikey < 100; ikey++)
            {
                // The read position follows ikey, so a dropped key still moves it forward.
                int pos = 369 + ikey;
                binaryFile.SetBytePointerPosition(pos);
                var keyboardKey = new KeyboardKey();
                // This read is outside the try block, so a read failure is not caught here and
                // ends the whole method. Only mapping failures are skipped.
                int keyNumberHardware = (int)binaryFile.ReadBytesAsNumber(1, DataFormat.LittleEndian, true);

                try
                {
                    // Here any keyboard type other than Flat takes the Hub mapping.
                    if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat)
                    {
                        keyboardKey.KeyNumber = HardwareKeyMappingNumberTokeyNumberFlat(keyNumberHardware);
                        keyboardKey.CoordX = KeyNumberToCoordXFlat(keyboardKey.KeyNumber);
                        keyboardKey.CoordY = KeyNumberToCoordYFlat(keyboardKey.KeyNumber);
                    }
                    else
                    {
                        // The Hub lookup throws for a hardware number it does not know. The catch
                        // below turns that into a skipped slot.
                        keyboardKey.KeyNumber = HardwareKeyMappingNumberTokeyNumberHub(keyNumberHardware);
                        keyboardKey.CoordX = KeyNumberToCoordXHub(keyboardKey.KeyNumber);
                        keyboardKey.CoordY = KeyNumberToCoordYHub(keyboardKey.KeyNumber);
                    }
                }
                catch (Exception _ex)
                {
                    Log.Warn(_ex);
                    // continue skips the adds below, so a failed slot appears in neither lPluKeys
                    // nor lSlots, and the two lists stay the same length.
                    continue;
                }
                lPluKeys.Add(keyboardKey);
                // The key and its slot are added together, which keeps the two lists aligned by
                // position.
                lSlots.Add(ikey);
                index++;
            }

            // The PLU blocks are matched to keys by the slot recorded for each key in lSlots, so
            // they stay aligned when keys were dropped.
            int cnt = 0;
            // The second pass reads PLU IDs only for keys that survived mapping. cnt is their
            // position in lPluKeys and therefore also in lSlots.
            foreach (KeyboardKey item in lPluKeys)
            {
                // Each slot owns a 24-byte block, made of three 8-byte IDs. For example, slot 3
                // starts at 469 + 3 * 24 = 541, and slot 99 starts at 2845, so its last ID ends at
                // byte 2868.
                int basePosition = 469 + lSlots[cnt] * 24;
                // This position is set again for each level inside the inner loop, so the reads
                // depend only on basePosition2.
                binaryFile.SetBytePointerPosition(basePosition);

                //read all three plus
                for (int i = 0; i < 3; i++)
                {
                    PluDTO plu = new PluDTO();
                    // The level offsets are 0, 8 and 16. For slot 3 these are 541, 549 and 557.
                    int basePosition2 = basePosition + 8 * i;
                    binaryFile.SetBytePointerPosition(basePosition2);
                    // Like the clerk report values, each PLU ID is 8 bytes, most significant byte
                    // first. Zero and other values are stored as read, without any check.
                    plu.PluID = binaryFile.ReadBytesAsNumber(8, DataFormat.BigEndian, true);

                    // i selects the level. 0 becomes the key's main Plu, and 1 and 2 become
                    // PluLevel2 and PluLevel3. Each level gets its own new PluDTO, which carries
                    // only the ID.
                    if (i == 0)
                    {
                        item.Plu = plu;
                    }
                    if (i == 1)
                    {
                        item.PluLevel2 = plu;
                    }
                    if (i == 2)
                    {
                        item.PluLevel3 = plu;
                    }
                }
                // cnt has to advance once per key. Otherwise lSlots[cnt] would hand the next key
                // the block of the previous slot.
                cnt++;
            }

            // The returned keys are in ascending slot order, with unmapped slots left out. Each
            // key carries coordinates and three PLU IDs.
            return lPluKeys;
        }

        /// <summary>
        /// Picks the key-definition reader that matches the register's keyboard type.
        /// </summary>
        private KeyMap ReadKeyDefinitions(CashRegister pRegister)
        {
            // Only Hub gets the Hub reader. Every other type, Flat included, falls through to the
            // Flat reader.
            if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Hub)
            {
                return ReadKeyDefinitionsHub();
            }
            else
            {
                return ReadKeyDefinitionsFlat();
            }
        }
    }
}
