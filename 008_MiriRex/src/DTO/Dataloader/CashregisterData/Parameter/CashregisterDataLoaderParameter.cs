/*
 * Loader parameter for cash register data whose text only states the storages; it replaces the
 * base text, so the working directory is not shown.
 */
using MiriRex.DTO.Dataloader.General;

namespace MiriRex.DTO.Dataloader.CashregisterData.Parameter
{
    public class CashregisterDataLoaderParameter : ADataLoaderParameter
    {
        public override string ToString()
        {
            string wRetStr;
            // A null list and an empty list both give the "No storage defined" text.
            if (StoragesToLoadFrom == null || StoragesToLoadFrom.Count < 1)
            {
                wRetStr = "No storage defined";
            }
            else
            {
                wRetStr = "Storage to load from: " + StoragesToLoadFrom;
            }

            return wRetStr;
        }
    }
}
