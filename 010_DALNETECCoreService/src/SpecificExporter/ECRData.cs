/*
 * Exports a cash register by copying its data directory and the shared security data directory
 * into the export directory, and returns the file list that the copy helper reports. Export only
 * forwards to BinaryExport. BinaryExport first checks that the parameter, the register and its
 * model are set and that the register directory exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General;
using MiriRex.DTO.Export;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Helper;

namespace DALNETEC_Core.Service.SpecificExporter
{
    internal class ECRData : IExporter
    {
        public FileInfoList Export(ExportParamterDTO pParameter)
        {
            return BinaryExport(pParameter);
        }

        private FileInfoList BinaryExport(ExportParamterDTO pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException("pParameter");
            }
            // The export directory is read but not checked here; it goes straight to the copy
            // helper.
            string pOutputDirectory = pParameter.ExportDirectory;
            if (pParameter.CashRegisterToExport == null)
            {
                throw new ArgumentException("Cashregister is null");
            }
            if (pParameter.CashRegisterToExport.CashregisterModel == null)
            {
                throw new ArgumentException("Model of Register ist not set");
            }

            var retVal = new FileInfoList();

            string cashRegisterPath = DaoDirectoryHelper.GetCashregisterRootPath(pParameter.CashRegisterToExport);


            // A missing register directory is an error, whereas a missing security directory below
            // is simply skipped.
            if (string.IsNullOrEmpty(cashRegisterPath) || !Directory.Exists(cashRegisterPath))
            {
                throw new ArgumentException("Cashregister not found: " + pParameter.CashRegisterToExport);
            }
            //Export SecurityDirectory
            string securityPath = DaoDirectoryHelper.GetSecurityRootDataDir();

            var stringList = new List<string>();
            stringList.Add(cashRegisterPath);
            stringList.Add(securityPath);

            // Register data is copied first, then security data; each copy passes a list holding
            // "export" and three flags to CopyDirectoryRecursive and adds the returned entries to
            // the result.
            foreach (var path in stringList)
            {
                if (Directory.Exists(path))
                {
                    retVal.AddRange(DirectoryHelper.CopyDirectoryRecursive(path, pOutputDirectory, false,
                                                                             new List<string>() { "export" }, true, true));
                }
            }
            return retVal;
        }
    }
}
