/*
 * Groups touched files by update action, with one FileInfoList per action; Add creates the list
 * for an action the first time that action is used.
 */
using System.Collections.Generic;
using Common_Journal.General;

namespace MiriRex.DTO.Dataloader.Integration
{
    public class TouchedFileList:Dictionary<JournalFileUpdateAction,FileInfoList>
    {
        public override string ToString()
        {
            string wString = "";
            foreach (var wKvp in this)
            {

                wString += wKvp.Key + ": " + wKvp.Value + "\n";
            }
            return wString;
        }

        /// <summary>
        /// Returns true as soon as any action's list holds a file; an empty dictionary, or one with
        /// only empty lists, gives false.
        /// </summary>
        public bool ContainsFiles()
        {
            foreach (var wPair in this)
            {
                //Break by intention here
                if (wPair.Value.Count > 0)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Scans the pairs instead of using the key lookup; an action without an entry gives null.
        /// </summary>
        public FileInfoList GetByType(JournalFileUpdateAction pType)
        {
            foreach (var wPair in this)
            {
                var wKey = wPair.Key;
                var wValue = wPair.Value;

                if (wKey == pType)
                    return wValue;
            }

            return null;
        }

        /// <summary>
        /// Takes a single file. The list for a new action is created first, so the indexer below
        /// finds it. Example: two files added under the same action give one key with a two-item
        /// list.
        /// </summary>
        public void Add(JournalFileUpdateAction pType, global::System.IO.FileInfo pInfo)
        {
            if (!ContainsKey(pType))
                base.Add(pType, new FileInfoList());

            this[pType].Add(pInfo);
        }
    }
}
