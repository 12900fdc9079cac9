using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.StandardJournal.Current;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
    /// <summary>
    /// Journal access on top of full CRUD for StandardJournal.
    /// </summary>
    public interface IJournalDao : IFullCRUDDao<StandardJournal>
    {
        /// <summary>
        /// Loads the journal
        /// </summary>
        /// <param name="pAbsolutePath">
        /// if you want the given directory "/123456/Ext" to be loaded pass this argument: pAbsolutePath = "123456/Ext"
        /// result should be:
        /// 123456
        ///     Ext
        ///     outgoing
        /// </param>
        /// <returns></returns>
        AJournalDataModel GetJournalByDirectory(string pAbsolutePath);
        /// <summary>
        /// Checks if any jouranal file exists in given folder (recursive)
        /// </summary>
        /// <param name="pDirectory">absolute path</param>
        /// <returns></returns>
        bool AnyJournalFilesExists(string pDirectory);
    }
}
