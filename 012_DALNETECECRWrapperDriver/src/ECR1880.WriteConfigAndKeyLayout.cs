/*
 * Turns register configuration objects into binary configuration files for the ECR1880 and
 * describes its keyboard grid. Each WriteConfig overload handles one kind of configuration. It
 * gets a file object from GetBinaryFile, moves a byte pointer to fixed offsets, appends encoded
 * fields, then calls WriteFile and returns the file in a list. The logo overload is the exception:
 * it collects whatever WriteLogo returns. The keyboard overload only dispatches on the model's key
 * type. GetKeyboardLayoutMetadata supplies the grid size, limits and reserved keys for that same
 * key type, and it writes a Flat default onto the register when no keyboard type is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.KeyboardType;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using ECRConfigurationFileType = MiriRex.Enum.SoftwareSwitches.ECRConfigurationFileType;

namespace DALNETEC_ECRWrapper.Driver
{
	partial class ECR1880 : AECRWrapper
	{
		#region Public Methodes

		public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRLogoConfigurationDTO pConfig)
		{
            // Each logo that is present and converts without error adds one entry, so the list can
            // hold zero, one or two files.
            List<ECRBinaryConfigurationFile> files = new List<ECRBinaryConfigurationFile>();

            if (pConfig.HeaderLogo != null)
            {
                // A failing header logo is only logged, so the footer is still attempted and the
                // header is simply left out of the result.
                try
                {
                    // The header is converted at 480 by 288; the footer below uses 480 by 180. The
                    // final flag is true only for the header.
                    files.Add(WriteLogo(pConfig.HeaderLogo.Filename, 480, 288, true));
                }
                catch (System.Exception e)
                {
                    Log.Error("Error while writing graphical header", e);

                }
            }

            if (pConfig.FooterLogo != null)
            {
                try
                {
                    files.Add(WriteLogo(pConfig.FooterLogo.Filename, 480, 180, false));
                }
                catch (System.Exception e)
                {
                    Log.Error("Error while writing graphical footer", e);

                }                    
            }

          return files;
		}



        /// <summary>
        /// Builds the clerk file from a 4-byte header and one 28-byte record per clerk, written in
        /// list order. The header holds the clerk count and the system settings byte.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRClerkConfiguration pConfig)
        {
            // overrideExistingFile is false here, as in the popup writer. Bytes this method skips
            // over are not written by it.
            ECRBinaryConfigurationFile file = GetBinaryFile(ECRConfigurationFileType.SALSTA, overrideExistingFile: false);

            // The count written here must match the number of records appended below, because the
            // final crop length is computed from the same Count.
            file.Add(pConfig.Clerks.Count, DataFormat.BinaryData);
            file.NextByte();


            //PINRequestFlag
            byte systemSettings = ClerkSystemConfigurationToByte(pConfig.ClerkSystemSettings);

            file.Add(systemSettings);
            file.NextByte();

            // Clerk records start at byte 4 whatever the header wrote. Byte positions between the
            // settings byte and offset 4 are not written by this method.
            file.SetBytePointerPosition(4);
            foreach (ClerkDTO clerk in pConfig.Clerks)
            {
                // The record's fields follow in a fixed order, and the 28-byte record size assumed
                // by the crop depends on each Add keeping its width. Changing any field's width or
                // order shifts every later clerk.
                file.Add(clerk.Name, maxLength: 18);
                file.Add(clerk.ClerkType2AsInt, DataFormat.WrongBcd);
                file.NextByte();

                // bytes 20-21
                file.Add(clerk.Pin, maxLength: 2, pConvertMethod: DataFormat.Binary);

                file.Add(clerk.Rate, maxLength: 2, pConvertMethod: DataFormat.Bcd);

                file.Add(clerk.HaloAsint, DataFormat.WrongBcd);

                file.Add(clerk.LaloAsInt, DataFormat.WrongBcd);
                

                //Byte 25 
                byte operator1 = 0;
                // Each switch that is Ok sets its own bit, and every other bit stays clear. For
                // example, if only ConditionClear and Void are Ok, bits 0 and 6 are set in
                // operator1.
                if (clerk.ConditionClear == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 0);
                }
                if (clerk.PlusMinusOne == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 1);
                }
                if (clerk.PlusMinusTwo == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 2);
                }
                if (clerk.PercentOne == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 3);
                }
                if (clerk.PercentTwo == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 4);
                }
                if (clerk.Return == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 5);
                }
                if (clerk.Void == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 6);
                }
                if (clerk.AllVoid == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator1 = BinaryHelper.SetBit(operator1, 7);
                }
                file.Add(operator1);

                // Only bits 0 to 2 are used in this second permission byte, so bits 3 to 7 are
                // always written as zero.
                byte operator2 = 0b00000000;
                if (clerk.NegativeEntry == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator2 = BinaryHelper.SetBit(operator2, 0);
                }
                if (clerk.NegativeTotal == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator2 = BinaryHelper.SetBit(operator2, 1);
                }
                if (clerk.Po == ECRConfigurationSwitches.OkNotOk.Ok)
                {
                    operator2 = BinaryHelper.SetBit(operator2, 2);
                }
                file.Add(operator2);
            }

            // For example, 3 clerks give 28 * 3 + 4 = 88 bytes. With no clerks the file is just
            // the 4-byte header, and anything past the last record is dropped.
            int fileLength = (28 * pConfig.Clerks.Count) + 4;

            file.CropToLength(fileLength);
            file.WriteFile();
            return new List<ECRBinaryConfigurationFile>() { file };
        }


        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, KeyboardLayoutConfiguration pConfig)
        {
            // Flat keyboards go to the flat writer, and every other key type goes to the hub
            // writer. CashregisterModel and KeyboardType must be non-null here.
            // GetKeyboardLayoutMetadata is the method that fills in a missing KeyboardType.
            if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat)
            {
                return WritekeyboardLayoutFlat(pRegister, pConfig);
            }
            else
            {
                return WriteKeyboardLayoutHub(pRegister, pConfig);
            }
        }



        /// <summary>
        /// Writes PLU popup lists starting at byte 2869 and function popup lists starting at byte
        /// 10549 of the same Popup file. Both regions are written before the single WriteFile call.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, PopUpAndMacroListConfigurationDTO pConfig)
        {
            ECRBinaryConfigurationFile file = GetBinaryFile(ECRConfigurationFileType.Popup, overrideExistingFile: false);
            CashregisterProgrammingMetadata metaData = GetProgrammingMetadata(pRegister);

            file.SetBytePointerPosition(2869);
            // The limits come from the register's programming metadata, so the number of lists and
            // slots written depends on the model.
            int maxPluPopupList = metaData.MaxPluPopUpLists;
            int maxPluPerPopupList = metaData.MaxNumberPluOnPluList;
            //PLU Popup Lists 1-16

            if (pConfig.PopUpPluLists != null)
            {
                // The padded list is assigned back to pConfig, so the caller's configuration
                // object is changed as a side effect.
                pConfig.PopUpPluLists = FillPopUpPluListList(maxPluPopupList, pConfig.PopUpPluLists);
                for (int i = 0; i < pConfig.PopUpPluLists.Count; i++)
                {
                    // A null list is replaced by an empty DTO only for this iteration. The padded
                    // slot list is stored on that temporary object, not in pConfig.
                    PopUpPluListDTO popUpPluList = pConfig.PopUpPluLists[i] ?? new PopUpPluListDTO();
                    popUpPluList.Plus = FillListWithEmptyElements(maxPluPerPopupList, popUpPluList.Plus);
					foreach (PluDTO plu in popUpPluList.Plus)
					{
						// An empty slot is written as zero in the same 8-wide field that a PLU ID
						// uses, which keeps later entries at their fixed positions.
						if (plu == null)
						{
							file.Add(0, maxLength: 8, pConvertMethod: DataFormat.WrongBcd);
						}
						else
						{
							file.Add(plu.PluID, 8, DataFormat.Bcd);
						}
					}
				}
			}



			//Function Popup Lists 17-32
			file.SetBytePointerPosition(10549);
			// The two limit variables are reused for the function region. If PopUpPluLists was
			// null, the PLU region is left unwritten and only the pointer jump above still
			// happens.
			maxPluPopupList = metaData.MaxFunctionPopUpLists;
			maxPluPerPopupList = metaData.MaxFunctionsPerPopUpList;

			if (pConfig.PopUpFunctionLists != null)
			{
				pConfig.PopUpFunctionLists = FillPopUpPluListList(maxPluPopupList, pConfig.PopUpFunctionLists);
				for (int i = 0; i < pConfig.PopUpFunctionLists.Count; i++)
				{
					PopUpFunctionListDTO popUpPluList = pConfig.PopUpFunctionLists[i] ?? new PopUpFunctionListDTO();
					popUpPluList.Functions = FillListWithEmptyElements(maxPluPerPopupList, popUpPluList.Functions);
					foreach (FunctionDTO function in popUpPluList.Functions)
					{
						// A slot counts as empty when it is null or its external code is 0, and it
						// is written as 255. Otherwise the internal code is written. The two
						// checks use different code properties.
						if (function == null || function.ExternalFunctionCode == 0)
						{
							file.Add(255, pConvertMethod: DataFormat.BinaryData);
						}
						else
						{
							// Each function slot takes one byte, so with N lists of M slots this
							// region spans N * M bytes from offset 10549.
							file.Add(function.InternalFunctionCode, 1, DataFormat.BinaryData);
						}
					}
				}
			}
						

			// The file is written once, after both regions, so a failure earlier in the method
			// leaves nothing written by this call.
			file.WriteFile();
            return new List<ECRBinaryConfigurationFile>() { file };
        }

        #endregion

		#region Private Methodes


		/// <summary>
		/// Reads the RAM allocation from the Popup file, the same file type that the popup writer
		/// fills. The file is fetched with overrideExistingFile false and passed to
		/// GetRamAllocationFromFile.
		/// </summary>
		private ECRRamAllocationDTO GetActualRamAllocation()
		{
			ECRBinaryConfigurationFile specialEntriesProgFile = GetBinaryFile(ECRConfigurationFileType.Popup, overrideExistingFile: false);

			ECRRamAllocationDTO actualRamAllocation = GetRamAllocationFromFile(specialEntriesProgFile);
			return actualRamAllocation;
		}

		#region Conversion methodes

        /// <summary>
        /// With maps to 1 and Without maps to 0. Any other enum value throws
        /// ArgumentOutOfRangeException naming pCheckDigit.
        /// </summary>
        private int BarcodeCheckDigitToInteger(ECRConfigurationSwitches.WithWithout pCheckDigit)
        {
            switch (pCheckDigit)
            {
                case ECRConfigurationSwitches.WithWithout.With:
                    {
                        return 1;
                    }
                case ECRConfigurationSwitches.WithWithout.Without:
                    {
                        return 0;
                    }
                default:
                    throw new ArgumentOutOfRangeException("pCheckDigit");
            }
        }


		/// <summary>
		/// 1880 internal prefix handling 2->0 ; 3->1
		/// </summary>
		/// <param name="pPrefix"></param>
		/// <returns></returns>
        private int PrefixToInternalprefix(int pPrefix)
        {
            // Prefixes 2 to 6 map to 0 to 4 by subtracting 2; for example, 5 gives 3. Any other
            // value, such as 1 or 7, falls to 0, so it cannot be told apart from prefix 2.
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

                default:
                    return 0;
            }
        }

		/// <summary>
		/// 1880 internal prefix handling 0->2 ; 1->3
		/// </summary>
		/// <param name="pPrefixAsNumber"></param>
		/// <returns></returns>
        private int InternalprefixToPrefix(int pPrefixAsNumber)
        {
            // This is the inverse of PrefixToInternalprefix for 0 to 4, adding 2; for example, 3
            // gives 5. Any other internal value gives 2, so a prefix of 7 round-trips as 7 to 0 to
            // 2.
            switch (pPrefixAsNumber)
                {
                    case 0:
                    {
                        return 2;
                    }

                    case 1:
                    {
                        return 3;
                    }
                    case 2:
                    {
                        return 4;
                    }
                    case 3:
                    {
                        return 5;
                    }
                    case 4:
                    {
                        return 6;
                    }

                    default:
                    {
                        return 2;
                    }
                }
            }



		#endregion

		#endregion



		/// <summary>
		/// A register without a model gets a default metadata object with nothing set. A missing
		/// KeyboardType is set to Flat on the register itself, and this also steers later keyboard
		/// writes to the flat writer.
		/// </summary>
		public KeyboardLayoutMetadata GetKeyboardLayoutMetadata(CashRegister pRegister)
		{
			KeyboardLayoutMetadata layoutMetadata = new KeyboardLayoutMetadata();
			if (pRegister.CashregisterModel == null)
			{
				return layoutMetadata;
			}

			if (pRegister.CashregisterModel.KeyboardType == null)
			{
				pRegister.CashregisterModel.KeyboardType = new KeyboardMetadata() { KeyboardKeyType = KeyboardKeyType.Flat };
			}

			//if the keyboardKeyType is flat -> the keyboard has 8 rows (0-7), else 6 rows (0-5) for a trackowl keyboard
			if (pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat)
			{
				// Both layouts are 15 columns wide and differ only in row count, which matches the
				// largest CoordX and CoordY used in the reserved key lists.
				layoutMetadata.X = 15;
				layoutMetadata.Y = 8;
			}
			else
			{
				layoutMetadata.X = 15;

				// bei 1880 only 6 rows neccessary; eventuelly "hyperswich"
				layoutMetadata.Y = 6;
			}


			// KeyboardKeyType is reported from the register's model, like the reserved keys and
			// row count.
			layoutMetadata.KeyboardKeyType = pRegister.CashregisterModel.KeyboardType.KeyboardKeyType;


			// These limits are the same for both keyboard types.
			layoutMetadata.MaxNumberDepartmentKeys = 100;
			layoutMetadata.MaxNumberPluKeys = 100;
			layoutMetadata.MaxPluLevel = 3;
			// A new list is built on every call, so callers may modify the returned keys without
			// affecting later calls.
			layoutMetadata.ReservedKeys = pRegister.CashregisterModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat ? GetReservedKeysFlat() : GetReservedKeysHub();
			return layoutMetadata;
		}

		/// <summary>
		/// Lists the 22 fixed hub keys, each with grid coordinates within 15 by 6 and a function
		/// plus key type. The DeleteItem and ReceiptReprint functions each appear twice, at columns
		/// 14 and 15 of rows 5 and 6. Some pairs use different names for the function and the key
		/// type: Treat with NoRecalls, VoidLast with CancelReceipt, and Amount with Department.
		/// </summary>
		private static List<KeyboardKey> GetReservedKeysHub()
		{
			// Key 69 at the top-left corner carries NoFunction and NoType, which marks that
			// position as reserved without assigning it an action.
			return new List<KeyboardKey>()
			{
				new KeyboardKey() { KeyNumber = 69, CoordX = 1, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.NoFunction }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.NoType },
				new KeyboardKey() { KeyNumber = 70, CoordX = 4, CoordY = 2, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PopMenu }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PopMenu },
                new KeyboardKey() {KeyNumber = 71, CoordX = 5, CoordY = 3, Function =  new FunctionDTO() { InternalFunctionCode = (int) FunctionMembers.Security}, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Security},
				new KeyboardKey() { KeyNumber = 72, CoordX = 4, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.ClerkPassword }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.ClerkPassword },
				new KeyboardKey() { KeyNumber = 73, CoordX = 3, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PotMinus }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PercentMinus },

				new KeyboardKey() { KeyNumber = 74, CoordX = 5, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PotPlus }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PercentPlus },
				new KeyboardKey() { KeyNumber = 75, CoordX = 4, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PlusMinus2 }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PlusMinus2 },
				new KeyboardKey() { KeyNumber = 76, CoordX = 3, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PlusMinus1 }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PlusMinus1 },

				new KeyboardKey() { KeyNumber = 89, CoordX = 15, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.DeleteItem }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.DeleteItem },
				new KeyboardKey() { KeyNumber = 87, CoordX = 14, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.DeleteItem }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.DeleteItem },
				new KeyboardKey() { KeyNumber = 77, CoordX = 5, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.CompareQty }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.QuantityCheck },
				new KeyboardKey() { KeyNumber = 78, CoordX = 4, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Void }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Void },
				new KeyboardKey() { KeyNumber = 79, CoordX = 3, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.VoidReturn }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.VoidReturn },
				new KeyboardKey() { KeyNumber = 83, CoordX = 2, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Treat }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.NoRecalls },
				new KeyboardKey() { KeyNumber = 84, CoordX = 1, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.LastItemCancel }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.LastItemCancel },

				new KeyboardKey() { KeyNumber = 90, CoordX = 15, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.ReceiptReprint }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.ReceiptReprint },
				new KeyboardKey() { KeyNumber = 88, CoordX = 14, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.ReceiptReprint }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.ReceiptReprint },
				new KeyboardKey() { KeyNumber = 80, CoordX = 5, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Payroll }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Payroll },
				new KeyboardKey() { KeyNumber = 81, CoordX = 4, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.VoidLast }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.CancelReceipt },
				new KeyboardKey() { KeyNumber = 82, CoordX = 3, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Cash }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Cash },
				new KeyboardKey() { KeyNumber = 85, CoordX = 2, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Plu }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Plu },
				new KeyboardKey() { KeyNumber = 86, CoordX = 1, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Amount }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Department }
			};
		}

		/// <summary>
		/// Lists the 20 fixed flat keys. Each key number follows (CoordY - 1) * 15 + (16 - CoordX).
		/// For example, PopMenu at column 4, row 4 gives 45 + 12 = 57, and Department at column 1,
		/// row 8 gives 105 + 15 = 120. Unlike the hub list, DeleteItem and ReceiptReprint each
		/// appear only once, at column 15.
		/// </summary>
		private static List<KeyboardKey> GetReservedKeysFlat()
		{
			// A key added here must keep its coordinates inside the 15 by 8 grid reported by
			// GetKeyboardLayoutMetadata, and its number must follow the same formula so that it
			// stays consistent with the other keys.
			return new List<KeyboardKey>()
			{

				//row 1
				new KeyboardKey() { KeyNumber = 15, CoordX = 1, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.NoFunction }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.NoType },
				//row 4
				new KeyboardKey() { KeyNumber = 57, CoordX = 4, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PopMenu }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PopMenu },
				//row 5
				new KeyboardKey() { KeyNumber = 71, CoordX = 5, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Security }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Security },
				new KeyboardKey() { KeyNumber = 72, CoordX = 4, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.ClerkPassword }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.ClerkPassword },
				new KeyboardKey() { KeyNumber = 73, CoordX = 3, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PotMinus }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PercentMinus },

				//row 6
				new KeyboardKey() { KeyNumber = 86, CoordX = 5, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PotPlus }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PercentPlus },
				new KeyboardKey() { KeyNumber = 87, CoordX = 4, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PlusMinus2 }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PlusMinus2 },
				new KeyboardKey() { KeyNumber = 88, CoordX = 3, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.PlusMinus1 }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.PlusMinus1 },

				//row 7
				new KeyboardKey() { KeyNumber = 91, CoordX = 15, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.DeleteItem }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.DeleteItem },
				new KeyboardKey() { KeyNumber = 101, CoordX = 5, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.CompareQty }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.QuantityCheck },
				new KeyboardKey() { KeyNumber = 102, CoordX = 4, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Void }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Void },
				new KeyboardKey() { KeyNumber = 103, CoordX = 3, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.VoidReturn }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.VoidReturn },
				new KeyboardKey() { KeyNumber = 104, CoordX = 2, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Treat }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.NoRecalls },
				new KeyboardKey() { KeyNumber = 105, CoordX = 1, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.LastItemCancel }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.LastItemCancel },

				//row 8
				new KeyboardKey() { KeyNumber = 106, CoordX = 15, CoordY = 8, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.ReceiptReprint }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.ReceiptReprint },
				new KeyboardKey() { KeyNumber = 116, CoordX = 5, CoordY = 8, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Payroll }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Payroll },
				new KeyboardKey() { KeyNumber = 117, CoordX = 4, CoordY = 8, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.VoidLast }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.CancelReceipt },
				new KeyboardKey() { KeyNumber = 118, CoordX = 3, CoordY = 8, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Cash }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Cash },
				new KeyboardKey() { KeyNumber = 119, CoordX = 2, CoordY = 8, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Plu }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Plu },
				new KeyboardKey() { KeyNumber = 120, CoordX = 1, CoordY = 8, Function = new FunctionDTO() { InternalFunctionCode = (int)FunctionMembers.Amount }, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Department }
			};
		}
}
}
