/*
 * Holds the journal's receipts and supports two lookups over them: a search by receipt ID and the
 * highest ID in use, which PersistentJournalVM uses to number new receipts.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.General;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Table;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Head;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes
{
    public class ReceiptListVM : TSE_GUICommon.General.List.ListVM<AReceiptVM>
    {
        /// <summary>
        /// The first match is returned. Unlike GetHighestReceiptID, this assumes no item or head
        /// is null.
        /// </summary>
        public AReceiptVM GetByReceiptID(long internalID)
        {
            foreach (var item in Items)
            { 
                if(item.Head.ReceiptID == internalID)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Skips null items and null heads, and starts at 0, so an empty list or a list with only
        /// non-positive IDs gives 0. For IDs 2, 5 and 3 it returns 5, making the next new ID 6.
        /// </summary>
        public long GetHighestReceiptID()
        {
            long highestReceiptID = 0;

            foreach(var item in Items)
            {
                if(item != null && item.Head != null)
                {
                    if(item.Head.ReceiptID > highestReceiptID)
                    {
                        highestReceiptID = item.Head.ReceiptID;
                    }
                }
            }
            
            return highestReceiptID;
        }
    }
}
