/*
 * Converts parts of the Sapphire_1280 binary configuration to and from the driver's configuration
 * objects. The parts covered are a fixed function-code table, department records, department-group
 * records, a numeric comport code and caption texts. Read methods fetch the file through
 * GetBinaryFile and decode fields at fixed byte offsets. Write methods take an
 * ECRBinaryConfigurationFile, move its byte pointer to those same offsets and append fields in the
 * same order, so each reader and its writer must keep one layout. Caption positions are translated
 * through the key/value pairs in mCaptionMapping, in both directions. Of the writers shown, only
 * WriteTextConfiguration calls WriteFile; the others just return the file.
 */
using System;
using System.Collections.Generic;
using log4net;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1280 : AECRWrapper
    {
        #region Mapping

     

        /// <summary>
        /// Builds the fixed function table for this register: one entry per external code 0–35 and
        /// 37–86, with MacroAllowed false for NoFunction and for codes 67–86. Only codes 30 and 31
        /// carry a Type (department or PLU as function). A fresh list is built on every call, so
        /// callers may change it without affecting later calls.
        /// </summary>
        private List<FunctionDTO> GetFunctions()
        {
            List<FunctionDTO> lFunctions = new List<FunctionDTO>();

            lFunctions.Add(new FunctionDTO() { InternalFunctionCode = 0, ExternalFunctionCode = 0, FunctionName = "Function_NoFunction", MacroAllowed = false});
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 1, FunctionName = "Function_ClerkNumber", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 2, FunctionName = "Function_NoSale", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 3, FunctionName = "Function_x/time", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 4, FunctionName = "Function_Check", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 5, FunctionName = "Function_Card", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 6, FunctionName = "Function_Coupon", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 7, FunctionName = "Function_Credit1", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 8, FunctionName = "Function_Credit2", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 9, FunctionName = "Function_Credit3", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 10, FunctionName = "Function_Credit4", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 11, FunctionName = "Function_Credit5", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 12, FunctionName = "Function_Currency", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 13, FunctionName = "Function_Offert", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 14, FunctionName = "Function_Tip", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 15, FunctionName = "Function_Payin", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 16, FunctionName = "Function_Payout", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 17, FunctionName = "Function_Loan", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 18, FunctionName = "Function_PickUp", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 19, FunctionName = "Function_RA_Loan", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 20, FunctionName = "Function_PO_Pickup", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 21, FunctionName = "Function_Percent1", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 22, FunctionName = "Function_Percent2", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 23, FunctionName = "Function_PlusMinus1", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 24, FunctionName = "Function_PlusMinus2", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 25, FunctionName = "Function_InstantCancel", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 26, FunctionName = "Function_Cancel", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 27, FunctionName = "Function_ReceiptCancel", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 28, FunctionName = "Function_Return", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 29, FunctionName = "Function_DepartmentShift", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 30, FunctionName = "Function_DepartmentFixedKey", Type = SoftwareSwitches.FunctionType.DepartmentAsFunction, MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 31, FunctionName = "Function_PluFixedKey", Type = SoftwareSwitches.FunctionType.PluAsFunction, MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 32, FunctionName = "Function_PluKey", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 33, FunctionName = "Function_Price", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 34, FunctionName = "Function_PluLevel1", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 35, FunctionName = "Function_PluLevel2", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 37, FunctionName = "Function_KeyLevelChange", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 38, FunctionName = "Function_Price1", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 39, FunctionName = "Function_Price2", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 40, FunctionName = "Function_EAN", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 41, FunctionName = "Function_AddPlu", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 42, FunctionName = "Function_PriceQuery", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 43, FunctionName = "Function_PartialReceipt", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 44, FunctionName = "Function_000", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 45, FunctionName = "Function_TableNumber", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 46, FunctionName = "Function_GuestNumber", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 47, FunctionName = "Function_SecondTableNumber", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 48, FunctionName = "Function_Review", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 49, FunctionName = "Function_CancelAfterBalance", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 50, FunctionName = "Function_SubTotal", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 51, FunctionName = "Function_TableSplit", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 52, FunctionName = "Function_TableGather", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 53, FunctionName = "Function_TableChange", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 54, FunctionName = "Function_TableReturn", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 55, FunctionName = "Function_ClerkTableTransfer", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 56, FunctionName = "Function_TableNumber_NewBlance", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 57, FunctionName = "Function_Pub", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 58, FunctionName = "Function_TakeOut", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 59, FunctionName = "Function_PayTransfer", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 60, FunctionName = "Function_EqualPayment", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 61, FunctionName = "Function_CookingMessage", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 62, FunctionName = "Function_ReceiptOnOff", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 63, FunctionName = "Function_Bewirtungsbeleg", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 64, FunctionName = "Function_PaymentTypeChange", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 65, FunctionName = "Function_Memo", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 66, FunctionName = "Function_EJView", MacroAllowed = true });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 67, FunctionName = "Function_Function1", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 68, FunctionName = "Function_Function2", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 69, FunctionName = "Function_Function3", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 70, FunctionName = "Function_Function4", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 71, FunctionName = "Function_Function5", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 72, FunctionName = "Function_PopUpList1", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 73, FunctionName = "Function_PopUpList2", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 74, FunctionName = "Function_PopUpList3", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 75, FunctionName = "Function_PopUpList4", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 76, FunctionName = "Function_PopUpList5", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 77, FunctionName = "Function_PopUpPlu1", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 78, FunctionName = "Function_PopUpPlu2", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 79, FunctionName = "Function_PopUpPlu3", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 80, FunctionName = "Function_PopUpPlu4", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 81, FunctionName = "Function_PopUpPlu5", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 82, FunctionName = "Function_PopUpPlu6", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 83, FunctionName = "Function_PopUpPlu7", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 84, FunctionName = "Function_PopUpPlu8", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 85, FunctionName = "Function_PopUpPlu9", MacroAllowed = false });
            lFunctions.Add(new FunctionDTO() { ExternalFunctionCode = 86, FunctionName = "Function_PopUpPlu10", MacroAllowed = false });

            // The internal code is derived here rather than in the initializers, so one offset
            // applies to every entry.
            foreach (FunctionDTO lFunction in lFunctions)
            {
                // Every entry gets external + 14, for example ExternalFunctionCode 1 (ClerkNumber)
                // gives 15 and 86 (PopUpPlu10) gives 100.
                lFunction.InternalFunctionCode = lFunction.ExternalFunctionCode + 14; //Mit Request um ganze Zahlen erhöhen
            }

            return lFunctions;
        }

        #endregion Mapping

   

  

        #region Read Department

        /// <summary>
        /// Linear search that returns the first department whose DepartmentID matches. It returns
        /// null when the configuration is null or nothing matches, so callers must handle null.
        /// </summary>
        private Department GetDepartmentByID(long pDepartmentID, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            if (pDepartmentConfig != null)
            {
                foreach (Department lDepartment in pDepartmentConfig.Departments)
                {
                    if (lDepartment.DepartmentID == pDepartmentID)
                    {
                        return lDepartment;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Decodes department records from the Sapphire_1280 file, mirroring the field order used
        /// by WriteDepartments. The record count comes from the file itself, so the number of
        /// records read depends only on that stored byte.
        /// </summary>
        private DepartmentList ReadDepartments()
        {
            ECRBinaryFile lFile = this.GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.Sapphire_1280, false);
            lFile.SetBytePointerPosition(0);

            // Only one byte is read for the count, so it ranges from 0 to 255; a count of 0 yields
            // an empty list.
            int lDepartmentCount = (int)lFile.ReadBytesAsNumber(1);

            DepartmentList lDepartments = new DepartmentList();
            // Records are read back to back from this fixed offset, in the same order that
            // WriteDepartments appends them.
            lFile.SetBytePointerPosition(182);

            for (int i = 0; i < lDepartmentCount; i++)
            {
                Department lDepartment = new Department();
                // The name occupies a fixed 18-byte field, matching the 18 passed to pFile.Add on
                // the write side.
                lDepartment.Name = lFile.ReadByteAsCharacter(18);

                // These three bits are read in the order WriteDepartments sets bits 0, 1 and 2
                // (Normal, Negativ, Hash yes), so a set bit maps to Normal, Negativ and Yes
                // respectively. NextByte then moves on from the flag byte.
                lDepartment.NormalSingle = lFile.ReadBit() ? ECRConfigurationSwitches.NormalSingle.Normal : ECRConfigurationSwitches.NormalSingle.Single;
                lDepartment.PositiveNegative = lFile.ReadBit() ? ECRConfigurationSwitches.PositiveNegative.Negativ : ECRConfigurationSwitches.PositiveNegative.Positiv;
                lDepartment.Hash = lFile.ReadBit() ? ECRConfigurationSwitches.YesNo.Yes : ECRConfigurationSwitches.YesNo.No;
                lFile.NextByte();

                // No ID is stored in the record, so a department's ID is purely its position in
                // the file, for example the third record read becomes ID 3.
                lDepartment.DepartmentID = i+1; //DepartmentID ist in der Binärdatei 0...n, wir benötigen aber 1...n+1
                lDepartment.DepartmentGroupID = (int)lFile.ReadBytesAsNumber();
                // Price is a 4-byte little-endian field, while the surrounding single-value fields
                // are read with the default width and byte order.
                lDepartment.Price = (int) lFile.ReadBytesAsNumber(4, DataFormat.LittleEndian);

                long lTaxrateID = lFile.ReadBytesAsNumber();
                // Only the stored tax ID is kept in the file; the full tax rate is rebuilt from
                // the standard rates through TaxrateFactory, for both normal and take-out rates.
                lDepartment.Taxrate = TaxrateFactory.GetStandardTaxrateByID((int)lTaxrateID);

                lTaxrateID = lFile.ReadBytesAsNumber();
                lDepartment.TakeOutTaxrate = TaxrateFactory.GetStandardTaxrateByID((int)lTaxrateID);

                // The stored numbers are cast straight to the enum, so a value outside the enum's
                // defined members is kept as an undefined enum value rather than rejected.
                lDepartment.Halo = (ECRConfigurationSwitches.Halo) (int)lFile.ReadBytesAsNumber();
                lDepartment.Lalo = (ECRConfigurationSwitches.Halo) (int)lFile.ReadBytesAsNumber();

                lDepartments.Add(lDepartment);
            }

            return lDepartments;
        }

        #endregion Read Department

        #region Department Groups

        /// <summary>
        /// Reads exactly nine department-group slots, whatever DepartmentGroups count was written;
        /// slots that were never written come back with whatever bytes the file held.
        /// </summary>
        private DepartmentGroupList ReadDepartmentGroups()
        {
            ECRBinaryFile lFile = this.GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.Sapphire_1280, false);
            lFile.SetBytePointerPosition(2);

            DepartmentGroupList lDepartmentGroups = new DepartmentGroupList();
            // GroupID is the slot number plus one, so slot 0 becomes group 1 and slot 8 becomes
            // group 9.
            for (int i = 0; i < 9; i++)
            {
                DepartmentGroup lDepartmentGroup = new DepartmentGroup();
                lDepartmentGroup.Name = lFile.ReadByteAsCharacter(18);
                lDepartmentGroup.GroupID = i + 1;
                // After the output-location number, NextByte moves past the extra byte that
                // WriteDepartmentGroups leaves for the second printer type.
                lDepartmentGroup.OutputLocation1280 = (ECRConfigurationSwitches.OutputLocation1280)lFile.ReadBytesAsNumber();
                lFile.NextByte();

                lDepartmentGroups.Add(lDepartmentGroup);
            }

            return lDepartmentGroups;
        }

        #endregion Department Groups

        #region Write Department

        /// <summary>
        /// Writes the department count and then one record per department, in list order, into the
        /// given file and returns that same file. Because IDs are not stored, the list order fixes
        /// the IDs that ReadDepartments later assigns (position + 1). The file is not saved here.
        /// </summary>
        private ECRBinaryConfigurationFile WriteDepartments(CashregisterDepartmerntConfiguration pDepartmentConfiguration, ECRBinaryConfigurationFile pFile)
        {
            pFile.SetBytePointerPosition(0);
            // The count goes to offset 0, where ReadDepartments reads it back as a single byte.
            pFile.Add(pDepartmentConfiguration.Departments.Count, DataFormat.BigEndianNull);
            // The pointer is moved to the start of the record area before any record is appended.
            pFile.SetBytePointerPosition(182);

            for (int i = 0; i < pDepartmentConfiguration.Departments.Count; i++)
            {
                Department lDepartment = pDepartmentConfiguration.Departments[i];

                pFile.Add(lDepartment.Name, 18);

                // Flag byte built from the three switches: bit 0 for Normal, bit 1 for Negativ,
                // bit 2 for Hash yes. For example, a Normal, Positiv department with Hash Yes
                // gives bits 0 and 2, i.e. 0x05.
                byte lByte = 0x00;
                
                if (lDepartment.NormalSingle == ECRConfigurationSwitches.NormalSingle.Normal)
                {
                    lByte = BinaryHelper.SetBit(lByte, 0);
                }

                if (lDepartment.PositiveNegative == ECRConfigurationSwitches.PositiveNegative.Negativ)
                {
                    lByte = BinaryHelper.SetBit(lByte, 1);
                }

                if (lDepartment.Hash == ECRConfigurationSwitches.YesNo.Yes)
                {
                    lByte = BinaryHelper.SetBit(lByte, 2);
                }
                
                pFile.Add(lByte);
                pFile.Add(lDepartment.DepartmentGroupID, DataFormat.BigEndian);
                // Price is written with 4 bytes and little-endian order to match the 4-byte
                // little-endian read in ReadDepartments.
                pFile.Add(lDepartment.Price, 4, DataFormat.LittleEndianNull);
                // Only TaxID is written for each rate, so both Taxrate and TakeOutTaxrate must be
                // non-null here; the reader rebuilds the rates from these IDs.
                pFile.Add(lDepartment.Taxrate.TaxID, DataFormat.BigEndian);
                pFile.Add(lDepartment.TakeOutTaxrate.TaxID, DataFormat.BigEndian);
                pFile.Add(lDepartment.HaloAsInt, DataFormat.BigEndian);
                pFile.Add(lDepartment.LaloAsInt, DataFormat.BigEndian);
            }

            return pFile;
        }

        #endregion Write Department

        #region Departmentgroup

        /// <summary>
        /// Writes up to nine department groups into the group area and returns the same file
        /// without saving it. Both checks use the same parameter name, so the exception text does
        /// not say whether the configuration or its Departments list was null.
        /// </summary>
        private static ECRBinaryConfigurationFile WriteDepartmentGroups(CashregisterDepartmerntConfiguration pDepartmentConfiguration, ECRBinaryConfigurationFile pFile)
        {
            if (pDepartmentConfiguration == null)
            {
                throw new ArgumentNullException("pDepartmentConfiguration");
            }

            if (pDepartmentConfiguration.Departments == null)
            {
                throw new ArgumentNullException("pDepartmentConfiguration");
            }

            // The pointer is set even when no groups are written, so later appends in that case
            // continue from this offset.
            pFile.SetBytePointerPosition(2);

            // The count is capped at nine slots. For example, 5 groups writes 5 slots and leaves
            // slots 6–9 as they were in pFile, and 12 groups writes only the first 9.
            int lCount = 9;
            if (pDepartmentConfiguration.DepartmentGroups != null && pDepartmentConfiguration.DepartmentGroups.Count < 9)
            {
                lCount = pDepartmentConfiguration.DepartmentGroups.Count;
            }

            // A null group list writes nothing and is not treated as an error, unlike a null
            // Departments list.
            if (pDepartmentConfiguration.DepartmentGroups != null)
            {
                for (int i = 0; i < lCount; i++)
                {
                    DepartmentGroup lDepartmentGroup = pDepartmentConfiguration.DepartmentGroups[i];

                    pFile.Add(lDepartmentGroup.Name, 18);
                    // Each group slot is written as an 18-byte name, the output-location number
                    // and one skipped byte, matching the slot that ReadDepartmentGroups reads.
                    pFile.Add(lDepartmentGroup.OutputLocation1280AsInt , DataFormat.BigEndian);
                    pFile.NextByte();   //Den zweiten Druckertyp (Ext) wird im 1280 nicht verwendet: blind ein \0 reinschreiben
                }
            }

            return pFile;
        }

        #endregion Departmentgroup

        #region POS3545
        /// <summary>
        /// Maps the stored comport number to its device: 0 COM1, 1 COM2, 2 LAN, 3 Printer, 4 USB.
        /// Any other value throws a plain Exception instead of falling back to a default.
        /// </summary>
        private ECRConfigurationSwitches.ComportDevice1280 NumberToComport(int pComport1Value)
        {
            switch (pComport1Value)
            {
                case 0:
                    return ECRConfigurationSwitches.ComportDevice1280.COM1;
                case 1:
                    return ECRConfigurationSwitches.ComportDevice1280.COM2;
                case 2:
                    return ECRConfigurationSwitches.ComportDevice1280.LAN;
                case 3:
                    return ECRConfigurationSwitches.ComportDevice1280.Printer;
                case 4:
                    return ECRConfigurationSwitches.ComportDevice1280.USB;
                default:
                    throw new Exception("Unknown ComportSetting");
            }
        }


        #endregion POS3545



        #region Texts

        /// <summary>
        /// Returns the slot index for a caption by scanning mCaptionMapping for the first pair with
        /// that key. For additional key texts the mapped number is shifted down by 190, because
        /// ReadTextConfiguration numbers those slots after the 190 button texts. For example, a
        /// mapping of 195 gives index 5. A caption with no mapping throws.
        /// </summary>
        int GetPositionByType(ECRConfigurationSwitches.Caption pType, ECRConfigurationSwitches.CaptionType pCaptionType)
        {
            foreach (var lKeyValuePair in mCaptionMapping)
            {
                if (lKeyValuePair.Key == pType)
                {
                    int lPosition = lKeyValuePair.Value;
                    int lInternalPosition = lKeyValuePair.Value;

                    if (pCaptionType == ECRConfigurationSwitches.CaptionType.AdditionalKeyText)
                    {
                        // The shift is applied only for AdditionalKeyText; other caption types
                        // return the mapped number unchanged.
                        lInternalPosition = lPosition - 190;
                    }

                    return lInternalPosition;
                }
            }

            throw new Exception("Unknown CaptionType: " + pType);
        }

        /// <summary>
        /// Writes each caption into its fixed-width slot and then saves the file. If the
        /// configuration or its caption list is null, it returns at once without writing or saving.
        /// Captions are written in list order, so if two captions map to the same slot, the later
        /// one wins.
        /// </summary>
        ECRBinaryConfigurationFile WriteTextConfiguration(TextConfigurationDTO pConfig, ECRBinaryConfigurationFile pFile)
        {
            if (pConfig == null)
            {
                return pFile;
            }

            if (pConfig.Captions == null)
            {
                return pFile;
            }

            foreach (ECRCaptionDTO lCaption in pConfig.Captions)
            {
                // Only SingleClerkEditorButtonText goes to the 12-byte table; every other
                // CaptionType is written to the 32-byte table.
                if (lCaption.CaptionType == ECRConfigurationSwitches.CaptionType.SingleClerkEditorButtonText)
                {
                    int lPosition = GetPositionByType(lCaption.Type, ECRConfigurationSwitches.CaptionType.SingleClerkEditorButtonText);
                    // For example, position 3 gives offset 3524 + 36 = 3560. The first table holds
                    // 190 entries of 12 bytes, so it ends at 3524 + 2280 = 5804, where the second
                    // table begins.
                    int lBytes = 3524 + (lPosition * 12);


                    pFile.SetBytePointerPosition(lBytes);
                    pFile.Add(lCaption.Caption, 12);
                }
                else
                {
                    int lPosition = GetPositionByType(lCaption.Type, ECRConfigurationSwitches.CaptionType.AdditionalKeyText);
                    // For example, a mapping of 192 becomes index 2 and offset 5804 + 64 = 5868.
                    int lBytes = 5804 + (lPosition * 32);

                    pFile.SetBytePointerPosition(lBytes);
                    pFile.Add(lCaption.Caption, 32);
                }
            }

            // This is the point where changes made to pFile by this method are saved, and it runs
            // only when there were captions to write.
            pFile.WriteFile();
            return pFile;
        }

        /// <summary>
        /// Reverse lookup over mCaptionMapping that returns the first key whose value equals the
        /// slot number. Unmapped slots yield NoCaption, so reading never fails on an unknown slot.
        /// </summary>
        ECRConfigurationSwitches.Caption GetCaptionByOrderNumber(int pOrderNumber)
        {
            foreach (var lKeyValuePair in mCaptionMapping)
            {
                if (lKeyValuePair.Value == pOrderNumber)
                {
                    return lKeyValuePair.Key;
                }
            }

            return ECRConfigurationSwitches.Caption.NoCaption;
        }

        /// <summary>
        /// Reads both caption tables sequentially from offset 3524: 190 twelve-byte button texts
        /// followed directly by 32 thirty-two-byte additional key texts, 222 entries in all. Every
        /// slot is returned, including those that map to NoCaption.
        /// </summary>
        TextConfigurationDTO ReadTextConfiguration(ECRBinaryFile pSModefile)
        {
            List<ECRCaptionDTO> lCaptions = new List<ECRCaptionDTO>();

            pSModefile.SetBytePointerPosition(3524);
            int lCounter = 0;
            // Slot numbers 0–189 are looked up directly in mCaptionMapping for this table.
            for (int i = 0; i < 190; i++)
            {
                ECRCaptionDTO lECRCaption = new ECRCaptionDTO();
                lECRCaption.Caption = pSModefile.ReadByteAsCharacter(12, true, true);
                lECRCaption.CaptionType = ECRConfigurationSwitches.CaptionType.SingleClerkEditorButtonText;
                lECRCaption.Type = this.GetCaptionByOrderNumber(lCounter);
                lCaptions.Add(lECRCaption);
                lCounter++;
            }

            // The second table needs no repositioning, because reading 190 × 12 bytes leaves the
            // pointer at 5804, the offset the writer uses for this table.
            for (int i = 0; i < 32; i++)
            {
                ECRCaptionDTO lECRCaption = new ECRCaptionDTO();
                lECRCaption.Caption = pSModefile.ReadByteAsCharacter(32, true, true);
                lECRCaption.CaptionType = ECRConfigurationSwitches.CaptionType.AdditionalKeyText;
                // lCounter continues from 190, so this table is looked up with values 190–221;
                // GetPositionByType subtracts 190 again when writing these captions back.
                lECRCaption.Type = this.GetCaptionByOrderNumber(lCounter);
                lCaptions.Add(lECRCaption);
                lCounter++;
            }

            return new TextConfigurationDTO() { Captions = lCaptions };
        }
        #endregion Texts
    }
}
