/*
 * Drives a TSE module that is mounted as a drive folder. Every command is built as a
 * BribelixCommand with a numeric code and ordered data fields, and is written through SBFileList
 * to the files on that drive. SetGeneralResultInfosFromSBResult then turns the response status
 * word into the exception on the result. Counters and state are read from a 512-byte info file
 * that is interpreted once and cached, and calls that change the module refresh that cache with
 * GetBribelixInfo(true). A transaction is three steps: the transaction command, a write of the
 * process data to the store, and a finalize command whose payload fills the result. Only the
 * constructor that takes a drive path creates the file list, so without it WriteCommand throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.DisableAPI;
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.Commands.AdditionalCommands.ListRegisteredClients;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.BaseCommands.DisableSecureElement;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.GetCertForLogMessage;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.BaseCommands.Service.ExportSerials;
using CytaNex.Commands.BaseCommands.Service.NumberClients;
using CytaNex.Commands.BaseCommands.Service.NumberTransactions;
using CytaNex.Commands.BaseCommands.Service.UpdateVariants;
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.Commands.BaseCommands.Transaction.Update;
using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.DevCommands.FactoryReset;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;
using CytaNex.Firmware;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
using CytaNex.LogMessages.Meta;
using CytaNex.OpenTransansactionList;
using CytaNex.State;
using CytaNex.TSE;
using CytaNex.UserAuth;
using BribeLix.FileInterpreter;
using BribeLix.FileInterpreter.WormInfo;
using BribeLix.FileInterpreter.WormInfo.Data;
using BribeLix.Files;
using BribeLix.Helper;
using BribelixInfoFileInterpreter = BribeLix.FileInterpreter.WormInfo.TSEInfoFileInterpreter;
using Helper_Versioning.DataTypes;
using StatusWordEnum = BribeLix.FileInterpreter.StatusWordEnum;
using BribelixResponse = BribeLix.FileInterpreter.SwissbitResponse;
using BribelixCommand = BribeLix.FileInterpreter.SwissbitCommand;
using BribelixVersion = BribeLix.FileInterpreter.WormInfo.Data.SwissbitVersion;
using BribelixConnectionHelper = BribeLix.Helper.SwissbitConnectionHelper;
using System.Diagnostics;


namespace BribeLix
{
    /// <summary>
    /// Implements the ATSE operations for this module. Most operations send one command, and the
    /// rest are answered from the cached info file or from fixed lists.
    /// </summary>
    public class BribelixTSE : ATSE
    {
        /// <summary>
        /// Backing field for BribelixInfoCache. Null means the info file has not been read yet, or
        /// that GetBribelixInfo(true) has just cleared it.
        /// </summary>
        private TSEInfoContent mBribelixInfoCache;
        /// <summary>
        /// Drive folder ending in exactly one directory separator. It is the prefix for out.tar,
        /// dummydata.dat and the file list root, and it is only set when the constructor receives a
        /// non-empty path.
        /// </summary>
        private string mDriveRoot;

        /// <summary>
        /// Filled by InitUsers with three fixed entries, and walked by LogoutAllUser. It stays null
        /// when no drive path was given.
        /// </summary>
        protected TSEUserList TSEUsers { get; set; }
        protected Transactions OpenTransactions { get; set; }
        /// <summary>
        /// Null when no drive path was given. Drive-dependent methods check it and either return
        /// early or throw.
        /// </summary>
        public DriveInfo DriveInfo { get; set; }

        /// <summary>
        /// All commands and store writes go through this list. It is created in InitFiles and is
        /// null without a drive.
        /// </summary>
        private SBFileList SBFiles { get; set; }
        private TSEInfoContent BribelixInfoCache
        {
            // The info file is read once (512 bytes) and cached. Readers that need fresh data must
            // call GetBribelixInfo(true). When no drive is set, this returns null.
            get
            {
                //Lazy init
                if (mBribelixInfoCache == null)
                {
                    // Without a file list there is nothing to read, so null is returned and the
                    // cache stays unset.
                    if (SBFiles == null) {return null;}
                    // Reads the first 512 bytes of the info file, which are handed to the
                    // interpreter as they are.
                    var infoContent = SBFiles.ReadFromFile(SBFileType.TSEInfo, 512);
                    // When the read yields null the cache stays null, so the next access tries the
                    // file again.
                    if (infoContent != null)
                    {
                        mBribelixInfoCache = BribelixInfoFileInterpreter.Interprete(infoContent);
                    }
                }
                return mBribelixInfoCache;
            }
        }
        public bool Supported { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor first so that Name is set. An empty path leaves
        /// the drive, the file list and the users all unset.
        /// </summary>
        public BribelixTSE(string pDriveLetter):this()
        {
            if (!String.IsNullOrEmpty(pDriveLetter))
            {
                DriveInfo = new DriveInfo(pDriveLetter);
                // The given folder, not DriveInfo.Name: under mono DriveInfo names the mount point.
                mDriveRoot = pDriveLetter.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                // This must follow the two assignments above, because InitFiles returns early
                // without DriveInfo and roots SBFileList at mDriveRoot. For example, "E:\" is
                // trimmed to "E:" and given the separator back, which yields "E:\".
                InitFiles();
                InitUsers();
            }
        }

        public BribelixTSE() : base()
        {
            Name = "Bribelix-TSE";
        }

        /// <summary>
        /// Clearing the field makes the property re-read and re-interpret the file. If that read
        /// fails, the result is null and the earlier cached data is gone.
        /// </summary>
        public TSEInfoContent GetBribelixInfo(bool pForceRefresh)
        {
            if (pForceRefresh)
            {
                mBribelixInfoCache = null;
            }
            return BribelixInfoCache;
        }

        /// <summary>
        /// Reuses one TSEState instance across calls and overwrites its capacities, serial, version
        /// and expiry from the cached info. Throws if the info file cannot be read.
        /// </summary>
        public override TSEState GetCurrentState()
        {
            if (TSEState == null)
            {
                TSEState = new TSEState();
            }

            // Uses the cached info as it stands and does not refresh it, so the counters may
            // predate recent commands.
            TSEInfoContent info = BribelixInfoCache;
            if (info == null) { throw new Exception("error retrieving bribelix-info"); }

            TSEState.Signatures = new Capacity(info.CreatedSignatures, info.MaxSignatures);
            TSEState.TransactionsOpen = new Capacity(info.StartedTransactions, info.MaxStartedTransactions);
            TSEState.ActiveClients = new Capacity(info.RegisteredClients, info.MaxRegisteredClients);

            // Free and total space come from the operating system's view of the drive, not from
            // the info file.
            if (DriveInfo != null)
            {
                var capFree = DriveInfo.TotalFreeSpace;
                var capTotal = DriveInfo.TotalSize;
                TSEState.FreeSpace = new Capacity(capFree, capTotal);
            }

            TSEState.SerialNumber = info.TSESerial;
            if(info.Version != null)
                TSEState.Version = info.Version.ToString();

            // Both helpers return an empty list, not null, when their input is null. The warnings
            // are added to the existing CustomInfo list, which is not cleared here.
            var infosFromInitialPasswords = ReadWarningsFromPasswordStates(info.InitialPasswordState);
            var infosFromSecurity = ReadWarningsFromSecurity(info.TSESecurity);
            if (TSEState == null)
                TSEState = new TSEState();
            if (TSEState.CustomInfo == null)
                TSEState.CustomInfo = new List<String>();
            if (infosFromInitialPasswords != null)
                TSEState.CustomInfo.AddRange(infosFromInitialPasswords);
            if (infosFromSecurity != null)
                TSEState.CustomInfo.AddRange(infosFromSecurity);

            TSEState.CertificateExpirationDate = info.CertificateExpirationDate;

            return TSEState;
        }

        /// <summary>
        /// Chooses between converting the storage files on the drive and streaming the export over
        /// the command interface, based on UseAPI.
        /// </summary>
        public override ExportResult Export(ExportParameter pParameter)
        {
            if (pParameter == null) { throw new ArgumentNullException(); }
            
            if (!pParameter.UseAPI)
            {
                return ExportViaFiles(pParameter);
            }
            else
            {
                return ExportViaAPI(pParameter);
            }
        }

        /// <summary>
        /// Starts an export with a command, then polls for chunks and appends each chunk to the
        /// output file until a poll ends the loop.
        /// </summary>
        private ExportResult ExportViaAPI(ExportParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException(); }
            if (this.DriveInfo == null) { throw new Exception(); }

            //Create Outputfile
            String outputFilename = pPara.OutputFilename;
            // With no name given, the output goes to the drive root; for example, a root of "E:\"
            // gives "E:\out.tar".
            if (String.IsNullOrEmpty(outputFilename)) { outputFilename = mDriveRoot + "out.tar"; }
            // Chunks are appended below, so a leftover file would otherwise keep its old bytes in
            // front of the new export.
            if (File.Exists(outputFilename)) { File.Delete(outputFilename); }

            //Check for Filtered export, because not implemented for API
            if (pPara.Filter != null && pPara.Filter.AnyFilterActive())
            {
                throw new NotImplementedException("Filtered export not implemented yet");
            }


            var expResult = new ExportResult();
            // The start command carries four 8-byte bounds, each pair running from the lowest to
            // the highest 8-byte value, followed by a fixed client ID string.
            var cmd = new BribelixCommand(160, 0, "Start filtered export");
            var startLogTimestamp = new ByteList(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 });
            var endLogTimestamp = new ByteList(new byte[] { 255, 255, 255, 255, 255, 255, 255, 255 });

            cmd.AddCommandData(startLogTimestamp, 0);
            cmd.AddCommandData(endLogTimestamp, 0);
            cmd.AddCommandData(startLogTimestamp, 0);
            cmd.AddCommandData(endLogTimestamp, 0);
            cmd.AddCommandData("ECR12091100259", 1);


            // The start response is converted into expResult and logged before the status is
            // inspected.
            var res = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(res, expResult); LogResult(expResult, pPara);
            //Check state, if it is export is in progress resend and start export again
            if (expResult.ReturnValue != ReturnValues.EXECUTION_OK && res != null)
            {
                if (res.StatusWord == StatusWordEnum.WrongStateExportInProgress)
                {
                    //Send abort
                    var abort = new BribelixCommand(164, 0, "abort export");
                    var abortRes = WriteCommand(abort);
                    SetGeneralResultInfosFromSBResult(abortRes, expResult); LogResult(expResult, pPara);
                    if (abortRes != null && abortRes.StatusWord == StatusWordEnum.NoError)
                    {
                        //Resart Export
                        return ExportViaAPI(pPara);
                    }
                }
                else
                {
                    return expResult;
                }
            }


            //Right this point, we have to poll until end of of polling
            while(true)
            {
                var poll = new BribelixCommand(161, 0, "Poll filtered export");
                var pollResult = WriteCommand(poll);
                if (pollResult == null) { break; }
                if (pollResult.Payload == null) { break; }
                if (pollResult.StatusWord != StatusWordEnum.NoError) { break; }

                System.Console.WriteLine(pollResult);
                var payload = pollResult.Payload;
                // The first two bytes give the chunk length and the data follows from offset 2.
                // For example, a length of 512 takes payload bytes 2 to 513.
                var payloadLength = payload.GetRangeAsInt16(0);

                var exportData = payload.GetBytesByOffset(2, payloadLength);
                if (exportData != null)
                {
                    // The file is reopened in Append mode for each chunk, so the chunks land in
                    // the order they were polled.
                    using (var streamWriter = new FileStream(outputFilename, FileMode.Append))
                    {
                        foreach (var entry in exportData)
                        {
                            streamWriter.WriteByte(entry);
                        }
                    }
                }
            }

            // TarFile is set even if no chunk was written, in which case the FileInfo points to a
            // file that does not exist.
            expResult.TarFile = new FileInfo(outputFilename);
            return expResult;
        }

        /// <summary>
        /// Unlike the API path, this path refuses an existing output file instead of deleting it,
        /// and it requires a name.
        /// </summary>
        private ExportResult ExportViaFiles(ExportParameter pParameter)
        {
            //Parameter checks
            if (pParameter == null) { throw new ArgumentNullException(); }
            if (String.IsNullOrEmpty(pParameter.OutputFilename)) { throw new ArgumentException("outputFile not defined"); }
            if (File.Exists(pParameter.OutputFilename)) { throw new ArgumentException("Export-File already exists"); }

            var expResult = new ExportResult();

            // Refreshes the info so that TarExportSize reflects the store as it is now.
            var info = GetBribelixInfo(true);
            if (info == null) { throw new Exception("could not read info-file"); }
            if (SBFiles == null) { return null; }

            var expectedExportSize = info.TarExportSize;
            var isFilteredExport = ((pParameter.Filter != null) && (pParameter.Filter.AnyFilterActive()));
            var signatures = 1;


            // Create Outputfile
            if (expectedExportSize > 0)
            {
                if (isFilteredExport)
                {
                    expResult.TarFile = ExportBlockWise(pParameter, expectedExportSize, 512);
                }
                else
                {
                    expResult.TarFile = ExportBlockWise(pParameter, expectedExportSize, 512 * signatures);
                }
            }

            LogResult(expResult,pParameter);
            return expResult;
        }

        /// <summary>
        /// Passes each TSE storage file, in the order the file list returns them, to the converter
        /// together with the current result FileInfo, and uses the converter's returned FileInfo
        /// for the next file.
        /// </summary>
        private FileInfo ExportBlockWise(ExportParameter pParameter, long pExpectedExportSize, long pBlockSize)
        {
            if (pParameter == null) { throw new ArgumentNullException(); }
            if (pBlockSize > pExpectedExportSize)
            {
                pBlockSize = pExpectedExportSize;
            }

            var tsestoreFiles = SBFiles.GetFilesByType(SBFileType.TSEStorage);
            var resultFile = new FileInfo(pParameter.OutputFilename);
            if (tsestoreFiles != null)
            {
                foreach (var sbFile in tsestoreFiles)
                {
                    if (sbFile == null) { continue; }
                    if (sbFile.AsFileInfo == null) { continue; }
                    resultFile = BribelixTSETar2BsiTarConverter.Convert(sbFile.AsFileInfo,resultFile);
                }
            }
            // A fresh FileInfo reads the file's state after the conversion instead of any state
            // cached in an earlier instance.
            return new FileInfo(pParameter.OutputFilename);
        }

        public override ExportCertificatesResult ExportCertificates()
        {
            throw new NotImplementedException("API-Function has a bug");
        }

        public override void RestoreFromBackup()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// _DoTransaction picks the result type from the parameter type, so this cast matches. The
        /// result is logged here, not inside _DoTransaction.
        /// </summary>
        public override StartTransactionResult StartTransaction(TransactionStartParameter pParameter)
        {
            var output = _DoTransaction(pParameter) as StartTransactionResult;
            LogResult(output, pParameter);
            return output;
        }

        public override UpdateTransactionResult UpdateTransaction(UpdateTransactionParameter pParameter)
        {
            var output = _DoTransaction(pParameter) as UpdateTransactionResult;
            LogResult(output, pParameter);
            return output;
        }
        public override FinishTransactionResult FinishTransaction(FinishTransactionParameter pParameter)
        {
            var output = _DoTransaction(pParameter) as FinishTransactionResult;
            LogResult(output, pParameter);
            return output;
        }

        /// <summary>
        /// Sends the tax ID as a single string field, using the same second argument of 1 as the
        /// other string fields in this class.
        /// </summary>
        public override RegisterTaxIDResult RegisterTaxID(RegisterTaxIDParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException("pPara");
            }
            var regTaxIDResult = new RegisterTaxIDResult();
            var cmd = new BribelixCommand(68, 0, "RegisterTaxID");
            cmd.AddCommandData(pPara.TaxID, 1);

            var result = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(result, regTaxIDResult);
            LogResult(regTaxIDResult,pPara);
            return regTaxIDResult;
        }

        /// <summary>
        /// Sends the command without data; pPara is only used for logging.
        /// </summary>
        public override InitializeResult Initialize(InitializeParameter pPara)
        {
            var result = new InitializeResult();
            

            var command = new BribelixCommand(112, 0, "Initialize");
            var resp = WriteCommand(command);
            SetGeneralResultInfosFromSBResult(resp, result);
            LogResult(result, pPara);

            return result;
        }

        /// <summary>
        /// Unless ForceUpdate is set, the update is skipped when freshly read info reports a valid
        /// time. The result returned then has no serial and no exception, and it is not logged.
        /// </summary>
        public override SetTimeResult UpdateTime(UpdateTimeParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException(); }

            var result = new SetTimeResult();

            if (!pPara.ForceUpdate)
            {
                var lastInfo = GetBribelixInfo(true);
                if (lastInfo != null)
                {
                    if (lastInfo.TSESecurity != null && lastInfo.TSESecurity.ValidTimeSet)
                    {
                        return result;
                    }
                }
            }

            // BitConverter yields the bytes in machine order, and the reverse puts the most
            // significant byte first on a little-endian machine. For example, a value of 1 goes
            // from 01 00 … 00 to 00 … 00 01.
            ByteList newTime = new ByteList(BitConverter.GetBytes(ConvertHelper.DateTimeToUnixTimestamp(pPara.NewTime)));
            newTime.Reverse();

            var cmd = new BribelixCommand(128, 0, "UpdateTime");

            cmd.AddCommandData(newTime, 0);
            var resp = WriteCommand(cmd);

            SetGeneralResultInfosFromSBResult(resp, result);
            LogResult(result, pPara);

            return result;

        }

        public override LogMessage ReadLastLogMessage()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends the client ID as one string field and converts the response like the other single
        /// commands.
        /// </summary>
        public override RegisterClientResult RegisterClient(RegisterClientParameter pPara)
        {
            var result = new RegisterClientResult();

            var cmd = new BribelixCommand(65, 0, "RegisterClient");
            cmd.AddCommandData(pPara.ClientID, 1); 
            var resp = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(resp, result);
            LogResult(result, pPara);
            return result;
        }

        public override DeregisterClientResult DeregisterClient(DeRegisterClientParameter pPara)
        {
            var result = new DeregisterClientResult();

            var cmd = new BribelixCommand(66, 0, "DeregisterClient");
            cmd.AddCommandData(pPara.ClientID, 1);
            // Goes to SBFiles directly rather than through WriteCommand.
            var resp = SBFiles.WriteCommand(cmd, "");
            SetGeneralResultInfosFromSBResult(resp, result);
            LogResult(result, pPara);
            return result;
        }

      

        public override DisableSecureElementResult DisableSecureElement()
        {
            var result = new DisableSecureElementResult();

            var cmd = new BribelixCommand(113, 0, "DisableSecureElement");
            var resp = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(resp, result);
            LogResult(result, null);
            return result;
        }

        /// <summary>
        /// The list holds at most one serial, taken from the cached info, and it is empty when the
        /// info cannot be read.
        /// </summary>
        public override ExportSerialnumbersResult ExportSerialNumbers()
        {
            var result = new ExportSerialnumbersResult
            { Serialnumbers = new List<ByteList>() };

            var info = BribelixInfoCache;
            if (info != null)
            {
                result.Serialnumbers.Add(info.TSESerial);
            }

            LogResult(result, null);
            return result;
        }

        /// <summary>
        /// The count comes from the cached info without a refresh, and a missing info file throws.
        /// </summary>
        public override MaxNumberClientsResult GetMaxNumberClients()
        {
            var result = new MaxNumberClientsResult();
            var info = BribelixInfoCache;

            if (info == null) { throw new Exception(); }

            result.MaxNumberClients = info.MaxRegisteredClients;

            LogResult(result, null);
            return result;
        }

        public override CurrentNumberClientsResult GetCurrentNumberClients()
        {
            var result = new CurrentNumberClientsResult();
            var info = BribelixInfoCache;

            if (info == null) { throw new Exception(); }

            result.CurrentNumberClients = info.RegisteredClients;
         
            LogResult(result, null);
            return result;
        }

        /// <summary>
        /// Returns the same cached field as GetMaxNumberClients.
        /// </summary>
        public override MaxNumberClientsResult GetMaxNumberOfClients()
        {
            var result = new MaxNumberClientsResult();
            var info = BribelixInfoCache;

            if (info == null) { throw new Exception(); }

            result.MaxNumberClients = info.MaxRegisteredClients;

            LogResult(result, null);
            return result;
        }

        public override MaxNumberTransactionResult GetMaxNumberTransactions()
        {
            var result = new MaxNumberTransactionResult();
            var info = BribelixInfoCache;

            if (info == null) { throw new Exception(); }

            result.MaxNumberTransactions = info.MaxStartedTransactions;

            LogResult(result, null);
            return result;
        }

        public override CurrentNumberTransactionResult GetCurrentNumberTransactions()
        {
            var result = new CurrentNumberTransactionResult();
            var info = BribelixInfoCache;

            if (info == null) { throw new Exception(); }

            result.CurrentNumberTransactions = info.StartedTransactions;

            LogResult(result, null);
            return result;
        }

        /// <summary>
        /// Each open transaction is finished with a SonstigerVorgang process type and a fixed receipt
        /// text, and the ID reported back by each finish is collected.
        /// </summary>
        public override CloseOpenTransactionsResult CloseOpenTransactions
            (CloseOpenTransactionsParameter pParameter)
        {
            if (pParameter == null) { throw new ArgumentNullException("pParameter"); }

            var result = new CloseOpenTransactionsResult
            { ClosedTransactionIDs = new List<long>() };

            //Get OpenTransaction
            var resOpen = GetOpenTransactions(new GetOpenTransactionsParameter());
            // A new parameter has no ClientID, which GetOpenTransactions replaces with an empty
            // string before sending.
            if (resOpen == null) { return result; }

            if (resOpen.TransactionIDs == null) { return result; }
            foreach (var transId in resOpen.TransactionIDs)
            {
                //Do finish transaction

                var finishPara = new FinishTransactionParameter()
                {
                    ProcessType =new ProcessDataDataType(AoProcessDataType.SonstigerVorgang),
                    ClientID = pParameter.ClientID,
                    TransactionID = transId,
                    ProcessData = new ProcessDataMiscReceipt()
                    {
                        Data = new ByteList("Closed, because this is an unknown transaction")
                    }
                };
                // FinishTransaction logs each finish. Because _DoTransaction never returns null, a
                // failed finish still adds its TransactionNumber, which stays 0 unless the
                // response payload carried one.
                var resFinish = FinishTransaction(finishPara);
                if (resFinish != null)
                {
                    result.ClosedTransactionIDs.Add(resFinish.TransactionNumber);
                }
            }

            return result;
        }

        /// <summary>
        /// The flag travels in the command's second constructor argument, 1 to enable and 0 to
        /// disable, with no data fields. The result is not logged.
        /// </summary>
        public override ExportAllowedWhenCSPFailsResult SetExportAllowedIfCSPFails(ExportEnabledCSPFailsParameter pPara)
        {
            var res = new ExportAllowedWhenCSPFailsResult();

            BribelixCommand cmd;
            if (pPara.EnableExportIfCSPFails)
            {
                cmd = new BribelixCommand(98, 1,
                    "ExportAllowedIfCSPFails");
            }
            else
            {
                cmd = new BribelixCommand(98, 0,
                    "ExportAllowedIfCSPFails");
            }

            var result = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(result, res);

            return res;
        }

        /// <summary>
        /// Keeps any file whose name contains one of the three markers, so "TSE_TAR_1" is kept and
        /// "notes.txt" is deleted. Every subdirectory is deleted recursively.
        /// </summary>
        public override void DeleteUncommonFiles()
        {
            if (DriveInfo == null) {return;}

            var allowedFileList = new List<string>
            {
                "TSE_TAR", "TSE_INFO", "TSE_COMM"
            };

            foreach (var file in Directory.GetFiles(mDriveRoot))
            {
                var fileInfo = new FileInfo(file);
                bool skip = false;
                foreach (var allowed in allowedFileList)
                {
                    if (fileInfo.Name.Contains(allowed))
                    {
                        skip = true;
                    }
                }

                if (!skip)
                {
                    fileInfo.Delete();
                }
            }

            foreach (var directory in Directory.GetDirectories(mDriveRoot))
            {
                Directory.Delete(directory, true);
            }
        }

        public override bool CanBeInitialized()
        {
            return true;
        }

        /// <summary>
        /// Compares the cached version against four fixed firmware, hardware and form-factor
        /// combinations, so the match depends on BribelixVersion.Equals.
        /// </summary>
        public override bool IsKnownVersion()
        {
            var info = GetBribelixInfo(false);
            if (info == null) { return false; }

            var knownVersions = new List<BribelixVersion>
            {
                 new BribelixVersion()
                {
                    Firmware = new SoftwareVersionNumber(1,0,2),
                    Hardware = new SoftwareVersionNumber(1, 0, 2),
                    FormFactor = BribelixFormFactor.USB
                },
                 new BribelixVersion()
                {
                    Firmware = new SoftwareVersionNumber(1,0,0),
                    Hardware = new SoftwareVersionNumber(1,0,1),
                    FormFactor = BribelixFormFactor.SD
                },
                 new BribelixVersion()
                {
                     Firmware = new SoftwareVersionNumber(1,0,1),
                     Hardware = new SoftwareVersionNumber(1,0,0),
                     FormFactor = BribelixFormFactor.SD
                 },
                 new BribelixVersion()
                 {
                    Firmware = new SoftwareVersionNumber(1,0,2),
                    Hardware = new SoftwareVersionNumber(1,0,2),
                    FormFactor = BribelixFormFactor.SD
                 }
            };

            foreach (var knVersion in knownVersions)
            {
                if (knVersion.Equals(info.Version))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The debug flags are written to static members of the helper, so they hold for every
        /// later connect until they are set again.
        /// </summary>
        public override ConnectCommandResult Connect(ConnectCommandParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException("pPara"); }



            BribelixConnectionHelper.Debug_DoNotFullyInitialize = DebugDoNotFullyInitialize;
            BribelixConnectionHelper.Debug_AllowClosingTransactions = pPara.AllowCloseTransactions;
            BribelixConnectionHelper.Debug_DeregisterOtherClientsActive = pPara.AllowDeregisterClients;


            return BribelixConnectionHelper.Connect(
                this, pPara.HostTime, pPara.ClientID, pPara.SerialOfKnownTSE,
                pPara.AdminPin, pPara.PUK, pPara.AllowNewTSE, pPara.ForceValidTime);
        }

        /// <summary>
        /// Throws on a null response. On an error status the list stays empty and the result
        /// carries the exception.
        /// </summary>
        public override ListRegisteredClientsResult ListActiveClients()
        {
            var result = new ListRegisteredClientsResult {ClientIDs = new List<string>()};

            var cmd = new BribelixCommand(67, 0, "ListActiveClients");
            cmd.AddCommandData(0, 0);

            var resp = WriteCommand(cmd);
            if (resp == null) { throw new Exception(); }

            if (resp.StatusWord == StatusWordEnum.NoError)
            {
                var data = resp.Payload;

                // Byte 0 is the client count and 31-byte ASCII blocks follow. With a count of 2,
                // the IDs are read at offsets 1 and 32.
                var countClient = data.GetByte(0);

                var offset = 1;

                //Parse Client-Ids
                //First is Count
                //Every Client is one block from 31bytes
                var block = 31;
                for (var i = 0; i < countClient; i++)
                {
                    var clientId = data.GetRangeAsAscii(offset + (i * block), block);
                    result.ClientIDs.Add(clientId);
                }
            }

            SetGeneralResultInfosFromSBResult(resp, result);
            LogResult(result, null);
            return result;
        }

        /// <summary>
        /// Requires an old value and sends old then new as string fields. The retry count comes
        /// from the second byte of the raw status word.
        /// </summary>
        public override ChangePUKCommandResult ChangePUK(ChangePUKCommandParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException("pPara"); }

            var res = new ChangePUKCommandResult();
            if (String.IsNullOrEmpty(pPara.OldValue)) { throw new ArgumentException(); }

            var cmd = new BribelixCommand(35, 0, "changePUK");
            cmd.AddCommandData(pPara.OldValue, 1);
            cmd.AddCommandData(pPara.NewValue, 1);

            var result = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(result, res);

            // Under these two statuses no retry count is read, so NumberRetries keeps its default.
            if (result.StatusWord != StatusWordEnum.InvalidParameter && result.StatusWord != StatusWordEnum.PINIsBlocked)
            {
                res.NumberRetries = result.GetPlainStatusWord().GetByte(1);
            }

            LogResult(res, pPara);

            return res;
        }

        /// <summary>
        /// Requires a file list and sends the command with no data, writing directly through
        /// SBFiles.
        /// </summary>
        public override FactoryResetResult FactoryReset()
        {
            if (SBFiles == null) { throw new Exception(); }

            var res = new FactoryResetResult();
            var cmd = new BribelixCommand(15, 0, "FactoryReset");
         
            var result = SBFiles.WriteCommand(cmd, "");

            SetGeneralResultInfosFromSBResult(result, res);
            LogResult(res, null);

            return res;
        }

        /// <summary>
        /// Fills in an empty ClientID on the caller's parameter object before sending, and throws
        /// on a null response.
        /// </summary>
        public override GetOpenTransactionsResult GetOpenTransactions(GetOpenTransactionsParameter pPara)
        {
            //GetOpen for all and for one Client
            if(pPara == null) { throw new ArgumentNullException();}
            if (SBFiles == null) { throw new Exception(); }
            if (String.IsNullOrEmpty(pPara.ClientID)) { pPara.ClientID = ""; }

            var res = new GetOpenTransactionsResult
            { TransactionIDs = new List<long>() };

            var cmd = new BribelixCommand(133, 0, "GetOpenTransactions");
            cmd.AddCommandData(0, 0);
            cmd.AddCommandData(pPara.ClientID, 1);

            var result = WriteCommand(cmd);
            if (result == null) { throw new Exception(); }

            SetGeneralResultInfosFromSBResult(result, res);
            if (res.Exception == null)
            {
                var payload = result.Payload;
                // Byte 0 is the count and 8-byte IDs follow it. With a count of 3, the IDs are
                // read at offsets 1, 9 and 17.
                var countOfOpenTransaction = payload.GetRangeAsInt8(0);
                for (var i = 0; i < countOfOpenTransaction; i++)
                {
                    var openTransaction = payload.GetRangeAsInt64(1 + (i * 8));
                    res.TransactionIDs.Add(openTransaction);
                }
            }

            LogResult(res, pPara);

            return res;
        }

        /// <summary>
        /// A fixed list of three versions, and only 0.7.0 carries a file. Its relative path
        /// resolves against the process's current directory.
        /// </summary>
        public override TSEFirmwareList GetAvailableFirmwares()
        {
            var result = new TSEFirmwareList();
            result.Add(new TSEFirmware()
            {
                Version = new SoftwareVersionNumber(0, 5, 0),
            });

            result.Add(new TSEFirmware()
            {
                Version = new SoftwareVersionNumber(0, 6, 0),
            });

            result.Add(new TSEFirmware()
            {
                Version = new SoftwareVersionNumber(0, 7, 0),
                File = new FileInfo("3rdParty\\0.7.x\\FW\\20190905_tse-fwUpdate-v0.7.0.customer.bin")
            });

            return result;
        }

        /// <summary>
        /// Checks that the command-line tool exists, relative to the current directory, before
        /// checking any parameter. It records the firmware version, connects, runs the tool and
        /// waits, then reads the version again.
        /// </summary>
        public override FirmwareUpdateResult DoFirmwareUpdate(FirmwareUpdateParameter pPara)
        {
            var cliToolPath = new FileInfo("3rdParty\\0.7.x\\SDK\\Cli\\wormCli.exe");
            if (!cliToolPath.Exists) { throw new Exception("CliTool not exists"); }

            if (pPara == null) { throw new ArgumentNullException(); }
            if(pPara.FileInfo == null) { throw new ArgumentException("No FW was giving"); }

            if (this.DriveInfo == null) { throw new Exception("DriveInfo not set"); }

            var res = new FirmwareUpdateResult();
            //Check before

            var oldVersion = GetBribelixInfo(true).Version.Firmware;
            res.OldVersion =  oldVersion;

            // Strips backslashes from the drive root, so "E:\" becomes "E:". That value is the
            // tool's first argument, followed by the command name and the quoted firmware path.
            var para1 = mDriveRoot.Replace("\\","");
            var para2 = pPara.FileInfo.FullName;

            var para = para1 + " tseFirmwareUpdate \"" + para2 + "\"";
            var workingDir = cliToolPath.Directory.FullName;
            // Connects with the standard parameters before the external tool is started.
            Connect(ConnectionStandardParameter.StandardParameter);

            var startInfo = new ProcessStartInfo()
            {
                FileName = cliToolPath.FullName,
                Arguments = para,
                WorkingDirectory = workingDir,
                UseShellExecute = false
            };

            var p = Process.Start(startInfo);
            if (p != null)
            {
                if (!p.HasExited)
                {
                    p.WaitForExit();
                }
            }

            // NewVersion is whatever the refreshed info reports once the process has ended.
            res.NewVersion = GetBribelixInfo(true).Version.Firmware;
            return res;
        }

        /// <summary>
        /// An exception thrown by the write is stored on the result, which is returned at once.
        /// Otherwise Passed comes from freshly read info, not from the response.
        /// </summary>
        public override RunSelfTestResult RunSelfTest(RunSelfTestCommandParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException("pPara"); }
            if (SBFiles == null) { throw new Exception(); }

            var res = new RunSelfTestResult();

            var cmd = new BribelixCommand(64, 0, "RunSelfTest");
            cmd.AddCommandData(pPara.ClientID, 1);

            BribelixResponse result = null;
            TSEInfoContent info = null;
            try
            {
                result = SBFiles.WriteCommand(cmd, "");
            }
            catch (Exception e)
            {
                res.Exception = e;
                return res;
            }

            info = GetBribelixInfo(true);
            if (info == null || info.TSESecurity == null) { throw new Exception(); }

            res.Passed = info.TSESecurity.SelfTestPassed;

            SetGeneralResultInfosFromSBResult(result, res);
            LogResult(res, pPara);

            return res;
        }

        /// <summary>
        /// The user ID is parsed with Int32.Parse and sent as one byte, followed by the old and new
        /// values as string fields. A non-numeric ID throws a FormatException.
        /// </summary>
        public override ChangePINResult ChangePIN(ChangePINCommandParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException("pPara"); }
            if (String.IsNullOrEmpty(pPara.UserID)) { throw new ArgumentException(); }

            var res = new ChangePINResult();

            if (String.IsNullOrEmpty(pPara.OldValue)) { throw new ArgumentException(); }

            var cmd = new BribelixCommand(36, 0, "ChangePIN");
            var shortUser = (Byte)Int32.Parse(pPara.UserID);
            cmd.AddCommandData(shortUser, 0);
            cmd.AddCommandData(pPara.OldValue, 1);
            cmd.AddCommandData(pPara.NewValue, 1);

            var result = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(result, res);

            res.RemainingRetries = GetRemainingRetries(result);

            LogResult(res, pPara);

            return res;
        }

        public override EnableAPIResult EnableAPI()
        {
            var result = new EnableAPIResult();
            var cmd = new BribelixCommand(96, 0, "EnableAPI");

            var resp = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(resp, result);

            // The state is read from freshly loaded info, so it shows the value after this
            // command ran.
            var info = GetBribelixInfo(true);
            if (info == null || info.TSESecurity == null) { throw new Exception(); }

            result.APIActive = info.TSESecurity.InterfaceActive;

            LogResult(result, null);
            return result;
        }

        /// <summary>
        /// Like EnableAPI, APIActive is read from info that is refreshed after the command.
        /// </summary>
        public override DisableAPIResult DisableAPI()
        {
            var result = new DisableAPIResult();
            var cmd = new BribelixCommand(97, 0, "DisableAPI");

            var resp = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(resp, result);

            var info = GetBribelixInfo(true);
            if (info == null || info.TSESecurity == null) { throw new Exception(); }

            result.APIActive = info.TSESecurity.InterfaceActive;

            LogResult(result, null);
            return result;
        }

        /// <summary>
        /// The TSEState is built from the cached info before the refresh below, and GetCurrentState
        /// throws if no info can be read.
        /// </summary>
        public override TSEInfoResult GetTSEInfo()
        {
            //Return Infos from Tse-Info-File
            var result = new TSEInfoResult
            {
                CustomInfos = new Dictionary<String, String>(),
                TSEState = GetCurrentState()
            };

            var infoFileContent = GetBribelixInfo(true);
            if (infoFileContent == null)
            {
                //Not possible to retrieve TSE-Info-File
                return result;
            }

            var versionString = "";
            if (infoFileContent.Version != null)
            {
                versionString = infoFileContent.Version.ToString();
            }

            result.SerialTSE = infoFileContent.TSESerial;

            if (infoFileContent.PublicKey == null)
            {
                result.PublicKey = GetPublicKeyFromTarContainer();
            }
            else
            {
                result.PublicKey = infoFileContent.PublicKey;
            }

            result.SignatureAlgorithm = GetSignatureAlgorithmByVersion(infoFileContent.Version);

            // Each key is a fixed string and each value is the ToString of one info field.
            result.CustomInfos.Add("Capacity", infoFileContent.Capacity.ToString());
            result.CustomInfos.Add("CapacityUsed", infoFileContent.CapacityUsed.ToString());
            result.CustomInfos.Add("CustomID", infoFileContent.CustomID);
            result.CustomInfos.Add("Version", versionString);
            result.CustomInfos.Add("LastHeaderBlock", infoFileContent.LastHeaderBlockIndex.ToString());
            result.CustomInfos.Add("Special features", infoFileContent.SpecialFeatures.ToString());
            result.CustomInfos.Add("DataImportInitialized", infoFileContent.DataImportInitialized.ToString());
            result.CustomInfos.Add("TSE-Description", infoFileContent.TSEDescription);
            result.CustomInfos.Add("UniqueID", infoFileContent.UniqueID);
            result.CustomInfos.Add("TSE-Security", infoFileContent.TSESecurity.ToString());
            result.CustomInfos.Add("InitialPasswordState", infoFileContent.InitialPasswordState.ToString());
            result.CustomInfos.Add("CertificateExpirationDate", infoFileContent.CertificateExpirationDate.ToString());
            result.CustomInfos.Add("tarExportSize", infoFileContent.TarExportSize.ToString());
            result.CustomInfos.Add("MaxTimeSyncDelay", infoFileContent.MaxTimeSynchronizationDelay.ToString());
            result.CustomInfos.Add("MaxUpdateDelay", infoFileContent.MaxUpdateDelay.ToString());
            result.CustomInfos.Add("RegisteredClients", infoFileContent.RegisteredClients.ToString());
            result.CustomInfos.Add("MaxRegisteredClients", infoFileContent.MaxRegisteredClients.ToString());
            result.CustomInfos.Add("CreatedSignatures", infoFileContent.CreatedSignatures.ToString());
            result.CustomInfos.Add("MaxSignatures", infoFileContent.MaxSignatures.ToString());
            result.CustomInfos.Add("InitializationState", infoFileContent.InitializationState.ToString());

            return result;
        }

        /// <summary>
        /// Returns the list instance itself, so changes made by callers affect LogoutAllUser.
        /// </summary>
        public override TSEUserList GetUsers()
        {
            return this.TSEUsers;
        }

        /// <summary>
        /// Sizes a file so that only pByteLeft bytes stay free. For example, with 1,000,000 bytes
        /// available and the default of 1, the file gets 999,999 bytes.
        /// </summary>
        public override void WriteDummyData(long pByteLeft = 1)
        {
            if(DriveInfo == null) {return;}
            var filename = mDriveRoot + "dummydata.dat";
            // An earlier dummy file is deleted first so that its space counts as available in the
            // calculation below.
            if (File.Exists(filename)) { File.Delete(filename); }

            var filesizeForDummyData = (DriveInfo.AvailableFreeSpace - pByteLeft);
            using (var fs = File.Create(filename))
            {
                fs.SetLength(filesizeForDummyData);
            }
        }

        public override SupportedTransactionUpdateVariantsResult GetSupportedTransactionUpdateVariants()
        {
            var result = new SupportedTransactionUpdateVariantsResult
            {
                Variants = UpdateVariantsEnum.Signed
            };

            LogResult(result, null);
            return result;
        }

        public override void DeleteStoredData()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Parses the user ID as UInt16 and sends it as one byte, followed by the PIN as a string
        /// field.
        /// </summary>
        public override AuthenticateUserResult AuthenticateUser(AuthenticateUserParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException();}
            if (String.IsNullOrEmpty(pPara.Pin)) { throw new ArgumentException();}
            if (String.IsNullOrEmpty(pPara.UserID)) { throw new ArgumentException(); }

            var cmd = new BribelixCommand(32, 0, "AuthenticateUserCommand");
            var user = UInt16.Parse(pPara.UserID);
            cmd.AddCommandData((Byte)user, 0);
            cmd.AddCommandData(pPara.Pin, 1);

            var result = WriteCommand(cmd);

            var resultAuthenticateUser = new AuthenticateUserResult();
            // This runs before RemainingRetries and AuthResult are set below, so any
            // authentication exception built in it reads their values as they are at this point.
            SetGeneralResultInfosFromSBResult(result, resultAuthenticateUser);

            resultAuthenticateUser.RemainingRetries = GetRemainingRetries(result);

            // Any error status counts as failed, and zero retries turns it into PinIsBlocked.
            // Since GetRemainingRetries returns 0 for InvalidParameter and PINIsBlocked, both of
            // those statuses end as PinIsBlocked.
            if (resultAuthenticateUser.Exception != null)
            {
                resultAuthenticateUser.AuthResult = AuthenticationResultEnum.Failed;
                if (resultAuthenticateUser.RemainingRetries == 0)
                {
                    resultAuthenticateUser.AuthResult = AuthenticationResultEnum.PinIsBlocked;
                }
            }

            LogResult(resultAuthenticateUser, pPara);

            return resultAuthenticateUser;
        }

        /// <summary>
        /// Calls LogOut for every non-null user and discards the results.
        /// </summary>
        public override void LogoutAllUser()
        {
            if (this.TSEUsers != null)
            {
                foreach (var tseUser in this.TSEUsers)
                {
                    if (tseUser != null)
                    {
                        var para = new LogoutParameter
                        {
                            UserID = tseUser.UserID
                        };
                        LogOut(para);
                    }
                }
            }
        }

        public override LogoutResult LogOut(LogoutParameter pParameter)
        {
            if(pParameter == null) { throw new ArgumentNullException("pParameter");}

            var result = new LogoutResult();
            var cmd = new BribelixCommand(33, 0, "LogoutUserCommand");


            //Currently user an number for userId "1" and "2"
            short user = 0;
            // Only numeric user IDs can be logged out. An empty, non-numeric or "0" ID, such as
            // the "-PUK-" user added in InitUsers, returns Success = false without contacting
            // the module.
            if (!String.IsNullOrEmpty(pParameter.UserID))
            {
                 // A failed parse leaves user at 0, which leads to the early return below.
                 Int16.TryParse(pParameter.UserID, out user);
            }
            if (user == 0)
            {
                result.Success = false;
                return result;
            }

            // The user ID is sent as one byte.
            cmd.AddCommandData((Byte)user, 0);
            var resp = WriteCommand(cmd);
            SetGeneralResultInfosFromSBResult(resp, result);
            LogResult(result, pParameter);

            return result;
        }

        /// <summary>
        /// Requires a 6-character PUK, a 5-character new PIN and a user ID that parses to a
        /// non-zero Int16. A non-numeric ID such as "-PUK-" throws from Int16.Parse.
        /// </summary>
        public override UnblockUserResult UnblockUser(UnblockUserParameter pParameter)
        {
            if (pParameter == null) { throw new ArgumentNullException(); }
            if (String.IsNullOrEmpty(pParameter.PUK) || pParameter.PUK.Length != 6)
            {
                throw new ArgumentException("PUK cannot be empty and must have length of 6");
            }

            if (String.IsNullOrEmpty(pParameter.NewPin) || pParameter.NewPin.Length != 5)
            {
                throw new ArgumentException("New PIN cannot be empty and must have length of 5");
            }

            short user = 0;
            if (!string.IsNullOrEmpty(pParameter.UserID))
            {
                user = Int16.Parse(pParameter.UserID);
            }
            if (user == 0) { throw new ArgumentException(); }

            var res = new UnblockUserResult();
            var cmd = new BribelixCommand(34, 0, "UnblockUserUser");
            cmd.AddCommandData((byte)user, 0);
            cmd.AddCommandData(pParameter.PUK, 1);
            cmd.AddCommandData(pParameter.NewPin, 1);
            var result = SBFiles.WriteCommand(cmd, "");

            SetGeneralResultInfosFromSBResult(result, res);
            LogResult(res, pParameter);
            return res;
        }

        /// <summary>
        /// Reads the second byte of the raw status word, so for status bytes [x, 3] the result is
        /// 3. It returns 0 for InvalidParameter, for PINIsBlocked, or when there is no raw status
        /// word.
        /// </summary>
        private static int GetRemainingRetries(BribelixResponse pResult)
        {
            if (pResult == null) { throw new ArgumentNullException(); }

            if (pResult.StatusWord != StatusWordEnum.InvalidParameter && 
                pResult.StatusWord != StatusWordEnum.PINIsBlocked)
            {
                var resp = pResult.GetPlainStatusWord();
                if (resp != null)
                {
                    return resp.GetByte(1);
                }
            }

            return 0;
        }

        /// <summary>
        /// Called for every command result. It reloads the base SerialNumber from the cached info
        /// and stamps it on the result. A null response or a NoError status leaves Exception null.
        /// </summary>
        private void SetGeneralResultInfosFromSBResult(BribelixResponse pBribelixResult, AResult pResult)
        {
            if (pResult == null) { throw new ArgumentNullException();}

            SerialNumber = GetSerialTSE();
            pResult.SerialTSE = SerialNumber;

            pResult.Exception = CreateExceptionFromBribelixResult(pBribelixResult, pResult);
        }

        private ByteList GetPublicKeyFromTarContainer()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns Unknown when the version or hardware is missing, and ecdsa_plain_SHA256 for any
        /// hardware version otherwise.
        /// </summary>
        private static SignatureAlgorithm GetSignatureAlgorithmByVersion(BribelixVersion pVersion)
        {
            if (pVersion == null) { return SignatureAlgorithm.Unknown; }
            if (pVersion.Hardware == null) { return SignatureAlgorithm.Unknown; }
            if (pVersion.Hardware.SmallerThan(0, 6, 0))
            {
                return SignatureAlgorithm.ecdsa_plain_SHA256;
            }
            else
            {
                return SignatureAlgorithm.ecdsa_plain_SHA256;
            }
        }

        /// <summary>
        /// Without a file list the write is skipped and no error is reported.
        /// </summary>
        private void WriteToTSEStore(int pOffset, ByteList pProcessData)
        {
            if (pProcessData == null) { throw new ArgumentNullException(); }
            if (SBFiles == null) { return; }

            SBFiles.WriteProcessData(pOffset, pProcessData);
        }

        /// <summary>
        /// Builds one transaction command, stops on an error status, writes the process data to the
        /// store, then finalizes and builds the result from the finalize response.
        /// </summary>
        private ATransactionResult _DoTransaction(ATransactionParameter pParameter, bool pSimpleMode = true)
        {
            if (pParameter == null) { throw new ArgumentNullException(); }
            // An empty ClientID is written back onto the caller's parameter, as in
            // GetOpenTransactions.
            if (String.IsNullOrEmpty(pParameter.ClientID)) { pParameter.ClientID = ""; }
            ATransactionResult res = null;

            BribelixTransactionTypeEnum TransactionType;
            BribelixCommand cmd;
            if (pSimpleMode)
            {
                cmd = new BribelixCommand(145, 0, "transactionCommand");
            }

            else
            {
                throw new NotImplementedException();
            }

            long trTransactionNr = 0;

            // Start sends transaction number 0, while update and finish send the caller's
            // TransactionID.
            if (pParameter is TransactionStartParameter)
            {
                TransactionType = BribelixTransactionTypeEnum.TransactionStart;
            }
            else if (pParameter is FinishTransactionParameter)
            {
                TransactionType = BribelixTransactionTypeEnum.TransactionFinish;
                trTransactionNr = (pParameter as FinishTransactionParameter).TransactionID;
            }
            else if (pParameter is UpdateTransactionParameter)
            {
                TransactionType = BribelixTransactionTypeEnum.TransactionUpdate;
                trTransactionNr = (pParameter as UpdateTransactionParameter).TransactionID;
            }
            else
            {
                throw new NotImplementedException();
            }


            
            // The calls add the fields in this order: type byte, client ID, transaction number,
            // process data length, type-and-version string and an empty additional-data field.
            cmd.AddCommandData((byte) TransactionType, 0);
            cmd.AddCommandData(pParameter.ClientID, 1);
            cmd.AddCommandData(trTransactionNr);


            var processDatum = new ByteList();


            // Appended to the process type name. For example, SonstigerVorgang with data model
            // version 2 gives "SonstigerVorgang-V2".
            var mode = "-V" + CashregisterProcessDataConverter.GetDataModelVersion().ToString();


            if (pParameter.ProcessData != null)
            {
                // Convert may return null, in which case the length sent is 0 and nothing is
                // written to the store.
                processDatum = CashregisterProcessDataConverter.Convert(pParameter.ProcessData);
            }

            long processLength = 0;
            if (processDatum != null)
            {
                processLength = processDatum.Count;
            }
            cmd.AddCommandData(processLength);


            var txDataString = pParameter.ProcessType.AsEnum + mode;
            cmd.AddCommandData(txDataString, 8);

            var txAdditionalData = new ByteList();
              cmd.AddCommandData(txAdditionalData, 8);

            //Write Command
            var result = WriteCommand(cmd);
            // An error status returns a result built from that response, with no store write and
            // no finalize. A null response continues to the write and the finalize.
            if (result != null && result.StatusWord != StatusWordEnum.NoError)
            {
                res = SBTransactionResult2TransactionResult(result, TransactionType);
                SetGeneralResultInfosFromSBResult(result, res);
                return res;
            }

            // The process data goes to store offset 0, after the module has accepted the command
            // and before the finalize.
            if (processLength > 0)
            {
                WriteToTSEStore(0, processDatum);
            }

          
            // The returned result is built from the finalize response, not from the transaction
            // command response. An error status from the first command is returned earlier,
            // before any process data is written.
            var fin = TransactionFinalize();
            res = SBTransactionResult2TransactionResult(fin, TransactionType);
            SetGeneralResultInfosFromSBResult(fin, res);
            res.SerialTSE = SerialNumber;


            return res;
        }

        /// <summary>
        /// Creates the result type that matches pType and fills it from the payload when more than
        /// 8 bytes are present. Otherwise every field keeps its default.
        /// </summary>
        private static ATransactionResult SBTransactionResult2TransactionResult(BribelixResponse pResp,
            BribelixTransactionTypeEnum pType)
        {
            ATransactionResult result = null;

            switch (pType)
            {
                case BribelixTransactionTypeEnum.TransactionStart:
                    result = new StartTransactionResult();
                    break;
                case BribelixTransactionTypeEnum.TransactionUpdate:
                    result = new UpdateTransactionResult();
                    break;
                case BribelixTransactionTypeEnum.TransactionFinish:
                    result = new FinishTransactionResult();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("pResp", pType, null);
            }

            if (pResp != null)
            {
                var payload = pResp.Payload;
                if (payload != null && payload.Count > 8)
                {
                    // Payload layout: bytes 0–7 transaction number, 8–39 serial, 40–47 log time,
                    // 48–55 signature counter, 56–63 signature length, then the signature. A
                    // signature length of 64 reads bytes 64–127.
                    var transactionNumber = payload.GetRangeAsInt64(0);
                    var serialNumber = payload.GetRangeAsPlainBytes(8, 32);

                    var logTime = payload.GetRangeAsDateTime(40, 8);
                    var signatureCounter = payload.GetRangeAsInt64(48);
                    var signatureLength = payload.GetRangeAsInt64(56);

                    var signatureValue = payload.GetRangeAsPlainBytes(64, (int)signatureLength);

                    result.TransactionNumber = transactionNumber;
                    result.SerialNumber = serialNumber;
                    result.LogTime = logTime;
                    result.SignatureCounter = signatureCounter;
                    result.SignatureValue = signatureValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Sends a command with no data and returns its response unchanged.
        /// </summary>
        private BribelixResponse TransactionFinalize()
        {
            var cmd = new BribelixCommand(149, 0, "TransactionFinalize");
            return WriteCommand(cmd);
        }

        /// <summary>
        /// The single path for most commands. It throws when there is no file list and passes an
        /// empty string as the second argument.
        /// </summary>
        private BribelixResponse WriteCommand(BribelixCommand pCommand)
        {
            if (SBFiles == null) { throw new Exception("Could not write to communicationFile");}
            return SBFiles.WriteCommand(pCommand, "") ;
        }

        private static void AppendAllBytes(string pPath, ByteList pBytes)
        {
            if (pPath == null) { throw new ArgumentNullException("pPath"); }
            if (pBytes == null) { throw new ArgumentNullException("pBytes"); }
           
            using (var stream = new FileStream(pPath,FileMode.Append))
            {
                stream.Write(pBytes.ToArray(), 0, pBytes.Count);
            }
        }

        private static long ByteListToInt64(ByteList pList)
        {
            if (pList == null)
            {
                return 0;
            }
            else
            {
                var array = pList.ToArray();
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(array);
                }
                return BitConverter.ToInt64(array, 0);
            }
        }

        /// <summary>
        /// IDs "1" and "2" are numeric and can be logged out. "-PUK-" is not numeric, so LogOut
        /// skips it.
        /// </summary>
        private void InitUsers()
        {
            this.TSEUsers = new TSEUserList();
            this.TSEUsers.AddUser("1", TSEUserType.Admin);
            this.TSEUsers.AddUser("2", TSEUserType.TimeAdmin);
            this.TSEUsers.AddUser("-PUK-", TSEUserType.SuperUser);
        }

        /// <summary>
        /// Reading Tsesecurity
        /// </summary>
        private static IEnumerable<string> ReadWarningsFromSecurity(TSESecurity pInfoTSESecurity)
        {
            var warnings = new List<string>();
            if(pInfoTSESecurity == null) { return warnings;}

            if (!pInfoTSESecurity.InterfaceActive){warnings.Add("ERS not active");}
            if (!pInfoTSESecurity.SelfTestPassed){warnings.Add("SelfTest not passed");}
            if(!pInfoTSESecurity.ValidTimeSet){warnings.Add("no valid time set");}

            return warnings;
        }

        /// <summary>
        /// Adds one warning for each initial password that has not been changed, up to three in
        /// total.
        /// </summary>
        private static List<string> ReadWarningsFromPasswordStates(InitialPasswordState infoInitialPasswordState)
        {
            var warnings = new List<string>();
            if (infoInitialPasswordState == null) { return warnings; }

            if (!infoInitialPasswordState.PUKChanged) { warnings.Add("PUK has to be changed");}
            if (!infoInitialPasswordState.AdminPinChanged) { warnings.Add("AdminPIN has to be changed"); }
            if (!infoInitialPasswordState.TimeAdminPinChanged) { warnings.Add("TimeAdminPIN has to be changed"); }
            return warnings;
        }

        /// <summary>
        /// Any status other than NoError becomes an exception. Authentication results always get an
        /// authentication exception for the Admin user type, whatever user was sent, and all other
        /// results get a general exception named after the status word.
        /// </summary>
        private static TSEException CreateExceptionFromBribelixResult(BribelixResponse pSbResult, AResult pResult)
        {
            if(pSbResult == null) { return null;}
            if (pSbResult.StatusWord != StatusWordEnum.NoError)
            {
                if (pResult is AuthenticateUserResult)
                {
                    var authRes = pResult as AuthenticateUserResult;
                    return new TSEAuthenticationException(
                        TSEUserType.Admin,
                        authRes.RemainingRetries,
                        authRes.AuthResult);
                }
                return new GeneralTSEException(pSbResult.StatusWord.ToString());
            }
            return null;
        }

        /// <summary>
        /// Comes from the cached info without a refresh, and is null when the info cannot be read.
        /// </summary>
        private ByteList GetSerialTSE()
        {
            var info = BribelixInfoCache;
            if (info != null) { return info.TSESerial; }
            return null;
        }
        
        /// <summary>
        /// Called by the constructor after DriveInfo and mDriveRoot are set, and does nothing
        /// without a drive.
        /// </summary>
        private void InitFiles()
        {
            if (this.DriveInfo == null) { return;}
            this.SBFiles = new SBFileList(mDriveRoot);
        }

        /// <summary>
        /// For example, this gives "Bribelix-TSE on drive E:\" followed by a newline and the
        /// version when the info can be read.
        /// </summary>
        public override string ToString()
        {
            var result = "";
            if (!String.IsNullOrEmpty(Name))
            {
                result = result + Name;
            }

            if (DriveInfo != null)
            {
                result = result + " on drive " + mDriveRoot;
            }

            if (BribelixInfoCache != null && BribelixInfoCache.Version != null)
            {
                result = result + "\n" + BribelixInfoCache.Version?.ToString();
            }

            return result;
        }


        /// <summary>
        /// Returns the file list's own log object, so later commands keep adding to it. Without a
        /// file list, a new empty log is returned.
        /// </summary>
        public FileCommunicationLog GetCommunicationFileLog()
        {
            var result = new FileCommunicationLog();
            if (SBFiles != null)
            {
                result = SBFiles.Log;
            }
            return result;
        }

        /// <summary>
        /// Clears the shared log in place, which also empties any instance returned earlier by
        /// GetCommunicationFileLog.
        /// </summary>
        public void ClearCommunicationLog()
        {
            if (SBFiles != null)
            {
                if (SBFiles.Log != null)
                {
                    SBFiles.Log.Clear();
                }
            }
        }
    }
}
