/*
 * Works out the cash register model from an electronic journal. It interprets the start of the
 * file with Interprete(0, 100), takes the first ECRConnect record and maps the first two digits of
 * one of its fields to an ECRModel. One overload takes an EJAllFile, and the other builds one from
 * a FileInfo. Both return Unknown when no connect record is found or when any step throws.
 */
using System;
using System.Linq;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL.Helper
{
	/// <summary>
	/// this class tries to fetch a sam4s model from a given ejall-file by checking the ecr connect records
	/// </summary>
	public static class EjAllModellFetcher
	{
        /// <summary>
        /// attempts to fetch a sam4s ecr model by checking given ejall file
        /// </summary>
        /// <param name="pFile">file to check</param>
        /// <returns>model if applicable. if none can be found - returns ECRModel.Unknown</returns>
		public static ECRModel FetchFromEjAllFile(EJAllFile pFile)
		{
            // A null or zero-size file returns Unknown without being interpreted.
            if (pFile == null || pFile.GetFileSize() == 0)
                return ECRModel.Unknown;
            try
            {
                P1P2BasedRecordList records = pFile.Interprete(0, 100);
                P1P2BasedRecordList connectRecord = records.GetRecordsByContentType(P2ContentType.ECRConnect);
                if (connectRecord == null || connectRecord.Count < 1)
                    return ECRModel.Unknown;

                RecordContent content = connectRecord[0].Content;
                string modelAsstring;

				// A connect record with exactly three fields carries the model text in field 2;
				// any other length is read from field 3.
				if (content.Count == 3)
				{
					modelAsstring = content.GetContentAsString(2);
				}
                else
					modelAsstring = content.GetContentAsString(3);

				// The first two characters are parsed as a decimal number, so text starting with
				// "05" gives 5, which maps to ER430. Text shorter than two characters makes
				// Substring throw, and non-digits make int.Parse throw; both are caught below.
				string modelIdentifier = modelAsstring.Substring(0, 2);

                int modelAsInt = int.Parse(modelIdentifier);
                ECRModel fetchedModel = Sam4SModelNumberToModelEnum(modelAsInt);
                return fetchedModel;
            }
            catch (Exception)
            {
                // Any failure while interpreting or parsing is reported as Unknown instead of
                // being thrown to the caller.
                return ECRModel.Unknown;
            }
             
		}

		/// <summary>
		/// Follows the same steps as the EJAllFile overload, but builds the file from the FileInfo
		/// with a new EJAll created from null. There is no null or size check first, so all
		/// failures end in the catch.
		/// </summary>
		public static ECRModel FetchFromEjAllFile(System.IO.FileInfo pFile)
		{
            try
            {
                var ejall = new EJAllFile(new EJAll(null), pFile);
                P1P2BasedRecordList records = ejall.Interprete(0, 100);
                P1P2BasedRecordList connectRecord = records.GetRecordsByContentType(P2ContentType.ECRConnect);
                if (connectRecord == null || connectRecord.Count < 1)
                    return ECRModel.Unknown;

                RecordContent content = connectRecord[0].Content;
                string modelAsstring = "";

                if (content.Count == 3)
                {
                    modelAsstring = content.GetContentAsString(2);
                }
                else
                    modelAsstring = content.GetContentAsString(3);

                string modelIdentifier = modelAsstring.Substring(0, 2);

                int modelAsInt = int.Parse(modelIdentifier);
                ECRModel fetchedModel = Sam4SModelNumberToModelEnum(modelAsInt);
                return fetchedModel;
            }
			catch (Exception)
			{
				return ECRModel.Unknown;
			}
		}

		/// <summary>
		/// Only the listed numbers are known models; any other number, such as 2, 3 or 9, yields
		/// Unknown.
		/// </summary>
		private static ECRModel Sam4SModelNumberToModelEnum(int pModelAsInt)
		{
			switch(pModelAsInt)
			{
				case 1:
				return ECRModel.ER230;
				case 4:
				return ECRModel.ER420;
				case 5:
				return ECRModel.ER430;
				case 6:
				return ECRModel.ER380;
				case 7:
				return ECRModel.ER390;
				case 8:
				return ECRModel.ER280;
				case 10:
				return ECRModel.ER5215;
				case 11:
				return ECRModel.ER5240;
				case 12:
				return ECRModel.ER5200;
				case 13:
				return ECRModel.ER900;
				case 14:
				return ECRModel.NR510;
			}

			return ECRModel.Unknown;
		}
	}
}
