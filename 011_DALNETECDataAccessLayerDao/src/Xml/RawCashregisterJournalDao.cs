using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.StatusReporting;
using Common_Journal.Helper.Converter;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using log4net;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Dataloader.Integration;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using DALNETEC_DataAccessLayer.Helper;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
	public class RawCashregisterJournalDao : AXmlDao<ACashregisterJournalModel>, IRawCashregisterJournalDao
    {
		#region Main Load methods

	    private GeneralJournalLoader mBaseDataLoader;

	    /// <summary>
	    /// Loader for any journal. Which was created by this communication component.
	    /// </summary>
	    private GeneralJournalLoader BaseDataLoader
	    {
		    get
		    {
			    if (this.mBaseDataLoader == null)
			    {
				    this.mBaseDataLoader = new GeneralJournalLoader();
				    // Subscribed once, when the loader is first created, so status events are not
				    // forwarded twice.
				    this.mBaseDataLoader.StatusChanged += RethrowStatusHandler;
			    }

			    return this.mBaseDataLoader;
		    }
	    }

		/// <summary>
		/// handles the status changed event specific to this component,
		/// to check, whether this component has already reported an error.
		/// Incase the component wants to report an error
		/// </summary>
		/// <param name="pSender"></param>
		/// <param name="pArgs"></param>
		private void RethrowStatusHandler(object pSender, AStatusReportingComponent.StatusChangedEventArgs pArgs)
		{
			base.ReportMainStatusHandler(pSender,pArgs);
		}

		#endregion

		#region special methods

	    /// <summary>
	    /// Throws when the register, its model or the model's metadata is null, because
	    /// manufacturer and serial are read from them.
	    /// </summary>
	    public ACashregisterJournalModel GetByCashregister(CashRegister pRegister, bool pLoadExternalSecurity = false)
	    {
		    if (pRegister == null)
		    {
			    throw new ArgumentNullException();
		    }

		    if (pRegister.CashregisterModel == null)
		    {
			    throw new ArgumentException();
		    }

		    if (pRegister.CashregisterModel.Metadata == null)
		    {
			    throw new ArgumentException();
		    }

		    return GetBySerial(pRegister.CashregisterModel.Metadata.Manufacturer, pRegister.CashregisterModel.Serial,pLoadExternalSecurity);
	    }

        public ACashregisterJournalModel GetBySerial(Manufacturer pManufacturer, string pSerial, bool pLoadExternalSecurity = false)
        {
	        string path = DaoDirectoryHelper.GetRawJournalDir(pManufacturer, pSerial);

			List<string> paths = new List<string>(){path};

	        if (pLoadExternalSecurity)
	        {
		        paths.Add(DaoDirectoryHelper.GetSecurityRootDataDir());
	        }

			// A new loader is used here, so StatusChanged from this load is not forwarded through
			// RethrowStatusHandler.
			AJournalDataModelList list = new GeneralJournalLoader().LoadFromDirectories(paths, pLoadExternalSecurity, true);

	        if (list != null)
	        {
		        // Returns only the first cash register journal found, and null when there is none.
		        foreach (AJournalDataModel obj in list)
		        {
			        if (obj != null && obj is ACashregisterJournalModel)
			        {
				        return obj as ACashregisterJournalModel;
			        }
		        }
	        }

			return null;
		}

        /// <summary>
        /// True as soon as any file exists anywhere below the register's raw journal folder.
        /// </summary>
        public bool AnyDataExists(Manufacturer pMetadataManufacturer, string pCashregisterModelSerial)
        {
	        FileInfoList result = DirectoryHelper.GetFilesFromDirectoryRecursive(DaoDirectoryHelper.GetRawJournalDir(pMetadataManufacturer, pCashregisterModelSerial ));

	        if (result != null && result.Count > 0)
	        {
		        return true;
	        }

	        return false;
        }

		/// <summary>
		/// Integrates generated rawJournalFiles into the rawJournalFolder.
		/// Quite simple, no multilayer integration.
		/// </summary>
		/// <param name="pJournal"></param>
		/// <param name="pInfo"></param>
		/// <returns></returns>
        public TouchedFileList CreateRawJournalDirectory(JournalFiles pJournal, RegisterInfo pInfo)
        {
			#region check parameters

	        if (pJournal == null)
	        {
		        throw new ArgumentNullException(nameof(pJournal));
	        }

			TouchedFileList  result = new TouchedFileList();

	        // Returns an empty list with no keys, unlike UpdateRawJournalWithSingleIntegration.
	        // Register info is not checked when there are no files.
	        if (pJournal.Count < 1)
	        {
		        return result;
	        }

	        RegisterInfo registerInfo = pInfo;

	        if (registerInfo == null)
	        {
		        throw new ArgumentException();
	        }

	        if (string.IsNullOrEmpty(registerInfo.Serial))
	        {
		        throw new ArgumentException();
	        }

	        // Manufacturer is compared as the enum's string name, because RegisterInfo carries it
	        // as text.
	        if (registerInfo.Manufacturer == Manufacturer.Unknown.ToString())
	        {
		        throw new ArgumentException("Manufacturer is unknown. Integration for: " + registerInfo + " aborted");
	        }

			#endregion

			return UpdateRawJournalWithSingleIntegration(pJournal, pInfo);
		}


		/// <summary>
		/// Integrates new generated files into the rawJournal:
		/// <list type="">
		///		<item> Same name but different content:  
		///				the new Journal will be saved with a new name and the source data will also be saved.</item>
		///		<item> only new content: the journal will be integrated into the existing journal</item>
		///		<item> Same name same content: nothing happens</item>
		///		<item> new name: will be copied as is </item>
		/// </list>
		/// </summary>
		/// <param name="pFiles"></param>
		/// <param name="pRegisterInfo"></param>
		/// <returns></returns>
        private static TouchedFileList UpdateRawJournalWithSingleIntegration(JournalFiles pFiles, RegisterInfo pRegisterInfo)
		{
			#region check parameters

			if (pFiles == null || pFiles.Count < 1)
			{
				TouchedFileList result1 = new TouchedFileList(); 
				result1.Add(JournalFileUpdateAction.OverWritten, new FileInfoList());
				result1.Add(JournalFileUpdateAction.PartialOverwritten, new FileInfoList());
				result1.Add(JournalFileUpdateAction.Created, new FileInfoList());
				return result1;
			}

			if (pRegisterInfo == null || string.IsNullOrEmpty(pRegisterInfo.Serial) || string.IsNullOrEmpty(pRegisterInfo.Manufacturer))
			{
				throw new ArgumentException();
			}
			
			#endregion
			
			// All three keys must exist before the loop, because result[action].Add relies on
			// them.
			TouchedFileList  result = new TouchedFileList();
			result.Add(JournalFileUpdateAction.OverWritten, new FileInfoList());
			result.Add(JournalFileUpdateAction.PartialOverwritten, new FileInfoList());
			result.Add(JournalFileUpdateAction.Created, new FileInfoList());
			
			string serial = pRegisterInfo.Serial;

			string rawJournalDirPath = DaoDirectoryHelper.GetRawJournalDir(ManufacturerString2ManufacturerEnum.Convert(pRegisterInfo.Manufacturer), serial);

			if (String.IsNullOrEmpty(rawJournalDirPath))
			{
				Log.Error("Error getting directory for rawJournal for cashregister: " + serial);
				return result;
			}

			//create directory if not existing
			if (!Directory.Exists(rawJournalDirPath))
			{
				Directory.CreateDirectory(rawJournalDirPath);
			}

			foreach (FileInfo file in pFiles)
			{
				// Uses "/" here but "\" in the rename branch. Both work as separators on Windows.
				string targetFilePath = rawJournalDirPath + "/" + file.Name;

				//creation logic: If file is not already existing: simply copy it.
				//If file is already existing compare content. If content differs save file with available name.
				if (File.Exists(targetFilePath))
				{
					//determine whether a Copy is needed
					//checks with the same name if the content is the same. If same nothing happens
					JournalFileUpdateAction action = GetRawJournalDirIntegrationMode(new FileInfo(targetFilePath), file);

					// Created here means the content conflicts with the stored file, so the stored
					// file is kept and the new one goes under a fresh name.
					switch (action)
					{
						case JournalFileUpdateAction.Created:
							//save with different name
							FileInfo newFileDescriptor = FileHelper.CreateUniqueNameInCurrentDirectory(new FileInfo(targetFilePath));
							targetFilePath = rawJournalDirPath + @"\" + newFileDescriptor.Name;
							File.Copy(file.FullName, targetFilePath, true);
							result[action].Add(file);
							break;

						case JournalFileUpdateAction.PartialOverwritten:
							//Update Logic: the new file continues the old one, so overwrite
							File.Copy(file.FullName, targetFilePath, true);
							result[action].Add(file);
							break;

						case JournalFileUpdateAction.OverWritten:
							//Update Logic: content already present, nothing is done
							result[action].Add(file);
							break;

						default:
							throw new ArgumentOutOfRangeException();
					}
				}
				else
				{
					// Copy without overwrite: File.Exists above was false, so this throws only if
					// the file appears in between.
					File.Copy(file.FullName, targetFilePath);
					result[JournalFileUpdateAction.Created].Add(file);
				}
			}

			return result;
		}

        /// <summary>
        /// Decides how a new file relates to the stored file of the same name by comparing lengths
        /// and checksums. Created means keep both under different names, PartialOverwritten means
        /// the new file extends the old one, and OverWritten means the new content is already
        /// stored.
        /// </summary>
        private static JournalFileUpdateAction GetRawJournalDirIntegrationMode(FileInfo pOldFile, FileInfo pNewFile)
        {
			//equal length
	        if (pOldFile.Length == pNewFile.Length)
	        {
		        string oldChecksum = FileHelper.GetChecksum(pOldFile);
		        string newChecksum = FileHelper.GetChecksum(pNewFile);

				if (oldChecksum != newChecksum)
				{
					return JournalFileUpdateAction.Created;
				}
				//equal length and equal hash --> ignore the file
				return JournalFileUpdateAction.OverWritten;
	        }
			
			//different length
	        if (pOldFile.Length >= pNewFile.Length)
	        {
		        string newCheckSum = FileHelper.GetChecksum(pNewFile);

		        string sameLengthOldCheckSum = FileHelper.GetChecksum(pOldFile,(int) pNewFile.Length);
				if (newCheckSum != sameLengthOldCheckSum)
				{
					//Different Version, so create
					return JournalFileUpdateAction.Created;
				}
				else
				{
					//same file, already contained in the old one, ignore the file
					return JournalFileUpdateAction.OverWritten;
				}
			}

			//different length, oldFileLength is smaller than the new one
	        if (pOldFile.Length <= pNewFile.Length)
	        {
		        string oldCheckSum = FileHelper.GetChecksum(pOldFile);

		        string sameLengthNewCheckSum = FileHelper.GetChecksum(pNewFile, (int) pOldFile.Length);

				if (oldCheckSum != sameLengthNewCheckSum)
				{
					//Different Version, so create
					return JournalFileUpdateAction.Created;
				}
				else
				{
					//same file, continued by the new one, overwrite
					return JournalFileUpdateAction.PartialOverwritten;
				}
			}

			//not possible
			return JournalFileUpdateAction.PartialOverwritten;
		}

		/// <summary>
		/// Creates a directory next to the CashregisterWorkingDir containing a copy of all the given files
		/// </summary>
		/// <param name="pFiles"></param>
		/// <param name="pInfo"></param>
		public IntegrationDataPoint CreateIntegrationPoint(JournalFiles pFiles, RegisterInfo pInfo)
        {
            IntegrationDataPoint result = new IntegrationDataPoint();

			if (pFiles == null || pFiles.Count < 1)
			{
				return result;
			}

			if (pInfo == null || string.IsNullOrEmpty(pInfo.Serial) || string.IsNullOrEmpty(pInfo.Manufacturer))
			{
				throw new ArgumentException();
			}

			string serial = pInfo.Serial ;
			// Each call creates a new integration point, so every read is kept as a separate
			// snapshot.
			result = DaoDirectoryHelper.CreateNewIntegrationDataPoint(ManufacturerString2ManufacturerEnum.Convert(pInfo.Manufacturer),serial);

			//copy the missing files and journals to the integrationDir
			foreach (FileInfo file in pFiles)
	        {
		        if (file != null)
		        {
			        string integrationDirPath = result.RootDir;

					//Sorting Logic --> for IXNOVIK save journal data into extra folder with the same name as the file
					if (JournalFileDeterminationHelper.IsIXNOVIKFile(file) && file.Directory != null)
					{
						integrationDirPath = integrationDirPath + "/" + file.Directory.Name;
					}

					string targetFilePath = "";
					try
					{
						//Sorting Logic --> create directory if not existing
						if (string.IsNullOrEmpty(integrationDirPath))
						{
							throw new Exception("IntegrationDir could not be determined");
						}

						if (!Directory.Exists(integrationDirPath))
						{
							Directory.CreateDirectory(integrationDirPath);
						}

						targetFilePath = integrationDirPath + "/" + file.Name;

						// No overwrite: a name clash inside the new point throws, is logged and is
						// rethrown.
						File.Copy(file.FullName, targetFilePath);

						// Files may be null on a fresh point, so the list is created lazily.
						if (result.Files == null)
						{
							result.Files = new FileInfoList();
						}

						result.Files.Add(new FileInfo(targetFilePath));
					}
					catch (Exception)
					{
						Log.Error("could not copy file to integrationDir. Source: " + file.FullName + " target: " + targetFilePath);
						throw;
					}
		        }
	        }

	        return result;
		}

        /// <summary>
        /// checks whether the applyed directory is a removable drive or not
        /// </summary>
        /// <param name="pSourceRoot"></param>
        /// <returns></returns>
        private static bool IsRemovableDrive(DirectoryInfo pSourceRoot)
        {
	        if (pSourceRoot == null)
	        {
		         return false;
	        }

			DriveInfo [] drives = DriveInfo.GetDrives();

	        foreach (DriveInfo drive in drives)
	        {

		        if (drive == null)
		        {
			        continue;
		        }

		        // Matches only when pSourceRoot is the drive root itself, for example "E:\", since
		        // Name is compared with the drive name.
		        if (drive.Name == pSourceRoot.Name && drive.DriveType == DriveType.Removable)
		        {
			        return true;
		        }
	        }
	        return false;
        }

		#endregion
	}
}
