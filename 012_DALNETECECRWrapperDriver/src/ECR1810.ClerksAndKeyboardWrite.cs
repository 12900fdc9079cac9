/*
 * Converts cash-register configuration between objects and fixed-offset binary images.
 * Departments, department groups, clerks and the clerk system flag byte are read by moving an
 * ECRBinaryFile to a known offset and then reading fields one after another, so each reader sets
 * the pointer before it starts. The keyboard writers fill a main run of key function codes from
 * offset 41. Along the way they scatter department and PLU key details into side tables at offsets
 * 169, 269, 369 and 469, saving and restoring the pointer around each detour. The link PLU table
 * is a 50-slot area of eight-byte numbers at offset 657, which is read, searched, appended to and
 * cleared. The logo writer checks a bitmap's size, mirrors and inverts its bytes, and writes it to
 * the ticket header or bottom file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Cashregister;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;

namespace DALNETEC_ECRWrapper.Driver
{
    internal partial class ECR1810 : AECRWrapper
    {
        #region plu import export

        /// <summary>
        /// Maps a 1-based link table ID to the PLU number stored in the database backup's link PLU
        /// table. An ID below 1 or an empty table yields 0. ID 1 reads element 0. The list holds
        /// only nonzero slots, so the ID counts nonzero entries rather than raw slot numbers.
        /// </summary>
        private long LinkPluTableIDToPluNumber(int pID)
        {
            if (pID < 1)
            {
                return 0;
            }
            List<long> linkPluTable = ReadLinkPluTable(GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.ECR_TYPE_DATABASE_BACKUP, false));
            if (linkPluTable.Count < 1)
            {
                return 0;
            }
            return linkPluTable[pID - 1];
        }

        #endregion

        #region Department configuration import / export

        /// <summary>
        /// Both readers set their own start offset, so the order of the two property initialisers
        /// does not affect what is read.
        /// </summary>
        private CashregisterDepartmerntConfiguration
            ReadDepartmentConfiguration(ECRBinaryFile pFile)
        {
            return new CashregisterDepartmerntConfiguration
            {
                DepartmentGroups = ReadDepartmentGroupsConfiguration(pFile),
                Departments = ReadDepartments(pFile)
            };
        }

        /// <summary>
        /// Reads departmentCount records from offset 182. Each record is an 18-byte name, three
        /// flag bits, a skipped byte, the group ID, a 4-byte price, two tax IDs and two level
        /// values.
        /// </summary>
        private DepartmentList ReadDepartments(ECRBinaryFile pFile)
        {
            pFile.SetBytePointerPosition(0);
            int departmentCount = (int)pFile.ReadBytesAsNumber(1, DataFormat.En_Hex);
            DepartmentList result = new DepartmentList();
            // Records begin after the group area. Offset 182 equals 2 + 9 × 20, which fits the
            // nine group records if each is 20 bytes long.
            pFile.SetBytePointerPosition(182);
            for (int i = 0; i < departmentCount; i++)
            {
                Department department = new Department();
                department.Name = pFile.ReadByteAsCharacter(18);
                department.NormalSingle = pFile.ReadBit() ? ECRConfigurationSwitches.NormalSingle.Single : ECRConfigurationSwitches.NormalSingle.Normal;
                department.PositiveNegative = pFile.ReadBit() ? ECRConfigurationSwitches.PositiveNegative.On : ECRConfigurationSwitches.PositiveNegative.Off;
                department.Hash = pFile.ReadBit() ? ECRConfigurationSwitches.YesNo.YES : ECRConfigurationSwitches.YesNo.NO;
                // Skip byte
                pFile.NextByte();
                // The ID is not stored in the record. It is the 1-based record position, so the
                // first department read gets ID 1.
                department.DepartmentID = i + 1;
                department.DepartmentGroupID = (int)pFile.ReadBytesAsNumber();
                // The price is read as the raw integer from a 4-byte character field, with no
                // decimal scaling applied here.
                department.Price = (int)pFile.ReadBytesAsNumber(4, DataFormat.En_Chars);
                long tax = pFile.ReadBytesAsNumber();
                // The stored numbers are IDs into the standard tax rate table, not rates
                // themselves. The take-out rate is read from the next field.
                department.Taxrate = TaxrateFactory.GetStandardTaxrateByID((int)tax);
                tax = pFile.ReadBytesAsNumber();
                department.TakeOutTaxrate = TaxrateFactory.GetStandardTaxrateByID((int)tax);
                department.Halo = (ECRConfigurationSwitches.Halo)pFile.ReadBytesAsNumber();
                // Lalo is cast to the same Halo enum type as Halo.
                department.Lalo = (ECRConfigurationSwitches.Halo)pFile.ReadBytesAsNumber();

                result.Add(department);
            }
            return result;
        }

        /// <summary>
        /// Always reads exactly nine groups starting at offset 2, whatever the file holds. Each
        /// group is an 18-byte name, an output location number and one skipped byte.
        /// </summary>
        private DepartmentGroupList ReadDepartmentGroupsConfiguration(ECRBinaryFile pFile)
        {
            pFile.SetBytePointerPosition(2);
            DepartmentGroupList result = new DepartmentGroupList();
            for (int i = 0; i < 9; i++)
            {
                DepartmentGroup departmentGroup = new DepartmentGroup();
                departmentGroup.Name = pFile.ReadByteAsCharacter(18);
                // As with departments, the group ID is the 1-based position, not a stored value.
                departmentGroup.GroupID = i + 1;
                departmentGroup.OutputLocation1280 = (ECRConfigurationSwitches.OutputLocation1280)(int)pFile.ReadBytesAsNumber();
                pFile.NextByte();
                result.Add(departmentGroup);
            }

            return result;
        }

        #endregion

        #region clerks

        /// <summary>
        /// Decodes byte index 2 of the raw content. Bits 0, 2, 3, 4, 6 and 7 carry the settings,
        /// and bits 1 and 5 are not read. ClerkSystemConfigurationToByte produces the same layout.
        /// </summary>
        private ClerkSystemConfiguration ParseClerkSystemSettings(byte[] pContent)
        {
            // Clerk Activity
            bool clerkSystemActive = BinaryHelper.GetBitOfByteArray(pContent, 2, 0);

            // Login each transaction
            bool loginEachTransaction = BinaryHelper.GetBitOfByteArray(pContent, 2, 2);

            // Auto sginoff
            bool autoSignOff = BinaryHelper.GetBitOfByteArray(pContent, 2, 3);

            // Clerk Mode
            bool clerkEntryMode = BinaryHelper.GetBitOfByteArray(pContent, 2, 4);

            // Clerk Entry
            bool allowChangeClerkWhileClosed = BinaryHelper.GetBitOfByteArray(pContent, 2, 6);

            // Clerk Change
            bool allowChangeClerkInTransaction = BinaryHelper.GetBitOfByteArray(pContent, 2, 7);

            ClerkSystemConfiguration clerkSystemConfiguration = new ClerkSystemConfiguration();
            clerkSystemConfiguration.ClerkSystemActivity = clerkSystemActive
                                                               ? ECRConfigurationSwitches.ActiveInactive.Active
                                                               : ECRConfigurationSwitches.ActiveInactive.Inactive;
            
            // A set bit 4 means delayed entry and a clear bit means instant.
            clerkSystemConfiguration.ClerkEntryType = clerkEntryMode ? ECRConfigurationSwitches.EntryType.Delayed : ECRConfigurationSwitches.EntryType.Instant;
            clerkSystemConfiguration.AutoSignOff = autoSignOff ? ECRConfigurationSwitches.YesNo.YES : ECRConfigurationSwitches.YesNo.NO;
            clerkSystemConfiguration.LoginEachTransaction = loginEachTransaction ? ECRConfigurationSwitches.YesNo.YES : ECRConfigurationSwitches.YesNo.NO;
            // Bits 6 and 7 are independent flags folded into one four-way enum. For example, bit 6
            // set and bit 7 clear gives InTransactionNo_WhileClosedYes.
            if (allowChangeClerkWhileClosed && allowChangeClerkInTransaction)
            {
                clerkSystemConfiguration.ClerkChangeSetting =
                    ECRConfigurationSwitches.ClerkChangeSetting.SelectionInTransactionYes_SelectionWhileClosedYes;
            }
            else if (allowChangeClerkWhileClosed)
            {
                clerkSystemConfiguration.ClerkChangeSetting =
                    ECRConfigurationSwitches.ClerkChangeSetting.SelectionInTransactionNo_SelectionWhileClosedYes;
            }
            else if (allowChangeClerkInTransaction)
            {
                clerkSystemConfiguration.ClerkChangeSetting =
                    ECRConfigurationSwitches.ClerkChangeSetting.SelectionInTransactionYes_SelectionWhileClosedNo;
            }
            else
            {
                clerkSystemConfiguration.ClerkChangeSetting =
                    ECRConfigurationSwitches.ClerkChangeSetting.SelectionInTransactionNo_SelectionWhileClosedNo;
            }

            return clerkSystemConfiguration;
        }

        /// <summary>
        /// Reads clerkCount records starting at offset 4, with the count taken from byte 0. The
        /// fields of each record are read strictly in order, so changing a field width shifts every
        /// field after it.
        /// </summary>
        private List<ClerkDTO> ParseClerks(ECRBinaryFile pFile)
        {
            pFile.SetBytePointerPosition(0);
            int clerkCount = (int)pFile.ReadBytesAsNumber(1, DataFormat.En_Hex);

            pFile.SetBytePointerPosition(4);
            List<ClerkDTO> result = new List<ClerkDTO>();

            for (int i = 0; i < clerkCount; i++)
            {
                try
                {
                    string clerkName = pFile.ReadByteAsCharacter(18);
                    // The clerk type field sits right after the 18-byte name, and the following
                    // byte is skipped before the PIN.
                    int clerkType2 = (int)pFile.ReadBytesAsNumber();
                    pFile.NextByte();
                    string clerkPINHex = pFile.ReadBytesAsHexNumber(2); //PIN Must be 4 Digit      // Fetch Position 21 and 22
                    int clerkRate = (int)pFile.ReadBytesAsNumber(2, DataFormat.En_Chars);                // Fetch Position 23
                    int clerkHalo = (int)pFile.ReadBytesAsNumber();
                    int clerkLaloInt = (int)pFile.ReadBytesAsNumber();

                    // Eleven permission flags are read in a fixed order, and NextByte then moves
                    // past them to the next record. Reordering these reads would swap permissions.
                    bool conditionClear = pFile.ReadBit();
                    bool plusMinusOne = pFile.ReadBit();
                    bool plusMinusTwo = pFile.ReadBit();
                    bool percentOne = pFile.ReadBit();
                    bool percentTwo = pFile.ReadBit();
                    bool clerkReturn = pFile.ReadBit();
                    bool clerkVoid = pFile.ReadBit();
                    bool clerkAllVoid = pFile.ReadBit();
                    bool negativeEntry = pFile.ReadBit();
                    bool negativeTotal = pFile.ReadBit();
                    bool clerkPO = pFile.ReadBit();
                    pFile.NextByte();

                    ClerkDTO clerk = new ClerkDTO();
                    // Names come from a fixed 18-byte field, so trailing padding is trimmed here.
                    clerk.Name = clerkName.Trim();
                    clerk.Halo = (ECRConfigurationSwitches.Halo)clerkHalo;
                    clerk.Lalo = ConvertHelper.IntToEnum<ECRConfigurationSwitches.Halo>(clerkLaloInt);
                    // The PIN's hex digits are taken as the PIN text and brought to four
                    // characters with "0" padding.
                    clerk.Pin = ConvertHelper.StringToSize(clerkPINHex, 4, "0", true);  // The lazy aproach
                    clerk.ClerkType2 = ConvertHelper.IntToEnum<ECRConfigurationSwitches.ClerkType2>(clerkType2);
                    clerk.Rate = clerkRate;
                    clerk.ConditionClear = conditionClear ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.PlusMinusOne = plusMinusOne ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.PlusMinusTwo = plusMinusTwo ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.PercentOne = percentOne ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.PercentTwo = percentTwo ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.Return = clerkReturn ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.Void = clerkVoid ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.AllVoid = clerkAllVoid ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.NegativeEntry = negativeEntry ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.NegativeTotal = negativeTotal ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    clerk.Po = clerkPO ? ECRConfigurationSwitches.OkNotOk.OK : ECRConfigurationSwitches.OkNotOk.NotOK;
                    // ClerkID is the 1-based record position.
                    clerk.ClerkID = i + 1;

                    result.Add(clerk);
                }
                catch (Exception ex)
                {
                    // The error is logged and rethrown unchanged, so one unreadable record ends
                    // the whole parse and no partial list is returned.
                    Log.Error(ex);
                    throw;
                }

            }

            return result;
        }

        /// <summary>
        /// Builds the clerk flag byte that ParseClerkSystemSettings decodes. Bits 1 and 5 are never
        /// set. For example, Active, Delayed and InTransactionYes_WhileClosedYes set bits 0, 4, 6
        /// and 7.
        /// </summary>
        private byte ClerkSystemConfigurationToByte(ClerkSystemConfiguration pClerkSystemSettings)
        {
            byte result = 0;
            // Clerk Activity
            if (pClerkSystemSettings.ClerkSystemActivity == ECRConfigurationSwitches.ActiveInactive.Active)
            {
                result = BinaryHelper.SetBit(result, 0);
            }
            // Login each transaction
            if (pClerkSystemSettings.LoginEachTransaction == ECRConfigurationSwitches.YesNo.YES)
            {
                result = BinaryHelper.SetBit(result, 2);
            }
            // Auto sginoff
            if (pClerkSystemSettings.AutoSignOff == ECRConfigurationSwitches.YesNo.YES)
            {
                result = BinaryHelper.SetBit(result, 3);
            }
            // Clerk Mode
            if (pClerkSystemSettings.ClerkEntryType == ECRConfigurationSwitches.EntryType.Delayed)
            {
                result = BinaryHelper.SetBit(result, 4);
            }
            // Clerk Entry / Change
            if (pClerkSystemSettings.ClerkChangeSetting == ECRConfigurationSwitches.ClerkChangeSetting.SelectionInTransactionNo_SelectionWhileClosedYes)
            {
                result = BinaryHelper.SetBit(result, 6);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ECRConfigurationSwitches.ClerkChangeSetting.SelectionInTransactionYes_SelectionWhileClosedYes)
            {
                result = BinaryHelper.SetBit(result, 6);
                result = BinaryHelper.SetBit(result, 7);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ECRConfigurationSwitches.ClerkChangeSetting.SelectionInTransactionYes_SelectionWhileClosedNo)
            {
                result = BinaryHelper.SetBit(result, 7);
            }

            return result;
        }

        #endregion

        #region keyboard layout import / export

        /// <summary>
        /// Writes the hub layout's main run from offset 41, one code for each of the 119 positions
        /// from 0 through 118. Positions that PositionToKeyNumber rejects, and keys absent from the
        /// map, become 0xFF, so every position still takes one slot. Department and PLU keys also
        /// record details in side tables indexed by separate counters.
        /// </summary>
        private List<ECRBinaryConfigurationFile> WriteKeyboardLayoutHub(CashRegister pRegister,
                                                                        KeyboardLayoutConfiguration pConfig)
        {
            ECRBinaryConfigurationFile file =
                GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.ECR_TYPE_KML, false);

            int departmentKeyCount = 0;
            int pluKeyCount = 0;

            file.SetBytePointerPosition(41);
            for (int i = 0; i <= 118; i++)
            {
                int pos = i;
                int posVariable;
                try
                {
                    posVariable = PositionToKeyNumber(pos);
                }
                catch (Exception)
                {
                    // A position with no key number still takes a slot, so the positions after it
                    // stay in place.
                    file.Add(0xFF, DataFormat.En_Hex);
                    continue;
                }

                // Keys fixed by the register model take their code from the model and skip the key
                // map entirely.
                if (IsFixedPositionKey(pRegister, posVariable))
                {
                    int code = GetInternalFunctionCodeOfFixedPositionByPosition(pRegister, posVariable);
                    file.Add(code, DataFormat.En_Hex);
                    continue;
                }

                KeyboardKey key;
                try
                {
                    key = GetKeyBykeyNumber(pConfig.KeyMap, posVariable);
                }
                catch (Exception)
                {
                    // A key missing from the map is written as 0xFF so the later slots stay
                    // aligned.
                    file.Add(0xFF, DataFormat.En_Hex);
                    continue;
                }

                int num;

                if (IsDepartmentKey(key))
                {
                    num = GetDepartmentInternalFunctionCode();
                    // A department key with no department, or department ID 0, still gets the
                    // department function code. It adds no side-table entry and does not advance
                    // departmentKeyCount.
                    if (key.Department != null && key.Department.DepartmentID != 0)
                    {
                        // Saves the main run position before writing the hardware key ID at 169+n
                        // and the department ID at 269+n. It is restored afterwards so the
                        // function code lands in the main run.
                        int curKmldepartmentNumberPostion =
                            file.BytePointer;
                        file.SetBytePointerPosition(169 + departmentKeyCount);
                        int tekID = KeyNumberToHardwareKeyMappingNumberHub(key);
                        file.Add(tekID, DataFormat.En_Hex);
                        file.SetBytePointerPosition(269 + departmentKeyCount);
                        file.Add(key.Department.DepartmentID, 1);
                        file.SetBytePointerPosition(curKmldepartmentNumberPostion);
                        ++departmentKeyCount;
                    }
                }
                else if (IsPlukey(key))
                {
                    num = GetPluInternalFunctionCode();

                    // For PLU key n, the hardware key ID goes to 369+n and three 8-byte PLU IDs
                    // for levels 1 to 3 fill 24 bytes from 469+24n. For n = 2 these are offset 371
                    // and bytes 517 to 540.
                    int tempKMLPluNumberHexPostion = file.BytePointer;
                    long pluID;
                    int tekID = KeyNumberToHardwareKeyMappingNumberHub(key);
                    file.SetBytePointerPosition(369 + pluKeyCount);
                    file.Add(tekID, DataFormat.En_Hex);

                    int pluPostion = 469 + pluKeyCount * 24;
                    // A missing level, or one with ID 0, is written as 0. Unlike department keys,
                    // the PLU counter always advances, so every PLU key takes a side-table slot.
                    if (key.Plu == null || key.Plu.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = key.Plu.PluID;
                    }
                    file.SetBytePointerPosition(pluPostion);
                    file.Add(pluID, 8, DataFormat.En_HexReverse);

                    if (key.PluLevel2 == null || key.PluLevel2.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = key.PluLevel2.PluID;
                    }
                    file.SetBytePointerPosition(pluPostion + 8);
                    file.Add(pluID, 8, DataFormat.En_HexReverse);

                    if (key.PluLevel3 == null || key.PluLevel3.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = key.PluLevel3.PluID;
                    }
                    file.SetBytePointerPosition(pluPostion + 16);
                    file.Add(pluID, 8, DataFormat.En_HexReverse);
                    // Returns the pointer to the main run so the PLU function code below goes into
                    // this key's slot.
                    file.SetBytePointerPosition(tempKMLPluNumberHexPostion);
                    ++pluKeyCount;
                }
                else
                {
                    // Keys that are neither department nor PLU keys get their external function
                    // code translated to the internal one.
                    num = ExternalToInternalFunctionCode(key.Function.ExternalFunctionCode);
                }
                file.Add(num, DataFormat.En_Hex);
            }

            // Saves the file to disk. The caller receives the same object in a one-element list.
            file.WriteFile();

            return new List<ECRBinaryConfigurationFile> { file };
        }

        /// <summary>
        /// Like the hub writer, but key numbers are simply 1 to 120, and each group of 15 keys is
        /// followed by a 0xFF pad byte. The side tables at 169, 269, 369 and 469 are filled the
        /// same way, using the flat hardware mapping.
        /// </summary>
        private List<ECRBinaryConfigurationFile> WritekeyboardLayoutFlat(CashRegister pRegister,
                                                                         KeyboardLayoutConfiguration pConfig)
        {
            ECRBinaryConfigurationFile file =
                GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.ECR_TYPE_KML, false);

            int departmentKeyCount = 0;
            int pluKeyCount = 0;

            file.SetBytePointerPosition(41);

            int tempSoftkeyRow = 0;
            for (int i = 0; i < 120; i++)
            {
                // The row counter reaches 16 after 15 keys. The pad byte is then written, and i is
                // decremented so the pass does not use up a key number. Tracing 120 keys gives a
                // pad after keys 15, 30 and so on up to 105, which is 7 pads and 127 bytes in all.
                tempSoftkeyRow++;
                if (tempSoftkeyRow % 16 == 0)
                {
                    tempSoftkeyRow = 0;
                    i--;
                    file.Add((byte)0xFF);
                    continue;
                }
                // Flat positions are the 1-based loop index, with no position-to-key translation
                // as in the hub layout.
                int pos = i + 1;

                if (IsFixedPositionKey(pRegister, pos))
                {
                    int code = GetInternalFunctionCodeOfFixedPositionByPosition(pRegister, pos);
                    file.Add(code, DataFormat.En_Hex);
                    continue;
                }

                KeyboardKey key;
                try
                {
                    key = GetKeyBykeyNumber(pConfig.KeyMap, pos);
                }
                catch (Exception)
                {
                    // As in the hub layout, a key missing from the map is written as 0xFF so the
                    // following codes stay aligned.
                    file.Add((byte)0xFF);
                    continue;
                }

                int num;

                if (IsDepartmentKey(key))
                {
                    num = GetDepartmentInternalFunctionCode();
                    // Same rule as the hub layout: a department key without a department ID writes
                    // only its function code.
                    if (key.Department != null && key.Department.DepartmentID != 0)
                    {
                        int curKmldepartmentNumberPostion =
                            file.BytePointer;
                        file.SetBytePointerPosition(169 + departmentKeyCount);
                        int tekID = KeyNumberToHardwareKeyMappingNumberFlat(key);
                        file.Add(tekID, DataFormat.En_Hex);
                        file.SetBytePointerPosition(269 + departmentKeyCount);
                        file.Add(key.Department.DepartmentID, 1);
                        file.SetBytePointerPosition(curKmldepartmentNumberPostion);
                        ++departmentKeyCount;
                    }
                }
                else if (IsPlukey(key))
                {
                    num = GetPluInternalFunctionCode();

                    // Same side-table layout as the hub writer. The hardware ID goes to 369+n and
                    // three 8-byte level IDs go from 469+24n.
                    int tempKMLPluNumberHexPostion = file.BytePointer;
                    long pluID;
                    int tekID = KeyNumberToHardwareKeyMappingNumberFlat(key);
                    file.SetBytePointerPosition(369 + pluKeyCount);
                    file.Add(tekID, DataFormat.En_Hex);

                    int pluPostion = 469 + pluKeyCount * 24;
                    if (key.Plu == null || key.Plu.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = key.Plu.PluID;
                    }
                    file.SetBytePointerPosition(pluPostion);
                    file.Add(pluID, 8, DataFormat.En_HexReverse);

                    if (key.PluLevel2 == null || key.PluLevel2.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = key.PluLevel2.PluID;
                    }
                    file.SetBytePointerPosition(pluPostion + 8);
                    file.Add(pluID, 8, DataFormat.En_HexReverse);

                    if (key.PluLevel3 == null || key.PluLevel3.PluID == 0)
                    {
                        pluID = 0;
                    }
                    else
                    {
                        pluID = key.PluLevel3.PluID;
                    }
                    file.SetBytePointerPosition(pluPostion + 16);
                    file.Add(pluID, 8, DataFormat.En_HexReverse);
                    file.SetBytePointerPosition(tempKMLPluNumberHexPostion);
                    ++pluKeyCount;
                }
                else
                {
                    num = ExternalToInternalFunctionCode(key.Function.ExternalFunctionCode);
                }
                file.Add(num, DataFormat.En_Hex);
            }

            file.WriteFile();

            return new List<ECRBinaryConfigurationFile> { file };
        }

        #endregion

        /// <summary>
        /// Requires a non-empty file name and a bitmap of exactly pTargetLengthX by pTargetLengthY
        /// pixels, and throws ArgumentException otherwise. The target path comes from the header
        /// file when pHeader is true and from the bottom file when it is false.
        /// </summary>
        private ECRBinaryConfigurationFile WriteLogo(string pFilename, int pTargetLengthX, int pTargetLengthY,
                                                     bool pHeader = true)
        {
            if (string.IsNullOrEmpty(pFilename))
            {
                throw new ArgumentException("filename of header not specified");
            }
            int targetSizeX = pTargetLengthX;
            int targetSizeY = pTargetLengthY;
            Bitmap bittmap = new Bitmap(pFilename);

            // Width and height are checked separately but raise the same message, which gives both
            // expected dimensions.
            if (bittmap.Width != targetSizeX)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + targetSizeX + " * " +
                                            targetSizeY + ")");
            }

            if (bittmap.Height != targetSizeY)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + targetSizeX + " * " +
                                            targetSizeY + ")");
            }

            ECRBinaryConfigurationFile file =
                new ECRBinaryConfigurationFile(
                    pHeader
                        ? GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.ECR_TYPE_TICKET_HEADER, false).File.FullName
                        : GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.ECR_TYPE_TICKET_BOTTOM, false).File.FullName,
                    true);

            // The image is mirrored horizontally before conversion, and the resulting bytes are
            // inverted, before being written as the whole file content.
            bittmap = ImageHelper.RotateBitmap(RotateFlipType.RotateNoneFlipX, bittmap);
            byte[] imgData = ImageHelper.ConvertBitmapToByteArray(bittmap);
            imgData = BinaryHelper.InvertByteArray(imgData);
            file.Add(imgData);
            file.WriteFile();

            return file;
        }

        #region link-PLU to non-scale PLU functions

        /// <summary>
        /// Clears the link PLU table area. The span from 657 to 1057 is 400 bytes, room for 50
        /// eight-byte entries.
        /// </summary>
        private void ClearPluLinkTable(ECRBinaryFile pPRGModeFile)
        {
            pPRGModeFile.ClearByteRange(657, 1057);
        }

        /// <summary>
        /// Returns the 1-based position of pPluNumber in the link table, appending it first when
        /// absent. A not-found result of -1 becomes 0 after the +1, which triggers the append.
        /// </summary>
        private int WriteToLinkPluTableIfNotExist(long pPluNumber, ECRBinaryFile pPRGModeFile)
        {
            List<long> currentContent = ReadLinkPluTable(pPRGModeFile);
            int index = ReturnIndexOfElement(currentContent, pPluNumber) + 1;
            if (index == 0)
            {
                return AppendToLinkPluTable(pPluNumber, pPRGModeFile);
            }
            return index;
        }

        /// <summary>
        /// Linear search that returns the 0-based index of the first match, or -1 when there is
        /// none or the sequence is empty.
        /// </summary>
        private int ReturnIndexOfElement(IEnumerable<long> pHaystack, long pNeedle)
        {
            int index = 0;
            foreach (var hay in pHaystack)
            {
                if (hay == pNeedle)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        #region oldimplementation

        /// <summary>
        /// Appends by reading the nonzero entries, adding the new number and writing the whole list
        /// back from offset 657. The file is then saved. It throws once 50 nonzero entries already
        /// exist.
        /// </summary>
        private int AppendToLinkPluTable(long pPluNumber, ECRBinaryFile pFile)
        {
            List<long> currentLinkPluTableContent = ReadLinkPluTable(pFile);
            if (currentLinkPluTableContent.Count >= 50)
            {
                throw new InvalidOperationException("link PLU table is full (50 entries)");
            }
            currentLinkPluTableContent.Add(pPluNumber);

            //Set Filepointer to Textposition and delete until PLU Files Header
            pFile.SetBytePointerPosition(657);
            // Write Plu table
            pFile.Add(currentLinkPluTableContent, 8, DataFormat.En_HexReverse);

            pFile.WriteFile();

            // Returns the 1-based position of the first entry equal to pPluNumber in the rewritten
            // list.
            return ReturnIndexOfElement(currentLinkPluTableContent, pPluNumber) + 1;
        }

        /// <summary>
        /// Reads all 50 eight-byte slots from offset 657 and keeps only the nonzero values. An
        /// empty table yields an empty list, and list positions shift left past any zero slots.
        /// </summary>
        private List<long> ReadLinkPluTable(ECRBinaryFile pPRGModeFile)
        {
            ECRBinaryFile fileHandle = pPRGModeFile;
            //Set Filepointer to Textposition and delete until PLU Files Header
            fileHandle.SetBytePointerPosition(657);
            List<long> resultList = new List<long>();
            for (int i = 0; i < 50; i++)
            {
                long val = fileHandle.ReadBytesAsNumber(8, DataFormat.En_CharsReverse);
                if (val != 0)
                {
                    resultList.Add(val);
                }
            }

            return resultList;
        }
        #endregion

        /// <summary>
        /// Writes 99 group names of 18 bytes from offset 2, then cuts the file at 1784, which is 2
        /// + 99 × 18. The last group therefore ends exactly at the new file end.
        /// </summary>
        private void WriteDummyPluGroupsECR1880(ECRBinaryFile pFile)
        {
            // Set Filepointer to PluGroupCount after that
            // every PluGroup is always 18 bytes long
            pFile.SetBytePointerPosition(0002);

            // Write Default dummy groups
            for (int i = 0; i < 99; i++)
            {
                pFile.Add("DummyGroup", 18);
            }

            pFile.CropToLength(1784);
        }

        #endregion
    }
}
