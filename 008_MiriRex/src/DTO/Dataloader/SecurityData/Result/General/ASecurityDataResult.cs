/*
 * Base result for security data from a TSE of a given brand, built around a BsiTar container.
 */
using Common_Journal.JournalModels.SecurityData.BSITar;
using MiriRex.DTO.Dataloader.General;

namespace MiriRex.DTO.Dataloader.SecurityData.Result.General
{
    public abstract class ASecurityDataResult : ADataloaderResult
    {
        /// <summary>
        /// LoadedFiles starts as a new, empty JournalFiles and receives the container's FileInfo
        /// entries. A null container leaves TarContainer unset and the file list empty.
        /// </summary>
        protected ASecurityDataResult(TSEBrand pBrand, BsiTar pTarContainer)
        {
            if (LoadedFiles == null)
            {
                LoadedFiles = new Common_Journal.Helper.JournalLoader.JournalFiles();
            }

            if (pTarContainer != null)
            {
                if (pTarContainer.FileInfo != null)
                {
                    LoadedFiles.AddRange(pTarContainer.FileInfo);
                }

                TarContainer = pTarContainer;
            }

            TSEBrand = pBrand;
        }

        public TSEBrand TSEBrand { get; set; }

        public BsiTar TarContainer { get; set; }
    }
}
