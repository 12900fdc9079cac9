/*
 * Helper members of the ECR1880 driver that move configuration between DTOs and the register's
 * fixed-layout binary files, and that translate key numbers, grid coordinates and function codes.
 * Most writers and readers first move the file's byte pointer to a fixed offset and then add or
 * read consecutive fixed-width fields, so the order of those calls sets the layout. The link PLU
 * table lives in 50 eight-byte slots from offset 657. Captions are placed by their index in
 * mCaptionMapping, and key lookups tie saved keyboard keys to the register's key definitions. Only
 * the logo writer and the link PLU appender call WriteFile; the other writers only change the file
 * object passed in.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Helper;
using System;
using System.Collections.Generic;
using System.Drawing;
using MiriRex.Enum.SoftwareSwitches;
using DALNETEC_ECRWrapper.Driver.Abstract;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1880 : AECRWrapper
    {
        /// <summary>
        /// Loads a bitmap, requires its exact size, and writes its converted bytes into the print
        /// header file when pHeader is true or into the print footer file otherwise. Returns the
        /// written file.
        /// </summary>
        private ECRBinaryConfigurationFile WriteLogo(string pFilename, int pTargetLengthX, int pTargetLengthY, bool pHeader = true)
        {
            // A null or empty path is rejected before any file or bitmap is touched.
            if (string.IsNullOrEmpty(pFilename))
            {
                throw new ArgumentException("filename of header not specified");
            }
            var lTargetLengthX = pTargetLengthX;
            var lTargetLengthY = pTargetLengthY;

            Bitmap lImage = new Bitmap(pFilename);
            // Width and height are checked separately but give the same message, which always
            // states the full expected size.
            if (lImage.Width != lTargetLengthX)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + lTargetLengthX + " * " + lTargetLengthY + ")");
            }
            if (lImage.Height != lTargetLengthY)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + lTargetLengthX + " * " + lTargetLengthY + ")");
            }

            // The target is chosen from the header or footer base file by pHeader; its full path
            // is used to construct the configuration file that receives the image.
            ECRBinaryConfigurationFile lBinary = new ECRBinaryConfigurationFile(pHeader ? ((ECRBinaryFile)this.GetBinaryFile(ECRConfigurationFileType.BaseFilePrintHeader, false)).File.FullName : ((ECRBinaryFile)this.GetBinaryFile(ECRConfigurationFileType.BaseFilePrintFooter, false)).File.FullName, true);
            // The bytes go through ReverseBits and then InvertByteArray, in that order, before
            // they are appended and saved.
            var lBitmapAsByteArray = ImageHelper.ConvertBitmapToByteArray(lImage);
            lBitmapAsByteArray = BinaryHelper.ReverseBits(lBitmapAsByteArray);
            lBitmapAsByteArray = BinaryHelper.InvertByteArray(lBitmapAsByteArray);

            lBinary.Add(lBitmapAsByteArray);
            lBinary.WriteFile();
            return lBinary;
        }

        private void ClearPluLinkTable(ECRBinaryFile pPRGModeFile)
        {
            // The range from 657 to 1057 spans 400 bytes, the size of the 50 eight-byte slots that
            // ReadLinkPluTable reads from offset 657.
            pPRGModeFile.ClearByteRange(657, 1057);
        }

        /// <summary>
        /// Returns the 1-based slot of pPluNumber in the link PLU table and appends it first if it
        /// is not there. ReturnIndexOfElement gives -1 for a miss, so adding 1 turns a miss into 0.
        /// For example, with table [100, 205] and PLU 205 the index is 1 and the result is 2.
        /// </summary>
        private int WriteToLinkPluTableIfNotExist(long pPluNumber, ECRBinaryFile pPRGModeFile)
        {
            var lLinkPluIndexTable = ReadLinkPluTable(pPRGModeFile);
            int lIndexPlulinktable = ReturnIndexOfElement(lLinkPluIndexTable, pPluNumber) + 1;
            if (lIndexPlulinktable != 0)
            {
                return lIndexPlulinktable;
            }
            return AppendToLinkPluTable(pPluNumber, pPRGModeFile);
        }

        /// <summary>
        /// Linear search that returns the 0-based position of the first equal value, or -1 when
        /// none matches or the sequence is empty.
        /// </summary>
        private int ReturnIndexOfElement(IEnumerable<long> pHaystack, long pNeedle)
        {
            int lTmpIndex = 0;
            foreach (var needle in pHaystack)
            {
                if (needle == pNeedle)
                {
                    return lTmpIndex;
                }
                lTmpIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Reads the table again, appends the PLU, rewrites the whole list from offset 657 and
        /// saves the file at once. The returned slot is 1-based. Throws when all 50 slots are
        /// taken.
        /// </summary>
        private int AppendToLinkPluTable(long pPluNumber, ECRBinaryFile pFile)
        {
            var linkPluTable = ReadLinkPluTable(pFile);
            // ReadLinkPluTable reads at most 50 slots, so a count of 50 means no free slot is
            // left.
            if (linkPluTable.Count >= 50)
            {
                throw new Exception("Link PLU table is full: " + pPluNumber);
            }
            linkPluTable.Add(pPluNumber);
            pFile.SetBytePointerPosition(657);
            pFile.Add(linkPluTable, 8, DataFormat.HEX);
            pFile.WriteFile();
            // Because the value was just appended, the search finds its new position, unless an
            // equal value was already in the list. In that case it returns the earlier slot.
            return ReturnIndexOfElement(linkPluTable, pPluNumber) + 1;
        }

        /// <summary>
        /// Reads all 50 eight-byte slots from offset 657 and keeps only the non-zero values, so an
        /// empty slot is any slot that reads as zero. Zero slots in the middle are dropped, which
        /// shifts the positions of later entries in the returned list.
        /// </summary>
        private List<long> ReadLinkPluTable(ECRBinaryFile pPRGModeFile)
        {
            var lFile = pPRGModeFile;
            lFile.SetBytePointerPosition(657);
            List<long> lLliLst = new List<long>();
            for (int i = 0; i < 50; i++)
            {
                // Each read moves the pointer forward by eight bytes, so the loop walks the slots
                // in order without seeking.
                var lValue = lFile.ReadBytesAsNumber(8, DataFormat.DEZ, true);
                if (lValue != 0)
                {
                    lLliLst.Add(lValue);
                }
            }
            return lLliLst;
        }

        private void WriteDummyPluGroupsECR1880(ECRBinaryFile pFile)
        {
            // Writes 99 fixed 18-byte name fields from wherever the file's byte pointer currently
            // stands. The caller must position the pointer first.
            for (int i = 0; i < 99; i++)
            {
                pFile.Add("DummyGroup", 18);
            }
        }

        /// <summary>
        /// Writes the department count at offset 0 and then one record per department from offset
        /// 0xB6. Each record holds, in order: an 18-byte name, a flag byte, the group ID, a 4-byte
        /// price, the normal and take-out tax IDs, and the two limit values. The order of the Add
        /// calls is the record layout.
        /// </summary>
        private ECRBinaryConfigurationFile WriteDepartments(CashregisterDepartmerntConfiguration pDepartmentConfiguration, ECRBinaryConfigurationFile pFile)
        {
            pFile.SetBytePointerPosition(0x0);
            pFile.Add(pDepartmentConfiguration.Departments.Count, DataFormat.BIN);

            pFile.SetBytePointerPosition(0xB6);
            for (int i = 0; i < pDepartmentConfiguration.Departments.Count; i++)
            {
                Department lDepartment = pDepartmentConfiguration.Departments[i];
                pFile.Add(lDepartment.Name, 18);
                // Flag byte: SetBit is called with index 0 for a normal department, index 1 for a
                // negative one and index 2 when Hash is Yes. All flags start cleared for every
                // record.
                byte lByte = 0;
                if (lDepartment.NormalSingle == NormalSingle.NormalDepartment)
                {
                    lByte = lByte.SetBit(0);
                }
                if (lDepartment.PositiveNegative == PositiveNegative.Negative)
                {
                    lByte = lByte.SetBit(1);
                }
                if (lDepartment.Hash == YesNo.Yes)
                {
                    lByte = lByte.SetBit(2);
                }
                pFile.Add(lByte);
                pFile.Add(lDepartment.DepartmentGroupID, DataFormat.DEZ);
                pFile.Add(lDepartment.Price, 4, DataFormat.HEX);
                pFile.Add(lDepartment.Taxrate.TaxID, DataFormat.DEZ);
                pFile.Add(lDepartment.TakeOutTaxrate.TaxID, DataFormat.DEZ);

                pFile.Add(lDepartment.HaloAsInt, DataFormat.DEZ);
                pFile.Add(lDepartment.LaloAsInt, DataFormat.DEZ);

            }
            return pFile;
        }

        private static ECRBinaryConfigurationFile WriteDepartmentGroups(CashregisterDepartmerntConfiguration pDepartmentConfiguration, ECRBinaryConfigurationFile pFile)
        {
            // Group records start at offset 2. When DepartmentGroups is null nothing is written,
            // and the file is returned as it was.
            pFile.SetBytePointerPosition(0x2);
            if (pDepartmentConfiguration.DepartmentGroups != null)
            {
                foreach (var departmentGroup in pDepartmentConfiguration.DepartmentGroups)
                {
                    pFile.Add(departmentGroup.Name, 18);
                    pFile.Add(departmentGroup.OutputLocationAsInt, DataFormat.DEZ);
                    // Skips one byte after each group's output location so that the next group
                    // starts at the next record boundary.
                    pFile.NextByte();
                }
            }
            return pFile;
        }

        /// <summary>
        /// Marks only the first PLU whose ID matches as a clerk report PLU. If nothing matches, no
        /// DTO is changed.
        /// </summary>
        private static void SetClerkReport(int pPLUID, IEnumerable<PluDTO> pPlus)
        {
            foreach (var pluDto in pPlus)
            {
                if (pPLUID == pluDto.PluID)
                {
                    pluDto.IsClerkReportPlu = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the internal function code of the first reserved key with this key number that
        /// has a function. A matching reserved key without a function is passed over, and 0 is
        /// returned when no key qualifies. The metadata is fetched again on every call.
        /// </summary>
        private int GetInternalFunctionCodeOfFixedPositionByPosition(CashRegister pRegister, int pCurrentKeyNumber)
        {
            var lMetaData = GetKeyboardLayoutMetadata(pRegister);
            foreach (var fixedKey in lMetaData.ReservedKeys)
            {
                if (fixedKey.KeyNumber == pCurrentKeyNumber)
                {
                    if (fixedKey.Function != null)
                    {
                        return fixedKey.Function.InternalFunctionCode;
                    }
                }
            }
            return 0;

        }

        /// <summary>
        /// True as soon as any reserved key has this number, whether or not a function is assigned
        /// to it.
        /// </summary>
        private bool IsFixedPositionKey(CashRegister pRegister, int pCurrentKeyNumber)
        {
            var lMetaData = GetKeyboardLayoutMetadata(pRegister);
            foreach (var fixedKey in lMetaData.ReservedKeys)
            {
                if (fixedKey.KeyNumber == pCurrentKeyNumber)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Unlike GetKeyByKeyNumber, this lookup never matches key number 0 and throws instead of
        /// returning null when nothing matches.
        /// </summary>
        private KeyboardKey GetKeyBykeyNumber(IEnumerable<KeyboardKey> pKeys, int pKeyNumber)
        {
            foreach (var key in pKeys)
            {
                if (key.KeyNumber != 0 && key.KeyNumber == pKeyNumber)
                {
                    return key;
                }
            }
            throw new Exception("KeyNot found: " + pKeyNumber);
        }

        private int GetDepartmentInternalFunctionCode()
        {
            // The fixed internal code that IsDepartmentKey compares against.
            return 48;
        }

        /// <summary>
        /// The fixed internal code that IsPlukey compares against.
        /// </summary>
        private int GetPluInternalFunctionCode()
        {
            return 49;
        }

        /// <summary>
        /// Finds a function containing the information of Name and InternalFunctionCode,
        /// if no Entry is found the given function is returned with the name "Unknown Function"
        /// </summary>
        private static FunctionDTO GetFunctionByCode(FunctionDTO pFunction, IEnumerable<FunctionDTO> pFunctions)
        {
            // On a match, a new FunctionDTO is built from the matching entry. On a miss, the
            // caller's own pFunction is renamed and returned, so the caller sees the changed name.
            foreach (var funcdto in pFunctions)
            {
                if (funcdto.InternalFunctionCode == pFunction.InternalFunctionCode)
                {
                    return new FunctionDTO(funcdto);
                }
            }
            pFunction.FunctionName = "Unknown Function";
            return pFunction;
        }

        private static PluDTO GetPluByID(long pPluID, CashregisterPluConfiguration pPluConfig)
        {
            // Null-tolerant: a null configuration, a null PLU list or no matching ID all give
            // null.
            if (pPluConfig != null && pPluConfig.Plus != null)
            {
                foreach (var pluDto in pPluConfig.Plus)
                {
                    if (pluDto.PluID == pPluID)
                    {
                        return pluDto;
                    }
                }
            }
            return null;
        }

        private static Department GetDepartmentByID(long pDepartmentID, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            // Returns the first department with this ID, or null when the configuration is null or
            // no department matches.
            if (pDepartmentConfig != null)
            {
                foreach (var department in pDepartmentConfig.Departments)
                {
                    if (department.DepartmentID == pDepartmentID)
                    {
                        return department;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds external needed Informations to the definitions like PluDto and Department
        /// </summary>
        /// <param name="pDefinitions">definitions from cashregister</param>
        /// <param name="pPLUKeys">Saved Configurations of Keyboardlayout</param>
        /// <param name="pDepartmentKeys">Saved Configurations of Keyboardlayout</param>
        /// <returns></returns>
        private KeyMap AddToDefinitions(KeyMap pDefinitions, List<KeyboardKey> pPLUKeys, List<KeyboardKey> pDepartmentKeys)
        {
            try
            {
                // Each key is first tested as a department key. That test can rewrite its internal
                // function code from the external one, so the PLU test in the else branch sees the
                // converted code. For example, a key with internal code 0 whose external code maps
                // to 49 fails the department test and then passes the PLU test.
                foreach (var key in pDefinitions)
                {
                    if (IsDepartmentKey(key))
                    {
                        KeyboardKey ldk;
                        try
                        {
                            // GetKeyByKeyNumber returns null rather than throwing on a miss. The
                            // catch here only skips a key when the lookup itself fails, such as
                            // when pDepartmentKeys is null and the foreach throws.
                            ldk = GetKeyByKeyNumber(pDepartmentKeys, key.KeyNumber);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (ldk != null)
                        {
                            // Only the Department reference is copied. All other fields of the
                            // definition key stay as read from the register.
                            key.Department = ldk.Department;
                        }
                    }
                    else if (IsPlukey(key))
                    {
                        KeyboardKey plk;
                        try
                        {
                            plk = GetKeyByKeyNumber(pPLUKeys, key.KeyNumber);
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        if (plk != null)
                        {
                            // The main PLU and both level PLUs are copied together, so a saved key
                            // with empty levels also clears them on the definition.
                            key.Plu = plk.Plu;
                            key.PluLevel2 = plk.PluLevel2;
                            key.PluLevel3 = plk.PluLevel3;
                        }
                    }
                }
                return pDefinitions;
            }
            catch (Exception e)
            {
                // Any other failure in the loop is logged and rethrown unchanged. Keys handled
                // before the failure keep the values already assigned.
                Log.Error(e);
                throw;
            }

        }

        /// <summary>
        /// Returns the first key with this number, including key number 0, or null when none
        /// matches.
        /// </summary>
        private KeyboardKey GetKeyByKeyNumber(IEnumerable<KeyboardKey> pHaystack, int pNeedle)
        {
            foreach (var key in pHaystack)
            {
                if (key.KeyNumber == pNeedle)
                {
                    return key;
                }
            }
            return null;
        }

        private bool IsPlukey(KeyboardKey pKey)
        {
            // Unlike IsDepartmentKey, this check reads the stored internal code as it is and
            // converts nothing.
            return pKey.Function.InternalFunctionCode == GetPluInternalFunctionCode();
        }

        private bool IsDepartmentKey(KeyboardKey pKey)
        {
            // Side effect: a key with no internal code but a non-zero external code gets its
            // internal code filled in place. Because ExternalToInternalFunctionCode falls back to
            // the external value, an unknown external code is stored as the internal code.
            if (pKey.Function.InternalFunctionCode == 0)
            {
                if (pKey.Function.ExternalFunctionCode != 0)
                {
                    pKey.Function.InternalFunctionCode = ExternalToInternalFunctionCode(pKey.Function.ExternalFunctionCode);
                }
            }
            return pKey.Function.InternalFunctionCode == GetDepartmentInternalFunctionCode();
        }

        private string PreparePassword(string pPass)
        {
            // The password is passed to ConvertHelper.StringToSize with size 4 and fill character
            // "0".
            return ConvertHelper.StringToSize(pPass, 4, "0", true);
        }

        private ComportDevice NumberToComport(int pComport1Value)
        {
            // Only the raw values 0, 1, 3, 4, 6 and 7 are mapped. Every other value, including 2
            // and 5, throws.
            switch (pComport1Value)
            {
                case 0: return ComportDevice.NONE;
                case 1: return ComportDevice.DEVICE1;
                case 3: return ComportDevice.DEVICE2;
                case 4: return ComportDevice.DEVICE3;
                case 6: return ComportDevice.DEVICE4;
                case 7: return ComportDevice.DEVICE5;
            }
            throw new Exception("Unknown ComportSetting");
        }

        private FunctionDTO GetFunctionByInternalCode(int pInternalFunctionNuber)
        {
            // Returns the first function from GetFunctions with this internal code, or null. The
            // function list is fetched again on each call.
            var lFunctions = GetFunctions();
            foreach (var lFunc in lFunctions)
            {
                if (lFunc.InternalFunctionCode == pInternalFunctionNuber)
                {
                    return lFunc;
                }
            }
            return null;
        }

        /// <summary>
        /// Converts a hardware key number to a flat key number by subtracting (row - 2). For
        /// example, hardware 40 is in row 3, so the key is 39. Hardware 20 is in row 2 and stays
        /// 20. Hardware 5 is in row 1, so the key is 6.
        /// </summary>
        private int HardwareKeyMappingNumberTokeyNumberFlat(int pHardwareKeyNumber)
        {
            var yCoord = HardwareKeyNumberToYCoord(pHardwareKeyNumber);
            return pHardwareKeyNumber - (yCoord - 2);
        }

        /// <summary>
        /// Rows are blocks of 16 hardware numbers: 0-15 is row 1, 16-31 is row 2, and so on up to
        /// 96-111, which is row 7. Anything from 112 up is row 8, and negative numbers fall into
        /// row 1.
        /// </summary>
        private int HardwareKeyNumberToYCoord(int pHardwareKeyNumber)
        {
            if (pHardwareKeyNumber < 16)
            {
                return 1;
            }
            if (pHardwareKeyNumber < 32)
            {
                return 2;
            }
            if (pHardwareKeyNumber < 48)
            {
                return 3;
            }
            if (pHardwareKeyNumber < 64)
            {
                return 4;
            }
            if (pHardwareKeyNumber < 80)
            {
                return 5;
            }
            if (pHardwareKeyNumber < 96)
            {
                return 6;
            }
            if (pHardwareKeyNumber < 112)
            {
                return 7;
            }
            return 8;
        }

        private int KeyNumberToHardwareKeyMappingNumberFlat(KeyboardKey pKey)
        {
            // Reverse of the flat conversion, using the key's stored CoordY as the row. Key 39
            // with CoordY 3 gives 39 + 1 = 40. The round trip only matches when CoordY equals the
            // row that HardwareKeyNumberToYCoord gives.
            return pKey.KeyNumber + (pKey.CoordY - 2);
        }

        private int KeyNumberToHardwareKeyMappingNumberHub(KeyboardKey pKey)
        {
            // The hub layout has no formula, so the number must be present in
            // mKeyNumberToHardwareKeyMappingTable. Otherwise this throws.
            if (!mKeyNumberToHardwareKeyMappingTable.ContainsKey(pKey.KeyNumber))
            {
                throw new Exception("keynumber not found: " + pKey.KeyNumber);
            }
            return mKeyNumberToHardwareKeyMappingTable[pKey.KeyNumber];
        }

        private int KeyNumberToCoordXHub(int pKeyNumber)
        {
            // The table is rebuilt on every call. Valid key numbers are 0 to 90, and any other
            // number throws after the lookup. The column values pair with KeyNumberToCoordYHub,
            // which gives the row for the same key number.
            var lKeyNumberToCoordXHub = new Dictionary<int, int>();

            #region 1;
            lKeyNumberToCoordXHub.Add(0, 1);
            lKeyNumberToCoordXHub.Add(1, 2);
            lKeyNumberToCoordXHub.Add(2, 3);
            lKeyNumberToCoordXHub.Add(3, 4);
            lKeyNumberToCoordXHub.Add(4, 5);
            lKeyNumberToCoordXHub.Add(5, 6);
            lKeyNumberToCoordXHub.Add(6, 7);
            lKeyNumberToCoordXHub.Add(7, 8);
            lKeyNumberToCoordXHub.Add(8, 9);
            lKeyNumberToCoordXHub.Add(9, 10);
            lKeyNumberToCoordXHub.Add(10, 11);
            lKeyNumberToCoordXHub.Add(11, 12);
            lKeyNumberToCoordXHub.Add(12, 13);
            lKeyNumberToCoordXHub.Add(13, 14);
            lKeyNumberToCoordXHub.Add(14, 15);
            #endregion

            #region 2;
            // Row 2 has no key at column 4, so key 18 is already at column 5. Key 70 in the others
            // block fills that gap at column 4, row 2.
            lKeyNumberToCoordXHub.Add(15, 1);
            lKeyNumberToCoordXHub.Add(16, 2);
            lKeyNumberToCoordXHub.Add(17, 3);
            lKeyNumberToCoordXHub.Add(18, 5);
            lKeyNumberToCoordXHub.Add(19, 6);
            lKeyNumberToCoordXHub.Add(20, 7);
            lKeyNumberToCoordXHub.Add(21, 8);
            lKeyNumberToCoordXHub.Add(22, 9);
            lKeyNumberToCoordXHub.Add(23, 10);
            lKeyNumberToCoordXHub.Add(24, 11);
            lKeyNumberToCoordXHub.Add(25, 12);
            lKeyNumberToCoordXHub.Add(26, 13);
            lKeyNumberToCoordXHub.Add(27, 14);
            lKeyNumberToCoordXHub.Add(28, 15);
            #endregion

            #region 3
            // Rows 3 and 4 jump from column 2 to column 6. Keys 71 to 79 in the others block take
            // columns 3 to 5 of rows 3 to 5.
            lKeyNumberToCoordXHub.Add(29, 1);
            lKeyNumberToCoordXHub.Add(30, 2);
            lKeyNumberToCoordXHub.Add(31, 6);
            lKeyNumberToCoordXHub.Add(32, 7);
            lKeyNumberToCoordXHub.Add(33, 8);
            lKeyNumberToCoordXHub.Add(34, 9);
            lKeyNumberToCoordXHub.Add(35, 10);
            lKeyNumberToCoordXHub.Add(36, 11);
            lKeyNumberToCoordXHub.Add(37, 12);
            lKeyNumberToCoordXHub.Add(38, 13);
            lKeyNumberToCoordXHub.Add(39, 14);
            lKeyNumberToCoordXHub.Add(40, 15);
            #endregion

            #region 4
            lKeyNumberToCoordXHub.Add(41, 1);
            lKeyNumberToCoordXHub.Add(42, 2);
            lKeyNumberToCoordXHub.Add(43, 6);
            lKeyNumberToCoordXHub.Add(44, 7);
            lKeyNumberToCoordXHub.Add(45, 8);
            lKeyNumberToCoordXHub.Add(46, 9);
            lKeyNumberToCoordXHub.Add(47, 10);
            lKeyNumberToCoordXHub.Add(48, 11);
            lKeyNumberToCoordXHub.Add(49, 12);
            lKeyNumberToCoordXHub.Add(50, 13);
            lKeyNumberToCoordXHub.Add(51, 14);
            lKeyNumberToCoordXHub.Add(52, 15);
            #endregion

            #region 5
            // Rows 5 and 6 cover only columns 6 to 13. The others block supplies columns 1 to 5
            // and 14 to 15 of those rows.
            lKeyNumberToCoordXHub.Add(53, 6);
            lKeyNumberToCoordXHub.Add(54, 7);
            lKeyNumberToCoordXHub.Add(55, 8);
            lKeyNumberToCoordXHub.Add(56, 9);
            lKeyNumberToCoordXHub.Add(57, 10);
            lKeyNumberToCoordXHub.Add(58, 11);
            lKeyNumberToCoordXHub.Add(59, 12);
            lKeyNumberToCoordXHub.Add(60, 13);
            #endregion

            #region 6
            lKeyNumberToCoordXHub.Add(61, 6);
            lKeyNumberToCoordXHub.Add(62, 7);
            lKeyNumberToCoordXHub.Add(63, 8);
            lKeyNumberToCoordXHub.Add(64, 9);
            lKeyNumberToCoordXHub.Add(65, 10);
            lKeyNumberToCoordXHub.Add(66, 11);
            lKeyNumberToCoordXHub.Add(67, 12);
            lKeyNumberToCoordXHub.Add(68, 13);
            #endregion
            #region others
            // These keys are not in row order. Each one's row comes from the matching entry in
            // KeyNumberToCoordYHub. For example, key 87 is at column 14, row 5, and key 90 is at
            // column 15, row 6.
            lKeyNumberToCoordXHub.Add(69, 1);
            lKeyNumberToCoordXHub.Add(70, 4);
            lKeyNumberToCoordXHub.Add(71, 5);
            lKeyNumberToCoordXHub.Add(72, 4);
            lKeyNumberToCoordXHub.Add(73, 3);
            lKeyNumberToCoordXHub.Add(74, 5);
            lKeyNumberToCoordXHub.Add(75, 4);
            lKeyNumberToCoordXHub.Add(76, 3);
            lKeyNumberToCoordXHub.Add(77, 5);
            lKeyNumberToCoordXHub.Add(78, 4);
            lKeyNumberToCoordXHub.Add(79, 3);
            lKeyNumberToCoordXHub.Add(80, 5);
            lKeyNumberToCoordXHub.Add(81, 4);
            lKeyNumberToCoordXHub.Add(82, 3);
            lKeyNumberToCoordXHub.Add(83, 2);
            lKeyNumberToCoordXHub.Add(84, 1);
            lKeyNumberToCoordXHub.Add(85, 2);
            lKeyNumberToCoordXHub.Add(86, 1);
            lKeyNumberToCoordXHub.Add(87, 14);
            lKeyNumberToCoordXHub.Add(88, 14);
            lKeyNumberToCoordXHub.Add(89, 15);
            lKeyNumberToCoordXHub.Add(90, 15);
            #endregion
            if (lKeyNumberToCoordXHub.ContainsKey(pKeyNumber))
            {
                return lKeyNumberToCoordXHub[pKeyNumber];
            }
            throw new Exception("Keynumber unknown: " + pKeyNumber);
        }

        private int KeyNumberToCoordYHub(int pKeyNumber)
        {
            // Rebuilt on every call like the column table, and it covers the same key numbers 0 to
            // 90. Keys 0-14 are in row 1, 15-28 in row 2, 29-40 in row 3, 41-52 in row 4, 53-60 in
            // row 5 and 61-68 in row 6. Keys 69 to 90 get explicit rows.
            var lKeyNumberToCoordYHub = new Dictionary<int, int>();

            #region 1
            lKeyNumberToCoordYHub.Add(0, 1);
            lKeyNumberToCoordYHub.Add(1, 1);
            lKeyNumberToCoordYHub.Add(2, 1);
            lKeyNumberToCoordYHub.Add(3, 1);
            lKeyNumberToCoordYHub.Add(4, 1);
            lKeyNumberToCoordYHub.Add(5, 1);
            lKeyNumberToCoordYHub.Add(6, 1);
            lKeyNumberToCoordYHub.Add(7, 1);
            lKeyNumberToCoordYHub.Add(8, 1);
            lKeyNumberToCoordYHub.Add(9, 1);
            lKeyNumberToCoordYHub.Add(10, 1);
            lKeyNumberToCoordYHub.Add(11, 1);
            lKeyNumberToCoordYHub.Add(12, 1);
            lKeyNumberToCoordYHub.Add(13, 1);
            lKeyNumberToCoordYHub.Add(14, 1);
            #endregion
            #region 2
            lKeyNumberToCoordYHub.Add(15, 2);
            lKeyNumberToCoordYHub.Add(16, 2);
            lKeyNumberToCoordYHub.Add(17, 2);
            lKeyNumberToCoordYHub.Add(18, 2);
            lKeyNumberToCoordYHub.Add(19, 2);
            lKeyNumberToCoordYHub.Add(20, 2);
            lKeyNumberToCoordYHub.Add(21, 2);
            lKeyNumberToCoordYHub.Add(22, 2);
            lKeyNumberToCoordYHub.Add(23, 2);
            lKeyNumberToCoordYHub.Add(24, 2);
            lKeyNumberToCoordYHub.Add(25, 2);
            lKeyNumberToCoordYHub.Add(26, 2);
            lKeyNumberToCoordYHub.Add(27, 2);
            lKeyNumberToCoordYHub.Add(28, 2);
            #endregion
            #region 3
            lKeyNumberToCoordYHub.Add(29, 3);
            lKeyNumberToCoordYHub.Add(30, 3);
            lKeyNumberToCoordYHub.Add(31, 3);
            lKeyNumberToCoordYHub.Add(32, 3);
            lKeyNumberToCoordYHub.Add(33, 3);
            lKeyNumberToCoordYHub.Add(34, 3);
            lKeyNumberToCoordYHub.Add(35, 3);
            lKeyNumberToCoordYHub.Add(36, 3);
            lKeyNumberToCoordYHub.Add(37, 3);
            lKeyNumberToCoordYHub.Add(38, 3);
            lKeyNumberToCoordYHub.Add(39, 3);
            lKeyNumberToCoordYHub.Add(40, 3);
            #endregion
            #region 4
            lKeyNumberToCoordYHub.Add(41, 4);
            lKeyNumberToCoordYHub.Add(42, 4);
            lKeyNumberToCoordYHub.Add(43, 4);
            lKeyNumberToCoordYHub.Add(44, 4);
            lKeyNumberToCoordYHub.Add(45, 4);
            lKeyNumberToCoordYHub.Add(46, 4);
            lKeyNumberToCoordYHub.Add(47, 4);
            lKeyNumberToCoordYHub.Add(48, 4);
            lKeyNumberToCoordYHub.Add(49, 4);
            lKeyNumberToCoordYHub.Add(50, 4);
            lKeyNumberToCoordYHub.Add(51, 4);
            lKeyNumberToCoordYHub.Add(52, 4);
            #endregion
            #region 5
            lKeyNumberToCoordYHub.Add(53, 5);
            lKeyNumberToCoordYHub.Add(54, 5);
            lKeyNumberToCoordYHub.Add(55, 5);
            lKeyNumberToCoordYHub.Add(56, 5);
            lKeyNumberToCoordYHub.Add(57, 5);
            lKeyNumberToCoordYHub.Add(58, 5);
            lKeyNumberToCoordYHub.Add(59, 5);
            lKeyNumberToCoordYHub.Add(60, 5);
            #endregion
            #region 6
            lKeyNumberToCoordYHub.Add(61, 6);
            lKeyNumberToCoordYHub.Add(62, 6);
            lKeyNumberToCoordYHub.Add(63, 6);
            lKeyNumberToCoordYHub.Add(64, 6);
            lKeyNumberToCoordYHub.Add(65, 6);
            lKeyNumberToCoordYHub.Add(66, 6);
            lKeyNumberToCoordYHub.Add(67, 6);
            lKeyNumberToCoordYHub.Add(68, 6);
            #endregion
            #region others

            lKeyNumberToCoordYHub.Add(69, 1);
            lKeyNumberToCoordYHub.Add(70, 2);
            lKeyNumberToCoordYHub.Add(71, 3);
            lKeyNumberToCoordYHub.Add(72, 3);
            lKeyNumberToCoordYHub.Add(73, 3);
            lKeyNumberToCoordYHub.Add(74, 4);
            lKeyNumberToCoordYHub.Add(75, 4);
            lKeyNumberToCoordYHub.Add(76, 4);
            lKeyNumberToCoordYHub.Add(77, 5);
            lKeyNumberToCoordYHub.Add(78, 5);
            lKeyNumberToCoordYHub.Add(79, 5);
            lKeyNumberToCoordYHub.Add(80, 6);
            lKeyNumberToCoordYHub.Add(81, 6);
            lKeyNumberToCoordYHub.Add(82, 6);
            lKeyNumberToCoordYHub.Add(83, 5);
            lKeyNumberToCoordYHub.Add(84, 5);
            lKeyNumberToCoordYHub.Add(85, 6);
            lKeyNumberToCoordYHub.Add(86, 6);
            lKeyNumberToCoordYHub.Add(87, 5);
            lKeyNumberToCoordYHub.Add(88, 6);
            lKeyNumberToCoordYHub.Add(89, 5);
            lKeyNumberToCoordYHub.Add(90, 6);
            #endregion
            if (lKeyNumberToCoordYHub.ContainsKey(pKeyNumber))
            {
                return lKeyNumberToCoordYHub[pKeyNumber];
            }
            throw new Exception("keynumber not found: " + pKeyNumber);
        }

        private int ExternalToInternalFunctionCode(int pFunctionCode)
        {
            // Returns the internal code of the first function whose external code matches. When
            // none matches, the input code is returned unchanged rather than 0.
            var lFunctions = GetFunctions();
            foreach (var lFunc in lFunctions)
            {
                if (lFunc.ExternalFunctionCode == pFunctionCode)
                {
                    return lFunc.InternalFunctionCode;
                }
            }
            return pFunctionCode;
        }

        /// <summary>
        /// The caption's slot is the index of its first occurrence in mCaptionMapping. Display
        /// captions use that index directly, and TEXT captions subtract 213 because they come after
        /// the 213 display entries. For example, index 215 gives TEXT slot 2. Throws when the
        /// caption is not in the mapping.
        /// </summary>
        private int GetPositionByType(Caption pType, CaptionType pCaptionType)
        {
            var lTmp = 0;
            foreach (var lCaptionsMapping in mCaptionMapping)
            {
                if (lCaptionsMapping == pType)
                {
                    int lPositionInByteString;
                    int lPosition = lTmp;
                    if (pCaptionType == CaptionType.TEXT)
                    {
                        lPositionInByteString = lPosition - 213;
                    }
                    else
                    {
                        lPositionInByteString = lPosition;
                    }
                    return lPositionInByteString;
                }
                lTmp++;
            }
            throw new Exception("Unknown CaptionType: " + pType);
        }

        private ECRBinaryConfigurationFile WriteTextConfiguration(TextConfigurationDTO pConfig, ECRBinaryConfigurationFile pFile)
        {
            // A null configuration or a null caption list leaves the file untouched.
            if (pConfig == null)
            {
                return pFile;
            }
            if (pConfig.Captions == null)
            {
                return pFile;
            }
            foreach (var Captions in pConfig.Captions)
            {
                if (Captions.CaptionType == CaptionType.Display)
                {
                    var bytesIndex = GetPositionByType(Captions.Type, CaptionType.Display);
                    // Display captions are 12-byte fields from offset 10749. For example, slot 3
                    // is written at 10749 + 36 = 10785.
                    var bytePosition = 10749 + bytesIndex * 12;
                    pFile.SetBytePointerPosition(bytePosition);
                    pFile.Add(Captions.Caption, 12);
                }
                else
                {
                    var caption = GetPositionByType(Captions.Type, CaptionType.TEXT);
                    // TEXT captions are 48-byte fields from offset 13305, which is 10749 + 213 *
                    // 12, the end of the display block. For example, slot 2 is written at 13305 +
                    // 96 = 13401.
                    var bytePosition = 13305 + caption * 48;
                    pFile.SetBytePointerPosition(bytePosition);
                    pFile.Add(Captions.Caption, 48);
                }
            }
            return pFile;
        }

        private Caption GetCaptionByOrderNumber(int pOrderNumber)
        {
            // Any order number below the mapping's count returns the mapped caption. Larger
            // numbers give Caption.UNDEFINED instead of throwing.
            if (mCaptionMapping.Count >= pOrderNumber + 1)
            {
                return mCaptionMapping[pOrderNumber];
            }
            return Caption.UNDEFINED;
        }

        private TextConfigurationDTO ReadTextConfiguration(ECRBinaryFile pSModefile)
        {
            var llist = new List<ECRCaptionDTO>();
            // Reads the caption area in one pass from offset 10749. First come 213 display
            // captions of 12 bytes, then 38 TEXT captions of 48 bytes, which start at 13305, where
            // WriteTextConfiguration writes them.
            pSModefile.SetBytePointerPosition(10749);
            var stype = 0;
            for (int i = 0; i < 213; i++)
            {
                ECRCaptionDTO Dto = new ECRCaptionDTO();
                Dto.Caption = pSModefile.ReadByteAsCharacter(12, false, true);
                Dto.CaptionType = CaptionType.Display;
                // The order number keeps counting across both loops. The 38 TEXT entries therefore
                // take mapping indices 213 to 250, which matches the 213 that GetPositionByType
                // subtracts.
                Dto.Type = GetCaptionByOrderNumber(stype);
                llist.Add(Dto);
                stype++;
            }

            for (int i = 0; i < 38; i++)
            {
                ECRCaptionDTO Dto = new ECRCaptionDTO();
                Dto.Caption = pSModefile.ReadByteAsCharacter(48, false, true);
                Dto.CaptionType = CaptionType.TEXT;
                Dto.Type = GetCaptionByOrderNumber(stype);
                llist.Add(Dto);
                stype++;
            }
            return new TextConfigurationDTO
            {
                Captions = llist
            };
        }

        /// <summary>
        /// Pads the given list in place with PLUs whose ID is 0 until it holds pMaxPlusInList
        /// entries, and returns the same list. A list that is already long enough is not shortened.
        /// </summary>
        private List<PluDTO> FillListWithEmptyElements(int pMaxPlusInList, List<PluDTO> pList)
        {
            if (pList.Count >= pMaxPlusInList)
            {
                return pList;
            }

            //Plus hinzufügen
            for (int i = pList.Count; i < pMaxPlusInList; i++)
            {
                pList.Add(new PluDTO() { PluID = 0 });
            }
            return pList;
        }

        /// <summary>
        /// Pads the list of function pop-up lists in place with new empty entries up to pMaxLists.
        /// Longer lists are returned unchanged.
        /// </summary>
        private List<PopUpFunctionListDTO> FillPopUpPluListList(int pMaxLists, List<PopUpFunctionListDTO> pPopUpFunctionLists)
        {
            if (pPopUpFunctionLists.Count >= pMaxLists)
            {
                return pPopUpFunctionLists;
            }
            for (int i = pPopUpFunctionLists.Count; i < pMaxLists; i++)
            {
                pPopUpFunctionLists.Add(new PopUpFunctionListDTO());
            }
            return pPopUpFunctionLists;
        }

        /// <summary>
        /// Same padding for PLU pop-up lists: new empty entries are added in place up to pMaxLists,
        /// and a longer list is returned as it is.
        /// </summary>
        private List<PopUpPluListDTO> FillPopUpPluListList(int pMaxLists, List<PopUpPluListDTO> pList)
        {
            if (pList.Count >= pMaxLists)
            {
                return pList;
            }
            for (int i = pList.Count; i < pMaxLists; i++)
            {
                pList.Add(new PopUpPluListDTO());
            }
            return pList;
        }

        /// <summary>
        /// Fügt solange leere Function hinzu bis die Anzahl der Elemente in der Liste dem Wert von 'pMaxElementsInList' entspricht
        /// </summary>
        private List<FunctionDTO> FillListWithEmptyElements(int pMaxElementsInList, List<FunctionDTO> pFunctions)
        {
            // A null list is replaced by a new list, so the caller gets a padded list even when it
            // passed none. That new list is not seen through the caller's variable.
            if (pFunctions == null)
            {
                pFunctions = new List<FunctionDTO>();
            }
            if (pFunctions.Count >= pMaxElementsInList)
            {
                return pFunctions;
            }
            var lTmp = pFunctions.Count;
            // Each filler function has internal code 0. For example, a list of 3 with a maximum of
            // 5 gets two such entries.
            while (pFunctions.Count < pMaxElementsInList)
            {
                pFunctions.Add(new FunctionDTO()
                {
                    InternalFunctionCode = 0
                });
                lTmp++;
            }
            return pFunctions;
        }
    }
}
