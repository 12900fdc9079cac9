/*
 * Runs one pass of the command-line tool: it checks and completes the parameters, loads TSE
 * security data from a storage medium, gets cash-register journal data, hands both to the DALNETEC
 * integration service and can then export each register's journal in DSFinV-K form. RunByParameter
 * drives the steps in a fixed order. CheckParameter must run first, because it replaces
 * ProgrammParameter.WorkingDirectory with a fresh timestamped folder and may fill in the medium
 * and TSE connection settings. Every later step reads those values. Journal data comes from the
 * tar containers of the security data when any were found; otherwise it is loaded straight from
 * the working folder.
 */
using CytaNex.Commands.ComposedCommands.Connect;
using Common_Journal.General;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using Common_Journal.Storage.General;
using DALNETEC_CommandLine.Para;
using DALNETEC_CommandLine.Result;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Dataloader.CashregisterData.Parameter;
using MiriRex.DTO.Dataloader.CashregisterData.Result;
using MiriRex.DTO.Dataloader.General;
using MiriRex.DTO.Dataloader.Integration;
using MiriRex.DTO.Dataloader.SecurityData.Para;
using MiriRex.DTO.Dataloader.SecurityData.Result;
using MiriRex.DTO.Dataloader.SecurityData.Result.General;
using DALNETEC_Core.Service;
using BribeLix.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using DALNETEC_CommandLine.Para.LoadParameter;
using DALNETEC_CommandLine.Para.IntegrationParameter;
using DALNETEC_CommandLine.Para.PostprocessingParameter;
using DALNETEC_Core.Service.Journal;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;

namespace DALNETEC_CommandLine
{
    public class DALNETECCmd
    {
        /// <summary>
        /// This method is the apps controll centre. 
        /// Enter parameter to customise the programms behaviour
        /// </summary>
        public DALNETEC_CommandLine.Result.ProgrammResult RunByParameter(DALNETEC_CommandLine.Para.ProgrammParameter pPara)
        { 
            
            // The result only reports errors from the load, integrate and post-processing steps; a
            // parameter error is rethrown to the caller instead.
            DALNETEC_CommandLine.Result.ProgrammResult programmResult = new DALNETEC_CommandLine.Result.ProgrammResult();
            try
            {
                //check parameter
                CheckParameter(pPara);
            }
            catch (Exception e)
            {
                programmResult.Success = false;
                programmResult.Exception = e;
                // Rethrowing drops programmResult, so a missing medium or failed folder creation
                // reaches Main as an exception rather than as a Success = false result.
                throw;
            }
            Console.WriteLine("\r\nRunning by following parameter\r\n");
            Console.WriteLine(pPara.ToString());
            Console.WriteLine("\r\n---\r\n");

            try
            {
                // Collects the journal data to integrate, from exactly one of two sources: the
                // extraction below, or a direct load of the working folder.
                CashregisterDataResultList cashregisterDatafromSecurityData = new CashregisterDataResultList();
                SecurityDataResultList securityData = LoadSecurityData(pPara);
                // A null or empty result both count as "no security data" and skip the tar
                // extraction.
                if(securityData != null && securityData.Count > 0)
                {
                    CashregisterDataResultList securityDataCashregisterJournal = ExtractCashregisterData(securityData, pPara.WorkingDirectory);
                    cashregisterDatafromSecurityData.AddRange(securityDataCashregisterJournal);
                }              

                //load cashregisterdata (the extraction above already read the whole working directory)
                if (securityData == null || securityData.Count == 0)
                    cashregisterDatafromSecurityData.AddRange(LoadCashregisterData(pPara));

                //integrate to DALNETEC
                IntegrateToDALNETEC(pPara.IntegrationParameter, cashregisterDatafromSecurityData, securityData);
               
                //post processing
                DoPostProcessing(pPara);
            }
            catch(Exception e)
            {
                // Any exception from the steps above ends the run here, so later steps do not run
                // once an earlier one fails.
                programmResult.Success = false;
                programmResult.Exception = e;
                return programmResult;
            }

            programmResult.Success = true;
            programmResult.Exception = null;
            return programmResult;
        }

        #region helper

