/*
 * Maps files to the journal or security export formats the program reads. It uses substring tests
 * on the name and extension, exact-name lists and, on request, a content probe that builds a
 * journal index. GetModelByFile and IsFromDataModel tie the single-format tests to FiscalDataModel
 * values. FilterByDataModel and ContainsJournalFiles apply those tests to collections. No state is
 * kept, and every call rebuilds its own name list.
 */
using System.Collections.Generic;
using System.IO;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.TSERepair;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.JournalModels.General
{
    /// <summary>
    /// Classifies journal and security export files mostly by file name; only the EJALL and IXNOVIK
    /// checks can fall back to reading the file content.
    /// </summary>
    public static class JournalFileDeterminationHelper
    {
        /// <summary>
        /// The name is tested first, after lowercasing, so "Store_EJALL.DAT" passes. The file is
        /// indexed through CheckManufacturerByFileContent only when that test fails and
        /// pCheckContent is true.
        /// </summary>
        public static bool IsEJFile(FileInfo pFileInfo,bool pCheckContent = false)
        {
            if (pFileInfo == null) return false;
            if (pFileInfo.Name.ToLower().Contains("ejall") && pFileInfo.Extension.ToLower() == ".dat")
                return true;
            if (pCheckContent)
                return CheckManufacturerByFileContent(pFileInfo, JournalMode.EJALL);
            return false;
        }

        public static bool IsIXNOVIKFile(FileInfo pFileInfo, bool pIncludeSafetyCopy = false,bool pCheckFileContent = false)
        {
            if (pFileInfo == null) return false;
            string ext = pFileInfo.Extension.ToLower();
            string name = pFileInfo.Name.ToLower();
            if (ext == ".ej")
            {
                // Names containing '$' are rejected unless pIncludeSafetyCopy is true, so "A$1.ej"
                // is false by default and never reaches the content check.
                if (pIncludeSafetyCopy == false)
                {
                    if (name.Contains("$") == false)
                        return true;
                    return false;
                }
                return true;
            }
            // Files without the .ej extension reach the content probe only when pCheckFileContent
            // is true.
            if (pCheckFileContent)
                return CheckManufacturerByFileContent(pFileInfo, JournalMode.IXNOVIK);
            return false;
        }

        /// <summary>
        /// Loads the file into the journal model for pJournalMode, builds its index synchronously
        /// on the calling thread and reads the last cash register info. The file is accepted only
        /// when that info names a manufacturer containing the fixed marker, compared in lower case.
        /// This costs far more than the name tests.
        /// </summary>
        private static bool CheckManufacturerByFileContent(FileInfo pFileInfo,JournalMode pJournalMode)
        {
            CashregisterJournal.P1P2BasedModel.P1P2BasedModel mod = null;
            if (pJournalMode == JournalMode.IXNOVIK)
                mod = new IXNOVIK();
            else if (pJournalMode == JournalMode.EJALL)
                mod = new EJAll();
            // Any mode other than IXNOVIK or EJALL has no model to index, so it is rejected.
            if (mod == null) return false;
            mod.SetFiles(pFileInfo,false);
            mod.CreateIndex_Sync();
            RegisterInfo info = mod.JournalIndex.GetLastCashRegisterInfo();
            if (info == null) return false;
            return string.IsNullOrEmpty(info.Manufacturer) == false &&
                   info.Manufacturer.ToLower().Contains("sam4s");
        }

        /// <summary>
        /// Uses name tests only, with no content checks and with safety copies excluded.
        /// TSE_COMM.DAT, TSE_INFO.DAT and the TSE_TAR parts do not count here.
        /// </summary>
        public static bool IsAnyJournalFile(FileInfo pFileInfo)
        {
            return IsEJFile(pFileInfo) || IsIXNOVIKFile(pFileInfo) || IsBsiTarFile(pFileInfo) || IsDSFinVK(pFileInfo);
        }

        /// <summary>
        /// Matches ".tar" anywhere in the lowercased name. So "export.tar" and "export.tar.gz" both
        /// pass, while "TSE_TAR.001" does not.
        /// </summary>
        public static bool IsBsiTarFile(FileInfo pFileInfo)
        {
            if (pFileInfo == null) return false;
            return pFileInfo.Name.ToLower().Contains(".tar");
        }

        public static bool IsTarFile(FileInfo pFileInfo)
        {
            return IsSwissbitTSETarFile(pFileInfo) || IsBsiTarFile(pFileInfo);
        }

        /// <summary>
        /// The two fixed names are compared case-sensitively, so "tse_info.dat" is not recognised.
        /// The TSE_TAR parts are accepted as well.
        /// </summary>
        public static bool IsSwissbitTSEFile(FileInfo pFileInfo)
        {
            if (pFileInfo == null) return false;
            List<string> fileNames = new List<string>();
            fileNames.Add("TSE_COMM.DAT");
            fileNames.Add("TSE_INFO.DAT");
            foreach (var fileName in fileNames)
            {
                if (pFileInfo.Name == fileName)
                    return true;
            }
            return IsSwissbitTSETarFile(pFileInfo);
        }

        /// <summary>
        /// Accepts exactly the parts .001 through .007, compared case-sensitively, so "TSE_TAR.008"
        /// is rejected. SwissbitTarFile is the looser test.
        /// </summary>
        public static bool IsSwissbitTSETarFile(FileInfo pFileInfo)
        {
            if (pFileInfo == null) return false;
            List<string> fileNames = new List<string>();
            fileNames.Add("TSE_TAR.001");
            fileNames.Add("TSE_TAR.002");
            fileNames.Add("TSE_TAR.003");
            fileNames.Add("TSE_TAR.004");
            fileNames.Add("TSE_TAR.005");
            fileNames.Add("TSE_TAR.006");
            fileNames.Add("TSE_TAR.007");
            foreach (var fileName in fileNames)
            {
                if (pFileInfo.Name == fileName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Calls each test with its default arguments, so no content check runs and IXNOVIK safety
        /// copies are excluded. Any other model value, including Unknown, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static bool IsFromDataModel(FiscalDataModel pModel, FileInfo pFile)
        {
            if (pModel == FiscalDataModel.IXNOVIK)
            {
                return IsIXNOVIKFile(pFile);
            }
            else if (pModel == FiscalDataModel.EJALL)
            {
                return IsEJFile(pFile);
            }
            else if (pModel == FiscalDataModel.BSITar)
            {
                return IsBsiTarFile(pFile);
            }
            else if (pModel == FiscalDataModel.SwissbitTSE)
            {
                return IsSwissbitTSEFile(pFile);
            }
            else if (pModel == FiscalDataModel.DSFinVK)
            {
                return IsDSFinVK(pFile);
            }
            throw new System.ArgumentOutOfRangeException(nameof(pModel));
        }

        /// <summary>
        /// A null list yields an empty result. IsFromDataModel runs once per file, so an
        /// unsupported model throws only when there is at least one file.
        /// </summary>
        public static List<FileInfo> FilterByDataModel(List<FileInfo> pFiles,FiscalDataModel pModel)
        {
            List<FileInfo> filtered = new FileInfoList();
            if (pFiles != null)
                foreach (var file in pFiles)
                {
                    if (IsFromDataModel(pModel,file))
                        filtered.Add(file);
                }
            return filtered;
        }

        /// <summary>
        /// Compares whole names case-sensitively against the fixed list of export file names, and a
        /// null file is simply not matched.
        /// </summary>
        public static bool IsKonfToFinIDEAFile(FileInfo pFileInfo)
        {
            var list = new List<string>();
            list.Add("ECR-BON.txt.txt");
            list.Add("ECR-BON-Kopf.txt");
            list.Add("ECR-BON-Pos.txt");
            list.Add("ECR-BON-ALL.txt");
            list.Add("ECR-FF.txt");
            list.Add("ECR-PGM.txt");
            list.Add("ECR-REP.txt");
            list.Add("P1P2Text.txt");
            list.Add("PC-FF.txt");
            list.Add("PC-Pgm.txt");
            if (pFileInfo != null)
                foreach (var txt in list)
                {
                    if(string.IsNullOrEmpty(txt) == false)
                        if (txt == pFileInfo.Name)
                            return true;
                }
            return false;
        }

        /// <summary>
        /// The extension is lowercased first, so ".MSJ" also matches.
        /// </summary>
        public static bool IsMDStandardJournalFile(FileInfo pFileInfo)
        {
            if (pFileInfo == null) return false;
            return pFileInfo.Extension.ToLower() == ".msj";
        }

        public static bool IsSam4POSJournal(FileInfo pFileInfo)
        {
            return false;
        }

        /// <summary>
        /// Compares the name with INITFILE.INI exactly, including case.
        /// </summary>
        public static bool IsIXNOVIKMetadataFile(FileInfo pNfo)
        {
            if (pNfo == null) return false;
            return pNfo.Name == "INITFILE.INI";
        }

        /// <summary>
        /// Only the BSI tar name test decides this.
        /// </summary>
        public static bool IsExternalSecurityFile(FileInfo pFileInfo)
        {
            return IsBsiTarFile(pFileInfo);
        }

        /// <summary>
        /// Checks whether the lowercased name contains either listed name, so a file such as
        /// "myindex.xml" also matches.
        /// </summary>
        public static bool IsDSFinVK(FileInfo pFileInfo)
        {
            if (pFileInfo == null) return false;
            List<string> fileNames = new List<string>();
            fileNames.Add("gdpdu-01-08-2002.dtd");
            fileNames.Add("index.xml");
            foreach (var fileName in fileNames)
            {
                if (pFileInfo.Name.ToLower().Contains(fileName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Treats each string as a path, skips null or empty entries and stops at the first journal
        /// file found. A null array returns false.
        /// </summary>
        public static bool ContainsJournalFiles(string[] pFiles)
        {
            if (pFiles != null)
                foreach (var file in pFiles)
                {
                    if (string.IsNullOrEmpty(file) == false)
                        if (IsAnyJournalFile(new FileInfo(file)))
                            return true;
                }
            return false;
        }

        /// <summary>
        /// Unlike IsSwissbitTSETarFile, any name containing "tse_tar" in any case passes, such as
        /// "tse_tar.009".
        /// </summary>
        public static bool SwissbitTarFile(FileInfo pFileInfo)
        {
            if (pFileInfo == null || string.IsNullOrEmpty(pFileInfo.Name)) return false;
            return pFileInfo.Name.ToLower().Contains("tse_tar");
        }

        /// <summary>
        /// The order of the tests decides overlaps: "ejall.tar.dat" is BSITar because the tar test
        /// runs first. TSE_COMM.DAT and TSE_INFO.DAT give Unknown because only the TSE tar test is
        /// used here. A null file also gives Unknown.
        /// </summary>
        public static FiscalDataModel GetModelByFile(FileInfo pInfo)
        {
            if (IsBsiTarFile(pInfo)) return FiscalDataModel.BSITar;
            if (IsDSFinVK(pInfo)) return FiscalDataModel.DSFinVK;
            if (IsIXNOVIKFile(pInfo)) return FiscalDataModel.IXNOVIK;
            if (IsEJFile(pInfo)) return FiscalDataModel.EJALL;
            if (IsSwissbitTSETarFile(pInfo)) return FiscalDataModel.SwissbitTSE;
            return FiscalDataModel.Unknown;
        }
    }
}
