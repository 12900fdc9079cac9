/*
 * Internal contract for getting, storing and listing journal data models by string ID.
 */
using Common_Journal.JournalModels.General.DataModel;

namespace Common_Journal.Storage.General
{
	interface ICashregisterDataStorage
	{
		AJournalDataModel GetDataByID(string pID);
		void StoreByID(string pID, AJournalDataModel pModel);
		AJournalDataModelList GetAll();
	}
}
