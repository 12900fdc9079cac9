using BribeLix;
using SwissbitTSE = BribeLix.BribelixTSE;
using Common_Journal.Storage.GenericStorages.LocalStorage;

namespace Common_Journal.Storage.TSE
{
    /// <summary>
    /// A removable volume that is a Swissbit TSE; the TSE is spoken to through its files.
    /// </summary>
    public class SwissbitStorage : RemovableLocalStorage
    {
        private SwissbitTSE mTSE;

        public SwissbitStorage(string pRootPath) : base(pRootPath)
        {
        }

        public SwissbitTSE TSE
        {
            get { return mTSE ?? (mTSE = new SwissbitTSE(Path)); }
        }
    }
}
