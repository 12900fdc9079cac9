/*
 * Converts the ECR220 register's function table, departments, department groups, captions and
 * logos between the driver's DTOs and the register's binary configuration files. GetFunctions
 * builds a fixed function table, derives each internal code from the external one, and then shifts
 * a few external codes. Departments and department groups share one department file. It holds a
 * count at offset 0, group records from offset 2 and department records from offset 182, and each
 * Read method takes the fields in the same order as the matching Write method. Captions are packed
 * back to back from offset 3524 in the enumeration order of mCaptionMapping, which both caption
 * methods and GetCaptionByOrderNumber walk, so that order and its lengths define the layout.
 * WriteLogo checks a bitmap's size and writes its converted pixels to the header or footer file.
 */
using log4net;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using SoftwareSwitches = MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;

namespace DALNETEC_ECRWrapper.Driver
{
    public partial class ECR220 : AECRWrapper
	{
        /// <summary>
        /// Returns a new list on each call, so callers can change entries without affecting other
        /// calls. Entries keep the listed order, and GetFunctionByExternalCode relies on that order
        /// when it takes the first match.
        /// </summary>
        private static List<FunctionDTO> GetFunctions()
        {
            var functionList = new List<FunctionDTO>
            {
                //Users and Cashier
                new FunctionDTO { InternalFunctionCode = 0, ExternalFunctionCode = 67, FunctionName = "Function_NoFunction", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 1, FunctionName = "Function_ClerkNumber", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 2, FunctionName = "Function_NoSale", MacroAllowed = true},
                
                //Basis part
                new FunctionDTO { ExternalFunctionCode = 3, FunctionName = "Function_x/time", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 4, FunctionName = "Function_Check", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 5, FunctionName = "Function_Card", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 6, FunctionName = "Function_Coupon", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 7, FunctionName = "Function_Credit1", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 8, FunctionName = "Function_Credit2", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 9, FunctionName = "Function_Credit3", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 10, FunctionName = "Function_Credit4", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 11, FunctionName = "Function_Credit5", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 12, FunctionName = "Function_Currency", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 13, FunctionName = "Function_Offert", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 15, FunctionName = "Function_Payin", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 16, FunctionName = "Function_Payout", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 17, FunctionName = "Function_Loan", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 18, FunctionName = "Function_PickUp", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 21, FunctionName = "Function_Percent1", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 22, FunctionName = "Function_Percent2", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 23, FunctionName = "Function_PlusMinus1", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 24, FunctionName = "Function_PlusMinus2", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 25, FunctionName = "Function_InstantCancel", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 26, FunctionName = "Function_Cancel", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 27, FunctionName = "Function_ReceiptCancel", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 28, FunctionName = "Function_Return", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 31, FunctionName = "Function_PluFixedKey", Type = SoftwareSwitches.FunctionType.Macro, MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 32, FunctionName = "Function_PluKey", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 33, FunctionName = "Function_Price", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 34, FunctionName = "Function_PluLevel1", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 35, FunctionName = "Function_PluLevel2", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 38, FunctionName = "Function_Price1", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 39, FunctionName = "Function_Price2", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 41, FunctionName = "Function_AddPlu", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 42, FunctionName = "Function_PriceQuery", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 58, FunctionName = "Function_TakeOut", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 62, FunctionName = "Function_ReceiptOnOff", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 66, FunctionName = "Function_EJView", MacroAllowed = true},
                new FunctionDTO { ExternalFunctionCode = 72, FunctionName = "Function_PopUpList1", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 73, FunctionName = "Function_PopUpList2", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 74, FunctionName = "Function_PopUpList3", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 75, FunctionName = "Function_PopUpList4", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 76, FunctionName = "Function_PopUpList5", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 77, FunctionName = "Function_PopUpPlu1", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 78, FunctionName = "Function_PopUpPlu2", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 79, FunctionName = "Function_PopUpPlu3", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 80, FunctionName = "Function_PopUpPlu4", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 81, FunctionName = "Function_PopUpPlu5", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 82, FunctionName = "Function_PopUpPlu6", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 83, FunctionName = "Function_PopUpPlu7", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 84, FunctionName = "Function_PopUpPlu8", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 85, FunctionName = "Function_PopUpPlu9", MacroAllowed = false},
                new FunctionDTO { ExternalFunctionCode = 86, FunctionName = "Function_PopUpPlu10", MacroAllowed = false},
            };

            // Every internal code is the external code plus 14, computed before the shifts below,
            // so shifted entries keep the internal code of their old external code. The 0 set in
            // the Function_NoFunction initializer is replaced here as well, which leaves that
            // entry at 67 + 14 = 81.
            foreach(FunctionDTO function in functionList)
            {
                function.InternalFunctionCode = function.ExternalFunctionCode + 14;
            }

            // The shifts run from the lowest code up, so moving 38 to 37 happens before 39 to 38
            // and no two entries share an external code when the next lookup runs. No entry has 37
            // at this point, so this first call finds nothing and leaves the list as it is. After
            // the next two calls Function_Price1 has external 37 and internal 52, and
            // Function_Price2 has external 38 and internal 53.
            ChangeExternalFunctionCode(functionList, 37, 36);
            ChangeExternalFunctionCode(functionList, 38, 37);
            ChangeExternalFunctionCode(functionList, 39, 38);

            return functionList;
        }

