/*
 * Maps an ECRModel to the set of binary configuration files the driver expects for that model.
 * Each entry pairs a file name and a configuration file type with a validation object built from a
 * SizeType, two numbers and two flags. CreateStandardFiles is the only public entry point and
 * hands each model to one private builder. Each builder constructs its list from literals and
 * returns it, with no shared state between calls. The ECR1880, ECR1280 and ECR1810 sets each hold
 * seven .ECR entries, while the ECR120 set holds five .BIN entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General.Enumerals;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;

namespace DALNETEC_ECRWrapper.Driver.Helper
{
    /// <summary>
    /// Has no fields and no cache, so the returned definitions can only change through the literals
    /// in the builders below.
    /// </summary>
    public static class ECRBinaryFileDefinitionCreator
    {
        /// <summary>
        /// Returns a newly built list on every call, so callers may change or extend the entries
        /// without affecting later calls. Unknown and any value outside the listed models
        /// throw rather than yielding an empty list.
        /// </summary>
        public static List<ECRBinaryConfigurationFile> CreateStandardFiles(ECRModel pModel)
        {
            // A new ECRModel member with no case here falls to the default branch and throws, so
            // every added model needs its own case.
            switch (pModel)
            {
                // Unknown raises ArgumentException while unlisted values raise
                // ArgumentOutOfRangeException, so a caller that catches only one of these types
                // will not catch the other.
                case ECRModel.Unknown:
                    throw new ArgumentException(nameof(pModel));
                case ECRModel.ECR120:
                    return GetECR120Files();
                case ECRModel.ECR1880:
                    return GetECR1880Files();
                case ECRModel.ECR1280:
                    return GetECR1280Files();
                case ECRModel.ECR1810:
                    return GetECR1810Files();
                // ECR220 deliberately reuses the ECR1280 file set. Any size change made for one of
                // these two models applies to the other as well.
                case ECRModel.ECR220:
                    return GetECR1280Files();
                default:
                    // Also reached by integers cast to ECRModel that match no named member, since
                    // a C# enum variable can hold any value of its underlying type.
                    throw new ArgumentOutOfRangeException(nameof(pModel));
            }
        }

        /// <summary>
        /// Among the .ECR sets this one passes the largest flat numbers for PRG_MODE (3378), S_MODE
        /// (15129), GRP_HEAD (17279) and GRP_FOOT (10799). It is also the only set that gives
        /// ElementNumberBytes to CLERK and DEPT (1 each) as well as to PLU (2).
        /// </summary>
        private static List<ECRBinaryConfigurationFile> GetECR1880Files()
        {
            // Only GRP_HEAD and GRP_FOOT pass false as the fourth validation argument, and every
            // other entry here passes true for both flags. Multiplicated entries pass two non-zero
            // numbers, while flat entries pass 0 as the second argument and put their number in
            // the third.
            List<ECRBinaryConfigurationFile> pList = new List<ECRBinaryConfigurationFile>
            {
                new ECRBinaryConfigurationFile
                {
                    // The names are relative, so each FileInfo resolves its full path against the
                    // process's current directory when the list is built. Nothing here checks
                    // whether the file exists.
                    File = new FileInfo("CLERK.ECR"),
                    Type = ECRConfigurationFileType.CLERK,
                    ElementNumberBytes = 1,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 28, 4, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PLU.ECR"),
                    Type = ECRConfigurationFileType.PLU,
                    ElementNumberBytes = 2,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 60, 1784, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PRG_MODE.ECR"),
                    Type = ECRConfigurationFileType.PRG_MODE,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 3378, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("S_MODE.ECR"),
                    Type = ECRConfigurationFileType.S_MODE,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 15129, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("DEPT.ECR"),
                    Type = ECRConfigurationFileType.DEPT,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 28, 182, true, true),
                    ElementNumberBytes = 1
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("GRP_HEAD.ECR"),
                    Type = ECRConfigurationFileType.GRP_HEAD,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 17279, false, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("GRP_FOOT.ECR"),
                    Type = ECRConfigurationFileType.GRP_FOOT,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 10799, false, true)
                }
            };
            // The list is returned as built and no reference to it is kept, so the caller owns it
            // outright.
            return pList;
        }

        /// <summary>
        /// The ECR120 uses .BIN names and a different layout. Here the multiplicated entries have
        /// one of their two size values at 0, and CLERK, PLU and DEPT pass false as the last
        /// argument, unlike the .ECR models.
        /// </summary>
        private static List<ECRBinaryConfigurationFile> GetECR120Files()
        {
            // There is no S_MODE or GRP_FOOT entry for this model, so code that looks up those
            // types in the result must cope with them being absent.
            List<ECRBinaryConfigurationFile> pList = new List<ECRBinaryConfigurationFile>
            {
                new ECRBinaryConfigurationFile
                {
                    // No entry in this set assigns ElementNumberBytes, so each one keeps the class
                    // default. The files use PRG_ and GRAPHHD names instead of the type names used
                    // by the .ECR sets.
                    File = new FileInfo("PRG_CLK.BIN"),
                    Type = ECRConfigurationFileType.CLERK,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 0, 130, true, false)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PRG_PLU.BIN"),
                    Type = ECRConfigurationFileType.PLU,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 18, 0, true, false)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PRG_MODE.BIN"),
                    Type = ECRConfigurationFileType.PRG_MODE,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 403, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PRG_DEPT.BIN"),
                    Type = ECRConfigurationFileType.DEPT,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 18, 0, true, false)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("GRAPHHD.BIN"),
                    Type = ECRConfigurationFileType.GRP_HEAD,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 9216, false, true)
                }
            };
            return pList;
        }

        /// <summary>
        /// File set for the ECR1280 model, which ECR220 also uses. Its PLU record values (44, 2) differ
        /// from the ECR1880/ECR1810 values (60, 1784).
        /// </summary>
        private static List<ECRBinaryConfigurationFile> GetECR1280Files()
        {
            // The names, types and order match the ECR1880 and ECR1810 sets, and only the numbers
            // differ. For example, CLERK passes 24 where both other sets pass 28, and PRG_MODE
            // passes 1683 against 3378 and 3090.
            List<ECRBinaryConfigurationFile> pList = new List<ECRBinaryConfigurationFile>
            {
                new ECRBinaryConfigurationFile
                {
                    // Unlike the ECR1880 set, CLERK and DEPT leave ElementNumberBytes at the class
                    // default here, and only PLU sets it, to 2.
                    File = new FileInfo("CLERK.ECR"),
                    Type = ECRConfigurationFileType.CLERK,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 24, 4, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PLU.ECR"),
                    Type = ECRConfigurationFileType.PLU,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 44, 2, true, true),
                    ElementNumberBytes = 2
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PRG_MODE.ECR"),
                    Type = ECRConfigurationFileType.PRG_MODE,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 1683, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("S_MODE.ECR"),
                    Type = ECRConfigurationFileType.S_MODE,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 6828, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("DEPT.ECR"),
                    Type = ECRConfigurationFileType.DEPT,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 28, 182, true, true),
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("GRP_HEAD.ECR"),
                    Type = ECRConfigurationFileType.GRP_HEAD,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 13823, false, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("GRP_FOOT.ECR"),
                    Type = ECRConfigurationFileType.GRP_FOOT,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 6911, false, true)
                }
            };
            return pList;
        }

        /// <summary>
        /// File set for the ECR1810 model. The sizes match the ECR1280 set for the header and footer
        /// graphics and the ECR1880 set for CLERK, PLU and DEPT.
        /// </summary>
        private static List<ECRBinaryConfigurationFile> GetECR1810Files()
        {
            // PRG_MODE (3090) and S_MODE (8357) are the only numbers unique to this set. Every
            // other entry repeats values from the ECR1880 or ECR1280 builder.
            List<ECRBinaryConfigurationFile> pList = new List<ECRBinaryConfigurationFile>
            {
                new ECRBinaryConfigurationFile
                {
                    // Each builder holds its own copy of these literals, so a value shared with
                    // another model must be changed in every builder that repeats it.
                    File = new FileInfo("CLERK.ECR"),
                    Type = ECRConfigurationFileType.CLERK,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 28, 4, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PLU.ECR"),
                    Type = ECRConfigurationFileType.PLU,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 60, 1784, true, true),
                    ElementNumberBytes = 2
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("PRG_MODE.ECR"),
                    Type = ECRConfigurationFileType.PRG_MODE,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 3090, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("S_MODE.ECR"),
                    Type = ECRConfigurationFileType.S_MODE,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 8357, true, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("DEPT.ECR"),
                    Type = ECRConfigurationFileType.DEPT,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.multiplicated, 28, 182, true, true),
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("GRP_HEAD.ECR"),
                    Type = ECRConfigurationFileType.GRP_HEAD,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 13823, false, true)
                },
                new ECRBinaryConfigurationFile
                {
                    File = new FileInfo("GRP_FOOT.ECR"),
                    Type = ECRConfigurationFileType.GRP_FOOT,
                    Validation = new ECRBinaryConfigurationFileValidation(SizeType.flat, 0, 6911, false, true)
                }
            };
            return pList;
        }
    }
}
