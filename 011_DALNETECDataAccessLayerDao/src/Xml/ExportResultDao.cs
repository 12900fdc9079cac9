/*
 * Saves an export result as XML in its own export directory. It also rebuilds a cash register's
 * past exports from the subdirectories of its export folder. Each subdirectory becomes one result:
 * its date is the directory creation time, and its format name and version are parsed from the
 * path. Results come back newest first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Export;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using DALNETEC_DataAccessLayer.Helper;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
	public class ExportResultDao : AXmlDao<ExportResult>, IExportResultDao
	{
		private const string FILE_NAME = "DALNETECExportResult.xml";

		public ExportResult Create(ExportResult pObject)
		{
			return this.Serialize(pObject, pObject.ExportDirectory, FILE_NAME);
		}

		public ExportResultList GetAllByCashregister(CashRegister pRegister)
		{
			ExportResultList result = new ExportResultList();
			string exportDir = DaoDirectoryHelper.GetExportDirectoryByCashregister(pRegister);

			if (!Directory.Exists(exportDir))
			{
				// A missing export folder yields an empty list rather than an exception.
				return result;
			}

			var subDirs = Directory.GetDirectories(exportDir);

			foreach (string subDir in subDirs)
			{
				ExportResult newExportResult = ParseSubDirName(subDir);
				newExportResult.ExportFiles = DaoDirectoryHelper.GetFilesFromDirectory(subDir);

				result.Add(newExportResult);
			}

			List<ExportResult> list = result.OrderByDescending(p => p.ExportDate).ToList();

			// The sorted copy is taken before clearing, so the same list object is refilled in
			// descending date order.
			result.Clear();
			foreach (ExportResult newResult in list)
			{
				result.Add(newResult);
			}

			return result;
		}

		private static ExportResult ParseSubDirName(string subDir)
		{
			ExportResult result = new ExportResult{ ExportDirectory = subDir};

			if (String.IsNullOrEmpty(subDir))
			{
				return result;
			}

			DirectoryInfo info = new DirectoryInfo(subDir);
			result.ExportDate = info.CreationTime;
			
			//get the Format-Name and Format-Version
			string[] tokens = subDir.Split('_');

			if (tokens.Length >= 5)
			{
				// For example, a last token of "CSV V 1.0" gives FormatName "CSV" and
				// FormatVersion "1.0". With fewer parts, both stay unset.
				string[] format = tokens[tokens.Length - 1].Split(' ');

				if (format.Length >= 3)
				{
					string formatName = format[0];
					string formatVersion = format[2];

					result.FormatName = formatName;
					result.FormatVersion = formatVersion;
				}
			}

			return result;
		}
	}
}
