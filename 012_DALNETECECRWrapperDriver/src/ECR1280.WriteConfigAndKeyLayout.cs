/*
 * Turns the register's configuration objects into the binary files the 1280 register loads:
 * graphical header and footer logos, the clerk table, the keyboard layout, and the PLU and
 * function pop-up lists. The clerk, keyboard and pop-up overloads get a buffer from GetBinaryFile,
 * move the write position to fixed byte offsets and add values in BCD, binary or MoneyNumber
 * format. They then call WriteFile and return that one buffer in a list. The keyboard layout and
 * the pop-up lists both target the KeyBoardLayout file type: key definitions from offset 32,
 * department and PLU key tables from 288 to 1503, pop-up PLUs from 1504 and pop-up functions from
 * 3424. Private helpers pad lists to the register's sizes, map grid coordinates to hardware key
 * numbers and describe the reserved keys of the 11 by 7 keyboard.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System;
using System.Collections.Generic;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1280 : AECRWrapper
    {
        /// <summary>
        /// Renders the header and footer logos independently. Each is skipped when its DTO or
        /// filename is missing, and an exception in one is logged without stopping the other. The
        /// returned list therefore holds zero, one or two files, header first.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRLogoConfigurationDTO pConfig)
        {
            List<ECRBinaryConfigurationFile> files = new List<ECRBinaryConfigurationFile>();

            if (pConfig.HeaderLogo != null)
            {
                try
                {
                    //Header Logo
                    if (!string.IsNullOrEmpty(pConfig.HeaderLogo.Filename))
                    {
                        // The header is rendered at 384 by 288 and cropped to a fixed byte length;
                        // the true flag is passed only for the header.
                        var headerLogo = WriteLogo(pConfig.HeaderLogo.Filename, 384, 288, true);
                        headerLogo.CropToLength(13823);
                        files.Add(headerLogo);
                    }
                }
                catch (Exception e)
                {
                    // Failures are only logged, so a bad header image leaves the header out of the
                    // result instead of failing the whole call.
                    Log.Error("Error while writing graphical header", e);
                }
            }

            if (pConfig.FooterLogo != null)
            {
                try
                {
                    //Footer Logo
                    if (!string.IsNullOrEmpty(pConfig.FooterLogo.Filename))
                    {
                        // The footer uses the same width at half the header's height (144), a
                        // shorter fixed crop length and the false flag.
                        var footerLogo = WriteLogo(pConfig.FooterLogo.Filename, 384, 144, false);
                        footerLogo.CropToLength(6911);
                        files.Add(footerLogo);
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Error while writing graphical footer", e);
                }
            }

            // Unlike the other overloads, this one does not call WriteFile on the returned
            // buffers.
            return files;
        }

        /// <summary>
        /// Builds the clerk file. A header holds the clerk count and the system settings byte, then
        /// one fixed-layout record per clerk follows from offset 4, in list order.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRClerkConfiguration pConfig)
        {
            ECRBinaryConfigurationFile file = GetBinaryFile(ECRConfigurationFileType.Clerks);

            // The count is taken from the same list that is iterated below, so it always matches
            // the number of records written.
            file.Add(pConfig.Clerks.Count, DataFormat.BCD);
            file.NextByte();
            byte clerkSystemSetting = ClerkSystemConfigurationToByte(pConfig.ClerkSystemSettings);
            file.Add(clerkSystemSetting);

            // Records begin at offset 4 however many bytes the header wrote.
            file.SetBytePointerPosition(4);
            foreach (var pClerk in pConfig.Clerks)
            {
                // Each record holds the name in an 18-byte field, the clerk type as binary, one
                // skipped byte, the PIN as a two-byte MoneyNumber, then two switch bytes.
                file.Add(pClerk.Name, 18);
                file.Add(pClerk.ClerkType2AsInt, DataFormat.Binary);
                file.NextByte();
                // Pin must be a decimal integer string. Empty, null or non-numeric text makes
                // int.Parse throw, and then no file is written at all.
                file.Add(int.Parse(pClerk.Pin), 2, DataFormat.MoneyNumber);

                // Each permission set to Ok sets one bit: condition clear bit 0, plus/minus one
                // bit 1, plus/minus two bit 2, percent one bit 3, percent two bit 4, return bit 5,
                // void bit 6, all void bit 7. Example: if only ConditionClear and Void are Ok,
                // bits 0 and 6 are set and all others stay clear.
                byte switches = 0;
                if (pClerk.ConditionClear == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 0);
                }
                if (pClerk.PlusMinusOne == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 1);
                }
                if (pClerk.PlusMinusTwo == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 2);
                }
                if (pClerk.PercentOne == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 3);
                }
                if (pClerk.PercentTwo == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 4);
                }
                if (pClerk.Return == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 5);
                }

                if (pClerk.Void == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 6);
                }
                if (pClerk.AllVoid == OkNotOk.Ok)
                {
                    switches = BinaryHelper.SetBit(switches, 7);
                }
                file.Add(switches);

                // The second switch byte uses only bits 0 to 2 (negative entry, negative total,
                // Po); bits 3 to 7 always stay zero.
                byte switch7_8 = 0;
                if (pClerk.NegativeEntry == OkNotOk.Ok)
                {
                    switch7_8 = BinaryHelper.SetBit(switch7_8, 0);
                }
                if (pClerk.NegativeTotal == OkNotOk.Ok)
                {
                    switch7_8 = BinaryHelper.SetBit(switch7_8, 1);
                }
                if (pClerk.Po == OkNotOk.Ok)
                {
                    switch7_8 = BinaryHelper.SetBit(switch7_8, 2);
                }
                file.Add(switch7_8);
            }

            //Set EOF
            file.CropToLength(file.Content.Count - 1);

            // The file is written once, after the trailing byte has been trimmed.
            file.WriteFile();
            return new List<ECRBinaryConfigurationFile>()
            {
                file
            };
        }

        /// <summary>
        /// Writes each non-reserved key's internal function code into the definition area. It also
        /// fills two compact tables, one for department keys and one for PLU keys, each limited to
        /// 64 entries and filled in KeyMap order.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, KeyboardLayoutConfiguration pConfig)
        {
            ECRBinaryConfigurationFile file = GetBinaryFile(ECRConfigurationFileType.KeyBoardLayout);

            // Each counter is the next free slot in its table. It advances only when an entry is
            // actually written, so skipped keys leave no gaps in the tables.
            int pluKeyCounter = 0;
            int departmentKeyCounter = 0;

            foreach (var pKey in pConfig.KeyMap)
            {
                // Reserved keys get nothing written by this method, neither a definition byte nor
                // a table entry.
                if (pKey.IsReserved == false)
                {
                    int definitionPosition = CoordToDefinitionPosition(pKey.CoordX, pKey.CoordY);
                    int offsetToEntry = GetOffsetByCoordX(pKey.CoordX);

                    // This is the offset of the definition slot: 32, plus the zero-based
                    // definition position, plus the column offset. For example, position 5 with
                    // offset 2 lands at 32 + 4 + 2 = 38.
                    var bytePointerPosition = 32 + (definitionPosition - 1) + offsetToEntry;
                    file.SetBytePointerPosition(bytePointerPosition);

                    //Check werbindung ExternalFuntion - InternalFunktion zu
                    if (pKey.Function.InternalFunctionCode == 0 && pKey.Function.ExternalFunctionCode != 0)
                    {
                        // A missing internal code is derived from the external code, and the
                        // result is stored back on the caller's key object, not just in the file.
                        // A key with both codes 0 is written as code 0.
                        pKey.Function.InternalFunctionCode = ExternalToInternalFunctionCode(pKey.Function.ExternalFunctionCode);
                    }
                    file.Add(pKey.Function.InternalFunctionCode, DataFormat.BCD);

                    if (IsDepartmentKey(pKey))
                    {
                        // A department key without a department, or with ID 0, still gets its
                        // function code above but no table entry. Once 64 entries exist, further
                        // department keys reach only the definition area.
                        if (pKey.Department != null && pKey.Department.DepartmentID != 0 && departmentKeyCounter < 64)
                        {
                            var keyNumber = CoordToHardwareKeyNumber(pKey.CoordX, pKey.CoordY);
                            // Department key numbers occupy 288 to 351 and the matching department
                            // IDs 352 to 415, paired by the same counter index.
                            file.SetBytePointerPosition(288 + departmentKeyCounter);
                            file.Add(keyNumber, DataFormat.BCD);

                            var departmentNumber = pKey.Department.DepartmentID;
                            file.SetBytePointerPosition(352 + departmentKeyCounter);
                            file.Add(departmentNumber);
                            departmentKeyCounter++;
                        }
                    }
                    else if (IsPlukey(pKey))
                    {
                        if (pluKeyCounter < 64)
                        {
                            var keyNumber = CoordToHardwareKeyNumber(pKey.CoordX, pKey.CoordY);
                            // PLU key numbers occupy 416 to 479, indexed by the PLU counter.
                            file.SetBytePointerPosition(416 + pluKeyCounter);
                            file.Add(keyNumber, DataFormat.BCD);

                            // Each PLU key owns 16 bytes from 480: the level 1 PLU ID at +0 and
                            // the level 2 ID at +8, both as 8-byte MoneyNumbers. Slot 63 starts at
                            // 480 + 63 * 16 = 1488 and ends at 1503.
                            var initialBytePosition = 480 + (pluKeyCounter * 16);

                            // A missing level leaves its 8 bytes unwritten, but the slot is still
                            // used up and the counter still advances.
                            if(pKey.Plu != null)
                            {
                                file.SetBytePointerPosition(initialBytePosition);
                                file.Add(pKey.Plu.PluID, 8, DataFormat.MoneyNumber);
                            }

                            if (pKey.PluLevel2 != null)
                            {
                                file.SetBytePointerPosition(initialBytePosition + 8);
                                file.Add(pKey.PluLevel2.PluID, 8, DataFormat.MoneyNumber);
                            }

                            pluKeyCounter++;
                        }
                    }
                }
            }

            file.WriteFile();
            return new List<ECRBinaryConfigurationFile>()
            {
                file
            };
        }

        /// <summary>
        /// Writes PLU pop-up lists from 1504 and function pop-up lists from 3424 into the keyboard
        /// layout file type, using per-register limits from GetProgrammingMetadata. Both list
        /// collections are padded in place on pConfig up to the maximum count.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, PopUpAndMacroListConfigurationDTO pConfig)
        {
            ECRBinaryConfigurationFile file = GetBinaryFile(ECRConfigurationFileType.KeyBoardLayout);
            var metaData = GetProgrammingMetadata(pRegister);

            int maxLists = metaData.MaxPluPopUpLists;
            int maxElementsInList = metaData.MaxNumberPluOnPluList;

            // 1504 is where the 64 PLU key slots end (480 + 64 * 16). The PLU lists must fit in
            // the 3424 - 1504 = 1920 bytes before the function area, that is maxLists *
            // maxElementsInList eight-byte IDs.
            file.SetBytePointerPosition(1504);
            // With a null collection no PLU list bytes are written at all, whereas a list of empty
            // lists writes zeros.
            if (pConfig.PopUpPluLists != null)
            {
                // Padding keeps every list at a fixed stride, so list i starts at 1504 + i *
                // maxElementsInList * 8. For example, with 10 elements per list, list 2 starts at
                // 1504 + 160 = 1664.
                pConfig.PopUpPluLists = FillPopUpPluListList(maxLists, pConfig.PopUpPluLists);
                for (var i = 0; i < pConfig.PopUpPluLists.Count; i++)
                {
                    // A null entry is replaced only locally; the collection itself keeps the null.
                    PopUpPluListDTO list = pConfig.PopUpPluLists[i] ?? new PopUpPluListDTO();

                    // Padding items have PluID 0 and are written as zero MoneyNumbers. A list
                    // longer than the maximum is written in full, which shifts every later list.
                    list.Plus = FillListWithEmptyElements(maxElementsInList, list.Plus);

                    foreach (var plu in list.Plus)
                    { 
                        // Null elements are written as eight zero bytes in binary format.
                        if(plu == null)
                        {
                            file.Add(0, 8, DataFormat.Binary);
                            continue;
                        }
                        file.Add(plu.PluID, 8, DataFormat.MoneyNumber);
                    }
                }
            }

            //FunctionsPopUpList
            file.SetBytePointerPosition(3424);
            // Function lists use their own metadata limits, separate from the PLU limits above.
            maxLists = metaData.MaxFunctionPopUpLists;
            maxElementsInList = metaData.MaxFunctionsPerPopUpList;
            if (pConfig.PopUpFunctionLists != null)
            {
                pConfig.PopUpFunctionLists = FillPopUpPluListList(maxLists, pConfig.PopUpFunctionLists);
                foreach(PopUpFunctionListDTO pPopUpFunctionList in pConfig.PopUpFunctionLists)
                {
                    PopUpFunctionListDTO list = pPopUpFunctionList ?? new PopUpFunctionListDTO();

                    // This overload also turns a null Functions list into a new one, so even a
                    // freshly created list object has elements to write.
                    list.Functions = FillListWithEmptyElements(maxElementsInList, list.Functions);
                   
                    foreach (var functions in list.Functions)
                    {
                        // Empty slots, whether null or the padding entries with code 0, are
                        // written as 255. Real codes are written as one BCD byte each.
                        if (functions == null || functions.InternalFunctionCode == 0)
                        {
                            file.Add(255, DataFormat.BCD);
                            continue;
                        }
                        file.Add(functions.InternalFunctionCode, 1, DataFormat.BCD);
                    }
                }
            }

            file.WriteFile();
            return new List<ECRBinaryConfigurationFile>()
            {
                file
            };
        }

        #region private methodes

        /// <summary>
        /// Pads a PLU list in place with PluID 0 items up to pMaxPlusInList and returns the same
        /// instance. A list already at or above the limit is returned unchanged and never
        /// truncated.
        /// </summary>
        private List<PluDTO> FillListWithEmptyElements(int pMaxPlusInList, List<PluDTO> pList)
        {
            if (pList.Count >= pMaxPlusInList)
            {
                return pList;
            }

            for (var i = pList.Count; i < pMaxPlusInList; i++)
            {
                pList.Add(new PluDTO() { PluID = 0 });
            }

            return pList;
        }

        /// <summary>
        /// Pads the function pop-up collection in place with new empty list objects up to
        /// pMaxLists. Longer collections are returned as they are.
        /// </summary>
        private List<PopUpFunctionListDTO> FillPopUpPluListList(int pMaxLists, List<PopUpFunctionListDTO> pPopUpFunctionLists)
        {
            if (pPopUpFunctionLists.Count >= pMaxLists)
            {
                return pPopUpFunctionLists;
            }

            for (var i = pPopUpFunctionLists.Count; i < pMaxLists; i++)
            {
                pPopUpFunctionLists.Add(new PopUpFunctionListDTO());
            }

            return pPopUpFunctionLists;
        }

        /// <summary>
        /// Pads the PLU pop-up collection the same way, with new empty PopUpPluListDTO objects.
        /// </summary>
        private List<PopUpPluListDTO> FillPopUpPluListList(int pMaxLists, List<PopUpPluListDTO> pList)
        {
            if (pList.Count >= pMaxLists)
            {
                return pList;
            }

            for (var i = pList.Count; i < pMaxLists; i++)
            {
                pList.Add(new PopUpPluListDTO());
            }

            return pList;
        }

        /// <summary>
        /// Unlike the PLU variant, a null list is replaced by a new one, so the caller must use the
        /// return value. Padding entries carry code 0, which the pop-up writer turns into 255.
        /// </summary>
        private List<FunctionDTO> FillListWithEmptyElements(int pMaxElementsInList, List<FunctionDTO> pFunctions)
        {
            if (pFunctions == null)
            {
                pFunctions = new List<FunctionDTO>();
            }

            if (pFunctions.Count >= pMaxElementsInList)
            {
                return pFunctions;
            }

            while (pFunctions.Count < pMaxElementsInList)
            {
                pFunctions.Add(new FunctionDTO() { InternalFunctionCode = 0 });
            }

            return pFunctions;
        }

        /// <summary>
        /// Searches GetFunctions linearly and returns the first function whose internal code
        /// matches, or null when none matches.
        /// </summary>
        private FunctionDTO GetFunctionByInternalCode(int pInternalFunctionNuber)
        {
            foreach (var function in GetFunctions())
            {
                if(function.InternalFunctionCode == pInternalFunctionNuber)
                {
                    return function;
                }

            }

            return null;
        }

        /// <summary>
        /// Describes the programmable 11 by 7 keyboard (X columns, Y rows) and its reserved keys.
        /// Columns 1 to 5 of rows 1 and 2 are reserved with code 255. The other reserved keys carry
        /// code 0 and a KeyboardKeyType naming their fixed role.
        /// </summary>
        private KeyboardLayoutMetadata GetKeyBoardLayoutMetaData()
        {
            var layout = new KeyboardLayoutMetadata()
            {
                KeyboardLayoutIsProgrammable = true,
                Y = 7,
                X = 11,
                ReservedKeys = new List<KeyboardKey>()
            };

            // These ten keys cover the block from column 1 to 5 in rows 1 and 2, and all use
            // function code 255.
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 1,
                CoordY = 1,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 1,
                CoordY = 2,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 2,
                CoordY = 1,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 2,
                CoordY = 2,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 3,
                CoordY = 1,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 3,
                CoordY = 2,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 4,
                CoordY = 1,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });


            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 4,
                CoordY = 2,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 5,
                CoordY = 1,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey,

            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 5,
                CoordY = 2,
                Function = new FunctionDTO() { InternalFunctionCode = 255 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ReservedKey

            });

            //a
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 3,
                CoordY = 4,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.IdKey

            });

            //z 
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 4,
                CoordY = 4,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ZKey

            });

            //b 
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 5,
                CoordY = 4,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.BonDMeKey

            });

            //2
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 3,
                CoordY = 5,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.TotalKey

            });

            //% 
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 4,
                CoordY = 5,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.PercentKey

            });

            //3 
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 5,
                CoordY = 5,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.CertificateKey

            });

            //1
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 3,
                CoordY = 6,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.CashTenderKey

            });

            //COMM
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 4,
                CoordY = 6,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.CommKey

            });

            //R
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 5,
                CoordY = 6,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.RKey

            });

            //0
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 3,
                CoordY = 7,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.NumOKey

            });

            //Key tab
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 4,
                CoordY = 7,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.TabKey

            });

            //.00
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 5,
                CoordY = 7,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.DotKey

            });

            //Key TOT 
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 10,
                CoordY = 7,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.KMinusKey
            });

            // In columns 10 and 11, row 7 holds KMinusKey, row 6 holds BothKKeys, and rows 1 and 2
            // hold the key off/on and clerk change/clerk roles.
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 11,
                CoordY = 7,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.KMinusKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 10,
                CoordY = 6,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.BothKKeys
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 11,
                CoordY = 6,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.BothKKeys
            });

            // Columns 1 and 2 of row 7 are both negative keys, and row 3 of the same columns holds
            // the Po and Ra keys.
            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 1,
                CoordY = 7,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.NegativeKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 2,
                CoordY = 7,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.NegativeKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 1,
                CoordY = 3,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.PoKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 2,
                CoordY = 3,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.RaKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 11,
                CoordY = 1,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ClerkChangeKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 11,
                CoordY = 2,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.ClerkKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 10,
                CoordY = 1,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.KeyOffKey
            });

            layout.ReservedKeys.Add(new KeyboardKey()
            {
                CoordX = 10,
                CoordY = 2,
                Function = new FunctionDTO() { InternalFunctionCode = 0 },
                IsReserved = true,
                KeyboardKeyType = KeyboardKeyType.KeyOnKey
            });

            // Both key kinds are limited to 84. MaxPluLevel 2 matches the two PLU IDs (+0 and +8)
            // in each PLU key slot of the layout file.
            layout.MaxNumberDepartmentKeys = 84;
            layout.MaxNumberPluKeys = 84;
            layout.MaxPluLevel = 2;
            return layout;
        }

        /// <summary>
        /// Maps a grid coordinate to the hardware key number. Column 1 starts at 166 and each
        /// further column is 16 lower, then the row minus one is subtracted. Examples: (1,1) gives
        /// 166, (3,5) gives 134 - 4 = 130, and (11,7) gives 6 - 6 = 0.
        /// </summary>
        private int CoordToHardwareKeyNumber(int pCoordX, int pCoordY)
        {
            if(pCoordX == 1)
            {
                return 166 - (pCoordY-1);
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

            // Only the column is range-checked: a column outside 1 to 11 throws, while the row is
            // used as given.
            throw new ArgumentException("Coords out of bounds");

        }
        #endregion
    }
}