        /// <param name="pPara">The programms parameter</param>
        private static void DoPostProcessing(ProgrammParameter pPara)
        {
            Console.WriteLine("Postprocessing\n---\n");
            // Program sets this flag when the "dsfinvk" key appears on the command line.
            if(pPara.PostprocessingParameter.Export_DSFinVK == true)
            {
                //export journal
                Console.WriteLine("DSFinV-K-Export running\n");

                List<ExportResult> exportResult = new List<ExportResult>() ;

                // Loads the working folder again so the export sees everything extracted or loaded
                // earlier in the run.
                CashregisterDataResultList cashregisterData = LoadCashregisterData(pPara);
                foreach(CashregisterDataloaderResult loadingResult in cashregisterData)
                {
                    string serial = loadingResult.DataProducer.Serial;
                    Console.WriteLine("Processing " + loadingResult.DataProducer + "...");
                    // Each loaded result is matched to the locally known cash register by its
                    // producer's serial.
                    var cashregisterDTO = ServiceFactory.Instance.LocalCashRegisterService.GetBySerial(serial);
                   
                    //export parameter for exporting the journal in local folder pPara.WorkingDirectory
                    CashregisterExportParameter exportPara = new CashregisterExportParameter()
                    {
                        CashRegister = cashregisterDTO,
                        ExportDocumentation = false,               
                        JournalExportParameter = new JournalExportParameter()
                        {
                            Directory = pPara.WorkingDirectory,
                            ExportInterval = ExportInterval.This_day,
                            ExportBaseData = true,
                          
                        }
                    };

                    //load journal and create index to get timeranch for the journal
                    var journal = ServiceFactory.Instance.CashregisterJournalService.LoadJournalByCashregister(cashregisterDTO, null);
                    
                    var baseData = journal.BaseData;
                    // The index has to be built before JournalIndex can give the journal's first
                    // and last dates.
                    baseData.CreateIndex_Sync();

                    JournalIndex journalIndex = baseData.JournalIndex;
                    DateTime highestDate = journalIndex.GetHighestDate();
                    DateTime lowestDate = journalIndex.GetLowestDate();

                    // Filtering from the lowest to the highest indexed date makes the export cover
                    // the whole journal.
                    exportPara.JournalExportParameter.InterpretationParameter = new Common_Journal.JournalModels.General.InterpretationParameter()
                    {
                        DateFilter = new TimeRange() { Start = lowestDate, End = highestDate }
                    };

                    ExportResult export =  ServiceFactory.Instance.CashregisterJournalService.ExportJournal(exportPara);

                    Console.WriteLine(loadingResult.DataProducer + " done\n");
                    exportResult.Add(export);
                }
            }
        }

        /// <summary>
        /// Each security-data result extracts its journal into the same working directory, which is
        /// then loaded in full once, after all results have been extracted.
        /// </summary>
        private static CashregisterDataResultList ExtractCashregisterData(SecurityDataResultList securityData, DirectoryInfo pWorkingDir)
        {
            Console.WriteLine("Extracting cashregisterdata from tar-files");
            CashregisterDataResultList cashregisterDataFromSecurityData = new CashregisterDataResultList();

            // With null input nothing is extracted, and the method returns an empty list and
            // prints "no data extracted".
            if (securityData != null)
            {
                foreach (ASecurityDataResult securityDataResult in securityData)
                {
                    // All containers extract into the same folder, so a single load afterwards
                    // picks up the journals of every container.
                    securityDataResult.TarContainer.ExtractCashregisterJournal(pWorkingDir.FullName);
                }
                    CashregisterDataLoaderParameter cashregisterDataPara = new CashregisterDataLoaderParameter();
                    cashregisterDataPara.StoragesToLoadFrom = new StorageList() {
                    
                        new GenericLocalStorage(){ Path = pWorkingDir.FullName}
                    };

                    // Loads everything in the working folder, not only what the containers just
                    // extracted.
                    CashregisterDataResultList cashregisterDataFromDirectory = ServiceFactory.Instance.CashregisterJournalDataLoaderService.LoadCashregisterData(cashregisterDataPara);

                    cashregisterDataFromSecurityData.AddRange(cashregisterDataFromDirectory);
            }

            if (cashregisterDataFromSecurityData.Count > 0)
                Console.WriteLine("Extracted data: \n" + cashregisterDataFromSecurityData);
            else
                Console.WriteLine("no data extracted \n");

            return cashregisterDataFromSecurityData;
        }

        /// <param name="pPara">Parameter</param>
        /// <returns>SecurityData with downloaded tarfile as TarContainer - otherwise null</returns>
        private static SecurityDataResultList LoadSecurityData(ProgrammParameter pPara)
        {
            Console.WriteLine("Loading security-data\n");
            LoadParameter loadPara = pPara.LoadParameter;

            // Only the one medium chosen in CheckLoaderParameter is searched. TSEConnectParameter
            // stays null there when no Swissbit TSE was recognized.
            SecurityDataLoaderParameter securityDataloaderPara = new SecurityDataLoaderParameter()
            {
                ConnectionParameter = loadPara.TSEConnectParameter,
                StoragesToLoadFrom = new StorageList(){ loadPara.Medium },
                WorkingDirectory = pPara.WorkingDirectory
            };

            Console.WriteLine(securityDataloaderPara);
            SecurityDataResultList secData = ServiceFactory.Instance.SecurityDataLoaderService.LoadSecurityData(securityDataloaderPara);
            // Null and empty results are both returned unchanged; the caller treats both as "no
            // security data".
            if(secData != null && secData.Count > 0)
                Console.WriteLine("SecurityDatafound: " + secData);
            else
                Console.WriteLine("SecurityDatafound: none");
            return secData;
        }