        /// <summary>
        /// Changes only the first entry whose external code matches. When none matches, the list is
        /// left unchanged and nothing fails.
        /// </summary>
        private static void ChangeExternalFunctionCode(List<FunctionDTO> pFunctionList, int pOldExternalFunctionCode, int pNewExternalFunctionCode)
        {
            FunctionDTO function = GetFunctionByExternalCode(pFunctionList, pOldExternalFunctionCode);
            if(function != null)
            {
                function.ExternalFunctionCode = pNewExternalFunctionCode;
            }            
        }

        /// <summary>
        /// Linear search that returns the first match in list order, or null when the list is null
        /// or holds no entry with that code.
        /// </summary>
        private static FunctionDTO GetFunctionByExternalCode(List<FunctionDTO> pFunctionList, int pExternalFunctionCode)
        {
            if(pFunctionList != null)
            {
                foreach(FunctionDTO function in pFunctionList)
                {
                    if(function.ExternalFunctionCode == pExternalFunctionCode)
                    {
                        return function;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the department records in the same field order WriteDepartments uses. The count
        /// read from the start of the file decides how many records are read from offset 182.
        /// </summary>
        private DepartmentList ReadDepartments()
        {
            ECRBinaryFile file = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.DepartmentFile);
            file.SetBytePointerPosition(0);
            int departmentAmount = (int)file.ReadBytesAsNumber(1, MiriRex.Helper.DataFormat.Decimal);

            DepartmentList departmentList = new DepartmentList();
            file.SetBytePointerPosition(182);
            for (int i = 0; i < departmentAmount; i++)
            {
                Department department = new Department();                
                department.Name = file.ReadByteAsCharacter(18);
                // The three option flags are the ones WriteDepartments packs into bits 0, 1 and 2
                // of one byte, read here as single, negative and hash. NextByte then moves the
                // pointer past the rest of that byte.
                department.NormalSingle = (file.ReadBit() ? ECRConfigurationSwitches.NormalSingle.Single : ECRConfigurationSwitches.NormalSingle.Normal);
                department.PositiveNegative = (file.ReadBit() ? ECRConfigurationSwitches.PositiveNegative.Negative : ECRConfigurationSwitches.PositiveNegative.Positive);
                department.Hash = (file.ReadBit() ? ECRConfigurationSwitches.YesNo.Yes : ECRConfigurationSwitches.YesNo.No);
                file.NextByte();
                // IDs are not stored in the file; they follow record position, so the first record
                // becomes department 1.
                department.DepartmentID = i + 1;
                department.DepartmentGroupID = (int)file.ReadBytesAsNumber();
                department.Price = (int)file.ReadBytesAsNumber(4, MiriRex.Helper.DataFormat.Hex);

                long taxrateId = file.ReadBytesAsNumber();
                // Stored tax values map back to standard tax IDs: 4 becomes ID 0 and any other
                // value is raised by one, so a stored 2 gives ID 3.
                if(taxrateId == 4)
                {
                    taxrateId = 0;
                }
                else
                {
                    taxrateId++;
                }
                department.Taxrate = TaxrateFactory.GetStandardTaxrateByID((int)taxrateId);

                // The take-out tax rate is stored the same way and decoded with the same mapping.
                taxrateId = file.ReadBytesAsNumber();
                if (taxrateId == 4)
                {
                    taxrateId = 0;
                }
                else
                {
                    taxrateId++;
                }
                department.TakeOutTaxrate = TaxrateFactory.GetStandardTaxrateByID((int)taxrateId);

                department.Halo = (ECRConfigurationSwitches.Halo)file.ReadBytesAsNumber();
                department.Lalo = (ECRConfigurationSwitches.Halo)file.ReadBytesAsNumber();
                

                departmentList.Add(department);
            }

            return departmentList;
        }

        /// <summary>
        /// Reads exactly nine group records from offset 2 and numbers them 1 to 9 by position. The
        /// byte after each group's output location is skipped, just as WriteDepartmentGroups skips
        /// it.
        /// </summary>
        private DepartmentGroupList ReadDepartmentGroups()
        {
            ECRBinaryFile file = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.DepartmentFile);
            file.SetBytePointerPosition(2);

            DepartmentGroupList departmentGroupList = new DepartmentGroupList();
            for (int i = 0; i < 9; i++)
            {
                DepartmentGroup departmentGroup = new DepartmentGroup();

                departmentGroup.Name = file.ReadByteAsCharacter(18);
                departmentGroup.GroupID = i + 1;
                departmentGroup.OutputLocation1280 = (ECRConfigurationSwitches.OutputLocation1280)file.ReadBytesAsNumber();
                file.NextByte();

                departmentGroupList.Add(departmentGroup);
            }            

            return departmentGroupList;
        }

        /// <summary>
        /// Writes into the caller's file without saving it, so the caller decides when WriteFile
        /// runs. The department count goes to offset 0 and the records follow from offset 182 in
        /// list order, and on reading that order becomes the department ID.
        /// </summary>
        private ECRBinaryConfigurationFile WriteDepartments(CashregisterDepartmerntConfiguration pDepartmentConfiguration, ECRBinaryConfigurationFile pFile)
        {
            pFile.SetBytePointerPosition(0);
            pFile.Add(pDepartmentConfiguration.Departments.Count, MiriRex.Helper.DataFormat.Decimal);

            pFile.SetBytePointerPosition(182);
            for (int i = 0; i < pDepartmentConfiguration.Departments.Count; i++)
            {
                Department department = pDepartmentConfiguration.Departments[i];

                pFile.Add(department.Name, 18);
                // The three option flags are packed into one byte: bit 0 for single, bit 1 for
                // negative and bit 2 for hash. A normal, positive, non-hash department writes 0.
                byte bitOptions = 0;
                if (department.NormalSingle == ECRConfigurationSwitches.NormalSingle.Single)
                {
                    bitOptions = BinaryHelper.SetBit(bitOptions, 0);
                }

                if (department.PositiveNegative == ECRConfigurationSwitches.PositiveNegative.Negative)
                {
                    bitOptions = BinaryHelper.SetBit(bitOptions, 1);
                }

                if (department.Hash == ECRConfigurationSwitches.YesNo.Yes)
                {
                    bitOptions = BinaryHelper.SetBit(bitOptions, 2);
                }

                pFile.Add(bitOptions);
                pFile.Add(department.DepartmentGroupID, MiriRex.Helper.DataFormat.HexPadded);
                pFile.Add(department.Price, 4, MiriRex.Helper.DataFormat.HexReversed);

                // The TaxID is stored as the read side expects: ID 0 is stored as 4 and other IDs
                // one lower.
                pFile.Add(department.Taxrate.TaxID == 0 ? 4 : department.Taxrate.TaxID - 1, MiriRex.Helper.DataFormat.HexPadded);
                pFile.Add(department.TakeOutTaxrate.TaxID == 0 ? 4 : department.TakeOutTaxrate.TaxID - 1, MiriRex.Helper.DataFormat.HexPadded);

                // HaloAsInt and LaloAsInt are written last, in the order ReadDepartments reads
                // Halo and Lalo.
                pFile.Add(department.HaloAsInt, MiriRex.Helper.DataFormat.HexPadded);
                pFile.Add(department.LaloAsInt, MiriRex.Helper.DataFormat.HexPadded);
            }

            return pFile;
        }

        /// <summary>
        /// Throws when the configuration or its department list is null, even though only the
        /// groups are written here. At most nine groups are written from offset 2. A list of 4
        /// writes four records and no other group slots, a list of 12 writes only the first nine,
        /// and a null group list writes nothing.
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


            pFile.SetBytePointerPosition(2);

            int maxLoopSize = 9;
            if(pDepartmentConfiguration.DepartmentGroups != null && pDepartmentConfiguration.DepartmentGroups.Count < 9)
            {
                maxLoopSize = pDepartmentConfiguration.DepartmentGroups.Count;
            }
            if (pDepartmentConfiguration.DepartmentGroups != null)
            {
                for (int i = 0; i < maxLoopSize; i++)
                {
                    DepartmentGroup departmentGroup = pDepartmentConfiguration.DepartmentGroups[i];

                    pFile.Add(departmentGroup.Name, 18);
                    pFile.Add(departmentGroup.OutputLocation1280AsInt, MiriRex.Helper.DataFormat.HexPadded);
                    pFile.NextByte();
                }
            }

            return pFile;
        }

        /// <summary>
        /// Maps a stored port value of 0 to 4 to its device setting. Any other value throws, so a
        /// file holding an unexpected value stops the caller instead of being read as None.
        /// </summary>
        private static ECRConfigurationSwitches.ComportDevice1280 NumberToComport(int pComport1Value)
        {
            switch (pComport1Value)
            {
                case 0:
                    return ECRConfigurationSwitches.ComportDevice1280.None;
                case 1:
                    return ECRConfigurationSwitches.ComportDevice1280.SSPPeripheral;
                case 2:
                    return ECRConfigurationSwitches.ComportDevice1280.MDEPeripheral;
                case 3:
                    return ECRConfigurationSwitches.ComportDevice1280.SafePeripheral;
                case 4:
                    return ECRConfigurationSwitches.ComportDevice1280.CashdrawerPeripheral;
                default:
                    throw new Exception("Unknown ComportSetting");
            }
        }

        /// <summary>
        /// Writes the configuration to the given <see cref="ECRBinaryConfigurationFile"/>
        /// </summary>
        /// <returns>modified <see cref="ECRBinaryConfigurationFile"/></returns>
        private ECRBinaryConfigurationFile WriteTextConfiguration(TextConfigurationDTO pConfig, ECRBinaryConfigurationFile pFile)
        {
            // A missing file is an error. A missing configuration or caption list returns the file
            // untouched and does not call WriteFile.
            if (pFile == null)
            {
                throw new ArgumentNullException("pFile");
            }
            if (pConfig == null)
            {
                return pFile;
            }
            if (pConfig.Captions == null)
            {
                return pFile;
            }            

            // Start for captions
            int positionCounter = 3524;

            // Write all defined Captions       
            if (mCaptionMapping != null)
            {
                // Positions follow the enumeration order of mCaptionMapping, and each caption
                // takes the number of bytes its value gives. With lengths 20 and 30, the first
                // caption is written at 3524, the second at 3544, and the next starts at 3574.
                foreach (KeyValuePair<ECRConfigurationSwitches.Caption, int> caption in mCaptionMapping)
                {
                    pFile.SetBytePointerPosition(positionCounter);

                    int captionLength = caption.Value;
                    // A zero length is skipped without advancing positionCounter, so the next
                    // caption is written at the same offset.
                    if (captionLength == 0)
                    {
                        Log.Warn("Length of caption: " + caption.ToString() + " is zero");                        
                        continue;
                    }

                    string text = "";
                    // A caption missing from the configuration is logged and written from an empty
                    // string. positionCounter still advances by its length, which keeps later
                    // captions at their offsets.
                    try
                    {
                        text = pConfig.GetCaptionByType(caption.Key);
                    }
                    catch
                    {
                        Log.Warn("Caption not found for: " + caption.Key.ToString());                        
                    }

                    pFile.Add(text, captionLength);

                    positionCounter += captionLength;
                }
            }

            // The file is saved here even when mCaptionMapping is null and no caption was written.
            pFile.WriteFile();

            return pFile;
        }

        /// <summary>
        /// Walks mCaptionMapping from the start and returns the key at the given zero-based
        /// position in its enumeration order. A position past the end, or a null mapping, yields
        /// CardReceiptGift instead of an error.
        /// </summary>
        private ECRConfigurationSwitches.Caption GetCaptionByOrderNumber(int pOrderNumber)
        {
            if (mCaptionMapping != null)
            {
                int counter = 0;
                foreach (KeyValuePair<ECRConfigurationSwitches.Caption, int> caption in mCaptionMapping)
                {
                    if (counter == pOrderNumber)
                    {
                        return caption.Key;
                    }
                    counter++;
                }
            }

            return ECRConfigurationSwitches.Caption.CardReceiptGift;
        }

        /// <summary>
        /// Reads captions one after another from 3524 without repositioning, so each read advances
        /// by the length mCaptionMapping gives. It therefore depends on the same order and lengths
        /// WriteTextConfiguration used. A null file yields an empty caption list, not null.
        /// </summary>
        private TextConfigurationDTO ReadTextConfiguration(ECRBinaryFile pFile)
        {            
            TextConfigurationDTO textConfiguration = new TextConfigurationDTO() { Captions = new List<ECRCaptionDTO>() };

            if (pFile == null)
            {
                return textConfiguration;
            }
            pFile.SetBytePointerPosition(3524);

            if (mCaptionMapping != null)
            {
                int counter = 0;
                foreach (KeyValuePair<ECRConfigurationSwitches.Caption, int> caption in mCaptionMapping)
                {
                    if (caption.Key == ECRConfigurationSwitches.Caption.Text186Caption001Text040)
                    {
                        Console.WriteLine();
                    }

                    ECRCaptionDTO captionDTO = new ECRCaptionDTO();
                    try
                    {
                        captionDTO.Caption = pFile.ReadByteAsCharacter(caption.Value, false, false);
                    }catch(Exception ex) {
                        Log.Warn(ex);
                        // After a failed read the counter is still increased, so later captions keep
                        // their own type and ID.
                        counter++;
                        continue;
                    }
                    // The type is taken by position in mCaptionMapping.
                    captionDTO.Type = GetCaptionByOrderNumber(counter);
                    // ID is the zero-based position in mCaptionMapping, not a count of captions
                    // added, so IDs skip any position whose read failed.
                    captionDTO.ID = counter;

                    textConfiguration.Captions.Add(captionDTO);
                    

                    counter++;
                }                
            }
            return textConfiguration;
        }

        /// <summary>
        /// Writes the bitmap's bytes to a new file object on the header file's path, or the footer
        /// file's path when pHeader is false, and saves it before returning.
        /// </summary>
        private ECRBinaryConfigurationFile WriteLogo(string pFilename, int pTargetLengthX, int pTargetLengthY, bool pHeader = true)
        {
            if (String.IsNullOrEmpty(pFilename))
            {
                throw new ArgumentException("filename of header not specified");
            }

            int length_x = pTargetLengthX;
            int length_y = pTargetLengthY;

            //Check size of logo
            Bitmap bitmap = new Bitmap(pFilename);
            // The bitmap must match the target width and height exactly; any other size throws
            // before the target file is opened.
            if (bitmap.Width != length_x)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + length_x + " * " + length_y + ")");
            }
            if (bitmap.Height != length_y)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + length_x + " * " + length_y + ")");
            }

            ECRBinaryConfigurationFile file = new ECRBinaryConfigurationFile(pHeader ? GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.HeaderFile).File.FullName : GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.FooterFile).File.FullName);
            // Pixels are converted to bytes, then bit-reversed and then inverted, in that order,
            // before being added to the file.
            byte[] bytes = ImageHelper.ConvertBitmapToByteArray(bitmap);
            bytes = BinaryHelper.ReverseBits(bytes);
            bytes = BinaryHelper.InvertByteArray(bytes);
            file.Add(bytes);
            file.WriteFile();

            return file;
        }
    }
}