        /// <returns>CashregisterData loaded from WorkingDirectory</returns>
        private static CashregisterDataResultList LoadCashregisterData(ProgrammParameter pPara)
        {
            // Both the loader's working directory and its single local storage point at the same
            // timestamped folder.
            CashregisterDataLoaderParameter cashregisterDataloaderPara = new CashregisterDataLoaderParameter()
            {
                WorkingDirectory = pPara.WorkingDirectory,
                StoragesToLoadFrom = new StorageList()
                {
                   new GenericLocalStorage()
                   {
                       Path = pPara.WorkingDirectory.FullName
                   }
                }
            };
            CashregisterDataResultList cashregisterData = ServiceFactory.Instance.CashregisterJournalDataLoaderService.LoadCashregisterData(cashregisterDataloaderPara);

            // A null or empty result is only logged here and is returned as is.
            if(cashregisterData != null && cashregisterData.Count > 0)
                Console.WriteLine("Found data: \n" + cashregisterData);
            else
                Console.WriteLine("No data found in " + cashregisterDataloaderPara.WorkingDirectory);

            return cashregisterData;
        }

        private static void IntegrateToDALNETEC(IntegrationParameter pPara, CashregisterDataResultList cashregisterData, SecurityDataResultList pSecurityData)
        {
            Console.WriteLine("Integrating to DALNETEC\n---\n");
            // Register results are added first and security data after them, so the service gets
            // both in one list and one Integrate call.
            DataLoaderResultList allData = new DataLoaderResultList();
            if (cashregisterData != null)
            {
                foreach (CashregisterDataloaderResult data in cashregisterData)
                {
                    allData.Add(data);
                }
            }
            // The TSE data go into the store beside the registers (DataIntegrationService keeps them by serial).
            if (pSecurityData != null) allData.AddRange(pSecurityData);
            IntegrationResultList integrationResult = ServiceFactory.Instance.DataIntegrationService.Integrate(allData);
            Console.WriteLine("Integrated to DALNETEC: " + integrationResult);;
        }

        private static void CheckParameter(ProgrammParameter pPara)
        {
            Console.WriteLine("Checking parameter");
            //setting working directory
            DateTime now = DateTime.Now;
            // Components are not zero-padded, so 9 seconds yields "9" rather than "09". Two runs
            // in the same second get the same folder name.
            string pathName = now.Year + "_" + now.Month + "_" + now.Day + "_" + now.Hour + "_" + now.Minute + "_" + now.Second;
            DirectoryInfo workingDir = pPara.WorkingDirectory;
            if (workingDir == null)
            {
                // With no directory given, the folder goes under the system temp path in a
                // "DALNETECCmd" subfolder.
                workingDir = new DirectoryInfo(Path.GetTempPath() + @"DALNETECCmd/" + pathName);
            } else
            {
                // A given directory is never used directly. The run always works in a new
                // timestamped subfolder of it.
                workingDir = new DirectoryInfo(pPara.WorkingDirectory.FullName + @"/" + pathName);
            }
            if(workingDir.Exists == false)
                workingDir.Create();

            // Writing the new folder back is what makes every later step and Main use this folder.
            pPara.WorkingDirectory = workingDir;

            // Runs after the folder is set, so the medium check only needs the loader parameters.
            CheckLoaderParameter(pPara.LoadParameter);
            return;
        }

        private static void CheckLoaderParameter(LoadParameter pPara)
        {
            //check medium
            if(pPara.Medium == null)
            {
                Console.WriteLine("medium is not set. Try to recognize");
                // A medium is looked for only when the caller gave none.
                StorageList possibleMediums = ServiceFactory.Instance.CashregisterJournalDataLoaderService.GetAvailableSources();
                if(possibleMediums == null || possibleMediums.Count < 1)
                {
                    // This ParameterException ends the run, because RunByParameter rethrows
                    // parameter errors.
                    throw new ParameterException("No medium found");
                } else
                {
                    // When several media are found, the first one is taken and the others are only
                    // reported.
                    AStorage medium = possibleMediums.GetFirst();
                    if (possibleMediums.Count > 1)
                        Console.WriteLine("found multiple possible mediums");

                    pPara.Medium = medium;
                    Console.WriteLine("setting medium to:  " + medium);
                }
            }

            //check TSESettings -> if there a TSE on the medium, set the default parameter if not specified
            bool isTSE = SwissbitTSEDetector.IsSwissbitTSE(pPara.Medium.Name);
            if (isTSE)
            {
                Console.WriteLine("Swissbit TSE recognized");

                // TSE settings the caller supplied are kept unchanged; defaults are applied only
                // when none were given.
                if (pPara.TSEConnectParameter == null)
                {
                    // The standard parameters are adjusted to allow a new TSE and require valid
                    // time. Closing transactions and deregistering clients are not allowed.
                    pPara.TSEConnectParameter = ConnectionStandardParameter.StandardParameter;
                    pPara.TSEConnectParameter.AllowCloseTransactions = false;
                    pPara.TSEConnectParameter.AllowDeregisterClients = false;
                    pPara.TSEConnectParameter.AllowNewTSE = true;
                    pPara.TSEConnectParameter.ForceValidTime = true;
                    Console.WriteLine("Setting parameter to: " + pPara.TSEConnectParameter);
                }
            } else
            {
                Console.WriteLine("no TSE recognized");
            }
        }
        #endregion
    }
}
